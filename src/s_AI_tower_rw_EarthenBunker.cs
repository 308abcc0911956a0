/*
 * A Unity component that drives a gun tower: in automatic mode it repeatedly scans its own row for
 * the furthest-advanced live enemy at or before its own cell, swings and recoils a gun, and
 * launches a shell that re-aims at the target's predicted position until it lands and deals
 * damage. Update is the clock for everything: it starts scans at randomized intervals, reopens the
 * attack gate once speedAttack seconds have passed and the last shell is resolved, and polls
 * health every 0.1 s to start the death sequence. creatureCanAttack and
 * _isCurrentAttackForTargetFinal are shared by Update, the scan and the two destroy helpers, so a
 * new shot waits until the previous shell has been resolved.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class s_AI_tower_rw_EarthenBunker : MonoBehaviour {

	/// <summary>
	/// Attack gate: cleared when a shot starts, set again only by Update after the cooldown, and
	/// only while no shell is pending.
	/// </summary>
	public bool creatureCanAttack = true;
	/// <summary>
	/// Cooldown start, reset when a shell is resolved, so speedAttack counts from the end of the
	/// previous shot rather than from its launch.
	/// </summary>
	private float 	creatureCanAttackTime;

	/// <summary>
	/// Bounds for the random scan interval; with both at 0.5 the interval is always 0.5 s.
	/// </summary>
	public float 		automaticMashineIntervalMin = 0.5f;
	public float 		automaticMashineIntervalMax = 0.5f;
	private bool 		isAutomaticMode = false;
	private float 		lastAutomaticMashineTime;
	private float 		automaticMashineIntervalReal;

	/// <summary>
	/// Set by each scan; when no real enemy qualifies it holds the row's placeholder object and the
	/// flag below stays false.
	/// </summary>
	private GameObject 	_aiCurrentTarget;
	private bool 		_aiCurrentTarget_flag;

	private float 		deathCheckTime;


	/// <summary>
	/// False while a shell is in flight; Update will not reopen the attack gate until a destroy
	/// helper sets it back to true.
	/// </summary>
	private	bool 	_isCurrentAttackForTargetFinal = true;


	/* * SPEEDS ** */
	private	float 	fireBallSpeed 			= 30f;

	/* * EXPLOSIONS IS COLLIDED ** */
	private	float 	explosion_fireDistance 	= 1.5f;

	/// <summary>
	/// Timestamps start at spawn, so the first cooldown and first health poll count from here.
	/// </summary>
	public void Start () {
		creatureCanAttackTime = Time.time;
		deathCheckTime = Time.time;
	}
	/// <summary>
	/// Rolls a fresh interval and restarts the timer, so the first scan happens one interval after
	/// enabling.
	/// </summary>
	public void s_AI_tower_EarthenBunker_command_BeginBeAutomaticBoy () {
		automaticMashineIntervalReal = Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
		isAutomaticMode = true;
		lastAutomaticMashineTime = Time.time;
	}
	/// <summary>
	/// Update returns early once this is false, so scans, cooldown and health polling all stop.
	/// </summary>
	public void s_AI_tower_EarthenBunker_command_StopBeAutomaticBoy () {
		isAutomaticMode = false;
		lastAutomaticMashineTime = Time.time;
	}
	
	/// <summary>
	/// Waits out a tutorial pause, then fires only if the scan found a real enemy that is neither
	/// dead nor maddened and the gate is open.
	/// </summary>
	private IEnumerator aiStateMashine () {
		while(Global._tutorial_battle_stop)
			yield return null;
		if(GetComponent<s_CardParams>().isDead) yield break;
		// Returns a two-element array: [target GameObject, found flag].
		var centerMobArray = getOnDistanceEnemyForDamaging();
		_aiCurrentTarget = (GameObject)centerMobArray[0];
		_aiCurrentTarget_flag = (bool)centerMobArray[1];
		if(_aiCurrentTarget_flag && _aiCurrentTarget != null && !_aiCurrentTarget.GetComponent<s_NpcParams>().isDead && !_aiCurrentTarget.GetComponent<s_NpcParams>().isMadness && creatureCanAttack) {
			creatureCanAttack = false;
			_isCurrentAttackForTargetFinal = false;

			StartCoroutine(s_AI_tower_EarthenBunker_command_makeDamageForCurrentTarget());
		}
		// Rerolls the interval for the next Update comparison and restarts its timer.
		automaticMashineIntervalReal = Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
		lastAutomaticMashineTime = Time.time;
	}

	public void Update () {
		if(Global._tutorial_battle_stop  || !isAutomaticMode || GetComponent<s_CardParams>().isDead) return;

		/* * AUTOMATIC MASH * */
		if ( (Time.time - lastAutomaticMashineTime) > automaticMashineIntervalReal) {
			// Resets the timer right away, so a scan delayed by a pause cannot be started again on
			// the next frames.
			StartCoroutine(aiStateMashine());
			lastAutomaticMashineTime = Time.time;
		}

		/* * ATTACK INTERVAL * */
		if ( (Time.time - creatureCanAttackTime) > GetComponent<s_CardParams>().speedAttack && _isCurrentAttackForTargetFinal ) {
			creatureCanAttack = true;
			creatureCanAttackTime = Time.time;
		}

		/* * DEAD CHECK * */
		if((Time.time - deathCheckTime) > 0.1f) {
			// getToDeath sets isDead before its first yield, so from the next frame Update returns
			// early and the death sequence starts only once.
			if(GetComponent<s_CardParams>().life_CUR <= 0) {
				StartCoroutine(getToDeath());
			}
			deathCheckTime = Time.time;
		}
	}
	
	
	/* ******************************************* GETTING TO DEATH *********************************************** */
	private IEnumerator getToDeath () {
		
		// Tells the battle controller which card died before marking it dead.
		Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard", GetComponent<s_CardParams>().label);
		GetComponent<s_CardParams>().isDead = true;
		Global._playSound(gameObject, "tower_destruction");
		
		GameObject spellDeathGO = Instantiate(Global.gass.Load("spells_towers_destroy"), new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), Quaternion.identity) as GameObject;
		// Waits for the length returned by setAnimation("death") plus 1 s, then hands the object
		// to the delayed destroyer.
		yield return new WaitForSeconds(GetComponent<s_CardAnimationDistribution>().setAnimation("death") + 1f); // + 1f for last death frame
		Global.AnimationDeathWaiterDestroyer(gameObject, 1);
		if(spellDeathGO != null) Destroy(spellDeathGO);
		// Removes the tower from the registry keyed "row_cell", e.g. row 2, cell 5 gives "2_5".
		Global._towers.Remove(GetComponent<s_CardParams>().row.ToString() + "_" + GetComponent<s_CardParams>().cell.ToString());
	}
	

	/// <summary>
	/// Picks, among mobs in this tower's row that are neither dead nor scared, the one with the
	/// highest cellForward in the range 0..own cell. Example: own cell 5, live mobs at cells 3 and
	/// 6 and a dead one at 4 gives cell 3, since 6 is past the tower and 4 is dead. Ties keep the
	/// first found, because the comparison is strict.
	/// </summary>
	public UnityScript.Lang.Array getOnDistanceEnemyForDamaging () {
		GameObject 	resultGO = null;
		bool 		resultFlag = false;
		int 		maxCell = -2;


		if((Hashtable)Global._mobs[GetComponent<s_CardParams>().row.ToString()] != null) {
			foreach (DictionaryEntry na in (Hashtable)(Global._mobs[GetComponent<s_CardParams>().row.ToString()])) {
				int npcCell 			= (((Hashtable)na.Value)["go"] as GameObject).GetComponent<s_NpcParams>().cellForward;
				bool npcDead			= (((Hashtable)na.Value)["go"] as GameObject).GetComponent<s_NpcParams>().isDead;
				bool npcScared		= (((Hashtable)na.Value)["go"] as GameObject).GetComponent<s_NpcParams>().isScared;
				if(!npcDead && !npcScared && npcCell <= GetComponent<s_CardParams>().cell && npcCell > maxCell && npcCell > -1) {	maxCell = npcCell; resultGO = (GameObject)((Hashtable)na.Value)["go"]; resultFlag = true; }
			}
		}

		// Falls back to the row's placeholder target; the flag stays false, so aiStateMashine will
		// not fire at it.
		if(resultGO == null) {
			resultGO = (GameObject)Global._battleEmptyEnemy[GetComponent<s_CardParams>().row.ToString()];
		}
		return new UnityScript.Lang.Array(new object[] {resultGO, resultFlag});
	}



	/* ************* MELEE FUNCTIONS ************* */
	private IEnumerator offAttackAnimationAfterTime (float _atime) {
		yield return new WaitForSeconds(_atime);
		if(!GetComponent<s_CardParams>().isDead)
			GetComponent<s_CardAnimationDistribution>().setAnimation("idle");
	}
	/// <summary>
	/// Aims the FIREGUN part under a_idle at the target's HITPOINT, recoils it 2 units along world
	/// -x in 0.1 s, returns it in 0.3 s, then spawns the muzzle flash and a shell whose flight
	/// go_fire_effects controls.
	/// </summary>
	public IEnumerator s_AI_tower_EarthenBunker_command_makeDamageForCurrentTarget () {
		if(_aiCurrentTarget != null) {
			
			/* * GUN * */
			GameObject fireGunForLookUp = Global.TraverseHierarchy(gameObject.transform.Find("a_idle").transform, "FIREGUN");
			GameObject hitpointTarget = Global.TraverseHierarchy(_aiCurrentTarget.transform, "HITPOINT");
			fireGunForLookUp.transform.LookAt(hitpointTarget.transform.position);
			// Fixed tilt applied after LookAt to line the gun model up with the target.
			fireGunForLookUp.transform.Rotate(-76,0,0);
			Vector3 oldPosition 	= fireGunForLookUp.transform.position;
			iTween.MoveAdd(fireGunForLookUp, iTween.Hash("x", -2, "y", 0, "z", 0, "time", 0.1f, "delay",0, "easetype","linear", "space", Space.World));
			yield return new WaitForSeconds(0.1f);
			iTween.MoveTo(fireGunForLookUp, iTween.Hash("x", oldPosition.x, "y", oldPosition.y, "z", oldPosition.z, "time", 0.3f, "delay",0, "easetype","linear", "space", Space.World));
			yield return new WaitForSeconds(0.3f);


			/* * END GUN * */

			if(_aiCurrentTarget != null) {

				
				/* * FIREBALLS * */

				GameObject startfireballpoint = Global.TraverseHierarchy(gameObject.transform, "STARTFIREBALL");
				/* * SOUND * */
				Global._playSound(gameObject, "tower_earthenbunker_shot");

				GameObject spellShotGO = Instantiate(Global.gass.Load("spells_BigGunShot"),startfireballpoint.transform.position, Quaternion.identity) as GameObject;
				if(spellShotGO != null) Global._p_FadeOutLight(0.9f, spellShotGO, 3.5f);

				GameObject spellFlyGO = Instantiate(Global.gass.Load("spells_machinegun_fly"),startfireballpoint.transform.position, Quaternion.identity) as GameObject;
				// Registers the shell with the destroy controller's "newbattleeffects" group.
				Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] {"newbattleeffects", spellFlyGO}));
				// Depth 50 caps how many re-aims the shell can make.
				StartCoroutine(go_fire_effects(spellFlyGO, 50));
			

				
				
				// After 1.1 s the flash's emitters are turned off and it is destroyed 0.2 s later.
				yield return new WaitForSeconds(1.1f);
				
				if(spellShotGO != null) Global.TurnOffEmittersHierarchy(spellShotGO.transform);
				if(spellShotGO != null) Global.WaiterDestroyer(spellShotGO, 0.2f);

			} else {
				// No target left: resolve the shot at once so the cooldown can restart.
				destroyFireballSpellGO(null);
			}
		} else {
			destroyFireballSpellGO(null);
		}
	}

	
	/* * CALCULATION SHELL TRAJECTORY WITH REROUTING TO NEXT TREE_ENEMY * */
	private IEnumerator go_fire_effects (GameObject spellFlyGO, int depth) {

		float npcGoDistanceWhileFireBallFly = 0;
		float fireDistance = 0;

		// If the shell's x, less the charge offset, is already past the target, retarget to the
		// row placeholder.
		if(_aiCurrentTarget != null && (spellFlyGO.transform.position.x - Global._offset_shell_charge) > _aiCurrentTarget.transform.position.x) {
			_aiCurrentTarget = (GameObject)Global._battleEmptyEnemy[GetComponent<s_CardParams>().row.ToString()];
		}

		if(_aiCurrentTarget != null) {
			GameObject hitpoint = Global.TraverseHierarchy(_aiCurrentTarget.transform, "HITPOINT");
			// Cancels the previous leg's tween before starting a new one.
			iTween.Stop(spellFlyGO);
			fireDistance = Vector3.Distance(hitpoint.transform.position, spellFlyGO.transform.position);

			// Re-aim leg: flight time is distance / 30. E.g. 15 units gives 0.5 s; a moving target
			// with walkSpeed 2 shifts the aim by 1 unit in x, negated when isForwardGoing. After a
			// third less time (0.5 / 1.5 ≈ 0.33 s) it re-aims again with depth - 1.
			if(fireDistance > explosion_fireDistance && depth > 0) {
				/* * REROUTING SHELL * */
				float someTime = (fireDistance * 1.0f) / (fireBallSpeed*1.0f);
				npcGoDistanceWhileFireBallFly = someTime * _aiCurrentTarget.GetComponent<s_NpcParams>().walkSpeed * 1.0f;
				if(_aiCurrentTarget.GetComponent<s_NpcParams>().isForwardGoing) npcGoDistanceWhileFireBallFly *= -1;
				iTween.MoveTo(spellFlyGO, iTween.Hash("x", hitpoint.transform.position.x + (_aiCurrentTarget.GetComponent<s_NpcParams>().isMoving ? npcGoDistanceWhileFireBallFly : 0), "y",hitpoint.transform.position.y, "z",hitpoint.transform.position.z, "time", someTime, "delay",0, "easetype","linear"));
				
				yield return new WaitForSeconds(someTime / 1.5f);
				StartCoroutine(go_fire_effects(spellFlyGO, depth-1));
			} else {
				// Final leg, within 1.5 units or out of depth: the same prediction, but it waits
				// the full flight time before the explosion.
				if(_aiCurrentTarget != null) {
					iTween.Stop(spellFlyGO);
					fireDistance = Vector3.Distance(hitpoint.transform.position, spellFlyGO.transform.position);
					npcGoDistanceWhileFireBallFly = ((fireDistance * 1.0f) / (fireBallSpeed*1.0f)) * _aiCurrentTarget.GetComponent<s_NpcParams>().walkSpeed * 1.0f;
					if(_aiCurrentTarget.GetComponent<s_NpcParams>().isForwardGoing) npcGoDistanceWhileFireBallFly *= -1;
					iTween.MoveTo(spellFlyGO, iTween.Hash("x", hitpoint.transform.position.x + (_aiCurrentTarget.GetComponent<s_NpcParams>().isMoving ? npcGoDistanceWhileFireBallFly : 0), "y",hitpoint.transform.position.y, "z",hitpoint.transform.position.z, "time", (fireDistance * 1.0f) / (fireBallSpeed*1.0f), "delay",0, "easetype","linear"));
					yield return new WaitForSeconds((fireDistance * 1.0f) / (fireBallSpeed*1.0f));
					


					/* * EXPLOSION IS READY * */
					if(_aiCurrentTarget != null) {


						/* * SOUND * */
						Global._playSound(gameObject, "tower_earthenbunker_explosion");

						GameObject spellBumGO = Instantiate(Global.gass.Load("spells_BigGunExplosion"), new Vector3(_aiCurrentTarget.transform.position.x, _aiCurrentTarget.transform.position.y+0.5f, _aiCurrentTarget.transform.position.z), Quaternion.identity) as GameObject;
						Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] {"newbattleeffects", spellBumGO}));
						
						// Random damage in [damage_MIN, damage_MAX], floored, then passed through
						// the call-to-arms, radar and paralysis modifiers in that order.
						int damage = Mathf.FloorToInt( Random.Range(GetComponent<s_CardParams>().damage_MIN, GetComponent<s_CardParams>().damage_MAX));
						damage = Global.increaseDamageForSpellCallToArms(damage);
						damage = Global.increaseDamageFromRadarTower(damage);
						damage = Global.increaseDamageFromParalizing(_aiCurrentTarget, damage);
					
						// The crit result is only sent to the hit visual; the damage applied below
						// does not use it.
						bool isCrit = Global._calculateCritHit(GetComponent<s_CardParams>()._chanceForCritToHealthNpc, GetComponent<s_CardParams>()._chanceForCritToIllNpc, _aiCurrentTarget.GetComponent<s_NpcParams>().life_CUR, _aiCurrentTarget.GetComponent<s_NpcParams>().life_MAX);
						_aiCurrentTarget.GetComponent<s_NpcParams>().life_CUR = _aiCurrentTarget.GetComponent<s_NpcParams>().life_CUR - damage;
						Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", new UnityScript.Lang.Array(new object[] {isCrit, _aiCurrentTarget}));
						
						// Resolves the shot, which restarts the cooldown and allows the gate to
						// reopen.
						destroyFireballSpellGOFast(spellFlyGO);

						// The explosion lives 1 s, then its emitters stop and it is destroyed 5 s
						// later.
						yield return new WaitForSeconds(1);
						if(spellBumGO != null) Global.TurnOffEmittersHierarchy(spellBumGO.transform);
						if(spellBumGO != null) Global.WaiterDestroyer(spellBumGO, 5);
						

						if(spellBumGO != null) Global._p_FadeOutLight(0.1f, spellBumGO, 2.5f);
					} else {
						destroyFireballSpellGOFast(spellFlyGO);
					}
				} else {
					destroyFireballSpellGOFast(spellFlyGO);
				}
			}
		} else {
			destroyFireballSpellGOFast(spellFlyGO);
		}
	}

	/// <summary>
	/// Ends a shot: lets the shell's particles fade over 5 s and marks the attack finished so the
	/// cooldown restarts from now.
	/// </summary>
	private void destroyFireballSpellGO (GameObject spellFlyGO) {
		if(spellFlyGO != null) Global.TurnOffEmittersHierarchy(spellFlyGO.transform);
		if(spellFlyGO != null) Global.WaiterDestroyer(spellFlyGO, 5);
		creatureCanAttackTime = Time.time;
		_isCurrentAttackForTargetFinal = true;
	}
	/// <summary>
	/// Same as destroyFireballSpellGO, but the shell is destroyed after 0.3 s.
	/// </summary>
	private void destroyFireballSpellGOFast (GameObject spellFlyGO) {
		if(spellFlyGO != null) Global.TurnOffEmittersHierarchy(spellFlyGO.transform);
		if(spellFlyGO != null) Global.WaiterDestroyer(spellFlyGO, 0.3f);
		creatureCanAttackTime = Time.time;
		_isCurrentAttackForTargetFinal = true;
	}


	#region ************ ACTIVATE SPELL ************
	public void s_AI_tower_EarthenBunker_SPELL_spellmagicalbarrier () {
		// The effect is pushed onto a shared stack, which keeps it after this method returns.
		GameObject s = (GameObject)Instantiate(Global.gass.Load("spells_spellmagicalbarrier"), gameObject.transform.position, Quaternion.identity);
		Global._commonSpellMagicbarrierEffs.Push(s);
	}
	public void s_AI_tower_EarthenBunker_SPELL_spellcalltoarms () {
		GameObject s = (GameObject)Instantiate(Global.gass.Load("spells_spellcalltoarms"), gameObject.transform.position, Quaternion.identity);
		// Lifts the effect 4.5 units above the tower before pushing it onto the shared stack.
		float raisedY = s.transform.position.y + 4.5f;
		Vector3 effectPos = s.transform.position;
		effectPos.y = raisedY;
		s.transform.position = effectPos;
		Global._commonSpellCalltoarmsEffs.Push(s);
	}
	#endregion


	#region ************ BRAKE TOWER ************
	/// <summary>
	/// Forces destruction by setting life to -10; the next health poll in Update, within 0.1 s,
	/// starts getToDeath. A tower with isPaling also sets its palingGO's life to -10.
	/// </summary>
	public void s_AI_tower_EarthenBunker_command_BrakeBuilding () {
		if(!GetComponent<s_CardParams>().isDead) {
			if(GetComponent<s_CardParams>().isPaling) {
				GetComponent<s_CardParams>().palingGO.GetComponent<s_CardParams>().life_CUR = -10;
				GetComponent<s_CardParams>().life_CUR = -10;
			} else {
				GetComponent<s_CardParams>().life_CUR = -10;
			}
		}
	}
	#endregion
}
