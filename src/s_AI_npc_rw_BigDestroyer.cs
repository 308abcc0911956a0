/*
 * Drives a large enemy unit that walks a row-and-cell battlefield, fires arcing rockets, sprays
 * fire along its row, summons helper units and carries or drops emeralds. Update is the heartbeat:
 * while isAutomaticMode is set and no hand drop, summon or fire spray is running, it starts
 * aiStateMashine, a single-pass coroutine that picks a target and one action per tick. Hit,
 * hand-drop and freeze coroutines clear isMoving and automatic mode, then restore them when their
 * animations end; death sets isDead, which stops Update and every later tick. All units share
 * state through Global tables: _mobs and _battleEmeralds keyed by row strings, _towers and _traps
 * keyed by "row_cell" names.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
using System.Collections.Generic;
using Array = UnityScript.Lang.Array;
[Serializable]
public partial class s_AI_npc_rw_BigDestroyer : s_AI_npc_rw_Freezable {
	/// <summary>
	/// Cleared when aiStateMashine starts an attack. Update sets it again once speedAttack plus the
	/// attack clip length has passed since creatureCanAttackTime.
	/// </summary>
	public bool creatureCanAttack;

	/// <summary>
	/// Time the current attack cooldown started. It is reset when the cooldown ends.
	/// </summary>
	private float creatureCanAttackTime;

	/// <summary>
	/// Last time pushOffAnyTrick ran. Update uses it to run that check no more than once every 0.2
	/// s.
	/// </summary>
	private float pushoffTricksTime;

	/// <summary>
	/// Lower bound of the random delay between state-machine ticks. With both bounds at the default
	/// 0.2, the delay is a fixed 0.2 s.
	/// </summary>
	public float automaticMashineIntervalMin;

	public float automaticMashineIntervalMax;

	/// <summary>
	/// Gate for the automatic branch of Update. Only the BeginBeAutomaticBoy_right and
	/// StopBeAutomaticBoy commands change it.
	/// </summary>
	private bool isAutomaticMode;

	private float lastAutomaticMashineTime;

	/// <summary>
	/// Delay actually used before the next tick. It is rolled again after every tick and on every
	/// resume.
	/// </summary>
	private float automaticMashineIntervalReal;

	/// <summary>
	/// Chosen afresh on every tick. The attack coroutine reads it after a 0.2 s wait, so by then it
	/// may already point at a different target or be null.
	/// </summary>
	private GameObject _aiCurrentTarget;

	/// <summary>
	/// Last time Update checked health, so the death and summon checks run at most every 0.2 s.
	/// </summary>
	private float deathCheckTime;

	/// <summary>
	/// Cleared by the hand-drop coroutine; nothing in this class sets it back to true.
	/// </summary>
	public bool hasHand;

	/// <summary>
	/// Set for the whole hit reaction, including the trailing 0.7 s wait, so that hits arriving in
	/// the meantime are ignored.
	/// </summary>
	public bool isUnderStrike;

	private Shader someShader;

	/// <summary>
	/// Percentage of maximum health the unit must lose before it summons helpers. With life_MAX 400
	/// and the default 50, the summon starts once life_CUR is 200 or lower.
	/// </summary>
	public float healthpercentcrazy;

	/// <summary>
	/// Set once, when the summon starts. From then on aiStateMashine never takes its attack branch,
	/// and calculateCurrentCells deals 99999 damage to the unit's front cell on every tick.
	/// </summary>
	public bool _is_mobs_casted;

	public bool _is_shield_enabled;

	/// <summary>
	/// True while the summon animation plays. It blocks the automatic branch of Update.
	/// </summary>
	private bool _isMushroomCastingRightNow;

	/// <summary>
	/// Five summon slots indexed 0 to 4, matching the keys of _offset_mushroom. castMobs refills a
	/// slot only when it is empty or its unit is dead.
	/// </summary>
	private Array _mushrooms;

	/// <summary>
	/// Dot-separated list of unit kinds that createMushroom picks from at random.
	/// </summary>
	public string _mobs_random;

	public bool _is_fired_the_way;

	/// <summary>
	/// True while goFireTheAllWay runs. It blocks Update's automatic branch and makes incoming hits
	/// be ignored.
	/// </summary>
	public bool _is_fired_the_way_right_now;

	/// <summary>
	/// Marker objects drawn under the front and back cells. Each tick replaces them, and death
	/// destroys them.
	/// </summary>
	private GameObject test_tile1;

	private GameObject test_tile2;

	/// <summary>
	/// Makes the tutorial pause in Update stop the tween and switch to the idle attack animation
	/// only once, not on every frame.
	/// </summary>
	private bool isAnimationStarted;

	/// <summary>
	/// Row and cell offsets for the five summon slots, each read as (row offset, cell offset). A
	/// unit at row 2, cell 5 fills (1,5), (1,6), (2,6), (3,6) and (3,5): the cells above, beside
	/// and below it, on its side facing higher cells.
	/// </summary>
	private Hashtable _offset_mushroom;

	public s_AI_npc_rw_BigDestroyer()
	{
		creatureCanAttack = true;
		automaticMashineIntervalMin = 0.2f;
		automaticMashineIntervalMax = 0.2f;
		hasHand = true;
		healthpercentcrazy = 50f;
		_mushrooms = new Array(5);
		_mobs_random = string.Empty;
		_offset_mushroom = new Hashtable { 
		{
			"0",
			new Vector2(-1f, 0f)
		}, 
		{
			"1",
			new Vector2(-1f, 1f)
		}, 
		{
			"2",
			new Vector2(0f, 1f)
		}, 
		{
			"3",
			new Vector2(1f, 1f)
		}, 
		{
			"4",
			new Vector2(1f, 0f)
		}
	};
	}

	/// <summary>
	/// Runs one tick right away and restarts the interval timer, so Update does not start a second
	/// tick straight after it.
	/// </summary>
	public virtual void s_AI_npc_command_runAutomaticForce()
	{
		StartCoroutine_Auto(aiStateMashine());
		lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// Starts the fire spray. That coroutine resumes automatic mode itself when it finishes.
	/// </summary>
	public virtual void s_AI_npc_BigDestroyer_command_BeginBeAutomaticBoy()
	{
		StartCoroutine_Auto(goFireTheAllWay());
	}

	/// <summary>
	/// Rolls a fresh interval and restarts the timer, so the first tick after a resume comes one
	/// full interval later.
	/// </summary>
	public virtual void s_AI_npc_BigDestroyer_command_BeginBeAutomaticBoy_right()
	{
		automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
		isAutomaticMode = true;
		lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// Restarting the timer here also delays the first tick after a later resume.
	/// </summary>
	public virtual void s_AI_npc_BigDestroyer_command_StopBeAutomaticBoy()
	{
		isAutomaticMode = false;
		lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// Slerps between the two points by the fraction part, then raises y by full/2 times the sine
	/// of corner in degrees. For full 10 and corner 90, the point is lifted by 5.
	/// </summary>
	private Vector3 getPointOfFlying(Vector3 startpos, Vector3 endpos, float part, float full, GameObject onebolt, float mtime, float corner)
	{
		Vector3 result = Vector3.Slerp(startpos, endpos, part);
		result.y += full / 2 * Mathf.Sin(Mathf.Deg2Rad * corner);
		return result;
	}

	private IEnumerator calculateAcrOfCatapultStone(Vector3 startpos, Vector3 endpos, int e_row, int e_cell)
	{
		// Lowers the arc's end point by 4 before the path is built. The explosion later uses y = 0
		// instead.
		endpos.y -= 4;
		float mtime = 0.1f;
		var onebolt = ((GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("common_missile_rocket"), startpos, Quaternion.identity));
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array("newbattleeffects", onebolt));
		Global._playSound(base.gameObject, "unit_bigdestroyer_shot_2");
		var spellEff1 = ((GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_RocketShot"), new Vector3(startpos.x + 1f, 11, startpos.z), Quaternion.identity));
		spellEff1.transform.localEulerAngles = new Vector3(0, 0, 90);
		if (spellEff1 != null)
		{
			Global._p_FadeOutLight(1.5f, spellEff1, 5f);
		}
		// One path point and 0.1 s of flight per unit of distance. A distance of 12.3 gives dist
		// 13, so 13 points and a flight of 1.3 s.
		int dist = Mathf.FloorToInt(Vector3.Distance(startpos, endpos) + 1);
		mtime *= dist;
		float corner = 0;
		Array pathVector = new Array();
		// corner is updated in the increment clause, so point iip uses the angle for iip-1. With
		// dist 4, the four points use 0, 45, 90 and 135 degrees, and the last point, at part 1,
		// still sits above endpos.
		for (int iip = 1; iip <= dist; corner = iip * 1f / dist * 180f, iip++)
		{
			pathVector.Push(getPointOfFlying(startpos, endpos, iip * 1f / dist * 1f, dist * 1f, onebolt, mtime * 1f, corner * 1f));
		}
		endpos.y = 0;
		// builtinPath[1] exists only when dist is at least 2, which needs the two points to be at
		// least one unit apart.
		var builtinPath = (Vector3[])pathVector.ToBuiltin(typeof(Vector3));
		onebolt.transform.LookAt(builtinPath[1]);
		Global._playSound(onebolt, "unit_bigdestroyer_rocket");
		iTween.MoveTo(onebolt, new Hash { 
		{
			"path",
			builtinPath
		}, 
		{
			"time",
			mtime
		}, 
		{
			"delay",
			0
		}, 
		{
			"easetype",
			"linear"
		}, 
		{
			"orienttopath",
			true
		}
	});
		// Waits for the full flight plus 0.05 s, so the explosion and damage come after the rocket
		// arrives.
		yield return new WaitForSeconds(mtime + 0.05f);
		Global._playSound(base.gameObject, "unit_bigdestroyer_hit");
		var spellBumGO = ((GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_RocketExplosion"), new Vector3(endpos.x, endpos.y + 0.4f, endpos.z), Quaternion.identity));
		if (spellBumGO != null)
		{
			Global._p_FadeOutLight(0.2f, spellBumGO, 4f);
		}
		iTween.ShakePosition(Global._walkerCamera, new Vector3(0.2f, 0.2f, 0.2f), 0.3f);
		// Damage is rolled between this unit's damage_MIN and damage_MAX and floored. The same
		// roll is then split across the 3x3 block.
		int damage = Mathf.FloorToInt(UnityEngine.Random.Range(GetComponent<s_NpcParams>().damage_MIN, GetComponent<s_NpcParams>().damage_MAX));
		killAllOnTheWay_rocket(e_row, e_cell, damage);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array("newbattleeffects", spellBumGO));
		// Removes the rocket's mesh child at once. The rest of onebolt stays, with its emitters
		// switched off, until WaiterDestroyer removes it.
		UnityEngine.Object.DestroyImmediate(onebolt.transform.Find("m_rocket").gameObject);
		if (onebolt != null)
		{
			Global.TurnOffEmittersHierarchy(onebolt.transform);
		}
		if (onebolt != null)
		{
			Global.WaiterDestroyer(onebolt, 4);
		}
		if (spellEff1 != null)
		{
			Global.TurnOffEmittersHierarchy(spellEff1.transform);
		}
		if (spellEff1 != null)
		{
			Global.WaiterDestroyer(spellEff1, 5);
		}
		if (spellBumGO != null)
		{
			Global.WaiterDestroyer(spellBumGO, 5);
		}
		// The explosion's emitters are switched off 2 s after impact; the explosion object itself
		// was already handed to WaiterDestroyer.
		yield return new WaitForSeconds(2f);
		if (spellBumGO != null)
		{
			Global.TurnOffEmittersHierarchy(spellBumGO.transform);
		}
	}

	/// <summary>
	/// Damages the 3x3 block centred on (row, cell). The centre takes the full damage and the eight
	/// neighbours take half, floored: 25 gives 25 at the centre and 12 around it. A mob is hit only
	/// if it is not this unit, is alive, is in madness and stands at cell -1 or higher. A tower is
	/// hit if it is alive by its s_CardParams, or by its s_NpcParams when it has no card component.
	/// </summary>
	private void killAllOnTheWay_rocket(int row, int cell, int damage)
	{
		for (int dRow = -1; dRow <= 1; dRow++)
		{
			for (int dCell = -1; dCell <= 1; dCell++)
			{
				// Rows that are missing from _mobs skip the mob scan, but towers in those rows are
				// still checked.
				if (Global._mobs.ContainsKey((row + dRow).ToString()))
				{
					var r1 = (Hashtable)Global._mobs[(row + dRow).ToString()];
					IEnumerator mobEnum = UnityRuntimeServices.GetEnumerator(r1);
					while (mobEnum.MoveNext())
					{
						var value = (DictionaryEntry)mobEnum.Current;
						var mobGo = (((Hashtable)value.Value)["go"] as GameObject);
						UnityRuntimeServices.Update(mobEnum, value);
						if (mobGo != null)
						{
							int mobCell = mobGo.GetComponent<s_NpcParams>().cellForward;
							bool _isdead = mobGo.GetComponent<s_NpcParams>().isDead;
							bool _isMadness = mobGo.GetComponent<s_NpcParams>().isMadness;
							string nnname = mobGo.name;
							if (nnname != base.gameObject.name)
							{
								if (!_isdead)
								{
									if (_isMadness)
									{
										// Enemy mobs are matched against the cell (cell + dCell) of
										// this pass, so each unit in the block is hit once.
										if (mobCell == cell + dCell)
										{
											if (mobCell >= -1)
											{
												// The shield reduction applies to this unit only
												// and does not carry into later targets.
												int unitDamage = Global.decreaseDamageForHedgehopperIfShield_foruserunit(mobGo, damage);
												if (dRow == 0 && dCell == 0)
												{
													attackRealTarget(mobGo, unitDamage);
												}
												else
												{
													attackRealTarget(mobGo, Mathf.FloorToInt(unitDamage / 2f));
												}
											}
										}
									}
								}
							}
						}
					}
				}
				// Tower keys are built as "row_cell". For row 2, dRow -1, cell 5 and dCell 1 the
				// key is "1_6".
				string putName = row + dRow + "_" + (cell + dCell);
				if (Global._towers.ContainsKey(putName))
				{
					var towerGo = (GameObject)(((Hashtable)Global._towers[putName])["go"]);
					if (towerGo != null)
					{
						if (towerGo.GetComponent<s_CardParams>() == null)
						{
							if (towerGo.GetComponent<s_NpcParams>() != null && !towerGo.GetComponent<s_NpcParams>().isDead)
							{
								if (dRow == 0 && dCell == 0)
								{
									attackRealTarget(towerGo, damage);
								}
								else
								{
									attackRealTarget(towerGo, Mathf.FloorToInt(damage / 2f));
								}
							}
						}
						else if (!towerGo.GetComponent<s_CardParams>().isDead)
						{
							if (dRow == 0 && dCell == 0)
							{
								attackRealTarget(towerGo, damage);
							}
							else
							{
								attackRealTarget(towerGo, Mathf.FloorToInt(damage / 2f));
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Spawns fire effects on cells 0 to 8 of row posr. After 0.2 s, deals 99999 damage to each of
	/// those cells, but in the unit's current row, which is read again after the wait.
	/// </summary>
	private IEnumerator _castNapalm(int posr)
	{
		for (int cell = 0; cell <= 8; cell++)
		{
			StartCoroutine_Auto(gen_spellfirewall_effs_one(Global.getVector3OfTileByRowCol(posr, cell, false, false)));
		}
		yield return new WaitForSeconds(0.2f);
		for (int cc = 0; cc <= 8; cc++)
		{
			killAllOnTheWay(GetComponent<s_NpcParams>().row, cc, 99999);
		}
	}

	/// <summary>
	/// Places one fire effect at ground level. After 1.5 s its emitters are turned off and it is
	/// handed to WaiterDestroyer.
	/// </summary>
	private IEnumerator gen_spellfirewall_effs_one(Vector3 posv)
	{
		posv.y = 0;
		var someFX = ((GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_spellfirewall"), posv, Quaternion.identity));
		Global._playSound(base.gameObject, "spell_napalm_fire");
		yield return new WaitForSeconds(1.5f);
		if (someFX != null)
		{
			Global.TurnOffEmittersHierarchy(someFX.transform);
		}
		if (someFX != null)
		{
			Global.WaiterDestroyer(someFX, 5);
		}
	}

	/// <summary>
	/// Stops the unit and plays the fire animation with a flame effect attached to the EFF2 child.
	/// The napalm is cast halfway through the animation. After the full animation, the effect is
	/// wound down and the routine waits a further second. Movement and automatic mode return only
	/// if the unit is neither frozen nor paralysed. The coroutine does nothing if the unit is
	/// already dead.
	/// </summary>
	private IEnumerator goFireTheAllWay()
	{
		if (!GetComponent<s_NpcParams>().isDead)
		{
			_is_fired_the_way_right_now = true;
			GetComponent<s_NpcParams>().isMoving = false;
			iTween.Stop(base.gameObject);
			float animTime = GetComponent<s_CreatureAnimationController>().setAttackFiredAnimation();
			GetComponent<s_CreatureAnimationController>().setIdleAttackFiredAnimation();
			Global._playSound(base.gameObject, "unit_bigdestroyer_shot_1");
			var spellEff1 = ((GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_flamethrowerman_eff"), transform.position, Quaternion.identity));
			Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array("newbattleeffects", spellEff1));
			spellEff1.transform.parent = Global.TraverseHierarchy(gameObject.transform, "EFF2").transform;
			spellEff1.transform.localPosition = Vector3.zero;
			spellEff1.transform.localEulerAngles = Vector3.zero;
			spellEff1.transform.localScale = new Vector3(1, 1, 1);
			yield return new WaitForSeconds(animTime / 2f);
			StartCoroutine_Auto(_castNapalm(GetComponent<s_NpcParams>().row));
			yield return new WaitForSeconds(animTime / 2f);
			if (spellEff1 != null)
			{
				Global.TurnOffEmittersHierarchy(spellEff1.transform);
			}
			if (spellEff1 != null)
			{
				Global.WaiterDestroyer(spellEff1, 4);
			}
			yield return new WaitForSeconds(1f);
			_is_fired_the_way_right_now = false;
			_is_fired_the_way = true;
			if (!isFreezed && !isParalized)
			{
				GetComponent<s_NpcParams>().isMoving = true;
				s_AI_npc_BigDestroyer_command_BeginBeAutomaticBoy_right();
			}
		}
	}

	/// <summary>
	/// Runs once per call rather than looping, apart from the tutorial wait. Cells are refreshed
	/// first, then exactly one branch is taken, in priority order: chase or attack a target, walk
	/// back in madness, walk forward up to cell 8, handle the row's emerald, head for the castle,
	/// walk back, or leave the field at cell -4 or lower.
	/// </summary>
	private IEnumerator aiStateMashine()
	{
		// Holds the tick here for as long as the tutorial pause flag stays set, stopping the
		// movement tween on every frame.
		while (Global._tutorial_battle_stop)
		{
			iTween.Stop(base.gameObject);
			yield return null;
		}
		if (GetComponent<s_NpcParams>().isDead)
		{
			yield break;
		}
		// Has to run before anything else, because every later branch reads the cellForward it
		// updates.
		calculateCurrentCells();
		if (test_tile1 != null)
		{
			UnityEngine.Object.DestroyImmediate(test_tile1);
		}
		if (test_tile2 != null)
		{
			UnityEngine.Object.DestroyImmediate(test_tile2);
		}
		test_tile1 = Global.testDrawTileUnderNpc(GetComponent<s_NpcParams>().row, GetComponent<s_NpcParams>().cellForward);
		test_tile2 = Global.testDrawTileUnderNpc(GetComponent<s_NpcParams>().row, GetComponent<s_NpcParams>().cellBackward);
		_aiCurrentTarget = getOnDistanceEnemyForDamaging();
		if (_aiCurrentTarget != null && !_is_mobs_casted)
		{
			// Range is measured from the body centre: position minus xcenteroffset when walking
			// forward, plus it when walking back. Beyond distanceAttack the unit walks toward the
			// target. Within range it attacks if the cooldown is over, it is moving and no hand
			// drop is running; otherwise it just stands still.
			if ((Vector3.Distance(_aiCurrentTarget.transform.position, new Vector3(gameObject.transform.position.x - GetComponent<s_NpcParams>().xcenteroffset, gameObject.transform.position.y, gameObject.transform.position.z)) > GetComponent<s_NpcParams>().distanceAttack && GetComponent<s_NpcParams>().isForwardGoing) || (Vector3.Distance(_aiCurrentTarget.transform.position, new Vector3(gameObject.transform.position.x + GetComponent<s_NpcParams>().xcenteroffset, gameObject.transform.position.y, gameObject.transform.position.z)) > GetComponent<s_NpcParams>().distanceAttack && !GetComponent<s_NpcParams>().isForwardGoing))
			{
				if (GetComponent<s_NpcParams>().isMoving)
				{
					makeStepToAttackingTarget();
				}
			}
			else if (creatureCanAttack && !isDroppingHand && GetComponent<s_NpcParams>().isMoving)
			{
				iTween.Stop(base.gameObject);
				creatureCanAttackTime = Time.time;
				creatureCanAttack = false;
				StartCoroutine_Auto(s_AI_npc_BigDestroyer_command_makeDamageForCurrentTarget());
			}
			else
			{
				iTween.Stop(base.gameObject);
			}
		}
		else if (GetComponent<s_NpcParams>().cellForward > -4 && GetComponent<s_NpcParams>().isMadness && !GetComponent<s_NpcParams>().isForwardGoing)
		{
			if (GetComponent<s_NpcParams>().isMoving)
			{
				makeStepBackward();
			}
		}
		else if (GetComponent<s_NpcParams>().cellForward <= 8 && GetComponent<s_NpcParams>().isForwardGoing)
		{
			if (GetComponent<s_NpcParams>().isMoving)
			{
				makeStepForward();
			}
		}
		else if (Global._battleEmeralds.ContainsKey(GetComponent<s_NpcParams>().row.ToString()) && RuntimeServices.ToBool(((Hashtable)Global._battleEmeralds[GetComponent<s_NpcParams>().row.ToString()])["exists"]) && GetComponent<s_NpcParams>().cellForward > 8)
		{
			if (GetComponent<s_NpcParams>().isMoving)
			{
				makeEmeraldOnTopOfMob();
			}
		}
		else if (GetComponent<s_NpcParams>().isForwardGoing)
		{
			if (GetComponent<s_NpcParams>().isMoving)
			{
				makeStepForwardToEmeraldCastle();
			}
		}
		else if (GetComponent<s_NpcParams>().cellForward > -4 && !GetComponent<s_NpcParams>().isForwardGoing)
		{
			if (GetComponent<s_NpcParams>().isMoving)
			{
				makeStepBackward();
			}
		}
		else if (GetComponent<s_NpcParams>().cellForward <= -4 && !GetComponent<s_NpcParams>().isForwardGoing)
		{
			if (GetComponent<s_NpcParams>().isEmerald)
			{
				((Hashtable)Global._battleEmeralds[GetComponent<s_NpcParams>().row.ToString()])["onthefield"] = false;
			}
			GetComponent<s_NpcParams>().isMoving = false;
			iTween.Stop(base.gameObject);
			GetComponent<s_NpcParams>().isDead = true;
			// Destroy takes effect only after the current frame, so the removal from _mobs that
			// follows can still read row from the component.
			UnityEngine.Object.Destroy(gameObject);
			((Hashtable)Global._mobs[GetComponent<s_NpcParams>().row.ToString()]).Remove(gameObject.name);
		}
		// Only reached when the unit walks backward past cell -1. This test indexes
		// _battleEmeralds by the unit's row before it checks isEmerald, so that row needs an entry
		// at that point.
		if ((GetComponent<s_NpcParams>().cellForward <= -1 && !GetComponent<s_NpcParams>().isForwardGoing) && RuntimeServices.ToBool(((Hashtable)Global._battleEmeralds[GetComponent<s_NpcParams>().row.ToString()])["onthefield"]) && GetComponent<s_NpcParams>().isEmerald)
		{
			((Hashtable)Global._battleEmeralds[GetComponent<s_NpcParams>().row.ToString()])["onthefield"] = false;
		}
		automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
	}

	/// <summary>
	/// Tweens straight to the target's position at walkSpeed, taking distance / walkSpeed seconds:
	/// 6 units at speed 2 takes 3 s. Each tick stops and restarts this tween, which keeps it aimed
	/// at the current target.
	/// </summary>
	private void makeStepToAttackingTarget()
	{
		GetComponent<s_NpcParams>().isMoving = true;
		iTween.Stop(base.gameObject);
		Vector3 _pos = _aiCurrentTarget.transform.position;
		float distance = Vector3.Distance(_pos, gameObject.transform.position);
		gameObject.transform.LookAt(new Vector3(_pos.x, gameObject.transform.position.y, _pos.z));
		iTween.MoveTo(gameObject, new Hash { 
		{
			"x",
			_pos.x
		}, 
		{
			"y",
			_pos.y
		}, 
		{
			"z",
			_pos.z
		}, 
		{
			"time",
			distance * 1f / (GetComponent<s_NpcParams>().walkSpeed * 1f)
		}, 
		{
			"delay",
			0
		}, 
		{
			"easetype",
			"linear"
		}
	});
		if (!GetComponent<s_NpcParams>().isDead)
		{
			GetComponent<s_CreatureAnimationController>().setWalkAnimation();
		}
	}

	/// <summary>
	/// If the row's emerald is on the field, it is triggered: the time is stored, the flag is
	/// cleared and the explode message is sent, with no move on this call. Otherwise the unit walks
	/// to a fixed world point. The lose message is sent only when no fade countdown is running and
	/// more than 4 s have passed since the last emerald was triggered.
	/// </summary>
	private void makeStepForwardToEmeraldCastle()
	{
		if (RuntimeServices.ToBool(((Hashtable)Global._battleEmeralds[GetComponent<s_NpcParams>().row.ToString()])["onthefield"]))
		{
			Global._letNotLooseBattleTime = Time.time;
			((Hashtable)Global._battleEmeralds[GetComponent<s_NpcParams>().row.ToString()])["onthefield"] = false;
			Global.globalBus.SendMessage("c_GameController_Battle_command_LetEmeraldExplodeOnBattleRow", GetComponent<s_NpcParams>().row);
			return;
		}
		GetComponent<s_NpcParams>().isMoving = true;
		iTween.Stop(base.gameObject);
		Vector3 _pos = new Vector3(-7.9429846f, 0, 15.65416f);
		float distance = Vector3.Distance(_pos, gameObject.transform.position);
		gameObject.transform.LookAt(new Vector3(_pos.x, gameObject.transform.position.y, _pos.z));
		iTween.MoveTo(gameObject, new Hash { 
		{
			"x",
			_pos.x
		}, 
		{
			"y",
			_pos.y
		}, 
		{
			"z",
			_pos.z
		}, 
		{
			"time",
			distance * 1f / (GetComponent<s_NpcParams>().walkSpeed * 1f)
		}, 
		{
			"delay",
			0
		}, 
		{
			"easetype",
			"linear"
		}
	});
		if (!GetComponent<s_NpcParams>().isDead)
		{
			GetComponent<s_CreatureAnimationController>().setWalkAnimation();
		}
		if (!Global._isFadeDownCounterForLooseBattleGame)
		{
			if (Time.time - Global._letNotLooseBattleTime > 4)
			{
				Global.globalBus.SendMessage("c_GameController_Battle_command_LetLooseBattleGame");
			}
		}
	}

	/// <summary>
	/// Targets the next tile, cellForward + 1. A scared unit uses offset 0, so it heads to its own
	/// front tile and does not advance.
	/// </summary>
	private void makeStepForward()
	{
		GetComponent<s_NpcParams>().isMoving = true;
		iTween.Stop(base.gameObject);
		int _r = GetComponent<s_NpcParams>().row;
		int _c = GetComponent<s_NpcParams>().cellForward;
		int mov;
		if (GetComponent<s_NpcParams>().isScared)
		{
			mov = 0;
		}
		else
		{
			mov = 1;
		}
		Vector3 _pos = Global.getVector3OfTileByRowCol(_r, _c + mov, false, false);
		float distance = Vector3.Distance(_pos, gameObject.transform.position);
		gameObject.transform.LookAt(new Vector3(_pos.x, gameObject.transform.position.y, _pos.z));
		iTween.MoveTo(gameObject, new Hash { 
		{
			"x",
			_pos.x
		}, 
		{
			"y",
			_pos.y
		}, 
		{
			"z",
			_pos.z
		}, 
		{
			"time",
			distance * 1f / (GetComponent<s_NpcParams>().walkSpeed * 1f)
		}, 
		{
			"delay",
			0
		}, 
		{
			"easetype",
			"linear"
		}
	});
		if (!GetComponent<s_NpcParams>().isDead)
		{
			GetComponent<s_CreatureAnimationController>().setWalkAnimation();
		}
	}

	/// <summary>
	/// Turns to face the tile behind it, or its own tile when scared, without moving.
	/// </summary>
	private void makeLookBackward()
	{
		int _r = GetComponent<s_NpcParams>().row;
		int _c = GetComponent<s_NpcParams>().cellForward;
		int mov;
		if (GetComponent<s_NpcParams>().isScared)
		{
			mov = 0;
		}
		else
		{
			mov = 1;
		}
		Vector3 _pos = Global.getVector3OfTileByRowCol(_r, _c - mov, false, false);
		gameObject.transform.LookAt(new Vector3(_pos.x, gameObject.transform.position.y, _pos.z));
	}

	/// <summary>
	/// Mirror of makeStepForward, with the tile offset subtracted.
	/// </summary>
	private void makeStepBackward()
	{
		GetComponent<s_NpcParams>().isMoving = true;
		iTween.Stop(base.gameObject);
		int _r = GetComponent<s_NpcParams>().row;
		int _c = GetComponent<s_NpcParams>().cellForward;
		int mov;
		if (GetComponent<s_NpcParams>().isScared)
		{
			mov = 0;
		}
		else
		{
			mov = 1;
		}
		Vector3 _pos = Global.getVector3OfTileByRowCol(_r, _c - mov, false, false);
		float distance = Vector3.Distance(_pos, gameObject.transform.position);
		gameObject.transform.LookAt(new Vector3(_pos.x, gameObject.transform.position.y, _pos.z));
		iTween.MoveTo(gameObject, new Hash { 
		{
			"x",
			_pos.x
		}, 
		{
			"y",
			_pos.y
		}, 
		{
			"z",
			_pos.z
		}, 
		{
			"time",
			distance * 1f / (GetComponent<s_NpcParams>().walkSpeed * 1f)
		}, 
		{
			"delay",
			0
		}, 
		{
			"easetype",
			"linear"
		}
	});
		if (!GetComponent<s_NpcParams>().isDead)
		{
			GetComponent<s_CreatureAnimationController>().setWalkAnimation();
		}
	}

	/// <summary>
	/// Turns the front point into a cell. That point is position.x minus xcenteroffset when walking
	/// forward and plus it when walking back: x 10 with offset 1.5 going forward gives 8.5. When
	/// the cell changes, the old front cell becomes cellBackward. A bottle in the new front cell of
	/// the same row is picked up: the unit turns back, carries an emerald 6 units above itself,
	/// destroys the bottle and returns early, which skips the front-cell crush below.
	/// </summary>
	private void calculateCurrentCells()
	{
		int frontCell = Global.getCellByVector3(new Vector3(gameObject.transform.position.x - GetComponent<s_NpcParams>().xcenteroffset * (!GetComponent<s_NpcParams>().isForwardGoing ? -1 : 1), gameObject.transform.position.y, gameObject.transform.position.z), false);
		if (frontCell != GetComponent<s_NpcParams>().cellForward)
		{
			GetComponent<s_NpcParams>().cellBackward = GetComponent<s_NpcParams>().cellForward;
			var bottleEnum = UnityRuntimeServices.GetEnumerator(Global._battleEmeraldBotles);
			while (bottleEnum.MoveNext())
			{
				var item = (DictionaryEntry)bottleEnum.Current;
				if (!RuntimeServices.EqualityOperator(item.Value, null) && ((GameObject)item.Value).transform.Find("mesh").GetComponent<s_EmeraldParams>().cell == frontCell && ((GameObject)item.Value).transform.Find("mesh").GetComponent<s_EmeraldParams>().row == GetComponent<s_NpcParams>().row)
				{
					GetComponent<s_NpcParams>().cellForward = frontCell;
					GetComponent<s_NpcParams>().isForwardGoing = false;
					GetComponent<s_NpcParams>().isEmerald = true;
					_someEmerald = (GameObject)(UnityEngine.Object.Instantiate(Global.gass.Load("common_emerald"), Vector3.zero, Quaternion.identity));
					_someEmerald.transform.parent = gameObject.transform;
					_someEmerald.transform.localPosition = new Vector3(0, 6, 0);
					GetComponent<s_NpcParams>().cellForward = frontCell;
					UnityEngine.Object.Destroy((UnityEngine.Object)item.Value);
					UnityRuntimeServices.Update(bottleEnum, item);
					return;
				}
			}
		}
		GetComponent<s_NpcParams>().cellForward = frontCell;
		if (_is_mobs_casted)
		{
			killAllOnTheWay(GetComponent<s_NpcParams>().row, GetComponent<s_NpcParams>().cellForward, 99999);
		}
	}

	/// <summary>
	/// Single-cell counterpart of the rocket damage: it hits matching mobs and the tower at
	/// "row_cell" with the whole damage value.
	/// </summary>
	private void killAllOnTheWay(int row, int cell, int damage)
	{
		var r1 = (Hashtable)Global._mobs[row.ToString()];
		IEnumerator mobEnum = UnityRuntimeServices.GetEnumerator(r1);
		while (mobEnum.MoveNext())
		{
			var value = (DictionaryEntry)mobEnum.Current;
			var mobGo = (((Hashtable)value.Value)["go"] as GameObject);
			UnityRuntimeServices.Update(mobEnum, value);
			if (mobGo != null)
			{
				int mobCell = mobGo.GetComponent<s_NpcParams>().cellForward;
				bool _isdead = mobGo.GetComponent<s_NpcParams>().isDead;
				bool _isMadness = mobGo.GetComponent<s_NpcParams>().isMadness;
				string nnname = mobGo.name;
				if (nnname != base.gameObject.name)
				{
					if (!_isdead)
					{
						if (_isMadness)
						{
							if (mobCell == cell)
							{
								if (mobCell >= -1)
								{
									damage = Global.decreaseDamageForHedgehopperIfShield_foruserunit(mobGo, damage);
									attackRealTarget(mobGo, damage);
								}
							}
						}
					}
				}
			}
		}
		string putName = row + "_" + cell;
		if (Global._towers.ContainsKey(putName))
		{
			var towerGo = (GameObject)(((Hashtable)Global._towers[putName])["go"]);
			if (towerGo != null)
			{
				if (towerGo.GetComponent<s_CardParams>() == null)
				{
					if (towerGo.GetComponent<s_NpcParams>() != null && !towerGo.GetComponent<s_NpcParams>().isDead)
					{
						attackRealTarget(towerGo, damage);
					}
				}
				else if (!towerGo.GetComponent<s_CardParams>().isDead)
				{
					attackRealTarget(towerGo, damage);
				}
			}
		}
	}

	/// <summary>
	/// Looks for a trap at this unit's own front cell and asks the controller to break it if the
	/// trap is still alive. Update throttles this check to every 0.2 s.
	/// </summary>
	private void pushOffAnyTrick()
	{
		string putName = GetComponent<s_NpcParams>().row + "_" + GetComponent<s_NpcParams>().cellForward;
		if (Global._traps.ContainsKey(putName))
		{
			var agent_FIND = (GameObject)(((Hashtable)Global._traps[putName])["go"]);
			if (agent_FIND != null)
			{
				if (!agent_FIND.GetComponent<s_CardParams>().isDead)
				{
					Global.globalBus.SendMessage("c_GameController_CardClassDistribution_command_BrakeBuilding", agent_FIND);
				}
			}
		}
	}

	/// <summary>
	/// Order matters here. The tutorial pause and the death flag return first; health checks come
	/// next, throttled to 0.2 s; automatic work comes last and is blocked while a hand drop, summon
	/// or fire spray is running.
	/// </summary>
	public virtual void Update()
	{
		if (Global._tutorial_battle_stop)
		{
			if (!isAnimationStarted)
			{
				iTween.Stop(base.gameObject);
				isAnimationStarted = true;
				GetComponent<s_CreatureAnimationController>().setIdleAttackAnimation();
			}
			return;
		}
		if (GetComponent<s_NpcParams>().isDead)
		{
			return;
		}
		if (Time.time - deathCheckTime > 0.2f)
		{
			deathCheckTime = Time.time;
			if (GetComponent<s_NpcParams>().life_CUR <= 0)
			{
				// getToDeath sets isDead before its first yield, so the next frame returns early
				// and only one death coroutine is ever started.
				StartCoroutine_Auto(getToDeath());
			}
			// With life_MAX 400 and healthpercentcrazy 50, this fires once life_CUR is 200 or
			// lower. If death triggered in the same pass, castMobs sees isDead and spawns nothing,
			// but the flag stays set.
			if (GetComponent<s_NpcParams>().life_CUR <= GetComponent<s_NpcParams>().life_MAX - GetComponent<s_NpcParams>().life_MAX * healthpercentcrazy * 1f / 100f && !_is_mobs_casted)
			{
				_is_mobs_casted = true;
				StartCoroutine_Auto(castMobs());
			}
		}
		if ((isAutomaticMode && !isDroppingHand) && !_isMushroomCastingRightNow && !_is_fired_the_way_right_now)
		{
			if (Time.time - pushoffTricksTime > 0.2f)
			{
				pushOffAnyTrick();
				pushoffTricksTime = Time.time;
			}
			if (Time.time - lastAutomaticMashineTime > automaticMashineIntervalReal)
			{
				StartCoroutine_Auto(aiStateMashine());
				lastAutomaticMashineTime = Time.time;
			}
			if (!creatureCanAttack)
			{
				// The cooldown lasts speedAttack plus the length of the attack clip: for example
				// 1.5 + 0.8 gives 2.3 s after the attack started.
				if (Time.time - creatureCanAttackTime > GetComponent<s_NpcParams>().speedAttack + GetComponent<s_CreatureAnimationController>().animationt["attack"].length)
				{
					creatureCanAttack = true;
					creatureCanAttackTime = Time.time;
				}
			}
		}
	}

	/// <summary>
	/// Looks up "npcname:param" in the NPC config and returns an empty string when the key is
	/// missing. Callers treat an empty result as "keep the prefab value".
	/// </summary>
	private string _getConfigNpcsParamHelper(string npcname, string param)
	{
		string returned;
		if (Global._containskeys(Global._configNPCS, npcname + ":" + param, ":"))
		{
			returned = (string)Global._getValueByKeys(Global._configNPCS, npcname + ":" + param, ":");
		}
		else
		{
			returned = string.Empty;
		}
		return returned;
	}

	/// <summary>
	/// Stops the unit, plays the cast animation and waits its length minus 0.05 s. Then it fills
	/// every empty or dead slot at the offset from the unit's current row and cell. Nothing happens
	/// if the unit is already dead when this starts.
	/// </summary>
	private IEnumerator castMobs()
	{
		if (!GetComponent<s_NpcParams>().isDead)
		{
			_isMushroomCastingRightNow = true;
			GetComponent<s_NpcParams>().isMoving = false;
			iTween.Stop(base.gameObject);
			GetComponent<s_CreatureAnimationController>().StartCoroutine_Auto(GetComponent<s_CreatureAnimationController>().setCastAnimation());
			yield return new WaitForSeconds(GetComponent<s_CreatureAnimationController>().animationt["cast"].length - 0.05f);
			_isMushroomCastingRightNow = false;
			GetComponent<s_NpcParams>().isMoving = true;
			for (int i = 0; i < 5; i++)
			{
				if (RuntimeServices.EqualityOperator(_mushrooms[i], null) || (!RuntimeServices.EqualityOperator(_mushrooms[i], null) && (_mushrooms[i] as GameObject).GetComponent<s_NpcParams>().isDead))
				{
					var someV2 = (Vector2)_offset_mushroom[i.ToString()];
					_mushrooms[i] = (createMushroom(Mathf.FloorToInt(GetComponent<s_NpcParams>().row + someV2.x), Mathf.FloorToInt(GetComponent<s_NpcParams>().cellForward + someV2.y)));
				}
			}
		}
	}

	/// <summary>
	/// Spawns one helper of a randomly chosen kind on a tile and applies config overrides for that
	/// kind. It then computes the slowed freeze speeds, starts the helper's automatic mode through
	/// the bus and registers it in _mobs under a random name. _mobs must already hold a table for
	/// currentRow, including the rows next to this unit's row.
	/// </summary>
	private GameObject createMushroom(int currentRow, int currentCell)
	{
		Array a = (Array)_mobs_random.Split('.');
		// Range(0, n*25 - 1) / 25, floored, gives an index from 0 to n-1. For 3 kinds, values up
		// to 74 divided by 25 stay below 3, so each index from 0 to 2 can come up.
		string selectednpckind = (string)a[Mathf.FloorToInt(UnityEngine.Random.Range(0f, a.length * 25f - 1) / 25)];
		var putPosition = Global.getVector3OfTileByRowCol(currentRow, currentCell, false, false);
		GameObject someMushroom = ((GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("npc_" + selectednpckind), putPosition, Quaternion.identity));
		someMushroom.GetComponent<s_NpcParams>().isCastedBySomeOne = true;
		if (_getConfigNpcsParamHelper(selectednpckind, "health") != string.Empty)
		{
			// Integer settings are parsed with int.Parse, while the float settings below use the
			// invariant culture, so decimals in the config must use a dot.
			someMushroom.GetComponent<s_NpcParams>().life_MAX = int.Parse(_getConfigNpcsParamHelper(selectednpckind, "health"));
			someMushroom.GetComponent<s_NpcParams>().life_CUR = someMushroom.GetComponent<s_NpcParams>().life_MAX;
		}
		if (_getConfigNpcsParamHelper(selectednpckind, "armor") != string.Empty)
		{
			someMushroom.GetComponent<s_NpcParams>().armor = int.Parse(_getConfigNpcsParamHelper(selectednpckind, "armor"));
		}
		if (_getConfigNpcsParamHelper(selectednpckind, "damagemin") != string.Empty)
		{
			someMushroom.GetComponent<s_NpcParams>().damage_MIN = int.Parse(_getConfigNpcsParamHelper(selectednpckind, "damagemin"));
		}
		if (_getConfigNpcsParamHelper(selectednpckind, "damagemax") != string.Empty)
		{
			someMushroom.GetComponent<s_NpcParams>().damage_MAX = int.Parse(_getConfigNpcsParamHelper(selectednpckind, "damagemax"));
		}
		if (_getConfigNpcsParamHelper(selectednpckind, "rechargetime") != string.Empty)
		{
			someMushroom.GetComponent<s_NpcParams>().speedAttack = float.Parse(_getConfigNpcsParamHelper(selectednpckind, "rechargetime"), System.Globalization.CultureInfo.InvariantCulture);
		}
		if (_getConfigNpcsParamHelper(selectednpckind, "speed") != string.Empty)
		{
			someMushroom.GetComponent<s_NpcParams>().walkSpeed = float.Parse(_getConfigNpcsParamHelper(selectednpckind, "speed"), System.Globalization.CultureInfo.InvariantCulture);
		}
		if (_getConfigNpcsParamHelper(selectednpckind, "animspeed") != string.Empty)
		{
			someMushroom.GetComponent<s_NpcParams>().walkAnimationSpeed = float.Parse(_getConfigNpcsParamHelper(selectednpckind, "animspeed"), System.Globalization.CultureInfo.InvariantCulture);
		}
		if (_getConfigNpcsParamHelper(selectednpckind, "xcenteroffset") != string.Empty)
		{
			someMushroom.GetComponent<s_NpcParams>().xcenteroffset = float.Parse(_getConfigNpcsParamHelper(selectednpckind, "xcenteroffset"), System.Globalization.CultureInfo.InvariantCulture);
		}
		if (selectednpckind == "hedgehopper")
		{
			if (_getConfigNpcsParamHelper("hedgehopper", "shieldtime") != string.Empty)
			{
				someMushroom.GetComponent<s_AI_npc_rw_HedgeHopper>().shieldtime = float.Parse(_getConfigNpcsParamHelper("hedgehopper", "shieldtime"), System.Globalization.CultureInfo.InvariantCulture);
			}
			if (_getConfigNpcsParamHelper("hedgehopper", "shieldrechargetime") != string.Empty)
			{
				someMushroom.GetComponent<s_AI_npc_rw_HedgeHopper>().shieldrechargetime = float.Parse(_getConfigNpcsParamHelper("hedgehopper", "shieldrechargetime"), System.Globalization.CultureInfo.InvariantCulture);
			}
			if (_getConfigNpcsParamHelper("hedgehopper", "shieldpercent") != string.Empty)
			{
				someMushroom.GetComponent<s_AI_npc_rw_HedgeHopper>().shieldpercent = float.Parse(_getConfigNpcsParamHelper("hedgehopper", "shieldpercent"), System.Globalization.CultureInfo.InvariantCulture);
			}
		}
		else if (selectednpckind == "flamethrowerman")
		{
			if (_getConfigNpcsParamHelper("flamethrowerman", "explodedamagemin") != string.Empty)
			{
				someMushroom.GetComponent<s_AI_npc_rw_FlameThrowerMan>().explodedamagemin = float.Parse(_getConfigNpcsParamHelper("flamethrowerman", "explodedamagemin"), System.Globalization.CultureInfo.InvariantCulture);
			}
			if (_getConfigNpcsParamHelper("flamethrowerman", "explodedamagemax") != string.Empty)
			{
				someMushroom.GetComponent<s_AI_npc_rw_FlameThrowerMan>().explodedamagemax = float.Parse(_getConfigNpcsParamHelper("flamethrowerman", "explodedamagemax"), System.Globalization.CultureInfo.InvariantCulture);
			}
		}
		someMushroom.name = ("npc_" + UnityEngine.Random.Range(1111, 9999) + "_" + UnityEngine.Random.Range(1411, 9599) + UnityEngine.Random.Range(1171, 9991));
		someMushroom.GetComponent<s_CreatureAnimationController>().setStart();
		someMushroom.transform.Rotate(0, 270, 0);
		someMushroom.GetComponent<s_NpcParams>().cellForward = currentCell;
		someMushroom.GetComponent<s_NpcParams>().cellBackward = currentCell - 1;
		someMushroom.GetComponent<s_NpcParams>().row = currentRow;
		someMushroom.GetComponent<s_NpcParams>().isMoving = true;
		// The etalon fields keep the unslowed speeds. The freeze speeds cut them by
		// _icetower_percentslowage percent: walkSpeed 2 at 25 gives 1.5.
		someMushroom.GetComponent<s_NpcParams>().etalonWalkAnimationSpeed = someMushroom.GetComponent<s_NpcParams>().walkAnimationSpeed;
		someMushroom.GetComponent<s_NpcParams>().etalonWalkSpeed = someMushroom.GetComponent<s_NpcParams>().walkSpeed;
		someMushroom.GetComponent<s_NpcParams>().someFreezeWalkAnimationSpeed = someMushroom.GetComponent<s_NpcParams>().walkAnimationSpeed - someMushroom.GetComponent<s_NpcParams>().walkAnimationSpeed * Global._icetower_percentslowage / 100f;
		someMushroom.GetComponent<s_NpcParams>().someFreezeWalkSpeed = someMushroom.GetComponent<s_NpcParams>().walkSpeed - someMushroom.GetComponent<s_NpcParams>().walkSpeed * Global._icetower_percentslowage / 100f;
		someMushroom.GetComponent<s_CreatureAnimationController>().setIdleAnimation();
		Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_BeginBeAutomaticBoy", someMushroom);
		// If a generated name is already in the row, the existing entry is reused and its "hash"
		// and "go" fields are overwritten.
		if (!((Hashtable)Global._mobs[currentRow.ToString()]).ContainsKey(someMushroom.name))
		{
			((Hashtable)Global._mobs[currentRow.ToString()]).Add(someMushroom.name, new Hashtable());
		}
		((Hashtable)((Hashtable)Global._mobs[currentRow.ToString()])[someMushroom.name])["hash"] = new Hashtable {
		{
			"type",
			selectednpckind
		}, 
		{
			"formation",
			0
		}, 
		{
			"isHuge",
			false
		}, 
		{
			"wpause",
			"20"
		}
	};
		((Hashtable)((Hashtable)Global._mobs[currentRow.ToString()])[someMushroom.name])["go"] = someMushroom;
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array("newbattlenpcs", someMushroom));
		return someMushroom;
	}

	/// <summary>
	/// Ignored while the unit is frozen, paralysed, shielded, spraying fire, already reacting to a
	/// hit or dropping its hand. A critical hit plays the long hit clip and waits its length minus
	/// 0.6 s: a 1.6 s clip waits 1.0 s. Otherwise the short clip plays for its full length. Both
	/// waits are stretched by Global.addPercentOfNumber when someFreezeStack is not empty. Then
	/// automatic mode resumes and a tick is forced, but isUnderStrike stays set for another 0.7 s.
	/// </summary>
	public virtual IEnumerator s_AI_npc_BigDestroyer_command_gethitstrike(bool isCrit)
	{
		// _is_shield_enabled is read dynamically by name; this class declares the field but never
		// sets it, so the read gives false.
		if (!isFreezed && !isParalized && !RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(this, "_is_shield_enabled")) && !_is_fired_the_way_right_now && !isUnderStrike && !isDroppingHand)
		{
			isUnderStrike = true;
			GetComponent<s_NpcParams>().isMoving = false;
			s_AI_npc_BigDestroyer_command_StopBeAutomaticBoy();
			iTween.Stop(base.gameObject);
			if (isCrit)
			{
				float realanimlengthFULL = GetComponent<s_CreatureAnimationController>().setHitAnimation();
				if (someFreezeStack.length > 0)
				{
					realanimlengthFULL = Global.addPercentOfNumber(realanimlengthFULL, Global._icetower_percentslowage);
				}
				yield return new WaitForSeconds(realanimlengthFULL - ((someFreezeStack.length <= 0) ? 0.6f : Global.addPercentOfNumber(0.6f, Global._icetower_percentslowage)));
			}
			else
			{
				float realanimlengthSHORT = GetComponent<s_CreatureAnimationController>().setHitShortAnimation();
				if (someFreezeStack.length > 0)
				{
					realanimlengthSHORT = Global.addPercentOfNumber(realanimlengthSHORT, Global._icetower_percentslowage);
				}
				yield return new WaitForSeconds(realanimlengthSHORT);
			}
			s_AI_npc_BigDestroyer_command_BeginBeAutomaticBoy_right();
			if (!isFreezed && !isParalized)
			{
				GetComponent<s_NpcParams>().isMoving = true;
			}
			s_AI_npc_command_runAutomaticForce();
			yield return new WaitForSeconds((someFreezeStack.length <= 0) ? 0.7f : Global.addPercentOfNumber(0.7f, Global._icetower_percentslowage));
			if (!isFreezed && !isParalized)
			{
				GetComponent<s_NpcParams>().isMoving = true;
			}
			isUnderStrike = false;
		}
	}

	public virtual IEnumerator s_AI_npc_BigDestroyer_command_dropoffhand()
	{
		if (!isFreezed && !isParalized)
		{
			GetComponent<s_NpcParams>().isMoving = false;
			isDroppingHand = true;
			s_AI_npc_BigDestroyer_command_StopBeAutomaticBoy();
			hasHand = false;
			iTween.Stop(base.gameObject);
			// setDestroyAnimation is called by name, with the freeze stack length as its only
			// argument.
			UnityRuntimeServices.Invoke(GetComponent<s_CreatureAnimationController>(), "setDestroyAnimation", new object[] { someFreezeStack.length }, typeof(MonoBehaviour));
			float realanimlength = GetComponent<s_CreatureAnimationController>().animationt["destroy"].length;
			if (someFreezeStack.length > 0)
			{
				realanimlength = Global.addPercentOfNumber(realanimlength, Global._icetower_percentslowage);
			}
			// Waits the destroy clip minus 0.6 s, both stretched when someFreezeStack is not
			// empty. isDroppingHand stays set through the extra 0.7 s below, which keeps attacks
			// and Update's automatic branch blocked.
			yield return new WaitForSeconds(realanimlength - ((someFreezeStack.length <= 0) ? 0.6f : Global.addPercentOfNumber(0.6f, Global._icetower_percentslowage)));
			s_AI_npc_BigDestroyer_command_BeginBeAutomaticBoy_right();
			if (!isFreezed && !isParalized)
			{
				GetComponent<s_NpcParams>().isMoving = true;
			}
			yield return new WaitForSeconds((someFreezeStack.length <= 0) ? 0.7f : Global.addPercentOfNumber(0.7f, Global._icetower_percentslowage));
			if (!isFreezed && !isParalized)
			{
				GetComponent<s_NpcParams>().isMoving = true;
			}
			isDroppingHand = false;
		}
	}

	/// <summary>
	/// isDead is set first, so Update and every later tick stop at once. Freeze and paralysis are
	/// cleared and the animation speed is reset to 1, so the death animation plays at normal speed.
	/// After the death animation and a further 1 s, the unit leaves _mobs and row scans no longer
	/// see it. After another 3 s its object and effects are handed to the delayed destroyers.
	/// </summary>
	private IEnumerator getToDeath()
	{
		GetComponent<s_NpcParams>().isDead = true;
		GetComponent<s_NpcParams>().isMoving = false;
		Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_dropSomething", new Array(GetComponent<s_NpcParams>().label, gameObject.transform.position, GetComponent<s_NpcParams>().row));
		var hitpoint = Global.TraverseHierarchy(gameObject.transform, "HITPOINT");
		Global._playSound(base.gameObject, "unit_flamethrowerman_death");
		var spellBum = ((GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_RoboTankDeathExplosion"), hitpoint.transform.position, Quaternion.identity));
		if (spellBum != null)
		{
			Global._p_FadeOutLight(0.2f, spellBum, 5f);
		}
		dropEmeraldIfAny();
		if (gameObject != null)
		{
			isFreezed = false;
			isParalized = false;
			GetComponent<s_CreatureAnimationController>().setSpeedForAnimations(1f);
		}
		iTween.Stop(base.gameObject);
		yield return new WaitForSeconds(GetComponent<s_CreatureAnimationController>().setDeathAnimation());
		Global._playSound(base.gameObject, "unit_bigdestroyer_fire");
		var spellBumGOFIRE = ((GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_WTDFlame"), hitpoint.transform.position, Quaternion.identity));
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array("newbattleeffects", spellBumGOFIRE));
		spellBumGOFIRE.transform.parent = hitpoint.transform;
		spellBumGOFIRE.transform.localPosition = Vector3.zero;
		spellBumGOFIRE.transform.localEulerAngles = new Vector3(25, 0, 354);
		yield return new WaitForSeconds(1f);
		((Hashtable)Global._mobs[GetComponent<s_NpcParams>().row.ToString()]).Remove(gameObject.name);
		yield return new WaitForSeconds(3f);
		Global.AnimationDeathWaiterDestroyer(gameObject, 5);
		if (spellBumGOFIRE != null)
		{
			Global.TurnOffEmittersHierarchy(spellBumGOFIRE.transform);
		}
		if (spellBumGOFIRE != null)
		{
			Global.WaiterDestroyer(spellBumGOFIRE, 10);
		}
		if (spellBumGOFIRE != null)
		{
			Global._p_FadeOutLight(0.8f, spellBumGOFIRE, 3f);
		}
		if (spellBum != null)
		{
			Global.TurnOffEmittersHierarchy(spellBum.transform);
		}
		if (spellBum != null)
		{
			Global.WaiterDestroyer(spellBum, 1);
		}
		if (test_tile1 != null)
		{
			UnityEngine.Object.DestroyImmediate(test_tile1);
		}
		if (test_tile2 != null)
		{
			UnityEngine.Object.DestroyImmediate(test_tile2);
		}
	}

	/// <summary>
	/// Looks for targets only while cellForward is above -1. A nearby enemy from Global comes
	/// first; otherwise towers are scanned from distance 0 to distanceSquareAttack inclusive, in
	/// the walking direction. For row 3, cell 4, walking forward with range 2, the keys checked are
	/// "3_4", "3_5" and "3_6". The first live one found is returned.
	/// </summary>
	public virtual GameObject getOnDistanceEnemyForDamaging()
	{
		if (GetComponent<s_NpcParams>().cellForward > -1)
		{
			GameObject agent_NpC = Global._getNearestEnemyOnRoadOnDistance_forNPCs(gameObject);
			if (agent_NpC != null)
			{
				return agent_NpC;
			}
			for (int distanc = 0; distanc <= GetComponent<s_NpcParams>().distanceSquareAttack; distanc++)
			{
				string putName = GetComponent<s_NpcParams>().row + "_" + (GetComponent<s_NpcParams>().cellForward + (GetComponent<s_NpcParams>().isForwardGoing ? distanc : -1 * distanc));
				if (Global._towers.ContainsKey(putName))
				{
					var agent_FIND = (GameObject)(((Hashtable)Global._towers[putName])["go"]);
					if (agent_FIND != null)
					{
						if (agent_FIND.GetComponent<s_CardParams>() == null)
						{
							if (agent_FIND.GetComponent<s_NpcParams>() != null && !agent_FIND.GetComponent<s_NpcParams>().isDead)
							{
								return agent_FIND;
							}
						}
						else if (!agent_FIND.GetComponent<s_CardParams>().isDead)
						{
							return agent_FIND;
						}
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// An NPC target is located by its cellForward, a card target by its cell; a null target maps
	/// to cell 0.
	/// </summary>
	private int getCellByTarget(GameObject tg)
	{
		int _result;
		if (tg != null)
		{
			_result = ((!(tg.GetComponent<s_NpcParams>() != null)) ? tg.GetComponent<s_CardParams>().cell : tg.GetComponent<s_NpcParams>().cellForward);
		}
		else
		{
			_result = 0;
		}
		return _result;
	}

	/// <summary>
	/// Plays the attack animation and, after 0.2 s, launches a rocket if the target still exists.
	/// Random.Range(0, 100) gives 0 to 99, so the EFF6 launch point is used for 51 to 99 and EFF7
	/// for 0 to 50. The landing tile is fixed at launch, so a target that moves away escapes the
	/// 3x3 hit. Movement returns after the full animation unless the unit is frozen or paralysed.
	/// </summary>
	public virtual IEnumerator s_AI_npc_BigDestroyer_command_makeDamageForCurrentTarget()
	{
		if (_aiCurrentTarget != null && !isFreezed && !isParalized)
		{
			GetComponent<s_NpcParams>().isMoving = false;
			float animTime = GetComponent<s_CreatureAnimationController>().setAttackAnimation();
			GetComponent<s_CreatureAnimationController>().setIdleAttackAnimation();
			yield return new WaitForSeconds(0.2f);
			if (_aiCurrentTarget != null)
			{
				if (gameObject != null)
				{
					string startPlaceRocket = (UnityEngine.Random.Range(0, 100) > 50) ? "EFF6" : "EFF7";
					int currentCell = getCellByTarget(_aiCurrentTarget);
					StartCoroutine_Auto(calculateAcrOfCatapultStone(Global.TraverseHierarchy(gameObject.transform, startPlaceRocket).transform.position, Global.getVector3OfTileByRowCol(GetComponent<s_NpcParams>().row, currentCell, false, false), GetComponent<s_NpcParams>().row, currentCell));
				}
				yield return new WaitForSeconds(animTime);
				if (!isFreezed && !isParalized)
				{
					GetComponent<s_NpcParams>().isMoving = true;
				}
			}
		}
	}

	/// <summary>
	/// NPC targets lose life_CUR directly and trigger the strike visual. A card that has a paling
	/// passes the damage to the palingGO's card instead of itself. Life is never clamped here, so
	/// it can go below zero.
	/// </summary>
	private void attackRealTarget(GameObject _aiCurrentTargetW, int damage)
	{
		if (_aiCurrentTargetW != null)
		{
			if (_aiCurrentTargetW.GetComponent<s_CardParams>() == null)
			{
				_aiCurrentTargetW.GetComponent<s_NpcParams>().life_CUR = _aiCurrentTargetW.GetComponent<s_NpcParams>().life_CUR - damage;
				Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", new Array(false, _aiCurrentTargetW));
			}
			else if (_aiCurrentTargetW.GetComponent<s_CardParams>().isPaling)
			{
				_aiCurrentTargetW.GetComponent<s_CardParams>().palingGO.GetComponent<s_CardParams>().life_CUR = _aiCurrentTargetW.GetComponent<s_CardParams>().palingGO.GetComponent<s_CardParams>().life_CUR - damage;
			}
			else
			{
				_aiCurrentTargetW.GetComponent<s_CardParams>().life_CUR = _aiCurrentTargetW.GetComponent<s_CardParams>().life_CUR - damage;
			}
		}
	}

	/// <summary>
	/// Duration is read from spellhash["duration"], turned into a string and parsed with the
	/// invariant culture. The walk animation speed is saved before the animations are stopped, so
	/// it can be restored later. A unit that is asleep when the freeze ends stays stopped and keeps
	/// isFreezed set. The animation speed comes back only if the unit is not paralysed.
	/// </summary>
	public virtual IEnumerator s_AI_npc_BigDestroyer_SPELL_spellfreezing(Hashtable spellhash)
	{
		if (gameObject == null || GetComponent<s_NpcParams>().isDead)
		{
			yield break;
		}
		isFreezed = true;
		GetComponent<s_NpcParams>().isFrozen = true;
		var freezeFX = ((GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_spellfreezing"), transform.position, Quaternion.identity));
		freezeFX.transform.parent = Global.TraverseHierarchy(transform, "HITPOINT").transform;
		freezeFX.transform.localPosition = Vector3.zero;
		freezeFX.transform.localEulerAngles = Vector3.zero;
		freezeFX.transform.localScale = new Vector3(1, 1, 1);
		float savedAnimationSpeed = GetComponent<s_NpcParams>().walkAnimationSpeed;
		GetComponent<s_CreatureAnimationController>().setSpeedForAnimations(0);
		GetComponent<s_NpcParams>().isMoving = false;
		s_AI_npc_BigDestroyer_command_StopBeAutomaticBoy();
		iTween.Stop(base.gameObject);
		yield return new WaitForSeconds(float.Parse((string)RuntimeServices.Coerce(spellhash["duration"], typeof(string)), System.Globalization.CultureInfo.InvariantCulture));
		if (!GetComponent<s_NpcParams>().isSlept)
		{
			GetComponent<s_NpcParams>().isMoving = true;
		}
		if (gameObject != null)
		{
			if (!GetComponent<s_NpcParams>().isSlept)
			{
				isFreezed = false;
			}
			GetComponent<s_NpcParams>().isFrozen = false;
			if (!isParalized)
			{
				GetComponent<s_CreatureAnimationController>().setSpeedForAnimations(savedAnimationSpeed);
				if (!GetComponent<s_NpcParams>().isSlept)
				{
					s_AI_npc_BigDestroyer_command_BeginBeAutomaticBoy_right();
				}
			}
		}
		if (freezeFX != null)
		{
			Global.TurnOffEmittersHierarchy(freezeFX.transform);
		}
		if (freezeFX != null)
		{
			Global.WaiterDestroyer(freezeFX, 10);
		}
	}

	public virtual IEnumerator s_AI_npc_BigDestroyer_SPELL_spellparalizing(Hashtable spellhash) { return SPELL_spellparalizing(spellhash); }

	public virtual IEnumerator s_AI_npc_BigDestroyer_TOWER_somefreeze_from_laser(float duration) { return TOWER_somefreeze_from_laser(duration); }

	/// <summary>
	/// Maps the base class's stop and resume hooks onto this class's own automatic-mode commands.
	/// </summary>
	public override void stopBeAutomaticBoy() { s_AI_npc_BigDestroyer_command_StopBeAutomaticBoy(); }

	public override void beginBeAutomaticBoy() { s_AI_npc_BigDestroyer_command_BeginBeAutomaticBoy_right(); }

	public virtual void Main()
	{
	}
}
