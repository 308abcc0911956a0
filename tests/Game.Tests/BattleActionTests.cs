using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameStart;

public class BattleActionTests
{
	// Plasma beam, napalm and poison gas from the deck onto the field: each costs its neonium, goes
	// on cooldown and damages the enemies in its cells (200 in one cell, 200 along the row, 20 every
	// 2 s in the 3x3 cloud).
	[Fact]
	public void ThePlasmaBeamNapalmAndPoisonGasCardsAreCastOnTheirCells()
	{
		Battle(13, "77 84", "143 84", "275 84", "77 256", "p2", "77 84");
		Reactors(40);
		s_NpcParams target = Mobs().Where(m => m.cellForward >= 1 && m.cellForward <= 7).OrderBy(m => m.cellForward).Last();
		int life = target.life_CUR, mana = Global._system_manacount;
		Place(3, (int)target.row, target.cellForward);
		GameStart.Run("wait 1");
		Assert.True(target.life_CUR <= life - 200);
		Assert.Equal(mana - 30, Global._system_manacount);
		Assert.InRange(int.Parse((string)((Hashtable)Global._battleDeck[2])["currentcooldown"]), 29, 30);
		int row = Enumerable.Range(0, 5).OrderBy(r => Mobs().Count(m => m.row == r && m.cellForward >= 0 && m.cellForward <= 8)).Last();
		Dictionary<s_NpcParams, int> lives = Mobs().Where(m => m.row == row && m.cellForward >= 0 && m.cellForward <= 8).ToDictionary(m => m, m => m.life_CUR);
		Place(4, row, 4);
		GameStart.Run("wait 1");
		Assert.NotEmpty(lives);
		// one napalm hit each, also for an enemy on two of its cells
		Assert.All(lives, m => Assert.InRange(m.Key.life_CUR, m.Value - 399, m.Value - 200));
		Collect(10);
		for (int i = 0; i < 40 && !Mobs().Any(m => m.cellForward >= 2 && m.cellForward <= 6 && m.row >= 1 && m.row <= 3); i++)
		{
			Collect(0.5f);
		}
		target = Mobs().Where(m => m.cellForward >= 2 && m.cellForward <= 6 && m.row >= 1 && m.row <= 3).First();
		life = target.life_CUR;
		Place(5, (int)target.row, target.cellForward);
		GameStart.Run("wait 1");
		Assert.True(target.isPoisoned);
		Assert.True(target.life_CUR <= life - 20);
		GameStart.Run("wait 8");
		Assert.False(target.isPoisoned);
		Assert.Empty(Errors("BattleSpells"));
	}


	// R picks the repair (E drops it again): a click on a damaged tower gives it 15 strength for 10
	// neonium. The Delete button, then a click, takes a reactor off the field, and a unit back into
	// the deck's reserve.
	[Fact]
	public void RepairAndDeleteWorkOnTheTowersAndUnitsOnTheField()
	{
		Battle(5, "77 84", "143 84", "209 84");
		Place(1, 2, 8);
		Collect(11);
		Place(2, 2, 1);
		s_CardParams laser = (s_CardParams)((GameObject)((Hashtable)Global._towers["2_1"])["go"]).GetComponent(typeof(s_CardParams));
		for (int i = 0; i < 60 && laser.life_CUR == laser.life_MAX; i++)
		{
			Collect(0.5f);
		}
		GameStart.Run("key R");
		Assert.Equal("systemrepair", Global._currentSelectedCardHashtable["cardlabel"]);
		GameStart.Run("key E");
		Assert.False(Global._isCurrentSelectedCard);
		GameStart.Run("key R", "wait 0.3");
		int life = laser.life_CUR, mana = Global._system_manacount;
		Assert.True(life < laser.life_MAX);
		GameStart.Run(BattleSetupTests.Tile(2, 1));
		Assert.Equal(Math.Min(life + 15, laser.life_MAX), laser.life_CUR);
		Assert.Equal(mana - 10, Global._system_manacount);
		GameObject reactor = (GameObject)((Hashtable)Global._towers["2_8"])["go"];
		GameStart.Run("click 1255 734", "wait 0.3", BattleSetupTests.Tile(2, 8), "wait 2");
		Assert.False(Global._towers.ContainsKey("2_8"));
		Assert.True(reactor == null);
		Place(3, 0, 6);
		Assert.Equal(49, Global._get_count_of_money_by_type("unit:towernpc_infantryman"));
		GameStart.Run("click 1255 734", "wait 0.3", BattleSetupTests.Tile(0, 6), "wait 1");
		Assert.False(Global._towers.ContainsKey("0_6"));
		Assert.Equal(50, Global._get_count_of_money_by_type("unit:towernpc_infantryman"));
		Assert.Empty(Errors("c_UpdateController", "CardClassDistribution", "s_AI_tower", "s_AI_towernpc"));
	}


	// Bombing and the nuclear explosion start the battle on cooldown (cooldowns.cfg); the field is
	// held with reactors, laser guns, machine guns and napalm until each is ready. The nuclear
	// explosion then hits its 2x2 block and leaves craters no tower can be built on; the bombing
	// hits two cells of every row.
	[Fact]
	public void BombingAndTheNuclearExplosionWaitOutTheirCooldownsThenHitTheirBlocks()
	{
		Battle(24, "77 84", "143 84", "209 170", "77 256", "p2", "341 170", "77 256");
		Assert.InRange(int.Parse((string)((Hashtable)Global._battleDeck[4])["currentcooldown"]), 200, 240);
		Assert.InRange(int.Parse((string)((Hashtable)Global._battleDeck[5])["currentcooldown"]), 80, 120);
		// the reactor's tooltip shows no other card's recovery time
		string tooltip = GameStart.Run("move 38 746", "wait 1", "screen");
		Assert.Contains("Label \"" + ((Hashtable)Global._battleDeck[0])["cname"] + "\"", tooltip);
		Assert.DoesNotContain("Recovery in", tooltip);
		Defend(() => Ready(6, 100) && Mobs().Any(m => m.row <= 3 && m.cellForward >= 1 && m.cellForward <= 7));
		s_NpcParams target = Mobs().First(m => m.row <= 3 && m.cellForward >= 1 && m.cellForward <= 7);
		int row = (int)target.row, cell = target.cellForward, life = target.life_CUR, mana = Global._system_manacount;
		GameStart.Run("key Alpha6", "wait 0.3", BattleSetupTests.Tile(row, cell), "wait 1");
		Assert.Equal(mana - 100, Global._system_manacount);
		Assert.True(target.life_CUR <= life - 200);
		List<string> craters = Global._fireball_craters.Keys.Cast<string>().Where(k => Equals(Global._fireball_craters[k], "1")).ToList();
		Assert.Equal(4, craters.Count);
		Assert.Contains(row + "_" + cell, craters);
		string[] crater = craters.First(k => !Global._towers.ContainsKey(k)).Split('_');
		GameStart.Run("key Alpha2", "wait 0.3", BattleSetupTests.Tile(int.Parse(crater[0]), int.Parse(crater[1])));
		Assert.False(Global._towers.ContainsKey(crater[0] + "_" + crater[1]));
		GameStart.Run("key E");
		Defend(() => Ready(5, 150) && Mobs().Any(m => m.cellForward >= 1 && m.cellForward <= 7));
		cell = Mobs().First(m => m.cellForward >= 1 && m.cellForward <= 7).cellForward;
		Dictionary<s_NpcParams, int> lives = Mobs().Where(m => m.cellForward == cell || m.cellBackward == cell).ToDictionary(m => m, m => m.life_CUR);
		GameStart.Run("key Alpha5", "wait 0.3", BattleSetupTests.Tile(2, cell), "wait 1.5");
		Assert.Contains(lives, m => m.Key.life_CUR <= m.Value - 200);
		Assert.Empty(Errors("BattleSpells"));
	}


	// Keys 1 to 9 and 0 pick deck slots 1 to 10: a unit or trap while it has reserve, any other
	// card only while the neonium covers it (25 at the start: the reactor, not the laser gun,
	// plasma beam, machine gun or radar).
	[Fact]
	public void TheNumberKeysPickTheDeckSlotsTheNeoniumOrReservePays()
	{
		Battle(50, "77 84", "143 84", "209 84", "275 84", "341 84", "77 170", "143 170", "209 170", "275 170", "341 170");
		string[] picked = { "managenerator", null, "towernpc_infantryman", null, "trap_minestretching", "towernpc_lighttank", "towernpc_paratrooper", null, null, "towernpc_battletank" };
		for (int slot = 0; slot < 10; slot++)
		{
			GameStart.Run("key E", "key Alpha" + (slot + 1) % 10);
			Assert.Equal(picked[slot], Global._isCurrentSelectedCard ? (string)Global._currentSelectedCardHashtable["type"] : null);
		}
		GameStart.Run("key Alpha3", "wait 0.3", BattleSetupTests.Tile(2, 7));
		Assert.Equal("towernpc_infantryman", Type((GameObject)((Hashtable)Global._towers["2_7"])["go"]));
		// Ctrl+Shift+V hides the life hints, Alt+I the interface
		GameStart.Run("wait 0.5", "key LeftControl+LeftShift+V");
		Assert.False(Global._is_life_hints_on_screen || Global._is_life_hints_on_screen_enemy);
		GameStart.Run("wait 0.5", "key LeftAlt+I");
		Assert.False(Global._is_global_show_interface);
	}


	// The pause button stops the field (time at 1e-5) until OK.
	[Fact]
	public void PauseStopsTheEnemiesUntilOk()
	{
		Battle(5, "77 84", "143 84");
		GameStart.Run("wait 30");
		s_NpcParams mob = Mobs().First();
		Vector3 at = mob.transform.position;
		Assert.Contains("Label \"Pause\"", GameStart.Run("click 1263 662", "wait 5", "screen"));
		Assert.True(Vector3.Distance(at, mob.transform.position) < 0.1f);
		GameStart.Run("press Ok", "wait 2");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Vector3.Distance(at, mob.transform.position) > 1f);
	}

	// Retreat, Yes, then World map on the defeat message: back on the map with nothing of the
	// battle left (only the game scene's objects and its 2D sounds).
	[Fact]
	public void TheGetawayGoesBackToTheMapAndLeavesNoBattleObject()
	{
		Battle(5, "77 84", "143 84", "209 84");
		Place(1, 2, 8);
		Collect(11);
		Place(2, 2, 6);
		Place(3, 1, 5);
		GameStart.Run("wait 20");
		Assert.NotEmpty(Mobs());
		Assert.Contains("Label \"Retreat?\"", GameStart.Run("click 1255 776", "screen"));
		Assert.Contains("Label \"Defeat\"", GameStart.Run("press Yes", "wait 1", "screen"));
		Assert.Contains("Label \"Start mission\"", GameStart.Run("press World map", "wait 3", "screen"));
		Assert.Empty(Global._towers);
		Assert.All(Engine.SceneObjects(), go => Assert.Contains(go.name, new[] { "_bus", "_walkerCamera", "_globalmapambient", "_gui_styles_common", "_gui_styles_window", "_gui_styles_message", "sound_2d(Clone)", "New Game Object" }));
		Assert.Empty(Engine.Errors);
	}


	// Every tower, trap and unit card goes on the field from the deck (mission 35, eight slots,
	// the reactors first): each stands on its tile, the trench as the paling of the laser gun.
	[Theory]
	[InlineData("143 84,209 170,275 170,275 256,77 342,143 342,209 342", "2:2:7:tower_lasergun 3:1:7:tower_machinegun 4:3:7:tower_radar 5:0:7:tower_earthenbunker 6:4:7:tower_flamethrower 7:1:6:tower_concretebunker 8:2:7:tower_trench")]
	[InlineData("341 342,209 256,p2,143 84,341 84,275 170,143 170,209 170", "2:2:7:tower_missiletower 3:0:7:trap_emittingdot 4:1:7:tower_fortifiedbunker 5:3:7:tower_demotivator 6:4:7:tower_plasmagun 7:2:5:trap_mine 8:1:5:trap_nitrogenbomb")]
	[InlineData("209 84,341 84,77 170,143 170,341 170,143 256,p2,209 84", "8:2:7:tower_bigobstacle 2:1:6:towernpc_infantryman 3:0:5:trap_minestretching 4:3:6:towernpc_lighttank 5:4:6:towernpc_paratrooper 6:0:6:towernpc_battletank 7:4:5:trap_hedgehog")]
	[InlineData("143 84,341 256,275 342,p2,275 84,77 170,143 256,209 256", "2:2:7:tower_lasergun 3:1:6:towernpc_hedgehopper 4:0:6:towernpc_flamethrowerman 5:3:6:towernpc_droidhunter 6:4:5:trap_plasmareactor 7:4:6:towernpc_walkingtank 8:2:6:towernpc_bigdestroyer")]
	public void EveryTowerTrapAndUnitCardIsPlacedOnTheField(string deck, string places)
	{
		Battle(34, ("77 84," + deck).Split(','));
		Reactors(deck.Contains("342") ? 40 : 0);
		foreach (string place in places.Split(' '))
		{
			string[] p = place.Split(':');
			Place(int.Parse(p[0]), int.Parse(p[1]), int.Parse(p[2]));
			Hashtable tile = (Hashtable)(Global._towers[p[1] + "_" + p[2]] ?? Global._traps[p[1] + "_" + p[2]]);
			Assert.True(tile != null, p[3]);
			GameObject go = (GameObject)tile["go"];
			Assert.True(p[3] == "tower_trench" ? ((s_CardParams)go.GetComponent(typeof(s_CardParams))).isPaling : Type(go) == p[3], p[3]);
			if (p[3] == "tower_trench")
			{
				Assert.Equal(300, ((s_CardParams)((s_CardParams)go.GetComponent(typeof(s_CardParams))).palingGO.GetComponent(typeof(s_CardParams))).life_MAX);
			}
			Collect(3);
		}
		Collect(10);
		Assert.Empty(Errors("s_AI_tower", "s_AI_towernpc", "CardClassDistribution", "c_UpdateController", "DroidHunter.Update", "spellparalizing"));
	}

	static string Type(GameObject go)
	{
		s_CardParams card = (s_CardParams)go.GetComponent(typeof(s_CardParams));
		return card != null ? card.label : ((s_NpcParams)go.GetComponent(typeof(s_NpcParams))).label;
	}

	// The engine errors raised in the named scripts.
	static List<string> Errors(params string[] scripts)
	{
		return Engine.Errors.Where(e => scripts.Any(e.Contains)).ToList();
	}
}
