/*
 * Drives a tower unit that fires arcing rockets down its own row and damages a 3x3 block of tiles
 * around the target. Update polls for death every 0.2 s and, in automatic mode, starts
 * aiStateMashine at a randomized interval. aiStateMashine picks the target and, when in range and
 * off cooldown, starts the attack coroutine, which launches the rocket coroutine; the rocket
 * applies the splash damage on arrival. Shared flags (creatureCanAttack, isAutomaticMode,
 * isUnderStrike) and the s_NpcParams isDead flag coordinate these coroutines, hit reactions and
 * death.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class s_AI_towernpc_rw_BigDestroyer : MonoBehaviour
{
	/// <summary>
	/// Attack cooldown flag: cleared when an attack starts, set back by Update once speedAttack
	/// plus the attack clip length has passed since creatureCanAttackTime.
	/// </summary>
	public bool creatureCanAttack = true;

	private float creatureCanAttackTime;

	/// <summary>
	/// Bounds for the random delay between AI ticks; equal defaults make the delay a fixed 0.2 s.
	/// </summary>
	public float automaticMashineIntervalMin = 0.2f;

	public float automaticMashineIntervalMax = 0.2f;

	private bool isAutomaticMode;

	private float lastAutomaticMashineTime;

	/// <summary>
	/// Current tick delay, re-rolled when automatic mode begins and after each tick that finds the
	/// unit alive.
	/// </summary>
	private float automaticMashineIntervalReal;

	private GameObject _aiCurrentTarget;

	/// <summary>
	/// Time of the last life check in Update, which throttles death detection to one check per 0.2
	/// s.
	/// </summary>
	private float deathCheckTime;

	/// <summary>
	/// Public re-entry guard for hit reactions; it stays true until 0.7 s after automatic mode
	/// resumes.
	/// </summary>
	public bool isUnderStrike;

	/// <summary>
	/// Ensures the tutorial pause stops tweens and sets the idle-attack pose only once; it is never
	/// reset here.
	/// </summary>
	private bool isAnimationStarted;

	public virtual void Start()
	{
		creatureCanAttackTime = Time.time;
		lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// Runs one AI tick at once and restarts the interval timer, so Update does not fire a second
	/// tick straight after.
	/// </summary>
	public virtual void s_AI_npc_command_runAutomaticForce()
	{
		StartCoroutine(aiStateMashine());
		lastAutomaticMashineTime = Time.time;
	}

	public virtual void s_AI_npc_BigDestroyer_command_BeginBeAutomaticBoy()
	{
		// Rolls the tick delay before enabling the mode, so Update never compares against a stale
		// or zero interval.
		automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
		isAutomaticMode = true;
		lastAutomaticMashineTime = Time.time;
	}

	public virtual void s_AI_npc_BigDestroyer_command_StopBeAutomaticBoy()
	{
		isAutomaticMode = false;
		lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// Slerps between the two points and lifts y by half the path's point count times sin(corner);
	/// for example full 10 and corner 90 give a lift of 5.
	/// </summary>
	private Vector3 getPointOfFlying(Vector3 startpos, Vector3 endpos, float part, float full, GameObject onebolt, float mtime, float corner)
	{
		Vector3 result = Vector3.Slerp(startpos, endpos, part);
		result.y += full / 2f * Mathf.Sin(Mathf.Deg2Rad * corner);
		return result;
	}

	/// <summary>
	/// Spawns the rocket and muzzle effect, tweens the rocket along an arc, then on arrival spawns
	/// the explosion, shakes the camera, applies splash damage and winds the effects down.
	/// </summary>
	private IEnumerator calculateAcrOfCatapultStone(Vector3 startpos, Vector3 endpos, int e_row, int e_cell)
	{
		// Sinks the arc's endpoint 4 units, so the rocket's path ends below the tile rather than
		// at its height.
		endpos.y -= 4f;
		float mtime2 = 0.1f;
		GameObject onebolt = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("common_missile_rocket"), startpos, Quaternion.identity);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[2]
		{
			(object)"newbattleeffects",
			onebolt
		}));
		Global._playSound(base.gameObject, "unit_bigdestroyer_shot_2");
		GameObject spellEff1 = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_RocketShot"), new Vector3(startpos.x - 3f, 11f, startpos.z), Quaternion.identity);
		spellEff1.transform.localEulerAngles = new Vector3(0f, 0f, -25f);
		if ((bool)spellEff1)
		{
			Global._p_FadeOutLight(1.5f, spellEff1, 5f);
		}
		// One path point per unit of distance plus one, and 0.1 s of flight per point; a distance
		// of 19.4 gives 20 points and a 2 s flight.
		int dist = Mathf.FloorToInt(Vector3.Distance(startpos, endpos) + 1f);
		mtime2 *= (float)dist;
		float corner = 0f;
		Array pathVector = new Array();
		for (int iip = 1; iip <= dist; iip++)
		{
			pathVector.Push(getPointOfFlying(startpos, endpos, (float)iip * 1f / (float)dist * 1f, (float)dist * 1f, onebolt, mtime2 * 1f, corner * 1f));
			// The corner is updated after the push, so each point uses the previous step's angle:
			// the first point gets no lift and, with 10 points, the sixth peaks at 90 degrees with
			// a lift of 5.
			corner = ((float)iip * 1f / (float)dist * 180f);
		}
		// The explosion below is spawned at ground level, not at the lowered path end.
		endpos.y = 0f;
		Vector3[] builtinPath = (Vector3[])pathVector.ToBuiltin(typeof(Vector3));
		// Reading index 1 needs at least two points, which holds when the start and target are at
		// least 1 unit apart.
		onebolt.transform.LookAt(builtinPath[1]);
		Global._playSound(onebolt, "unit_bigdestroyer_rocket");
		Hashtable tweenArgs = new Hash();
		tweenArgs.Add("path", builtinPath);
		tweenArgs.Add("time", mtime2);
		tweenArgs.Add("delay", 0);
		tweenArgs.Add("easetype", "linear");
		tweenArgs.Add("orienttopath", true);
		iTween.MoveTo(onebolt, tweenArgs);
		// Waits out the tween plus 0.05 s, so damage and the explosion land after the rocket
		// reaches the last point.
		yield return new WaitForSeconds(mtime2 + 0.05f);
		Global._playSound(base.gameObject, "unit_bigdestroyer_hit");
		GameObject spellBumGO = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_RocketExplosion"), new Vector3(endpos.x, endpos.y + 0.4f, endpos.z), Quaternion.identity);
		if ((bool)spellBumGO)
		{
			Global._p_FadeOutLight(0.2f, spellBumGO, 4f);
		}
		iTween.ShakePosition(Global._walkerCamera, new Vector3(0.2f, 0.2f, 0.2f), 0.3f);
		// Rolls the base damage once per shot between the shooter's minimum and maximum;
		// killAllOnTheWay adds per-target bonuses.
		int damage = Mathf.FloorToInt(UnityEngine.Random.Range(((s_NpcParams)GetComponent(typeof(s_NpcParams))).damage_MIN, ((s_NpcParams)GetComponent(typeof(s_NpcParams))).damage_MAX));
		killAllOnTheWay(e_row, e_cell, damage);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[2]
		{
			(object)"newbattleeffects",
			spellBumGO
		}));
		// Removes the rocket mesh child at once while the emitters are switched off and the root
		// lingers for delayed destruction, so trails can fade.
		UnityEngine.Object.DestroyImmediate(onebolt.transform.Find("m_rocket").gameObject);
		if ((bool)onebolt)
		{
			Global.TurnOffEmittersHierarchy(onebolt.transform);
		}
		if ((bool)onebolt)
		{
			Global.WaiterDestroyer(onebolt, 4);
		}
		if ((bool)spellEff1)
		{
			Global.TurnOffEmittersHierarchy(spellEff1.transform);
		}
		if ((bool)spellEff1)
		{
			Global.WaiterDestroyer(spellEff1, 5);
		}
		if ((bool)spellBumGO)
		{
			Global.WaiterDestroyer(spellBumGO, 5);
		}
		yield return new WaitForSeconds(2f);
		if ((bool)spellBumGO)
		{
			Global.TurnOffEmittersHierarchy(spellBumGO.transform);
		}
	}

	/// <summary>
	/// Damages live, non-madness mobs in rows row-1 to row+1 whose forward or backward cell falls
	/// within cell-1 to cell+1. Only the centre tile takes full damage; every other tile, including
	/// the same cell in a neighbouring row, takes half rounded down, so 15 becomes 7.
	/// </summary>
	private void killAllOnTheWay(int row, int cell, int damage)
	{
		Hashtable e = null;
		for (int dRow = -1; dRow <= 1; dRow++)
		{
			// Rows are keyed by their number as a string; a row with no entry is skipped, so edge
			// rows need no bounds check.
			if (!Global._mobs.ContainsKey((row + dRow).ToString()))
			{
				continue;
			}
			e = (Hashtable)Global._mobs[(row + dRow).ToString()];
			for (int dCell = -1; dCell <= 1; dCell++)
			{
				foreach (DictionaryEntry de in e)
				{
					GameObject go = (GameObject)(de.Value as Hashtable)["go"];
					int forward = ((s_NpcParams)go.GetComponent(typeof(s_NpcParams))).cellForward;
					int backward = ((s_NpcParams)go.GetComponent(typeof(s_NpcParams))).cellBackward;
					bool dead = ((s_NpcParams)go.GetComponent(typeof(s_NpcParams))).isDead;
					bool madness = ((s_NpcParams)go.GetComponent(typeof(s_NpcParams))).isMadness;
					// Dead or madness mobs are never hit, and a mob is only considered in a pass
					// if one of its two cells matches the cell being scanned.
					if (dead || madness || (forward != cell + dCell && backward != cell + dCell))
					{
						continue;
					}
					// A mob spanning two cells would match two passes; it is skipped in the side
					// passes if it touches the centre cell, so it takes one full-strength centre
					// hit instead.
					if (dCell != 0 && (forward == cell || backward == cell))
					{
						continue;
					}
					// In the cell+1 pass, a mob also touching cell-1 was already hit in the cell-1
					// pass and is skipped, so each mob is damaged at most once per row.
					if (dCell == 1 && (forward == cell - 1 || backward == cell - 1))
					{
						continue;
					}
					// These bonuses are applied to a per-target copy, so the base damage stays the
					// same for every target in the same blast.
					int hitDamage = Global.increaseDamageForSpellCallToArms(damage);
					hitDamage = Global.increaseDamageFromRadarTower(hitDamage);
					hitDamage = Global.increaseDamageFromParalizing(go, hitDamage);
					// Crit is rolled from the shooter's two chances and the target's current and
					// maximum life, before this hit lowers it.
					bool critDamage = Global._calculateCritHit(((s_NpcParams)GetComponent(typeof(s_NpcParams)))._chanceForCritToHealthNpc, ((s_NpcParams)GetComponent(typeof(s_NpcParams)))._chanceForCritToIllNpc, ((s_NpcParams)go.GetComponent(typeof(s_NpcParams))).life_CUR, ((s_NpcParams)go.GetComponent(typeof(s_NpcParams))).life_MAX);
					// Full damage only for the target tile itself.
					if (dRow == 0 && dCell == 0)
					{
						((s_NpcParams)go.GetComponent(typeof(s_NpcParams))).life_CUR -= hitDamage;
					}
					else
					{
						((s_NpcParams)go.GetComponent(typeof(s_NpcParams))).life_CUR -= Mathf.FloorToInt((float)hitDamage / 2f);
					}
					// The crit result only selects the strike visual here; it does not change the
					// damage already subtracted.
					Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", new Array(new object[2]
					{
						critDamage,
						go
					}));
				}
			}
		}
	}

	/// <summary>
	/// One AI tick: waits while the tutorial pause is active, keeping tweens stopped, then finds a
	/// target; it attacks when off cooldown and within distanceAttack of the unit's centre, shifted
	/// along x by xcenteroffset, and shows idle when there is no target.
	/// </summary>
	private IEnumerator aiStateMashine()
	{
		while (Global._tutorial_battle_stop)
		{
			iTween.Stop(base.gameObject);
			yield return null;
		}
		if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
		{
			_aiCurrentTarget = getOnDistanceEnemyForDamaging();
			if ((bool)_aiCurrentTarget)
			{
				if (creatureCanAttack && Vector3.Distance(_aiCurrentTarget.transform.position, new Vector3(base.gameObject.transform.position.x + ((s_NpcParams)GetComponent(typeof(s_NpcParams))).xcenteroffset, base.gameObject.transform.position.y, base.gameObject.transform.position.z)) <= ((s_NpcParams)GetComponent(typeof(s_NpcParams))).distanceAttack)
				{
					// Cooldown starts at launch time and is cleared in Update, so overlapping
					// attacks cannot start while it runs.
					creatureCanAttackTime = Time.time;
					creatureCanAttack = false;
					StartCoroutine(s_AI_npc_BigDestroyer_command_makeDamageForCurrentTarget());
				}
			}
			else
			{
				((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setIdleAnimation();
			}
			automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
		}
	}

	private void makeLookBackward()
	{
		int row = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).row;
		int cell = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward;
		// A scared unit looks at its own forward cell; otherwise it looks one cell back.
		int howFarForLook = (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isScared) ? 1 : 0;
		Vector3 to = Global.getVector3OfTileByRowCol(row, cell - howFarForLook, false, false);
		// Keeps the unit's own height, so it turns only around the vertical axis.
		base.gameObject.transform.LookAt(new Vector3(to.x, base.gameObject.transform.position.y, to.z));
	}

	public virtual void Update()
	{
		if (Global._tutorial_battle_stop)
		{
			if (!isAnimationStarted)
			{
				iTween.Stop(base.gameObject);
				isAnimationStarted = true;
				((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setIdleAttackAnimation();
			}
			return;
		}
		if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
		{
			return;
		}
		// Throttles the life check; once life is at or below zero, getToDeath sets isDead and the
		// early return above stops any further death coroutine.
		if (!(Time.time - deathCheckTime <= 0.2f))
		{
			if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).life_CUR <= 0)
			{
				StartCoroutine(getToDeath());
			}
			deathCheckTime = Time.time;
		}
		if (!isAutomaticMode)
		{
			return;
		}
		// Starts a tick once the rolled interval has elapsed; the tick coroutine re-rolls the
		// interval itself.
		if (!(Time.time - lastAutomaticMashineTime <= automaticMashineIntervalReal))
		{
			StartCoroutine(aiStateMashine());
			lastAutomaticMashineTime = Time.time;
		}
		// Cooldown length is speedAttack plus the attack clip length, so the next shot cannot
		// start before the firing animation finishes.
		if (!creatureCanAttack && !(Time.time - creatureCanAttackTime <= ((s_NpcParams)GetComponent(typeof(s_NpcParams))).speedAttack + ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).animationt["attack"].length))
		{
			creatureCanAttack = true;
			creatureCanAttackTime = Time.time;
		}
	}

	/// <summary>
	/// Hit reaction: pauses automatic mode for the hit clip, with 0.6 s trimmed off a critical
	/// hit's clip, then resumes and forces an immediate tick; hits arriving while isUnderStrike is
	/// set are ignored.
	/// </summary>
	public virtual IEnumerator s_AI_towernpc_command_gethitstrike(bool isCrit)
	{
		if (!isUnderStrike)
		{
			isUnderStrike = true;
			s_AI_npc_BigDestroyer_command_StopBeAutomaticBoy();
			if (isCrit)
			{
				float realanimlengthFULL = ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setHitAnimation();
				yield return new WaitForSeconds(realanimlengthFULL - 0.6f);
			}
			else
			{
				float realanimlengthSHORT = ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setHitShortAnimation();
				yield return new WaitForSeconds(realanimlengthSHORT);
			}
			s_AI_npc_BigDestroyer_command_BeginBeAutomaticBoy();
			s_AI_npc_command_runAutomaticForce();
			yield return new WaitForSeconds(0.7f);
			isUnderStrike = false;
		}
	}

	private IEnumerator getToDeath()
	{
		// Reports the death before setting isDead; from then on Update returns early and
		// BrakeBuilding does nothing.
		Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard", ((s_NpcParams)GetComponent(typeof(s_NpcParams))).label);
		((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead = true;
		((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = false;
		// The death effects spawn at the HITPOINT child, and the flame is parented to it so it
		// follows the dying model.
		GameObject hitpoint = Global.TraverseHierarchy(base.gameObject.transform, "HITPOINT");
		Global._playSound(base.gameObject, "unit_flamethrowerman_death");
		GameObject spellBum = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_RoboTankDeathExplosion"), hitpoint.transform.position, Quaternion.identity);
		if ((bool)spellBum)
		{
			Global._p_FadeOutLight(0.2f, spellBum, 5f);
		}
		iTween.Stop(base.gameObject);
		yield return new WaitForSeconds(((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setDeathAnimation());
		Global._playSound(base.gameObject, "unit_bigdestroyer_fire");
		GameObject spellBumGOFIRE = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_WTDFlame"), hitpoint.transform.position, Quaternion.identity);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[2]
		{
			(object)"newbattleeffects",
			spellBumGOFIRE
		}));
		spellBumGOFIRE.transform.parent = hitpoint.transform;
		spellBumGOFIRE.transform.localPosition = Vector3.zero;
		spellBumGOFIRE.transform.localEulerAngles = new Vector3(25f, 0f, 354f);
		yield return new WaitForSeconds(1f);
		// The tower registry is keyed as row_cellForward; the entry is removed 1 s after the flame
		// appears, not at the moment of death.
		Global._towers.Remove(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row + "_" + ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward);
		yield return new WaitForSeconds(3f);
		Global.AnimationDeathWaiterDestroyer(base.gameObject, 5);
		if ((bool)spellBumGOFIRE)
		{
			Global.TurnOffEmittersHierarchy(spellBumGOFIRE.transform);
		}
		if ((bool)spellBumGOFIRE)
		{
			Global.WaiterDestroyer(spellBumGOFIRE, 10);
		}
		if ((bool)spellBumGOFIRE)
		{
			Global._p_FadeOutLight(0.8f, spellBumGOFIRE, 3f);
		}
		if ((bool)spellBum)
		{
			Global.TurnOffEmittersHierarchy(spellBum.transform);
		}
		if ((bool)spellBum)
		{
			Global.WaiterDestroyer(spellBum, 1);
		}
	}

	/// <summary>
	/// Target search is restricted to the unit's own row.
	/// </summary>
	public virtual GameObject getOnDistanceNotMadnessEnemyForDamaging()
	{
		return Global._getNearestEnemyOnRoadOnDistance(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row, base.gameObject);
	}

	public virtual GameObject getOnDistanceEnemyForDamaging()
	{
		GameObject notMadnessEnemy = getOnDistanceNotMadnessEnemyForDamaging();
		if ((bool)notMadnessEnemy)
		{
			return notMadnessEnemy;
		}
		return null;
	}

	/// <summary>
	/// Returns an NPC's forward cell, or a card's cell when the target has no s_NpcParams; a
	/// missing target yields 0.
	/// </summary>
	private int getCellByTarget(GameObject tg)
	{
		if (!tg)
		{
			return 0;
		}
		return ((((s_NpcParams)tg.GetComponent(typeof(s_NpcParams))) == null) ? ((s_CardParams)tg.GetComponent(typeof(s_CardParams))).cell : ((s_NpcParams)tg.GetComponent(typeof(s_NpcParams))).cellForward);
	}

	/// <summary>
	/// Starts the attack animation, waits 0.2 s, then fires a rocket at the target's tile in this
	/// unit's own row; the target is re-checked after the wait because it can be destroyed
	/// meanwhile.
	/// </summary>
	public virtual IEnumerator s_AI_npc_BigDestroyer_command_makeDamageForCurrentTarget()
	{
		if ((bool)_aiCurrentTarget)
		{
			float animTime = ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setAttackAnimation();
			((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setIdleAttackAnimation();
			yield return new WaitForSeconds(0.2f);
			if ((bool)_aiCurrentTarget)
			{
				if ((bool)base.gameObject)
				{
					// Range(0, 100) with integers yields 0 to 99, so the rocket leaves from EFF7
					// 51% of the time and from EFF6 otherwise.
					string startPlaceRocket = ((UnityEngine.Random.Range(0, 100) <= 50) ? "EFF7" : "EFF6");
					int currentCell = getCellByTarget(_aiCurrentTarget);
					// The target's cell is read once, before the flight, so the blast lands on the
					// tile the target occupied at launch.
					StartCoroutine(calculateAcrOfCatapultStone(Global.TraverseHierarchy(base.gameObject.transform, startPlaceRocket).transform.position, Global.getVector3OfTileByRowCol(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row, currentCell, false, false), ((s_NpcParams)GetComponent(typeof(s_NpcParams))).row, currentCell));
				}
				yield return new WaitForSeconds(animTime);
			}
		}
	}

	/// <summary>
	/// Single-target variant: rolls crit from the target's life before the hit, subtracts the full
	/// damage and sends the strike visual.
	/// </summary>
	private void attackRealTarget(GameObject _aiCurrentTargetW, int damage)
	{
		if (_aiCurrentTargetW != null)
		{
			bool critDamage = Global._calculateCritHit(((s_NpcParams)GetComponent(typeof(s_NpcParams)))._chanceForCritToHealthNpc, ((s_NpcParams)GetComponent(typeof(s_NpcParams)))._chanceForCritToIllNpc, ((s_NpcParams)_aiCurrentTargetW.GetComponent(typeof(s_NpcParams))).life_CUR, ((s_NpcParams)_aiCurrentTargetW.GetComponent(typeof(s_NpcParams))).life_MAX);
			((s_NpcParams)_aiCurrentTargetW.GetComponent(typeof(s_NpcParams))).life_CUR -= damage;
			Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", new Array(new object[2]
			{
				critDamage,
				_aiCurrentTargetW
			}));
		}
	}

	public virtual void s_AI_tower_command_BrakeBuilding()
	{
		// The isDead check makes repeated calls harmless: the unit returns to the deck, leaves the
		// tower registry and is destroyed only once.
		if ((bool)(s_NpcParams)GetComponent(typeof(s_NpcParams)) && !((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
		{
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead = true;
			Global.globalBus.SendMessage("c_GameController_Battle_backTowerUnitToDeck", ((s_NpcParams)GetComponent(typeof(s_NpcParams))).label);
			Global._towers.Remove(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row + "_" + ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward);
			UnityEngine.Object.Destroy(base.gameObject, 0.1f);
		}
	}

	public virtual void Main()
	{
	}
}
