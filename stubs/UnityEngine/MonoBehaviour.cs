// Stand-in for the Unity engine (UnityEngine): a plain working replacement so the game's scripts run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awakeDone, startDone;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new ArgumentNullException("routine");
			// On an inactive or destroyed behaviour this stub logs the error and returns a
			// Coroutine already marked done, while Unity logs the error and returns null.
			if (wasDestroyed || gameObject == null || !gameObject.inScene || !gameObject.activeInHierarchy)
			{
				Engine.Error("Coroutine couldn't be startDone because the game object '" + name + "' is inactive!");
				Coroutine dead = new Coroutine(this, routine);
				dead.done = true;
				return dead;
			}
			return Coroutine.Start(this, routine);
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

		public void StopAllCoroutines() { Coroutine.StopAll(this); }

		// ---- lifecycle, called by the engine ----

		internal void RunAwake()
		{
			if (awakeDone) return;
			awakeDone = true;
			CallMessage("Awake");
		}

		internal void RunStart()
		{
			if (startDone) return;
			startDone = true;
			CallMessage("Start");
		}

		internal void RunDestroy()
		{
			if (awakeDone) CallMessage("OnDestroy");
		}

		// Calls a parameterless engine message (Awake, Start, Update, OnDestroy...); an IEnumerator
		// result is startDone as a coroutine, as Unity does for Start.
		internal void CallMessage(string message)
		{
			MethodInfo m = Lookup(GetType(), message);
			if (m == null) return;
			object result;
			try { result = m.Invoke(this, null); }
			catch (TargetInvocationException e) { Engine.Exception(e.InnerException ?? e); return; }
			if (result is IEnumerator && !wasDestroyed) StartCoroutine((IEnumerator)result);
		}

		internal bool Has(string message) { return Lookup(GetType(), message) != null; }

		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Lookup(Type type, string message)
		{
			MethodInfo found;
			if (cache.TryGetValue((type, message), out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == message && m.GetParameters().Length == 0 && !m.IsGenericMethodDefinition && !m.IsAbstract) { found = m; break; }
			}
			cache[(type, message)] = found;
			return found;
		}
	}
}
