// Replacement for UnityScript.Lang's runtime helpers (UnityRuntimeServices, UnityBuiltins, Extensions): small working version written from the game's calls.
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

namespace UnityScript.Lang
{
	// Late-bound helpers that compiled UnityScript calls for for-in loops and dynamic calls.
	public static class UnityRuntimeServices
	{
		// The enumerator a for-in loop walks: a Hashtable gives DictionaryEntry items; null gives nothing.
		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj == null)
				return new object[0].GetEnumerator();
			IEnumerator e = obj as IEnumerator;
			if (e != null)
				return e;
			IEnumerable items = obj as IEnumerable;
			if (items != null)
				return items.GetEnumerator();
			throw new InvalidOperationException("Cannot iterate over a " + obj.GetType().FullName + ".");
		}

		// Writes a changed loop variable back into the collection. None of the enumerators the
		// game walks supports that, so the loop variable change stays local.
		public static void Update(IEnumerator e, object newValue)
		{
		}

		// target.name(args). A method returning IEnumerator on a script is started as a coroutine,
		// as UnityScript does for a coroutine call.
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
		{
			if (target == null)
				throw new NullReferenceException("Cannot call " + name + " on null.");
			object result = RuntimeServices.Invoke(target, name, args);
			IEnumerator routine = result as IEnumerator;
			MonoBehaviour script = target as MonoBehaviour;
			if (routine != null && script != null && (scriptBaseType == null || scriptBaseType.IsInstanceOfType(target)))
				return script.StartCoroutine(routine);
			return result;
		}

		// A field or property of target by name; a missing member gives null.
		public static object GetProperty(object target, string name)
		{
			if (target == null)
				throw new NullReferenceException("Cannot read " + name + " of null.");
			object value;
			Dispatch.TryGetMember(target, name, out value);
			return value;
		}
	}

	// UnityScript's global functions.
	public static class UnityBuiltins
	{
		// Drops the fraction (toward zero).
		public static int parseInt(float value)
		{
			return (int)value;
		}
	}

	// UnityScript's extension methods; the game only reaches object.Equals through it.
	public static class Extensions
	{
	}
}
