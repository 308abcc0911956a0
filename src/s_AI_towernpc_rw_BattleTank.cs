using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Stationary lane defender. It is driven by Update when automatic mode is on, by a forced run
/// after a hit, and by one-off commands for stopping, death and removal.
/// </summary>
[System.Serializable]
public class s_AI_towernpc_rw_BattleTank : MonoBehaviour
{

    /// <summary>
    /// Becomes false when a shot starts. Update sets it back to true once speedAttack plus the
    /// "attack" clip length has passed since creatureCanAttackTime.
    /// </summary>
    public bool creatureCanAttack = true;
    float creatureCanAttackTime;
    /// <summary>
    /// Bounds for the random delay between state machine runs. With both at 0.2 the delay is always
    /// 0.2 seconds.
    /// </summary>
    public float automaticMashineIntervalMin = 0.2f;
    public float automaticMashineIntervalMax = 0.2f;
	
	/// <summary>
	/// Only while this is true does Update start aiStateMashine on a timer. Hit handling turns it
	/// off and back on.
	/// </summary>
	bool isAutomaticMode=false;
	float lastAutomaticMashineTime=0;
	
	
	float automaticMashineIntervalReal=0.2f;
	
	/// <summary>
	/// Target picked by the last state machine run. The shot coroutine reads it again after its
	/// waits, so it may be gone by then.
	/// </summary>
	GameObject _aiCurrentTarget;
	
	/// <summary>
	/// Time of the last life check, so life_CUR is checked at most every 0.2 seconds.
	/// </summary>
	float deathCheckTime = 0;

    // for system
     public bool isUnderStrike=false;

    /// <summary>
    /// Makes the tutorial freeze stop iTween and set the idle attack animation only once. Nothing
    /// in this class clears it.
    /// </summary>
    bool isAnimationStarted;



    /// <summary>
    /// Both timers start at spawn time, so the first automatic run and the first cooldown count
    /// from here.
    /// </summary>
    public virtual void Start() 
	{
		creatureCanAttackTime=Time.time;
	
		
		lastAutomaticMashineTime=Time.time;
		
		return;
	}

    /// <summary>
    /// Runs the state machine at once, outside the timer. Resetting the timestamp stops Update from
    /// starting a second run within the same interval.
    /// </summary>
    public virtual void s_AI_npc_command_runAutomaticForce()
	{
		// GO FOR FIGHT
		StartCoroutine(	aiStateMashine() );
		
		// set last time state mashine run
		lastAutomaticMashineTime=Time.time;
		
		
		return;
	}
	
	/// <summary>
	/// Picks a new interval in [min, max] and restarts the timer, so the first automatic run comes
	/// one full interval after this call.
	/// </summary>
	public virtual void s_AI_npc_BattleTank_command_BeginBeAutomaticBoy()
	{
		// set automatic mashine interval ( random in min-max interval )
		automaticMashineIntervalReal=UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
		
		// set automatic mode on
		isAutomaticMode=true;
		
		// set last time state mashine run
		lastAutomaticMashineTime=Time.time;
		
		return;
	}
	
	
	/// <summary>
	/// Stops only the timed runs. A shot coroutine that has already started still finishes.
	/// </summary>
	public virtual void s_AI_npc_BattleTank_command_StopBeAutomaticBoy()
	{
		// set automatic mode off
		isAutomaticMode=false;
		
		// set last time state mashine run
		lastAutomaticMashineTime=Time.time;
		
		return;
	}


    /// <summary>
    /// One decision pass. It picks a target and fires if the cooldown allows it and the target is
    /// in range, otherwise it idles. It then re-rolls the interval.
    /// </summary>
    IEnumerator aiStateMashine()
    {
        // During the tutorial freeze the pass waits frame by frame instead of ending, so a queued
        // decision is kept and runs when the freeze lifts.
        while (Global._tutorial_battle_stop)
        {
            iTween.Stop(this.gameObject);
            yield return null;
        }


        #region DEATH CHECK

        // Checked after the freeze wait, because the unit may have died during it.
        if (GetComponent<s_NpcParams>().isDead) yield break;
        #endregion

        // get TARGET ON DISTANCE, ON THE ROAD etc..
        _aiCurrentTarget = getOnDistanceEnemyForDamaging();


        // if find avaluable enemy to hit
        if (_aiCurrentTarget != null)
        {
            // if it is time to shoot
            if (creatureCanAttack)
                // if enemy on attack distance
                if (
                Vector3.Distance(_aiCurrentTarget.transform.position,
                new Vector3(this.gameObject.transform.position.x + GetComponent<s_NpcParams>().xcenteroffset, // + distance
                this.gameObject.transform.position.y, this.gameObject.transform.position.z)
                ) <= GetComponent<s_NpcParams>().distanceAttack
                )
                {
                    // set last attack time 
                    creatureCanAttackTime = Time.time;

                    // block attack flag insert for creep ;)
                    creatureCanAttack = false;

                    // go for deliver damage to target - IDLE ATTACK
                    StartCoroutine(s_AI_npc_BattleTank_command_makeDamageForCurrentTarget());
                }

        }
        else GetComponent<s_CreatureAnimationController>().setIdleAnimation();


        // calc interval
        automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);


        yield break;
    }



    #region AI

    /// <summary>
    /// Turns the unit toward the tile behind it in its row. That is cellForward - 1 normally and
    /// cellForward itself when scared. The height stays the same so it does not tilt.
    /// </summary>
    void makeLookBackward()
    {
        int row = GetComponent<s_NpcParams>().row;

        int cellForward = GetComponent<s_NpcParams>().cellForward;
        int scaredOff;
        if (GetComponent<s_NpcParams>().isScared) scaredOff = 0; else scaredOff = 1;


        // Example: row 2, cellForward 5, not scared, gives tile (2, 4).
        Vector3 target = Global.getVector3OfTileByRowCol(row, cellForward - scaredOff, false, false); ;// from back


        transform.LookAt(new Vector3(target.x, transform.position.y, target.z));
    }

    #endregion




    public virtual void Update()
    {
        // The tutorial freeze skips everything below, including the death check and the cooldown
        // reset.
        if (Global._tutorial_battle_stop)
        {
            if (!isAnimationStarted)
            {
                iTween.Stop(this.gameObject);

                isAnimationStarted = true;

                GetComponent<s_CreatureAnimationController>().setIdleAttackAnimation();
            }

            return;
        }

        #region DEATH CHECK

        // Once isDead is set, here or in s_AI_tower_command_BrakeBuilding, Update does nothing
        // more. This is what stops getToDeath from starting twice.
        if (GetComponent<s_NpcParams>().isDead) return;

        // Life is polled every 0.2 seconds rather than every frame. A unit at zero life may act
        // for up to 0.2 seconds before death starts.
        if (Time.time - deathCheckTime > 0.2f)
        {

            // if npc die
            if (GetComponent<s_NpcParams>().life_CUR <= 0)
                       StartCoroutine(getToDeath());

            // fresh check time
            deathCheckTime = Time.time;
        }
        #endregion

        #region AUTOMATIC MODE

        // if not automatic - return
        if (!isAutomaticMode) return;


        //if interval time passed - run state mashine
        if (Time.time - lastAutomaticMashineTime > automaticMashineIntervalReal)
        {
            // run mashine
            StartCoroutine(aiStateMashine());

            // style last state mashine time
            lastAutomaticMashineTime = Time.time;
        }
        #endregion

        #region BLOCK ATTACK FOR INTERVAL IF ATTACK ENDED

        // The cooldown is the gap plus the clip length. Example: speedAttack 1.5 and a 0.8 second
        // clip allow a new shot 2.3 seconds after the last one. It is checked only while in
        // automatic mode, because the return above comes first.
        if (
            creatureCanAttack == false
            )
            if (!
            (
            Time.time - creatureCanAttackTime <=
            GetComponent<s_NpcParams>().speedAttack + GetComponent<s_CreatureAnimationController>().animationt["attack"].length
            )
            )
            {
                // clear attack flag
                creatureCanAttack = true;
                // restart attack interval
                creatureCanAttackTime = Time.time;

            }


        #endregion	
    }



    #region STRIKE AND DAMAGE
    /// <summary>
    /// Hit reaction. Hits that arrive while isUnderStrike is true are ignored. Automatic fire
    /// pauses for the hit clip, resumes, and after 0.7 more seconds new hits are accepted again.
    /// </summary>
    public virtual IEnumerator s_AI_towernpc_command_gethitstrike(bool isCrit)
    {
        // if under strike dont hit
        if (isUnderStrike == false)
        {


            // block for hit again
            isUnderStrike = true;

            // stop be automatic - dont make damage
            s_AI_npc_BattleTank_command_StopBeAutomaticBoy();





            // if strike is crit
            if (isCrit)
            {
                float realanimlengthFULL = GetComponent<s_CreatureAnimationController>().setHitAnimation();

                // Crit waits the full hit clip minus 0.6 seconds. With a 1.0 second clip, firing
                // resumes after 0.4 seconds.
                yield return new WaitForSeconds(realanimlengthFULL - 0.6f);
            }
            else
            {
                float realanimlengthSHORT = GetComponent<s_CreatureAnimationController>().setHitShortAnimation();

                yield return new WaitForSeconds(realanimlengthSHORT);

            }



            // turn on automatic boy
            s_AI_npc_BattleTank_command_BeginBeAutomaticBoy();

            // start it
            s_AI_npc_command_runAutomaticForce();

            // A short window after resuming in which further hits cause no new reaction.
            yield return new WaitForSeconds(0.7f);

            // allow underfire
            isUnderStrike = false;

        } // if not underfire - older strike processing
    }

    #endregion



    #region DEATH ACTIONS
    /// <summary>
    /// Death sequence. It tells the card controller, marks the unit dead, spawns explosion and
    /// flame effects, plays the death clip plus 1 second, frees the tile, and after 3 more seconds
    /// schedules the object and the effects for destruction.
    /// </summary>
    IEnumerator getToDeath()
    {
        // send death msg for card
        Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard", GetComponent<s_NpcParams>().label);

        // set death flag for logic stopping
        GetComponent<s_NpcParams>().isDead = true;

        // playDeath effect
        Global._playSound(gameObject, "unit_battletank_explosion");

        // Effects go to the "newbattleeffects" group through the bus. Their lights are faded
        // separately with _p_FadeOutLight.
        GameObject spellBumGO = (GameObject)Instantiate(Global.gass.Load("spells_TechDeathExplosion"),
                                                   new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.4f, this.gameObject.transform.position.z),
                                                   Quaternion.identity);
        // add as child for group
        Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", spellBumGO }));

        if (spellBumGO != null) Global._p_FadeOutLight(0.1f, spellBumGO, 4.0f);


        // sound
        Global._playSound(gameObject, "tower_flamethrower_fire");

        // effect fire
        GameObject spellBumGOFIRE = (GameObject)Instantiate(Global.gass.Load("spells_TechDeathFlame"),
                                                   new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.1f, this.gameObject.transform.position.z),
                                                   Quaternion.identity);
        // add as child for group
        Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", spellBumGOFIRE }));


        // play death
        yield return new WaitForSeconds(GetComponent<s_CreatureAnimationController>().setDeathAnimation() + 1);



        // Emitters are stopped before the object is destroyed, so particles already emitted can
        // fade out during the 3 second delay.
        if (spellBumGO != null) Global.TurnOffEmittersHierarchy(spellBumGO.transform);
        if (spellBumGO != null) Global.WaiterDestroyer(spellBumGO, 3);


        // clear building place
        Global._towers.Remove((GetComponent<s_NpcParams>().row.ToString() + "_" + GetComponent<s_NpcParams>().cellForward.ToString()));

        // wait for effect
        yield return new WaitForSeconds(3);



        // destroy this after (duplicate del for protection
        Global.AnimationDeathWaiterDestroyer(this.gameObject, 5);

        // The flame is kept longer, with a 10 second destroy delay and a 3 second light fade, than
        // the explosion, which uses a 3 second delay.
        if (spellBumGOFIRE != null) Global.TurnOffEmittersHierarchy(spellBumGOFIRE.transform);
        if (spellBumGOFIRE != null) Global.WaiterDestroyer(spellBumGOFIRE, 10);

        if (spellBumGOFIRE != null) Global._p_FadeOutLight(0.8f, spellBumGOFIRE, 3.0f);
    }
    #endregion


    /// <summary>
    /// Nearest enemy on this unit's row, as decided by Global._getNearestEnemyOnRoadOnDistance.
    /// </summary>
    public virtual GameObject getOnDistanceNotMadnessEnemyForDamaging()
    {
        return
        Global._getNearestEnemyOnRoadOnDistance(
            GetComponent<s_NpcParams>().row,
            this.gameObject);
    }

    /// <summary>
    /// Returns null when no enemy is found. The caller then switches to idle.
    /// </summary>
    public virtual GameObject getOnDistanceEnemyForDamaging()
    {
        GameObject currentTarget = null;


        // main distance attack from pointer
        currentTarget = getOnDistanceNotMadnessEnemyForDamaging();


        // return null if all not mater fond
        if (currentTarget == null)
        {
            return null;
        }


        return currentTarget;
    }



    #region ATTACK ANIMATIONS AND ACTIONS

    /// <summary>
    /// One shot. It plays the attack clip, shows the muzzle effect at 0.3 seconds and hits at
    /// animTime - 0.1 seconds. Example: animTime 1.0 gives muzzle at 0.3 and impact at 0.9. The
    /// target is checked again before damage because it may have died during the waits.
    /// </summary>
    public virtual IEnumerator s_AI_npc_BattleTank_command_makeDamageForCurrentTarget()
    {
        // NO TARGET - EXIT
        // only under attack processing
        if (_aiCurrentTarget != null)
        {
            //SET ATTACK ANIMATION, RETURN ANIM TIME
            float animTime = GetComponent<s_CreatureAnimationController>().setAttackAnimation();

            // set run squence idle_attack - shorten for animation back to idle ;)
            GetComponent<s_CreatureAnimationController>().setIdleAttackAnimation();



            // actions for hit:
            yield return new WaitForSeconds(0.3f);

            // HIT !!!

            // play sound shoot
            Global._playSound(gameObject, "unit_battletank_shot");

            // SPELL ADD- start effect

            // spell effect 1 for muzzle
            GameObject spellEff1 =
            (GameObject)Instantiate(Global.gass.Load("spells_BigGunShot"),
                                    this.transform.position,
                                    Quaternion.identity);
            // move spell to creature control
            spellEff1.transform.parent = this.transform.Find("mesh/Pelvis_jnt/bashnya_1_jnt/bashnya_2_jnt/bashnya_3_jnt/dulo_1_jnt/dulo_2_jnt/dulo_3_jnt/dulo_end_jnt/EFF1");

            // move particle to (0;0;0) parent local cord
            spellEff1.transform.localPosition = Vector3.zero;

            // return spell standard scale (1,1,1) from parent transform scale
            spellEff1.transform.localScale = new Vector3(1, 1, 1);

            // set light for spell
            if (spellEff1 != null) Global._p_FadeOutLight(0.9f, spellEff1, 3.5f);

            // return spell to free swimming
            spellEff1.transform.parent = null;


            // wait for spell more
            // actions for hit:
            yield return new WaitForSeconds(animTime - 0.4f);


            // HIT !!_MORE_

            // SPELL EXPLOSION INSERT

            // make spell explosion
            GameObject spellBumGO = null;



            // CREATE EXPLOSION EFFECT AND DAMAGE FOR ENEMY
            // process damage if enemy still in game  - old damage without strike effect
            if (_aiCurrentTarget != null)
            {
                #region counting damage

                // count damage
                int damage = Mathf.FloorToInt((float)UnityEngine.Random.Range(
                    GetComponent<s_NpcParams>().damage_MIN,
                    GetComponent<s_NpcParams>().damage_MAX));

                // if attacker is in call to arms
                damage = Global.increaseDamageForSpellCallToArms(damage);

                // increase damage from alert towers in row
                damage = Global.increaseDamageFromRadarTower(damage);

                // increase damage from lama paralizing
                damage = Global.increaseDamageFromParalizing(_aiCurrentTarget, damage);


                #endregion

                #region call attack function
                // attack target
                attackRealTarget(damage);
                #endregion




                // play sound shoot
                Global._playSound(gameObject, "unit_battletank_hit");


                // create spell explosion
                spellBumGO =
                (GameObject)Instantiate(Global.gass.Load("spells_BigGunExplosion"),
                                        new Vector3(
                                            _aiCurrentTarget.transform.position.x,
                                            _aiCurrentTarget.transform.position.y + 0.4f,
                                            _aiCurrentTarget.transform.position.z),
                                        Quaternion.identity);
                // add as child for group
                Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", spellBumGO }));

                // set light for spell
                if (spellBumGO != null) Global._p_FadeOutLight(0.1f, spellBumGO, 2.5f);

            }



            // Gives the effects 0.2 seconds of emission before the emitters stop. The muzzle is
            // then destroyed after 0.9 seconds, and the explosion, if one was made, after 5
            // seconds.
            yield return new WaitForSeconds(0.2f);



            // EFFECTS DESTROY

            if (spellEff1 != null) Global.TurnOffEmittersHierarchy(spellEff1.transform);
            // spellEff1 is detached from the barrel just after it spawns, so it stays where it was
            // fired even if the turret turns.
            if (spellEff1 != null) Global.WaiterDestroyer(spellEff1, 0.9f);

            if (spellBumGO != null) Global.TurnOffEmittersHierarchy(spellBumGO.transform);
            if (spellBumGO != null) Global.WaiterDestroyer(spellBumGO, 5);



            // END SPELL  - end effect



        } // end if have valueable creep_target
    }

    #endregion



    #region ATTACKING FUNCTIONS
    /// <summary>
    /// The crit roll uses the target's life before this damage is taken. The rolled damage is
    /// applied in full whether or not it is a crit, and only the flag is sent on for visuals.
    /// </summary>
    void attackRealTarget(int damage)
    {
        // deliver damage !

        // check if target still exist in scene (may be was killed by other)
        if (_aiCurrentTarget != null)
        {

            #region check for crit
            // Both crit chances are passed. The target's current and maximum life decide which one
            // Global._calculateCritHit uses.
            bool isCriticalStrike =
                        Global._calculateCritHit(GetComponent<s_NpcParams>()._chanceForCritToHealthNpc,
                                                 GetComponent<s_NpcParams>()._chanceForCritToIllNpc,
                                                 _aiCurrentTarget.GetComponent<s_NpcParams>().life_CUR,
                                                 _aiCurrentTarget.GetComponent<s_NpcParams>().life_MAX);
            #endregion  



            #region take life from target


            // take life
            _aiCurrentTarget.GetComponent<s_NpcParams>().life_CUR = _aiCurrentTarget.GetComponent<s_NpcParams>().life_CUR - damage;

            #endregion



            #region STRIKE VISUALITY INSERT TO HIT FUNC

            // startStrike - start crit effect or strike effect
            // blood effect and animation insert to hit func

            // send to game controller
            Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", new UnityScript.Lang.Array(new object[] { isCriticalStrike, _aiCurrentTarget }));

            #endregion




        }


    }

    #endregion



    #region BRAKE BUILDING !!!


    /// <summary>
    /// Removal by the player. The isDead guard means the unit goes back to the deck only once.
    /// Setting isDead also stops Update and the state machine before Destroy runs after 0.1
    /// seconds. The _towers key "row_cellForward" matches the one used in getToDeath.
    /// </summary>
    public virtual void s_AI_tower_command_BrakeBuilding()
    {
        // GetComponent may return null during teardown, so that case is skipped.
        if (GetComponent<s_NpcParams>() != null)
            if (GetComponent<s_NpcParams>().isDead == false)
            {

                // set death flag
                GetComponent<s_NpcParams>().isDead = true;

                // return to deck
                Global.globalBus.SendMessage("c_GameController_Battle_backTowerUnitToDeck", GetComponent<s_NpcParams>().label);

                // remove tower building
                Global._towers.Remove((GetComponent<s_NpcParams>().row.ToString() + "_" + GetComponent<s_NpcParams>().cellForward.ToString()));

                // destroy object
                Destroy(this.gameObject, 0.1f);

            }
    }







    #endregion

    public virtual void Main() { }
}
