// Stand-in for the Unity engine (UnityEngine): a plain working replacement so the game's scripts run.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// The frame loop the host drives: Reset, then Step / Frames / Wait.
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(Object obj, double due)> pendingDestroys = new List<(Object, double)>();
		static readonly List<(string name, bool additive)> pendingLoads = new List<(string, bool)>();

		internal static int frame;
		internal static bool inFrame, inEndOfFrame;

		// The host registers one builder per scene name; Application.LoadLevel runs it.
		public static readonly Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();

		// Exceptions thrown by the game's scripts and engine errors, in order (also written to stderr).
		public static readonly List<string> Errors = new List<string>();

		public const float FrameSeconds = 0.02f;

		public static void Reset(int seed)
		{
			objects.Clear();
			pendingDestroys.Clear();
			pendingLoads.Clear();
			Coroutine.all.Clear();
			AssetBundle.loadedFiles.Clear();
			Errors.Clear();
			frame = 0;
			inFrame = inEndOfFrame = false;
			Time.ResetClock();
			Random.Seed(seed);
			Application.ResetState();
			Input.Reset();
		}

		// One frame.
		public static void Step()
		{
			inFrame = true;
			try
			{
				Input.BeginFrame();
				frame++;
				Time.Advance();

				// Start on behaviours that have not run it (those it creates start too)
				for (int pass = 0; pass < 100; pass++)
				{
					bool any = false;
					foreach (MonoBehaviour mb in LiveBehaviours())
						if (!mb.startDone && mb.awakeDone && mb.enabled) { any = true; mb.RunStart(); }
					if (!any) break;
				}

				// Only Update is sent here; this loop never calls FixedUpdate or LateUpdate, which
				// Unity calls every frame.
				foreach (MonoBehaviour mb in LiveBehaviours())
					if (mb.startDone && mb.enabled && Running(mb)) mb.CallMessage("Update");

				Coroutine.RunPass(false);

				var gui = new List<MonoBehaviour>();
				foreach (MonoBehaviour mb in LiveBehaviours())
					if (mb.enabled && mb.Has("OnGUI")) gui.Add(mb);
				try { GUI.RunFrame(gui); }
				catch (Exception e) { Exception(e); }

				inEndOfFrame = true;
				Coroutine.RunPass(true);
				inEndOfFrame = false;

				RunPendingDestroys();
				RunPendingLoads();
				Input.EndFrame();
			}
			finally
			{
				inFrame = false;
				inEndOfFrame = false;
			}
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n && !Application.isQuitting; i++) Step();
		}

		// Runs as many frames as the given seconds of unscaled time take.
		public static void Wait(float realSeconds)
		{
			Frames((int)Math.Ceiling(realSeconds / FrameSeconds - 1e-4));
		}

		// ---- the scene ----

		internal static void Register(GameObject go) { objects.Add(go); }

		// Every live scene object, in creation order.
		public static List<GameObject> SceneObjects()
		{
			var list = new List<GameObject>(objects.Count);
			foreach (GameObject go in objects) if (!go.wasDestroyed) list.Add(go);
			return list;
		}

		// Every behaviour (enabled or not) on an active scene object, in creation order.
		public static List<Behaviour> AllBehaviours()
		{
			var list = new List<Behaviour>();
			foreach (GameObject go in objects)
			{
				if (go.wasDestroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
					if (!c.wasDestroyed && c is Behaviour) list.Add((Behaviour)c);
			}
			return list;
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (Behaviour b in AllBehaviours())
				if (b is MonoBehaviour) list.Add((MonoBehaviour)b);
			return list;
		}

		static bool Running(MonoBehaviour mb)
		{
			return !mb.wasDestroyed && mb.gameObject != null && !mb.gameObject.wasDestroyed && mb.gameObject.activeInHierarchy;
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float t)
		{
			pendingDestroys.Add((obj, Time.preciseTime + Math.Max(0f, t)));
		}

		static void RunPendingDestroys()
		{
			while (true)
			{
				int i = pendingDestroys.FindIndex(p => p.due <= Time.preciseTime + Time.Epsilon);
				if (i < 0) return;
				Object o = pendingDestroys[i].obj;
				pendingDestroys.RemoveAt(i);
				DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.IsAlive(obj)) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				go.transform.SetParentRaw(null);
				DestroyTree(go);
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				if (c is MonoBehaviour) ((MonoBehaviour)c).RunDestroy();
				c.wasDestroyed = true;
				if (c.gameObject != null) c.gameObject.components.Remove(c);
				return;
			}
			obj.wasDestroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.wasDestroyed) ((MonoBehaviour)c).RunDestroy();
			foreach (Component c in go.components) c.wasDestroyed = true;
			go.wasDestroyed = true;
			objects.Remove(go);
		}

		// ---- levels ----

		internal static void RequestLoad(string name, bool additive)
		{
			pendingLoads.Add((name, additive));
			if (!inFrame) RunPendingLoads();
		}

		static void RunPendingLoads()
		{
			while (pendingLoads.Count > 0)
			{
				var load = pendingLoads[0];
				pendingLoads.RemoveAt(0);
				Action builder;
				if (!SceneBuilders.TryGetValue(load.name, out builder))
				{
					Error("Level '" + load.name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
					continue;
				}
				if (!load.additive)
				{
					foreach (GameObject go in SceneObjects())
						if (go.transform.parent == null && !go.wasDestroyed) DestroyNow(go);
					Application.loadedLevelName = load.name;
				}
				try { builder(); }
				catch (Exception e) { Exception(e); }
			}
		}

		// ---- errors ----

		internal static void Error(string message)
		{
			Errors.Add(message);
			Console.Error.WriteLine("Error: " + message);
		}

		internal static void Exception(Exception e)
		{
			string text = e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
			Errors.Add(text);
			Console.Error.WriteLine(text);
		}
	}

	public static class Time
	{
		internal static double preciseTime;
		internal const double Epsilon = 1e-5;   // tolerance when comparing times
		static float _timeScale = 1f, _deltaTime;

		public static float time { get { return (float)preciseTime; } }
		public static float deltaTime { get { return _deltaTime; } }
		public static float timeScale
		{
			get { return _timeScale; }
			set { _timeScale = Math.Max(0f, value); }
		}

		internal static void ResetClock()
		{
			preciseTime = 0;
			_timeScale = 1f;
			_deltaTime = 0;
		}

		internal static void Advance()
		{
			// deltaTime is a fixed 0.02 seconds times timeScale on every step, unlike Unity, where
			// it follows the real length of each frame.
			_deltaTime = Engine.FrameSeconds * _timeScale;
			preciseTime += 0.02 * _timeScale;
		}
	}

	public static class Random
	{
		static System.Random rng = new System.Random(0);

		internal static void Seed(int seed) { rng = new System.Random(seed); }

		public static float Range(float min, float max) { return min + (max - min) * (float)rng.NextDouble(); }

		// max is exclusive
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (min < max) return rng.Next(min, max);
			return rng.Next(max + 1, min + 1);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message == null ? "Null" : message.ToString()); }
	}
}
