// The host's part of the player: starts the first scene and turns typed commands into frames and input.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class Host
{
	public static bool Quit;

	public static void Start(string dataDir, string saveDir, int seed)
	{
		Engine.Reset(seed);
		Input.Reset();
		Application.dataPath = Path.GetFullPath(dataDir);
		Application.persistentDataPath = Path.GetFullPath(saveDir);
		Directory.CreateDirectory(Application.persistentDataPath);
		// A new process starts with Global's statics at their defaults, then as its static
		// constructor sets them. TypeInitializer.Invoke does not run a static constructor a second
		// time, so it is called from a dynamic method.
		foreach (System.Reflection.FieldInfo field in typeof(Global).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
		{
			if (!field.IsLiteral && !field.IsInitOnly)
			{
				field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			}
		}
		System.Reflection.Emit.DynamicMethod staticConstructor = new System.Reflection.Emit.DynamicMethod("Global_cctor", null, null, typeof(Global).Module, true);
		System.Reflection.Emit.ILGenerator il = staticConstructor.GetILGenerator();
		il.Emit(System.Reflection.Emit.OpCodes.Call, typeof(Global).TypeInitializer);
		il.Emit(System.Reflection.Emit.OpCodes.Ret);
		staticConstructor.Invoke(null, null);
		Quit = false;
		Scenes.Register();
		Application.LoadLevel(Scenes.First);
	}

	// Runs one command; returns what it prints.
	public static string Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return "";
		}
		string rest = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "wait":
				Engine.Wait(Number(rest));
				break;
			case "frames":
				Engine.Frames(int.Parse(rest));
				break;
			case "move":
				Input.QueueMove(Number(rest.Split(' ')[0]), Number(rest.Split(' ')[1]));
				Settle();
				break;
			case "click":
				Input.QueueClick(Number(rest.Split(' ')[0]), Number(rest.Split(' ')[1]));
				Settle();
				break;
			case "press":
				GUIRecord.Widget widget = GUIRecord.FindLast(rest);
				if (widget == null)
				{
					return "no widget \"" + rest + "\" on the screen\n";
				}
				Input.QueueClick(widget.Rect.x + widget.Rect.width / 2, widget.Rect.y + widget.Rect.height / 2);
				Settle();
				break;
			case "key":
				// Names joined by '+' are held together; the last is the key pressed.
				string[] keys = rest.ToLowerInvariant().Split('+');
				string held = string.Join("+", keys, 0, keys.Length - 1);
				Input.QueueKey((KeyCode)Enum.Parse(typeof(KeyCode), keys[keys.Length - 1], true), held.Contains("control"), held.Contains("shift"), held.Contains("alt"));
				Settle();
				break;
			case "type":
				Input.QueueText(rest);
				Settle();
				break;
			case "screen":
				StringBuilder text = new StringBuilder();
				foreach (GUIRecord.Widget w in GUIRecord.Widgets)
				{
					text.Append(w).Append('\n');
				}
				return text.ToString();
			case "quit":
				Quit = true;
				break;
			default:
				return "unknown command: " + words[0] + "\n";
		}
		if (Application.isQuitting)
		{
			Quit = true;
		}
		return "";
	}

	// Runs frames until the queued input is taken, then one more so its effects are drawn.
	static void Settle()
	{
		while (Input.pendingSteps > 0)
		{
			Engine.Step();
		}
		Engine.Frames(2);
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}
}
