/*
 * Drives one light-tank enemy on a row-and-cell battlefield, with its per-unit state kept in
 * s_NpcParams and shared tables in Global keyed by row strings. Update runs the aiStateMashine
 * coroutine at a randomized interval while automatic mode is on. Each pass picks a target and then
 * attacks, steps along the row with iTween, handles a carried emerald, or removes the unit. The
 * hit, hand-drop, freeze and madness handlers clear isMoving and stop automatic mode, wait for
 * animation lengths (stretched while the freeze stack is non-empty), then resume. _aiCurrentTarget
 * is written by each pass and read again by the damage coroutine after its waits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public partial class s_AI_npc_rw_LightTank : s_AI_npc_rw_Freezable
{
	/// <summary>
	/// Cleared when an attack starts; Update sets it back once speedAttack plus the "attack" clip
	/// length has passed since creatureCanAttackTime.
	/// </summary>
	public bool creatureCanAttack = true;
	private float creatureCanAttackTime;
	/// <summary>
	/// Bounds for the delay between state-machine passes; with both at 0.2 a pass runs roughly
	/// every 0.2 seconds.
	/// </summary>
	public float automaticMashineIntervalMin = 0.2f;
	public float automaticMashineIntervalMax = 0.2f;
	private bool isAutomaticMode;
	private float lastAutomaticMashineTime;
	/// <summary>
	/// Re-rolled from the min/max range on every Begin call and at the end of every pass.
	/// </summary>
	private float automaticMashineIntervalReal;
	/// <summary>
	/// Replaced on every pass, so the damage coroutine re-checks it for null after each wait.
	/// </summary>
	private GameObject _aiCurrentTarget;
	/// <summary>
	/// Throttles the life check in Update to one check per 0.2 seconds.
	/// </summary>
	private float deathCheckTime;
	public bool hasHand = true;
	public bool isUnderStrike;
	private Shader someShader;
	/// <summary>
	/// Tiles drawn under cellForward and cellBackward; each pass replaces them and death destroys
	/// them.
	/// </summary>
	private GameObject test_tile1;
	private GameObject test_tile2;
	/// <summary>
	/// Makes the tutorial-stop branch of Update set the idle animation only once; nothing here
	/// resets it.
	/// </summary>
	private bool isAnimationStarted;

	/// <summary>
	/// Runs one pass at once, even when automatic mode is off, and restarts the timer so Update
	/// waits a full interval before the next pass.
	/// </summary>
	public virtual void s_AI_npc_command_runAutomaticForce()
	{
		StartCoroutine(aiStateMashine());
		lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// Restarting the timer here delays the first automatic pass by one rolled interval.
	/// </summary>
	public virtual void s_AI_npc_LightTank_command_BeginBeAutomaticBoy()
	{
		automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
		isAutomaticMode = true;
		lastAutomaticMashineTime = Time.time;
	}

	public virtual void s_AI_npc_LightTank_command_StopBeAutomaticBoy()
	{
		isAutomaticMode = false;
		lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// One decision pass. It waits frame by frame while the tutorial stop is on, quits if the unit
	/// is dead, refreshes the cells, then takes the first matching branch: approach or attack a
	/// target, madness retreat, step forward up to cell 8, emerald handling, head for the castle,
	/// step back, or leave the field past cell -4.
	/// </summary>
	private IEnumerator aiStateMashine()
	{
		while (Global._tutorial_battle_stop)
		{
			iTween.Stop(gameObject);
			yield return null;
		}
		if ((bool)GetComponent<s_NpcParams>().isDead)
		{
			yield break;
		}
		// Must run before the branches, which all read cellForward and isForwardGoing.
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
		// A scared unit never takes a target, so it falls through to the movement branches.
		if ((bool)GetComponent<s_NpcParams>().isScared)
		{
			_aiCurrentTarget = null;
		}
		else
		{
			_aiCurrentTarget = getOnDistanceEnemyForDamaging();
		}
		if (_aiCurrentTarget != null)
		{
			// Distance is measured from the body centre, which is shifted by xcenteroffset against
			// the heading. Example: going forward at x=10 with offset 1, the centre is x=9; a
			// target 3 away with distanceAttack 2 makes the unit approach instead of attack.
			if ((!(Vector3.Distance(_aiCurrentTarget.transform.position, new Vector3(gameObject.transform.position.x - GetComponent<s_NpcParams>().xcenteroffset, gameObject.transform.position.y, gameObject.transform.position.z)) <= GetComponent<s_NpcParams>().distanceAttack) && (bool)GetComponent<s_NpcParams>().isForwardGoing) || (!(Vector3.Distance(_aiCurrentTarget.transform.position, new Vector3(gameObject.transform.position.x + GetComponent<s_NpcParams>().xcenteroffset, gameObject.transform.position.y, gameObject.transform.position.z)) <= GetComponent<s_NpcParams>().distanceAttack) && !GetComponent<s_NpcParams>().isForwardGoing))
			{
				// If isMoving is false (hit, frozen, attacking), the unit stays put this pass.
				if ((bool)GetComponent<s_NpcParams>().isMoving)
				{
					makeStepToAttackingTarget();
				}
			}
			else if (creatureCanAttack && !isDroppingHand && (bool)GetComponent<s_NpcParams>().isMoving)
			{
				iTween.Stop(gameObject);
				creatureCanAttackTime = Time.time;
				creatureCanAttack = false;
				gameObject.transform.LookAt(new Vector3(_aiCurrentTarget.transform.position.x, gameObject.transform.position.y, _aiCurrentTarget.transform.position.z));
				StartCoroutine(s_AI_npc_LightTank_command_makeDamageForCurrentTarget());
			}
			else
			{
				// In range but unable to attack: just halt any running tween.
				iTween.Stop(gameObject);
			}
		}
		else if (GetComponent<s_NpcParams>().cellForward > -4 && (bool)GetComponent<s_NpcParams>().isMadness && !GetComponent<s_NpcParams>().isForwardGoing)
		{
			if ((bool)GetComponent<s_NpcParams>().isMoving)
			{
				makeStepBackward();
			}
		}
		else if (GetComponent<s_NpcParams>().cellForward <= 8 && (bool)GetComponent<s_NpcParams>().isForwardGoing)
		{
			if ((bool)GetComponent<s_NpcParams>().isMoving)
			{
				makeStepForward();
			}
		}
		else if (((Hashtable)Global._battleEmeralds).ContainsKey(GetComponent<s_NpcParams>().row.ToString()) && RuntimeServices.ToBool(((Hashtable)Global._battleEmeralds[GetComponent<s_NpcParams>().row.ToString()])["exists"]) && GetComponent<s_NpcParams>().cellForward > 8)
		{
			if ((bool)GetComponent<s_NpcParams>().isMoving)
			{
				makeEmeraldOnTopOfMob();
			}
		}
		else if ((bool)GetComponent<s_NpcParams>().isForwardGoing)
		{
			if ((bool)GetComponent<s_NpcParams>().isMoving)
			{
				makeStepForwardToEmeraldCastle();
			}
		}
		else if (GetComponent<s_NpcParams>().cellForward > -4 && !GetComponent<s_NpcParams>().isForwardGoing)
		{
			if ((bool)GetComponent<s_NpcParams>().isMoving)
			{
				makeStepBackward();
			}
		}
		else if (GetComponent<s_NpcParams>().cellForward <= -4 && !GetComponent<s_NpcParams>().isForwardGoing)
		{
			if ((bool)GetComponent<s_NpcParams>().isEmerald)
			{
				((Hashtable)Global._battleEmeralds[GetComponent<s_NpcParams>().row.ToString()])["onthefield"] = false;
			}
			GetComponent<s_NpcParams>().isMoving = false;
			iTween.Stop(gameObject);
			GetComponent<s_NpcParams>().isDead = true;
			UnityEngine.Object.Destroy(gameObject);
			((Hashtable)Global._mobs[GetComponent<s_NpcParams>().row.ToString()]).Remove(gameObject.name);
		}
		// Runs after any branch above: once a retreating emerald carrier reaches cell -1 or below,
		// the row's "onthefield" flag is cleared.
		if (GetComponent<s_NpcParams>().cellForward <= -1 && !GetComponent<s_NpcParams>().isForwardGoing)
		{
			bool num = RuntimeServices.ToBool(((Hashtable)Global._battleEmeralds[GetComponent<s_NpcParams>().row.ToString()])["onthefield"]);
			if (num && (bool)GetComponent<s_NpcParams>().isEmerald)
			{
				((Hashtable)Global._battleEmeralds[GetComponent<s_NpcParams>().row.ToString()])["onthefield"] = false;
			}
		}
		// With min below max, this makes the gap between passes vary from pass to pass.
		automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
	}

	/// <summary>
	/// Tweens straight to the target's position, including its y. The linear time is distance /
	/// walkSpeed, which keeps the speed constant: 6 units at walkSpeed 2 gives a 3-second tween.
	/// </summary>
	private void makeStepToAttackingTarget()
	{
		GetComponent<s_NpcParams>().isMoving = true;
		iTween.Stop(gameObject);
		Vector3 vector = _aiCurrentTarget.transform.position;
		float num = Vector3.Distance(vector, gameObject.transform.position);
		gameObject.transform.LookAt(new Vector3(vector.x, gameObject.transform.position.y, vector.z));
		GameObject obj = gameObject;
		Hashtable args = new Hashtable();
		args.Add("x", vector.x);
		args.Add("y", vector.y);
		args.Add("z", vector.z);
		args.Add("time", num * 1f / ((float)GetComponent<s_NpcParams>().walkSpeed * 1f));
		args.Add("delay", 0);
		args.Add("easetype", "linear");
		iTween.MoveTo(obj, args);
		if (!GetComponent<s_NpcParams>().isDead)
		{
			GetComponent<s_CreatureAnimationController>().setWalkAnimation();
		}
	}

	/// <summary>
	/// If the row's emerald is on the field, it is detonated and its timestamp recorded instead of
	/// moving. Otherwise the unit walks to a fixed world point and may trigger the battle loss.
	/// </summary>
	private void makeStepForwardToEmeraldCastle()
	{
		if (RuntimeServices.ToBool(((Hashtable)Global._battleEmeralds[GetComponent<s_NpcParams>().row.ToString()])["onthefield"]))
		{
			Global._letNotLooseBattleTime = Time.time;
			((Hashtable)Global._battleEmeralds[GetComponent<s_NpcParams>().row.ToString()])["onthefield"] = false;
			Global.globalBus.SendMessage("c_GameController_Battle_command_LetEmeraldExplodeOnBattleRow", GetComponent<s_NpcParams>().row);
		}
		else
		{
			GetComponent<s_NpcParams>().isMoving = true;
			iTween.Stop(gameObject);
			Vector3 vector = new Vector3(-7.9429846f, 0f, 15.65416f);
			float num = Vector3.Distance(vector, gameObject.transform.position);
			gameObject.transform.LookAt(new Vector3(vector.x, gameObject.transform.position.y, vector.z));
			Global._playSound(gameObject, "unit_lighttank_cycle");
			GameObject obj = gameObject;
			Hashtable args = new Hashtable();
			args.Add("x", vector.x);
			args.Add("y", vector.y);
			args.Add("z", vector.z);
			args.Add("time", num * 1f / ((float)GetComponent<s_NpcParams>().walkSpeed * 1f));
			args.Add("delay", 0);
			args.Add("easetype", "linear");
			iTween.MoveTo(obj, args);
			if (!GetComponent<s_NpcParams>().isDead)
			{
				GetComponent<s_CreatureAnimationController>().setWalkAnimation();
			}
			// Loss is sent only when no fade-down is already running and more than 4 seconds have
			// passed since the last detonation. Example: detonation at t=100 blocks the loss at
			// t=103 but not at t=105.
			if (!Global._isFadeDownCounterForLooseBattleGame && !((Time.time - Global._letNotLooseBattleTime <= 4f)))
			{
				Global.globalBus.SendMessage("c_GameController_Battle_command_LetLooseBattleGame");
			}
		}
	}

	/// <summary>
	/// The step target is the tile at cellForward+1. A scared unit uses +0, which moves it back to
	/// the centre of its current tile.
	/// </summary>
	private void makeStepForward()
	{
		GetComponent<s_NpcParams>().isMoving = true;
		iTween.Stop(gameObject);
		int row = GetComponent<s_NpcParams>().row;
		int num = GetComponent<s_NpcParams>().cellForward;
		int num2 = ((!GetComponent<s_NpcParams>().isScared) ? 1 : 0);
		Vector3 vector = Global.getVector3OfTileByRowCol(row, num + num2, false, false);
		float num3 = Vector3.Distance(vector, gameObject.transform.position);
		gameObject.transform.LookAt(new Vector3(vector.x, gameObject.transform.position.y, vector.z));
		Global._playSound(gameObject, "unit_lighttank_cycle");
		GameObject obj = gameObject;
		Hashtable args = new Hashtable();
		args.Add("x", vector.x);
		args.Add("y", vector.y);
		args.Add("z", vector.z);
		args.Add("time", num3 * 1f / ((float)GetComponent<s_NpcParams>().walkSpeed * 1f));
		args.Add("delay", 0);
		args.Add("easetype", "linear");
		iTween.MoveTo(obj, args);
		if (!GetComponent<s_NpcParams>().isDead)
		{
			GetComponent<s_CreatureAnimationController>().setWalkAnimation();
		}
	}

	/// <summary>
	/// Turns toward the tile behind without moving or playing sounds; used when madness hits a
	/// frozen or paralyzed unit.
	/// </summary>
	private void makeLookBackward()
	{
		int row = GetComponent<s_NpcParams>().row;
		int num = GetComponent<s_NpcParams>().cellForward;
		int num2 = ((!GetComponent<s_NpcParams>().isScared) ? 1 : 0);
		Vector3 vector = Global.getVector3OfTileByRowCol(row, num - num2, false, false);
		float num3 = Vector3.Distance(vector, gameObject.transform.position);
		gameObject.transform.LookAt(new Vector3(vector.x, gameObject.transform.position.y, vector.z));
	}

	/// <summary>
	/// Mirror of makeStepForward, using cellForward-1 (or -0 when scared).
	/// </summary>
	private void makeStepBackward()
	{
		GetComponent<s_NpcParams>().isMoving = true;
		iTween.Stop(gameObject);
		int row = GetComponent<s_NpcParams>().row;
		int num = GetComponent<s_NpcParams>().cellForward;
		int num2 = ((!GetComponent<s_NpcParams>().isScared) ? 1 : 0);
		Vector3 vector = Global.getVector3OfTileByRowCol(row, num - num2, false, false);
		float num3 = Vector3.Distance(vector, gameObject.transform.position);
		gameObject.transform.LookAt(new Vector3(vector.x, gameObject.transform.position.y, vector.z));
		Global._playSound(gameObject, "unit_lighttank_cycle");
		GameObject obj = gameObject;
		Hashtable args = new Hashtable();
		args.Add("x", vector.x);
		args.Add("y", vector.y);
		args.Add("z", vector.z);
		args.Add("time", num3 * 1f / ((float)GetComponent<s_NpcParams>().walkSpeed * 1f));
		args.Add("delay", 0);
		args.Add("easetype", "linear");
		iTween.MoveTo(obj, args);
		if (!GetComponent<s_NpcParams>().isDead)
		{
			GetComponent<s_CreatureAnimationController>().setWalkAnimation();
		}
	}

	/// <summary>
	/// Turns the body centre into a cell. When the cell changes, the old cellForward moves to
	/// cellBackward. The first emerald bottle whose "mesh" child reports this row and the new cell
	/// is picked up: the unit turns back, becomes an emerald carrier with an emerald model 6 units
	/// above it, the bottle is destroyed and the method returns.
	/// </summary>
	private void calculateCurrentCells()
	{
		// The sample point is shifted against the heading. Example: x=10 with offset 1.5 samples
		// x=8.5 going forward and x=11.5 going backward.
		int cellByVector = Global.getCellByVector3(new Vector3(gameObject.transform.position.x - GetComponent<s_NpcParams>().xcenteroffset * (GetComponent<s_NpcParams>().isForwardGoing ? 1 : (-1)), gameObject.transform.position.y, gameObject.transform.position.z), false);
		if (cellByVector != GetComponent<s_NpcParams>().cellForward)
		{
			GetComponent<s_NpcParams>().cellBackward = GetComponent<s_NpcParams>().cellForward;
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(Global._battleEmeraldBotles);
			while (enumerator.MoveNext())
			{
				DictionaryEntry dictionaryEntry = (DictionaryEntry)enumerator.Current;
				// Null entries in the bottle table are skipped; each live bottle must have a
				// "mesh" child holding s_EmeraldParams.
				if (!RuntimeServices.EqualityOperator(dictionaryEntry.Value, null) && ((GameObject)dictionaryEntry.Value).transform.Find("mesh").GetComponent<s_EmeraldParams>().cell == cellByVector && ((GameObject)dictionaryEntry.Value).transform.Find("mesh").GetComponent<s_EmeraldParams>().row == GetComponent<s_NpcParams>().row)
				{
					GetComponent<s_NpcParams>().cellForward = cellByVector;
					GetComponent<s_NpcParams>().isForwardGoing = false;
					GetComponent<s_NpcParams>().isEmerald = true;
					_someEmerald = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("common_emerald"), Vector3.zero, Quaternion.identity);
					_someEmerald.transform.parent = gameObject.transform;
					_someEmerald.transform.localPosition = new Vector3(0f, 6f, 0f);
					GetComponent<s_NpcParams>().cellForward = cellByVector;
					UnityEngine.Object.Destroy((UnityEngine.Object)RuntimeServices.Coerce(dictionaryEntry.Value, typeof(UnityEngine.Object)));
					UnityRuntimeServices.Update(enumerator, dictionaryEntry);
					return;
				}
			}
		}
		// Also reached when the cell did not change, where it rewrites the same value.
		GetComponent<s_NpcParams>().cellForward = cellByVector;
	}

	/// <summary>
	/// During a tutorial stop it freezes tweens and sets the idle animation once. Otherwise, for a
	/// living unit, it checks life every 0.2 seconds, runs the state machine on its timer, and
	/// releases the attack cooldown.
	/// </summary>
	public virtual void Update()
	{
		if (Global._tutorial_battle_stop)
		{
			if (!isAnimationStarted)
			{
				iTween.Stop(gameObject);
				isAnimationStarted = true;
				GetComponent<s_CreatureAnimationController>().setIdleAttackAnimation();
			}
		}
		else
		{
			if ((bool)GetComponent<s_NpcParams>().isDead)
			{
				return;
			}
			// The test means strictly more than 0.2 seconds. getToDeath sets isDead before its
			// first yield, so the next frame returns early above and the death coroutine starts
			// only once.
			if (!((Time.time - deathCheckTime <= 0.2f)))
			{
				if (GetComponent<s_NpcParams>().life_CUR <= 0)
				{
					StartCoroutine(getToDeath());
				}
				deathCheckTime = Time.time;
			}
			// While automatic mode is off or a hand drop runs, both the passes and the cooldown
			// release are skipped.
			if (!isAutomaticMode || isDroppingHand)
			{
				return;
			}
			if (!((Time.time - lastAutomaticMashineTime <= automaticMashineIntervalReal)))
			{
				StartCoroutine(aiStateMashine());
				lastAutomaticMashineTime = Time.time;
			}
			// Example: speedAttack 1.5 with a 1-second "attack" clip lets the unit attack again
			// 2.5 seconds after the previous attack began.
			if (!creatureCanAttack && !((Time.time - creatureCanAttackTime <= GetComponent<s_NpcParams>().speedAttack + GetComponent<s_CreatureAnimationController>().animationt["attack"].length)))
			{
				creatureCanAttack = true;
				creatureCanAttackTime = Time.time;
			}
		}
	}

	/// <summary>
	/// Ignored while frozen, paralyzed, already under a strike or dropping the hand. A critical hit
	/// waits the full hit clip minus 0.6 seconds; a normal hit waits the whole short clip. Both
	/// waits are stretched by the ice-tower percentage when the freeze stack is non-empty.
	/// Automatic mode then resumes, a pass is forced, and further strikes stay blocked for another
	/// 0.7 seconds.
	/// </summary>
	public virtual IEnumerator s_AI_npc_LightTank_command_gethitstrike(bool isCrit)
	{
		if (!isFreezed && !isParalized && !isUnderStrike && !isDroppingHand)
		{
			isUnderStrike = true;
			GetComponent<s_NpcParams>().isMoving = false;
			s_AI_npc_LightTank_command_StopBeAutomaticBoy();
			iTween.Stop(gameObject);
			if (isCrit)
			{
				float realanimlengthFULL = GetComponent<s_CreatureAnimationController>().setHitAnimation();
				if (someFreezeStack.length > 0)
				{
					realanimlengthFULL = Global.addPercentOfNumber(realanimlengthFULL, Global._icetower_percentslowage);
				}
				// Example: a 2-second crit clip with no freeze waits 1.4 seconds.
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
			s_AI_npc_LightTank_command_BeginBeAutomaticBoy();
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

	/// <summary>
	/// Sets hasHand false for good and isDroppingHand for the duration, which blocks automatic
	/// passes, attacks and incoming strikes. The wait is the "destroy" clip length minus 0.6
	/// seconds, stretched like the hit waits, followed by another 0.7 seconds before isDroppingHand
	/// clears.
	/// </summary>
	public virtual IEnumerator s_AI_npc_LightTank_command_dropoffhand()
	{
		if (!isFreezed && !isParalized)
		{
			GetComponent<s_NpcParams>().isMoving = false;
			isDroppingHand = true;
			s_AI_npc_LightTank_command_StopBeAutomaticBoy();
			hasHand = false;
			iTween.Stop(gameObject);
			UnityRuntimeServices.Invoke(GetComponent<s_CreatureAnimationController>(), "setDestroyAnimation", new object[1] { someFreezeStack.length }, typeof(MonoBehaviour));
			float realanimlength = GetComponent<s_CreatureAnimationController>().animationt["destroy"].length;
			if (someFreezeStack.length > 0)
			{
				realanimlength = Global.addPercentOfNumber(realanimlength, Global._icetower_percentslowage);
			}
			yield return new WaitForSeconds(realanimlength - ((someFreezeStack.length <= 0) ? 0.6f : Global.addPercentOfNumber(0.6f, Global._icetower_percentslowage)));
			s_AI_npc_LightTank_command_BeginBeAutomaticBoy();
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
	/// The order matters. It marks the unit dead, drops loot, spawns the explosion and flame
	/// effects, releases any emerald, and resets freeze, paralysis and animation speed so the death
	/// clip plays at normal speed. It then waits for the death clip plus 1 second, shuts down the
	/// explosion, removes the unit from _mobs, waits 3 seconds, schedules the unit's destruction,
	/// and winds down the flame and the tiles.
	/// </summary>
	private IEnumerator getToDeath()
	{
		GetComponent<s_NpcParams>().isDead = true;
		GetComponent<s_NpcParams>().isMoving = false;
		// Madness sends the same drop when it is cast (unless isCastedBySomeOne), so skipping it
		// here for mad units keeps loot from dropping twice.
		if (!GetComponent<s_NpcParams>().isMadness && !GetComponent<s_NpcParams>().isCastedBySomeOne)
		{
			Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_dropSomething", new Array(new object[3]
			{
				GetComponent<s_NpcParams>().label,
				gameObject.transform.position,
				GetComponent<s_NpcParams>().row
			}));
		}
		Global._playSound(gameObject, "unit_lighttank_death");
		GameObject spellBumGO = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_TechDeathExplosion"), new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.4f, gameObject.transform.position.z), Quaternion.identity);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[2] { "newbattleeffects", spellBumGO }));
		if (spellBumGO != null)
		{
			Global._p_FadeOutLight(0.1f, spellBumGO, 4f);
		}
		Global._playSound(gameObject, "tower_flamethrower_fire");
		GameObject spellBumGOFIRE = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_TechDeathFlame"), new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.1f, gameObject.transform.position.z), Quaternion.identity);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[2] { "newbattleeffects", spellBumGOFIRE }));
		dropEmeraldIfAny();
		if (gameObject != null)
		{
			isFreezed = false;
			isParalized = false;
			GetComponent<s_CreatureAnimationController>().setSpeedForAnimations(1f);
		}
		iTween.Stop(gameObject);
		yield return new WaitForSeconds(GetComponent<s_CreatureAnimationController>().setDeathAnimation() + 1f);
		if (spellBumGO != null)
		{
			Global.TurnOffEmittersHierarchy(spellBumGO.transform);
		}
		if (spellBumGO != null)
		{
			Global.WaiterDestroyer(spellBumGO, 3);
		}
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
	/// Returns nothing until the unit reaches cell 0 or beyond. It prefers the nearest road enemy;
	/// otherwise it scans tower keys "row_cell" from the current cell outward in the heading
	/// direction up to distanceSquareAttack inclusive. Example: row 2, cell 5, range 2, going
	/// forward checks "2_5", "2_6", "2_7" and returns the first live match.
	/// </summary>
	public virtual GameObject getOnDistanceEnemyForDamaging()
	{
		if (GetComponent<s_NpcParams>().cellForward > -1)
		{
			GameObject gameObject = Global._getNearestEnemyOnRoadOnDistance_forNPCs(this.gameObject);
			if (gameObject != null)
			{
				return gameObject;
			}
			for (int i = 0; i <= GetComponent<s_NpcParams>().distanceSquareAttack; i++)
			{
				string key = GetComponent<s_NpcParams>().row.ToString() + "_" + (GetComponent<s_NpcParams>().cellForward + ((!GetComponent<s_NpcParams>().isForwardGoing) ? ((-1) * i) : i));
				if (Global._towers.ContainsKey(key))
				{
					GameObject gameObject2 = (GameObject)RuntimeServices.Coerce(((Hashtable)Global._towers[key])["go"], typeof(GameObject));
					if (gameObject2 != null)
					{
						// An entry without s_CardParams counts only if it has a living
						// s_NpcParams; an entry with s_CardParams counts if that card is not dead.
						if (gameObject2.GetComponent<s_CardParams>() == null)
						{
							if (gameObject2.GetComponent<s_NpcParams>() != null && !(bool)gameObject2.GetComponent<s_NpcParams>().isDead)
							{
								return gameObject2;
							}
						}
						else if (!(bool)gameObject2.GetComponent<s_CardParams>().isDead)
						{
							return gameObject2;
						}
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Starts the attack clip, uses its length as animTime, then switches to the idle-attack
	/// animation, and attaches muzzle effects at both gun-end joints. Damage lands after
	/// animTime/4, if the target still exists and the unit is not frozen or paralyzed. The muzzle
	/// effects are removed after the remaining 3/4, and the impact effect is shut down 1 second
	/// later.
	/// </summary>
	public virtual IEnumerator s_AI_npc_LightTank_command_makeDamageForCurrentTarget()
	{
		if (_aiCurrentTarget != null && !isFreezed && !isParalized)
		{
			GameObject spellEff3 = null;
			GetComponent<s_NpcParams>().isMoving = false;
			Global._playSound(gameObject, "unit_lighttank_stop");
			float animTime = GetComponent<s_CreatureAnimationController>().setAttackAnimation();
			GetComponent<s_CreatureAnimationController>().setIdleAttackAnimation();
			Global._playSound(gameObject, "unit_lighttank_shot");
			GameObject spellEff1 = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_infantryman_eff"), transform.position, Quaternion.identity);
			Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[2] { "newbattleeffects", spellEff1 }));
			spellEff1.transform.parent = transform.Find("mesh/Pelvis_jnt/bashnya_01_jnt/bashnya_02_jnt/R_machigun_01_jnt/R_machigun_02_jnt/R_machigun_end_jnt/EFF1");
			spellEff1.transform.localPosition = Vector3.zero;
			spellEff1.transform.localEulerAngles = Vector3.zero;
			spellEff1.transform.localScale = new Vector3(1f, 1f, 1f);
			GameObject spellEff2 = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_infantryman_eff"), transform.position, Quaternion.identity);
			Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[2] { "newbattleeffects", spellEff2 }));
			spellEff2.transform.parent = transform.Find("mesh/Pelvis_jnt/bashnya_01_jnt/bashnya_02_jnt/L_machigun_01_jnt/L_machigun_02_jnt/L_machigun_end_jnt/EFF2");
			spellEff2.transform.localPosition = Vector3.zero;
			spellEff2.transform.localEulerAngles = Vector3.zero;
			spellEff2.transform.localScale = new Vector3(1f, 1f, 1f);
			// Equals animTime/4: with animTime 2, damage lands at 0.5 seconds and the muzzle
			// effects go 1.5 seconds later.
			yield return new WaitForSeconds(animTime - 3f * animTime / 4f);
			if (!isFreezed && !isParalized)
			{
				GetComponent<s_NpcParams>().isMoving = true;
			}
			if (_aiCurrentTarget != null && !isFreezed && !isParalized)
			{
				// The float roll is floored, so min 10 and max 15 give 10 to 14, or 15 only when
				// the roll is exactly 15; it is then adjusted for shields.
				int num = Mathf.FloorToInt(UnityEngine.Random.Range(GetComponent<s_NpcParams>().damage_MIN, GetComponent<s_NpcParams>().damage_MAX));
				num = Global.decreaseDamageForHedgehopperIfShield_foruserunit(_aiCurrentTarget, num);
				attackRealTarget(num);
				Global._playSound(gameObject, "unit_lighttank_explosion");
				spellEff3 = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_SmallGunExplosion"), _aiCurrentTarget.transform.position, Quaternion.identity);
				Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[2] { "newbattleeffects", spellEff3 }));
				if (spellEff3 != null)
				{
					Global._p_FadeOutLight(0.25f, spellEff3, 2.5f);
				}
			}
			yield return new WaitForSeconds(3f * animTime / 4f);
			if (spellEff1 != null)
			{
				UnityEngine.Object.DestroyImmediate(spellEff1);
			}
			if (spellEff2 != null)
			{
				UnityEngine.Object.DestroyImmediate(spellEff2);
			}
			yield return new WaitForSeconds(1f);
			if (spellEff3 != null)
			{
				Global.TurnOffEmittersHierarchy(spellEff3.transform);
			}
			if (spellEff3 != null)
			{
				Global.WaiterDestroyer(spellEff3, 2);
			}
		}
	}

	/// <summary>
	/// Handles three kinds of target. An NPC (no s_CardParams) loses life and a strike-visual
	/// message is sent. A card with isPaling passes the damage to its palingGO's card. Any other
	/// card loses life directly. No death handling happens here.
	/// </summary>
	private void attackRealTarget(int damage)
	{
		if (!(_aiCurrentTarget != null))
		{
			return;
		}
		if (_aiCurrentTarget.GetComponent<s_CardParams>() == null)
		{
			_aiCurrentTarget.GetComponent<s_NpcParams>().life_CUR = _aiCurrentTarget.GetComponent<s_NpcParams>().life_CUR - damage;
			Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", new Array(new object[2] { false, _aiCurrentTarget }));
		}
		else if ((bool)_aiCurrentTarget.GetComponent<s_CardParams>().isPaling)
		{
			((s_CardParams)_aiCurrentTarget.GetComponent<s_CardParams>().palingGO.GetComponent<s_CardParams>()).life_CUR = ((s_CardParams)_aiCurrentTarget.GetComponent<s_CardParams>().palingGO.GetComponent<s_CardParams>()).life_CUR - damage;
		}
		else
		{
			((s_CardParams)_aiCurrentTarget.GetComponent<s_CardParams>()).life_CUR = ((s_CardParams)_aiCurrentTarget.GetComponent<s_CardParams>()).life_CUR - damage;
		}
	}

	/// <summary>
	/// Ignored for a missing or dead unit. It saves walkAnimationSpeed, sets the animation speed to
	/// zero and stops all movement. It then waits for spellhash["duration"], parsed with the
	/// invariant culture so "2.5" means 2.5 seconds in any locale. A sleeping unit stays frozen; a
	/// paralyzed one keeps its animation stopped.
	/// </summary>
	public virtual IEnumerator s_AI_npc_LightTank_SPELL_spellfreezing(Hashtable spellhash)
	{
		if (gameObject != null && !GetComponent<s_NpcParams>().isDead)
		{
			isFreezed = true;
			GetComponent<s_NpcParams>().isFrozen = true;
			GameObject freezeeffect = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_spellfreezing"), transform.position, Quaternion.identity);
			freezeeffect.transform.parent = Global.TraverseHierarchy(transform, "HITPOINT").transform;
			freezeeffect.transform.localPosition = Vector3.zero;
			freezeeffect.transform.localEulerAngles = Vector3.zero;
			freezeeffect.transform.localScale = new Vector3(1f, 1f, 1f);
			// Captured before the speed is zeroed so it can be restored after the freeze.
			float num = GetComponent<s_NpcParams>().walkAnimationSpeed;
			GetComponent<s_CreatureAnimationController>().setSpeedForAnimations(0f);
			GetComponent<s_NpcParams>().isMoving = false;
			s_AI_npc_LightTank_command_StopBeAutomaticBoy();
			iTween.Stop(gameObject);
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
					GetComponent<s_CreatureAnimationController>().setSpeedForAnimations(num);
					if (!GetComponent<s_NpcParams>().isSlept)
					{
						s_AI_npc_LightTank_command_BeginBeAutomaticBoy();
					}
				}
			}
			if (freezeeffect != null)
			{
				Global.TurnOffEmittersHierarchy(freezeeffect.transform);
			}
			if (freezeeffect != null)
			{
				Global.WaiterDestroyer(freezeeffect, 10);
			}
		}
	}

	/// <summary>
	/// The paralysis and laser-freeze handlers forward to the routines of the base class.
	/// </summary>
	public virtual IEnumerator s_AI_npc_LightTank_SPELL_spellparalizing(Hashtable spellhash) { return SPELL_spellparalizing(spellhash); }

	public virtual IEnumerator s_AI_npc_LightTank_TOWER_somefreeze_from_laser(float duration) { return TOWER_somefreeze_from_laser(duration); }

	/// <summary>
	/// Base-class hooks mapped onto this class's automatic-mode commands.
	/// </summary>
	public override void stopBeAutomaticBoy() { s_AI_npc_LightTank_command_StopBeAutomaticBoy(); }

	public override void beginBeAutomaticBoy() { s_AI_npc_LightTank_command_BeginBeAutomaticBoy(); }

	/// <summary>
	/// Ignored for a missing, dead or already mad unit. It reverses the heading, drops loot now
	/// (unless isCastedBySomeOne) and releases any emerald. It then steps back, or only turns
	/// around if frozen or paralyzed, and the state machine keeps it retreating through the madness
	/// branch.
	/// </summary>
	public virtual void s_AI_npc_LightTank_SPELL_spellmadness()
	{
		if (!(gameObject != null) || (bool)GetComponent<s_NpcParams>().isDead || (bool)GetComponent<s_NpcParams>().isMadness)
		{
			return;
		}
		GetComponent<s_NpcParams>().isForwardGoing = false;
		if (gameObject != null && !GetComponent<s_NpcParams>().isDead)
		{
			GetComponent<s_NpcParams>().isMadness = true;
			if (!GetComponent<s_NpcParams>().isCastedBySomeOne)
			{
				Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_dropSomething", new Array(new object[3]
				{
					GetComponent<s_NpcParams>().label,
					gameObject.transform.position,
					GetComponent<s_NpcParams>().row
				}));
			}
			dropEmeraldIfAny();
			if (!isFreezed && !isParalized)
			{
				makeStepBackward();
			}
			else
			{
				makeLookBackward();
			}
		}
	}
}
