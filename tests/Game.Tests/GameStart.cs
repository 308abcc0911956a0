using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Starts the program as play/ does, in a save folder of its own.
public static class GameStart
{
	public static string Repo = FindRepo();

	public static string Start(string saveDir = null)
	{
		saveDir ??= Path.Combine(Path.GetTempPath(), "td-tests", Guid.NewGuid().ToString("N"));
		Host.Start(Path.Combine(Repo, "data"), saveDir, 1);
		return saveDir;
	}

	public static string Run(params string[] commands)
	{
		string output = "";
		foreach (string command in commands)
		{
			output += Host.Run(command);
		}
		return output;
	}

	// A save folder holding profile 0, "Ann", at that level, with the mission stars given
	// (astra.dat), and Bob's profile, never loaded, as the profile code writes them.
	public static string Profile(int level, string stars)
	{
		string save = Path.Combine(Path.GetTempPath(), "td-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(save, "0"));
		File.WriteAllText(Path.Combine(save, "profiles.dat"), "[{\"selected\":\"0\"}][{\"num\":\"0\",\"name\":\"Ann|fhero_02\",\"image\":\"fhero_02\"}][{\"num\":\"1\",\"name\":\"Bob|fhero_02\",\"image\":\"fhero_02\"}]");
		File.WriteAllText(Path.Combine(save, "0", "sl.ini"), CommonUtils.base64encode(Global._cryptLevel(level + 1).ToString()));
		File.WriteAllText(Path.Combine(save, "0", "astra.dat"), stars);
		return save;
	}

	// That profile, the game started on it and left on the menu.
	public static string StartWithProfile(int level, string stars = "{}")
	{
		string save = Profile(level, stars);
		Start(save);
		Run("wait 20");
		return save;
	}

	// A player at that level starts the next mission with the deck's first five cards (reactor,
	// laser gun ...) and the battle runs. The commands given run on the menu first.
	public static string StartBattle(int level, params string[] onTheMenu)
	{
		string save = StartWithProfile(level);
		Run(onTheMenu);
		Run("press Play", "wait 5", "press Start mission", "wait 3", "press Next", "wait 1", "press Next", "wait 2", "press Battle!", "wait 15");
		PickDeckAndFight();
		return save;
	}

	public static void PickDeckAndFight()
	{
		while (!Run("press Next").Contains("no widget"))
		{
			Run("wait 1");
		}
		Run("click 77 84", "wait 0.5", "click 143 84", "wait 0.5", "click 209 84", "wait 0.5", "click 275 84", "wait 0.5", "click 341 84", "wait 0.5", "press Battle!", "wait 10");
	}

	static readonly string[] Cards = { "managenerator", "tower_lasergun", "tower_machinegun", "tower_flamethrower", "tower_concretebunker", "tower_earthenbunker", "tower_bigobstacle", "tower_fortifiedbunker", "tower_plasmagun", "tower_trench", "tower_demotivator", "tower_missiletower", "tower_radar", "towernpc_infantryman", "towernpc_battletank", "towernpc_bigdestroyer", "towernpc_droidhunter", "towernpc_flamethrowerman", "towernpc_hedgehopper", "towernpc_lighttank", "towernpc_paratrooper", "towernpc_walkingtank", "trap_minestretching", "trap_emittingdot", "trap_hedgehog", "trap_mine", "trap_nitrogenbomb", "trap_plasmareactor", "spell_plasmabeam", "spell_poisongas", "spell_napalm", "spell_bombing", "spell_nuclearexplosion" };

	// A player at that level with every card bought, 50 of each unit and trap, and every hint seen,
	// in the battle of the next mission with the deck picked on the deck screen (each a click on a
	// card, "p2" the next page). Cards sit in a grid of five from (77,84), 66 px apart and 86 down.
	public static void Battle(int level, params string[] deck)
	{
		string save = Profile(level, "{}");
		File.WriteAllText(Path.Combine(save, "0", "hlp.dat"), "[{\"hasUsedSpell\":\"True\",\"hasUsedTrap\":\"True\",\"hasUsedWall\":\"True\",\"hasUsedBreak\":\"True\",\"hasUsedFlagHugeWave\":\"True\",\"hasDroppedEmerald\":\"True\",\"hasExplodedEmerald\":\"True\"}]");
		string units = "", avaible = "";
		foreach (string card in Cards)
		{
			bool unit = card.StartsWith("towernpc") || card.StartsWith("trap");
			units += unit ? ",\"" + card + "\":\"50\"" : "";
			avaible += ",\"" + card + "\":\"" + (unit ? "3" : "1") + "\"";
		}
		File.WriteAllText(Path.Combine(save, "0", "player.dat"), "[{\"credits\":\"99999\"}][{\"credits\":\"1\"}][{" + units.Substring(1) + "}][{" + avaible.Substring(1) + "}][{}]");
		Start(save);
		Run("wait 20", "press Play", "wait 1", "press Start mission", "press Next", "wait 0.5", "press Next", "wait 0.5", "press Battle!", "wait 12");
		while (!Run("press Next").Contains("no widget"))
		{
		}
		foreach (string card in deck)
		{
			Run(card == "p2" ? "click 400 229" : "click " + card);
		}
		Run("press Battle!", "wait 25");
	}


	// Waits up to 60 s for the first enemy of that type.
	public static GameObject Mob(string type)
	{
		for (int i = 0; i < 60 && !Mobs().Any(m => m.label == type); i++)
		{
			Run("wait 1");
		}
		s_NpcParams mob = Mobs().FirstOrDefault(m => m.label == type);
		return mob == null ? null : mob.gameObject;
	}

	// Slot ready and paid for.
	public static bool Ready(int slot, int cost)
	{
		return slot > 0 && Global._system_manacount >= cost && Equals(((Hashtable)Global._battleDeck[slot - 1])["currentcooldown"], "0");
	}

	// The deck slot (1 to 10) of that card, 0 when the deck lacks it.
	static int Slot(string type)
	{
		for (int slot = 0; slot < Global._battleDeck.length; slot++)
		{
			if (Equals(((Hashtable)Global._battleDeck[slot])["type"], type))
			{
				return slot + 1;
			}
		}
		return 0;
	}

	// Holds the field with the deck's reactors (cell 8, never more than the laser guns but two),
	// laser guns (7), machine guns (6) and napalm (on the row with the most enemies) until done,
	// for five minutes at most.
	public static void Defend(Func<bool> done)
	{
		int reactors = 0, lasers = 0, guns = 0;
		int reactor = Slot("managenerator"), laser = Slot("tower_lasergun"), gun = Slot("tower_machinegun"), napalm = Slot("spell_napalm");
		for (int t = 0; t < 600 && !done(); t++)
		{
			Collect(0.5f);
			int row = Enumerable.Range(0, 5).OrderBy(r => Mobs().Count(m => m.row == r && m.cellForward >= 0 && m.cellForward <= 8)).Last();
			if (reactors < 5 && (reactors <= lasers || reactors < 2) && Ready(reactor, 25))
			{
				Place(reactor, reactors++, 8);
			}
			else if (lasers < 5 && Ready(laser, 50))
			{
				Place(laser, (2 + lasers++) % 5, 7);
			}
			else if (lasers == 5 && guns < 5 && Ready(gun, 100))
			{
				Place(gun, (2 + guns++) % 5, 6);
			}
			else if (Ready(napalm, 100) && Mobs().Count(m => m.row == row && m.cellForward >= 0 && m.cellForward <= 8) >= 3)
			{
				Place(napalm, row, 4);
			}
		}
		Assert.True(done());
	}

	// Picks deck slot 1 to 10 and clicks a field tile; the mouse then leaves the field.
	public static void Place(int slot, int row, int cell)
	{
		Run("click " + (38 + 57 * (slot - 1)) + " 746", "wait 0.3", BattleSetupTests.Tile(row, cell), "move 640 600");
	}

	// Waits, clicking the mana bubbles as they come.
	public static void Collect(float seconds)
	{
		for (float t = 0; t < seconds; t += 0.5f)
		{
			Run("wait 0.5");
			GUIRecord.Widget bubble = GUIRecord.Widgets.LastOrDefault(w => w.Kind == "Button" && w.Rect.width == 100 && w.Rect.height == 100);
			if (bubble != null)
			{
				Run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", bubble.Rect.x + 50, bubble.Rect.y + 50));
			}
		}
	}

	// Five reactors in the last column, then the mana they bring.
	public static void Reactors(float seconds)
	{
		for (int row = 0; row < 5; row++)
		{
			Place(1, row, 8);
			Collect(11);
		}
		Collect(seconds);
	}

	public static List<s_NpcParams> Mobs()
	{
		List<s_NpcParams> mobs = new List<s_NpcParams>();
		foreach (DictionaryEntry wave in Global._mobs)
		{
			foreach (DictionaryEntry mob in (Hashtable)wave.Value)
			{
				GameObject go = ((Hashtable)mob.Value)["go"] as GameObject;
				if (go != null && !((s_NpcParams)go.GetComponent(typeof(s_NpcParams))).isDead)
				{
					mobs.Add((s_NpcParams)go.GetComponent(typeof(s_NpcParams)));
				}
			}
		}
		return mobs;
	}

	static string FindRepo()
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "Game.csproj")))
		{
			dir = Path.GetDirectoryName(dir);
		}
		return dir;
	}
}
