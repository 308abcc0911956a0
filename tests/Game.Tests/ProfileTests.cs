/*
 * Profile tests run the game on a new temp save folder, create, rename or delete profiles through
 * the menu, and then check the screen dump, Global's loaded profile and the files the game writes.
 * Several tests call GameStart.Start again on the same folder to show what the game reads back
 * from disk at the next start.
 */
using System;
using System.IO;
using Xunit;

public class ProfileTests
{
	static string NewSave()
	{
		// A new GUID per call gives every test its own save folder.
		string save = Path.Combine(Path.GetTempPath(), "td-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(save);
		return save;
	}

	// Play with no profile opens Create; Next, a portrait and Finish make profile 0. Returns its
	// folder.
	static string CreateAnn(string save)
	{
		GameStart.Start(save);
		Assert.Contains("\"Create Profile\"", GameStart.Run("wait 20", "press Play", "screen"));
		// The typed name contains a space and a '!'. The expected stored name, AnnLeexxxx, keeps
		// only its letters, ten at most.
		GameStart.Run("type Ann Lee!xxxxxxxxx", "click 677 402", "press Next", "click 560 368", "press Finish");
		// CreateDirectory returns the folder even when it already exists, so this just gives
		// profile 0's path.
		return Directory.CreateDirectory(Path.Combine(save, "0")).FullName;
	}

	[Fact]
	public void ACreatedProfileIsInTheListAndStaysSelectedAfterARestart()
	{
		string save = NewSave();
		CreateAnn(save);
		GameStart.Start(save);
		string list = GameStart.Run("wait 20", "press Profiles", "screen");
		// The row's Box sits at the same place as the label, which shows the profile as selected
		// after the restart.
		Assert.Contains("Label \"AnnLeexxxx\" (459,238,", list);
		Assert.Contains("Box \"\" (459,231,362,35)", list);
		// The stored name carries the portrait after a '|'.
		Assert.Equal("AnnLeexxxx|fhero_02", ((System.Collections.Hashtable)Global._profiles[0])["name"]);
		Assert.Equal("0", Global._selectedProfileNumLoaded);
	}

	[Fact]
	public void RenameThenDeleteChangeTheListAndTheFiles()
	{
		string save = NewSave();
		string profile = CreateAnn(save);
		GameStart.Start(save);
		GameStart.Run("wait 20", "press Profiles", "press Edit", "type Bob", "press OK");
		Assert.Contains("\"Bob|fhero_02\"", File.ReadAllText(Path.Combine(save, "profiles.dat")));
		// A file placed in the profile's folder lets the test check that deleting the profile
		// removes its files.
		File.WriteAllText(Path.Combine(profile, "hlp.dat"), "{}");
		string list = GameStart.Run("click 640 248", "press Delete", "press Yes", "screen");
		Assert.DoesNotContain("\"Bob\"", list);
		Assert.DoesNotContain("Bob", File.ReadAllText(Path.Combine(save, "profiles.dat")));
		Assert.False(File.Exists(Path.Combine(profile, "hlp.dat")));
	}

	[Fact]
	public void DeletingAProfileThatIsNotLoadedSavesTheList()
	{
		string save = NewSave();
		File.WriteAllText(Path.Combine(save, "profiles.dat"), "[{\"selected\":\"0\"}][{\"num\":\"0\",\"name\":\"Ann|fhero_02\",\"image\":\"fhero_02\"}][{\"num\":\"1\",\"name\":\"Bob|fhero_02\",\"image\":\"fhero_02\"}]");
		GameStart.Start(save);
		// y 296 is the second row of the list, the profile that was never loaded.
		GameStart.Run("wait 20", "press Profiles", "click 640 296", "press Delete", "press Yes");
		Assert.DoesNotContain("Bob", File.ReadAllText(Path.Combine(save, "profiles.dat")));
		Assert.Contains("Ann", File.ReadAllText(Path.Combine(save, "profiles.dat")));
		// Deleting another profile leaves profile 0 as the loaded one.
		Assert.Equal("0", Global._selectedProfileNumLoaded);
	}

	[Fact]
	public void ASecondProfileWithAnExistingNameShowsTheExistsMessage()
	{
		string save = NewSave();
		CreateAnn(save);
		GameStart.Start(save);
		// The name is typed as it was stored, so it clashes with the first profile.
		string screen = GameStart.Run("wait 20", "press Profiles", "click 640 296", "press Create", "type AnnLeexxxx", "press Next", "screen");
		Assert.Contains("already exists", screen);
	}

	[Fact]
	public void ProgressSavedInTheShopAndTheLevelAreReadAtTheNextStart()
	{
		string save = NewSave();
		string profile = CreateAnn(save);
		// Level 3 reached: sl.ini holds base64 of _cryptLevel(3 + 1).
		File.WriteAllText(Path.Combine(profile, "sl.ini"), "NDY=");
		GameStart.Start(save);
		// Two purchases in the shop have to reach disk before the restart below.
		GameStart.Run("wait 20", "press Play", "wait 2", "click 1235 744", "press Buy", "press Buy");
		GameStart.Start(save);
		GameStart.Run("wait 20");
		Assert.Equal(3, Global._userLevel);
		// These values come only from what the restart read back from disk.
		Assert.Equal(700, Global._systemCredits);
		Assert.Equal(6, Global._system_RESOURCES_UNITS["towernpc_infantryman"]);
	}

	[Fact]
	public void AnUnreadableProgressFileShowsTheMessageAndOkWritesTheStartingValues()
	{
		string save = NewSave();
		string profile = CreateAnn(save);
		// Content that cannot be parsed triggers the corrupted-profile message.
		File.WriteAllText(Path.Combine(profile, "player.dat"), "garbage{");
		GameStart.Start(save);
		Assert.Contains("Your profile is corrupted", GameStart.Run("wait 20", "screen"));
		GameStart.Run("press OK");
		// OK rewrites player.dat, which starts with the 1500 starting credits.
		Assert.StartsWith("[{\"credits\":\"1500\"}]", File.ReadAllText(Path.Combine(profile, "player.dat")));
	}

	[Fact]
	public void SettingsChangedOnTheThreePagesAreSavedByOkAndInForceAfterARestart()
	{
		string save = NewSave();
		GameStart.Start(save);
		GameStart.Run("wait 20", "press Settings", "click 765 282", "click 593 412");
		string audio = GameStart.Run("screen");
		Assert.Contains("Button \"\" (749,266,32,32) tex=stfa_bullet_active", audio);
		// The slider reads 29.88, but config.ut below stores it as 29, a whole number.
		Assert.Contains("Slider \"29.88\"", audio);
		Assert.Contains("Label \"Interface On/Off\"", GameStart.Run("press Controls", "screen"));
		GameStart.Run("press Video", "click 794 255", "click 674 283", "click 740 400");
		Assert.Contains("Box \"\" (641,325,32,32) tex=stfa_bullet_active", GameStart.Run("screen"));
		GameStart.Run("press OK");
		// One '|'-separated field per setting; the 29 is the music volume, as
		// Global._options_music_volume shows after the restart.
		Assert.Equal("1|29|0|0|0|0", File.ReadAllText(Path.Combine(save, "config.ut")));
		Assert.False(Global._isSoundOn);
		Assert.False(Global._is_life_hints_on_screen);
		GameStart.Start(save);
		Assert.Contains("Slider \"0\" (518,305,", GameStart.Run("wait 20", "press Settings", "screen"));
		Assert.Equal(29, Global._options_music_volume);
		Assert.False(Global._is_life_hints_on_screen);
	}
}
