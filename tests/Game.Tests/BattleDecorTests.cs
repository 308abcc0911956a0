using System;
using System.Collections;
using UnityEngine;
using Xunit;

public class BattleDecorTests
{
	// A player at that level starts the next mission with the deck's first five cards.
	static void StartBattle(int level)
	{
		MapTests.StartWithProfile(level);
		GameStart.Run("press Play", "wait 5", "press Start mission", "wait 3", "press Next", "wait 1", "press Next", "wait 2", "press Battle!", "wait 15");
		PickDeckAndFight();
	}

	static void PickDeckAndFight()
	{
		while (!GameStart.Run("press Next").Contains("no widget"))
		{
			GameStart.Run("wait 1");
		}
		GameStart.Run("click 77 84", "wait 0.5", "click 143 84", "wait 0.5", "click 209 84", "wait 0.5", "click 275 84", "wait 0.5", "click 341 84", "wait 0.5", "press Battle!", "wait 10");
	}

	// Waits for the first enemy of that type.
	static GameObject Mob(string type)
	{
		for (int i = 0; i < 60; i++)
		{
			foreach (DictionaryEntry row in Global._mobs)
			{
				foreach (DictionaryEntry mob in (Hashtable)row.Value)
				{
					if (Equals(((Hashtable)((Hashtable)mob.Value)["hash"])["type"], type))
					{
						return (GameObject)((Hashtable)mob.Value)["go"];
					}
				}
			}
			GameStart.Run("wait 1");
		}
		return null;
	}

	static void Freeze(GameObject mob, float seconds)
	{
		Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_somefreezing_from_laser", new UnityScript.Lang.Array(seconds, mob));
	}

	[Fact]
	public void ABattleTanksLaserFreezeAndFirstParalysisHoldItForTheirTime()
	{
		StartBattle(6);
		GameObject tank = Mob("battletank");
		s_AI_npc_rw_BattleTank ai = tank.GetComponent<s_AI_npc_rw_BattleTank>();
		Freeze(tank, 2f);
		GameStart.Run("wait 1.5");
		Assert.True(ai.isFreezed);
		GameStart.Run("wait 1");
		Assert.False(ai.isFreezed || tank.GetComponent<s_NpcParams>().isFrozen);
		Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_SPELL_spellparalizing", new UnityScript.Lang.Array(new Hashtable { { "duration", "3" } }, tank));
		GameStart.Run("wait 2.5");
		Assert.True(ai.isParalized);
		GameStart.Run("wait 1");
		Assert.False(ai.isParalized);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ALaserFreezesAParatrooperOnceAndLetsItGo()
	{
		StartBattle(4);
		GameObject trooper = Mob("paratrooper");
		s_NpcParams life = trooper.GetComponent<s_NpcParams>();
		Freeze(trooper, 2f);
		GameStart.Run("wait 1");
		Assert.True(life.isFrozen);
		GameStart.Run("wait 1.5");
		Assert.False(life.isFrozen);
		Freeze(trooper, 2f);
		GameStart.Run("wait 1");
		Assert.False(life.isFrozen);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AgainOnTheDefeatStartsTheMissionAfresh()
	{
		StartBattle(4);
		GameStart.Run("wait 30", "click 1255 776", "wait 1", "press Yes", "wait 2");
		Assert.Contains("Prepare your deck!", GameStart.Run("press Again", "wait 20", "screen"));
		PickDeckAndFight();
		string battle = GameStart.Run("screen");
		Assert.True(Global._isBattleGoingRightNow);
		Assert.Contains("Label \"25\" (132,43,100,20)", battle);
		Assert.Contains("Attack in 00:2", battle);
		Assert.DoesNotContain(Engine.SceneObjects(), go => go.name.StartsWith("npc_") && go.name != "npc_empty(Clone)");
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheCameraMovesWithADAndTheScreenEdgesAndStopsAtItsBounds()
	{
		StartBattle(4);
		Transform camera = Global._walkerCamera.transform;
		s_HorizontalCamera bounds = camera.GetComponent<s_HorizontalCamera>();
		float x = camera.position.x;
		GameStart.Run("key D", "key D");
		Assert.True(camera.position.x > x);
		x = camera.position.x;
		GameStart.Run("key A");
		Assert.True(camera.position.x < x);
		GameStart.Run("move 1279 400", "wait 5");
		Assert.Equal(bounds.maxH, camera.position.x);
		GameStart.Run("move 0 400", "wait 10");
		Assert.Equal(bounds.minH, camera.position.x);
	}
}
