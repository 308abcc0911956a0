/*
 * A tower unit that fires three laser beams, from child points EFF1, EFF2 and EFF3, at the nearest
 * enemy on its own row. Start spawns one beam effect per emitter. Update checks for death every
 * 0.2 s. In automatic mode it also starts aiStateMashine at a randomised interval, restores the
 * attack cooldown and redraws the beams. aiStateMashine picks _aiCurrentTarget and, when the
 * target is in range and creatureCanAttack allows it, starts the damage coroutine, which sets
 * _is_current_attacking_now while the beams should reach the target. Hits, death and demolition
 * stop automation or tear down the beam objects.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class s_AI_towernpc_rw_DroidHunter: MonoBehaviour
{

	/// <summary>
	/// Attack cooldown flag: cleared by aiStateMashine when an attack starts, set again by Update
	/// once speedAttack plus the attack animation length has passed.
	/// </summary>
	public bool creatureCanAttack=true;

	private float creatureCanAttackTime;

	/// <summary>
	/// Lower bound for Random.Range when picking automaticMashineIntervalReal; with both bounds at
	/// 0.2 the state machine reruns every 0.2 s.
	/// </summary>
	public float automaticMashineIntervalMin=0.2f;

	public float automaticMashineIntervalMax=0.2f;

	/// <summary>
	/// Gates the scheduling and beam redraw part of Update; only the Begin/Stop automatic commands
	/// change it.
	/// </summary>
	private bool isAutomaticMode;

	private float lastAutomaticMashineTime;

	/// <summary>
	/// Stays 0 until BeginBeAutomaticBoy or a state machine run sets it.
	/// </summary>
	private float automaticMashineIntervalReal;

	/// <summary>
	/// Rechosen on each state machine run and read by Update and the damage coroutine, so it can
	/// change or become null while an attack is in flight.
	/// </summary>
	private GameObject _aiCurrentTarget;

	/// <summary>
	/// Starts at 0, so the first death check happens once game time passes 0.2 s.
	/// </summary>
	private float deathCheckTime;

	/// <summary>
	/// Guards s_AI_towernpc_command_gethitstrike so that a hit arriving while one is being handled
	/// is ignored.
	/// </summary>
	public bool isUnderStrike=false;

	private GameObject _spellFlyGO1;

	private GameObject _spellFlyGO2;

	private GameObject _spellFlyGO3;

	/// <summary>
	/// True from the start of the damage coroutine until the damage is applied; Update stretches
	/// the beams to the target only while it is set.
	/// </summary>
	private bool _is_current_attacking_now;

	/// <summary>
	/// Makes the tutorial freeze in Update request the idle attack animation once; nothing in this
	/// class clears it.
	/// </summary>
	private bool isAnimationStarted;

	public virtual void  Start()
{
	// Both timers start now, so the first cooldown and interval comparisons in Update count from
	// spawn time.
	this.creatureCanAttackTime=Time.time;
	this.lastAutomaticMashineTime=Time.time;
	// Each beam is spawned at its emitter and registered in the "newbattleeffects" destroy group.
	// Both line endpoints are set to the emitter, so the beam starts with zero length.
	GameObject obj1=Global.TraverseHierarchy(this.gameObject.transform,"EFF1");
	this._spellFlyGO1=(GameObject)GameObject.Instantiate(Global.gass.Load("spells_fx_laser"),obj1.transform.position,Quaternion.identity);
	Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP",new UnityScript.Lang.Array(new object[]{"newbattleeffects",this._spellFlyGO1}));
	((LineRenderer)this._spellFlyGO1.GetComponent(typeof(LineRenderer))).SetPosition(0,obj1.transform.position);
	((LineRenderer)this._spellFlyGO1.GetComponent(typeof(LineRenderer))).SetPosition(1,obj1.transform.position);
	GameObject obj2=Global.TraverseHierarchy(this.gameObject.transform,"EFF2");
	this._spellFlyGO2=(GameObject)Instantiate(Global.gass.Load("spells_fx_laser"),obj2.transform.position,Quaternion.identity);
	Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP",new UnityScript.Lang.Array(new object[]{"newbattleeffects",this._spellFlyGO2}));
	((LineRenderer)this._spellFlyGO2.GetComponent(typeof(LineRenderer))).SetPosition(0,obj2.transform.position);
	((LineRenderer)this._spellFlyGO2.GetComponent(typeof(LineRenderer))).SetPosition(1,obj2.transform.position);
	GameObject obj3=Global.TraverseHierarchy(this.gameObject.transform,"EFF3");
	this._spellFlyGO3=(GameObject)Instantiate(Global.gass.Load("spells_fx_laser"),obj3.transform.position,Quaternion.identity);
	Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP",new UnityScript.Lang.Array(new object[]{"newbattleeffects",this._spellFlyGO3}));
	((LineRenderer)this._spellFlyGO3.GetComponent(typeof(LineRenderer))).SetPosition(0,obj3.transform.position);
	((LineRenderer)this._spellFlyGO3.GetComponent(typeof(LineRenderer))).SetPosition(1,obj3.transform.position);
}

	/// <summary>
	/// Runs the state machine at once and resets the timer, so Update does not start a second run
	/// in the same interval.
	/// </summary>
	public virtual  void s_AI_npc_command_runAutomaticForce()
{
	this.StartCoroutine(this.aiStateMashine());
	this.lastAutomaticMashineTime=Time.time;
}

	public virtual  void s_AI_npc_DroidHunter_command_BeginBeAutomaticBoy()
{
	// For example, min 0.2 and max 0.5 give an interval somewhere in that range, rerolled after
	// every run.
	this.automaticMashineIntervalReal=Random.Range(this.automaticMashineIntervalMin,this.automaticMashineIntervalMax);
	this.isAutomaticMode=true;
	this.lastAutomaticMashineTime=Time.time;
}

	public virtual  void s_AI_npc_DroidHunter_command_StopBeAutomaticBoy()
{
	this.isAutomaticMode=false;
	this.lastAutomaticMashineTime=Time.time;
}

	/// <summary>
	/// Each run is a one-shot decision coroutine. While the tutorial stop flag is set, it stops
	/// iTween on this object every frame and waits.
	/// </summary>
	private  IEnumerator  aiStateMashine()
{
	while(Global._tutorial_battle_stop)
	{
		iTween.Stop(this.gameObject);
		yield return null;
	}
	if(((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isDead)
	{
		yield break;
	}
	this._aiCurrentTarget=this.getOnDistanceEnemyForDamaging();
	// With no enemy on the row, the tower falls back to its idle animation.
	if(this._aiCurrentTarget!=null)
	{
		if(this.creatureCanAttack)
		{
			// Distance is measured from a point shifted along x by xcenteroffset, and the attack
			// fires when that distance is at most distanceAttack. Example: own x=2 with offset 0.5
			// gives a point at x=2.5. A target at x=4 with the same y and z is 1.5 away, so with
			// distanceAttack 2 the tower fires.
			if(!(Vector3.Distance(this._aiCurrentTarget.transform.position,new Vector3(this.gameObject.transform.position.x+((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).xcenteroffset,this.gameObject.transform.position.y,this.gameObject.transform.position.z))>((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).distanceAttack))
			{
				this.creatureCanAttackTime=Time.time;
				// The flag is cleared before the coroutine starts, so later runs cannot begin a
				// second attack until Update restores it.
				this.creatureCanAttack=false;
				this.StartCoroutine(this.s_AI_npc_DroidHunter_command_makeDamageForCurrentTarget());
			}
		}
	}
	else
	{
		((s_CreatureAnimationController)this.GetComponent(typeof(s_CreatureAnimationController))).setIdleAnimation();
	}
	// Rerolls the interval that Update waits before the next run.
	this.automaticMashineIntervalReal=Random.Range(this.automaticMashineIntervalMin,this.automaticMashineIntervalMax);
}

	/// <summary>
	/// Turns the unit toward a tile in its own row: the tile one cell behind cellForward, or
	/// cellForward itself when isScared is set.
	/// </summary>
	private  void  makeLookBackward()
{
	int row=((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).row;
	int currentCell=((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).cellForward;
	int cell_getted;
	if(((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isScared)
	{
		cell_getted=0;
	}
	else
	{
		cell_getted=1;
	}
	// Example: cellForward 5 and not scared looks up column 4 in the same row.
	Vector3 position=Global.getVector3OfTileByRowCol(row,currentCell-cell_getted,false,false);
	float distanceAR=Vector3.Distance(position,this.gameObject.transform.position);
	// The unit's own height is kept in the look target, so the rotation stays horizontal.
	this.gameObject.transform.LookAt(new Vector3(position.x,this.gameObject.transform.position.y,position.z));
}

	/// <summary>
	/// The order matters: tutorial freeze, then the dead check, then the throttled death check,
	/// then automation. The scheduling and beam code runs only for a live unit in automatic mode.
	/// </summary>
	public virtual  void Update()
{
	if(Global._tutorial_battle_stop)
	{
		if(!this.isAnimationStarted)
		{
			iTween.Stop(this.gameObject);
			this.isAnimationStarted=true;
			((s_CreatureAnimationController)this.GetComponent(typeof(s_CreatureAnimationController))).setIdleAttackAnimation();
		}
		return;
	}
	if(((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isDead)
	{
		return;
	}
	// Life is checked at most every 0.2 s. getToDeath sets isDead before its first yield, so the
	// dead check above stops it from being started again.
	if((Time.time-this.deathCheckTime>0.2f))
	{
		if(((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).life_CUR<=0)
		{
			this.StartCoroutine(this.getToDeath());
		}
		this.deathCheckTime=Time.time;
	}
	// Outside automatic mode the beams are not redrawn, so they keep whatever positions they last
	// had.
	if(!this.isAutomaticMode)
	{
		return;
	}
	// Example: last run at 10.0 s with an interval of 0.2 s; the next run starts on the first
	// frame after 10.2 s.
	if((Time.time-this.lastAutomaticMashineTime>this.automaticMashineIntervalReal))
	{
		this.StartCoroutine(this.aiStateMashine());
		this.lastAutomaticMashineTime=Time.time;
	}
	if(!this.creatureCanAttack)
	{
		// Cooldown is speedAttack plus the length of the "attackup" clip. For example, 1.5 + 0.8
		// re-enables attacks 2.3 s after the last attack began.
		if((Time.time-this.creatureCanAttackTime>((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).speedAttack+((s_CreatureAnimationController)this.GetComponent(typeof(s_CreatureAnimationController))).animationt["attackup"].length))
		{
			this.creatureCanAttack=true;
			this.creatureCanAttackTime=Time.time;
		}
	}
	// The emitters are looked up again every frame, so the beams follow them as the model
	// animates.
	GameObject hitpoint1=Global.TraverseHierarchy(this.gameObject.transform,"EFF1");
	GameObject hitpoint2=Global.TraverseHierarchy(this.gameObject.transform,"EFF2");
	GameObject hitpoint3=Global.TraverseHierarchy(this.gameObject.transform,"EFF3");
	((LineRenderer)this._spellFlyGO1.GetComponent(typeof(LineRenderer))).SetPosition(0,hitpoint1.transform.position);
	((LineRenderer)this._spellFlyGO1.GetComponent(typeof(LineRenderer))).SetPosition(1,hitpoint1.transform.position);
	((LineRenderer)this._spellFlyGO2.GetComponent(typeof(LineRenderer))).SetPosition(0,hitpoint2.transform.position);
	((LineRenderer)this._spellFlyGO2.GetComponent(typeof(LineRenderer))).SetPosition(1,hitpoint2.transform.position);
	((LineRenderer)this._spellFlyGO3.GetComponent(typeof(LineRenderer))).SetPosition(0,hitpoint3.transform.position);
	((LineRenderer)this._spellFlyGO3.GetComponent(typeof(LineRenderer))).SetPosition(1,hitpoint3.transform.position);
	// During an attack the second endpoint of each beam moves to the target. Otherwise the lines
	// above collapse each beam onto its emitter, so it draws nothing.
	if(this._aiCurrentTarget!=null&&this._is_current_attacking_now)
	{
		((LineRenderer)this._spellFlyGO1.GetComponent(typeof(LineRenderer))).SetPosition(0,hitpoint1.transform.position);
		((LineRenderer)this._spellFlyGO1.GetComponent(typeof(LineRenderer))).SetPosition(1,this._aiCurrentTarget.transform.position);
		((LineRenderer)this._spellFlyGO2.GetComponent(typeof(LineRenderer))).SetPosition(0,hitpoint2.transform.position);
		((LineRenderer)this._spellFlyGO2.GetComponent(typeof(LineRenderer))).SetPosition(1,this._aiCurrentTarget.transform.position);
		((LineRenderer)this._spellFlyGO3.GetComponent(typeof(LineRenderer))).SetPosition(0,hitpoint3.transform.position);
		((LineRenderer)this._spellFlyGO3.GetComponent(typeof(LineRenderer))).SetPosition(1,this._aiCurrentTarget.transform.position);
	}
	return;
}

	/// <summary>
	/// Automation is stopped while the hit animation plays. A crit waits 0.6 s less than the full
	/// hit clip; a normal hit waits the whole short clip. Automation then restarts with an
	/// immediate run.
	/// </summary>
	public virtual  IEnumerator  s_AI_towernpc_command_gethitstrike(bool isCrit)
{
	if(!this.isUnderStrike)
	{
		this.isUnderStrike=true;
		this.s_AI_npc_DroidHunter_command_StopBeAutomaticBoy();
		if(isCrit)
		{
			float timeAnim=((s_CreatureAnimationController)this.GetComponent(typeof(s_CreatureAnimationController))).setHitAnimation();
			yield return new WaitForSeconds(timeAnim-0.6f);
		}
		else
		{
			float timeAnim=((s_CreatureAnimationController)this.GetComponent(typeof(s_CreatureAnimationController))).setHitShortAnimation();
			yield return new WaitForSeconds(timeAnim);
		}
		this.s_AI_npc_DroidHunter_command_BeginBeAutomaticBoy();
		this.s_AI_npc_command_runAutomaticForce();
		// isUnderStrike stays set for another 0.7 s after automation resumes, so hits in that
		// window get no reaction.
		yield return new WaitForSeconds(0.7f);
		this.isUnderStrike=false;
	}
}

	/// <summary>
	/// Reports the death by label and marks the unit dead and not moving. It spawns an explosion at
	/// HITPOINT and a flame slightly above the ground, and turns off the beams, which are destroyed
	/// after 1 s.
	/// </summary>
	private  IEnumerator  getToDeath()
{
	Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard",((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).label);
	((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isDead=true;
	((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isMoving=false;
	GameObject hitpoint=Global.TraverseHierarchy(this.gameObject.transform,"HITPOINT");
	Global._playSound(this.gameObject,"unit_droidhunter_death");
	// Unlike the flame, this explosion is not added to the destroy group; it is released at the
	// end of this coroutine.
	GameObject spellBum=(GameObject)GameObject.Instantiate(Global.gass.Load("spells_TechDeathExplosion"),hitpoint.transform.position,Quaternion.identity);
	if(spellBum!=null)
	{
		Global._p_FadeOutLight(0.2f,spellBum,5);
	}
	Global._playSound(this.gameObject,"tower_flamethrower_fire");
	GameObject spellBumGOFIRE=(GameObject)GameObject.Instantiate(Global.gass.Load("spells_TechDeathFlame"),new Vector3(this.gameObject.transform.position.x,this.gameObject.transform.position.y+0.1f,this.gameObject.transform.position.z),Quaternion.identity);
	Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP",new UnityScript.Lang.Array(new object[]{"newbattleeffects",spellBumGOFIRE}));
	if(this._spellFlyGO1!=null)
	{
		Global.TurnOffEmittersHierarchy(this._spellFlyGO1.transform);
	}
	if(this._spellFlyGO1!=null)
	{
		Global.WaiterDestroyer(this._spellFlyGO1,1);
	}
	if(this._spellFlyGO2!=null)
	{
		Global.TurnOffEmittersHierarchy(this._spellFlyGO2.transform);
	}
	if(this._spellFlyGO2!=null)
	{
		Global.WaiterDestroyer(this._spellFlyGO2,1);
	}
	if(this._spellFlyGO3!=null)
	{
		Global.TurnOffEmittersHierarchy(this._spellFlyGO3.transform);
	}
	if(this._spellFlyGO3!=null)
	{
		Global.WaiterDestroyer(this._spellFlyGO3,1);
	}
	// Waits for the death clip plus 1 s before freeing the tile. The _towers key is
	// "row_cellForward", for example row 2, cell 7 gives "2_7".
	yield return new WaitForSeconds((((s_CreatureAnimationController)this.GetComponent(typeof(s_CreatureAnimationController))).setDeathAnimation()+1));
	Global._towers.Remove(((((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).row.ToString()+"_")+((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).cellForward.ToString()));
	yield return new WaitForSeconds((3));
	// After 3 more seconds the unit and both death effects are handed to the delayed destroyers,
	// and the flame's light fades.
	Global.AnimationDeathWaiterDestroyer(this.gameObject,5);
	if(spellBumGOFIRE!=null)
	{
		Global.TurnOffEmittersHierarchy(spellBumGOFIRE.transform);
	}
	if(spellBumGOFIRE!=null)
	{
		Global.WaiterDestroyer(spellBumGOFIRE,10);
	}
	if(spellBumGOFIRE!=null)
	{
		Global._p_FadeOutLight(0.8f,spellBumGOFIRE,3);
	}
	if(spellBum!=null)
	{
		Global.TurnOffEmittersHierarchy(spellBum.transform);
	}
	if(spellBum!=null)
	{
		Global.WaiterDestroyer(spellBum,1);
	}
}

	/// <summary>
	/// Asks Global for the nearest enemy on this unit's row; the result is null when there is none.
	/// </summary>
	public virtual  GameObject getOnDistanceNotMadnessEnemyForDamaging()
{
	GameObject enemy=Global._getNearestEnemyOnRoadOnDistance(((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).row,this.gameObject);
	if(enemy!=null)
	{
		return enemy;
	}
	else
	{
		return null;
	}
}

	/// <summary>
	/// Target selection for the state machine; it returns the same enemy or null.
	/// </summary>
	public virtual  GameObject getOnDistanceEnemyForDamaging()
{
	GameObject enemy=this.getOnDistanceNotMadnessEnemyForDamaging();
	if(enemy!=null)
	{
		return enemy;
	}
	else
	{
		return null;
	}
}

	/// <summary>
	/// One attack sequence: muzzle flashes, then an impact effect at half the attack animation
	/// time, then damage 0.1 s later. Cleanup follows. The target is re-checked before each step
	/// because later state machine runs may have replaced it.
	/// </summary>
	public virtual  IEnumerator  s_AI_npc_DroidHunter_command_makeDamageForCurrentTarget()
{
	GameObject spellBumGO=null;
	if(this._aiCurrentTarget!=null)
	{
		this._is_current_attacking_now=true;
		// Only the attack clip's length is used; the idle attack animation is requested straight
		// after it.
		float animTime=((s_CreatureAnimationController)this.GetComponent(typeof(s_CreatureAnimationController))).setAttackAnimation();
		((s_CreatureAnimationController)this.GetComponent(typeof(s_CreatureAnimationController))).setIdleAttackAnimation();
		Global._playSound(this.gameObject,"unit_droidhunter_shot");
		GameObject hitpointx1=Global.TraverseHierarchy(this.gameObject.transform,"EFF1");
		GameObject spellBum1=(GameObject)GameObject.Instantiate(Global.gass.Load("effs_LaserGunShot"),hitpointx1.transform.position,Quaternion.identity);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP",new UnityScript.Lang.Array(new object[]{"newbattleeffects",spellBum1}));
		// Each flash is parented to its emitter and offset 1.3 along the emitter's local x, so it
		// moves with the barrel.
		spellBum1.transform.parent=hitpointx1.transform;
		spellBum1.transform.localPosition=Vector3.zero;
		Vector3 localPos1=spellBum1.transform.localPosition;
		localPos1.x=1.3f;
		spellBum1.transform.localPosition=localPos1;
		Global._playSound(this.gameObject,"unit_droidhunter_shot");
		GameObject hitpointx21=Global.TraverseHierarchy(this.gameObject.transform,"EFF2");
		GameObject spellBum21=(GameObject)GameObject.Instantiate(Global.gass.Load("effs_LaserGunShot"),hitpointx21.transform.position,Quaternion.identity);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP",new UnityScript.Lang.Array(new object[]{"newbattleeffects",spellBum21}));
		spellBum21.transform.parent=hitpointx21.transform;
		spellBum21.transform.localPosition=Vector3.zero;
		Vector3 localPos2=spellBum21.transform.localPosition;
		localPos2.x=1.3f;
		spellBum21.transform.localPosition=localPos2;
		Global._playSound(this.gameObject,"unit_droidhunter_shot");
		GameObject hitpointx3=Global.TraverseHierarchy(this.gameObject.transform,"EFF3");
		GameObject spellBum3=(GameObject)GameObject.Instantiate(Global.gass.Load("effs_LaserGunShot"),hitpointx3.transform.position,Quaternion.identity);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP",new UnityScript.Lang.Array(new object[]{"newbattleeffects",spellBum3}));
		spellBum3.transform.parent=hitpointx3.transform;
		spellBum3.transform.localPosition=Vector3.zero;
		Vector3 localPos3=spellBum3.transform.localPosition;
		localPos3.x=1.3f;
		spellBum3.transform.localPosition=localPos3;
		yield return new WaitForSeconds(animTime/2f);
		if(this._aiCurrentTarget!=null)
		{
			Global._playSound(this.gameObject,"unit_droidhunter_hit");
			// The impact effect is placed 0.4 above the target's pivot.
			spellBumGO=(GameObject)GameObject.Instantiate(Global.gass.Load("effs_LaserExplosion"),new 			Vector3(this._aiCurrentTarget.transform.position.x,this._aiCurrentTarget.transform.position.y+0.4f,this._aiCurrentTarget.transform.position.z),Quaternion.identity);
			Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP",new UnityScript.Lang.Array(new object[]{"newbattleeffects",spellBumGO}));
			if(spellBumGO!=null)
			{
				Global._p_FadeOutLight(0.2f,spellBumGO,4);
			}
		}
		yield return new WaitForSeconds((0.1f));
		if(this._aiCurrentTarget!=null)
		{
			// Damage is drawn between damage_MIN and damage_MAX and floored. It then passes
			// through three Global modifiers in this order: call-to-arms, radar tower, paralysis
			// on the target.
			int damage=Mathf.FloorToInt(((float)Random.Range(((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).damage_MIN,((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).damage_MAX)));
			damage=Global.increaseDamageForSpellCallToArms(damage);
			damage=Global.increaseDamageFromRadarTower(damage);
			damage=Global.increaseDamageFromParalizing(this._aiCurrentTarget,damage);
			this.attackRealTarget(damage);
		}
		// Clearing this flag makes Update collapse the beams back onto the emitters.
		this._is_current_attacking_now=false;
		if(spellBum1!=null)
		{
			Global.TurnOffEmittersHierarchy(spellBum1.transform);
		}
		if(spellBum1!=null)
		{
			Global.WaiterDestroyer(spellBum1,0.5f);
		}
		if(spellBum21!=null)
		{
			Global.TurnOffEmittersHierarchy(spellBum21.transform);
		}
		if(spellBum21!=null)
		{
			Global.WaiterDestroyer(spellBum21,0.5f);
		}
		if(spellBum3!=null)
		{
			Global.TurnOffEmittersHierarchy(spellBum3.transform);
		}
		if(spellBum3!=null)
		{
			Global.WaiterDestroyer(spellBum3,0.5f);
		}
		// The impact effect outlives the flashes by 1 s before it is turned off and destroyed.
		yield return new WaitForSeconds((1));
		if(spellBumGO!=null)
		{
			Global.TurnOffEmittersHierarchy(spellBumGO.transform);
		}
		if(spellBumGO!=null)
		{
			Global.WaiterDestroyer(spellBumGO,3);
		}
	}
}

	/// <summary>
	/// Crit is computed from this unit's two crit chances and the target's life before this hit is
	/// subtracted. Moving the subtraction first would change the crit odds. Life is not clamped
	/// here and can go below zero.
	/// </summary>
	private  void  attackRealTarget(int damage)
{
	if(this._aiCurrentTarget!=null)
	{
		bool isCrit;
		isCrit=Global._calculateCritHit(((s_NpcParams)this.GetComponent(typeof(s_NpcParams)))._chanceForCritToHealthNpc,((s_NpcParams)this.GetComponent(typeof(s_NpcParams)))._chanceForCritToIllNpc,((s_NpcParams)this._aiCurrentTarget.GetComponent(typeof(s_NpcParams))).life_CUR,((s_NpcParams)this._aiCurrentTarget.GetComponent(typeof(s_NpcParams))).life_MAX);
		((s_NpcParams)this._aiCurrentTarget.GetComponent(typeof(s_NpcParams))).life_CUR=((s_NpcParams)this._aiCurrentTarget.GetComponent(typeof(s_NpcParams))).life_CUR-damage;
		// The crit result and the target are sent on the bus together with the hit.
		Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty",new UnityScript.Lang.Array(new object[]{isCrit,this._aiCurrentTarget}));
	}
}

	/// <summary>
	/// Removes the tower without a death sequence. isDead is set first, so this body runs only
	/// once, Update returns early and any pending state machine run exits.
	/// </summary>
	public virtual  void  s_AI_tower_command_BrakeBuilding()
{
	if(((s_NpcParams)this.GetComponent(typeof(s_NpcParams)))!=null)
	{
		if(!((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isDead)
		{
			((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isDead=true;
			// The unit's card goes back to the deck, and its "row_cellForward" entry is removed
			// from _towers at once.
			Global.globalBus.SendMessage("c_GameController_Battle_backTowerUnitToDeck",((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).label);
			Global._towers.Remove(((((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).row.ToString()+"_")+((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).cellForward.ToString()));
			if(this._spellFlyGO1!=null)
			{
				Global.TurnOffEmittersHierarchy(this._spellFlyGO1.transform);
			}
			if(this._spellFlyGO1!=null)
			{
				Global.WaiterDestroyer(this._spellFlyGO1,0.1f);
			}
			if(this._spellFlyGO2!=null)
			{
				Global.TurnOffEmittersHierarchy(this._spellFlyGO2.transform);
			}
			if(this._spellFlyGO2!=null)
			{
				Global.WaiterDestroyer(this._spellFlyGO2,0.1f);
			}
			if(this._spellFlyGO3!=null)
			{
				Global.TurnOffEmittersHierarchy(this._spellFlyGO3.transform);
			}
			if(this._spellFlyGO3!=null)
			{
				Global.WaiterDestroyer(this._spellFlyGO3,0.1f);
			}
			// Beams and the unit are all destroyed 0.1 s later.
			Destroy(this.gameObject,0.1f);
		}
	}
}

}
