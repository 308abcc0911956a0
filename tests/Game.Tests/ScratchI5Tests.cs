using System.IO;
using Xunit;

public class ScratchI5Tests
{
	[Fact]
	public void Scratch()
	{
		string save = Path.Combine(Path.GetTempPath(), "td-tests", System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(save, "0"));
		int level = int.Parse(System.Environment.GetEnvironmentVariable("I5LEVEL") ?? "5");
		File.WriteAllText(Path.Combine(save, "profiles.dat"), "[{\"selected\":\"0\"}][{\"num\":\"0\",\"name\":\"Ann|fhero_02\",\"image\":\"fhero_02\"}]");
		File.WriteAllText(Path.Combine(save, "0", "sl.ini"), System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Global._cryptLevel(level + 1).ToString())));
		File.WriteAllText(Path.Combine(save, "0", "astra.dat"), "{\"0\":\"1\",\"1\":\"2\",\"2\":\"3\"}");
		if (System.Environment.GetEnvironmentVariable("I5PLAYER") != null) File.WriteAllText(Path.Combine(save, "0", "player.dat"), System.Environment.GetEnvironmentVariable("I5PLAYER"));
		GameStart.Start(save); var sw = new StringWriter(); System.Console.SetOut(sw);
		string o = GameStart.Run("wait 40");
		foreach (string c in File.ReadAllLines("/tmp/i5/cmds"))
		{
			o += "> " + c + "\n" + GameStart.Run(c);
		}
		o += "\nconfig.ut: " + (File.Exists(save + "/config.ut") ? File.ReadAllText(save + "/config.ut") : "none");
		o += "\nplayer.dat: " + (File.Exists(save + "/0/player.dat") ? File.ReadAllText(save + "/0/player.dat") : "none");
		foreach (string g in new[]{"globalsound_m"}) if (Global._globalDestroyer_groups.ContainsKey(g)) foreach (System.Collections.DictionaryEntry e in (System.Collections.Hashtable)Global._globalDestroyer_groups[g]) { var go = e.Value as UnityEngine.GameObject; if (go != null) { var a = (UnityEngine.AudioSource)go.GetComponent(typeof(UnityEngine.AudioSource)); o += "\n" + g + " " + a.clip?.name + " playing=" + a.isPlaying + " mute=" + a.mute + " vol=" + a.volume; } }
		o += "\nambient mute=" + Global._globalmapambient.mute + " playing=" + Global._globalmapambient.isPlaying + " vol=" + Global._globalmapambient.volume;
		foreach (System.Collections.Hashtable c in Global._fullCardsMap_arr) o += "\nCARD " + c["cardlabel"] + " type=" + c["type"] + " shoptype=" + c["shoptype"] + " cost=" + c["cost"] + " pricetype=" + c["pricetype"] + " avaible=" + c["avaible"] + " lvlopen=" + c["lvlopen"] + " sys=" + Global._system_AVAIBLE_CARDS[c["cardlabel"]];
		File.WriteAllText("/tmp/i5/log", sw.ToString());
		File.WriteAllText("/tmp/i5/out", o + "\nERRORS:\n" + string.Join("\n", UnityEngine.Engine.Errors));
	}
}
