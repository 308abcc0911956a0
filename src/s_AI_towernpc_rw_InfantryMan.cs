/*
 * Drives a tower infantry unit that sits on a grid row and attacks the nearest enemy on that row.
 * Update acts only while the tutorial stop flag is clear. It checks the unit's life every 0.2 s
 * and, in automatic mode, starts one aiStateMashine pass per randomized interval and re-arms
 * attacking after a cooldown. Each pass picks a target and, if it is in range and the unit may
 * attack, starts the damage coroutine. A hit switches automatic mode off for the hit animation and
 * then restarts it. Death and BrakeBuilding both set isDead and remove the unit's "row_cell" key
 * from Global._towers.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class s_AI_towernpc_rw_InfantryMan : MonoBehaviour 
{
	//for attack time
	public bool creatureCanAttack = true;
	private float creatureCanAttackTime;

	/// <summary>
	/// Bounds for the delay between state-machine passes; with both at 0.2 the delay is a fixed 0.2
	/// s.
	/// </summary>
	public float automaticMashineIntervalMin = 0.2f;
	public float automaticMashineIntervalMax = 0.2f;
	
	/// <summary>
	/// Update returns before the state-machine timer and the attack cooldown while this is false,
	/// so both pause while the unit reacts to a hit.
	/// </summary>
	private bool isAutomaticMode = false;
	private float lastAutomaticMashineTime;
	/// <summary>
	/// Stays 0 until BeginBeAutomaticBoy or a state-machine pass draws it.
	/// </summary>
	private float automaticMashineIntervalReal;

	/// <summary>
	/// Written by every state-machine pass and read later by the damage coroutine, so a pass that
	/// runs during the attack wait can change which enemy takes the damage.
	/// </summary>
	[System.NonSerializedAttribute]
	private GameObject _aiCurrentTarget;
	
	/// <summary>
	/// Starting at 0 makes the first life check run on the first Update.
	/// </summary>
	private float deathCheckTime = 0f;
	
	/// <summary>
	/// While true, further hits are ignored, so hit reactions never overlap.
	/// </summary>
	public bool isUnderStrike;

	/// <summary>
	/// Makes the tutorial freeze (stop tweens, idle-attack pose) happen once instead of every
	/// frame.
	/// </summary>
	private bool isAnimationStarted;

	public new void Start()
	{
		creatureCanAttackTime = Time.time;
		lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// Runs one pass at once, outside Update's timer, and resets the timer so Update does not start
	/// another pass right after it.
	/// </summary>
	public virtual void s_AI_npc_command_runAutomaticForce()
	{
		StartCoroutine(aiStateMashine());
		lastAutomaticMashineTime = Time.time;
	}
	public virtual void s_AI_npc_InfantryMan_command_BeginBeAutomaticBoy()
	{
		// For example, min 0.2 and max 0.5 give a fixed delay somewhere in [0.2, 0.5] until the
		// next draw.
		automaticMashineIntervalReal = Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
		isAutomaticMode = true;
		lastAutomaticMashineTime = Time.time;
	}
	public virtual void s_AI_npc_InfantryMan_command_StopBeAutomaticBoy()
	{
		isAutomaticMode = false;
		lastAutomaticMashineTime = Time.time;
	}
	private IEnumerator aiStateMashine()
	{
		// Holds the pass for as long as the tutorial freeze lasts and stops any tween on the unit
		// every frame.
		while(Global._tutorial_battle_stop)
		{
			iTween.Stop(gameObject);
			yield return null;
		}

		//проверки
		if(((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)yield break;

		//проверка наличия врага впереди
		_aiCurrentTarget = getOnDistanceEnemyForDamaging();

		// With no target the unit goes idle; with a target that is out of range or still cooling
		// down, nothing changes.
		if(_aiCurrentTarget != null)
		{
			// Range is measured from the unit's position shifted by xcenteroffset on x only: a
			// unit at x=3 with offset 0.5 and a target at x=5 (same y, z) gives 1.5, which is in
			// range when distanceAttack is 2.
			if(creatureCanAttack)
			if(Vector3.Distance(_aiCurrentTarget.transform.position, new Vector3(gameObject.transform.position.x + ((s_NpcParams)GetComponent(typeof(s_NpcParams))).xcenteroffset, gameObject.transform.position.y, gameObject.transform.position.z)) <= ((s_NpcParams)GetComponent(typeof(s_NpcParams))).distanceAttack)
			{
				creatureCanAttackTime = Time.time;
				creatureCanAttack = false;
				StartCoroutine(s_AI_npc_InfantryMan_command_makeDamageForCurrentTarget());	
			}
		}
		else
		{
			((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setIdleAnimation();
		}
		
		// Re-drawn after every pass, so the spacing between passes varies within the min/max
		// bounds.
		automaticMashineIntervalReal = Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
	}	
	/// <summary>
	/// Turns the unit on the horizontal plane toward the tile at cellForward-1 of its row, or
	/// toward cellForward itself when isScared is set.
	/// </summary>
	private void makeLookBackward()
	{
		//смотрим либо назад, либо вперед, в зависимости от того - испуган наш юнит, или нет
		int rowt = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).row;
		int cell_to_look  = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward;
		int cell_modiffy;
		
		if(((s_NpcParams)GetComponent(typeof(s_NpcParams))).isScared)cell_modiffy = 0; else cell_modiffy = 1;
		
		Vector3 randomLookBackVector = Global.getVector3OfTileByRowCol(rowt, cell_to_look - cell_modiffy, false, false);
		
		//ищем направление к точке				
		float distanceForRotation = Vector3.Distance(randomLookBackVector, gameObject.transform.position);
		//start move to new point
		gameObject.transform.LookAt(new Vector3(
										randomLookBackVector.x,
										gameObject.transform.position.y,
										randomLookBackVector.z
										));	
	}

	new public void Update()
	{
		//если игра не остановлена тутором, то все нормально
		if(!Global._tutorial_battle_stop)
		{
			//проверка алйфов юнита
			if(((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)return;
			

			//самопроверка жизней юнита и анимаций смерти
			if((Time.time - deathCheckTime > 0.2f))
			{
				// getToDeath sets isDead at once, so the next Update returns early and the death
				// coroutine is started only once.
				if(((s_NpcParams)GetComponent(typeof(s_NpcParams))).life_CUR <= 0)StartCoroutine(getToDeath());		
				deathCheckTime = Time.time;
			}
			
			// The life check above still runs while automatic mode is off.
			if(!isAutomaticMode)return;
			
			//run automatic mashine
			if(Time.time - lastAutomaticMashineTime > automaticMashineIntervalReal)
			{
				StartCoroutine(aiStateMashine());
				lastAutomaticMashineTime = Time.time;
			}
			
			//атака
			if(!creatureCanAttack)
			{
				
				// Cooldown is speedAttack plus the "attackup" clip length: with 1.0 and 0.5,
				// attacking is re-armed 1.5 s after the last attack started.
				if((Time.time - creatureCanAttackTime) > ((s_NpcParams)GetComponent(typeof(s_NpcParams))).speedAttack +
				                                          ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).animationt["attackup"].length)
				{
					creatureCanAttack = true;
					creatureCanAttackTime = Time.time;
				}
			}
		
		//тутор остановил игру
		}else
		{
			// When the tutorial freezes play, tweens stop and the idle-attack pose is set on the
			// first such frame.
			if(!isAnimationStarted)
			{
				//stop moving
				iTween.Stop(gameObject);

				//start idle animation
				isAnimationStarted = true;
				
				//set idle attack			    
				((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setIdleAttackAnimation();
			}
		}
	}
	/// <summary>
	/// Reacts to one hit: pauses automatic mode, plays a sound and a blood effect at HITPOINT,
	/// waits out the hit animation, then resumes automatic mode.
	/// </summary>
	public virtual IEnumerator s_AI_towernpc_command_gethitstrike(bool isCrit)
	{
		//если мы еще не подверглись удару в данный момент, то можно не отмахиваться 
		if(!isUnderStrike)
		{
			
			isUnderStrike = true;
			
			//стопим автоматическую машину
			s_AI_npc_InfantryMan_command_StopBeAutomaticBoy();
			
			//звук попадания
			Global._playSound(gameObject, "unit_infantryman_hit");
	
			//спецка
			GameObject hitpoint = Global.TraverseHierarchy(gameObject.transform, "HITPOINT");
			//create effect		
			GameObject blood = (GameObject)Instantiate(Global.gass.Load("effs_BloodSparks"), 
										   hitpoint.transform.position, 
										   Quaternion.identity);
			// Registers the effect in the "newbattleeffects" group through the message bus.
			Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP",new UnityScript.Lang.Array(new object[]{"newbattleeffects", blood}));

			// Parenting with a reset local transform keeps the effect on the HITPOINT child as the
			// unit moves.
			blood.transform.parent = hitpoint.transform;
			blood.transform.localPosition = Vector3.zero;
			blood.transform.localEulerAngles = Vector3.zero;
			blood.transform.localScale = new Vector3(1,1,1);

			//проверка на крит
			if(isCrit)
			{
				// A crit plays the full hit clip but resumes 0.6 s before it ends: a 1.5 s clip
				// resumes after 0.9 s.
				float realanimlengthFULL = ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setHitAnimation();
				//обязательно 0.6 для этого юнита
				yield return new WaitForSeconds(realanimlengthFULL - 0.6f);
			}else
			{	
				float realanimlengthSHORT = ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setHitShortAnimation();
				//время полного анимирования
				yield return new WaitForSeconds(realanimlengthSHORT);

			}
			
			//возобновляем все
			s_AI_npc_InfantryMan_command_BeginBeAutomaticBoy();
			// BeginBeAutomaticBoy re-draws the interval and turns the mode on; the forced pass
			// then reacts at once instead of waiting for the interval.
			s_AI_npc_command_runAutomaticForce();


			// isUnderStrike stays true through this extra 0.7 s, so hits landing then are also
			// ignored.
			yield return new WaitForSeconds(0.7f);
			
			
			// The effect may already be gone after the waits, hence the checks before it is
			// switched off and destroyed.
			if(blood != null)Global.TurnOffEmittersHierarchy(blood.transform);
			if(blood != null)Global.WaiterDestroyer(blood, 2);
			
			isUnderStrike = false;
		}
	}
	/// <summary>
	/// Death sequence: report the death, mark isDead, wait until 0.2 s before the death clip ends,
	/// then play the sound and blood, free the grid key after 1 s, fade the blood after 3 s more,
	/// and remove the unit.
	/// </summary>
	IEnumerator getToDeath()
	{
		//юниту необходимо уменьшить счетчик на 1
		Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard",((s_NpcParams)GetComponent(typeof(s_NpcParams))).label);

		// ИНАЧЕ ОРУТ КУЧУ ОШИБОК В РОУТИНЕ!!!!!!!!!!!!!!!!!!!
		((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead = true;
		
		// setDeathAnimation returns the clip length, so the sound and blood start 0.2 s before the
		// clip ends.
		yield return new WaitForSeconds(((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setDeathAnimation() - 0.2f);
			
		Global._playSound(gameObject, "unit_infntryman_death");

		//спецка
		GameObject hitpoint = Global.TraverseHierarchy(gameObject.transform, "HITPOINT");
		//create effect		
		GameObject blood = (GameObject)Instantiate(Global.gass.Load("effs_Blood"), 
									   hitpoint.transform.position, 
									   Quaternion.identity);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP",new UnityScript.Lang.Array(new object[]{"newbattleeffects", blood}));
		
		blood.transform.parent = hitpoint.transform;
		blood.transform.localPosition = new Vector3(0, -0.1f, 0);
		blood.transform.localEulerAngles = Vector3.zero;
		blood.transform.localScale = new Vector3(1,1,1);

		yield return new WaitForSeconds(1);

		
		// The key is row and cellForward joined by "_"; row 2, cell 5 gives "2_5", the same form
		// BrakeBuilding removes.
		Global._towers.Remove(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString() + 
										"_" + 
										((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward.ToString());
		
		yield return new WaitForSeconds(3);

		//спецка
		if(blood != null)Global.TurnOffEmittersHierarchy(blood.transform);
		if(blood != null)Global.WaiterDestroyer(blood, 2);
		
		Global.AnimationDeathWaiterDestroyer(transform.gameObject, 5);		
	}
	/// <summary>
	/// Returns whatever Global._getNearestEnemyOnRoadOnDistance finds for this unit's row, or null.
	/// </summary>
	public virtual GameObject getOnDistanceNotMadnessEnemyForDamaging()
	{
		//ищем если ли враг в радиусе поражения пехотки
		GameObject go_test = Global._getNearestEnemyOnRoadOnDistance(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row, 
		                                                      			 gameObject);

		if(go_test != null)return go_test; else return null;
		
	}
	/// <summary>
	/// Adds no filtering; it passes on the result of getOnDistanceNotMadnessEnemyForDamaging.
	/// </summary>
	public virtual GameObject getOnDistanceEnemyForDamaging()
	{
		//ищем если ли враг в радиусе поражения пехотки
		GameObject go_test = getOnDistanceNotMadnessEnemyForDamaging();
		
		if(go_test != null)return go_test; else return null;
		
	}
	/// <summary>
	/// One attack: start the attack clip and muzzle effect, deal damage a quarter of the way
	/// through the clip, then remove the effect 0.2 s later.
	/// </summary>
	public virtual IEnumerator s_AI_npc_InfantryMan_command_makeDamageForCurrentTarget()
	{
		//make damage
		//проверка и атака одного врага, так как пехота может бить только одного врага.
		if(_aiCurrentTarget != null)
		{						
			//start attack animation
			float animTime = ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setAttackAnimation();

			((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setIdleAttackAnimation();	
		
			
			//sound
			Global._playSound(gameObject, "unit_infntryman_shot");

			//spelllll
			GameObject spellEff1 = (GameObject)Instantiate(Global.gass.Load("spells_infantryman_eff"), 
										   transform.position, 
										   Quaternion.identity);
			Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP",new UnityScript.Lang.Array(new object[]{"newbattleeffects", spellEff1}));

			spellEff1.transform.parent = Global.TraverseHierarchy(gameObject.transform, "EFF1").transform;
			spellEff1.transform.localPosition = Vector3.zero;
			spellEff1.transform.localEulerAngles = Vector3.zero;
			spellEff1.transform.localScale = new Vector3(1,1,1);

			// animTime - 3·animTime/4 equals animTime/4; an 0.8 s clip lands the hit after 0.2 s.
			// The target is checked again after the wait, as it may be gone by then.
			yield return new WaitForSeconds(animTime - (3 * animTime / 4));

			//сам удар						
			//проверяем ОПЯТЬ
			if(_aiCurrentTarget != null)			
			{		
				//damage NPC
				int damage = Mathf.FloorToInt(Random.Range(((s_NpcParams)GetComponent(typeof(s_NpcParams))).damage_MIN,((s_NpcParams)GetComponent(typeof(s_NpcParams))).damage_MAX));
			
				//увеличиваем дамаг, если максимальный призыв к стрелам на нашей стороне пути
				damage = Global.increaseDamageForSpellCallToArms(damage);

				//увеличиваем дамаг, если нашей башне еще не сняли радар
				damage = Global.increaseDamageFromRadarTower(damage);
				
				//увеличиваем урон, если цель обездвижена
				damage = Global.increaseDamageFromParalizing(_aiCurrentTarget, damage);
								
				//наносим урон
				attackRealTarget(damage);
			}
			
				//подождем, пока заспэлится все
				yield return new WaitForSeconds(0.2f);
			
			
					
			// The muzzle effect is destroyed 0.2 s after the hit, whether or not damage was dealt.
			if(spellEff1 != null)DestroyImmediate(spellEff1);						
						
		}//if(_aiCurrentTarget != null)
	}

	/// <summary>
	/// Rolls a crit from the target's life before this hit, subtracts damage without clamping
	/// (life_CUR can go below 0), then sends the crit flag and target to the game controller for
	/// the hit visuals.
	/// </summary>
	private void attackRealTarget(int damage)
	{
		if(_aiCurrentTarget != null)
		{
			bool isCrit = Global._calculateCritHit(((s_NpcParams)GetComponent(typeof(s_NpcParams)))._chanceForCritToHealthNpc,
			                         ((s_NpcParams)GetComponent(typeof(s_NpcParams)))._chanceForCritToIllNpc, 
									 ((s_NpcParams)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).life_CUR,
									 ((s_NpcParams)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).life_MAX);

			((s_NpcParams)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).life_CUR = 
			((s_NpcParams)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).life_CUR - 
			damage;
			
			//send to strike here
			Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", 
				new UnityScript.Lang.Array(new object[]{isCrit, _aiCurrentTarget}));
		}
	}
	/// <summary>
	/// Removes the unit without its death animation: the card goes back to the deck instead of
	/// being counted as a death.
	/// </summary>
	public virtual void s_AI_tower_command_BrakeBuilding()
	{
		//delete parent building of tower from deleteswitcher
		if(((s_NpcParams)GetComponent(typeof(s_NpcParams))) != null)
		{
			{
				// The isDead check keeps a repeated call, or one made after getToDeath, from
				// sending the message and removing the key twice; setting it also stops Update and
				// any new passes.
				if(!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
				{
					//set flag
					((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead = true;
					
					//uvelich playu pole
					Global.globalBus.SendMessage("c_GameController_Battle_backTowerUnitToDeck", ((s_NpcParams)GetComponent(typeof(s_NpcParams))).label);			
					
					//remove from towers
					Global._towers.Remove(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString() + 
					                      "_" + 
				                          ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward.ToString());			
					
					// The short delay lets this frame's other scripts finish with the object
					// before it is destroyed.
					Destroy(gameObject, 0.1f);					
				}
			}
		}
		
	}
}
