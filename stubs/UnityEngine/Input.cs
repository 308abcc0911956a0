// Stand-in for the Unity engine (UnityEngine): a plain working replacement so the game's scripts run.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Insert = 277,
		Home = 278,
		End = 279,
		PageUp = 280,
		PageDown = 281,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		RightAlt = 307,
		LeftAlt = 308,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	// Input state. The host queues actions (coordinates in GUI space, origin top-left); BeginFrame
	// plays one step a frame: a click is the button going down in one frame and up in the next at the
	// same place, a key is down for one frame and up in the next. Each step also makes the IMGUI
	// events that GUI.RunFrame hands to OnGUI in that frame.
	public static class Input
	{
		static readonly Queue<Action> steps = new Queue<Action>();
		static readonly List<Event> events = new List<Event>();
		static readonly bool[] buttonHeld = new bool[3];
		static readonly bool[] buttonDown = new bool[3];
		static readonly bool[] buttonUp = new bool[3];
		static readonly Vector2[] buttonDownAt = new Vector2[3];
		static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		static Vector2 mouse = new Vector2(Screen.width / 2, Screen.height / 2);
		static bool alt, control, shift, releaseModifiers;

		// ---- host side ----

		public static void QueueMove(float x, float y)
		{
			steps.Enqueue(() => MoveTo(new Vector2(x, y)));
		}

		public static void QueueClick(float x, float y) { QueueClick(x, y, 0); }

		public static void QueueClick(float x, float y, int button)
		{
			Vector2 p = new Vector2(x, y);
			steps.Enqueue(() => Press(p, button));
			steps.Enqueue(() => Release(p, button));
		}

		public static void QueueKey(KeyCode key) { QueueKey(key, false, false, false); }

		// The modifiers are held in both frames of the key (Event.control/shift/alt, GetKey).
		public static void QueueKey(KeyCode key, bool withControl, bool withShift, bool withAlt)
		{
			steps.Enqueue(() =>
			{
				SetModifiers(withControl, withShift, withAlt);
				KeyDown(key, '\0');
			});
			steps.Enqueue(() =>
			{
				KeyUp(key);
				releaseModifiers = true;
			});
		}

		// Types the characters: one KeyDown event per character in one frame, the keys up in the next.
		public static void QueueText(string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			steps.Enqueue(() =>
			{
				foreach (char c in text)
					KeyDown(KeyFor(c), c);
			});
			steps.Enqueue(() =>
			{
				foreach (char c in text)
					KeyUp(KeyFor(c));
			});
		}

		// Frames still queued (the host can step until this is 0).
		public static int pendingSteps { get { return steps.Count; } }

		public static void BeginFrame()
		{
			events.Clear();
			keysDown.Clear();
			keysUp.Clear();
			for (int i = 0; i < 3; i++)
				buttonDown[i] = buttonUp[i] = false;
			if (releaseModifiers)
			{
				SetModifiers(false, false, false);
				releaseModifiers = false;
			}
			if (steps.Count > 0)
				steps.Dequeue()();
		}

		public static void EndFrame()
		{
			events.Clear();
		}

		// Forgets the queue and every held key and button; the pointer goes back to the screen centre.
		public static void Reset()
		{
			steps.Clear();
			events.Clear();
			keysHeld.Clear();
			keysDown.Clear();
			keysUp.Clear();
			for (int i = 0; i < 3; i++)
				buttonHeld[i] = buttonDown[i] = buttonUp[i] = false;
			alt = control = shift = releaseModifiers = false;
			mouse = new Vector2(Screen.width / 2, Screen.height / 2);
			GUI.ResetState();
		}

		// ---- for GUI ----

		internal static List<Event> FrameEvents { get { return events; } }

		internal static Vector2 guiMousePosition { get { return mouse; } }

		internal static Vector2 MouseDownPosition(int button)
		{
			return buttonDownAt[Math.Clamp(button, 0, 2)];
		}

		// A fresh event of the given type carrying the pointer and the modifiers.
		internal static Event NewEvent(EventType type)
		{
			Event e = new Event(type);
			e.screenMousePosition = mouse;
			e.alt = alt;
			e.control = control;
			e.shift = shift;
			return e;
		}

		// ---- game side ----

		public static Vector3 mousePosition
		{
			get { return new Vector3(mouse.x, Screen.height - mouse.y, 0); }
		}

		public static bool GetMouseButton(int button) { return Valid(button) && buttonHeld[button]; }
		public static bool GetMouseButtonUp(int button) { return Valid(button) && buttonUp[button]; }

		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		public static bool anyKeyDown
		{
			get { return keysDown.Count > 0 || buttonDown[0] || buttonDown[1] || buttonDown[2]; }
		}

		// Raw -1/0/1 from the keys mapped to the axis; axes without keys here ("Mouse ScrollWheel") are 0.
		public static float GetAxis(string axisName)
		{
			switch (axisName)
			{
				case "Horizontal":
					return Axis(KeyCode.RightArrow, KeyCode.D, KeyCode.LeftArrow, KeyCode.A);
				case "Vertical":
					return Axis(KeyCode.UpArrow, KeyCode.W, KeyCode.DownArrow, KeyCode.S);
				default:
					return 0f;
			}
		}

		public static int touchCount { get { return 0; } }

		public static Touch GetTouch(int index)
		{
			return new Touch();
		}

		// ---- steps ----

		static bool Valid(int button) { return button >= 0 && button < 3; }

		static float Axis(KeyCode plus, KeyCode plus2, KeyCode minus, KeyCode minus2)
		{
			float v = 0f;
			if (GetKey(plus) || GetKey(plus2)) v += 1f;
			if (GetKey(minus) || GetKey(minus2)) v -= 1f;
			return v;
		}

		static void MoveTo(Vector2 p)
		{
			Vector2 delta = new Vector2(p.x - mouse.x, p.y - mouse.y);
			mouse = p;
			bool dragging = buttonHeld[0] || buttonHeld[1] || buttonHeld[2];
			Event e = NewEvent(dragging ? EventType.MouseDrag : EventType.MouseMove);
			e.delta = delta;
			e.button = buttonHeld[0] ? 0 : buttonHeld[1] ? 1 : buttonHeld[2] ? 2 : 0;
			events.Add(e);
		}

		static void Press(Vector2 p, int button)
		{
			if (!Valid(button))
				return;
			Vector2 delta = new Vector2(p.x - mouse.x, p.y - mouse.y);
			mouse = p;
			buttonHeld[button] = true;
			buttonDown[button] = true;
			buttonDownAt[button] = p;
			Event e = NewEvent(EventType.MouseDown);
			e.button = button;
			e.clickCount = 1;
			e.delta = delta;
			events.Add(e);
		}

		static void Release(Vector2 p, int button)
		{
			if (!Valid(button))
				return;
			mouse = p;
			buttonHeld[button] = false;
			buttonUp[button] = true;
			Event e = NewEvent(EventType.MouseUp);
			e.button = button;
			e.clickCount = 1;
			events.Add(e);
		}

		static void KeyDown(KeyCode key, char c)
		{
			if (key != KeyCode.None)
			{
				keysHeld.Add(key);
				keysDown.Add(key);
			}
			Event e = NewEvent(EventType.KeyDown);
			e.keyCode = key;
			e.character = c;
			events.Add(e);
		}

		static void KeyUp(KeyCode key)
		{
			if (key != KeyCode.None)
			{
				keysHeld.Remove(key);
				keysUp.Add(key);
			}
			Event e = NewEvent(EventType.KeyUp);
			e.keyCode = key;
			events.Add(e);
		}

		static void SetModifiers(bool withControl, bool withShift, bool withAlt)
		{
			control = withControl;
			shift = withShift;
			alt = withAlt;
			Hold(KeyCode.LeftControl, withControl);
			Hold(KeyCode.LeftShift, withShift);
			Hold(KeyCode.LeftAlt, withAlt);
		}

		static void Hold(KeyCode key, bool on)
		{
			if (on) keysHeld.Add(key);
			else keysHeld.Remove(key);
		}

		// The key that types the character, where there is a plain one.
		static KeyCode KeyFor(char c)
		{
			char l = char.ToLowerInvariant(c);
			if (l >= 'a' && l <= 'z') return KeyCode.A + (l - 'a');
			if (c >= '0' && c <= '9') return KeyCode.Alpha0 + (c - '0');
			switch (c)
			{
				case ' ': return KeyCode.Space;
				case '\b': return KeyCode.Backspace;
				case '\t': return KeyCode.Tab;
				case '\n':
				case '\r': return KeyCode.Return;
				default: return KeyCode.None;
			}
		}
	}
}
