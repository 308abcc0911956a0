using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void TheMenuOpensTheProfileListAndExitAsksBeforeQuitting()
	{
		GameStart.Start();
		Assert.Contains("\"Choose a profile\"", GameStart.Run("wait 20", "press Profiles", "screen"));
		GameStart.Run("press Cancel", "wait 1", "press Exit");
		Assert.Contains("\"Do you really want to quit?\"", GameStart.Run("screen"));
		Assert.False(Application.isQuitting);
		GameStart.Run("press Quit");
		Assert.True(Application.isQuitting);
	}

	[Fact]
	public void CreditsScrollUpAndReturnToTheMenu()
	{
		GameStart.Start();
		string credits = GameStart.Run("wait 20", "press Credits", "screen");
		Assert.Contains("Label \"EVRIVIA STUDIOS\" (260,7", credits);
		Assert.Contains("Label \"EVRIVIA STUDIOS\" (260,4", GameStart.Run("wait 10", "screen"));
		Assert.Contains("Label \"Play\"", GameStart.Run("wait 80", "screen"));
	}

	[Fact]
	public void SettingsChangedOnTheThreePagesAreSavedByOk()
	{
		string save = GameStart.Start();
		GameStart.Run("wait 20", "press Settings", "click 765 282", "click 593 412");
		string audio = GameStart.Run("screen");
		Assert.Contains("Button \"\" (749,266,32,32) tex=stfa_bullet_active", audio);
		Assert.Contains("Slider \"29.88\"", audio);
		Assert.Contains("Label \"Interface On/Off\"", GameStart.Run("press Controls", "screen"));
		GameStart.Run("press Video", "click 794 255", "click 674 283", "click 740 400");
		Assert.Contains("Box \"\" (641,325,32,32) tex=stfa_bullet_active", GameStart.Run("screen"));
		GameStart.Run("press OK");
		Assert.Equal("1|29|0|0|0|0", File.ReadAllText(Path.Combine(save, "config.ut")));
		Assert.False(Global._isSoundOn);
	}

	[Fact]
	public void PlayAtLevelZeroShowsTheTenComicsThenTheFirstBriefingOnTheMap()
	{
		MapTests.StartWithProfile(0);
		Assert.Contains("tex=rw_intro_00", GameStart.Run("press Play", "screen"));
		Assert.Contains("tex=rw_intro_01", GameStart.Run("wait 4", "screen"));
		for (int page = 2; page <= 9; page++)
		{
			Assert.Contains("tex=rw_intro_0" + page, GameStart.Run("click 640 400", "screen"));
		}
		string map = GameStart.Run("click 640 400", "screen");
		Assert.Contains("Label \"Start mission\"", map);
		Assert.Contains("Label \"Sergeant Grotski\"", map);
		Assert.Contains("stop them at mission 1.", map);
	}

	public class ToolTipCaller : MonoBehaviour
	{
		public void OnGUI()
		{
			s_SimpleToolTips tips = (s_SimpleToolTips)GetComponent(typeof(s_SimpleToolTips));
			tips.showToolTip(100, 200, 200, "Earned in battle.", "Credits");
			tips.showToolTipBackWithSize(400, 200, 4, 6);
		}
	}

	[Fact]
	public void SimpleToolTipsDrawTheTextAndTheTiledBackWhenCalled()
	{
		GameStart.Start();
		GameStart.Run("wait 20");
		GameObject tips = new GameObject("tips");
		tips.AddComponent(typeof(s_SimpleToolTips));
		tips.AddComponent(typeof(ToolTipCaller));
		string screen = GameStart.Run("frames 2", "screen");
		Assert.Contains("Label \"Earned in battle.\" (123,241,", screen);
		Assert.Contains("Texture \"\" (324,264,16,16)", screen);
		Assert.Contains("Texture \"\" (416,216,32,64)", screen);
		Assert.Contains("Texture \"\" (448,280,16,16)", screen);
	}
}
