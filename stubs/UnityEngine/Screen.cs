// Stand-in for the Unity engine (UnityEngine): a plain working replacement so the game's scripts run.
namespace UnityEngine
{
	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }

		public override string ToString() { return width + " x " + height; }
	}

	// The window the game draws into. The desktop (and the starting window) is 1280 x 800; the game
	// changes the window with SetResolution, as in Unity.
	public static class Screen
	{
		static int _width = 1280, _height = 800;
		static int _desktopWidth = 1280, _desktopHeight = 800;

		public static int width { get { return _width; } }
		public static int height { get { return _height; } }
		public static bool fullScreen { get; set; }
		public static bool showCursor { get; set; } = true;

		// In fullscreen it is the screen mode in use; in a window it is the desktop's.
		public static Resolution currentResolution
		{
			get
			{
				Resolution r = new Resolution();
				r.width = fullScreen ? _width : _desktopWidth;
				r.height = fullScreen ? _height : _desktopHeight;
				r.refreshRate = 60;
				return r;
			}
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			_width = width;
			_height = height;
			fullScreen = fullscreen;
		}
	}
}
