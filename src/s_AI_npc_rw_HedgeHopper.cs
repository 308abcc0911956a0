/*
 * Runs one lane-bound battle creature on a row and cell grid. Update checks its timers, and while
 * automatic mode is on it starts an aiStateMashine coroutine about every
 * automaticMashineIntervalReal seconds. Each tick refreshes the creature's cells, picks a target
 * and takes one action: approach, fire, walk along the row, carry an emerald or leave the field.
 * Attacks play an animation, launch an arcing projectile and subtract life from the target after a
 * fixed delay. Hit, hand-drop, freeze and madness handlers suspend automatic mode, wait out
 * animations that stretch under the freeze stack, then resume it. State is shared through the
 * sibling s_NpcParams component and the Global tables _mobs, _battleEmeralds and _towers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public partial class s_AI_npc_rw_HedgeHopper : s_AI_npc_rw_Freezable
{
	/// <summary>
	/// Cleared when an attack starts. Update sets it again once speedAttack plus the "attackup"
	/// clip length has passed since creatureCanAttackTime.
	/// </summary>
	public bool creatureCanAttack;
	
	/// <summary>
	/// Time.time when the current attack cooldown began. It is also stamped when the cooldown ends.
	/// </summary>
	private float creatureCanAttackTime;
	
	/// <summary>
	/// Lower bound for the random delay between AI ticks. With both bounds at 0.2, Random.Range
	/// always returns exactly 0.2.
	/// </summary>
	public float automaticMashineIntervalMin;
	
	public float automaticMashineIntervalMax;
	
	/// <summary>
	/// Gates the periodic AI ticks, the attack cooldown and the shield cycle in Update. The hit,
	/// hand-drop and freeze handlers clear it while they run.
	/// </summary>
	private bool isAutomaticMode;
	
	/// <summary>
	/// Start time of the current interval between AI ticks. Every start or stop of automatic mode
	/// resets it, so no tick fires right after a mode change.
	/// </summary>
	private float lastAutomaticMashineTime;
	
	/// <summary>
	/// Delay currently in force, redrawn after every tick and whenever automatic mode begins.
	/// </summary>
	private float automaticMashineIntervalReal;
	
	/// <summary>
	/// Chosen again on every tick. It is null while the creature is scared or when nothing is in
	/// range.
	/// </summary>
	private GameObject _aiCurrentTarget;
	
	/// <summary>
	/// Throttles the life check in Update to about one check every 0.2 seconds.
	/// </summary>
	private float deathCheckTime;
	
	public bool hasHand;
	
	/// <summary>
	/// True for the whole hit reaction, so a second hit during a reaction is ignored instead of
	/// restarting it.
	/// </summary>
	public bool isUnderStrike;
	
	private Shader someShader;
	
	/// <summary>
	/// Seconds the shield stays up. Together with shieldrechargetime it forms a cycle: with 3 and
	/// 10, the shield goes up at t=20, down after t=23 and up again after t=33.
	/// </summary>
	public float shieldtime;
	
	public float shieldrechargetime;
	
	/// <summary>
	/// Time.time when the shield was last raised. Both shield checks in Update measure from it.
	/// </summary>
	private float shieldtime_time;
	
	public float shieldpercent;
	
	/// <summary>
	/// While true, s_AI_npc_HedgeHopper_command_gethitstrike does nothing, so the creature has no
	/// hit reaction.
	/// </summary>
	public bool _is_shield_enabled;
	
	/// <summary>
	/// Shield effect instance, parented under the creature's HITPOINT transform while it exists.
	/// </summary>
	private GameObject _shieldEff;
	
	/// <summary>
	/// Tile objects from Global.testDrawTileUnderNpc for the forward and backward cells. They are
	/// replaced on every tick and destroyed on death.
	/// </summary>
	private GameObject test_tile1;
	
	private GameObject test_tile2;
	
	/// <summary>
	/// Makes the tutorial pause stop tweens and set the idle-attack animation only on the first
	/// paused frame, since nothing here resets it.
	/// </summary>
	private bool isAnimationStarted;
	
	public s_AI_npc_rw_HedgeHopper()
	{
		creatureCanAttack = true;
		automaticMashineIntervalMin = 0.2f;
		automaticMashineIntervalMax = 0.2f;
		hasHand = true;
		shieldtime = 3f;
		shieldrechargetime = 10f;
		shieldpercent = 50f;
	}
	
	/// <summary>
	/// Runs one AI tick immediately. It resets the interval timer so Update does not start a second
	/// tick in the same moment.
	/// </summary>
	public virtual void s_AI_npc_command_runAutomaticForce()
	{
		this.StartCoroutine_Auto(aiStateMashine());
		lastAutomaticMashineTime = Time.time;
	}
	
	/// <summary>
	/// Draws a fresh interval and enables ticking. The timestamp reset pushes the first periodic
	/// tick one full interval into the future.
	/// </summary>
	public virtual void s_AI_npc_HedgeHopper_command_BeginBeAutomaticBoy()
	{
		automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
		isAutomaticMode = true;
		lastAutomaticMashineTime = Time.time;
	}
	
	/// <summary>
	/// Stops AI ticks, and with them the attack cooldown and the shield cycle, which Update only
	/// advances in automatic mode.
	/// </summary>
	public virtual void s_AI_npc_HedgeHopper_command_StopBeAutomaticBoy()
	{
		isAutomaticMode = false;
		lastAutomaticMashineTime = Time.time;
	}
	
	/// <summary>
	/// One decision pass, in priority order. First it waits out the tutorial pause and skips dead
	/// creatures. Then a target, if any, is approached or attacked. Otherwise the row and cell
	/// rules move the creature, and at cell -4 or below a backward walker removes itself.
	/// </summary>
	private IEnumerator aiStateMashine()
	{
		// Stops tweens on every paused frame, because movement tweens would otherwise keep
		// carrying the creature during the pause.
		while (Global._tutorial_battle_stop)
		{
			iTween.Stop(gameObject);
			yield return null;
		}
		if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
		{
			yield break;
		}
		// Must run before the cell tests below. It can also pick up an emerald bottle, which flips
		// isForwardGoing for the rest of this pass.
		calculateCurrentCells();
		if (test_tile1 != null)
		{
			// The previous pair of markers is removed first, so at most one pair exists per
			// creature.
			UnityEngine.Object.DestroyImmediate(test_tile1);
		}
		if (test_tile2 != null)
		{
			UnityEngine.Object.DestroyImmediate(test_tile2);
		}
		test_tile1 = Global.testDrawTileUnderNpc(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row, ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward);
		test_tile2 = Global.testDrawTileUnderNpc(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row, ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellBackward);
		// A scared creature picks no target and falls through to the movement branches.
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
			// Range is measured from a point shifted by xcenteroffset: x minus the offset when
			// going forward, x plus it when going backward. For example, at x=10 with offset 1
			// going forward, the distance is taken from x=9. Out of range, the creature walks
			// toward the target, but only while isMoving.
			if ((!(Vector3.Distance(_aiCurrentTarget.transform.position, new Vector3(gameObject.transform.position.x - ((s_NpcParams)GetComponent(typeof(s_NpcParams))).xcenteroffset, gameObject.transform.position.y, gameObject.transform.position.z)) <= ((float)((s_NpcParams)GetComponent(typeof(s_NpcParams))).distanceAttack)) && ((s_NpcParams)GetComponent(typeof(s_NpcParams))).isForwardGoing) || (!(Vector3.Distance(_aiCurrentTarget.transform.position, new Vector3(gameObject.transform.position.x + ((s_NpcParams)GetComponent(typeof(s_NpcParams))).xcenteroffset, gameObject.transform.position.y, gameObject.transform.position.z)) <= ((float)((s_NpcParams)GetComponent(typeof(s_NpcParams))).distanceAttack)) && !((s_NpcParams)GetComponent(typeof(s_NpcParams))).isForwardGoing))
			{
				if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving)
				{
					makeStepToAttackingTarget();
				}
			}
			else if (creatureCanAttack && !isDroppingHand && ((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving)
			{
				// In range with the attack ready: it freezes in place, starts the cooldown, faces
				// the target at its own height and fires. Requiring isMoving keeps a stopped (hit,
				// frozen or dropping) creature from attacking.
				iTween.Stop(gameObject);
				creatureCanAttackTime = Time.time;
				creatureCanAttack = false;
				gameObject.transform.LookAt(new Vector3(_aiCurrentTarget.transform.position.x, gameObject.transform.position.y, _aiCurrentTarget.transform.position.z));
				this.StartCoroutine_Auto(s_AI_npc_HedgeHopper_command_makeDamageForCurrentTarget());
			}
			else
			{
				// In range but on cooldown or stopped: it holds position and does not push into
				// the target.
				iTween.Stop(gameObject);
			}
		}
		else if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward > -4 && ((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMadness && !((s_NpcParams)GetComponent(typeof(s_NpcParams))).isForwardGoing)
		{
			// Madness branch: with no target, a mad creature walking backward keeps retreating one
			// cell per tick until it reaches cell -4.
			if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving)
			{
				makeStepBackward();
			}
		}
		else if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward <= 8 && ((s_NpcParams)GetComponent(typeof(s_NpcParams))).isForwardGoing)
		{
			// A forward walker up to cell 8 advances one tile per tick.
			if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving)
			{
				makeStepForward();
			}
		}
		else if (Global._battleEmeralds.ContainsKey(string.Concat(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row)) && RuntimeServices.ToBool((((Hashtable)Global._battleEmeralds[string.Concat(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row)])["exists"])) && ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward > 8)
		{
			// Past cell 8, when this row's _battleEmeralds entry has "exists" true, the emerald
			// handler runs instead of the castle walk.
			if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving)
			{
				makeEmeraldOnTopOfMob();
			}
		}
		else if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isForwardGoing)
		{
			if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving)
			{
				// Any other forward walker past cell 8 heads for the fixed castle point.
				makeStepForwardToEmeraldCastle();
			}
		}
		else if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward > -4 && !((s_NpcParams)GetComponent(typeof(s_NpcParams))).isForwardGoing)
		{
			if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving)
			{
				// A backward walker retreats one tile per tick until it reaches cell -4.
				makeStepBackward();
			}
		}
		else if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward <= -4 && !((s_NpcParams)GetComponent(typeof(s_NpcParams))).isForwardGoing)
		{
			if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isEmerald)
			{
				((Hashtable)Global._battleEmeralds[string.Concat(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row)])["onthefield"] = false;
			}
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = false;
			// Leaving the field. An emerald carrier first clears its row's "onthefield" flag, then
			// the creature stops, is marked dead and destroyed, and its entry is removed from
			// _mobs. Destroy is deferred to the end of the frame, so the GetComponent calls after
			// it still work.
			iTween.Stop(gameObject);
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead = true;
			UnityEngine.Object.Destroy(gameObject);
			((Hashtable)Global._mobs[string.Concat(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row)]).Remove(((UnityEngine.Object)gameObject).name);
		}
		// Runs after whichever branch was taken. For example, a carrier walking backward at cell
		// -2 whose row still has "onthefield" true clears it here, before it reaches the exit
		// cell.
		if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward <= -1 && !((s_NpcParams)GetComponent(typeof(s_NpcParams))).isForwardGoing && RuntimeServices.ToBool((((Hashtable)Global._battleEmeralds[string.Concat(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row)])["onthefield"])) && ((s_NpcParams)GetComponent(typeof(s_NpcParams))).isEmerald)
		{
			((Hashtable)Global._battleEmeralds[string.Concat(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row)])["onthefield"] = false;
		}
		// Redrawn on every pass, so each gap between ticks can differ when the bounds differ.
		automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
	}
	
	/// <summary>
	/// Tweens straight to the target in a line. Time is distance divided by walkSpeed, so the speed
	/// is constant: 6 units at walkSpeed 2 takes 3 seconds. The tween is stopped first so tweens do
	/// not stack.
	/// </summary>
	private void makeStepToAttackingTarget()
	{
		((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = true;
		iTween.Stop(gameObject);
		Vector3 targetPos = _aiCurrentTarget.transform.position;
		float distance = Vector3.Distance(targetPos, gameObject.transform.position);
		gameObject.transform.LookAt(new Vector3(targetPos.x, gameObject.transform.position.y, targetPos.z));
		GameObject mover = gameObject;
		Hash moveParams = new Hash();
		((Hashtable)moveParams).Add("x", targetPos.x);
		((Hashtable)moveParams).Add("y", targetPos.y);
		((Hashtable)moveParams).Add("z", targetPos.z);
		((Hashtable)moveParams).Add("time", distance * 1f / ((float)((s_NpcParams)GetComponent(typeof(s_NpcParams))).walkSpeed * 1f));
		((Hashtable)moveParams).Add("delay", 0);
		((Hashtable)moveParams).Add("easetype", "linear");
		iTween.MoveTo(mover, (Hashtable)moveParams);
		if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
		{
			((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setWalkAnimation();
		}
	}
	
	/// <summary>
	/// If the row's emerald is still on the field, arriving consumes it and nothing moves this
	/// tick: it stamps _letNotLooseBattleTime, clears the flag and asks the controller to explode
	/// that row's emerald. Otherwise it walks to the castle point.
	/// </summary>
	private void makeStepForwardToEmeraldCastle()
	{
		if (RuntimeServices.ToBool((((Hashtable)Global._battleEmeralds[string.Concat(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row)])["onthefield"])))
		{
			Global._letNotLooseBattleTime = Time.time;
			((Hashtable)Global._battleEmeralds[string.Concat(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row)])["onthefield"] = false;
			Global.globalBus.SendMessage("c_GameController_Battle_command_LetEmeraldExplodeOnBattleRow", ((s_NpcParams)GetComponent(typeof(s_NpcParams))).row);
		}
		else
		{
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = true;
			iTween.Stop(gameObject);
			// Fixed world position used as the castle destination.
			Vector3 targetPos = new Vector3(-7.9429846f, 0f, 15.65416f);
			float distance = Vector3.Distance(targetPos, gameObject.transform.position);
			gameObject.transform.LookAt(new Vector3(targetPos.x, gameObject.transform.position.y, targetPos.z));
			GameObject mover = gameObject;
			Hash moveParams = new Hash();
			((Hashtable)moveParams).Add("x", targetPos.x);
			((Hashtable)moveParams).Add("y", targetPos.y);
			((Hashtable)moveParams).Add("z", targetPos.z);
			((Hashtable)moveParams).Add("time", distance * 1f / ((float)((s_NpcParams)GetComponent(typeof(s_NpcParams))).walkSpeed * 1f));
			((Hashtable)moveParams).Add("delay", 0);
			((Hashtable)moveParams).Add("easetype", "linear");
			iTween.MoveTo(mover, (Hashtable)moveParams);
			if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
			{
				((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setWalkAnimation();
			}
			// Sends the lose-battle message only when no lose fade is running and more than 4
			// seconds have passed since the last emerald explosion. An explosion at t=50
			// suppresses it for a creature walking at t=52; at t=55 it is sent.
			if (!Global._isFadeDownCounterForLooseBattleGame && !((Time.time - Global._letNotLooseBattleTime <= 4f)))
			{
				Global.globalBus.SendMessage("c_GameController_Battle_command_LetLooseBattleGame");
			}
		}
	}
	
	/// <summary>
	/// Tweens to the next tile along the row. A scared creature uses step 0 and so only re-centres
	/// on its current tile instead of advancing.
	/// </summary>
	private void makeStepForward()
	{
		((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = true;
		iTween.Stop(gameObject);
		int row = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).row;
		int cellForward = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward;
		int step;
		if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isScared)
		{
			step = 0;
		}
		else
		{
			step = 1;
		}
		Vector3 targetPos = Global.getVector3OfTileByRowCol(row, cellForward + step, false, false);
		float distance = Vector3.Distance(targetPos, gameObject.transform.position);
		gameObject.transform.LookAt(new Vector3(targetPos.x, gameObject.transform.position.y, targetPos.z));
		GameObject mover = gameObject;
		Hash moveParams = new Hash();
		((Hashtable)moveParams).Add("x", targetPos.x);
		((Hashtable)moveParams).Add("y", targetPos.y);
		((Hashtable)moveParams).Add("z", targetPos.z);
		((Hashtable)moveParams).Add("time", distance * 1f / ((float)((s_NpcParams)GetComponent(typeof(s_NpcParams))).walkSpeed * 1f));
		((Hashtable)moveParams).Add("delay", 0);
		((Hashtable)moveParams).Add("easetype", "linear");
		iTween.MoveTo(mover, (Hashtable)moveParams);
		if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
		{
			((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setWalkAnimation();
		}
	}
	
	/// <summary>
	/// Turns toward the previous tile without moving and without touching isMoving. Madness uses it
	/// while the creature is frozen or paralysed.
	/// </summary>
	private void makeLookBackward()
	{
		int row = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).row;
		int cellForward = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward;
		int step;
		if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isScared)
		{
			step = 0;
		}
		else
		{
			step = 1;
		}
		Vector3 targetPos = Global.getVector3OfTileByRowCol(row, cellForward - step, false, false);
		float distance = Vector3.Distance(targetPos, gameObject.transform.position);
		gameObject.transform.LookAt(new Vector3(targetPos.x, gameObject.transform.position.y, targetPos.z));
	}
	
	/// <summary>
	/// Mirror of makeStepForward toward cellForward minus step. Scared creatures again only
	/// re-centre.
	/// </summary>
	private void makeStepBackward()
	{
		((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = true;
		iTween.Stop(gameObject);
		int row = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).row;
		int cellForward = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward;
		int step;
		if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isScared)
		{
			step = 0;
		}
		else
		{
			step = 1;
		}
		Vector3 targetPos = Global.getVector3OfTileByRowCol(row, cellForward - step, false, false);
		float distance = Vector3.Distance(targetPos, gameObject.transform.position);
		gameObject.transform.LookAt(new Vector3(targetPos.x, gameObject.transform.position.y, targetPos.z));
		GameObject mover = gameObject;
		Hash moveParams = new Hash();
		((Hashtable)moveParams).Add("x", targetPos.x);
		((Hashtable)moveParams).Add("y", targetPos.y);
		((Hashtable)moveParams).Add("z", targetPos.z);
		((Hashtable)moveParams).Add("time", distance * 1f / ((float)((s_NpcParams)GetComponent(typeof(s_NpcParams))).walkSpeed * 1f));
		((Hashtable)moveParams).Add("delay", 0);
		((Hashtable)moveParams).Add("easetype", "linear");
		iTween.MoveTo(mover, (Hashtable)moveParams);
		if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
		{
			((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setWalkAnimation();
		}
	}
	
	/// <summary>
	/// The current cell is read from a point shifted toward the direction of travel (x minus
	/// xcenteroffset forward, plus it backward). When the cell changes, the old forward cell
	/// becomes cellBackward and the emerald bottles are scanned. The first bottle on the same row
	/// and cell is picked up: the creature reverses, becomes an emerald carrier, shows an emerald
	/// model 6 units above itself and destroys the bottle, and the method returns.
	/// </summary>
	private void calculateCurrentCells()
	{
		int currentCell = Global.getCellByVector3(new Vector3(gameObject.transform.position.x - ((s_NpcParams)GetComponent(typeof(s_NpcParams))).xcenteroffset * (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isForwardGoing ? -1 : 1), gameObject.transform.position.y, gameObject.transform.position.z), false);
		DictionaryEntry entry;
		if (currentCell != ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward)
		{
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellBackward = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward;
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(Global._battleEmeraldBotles);
			while (enumerator.MoveNext())
			{
				entry = (DictionaryEntry)enumerator.Current;
				// Each bottle's row and cell are read from s_EmeraldParams on its "mesh" child.
				// Null entries are skipped.
				if (!RuntimeServices.EqualityOperator(entry.Value, null) && ((s_EmeraldParams)((entry.Value as GameObject).transform.Find("mesh")).GetComponent(typeof(s_EmeraldParams))).cell == currentCell && ((s_EmeraldParams)((entry.Value as GameObject).transform.Find("mesh")).GetComponent(typeof(s_EmeraldParams))).row == ((s_NpcParams)GetComponent(typeof(s_NpcParams))).row)
				{
					((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward = currentCell;
					((s_NpcParams)GetComponent(typeof(s_NpcParams))).isForwardGoing = false;
					((s_NpcParams)GetComponent(typeof(s_NpcParams))).isEmerald = true;
					_someEmerald = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("common_emerald"), Vector3.zero, Quaternion.identity);
					_someEmerald.transform.parent = gameObject.transform;
					_someEmerald.transform.localPosition = new Vector3(0f, 6f, 0f);
					((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward = currentCell;
					object bottle = entry.Value;
					if (!(bottle is UnityEngine.Object))
					{
						bottle = RuntimeServices.Coerce(bottle, typeof(UnityEngine.Object));
					}
					UnityEngine.Object.Destroy((UnityEngine.Object)bottle);
					UnityRuntimeServices.Update(enumerator, entry);
					return;
				}
			}
		}
		((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward = currentCell;
	}
	
	/// <summary>
	/// While the tutorial pause is on, the creature only shows its idle-attack pose. Otherwise a
	/// dead creature does nothing, and a live one checks its life and then advances the automatic
	/// timers.
	/// </summary>
	public virtual void Update()
	{
		if (Global._tutorial_battle_stop)
		{
			if (!isAnimationStarted)
			{
				iTween.Stop(gameObject);
				isAnimationStarted = true;
				((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setIdleAttackAnimation();
			}
		}
		else
		{
			if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
			{
				return;
			}
			// Once life_CUR reaches zero, getToDeath sets isDead before its first yield, so this
			// branch starts only one death coroutine.
			if (!((Time.time - deathCheckTime <= 0.2f)))
			{
				if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).life_CUR <= 0)
				{
					this.StartCoroutine_Auto(getToDeath());
				}
				deathCheckTime = Time.time;
			}
			// Hand dropping pauses AI ticks, the attack cooldown and the shield cycle together.
			if (isAutomaticMode && !isDroppingHand)
			{
				// The tick fires once the elapsed time exceeds the interval. With 0.2 and a tick
				// at t=5.0, the next starts on the first frame after t=5.2.
				if (!((Time.time - lastAutomaticMashineTime <= automaticMashineIntervalReal)))
				{
					this.StartCoroutine_Auto(aiStateMashine());
					lastAutomaticMashineTime = Time.time;
				}
				// For example, with speedAttack 1.5 and a 0.5 second "attackup" clip, the next
				// attack is allowed 2.0 seconds after the last one began.
				if (!creatureCanAttack && !((Time.time - creatureCanAttackTime <= ((s_NpcParams)GetComponent(typeof(s_NpcParams))).speedAttack + ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).animationt["attackup"].length)))
				{
					creatureCanAttack = true;
					creatureCanAttackTime = Time.time;
				}
				// Raised once shieldtime plus shieldrechargetime has passed since the last raise.
				// Lowered in the branch below once shieldtime has passed.
				if (!((Time.time - shieldtime_time <= shieldtime + shieldrechargetime)) && !_is_shield_enabled)
				{
					enableShieldForDefence();
					shieldtime_time = Time.time;
				}
				if (!((Time.time - shieldtime_time <= shieldtime)) && _is_shield_enabled)
				{
					disableShieldForDefence();
				}
			}
		}
	}
	
	/// <summary>
	/// Plays the shield sound and attaches the effect to the HITPOINT transform, with its local
	/// position and rotation reset so it sits on that point. Update stamps shieldtime_time.
	/// </summary>
	private void enableShieldForDefence()
	{
		Global._playSound(gameObject, "unit_hedgehopper_shield");
		_shieldEff = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("common_hedgehopper_shield"), transform.position, Quaternion.identity);
		_shieldEff.transform.parent = Global.TraverseHierarchy(transform, "HITPOINT").transform;
		_shieldEff.transform.localPosition = Vector3.zero;
		_shieldEff.transform.localEulerAngles = Vector3.zero;
		_shieldEff.transform.localScale = new Vector3(1f, 1f, 1f);
		_is_shield_enabled = true;
	}
	
	/// <summary>
	/// Turns off the emitters, then destroys the effect after 0.5 seconds so the particles can
	/// fade. The flag is cleared even when no effect exists, as on death.
	/// </summary>
	private void disableShieldForDefence()
	{
		if (_shieldEff != null)
		{
			Global.TurnOffEmittersHierarchy(_shieldEff.transform);
		}
		if (_shieldEff != null)
		{
			Global.WaiterDestroyer(_shieldEff, 0.5f);
		}
		_is_shield_enabled = false;
	}
	
	/// <summary>
	/// Ignored while frozen, paralysed, shielded, already reacting or dropping the hand. A critical
	/// hit waits its animation length minus a 0.6 second lead, then restarts automatic mode and
	/// forces a tick. For example, a 1.6 second clip waits 1.0 second, and 0.7 seconds later
	/// isUnderStrike clears. A short hit waits its full length.
	/// </summary>
	public virtual IEnumerator s_AI_npc_HedgeHopper_command_gethitstrike(bool isCrit)
	{
		if (!isFreezed && !isParalized && !_is_shield_enabled && !isUnderStrike && !isDroppingHand)
		{
			isUnderStrike = true;
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = false;
			s_AI_npc_HedgeHopper_command_StopBeAutomaticBoy();
			iTween.Stop(gameObject);
			if (isCrit)
			{
				float realanimlengthFULL = ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setHitAnimation();
				// With a non-empty freeze stack, the wait and the 0.6 lead are both scaled by
				// Global.addPercentOfNumber with _icetower_percentslowage.
				if (someFreezeStack.length > 0)
				{
					realanimlengthFULL = Global.addPercentOfNumber(realanimlengthFULL, Global._icetower_percentslowage);
				}
				yield return new WaitForSeconds(realanimlengthFULL - ((someFreezeStack.length <= 0) ? 0.6f : Global.addPercentOfNumber(0.6f, Global._icetower_percentslowage)));
			}
			else
			{
				float realanimlengthSHORT = ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setHitShortAnimation();
				if (someFreezeStack.length > 0)
				{
					realanimlengthSHORT = Global.addPercentOfNumber(realanimlengthSHORT, Global._icetower_percentslowage);
				}
				yield return new WaitForSeconds(realanimlengthSHORT);
			}
			s_AI_npc_HedgeHopper_command_BeginBeAutomaticBoy();
			// isMoving is restored only if no freeze or paralysis started during the wait. It is
			// set again after the second wait for the same reason.
			if (!isFreezed && !isParalized)
			{
				((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = true;
			}
			s_AI_npc_command_runAutomaticForce();
			yield return new WaitForSeconds((someFreezeStack.length <= 0) ? 0.7f : Global.addPercentOfNumber(0.7f, Global._icetower_percentslowage));
			if (!isFreezed && !isParalized)
			{
				((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = true;
			}
			isUnderStrike = false;
		}
	}
	
	/// <summary>
	/// Does nothing if frozen or paralysed. Otherwise isDroppingHand blocks AI ticks, attacks and
	/// hit reactions while the "destroy" clip plays, and automatic mode resumes 0.6 seconds (scaled
	/// under freeze) before the clip ends. Unlike a hit, it forces no immediate tick.
	/// </summary>
	public virtual IEnumerator s_AI_npc_HedgeHopper_command_dropoffhand()
	{
		if (!isFreezed && !isParalized)
		{
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = false;
			isDroppingHand = true;
			s_AI_npc_HedgeHopper_command_StopBeAutomaticBoy();
			hasHand = false;
			iTween.Stop(gameObject);
			// setDestroyAnimation is invoked by name with the freeze stack length as its only
			// argument.
			UnityRuntimeServices.Invoke(GetComponent(typeof(s_CreatureAnimationController)), "setDestroyAnimation", new object[1] { someFreezeStack.length }, typeof(MonoBehaviour));
			float realanimlength = ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).animationt["destroy"].length;
			if (someFreezeStack.length > 0)
			{
				realanimlength = Global.addPercentOfNumber(realanimlength, Global._icetower_percentslowage);
			}
			yield return new WaitForSeconds(realanimlength - ((someFreezeStack.length <= 0) ? 0.6f : Global.addPercentOfNumber(0.6f, Global._icetower_percentslowage)));
			s_AI_npc_HedgeHopper_command_BeginBeAutomaticBoy();
			if (!isFreezed && !isParalized)
			{
				((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = true;
			}
			yield return new WaitForSeconds((someFreezeStack.length <= 0) ? 0.7f : Global.addPercentOfNumber(0.7f, Global._icetower_percentslowage));
			if (!isFreezed && !isParalized)
			{
				((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = true;
			}
			isDroppingHand = false;
		}
	}
	
	/// <summary>
	/// isDead is set first so Update and the AI stop at once. Loot is requested unless the creature
	/// is mad or was cast, and the shield and any carried emerald are dropped. Freeze flags and
	/// animation speed are reset so the death clip plays at normal speed.
	/// </summary>
	private IEnumerator getToDeath()
	{
		((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead = true;
		((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = false;
		if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMadness && !((s_NpcParams)GetComponent(typeof(s_NpcParams))).isCastedBySomeOne)
		{
			Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_dropSomething", new Array(((s_NpcParams)GetComponent(typeof(s_NpcParams))).label, gameObject.transform.position, ((s_NpcParams)GetComponent(typeof(s_NpcParams))).row));
		}
		disableShieldForDefence();
		Global._playSound(gameObject, "unit_hedgehopper_death");
		dropEmeraldIfAny();
		if (gameObject != null)
		{
			isFreezed = false;
			isParalized = false;
			((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setSpeedForAnimations(1f);
		}
		iTween.Stop(gameObject);
		// Waits the death clip length plus 1 second before removing the creature from _mobs by
		// name, then 3 more seconds before passing it to AnimationDeathWaiterDestroyer and
		// removing its tile markers.
		yield return new WaitForSeconds(((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setDeathAnimation() + 1f);
		((Hashtable)Global._mobs[string.Concat(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row)]).Remove(((UnityEngine.Object)gameObject).name);
		yield return new WaitForSeconds(3f);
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
	/// Returns null until the creature reaches cell 0. Global's nearest-enemy lookup is tried
	/// first. Otherwise tower keys "row_cell" are scanned from the current cell along the direction
	/// of travel, up to distanceSquareAttack cells inclusive. With row 2, cell 5 and range 2, going
	/// forward checks "2_5", "2_6", "2_7", and going backward checks "2_5", "2_4", "2_3".
	/// </summary>
	public virtual GameObject getOnDistanceEnemyForDamaging()
	{
		if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward > -1)
		{
			GameObject nearestEnemy = Global._getNearestEnemyOnRoadOnDistance_forNPCs(this.gameObject);
			if (nearestEnemy != null)
			{
				return nearestEnemy;
			}
			for (int i = 0; i <= ((s_NpcParams)GetComponent(typeof(s_NpcParams))).distanceSquareAttack; i++)
			{
				string key = string.Concat(string.Concat(string.Concat(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row), "_"), ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward + (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isForwardGoing ? i : -1 * i));
				if (Global._towers.ContainsKey(key))
				{
					object towerValue = ((Hashtable)Global._towers[key])["go"];
					if (!(towerValue is GameObject))
					{
						towerValue = RuntimeServices.Coerce(towerValue, typeof(GameObject));
					}
					GameObject towerObject = (GameObject)towerValue;
					if (towerObject != null)
					{
						// An object without s_CardParams counts only if it has a live s_NpcParams.
						// A card counts unless its isDead is set. The first live match wins.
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
		return null;
	}
	
	/// <summary>
	/// Spherical interpolation between the endpoints, lifted by half of full times the sine of
	/// corner in degrees. With full 10 and corner 90, the point rises 5 units.
	/// </summary>
	private Vector3 getPointOfFlying(Vector3 startpos, Vector3 endpos, float part, float full, GameObject onebolt, float mtime, float corner)
	{
		Vector3 result = Vector3.Slerp(startpos, endpos, part);
		result.y += full / 2f * Mathf.Sin(Mathf.Deg2Rad * corner);
		return result;
	}
	
	/// <summary>
	/// Builds and flies an arced projectile path. dist is the floor of the distance plus 1, and the
	/// flight time is 0.07 seconds per point. Because corner is updated after each push, point i
	/// uses the angle (i-1)/dist*180. With dist 4, lifts of 0, 1.41, 2 and 1.41 are added to the
	/// path toward an end point lowered by 4.
	/// </summary>
	private IEnumerator calculateAcrOfCatapultStone(Vector3 startpos, Vector3 endpos)
	{
		endpos.y -= 4f;
		float mtime = 0.07f;
		GameObject onebolt = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("common_missile_bomb"), startpos, Quaternion.identity);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array("newbattleeffects", onebolt));
		int dist = Mathf.FloorToInt(Vector3.Distance(startpos, endpos) + 1f);
		mtime *= (float)dist;
		float corner = 0f;
		Array pathVector = new Array();
		for (int iip = 1; iip <= dist; corner = (float)iip * 1f / (float)dist * 180f, iip++)
		{
			pathVector.Push(getPointOfFlying(startpos, endpos, (float)iip * 1f / (float)dist * 1f, (float)dist * 1f, onebolt, mtime * 1f, corner * 1f));
		}
		// Resetting y here affects only where the explosion spawns, since the path is already
		// built.
		endpos.y = 0f;
		Vector3[] builtinPath = (Vector3[])pathVector.ToBuiltin(typeof(Vector3));
		GameObject moveBolt = onebolt;
		Hashtable moveParams = new Hash();
		((Hashtable)moveParams).Add("path", builtinPath);
		((Hashtable)moveParams).Add("time", mtime);
		((Hashtable)moveParams).Add("delay", 0);
		((Hashtable)moveParams).Add("easetype", "linear");
		iTween.MoveTo(moveBolt, (Hashtable)moveParams);
		// Spin starts 0.07 seconds after the move: 3600 degrees about x over the same flight time.
		yield return new WaitForSeconds(0.07f);
		GameObject rotateBolt = onebolt;
		Hashtable rotateParams = new Hash();
		((Hashtable)rotateParams).Add("x", 3600);
		((Hashtable)rotateParams).Add("time", mtime);
		((Hashtable)rotateParams).Add("delay", 0);
		((Hashtable)rotateParams).Add("easetype", "linear");
		iTween.RotateAdd(rotateBolt, (Hashtable)rotateParams);
		// Measured from the spin start, this wait ends about when the path completes. Removing the
		// "m_bomb" child at impact hides the bomb at once while its emitters trail off, and the
		// object is destroyed 4 seconds later.
		yield return new WaitForSeconds(mtime);
		Global._playSound(gameObject, "unit_hedgehopper_hit");
		GameObject spellBumGO = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_BigGunExplosion"), new Vector3(endpos.x, endpos.y + 0.4f, endpos.z), Quaternion.identity);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array("newbattleeffects", spellBumGO));
		if (spellBumGO != null)
		{
			Global._p_FadeOutLight(0.1f, spellBumGO, 2.5f);
		}
		UnityEngine.Object.DestroyImmediate(((Component)onebolt.transform.Find("m_bomb")).gameObject);
		if (onebolt != null)
		{
			Global.TurnOffEmittersHierarchy(onebolt.transform);
		}
		if (onebolt != null)
		{
			Global.WaiterDestroyer(onebolt, 4f);
		}
		yield return new WaitForSeconds(0.1f);
		if (spellBumGO != null)
		{
			Global.TurnOffEmittersHierarchy(spellBumGO.transform);
		}
		if (spellBumGO != null)
		{
			Global.WaiterDestroyer(spellBumGO, 5f);
		}
	}
	
	/// <summary>
	/// Attack timeline. The animation starts and the shot fires at half its length. The stone
	/// launches 0.15 seconds later, and damage lands 0.95 seconds after that. With a 1.0 second
	/// clip, damage lands at 1.6 seconds, whether or not the projectile has arrived.
	/// </summary>
	public virtual IEnumerator s_AI_npc_HedgeHopper_command_makeDamageForCurrentTarget()
	{
		if (_aiCurrentTarget != null && !isFreezed && !isParalized)
		{
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = false;
			float animTime = ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setAttackAnimation();
			((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setIdleAttackAnimation();
			yield return new WaitForSeconds(animTime / 2f);
			Global._playSound(gameObject, "unit_hedgehopper_shot");
			GameObject spellEff1 = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_SturmGunShot"), transform.position, Quaternion.identity);
			Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array("newbattleeffects", spellEff1));
			string someEffPlaceName = "EFFUP";
			// The muzzle effect and the projectile origin use the EFFDOWN point when
			// _is_attack_animation_DOWN is set, otherwise EFFUP.
			if (((s_NpcParams)GetComponent(typeof(s_NpcParams)))._is_attack_animation_DOWN)
			{
				someEffPlaceName = "EFFDOWN";
			}
			spellEff1.transform.parent = Global.TraverseHierarchy(gameObject.transform, someEffPlaceName).transform;
			spellEff1.transform.localPosition = Vector3.zero;
			spellEff1.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
			spellEff1.transform.localScale = new Vector3(1f, 1f, 1f);
			if (spellEff1 != null)
			{
				Global._p_FadeOutLight(0.3f, spellEff1, 4f);
			}
			yield return new WaitForSeconds(0.15f);
			if (gameObject != null && _aiCurrentTarget != null)
			{
				this.StartCoroutine_Auto(calculateAcrOfCatapultStone(Global.TraverseHierarchy(gameObject.transform, someEffPlaceName).transform.position, _aiCurrentTarget.transform.position));
			}
			// Snapshot of the target, because later AI ticks can replace _aiCurrentTarget during
			// the waits.
			GameObject stoneTarget = _aiCurrentTarget;
			yield return new WaitForSeconds(0.95f);
			if (!isFreezed && !isParalized)
			{
				((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = true;
			}
			if (stoneTarget != null && !isFreezed && !isParalized)
			{
				// A random value between damage_MIN and damage_MAX is floored, then adjusted by
				// Global for the target before it is applied.
				int damage = Mathf.FloorToInt(UnityEngine.Random.Range(((s_NpcParams)GetComponent(typeof(s_NpcParams))).damage_MIN, ((s_NpcParams)GetComponent(typeof(s_NpcParams))).damage_MAX));
				damage = Global.decreaseDamageForHedgehopperIfShield_foruserunit(stoneTarget, damage);
				attackRealTarget(stoneTarget, damage);
			}
			yield return new WaitForSeconds(2f);
			if (spellEff1 != null)
			{
				Global.TurnOffEmittersHierarchy(spellEff1.transform);
			}
			if (spellEff1 != null)
			{
				Global.WaiterDestroyer(spellEff1, 2f);
			}
		}
	}
	
	/// <summary>
	/// An object without s_CardParams is treated as an NPC: its life drops and a strike-visual
	/// message is sent. A card with isPaling passes the damage to its palingGO card. Other cards
	/// take it themselves. Life is not clamped, so it can go below zero.
	/// </summary>
	private void attackRealTarget(GameObject _aiCurrentTargetW, int damage)
	{
		if (_aiCurrentTargetW != null)
		{
			if (_aiCurrentTargetW.GetComponent(typeof(s_CardParams)) == null)
			{
				((s_NpcParams)_aiCurrentTargetW.GetComponent(typeof(s_NpcParams))).life_CUR -= damage;
				Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", new Array(false, _aiCurrentTargetW));
			}
			else if (((s_CardParams)_aiCurrentTargetW.GetComponent(typeof(s_CardParams))).isPaling)
			{
				((s_CardParams)((s_CardParams)_aiCurrentTargetW.GetComponent(typeof(s_CardParams))).palingGO.GetComponent(typeof(s_CardParams))).life_CUR -= damage;
			}
			else
			{
				((s_CardParams)_aiCurrentTargetW.GetComponent(typeof(s_CardParams))).life_CUR -= damage;
			}
		}
	}
	
	/// <summary>
	/// Stops the creature for the spell's duration. The duration is coerced to a string and parsed
	/// with the invariant culture, so "2.5" means 2.5 seconds in any locale. Afterwards a sleeping
	/// creature stays stopped and keeps isFreezed. Animation speed returns to walkAnimationSpeed,
	/// and automatic mode resumes, only when the creature is not paralysed.
	/// </summary>
	public virtual IEnumerator s_AI_npc_HedgeHopper_SPELL_spellfreezing(Hashtable spellhash)
	{
		if (gameObject != null && !((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
		{
			isFreezed = true;
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isFrozen = true;
			GameObject spellBumGO = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_spellfreezing"), transform.position, Quaternion.identity);
			spellBumGO.transform.parent = Global.TraverseHierarchy(transform, "HITPOINT").transform;
			spellBumGO.transform.localPosition = Vector3.zero;
			spellBumGO.transform.localEulerAngles = Vector3.zero;
			spellBumGO.transform.localScale = new Vector3(1f, 1f, 1f);
			float walkanimspeed = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).walkAnimationSpeed;
			((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setSpeedForAnimations(0f);
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = false;
			s_AI_npc_HedgeHopper_command_StopBeAutomaticBoy();
			iTween.Stop(gameObject);
			object duration = spellhash["duration"];
			if (!(duration is string))
			{
				duration = RuntimeServices.Coerce(duration, typeof(string));
			}
			yield return new WaitForSeconds(float.Parse((string)duration, CultureInfo.InvariantCulture));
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
				if (!isParalized)
				{
					((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setSpeedForAnimations(walkanimspeed);
					if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isSlept)
					{
						s_AI_npc_HedgeHopper_command_BeginBeAutomaticBoy();
					}
				}
			}
			if (spellBumGO != null)
			{
				Global.TurnOffEmittersHierarchy(spellBumGO.transform);
			}
			if (spellBumGO != null)
			{
				Global.WaiterDestroyer(spellBumGO, 10f);
			}
		}
	}

	public virtual IEnumerator s_AI_npc_HedgeHopper_SPELL_spellparalizing(Hashtable spellhash) { return SPELL_spellparalizing(spellhash); }

	public virtual IEnumerator s_AI_npc_HedgeHopper_TOWER_somefreeze_from_laser(float duration) { return TOWER_somefreeze_from_laser(duration); }

	/// <summary>
	/// These overrides route the base hooks to this class's automatic-mode commands, so they also
	/// reset lastAutomaticMashineTime and redraw the interval.
	/// </summary>
	public override void stopBeAutomaticBoy() { s_AI_npc_HedgeHopper_command_StopBeAutomaticBoy(); }

	public override void beginBeAutomaticBoy() { s_AI_npc_HedgeHopper_command_BeginBeAutomaticBoy(); }
	
	/// <summary>
	/// Acts once per creature: it must be alive and not already mad. It reverses direction,
	/// requests loot unless cast, and drops any carried emerald. Because getToDeath skips loot for
	/// mad creatures, loot is not dropped twice. A frozen or paralysed creature only turns around.
	/// </summary>
	public virtual void s_AI_npc_HedgeHopper_SPELL_spellmadness()
	{
		if (gameObject != null && !((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead && !((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMadness)
		{
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isForwardGoing = false;
			if (gameObject != null && !((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
			{
				((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMadness = true;
				if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isCastedBySomeOne)
				{
					Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_dropSomething", new Array(((s_NpcParams)GetComponent(typeof(s_NpcParams))).label, gameObject.transform.position, ((s_NpcParams)GetComponent(typeof(s_NpcParams))).row));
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
	
	public virtual void Main()
	{
	}
}
