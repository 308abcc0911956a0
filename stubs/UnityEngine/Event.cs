// Stand-in for the Unity engine (UnityEngine): a plain working replacement so the game's scripts run.
namespace UnityEngine
{
	public enum EventType
	{
		MouseDown = 0,
		MouseUp = 1,
		MouseMove = 2,
		MouseDrag = 3,
		KeyDown = 4,
		KeyUp = 5,
		ScrollWheel = 6,
		Repaint = 7,
		Layout = 8,
		Ignore = 11,
		Used = 12
	}

	// One IMGUI event. The mouse position is kept in screen GUI space (origin top-left); reading
	// mousePosition gives it in the space of the current group and GUI.matrix, as Unity does.
	public class Event
	{
		static Event _current = new Event(EventType.Ignore);

		public static Event current
		{
			get { return _current; }
			set { _current = value ?? new Event(EventType.Ignore); }
		}

		public EventType type { get; set; }
		// The pointer in screen GUI space (origin top-left), before groups and GUI.matrix.
		internal Vector2 screenMousePosition;
		public Vector2 delta { get; set; }
		public int button { get; set; }
		public int clickCount { get; set; }
		public bool alt { get; set; }
		public bool control { get; set; }
		public bool shift { get; set; }
		public KeyCode keyCode { get; set; }
		public char character { get; set; }

		public Event() { type = EventType.Ignore; }
		public Event(EventType type) { this.type = type; }

		public Vector2 mousePosition
		{
			get { return GUI.ScreenToLocal(screenMousePosition); }
			set { screenMousePosition = GUI.LocalToScreen(value); }
		}

		public bool isMouse
		{
			get
			{
				return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseMove
					|| type == EventType.MouseDrag;
			}
		}

		public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }

		public void Use()
		{
			if (type == EventType.Repaint || type == EventType.Layout)
				return;
			type = EventType.Used;
		}

		public override string ToString()
		{
			return type + " " + screenMousePosition.x + "," + screenMousePosition.y
				+ (isKey ? " " + keyCode + (character != '\0' ? " '" + character + "'" : "") : "");
		}
	}
}
