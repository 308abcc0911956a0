/*
 * A tower-placed paratrooper unit that repeatedly looks for an enemy on its row, shoots it when it
 * is within attack distance, reacts to hits and handles its own death or removal. Update is the
 * clock: once automatic mode is on, it starts the aiStateMashine coroutine every randomized
 * interval, and that coroutine picks the target and starts the damage coroutine. Update also
 * reopens the attack cooldown. The unit stays passive until
 * s_AI_npc_Paratrooper_command_BeginBeAutomaticBoy is called. _aiCurrentTarget, creatureCanAttack
 * and the isDead flag on s_NpcParams are shared between the coroutines and Update.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class s_AI_towernpc_rw_Paratrooper : MonoBehaviour {
	/// <summary>
	/// Cleared when a shot starts; Update sets it back once speedAttack plus the "attackup" clip
	/// length has passed since creatureCanAttackTime.
	/// </summary>
	public bool creatureCanAttack = true;
	private float creatureCanAttackTime;
	public float automaticMashineIntervalMin = 0.2f;
	public float automaticMashineIntervalMax = 0.2f;
	/// <summary>
	/// Update only starts state-machine runs while this is true; hits clear it and set it again
	/// when the hit animation ends.
	/// </summary>
	private bool isAutomaticMode = false;
	private float lastAutomaticMashineTime; 
	/// <summary>
	/// Seconds between state-machine runs, rolled between the min and max fields; with both at 0.2
	/// it is always 0.2.
	/// </summary>
	private float automaticMashineIntervalReal = 0.0f;
	/// <summary>
	/// Set by each state-machine run and read later by the damage coroutine, so a newer run can
	/// replace the target during a shot's wait.
	/// </summary>
	private GameObject _aiCurrentTarget;
	
	private float deathCheckTime = 0.0f;
	/// <summary>
	/// Set while a hit reaction plays, so hits arriving during it are ignored.
	/// </summary>
	public bool isUnderStrike = false;
	
	private bool isAnimationStarted = false;
	
	public virtual void Start () {
		creatureCanAttackTime = Time.time;
		lastAutomaticMashineTime = Time.time;
	}
	
	/// <summary>
	/// Runs the state machine now and resets the timer, so Update's next automatic run is a full
	/// interval away.
	/// </summary>
	public virtual void s_AI_npc_command_runAutomaticForce() {
		StartCoroutine(aiStateMashine());
		lastAutomaticMashineTime = Time.time;
	}
	
	public virtual void s_AI_npc_Paratrooper_command_BeginBeAutomaticBoy() {
		automaticMashineIntervalReal = Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
		isAutomaticMode = true;
		lastAutomaticMashineTime = Time.time;
	}	
	
	public virtual void s_AI_npc_Paratrooper_command_StopBeAutomaticBoy() {
		isAutomaticMode = false;	
		lastAutomaticMashineTime = Time.time;
	}	
	
	IEnumerator aiStateMashine() {
		// While the tutorial pause flag is set, this run waits frame by frame and stops tweens
		// each frame.
		while(Global._tutorial_battle_stop) {
			iTween.Stop (gameObject);	
			yield return null;
		}
		
		if (GetComponent<s_NpcParams>().isDead) yield break;
		
		_aiCurrentTarget = getOnDistanceEnemyForDamaging();
		if (_aiCurrentTarget != null) {
			if (creatureCanAttack) {		
				// Distance is measured from the unit's position shifted along x by xcenteroffset;
				// with the unit at x=10, offset 0.5 and target at x=12 (same y, z), the distance
				// is 1.5.
				if (Vector3.Distance(_aiCurrentTarget.transform.position, new Vector3(gameObject.transform.position.x + GetComponent<s_NpcParams>().xcenteroffset, gameObject.transform.position.y, gameObject.transform.position.z)) <= GetComponent<s_NpcParams>().distanceAttack) {
					creatureCanAttackTime = Time.time;
					creatureCanAttack = false;
					StartCoroutine(s_AI_npc_Paratrooper_command_makeDamageForCurrentTarget());
				}
			}
		} else {
			GetComponent<s_CreatureAnimationController>().setIdleAnimation();
		}
		// Each run rolls a new interval for the following run.
		automaticMashineIntervalReal = Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
	}
	
	void makeLookBackward () {
		int row = GetComponent<s_NpcParams>().row;
		int cell = GetComponent<s_NpcParams>().cellForward;
		
		int cf;
		// A scared unit faces the tile at cellForward, otherwise the tile one cell behind it.
		if (GetComponent<s_NpcParams>().isScared == true) cf = 0; else cf = 1;
		Vector3 currentPos = Global.getVector3OfTileByRowCol(row, cell - cf, false, false);
				
		float dist = Vector3.Distance(currentPos, gameObject.transform.position);
		gameObject.transform.LookAt(new Vector3(currentPos.x, gameObject.transform.position.y, currentPos.z));
	}
	
	public virtual void Update() {
		if (Global._tutorial_battle_stop) {
			if (!isAnimationStarted) {
				iTween.Stop (gameObject);	
				isAnimationStarted = true;
				GetComponent<s_CreatureAnimationController>().setIdleAttackAnimation();
			}
		} else {
			if (GetComponent<s_NpcParams>().isDead) return;
			
			// Health is checked at most every 0.2 s. getToDeath sets isDead before its first wait,
			// so the early return above keeps it from starting twice.
			if ((Time.time - deathCheckTime) > 0.2f) {
				if (GetComponent<s_NpcParams>().life_CUR <= 0) StartCoroutine(getToDeath());	
				deathCheckTime = Time.time;
			}
			
			if (!isAutomaticMode) return;
			
			if ((Time.time - lastAutomaticMashineTime) > automaticMashineIntervalReal) {
				StartCoroutine(aiStateMashine());
				lastAutomaticMashineTime = Time.time;
			}
			
			if (!creatureCanAttack) {
				// Example: speedAttack 1.0 and an "attackup" clip of 0.8 s allow the next shot 1.8
				// s after the last one started.
				if ((Time.time - creatureCanAttackTime) > (GetComponent<s_NpcParams>().speedAttack + GetComponent<s_CreatureAnimationController>().animationt["attackup"].length)) {
					creatureCanAttack = true;
					creatureCanAttackTime = Time.time;
				}
			}
		}
	}
	
	/// <summary>
	/// Stops automatic mode, plays the hit sound and blood sparks, waits for the hit animation,
	/// then resumes automatic mode and fades the blood out.
	/// </summary>
	public virtual IEnumerator s_AI_towernpc_command_gethitstrike(bool isCrit) {
		if (!isUnderStrike) {
			isUnderStrike = true;
			s_AI_npc_Paratrooper_command_StopBeAutomaticBoy ();
			Global._playSound (gameObject, "unit_paratrooper_hit");
			GameObject hitpoint = Global.TraverseHierarchy (gameObject.transform, "HITPOINT");
			GameObject blood = Instantiate (Global.gass.Load("effs_BloodSparks"), hitpoint.transform.position, Quaternion.identity) as GameObject;
			Global.globalBus.SendMessage ("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", blood }));
			blood.transform.parent = hitpoint.transform;
			blood.transform.localPosition = Vector3.zero;
			blood.transform.localEulerAngles = Vector3.zero;
			blood.transform.localScale = new Vector3 (1, 1, 1);
			if (isCrit) {
				float realanimlengthFULL = GetComponent<s_CreatureAnimationController>().setHitAnimation();
				// A crit waits the full hit animation less 0.6 s: a 2.0 s clip resumes AI after
				// 1.4 s.
				yield return new WaitForSeconds (realanimlengthFULL - 0.6f);
			} else {
				float realanimlengthSHORT = GetComponent<s_CreatureAnimationController>().setHitShortAnimation();
				yield return new WaitForSeconds (realanimlengthSHORT);
			} 
			s_AI_npc_Paratrooper_command_BeginBeAutomaticBoy();
			s_AI_npc_command_runAutomaticForce();
			// The blood emitters are turned off 0.7 s after AI resumes, and the object is then
			// handed to WaiterDestroyer with 2.
			yield return new WaitForSeconds (0.7f);
			if (blood != null) Global.TurnOffEmittersHierarchy (blood.transform);
			if (blood != null) 
				Global.WaiterDestroyer (blood, 2);
			isUnderStrike = false;
		}
	}
	
	IEnumerator getToDeath() {
		// Notifies the game controller with the unit's label before the death animation starts.
		Global.globalBus.SendMessage ("c_GameController_Battle_DeathUserCard", GetComponent<s_NpcParams>().label);
		
		GetComponent<s_NpcParams>().isDead = true;
		
		// Waits until 0.2 s before the death animation ends, then adds the sound and blood.
		yield return new WaitForSeconds (GetComponent<s_CreatureAnimationController>().setDeathAnimation() - 0.2f);
		
		Global._playSound (gameObject, "unit_paratrooper_death");
		GameObject hitpoint = Global.TraverseHierarchy (gameObject.transform, "HITPOINT");
		GameObject blood = Instantiate (Global.gass.Load("effs_Blood"), hitpoint.transform.position, Quaternion.identity) as GameObject;
		Global.globalBus.SendMessage ("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", blood }));
		blood.transform.parent = hitpoint.transform;
		blood.transform.localPosition = new Vector3(0, 0, -0.25f);
		blood.transform.localEulerAngles = Vector3.zero;
		blood.transform.localScale = new Vector3(1,1,1);
		
		yield return new WaitForSeconds (1);
		
		// The tower key is "row_cell", e.g. row 2 and cellForward 5 give "2_5". It is removed one
		// second after the blood appears.
		Global._towers.Remove(GetComponent<s_NpcParams>().row + "_" + GetComponent<s_NpcParams>().cellForward);
		
		yield return new WaitForSeconds (3);
		
		if (blood != null) 
			Global.TurnOffEmittersHierarchy (blood.transform);
		if (blood != null) 
			Global.WaiterDestroyer (blood, 2);
		// The unit is handed to AnimationDeathWaiterDestroyer with 5, four seconds after the blood
		// appeared.
		Global.AnimationDeathWaiterDestroyer (gameObject, 5);
	}

	public virtual GameObject getOnDistanceNotMadnessEnemyForDamaging() {
		return Global._getNearestEnemyOnRoadOnDistance(GetComponent<s_NpcParams>().row, gameObject);
    }
	
	public virtual GameObject getOnDistanceEnemyForDamaging() {
		GameObject o = getOnDistanceNotMadnessEnemyForDamaging();
		if (o != null)
			return o;
		
		return null;
	}
		
	public virtual IEnumerator s_AI_npc_Paratrooper_command_makeDamageForCurrentTarget() {
		GameObject spellEff2 = null;
		
		// Target can be cleared between the state machine starting this coroutine and this line
		// running.
		if (_aiCurrentTarget != null) {
			float animTime = GetComponent<s_CreatureAnimationController>().setAttackAnimation();
			GetComponent<s_CreatureAnimationController>().setIdleAttackAnimation();
			
			Global._playSound (gameObject, "unit_paratrooper_shot");
			GameObject spellEff1 = Instantiate (Global.gass.Load("effs_TrooperGunShot"), transform.position, Quaternion.identity) as GameObject;
			Global.globalBus.SendMessage ("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", spellEff1 }));
			spellEff1.transform.parent = transform.Find ("mesh/Pelvis_jnt/Hips_jnt/Spine_1_jnt/Spine_2_jnt/R_shoulder_jnt/R_uper_arm_jnt/R_arm_jnt/R_hand_jnt/Weapon_jnt/EFF1");
			
			spellEff1.transform.localPosition = Vector3.zero;
			spellEff1.transform.localEulerAngles = new Vector3 (0, 0,90);
			spellEff1.transform.localScale = new Vector3 (1, 1, 1);
			if (spellEff1 != null) Global._p_FadeOutLight(0.25f, spellEff1, 5.0f);
			
			// Equals a quarter of the attack animation: a 1.2 s clip applies damage after 0.3 s.
			yield return new WaitForSeconds (animTime - ((3*animTime)/4));
			
			// Checked again because the target may be gone after the wait.
			if (_aiCurrentTarget != null) {
				// The rolled value is rounded down, then the three global modifiers are applied in
				// this order.
				int damage = Mathf.FloorToInt(Random.Range(GetComponent<s_NpcParams>().damage_MIN, GetComponent<s_NpcParams>().damage_MAX));
			
				damage = Global.increaseDamageForSpellCallToArms (damage);
				damage = Global.increaseDamageFromRadarTower (damage);
				damage = Global.increaseDamageFromParalizing (_aiCurrentTarget, damage);
			
				attackRealTarget(damage);
				
				GameObject hitpoint = Global.TraverseHierarchy (_aiCurrentTarget.transform, "HITPOINT");
				// Without a HITPOINT child, the hit effect spawns at the target's x and z at
				// height 2.5.
				spellEff2 = Instantiate (Global.gass.Load("effs_TrooperHit"), ((hitpoint != null) ? hitpoint.transform.position : new Vector3(_aiCurrentTarget.transform.position.x, 2.5f, _aiCurrentTarget.transform.position.z)), Quaternion.identity) as GameObject;
				Global.globalBus.SendMessage ("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", spellEff2 }));
			}
			// Both effects are faded and destroyed one second after the hit.
			yield return new WaitForSeconds (1);
			
			if (spellEff1 != null) 
				Global.TurnOffEmittersHierarchy (spellEff1.transform);
			if (spellEff1 != null) 
				Global.WaiterDestroyer (spellEff1, 2);	
			if (spellEff2 != null) 
				Global.TurnOffEmittersHierarchy (spellEff2.transform);
			if (spellEff2 != null) 
				Global.WaiterDestroyer (spellEff2, 2);	
		}
	}	
	
	private void attackRealTarget(int damage) {
		if (_aiCurrentTarget != null) {
			// Crit chance is computed from the target's health before the damage is subtracted.
			bool crit = Global._calculateCritHit(GetComponent<s_NpcParams>()._chanceForCritToHealthNpc, GetComponent<s_NpcParams>()._chanceForCritToIllNpc, _aiCurrentTarget.GetComponent<s_NpcParams>().life_CUR, _aiCurrentTarget.GetComponent<s_NpcParams>().life_MAX);
			_aiCurrentTarget.GetComponent<s_NpcParams>().life_CUR -= damage;
			
			Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", new UnityScript.Lang.Array(new object[] { crit, _aiCurrentTarget }));
		}
	}
	
	/// <summary>
	/// Removes the unit at once: marks it dead so Update and the state machine stop, returns its
	/// label to the deck, frees its tower key and destroys it after 0.1 s. The isDead check makes
	/// repeat calls do nothing.
	/// </summary>
	public virtual void s_AI_tower_command_BrakeBuilding() {
		if (GetComponent<s_NpcParams>() != null && !GetComponent<s_NpcParams>().isDead) {
			GetComponent<s_NpcParams>().isDead = true;
			
			Global.globalBus.SendMessage("c_GameController_Battle_backTowerUnitToDeck", GetComponent<s_NpcParams>().label);
	
			Global._towers.Remove(GetComponent<s_NpcParams>().row + "_" + GetComponent<s_NpcParams>().cellForward);
			
			Destroy(gameObject, 0.1f);
		}
	}
}
