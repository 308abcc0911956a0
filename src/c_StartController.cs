/*
 * Loads the game's config tables into Global and reads and saves the per-profile save files. Awake
 * registers the bus object, camera and ambient sound in Global, takes a snapshot of the starting
 * player progress, and fills the map, mission, level and config tables from files in the data
 * folder. Start runs after that: it reads profiles.dat and the loaded slot's files, then marks the
 * game as loaded. The Save commands write files back under the loaded slot's folder. A file that
 * cannot be read falls back to its starting values and sends a message carrying the save command
 * that rewrites it.
 */
using System;
using UnityEngine;

[Serializable]
public class c_StartController : MonoBehaviour
{
	/// <summary>
	/// Assigned by Scenes.BuildGame through reflection with GetField, so it must stay a public
	/// field with this exact name. Awake copies it into Global.
	/// </summary>
	public GameObject walkerCamera;

	public AudioSource globalmapambient;

	// The rows of the profile list.
	public int profileSlots = 5;

	/// <summary>
	/// Taken in Awake, before Start's _readProfile replaces the Global tables, so it holds the
	/// starting credits, resources and cards. It becomes player.dat's default for a profile with no
	/// file.
	/// </summary>
	private string startPlayerProgress;

	/// <summary>
	/// The slot number and raw name that _readProfile last read. SaveProfiles compares them with
	/// the current values to decide whether to read the profile again.
	/// </summary>
	private string readProfileNum;

	private string readProfileName;

	public virtual void Awake()
	{
		// Every SendMessage in this class goes through Global.globalBus, including the
		// corrupted-file message, so it is set before anything else.
		Global.globalBus = gameObject;
		Global._walkerCamera = walkerCamera;
		Global._globalmapambient = globalmapambient;
		// This must run before _readProfile, because _applyPlayerProgress overwrites the Global
		// tables this snapshot is built from.
		startPlayerProgress = _playerProgress();
		_readMissions();
		_readLevels();
	}

	// The map's lines and mission nodes, the mission texts and briefings, and a progress of "0"
	// for every mission (a profile's own progress replaces it).
	public virtual void _readMissions()
	{
		Global._configGlobalMap = new System.Collections.Hashtable();
		Global._configGlobalMapArr = new UnityScript.Lang.Array();
		// sjread yields hashtables with string values, hence the casts. The key is the parsed line
		// number printed again, so the lines "2" and "02" both land under "2". _configGlobalMapArr
		// keeps each line once, in the order it first appears.
		foreach (System.Collections.Hashtable point in Global.sjread(Persist.readStringFromFile("globalmap.cfg")))
		{
			float line = float.Parse((string)point["line"]);
			if (!Global._configGlobalMap.ContainsKey(line.ToString()))
			{
				Global._configGlobalMapArr.Push(line);
				Global._configGlobalMap[line.ToString()] = new UnityScript.Lang.Array();
			}
			System.Collections.Hashtable node = new System.Collections.Hashtable();
			node["pos"] = new Vector2(float.Parse((string)point["x"]), float.Parse((string)point["y"]));
			// The flag is kept as a number, as parsed from the file.
			node["ismission"] = int.Parse((string)point["ismission"]);
			((UnityScript.Lang.Array)Global._configGlobalMap[line.ToString()]).Push(node);
		}
		Global._system_MissionsTexts = new System.Collections.Hashtable();
		Global._missionProgress = new UnityScript.Lang.Array();
		foreach (System.Collections.Hashtable text in Global.sjread(Persist.readStringFromFile("missions.cfg")))
		{
			// A later row for the same mission replaces the earlier text, but it still adds a
			// progress entry.
			Global._system_MissionsTexts[text["mission"]] = text;
			// Progress is positional: entry i belongs to the i-th row of missions.cfg, and
			// astra.dat's keys use that same index.
			Global._missionProgress.Push("0");
		}
		Global._system_MissionsDialogs = new System.Collections.Hashtable();
		foreach (System.Collections.Hashtable page in Global.sjread(Persist.readStringFromFile("dialogs.cfg")))
		{
			// Dialog pages are grouped by mission and kept in file order.
			if (!Global._system_MissionsDialogs.ContainsKey(page["mission"]))
			{
				Global._system_MissionsDialogs[page["mission"]] = new UnityScript.Lang.Array();
			}
			((UnityScript.Lang.Array)Global._system_MissionsDialogs[page["mission"]]).Push(page);
		}
	}

	// The levels (rows, slots, cards, waves; level 55 holds only the last briefing) and the
	// configs of buildings, spells, enemies, cooldowns and drops, keyed by card or enemy type.
	public virtual void _readLevels()
	{
		// _readConfig adds rows into the existing Global tables without clearing them first.
		_readConfig(Global._configBUILDS, "builds.cfg");
		_readConfig(Global._configSPELLS, "spells.cfg");
		_readConfig(Global._configNPCS, "npcs.cfg");
		_readConfig(Global._configCOOLDOWNS, "cooldowns.cfg");
		_readConfig(Global._configNPCS_drop, "npcs_drop.cfg");
		Global._gameLevels = new System.Collections.Hashtable();
		foreach (System.Collections.Hashtable row in Global.sjread(Persist.readStringFromFile("levels.cfg")))
		{
			// The first row seen for a level creates its hash with an empty "bfrief" array.
			// Briefing rows only append to that array.
			if (!Global._gameLevels.ContainsKey(row["level"]))
			{
				Global._gameLevels[row["level"]] = new System.Collections.Hashtable();
				((System.Collections.Hashtable)Global._gameLevels[row["level"]])["bfrief"] = new UnityScript.Lang.Array();
			}
			System.Collections.Hashtable level = (System.Collections.Hashtable)Global._gameLevels[row["level"]];
			if (row.ContainsKey("description"))
			{
				((UnityScript.Lang.Array)level["bfrief"]).Push(row);
				continue;
			}
			// A second non-briefing row for the same level replaces map, slots and cards, and it
			// resets the level's waves.
			level["map"] = int.Parse((string)row["map"]);
			level["slots"] = int.Parse((string)row["slots"]);
			level["cards"] = new System.Collections.Hashtable();
			// Cards become a set: "a,b" gives {a: true, b: true}.
			foreach (string card in ((string)row["cards"]).Split(','))
			{
				((System.Collections.Hashtable)level["cards"])[card] = true;
			}
			level["waves"] = new UnityScript.Lang.Array();
			level["waveshash"] = new System.Collections.Hashtable();
			level["glbwavescount"] = 0;
		}
		// One row a wave: its units, each a hash with the wave's formation, pause and number.
		foreach (System.Collections.Hashtable row in Global.sjread(Persist.readStringFromFile("waves.cfg")))
		{
			// waves.cfg rows must name a level that levels.cfg gave a non-briefing row. Otherwise
			// "waves" is missing and the later use of waves.length fails.
			System.Collections.Hashtable level = (System.Collections.Hashtable)Global._gameLevels[row["level"]];
			UnityScript.Lang.Array waves = (UnityScript.Lang.Array)level["waves"];
			UnityScript.Lang.Array wave = new UnityScript.Lang.Array();
			foreach (string type in ((string)row["units"]).Split(','))
			{
				System.Collections.Hashtable npc = new System.Collections.Hashtable();
				npc["type"] = type;
				npc["formation"] = row["formation"];
				npc["wpause"] = row["wpause"];
				// Numbering starts at 1 because the wave is pushed only after its units are built.
				// The third waves.cfg row for a level gives its units glbwavenum 3.
				npc["glbwavenum"] = waves.length + 1;
				// When the column is absent, "isHuge" is left out rather than set to false.
				if (row.ContainsKey("huge"))
				{
					npc["isHuge"] = true;
				}
				wave.Push(npc);
				((System.Collections.Hashtable)level["waveshash"])[type] = true;
			}
			waves.Push(wave);
			// After each row, glbwavescount equals the number of waves read so far for the level.
			level["glbwavescount"] = waves.length;
		}
	}

	public virtual void _readConfig(System.Collections.Hashtable config, string file)
	{
		foreach (System.Collections.Hashtable row in Global.sjread(Persist.readStringFromFile(file)))
		{
			// Rows are keyed by their type, and a later row with the same type replaces the
			// earlier one. The "type" key is then removed from the stored row.
			config[row["type"]] = row;
			row.Remove("type");
		}
	}

	// Choosing a profile reads the list again, the mission texts and the chosen profile.
	public virtual void _readProfiles()
	{
		// The list comes first because _readProfile indexes _profiles by the loaded slot.
		// _readMissions resets every mission's progress to "0" before astra.dat is applied.
		_readProfileList();
		_readMissions();
		_readProfile();
	}

	// profiles.dat: the loaded slot's number, then one hash a slot.
	public virtual void _readProfileList()
	{
		Global._profiles = new UnityScript.Lang.Array();
		// Slot 0 is used when there is no file or the file cannot be read.
		string selected = "0";
		string path = Persist.pathForDocumentsFilePersistJust("profiles.dat");
		try
		{
			if (Persist._isExistsFile(path))
			{
				UnityScript.Lang.Array list = Global.sjread(Persist.readStringFromFilePersistJust("profiles.dat"));
				// The first entry holds only "selected". Parsing and printing normalises it, so
				// "02" becomes "2". A value that is not a number throws and goes to the catch
				// block.
				selected = int.Parse((string)((System.Collections.Hashtable)list[0])["selected"]).ToString();
				// Entries after the first are the slots, in file order.
				for (int i = 1; i < list.length; i++)
				{
					Global._profiles.Push(list[i]);
				}
			}
		}
		catch (Exception)
		{
			// Slots already read from a bad file are dropped. The message carries SaveProfiles,
			// the command that writes the list again.
			Global._profiles.Clear();
			selected = "0";
			Global.globalBus.SendMessage("c_MessageController_command_setCorruptedFileMessage", "c_StartController_command_SaveProfiles");
		}
		// A file with three slots gets placeholder slots with nums "3" and "4", which brings the
		// list to profileSlots. Slots beyond profileSlots are kept.
		while (Global._profiles.length < profileSlots)
		{
			Global._profiles.Push(new System.Collections.Hashtable { { "num", Global._profiles.length.ToString() }, { "name", "ccccccc" }, { "image", "fhero_02" } });
		}
		Global._selectedProfileNum = selected;
		Global._selectedProfileNumLoaded = selected;
	}

	// The loaded profile's name, level and progress, then the shop's cards. A missing file gives
	// the starting values; an unreadable one gives them too and shows the corrupted-profile
	// message, whose OK writes the file again.
	public virtual void _readProfile()
	{
		// _selectedProfileNumLoaded must index an existing slot; a number past the list is not
		// caught here.
		System.Collections.Hashtable profile = (System.Collections.Hashtable)Global._profiles[int.Parse(Global._selectedProfileNumLoaded)];
		readProfileNum = Global._selectedProfileNumLoaded;
		readProfileName = (string)profile["name"];
		// Only the part before '|' is shown. The raw name is kept in readProfileName for
		// SaveProfiles' comparison.
		Global._selectedProfileName = readProfileName.Split('|')[0];
		Global._selectedProfileAvatar = (string)profile["image"];
		// With no level file, _levelText(1) is applied, so _userLevel becomes 1 - 1 = 0. The level
		// file and player.dat share SavePlayerProgress, because that command writes both.
		_readProfileFile(Global._globalLevelSaveFileName, _levelText(1), _applyLevel, "c_StartController_command_SavePlayerProgress");
		_readProfileFile("player.dat", startPlayerProgress, _applyPlayerProgress, "c_StartController_command_SavePlayerProgress");
		_readProfileFile("hlp.dat", "{}", _applyTutorialProgress, "c_StartController_command_SaveTutorialProgress");
		_readProfileFile("astra.dat", "{}", _applyMissionProgress, "c_StartController_command_SaveMissionProgress");
		// The cards are rebuilt last, after player.dat has set _system_AVAIBLE_CARDS.
		_rebuildShopCards();
	}

	public virtual void _readProfileFile(string file, string start, Action<string> apply, string saveCommand)
	{
		// Profile files sit in a folder named after the slot, for example "2/hlp.dat" under the
		// save folder.
		string name = Global._selectedProfileNumLoaded + "/" + file;
		try
		{
			// A missing file uses the default without showing a message. A failure while reading
			// or applying applies the default, then shows the message.
			apply(Persist._isExistsFile(Persist.pathForDocumentsFilePersistJust(name)) ? Persist.readStringFromFilePersistJust(name) : start);
		}
		catch (Exception)
		{
			apply(start);
			Global.globalBus.SendMessage("c_MessageController_command_setCorruptedFileMessage", saveCommand);
		}
	}

	// sl.ini holds the level reached plus one, as c_UpdateController writes it on a win.
	public virtual string _levelText(int level)
	{
		// A designer build stores the plain number. Other builds store the Base64 of the decimal
		// text of _cryptLevel(level).
		if (Global.isGameDesignerBuild)
		{
			return level.ToString();
		}
		return CommonUtils.base64encode(Global._cryptLevel(level).ToString());
	}

	public virtual void _applyLevel(string text)
	{
		if (Global.isGameDesignerBuild)
		{
			Global._userLevel = int.Parse(text) - 1;
		}
		else
		{
			// This reverses _levelText: it decodes the Base64, parses the number, applies
			// _uncryptLevel and subtracts 1.
			Global._userLevel = Global._uncryptLevel(int.Parse(System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(text)))) - 1;
		}
	}

	// player.dat: credits; resources; units in reserve; card availability; cards in hand.
	public virtual string _playerProgress()
	{
		// There are five sjplus segments, and their order must match the tables[0..4] that
		// _applyPlayerProgress reads. _strings turns the values into strings because _fill casts
		// each value to string before parsing it.
		return Global.sjplus(new System.Collections.Hashtable { { "credits", Global._systemCredits.ToString() } }) + Global.sjplus(_strings(Global._system_RESOURCES)) + Global.sjplus(_strings(Global._system_RESOURCES_UNITS)) + Global.sjplus(Global._system_AVAIBLE_CARDS) + Global.sjplus(Global._system_cardsnum_str);
	}

	public virtual void _applyPlayerProgress(string text)
	{
		UnityScript.Lang.Array tables = Global.sjread(text);
		Global._systemCredits = int.Parse((string)((System.Collections.Hashtable)tables[0])["credits"]);
		_fill(Global._system_RESOURCES, (System.Collections.Hashtable)tables[1], true);
		_fill(Global._system_RESOURCES_UNITS, (System.Collections.Hashtable)tables[2], true);
		_fill(Global._system_AVAIBLE_CARDS, (System.Collections.Hashtable)tables[3], false);
		_fill(Global._system_cardsnum_str, (System.Collections.Hashtable)tables[4], false);
		// Both card-count tables come from the fifth segment: one keeps strings, one keeps ints.
		// spendSomeCard keeps the two in step.
		_fill(Global._system_cardsnum, (System.Collections.Hashtable)tables[4], true);
	}

	public virtual System.Collections.Hashtable _strings(System.Collections.Hashtable table)
	{
		System.Collections.Hashtable strings = new System.Collections.Hashtable();
		foreach (System.Collections.DictionaryEntry entry in table)
		{
			strings[entry.Key] = entry.Value.ToString();
		}
		return strings;
	}

	public virtual void _fill(System.Collections.Hashtable table, System.Collections.Hashtable values, bool numbers)
	{
		// Clearing first means keys that are missing from the file do not survive from the
		// previously loaded profile.
		table.Clear();
		foreach (System.Collections.DictionaryEntry entry in values)
		{
			// A value that is not a string or not a number throws here, and _readProfileFile
			// handles it as a corrupted file.
			table[entry.Key] = numbers ? (object)int.Parse((string)entry.Value) : entry.Value;
		}
	}

	// hlp.dat: the tutorial hints already shown.
	public virtual string _tutorialProgress()
	{
		System.Collections.Hashtable flags = new System.Collections.Hashtable();
		// bool.ToString gives "True" or "False", and _applyTutorialProgress matches exactly
		// "True".
		flags["hasUsedSpell"] = Global._isTutorial_hasUsedSpell.ToString();
		flags["hasUsedTrap"] = Global._isTutorial_hasUsedTrap.ToString();
		flags["hasUsedWall"] = Global._isTutorial_hasUsedWall.ToString();
		flags["hasUsedBreak"] = Global._isTutorial_hasUsedBreak.ToString();
		flags["hasUsedFlagHugeWave"] = Global._isTutorial_hasUsedFlagHugeWave.ToString();
		flags["hasDroppedEmerald"] = Global._isTutorial_hasDroppedEmerald.ToString();
		flags["hasExplodedEmerald"] = Global._isTutorial_hasExplodedEmerald.ToString();
		return Global.sj(flags);
	}

	public virtual void _applyTutorialProgress(string text)
	{
		System.Collections.Hashtable flags = (System.Collections.Hashtable)Global.sjread(text)[0];
		// A missing flag, or any value other than "True", reads as false, so the "{}" default
		// clears every flag.
		Global._isTutorial_hasUsedSpell = object.Equals(flags["hasUsedSpell"], "True");
		Global._isTutorial_hasUsedTrap = object.Equals(flags["hasUsedTrap"], "True");
		Global._isTutorial_hasUsedWall = object.Equals(flags["hasUsedWall"], "True");
		Global._isTutorial_hasUsedBreak = object.Equals(flags["hasUsedBreak"], "True");
		Global._isTutorial_hasUsedFlagHugeWave = object.Equals(flags["hasUsedFlagHugeWave"], "True");
		Global._isTutorial_hasDroppedEmerald = object.Equals(flags["hasDroppedEmerald"], "True");
		Global._isTutorial_hasExplodedEmerald = object.Equals(flags["hasExplodedEmerald"], "True");
	}

	// astra.dat: the stars of each mission, keyed by the mission's index.
	public virtual void _applyMissionProgress(string text)
	{
		// Missions without a key get "0", and keys at or beyond the mission count are ignored.
		System.Collections.Hashtable stars = (System.Collections.Hashtable)Global.sjread(text)[0];
		for (int i = 0; i < Global._missionProgress.length; i++)
		{
			Global._missionProgress[i] = stars.ContainsKey(i.ToString()) ? stars[i.ToString()] : "0";
		}
	}

	// The shop and the library list _fullCardsMap's cards in one order, each with the profile's
	// availability.
	public virtual void _rebuildShopCards()
	{
		// The card hashes are the same objects held in _fullCardsMap, so "avaible" is written into
		// them. A card the profile does not list keeps whatever "avaible" it already had.
		Global._fullCardsMap_arr.Clear();
		System.Collections.ArrayList labels = new System.Collections.ArrayList(Global._fullCardsMap.Keys);
		// An ordinal sort gives a fixed order, independent of the Hashtable's order; uppercase
		// sorts before lowercase, so "B" comes before "a".
		labels.Sort(StringComparer.Ordinal);
		foreach (string label in labels)
		{
			System.Collections.Hashtable card = (System.Collections.Hashtable)Global._fullCardsMap[label];
			if (Global._system_AVAIBLE_CARDS.ContainsKey(label))
			{
				card["avaible"] = Global._system_AVAIBLE_CARDS[label];
			}
			Global._fullCardsMap_arr.Push(card);
		}
	}

	public virtual void _writeProfileFile(string file, string text)
	{
		// The file goes into the loaded slot's folder, not the selected one.
		Persist.writeStringToFilePersistJust(text, Global._selectedProfileNumLoaded + "/" + file);
	}

	// A profile's name is kept as "name|avatar" (renaming reads the avatar back from it); an empty
	// slot is the bare "ccccccc", which deleting looks for. When the loaded slot now holds another
	// profile (chosen, created or deleted), that profile is read.
	public virtual void c_StartController_command_SaveProfiles()
	{
		// The first entry carries only "selected", which is what _readProfileList expects at index
		// 0.
		string list = Global.sjplus(new System.Collections.Hashtable { { "selected", Global._selectedProfileNumLoaded } });
		foreach (System.Collections.Hashtable profile in Global._profiles)
		{
			string name = ((string)profile["name"]).Split('|')[0];
			// This rewrites the profile in place: "Ann|fhero_01" with image fhero_02 becomes
			// "Ann|fhero_02", and "ccccccc|x" becomes "ccccccc".
			profile["name"] = name == "ccccccc" ? name : name + "|" + profile["image"];
			list += Global.sjplus(profile);
		}
		Persist.writeStringToFilePersistJust(list, "profiles.dat");
		// A change of slot, or a changed raw name (which includes an avatar change), makes the
		// profile be read again.
		if (Global._selectedProfileNumLoaded != readProfileNum || !object.Equals(((System.Collections.Hashtable)Global._profiles[int.Parse(Global._selectedProfileNumLoaded)])["name"], readProfileName))
		{
			_readProfile();
		}
	}

	public virtual void c_StartController_command_SavePlayerProgress()
	{
		// Both files are written together, matching the save command that the two reads share.
		_writeProfileFile("player.dat", _playerProgress());
		// With _userLevel 4, the text for level 5 is written; _applyLevel subtracts the 1 again.
		_writeProfileFile(Global._globalLevelSaveFileName, _levelText(Global._userLevel + 1));
	}

	public virtual void c_StartController_command_SaveTutorialProgress()
	{
		_writeProfileFile("hlp.dat", _tutorialProgress());
	}

	public virtual void c_StartController_command_SaveMissionProgress()
	{
		// This is the inverse of _applyMissionProgress: each mission's index as a string maps to
		// its stars.
		System.Collections.Hashtable stars = new System.Collections.Hashtable();
		for (int i = 0; i < Global._missionProgress.length; i++)
		{
			stars[i.ToString()] = Global._missionProgress[i];
		}
		_writeProfileFile("astra.dat", Global.sj(stars));
	}

	// One card of that type is used up.
	public virtual void c_StartController_command_spendSomeCard(string cardtype)
	{
		// An unknown type, or a count that is already 0, leaves both tables unchanged.
		if (Global._system_cardsnum.ContainsKey(cardtype) && (int)Global._system_cardsnum[cardtype] > 0)
		{
			Global._system_cardsnum[cardtype] = (int)Global._system_cardsnum[cardtype] - 1;
			Global._system_cardsnum_str[cardtype] = Global._system_cardsnum[cardtype].ToString();
		}
	}

	public virtual void Start()
	{
		// Start runs after every Awake, so the configs and the starting snapshot exist before the
		// profile is read.
		_readProfileList();
		_readProfile();
		// The flag is set only after the profile has been applied, before the menu commands are
		// sent.
		Global.isGameLoaded = true;
		Global.globalBus.SendMessage("_playMainMenuMusic", false);
		Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface", "Base");
	}
}
