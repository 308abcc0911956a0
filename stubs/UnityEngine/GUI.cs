// Stand-in for the Unity engine (UnityEngine): a plain working replacement so the game's scripts run.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	// Immediate-mode GUI. RunFrame calls every script's OnGUI once per input event of the frame and
	// then once for Repaint, each preceded by a Layout pass, as Unity does. Controls react to the
	// current event; during the Repaint pass every control is written to GUIRecord.
	public static class GUI
	{
		// ---- state the scripts set ----

		static Matrix4x4 _matrix = Matrix4x4.identity;
		static Matrix4x4 _inverse = Matrix4x4.identity;
		static bool _matrixIsIdentity = true;

		public static Color color { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static int depth { get; set; }

		public static Matrix4x4 matrix
		{
			get { return _matrix; }
			set
			{
				_matrix = value;
				_matrixIsIdentity = value.isIdentity;
				_inverse = _matrixIsIdentity ? Matrix4x4.identity : value.inverse;
			}
		}

		// ---- per OnGUI call ----

		static readonly List<Vector2> groups = new List<Vector2>();
		static Vector2 groupOffset;
		static MonoBehaviour currentScript;
		static string nextControlName;
		static int textFieldCount;
		static bool recording;

		// ---- across frames ----

		static Dictionary<MonoBehaviour, int> depths = new Dictionary<MonoBehaviour, int>(ReferenceEqualityComparer.Instance);
		static readonly Dictionary<Type, MethodInfo> onGuiMethods = new Dictionary<Type, MethodInfo>();
		static string focusKey;
		static string focusName;
		static bool focusTaken;

		// ---- frame ----

		public static void RunFrame(List<MonoBehaviour> behaviours)
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			Dictionary<MonoBehaviour, int> kept = new Dictionary<MonoBehaviour, int>(ReferenceEqualityComparer.Instance);
			foreach (MonoBehaviour b in behaviours)
			{
				if (b == null || OnGUIOf(b.GetType()) == null || kept.ContainsKey(b))
					continue;
				scripts.Add(b);
				int d;
				kept[b] = depths.TryGetValue(b, out d) ? d : 0;
			}
			depths = kept;

			foreach (Event e in Input.FrameEvents.ToArray())
			{
				List<MonoBehaviour> order = DrawOrder(scripts);
				order.Reverse();   // the frontmost script gets input first
				Pass(Input.NewEvent(EventType.Layout), order);
				bool mouseDown = e.type == EventType.MouseDown;
				focusTaken = false;
				Pass(e, order);
				if (mouseDown && !focusTaken)
					SetFocus(null, null);   // a click anywhere else takes the keyboard focus away
			}

			List<MonoBehaviour> draw = DrawOrder(scripts);
			Pass(Input.NewEvent(EventType.Layout), draw);
			GUIRecord.Widgets = new List<GUIRecord.Widget>();
			RecordGUITextures();
			recording = true;
			try
			{
				Pass(Input.NewEvent(EventType.Repaint), draw);
			}
			finally
			{
				recording = false;
			}
			// Between frames Event.current is left as an Ignore event and is never null, whereas
			// in Unity it is null outside OnGUI.
			Event.current = Input.NewEvent(EventType.Ignore);
		}

		// Forgets focus, depths and the recorded screen.
		internal static void ResetState()
		{
			depths = new Dictionary<MonoBehaviour, int>(ReferenceEqualityComparer.Instance);
			focusKey = focusName = null;
			GUIRecord.Widgets = new List<GUIRecord.Widget>();
			Event.current = null;
		}

		// Back to front: higher depth first; equal depths keep the engine's order.
		static List<MonoBehaviour> DrawOrder(List<MonoBehaviour> scripts)
		{
			List<MonoBehaviour> order = new List<MonoBehaviour>(scripts);
			List<int> index = new List<int>();
			for (int i = 0; i < scripts.Count; i++)
				index.Add(i);
			index.Sort((a, b) =>
			{
				int c = depths[scripts[b]].CompareTo(depths[scripts[a]]);
				return c != 0 ? c : a.CompareTo(b);
			});
			for (int i = 0; i < index.Count; i++)
				order[i] = scripts[index[i]];
			return order;
		}

		static void Pass(Event e, List<MonoBehaviour> order)
		{
			foreach (MonoBehaviour b in order)
			{
				if (b == null || !b.enabled)
					continue;
				MethodInfo onGui = OnGUIOf(b.GetType());
				Event.current = e;
				color = Color.white;
				enabled = true;
				matrix = Matrix4x4.identity;
				depth = depths[b];
				groups.Clear();
				groupOffset = new Vector2(0, 0);
				GUILayout.ResetState();
				nextControlName = null;
				textFieldCount = 0;
				currentScript = b;
				try
				{
					onGui.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
				}
				catch (Exception ex)
				{
					Engine.Exception(ex);   // logged as Unity does; the other scripts still run
				}
				finally
				{
					depths[b] = depth;
					currentScript = null;
				}
			}
		}

		static MethodInfo OnGUIOf(Type t)
		{
			MethodInfo m;
			if (onGuiMethods.TryGetValue(t, out m))
				return m;
			for (Type k = t; k != null && m == null; k = k.BaseType)
				m = k.GetMethod("OnGUI", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
					null, Type.EmptyTypes, null);
			onGuiMethods[t] = m;
			return m;
		}

		static void RecordGUITextures()
		{
			List<GUITexture> found = new List<GUITexture>();
			foreach (GUITexture t in GUITexture.Live())
				found.Add(t);
			found.Sort((a, b) => a.transform.position.z.CompareTo(b.transform.position.z));
			foreach (GUITexture t in found)
			{
				GUIRecord.Widget w = new GUIRecord.Widget();
				w.Kind = "GUITexture";
				w.Rect = t.GetGuiRect();
				w.Text = "";
				w.Texture = NameOf(t.texture);
				w.Owner = t.gameObject.name;
				w.Alpha = Math.Min(1f, t.color.a * 2f);   // a GUITexture's colour 0.5 is the untinted image
				GUIRecord.Widgets.Add(w);
			}
		}

		// ---- coordinates: local (inside groups) -> absolute GUI -> screen (through GUI.matrix) ----

		internal static Vector2 GroupToAbsolute(Vector2 p)
		{
			return new Vector2(p.x + groupOffset.x, p.y + groupOffset.y);
		}

		internal static Vector2 LocalToScreen(Vector2 p)
		{
			Vector2 a = GroupToAbsolute(p);
			if (_matrixIsIdentity)
				return a;
			Vector3 s = _matrix.MultiplyPoint3x4(new Vector3(a.x, a.y, 0f));
			return new Vector2(s.x, s.y);
		}

		internal static Vector2 ScreenToLocal(Vector2 s)
		{
			Vector2 a = s;
			if (!_matrixIsIdentity)
			{
				Vector3 v = _inverse.MultiplyPoint3x4(new Vector3(s.x, s.y, 0f));
				a = new Vector2(v.x, v.y);
			}
			return new Vector2(a.x - groupOffset.x, a.y - groupOffset.y);
		}

		static Rect ToScreenRect(Rect r)
		{
			Vector2 p1 = LocalToScreen(new Vector2(r.x, r.y));
			Vector2 p2 = LocalToScreen(new Vector2(r.x + r.width, r.y));
			Vector2 p3 = LocalToScreen(new Vector2(r.x, r.y + r.height));
			Vector2 p4 = LocalToScreen(new Vector2(r.x + r.width, r.y + r.height));
			float x0 = Math.Min(Math.Min(p1.x, p2.x), Math.Min(p3.x, p4.x));
			float y0 = Math.Min(Math.Min(p1.y, p2.y), Math.Min(p3.y, p4.y));
			float x1 = Math.Max(Math.Max(p1.x, p2.x), Math.Max(p3.x, p4.x));
			float y1 = Math.Max(Math.Max(p1.y, p2.y), Math.Max(p3.y, p4.y));
			return new Rect(x0, y0, x1 - x0, y1 - y0);
		}

		// Whether a point in screen GUI space falls in the local rect.
		static bool Hit(Rect r, Vector2 screenPoint)
		{
			Vector2 p = ScreenToLocal(screenPoint);
			return p.x >= r.x && p.x < r.x + r.width && p.y >= r.y && p.y < r.y + r.height;
		}

		// ---- groups ----

		public static void BeginGroup(Rect position)
		{
			TakeName();
			groups.Add(groupOffset);
			// Only the offset is pushed, so nothing drawn inside is clipped to the group's rect,
			// unlike Unity, where a group clips its contents.
			groupOffset = new Vector2(groupOffset.x + position.x, groupOffset.y + position.y);
		}

		public static void EndGroup()
		{
			if (groups.Count == 0)
				return;
			groupOffset = groups[groups.Count - 1];
			groups.RemoveAt(groups.Count - 1);
		}

		// ---- focus ----

		public static void SetNextControlName(string name)
		{
			nextControlName = name;
		}

		public static void FocusControl(string name)
		{
			if (string.IsNullOrEmpty(name))
				SetFocus(null, null);
			else
				SetFocus("name:" + name, name);
		}

		public static string GetNameOfFocusedControl()
		{
			return focusName ?? "";
		}

		static void SetFocus(string key, string name)
		{
			focusKey = key;
			focusName = key == null ? null : (name ?? "");
		}

		static string TakeName()
		{
			string n = nextControlName;
			nextControlName = null;
			return n;
		}

		// ---- controls ----

		public static void Label(Rect position, string text, GUIStyle style)
		{
			TakeName();
			Record("Label", position, text, style, null, false);
		}

		public static void Box(Rect position, string text)
		{
			Box(position, text, null);
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			TakeName();
			Record("Box", position, text, style, null, false);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("Texture", position, "", null, NameOf(image), false);
		}

		// True on the mouse-up inside the rect when the mouse-down was inside it too.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			TakeName();
			Event e = Event.current;
			switch (e.type)
			{
				case EventType.MouseDown:
					if (enabled && Hit(position, e.screenMousePosition))
						e.Use();
					return false;
				case EventType.MouseUp:
					if (enabled && Hit(position, e.screenMousePosition) && Hit(position, Input.MouseDownPosition(e.button)))
					{
						e.Use();
						return true;
					}
					return false;
				case EventType.Repaint:
					Record("Button", position, text, style, null, false);
					return false;
			}
			return false;
		}

		// True while the button is held down on it (Repaint), and on the mouse-up inside it.
		public static bool RepeatButton(Rect position, string text, GUIStyle style)
		{
			TakeName();
			Event e = Event.current;
			switch (e.type)
			{
				case EventType.MouseDown:
					if (enabled && Hit(position, e.screenMousePosition))
						e.Use();
					return false;
				case EventType.MouseUp:
					if (enabled && Hit(position, Input.MouseDownPosition(e.button)))
					{
						e.Use();
						return Hit(position, e.screenMousePosition);
					}
					return false;
				case EventType.Repaint:
					Record("RepeatButton", position, text, style, null, false);
					return enabled && Input.GetMouseButton(0) && Hit(position, Input.MouseDownPosition(0))
						&& Hit(position, e.screenMousePosition);
			}
			return false;
		}

		// Takes focus on a click (or FocusControl of its name); while focused, takes typed characters
		// (Backspace removes the last one). Returns the new text.
		public static string TextField(Rect position, string text, GUIStyle style)
		{
			string name = TakeName();
			text = text ?? "";
			string key = name != null ? "name:" + name
				: "#" + RuntimeHelpers.GetHashCode(currentScript) + "/" + textFieldCount;
			textFieldCount++;
			bool focused = focusKey == key;
			Event e = Event.current;
			switch (e.type)
			{
				case EventType.MouseDown:
					if (enabled && Hit(position, e.screenMousePosition))
					{
						SetFocus(key, name);
						focusTaken = true;
						e.Use();
					}
					break;
				case EventType.KeyDown:
					if (enabled && focused)
					{
						// Text is edited only at its end: typed characters are appended and
						// Backspace drops the last one, with no caret, selection, arrow keys,
						// Delete or clipboard as in Unity's TextField.
						if (e.keyCode == KeyCode.Backspace || e.character == '\b')
						{
							if (text.Length > 0)
								text = text.Substring(0, text.Length - 1);
							e.Use();
						}
						else if (e.character != '\0' && !char.IsControl(e.character))
						{
							text += e.character;
							e.Use();
						}
					}
					break;
				case EventType.Repaint:
					Record("TextField", position, text, style, null, focused);
					break;
			}
			return text;
		}

		// A click on the track or a drag that began on it sets the value from the pointer's x.
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			TakeName();
			Event e = Event.current;
			switch (e.type)
			{
				case EventType.MouseDown:
					if (enabled && Hit(position, e.screenMousePosition))
					{
						value = SliderValue(position, e.screenMousePosition, leftValue, rightValue);
						e.Use();
					}
					break;
				case EventType.MouseDrag:
				case EventType.MouseUp:
					if (enabled && Hit(position, Input.MouseDownPosition(e.button)))
					{
						value = SliderValue(position, e.screenMousePosition, leftValue, rightValue);
						e.Use();
					}
					break;
				case EventType.Repaint:
					Record("Slider", position, value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture), slider, null, false);
					break;
			}
			return value;
		}

		static float SliderValue(Rect r, Vector2 screenPoint, float left, float right)
		{
			float x = ScreenToLocal(screenPoint).x;
			float t = r.width > 0 ? (x - r.x) / r.width : 0f;
			t = Math.Clamp(t, 0f, 1f);
			return left + (right - left) * t;
		}

		// ---- the record ----

		static void Record(string kind, Rect position, string text, GUIStyle style, string texture, bool focused)
		{
			if (!recording || Event.current.type != EventType.Repaint)
				return;
			GUIRecord.Widget w = new GUIRecord.Widget();
			w.Kind = kind;
			w.Rect = ToScreenRect(position);
			w.Text = text ?? "";
			w.Texture = texture ?? (style != null && style.normal != null ? NameOf(style.normal.background) : null);
			w.Style = style != null && !string.IsNullOrEmpty(style.name) ? style.name : null;
			w.Owner = currentScript != null ? currentScript.GetType().Name : null;
			w.Enabled = enabled;
			w.Focused = focused;
			w.Alpha = color.a;
			GUIRecord.Widgets.Add(w);
		}

		static string NameOf(Texture t)
		{
			if (t == null || string.IsNullOrEmpty(t.name))
				return null;
			return t.name;
		}
	}
}
