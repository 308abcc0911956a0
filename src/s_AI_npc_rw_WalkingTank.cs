/*
 * Runs a walking-tank enemy on a grid of rows and cells. While automatic mode is on, Update starts
 * aiStateMashine on a short timer. Each tick refreshes the unit's cells, picks a target, then
 * walks toward it, fires a timed three-barrel attack, advances toward the emerald castle, carries
 * an emerald back, or leaves the field past the rear edge. The steps share state through the
 * unit's s_NpcParams (row, cellForward, isMoving, isForwardGoing, life) and the Global tables
 * _mobs, _towers, _traps and _battleEmeralds. After losing enough health the tank spawns helper
 * units and crushes units in its path; hit, hand-drop, freeze and laser-slow coroutines pause and
 * resume the automatic loop.
 */
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public partial class s_AI_npc_rw_WalkingTank : s_AI_npc_rw_EmeraldCarrier
{
	/// <summary>
	/// Cleared when an attack starts. Update sets it back once speedAttack plus the attack clip
	/// length has passed since creatureCanAttackTime.
	/// </summary>
	public bool creatureCanAttack = true;
	
	/// <summary>
	/// Time the current attack cooldown began; Update compares it against speedAttack plus the
	/// attack clip length.
	/// </summary>
	private float creatureCanAttackTime;
	
	/// <summary>
	/// Last time pushOffAnyTrick ran; Update limits trap checks to one every 0.2 seconds.
	/// </summary>
	private float pushoffTricksTime;
	
	/// <summary>
	/// Lower bound for the random delay between AI ticks. With both bounds at 0.2 the delay is
	/// always 0.2 seconds.
	/// </summary>
	public float automaticMashineIntervalMin = 0.2f;

	/// <summary>
	/// Upper bound of the same Random.Range; raising it spreads ticks out so several tanks do not
	/// act on the same frame.
	/// </summary>
	public float automaticMashineIntervalMax = 0.2f;

	/// <summary>
	/// Gates everything in Update after the health checks: trap push-off, AI ticks and the attack
	/// cooldown reset. Hit, hand-drop and freeze coroutines switch it off while they play.
	/// </summary>
	private bool isAutomaticMode = false;

	/// <summary>
	/// Start of the current tick interval; reset whenever a tick fires or automatic mode is
	/// toggled, so the next tick waits a full interval.
	/// </summary>
	private float lastAutomaticMashineTime;

	/// <summary>
	/// Delay chosen for the current interval; rerolled on entering automatic mode and at the end of
	/// every tick.
	/// </summary>
	private float automaticMashineIntervalReal;
	
	/// <summary>
	/// Target chosen by the most recent tick. The attack coroutine reads it, and later ticks can
	/// replace it while an attack is in flight.
	/// </summary>
	private GameObject _aiCurrentTarget;
	
	/// <summary>
	/// Last health check time; Update checks health and the cast threshold at most every 0.2
	/// seconds.
	/// </summary>
	private float deathCheckTime;
	
	/// <summary>
	/// Set false for good when the hand-drop coroutine runs; nothing here sets it back.
	/// </summary>
	public bool hasHand = true;
	
	/// <summary>
	/// True while the hand-drop animation plays. It blocks new attacks, hit reactions and Update's
	/// AI section.
	/// </summary>
	public bool isDroppingHand = false;
	
	/// <summary>
	/// Blocks attacks and hit reactions and keeps coroutines from restoring movement. The freeze
	/// spell and the laser slow both set it.
	/// </summary>
	public bool isFreezed = false;
	
	/// <summary>
	/// Checked alongside isFreezed everywhere; in this class it is only ever cleared, by
	/// getToDeath.
	/// </summary>
	public bool isParalized = false;
	
	/// <summary>
	/// Prevents hit reactions from overlapping; stays true until the full hit sequence, including
	/// its trailing 0.7 second wait, has finished.
	/// </summary>
	public bool isUnderStrike = false;
	
	/// <summary>
	/// Only its length is read. When it is non-empty, hit and hand-drop waits are stretched by
	/// Global._icetower_percentslowage.
	/// </summary>
	public Array someFreezeStack = new Array();
	
	//mushroom abilities
	
	private Shader someShader;
	
	/// <summary>
	/// Percent of maximum health that must be lost before castMobs runs. Example: life_MAX 1000 and
	/// 50 give a threshold of 1000 - 500 = 500, so the cast fires once life_CUR drops to 500 or
	/// below.
	/// </summary>
	public float healthpercentcrazy = 50;

	/// <summary>
	/// Set once when the health threshold is crossed. From then on ticks skip the targeting branch,
	/// and every cell refresh calls killAllOnTheWay instead.
	/// </summary>
	public bool _is_mobs_casted = false;
	/// <summary>
	/// Read by name through GetProperty in the hit reaction; while true, incoming hit reactions are
	/// skipped entirely.
	/// </summary>
	public bool _is_shield_enabled = false;
	/// <summary>
	/// Update's AI section returns early while this is true.
	/// </summary>
	private bool _isMushroomCastingRightNow = false;

	/// <summary>
	/// Five helper slots, indexed like the keys "0" to "4" of _offset_mushroom. A null slot or a
	/// dead unit marks the slot for refilling.
	/// </summary>
	private Array _mushrooms = new Array(5);
	
	private float paralizeEndTime;
	
	private Array paralizePull = new Array();

	//mushroom abilities
	
	//test
	
	private GameObject test_tile1;
	/// <summary>
	/// Holds, with test_tile1, the markers drawn under cellForward and cellBackward. Each tick
	/// destroys the previous pair before drawing a new one, and getToDeath removes the last pair.
	/// </summary>
	private GameObject test_tile2;
	
	//test
	
	
	private bool isAnimationStarted = false;
	
	
	/// <summary>
	/// Spawn offsets for the helper slots: x is added to the row and y to cellForward. Keys are
	/// strings because castMobs looks them up with ff.ToString(). Example: tank at row 2, cell 5
	/// puts slot "1" (-1,1) at row 1, cell 6.
	/// </summary>
	private Hashtable _offset_mushroom = new Hashtable
	{
		{ "0", new Vector2(-1,0) },
		{ "1", new Vector2(-1,1) },
		{ "2", new Vector2(0,1) },
		{ "3", new Vector2(1,1) },
		{ "4", new Vector2(1,0) }
	};
	
	/// <summary>
	/// Runs one tick right away and restarts the interval clock, so Update does not start a second
	/// tick on the next frame.
	/// </summary>
	public void s_AI_npc_command_runAutomaticForce()
	{
		StartCoroutine(aiStateMashine());
		lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// Rerolls the tick delay before enabling automatic mode, so the first tick comes one fresh
	/// interval after this call.
	/// </summary>
	public void s_AI_npc_WalkingTank_command_BeginBeAutomaticBoy()
	{
		automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
		isAutomaticMode = true;
		lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// Also resets the clock, so re-enabling automatic mode later does not fire a tick immediately
	/// because of stale time.
	/// </summary>
	public void s_AI_npc_WalkingTank_command_StopBeAutomaticBoy()
	{
		isAutomaticMode = false;
		lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// One AI decision. The branches are tried in order: a target in reach, a mad unit retreating,
	/// forward steps up to cell 8, an emerald beyond cell 8, walking to the castle, retreating, and
	/// leaving the field at cell -4 or below. Most branches move only when isMoving is already
	/// true, so hit, freeze and attack pauses are respected.
	/// </summary>
	private IEnumerator aiStateMashine()
	{
		// During the tutorial pause the tween is stopped again every frame, and the tick continues
		// once the pause lifts.
		while (Global._tutorial_battle_stop)
		{
			iTween.Stop(gameObject);
			yield return null;
		}

		// Checked after the pause because the unit may have died while waiting.
		if (gameObject.GetComponent<s_NpcParams>().isDead)
		{
			yield break;
		}

		// Cells are refreshed before targeting so the cell thresholds below use the current
		// position. This call can also pick up an emerald and turn the unit around.
		calculateCurrentCells();


		if (test_tile1 != null)
		UnityEngine.Object.DestroyImmediate(test_tile1.gameObject);
		if (test_tile2 != null)
		UnityEngine.Object.DestroyImmediate(test_tile2.gameObject);
		test_tile1 = Global.testDrawTileUnderNpc(gameObject.GetComponent<s_NpcParams>().row, gameObject.GetComponent<s_NpcParams>().cellForward);
		test_tile2 = Global.testDrawTileUnderNpc(gameObject.GetComponent<s_NpcParams>().row, gameObject.GetComponent<s_NpcParams>().cellBackward);

		// Returns null whenever cellForward is below 0, so units at the rear edge never fight.
		_aiCurrentTarget = getOnDistanceEnemyForDamaging();

		if (_aiCurrentTarget != null && !_is_mobs_casted)
		{
			// Distance is measured from the body center shifted by xcenteroffset: minus when going
			// forward, plus when going back, the same sign rule calculateCurrentCells uses. Since
			// && binds tighter than ||, this reads "too far while forward, or too far while
			// backward".
			if (Vector3.Distance(_aiCurrentTarget.transform.position, new Vector3(gameObject.transform.position.x - gameObject.GetComponent<s_NpcParams>().xcenteroffset, gameObject.transform.position.y, gameObject.transform.position.z)) > gameObject.GetComponent<s_NpcParams>().distanceAttack && gameObject.GetComponent<s_NpcParams>().isForwardGoing || Vector3.Distance(_aiCurrentTarget.transform.position, new Vector3(gameObject.transform.position.x + gameObject.GetComponent<s_NpcParams>().xcenteroffset, gameObject.transform.position.y, gameObject.transform.position.z)) > gameObject.GetComponent<s_NpcParams>().distanceAttack && !gameObject.GetComponent<s_NpcParams>().isForwardGoing)
			{
				// Walks toward the target only if still allowed to move; a paused unit just keeps
				// standing.
				if (gameObject.GetComponent<s_NpcParams>().isMoving)
				{
					makeStepToAttackingTarget();
				}
			}
			else if (creatureCanAttack && !isDroppingHand && gameObject.GetComponent<s_NpcParams>().isMoving)
			{
				// In reach and off cooldown: stop walking, start the cooldown clock, clear the
				// attack flag so later ticks cannot start a second volley, then launch the attack.
				iTween.Stop(gameObject);
				creatureCanAttackTime = Time.time;
				creatureCanAttack = false;
				StartCoroutine(s_AI_npc_WalkingTank_command_makeDamageForCurrentTarget());
			}
			else
			{
				// In reach but cooling down or dropping the hand: stand still until a later tick
				// can attack.
				iTween.Stop(gameObject);
			}
		}
		else if (gameObject.GetComponent<s_NpcParams>().cellForward > -4 && gameObject.GetComponent<s_NpcParams>().isMadness && !gameObject.GetComponent<s_NpcParams>().isForwardGoing)
		{
			// Reached only with no target or after casting. A mad unit heading back keeps stepping
			// backward while cellForward is above -4.
			if (gameObject.GetComponent<s_NpcParams>().isMoving)
			{
				makeStepBackward();
			}
		}
		else if (gameObject.GetComponent<s_NpcParams>().cellForward <= 8 && gameObject.GetComponent<s_NpcParams>().isForwardGoing)
		{
			// Forward-going units advance tile by tile through cell 8; past that the emerald and
			// castle branches take over.
			if (gameObject.GetComponent<s_NpcParams>().isMoving)
			{
				makeStepForward();
			}
		}
		else if (Global._battleEmeralds.ContainsKey(gameObject.GetComponent<s_NpcParams>().row.ToString()) && RuntimeServices.ToBool((Global._battleEmeralds[gameObject.GetComponent<s_NpcParams>().row.ToString()] as Hashtable)["exists"]) && gameObject.GetComponent<s_NpcParams>().cellForward > 8)
		{
			// The ContainsKey check comes first so the Hashtable cast is never made on a missing
			// row.
			if (gameObject.GetComponent<s_NpcParams>().isMoving)
			{
				makeEmeraldOnTopOfMob();
			}
		}
		else if (gameObject.GetComponent<s_NpcParams>().isForwardGoing)
		{
			if (gameObject.GetComponent<s_NpcParams>().isMoving)
			{
				// Forward-going past cell 8 with no emerald left in the row: head for the castle
				// point.
				makeStepForwardToEmeraldCastle();
			}
		}
		else if (gameObject.GetComponent<s_NpcParams>().cellForward > -4 && !gameObject.GetComponent<s_NpcParams>().isForwardGoing)
		{
			if (gameObject.GetComponent<s_NpcParams>().isMoving)
			{
				// Ordinary retreat for backward-going units that have not yet reached cell -4.
				makeStepBackward();
			}
		}
		else if (gameObject.GetComponent<s_NpcParams>().cellForward <= -4 && !gameObject.GetComponent<s_NpcParams>().isForwardGoing)
		{
			// At cell -4 or below while heading back, the unit leaves the field. It clears the
			// row's onthefield flag if it carries an emerald, stops, is marked dead, is destroyed
			// and is removed from _mobs. Unity defers Destroy to the end of the frame, so the
			// component is still readable on the removal line.
			if (gameObject.GetComponent<s_NpcParams>().isEmerald)
			{
				(Global._battleEmeralds[gameObject.GetComponent<s_NpcParams>().row.ToString()] as Hashtable)["onthefield"] = false;
			}

			gameObject.GetComponent<s_NpcParams>().isMoving = false;

			iTween.Stop(gameObject);


			gameObject.GetComponent<s_NpcParams>().isDead = true;
			UnityEngine.Object.Destroy(gameObject);
			(Global._mobs[gameObject.GetComponent<s_NpcParams>().row.ToString()] as Hashtable).Remove(gameObject.name);
		}

		// Runs after whichever branch was taken. An emerald carrier heading back at cell -1 or
		// below clears the row's onthefield flag.
		if (gameObject.GetComponent<s_NpcParams>().cellForward <= -1 && !gameObject.GetComponent<s_NpcParams>().isForwardGoing && RuntimeServices.ToBool((Global._battleEmeralds[gameObject.GetComponent<s_NpcParams>().row.ToString()] as Hashtable)["onthefield"]) && gameObject.GetComponent<s_NpcParams>().isEmerald)
		{
			(Global._battleEmeralds[gameObject.GetComponent<s_NpcParams>().row.ToString()] as Hashtable)["onthefield"] = false;
		}



		// Rerolled every tick so consecutive intervals vary within the min–max range.
		automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
	}
	
	/// <summary>
	/// Tweens straight to the target's current position in time = distance / walkSpeed. Example: 6
	/// units at walkSpeed 2 gives a 3 second linear tween. The old tween is stopped first so MoveTo
	/// calls do not stack, and each later tick re-aims at the target's new position.
	/// </summary>
	private void makeStepToAttackingTarget()
	{
		gameObject.GetComponent<s_NpcParams>().isMoving = true;

		iTween.Stop(gameObject);

		Vector3    targettrans = _aiCurrentTarget.transform.position;

		float    timeParam = Vector3.Distance(targettrans, gameObject.transform.position);

		// Looks at the target at the unit's own height so the body turns without tilting.
		gameObject.transform.LookAt(new Vector3(targettrans.x, gameObject.transform.position.y, targettrans.z));

		iTween.MoveTo(gameObject, new Hashtable { {"x", targettrans.x}, {"y", targettrans.y}, {"z", targettrans.z}, {"time", (timeParam * 1 / (gameObject.GetComponent<s_NpcParams>().walkSpeed * 1.0f))}, {"delay", 0}, {"easetype", "linear"} });

		// Keeps a walk animation from replacing the death animation.
		if (!gameObject.GetComponent<s_NpcParams>().isDead)
		{
			gameObject.GetComponent<s_CreatureAnimationController>().setWalkAnimation();
		}
	}
	
	/// <summary>
	/// If the row's emerald is on the field, that emerald is used up: the flag is cleared, the time
	/// is recorded, the explode message is sent, and the unit does not move on this tick. Otherwise
	/// the unit walks to a fixed castle point and, after a grace period, triggers the battle loss.
	/// </summary>
	private void makeStepForwardToEmeraldCastle()
	{
		Vector3    castleVaseTrans = default(Vector3);

		if (RuntimeServices.ToBool((Global._battleEmeralds[gameObject.GetComponent<s_NpcParams>().row.ToString()] as Hashtable)["onthefield"]))
		{
			// This timestamp starts the 4 second grace period checked below, so an explosion
			// postpones the loss.
			Global._letNotLooseBattleTime = Time.time;
			(Global._battleEmeralds[gameObject.GetComponent<s_NpcParams>().row.ToString()] as Hashtable)["onthefield"] = false;
			Global.globalBus.SendMessage("c_GameController_Battle_command_LetEmeraldExplodeOnBattleRow", gameObject.GetComponent<s_NpcParams>().row);

		}
		else
		{
			gameObject.GetComponent<s_NpcParams>().isMoving = true;
			iTween.Stop(gameObject);
			castleVaseTrans = new Vector3(-7.9429846f, 0, 15.65416f);
			// Tween duration is distance / walkSpeed, as in the other movement steps.
			float    timeParams = Vector3.Distance(castleVaseTrans, gameObject.transform.position);
			gameObject.transform.LookAt(new Vector3(castleVaseTrans.x, gameObject.transform.position.y, castleVaseTrans.z));
			iTween.MoveTo(gameObject, new Hashtable { {"x", castleVaseTrans.x}, {"y", castleVaseTrans.y}, {"z", castleVaseTrans.z}, {"time", (timeParams * 1 / (gameObject.GetComponent<s_NpcParams>().walkSpeed * 1.0f))}, {"delay", 0}, {"easetype", "linear"} });

			if (!gameObject.GetComponent<s_NpcParams>().isDead)
			{
				gameObject.GetComponent<s_CreatureAnimationController>().setWalkAnimation();
			}

			// Example: emerald exploded at t = 10; a tick at t = 12 sends nothing, and a tick at t
			// = 14.2 sends the loss message. It repeats on each tick until
			// Global._isFadeDownCounterForLooseBattleGame becomes true.
			if (!Global._isFadeDownCounterForLooseBattleGame && (Time.time - Global._letNotLooseBattleTime > 4))
			{
				Global.globalBus.SendMessage("c_GameController_Battle_command_LetLooseBattleGame");
			}

		}
	}
	
	/// <summary>
	/// Tweens to the centre of the tile one cell ahead, in time = distance / walkSpeed. Example:
	/// row 3, cell 4, not scared targets tile (3,5).
	/// </summary>
	private void makeStepForward()
	{
		gameObject.GetComponent<s_NpcParams>().isMoving = true;
		iTween.Stop(gameObject);
		var    paramRow = gameObject.GetComponent<s_NpcParams>().row;
		var    paramCell = gameObject.GetComponent<s_NpcParams>().cellForward;

		int    inform = default(int);
		// A scared unit targets its own tile, so it only re-centres instead of advancing.
		if (gameObject.GetComponent<s_NpcParams>().isScared)
		{
			inform = 0;
		}
		else
		{
			inform = 1;
		}

		Vector3    newpos = Global.getVector3OfTileByRowCol(paramRow, paramCell + inform, false, false);

		float    timeParam = Vector3.Distance(newpos, gameObject.transform.position);

		gameObject.transform.LookAt(new Vector3(newpos.x, gameObject.transform.position.y, newpos.z));


		iTween.MoveTo(gameObject, new Hashtable { {"x", newpos.x}, {"y", newpos.y}, {"z", newpos.z}, {"time", (timeParam * 1 / (gameObject.GetComponent<s_NpcParams>().walkSpeed * 1.0f))}, {"delay", 0}, {"easetype", "linear"} });

		if (!gameObject.GetComponent<s_NpcParams>().isDead)
		{
			gameObject.GetComponent<s_CreatureAnimationController>().setWalkAnimation();
		}
	}
	/// <summary>
	/// Turns the unit toward the tile behind it, or toward its own tile when scared, without
	/// starting any movement.
	/// </summary>
	private void makeLookBackward()
	{
		var    paramRow = gameObject.GetComponent<s_NpcParams>().row;
		var    paramCell = gameObject.GetComponent<s_NpcParams>().cellForward;

		int    inform = default(int);
		if (gameObject.GetComponent<s_NpcParams>().isScared)
		{
			inform = 0;
		}
		else
		{
			inform = 1;
		}
		Vector3    newpos = Global.getVector3OfTileByRowCol(paramRow, paramCell - inform, false, false);
		float    timeParam = Vector3.Distance(newpos, gameObject.transform.position);



		gameObject.transform.LookAt(new Vector3(newpos.x, gameObject.transform.position.y, newpos.z));
	}
	
	
	
	/// <summary>
	/// Mirror of makeStepForward, using cellForward - 1 (or the same cell when scared) and the same
	/// duration formula.
	/// </summary>
	private void makeStepBackward()
	{
		gameObject.GetComponent<s_NpcParams>().isMoving = true;
		iTween.Stop(gameObject);
		var    paramRow = gameObject.GetComponent<s_NpcParams>().row;
		var    paramCell = gameObject.GetComponent<s_NpcParams>().cellForward;

		int    inform = default(int);
		if (gameObject.GetComponent<s_NpcParams>().isScared)
		{
			inform = 0;
		}
		else
		{
			inform = 1;
		}
		Vector3    newpos = Global.getVector3OfTileByRowCol(paramRow, paramCell - inform, false, false);
		float    timeParam = Vector3.Distance(newpos, gameObject.transform.position);

		gameObject.transform.LookAt(new Vector3(newpos.x, gameObject.transform.position.y, newpos.z));

		iTween.MoveTo(gameObject, new Hashtable { {"x", newpos.x}, {"y", newpos.y}, {"z", newpos.z}, {"time", (timeParam * 1 / (gameObject.GetComponent<s_NpcParams>().walkSpeed * 1.0f))}, {"delay", 0}, {"easetype", "linear"} });

		if (!gameObject.GetComponent<s_NpcParams>().isDead)
		{
			gameObject.GetComponent<s_CreatureAnimationController>().setWalkAnimation();
		}
	}
	
	
	/// <summary>
	/// Derives the current cell from the position shifted by xcenteroffset, subtracting when going
	/// forward and adding when going back. Example: x = 10 and offset 1.5 samples x = 8.5 going
	/// forward and 11.5 going back. When the cell changes, the old cell becomes cellBackward and
	/// emerald bottles in the new cell are checked.
	/// </summary>
	private void calculateCurrentCells()
	{

		var    cellByPosition = Global.getCellByVector3(new Vector3(gameObject.transform.position.x - gameObject.GetComponent<s_NpcParams>().xcenteroffset * (gameObject.GetComponent<s_NpcParams>().isForwardGoing ? 1 : -1), gameObject.transform.position.y, gameObject.transform.position.z), false);

		if (cellByPosition != gameObject.GetComponent<s_NpcParams>().cellForward)
		{
			gameObject.GetComponent<s_NpcParams>().cellBackward = gameObject.GetComponent<s_NpcParams>().cellForward;


			// Null bottle entries are skipped. A bottle matches only when both its cell and its
			// row equal this unit's.
			for (IEnumerator ff = UnityRuntimeServices.GetEnumerator(Global._battleEmeraldBotles); ff.MoveNext();)
			{
				DictionaryEntry ff_current = (DictionaryEntry)ff.Current;
				if (!RuntimeServices.EqualityOperator(ff_current.Value, null))
				{
					// Picking up a bottle turns the unit around, marks it as a carrier, attaches
					// an emerald model 6 units above it and destroys the bottle.
					if ((ff_current.Value as GameObject).transform.Find("mesh").GetComponent<s_EmeraldParams>().cell == cellByPosition && (ff_current.Value as GameObject).transform.Find("mesh").GetComponent<s_EmeraldParams>().row == gameObject.GetComponent<s_NpcParams>().row)
					{
						gameObject.GetComponent<s_NpcParams>().cellForward = cellByPosition;
						gameObject.GetComponent<s_NpcParams>().isForwardGoing = false;
						gameObject.GetComponent<s_NpcParams>().isEmerald = true;


						_someEmerald = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("common_emerald"), Vector3.zero, Quaternion.identity);
						_someEmerald.transform.parent = gameObject.transform;
						_someEmerald.transform.localPosition = new Vector3(0, 6, 0);


						gameObject.GetComponent<s_NpcParams>().cellForward = cellByPosition;
						UnityEngine.Object.Destroy(RuntimeServices.Coerce(ff_current.Value, typeof(UnityEngine.Object)) as UnityEngine.Object);

						UnityRuntimeServices.Update(ff, ff_current);
						// Stops after the first pickup. This skips the final cell assignment and
						// killAllOnTheWay for this refresh, and only one bottle is taken per cell
						// change.
						return; //need damn return

					}
				}
			}
		}
		// Stored even when the cell did not change, so cellBackward moves only on a real change.
		gameObject.GetComponent<s_NpcParams>().cellForward = cellByPosition;
		if (_is_mobs_casted)
		{
			// After the cast the tank crushes what stands in its current cell on every refresh,
			// about every tick.
			killAllOnTheWay();
		}
	}


	/// <summary>
	/// Deals 99999 damage through attackRealTarget to everything crushable in the tank's exact
	/// cell. The mob pass hits living mad units in the same row and cell at -1 or beyond, skipping
	/// this unit by name. The tower pass hits the tower stored under the "row_cell" key.
	/// </summary>
	private void killAllOnTheWay()
	{
		//MOBS KILLER BELOW - - - - - - -
		var hash = (Hashtable)Global._mobs[gameObject.GetComponent<s_NpcParams>().row.ToString()];
		for (IEnumerator mm = UnityRuntimeServices.GetEnumerator(hash); mm.MoveNext();)
		{
			DictionaryEntry mm_current = (DictionaryEntry)mm.Current;
			var mobGo = (mm_current.Value as Hashtable)["go"] as GameObject;
			// Entries whose "go" object is missing or already destroyed are passed over.
			if (mobGo != null)
			{
				var cell = mobGo.GetComponent<s_NpcParams>().cellForward;

				var isdead = mobGo.GetComponent<s_NpcParams>().isDead;

				var ismadness = mobGo.GetComponent<s_NpcParams>().isMadness;

				var name1 = mobGo.name;


				if (name1 != gameObject.name)
				{
					int    coef = 1;
					if (!gameObject.GetComponent<s_NpcParams>().isForwardGoing)
					{
						coef = -1;
					}


					if (!isdead)
					{
						if (ismadness)
						{
							//MADNESS MASKS ALIVE
							if (cell == gameObject.GetComponent<s_NpcParams>().cellForward && cell >= -1)
							{
								attackRealTarget(mobGo, 99999);
							}

						}
					}



				}
			}
			UnityRuntimeServices.Update(mm, mm_current);
		}
		
		//MOBS KILLER BELOW - - - - - - -

		//TRASH ON TOWERS KILLER BELOW - - - - - - -
		string _someIndexedCell = gameObject.GetComponent<s_NpcParams>().row.ToString()+"_"+gameObject.GetComponent<s_NpcParams>().cellForward;
		// Tower keys join row and cell with an underscore. Example: row 2, cell 7 gives "2_7".
		if (Global._towers.ContainsKey(_someIndexedCell))
		{

			GameObject _currentTowerGO = (Global._towers[_someIndexedCell] as Hashtable)["go"] as GameObject;
			if (_currentTowerGO != null)
			{

				// A tower is either a card object, whose s_CardParams.isDead decides, or an NPC
				// without card params, whose s_NpcParams.isDead decides. Objects with neither are
				// ignored.
				if (_currentTowerGO.GetComponent<s_CardParams>() == null)
				{
					if (_currentTowerGO.GetComponent<s_NpcParams>() != null)
					{
						if (!_currentTowerGO.GetComponent<s_NpcParams>().isDead)
						{

							attackRealTarget(_currentTowerGO, 99999);
						}
					}
				}
				else
				{
					if (!_currentTowerGO.GetComponent<s_CardParams>().isDead)
					{

						attackRealTarget(_currentTowerGO, 99999);
					}
				}

			}
		}
		//TRASH ON TOWERS KILLER BELOW - - - - - - -
	}
	
	/// <summary>
	/// Looks up a trap under the same "row_cell" key as the tank's current cell. If it is alive, by
	/// card params or else NPC params, a BrakeBuilding message is sent so the controller removes
	/// it.
	/// </summary>
	private void pushOffAnyTrick()
	{
		string _someIndexedCell = gameObject.GetComponent<s_NpcParams>().row.ToString()+"_"+gameObject.GetComponent<s_NpcParams>().cellForward;
		if (Global._traps.ContainsKey(_someIndexedCell))
		{

			GameObject _currentTrapGO = (Global._traps[_someIndexedCell] as Hashtable)["go"] as GameObject;
			if (_currentTrapGO != null)
			{

				if (_currentTrapGO.GetComponent<s_CardParams>() == null)
				{
					if (_currentTrapGO.GetComponent<s_NpcParams>() != null)
					{
						if (!_currentTrapGO.GetComponent<s_NpcParams>().isDead)
						{

							Global.globalBus.SendMessage("c_GameController_CardClassDistribution_command_BrakeBuilding", _currentTrapGO);
						}
					}
				}
				else
				{
					if (!_currentTrapGO.GetComponent<s_CardParams>().isDead)
					{

						Global.globalBus.SendMessage("c_GameController_CardClassDistribution_command_BrakeBuilding", _currentTrapGO);
					}
				}

			}
		}
	}





	/// <summary>
	/// While the tutorial pause is on, stops the tween and plays the idle attack clip once.
	/// isAnimationStarted is never cleared, so a later pause does not replay it. Otherwise, every
	/// 0.2 seconds it checks for death and the cast threshold, then runs trap push-off, ticks and
	/// the cooldown only in automatic mode.
	/// </summary>
	public void Update()
	{
		if (Global._tutorial_battle_stop)
		{
			if (!isAnimationStarted)
			{
				iTween.Stop(gameObject);
				isAnimationStarted = true;
				gameObject.GetComponent<s_CreatureAnimationController>().setIdleAttackAnimation();
			}
		}
		else
		{
			// getToDeath sets isDead immediately, so this return also keeps it from being started
			// twice.
			if (gameObject.GetComponent<s_NpcParams>().isDead)
			return;

			if (Time.time - deathCheckTime > 0.2f)
			{
				deathCheckTime = Time.time;
				if (gameObject.GetComponent<s_NpcParams>().life_CUR <= 0)
				{
					StartCoroutine(getToDeath());
				}
				// Threshold is life_MAX minus healthpercentcrazy percent of it; _is_mobs_casted
				// keeps the cast to a single time per unit.
				if (gameObject.GetComponent<s_NpcParams>().life_CUR <= gameObject.GetComponent<s_NpcParams>().life_MAX - (gameObject.GetComponent<s_NpcParams>().life_MAX * healthpercentcrazy * (1.0f) / 100) && !_is_mobs_casted)
				{
					_is_mobs_casted = true;
					castMobs();
				}
			}

			// Health checks above still run while the AI section is paused by hand drop, casting
			// or hit/freeze reactions.
			if (!isAutomaticMode || isDroppingHand || _isMushroomCastingRightNow)
			return;

			if (Time.time - pushoffTricksTime > 0.2f)
			{
				pushOffAnyTrick();
				pushoffTricksTime = Time.time;
			}

			// Example: interval 0.2 and last tick at t = 5.0 means the next tick starts on the
			// first frame after t = 5.2.
			if (Time.time - lastAutomaticMashineTime > automaticMashineIntervalReal)
			{
				StartCoroutine(aiStateMashine());
				lastAutomaticMashineTime = Time.time;
			}
			if (!creatureCanAttack)
			{
				// Example: speedAttack 1.5 and an attack clip of 1.0 second allow the next attack
				// 2.5 seconds after the previous one started.
				if (Time.time - creatureCanAttackTime > (gameObject.GetComponent<s_NpcParams>().speedAttack + gameObject.GetComponent<s_CreatureAnimationController>().animationt["attack"].length))
				{
					creatureCanAttack = true;
					creatureCanAttackTime = Time.time;
				}
			}
		}
	}


	/// <summary>
	/// Looks up "npcname:param", for example "paratrooper:health", in Global._configNPCS. It
	/// returns an empty string when the key is absent, and callers treat that as "keep the prefab
	/// default".
	/// </summary>
	private string _getConfigNpcsParamHelper(string npcname, string param)
	{
		if (Global._containskeys(Global._configNPCS, npcname + ":" + param, ":"))
		{
			return (string)RuntimeServices.Coerce(Global._getValueByKeys(Global._configNPCS, npcname + ":" + param, ":"), typeof(string));
		}
		else
		{
			return "";
		}
	}



	/// <summary>
	/// Stops the tank's current tween, then fills every empty or dead helper slot with a freshly
	/// spawned unit around the tank's row and cell.
	/// </summary>
	private void castMobs()
	{
		if (gameObject.GetComponent<s_NpcParams>().isDead)
		return;
		_isMushroomCastingRightNow = true;
		gameObject.GetComponent<s_NpcParams>().isMoving = false;
		iTween.Stop(gameObject);
		_isMushroomCastingRightNow = false;
		gameObject.GetComponent<s_NpcParams>().isMoving = true;

		// Five helper slots match the five offsets in _offset_mushroom. A slot is refilled only
		// when it is empty or its unit is dead.
		for (int ff = 0; ff < 5; ff++)
		{
			// The second half re-checks for null so the GameObject cast only runs on a filled
			// slot.
			if (RuntimeServices.EqualityOperator(_mushrooms[ff], null) || !RuntimeServices.EqualityOperator(_mushrooms[ff], null) && (_mushrooms[ff] as GameObject).GetComponent<s_NpcParams>().isDead)
			{
				Vector2 _pos = (Vector2)_offset_mushroom[ff.ToString()];

				// Example: slot 4 with offset (1,0) and the tank at row 2, cell 5 spawns at row 3,
				// cell 5.
				_mushrooms[ff] = createMushroom((int)(gameObject.GetComponent<s_NpcParams>().row + _pos.x), (int)(gameObject.GetComponent<s_NpcParams>().cellForward + _pos.y));
			}
		}
	}


	/// <summary>
	/// Instantiates a "npc_paratrooper" prefab on the given tile and applies each config override
	/// that exists. It then sets cells, reference speeds and freeze speeds, starts automatic mode
	/// through the global bus, and registers the unit in _mobs and the destroy group. Returns the
	/// new object so castMobs can track the slot.
	/// </summary>
	private GameObject createMushroom(int currentRow, int currentCell)
	{

		Vector3    _pos = Global.getVector3OfTileByRowCol(currentRow, currentCell, false, false);
		GameObject _gameObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("npc_paratrooper"), _pos, Quaternion.identity);
		_gameObject.GetComponent<s_NpcParams>().isCastedBySomeOne = true;

		//Health setup
		if (_getConfigNpcsParamHelper("paratrooper", "health") != "")
		{
			// Current life is reset to the configured maximum so the unit spawns at full health.
			_gameObject.GetComponent<s_NpcParams>().life_MAX = int.Parse(_getConfigNpcsParamHelper("paratrooper", "health"));
			_gameObject.GetComponent<s_NpcParams>().life_CUR = _gameObject.GetComponent<s_NpcParams>().life_MAX;
		}

		if (_getConfigNpcsParamHelper("paratrooper", "armor") != "")
		{
			_gameObject.GetComponent<s_NpcParams>().armor = int.Parse(_getConfigNpcsParamHelper("paratrooper", "armor"));
		}

		if (_getConfigNpcsParamHelper("paratrooper", "damagemin") != "")
		{
			_gameObject.GetComponent<s_NpcParams>().damage_MIN = int.Parse(_getConfigNpcsParamHelper("paratrooper", "damagemin"));
		}

		if (_getConfigNpcsParamHelper("paratrooper", "damagemax") != "")
		{
			_gameObject.GetComponent<s_NpcParams>().damage_MAX = int.Parse(_getConfigNpcsParamHelper("paratrooper", "damagemax"));
		}


		if (_getConfigNpcsParamHelper("paratrooper", "rechargetime") != "")
		{
			// Float settings parse with the invariant culture so "1.5" reads the same on every
			// system locale.
			_gameObject.GetComponent<s_NpcParams>().speedAttack = float.Parse(_getConfigNpcsParamHelper("paratrooper", "rechargetime"), System.Globalization.CultureInfo.InvariantCulture);
		}

		if (_getConfigNpcsParamHelper("paratrooper", "speed") != "")
		{
			_gameObject.GetComponent<s_NpcParams>().walkSpeed = float.Parse(_getConfigNpcsParamHelper("paratrooper", "speed"), System.Globalization.CultureInfo.InvariantCulture);
		}

		if (_getConfigNpcsParamHelper("paratrooper", "animspeed") != "")
		{
			_gameObject.GetComponent<s_NpcParams>().walkAnimationSpeed = float.Parse(_getConfigNpcsParamHelper("paratrooper", "animspeed"), System.Globalization.CultureInfo.InvariantCulture);
		}

		if (_getConfigNpcsParamHelper("paratrooper", "xcenteroffset") != "")
		{
			_gameObject.GetComponent<s_NpcParams>().xcenteroffset = float.Parse(_getConfigNpcsParamHelper("paratrooper", "xcenteroffset"), System.Globalization.CultureInfo.InvariantCulture);
		}
		//Health setup

		_gameObject.name = "npc_" + (UnityEngine.Random.Range(1111, 9999).ToString()) + "_" + (UnityEngine.Random.Range(1411, 9599).ToString()) + "" + (UnityEngine.Random.Range(1171, 9991).ToString());
		_gameObject.GetComponent<s_CreatureAnimationController>().setStart();




		_gameObject.transform.Rotate(0, 270, 0);

		_gameObject.GetComponent<s_NpcParams>().cellForward = currentCell;

		// cellBackward starts one cell behind the spawn cell.
		_gameObject.GetComponent<s_NpcParams>().cellBackward = currentCell - 1;

		_gameObject.GetComponent<s_NpcParams>().row = currentRow;

		_gameObject.GetComponent<s_NpcParams>().isMoving = true;

		// Reference speeds are copied after the config overrides, so they reflect the configured
		// values.
		_gameObject.GetComponent<s_NpcParams>().etalonWalkAnimationSpeed = _gameObject.GetComponent<s_NpcParams>().walkAnimationSpeed;

		_gameObject.GetComponent<s_NpcParams>().etalonWalkSpeed = _gameObject.GetComponent<s_NpcParams>().walkSpeed;

		// Freeze speeds cut the current speed by Global._icetower_percentslowage percent. Example:
		// walkSpeed 2 and 30 give 2 - 0.6 = 1.4.
		_gameObject.GetComponent<s_NpcParams>().someFreezeWalkAnimationSpeed = _gameObject.GetComponent<s_NpcParams>().walkAnimationSpeed - _gameObject.GetComponent<s_NpcParams>().walkAnimationSpeed * Global._icetower_percentslowage / 100;

		_gameObject.GetComponent<s_NpcParams>().someFreezeWalkSpeed = _gameObject.GetComponent<s_NpcParams>().walkSpeed - _gameObject.GetComponent<s_NpcParams>().walkSpeed * Global._icetower_percentslowage / 100;


		_gameObject.GetComponent<s_CreatureAnimationController>().setIdleAnimation();



		// Automatic mode starts through the bus, so the new unit runs its own controller's loop
		// from here on.
		Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_BeginBeAutomaticBoy", _gameObject);

		// Names are random digit strings; on a collision the existing _mobs entry is reused and
		// overwritten.
		if (!(Global._mobs[currentRow.ToString()] as Hashtable).ContainsKey(_gameObject.name))
		{
			(Global._mobs[currentRow.ToString()] as Hashtable).Add(_gameObject.name, new Hashtable());
		}

		((Global._mobs[currentRow.ToString()] as Hashtable)[_gameObject.name] as Hashtable)["hash"] = new Hashtable { {"type", "mushroom"}, {"formation", 0}, {"isHuge", false}, {"wpause", "20"} };

		((Global._mobs[currentRow.ToString()] as Hashtable)[_gameObject.name] as Hashtable)["go"] = _gameObject;

		// Added to the "newbattlenpcs" destroy group for cleanup with other battle NPCs.
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array { ("newbattlenpcs"), _gameObject });

		return _gameObject;
	}
	
	/// <summary>
	/// Skipped while frozen, paralyzed, shielded, already reacting or dropping the hand. It pauses
	/// the AI and plays a hit clip. A critical hit waits the full clip minus 0.6 seconds; a normal
	/// hit waits the short clip. Both waits are stretched when the freeze stack is non-empty.
	/// Example: 2.0 second critical clip, no freeze, waits 1.4 seconds.
	/// </summary>
	public IEnumerator s_AI_npc_WalkingTank_command_gethitstrike(bool isCrit)
	{
		// The shield flag is read by name through GetProperty.
		if (!isFreezed && !isParalized && !RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(this, "_is_shield_enabled")) && !isUnderStrike && !isDroppingHand)
		{

			isUnderStrike = true;
			gameObject.GetComponent<s_NpcParams>().isMoving = false;
			s_AI_npc_WalkingTank_command_StopBeAutomaticBoy();

			iTween.Stop(gameObject);

			if (isCrit)
			{
				float    realanimlengthFULL = gameObject.GetComponent<s_CreatureAnimationController>().setHitAnimation();
				if (someFreezeStack.length > 0)
				{
					realanimlengthFULL = Global.addPercentOfNumber(realanimlengthFULL, Global._icetower_percentslowage);
				}
				// With a non-empty freeze stack, both the clip length and the 0.6 second cut pass
				// through Global.addPercentOfNumber with the slow percent.
				yield return new WaitForSeconds(realanimlengthFULL - (someFreezeStack.length <= 0 ? 0.6f : Global.addPercentOfNumber(0.6f, Global._icetower_percentslowage)));
			}
			else
			{
				float    realanimlengthSHORT = gameObject.GetComponent<s_CreatureAnimationController>().setHitShortAnimation();
				if (someFreezeStack.length > 0)
				{
					realanimlengthSHORT = Global.addPercentOfNumber(realanimlengthSHORT, Global._icetower_percentslowage);
				}
				yield return new WaitForSeconds(realanimlengthSHORT);
			}


			s_AI_npc_WalkingTank_command_BeginBeAutomaticBoy();

			// Movement resumes only if no freeze or paralysis started during the wait.
			if (!isFreezed && !isParalized)
			{
				gameObject.GetComponent<s_NpcParams>().isMoving = true;
			}
			// A tick is forced at once, so the unit reacts right after recovering instead of
			// waiting out an interval.
			s_AI_npc_command_runAutomaticForce();
			// isUnderStrike stays true for this extra wait, so hits landing during recovery are
			// ignored.
			yield return new WaitForSeconds(someFreezeStack.length <= 0 ? 0.7f : Global.addPercentOfNumber(0.7f, Global._icetower_percentslowage));

			if (!isFreezed && !isParalized)
			{
				gameObject.GetComponent<s_NpcParams>().isMoving = true;
			}
			isUnderStrike = false;
		}
	}
	
	/// <summary>
	/// Runs only when the unit is not frozen or paralyzed. It removes the hand for good, pauses the
	/// AI, plays the destroy clip, waits its length minus 0.6 seconds (stretched when slowed), then
	/// resumes. isDroppingHand clears after another 0.7 seconds. Unlike the hit reaction, no tick
	/// is forced on resume.
	/// </summary>
	public IEnumerator s_AI_npc_WalkingTank_command_dropoffhand()
	{
		if (!isFreezed && !isParalized)
		{
			gameObject.GetComponent<s_NpcParams>().isMoving = false;
			isDroppingHand = true;
			s_AI_npc_WalkingTank_command_StopBeAutomaticBoy();
			hasHand = false;
			iTween.Stop(gameObject);

			// The animation is invoked by name with the freeze stack count as its only argument.
			UnityScript.Lang.UnityRuntimeServices.Invoke(gameObject.GetComponent<s_CreatureAnimationController>(), "setDestroyAnimation", new object[]{someFreezeStack.length}, typeof(UnityEngine.MonoBehaviour));
			float    realanimlength = gameObject.GetComponent<s_CreatureAnimationController>().animationt["destroy"].length;
			if (someFreezeStack.length > 0)
			{
				realanimlength = Global.addPercentOfNumber(realanimlength, Global._icetower_percentslowage);
			}
			yield return new WaitForSeconds(realanimlength - (someFreezeStack.length <= 0 ? 0.6f : Global.addPercentOfNumber(0.6f, Global._icetower_percentslowage)));

			s_AI_npc_WalkingTank_command_BeginBeAutomaticBoy();



			if (!isFreezed && !isParalized)
			{
				gameObject.GetComponent<s_NpcParams>().isMoving = true;
			}


			yield return new WaitForSeconds(someFreezeStack.length <= 0 ? 0.7f : Global.addPercentOfNumber(0.7f, Global._icetower_percentslowage));

			if (!isFreezed && !isParalized)
			{
				gameObject.GetComponent<s_NpcParams>().isMoving = true;
			}
			isDroppingHand = false;
		}
	}
	
	/// <summary>
	/// Marks the unit dead first so Update and ticks stop at once. It sends the drop message, plays
	/// the explosion at HITPOINT, releases any emerald, then waits out the death clip. A flame
	/// effect follows; 1 second later the unit leaves _mobs, and 3 seconds after that its
	/// destruction is scheduled with the effects faded out.
	/// </summary>
	private IEnumerator getToDeath()
	{
		gameObject.GetComponent<s_NpcParams>().isDead = true;
		gameObject.GetComponent<s_NpcParams>().isMoving = false;
		
		Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_dropSomething", new Array { gameObject.GetComponent<s_NpcParams>().label, gameObject.transform.position, gameObject.GetComponent<s_NpcParams>().row });
		GameObject hitpoint = Global.TraverseHierarchy(gameObject.transform, "HITPOINT");



		Global._playSound(gameObject,"unit_walkingtank_death");
		
		var    spellBum = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_RoboTankDeathExplosion"), hitpoint.transform.position, Quaternion.identity);

		if (spellBum != null)
		Global._p_FadeOutLight(0.2f, spellBum, 5.0f);
		
		dropEmeraldIfAny();
		
		if (gameObject != null)
		{
			// A freeze sets animation speed to 0, so speed is reset to 1 here to let the death
			// clip play at normal pace.
			isFreezed = false;
			isParalized = false;
			gameObject.GetComponent<s_CreatureAnimationController>().setSpeedForAnimations(1.0f);
		}

		iTween.Stop(gameObject);

		// setDeathAnimation's return value is used as the wait, so the flame starts when the death
		// clip ends.
		yield return new WaitForSeconds(gameObject.GetComponent<s_CreatureAnimationController>().setDeathAnimation());



		Global._playSound(gameObject, "unit_flamethrowerman_fire");


		var    spellBumGOFIRE = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_WTDFlame"), hitpoint.transform.position, Quaternion.identity);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array { ("newbattleeffects"), spellBumGOFIRE });
		// Parented to HITPOINT so the flame follows the wreck, then re-centred and turned to a
		// fixed local angle.
		spellBumGOFIRE.transform.parent = hitpoint.transform;
		spellBumGOFIRE.transform.localPosition = Vector3.zero;
		spellBumGOFIRE.transform.localEulerAngles = new Vector3(20, 5, 180);

		// Until the _mobs entry is removed after this wait, other code can still see the unit, but
		// it is already flagged isDead.
		yield return new WaitForSeconds(1.0f);

		(Global._mobs[gameObject.GetComponent<s_NpcParams>().row.ToString()] as Hashtable).Remove(gameObject.name);


		yield return new WaitForSeconds(3.0f);
		// The tank object is handed to Global.AnimationDeathWaiterDestroyer with 5 rather than
		// destroyed here.
		Global.AnimationDeathWaiterDestroyer(gameObject, 5);

		if (spellBumGOFIRE != null)
		Global.TurnOffEmittersHierarchy(spellBumGOFIRE.transform);
		if (spellBumGOFIRE != null)
		Global.WaiterDestroyer(spellBumGOFIRE, 10);
		if (spellBumGOFIRE != null)
		Global._p_FadeOutLight(0.8f, spellBumGOFIRE, 3.0f);

		if (spellBum != null)
		Global.TurnOffEmittersHierarchy(spellBum.transform);
		if (spellBum != null)
		Global.WaiterDestroyer(spellBum, 1);

		if (test_tile1 != null)
		{
			UnityEngine.Object.DestroyImmediate(test_tile1.gameObject);
		}
		if (test_tile2 != null)
		{
			UnityEngine.Object.DestroyImmediate(test_tile2.gameObject);
		}
	}
	
	//MUSHROOM ABILITIES - ---
	
	public GameObject getOnDistanceEnemyForDamaging()
	{

		// Only units at cell 0 or beyond look for targets. The nearest enemy from
		// Global._getNearestEnemyOnRoadOnDistance_forNPCs wins. Otherwise towers are scanned from
		// the unit's own cell outward in its walking direction, and the first living one is
		// returned.
		if (gameObject.GetComponent<s_NpcParams>().cellForward > -1)
		{
			GameObject monobjInCurrentRow = Global._getNearestEnemyOnRoadOnDistance_forNPCs(gameObject);

			if (monobjInCurrentRow != null)
			{
				return monobjInCurrentRow;
			}
			else
			{
				// The bound is inclusive. Example: row 1, cell 3, going back, distanceSquareAttack
				// 2 checks "1_3", "1_2" and "1_1".
				for (var scout = 0; scout <= gameObject.GetComponent<s_NpcParams>().distanceSquareAttack; scout++)
				{

					var towerThatIsOnMyWayREMIND = gameObject.GetComponent<s_NpcParams>().row.ToString()+"_"+(gameObject.GetComponent<s_NpcParams>().cellForward+( gameObject.GetComponent<s_NpcParams>().isForwardGoing? (scout) : (-1*scout) ));


					if (Global._towers.ContainsKey(towerThatIsOnMyWayREMIND))
					{
						GameObject currentTowerGO = (Global._towers[towerThatIsOnMyWayREMIND] as Hashtable)["go"] as GameObject;

						if (currentTowerGO != null)
						{
							// Same liveness rule as killAllOnTheWay: card params decide when
							// present, otherwise NPC params.
							if (currentTowerGO.GetComponent<s_CardParams>() == null)
							{
								if (currentTowerGO.GetComponent<s_NpcParams>() != null)
								{
									if (!currentTowerGO.GetComponent<s_NpcParams>().isDead)
									{
										return currentTowerGO;
									}
								}
							}
							else
							{
								if (!currentTowerGO.GetComponent<s_CardParams>().isDead)
								{
									return currentTowerGO;
								}
							}
						}
					}
				}
			}
		}

		return null;
	}
	
	
	/// <summary>
	/// Plays the attack clip of length animTime. After 0.2 seconds it spawns flashes and trails at
	/// EFF1–EFF3 and flies the trails to the target in animTime - 0.2. Damage lands 0.2 seconds
	/// after that. Example: animTime 1.0 means trails fly 0.8 seconds and impact comes about 1.2
	/// seconds after the start.
	/// </summary>
	public IEnumerator s_AI_npc_WalkingTank_command_makeDamageForCurrentTarget()
	{
		GameObject spellBumGO = default(GameObject);


		if (_aiCurrentTarget != null && !isFreezed && !isParalized)
		{
			gameObject.GetComponent<s_NpcParams>().isMoving = false;


			float    animTime = gameObject.GetComponent<s_CreatureAnimationController>().setAttackAnimation();
			gameObject.GetComponent<s_CreatureAnimationController>().setIdleAttackAnimation();

			yield return new WaitForSeconds(0.2f);

			// Re-checked because the target may vanish, or a freeze or paralysis may begin, during
			// the 0.2 second wind-up; the volley is then dropped.
			if (_aiCurrentTarget != null && !isFreezed && !isParalized)
			{
				var    eff1 = Global.TraverseHierarchy(gameObject.transform, "EFF1");
				var    eff2 = Global.TraverseHierarchy(gameObject.transform, "EFF2");
				var    eff3 = Global.TraverseHierarchy(gameObject.transform, "EFF3");

				Global._playSound(gameObject, "unit_walkingtank_shot");
				var    fireEff1 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_RoboTankShot"), eff1.transform.position, Quaternion.identity);
				Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array { ("newbattleeffects"), fireEff1 });

				var    fireEff2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_RoboTankShot"), eff2.transform.position, Quaternion.identity);
				Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array { ("newbattleeffects"), fireEff2 });

				var    fireEff3 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_RoboTankShot"), eff3.transform.position, Quaternion.identity);
				Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array { ("newbattleeffects"), fireEff3 });

				var    spellEff1 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_RoboTankTrail"), eff1.transform.position, Quaternion.identity);
				Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array { ("newbattleeffects"), spellEff1 });

				var    spellEff2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_RoboTankTrail"), eff2.transform.position, Quaternion.identity);
				Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array { ("newbattleeffects"), spellEff2 });

				var    spellEff3 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_RoboTankTrail"), eff3.transform.position, Quaternion.identity);
				Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array { ("newbattleeffects"), spellEff3 });

				if (fireEff1 != null)
				{
					Global._p_FadeOutLight(0.2f, fireEff1, 4.0f);
				}
				if (fireEff2 != null)
				{
					Global._p_FadeOutLight(0.2f, fireEff2, 4.0f);
				}
				if (fireEff3 != null)
				{
					Global._p_FadeOutLight(0.2f, fireEff3, 4.0f);
				}

				spellEff1.transform.LookAt(_aiCurrentTarget.transform);
				spellEff2.transform.LookAt(_aiCurrentTarget.transform);
				spellEff3.transform.LookAt(_aiCurrentTarget.transform);

				spellEff1.transform.localEulerAngles = new Vector3(90, 0, 0);
				spellEff2.transform.localEulerAngles = new Vector3(90, 0, 0);
				spellEff3.transform.localEulerAngles = new Vector3(90, 0, 0);

				// Trails head to where the target stood when fired; later target movement does not
				// redirect them.
				iTween.MoveTo(spellEff1, new Hashtable { {"x", _aiCurrentTarget.transform.position.x}, {"y", _aiCurrentTarget.transform.position.y}, {"z", _aiCurrentTarget.transform.position.z},
								{"time", (animTime - 0.2f)},
								{"delay", 0},
						{"easetype", "easeInQuad"} });

				iTween.MoveTo(spellEff2, new Hashtable { {"x", _aiCurrentTarget.transform.position.x}, {"y", _aiCurrentTarget.transform.position.y}, {"z", _aiCurrentTarget.transform.position.z},
								{"time", (animTime - 0.2f)},
								{"delay", 0},
						{"easetype", "easeInQuad"} });

				iTween.MoveTo(spellEff3, new Hashtable { {"x", _aiCurrentTarget.transform.position.x}, {"y", _aiCurrentTarget.transform.position.y}, {"z", _aiCurrentTarget.transform.position.z},
								{"time", (animTime - 0.2f)},
								{"delay", 0},
						{"easetype", "easeInQuad"} });



				// Snapshot of the target, because ticks running during the flight can reassign
				// _aiCurrentTarget. Damage goes to the unit actually shot at, and the null check
				// covers a target destroyed in flight.
				GameObject missileTarget = _aiCurrentTarget;
				yield return new WaitForSeconds(animTime - 0.2f);

				if (spellEff1 != null)
				Global.TurnOffEmittersHierarchy(spellEff1.transform);
				if (spellEff1 != null)
				Global.WaiterDestroyer(spellEff1, 1);
				if (spellEff2 != null)
				Global.TurnOffEmittersHierarchy(spellEff2.transform);
				if (spellEff2 != null)
				Global.WaiterDestroyer(spellEff2, 1);
				if (spellEff3 != null)
				Global.TurnOffEmittersHierarchy(spellEff3.transform);
				if (spellEff3 != null)
				Global.WaiterDestroyer(spellEff3, 1);

				if (fireEff1 != null)
				Global.TurnOffEmittersHierarchy(fireEff1.transform);
				if (fireEff1 != null)
				Global.WaiterDestroyer(fireEff1, 1);
				if (fireEff2 != null)
				Global.TurnOffEmittersHierarchy(fireEff2.transform);
				if (fireEff2 != null)
				Global.WaiterDestroyer(fireEff2, 1);
				if (fireEff3 != null)
				Global.TurnOffEmittersHierarchy(fireEff3.transform);
				if (fireEff3 != null)
				Global.WaiterDestroyer(fireEff3, 1);

				yield return new WaitForSeconds(0.2f);

				// Movement resumes before impact; the next attack still waits for Update's
				// cooldown.
				if (!isFreezed && !isParalized)
				{
					gameObject.GetComponent<s_NpcParams>().isMoving = true;
				}
				if (missileTarget != null)
				{
					Global._playSound(gameObject, "unit_walkingtank_hit");
					spellBumGO = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_RoboTankHit"), missileTarget.transform.position, Quaternion.identity);
					Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array { ("newbattleeffects"), spellBumGO });
					if (spellBumGO != null)
					{
						Global._p_FadeOutLight(0.2f, spellBumGO, 5.0f);
					}

					// Damage is a random value between damage_MIN and damage_MAX, floored. It is
					// then passed through the shield reduction before being applied.
					int    damage = Mathf.FloorToInt(UnityEngine.Random.Range(gameObject.GetComponent<s_NpcParams>().damage_MIN, gameObject.GetComponent<s_NpcParams>().damage_MAX));
					damage = Global.decreaseDamageForHedgehopperIfShield_foruserunit(missileTarget,damage);
					attackRealTarget(missileTarget,damage);
				}



				// The impact effect lingers 2 seconds before its emitters stop.
				yield return new WaitForSeconds(2.0f);
				if (spellBumGO != null)
				Global.TurnOffEmittersHierarchy(spellBumGO.transform);
				if (spellBumGO != null)
				Global.WaiterDestroyer(spellBumGO, 1);

			}
		}
	}
	
	/// <summary>
	/// An object without s_CardParams is treated as an NPC: its life is reduced and the strike
	/// visual message is sent. For a card whose isPaling is set, the damage goes to the card on
	/// palingGO instead. Life is not clamped and can go negative; this class's own Update treats 0
	/// or below as death.
	/// </summary>
	private void attackRealTarget(GameObject _aiCurrentTargetW,int damage)
	{
		if (_aiCurrentTargetW != null)
		{
			if (_aiCurrentTargetW.GetComponent<s_CardParams>() == null)
			{
				_aiCurrentTargetW.GetComponent<s_NpcParams>().life_CUR = _aiCurrentTargetW.GetComponent<s_NpcParams>().life_CUR - damage;
				Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", new Array { (false), _aiCurrentTargetW });
			}
			else
			{
				if (_aiCurrentTargetW.GetComponent<s_CardParams>().isPaling)
				{
					_aiCurrentTargetW.GetComponent<s_CardParams>().palingGO.GetComponent<s_CardParams>().life_CUR = _aiCurrentTargetW.GetComponent<s_CardParams>().palingGO.GetComponent<s_CardParams>().life_CUR - damage;
				}
				else
				{
					_aiCurrentTargetW.GetComponent<s_CardParams>().life_CUR = _aiCurrentTargetW.GetComponent<s_CardParams>().life_CUR - damage;
				}
			}	
		}
	}

	/// <summary>
	/// Freezes for spellhash["duration"] seconds, parsed with the invariant culture (for example
	/// "3.5"). It sets both frozen flags, attaches the effect to HITPOINT, drops animation speed to
	/// 0, and stops the AI and tween. Afterwards it restores movement and the AI unless the unit is
	/// asleep, and the effect is destroyed after 10 seconds.
	/// </summary>
	public IEnumerator s_AI_npc_WalkingTank_SPELL_spellfreezing(Hashtable spellhash)
	{
		if (gameObject != null && !gameObject.GetComponent<s_NpcParams>().isDead)
		{
			isFreezed = true;
			gameObject.GetComponent<s_NpcParams>().isFrozen = true;
			GameObject spellBumGO = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_spellfreezing"), transform.position, Quaternion.identity);

			spellBumGO.transform.parent = Global.TraverseHierarchy(transform, "HITPOINT").transform;
			spellBumGO.transform.localPosition = Vector3.zero;
			spellBumGO.transform.localEulerAngles = Vector3.zero;
			spellBumGO.transform.localScale = new Vector3(1, 1, 1);

			// Restoration uses walkAnimationSpeed captured here, not whatever animation speed was
			// active before the freeze.
			var    cachedSpeed = gameObject.GetComponent<s_NpcParams>().walkAnimationSpeed;
			gameObject.GetComponent<s_CreatureAnimationController>().setSpeedForAnimations(0.0f);
			gameObject.GetComponent<s_NpcParams>().isMoving = false;
			s_AI_npc_WalkingTank_command_StopBeAutomaticBoy();
			iTween.Stop(gameObject);

			yield return new WaitForSeconds(float.Parse((string)RuntimeServices.Coerce(spellhash["duration"], typeof(string)), System.Globalization.CultureInfo.InvariantCulture));

			if (!gameObject.GetComponent<s_NpcParams>().isSlept)
			{
				gameObject.GetComponent<s_NpcParams>().isMoving = true;
			}


			if (gameObject != null)
			{
				// Without braces this isSlept check guards only isFreezed; isFrozen is cleared
				// either way.
				if (!gameObject.GetComponent<s_NpcParams>().isSlept)
				isFreezed = false;
				gameObject.GetComponent<s_NpcParams>().isFrozen = false;

				// A paralysis that started meanwhile keeps animations stopped and the AI off.
				if (!isParalized)
				{
					gameObject.GetComponent<s_CreatureAnimationController>().setSpeedForAnimations(cachedSpeed);

					if (!gameObject.GetComponent<s_NpcParams>().isSlept)
					{
						s_AI_npc_WalkingTank_command_BeginBeAutomaticBoy();
					}
				}

			}


			if (spellBumGO != null)
			Global.TurnOffEmittersHierarchy(spellBumGO.transform);
			if (spellBumGO != null)
			Global.WaiterDestroyer(spellBumGO, 10);
		}
	}
	
	public IEnumerator s_AI_npc_WalkingTank_SPELL_spellparalizing(Hashtable spellhash)
	{
		yield break;
	}
	
	/// <summary>
	/// A laser slow sets the frozen flags, which block attacks and hit reactions, but leaves the AI
	/// running. Forward walkers lose half their walkSpeed, backward walkers gain half, and
	/// animation speed is halved. Example: walkSpeed 4 becomes 2 going forward, or 6 going back.
	/// Only tweens started after this use the new speed, since each step computes distance /
	/// walkSpeed.
	/// </summary>
	public IEnumerator s_AI_npc_WalkingTank_TOWER_somefreeze_from_laser(float duration)
	{
		if (gameObject != null)
		{
			isFreezed = true;
			gameObject.GetComponent<s_NpcParams>().isFrozen = true;
			var    firstSpeed = gameObject.GetComponent<s_NpcParams>().walkSpeed;
			var    firstanimspeed = gameObject.GetComponent<s_NpcParams>().walkAnimationSpeed;
			if (gameObject.GetComponent<s_NpcParams>().isForwardGoing)
			{
				gameObject.GetComponent<s_NpcParams>().walkSpeed -= gameObject.GetComponent<s_NpcParams>().walkSpeed * 50 / 100;
			}
			else
			{
				gameObject.GetComponent<s_NpcParams>().walkSpeed += gameObject.GetComponent<s_NpcParams>().walkSpeed * 50 / 100;
			}

			gameObject.GetComponent<s_NpcParams>().walkAnimationSpeed -= gameObject.GetComponent<s_NpcParams>().walkAnimationSpeed * 50 / 100;

			yield return new WaitForSeconds(duration);

			if (gameObject != null)
			{
				isFreezed = false;

				gameObject.GetComponent<s_NpcParams>().isFrozen = false;



				// The values captured at the start are written back, replacing any speed changes
				// made during the slow.
				gameObject.GetComponent<s_NpcParams>().walkSpeed = firstSpeed;
				gameObject.GetComponent<s_NpcParams>().walkAnimationSpeed = firstanimspeed;
			}
		}
	}
}
