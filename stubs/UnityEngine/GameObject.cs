// Stand-in for the Unity engine (UnityEngine): a plain working replacement so the game's scripts run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;        // false for bundle templates
		internal bool activeSelfFlag = true;
		Transform _transform;

		/// <summary>
		/// Any string is accepted as a tag here and CompareTag just compares strings, unlike Unity,
		/// which throws when a tag that is not defined in the project is set or compared.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		// inScene false: a template (bundle asset) that never runs Awake/Start/Update.
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			_transform = new Transform();
			AttachRaw(_transform);
			if (inScene) Engine.Register(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfFlag; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = _transform; t != null; t = t.parent)
					if (!t.gameObject.activeSelfFlag) return false;
				return true;
			}
		}

		/// <summary>
		/// Activating runs Awake down the tree through Activate, and deactivating only clears the
		/// flag, so OnEnable and OnDisable are never called in this stub, unlike Unity, which calls
		/// them on each behaviour whose active state changes.
		/// </summary>
		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			activeSelfFlag = value;
			if (value) Activate();
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		// Runs Awake on the behaviours of this tree that are now in the scene and active.
		internal void Activate()
		{
			if (!inScene || wasDestroyed || !activeInHierarchy) return;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) mb.RunAwake();
			}
			foreach (Transform child in _transform.children.ToArray())
				child.gameObject.Activate();
		}

		internal void AttachRaw(Component c)
		{
			c.attachedTo = this;
			components.Add(c);
		}

		void CheckAlive()
		{
			// A destroyed object throws InvalidOperationException in this stub, while Unity throws
			// MissingReferenceException.
			if (wasDestroyed)
				throw new InvalidOperationException("The object of type 'GameObject' has been wasDestroyed but you are still trying to access it.");
		}

		// ---- components ----

		public Component AddComponent(Type componentType)
		{
			CheckAlive();
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
				throw new ArgumentException("AddComponent: " + componentType + " is not a component type.");
			if (componentType == typeof(Transform)) return _transform;
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type rt in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (rt != null && GetComponent(rt) == null) AddComponent(rt);
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			AttachRaw(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && inScene && activeInHierarchy) mb.RunAwake();
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			CheckAlive();
			foreach (Component c in components)
				if (!c.wasDestroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		/// <summary>
		/// GetComponents and GetComponentsInChildren skip CheckAlive, so on a destroyed object they
		/// still answer from its list, unlike GetComponent here and unlike Unity, which throws.
		/// </summary>
		public Component[] GetComponents(Type type)
		{
			var list = new List<Component>();
			foreach (Component c in components)
				if (!c.wasDestroyed && type.IsInstanceOfType(c)) list.Add(c);
			return list.ToArray();
		}

		// This object and its children, depth first; inactive objects are skipped unless asked for.
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			var list = new List<Component>();
			Collect(this, type, includeInactive, list);
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<Component>();
			Collect(this, typeof(T), includeInactive, list);
			T[] result = new T[list.Count];
			for (int i = 0; i < result.Length; i++) result[i] = (T)(object)list[i];
			return result;
		}

		static void Collect(GameObject go, Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components)
				if (!c.wasDestroyed && type.IsInstanceOfType(c)) list.Add(c);
			foreach (Transform child in go._transform.children)
				Collect(child.gameObject, type, includeInactive, list);
		}

		// Unity 4 shortcuts
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		// ---- messages ----

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		// Calls the method of that name (public or not, 0 or 1 parameter) on every script of this
		// object; a method returning IEnumerator is startDone as a coroutine on that script.
		public void SendMessage(string methodName, object value)
		{
			CheckAlive();
			bool received = false;
			if (activeInHierarchy)
			{
				foreach (Component c in components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.wasDestroyed) continue;
					MethodInfo m = FindMessageMethod(mb.GetType(), methodName, value);
					if (m == null) continue;
					received = true;
					ParameterInfo[] ps = m.GetParameters();
					object[] args;
					if (ps.Length == 0) args = new object[0];
					else
					{
						object arg;
						if (!FitArgument(value, ps[0].ParameterType, out arg))
						{
							Engine.Error("SendMessage " + methodName + ": cannot pass " + (value == null ? "null" : value.GetType().Name)
								+ " to " + mb.GetType().Name + "." + methodName + "(" + ps[0].ParameterType.Name + ")");
							continue;
						}
						args = new object[] { arg };
					}
					object result;
					try { result = m.Invoke(mb, args); }
					catch (TargetInvocationException e) { Engine.Exception(e.InnerException ?? e); continue; }
					if (result is IEnumerator) mb.StartCoroutine((IEnumerator)result);
				}
			}
			// A message with no receiver is only logged as plain information here, while Unity's
			// default RequireReceiver option logs it as an error.
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		static readonly Dictionary<(Type, string, bool), MethodInfo> messageCache = new Dictionary<(Type, string, bool), MethodInfo>();

		static MethodInfo FindMessageMethod(Type type, string name, object value)
		{
			bool withArg = value != null;
			var key = (type, name, withArg);
			MethodInfo found;
			if (messageCache.TryGetValue(key, out found)) return found;
			MethodInfo first = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n > 1) continue;
					if ((n == 1) == withArg) { found = m; break; }
					if (first == null) first = m;
				}
				if (found != null) break;
			}
			if (found == null) found = first;
			messageCache[key] = found;
			return found;
		}

		internal static bool FitArgument(object value, Type type, out object arg)
		{
			arg = value;
			if (value == null)
			{
				arg = type.IsValueType ? Activator.CreateInstance(type) : null;
				return true;
			}
			if (type.IsInstanceOfType(value)) return true;
			if (value is IConvertible && (type.IsPrimitive || type.IsEnum || type == typeof(string)))
			{
				try
				{
					arg = type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
					return true;
				}
				catch (Exception) { }
			}
			return false;
		}

		// ---- finding ----

		// An active scene object by name; "a/b" finds b under a (a leading '/' means a is a root).
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string[] parts = name.Trim('/').Split('/');
			bool rooted = name.StartsWith("/");
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.wasDestroyed || go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
				Transform t = go._transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--)
				{
					t = t.parent;
					ok = t != null && t.gameObject.name == parts[i];
				}
				if (ok && rooted && t.parent != null) ok = false;
				if (ok) return go;
			}
			return null;
		}
	}
}
