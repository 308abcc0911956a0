/*
 * Battle tests on one mission's field, each begun through GameStart's static helpers. They send a
 * freeze message straight to the game's bus, retreat and then press Again on the defeat message,
 * and check the camera's key and edge scrolling against its s_HorizontalCamera bounds.
 */
using System;
using System.Collections;
using UnityEngine;
using Xunit;
using static GameStart;

public class BattleDecorTests
{
	static void Freeze(GameObject mob, float seconds)
	{
		// The message carries a two-item Array. With more than one argument, the params
		// constructor adds both items in order, seconds first and the mob second, rather than
		// spreading a single collection.
		Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_somefreezing_from_laser", new UnityScript.Lang.Array(seconds, mob));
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
		// After 1 s plus 1.5 s the 2 s freeze has run out.
		GameStart.Run("wait 1.5");
		Assert.False(life.isFrozen);
		// A second freeze on the same paratrooper no longer takes hold.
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
		// Equal holds only because the camera stops exactly on the bound after the mouse rests on
		// the right edge.
		Assert.Equal(bounds.maxH, camera.position.x);
		GameStart.Run("move 0 400", "wait 10");
		Assert.Equal(bounds.minH, camera.position.x);
	}
}
