/*
 * Checks the world map and the screens opened from it. Each test starts the game on a prepared
 * profile, presses through the menus with GameStart commands and matches the text dump of the
 * widgets. Some tests also check Global state, screen settings or files in the save folder.
 * PlayingMusic reads the clip of the object registered under globalsound_m, so a test can see
 * which track the menu or the map has switched to.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;
using static GameStart;

public class MapTests
{
	static string PlayingMusic()
	{
		// Stays null when no live music object is registered.
		string clip = null;
		foreach (DictionaryEntry entry in (Hashtable)Global._globalDestroyer_groups["globalsound_m"])
		{
			GameObject go = entry.Value as GameObject;
			if (go != null)
			{
				// With several music objects, the last one met wins. Hashtable order is not
				// defined, so the test relies on there being only one.
				clip = ((AudioSource)go.GetComponent(typeof(AudioSource))).clip.name;
			}
		}
		return clip;
	}

	[Fact]
	public void TheMapDrawsEachMissionByItsProgressWithAirplanesAndItsMusic()
	{
		// Stars 1, 2 and 3 for mission indexes 0 to 2 should show as bronze, silver and gold
		// below.
		StartWithProfile(5, "{\"0\":\"1\",\"1\":\"2\",\"2\":\"3\"}");
		Assert.Equal("sound_music_mainmenu", PlayingMusic());
		// The map ambience is muted on the menu and is checked again after the map opens.
		Assert.True(Global._globalmapambient.mute);
		string map = GameStart.Run("press Play", "wait 6", "screen");
		Assert.Contains("Box \"\" (136,656,44,44) tex=gmf_elem_mission_bronze", map);
		Assert.Contains("Box \"\" (346,786,44,44) tex=gmf_elem_mission_silver", map);
		Assert.Contains("Box \"\" (556,656,44,44) tex=gmf_elem_mission_gold", map);
		// Level 5 is the sixth mission, so its label reads "6".
		Assert.Contains("Label \"6\" (426,409,44,44)", map);
		// the arrow over mission 6
		Assert.Matches(@"Box """" \(426,3[0-9.]+,48,66\)", map);
		Assert.Contains("Box \"\" (519,466,44,44) tex=gmf_elem_mission_notavailable", map);
		// Splitting on the marker gives one more piece than there are markers, so three markers
		// are expected.
		Assert.Equal(3, map.Split("tex=gmf_anim_elem_mission_current").Length - 1);
		Assert.Contains("tex=gmf_airplane", map);
		Assert.Contains("Label \"55\"", map);
		Assert.Equal("sound_music_globalmap", PlayingMusic());
		Assert.False(Global._globalmapambient.mute);
		Assert.True(Global._globalmapambient.isPlaying);
	}

	[Fact]
	public void StartMissionOpensTheBriefingPagesThenTheMissionDescription()
	{
		StartWithProfile(5);
		string briefing = GameStart.Run("press Play", "wait 1", "press Start mission", "screen");
		Assert.Contains("Label \"Admiral Fenchzhi\"", briefing);
		Assert.Contains("stop them at mission 6.", briefing);
		Assert.Contains("Label \"Ann\"", GameStart.Run("press Next", "screen"));
		string description = GameStart.Run("press Next", "screen");
		Assert.Contains("Label \"The Sea, part 1\"", description);
		Assert.Contains("Label \"Battle!\"", description);
		// _userCurrentLevel counts from 0: mission 6 is 5.
		Assert.Equal(5, Global._userCurrentLevel);
	}

	[Fact]
	public void AReplayedMissionShowsItsTitleOnHoverAndOpensItsDescriptionDirectly()
	{
		StartWithProfile(5, "{\"0\":\"3\",\"1\":\"3\"}");
		// (368,808) lies over the second mission's button, so hovering shows its title.
		string hover = GameStart.Run("press Play", "wait 1", "move 368 808", "wait 1", "screen");
		Assert.Contains("Mission 2. \"The South, part 2\"", hover);
		string description = GameStart.Run("click 368 808", "screen");
		Assert.DoesNotContain("\"Briefing\"", description);
		Assert.Contains("Label \"The South, part 2\"", description);
		// Clicking a replayed mission picks it by its index, 1 for the second mission, and skips
		// the briefing pages.
		Assert.Equal(1, Global._userCurrentLevel);
	}

	[Fact]
	public void TheUtilityPanelSwitchesTheScreenOpensSettingsAndGoesBackToTheMenu()
	{
		string save = StartWithProfile(5);
		GameStart.Run("press Play", "wait 1", "click 1263 689");
		Assert.Contains("Label \"Audio\"", GameStart.Run("screen"));
		GameStart.Run("press OK", "wait 1");
		StringWriter log = new StringWriter();
		TextWriter stdout = Console.Out;
		// Console output is captured so that messages sent to the game objects can be searched for
		// a missing receiver.
		Console.SetOut(log);
		GameStart.Run("click 1263 635", "wait 2");
		// stdout is put back before the asserts, so a failure cannot leave it redirected.
		Console.SetOut(stdout);
		Assert.DoesNotContain("has no receiver", log.ToString());
		Assert.False(Screen.fullScreen);
		Assert.Equal(1024, Screen.width);
		// The 1263,635 click switches to a 1024 px window, and the map's vertical offset follows
		// the new size.
		Assert.Equal(-181, Global._global_map_offset_y);
		// The first config.ut field is written as 0 after the switch.
		Assert.StartsWith("0|", File.ReadAllText(Path.Combine(save, "config.ut")));
		string menu = GameStart.Run("press Menu", "press Yes", "wait 4", "screen");
		Assert.Contains("Label \"Profiles\"", menu);
		Assert.Equal("sound_music_mainmenu", PlayingMusic());
	}

	[Fact]
	public void TheLibraryShowsEachTabsCardsAndTheChosenCard()
	{
		StartWithProfile(10);
		Assert.Contains("Label \"Encyclopaedia\"", GameStart.Run("press Play", "wait 1", "click 24 776", "screen"));
		string spells = GameStart.Run("press Air-attack", "click 500 265", "screen");
		Assert.Contains("Label \"Poison gas\"", spells);
		Assert.Contains("Box \"\" (675,224,254,175) tex=enc_icons_spell_napalm", spells);
		Assert.Contains("Label \"Napalm\" (675,414,254,25)", spells);
		Assert.Contains("Box \"\" (382,249,21,21) tex=rw_ef_bullet_active", spells);
	}

	[Fact]
	public void TheShopOpensACardRefusesOneForWantOfMoneyAndBuysSomeAfterPlusAndMinus()
	{
		string save = StartWithProfile(10);
		GameStart.Run("press Play", "wait 1", "click 1235 744", "press Towers", "click 356 300");
		Assert.Contains("\"Open the card?\"", GameStart.Run("screen"));
		GameStart.Run("press Yes");
		// Opening the flamethrower card costs credits and marks it as available with "1".
		Assert.Equal(1470, Global._systemCredits);
		Assert.Equal("1", Global._system_AVAIBLE_CARDS["tower_flamethrower"]);
		Assert.Contains("credits for this!", GameStart.Run("click 639 300", "screen"));
		// Plus three times and minus once leaves 2 tripwires, priced 100 in total.
		GameStart.Run("press OK", "press Traps", "click 639 300", "click 686 378", "click 686 378", "click 686 378", "click 612 378");
		string buy = GameStart.Run("screen");
		Assert.Contains("Label \"Tripwire\"", buy);
		Assert.Contains("Label \"2\" (615,372,65,25)", buy);
		Assert.Contains("Label \"100\" (511,371,65,25)", buy);
		GameStart.Run("press Buy");
		Assert.Equal(1370, Global._systemCredits);
		// 7 units after buying 2 means the profile already held 5; the 100 spent leaves 1370.
		Assert.Equal(7, Global._system_RESOURCES_UNITS["trap_minestretching"]);
		Assert.Contains("{\"credits\":\"1370\"}", File.ReadAllText(Path.Combine(save, "0", "player.dat")));
	}
}
