/*
 * Runs a walking tank unit that attacks enemies on its own row and handles its own hits and death.
 * In automatic mode, Update starts aiStateMashine once per random interval. That coroutine picks
 * the nearest enemy through Global. If the enemy is in range and the cooldown has cleared, it
 * starts the attack coroutine, which fires three trails at the target and deals damage when they
 * arrive. Update also checks life_CUR every 0.2 s and starts getToDeath when it reaches zero.
 * Taking a hit switches automatic mode off for the hit animation, then turns it back on and forces
 * one immediate tick.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class s_AI_towernpc_rw_WalkingTank : MonoBehaviour{
	/// <summary>
	/// Cooldown gate. It is cleared when an attack starts and set again by Update once speedAttack
	/// plus the length of the "attack" clip has passed since creatureCanAttackTime.
	/// </summary>
	public bool creatureCanAttack = true;
	private float creatureCanAttackTime;
	/// <summary>
	/// Bounds of the random delay between AI ticks. A new delay is drawn each tick, so with both
	/// bounds at 0.2 the ticks are evenly spaced.
	/// </summary>
	public float automaticMashineIntervalMin = 0.2f;
	public float automaticMashineIntervalMax = 0.2f;
	/// <summary>
	/// Update schedules AI ticks and recovers the cooldown only while this is true. It starts
	/// false, so the unit stays passive until BeginBeAutomaticBoy is called.
	/// </summary>
	private bool isAutomaticMode = false;
	private float lastAutomaticMashineTime;
	private float automaticMashineIntervalReal;
	/// <summary>
	/// Set by every AI tick. The attack coroutine reads it again after its waits, so the value can
	/// change or become null while an attack is in flight.
	/// </summary>
	private GameObject _aiCurrentTarget = null;
	private float deathCheckTime = 0.0f;
	/// <summary>
	/// Blocks overlapping hit reactions: a hit that lands while this is true is ignored.
	/// </summary>
	public bool isUnderStrike = false;
	/// <summary>
	/// Makes the tutorial-pause branch of Update stop tweens and switch animation only on the first
	/// paused frame.
	/// </summary>
	private bool isAnimationStarted = false;
	/// <summary>
	/// While true, an AI tick never attacks and falls through to the idle animation.
	/// </summary>
	public bool _is_mobs_casted = false;

	/// <summary>
	/// Seeds both timestamps so the first tick and the cooldown are measured from spawn.
	/// </summary>
	public virtual void Start(){
		creatureCanAttackTime = Time.time;
		lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// Runs one tick now and resets the timer, so Update does not start a second tick right after
	/// it.
	/// </summary>
	public virtual void s_AI_npc_command_runAutomaticForce(){
		StartCoroutine(aiStateMashine());
		lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// Draws a fresh interval and resets the timestamp, so the first scheduled tick comes one full
	/// interval after this call.
	/// </summary>
	public virtual void s_AI_npc_WalkingTank_command_BeginBeAutomaticBoy(){
		automaticMashineIntervalReal = Random.Range(automaticMashineIntervalMin,automaticMashineIntervalMax);
		isAutomaticMode = true;
		lastAutomaticMashineTime = Time.time;
	}

	public virtual void s_AI_npc_WalkingTank_command_StopBeAutomaticBoy(){
		isAutomaticMode = false;
		lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// One AI decision. While the tutorial pause flag is set it stops tweens each frame and waits.
	/// Range is measured from the unit's position shifted by xcenteroffset along world x. For
	/// example, with the unit at x=10, an offset of 1 and the target at x=13 on the same y and z,
	/// the distance is 2, so it attacks if distanceAttack is at least 2.
	/// </summary>
	IEnumerator aiStateMashine(){
		while(Global._tutorial_battle_stop){
			iTween.Stop(gameObject);
			yield return null;
		}
		if(GetComponent<s_NpcParams>().isDead == true) yield break;
		_aiCurrentTarget = getOnDistanceEnemyForDamaging();
		// The idle animation is set only when there is no target or mobs are casted. A target that
		// is out of range or blocked by the cooldown leaves the current animation unchanged.
		if(_aiCurrentTarget != null && !_is_mobs_casted ){
			if(creatureCanAttack == true)
			if(Vector3.Distance(_aiCurrentTarget.transform.position,new Vector3(gameObject.transform.position.x + GetComponent<s_NpcParams>().xcenteroffset,gameObject.transform.position.y,gameObject.transform.position.z)) <= GetComponent<s_NpcParams>().distanceAttack){
				// The cooldown clock starts when the attack is launched, not when it lands.
				creatureCanAttackTime = Time.time;
				creatureCanAttack = false;
				StartCoroutine(s_AI_npc_WalkingTank_command_makeDamageForCurrentTarget());
			}
		}else{
			GetComponent<s_CreatureAnimationController>().setIdleAnimation();
		}
		automaticMashineIntervalReal = Random.Range(automaticMashineIntervalMin,automaticMashineIntervalMax);
	}

	/// <summary>
	/// Faces the tile one cell behind cellForward on the same row, or cellForward itself when
	/// isScared is true. The unit's own y is kept, so only its yaw turns.
	/// </summary>
	void makeLookBackward(){
		int row_ = GetComponent<s_NpcParams>().row;
		int tcell_;
		if(GetComponent<s_NpcParams>().isScared == true) tcell_ = 0; else tcell_ = 1;
		Vector3 temppoint =  Global.getVector3OfTileByRowCol(row_,
	                                                     GetComponent<s_NpcParams>().cellForward - tcell_,
				                                         false, false);
		float distance_up_tp = Vector3.Distance(temppoint, gameObject.transform.position);
		gameObject.transform.LookAt(new Vector3(temppoint.x,gameObject.transform.position.y,temppoint.z));
	}


	public virtual void Update(){
		// While the tutorial pause is on, nothing below runs, so death checks, AI ticks and
		// cooldown recovery are all frozen.
		if(Global._tutorial_battle_stop){
			if(isAnimationStarted == false){
				iTween.Stop(gameObject);
				isAnimationStarted = true;
				GetComponent<s_CreatureAnimationController>().setIdleAttackAnimation();
			}
		}else{
		if(GetComponent<s_NpcParams>().isDead == true) return;
		// The life check is throttled to every 0.2 s. getToDeath sets isDead before its first
		// yield, so the guard above stops a second death coroutine from starting.
		if(Time.time - deathCheckTime > 0.2f){
			if(GetComponent<s_NpcParams>().life_CUR <= 0) StartCoroutine(getToDeath());
			deathCheckTime = Time.time;
		}
		if(isAutomaticMode == false) return;
		if(Time.time - lastAutomaticMashineTime > automaticMashineIntervalReal){
			StartCoroutine(aiStateMashine());
			lastAutomaticMashineTime = Time.time;
		}
		// For example, with speedAttack 1.5 and an attack clip of 0.8 s, the unit can attack again
		// 2.3 s after the previous attack began.
		if(!creatureCanAttack)
		if(Time.time - creatureCanAttackTime > GetComponent<s_NpcParams>().speedAttack + 
				GetComponent<s_CreatureAnimationController>().animationt["attack"].length){
			creatureCanAttack = true;
			creatureCanAttackTime = Time.time;
		}
	}
	}

	

	/// <summary>
	/// A crit plays the full hit animation and waits its length minus 0.6 s; a normal hit waits the
	/// short animation's length. After that, automatic mode resumes with an immediate tick, and
	/// isUnderStrike stays set for 0.7 s more so hits in that window are ignored.
	/// </summary>
	public virtual IEnumerator s_AI_towernpc_command_gethitstrike(bool isCrit){
		if(isUnderStrike == false){
			isUnderStrike = true;
			s_AI_npc_WalkingTank_command_StopBeAutomaticBoy();
			if(isCrit){
				float realanimlengthFULL = GetComponent<s_CreatureAnimationController>().setHitAnimation();
				yield return new WaitForSeconds(realanimlengthFULL - 0.6f);
			}else{
				float realanimlengthSHORT = GetComponent<s_CreatureAnimationController>().setHitShortAnimation();
				yield return new WaitForSeconds(realanimlengthSHORT);
			}
			s_AI_npc_WalkingTank_command_BeginBeAutomaticBoy();
			s_AI_npc_command_runAutomaticForce();
			yield return new WaitForSeconds(0.7f);
			isUnderStrike = false;
		}
	}

	IEnumerator getToDeath(){
		// The death report, isDead and isMoving all change before the first yield, so other code
		// sees the unit as dead in the same frame.
		Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard",GetComponent<s_NpcParams>().label);
		GetComponent<s_NpcParams>().isDead = true;
		GetComponent<s_NpcParams>().isMoving = false;
		GameObject hitpoint = Global.TraverseHierarchy(gameObject.transform,"HITPOINT");
		Global._playSound(gameObject, "unit_walkingtank_death");
		GameObject spellBum = (GameObject) Instantiate(Global.gass.Load("effs_RoboTankDeathExplosion"),hitpoint.transform.position, Quaternion.identity);
		if(spellBum != null) Global._p_FadeOutLight(0.2f,spellBum,5);
		iTween.Stop(gameObject);
		// Waits for the death animation to finish, then attaches a flame effect to the HITPOINT
		// child.
		yield return new WaitForSeconds(GetComponent<s_CreatureAnimationController>().setDeathAnimation());
		Global._playSound(gameObject, "unit_flamethrowerman_fire");
		
		GameObject spellBumGOFIRE = (GameObject) Instantiate(Global.gass.Load("effs_WTDFlame"),
		                                                     hitpoint.transform.position,
		                                                     Quaternion.identity);
		// Registers the flame with the "newbattleeffects" group through the message bus, the same
		// way every other effect in this class is registered.
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP",new UnityScript.Lang.Array(new object[]{"newbattleeffects",
			spellBumGOFIRE}));
		spellBumGOFIRE.transform.parent = hitpoint.transform;
		spellBumGOFIRE.transform.localPosition = Vector3.zero;
		spellBumGOFIRE.transform.localEulerAngles = new Vector3(20,5,180);
		yield return new WaitForSeconds(1);
		// Frees the tower slot key built as row_cellForward (row 2 and cell 5 give "2_5"). This
		// happens 1 s after the flame appears.
		Global._towers.Remove(GetComponent<s_NpcParams>().row + "_" + GetComponent<s_NpcParams>().cellForward);
		yield return new WaitForSeconds(3);
		Global.AnimationDeathWaiterDestroyer(gameObject,5);
		if(spellBumGOFIRE != null) Global.TurnOffEmittersHierarchy(spellBumGOFIRE.transform);
		if(spellBumGOFIRE != null) Global.WaiterDestroyer(spellBumGOFIRE,10);
		if(spellBumGOFIRE != null) Global._p_FadeOutLight(0.8f,spellBumGOFIRE,3);

		if(spellBum != null) Global.TurnOffEmittersHierarchy(spellBum.transform);
		if(spellBum != null) Global.WaiterDestroyer(spellBum,1);
	}

	/// <summary>
	/// Looks up the nearest enemy on this unit's row through Global.
	/// </summary>
	public virtual GameObject getOnDistanceNotMadnessEnemyForDamaging(){
		//главная функция определения ближайшего врага для удара
		return Global._getNearestEnemyOnRoadOnDistance(GetComponent<s_NpcParams>().row,gameObject);
	}



	/// <summary>
	/// Returns the same result as getOnDistanceNotMadnessEnemyForDamaging, with null passed through
	/// unchanged.
	/// </summary>
	public virtual GameObject getOnDistanceEnemyForDamaging(){
		//главная функция определения ближайшего врага для удара
		GameObject nowTarget = getOnDistanceNotMadnessEnemyForDamaging();
		if(nowTarget != null){
			return nowTarget;
		}
		return null;
	}

	
	
	/// <summary>
	/// animTime is the attack clip length. After a 0.2 s windup, each of EFF1 to EFF3 gets a muzzle
	/// flash and a trail that tweens to the target's position at launch time over animTime minus
	/// 0.2 s. Damage lands 0.2 s after the trails are turned off. With animTime 1.0, the hit comes
	/// 1.2 s after the start.
	/// </summary>
	public virtual IEnumerator s_AI_npc_WalkingTank_command_makeDamageForCurrentTarget(){
		GameObject spellBumGO = null;
		if(_aiCurrentTarget != null){
			float animTime = GetComponent<s_CreatureAnimationController>().setAttackAnimation();
			GetComponent<s_CreatureAnimationController>().setIdleAttackAnimation();
			yield return new WaitForSeconds(0.2f);
			// The target is checked again after the windup, because the object may have been
			// destroyed during the wait.
			if(_aiCurrentTarget != null){
				GameObject eff1 = Global.TraverseHierarchy(gameObject.transform,"EFF1");
				GameObject eff2 = Global.TraverseHierarchy(gameObject.transform,"EFF2");
				GameObject eff3 = Global.TraverseHierarchy(gameObject.transform,"EFF3");
				Global._playSound(gameObject,"unit_walkingtank_shot");
				GameObject fireEff1 = (GameObject) Instantiate(Global.gass.Load("effs_RoboTankShot"),eff1.transform.position,Quaternion.identity);
				Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP",new UnityScript.Lang.Array(new object[]{"newbattleeffects",fireEff1}));
				GameObject fireEff2 = (GameObject) Instantiate(Global.gass.Load("effs_RoboTankShot"),eff2.transform.position,Quaternion.identity);
				Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP",new UnityScript.Lang.Array(new object[]{"newbattleeffects",fireEff2}));
				GameObject fireEff3 = (GameObject) Instantiate(Global.gass.Load("effs_RoboTankShot"),eff3.transform.position,Quaternion.identity);
				Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP",new UnityScript.Lang.Array(new object[]{"newbattleeffects",fireEff3}));
				GameObject spellEff1 = (GameObject) Instantiate(Global.gass.Load("effs_RoboTankTrail"),eff1.transform.position,Quaternion.identity);
				Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP",new UnityScript.Lang.Array(new object[]{"newbattleeffects",spellEff1}));
				GameObject spellEff2 = (GameObject) Instantiate(Global.gass.Load("effs_RoboTankTrail"),eff2.transform.position,Quaternion.identity);
				Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP",new UnityScript.Lang.Array(new object[]{"newbattleeffects",spellEff2}));
				GameObject spellEff3 = (GameObject) Instantiate(Global.gass.Load("effs_RoboTankTrail"),eff3.transform.position,Quaternion.identity);
				Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP",new UnityScript.Lang.Array(new object[]{"newbattleeffects",spellEff3}));
				if(fireEff1 != null) Global._p_FadeOutLight(0.2f,fireEff1,4);
				if(fireEff2 != null) Global._p_FadeOutLight(0.2f,fireEff2,4);
				if(fireEff3 != null) Global._p_FadeOutLight(0.2f,fireEff3,4);
				spellEff1.transform.LookAt(_aiCurrentTarget.transform);
				spellEff2.transform.LookAt(_aiCurrentTarget.transform);
				spellEff3.transform.LookAt(_aiCurrentTarget.transform);
				spellEff1.transform.localEulerAngles = new Vector3(90,0,0);
				spellEff2.transform.localEulerAngles = new Vector3(90,0,0);
				spellEff3.transform.localEulerAngles = new Vector3(90,0,0);
				iTween.MoveTo(spellEff1,new Hashtable(){
					{"x",_aiCurrentTarget.transform.position.x},
					{"y",_aiCurrentTarget.transform.position.y},
					{"z",_aiCurrentTarget.transform.position.z},
					{"time",animTime - 0.2f},
					{"delay",0},
					{"easetype","easeInQuad"}});
				iTween.MoveTo(spellEff2,new Hashtable(){
					{"x",_aiCurrentTarget.transform.position.x},
					{"y",_aiCurrentTarget.transform.position.y},
					{"z",_aiCurrentTarget.transform.position.z},
					{"time",animTime - 0.2f},
					{"delay",0},
					{"easetype","easeInQuad"}});
				iTween.MoveTo(spellEff3,new Hashtable(){
					{"x",_aiCurrentTarget.transform.position.x},
					{"y",_aiCurrentTarget.transform.position.y},
					{"z",_aiCurrentTarget.transform.position.z},
					{"time",animTime - 0.2f},
					{"delay",0},
					{"easetype","easeInQuad"}});
				// The target is captured here so that a later AI tick choosing a new
				// _aiCurrentTarget cannot redirect this shot's damage.
				GameObject missileTarget = _aiCurrentTarget;
				yield return new WaitForSeconds(animTime - 0.2f);
				if(spellEff1 != null) Global.TurnOffEmittersHierarchy(spellEff1.transform);
				if(spellEff1 != null) Global.WaiterDestroyer(spellEff1,1);
				if(spellEff2 != null) Global.TurnOffEmittersHierarchy(spellEff2.transform);
				if(spellEff2 != null) Global.WaiterDestroyer(spellEff2,1);
				if(spellEff3 != null) Global.TurnOffEmittersHierarchy(spellEff3.transform);
				if(spellEff3 != null) Global.WaiterDestroyer(spellEff3,1);
				if(fireEff1 != null) Global.TurnOffEmittersHierarchy(fireEff1.transform);
				if(fireEff1 != null) Global.WaiterDestroyer(fireEff1,1);
				if(fireEff2 != null) Global.TurnOffEmittersHierarchy(fireEff2.transform);
				if(fireEff2 != null) Global.WaiterDestroyer(fireEff2,1);
				if(fireEff3 != null) Global.TurnOffEmittersHierarchy(fireEff3.transform);
				if(fireEff3 != null) Global.WaiterDestroyer(fireEff3,1);
				yield return new WaitForSeconds(0.2f);
				// Damage is skipped if the captured target was destroyed during the flight.
				if(missileTarget != null){
					Global._playSound(gameObject,"unit_walkingtank_hit");
					spellBumGO = (GameObject) Instantiate(Global.gass.Load("effs_RoboTankHit"),missileTarget.transform.position, Quaternion.identity);
					Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP",new UnityScript.Lang.Array(new object[]{"newbattleeffects",spellBumGO}));
					if(spellBumGO != null) Global._p_FadeOutLight(0.2f,spellBumGO,5);
					// Any fractional roll between damage_MIN and damage_MAX is floored. The three
					// Global modifiers are then applied in order, and the last one also takes the
					// target.
					int damage = Mathf.FloorToInt(Random.Range(GetComponent<s_NpcParams>().damage_MIN,GetComponent<s_NpcParams>().damage_MAX));
					damage = Global.increaseDamageForSpellCallToArms(damage);
					damage = Global.increaseDamageFromRadarTower(damage);
					damage = Global.increaseDamageFromParalizing(missileTarget,damage);
					attackRealTarget(missileTarget,damage);
				}
				// The hit effect is kept for 2 s before its emitters stop and it is queued for
				// destruction.
				yield return new WaitForSeconds(2);
				if(spellBumGO != null) Global.TurnOffEmittersHierarchy(spellBumGO.transform);
				if(spellBumGO != null) Global.WaiterDestroyer(spellBumGO,1);
			}
		}
	}


	/// <summary>
	/// The crit is decided from the target's life before the damage is subtracted. Life is not
	/// clamped, so it can go below zero. The crit flag and the target go out on the bus for the
	/// strike visuals.
	/// </summary>
	void attackRealTarget(GameObject _aiCurrentTargetW,int damage){
		if(_aiCurrentTargetW != null){
			bool isCrit = Global._calculateCritHit(GetComponent<s_NpcParams>()._chanceForCritToHealthNpc,
			                                       GetComponent<s_NpcParams>()._chanceForCritToIllNpc,
			                                       _aiCurrentTargetW.GetComponent<s_NpcParams>().life_CUR,
			                                       _aiCurrentTargetW.GetComponent<s_NpcParams>().life_MAX);
			_aiCurrentTargetW.GetComponent<s_NpcParams>().life_CUR = _aiCurrentTargetW.GetComponent<s_NpcParams>().life_CUR - damage;
			Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty",new UnityScript.Lang.Array(new object[]{isCrit,_aiCurrentTargetW}));
		}
	}

	/// <summary>
	/// Removes the unit without the death sequence and returns its card to the deck. isDead is set
	/// first, so Update and the AI stop and repeated calls do nothing. The object is destroyed
	/// after 0.1 s.
	/// </summary>
	public virtual void s_AI_tower_command_BrakeBuilding(){
		if(GetComponent<s_NpcParams>() != null)
		if(!GetComponent<s_NpcParams>().isDead){
			GetComponent<s_NpcParams>().isDead = true;
			Global.globalBus.SendMessage("c_GameController_Battle_backTowerUnitToDeck",GetComponent<s_NpcParams>().label);
			Global._towers.Remove(GetComponent<s_NpcParams>().row + "_" + GetComponent<s_NpcParams>().cellForward);
			Destroy(gameObject,0.1f);
		}
	}
}
