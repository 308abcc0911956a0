// The host's part of the scenes: what the Unity scenes hold, built in code. Each builder creates only
// the objects that the game's scripts find by name or need as components, with their inspector values.
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public const string First = "boot";

	public static void Register()
	{
		Engine.SceneBuilders[First] = BuildFirst;
		Engine.SceneBuilders["game"] = BuildGame;
		foreach (string field in new[] { "field00_1", "field00_3", "field00_5", "field01_5", "field02_5", "field03_5", "field04_5", "field05_5" })
		{
			Engine.SceneBuilders[field] = BuildField;
		}
	}

	// _bubus runs the boot chain; _splash shows the splash images and video.
	static void BuildFirst()
	{
		Make("_splash", "GUITexture", "AudioSource", "s_SplashScene");
		Make("_bubus", "s_StreamAdditiveScene");
	}

	// The bus carries the controllers; c_StartController is the game's own start.
	static void BuildGame()
	{
		Make("_gui_styles_common", "c_GuiCommonStyleController");
		Make("_gui_styles_window", "c_GuiWindowStyleController");
		Make("_gui_styles_message", "c_GuiMessageStyleController");
		GameObject camera = Make("_walkerCamera", "Camera", "s_HorizontalCamera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(Global._minor_X_camPosition(), 40, -12);
		camera.transform.rotation = Quaternion.Euler(70, 0, 0);
		Set(camera, "s_HorizontalCamera", "moveSpeed", 20f);
		Set(camera, "s_HorizontalCamera", "minH", (float)Global._minor_X_camPosition());
		Set(camera, "s_HorizontalCamera", "maxH", (float)Global._major_X_camPosition());
		GameObject ambient = Make("_globalmapambient", "AudioSource");
		AudioSource ambientSource = (AudioSource)ambient.GetComponent(typeof(AudioSource));
		ambientSource.clip = (AudioClip)Global.gass.Load("sound_ambient_globalmap");
		ambientSource.loop = true;
		ambientSource.Play();
		GameObject bus = new GameObject("_bus");
		bus.SetActive(false);
		foreach (Type type in typeof(Global).Assembly.GetTypes())
		{
			if (type.Name.StartsWith("c_") && type.Name.EndsWith("Controller") || type.Name.StartsWith("c_GameController_"))
			{
				if (typeof(MonoBehaviour).IsAssignableFrom(type) && !type.Name.Contains("Style"))
				{
					bus.AddComponent(type);
				}
			}
		}
		Set(bus, "c_StartController", "walkerCamera", camera);
		Set(bus, "c_StartController", "globalmapambient", ambient.GetComponent(typeof(AudioSource)));
		Set(bus, "c_UpdateController", "layerMaskSquare", (LayerMask)(1 << Ground));
		Set(bus, "c_UpdateController", "layerMaskSquareCatapult", (LayerMask)(1 << Catapult));
		bus.SetActive(true);
	}

	// The layers of the field's ground (and the flags on it) and of the clickable parts of the missile
	// tower and the radar, as c_UpdateController's two masks name them.
	public const int Ground = 8, Catapult = 9;

	// A battlefield (field<rows>_<part>): its root, which the battle puts in its "newbattle" group, and
	// the ground under the tiles (x 4..58, z -1..29, top at y 0) that the mouse ray hits.
	static void BuildField()
	{
		GameObject field = new GameObject("common_battlefield");
		GameObject ground = Make("ground", "BoxCollider");
		ground.layer = Ground;
		ground.transform.parent = field.transform;
		BoxCollider box = (BoxCollider)ground.GetComponent(typeof(BoxCollider));
		box.center = new Vector3(31, -0.5f, 14);
		box.size = new Vector3(120, 1, 80);
	}

	// A scene object with the named components (those in the build); Unity gives every GUIStyle field
	// of a script a style of its own, so empty ones are filled.
	static GameObject Make(string name, params string[] components)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		foreach (string component in components)
		{
			Type type = FindType(component);
			if (type != null)
			{
				go.AddComponent(type);
			}
		}
		foreach (Component component in go.GetComponents(typeof(MonoBehaviour)))
		{
			foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (field.FieldType == typeof(GUIStyle) && field.GetValue(component) == null)
				{
					field.SetValue(component, new GUIStyle());
				}
				// a style's background art is the bundle's texture of the style's name, if it has one
				if (field.FieldType == typeof(GUIStyle) && Global.gass != null && Global.gass.Load(field.Name) is Texture2D)
				{
					((GUIStyle)field.GetValue(component)).normal.background = (Texture2D)Global.gass.Load(field.Name);
				}
			}
		}
		go.SetActive(true);
		return go;
	}

	static void Set(GameObject go, string component, string field, object value)
	{
		Type type = FindType(component);
		Component target = type == null ? null : go.GetComponent(type);
		if (target != null)
		{
			type.GetField(field).SetValue(target, value);
		}
	}

	static Type FindType(string name)
	{
		return typeof(Global).Assembly.GetType(name) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name);
	}
}
