using System.IO;
using System.Collections;
using System.Reflection;
using Xunit;

public class ScratchI8Tests
{
	static string Show(object v)
	{
		if (v is Hashtable h) { string s = "{"; foreach (DictionaryEntry e in h) s += e.Key + ":" + (e.Value is Hashtable ? Show(e.Value) : e.Value) + ", "; return s + "}"; }
		if (v is UnityScript.Lang.Array a) { string s = "["; foreach (object o in a) s += Show(o) + ", "; return s + "]"; }
		return v == null ? "null" : v.ToString();
	}

	[Fact]
	public void Scratch()
	{
		string save = System.Environment.GetEnvironmentVariable("I8SAVE");
		GameStart.Start(save); var sw = new StringWriter(); System.Console.SetOut(sw);
		string o = "";
		foreach (string c in File.ReadAllLines("/tmp/i8/cmds"))
		{
			if (c.StartsWith("?"))
			{
				foreach (string n in c.Substring(1).Trim().Split(' '))
				{
					FieldInfo f = typeof(Global).GetField(n, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
					o += "? " + n + " = " + (f == null ? "(no field)" : Show(f.GetValue(null))) + "\n";
				}
				continue;
			}
			if (c.StartsWith("!tile") || c.StartsWith("!cast"))
			{
				string[] w = c.Split(' ');
				UnityEngine.Vector3 p = UnityEngine.Camera.main.WorldToScreenPoint(Global.getVector3OfTileByRowCol(int.Parse(w[1]), int.Parse(w[2]), false, false));
				string cmd = (c.StartsWith("!tile") ? "click " : "move ") + (int)p.x + " " + (int)(UnityEngine.Screen.height - p.y);
				o += "> " + c + " -> " + cmd + "\n" + GameStart.Run(cmd);
				continue;
			}
			if (c == "!bubble")
			{
				var m = System.Text.RegularExpressions.Regex.Match(GameStart.Run("screen"), @"Button """" \(([-\d.]+),([-\d.]+),100,100\)");
				string cmd = m.Success ? "click " + (int)(float.Parse(m.Groups[1].Value) + 50) + " " + (int)(float.Parse(m.Groups[2].Value) + 50) : "screen";
				o += "> !bubble -> " + (m.Success ? cmd : "none") + "\n"; if (m.Success) GameStart.Run(cmd);
				continue;
			}
			if (c == "!next")
			{
				for (int k = 0; k < 12 && !GameStart.Run("press Next").Contains("no widget"); k++) { o += "(next)"; GameStart.Run("wait 1"); }
				o += "\n";
				continue;
			}
			if (c.StartsWith("!objects"))
			{
				string filter = c.Substring(8).Trim();
				foreach (UnityEngine.GameObject go in UnityEngine.Engine.SceneObjects())
					if (go.name.Contains(filter)) o += "  obj " + go.name + " " + go.transform.position + " active=" + go.activeSelf + "\n";
				continue;
			}
			o += "> " + c + "\n" + GameStart.Run(c);
		}
		File.WriteAllText("/tmp/i8/log", sw.ToString());
		File.WriteAllText("/tmp/i8/out", o + "\nERRORS:\n" + string.Join("\n", UnityEngine.Engine.Errors));
	}
}
