using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleEnemyTests
{
	// Clicks a point of the world where it shows on the screen; the mouse then leaves the field.
	static void ClickAt(Vector3 world)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		GameStart.Run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", p.x, Screen.height - p.y), "move 640 600");
	}

	// Mission 8: light tanks take the flags and walk back with them among the battle tanks. A
	// click on a carried flag leaves it with its carrier; the plasma beam (slot 3) kills the
	// carrier, which drops the flag on its tile, and a click there puts the flag back on its
	// stand. The battle tanks walk on over the tile without an error. The first flag a profile sees
	// dropped pauses the battle under a hint whose Next comes after 4 s; the flag then goes back by
	// itself.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AFlagIsTakenBackOnlyOnceItsCarrierHasDroppedIt(bool hintSeen)
	{
		GameStart.Battle(7, "77 84", "143 84", "275 84");
		Global._isTutorial_hasDroppedEmerald = hintSeen;
		GameStart.Place(1, 0, 8);
		Func<s_NpcParams> carrier = () => GameStart.Mobs().FirstOrDefault(m => m.isEmerald && m.label == "lighttank" && m.row <= 3 && m.cellForward >= 2 && m.cellForward <= 7);
		for (int i = 0; i < 120 && carrier() == null; i++)
		{
			GameStart.Collect(1);
		}
		s_NpcParams tank = carrier();
		int row = (int)tank.row;
		ClickAt(tank.GetComponent<s_AI_npc_rw_EmeraldCarrier>()._someEmerald.transform.Find("mesh").position);
		Assert.True(tank.isEmerald);
		Assert.False((bool)((Hashtable)Global._battleEmeralds[row.ToString()])["exists"]);
		Assert.Equal(5, Global._battleEmeralds.Count);
		GameStart.Place(3, row, tank.cellForward);
		GameStart.Run("wait 1");
		Assert.True(tank.isDead);
		if (!hintSeen)
		{
			Assert.Contains("The enemy has dropped the stolen flag.", GameStart.Run("screen"));
			// the enemies stand while it shows; one may stand on after it, fighting the tower
			List<s_NpcParams> mobs = GameStart.Mobs();
			Vector3[] at = mobs.Select(m => m.transform.position).ToArray();
			GameStart.Run("wait 3");
			Assert.Equal(at, mobs.Select(m => m.transform.position));
			Assert.Contains("Label \"Next\"", GameStart.Run("wait 1.5", "screen"));
			Assert.DoesNotContain("The enemy has dropped the stolen flag.", GameStart.Run("press Next", "wait 1.5", "screen"));
			Assert.True((bool)((Hashtable)Global._battleEmeralds[row.ToString()])["exists"]);
			Assert.Contains("\"hasDroppedEmerald\":\"True\"", File.ReadAllText(Path.Combine(Application.persistentDataPath, "0", "hlp.dat")));
			GameStart.Run("wait 2");
			Assert.NotEqual(at, mobs.Select(m => m.transform.position));
			return;
		}
		GameObject flag = Global._battleEmeraldBotles.Values.Cast<GameObject>().Single(f => f != null);
		ClickAt(flag.transform.Find("mesh").position);
		Assert.True((bool)((Hashtable)Global._battleEmeralds[row.ToString()])["exists"]);
		Assert.True(flag == null);
		GameStart.Run("wait 20");
		Assert.Empty(Engine.Errors);
	}

	// Mission 31: a walking tank hit by the plasma beam (slot 3) below 70 % of its life calls five
	// paratroopers around itself, once.
	[Fact]
	public void AWalkingTankHitBelowItsCrazyLifeCallsFiveParatroopers()
	{
		GameStart.Battle(30, "77 84", "143 84", "275 84");
		GameStart.Place(1, 0, 8);
		Func<s_NpcParams> walker = () => GameStart.Mobs().FirstOrDefault(m => m.label == "walkingtank" && m.row >= 1 && m.row <= 3 && m.cellForward >= 1 && m.cellForward <= 6);
		for (int i = 0; i < 120 && (walker() == null || Global._system_manacount < 30); i++)
		{
			GameStart.Collect(1);
		}
		s_NpcParams tank = walker();
		GameStart.Place(3, (int)tank.row, tank.cellForward);
		GameStart.Run("wait 1");
		Assert.True(tank.life_CUR <= 420);
		Assert.True(tank.GetComponent<s_AI_npc_rw_WalkingTank>()._is_mobs_casted);
		Assert.Equal(5, GameStart.Mobs().Count(m => m.isCastedBySomeOne && m.label == "paratrooper"));
		GameStart.Run("wait 10");
		Assert.Empty(Engine.Errors);
	}

	// Mission 35: a click on a placed missile tower arms it (the attack cursor) and a click on an
	// enemy's tile sends the rocket there; a click on a placed radar switches it on.
	[Fact]
	public void AClickOnTheMissileTowerFiresAtTheClickedTileAndOneOnTheRadarSwitchesItOn()
	{
		GameStart.Battle(34, "77 84", "143 84", "341 342", "275 170");
		GameStart.Reactors(40);
		GameStart.Place(3, 2, 6);
		GameStart.Place(4, 1, 6);
		GameStart.Run("move 640 600", "wait 1", BattleSetupTests.Tile(2, 6), "wait 0.5");
		Assert.True(Global._isCurrentSelectedCardCatapult);
		Assert.Equal("attack", Global._GAME_CURSOR);
		s_NpcParams target = GameStart.Mobs().First(m => m.cellForward >= 1 && m.cellForward <= 5);
		int life = target.life_CUR;
		GameStart.Run(BattleSetupTests.Tile((int)target.row, target.cellForward), "move 640 600", "wait 7");
		Assert.True(target.life_CUR < life);
		s_AI_tower_rw_Radar radar = ((GameObject)((Hashtable)Global._towers["1_6"])["go"]).GetComponent<s_AI_tower_rw_Radar>();
		Assert.True(radar._is_canbe_start);
		GameStart.Run(BattleSetupTests.Tile(1, 6), "move 640 600");
		Assert.False(radar._is_canbe_start);
		Assert.Empty(Engine.Errors);
	}
}
