/*
 * Battle tests that drive the game through GameStart's text commands (click, press, wait, screen)
 * and then check the game's Global state or the text dump of the screen. Most tests call
 * StartBattle, which makes a new save folder for a level 4 profile and leaves the game in a
 * running battle. The rule tests call only GameStart.Start and then call Global's helpers
 * directly. Bubbles, Click and ClickBubble find mana bubbles and drops in the screen dump by their
 * square size and click them. Drops sends one light-tank drop message with a chosen drop control
 * state.
 */
using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static GameStart;

public class BattleTests
{
	// The mana bubbles (100 px) and drops (105 px) on the screen.
	static MatchCollection Bubbles(string screen)
	{
		// Groups 1 and 2 are the button's left and top, which may be negative or fractional. Group
		// 3 is the width, and the \3 back-reference makes the height equal it, so only
		// empty-labelled squares of 100 or 105 px match. For example, Button "" (300,420,100,100)
		// gives 300 and 420.
		return Regex.Matches(screen, @"Button """" \(([-\d.]+),([-\d.]+),(100|105),\3\)");
	}

	static void Click(Match bubble)
	{
		// Adding 50 to the left and top hits the centre of a 100 px bubble and falls just short of
		// the centre of a 105 px drop. The int cast drops any fraction, and the pointer is then
		// moved off to (640,600).
		GameStart.Run("click " + (int)(float.Parse(bubble.Groups[1].Value) + 50) + " " + (int)(float.Parse(bubble.Groups[2].Value) + 50), "move 640 600");
	}

	// Waits up to 6 s for a bubble and clicks it.
	static void ClickBubble()
	{
		MatchCollection bubbles = Bubbles(GameStart.Run("screen"));
		// At most 12 more dumps, 0.5 s apart, give the 6 s limit; the loop ends as soon as one
		// dump shows a bubble.
		for (int i = 0; i < 12 && bubbles.Count == 0; i++)
		{
			bubbles = Bubbles(GameStart.Run("wait 0.5", "screen"));
		}
		// Fails the test here rather than letting bubbles[0] throw on an empty collection.
		Assert.NotEmpty(bubbles);
		Click(bubbles[0]);
	}

	[Fact]
	public void ATowerGoesUpOnlyWithItsNeoniumAndOnAFreeTile()
	{
		StartBattle(4);
		// The laser gun in slot 2 costs 50 mana and only 25 is there at the start, so nothing is
		// built and no mana is taken.
		Place(2, 2, 6);
		Assert.False(Global._towers.ContainsKey("2_6"));
		Assert.Equal(25, Global._system_manacount);
		Place(1, 2, 6);
		GameStart.Run("wait 1");
		ClickBubble();
		GameStart.Run("wait 8");
		ClickBubble();
		// 25 at the start, less 25 for the reactor, plus two bubbles gives 50, so each bubble here
		// brings 25.
		Assert.Equal(50, Global._system_manacount);
		// Tile 2_6 already holds the reactor, so the laser is refused again and the mana stays at
		// 50.
		Place(2, 2, 6);
		Assert.Equal("managenerator", ((Hashtable)((Hashtable)Global._towers["2_6"])["hash"])["type"]);
		Assert.Equal(50, Global._system_manacount);
		// Only the tile is clicked, with no new card pick, so the laser card is still chosen after
		// the refusal; it goes up on 2_5 and takes all 50 mana.
		GameStart.Run("wait 0.3", BattleSetupTests.Tile(2, 5));
		Assert.Equal("tower_lasergun", ((Hashtable)((Hashtable)Global._towers["2_5"])["hash"])["type"]);
		Assert.Equal(0, Global._system_manacount);
	}

	[Fact]
	public void TheWavesComeAndWalkDownTheirRows()
	{
		StartBattle(4);
		// The countdown shows 00:2x, so 28 s of waiting is enough for the first wave to arrive.
		Assert.Contains("Attack in 00:2", GameStart.Run("screen"));
		GameStart.Run("wait 28");
		GameObject tank = Mob("lighttank");
		float x = tank.transform.position.x;
		GameStart.Run("wait 5");
		Assert.True(tank.transform.position.x < x - 3, "the tank did not walk");
		// Each row is 6 units apart on z: row 0 walks at z 27 and row 4 at z 3. This is an exact
		// float comparison.
		Assert.Equal(27 - 6 * tank.GetComponent<s_NpcParams>().row, tank.transform.position.z);
	}

	[Fact]
	public void ALaserGunHitsFreezesAndKillsTheTankInItsRowAndAClickTakesItsDrop()
	{
		StartBattle(4);
		// the drop roll is made certain here; the chance itself has a test of its own
		((Hashtable)((Hashtable)Global._system_DROP_CONTROL_TABLE["lighttank"])["credits"])["percent"] = 10000;
		// The reactor's two bubbles bring the 50 mana that the laser gun needs.
		Place(1, 4, 8);
		ClickBubble();
		GameStart.Run("wait 9");
		ClickBubble();
		GameStart.Run("wait 10");
		GameObject tank = Mob("lighttank");
		s_NpcParams life = tank.GetComponent<s_NpcParams>();
		// Cell 7 in the tank's own row puts the laser in front of it.
		Place(2, life.row, 7);
		GameStart.Run("wait 1.5");
		Assert.True(life.life_CUR < life.life_MAX);
		Assert.True(life.isFrozen);
		// Polls for up to 30 s until the dead tank's drop exists.
		for (int i = 0; i < 60 && Global._drop_product.Count == 0; i++)
		{
			GameStart.Run("wait 0.5");
		}
		Assert.True(life.isDead);
		// Snapshots all three credit counters so the drop's worth can be measured from them.
		int credits = (int)Global._system_RESOURCES["credits"], systemCredits = Global._systemCredits, battleCredits = Global._battleresult_gettingcredits;
		string dropButton = @"Button """" \(([-\d.]+),([-\d.]+),105,105\)";
		// The exact 105,105 size picks the drop and skips any 100 px mana bubble.
		Match drop = Regex.Match(GameStart.Run("wait 0.5", "screen"), dropButton);
		Click(drop);
		// One light-tank credits drop is worth 12.
		Assert.Equal(credits + 12, (int)Global._system_RESOURCES["credits"]);
		// one more drop, clicked before it can be taken on the fly, counts the same
		Drops(10000, 0);
		Click(Regex.Match(GameStart.Run("wait 0.1", "screen"), dropButton));
		Assert.Equal(credits + 24, (int)Global._system_RESOURCES["credits"]);
		// A clicked drop adds the same 12 to the profile, the session and the battle result
		// counters.
		Assert.Equal(systemCredits + 24, Global._systemCredits);
		Assert.Equal(battleCredits + 24, Global._battleresult_gettingcredits);
		GameStart.Run("wait 20");
		// Unity's overloaded == makes a destroyed GameObject compare equal to null, so this checks
		// that the tank was removed.
		Assert.True(tank == null, "the dead tank is still on the field");
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EnemiesTakingTheFlagsLoseTheBattleAndTheMapComesBackClean()
	{
		StartBattle(4);
		// Polls every 5 s for up to 300 s until the defeat fade counter reaches 10.
		for (int i = 0; i < 60 && Global._fadeDownCounterForLooseBattleGame < 10; i++)
		{
			GameStart.Run("wait 5");
		}
		Assert.False(Global._isBattleGoingRightNow);
		string screen = GameStart.Run("wait 1", "screen");
		Assert.Contains("Defeat", screen);
		// the gray camera sweeps the field behind the message until the player leaves
		float x = Global._walkerCamera.transform.position.x;
		GameStart.Run("wait 2");
		Assert.NotEqual(x, Global._walkerCamera.transform.position.x);
		GameStart.Run("press World map", "wait 1");
		x = Global._walkerCamera.transform.position.x;
		Assert.Contains("Start mission", GameStart.Run("wait 2", "screen"));
		// The camera has stopped moving on the map.
		Assert.Equal(x, Global._walkerCamera.transform.position.x);
		// only the game scene's own objects (_bus, _walkerCamera ...) remain
		Assert.DoesNotContain(Engine.SceneObjects(), go => !go.transform.root.name.StartsWith("_") && go.name != "New Game Object");
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ACritUsesTheHealthyChanceAboveHalfLifeAndTheIllChanceAtOrBelow()
	{
		GameStart.Start();
		// Chances of 0 and 100 make each roll certain, so the result shows which chance was used.
		// At 51 of 100 life, above half, the second argument decides; at exactly 50 the first
		// does.
		Assert.True(Global._calculateCritHit(0, 100, 51, 100));
		Assert.False(Global._calculateCritHit(100, 0, 51, 100));
		Assert.True(Global._calculateCritHit(100, 0, 50, 100));
		Assert.False(Global._calculateCritHit(0, 100, 50, 100));
	}

	[Fact]
	public void AHedgehoppersShieldHalvesTheDamageBeforeParalysisAddsHalf()
	{
		GameStart.Start();
		// A bare object with the two components is enough, because the damage rule reads only
		// their fields.
		GameObject mob = new GameObject("npc_test");
		s_NpcParams life = (s_NpcParams)mob.AddComponent(typeof(s_NpcParams));
		s_AI_npc_rw_HedgeHopper hopper = (s_AI_npc_rw_HedgeHopper)mob.AddComponent(typeof(s_AI_npc_rw_HedgeHopper));
		life.label = "hedgehopper";
		Assert.Equal(100, Global.increaseDamageFromParalizing(mob, 100));
		hopper._is_shield_enabled = true;
		// The shield halves 100 to 50.
		Assert.Equal(50, Global.increaseDamageFromParalizing(mob, 100));
		life.isParalized = true;
		// Paralysis then adds half of the halved damage: 50 × 1.5 = 75.
		Assert.Equal(75, Global.increaseDamageFromParalizing(mob, 100));
		life.label = "lighttank";
		// With another label the shield flag is ignored, so only paralysis applies: 100 × 1.5 =
		// 150.
		Assert.Equal(150, Global.increaseDamageFromParalizing(mob, 100));
	}

	[Fact]
	public void ALaserFreezeAndAParalysisHoldTheTankForTheirTimeThenLetItGo()
	{
		StartBattle(4);
		GameStart.Run("wait 28");
		GameObject tank = Mob("lighttank");
		s_AI_npc_rw_LightTank ai = tank.GetComponent<s_AI_npc_rw_LightTank>();
		// A 2 s freeze: the tank is still held at 1.5 s and free again at 2.5 s.
		Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_somefreezing_from_laser", new UnityScript.Lang.Array(2f, tank));
		GameStart.Run("wait 1.5");
		Assert.True(ai.isFreezed && tank.GetComponent<s_NpcParams>().isFrozen);
		GameStart.Run("wait 1");
		Assert.False(ai.isFreezed || tank.GetComponent<s_NpcParams>().isFrozen);
		// The duration is passed as the string "3". The tank is held in place at 2.5 s and has
		// walked on by 4.5 s.
		Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_SPELL_spellparalizing", new UnityScript.Lang.Array(new Hashtable { { "duration", "3" } }, tank));
		float x = tank.transform.position.x;
		GameStart.Run("wait 2.5");
		Assert.True(ai.isParalized && tank.GetComponent<s_NpcParams>().isParalized);
		Assert.Equal(x, tank.transform.position.x);
		GameStart.Run("wait 2");
		Assert.False(ai.isParalized || tank.GetComponent<s_NpcParams>().isParalized);
		Assert.True(tank.transform.position.x < x, "the tank did not walk on");
	}

	// What a light tank's death drops, for a drop control state (percent, skip) before it.
	static int Drops(int percent, int skip)
	{
		// This edits the same table the game reads, so the state set here is the one the roll uses
		// and changes.
		Hashtable control = (Hashtable)((Hashtable)Global._system_DROP_CONTROL_TABLE["lighttank"])["credits"];
		control["percent"] = percent;
		control["skip"] = skip;
		int before = Global._drop_product.Count;
		Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_dropSomething", new UnityScript.Lang.Array("lighttank", new Vector3(30, 0, 15), 2));
		// The rise in the count is the number of drops this one message made.
		return Global._drop_product.Count - before;
	}

	[Fact]
	public void TheDropChanceGrowsByItsBaseOnEachMissAndASkipFollowsAHit()
	{
		GameStart.Start();
		GameStart.Run("wait 20");
		Hashtable control = (Hashtable)((Hashtable)Global._system_DROP_CONTROL_TABLE["lighttank"])["credits"];
		// the light tank's chance is 10 %, 1000 in ten-thousandths
		Assert.Equal(0, Drops(1, 0));
		Assert.Equal(1001, control["percent"]);
		// A pending skip uses up the roll without a drop; skip goes from 3 to 2 and percent is
		// left at 2500.
		Assert.Equal(0, Drops(2500, 3));
		Assert.Equal(2, control["skip"]);
		Assert.Equal(2500, control["percent"]);
		// A certain roll with no skip drops exactly one item, and afterwards skip is 0.
		Assert.Equal(1, Drops(10000, 0));
		Assert.Equal(0, control["skip"]);
		// after a hit the chance starts again from its base
		Assert.Equal(1000, control["percent"]);
	}

	[Fact]
	public void AllWavesBeatenWinTheMissionWithItsStarsCreditsAndTheNextMission()
	{
		// Bob's row of the profile list clicked, then the list cancelled
		string save = StartBattle(4, "press Profiles", "click 640 296", "press Cancel");
		// Snapshot taken so the mission reward can be measured.
		int credits = Global._systemCredits;
		Defend(() => !Global._isBattleGoingRightNow);
		string win = GameStart.Run("wait 2", "screen");
		Assert.Contains("Victory!", win);
		Assert.Contains("Label \"3/3\"", win);
		Assert.Equal(3, Global._levelRatingStars_num);
		// At least 122 is checked because credit drops during the battle can add more.
		Assert.True(Global._systemCredits >= credits + 122);
		Assert.Equal(5, Global._userLevel);
		// sl.ini holds the level plus one, encrypted and base64-encoded, the same rule Profile
		// uses: level 5 is stored as _cryptLevel(6).
		Assert.Equal(CommonUtils.base64encode(Global._cryptLevel(6).ToString()), File.ReadAllText(Path.Combine(save, "0", "sl.ini")));
		// Only the loaded profile's folder is written.
		Assert.False(Directory.Exists(Path.Combine(save, "1")));
		Assert.Contains("Gold star!", GameStart.Run("press Next", "wait 3", "screen"));
		string map = GameStart.Run("press Next", "wait 3", "screen");
		Assert.Contains("Box \"\" (976,656,44,44) tex=gmf_elem_mission_gold", map);
		Assert.Contains("tex=gmf_anim_elem_mission_current\nLabel \"6\" (426,409,44,44)\nButton \"\" (426,376,44,44)", map);
		// Mission index 4 is saved with 3 stars, matching _missionProgress[4].
		Assert.Contains("\"4\":\"3\"", File.ReadAllText(Path.Combine(save, "0", "astra.dat")));
		Assert.Equal("3", Global._missionProgress[4].ToString());
	}
}
