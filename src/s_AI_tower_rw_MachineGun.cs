/*
 * A tower component that, while automatic mode is on, repeatedly picks a mob in its own row and
 * fires a projectile at it. The projectile is steered with iTween toward the mob's HITPOINT, hits
 * it, and may then chain to a second mob with reduced damage. Update drives all timing: a
 * randomized scan interval starts aiStateMashine, a cooldown based on speedAttack re-arms the
 * attack only after the previous shot is finished, and a 0.1-second poll starts the death
 * sequence. The coroutines share the target and flag fields, so the next target is picked right
 * after the current one and before the shot starts.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class s_AI_tower_rw_MachineGun : MonoBehaviour
{ 
	/// <summary>
	/// Checked by aiStateMashine before firing; cleared when a shot starts and set again by Update
	/// once the cooldown has passed.
	/// </summary>
	public bool creatureCanAttack = true;
 	/// <summary>
 	/// Set when the cooldown is re-armed or a projectile is removed; the cooldown is measured
 	/// against speedAttack from this moment.
 	/// </summary>
 	private float creatureCanAttackTime;
	/// <summary>
	/// Bounds for the random scan interval; with both at 0.5 the interval is always 0.5 seconds.
	/// </summary>
	public float automaticMashineIntervalMin = 0.5f;
 	public float automaticMashineIntervalMax = 0.5f;
 	
 	/// <summary>
 	/// Update scans, re-arms and checks for death only while this is true.
 	/// </summary>
 	private bool isAutomaticMode;
	private float lastAutomaticMashineTime;
	private float automaticMashineIntervalReal;
	/// <summary>
	/// Either a real mob or, when none qualifies, the row's entry from Global._battleEmptyEnemy;
	/// _aiCurrentTarget_flag tells the two apart.
	/// </summary>
	private GameObject _aiCurrentTarget;
	private bool _aiCurrentTarget_flag;
	
	/// <summary>
	/// Chain target, hit after the first target with damage reduced by _seconddamagepercent.
	/// </summary>
	private GameObject _aiCurrentTargetNext;
	
	private float deathCheckTime;
	
	/// <summary>
	/// True when no projectile is in flight; Update re-arms the attack only while this holds, and
	/// both projectile-removal methods set it back.
	/// </summary>
	private bool _isCurrentAttackForTargetFinal = true;
	/// <summary>
	/// Percent cut from the chained hit's damage, for example 25 turns 20 into 15.
	/// </summary>
	public float _seconddamagepercent;
	private bool _isThisSecondShotFlagEnabled = false;
	
	/// <summary>
	/// Keeps an empty scan from restarting the idle animation; offAttackAnimationAfterTime clears
	/// it after each attack.
	/// </summary>
	private bool _isIdleWasStartPlaying = true;
	/// <summary>
	/// Projectile speed in units per second, used to turn a distance into a flight time.
	/// </summary>
	private float fireBallSpeed = 80;
	
	/// <summary>
	/// Once the projectile is this close to the HITPOINT, it takes its final leg and deals damage.
	/// </summary>
	private float explosion_fireDistance = 1.5f;

  	public virtual void Start()
  	{
   		// Starting both timers here means the first cooldown and the first death check count from
   		// spawn.
   		creatureCanAttackTime = Time.time;
   		deathCheckTime = Time.time;
  	}
  	
  	public virtual void s_AI_tower_MachineGun_command_BeginBeAutomaticBoy()
  	{
  		// Resetting the scan time means the first scan waits one full interval after this call.
  		automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin,automaticMashineIntervalMax);
   		isAutomaticMode = true;
   		lastAutomaticMashineTime = Time.time;
  	}
  	
  	public virtual void s_AI_tower_MachineGun_command_StopBeAutomaticBoy()
  	{
  		isAutomaticMode = false;
   		lastAutomaticMashineTime = Time.time;
  	}
  	
 	/// <summary>
 	/// One scan: finds a target, fires if allowed, otherwise falls back to idle, then rolls the
 	/// next interval.
 	/// </summary>
 	IEnumerator aiStateMashine()
  	{
	    // Waits out the tutorial pause before acting.
	    while(Global._tutorial_battle_stop)
	    {
	     	yield return null;
	    }
  	
		if(GetComponent<s_CardParams>().isDead)
   			yield break;
   			
   		// Element 0 is the target and element 1 says whether it is a real mob.
   		UnityScript.Lang.Array centerMobArray = getOnDistanceEnemyForDamaging();
   		_aiCurrentTarget = (GameObject)centerMobArray[0];
   		_aiCurrentTarget_flag = (bool)centerMobArray[1];
   		if(_aiCurrentTarget_flag && _aiCurrentTarget != null)
   		{
   			// Fires only at a mob that is alive, not in madness, and only when the cooldown has
   			// re-armed.
   			if(!_aiCurrentTarget.GetComponent<s_NpcParams>().isDead && !_aiCurrentTarget.GetComponent<s_NpcParams>().isMadness && creatureCanAttack)
   			{
   				creatureCanAttack = false;
		 		_isCurrentAttackForTargetFinal = false;
		 		_isThisSecondShotFlagEnabled = false;
		 		// The chain target is fixed now, at fire time, and excludes the current target by
		 		// name.
		 		UnityScript.Lang.Array centerNextMobArray = getOnDistanceEnemyForDamagingNext();
		 		_aiCurrentTargetNext = (GameObject)centerNextMobArray[0];
	   			StartCoroutine(s_AI_tower_MachineGun_command_makeDamageForCurrentTarget());
	   
   			}
   		}
   		else
   		{
   			// Plays idle once, and only when no real mob was found and the tower is alive.
   			if(!_aiCurrentTarget_flag && !GetComponent<s_CardParams>().isDead && _isIdleWasStartPlaying == false) 
   			{
  				GetComponent<s_CardAnimationDistribution>().setAnimation("idle");
  				_isIdleWasStartPlaying = true;
  			}
   		}
   		
   		automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin,automaticMashineIntervalMax);
 		lastAutomaticMashineTime = Time.time;
 	}

 	public virtual void Update()
 	{
 		if(Global._tutorial_battle_stop)
 			return;
 		
  		if(isAutomaticMode == true && GetComponent<s_CardParams>().isDead == false)
 		{
  			// Example: with an interval of 0.5 and the last scan at 10.0, the next scan starts on
  			// the first frame after 10.5.
  			if(Time.time - lastAutomaticMashineTime > automaticMashineIntervalReal)
  			{
   				StartCoroutine(aiStateMashine());
   				lastAutomaticMashineTime = Time.time;
  			}
  			// Example: with speedAttack 1.2 and a projectile removed at 5.0, the attack re-arms
  			// after 6.2, but only if no shot is still in flight.
  			if(Time.time - creatureCanAttackTime > GetComponent<s_CardParams>().speedAttack && _isCurrentAttackForTargetFinal == true)
  			{
   				creatureCanAttack = true;
   				creatureCanAttackTime = Time.time;
  			}
  			
  			// getToDeath sets isDead, which stops this branch from starting it a second time.
  			if(Time.time - deathCheckTime > 0.1f)
			{
				if(GetComponent<s_CardParams>().life_CUR <= 0)
					StartCoroutine(getToDeath());
				deathCheckTime = Time.time;
			}
 		}
 	}
 	
  	IEnumerator getToDeath()
 	{
  		// The controller is told the card's label before the card is marked dead.
  		Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard", GetComponent<s_CardParams>().label);
   		GetComponent<s_CardParams>().isDead = true;
   		
   		Global._playSound(gameObject, "tower_destruction");
   		
   		var spellDeathGO = Instantiate(Global.gass.Load("spells_towers_destroy"), new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,gameObject.transform.position.z), Quaternion.identity); 
 		
   		// Waits for the duration that setAnimation returns for "death", plus 0.3 seconds.
   		yield return new WaitForSeconds(GetComponent<s_CardAnimationDistribution>().setAnimation("death") + 0.3f);
   		Global.AnimationDeathWaiterDestroyer(gameObject,1);
   		if(spellDeathGO != null)
   			Destroy(spellDeathGO);
   		
   		// Towers are keyed as "row_cell", for example row 2, cell 5 gives "2_5".
   		Global._towers.Remove(GetComponent<s_CardParams>().row.ToString() + "_" + GetComponent<s_CardParams>().cell.ToString());
 	}
 	
 	/// <summary>
 	/// Returns the live, unscared mob in this row with the largest cellForward that is still at or
 	/// below the tower's cell and not negative. Example: with the tower at cell 4 and mobs at 1, 3
 	/// and 6, it picks 3. Because distMax starts at -2, the first eligible mob is always taken. On
 	/// a tie the earlier entry stays, since the test uses a strict greater-than.
 	/// </summary>
 	public virtual UnityScript.Lang.Array getOnDistanceEnemyForDamaging()
 	{
  		GameObject ret = null;
  		bool _retag = false;
  		
    	int  distMax = -2;
    	Hashtable centerRow = (Hashtable )Global._mobs[GetComponent<s_CardParams>().row.ToString()];
    	foreach (DictionaryEntry roww in centerRow)
    	{
   			int distance = ((roww.Value as Hashtable)["go"] as GameObject).GetComponent<s_NpcParams>().cellForward;
   			bool _isDead = ((roww.Value as Hashtable)["go"] as GameObject).GetComponent<s_NpcParams>().isDead;
   			bool _isScared = ((roww.Value as Hashtable)["go"] as GameObject).GetComponent<s_NpcParams>().isScared;
   			
   			if( !_isDead && !_isScared && distance <= GetComponent<s_CardParams>().cell && distance > distMax && distance > -1 )
   			{
		   		distMax = distance;
   				ret = (GameObject)(roww.Value as Hashtable)["go"];
   				_retag = true;
   			}
    	}
    	
    	// With no eligible mob, the row placeholder is returned and the flag stays false.
    	if((GameObject)ret == null)
    	{
    		ret = (GameObject)Global._battleEmptyEnemy[GetComponent<s_CardParams>().row.ToString()];
    	}
    	
  		return new UnityScript.Lang.Array(new object[] { ret, _retag });
 	}
 	
 	/// <summary>
 	/// Same rule as getOnDistanceEnemyForDamaging, but it skips the current target by name and has
 	/// no placeholder fallback. It returns null when nothing qualifies or when there is no current
 	/// target, and then no chain happens.
 	/// </summary>
 	public virtual UnityScript.Lang.Array getOnDistanceEnemyForDamagingNext()
 	{
  		GameObject ret = null;
  		bool _retag = false;
  		
    	int  distMax = -2;
    	Hashtable centerRow = (Hashtable )Global._mobs[GetComponent<s_CardParams>().row.ToString()];
    	foreach (DictionaryEntry roww in centerRow)
    	{
    		if(_aiCurrentTarget != null && ((roww.Value as Hashtable)["go"] as GameObject).name != _aiCurrentTarget.name) 
    		{
	   			int distance = ((roww.Value as Hashtable)["go"] as GameObject).GetComponent<s_NpcParams>().cellForward;
	   			bool _isDead = ((roww.Value as Hashtable)["go"] as GameObject).GetComponent<s_NpcParams>().isDead;
	   			bool _isScared = ((roww.Value as Hashtable)["go"] as GameObject).GetComponent<s_NpcParams>().isScared;
	   			
	   			if( !_isDead && !_isScared && distance <= GetComponent<s_CardParams>().cell && distance > distMax && distance > -1 )
	   			{
			   		distMax = distance;
	   				ret = (GameObject)(roww.Value as Hashtable)["go"];
	   				_retag = true;
	   			}
    		}
    	}
  		return new UnityScript.Lang.Array(new object[] { ret, _retag });
 	}
 	
 	/// <summary>
 	/// Switches to idleattack after the attack animation's duration, and allows idle to play again
 	/// on the next empty scan.
 	/// </summary>
 	IEnumerator offAttackAnimationAfterTime(float _atime)
 	{
  		yield return new WaitForSeconds(_atime);
  		if(!GetComponent<s_CardParams>().isDead)
  			GetComponent<s_CardAnimationDistribution>().setAnimation("idleattack");
  		_isIdleWasStartPlaying = false;
 	}
 	
 	/// <summary>
 	/// The duration returned by setAnimation("attack") schedules the switch back to idleattack.
 	/// </summary>
 	public virtual IEnumerator s_AI_tower_MachineGun_command_makeDamageForCurrentTarget()
 	{
  		if(_aiCurrentTarget != null)
  		{
  			//after animation template attack
  			StartCoroutine(offAttackAnimationAfterTime(GetComponent<s_CardAnimationDistribution>().setAnimation("attack")));
  			
  			//delay for timing
  			yield return new WaitForSeconds(0.2f);
  			
  			// The target is checked again, because it may have been destroyed during the
  			// 0.2-second delay.
  			if(_aiCurrentTarget != null)
  			{
  				Global._playSound(gameObject, "tower_machinegun_shot");

	  			// Spawns the projectile 2 units above the tower and registers it in the destroy
	  			// controller's "newbattleeffects" group.
	  			GameObject spellFlyGO = (GameObject)Instantiate(Global.gass.Load("spells_machinegun_fly"),new Vector3(gameObject.transform.position.x, gameObject.transform.position.y+2, gameObject.transform.position.z), Quaternion.identity);
				Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", spellFlyGO }));
	  			// A depth of 50 caps the number of steering steps.
	  			StartCoroutine(go_fire_effects(spellFlyGO, 50));
  			}
  			else
  			{
  				// Called with null, this only ends the attack state so Update can re-arm.
  				destroyFireballSpellGO(null);
  			}
  		}else
  		{
  			destroyFireballSpellGO(null);
  		}
 	}
 	
 	/// <summary>
 	/// Homing step: aims at the target's HITPOINT with a lead, waits two thirds of the flight time,
 	/// and calls itself with depth minus one. It repeats until the projectile is within
 	/// explosion_fireDistance or depth reaches 0, then flies the final leg and applies damage.
 	/// </summary>
 	IEnumerator go_fire_effects(GameObject spellFlyGO, int depth)
 	{
 		float npcGoDistanceWhileFireBallFly = 0;
 		float fireDistance = 0;
 		
  		if(_aiCurrentTarget!= null)
  		{
  			if(spellFlyGO != null)
	  			if(spellFlyGO.transform.position.x - Global._offset_shell_charge > _aiCurrentTarget.transform.position.x)
	  			{
	  				//new target will select
	  				_aiCurrentTarget = (GameObject)Global._battleEmptyEnemy[GetComponent<s_CardParams>().row.ToString()];
	  			}
	  			
  			GameObject hitpoint = Global.TraverseHierarchy(_aiCurrentTarget.transform, "HITPOINT");
   			
   			if(spellFlyGO != null)
 				iTween.Stop(spellFlyGO);
  			fireDistance = Vector3.Distance(hitpoint.transform.position, spellFlyGO.transform.position);
  
  			if(fireDistance > explosion_fireDistance && depth > 0)
  			{
	   			// The lead is flight time times walk speed. Example: a distance of 16 at speed 80
	   			// gives 0.2 seconds, and a walkSpeed of 5 gives 1 unit, negated when the mob goes
	   			// forward. The lead is used only while the mob is moving.
	   			npcGoDistanceWhileFireBallFly = ( fireDistance * 1.0f / (fireBallSpeed * 1.0f) ) * _aiCurrentTarget.GetComponent<s_NpcParams>().walkSpeed * 1.0f;
	   			if(_aiCurrentTarget.GetComponent<s_NpcParams>().isForwardGoing)
	   				npcGoDistanceWhileFireBallFly *= -1;
   			
				if(spellFlyGO != null)
					iTween.MoveTo(spellFlyGO, iTween.Hash ("x", hitpoint.transform.position.x + ( (_aiCurrentTarget.GetComponent<s_NpcParams>().isMoving == false) ? 0 : npcGoDistanceWhileFireBallFly ), "y", hitpoint.transform.position.y, "z", hitpoint.transform.position.z, "time", fireDistance * 1.0f / (fireBallSpeed * 1.0f), "delay", 0, "easetype", "linear"));
   				// Example: a 0.2-second flight waits about 0.133 seconds, so the projectile is
   				// re-aimed before it arrives.
   				yield return new WaitForSeconds((fireDistance * 1.0f / (fireBallSpeed * 1.0f)) / 1.5f);
				if(spellFlyGO != null)
   					StartCoroutine(go_fire_effects(spellFlyGO, depth - 1));		
  			}
  			else if(_aiCurrentTarget!= null)
  			{
   				// Final leg: the distance is measured again and the full flight time is awaited.
   				if(spellFlyGO != null)
 					iTween.Stop(spellFlyGO);
				if(spellFlyGO != null)
    				fireDistance = Vector3.Distance(hitpoint.transform.position, spellFlyGO.transform.position);
	   			npcGoDistanceWhileFireBallFly = ( fireDistance * 1.0f / (fireBallSpeed * 1.0f) ) * _aiCurrentTarget.GetComponent<s_NpcParams>().walkSpeed * 1.0f;
	   			if(_aiCurrentTarget.GetComponent<s_NpcParams>().isForwardGoing)
	   				npcGoDistanceWhileFireBallFly *= -1;
   			
				if(spellFlyGO != null)
					iTween.MoveTo(spellFlyGO, iTween.Hash ("x", hitpoint.transform.position.x + ( (_aiCurrentTarget.GetComponent<s_NpcParams>().isMoving == false) ? 0 : npcGoDistanceWhileFireBallFly ), "y", hitpoint.transform.position.y, "z", hitpoint.transform.position.z, "time", (fireDistance * 1.0f / (fireBallSpeed * 1.0f)), "delay", 0, "easetype", "linear"));
   				yield return new WaitForSeconds((fireDistance * 1.0f / (fireBallSpeed * 1.0f)));

   				if(_aiCurrentTarget != null)
   				{
   				
	   				GameObject spellBumGO = (GameObject)Instantiate(Global.gass.Load("spells_machinegun_explosion"), hitpoint.transform.position, Quaternion.identity);
	   				Global._playSound(gameObject, "tower_machinegun_hit");
                            
                    Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", spellBumGO }));
	   
					// Rolls a float between the damage bounds, floors it, then applies the three
					// global modifiers in this order.
					var damage = Mathf.FloorToInt(Random.Range(GetComponent<s_CardParams>().damage_MIN, GetComponent<s_CardParams>().damage_MAX));
	   				damage = Global.increaseDamageForSpellCallToArms(damage);
	   				damage = Global.increaseDamageFromRadarTower(damage);
	   				damage = Global.increaseDamageFromParalizing(_aiCurrentTarget, damage);
			   		
			   		
			   		// The cast truncates, so 25 percent of 19 gives 19 - 4.75 = 14.25, which
			   		// becomes 14.
			   		if(_isThisSecondShotFlagEnabled)
			   			damage = (int)(damage - (damage*_seconddamagepercent/100));
			   		
			   		// The crit check uses the target's life before this hit is subtracted.
			   		bool isCrit = Global._calculateCritHit(GetComponent<s_CardParams>()._chanceForCritToHealthNpc, GetComponent<s_CardParams>()._chanceForCritToIllNpc, _aiCurrentTarget.GetComponent<s_NpcParams>().life_CUR, _aiCurrentTarget.GetComponent<s_NpcParams>().life_MAX);
			   		
			   		_aiCurrentTarget.GetComponent<s_NpcParams>().life_CUR -= damage;
			   		
			   		Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty",new UnityScript.Lang.Array(new object[] { isCrit, _aiCurrentTarget }));
    
        			// Chains once: the next target becomes current, is cleared, and a new homing
        			// run starts on the same projectile with the reduced-damage flag set.
        			if(_aiCurrentTargetNext != null)
        			{
        				_aiCurrentTarget = _aiCurrentTargetNext;
		   				_aiCurrentTargetNext = null;
        				
        				_isThisSecondShotFlagEnabled = true;
				   		if(spellFlyGO != null)
	   						StartCoroutine(go_fire_effects(spellFlyGO, 50));
        			}
   					// Fades the projectile over 0.3 seconds and ends the attack state.
   					if(spellFlyGO != null)
	   					destroyFireballSpellGOFast(spellFlyGO);
	   
	   				// After 1 second, stops the explosion's emitters and removes the object 5
	   				// seconds later.
	   				yield return new WaitForSeconds(1);
	   				
	   				//destroy spellBumGO
	   				if(spellBumGO != null)
	   					Global.TurnOffEmittersHierarchy(spellBumGO.transform);
					if(spellBumGO != null)
	    				Global.WaiterDestroyer(spellBumGO, 5);
 				}
 				else if(spellFlyGO != null)
 					destroyFireballSpellGOFast(spellFlyGO);
  			}
  			else if(spellFlyGO != null)
  				destroyFireballSpellGOFast(spellFlyGO);
  		}
  		else if(spellFlyGO != null)
	   		destroyFireballSpellGOFast(spellFlyGO);
 	}
 	
 	/// <summary>
 	/// Both removal methods reset the cooldown start and mark the attack final, which is what lets
 	/// Update re-arm the tower. This one removes the projectile after 5 seconds, the fast one after
 	/// 0.3 seconds.
 	/// </summary>
 	void destroyFireballSpellGO(GameObject spellFlyGO)
 	{
 		if(spellFlyGO != null)
 			Global.TurnOffEmittersHierarchy(spellFlyGO.transform);
		if(spellFlyGO != null)
    		Global.WaiterDestroyer(spellFlyGO, 5);
 		creatureCanAttackTime = Time.time;
 		_isCurrentAttackForTargetFinal = true;
 	}
 	
 	void destroyFireballSpellGOFast(GameObject spellFlyGO)
 	{
 		if(spellFlyGO != null)
 			Global.TurnOffEmittersHierarchy(spellFlyGO.transform);
		if(spellFlyGO != null)
    		Global.WaiterDestroyer(spellFlyGO, 0.3f);
 		creatureCanAttackTime = Time.time;
 		_isCurrentAttackForTargetFinal = true;
 	}
 	
  	/// <summary>
  	/// Spawns the barrier effect at the tower and pushes it onto a shared global list.
  	/// </summary>
  	public virtual void s_AI_tower_MachineGun_SPELL_spellmagicalbarrier()
	{
   		var spellMagicbarrierGO = (GameObject)Instantiate(Global.gass.Load("spells_spellmagicalbarrier"),new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
    	Global._commonSpellMagicbarrierEffs.Push(spellMagicbarrierGO);
	}
  	
  	public virtual void s_AI_tower_MachineGun_SPELL_spellcalltoarms()
	{
   		// The call-to-arms effect is lifted 4.5 units above the tower.
   		var spellMagicbarrierGO = (GameObject)Instantiate(Global.gass.Load("spells_spellcalltoarms"),new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
     	Vector3 spellPosition = spellMagicbarrierGO.transform.position;
     	spellPosition.y += 4.5f;
     	spellMagicbarrierGO.transform.position = spellPosition;
   		Global._commonSpellCalltoarmsEffs.Push(spellMagicbarrierGO);
	}

	/// <summary>
	/// Sets life to -10, along with the paling object's life when there is one, so Update's next
	/// death poll starts getToDeath. That poll runs only in automatic mode.
	/// </summary>
	public virtual void s_AI_tower_MachineGun_command_BrakeBuilding()
  	{
   		if(GetComponent<s_CardParams>().isDead == false)
   		{
    		if(GetComponent<s_CardParams>().isPaling)
    		{
		     GetComponent<s_CardParams>().palingGO.GetComponent<s_CardParams>().life_CUR = -10;
		     GetComponent<s_CardParams>().life_CUR = -10;
	    	}
	    	else
	    	{
		     GetComponent<s_CardParams>().life_CUR = -10;
	    	}     	
	   	}
  	}
}
