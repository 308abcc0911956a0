/*
 * Three menu tests, each starting the program through GameStart in a new save folder and checking
 * the screen dump text that Run returns for labels and textures. The quit test reads
 * Application.isQuitting before and after Quit, so the dialog alone must not quit.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void TheMenuOpensTheProfileListAndExitAsksBeforeQuitting()
	{
		GameStart.Start();
		// The 20 s wait lets the menu appear before Profiles is pressed.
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
		// Between the two dumps the label's y coordinate falls from a 7 to a 4 prefix, which shows
		// the credits moving up.
		Assert.Contains("Label \"EVRIVIA STUDIOS\" (260,7", credits);
		Assert.Contains("Label \"EVRIVIA STUDIOS\" (260,4", GameStart.Run("wait 10", "screen"));
		Assert.Contains("Label \"Play\"", GameStart.Run("wait 80", "screen"));
	}

	[Fact]
	public void PlayAtLevelZeroShowsTheTenComicsThenTheFirstBriefingOnTheMap()
	{
		// StartWithProfile already waits 20 s on the menu, so Play is pressed at once.
		GameStart.StartWithProfile(0);
		Assert.Contains("tex=rw_intro_00", GameStart.Run("press Play", "screen"));
		string second = GameStart.Run("wait 4", "screen");
		Assert.Contains("tex=rw_intro_01", second);
		// its text types in a letter each 0.2 s: a second after the page opens, six letters
		Assert.Contains("Label \"Mankin\"", second);
		// Each click at the screen centre opens the next page; the click after page 9 leaves the
		// comics for the map.
		for (int page = 2; page <= 9; page++)
		{
			Assert.Contains("tex=rw_intro_0" + page, GameStart.Run("click 640 400", "screen"));
		}
		string map = GameStart.Run("click 640 400", "screen");
		Assert.Contains("Label \"Start mission\"", map);
		Assert.Contains("Label \"Sergeant Grotski\"", map);
		Assert.Contains("stop them at mission 1.", map);
		// a click on the first page and one more within its three seconds: the third page stays
		GameStart.StartWithProfile(0);
		Assert.Contains("tex=rw_intro_02", GameStart.Run("press Play", "click 640 400", "click 640 400", "wait 4", "screen"));
	}
}
