// Stand-in for the Unity engine (UnityEngine): a plain working replacement so the game's scripts run.
using System;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Texture2D background { get; set; }
	}

	// Nothing is rendered here: a style carries the background texture (its name goes to the record)
	// and the size settings GUILayout and CalcHeight read.
	public class GUIStyle
	{
		// Text is measured with a plain estimate: this many pixels a character and a line.
		internal const float CharWidth = 7f;
		internal const float LineHeight = 16f;

		static readonly GUIStyle _none = new GUIStyle();

		public GUIStyle()
		{
			name = "";
			normal = new GUIStyleState();
			stretchWidth = true;
		}

		public static GUIStyle none { get { return _none; } }

		public string name { get; set; }
		public GUIStyleState normal { get; set; }
		public bool stretchWidth { get; set; }
		public float fixedWidth { get; set; }
		public float fixedHeight { get; set; }

		// Height of the content wrapped to the width: lines of CharWidth-wide characters.
		public float CalcHeight(GUIContent content, float width)
		{
			if (fixedHeight > 0)
				return fixedHeight;
			return TextLines(content != null ? content.text : null, width) * LineHeight;
		}

		// Width the text takes unwrapped (its longest line), or fixedWidth.
		internal float NaturalWidth(GUIContent content)
		{
			if (fixedWidth > 0)
				return fixedWidth;
			string text = content != null ? content.text : null;
			int longest = 0;
			if (!string.IsNullOrEmpty(text))
				foreach (string line in text.Split('\n'))
					longest = Math.Max(longest, line.TrimEnd('\r').Length);
			return longest * CharWidth;
		}

		internal static int TextLines(string text, float width)
		{
			if (string.IsNullOrEmpty(text))
				return 1;
			int perLine = Math.Max(1, (int)(width / CharWidth));
			int lines = 0;
			foreach (string line in text.Split('\n'))
			{
				int n = line.TrimEnd('\r').Length;
				lines += Math.Max(1, (n + perLine - 1) / perLine);
			}
			return lines;
		}

		public override string ToString() { return name; }
	}

	public class GUIContent
	{
		public string text { get; set; }

		public GUIContent() { text = ""; }
		public GUIContent(string text) { this.text = text ?? ""; }
	}

	public sealed class GUILayoutOption
	{
		internal enum Kind { Width, Height }
		internal readonly Kind kind;
		internal readonly float value;

		internal GUILayoutOption(Kind kind, float value)
		{
			this.kind = kind;
			this.value = value;
		}
	}

	public static class GUILayoutUtility
	{
		public static Rect GetRect(GUIContent content, GUIStyle style)
		{
			return GUILayout.Reserve(content, style, null);
		}

		public static Rect GetRect(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUILayout.Reserve(content, style, options);
		}
	}

	public static class GUIUtility
	{
		// Turns the GUI about the point (in the current group's space) by angle degrees, clockwise on
		// screen: GUI.matrix becomes rotate-about-pivot x GUI.matrix.
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector2 p = GUI.GroupToAbsolute(pivotPoint);
			double half = angle * Math.PI / 360.0;
			Quaternion rot = new Quaternion(0f, 0f, (float)Math.Sin(half), (float)Math.Cos(half));
			Matrix4x4 m = Matrix4x4.TRS(new Vector3(p.x, p.y, 0f), rot, new Vector3(1f, 1f, 1f))
				* Matrix4x4.TRS(new Vector3(-p.x, -p.y, 0f), Quaternion.identity, new Vector3(1f, 1f, 1f));
			GUI.matrix = m * GUI.matrix;
		}
	}
}
