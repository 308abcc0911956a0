// Stand-in for the Unity engine (UnityEngine): a plain working replacement so the game's scripts run.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIElement : Behaviour
	{
	}

	// A flat image on the screen, placed as in Unity: transform.position x,y in viewport units
	// (0..1, origin bottom-left) and localScale x,y as a fraction of the screen, plus pixelInset.
	public class GUITexture : GUIElement
	{
		public Texture texture { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }

		// The enabled GUITextures of active scene objects.
		internal static IEnumerable<GUITexture> Live()
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go == null || !go.activeInHierarchy)
					continue;
				foreach (Component c in go.GetComponents(typeof(GUITexture)))
				{
					GUITexture t = (GUITexture)c;
					if (t != null && t.enabled)
						yield return t;
				}
			}
		}

		// The drawn rectangle in GUI space (origin top-left).
		internal Rect GetGuiRect()
		{
			float sw = Screen.width, sh = Screen.height;
			Vector3 pos = transform.position;
			Vector3 scale = transform.localScale;
			float w = scale.x * sw + pixelInset.width;
			float h = scale.y * sh + pixelInset.height;
			float x = pos.x * sw - scale.x * sw * 0.5f + pixelInset.x;
			float y = pos.y * sh - scale.y * sh * 0.5f + pixelInset.y;
			return new Rect(x, sh - (y + h), w, h);
		}
	}
}
