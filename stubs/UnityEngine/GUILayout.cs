// Stand-in for the Unity engine (UnityEngine): a plain working replacement so the game's scripts run.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Automatic layout done at once, in one pass: each group has a cursor that moves down (vertical)
	// or right (horizontal) by the size of each element. The outermost group is the whole screen,
	// started afresh for every OnGUI call.
	public static class GUILayout
	{
		class Group
		{
			public Rect rect;          // in the space of the current GUI group
			public bool horizontal;
			public bool isArea;
			public float cursor;       // along the direction
			public float across;       // largest size across the direction
		}

		static readonly List<Group> stack = new List<Group>();

		internal static void ResetState()
		{
			stack.Clear();
			stack.Add(new Group { rect = new Rect(0, 0, Screen.width, Screen.height) });
		}

		static Group Top
		{
			get
			{
				if (stack.Count == 0)
					ResetState();
				return stack[stack.Count - 1];
			}
		}

		public static GUILayoutOption Width(float width)
		{
			return new GUILayoutOption(GUILayoutOption.Kind.Width, width);
		}

		public static void BeginArea(Rect screenRect)
		{
			GUI.BeginGroup(screenRect);
			stack.Add(new Group { rect = new Rect(0, 0, screenRect.width, screenRect.height), isArea = true });
		}

		public static void EndArea()
		{
			while (stack.Count > 1)
			{
				Group g = stack[stack.Count - 1];
				stack.RemoveAt(stack.Count - 1);
				if (g.isArea)
					break;
			}
			GUI.EndGroup();
		}

		public static void BeginHorizontal(params GUILayoutOption[] options)
		{
			Group parent = Top;
			Rect r = parent.horizontal
				? new Rect(parent.rect.x + parent.cursor, parent.rect.y, parent.rect.width - parent.cursor, parent.rect.height)
				: new Rect(parent.rect.x, parent.rect.y + parent.cursor, parent.rect.width, parent.rect.height - parent.cursor);
			float w = OptionWidth(options);
			if (w >= 0)
				r.width = w;
			stack.Add(new Group { rect = r, horizontal = true });
		}

		public static void EndHorizontal()
		{
			if (stack.Count <= 1 || !Top.horizontal)
				return;
			Group g = Top;
			stack.RemoveAt(stack.Count - 1);
			Place(g.cursor, g.across);
		}

		public static void Space(float pixels)
		{
			Top.cursor += pixels;
		}

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			Rect r = Reserve(new GUIContent(text), style, options);
			GUI.Label(r, text, style);
		}

		// Size of the content in the style, within the current group, and its place there.
		internal static Rect Reserve(GUIContent content, GUIStyle style, GUILayoutOption[] options)
		{
			Group g = Top;
			float room = g.horizontal ? g.rect.width - g.cursor : g.rect.width;
			float w = OptionWidth(options);
			if (w < 0)
			{
				if (style != null && style.fixedWidth > 0)
					w = style.fixedWidth;
				else if ((style == null || style.stretchWidth) && !g.horizontal)
					w = Math.Max(0f, room);
				else
					w = (style ?? GUIStyle.none).NaturalWidth(content);
			}
			float h = (style ?? GUIStyle.none).CalcHeight(content, w);
			return Place(w, h);
		}

		static Rect Place(float w, float h)
		{
			Group g = Top;
			Rect r;
			if (g.horizontal)
			{
				r = new Rect(g.rect.x + g.cursor, g.rect.y, w, h);
				g.cursor += w;
				g.across = Math.Max(g.across, h);
			}
			else
			{
				r = new Rect(g.rect.x, g.rect.y + g.cursor, w, h);
				g.cursor += h;
				g.across = Math.Max(g.across, w);
			}
			return r;
		}

		static float OptionWidth(GUILayoutOption[] options)
		{
			float w = -1f;
			if (options != null)
				foreach (GUILayoutOption o in options)
					if (o != null && o.kind == GUILayoutOption.Kind.Width)
						w = o.value;
			return w;
		}
	}
}
