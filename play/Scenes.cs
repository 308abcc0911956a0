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
		bus.SetActive(true);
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
