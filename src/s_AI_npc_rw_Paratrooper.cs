/*
 * Runs a paratrooper NPC on a battlefield laid out as rows of numbered cells. Update checks for
 * death every 0.2 s. While automatic mode is on, it also starts the aiStateMashine coroutine each
 * time the random interval runs out. Each pass refreshes the unit's cells, picks a target, and
 * then approaches, jumps over the first target, shoots, walks forward, carries an emerald, or
 * walks back and removes itself. Hit, hand-drop, freeze, laser, paralysis and madness handlers
 * pause the machine with StopBeAutomaticBoy, clear isMoving on the shared s_NpcParams component,
 * and usually resume with BeginBeAutomaticBoy. Shared battle state lives in Global hashtables
 * keyed by the row number as a string.
 */
using System;
using System.Collections;
using System.Globalization;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public partial class s_AI_npc_rw_Paratrooper : s_AI_npc_rw_EmeraldCarrier
{
	/// <summary>
	/// Cleared when a shot starts. Update sets it back once speedAttack plus the "attackup"
	/// animation length has passed since creatureCanAttackTime.
	/// </summary>
	public bool creatureCanAttack = true;

	/// <summary>
	/// Time.time when the current attack cooldown began, or when the cooldown was last reset.
	/// </summary>
	private float creatureCanAttackTime;

	/// <summary>
	/// Lower bound of the random gap between state-machine passes. With both bounds at 0.2 the gap
	/// is a fixed 0.2 s.
	/// </summary>
	public float automaticMashineIntervalMin = 0.2f;

	/// <summary>
	/// Upper bound of the same random gap, passed to Random.Range together with the minimum.
	/// </summary>
	public float automaticMashineIntervalMax = 0.2f;

	/// <summary>
	/// Update starts state-machine passes only while this is true.
	/// </summary>
	private bool isAutomaticMode;

	/// <summary>
	/// Time.time of the last pass, or of the last Begin/Stop call. Update measures the interval
	/// from this value.
	/// </summary>
	private float lastAutomaticMashineTime;

	/// <summary>
	/// Current gap between passes. It is rolled again by BeginBeAutomaticBoy and at the end of
	/// every pass.
	/// </summary>
	private float automaticMashineIntervalReal;

	/// <summary>
	/// Set on each pass. It is null when the unit is scared or nothing is in range. The attack
	/// coroutines read it again after their waits, so they check it against null each time.
	/// </summary>
	private UnityEngine.GameObject _aiCurrentTarget;

	/// <summary>
	/// Time.time of the last death check, used to limit the check to once per 0.2 s.
	/// </summary>
	private float deathCheckTime;

	/// <summary>
	/// Cleared by s_AI_npc_Paratrooper_command_dropoffhand.
	/// </summary>
	public bool hasHand = true;

	/// <summary>
	/// True during the hand-drop sequence. While it is set, Update skips the state machine, new
	/// shots are not started, and hit reactions are ignored.
	/// </summary>
	public bool isDroppingHand;

	/// <summary>
	/// Set by the freeze, laser and paralysis handlers. While set, hit reactions and shots are
	/// refused, and isMoving is not restored by the other coroutines.
	/// </summary>
	public bool isFreezed;

	/// <summary>
	/// True only during paralysis. It stops the freeze handlers from restoring animation speed and
	/// automatic mode when they end.
	/// </summary>
	public bool isParalized;

	/// <summary>
	/// True during a hit reaction. Any further hit that arrives meanwhile is ignored.
	/// </summary>
	public bool isUnderStrike;

	/// <summary>
	/// When its length is above zero, hit, hand-drop and attack-recovery waits are adjusted by
	/// Global.addPercentOfNumber using Global._icetower_percentslowage.
	/// </summary>
	public UnityScript.Lang.Array someFreezeStack = new UnityScript.Lang.Array();

	/// <summary>
	/// Set once the jump over the first target has finished. Before that, the reach test uses a
	/// fixed 7 units instead of distanceAttack.
	/// </summary>
	public bool isFirstTowerHasBeenJumped;

	/// <summary>
	/// Set when the jump starts, so only one jump coroutine is launched. While this is true and
	/// isFirstTowerHasBeenJumped is still false, the unit is mid-jump: hits are ignored and freezes
	/// do not zero the animation speed.
	/// </summary>
	public bool isFirstTowerHasBeenJumpedFlag;

	private UnityEngine.Shader someShader;

	private float paralizeEndTime;

	/// <summary>
	/// Names already pushed, so the "chsprs" effect in the paralysis handler is started only once
	/// per unit.
	/// </summary>
	private UnityScript.Lang.Array paralizePull = new UnityScript.Lang.Array();

	/// <summary>
	/// Tile drawn by Global.testDrawTileUnderNpc under cellForward. It is replaced on every pass
	/// and removed on death.
	/// </summary>
	private UnityEngine.GameObject test_tile1;

	/// <summary>
	/// Tile drawn under cellBackward, handled the same way as test_tile1.
	/// </summary>
	private UnityEngine.GameObject test_tile2;

	/// <summary>
	/// Makes the tutorial-pause setup in Update (stop the tween, show idle-attack) run only once.
	/// </summary>
	private bool isAnimationStarted;

	/// <summary>
	/// Runs one pass now, whether or not automatic mode is on. It then resets the timer so Update
	/// does not start a second pass right away.
	/// </summary>
	public virtual void s_AI_npc_command_runAutomaticForce()
	{
		StartCoroutine_Auto(aiStateMashine());
		lastAutomaticMashineTime = UnityEngine.Time.time;
	}

	/// <summary>
	/// Rolls a new interval, for example 0.35 when the min is 0.2 and the max is 0.5. The reset
	/// timestamp means the first automatic pass comes one full interval from now.
	/// </summary>
	public virtual void s_AI_npc_Paratrooper_command_BeginBeAutomaticBoy()
	{
		automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
		isAutomaticMode = true;
		lastAutomaticMashineTime = UnityEngine.Time.time;
	}

	/// <summary>
	/// Update stops starting passes. Any pass already running, or any coroutine it launched, still
	/// finishes.
	/// </summary>
	public virtual void s_AI_npc_Paratrooper_command_StopBeAutomaticBoy()
	{
		isAutomaticMode = false;
		lastAutomaticMashineTime = UnityEngine.Time.time;
	}

	/// <summary>
	/// One decision pass. Order matters: the cells are refreshed before the target search and the
	/// branch tests, because both read cellForward and isForwardGoing.
	/// </summary>
	private IEnumerator aiStateMashine()
	{
		// While the tutorial is paused, halt any tween every frame and wait. The pass resumes from
		// here when the pause ends.
		while (Global._tutorial_battle_stop)
		{
			iTween.Stop(gameObject);
			yield return null;
		}
		// A unit that is already dead makes no decisions. This also covers getToDeath having
		// started during the pause.
		if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
		{
			yield break;
		}
		// Can flip isForwardGoing and set isEmerald when the unit steps onto an emerald bottle, so
		// everything after this sees the new state.
		calculateCurrentCells();
		// Drop the previous pass's tiles before drawing new ones, so at most two exist per unit.
		if (test_tile1 != null)
		{
			UnityEngine.Object.DestroyImmediate(test_tile1);
		}
		if (test_tile2 != null)
		{
			UnityEngine.Object.DestroyImmediate(test_tile2);
		}
		test_tile1 = Global.testDrawTileUnderNpc(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row, ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward);
		test_tile2 = Global.testDrawTileUnderNpc(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row, ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellBackward);
		// A scared unit gets no target, so it falls through to the movement branches below.
		if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isScared)
		{
			_aiCurrentTarget = null;
		}
		else
		{
			_aiCurrentTarget = getOnDistanceEnemyForDamaging();
		}
		if (_aiCurrentTarget != null)
		{
			// True means "target out of reach". After the jump, reach is distanceAttack, measured
			// from a point shifted by xcenteroffset along x: minus when going forward, plus when
			// going back. Before the jump, reach is 7 units from the minus-shifted point. Example:
			// distanceAttack 5 and distance 6 after the jump means approach. The same distance 6
			// before the jump is within 7, so the jump branch runs.
			if ((((!(UnityEngine.Vector3.Distance(_aiCurrentTarget.transform.position, new UnityEngine.Vector3(gameObject.transform.position.x - ((s_NpcParams)GetComponent(typeof(s_NpcParams))).xcenteroffset, gameObject.transform.position.y, gameObject.transform.position.z)) <= ((s_NpcParams)GetComponent(typeof(s_NpcParams))).distanceAttack) && ((s_NpcParams)GetComponent(typeof(s_NpcParams))).isForwardGoing) || (!(UnityEngine.Vector3.Distance(_aiCurrentTarget.transform.position, new UnityEngine.Vector3(gameObject.transform.position.x + ((s_NpcParams)GetComponent(typeof(s_NpcParams))).xcenteroffset, gameObject.transform.position.y, gameObject.transform.position.z)) <= ((s_NpcParams)GetComponent(typeof(s_NpcParams))).distanceAttack) && !((s_NpcParams)GetComponent(typeof(s_NpcParams))).isForwardGoing)) && isFirstTowerHasBeenJumped) || (!(UnityEngine.Vector3.Distance(_aiCurrentTarget.transform.position, new UnityEngine.Vector3(gameObject.transform.position.x - ((s_NpcParams)GetComponent(typeof(s_NpcParams))).xcenteroffset, gameObject.transform.position.y, gameObject.transform.position.z)) <= 7) && !isFirstTowerHasBeenJumped))
			{
				// Approach only while isMoving is set, so paused or mid-action units stay put.
				if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving)
				{
					makeStepToAttackingTarget();
				}
			}
			else if (!isFirstTowerHasBeenJumped)
			{
				// The flag guards against starting the jump again on later passes while it plays.
				if (!isFirstTowerHasBeenJumpedFlag)
				{
					isFirstTowerHasBeenJumpedFlag = true;
					StartCoroutine_Auto(s_AI_npc_Paratrooper_command_makeJumpOverCurrentTarget());
				}
			}
			else if (creatureCanAttack && !isDroppingHand && ((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving)
			{
				// Stop walking, start the cooldown that Update clears, and face the target on the
				// horizontal plane before shooting.
				iTween.Stop(gameObject);
				creatureCanAttack = false;
				creatureCanAttackTime = UnityEngine.Time.time;
				gameObject.transform.LookAt(new UnityEngine.Vector3(_aiCurrentTarget.transform.position.x, gameObject.transform.position.y, _aiCurrentTarget.transform.position.z));
				StartCoroutine_Auto(s_AI_npc_Paratrooper_command_makeDamageForCurrentTarget());
			}
			else
			{
				// Target in reach but the unit cannot shoot yet: stand still until the cooldown or
				// the blocking action ends.
				iTween.Stop(gameObject);
			}
		}
		else if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward > -4 && ((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMadness && !((s_NpcParams)GetComponent(typeof(s_NpcParams))).isForwardGoing)
		{
			if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving)
			{
				makeStepBackward();
			}
		}
		else if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward <= 8 && ((s_NpcParams)GetComponent(typeof(s_NpcParams))).isForwardGoing)
		{
			if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving)
			{
				makeStepForward();
			}
		}
		else if (Global._battleEmeralds.ContainsKey(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()) && RuntimeServices.ToBool(((System.Collections.Hashtable)Global._battleEmeralds[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()])["exists"]) && ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward > 8)
		{
			if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving)
			{
				makeEmeraldOnTopOfMob();
			}
		}
		else if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isForwardGoing)
		{
			if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving)
			{
				makeStepForwardToEmeraldCastle();
			}
		}
		else if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward > -4 && !((s_NpcParams)GetComponent(typeof(s_NpcParams))).isForwardGoing)
		{
			if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving)
			{
				makeStepBackward();
			}
		}
		else if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward <= -4 && !((s_NpcParams)GetComponent(typeof(s_NpcParams))).isForwardGoing)
		{
			if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isEmerald)
			{
				((System.Collections.Hashtable)Global._battleEmeralds[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()])["onthefield"] = false;
			}
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = false;
			// Stop the tween and mark the unit dead so Update and later passes do nothing for it.
			iTween.Stop(gameObject);
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead = true;
			// Unity destroys the object at the end of the frame, so the GetComponent call on the
			// next line still finds s_NpcParams and removes the unit's entry from its row in
			// Global._mobs.
			UnityEngine.Object.Destroy(gameObject);
			((System.Collections.Hashtable)Global._mobs[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()]).Remove(gameObject.name);
		}
		// An emerald carrier at cell -1 or below, walking back, clears its row's "onthefield"
		// while the flag is still set.
		if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward <= -1 && !((s_NpcParams)GetComponent(typeof(s_NpcParams))).isForwardGoing && RuntimeServices.ToBool(((System.Collections.Hashtable)Global._battleEmeralds[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()])["onthefield"]) && ((s_NpcParams)GetComponent(typeof(s_NpcParams))).isEmerald)
		{
			((System.Collections.Hashtable)Global._battleEmeralds[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()])["onthefield"] = false;
		}
		// Re-roll the gap before the next pass so the timing varies within the min/max range.
		automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
	}

	/// <summary>
	/// Walks straight at the target. The tween time is distance / walkSpeed; for example, 10 units
	/// at walkSpeed 4 gives a linear 2.5 s tween. Stopping first keeps tweens from stacking when
	/// passes come faster than a tween ends.
	/// </summary>
	private void makeStepToAttackingTarget()
	{
		((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = true;
		iTween.Stop(gameObject);
		UnityEngine.Vector3 position = _aiCurrentTarget.transform.position;
		float distance = UnityEngine.Vector3.Distance(position, gameObject.transform.position);
		gameObject.transform.LookAt(new UnityEngine.Vector3(position.x, gameObject.transform.position.y, position.z));
		iTween.MoveTo(gameObject, new Hash
		{
			{ "x", position.x },
			{ "y", position.y },
			{ "z", position.z },
			{ "time", distance * 1f / (((s_NpcParams)GetComponent(typeof(s_NpcParams))).walkSpeed * 1f) },
			{ "delay", 0 },
			{ "easetype", "linear" }
		});
		if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
		{
			((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setWalkAnimation();
		}
	}

	/// <summary>
	/// If this row's emerald is on the field, the unit records the time, clears the flag, asks the
	/// battle controller to explode the emerald for this row, and returns without moving. Otherwise
	/// it walks toward a fixed world point.
	/// </summary>
	private void makeStepForwardToEmeraldCastle()
	{
		if (RuntimeServices.ToBool(((System.Collections.Hashtable)Global._battleEmeralds[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()])["onthefield"]))
		{
			Global._letNotLooseBattleTime = UnityEngine.Time.time;
			((System.Collections.Hashtable)Global._battleEmeralds[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()])["onthefield"] = false;
			Global.globalBus.SendMessage("c_GameController_Battle_command_LetEmeraldExplodeOnBattleRow", ((s_NpcParams)GetComponent(typeof(s_NpcParams))).row);
			return;
		}
		((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = true;
		iTween.Stop(gameObject);
		// Fixed destination shared by every unit heading for the castle.
		UnityEngine.Vector3 vector = new UnityEngine.Vector3(-7.9429846f, 0f, 15.65416f);
		float distance = UnityEngine.Vector3.Distance(vector, gameObject.transform.position);
		gameObject.transform.LookAt(new UnityEngine.Vector3(vector.x, gameObject.transform.position.y, vector.z));
		iTween.MoveTo(gameObject, new Hash
		{
			{ "x", vector.x },
			{ "y", vector.y },
			{ "z", vector.z },
			{ "time", distance * 1f / (((s_NpcParams)GetComponent(typeof(s_NpcParams))).walkSpeed * 1f) },
			{ "delay", 0 },
			{ "easetype", "linear" }
		});
		if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
		{
			((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setWalkAnimation();
		}
		// Tells the controller the battle is lost only when no fade-down counter is running and
		// more than 4 s have passed since the last emerald explosion. Example: an explosion at
		// t=10 blocks this step at t=13 but not at t=14.5.
		if (!Global._isFadeDownCounterForLooseBattleGame && !(UnityEngine.Time.time - Global._letNotLooseBattleTime <= 4f))
		{
			Global.globalBus.SendMessage("c_GameController_Battle_command_LetLooseBattleGame");
		}
	}

	/// <summary>
	/// Tweens to the centre of the next tile in the row, at cellForward + 1.
	/// </summary>
	private void makeStepForward()
	{
		((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = true;
		iTween.Stop(gameObject);
		int row = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).row;
		int cell = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward;
		int step;
		// A scared unit uses step 0, so it moves to the centre of its current tile instead of
		// advancing.
		if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isScared)
		{
			step = 0;
		}
		else
		{
			step = 1;
		}
		UnityEngine.Vector3 vector = Global.getVector3OfTileByRowCol(row, cell + step, false, false);
		float distance = UnityEngine.Vector3.Distance(vector, gameObject.transform.position);
		gameObject.transform.LookAt(new UnityEngine.Vector3(vector.x, gameObject.transform.position.y, vector.z));
		iTween.MoveTo(gameObject, new Hash
		{
			{ "x", vector.x },
			{ "y", vector.y },
			{ "z", vector.z },
			{ "time", distance * 1f / (((s_NpcParams)GetComponent(typeof(s_NpcParams))).walkSpeed * 1f) },
			{ "delay", 0 },
			{ "easetype", "linear" }
		});
		if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
		{
			((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setWalkAnimation();
		}
	}

	/// <summary>
	/// Turns the unit toward the tile behind it without moving. Madness uses this when the unit is
	/// frozen or paralysed.
	/// </summary>
	private void makeLookBackward()
	{
		int row = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).row;
		int cell = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward;
		int step;
		if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isScared)
		{
			step = 0;
		}
		else
		{
			step = 1;
		}
		UnityEngine.Vector3 vector = Global.getVector3OfTileByRowCol(row, cell - step, false, false);
		float distance = UnityEngine.Vector3.Distance(vector, gameObject.transform.position);
		gameObject.transform.LookAt(new UnityEngine.Vector3(vector.x, gameObject.transform.position.y, vector.z));
	}

	/// <summary>
	/// Mirror of makeStepForward: tweens to cellForward - 1, or to the current tile when the unit
	/// is scared.
	/// </summary>
	private void makeStepBackward()
	{
		((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = true;
		iTween.Stop(gameObject);
		int row = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).row;
		int cell = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward;
		int step;
		if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isScared)
		{
			step = 0;
		}
		else
		{
			step = 1;
		}
		UnityEngine.Vector3 vector = Global.getVector3OfTileByRowCol(row, cell - step, false, false);
		float distance = UnityEngine.Vector3.Distance(vector, gameObject.transform.position);
		gameObject.transform.LookAt(new UnityEngine.Vector3(vector.x, gameObject.transform.position.y, vector.z));
		iTween.MoveTo(gameObject, new Hash
		{
			{ "x", vector.x },
			{ "y", vector.y },
			{ "z", vector.z },
			{ "time", distance * 1f / (((s_NpcParams)GetComponent(typeof(s_NpcParams))).walkSpeed * 1f) },
			{ "delay", 0 },
			{ "easetype", "linear" }
		});
		if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
		{
			((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setWalkAnimation();
		}
	}

	/// <summary>
	/// Works out which cell the unit is on from a point shifted by xcenteroffset: minus when going
	/// forward, plus when going back, so the leading edge decides the cell. When the cell changes,
	/// the old cellForward becomes cellBackward, and emerald bottles on the new cell in the same
	/// row are checked for pickup.
	/// </summary>
	private void calculateCurrentCells()
	{
		// Example: x = 20, xcenteroffset = 1, going forward: the cell is looked up at x = 19.
		// Going back, it is looked up at x = 21.
		int cellByVector = Global.getCellByVector3(new UnityEngine.Vector3(gameObject.transform.position.x - ((s_NpcParams)GetComponent(typeof(s_NpcParams))).xcenteroffset * ((!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isForwardGoing) ? (-1) : 1), gameObject.transform.position.y, gameObject.transform.position.z), false);
		if (cellByVector != ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward)
		{
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellBackward = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward;
			// Scans Global._battleEmeraldBotles entries. Null values, or bottles whose "mesh"
			// child's s_EmeraldParams has a different cell or row, are skipped.
			System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(Global._battleEmeraldBotles);
			while (enumerator.MoveNext())
			{
				System.Collections.DictionaryEntry dictionaryEntry = (System.Collections.DictionaryEntry)enumerator.Current;
				// The row test uses this unit's own row, so bottles in other rows are never picked
				// up.
				if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(dictionaryEntry.Value, null) || !(((s_EmeraldParams)((dictionaryEntry.Value as UnityEngine.GameObject).transform.Find("mesh")).GetComponent(typeof(s_EmeraldParams))).cell == cellByVector) || !(((s_EmeraldParams)((dictionaryEntry.Value as UnityEngine.GameObject).transform.Find("mesh")).GetComponent(typeof(s_EmeraldParams))).row == ((s_NpcParams)GetComponent(typeof(s_NpcParams))).row))
				{
					continue;
				}
				((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward = cellByVector;
				((s_NpcParams)GetComponent(typeof(s_NpcParams))).isForwardGoing = false;
				((s_NpcParams)GetComponent(typeof(s_NpcParams))).isEmerald = true;
				// Picking up a bottle turns the unit back, marks it as an emerald carrier, parents
				// a new "common_emerald" model 6 units above it, and destroys the bottle.
				_someEmerald = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("common_emerald"), UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
				_someEmerald.transform.parent = gameObject.transform;
				_someEmerald.transform.localPosition = new UnityEngine.Vector3(0f, 6f, 0f);
				((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward = cellByVector;
				object emeraldBottle = dictionaryEntry.Value;
				if (!(emeraldBottle is UnityEngine.Object))
				{
					emeraldBottle = RuntimeServices.Coerce(emeraldBottle, typeof(UnityEngine.Object));
				}
				UnityEngine.Object.Destroy((UnityEngine.Object)emeraldBottle);
				// Hand the entry back to the UnityScript enumerator helper before leaving. Only
				// the first matching bottle is taken.
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, dictionaryEntry);
				return;
			}
		}
		((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward = cellByVector;
	}

	/// <summary>
	/// Per-frame driver. It handles the tutorial pause, the throttled death check, the automatic
	/// pass timer and the attack cooldown, in that order. Each earlier step can end the frame
	/// early.
	/// </summary>
	public virtual void Update()
	{
		// During a tutorial pause nothing below runs, so passes and cooldowns are frozen too.
		if (Global._tutorial_battle_stop)
		{
			if (!isAnimationStarted)
			{
				iTween.Stop(gameObject);
				isAnimationStarted = true;
				((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setIdleAttackAnimation();
			}
			return;
		}
		if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
		{
			return;
		}
		// Health is checked at most every 0.2 s. getToDeath sets isDead at once, so the guard
		// above stops a second death coroutine from starting.
		if (UnityEngine.Time.time - deathCheckTime > 0.2f)
		{
			if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).life_CUR <= 0)
			{
				StartCoroutine_Auto(getToDeath());
			}
			deathCheckTime = UnityEngine.Time.time;
		}
		// While not automatic, or while dropping the hand, no passes run and the attack cooldown
		// does not advance.
		if (!isAutomaticMode || isDroppingHand)
		{
			return;
		}
		// Starts a pass when more than the rolled interval has passed. With a 0.2 s interval, that
		// is at most one pass per 0.2 s.
		if (UnityEngine.Time.time - lastAutomaticMashineTime > automaticMashineIntervalReal)
		{
			StartCoroutine_Auto(aiStateMashine());
			lastAutomaticMashineTime = UnityEngine.Time.time;
		}
		// Example: speedAttack 1.0 and an "attackup" length of 0.8 allow the next shot 1.8 s after
		// the previous one started.
		if (!creatureCanAttack && !(UnityEngine.Time.time - creatureCanAttackTime <= ((s_NpcParams)GetComponent(typeof(s_NpcParams))).speedAttack + ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).animationt["attackup"].length))
		{
			creatureCanAttack = true;
			creatureCanAttackTime = UnityEngine.Time.time;
		}
	}

	/// <summary>
	/// Hit reaction. It is refused while frozen, paralysed, already reacting or dropping the hand.
	/// </summary>
	public virtual IEnumerator s_AI_npc_Paratrooper_command_gethitstrike(bool isCrit)
	{
		if (isFreezed || isParalized || isUnderStrike || isDroppingHand)
		{
			yield break;
		}
		// Runs only when both jump fields are equal, that is, before the jump or after it has
		// landed. A hit during the jump is dropped.
		if ((!isFirstTowerHasBeenJumped && !isFirstTowerHasBeenJumpedFlag) || (isFirstTowerHasBeenJumped && isFirstTowerHasBeenJumpedFlag))
		{
			// Pause the state machine and movement for the whole reaction. isUnderStrike stays set
			// until the very end.
			isUnderStrike = true;
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = false;
			s_AI_npc_Paratrooper_command_StopBeAutomaticBoy();
			iTween.Stop(gameObject);
			Global._playSound(gameObject, "unit_paratrooper_hit");
			// The blood effect is parented to the unit's "HITPOINT" child and registered in the
			// "newbattleeffects" group of the destroy controller.
			UnityEngine.GameObject hitpoint = Global.TraverseHierarchy(gameObject.transform, "HITPOINT");
			UnityEngine.GameObject blood = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_BloodSparks"), hitpoint.transform.position, UnityEngine.Quaternion.identity);
			Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", blood }));
			blood.transform.parent = hitpoint.transform;
			blood.transform.localPosition = UnityEngine.Vector3.zero;
			blood.transform.localEulerAngles = UnityEngine.Vector3.zero;
			blood.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			// A critical hit plays the full hit animation and waits its length minus 0.6 s.
			// Example: a 1.5 s animation, not slowed, waits 0.9 s. When slowed, both the length
			// and the 0.6 are adjusted.
			if (isCrit)
			{
				float realanimlengthFULL = ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setHitAnimation();
				// A non-empty freeze stack adjusts the wait by the ice tower slow percentage.
				if (someFreezeStack.length > 0)
				{
					realanimlengthFULL = Global.addPercentOfNumber(realanimlengthFULL, Global._icetower_percentslowage);
				}
				yield return new UnityEngine.WaitForSeconds(realanimlengthFULL - ((someFreezeStack.length <= 0) ? 0.6f : Global.addPercentOfNumber(0.6f, Global._icetower_percentslowage)));
			}
			else
			{
				// A normal hit waits the full length of the short hit animation.
				float realanimlengthSHORT = ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setHitShortAnimation();
				if (someFreezeStack.length > 0)
				{
					realanimlengthSHORT = Global.addPercentOfNumber(realanimlengthSHORT, Global._icetower_percentslowage);
				}
				yield return new UnityEngine.WaitForSeconds(realanimlengthSHORT);
			}
			// Automatic mode resumes and a pass is forced at once, so the unit reacts right after
			// the hit animation.
			s_AI_npc_Paratrooper_command_BeginBeAutomaticBoy();
			if (!isFreezed && !isParalized)
			{
				((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = true;
			}
			s_AI_npc_command_runAutomaticForce();
			// A further 0.7 s, adjusted when slowed, before the blood fades and new hits are
			// accepted again.
			yield return new UnityEngine.WaitForSeconds((someFreezeStack.length <= 0) ? 0.7f : Global.addPercentOfNumber(0.7f, Global._icetower_percentslowage));
			if (blood != null)
			{
				// Stop emitting first so particles die out, then let WaiterDestroyer remove the
				// effect after 2.
				Global.TurnOffEmittersHierarchy(blood.transform);
			}
			if (blood != null)
			{
				Global.WaiterDestroyer(blood, 2);
			}
			if (!isFreezed && !isParalized)
			{
				((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = true;
			}
			isUnderStrike = false;
		}
	}

	/// <summary>
	/// Hand-drop sequence. It is skipped entirely while frozen or paralysed, and hasHand stays set
	/// in that case.
	/// </summary>
	public virtual IEnumerator s_AI_npc_Paratrooper_command_dropoffhand()
	{
		if (!isFreezed && !isParalized)
		{
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = false;
			isDroppingHand = true;
			s_AI_npc_Paratrooper_command_StopBeAutomaticBoy();
			hasHand = false;
			iTween.Stop(gameObject);
			// setDestroyAnimation is invoked by name with the freeze stack length as its argument.
			UnityScript.Lang.UnityRuntimeServices.Invoke(GetComponent(typeof(s_CreatureAnimationController)), "setDestroyAnimation", new object[1] { someFreezeStack.length }, typeof(UnityEngine.MonoBehaviour));
			// Waits the "destroy" animation length minus 0.6 s, with both adjusted when slowed,
			// the same timing rule as a critical hit.
			float realanimlength = ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).animationt["destroy"].length;
			if (someFreezeStack.length > 0)
			{
				realanimlength = Global.addPercentOfNumber(realanimlength, Global._icetower_percentslowage);
			}
			yield return new UnityEngine.WaitForSeconds(realanimlength - ((someFreezeStack.length <= 0) ? 0.6f : Global.addPercentOfNumber(0.6f, Global._icetower_percentslowage)));
			// Automatic mode is switched back on here, but Update skips passes until
			// isDroppingHand is cleared after the next 0.7 s wait.
			s_AI_npc_Paratrooper_command_BeginBeAutomaticBoy();
			if (!isFreezed && !isParalized)
			{
				((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = true;
			}
			yield return new UnityEngine.WaitForSeconds((someFreezeStack.length <= 0) ? 0.7f : Global.addPercentOfNumber(0.7f, Global._icetower_percentslowage));
			if (!isFreezed && !isParalized)
			{
				((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = true;
			}
			isDroppingHand = false;
		}
	}

	/// <summary>
	/// Death sequence. isDead is set first so Update and the state machine stop acting on this unit
	/// at once.
	/// </summary>
	private IEnumerator getToDeath()
	{
		((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead = true;
		((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = false;
		// Loot is requested only for units that are neither maddened nor cast by someone. Madness
		// already requested it when it was cast.
		if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMadness && !((s_NpcParams)GetComponent(typeof(s_NpcParams))).isCastedBySomeOne)
		{
			Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_dropSomething", new UnityScript.Lang.Array(((s_NpcParams)GetComponent(typeof(s_NpcParams))).label, gameObject.transform.position, ((s_NpcParams)GetComponent(typeof(s_NpcParams))).row));
		}
		dropEmeraldIfAny();
		// Clear freeze and paralysis and reset the animation speed to 1, so a frozen unit still
		// plays its death animation.
		if (gameObject != null)
		{
			isFreezed = false;
			isParalized = false;
			((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setSpeedForAnimations(1f);
		}
		iTween.Stop(gameObject);
		// setDeathAnimation returns the animation length. The blood appears 0.2 s before it ends.
		yield return new UnityEngine.WaitForSeconds(((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setDeathAnimation() - 0.2f);
		UnityEngine.GameObject hitpoint = Global.TraverseHierarchy(gameObject.transform, "HITPOINT");
		Global._playSound(gameObject, "unit_paratrooper_death");
		UnityEngine.GameObject blood = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_Blood"), hitpoint.transform.position, UnityEngine.Quaternion.identity);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", blood }));
		blood.transform.parent = hitpoint.transform;
		blood.transform.localPosition = new UnityEngine.Vector3(0f, -0.1f, 0f);
		blood.transform.localEulerAngles = UnityEngine.Vector3.zero;
		blood.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
		// The row entry in Global._mobs stays for 1 s after the blood appears, then is removed.
		yield return new UnityEngine.WaitForSeconds(1f);
		((System.Collections.Hashtable)Global._mobs[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()]).Remove(gameObject.name);
		yield return new UnityEngine.WaitForSeconds(3f);
		if (blood != null)
		{
			Global.TurnOffEmittersHierarchy(blood.transform);
		}
		if (blood != null)
		{
			Global.WaiterDestroyer(blood, 2);
		}
		// After 3 s more the blood fades, and the body is handed to AnimationDeathWaiterDestroyer
		// with 5. The debug tiles are removed last.
		Global.AnimationDeathWaiterDestroyer(gameObject, 5);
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
	/// Finds something to shoot. Only units on cell 0 or beyond search.
	/// Global._getNearestEnemyOnRoadOnDistance_forNPCs wins if it finds anything. Otherwise
	/// Global._towers is scanned cell by cell along the heading.
	/// </summary>
	public virtual UnityEngine.GameObject getOnDistanceEnemyForDamaging()
	{
		if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward > -1)
		{
			UnityEngine.GameObject nearestEnemy = Global._getNearestEnemyOnRoadOnDistance_forNPCs(gameObject);
			if (nearestEnemy != null)
			{
				return nearestEnemy;
			}
			// The bound is inclusive. Example: row 2, cell 5, distanceSquareAttack 2, going
			// forward checks keys "2_5", "2_6", "2_7". Going back, it checks "2_5", "2_4", "2_3".
			for (int i = 0; i <= ((s_NpcParams)GetComponent(typeof(s_NpcParams))).distanceSquareAttack; i++)
			{
				string key = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString(), "_"), (((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward + (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isForwardGoing ? i : (-1 * i))).ToString());
				if (Global._towers.ContainsKey(key))
				{
					// The tower entry's "go" value is coerced to a GameObject when it is stored as
					// some other type.
					object towerEntry = ((System.Collections.Hashtable)Global._towers[key])["go"];
					if (!(towerEntry is UnityEngine.GameObject))
					{
						towerEntry = RuntimeServices.Coerce(towerEntry, typeof(UnityEngine.GameObject));
					}
					UnityEngine.GameObject towerObject = (UnityEngine.GameObject)towerEntry;
					if (towerObject != null)
					{
						// Objects without s_CardParams count only if they carry a living
						// s_NpcParams. Card objects count if the card is not dead. The nearest
						// match is returned.
						if (towerObject.GetComponent(typeof(s_CardParams)) == null)
						{
							if (towerObject.GetComponent(typeof(s_NpcParams)) != null && !((s_NpcParams)towerObject.GetComponent(typeof(s_NpcParams))).isDead)
							{
								return towerObject;
							}
						}
						else if (!((s_CardParams)towerObject.GetComponent(typeof(s_CardParams))).isDead)
						{
							return towerObject;
						}
					}
				}
			}
		}
		// Null when the unit is at cell -1 or below, or when no match is found.
		return null;
	}

	/// <summary>
	/// Jump movement. It tweens to the next tile's position, shifted 2 units back along x and at
	/// ground height, over the "jump" clip length. If the clip is missing, 0.3 s is used.
	/// </summary>
	private IEnumerator makeStepForward_forJump()
	{
		float someTime = 0.3f;
		if (((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).animationt["jump"] != null)
		{
			someTime = ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).animationt["jump"].length;
		}
		Global._playSound(gameObject, "unit_paratrooper_jump");
		// The trail effect follows the unit through its "FIREBACK" child and is registered with
		// the destroy controller group.
		UnityEngine.GameObject spellEff1 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_TrooperTrail"), transform.position, UnityEngine.Quaternion.identity);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", spellEff1 }));
		spellEff1.transform.parent = Global.TraverseHierarchy(transform, "FIREBACK").transform;
		spellEff1.transform.localPosition = UnityEngine.Vector3.zero;
		spellEff1.transform.localEulerAngles = UnityEngine.Vector3.zero;
		spellEff1.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
		iTween.Stop(gameObject);
		UnityEngine.Vector3 targetPlace = Global.getVector3OfTileByRowCol(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row, ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward + 1, false, false);
		targetPlace.x -= 2f;
		gameObject.transform.LookAt(new UnityEngine.Vector3(targetPlace.x, gameObject.transform.position.y, targetPlace.z));
		if (gameObject != null)
		{
			iTween.MoveTo(gameObject, new Hash
			{
				{ "x", targetPlace.x },
				{ "y", 0f },
				{ "z", targetPlace.z },
				{ "time", someTime },
				{ "delay", 0 },
				{ "easetype", "linear" }
			});
			// The trail stops after 5.6/9 of the jump time. Example: a 0.9 s jump stops the trail
			// 0.56 s in.
			yield return new UnityEngine.WaitForSeconds(someTime - 3.4f * someTime / 9f);
			if (spellEff1 != null)
			{
				Global.TurnOffEmittersHierarchy(spellEff1.transform);
			}
			if (spellEff1 != null)
			{
				Global.WaiterDestroyer(spellEff1, 2);
			}
			if (spellEff1 != null)
			{
				Global._p_StopTrailRenderers(spellEff1);
			}
		}
	}

	/// <summary>
	/// Started once by the state machine. isMoving is cleared so passes during the jump do not
	/// start steps.
	/// </summary>
	public virtual IEnumerator s_AI_npc_Paratrooper_command_makeJumpOverCurrentTarget()
	{
		((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = false;
		if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
		{
			((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setJumpAnimation();
		}
		if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
		{
			StartCoroutine_Auto(makeStepForward_forJump());
		}
		// Waits the "jump" clip length, or 0.6 s if the clip is missing, before counting the jump
		// as done.
		float someTime = 0.6f;
		if (((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).animationt["jump"] != null)
		{
			someTime = ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).animationt["jump"].length;
		}
		yield return new UnityEngine.WaitForSeconds(someTime);
		// From now on, reach uses distanceAttack and hits are accepted again.
		isFirstTowerHasBeenJumped = true;
		// The freeze handlers skip zeroing the animation speed mid-jump. A unit frozen during the
		// jump is therefore stopped here instead of resuming movement.
		if (!isFreezed && !isParalized)
		{
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = true;
		}
		else if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
		{
			((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setSpeedForAnimations(0f);
		}
	}

	/// <summary>
	/// One shot. It starts only with a live target while not frozen or paralysed. Damage lands a
	/// quarter of the way through the attack animation. Example: a 0.8 s attack deals damage 0.2 s
	/// in.
	/// </summary>
	public virtual IEnumerator s_AI_npc_Paratrooper_command_makeDamageForCurrentTarget()
	{
		// Declared outside the branch so the cleanup below can test it even when no hit effect was
		// made.
		UnityEngine.GameObject spellEff2 = default(UnityEngine.GameObject);
		if (_aiCurrentTarget != null && !isFreezed && !isParalized)
		{
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = false;
			// setAttackAnimation returns the clip length used for timing. The idle-attack
			// animation is requested straight after.
			float animTime = ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setAttackAnimation();
			((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setIdleAttackAnimation();
			Global._playSound(gameObject, "unit_paratrooper_shot");
			UnityEngine.GameObject spellEff1 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_TrooperGunShot"), transform.position, UnityEngine.Quaternion.identity);
			Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", spellEff1 }));
			// The muzzle effect is parented to the EFF1 joint under the weapon and rotated 90
			// degrees about z.
			spellEff1.transform.parent = transform.Find("mesh/Pelvis_jnt/Hips_jnt/Spine_1_jnt/Spine_2_jnt/R_shoulder_jnt/R_uper_arm_jnt/R_arm_jnt/R_hand_jnt/Weapon_jnt/EFF1");
			spellEff1.transform.localPosition = UnityEngine.Vector3.zero;
			spellEff1.transform.localEulerAngles = new UnityEngine.Vector3(0f, 0f, 90f);
			spellEff1.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			if (spellEff1 != null)
			{
				Global._p_FadeOutLight(0.25f, spellEff1, 5f);
			}
			yield return new UnityEngine.WaitForSeconds(animTime - 3f * animTime / 4f);
			if (!isFreezed && !isParalized)
			{
				((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = true;
			}
			// Target and freeze state are checked again after the wait, because either may have
			// changed.
			if (_aiCurrentTarget != null && !isFreezed && !isParalized)
			{
				// Takes a random value between damage_MIN and damage_MAX, floors it, and then
				// passes it through the shield reduction before it is applied.
				int damage = UnityEngine.Mathf.FloorToInt(UnityEngine.Random.Range(((s_NpcParams)GetComponent(typeof(s_NpcParams))).damage_MIN, ((s_NpcParams)GetComponent(typeof(s_NpcParams))).damage_MAX));
				damage = Global.decreaseDamageForHedgehopperIfShield_foruserunit(_aiCurrentTarget, damage);
				attackRealTarget(damage);
				UnityEngine.GameObject hitpoint = Global.TraverseHierarchy(_aiCurrentTarget.transform, "HITPOINT");
				// The hit effect goes on the target's "HITPOINT" when it has one. Otherwise it
				// goes at the target's x and z at height 2.5.
				spellEff2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_TrooperHit"), (!(hitpoint != null)) ? new UnityEngine.Vector3(_aiCurrentTarget.transform.position.x, 2.5f, _aiCurrentTarget.transform.position.z) : hitpoint.transform.position, UnityEngine.Quaternion.identity);
				Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", spellEff2 }));
			}
			// Effects from this shot fade 1 s later and are removed by WaiterDestroyer after 2.
			yield return new UnityEngine.WaitForSeconds(1f);
			if (spellEff1 != null)
			{
				Global.TurnOffEmittersHierarchy(spellEff1.transform);
			}
			if (spellEff1 != null)
			{
				Global.WaiterDestroyer(spellEff1, 2);
			}
			if (spellEff2 != null)
			{
				Global.TurnOffEmittersHierarchy(spellEff2.transform);
			}
			if (spellEff2 != null)
			{
				Global.WaiterDestroyer(spellEff2, 2);
			}
		}
	}

	/// <summary>
	/// Applies damage to whatever _aiCurrentTarget is now. Nothing happens if it is gone.
	/// </summary>
	private void attackRealTarget(int damage)
	{
		if (!(_aiCurrentTarget != null))
		{
			return;
		}
		// A target without s_CardParams is treated as an NPC. Its life is reduced, and a tower
		// strike visual is requested with false as the first argument.
		if (_aiCurrentTarget.GetComponent(typeof(s_CardParams)) == null)
		{
			((s_NpcParams)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).life_CUR = ((s_NpcParams)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).life_CUR - damage;
			// Card targets trigger no visual message from here.
			Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", new UnityScript.Lang.Array(new object[] { false, _aiCurrentTarget }));
		}
		else if (((s_CardParams)_aiCurrentTarget.GetComponent(typeof(s_CardParams))).isPaling)
		{
			((s_CardParams)((s_CardParams)_aiCurrentTarget.GetComponent(typeof(s_CardParams))).palingGO.GetComponent(typeof(s_CardParams))).life_CUR = ((s_CardParams)((s_CardParams)_aiCurrentTarget.GetComponent(typeof(s_CardParams))).palingGO.GetComponent(typeof(s_CardParams))).life_CUR - damage;
		}
		else
		{
			((s_CardParams)_aiCurrentTarget.GetComponent(typeof(s_CardParams))).life_CUR = ((s_CardParams)_aiCurrentTarget.GetComponent(typeof(s_CardParams))).life_CUR - damage;
		}
	}

	/// <summary>
	/// Timed freeze from a spell. Dead or missing units are ignored.
	/// </summary>
	public virtual IEnumerator s_AI_npc_Paratrooper_SPELL_spellfreezing(System.Collections.Hashtable spellhash)
	{
		if ((bool)gameObject && !((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
		{
			isFreezed = true;
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isFrozen = true;
			UnityEngine.GameObject spellEff2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_spellfreezing"), transform.position, UnityEngine.Quaternion.identity);
			spellEff2.transform.parent = Global.TraverseHierarchy(transform, "HITPOINT").transform;
			spellEff2.transform.localPosition = UnityEngine.Vector3.zero;
			spellEff2.transform.localEulerAngles = UnityEngine.Vector3.zero;
			spellEff2.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			// Saved so the walk animation speed can be restored when the freeze ends.
			float walkAnimationSpeed = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).walkAnimationSpeed;
			// Animation is stopped only outside the jump. A mid-jump freeze is stopped by the jump
			// coroutine when it lands.
			if ((isFirstTowerHasBeenJumpedFlag && isFirstTowerHasBeenJumped) || (!isFirstTowerHasBeenJumpedFlag && !isFirstTowerHasBeenJumped))
			{
				((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setSpeedForAnimations(0f);
			}
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = false;
			s_AI_npc_Paratrooper_command_StopBeAutomaticBoy();
			iTween.Stop(gameObject);
			// The duration is read as a string and parsed with the invariant culture, so "2.5"
			// means 2.5 s in every locale.
			object duration = spellhash["duration"];
			if (!(duration is string))
			{
				duration = RuntimeServices.Coerce(duration, typeof(string));
			}
			yield return new UnityEngine.WaitForSeconds(float.Parse((string)duration, (IFormatProvider)CultureInfo.InvariantCulture));
			// A sleeping unit stays still. Sleep also keeps isFreezed set and automatic mode off.
			if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isSlept)
			{
				((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = true;
			}
			if (gameObject != null)
			{
				if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isSlept)
				{
					isFreezed = false;
				}
				((s_NpcParams)GetComponent(typeof(s_NpcParams))).isFrozen = false;
				// While paralysis is still running, animation and automatic mode are left for the
				// paralysis handler to restore.
				if (!isParalized)
				{
					((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setSpeedForAnimations(walkAnimationSpeed);
					if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isSlept)
					{
						s_AI_npc_Paratrooper_command_BeginBeAutomaticBoy();
					}
				}
			}
			if (spellEff2 != null)
			{
				Global.TurnOffEmittersHierarchy(spellEff2.transform);
			}
			if (spellEff2 != null)
			{
				// The freeze effect fades and is removed by WaiterDestroyer after 10.
				Global.WaiterDestroyer(spellEff2, 10);
			}
		}
	}

	/// <summary>
	/// Paralysis. The unit is lifted, held, and then released. The local duration starts at 1 s,
	/// may be extended by the equipment's hard-data entry, and is replaced by the spell's own
	/// duration when one is given as a string.
	/// </summary>
	public virtual IEnumerator s_AI_npc_Paratrooper_SPELL_spellparalizing(System.Collections.Hashtable spellhash)
	{
		float paralizeEndTime = 1f;
		if (_EquipmentSK._magike_UNDERWATER_FORSMALLSPELLS != string.Empty)
		{
			if (((System.Collections.Hashtable)Global._hardData[Global.getfromGROUPBYname("combat", _EquipmentSK._magike_UNDERWATER_FORSMALLSPELLS)])["chlrmg"] != null)
			{
				// The extension never shortens the time. A result at or below the 1 s base keeps
				// the base.
				float extendedTime = Global.addPercentOfNumber(paralizeEndTime, float.Parse(((System.Collections.Hashtable)Global._hardData[Global.getfromGROUPBYname("combat", _EquipmentSK._magike_UNDERWATER_FORSMALLSPELLS)])["chlrmg"].ToString()));
				if (extendedTime <= paralizeEndTime)
				{
					extendedTime = paralizeEndTime;
				}
				paralizeEndTime = extendedTime;
			}
			if (((System.Collections.Hashtable)Global._hardData[Global.getfromGROUPBYname("combat", _EquipmentSK._magike_UNDERWATER_FORSMALLSPELLS)])["chsprs"] != null)
			{
				if (!((IList)paralizePull).Contains("s_AI_npc_rw_Spider"))
				{
					StartCoroutine_Auto(someShaded(true));
					paralizePull.Push("s_AI_npc_rw_Spider");
				}
			}
		}
		// A string duration overrides everything above. Non-string values keep the computed time.
		if (spellhash["duration"] is string)
		{
			paralizeEndTime = float.Parse((string)spellhash["duration"], (IFormatProvider)CultureInfo.InvariantCulture);
		}
		// Emerald carriers are not paralysed at all.
		if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isEmerald)
		{
			if (gameObject != null)
			{
				((System.Collections.Hashtable)Global._mobs[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()])[gameObject.name] = Global.cloneHashtable((System.Collections.Hashtable)((System.Collections.Hashtable)Global._mobs[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()])[gameObject.name]);
				((System.Collections.Hashtable)((System.Collections.Hashtable)Global._mobs[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()])[gameObject.name])["par"] = false;
				((System.Collections.Hashtable)((System.Collections.Hashtable)Global._mobs[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()])[gameObject.name])["lotpar"] = false;
			}
			// Paralysis also counts as frozen, so hits, shots and freeze-end code see the unit as
			// frozen.
			isParalized = true;
			isFreezed = true;
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isFrozen = true;
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = false;
			((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setIdleAnimation();
			iTween.Stop(gameObject);
			s_AI_npc_Paratrooper_command_StopBeAutomaticBoy();
			UnityEngine.GameObject spellEff2 = null;
			if (gameObject != null)
			{
				// The duration value is also used as the effect's spawn height and, in the loop
				// below, as the hover target.
				spellEff2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_spellparalizing", typeof(UnityEngine.GameObject)), new UnityEngine.Vector3(transform.position.x, paralizeEndTime, transform.position.z), UnityEngine.Quaternion.identity);
				spellEff2.transform.parent = Global.TraverseHierarchy(transform, "HITPOINT").transform;
				spellEff2.transform.localPosition = UnityEngine.Vector3.zero;
				spellEff2.transform.localEulerAngles = UnityEngine.Vector3.zero;
				spellEff2.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
				Global.TurnOffEmittersHierarchy(spellEff2.transform);
				// hover_Y closes half the remaining gap each frame. Example: from 0 toward 2, it
				// takes the values 0, 1, 1.5, 1.75, and so on until it reaches 2.
				for (float i = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).hover_Y; i < paralizeEndTime; i = UnityEngine.Mathf.Lerp(i, paralizeEndTime, 0.5f))
				{
					yield return new UnityEngine.WaitForEndOfFrame();
					if (null != gameObject)
					{
						((s_NpcParams)GetComponent(typeof(s_NpcParams))).hover_Y = i;
					}
				}
				// Emitting starts once the lift ends, and the entry's "par" is set true.
				Global._p_StartPsEmitting(spellEff2);
				if (gameObject != null)
				{
					((System.Collections.Hashtable)Global._mobs[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()])[gameObject.name] = Global.cloneHashtable((System.Collections.Hashtable)((System.Collections.Hashtable)Global._mobs[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()])[gameObject.name]);
					((System.Collections.Hashtable)((System.Collections.Hashtable)Global._mobs[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()])[gameObject.name])["par"] = true;
				}
				// Holds for the full duration and then sets "lotpar", then counts the same
				// duration down frame by frame. A 2 s paralysis therefore lasts about 4 s after
				// the lift.
				yield return new UnityEngine.WaitForSeconds(paralizeEndTime);
				if (gameObject != null)
				{
					((System.Collections.Hashtable)Global._mobs[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()])[gameObject.name] = Global.cloneHashtable((System.Collections.Hashtable)((System.Collections.Hashtable)Global._mobs[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()])[gameObject.name]);
					((System.Collections.Hashtable)((System.Collections.Hashtable)Global._mobs[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()])[gameObject.name])["lotpar"] = true;
				}
				while (paralizeEndTime > 0f)
				{
					yield return new UnityEngine.WaitForEndOfFrame();
					paralizeEndTime -= UnityEngine.Time.deltaTime;
				}
				// The entry is reset at the end: "par" and "lotpar" are cleared, and "st" is
				// restored from "st_const".
				if (gameObject != null)
				{
					((System.Collections.Hashtable)Global._mobs[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()])[gameObject.name] = Global.cloneHashtable((System.Collections.Hashtable)((System.Collections.Hashtable)Global._mobs[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()])[gameObject.name]);
					((System.Collections.Hashtable)((System.Collections.Hashtable)Global._mobs[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()])[gameObject.name])["par"] = false;
					((System.Collections.Hashtable)((System.Collections.Hashtable)Global._mobs[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()])[gameObject.name])["lotpar"] = false;
					((System.Collections.Hashtable)((System.Collections.Hashtable)Global._mobs[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()])[gameObject.name])["st"] = ((System.Collections.Hashtable)((System.Collections.Hashtable)Global._mobs[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()])[gameObject.name])["st_const"];
				}
				if (null != spellEff2)
				{
					Global.TurnOffEmittersHierarchy(spellEff2.transform);
				}
				if (null != spellEff2)
				{
					Global.WaiterDestroyer(spellEff2, 10);
				}
			}
			// Paralysis ends unconditionally. isFreezed is cleared only while the unit's
			// GameObject still exists.
			isParalized = false;
			if (gameObject != null)
			{
				isFreezed = false;
			}
			else if (spellEff2 != null)
			{
				Global.TurnOffEmittersHierarchy(spellEff2.transform);
			}
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isFrozen = false;
			((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setIdleAnimation();
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = true;
			Global._playSound(gameObject, "spells_spellparalizing");
			s_AI_npc_Paratrooper_command_BeginBeAutomaticBoy();
		}
	}

	private IEnumerator someShaded(bool isShaded)
	{
		yield break;
	}

	/// <summary>
	/// Laser freeze. The "lslrstk" list of the unit's entry in Global._mobs keeps this class's name
	/// once a laser has frozen it, so it is frozen only once. Durations under 0.2 s are ignored.
	/// </summary>
	public virtual IEnumerator s_AI_npc_Paratrooper_TOWER_somefreeze_from_laser(float duration)
	{
		// The list is copied before pushing, and the copy is stored back.
		UnityScript.Lang.Array someUniqStackOfFreezing = new UnityScript.Lang.Array((System.Collections.IEnumerable)((System.Collections.Hashtable)((System.Collections.Hashtable)Global._mobs[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()])[gameObject.name])["lslrstk"]);
		// A duration below 0.2 s, or an earlier laser freeze on this unit, leaves the unit
		// untouched.
		if (!((IList)someUniqStackOfFreezing).Contains("s_AI_npc_rw_Paratrooper") && duration >= 0.2f)
		{
			someUniqStackOfFreezing.Push("s_AI_npc_rw_Paratrooper");
			((System.Collections.Hashtable)((System.Collections.Hashtable)Global._mobs[((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString()])[gameObject.name])["lslrstk"] = someUniqStackOfFreezing;
			// Past this point the freeze matches the spell freeze, but the duration comes straight
			// from the argument.
			if ((bool)gameObject && !((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
			{
				isFreezed = true;
				((s_NpcParams)GetComponent(typeof(s_NpcParams))).isFrozen = true;
				float walkAnimationSpeed = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).walkAnimationSpeed;
				// Same jump rule as the spell freeze: a mid-jump unit keeps its animation until it
				// lands.
				if ((isFirstTowerHasBeenJumpedFlag && isFirstTowerHasBeenJumped) || (!isFirstTowerHasBeenJumpedFlag && !isFirstTowerHasBeenJumped))
				{
					((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setSpeedForAnimations(0f);
				}
				((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = false;
				s_AI_npc_Paratrooper_command_StopBeAutomaticBoy();
				iTween.Stop(gameObject);
				// During the wait isMoving stays false, so state-machine passes started by other
				// code do not step.
				yield return new UnityEngine.WaitForSeconds(duration);
				if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isSlept)
				{
					((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = true;
				}
				// If the unit was destroyed during the wait, nothing is restored.
				if (!(gameObject != null))
				{
					yield break;
				}
				if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isSlept)
				{
					isFreezed = false;
				}
				((s_NpcParams)GetComponent(typeof(s_NpcParams))).isFrozen = false;
				// Paralysis still running keeps the animation speed and automatic mode untouched.
				if (!isParalized)
				{
					((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setSpeedForAnimations(walkAnimationSpeed);
					if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isSlept)
					{
						s_AI_npc_Paratrooper_command_BeginBeAutomaticBoy();
					}
				}
			}
		}
		yield return null;
	}

	/// <summary>
	/// Madness turns the unit around for good. It is ignored if the unit is gone, dead or already
	/// maddened.
	/// </summary>
	public virtual void s_AI_npc_Paratrooper_SPELL_spellmadness()
	{
		if (!(gameObject != null) || ((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead || ((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMadness)
		{
			return;
		}
		((s_NpcParams)GetComponent(typeof(s_NpcParams))).isForwardGoing = false;
		if (!(gameObject != null) || ((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
		{
			return;
		}
		((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMadness = true;
		if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isCastedBySomeOne)
		{
			// Loot is requested now, unless the unit was cast by someone, because death will not
			// request it again.
			Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_dropSomething", new UnityScript.Lang.Array(((s_NpcParams)GetComponent(typeof(s_NpcParams))).label, gameObject.transform.position, ((s_NpcParams)GetComponent(typeof(s_NpcParams))).row));
		}
		// A carried emerald is dropped before the unit turns back.
		dropEmeraldIfAny();
		// A frozen or paralysed unit only turns around. The tween would be stopped by the freeze
		// anyway.
		if (isFreezed || isParalized)
		{
			makeLookBackward();
		}
		else
		{
			makeStepBackward();
		}
	}

	public virtual void Main()
	{
	}
}
