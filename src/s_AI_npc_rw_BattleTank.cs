/*
 * Drives a tank-type enemy on the battle grid, where position is a row plus forward and backward
 * cell numbers kept in the s_NpcParams component. Update checks health, and while automatic mode
 * is on it starts the aiStateMashine coroutine once per random interval. Each pass recomputes the
 * cells, picks a target and then does one thing: attack, approach the target, step along the row,
 * explode the row's emerald, or leave the field. Every move is an iTween MoveTo whose time is
 * distance divided by walkSpeed. Hit, hand-drop, freeze and madness commands switch automatic mode
 * off and turn it back on after timed waits, and state is shared through the Global tables _mobs,
 * _battleEmeralds and _towers.
 */
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;
using Array = UnityScript.Lang.Array;

[Serializable]
public partial class s_AI_npc_rw_BattleTank : s_AI_npc_rw_Freezable
{
	/// <summary>
	/// Attack cooldown flag. It is cleared when an attack starts and set again by Update once
	/// speedAttack plus the attack clip length have passed. aiStateMashine only starts an attack
	/// while it is true.
	/// </summary>
	public bool creatureCanAttack;

	/// <summary>
	/// Time the current attack cooldown began. It is also reset when the cooldown ends.
	/// </summary>
	private float creatureCanAttackTime;

	/// <summary>
	/// Lower bound of the random delay between automatic passes. Both bounds default to 0.2, so the
	/// delay is a fixed 0.2 s unless the inspector changes them.
	/// </summary>
	public float automaticMashineIntervalMin;

	/// <summary>
	/// Upper bound of that random delay, used together with automaticMashineIntervalMin.
	/// </summary>
	public float automaticMashineIntervalMax;

	/// <summary>
	/// When false, Update starts no decision passes and the attack cooldown is not refreshed.
	/// </summary>
	private bool isAutomaticMode;

	/// <summary>
	/// Time of the last pass or mode change. Update measures the interval from here.
	/// </summary>
	private float lastAutomaticMashineTime;

	/// <summary>
	/// Current delay between passes. It is redrawn on each Begin call and at the end of every pass.
	/// </summary>
	private float automaticMashineIntervalReal;

	/// <summary>
	/// Target chosen by the latest pass, or null when the tank is scared or nothing is in reach.
	/// The attack coroutine and attackRealTarget read it.
	/// </summary>
	private GameObject _aiCurrentTarget;

	/// <summary>
	/// Time of the last health check, used to limit those checks to one every 0.2 s.
	/// </summary>
	private float deathCheckTime;

	/// <summary>
	/// Cleared for good by s_AI_npc_BattleTank_command_dropoffhand.
	/// </summary>
	public bool hasHand;

	/// <summary>
	/// Set while a hit reaction runs, so a second hit during it is ignored.
	/// </summary>
	public bool isUnderStrike;

	private Shader someShader;

	/// <summary>
	/// Marker tile drawn under the forward cell. It is replaced on each pass and destroyed at
	/// death.
	/// </summary>
	private GameObject test_tile1;

	/// <summary>
	/// Marker tile drawn under the backward cell, handled the same way as test_tile1.
	/// </summary>
	private GameObject test_tile2;

	/// <summary>
	/// Makes the tutorial pause stop the tween and set the idle-attack animation only once.
	/// </summary>
	private bool isAnimationStarted;

	/// <summary>
	/// Defaults for the public fields. Unity overwrites serialized public fields with any values
	/// set in the inspector.
	/// </summary>
	public s_AI_npc_rw_BattleTank()
	{
		this.creatureCanAttack = true;
		this.automaticMashineIntervalMin = 0.2f;
		this.automaticMashineIntervalMax = 0.2f;
		this.hasHand = true;
	}

	/// <summary>
	/// Starts a pass at once, whatever isAutomaticMode is. It stamps the time so that Update's next
	/// pass waits a full interval.
	/// </summary>
	public virtual void s_AI_npc_command_runAutomaticForce()
	{
		this.StartCoroutine(this.aiStateMashine());
		this.lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// Draws a new interval, enables automatic mode and resets the timer. The first automatic pass
	/// therefore comes one interval later, for example 0.2 s.
	/// </summary>
	public virtual void s_AI_npc_BattleTank_command_BeginBeAutomaticBoy()
	{
		this.automaticMashineIntervalReal = UnityEngine.Random.Range(this.automaticMashineIntervalMin, this.automaticMashineIntervalMax);
		this.isAutomaticMode = true;
		this.lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// Only stops Update from starting new passes. A coroutine that is already running goes on to
	/// its end.
	/// </summary>
	public virtual void s_AI_npc_BattleTank_command_StopBeAutomaticBoy()
	{
		this.isAutomaticMode = false;
		this.lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// One decision pass. The branches below are tried in order and at most one of them acts.
	/// </summary>
	private IEnumerator aiStateMashine()
	{
		// While the tutorial pause is set, the tween is stopped every frame so the tank stays in
		// place until play resumes.
		while ((bool)Global._tutorial_battle_stop)
		{
			iTween.Stop(base.gameObject);
			yield return null;
		}
		if (((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isDead)
		{
			yield break;
		}
		// Must run before target selection, because getOnDistanceEnemyForDamaging reads
		// cellForward and isForwardGoing, and picking up an emerald here flips isForwardGoing.
		this.calculateCurrentCells();
		// The old markers are destroyed before new ones are drawn, so only one pair exists at a
		// time.
		if ((!Extensions.Equals(this.test_tile1, null) ? 1 : 0) != 0)
		{
			UnityEngine.Object.DestroyImmediate(this.test_tile1);
		}
		if ((!Extensions.Equals(this.test_tile2, null) ? 1 : 0) != 0)
		{
			UnityEngine.Object.DestroyImmediate(this.test_tile2);
		}
		this.test_tile1 = Global.testDrawTileUnderNpc(((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).row, ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).cellForward);
		this.test_tile2 = Global.testDrawTileUnderNpc(((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).row, ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).cellBackward);
		// A scared tank gets no target, so it falls through to the movement branches.
		if (((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isScared)
		{
			this._aiCurrentTarget = null;
		}
		else
		{
			this._aiCurrentTarget = this.getOnDistanceEnemyForDamaging();
		}
		if ((!Extensions.Equals(this._aiCurrentTarget, null) ? 1 : 0) != 0)
		{
			// Out-of-range test. Distance to the target is measured from the body centre, which is
			// x minus xcenteroffset when going forward and x plus it when going back, then
			// compared with distanceAttack. Example: going forward at x=10 with offset 1 measures
			// from x=9; a target 2.5 away with distanceAttack 2 makes the tank walk toward it.
			if (!(Vector3.Distance(this._aiCurrentTarget.transform.position, new Vector3(base.gameObject.transform.position.x - ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).xcenteroffset, base.gameObject.transform.position.y, base.gameObject.transform.position.z)) <= ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).distanceAttack) && ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isForwardGoing || !(Vector3.Distance(this._aiCurrentTarget.transform.position, new Vector3(base.gameObject.transform.position.x + ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).xcenteroffset, base.gameObject.transform.position.y, base.gameObject.transform.position.z)) <= ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).distanceAttack) && !((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isForwardGoing)
			{
				if (((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isMoving)
				{
					this.makeStepToAttackingTarget();
				}
			}
			else if (this.creatureCanAttack && !this.isDroppingHand && ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isMoving)
			{
				iTween.Stop(base.gameObject);
				this.creatureCanAttackTime = Time.time;
				this.creatureCanAttack = false;
				// Faces the target on the horizontal plane only, by keeping the tank's own y.
				base.gameObject.transform.LookAt(new Vector3(this._aiCurrentTarget.transform.position.x, base.gameObject.transform.position.y, this._aiCurrentTarget.transform.position.z));
				this.StartCoroutine(this.s_AI_npc_BattleTank_command_makeDamageForCurrentTarget());
			}
			else
			{
				// In range but unable to attack: the tank stands still and waits.
				iTween.Stop(base.gameObject);
			}
		}
		else if (((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).cellForward > -4 && ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isMadness && !((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isForwardGoing)
		{
			// Untargeted branches, tried in order. A maddened tank that is going backward and
			// still has cellForward above -4 retreats one tile per pass.
			if (((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isMoving)
			{
				this.makeStepBackward();
			}
		}
		else if (((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).cellForward <= 8 && ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isForwardGoing)
		{
			// A tank going forward steps one tile at a time up to cellForward 8.
			if (((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isMoving)
			{
				this.makeStepForward();
			}
		}
		else if ((bool)Global._battleEmeralds.ContainsKey(((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).row.ToString()) && RuntimeServices.ToBool(((Hashtable)Global._battleEmeralds[((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).row.ToString()])["exists"]) && ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).cellForward > 8)
		{
			// Past cell 8, if the row's emerald entry exists and is flagged "exists", the tank
			// takes the emerald branch instead of moving to the fixed point.
			if (((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isMoving)
			{
				this.makeEmeraldOnTopOfMob();
			}
		}
		else if (((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isForwardGoing)
		{
			// Any other forward-going tank past cell 8 heads for the fixed point in
			// makeStepForwardToEmeraldCastle.
			if (((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isMoving)
			{
				this.makeStepForwardToEmeraldCastle();
			}
		}
		else if (((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).cellForward > -4 && !((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isForwardGoing)
		{
			// A backward-going tank without madness retreats one tile per pass while cellForward
			// is above -4.
			if (((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isMoving)
			{
				this.makeStepBackward();
			}
		}
		else if (((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).cellForward <= -4 && !((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isForwardGoing)
		{
			// At cellForward -4 or below while going backward, the tank leaves the field. It
			// releases a carried emerald's on-field flag, is marked dead and is removed from its
			// row's _mobs table by name. Object.Destroy only takes effect at the end of the frame,
			// so the component reads that follow it still work.
			if ((bool)((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isEmerald)
			{
				((Hashtable)Global._battleEmeralds[((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).row.ToString()])["onthefield"] = false;
			}
			((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isMoving = false;
			iTween.Stop(base.gameObject);
			((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isDead = true;
			UnityEngine.Object.Destroy(base.gameObject);
			((Hashtable)Global._mobs[((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).row.ToString()]).Remove(base.gameObject.name);
		}
		// Runs after whichever branch acted. An emerald carrier going backward at cellForward -1
		// or below, for example -2, clears the row's on-field flag even before it reaches -4.
		if ((((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).cellForward <= -1 ? 1 : 0) != 0 && !((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isForwardGoing && RuntimeServices.ToBool(((Hashtable)Global._battleEmeralds[((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).row.ToString()])["onthefield"]) && ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isEmerald)
		{
			((Hashtable)Global._battleEmeralds[((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).row.ToString()])["onthefield"] = false;
		}
		// New random delay for the next pass.
		this.automaticMashineIntervalReal = UnityEngine.Random.Range(this.automaticMashineIntervalMin, this.automaticMashineIntervalMax);
	}

	/// <summary>
	/// Tweens straight to the target's full position, height included. Stopping the current tween
	/// first keeps tweens from stacking, and the walk animation is only set if the tank is still
	/// alive.
	/// </summary>
	private void makeStepToAttackingTarget()
	{
		((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isMoving = true;
		iTween.Stop(base.gameObject);
		Vector3 v = this._aiCurrentTarget.transform.position;
		float num = Vector3.Distance(v, base.gameObject.transform.position);
		base.gameObject.transform.LookAt(new Vector3(v.x, base.gameObject.transform.position.y, v.z));
		GameObject who = base.gameObject;
		Hash hash = new Hash();
		hash.Add("x", v.x);
		hash.Add("y", v.y);
		hash.Add("z", v.z);
		// Tween time is distance divided by walkSpeed, giving a constant speed. Example: 6 units
		// at walkSpeed 2 gives a 3 s linear move.
		hash.Add("time", num * 1f / (((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).walkSpeed * 1f));
		hash.Add("delay", 0);
		hash.Add("easetype", "linear");
		iTween.MoveTo(who, hash);
		if (!((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isDead)
		{
			((s_CreatureAnimationController)base.GetComponent(typeof(s_CreatureAnimationController))).setWalkAnimation();
		}
	}

	/// <summary>
	/// If the row's emerald is on the field, this asks the game controller to explode it on that
	/// row, clears the flag and returns without moving. Otherwise it tweens toward a fixed world
	/// point that is the same for every row.
	/// </summary>
	private void makeStepForwardToEmeraldCastle()
	{
		if (RuntimeServices.ToBool(((Hashtable)Global._battleEmeralds[((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).row.ToString()])["onthefield"]))
		{
			// Stamps the explosion time. The loss check below stays suppressed for 4 s after it.
			Global._letNotLooseBattleTime = Time.time;
			((Hashtable)Global._battleEmeralds[((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).row.ToString()])["onthefield"] = false;
			Global.globalBus.SendMessage("c_GameController_Battle_command_LetEmeraldExplodeOnBattleRow", ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).row);
			return;
		}
		((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isMoving = true;
		iTween.Stop(base.gameObject);
		// Fixed destination, not looked up per row.
		Vector3 v = new Vector3(-7.9429846f, 0f, 15.65416f);
		float num = Vector3.Distance(v, base.gameObject.transform.position);
		base.gameObject.transform.LookAt(new Vector3(v.x, base.gameObject.transform.position.y, v.z));
		Global._playSound(base.gameObject, "unit_battletank_cycle");
		GameObject who = base.gameObject;
		Hash hash = new Hash();
		hash.Add("x", v.x);
		hash.Add("y", v.y);
		hash.Add("z", v.z);
		hash.Add("time", num * 1f / (((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).walkSpeed * 1f));
		hash.Add("delay", 0);
		hash.Add("easetype", "linear");
		iTween.MoveTo(who, hash);
		if (!((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isDead)
		{
			((s_CreatureAnimationController)base.GetComponent(typeof(s_CreatureAnimationController))).setWalkAnimation();
		}
		// Loss request. It is sent only when no loss fade is running and more than 4 s have passed
		// since the last emerald explosion. Example: explosion at t=10, a pass at t=13 sends
		// nothing, a pass at t=14.5 sends it.
		if (!Global._isFadeDownCounterForLooseBattleGame && !(Time.time - Global._letNotLooseBattleTime <= 4f))
		{
			Global.globalBus.SendMessage("c_GameController_Battle_command_LetLooseBattleGame");
		}
	}

	/// <summary>
	/// Tweens to the next tile forward on the same row. A scared tank uses an offset of 0, so it
	/// only moves back to the centre of its current tile.
	/// </summary>
	private void makeStepForward()
	{
		((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isMoving = true;
		iTween.Stop(base.gameObject);
		int row = ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).row;
		int cellForward = ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).cellForward;
		int num;
		if (((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isScared)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		// World position of the destination tile, looked up by row and cell.
		Vector3 v = Global.getVector3OfTileByRowCol(row, cellForward + num, false, false);
		float num2 = Vector3.Distance(v, base.gameObject.transform.position);
		base.gameObject.transform.LookAt(new Vector3(v.x, base.gameObject.transform.position.y, v.z));
		Global._playSound(base.gameObject, "unit_battletank_cycle");
		GameObject who = base.gameObject;
		Hash hash = new Hash();
		hash.Add("x", v.x);
		hash.Add("y", v.y);
		hash.Add("z", v.z);
		hash.Add("time", num2 * 1f / (((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).walkSpeed * 1f));
		hash.Add("delay", 0);
		hash.Add("easetype", "linear");
		iTween.MoveTo(who, hash);
		if (!((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isDead)
		{
			((s_CreatureAnimationController)base.GetComponent(typeof(s_CreatureAnimationController))).setWalkAnimation();
		}
	}

	/// <summary>
	/// Turns to face the tile behind without moving or touching isMoving. Madness uses it when the
	/// tank is frozen or paralysed.
	/// </summary>
	private void makeLookBackward()
	{
		int row = ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).row;
		int cellForward = ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).cellForward;
		int num2;
		if (((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isScared)
		{
			num2 = 0;
		}
		else
		{
			num2 = 1;
		}
		// Same tile choice as makeStepBackward: one cell back, or the current cell when scared.
		Vector3 v = Global.getVector3OfTileByRowCol(row, cellForward - num2, false, false);
		float num = Vector3.Distance(v, base.gameObject.transform.position);
		base.gameObject.transform.LookAt(new Vector3(v.x, base.gameObject.transform.position.y, v.z));
	}

	/// <summary>
	/// Mirror of makeStepForward: tweens to the tile one cell back, or re-centres on the current
	/// tile when scared.
	/// </summary>
	private void makeStepBackward()
	{
		((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isMoving = true;
		iTween.Stop(base.gameObject);
		int row = ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).row;
		int cellForward = ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).cellForward;
		int num;
		if (((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isScared)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		// Destination tile, with the cell lowered by the offset.
		Vector3 v = Global.getVector3OfTileByRowCol(row, cellForward - num, false, false);
		float num2 = Vector3.Distance(v, base.gameObject.transform.position);
		base.gameObject.transform.LookAt(new Vector3(v.x, base.gameObject.transform.position.y, v.z));
		Global._playSound(base.gameObject, "unit_battletank_cycle");
		GameObject who = base.gameObject;
		Hash hash = new Hash();
		hash.Add("x", v.x);
		hash.Add("y", v.y);
		hash.Add("z", v.z);
		hash.Add("time", num2 * 1f / (((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).walkSpeed * 1f));
		hash.Add("delay", 0);
		hash.Add("easetype", "linear");
		iTween.MoveTo(who, hash);
		if (!((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isDead)
		{
			((s_CreatureAnimationController)base.GetComponent(typeof(s_CreatureAnimationController))).setWalkAnimation();
		}
	}

	/// <summary>
	/// Finds the cell under the body centre, shifted by xcenteroffset against the direction of
	/// travel. Example: x=10 and offset 1 going forward looks up x=9. On a cell change the old
	/// forward cell becomes cellBackward and emerald bottles are checked; if nothing changes,
	/// cellBackward keeps its value.
	/// </summary>
	private void calculateCurrentCells()
	{
		int cellByVector =  Global.getCellByVector3(
            new Vector3(
                base.gameObject.transform.position.x - ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).xcenteroffset * ((!((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isForwardGoing) ? (-1) : 1),
                base.gameObject.transform.position.y,
                base.gameObject.transform.position.z
            )
            , 
            false
        );
		if (cellByVector != ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).cellForward)
		{
			((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).cellBackward = ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).cellForward;
			// Looks through every bottle entry for one on this row and the newly entered cell.
			// Each entry's value is a GameObject whose "mesh" child carries s_EmeraldParams.
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(Global._battleEmeraldBotles);
			while (enumerator.MoveNext())
			{
				DictionaryEntry dictionaryEntry = (DictionaryEntry)enumerator.Current;
				// Null entries are skipped before any component is read.
				if (!RuntimeServices.EqualityOperator(dictionaryEntry.Value, null) && ((s_EmeraldParams)((GameObject)dictionaryEntry.Value).transform.Find("mesh").GetComponent(typeof(s_EmeraldParams))).cell == cellByVector && ((s_EmeraldParams)((GameObject)dictionaryEntry.Value).transform.Find("mesh").GetComponent(typeof(s_EmeraldParams))).row == ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).row)
				{
					((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).cellForward = cellByVector;
					((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isForwardGoing = false;
					((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isEmerald = true;
					// Picks up the bottle: the tank turns back, is flagged as a carrier and gets
					// an emerald model parented 6 units above it, and the bottle object is
					// destroyed.
					this._someEmerald = (GameObject)UnityEngine.Object.Instantiate((GameObject)Global.gass.Load("common_emerald"), Vector3.zero, Quaternion.identity);
					this._someEmerald.transform.parent = base.gameObject.transform;
					this._someEmerald.transform.localPosition = new Vector3(0, 6, 0);
					((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).cellForward = cellByVector;
					UnityEngine.Object.Destroy((UnityEngine.Object)RuntimeServices.Coerce(dictionaryEntry.Value, typeof(UnityEngine.Object)));
					UnityRuntimeServices.Update(enumerator, dictionaryEntry);
					// Returns early, stopping at the first matching bottle. cellForward has
					// already been set above, so skipping the final assignment is harmless.
					return;
				}
			}
		}
		((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).cellForward = cellByVector;
	}

	/// <summary>
	/// Runs in this order: tutorial pause, dead check, throttled health check, automatic-mode gate,
	/// pass start, then attack cooldown refresh.
	/// </summary>
	public virtual void Update()
	{
		if ((bool)Global._tutorial_battle_stop)
		{
			if (!this.isAnimationStarted)
			{
				iTween.Stop(base.gameObject);
				this.isAnimationStarted = true;
				((s_CreatureAnimationController)base.GetComponent(typeof(s_CreatureAnimationController))).setIdleAttackAnimation();
			}
			return;
		}
		if (((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isDead)
		{
			return;
		}
		// At most one health check per 0.2 s. getToDeath sets isDead at once, so the dead check
		// above stops a second death coroutine from starting on later frames.
		if (!(Time.time - this.deathCheckTime <= 0.2f))
		{
			if (((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).life_CUR <= 0)
			{
				this.StartCoroutine(this.getToDeath());
			}
			this.deathCheckTime = Time.time;
		}
		// Dropping the hand or leaving automatic mode pauses both new passes and cooldown
		// recovery.
		if (!(bool)this.isAutomaticMode || (bool)this.isDroppingHand)
		{
			return;
		}
		// Example: interval 0.2 and last pass at 5.0 means the next pass starts on the first frame
		// after 5.2.
		if (!(Time.time - this.lastAutomaticMashineTime <= this.automaticMashineIntervalReal))
		{
			this.StartCoroutine(this.aiStateMashine());
			this.lastAutomaticMashineTime = Time.time;
		}
		// Cooldown length is speedAttack plus the attack clip length. Example: speedAttack 2 and a
		// 1.5 s clip allow a new attack 3.5 s after the last one began.
		if (!(bool)this.creatureCanAttack && !(Time.time - this.creatureCanAttackTime <= (float)((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).speedAttack + ((s_CreatureAnimationController)base.GetComponent(typeof(s_CreatureAnimationController))).animationt["attack"].length))
		{
			this.creatureCanAttack = true;
			this.creatureCanAttackTime = Time.time;
		}
	}

	/// <summary>
	/// Hit reaction, ignored while frozen, paralysed, already hit or dropping the hand. Automatic
	/// mode stays off for the whole animation and is then turned back on with an immediate forced
	/// pass. isUnderStrike is only cleared after a further 0.7 s wait.
	/// </summary>
	public virtual IEnumerator s_AI_npc_BattleTank_command_gethitstrike(bool isCrit)
	{
		if (!isFreezed && !isParalized && !isUnderStrike && !isDroppingHand)
		{
			isUnderStrike = true;
			((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isMoving = false;
			this.s_AI_npc_BattleTank_command_StopBeAutomaticBoy();
			iTween.Stop(base.gameObject);
			if (isCrit)
			{
				float realanimlengthFULL = ((s_CreatureAnimationController)base.GetComponent(typeof(s_CreatureAnimationController))).setHitAnimation();
				// With any freeze stacks, the clip time is raised by
				// Global._icetower_percentslowage to match the slowed animation.
				if (this.someFreezeStack.length > 0)
				{
					realanimlengthFULL = Global.addPercentOfNumber(realanimlengthFULL, Global._icetower_percentslowage);
				}
				// A critical hit ends 0.6 s before its clip does, with that 0.6 also scaled under
				// freeze. Example: a 2.0 s clip with no freeze waits 1.4 s.
				yield return new UnityEngine.WaitForSeconds(realanimlengthFULL - (((int)this.someFreezeStack.length <= 0) ? 0.6f : Global.addPercentOfNumber(0.6f, Global._icetower_percentslowage)));
			}
			else
			{
				float realanimlengthSHORT = ((s_CreatureAnimationController)base.GetComponent(typeof(s_CreatureAnimationController))).setHitShortAnimation();
				if (this.someFreezeStack.length > 0)
				{
					realanimlengthSHORT = Global.addPercentOfNumber(realanimlengthSHORT, Global._icetower_percentslowage);
				}
				yield return new UnityEngine.WaitForSeconds(realanimlengthSHORT);
			}
			// Begin comes first so interval and timer are reset; the forced pass then acts at once
			// instead of waiting a full interval.
			this.s_AI_npc_BattleTank_command_BeginBeAutomaticBoy();
			// isMoving is set again only if no freeze or paralysis started meanwhile. The check is
			// repeated after the 0.7 s wait because either state can begin during it.
			if (!isFreezed && !isParalized)
			{
				((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isMoving = true;
			}
			this.s_AI_npc_command_runAutomaticForce();
			yield return new UnityEngine.WaitForSeconds(((int)this.someFreezeStack.length <= 0) ? 0.7f : Global.addPercentOfNumber(0.7f, Global._icetower_percentslowage));
			if (!isFreezed && !isParalized)
			{
				((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isMoving = true;
			}
			isUnderStrike = false;
		}
	}

	/// <summary>
	/// Hand-drop reaction, skipped while frozen or paralysed. The destroy animation is called by
	/// name with the freeze stack count as argument. Waits the destroy clip length minus 0.6 s,
	/// both scaled under freeze, then resumes automatic mode without a forced pass.
	/// </summary>
	public virtual IEnumerator s_AI_npc_BattleTank_command_dropoffhand()
	{
		if (!isFreezed && !isParalized)
		{
			((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isMoving = false;
			// While this is set, Update starts no passes, no attack can start and new hits are
			// ignored.
			isDroppingHand = true;
			this.s_AI_npc_BattleTank_command_StopBeAutomaticBoy();
			hasHand = false;
			iTween.Stop(base.gameObject);
			UnityRuntimeServices.Invoke(((s_CreatureAnimationController)base.GetComponent(typeof(s_CreatureAnimationController))), "setDestroyAnimation", new object[1] { this.someFreezeStack.length }, typeof(MonoBehaviour));
			float realanimlength = ((s_CreatureAnimationController)base.GetComponent(typeof(s_CreatureAnimationController))).animationt["destroy"].length;
			if (this.someFreezeStack.length > 0)
			{
				realanimlength = Global.addPercentOfNumber(realanimlength, Global._icetower_percentslowage);
			}
			yield return new UnityEngine.WaitForSeconds(realanimlength - (((int)this.someFreezeStack.length <= 0) ? 0.6f : Global.addPercentOfNumber(0.6f, Global._icetower_percentslowage)));
			this.s_AI_npc_BattleTank_command_BeginBeAutomaticBoy();
			if (!isFreezed && !isParalized)
			{
				((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isMoving = true;
			}
			// A further 0.7 s, or the scaled value under freeze, before isDroppingHand is cleared.
			yield return new UnityEngine.WaitForSeconds(((int)this.someFreezeStack.length <= 0) ? 0.7f : Global.addPercentOfNumber(0.7f, Global._icetower_percentslowage));
			if (!isFreezed && !isParalized)
			{
				((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isMoving = true;
			}
			isDroppingHand = false;
		}
	}

	/// <summary>
	/// Death sequence. isDead and isMoving are set first so every other routine stops acting at
	/// once. Loot is dropped only if the tank was neither maddened nor cast by someone, since
	/// madness already dropped it. The explosion and flame effects are registered in the
	/// "newbattleeffects" destroy group.
	/// </summary>
	private IEnumerator getToDeath()
	{
		((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isDead = true;
		((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isMoving = false;
		// Loot request carries the label, current position and row.
		if (!((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isMadness && !((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isCastedBySomeOne)
		{
			Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_dropSomething", new Array(new object[3] { ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).label, base.gameObject.transform.position, ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).row }));
		}
		Global._playSound(base.gameObject, "unit_battletank_explosion");
		// Explosion spawns 0.4 units above the tank and the flame at 454 only 0.1 above.
		GameObject spellBumGO = (GameObject)UnityEngine.Object.Instantiate((GameObject)Global.gass.Load("spells_TechDeathExplosion"), new Vector3(base.gameObject.transform.position.x, base.gameObject.transform.position.y + 0.4f, base.gameObject.transform.position.z), Quaternion.identity);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[2] { "newbattleeffects", spellBumGO }));
		if (!Extensions.Equals(spellBumGO, null))
		{
			Global._p_FadeOutLight(0.1f, spellBumGO, 4f);
		}
		Global._playSound(base.gameObject, "tower_flamethrower_fire");
		GameObject spellBumGOFIRE = (GameObject)UnityEngine.Object.Instantiate((GameObject)Global.gass.Load("spells_TechDeathFlame"), new Vector3(base.gameObject.transform.position.x, base.gameObject.transform.position.y + 0.1f, base.gameObject.transform.position.z), Quaternion.identity);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[2] { "newbattleeffects", spellBumGOFIRE }));
		this.dropEmeraldIfAny();
		// Freeze and paralysis are cleared and animation speed reset to 1 so the death animation
		// plays at normal speed.
		if (!Extensions.Equals(base.gameObject, null))
		{
			isFreezed = false;
			isParalized = false;
			((s_CreatureAnimationController)base.GetComponent(typeof(s_CreatureAnimationController))).setSpeedForAnimations(1f);
		}
		iTween.Stop(base.gameObject);
		// Waits the death clip length plus 1 s; for example a 1.2 s clip waits 2.2 s.
		yield return new UnityEngine.WaitForSeconds(((s_CreatureAnimationController)base.GetComponent(typeof(s_CreatureAnimationController))).setDeathAnimation() + 1f);
		if (!Extensions.Equals(spellBumGO, null))
		{
			Global.TurnOffEmittersHierarchy(spellBumGO.transform);
		}
		if (!Extensions.Equals(spellBumGO, null))
		{
			Global.WaiterDestroyer(spellBumGO, 3);
		}
		((Hashtable)Global._mobs[((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).row.ToString()]).Remove(base.gameObject.name);
		yield return new UnityEngine.WaitForSeconds(3f);
		// After 3 more seconds, the tank's own removal is handed to AnimationDeathWaiterDestroyer
		// with 5.
		Global.AnimationDeathWaiterDestroyer(base.gameObject, 5);
		if (!Extensions.Equals(spellBumGOFIRE, null))
		{
			Global.TurnOffEmittersHierarchy(spellBumGOFIRE.transform);
		}
		if (!Extensions.Equals(spellBumGOFIRE, null))
		{
			Global.WaiterDestroyer(spellBumGOFIRE, 10);
		}
		if (!Extensions.Equals(spellBumGOFIRE, null))
		{
			Global._p_FadeOutLight(0.8f, spellBumGOFIRE, 3f);
		}
		if ((!Extensions.Equals(this.test_tile1, null) ? 1 : 0) != 0)
		{
			UnityEngine.Object.DestroyImmediate(this.test_tile1);
		}
		if ((!Extensions.Equals(this.test_tile2, null) ? 1 : 0) != 0)
		{
			UnityEngine.Object.DestroyImmediate(this.test_tile2);
		}
	}

	/// <summary>
	/// Only looks for targets while cellForward is above -1. The global nearest-enemy lookup is
	/// tried first; otherwise the row's cells are scanned outward in the direction of travel and
	/// the first living one is returned.
	/// </summary>
	public virtual GameObject getOnDistanceEnemyForDamaging()
	{
		if (((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).cellForward > -1)
		{
			GameObject gameObject = Global._getNearestEnemyOnRoadOnDistance_forNPCs(base.gameObject);
			if (!Extensions.Equals(gameObject, null))
			{
				return gameObject;
			}
			// Checks distanceSquareAttack+1 cells, starting with the current one. Example: row 2,
			// cell 5, going backward, distanceSquareAttack 2 gives keys "2_5", "2_4", "2_3".
			for (int i = 0; i <= ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).distanceSquareAttack; i++)
			{
				string key =  string.Concat(((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).row.ToString() + "_", (((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).cellForward + ((!((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isForwardGoing) ? ((-1) * i) : i)));
				if ((bool)Global._towers.ContainsKey(key))
				{
					GameObject gameObject2 = (GameObject)((Hashtable)Global._towers[key])["go"];
					if (!Extensions.Equals(gameObject2, null))
					{
						// An object without s_CardParams counts only if it has a living
						// s_NpcParams. A card counts if it is not dead.
						if (Extensions.Equals(gameObject2.GetComponent(typeof(s_CardParams)) as s_CardParams, null))
						{
							if (!Extensions.Equals(gameObject2.GetComponent(typeof(s_NpcParams)) as s_NpcParams, null) && !((s_NpcParams)gameObject2.GetComponent(typeof(s_NpcParams))).isDead)
							{
								return gameObject2;
							}
						}
						else if (!((s_CardParams)gameObject2.GetComponent(typeof(s_CardParams))).isDead)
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
	/// Attack coroutine, skipped if there is no target or the tank is frozen or paralysed. The
	/// attack animation's length sets the wait before damage, after which the idle-attack pose is
	/// set.
	/// </summary>
	public virtual IEnumerator s_AI_npc_BattleTank_command_makeDamageForCurrentTarget()
	{
		if (!Extensions.Equals(_aiCurrentTarget, null) && !isFreezed && !isParalized)
		{
			((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isMoving = false;
			Global._playSound(base.gameObject, "unit_battletank_stop");
			float animTime = ((s_CreatureAnimationController)base.GetComponent(typeof(s_CreatureAnimationController))).setAttackAnimation();
			((s_CreatureAnimationController)base.GetComponent(typeof(s_CreatureAnimationController))).setIdleAttackAnimation();
			Global._playSound(base.gameObject, "unit_battletank_shot");
			GameObject spellEff1 = (GameObject)UnityEngine.Object.Instantiate((GameObject)Global.gass.Load("spells_BigGunShot"), transform.position, Quaternion.identity);
			// The muzzle effect is parented to the barrel-end joint only to take its position and
			// rotation, then unparented so it stays in the world and does not follow the turret.
			spellEff1.transform.parent = transform.Find("mesh/Pelvis_jnt/bashnya_1_jnt/bashnya_2_jnt/bashnya_3_jnt/dulo_1_jnt/dulo_2_jnt/dulo_3_jnt/dulo_end_jnt/EFF1");
			spellEff1.transform.localPosition = Vector3.zero;
			spellEff1.transform.localEulerAngles = new Vector3(0, 0, -270);
			spellEff1.transform.localScale = new Vector3(1, 1, 1);
			if (!Extensions.Equals(spellEff1, null))
			{
				Global._p_FadeOutLight(0.9f, spellEff1, 3.5f);
			}
			spellEff1.transform.parent = null;
			// Damage comes 0.2 s before the attack animation ends.
			yield return new UnityEngine.WaitForSeconds(animTime - 0.2f);
			if (!isFreezed && !isParalized)
			{
				((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).isMoving = true;
			}
			GameObject spellBumGO = null;
			// Target and freeze state are checked again, since either can change during the wait.
			if (!Extensions.Equals(_aiCurrentTarget, null) && !isFreezed && !isParalized)
			{
				// Damage is a Random.Range value between damage_MIN and damage_MAX, rounded down,
				// then reduced by the shield function for the target.
				int damage = Mathf.FloorToInt(UnityEngine.Random.Range(((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).damage_MIN, ((s_NpcParams)base.GetComponent(typeof(s_NpcParams))).damage_MAX));
				damage = Global.decreaseDamageForHedgehopperIfShield_foruserunit(_aiCurrentTarget, damage);
				attackRealTarget(damage);
				Global._playSound(base.gameObject, "unit_battletank_hit");
				spellBumGO = (GameObject)UnityEngine.Object.Instantiate((GameObject)Global.gass.Load("spells_BigGunExplosion"), new Vector3(_aiCurrentTarget.transform.position.x, _aiCurrentTarget.transform.position.y + 0.4f, _aiCurrentTarget.transform.position.z), Quaternion.identity);
				Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[2] { "newbattleeffects", spellBumGO }));
				if (!Extensions.Equals(spellBumGO, null))
				{
					Global._p_FadeOutLight(0.1f, spellBumGO, 2.5f);
				}
			}
			// After a further 0.2 s both effects stop emitting and are queued for destruction,
			// after 0.9 s and 5 s.
			yield return new UnityEngine.WaitForSeconds(0.2f);
			if (!Extensions.Equals(spellEff1, null))
			{
				Global.TurnOffEmittersHierarchy(spellEff1.transform);
			}
			if (!Extensions.Equals(spellEff1, null))
			{
				Global.WaiterDestroyer(spellEff1, 0.9f);
			}
			if (!Extensions.Equals(spellBumGO, null))
			{
				Global.TurnOffEmittersHierarchy(spellBumGO.transform);
			}
			if (!Extensions.Equals(spellBumGO, null))
			{
				Global.WaiterDestroyer(spellBumGO, 5);
			}
		}
	}

	/// <summary>
	/// Three cases. A target without s_CardParams loses s_NpcParams life and gets a strike visual
	/// message. A card flagged isPaling passes the damage to its palingGO's card. Any other card
	/// loses its own life. Life is subtracted without clamping, so it can go below zero.
	/// </summary>
	private void attackRealTarget(int damage)
	{
		if (!Extensions.Equals(_aiCurrentTarget, null))
		{
			if (Extensions.Equals(_aiCurrentTarget.GetComponent(typeof(s_CardParams)) as s_CardParams, null))
			{
				((s_NpcParams)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).life_CUR = ((s_NpcParams)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).life_CUR - damage;
				Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", new Array(new object[2] { false, _aiCurrentTarget }));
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
	}

	/// <summary>
	/// Freeze spell, only for a living tank. Animation speed drops to 0 and movement and automatic
	/// mode stop for the duration; then state is restored unless sleep or paralysis now holds it.
	/// </summary>
	public virtual IEnumerator s_AI_npc_BattleTank_SPELL_spellfreezing(Hashtable spellhash)
    {
        if (!Extensions.Equals(this.gameObject, null) && !this.GetComponent<s_NpcParams>().isDead)
        {
            this.isFreezed = true;
            this.GetComponent<s_NpcParams>().isFrozen = true;
            GameObject spFREEZE = (GameObject)Global.gass.Load("spells_spellfreezing");
            spFREEZE = (GameObject)GameObject.Instantiate(spFREEZE, this.transform.position, Quaternion.identity);
            // The freeze effect is attached at the HITPOINT child so it follows the body.
            spFREEZE.transform.parent = Global.TraverseHierarchy(this.transform, "HITPOINT").transform;
            spFREEZE.transform.localPosition = Vector3.zero;
            spFREEZE.transform.localEulerAngles = new Vector3(0, 0, 0);
            spFREEZE.transform.localScale = new Vector3(1, 1, 1);
            // Speed the animations are restored to when the freeze ends.
            float _animspeed = this.GetComponent<s_NpcParams>().walkAnimationSpeed;
            this.GetComponent<s_CreatureAnimationController>().setSpeedForAnimations(0.0f);
            this.GetComponent<s_NpcParams>().isMoving = false;
            this.s_AI_npc_BattleTank_command_StopBeAutomaticBoy();
            iTween.Stop(this.gameObject);
            // Duration parsed with the invariant culture, so "1.5" reads as 1.5 s whatever the
            // device locale.
            yield return new WaitForSeconds(float.Parse(spellhash["duration"].ToString(), System.Globalization.CultureInfo.InvariantCulture));
            // A sleeping tank stays still and keeps isFreezed set; isFrozen is cleared in any
            // case.
            if (!this.GetComponent<s_NpcParams>().isSlept)
            {
                this.GetComponent<s_NpcParams>().isMoving = true;
            }
            if (!Extensions.Equals(this.gameObject, null))
            {
                if (!this.GetComponent<s_NpcParams>().isSlept)
                {
                    this.isFreezed = false;
                }
                this.GetComponent<s_NpcParams>().isFrozen = false;
                // Paralysis keeps the animation stopped and automatic mode off.
                if (!isParalized)
                {
                    this.GetComponent<s_CreatureAnimationController>().setSpeedForAnimations(_animspeed);
                    if (!this.GetComponent<s_NpcParams>().isSlept)
                    {
                        this.s_AI_npc_BattleTank_command_BeginBeAutomaticBoy();
                    }
                }
            }
            // The effect stops emitting and is destroyed 10 s later, so its particles can fade
            // out.
            if (!Extensions.Equals(spFREEZE, null))
            {
                Global.TurnOffEmittersHierarchy(spFREEZE.transform);
            }
            if (!Extensions.Equals(spFREEZE, null))
            {
                Global.WaiterDestroyer(spFREEZE, 10);
            }
        }
    }

	/// <summary>
	/// Routes the tank-specific paralysis message to SPELL_spellparalizing.
	/// </summary>
	public virtual IEnumerator s_AI_npc_BattleTank_SPELL_spellparalizing(Hashtable spellhash) { return SPELL_spellparalizing(spellhash); }

	/// <summary>
	/// Routes the laser slow message to TOWER_somefreeze_from_laser.
	/// </summary>
	public virtual IEnumerator s_AI_npc_BattleTank_TOWER_somefreeze_from_laser(float duration) { return TOWER_somefreeze_from_laser(duration); }

	/// <summary>
	/// Maps the generic stop call onto this class's automatic-mode command.
	/// </summary>
	public override void stopBeAutomaticBoy() { s_AI_npc_BattleTank_command_StopBeAutomaticBoy(); }

	/// <summary>
	/// Maps the generic start call onto this class's automatic-mode command.
	/// </summary>
	public override void beginBeAutomaticBoy() { s_AI_npc_BattleTank_command_BeginBeAutomaticBoy(); }

	/// <summary>
	/// Madness spell, applied once to a living tank. It turns the tank backward and drops loot
	/// unless it was cast by someone. Since getToDeath skips loot for maddened tanks, loot drops
	/// only once.
	/// </summary>
	public virtual void s_AI_npc_BattleTank_SPELL_spellmadness()
    {
        if (!Extensions.Equals(this.gameObject, null) && this.GetComponent<s_NpcParams>().isDead == false && this.GetComponent<s_NpcParams>().isMadness == false)
        {
            this.GetComponent<s_NpcParams>().isForwardGoing = false;
            if (!Extensions.Equals(this.gameObject, null) && this.GetComponent<s_NpcParams>().isDead == false)
            {
                this.GetComponent<s_NpcParams>().isMadness = true;
                if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isCastedBySomeOne)
                {
                    Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_dropSomething", new Array(new object[3] { ((s_NpcParams)GetComponent(typeof(s_NpcParams))).label, this.gameObject.transform.position, ((s_NpcParams)GetComponent(typeof(s_NpcParams))).row }));
                }
                // A carried emerald is released at the moment of madness.
                this.dropEmeraldIfAny();
                // A tank that can move steps back at once. A frozen or paralysed one only turns,
                // and later passes do the retreating.
                if (!this.isFreezed && !this.isParalized)
                {
                    this.makeStepBackward();
                }else{
                    this.makeLookBackward();
                }
            }
        }
    }

	/// <summary>
	/// Empty entry point; it does nothing.
	/// </summary>
	public virtual void Main()
	{
	}
}
