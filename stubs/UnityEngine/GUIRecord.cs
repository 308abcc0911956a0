// Stand-in for the Unity engine (UnityEngine): a plain working replacement so the game's scripts run.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine
{
	// The recorded screen: what the last Repaint pass drew, back to front (GUITextures first, then
	// every GUI call of the OnGUI scripts in drawing order). Rects are absolute, in GUI space.
	public static class GUIRecord
	{
		public class Widget
		{
			public string Kind;        // Label, Box, Button, RepeatButton, TextField, Slider, Texture, GUITexture
			public Rect Rect;
			public string Text;
			public string Texture;     // texture name, or null
			public string Style;       // style name, or null
			public string Owner;       // type of the script that drew it
			public bool Enabled = true;
			public bool Focused;
			public float Alpha = 1f;

			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(Kind).Append(" \"").Append(Text ?? "").Append("\" (")
					.Append(Num(Rect.x)).Append(',').Append(Num(Rect.y)).Append(',')
					.Append(Num(Rect.width)).Append(',').Append(Num(Rect.height)).Append(')');
				if (Texture != null)
					sb.Append(" tex=").Append(Texture);
				if (!Enabled)
					sb.Append(" disabled");
				if (Focused)
					sb.Append(" focused");
				if (Alpha < 1f)
					sb.Append(" alpha=").Append(Num(Alpha));
				return sb.ToString();
			}

			static string Num(float f)
			{
				return f.ToString("0.##", CultureInfo.InvariantCulture);
			}
		}

		public static List<Widget> Widgets = new List<Widget>();

		// The last drawn (frontmost) widget with this text, or null.
		public static Widget FindLast(string text)
		{
			for (int i = Widgets.Count - 1; i >= 0; i--)
				if (Widgets[i].Text == text)
					return Widgets[i];
			return null;
		}
	}
}
