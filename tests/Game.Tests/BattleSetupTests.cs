/*
 * Drives the deck screen and the first battles with click, key and wait commands, then reads the
 * results from Global's deck and tower tables and from the screen dump. BattleOfMissionSix opens
 * the mission from profile 5, and each test carries on from its Battle! press. Tile turns a field
 * cell into a click through the main camera, and the other battle test classes reuse it.
 */
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;
using Xunit;

public class BattleSetupTests
{
	static string Deck()
	{
		// Each card's type is followed by a space and the last space is trimmed, so a reactor and
		// a laser gun give "managenerator tower_lasergun". An empty deck gives an empty string.
		string deck = "";
		foreach (Hashtable card in Global._battleDeck)
		{
			deck += card["type"] + " ";
		}
		return deck.Trim();
	}

	// A click on a field tile, through the camera as it stands.
	public static string Tile(int row, int cell)
	{
		// WorldToScreenPoint counts y up from the bottom while the click command counts from the
		// top, hence Screen.height - p.y. The invariant culture keeps a point as the decimal mark.
		Vector3 p = Camera.main.WorldToScreenPoint(Global.getVector3OfTileByRowCol(row, cell, false, false));
		return string.Format(CultureInfo.InvariantCulture, "click {0} {1}", p.x, Screen.height - p.y);
	}

	// Mission 6 (level 5) from its node on the map, its briefing, and Battle! on its description.
	static string BattleOfMissionSix()
	{
		GameStart.StartWithProfile(5);
		return GameStart.Run("press Play", "wait 2", "click 448 398", "wait 1", "press Next", "wait 0.5", "press Next", "wait 0.5", "press Battle!", "wait 0.5", "screen");
	}

	[Fact]
	public void BattleOnTheDescriptionLoadsTheFieldThenShowsTheNewCardAndTheDeck()
	{
		Assert.Contains("Label \"Loading...\"", BattleOfMissionSix());
		string notice = GameStart.Run("wait 12", "screen");
		Assert.NotNull(GameObject.Find("common_battlefield"));
		Assert.Contains("You've unlocked a new card!", notice);
		Assert.Contains("tex=icons107_tower_machinegun", notice);
		string deck = GameStart.Run("press Next", "screen");
		Assert.Contains("\"Prepare your deck!\"", deck);
		foreach (string icon in new[] { "towers_icons_managenerator", "towers_icons_tower_lasergun", "npc_icons_towernpc_infantryman", "towers_icons_tower_machinegun", "spells_icons_spell_plasmabeam" })
		{
			Assert.Contains("tex=" + icon, deck);
		}
	}

	[Fact]
	public void TheDeckTakesAndGivesBackCardsAndOnlyADeckWithAReactorFights()
	{
		BattleOfMissionSix();
		GameStart.Run("wait 12", "press Next", "click 77 84", "click 143 84");
		Assert.Equal("managenerator tower_lasergun", Deck());
		// A click on the first deck slot gives the reactor back, leaving only the laser gun, which
		// the Battle! press refuses.
		GameStart.Run("click 38 746");
		Assert.Equal("tower_lasergun", Deck());
		Assert.Contains("Your deck is empty!", GameStart.Run("press Battle!", "screen"));
		GameStart.Run("press OK", "click 77 84", "press Battle!", "wait 25");
		// Nothing has come 25 s in, and by 40 s the first enemies are on the field.
		Assert.Empty(GameStart.Mobs());
		string battle = GameStart.Run("wait 15", "screen");
		Assert.NotEmpty(GameStart.Mobs());
		Assert.Contains(",30,6)", battle);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ANewProfileRunsTheTutorialFromTheBaseHintToItsFirstWave()
	{
		GameStart.Start();
		GameStart.Run("wait 20", "press Play", "type Ann", "click 677 402", "press Next", "click 560 368", "press Finish", "wait 2",
			"press Next", "wait 0.5", "press Next", "wait 0.5", "press Battle!", "wait 12.5", "press Next", "press Next", "press Next",
			"click 77 84", "click 143 84", "frames 3", "click 210 449", "wait 8");
		Assert.Contains("This is your base.", GameStart.Run("screen"));
		GameStart.Run("press Next", "wait 7", "click 38 746", "wait 1");
		// The card picked from slot 1 goes on row 2, cell 8, and the mouse then leaves the field.
		GameStart.Run(Tile(2, 8), "move 640 700", "wait 12");
		Assert.Single(Global._towers);
		foreach (GUIRecord.Widget w in GUIRecord.Widgets)
		{
			// The first button 100 px wide is clicked 50 px in from its top-left corner.
			if (w.Kind == "Button" && w.Rect.width == 100)
			{
				GameStart.Run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", w.Rect.x + 50, w.Rect.y + 50));
				break;
			}
		}
		Assert.Contains("The more reactors you have", GameStart.Run("wait 5", "screen"));
		GameStart.Run("press Next", "click 38 746", "wait 1");
		GameStart.Run(Tile(2, 7), "wait 20");
		Assert.Equal(2, Global._towers.Count);
		Assert.Empty(GameStart.Mobs());
		string wave = GameStart.Run("wait 10", "screen");
		Assert.Contains("The enemy is approaching!", wave);
		Assert.Contains("Label \"Wave 1/3\"", wave);
		Assert.NotEmpty(GameStart.Mobs());
		Assert.Empty(Engine.Errors);
	}
}
