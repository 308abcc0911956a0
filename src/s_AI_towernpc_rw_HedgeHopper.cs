/*
 * Runs a row-bound tower unit that periodically looks for an enemy on its row, fires an arcing
 * bomb at it when it is in range, and cycles a timed defensive shield. Update is the driver: it
 * polls for death, and while automatic mode is on it starts aiStateMashine at a random interval,
 * clears the attack cooldown and toggles the shield. aiStateMashine picks a target and starts the
 * attack coroutine, which captures the target, launches the projectile and applies damage after a
 * fixed delay. Hit reactions pause automatic mode and resume it afterwards; death and building
 * removal both set isDead on s_NpcParams and drop the unit from Global._towers.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class s_AI_towernpc_rw_HedgeHopper : MonoBehaviour
{
    /// <summary>
    /// Attack cooldown flag: cleared when an attack starts, set again in Update once speedAttack
    /// plus the "attackup" clip length has passed since creatureCanAttackTime.
    /// </summary>
    public bool creatureCanAttack = true;
    float creatureCanAttackTime;
    public float automaticMashineIntervalMin = 0.2f;
    public float automaticMashineIntervalMax = 0.2f;
    bool isAutomaticMode = false;
    float lastAutomaticMashineTime;
    /// <summary>
    /// Seconds between decision passes, re-rolled between the min and max each pass; it stays 0
    /// until automatic mode is first begun.
    /// </summary>
    float automaticMashineIntervalReal;
    GameObject _aiCurrentTarget;
    float deathCheckTime;
    public bool isUnderStrike = false;

    public float shieldtime = 3;
    public float shieldrechargetime = 10;
    /// <summary>
    /// Time the shield was last raised; starting at 0 means the first shield cannot appear before
    /// shieldtime + shieldrechargetime seconds of game time.
    /// </summary>
    float shieldtime_time = 0;
    public float shieldpercent = 50;
    public bool _is_shield_enabled = false;
    GameObject _shieldEff;

    /// <summary>
    /// Set only by aiStateMashine: true while an enemy exists on the row, even if it is beyond
    /// attack range.
    /// </summary>
    public bool canEnableShield = false;
    private bool isAnimationStarted = false;

    public virtual void Start()
    {
        // Seeding both timers with the current time makes the first cooldown and decision interval
        // count from spawn rather than from zero.
        creatureCanAttackTime = Time.time;
        lastAutomaticMashineTime = Time.time;
    }

    public virtual void s_AI_npc_command_runAutomaticForce()
    {
        // Runs one decision pass immediately instead of waiting for the next interval, and
        // restarts the interval from now.
        StartCoroutine(aiStateMashine());
        lastAutomaticMashineTime = Time.time;
    }

    public virtual void s_AI_npc_HedgeHopper_command_BeginBeAutomaticBoy()
    {
        automaticMashineIntervalReal = Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
        isAutomaticMode = true;
        lastAutomaticMashineTime = Time.time;
    }

    public virtual void s_AI_npc_HedgeHopper_command_StopBeAutomaticBoy()
    {
        isAutomaticMode = false;
        lastAutomaticMashineTime = Time.time;
    }

    IEnumerator aiStateMashine()
    {
        // While the tutorial pause is on, the pass keeps stopping tweens each frame and only
        // continues once the pause ends.
        while (Global._tutorial_battle_stop)
        {
            iTween.Stop(gameObject);
            yield return null;
        }

        if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
            yield break;

        // The distance test below measures from the unit's position shifted along x by
        // xcenteroffset; y and z are unchanged.
        _aiCurrentTarget = getOnDistanceEnemyForDamaging();
        if (_aiCurrentTarget != null)
        {
            canEnableShield = true;

            if (creatureCanAttack)
                if (Vector3.Distance(_aiCurrentTarget.transform.position,
                                     new Vector3(
                    gameObject.transform.position.x + ((s_NpcParams)(GetComponent(typeof(s_NpcParams)))).xcenteroffset,
                    gameObject.transform.position.y,
                    gameObject.transform.position.z)) <= ((s_NpcParams)(GetComponent(typeof(s_NpcParams)))).distanceAttack)
                {
                    creatureCanAttackTime = Time.time;
                    creatureCanAttack = false;
                    // The cooldown is taken before the attack coroutine starts, so later passes
                    // cannot start a second attack until Update clears it.
                    StartCoroutine(s_AI_npc_HedgeHopper_command_makeDamageForCurrentTarget());
                }
        }
        else
        {
            canEnableShield = false;
            ((s_CreatureAnimationController)(GetComponent(typeof(s_CreatureAnimationController)))).setIdleAnimation();
        }
        automaticMashineIntervalReal = Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
    }

    void makeLookBackward()
    {
        // Computes the tile one cell behind cellForward (or the same cell when isScared) and turns
        // to face it on the horizontal plane only, keeping the unit's own height.
        int row = ((s_NpcParams)(GetComponent(typeof(s_NpcParams)))).row;
        int cell = ((s_NpcParams)(GetComponent(typeof(s_NpcParams)))).cellForward;
        int dl;
        if (((s_NpcParams)(GetComponent(typeof(s_NpcParams)))).isScared)
            dl = 0;
        else dl = 1;
        Vector3 newpanda = Global.getVector3OfTileByRowCol(row, cell - dl, false, false);
        float distancepanda = Vector3.Distance(newpanda, gameObject.transform.position);
        gameObject.transform.LookAt(new Vector3(newpanda.x, gameObject.transform.position.y, newpanda.z));

    }

    public virtual void Update()
    {
        if (Global._tutorial_battle_stop)
        {
            // The latch makes the tween stop and idle-attack animation run once per pause rather
            // than every frame; it is not cleared again in this class.
            if (!isAnimationStarted)
            {
                iTween.Stop(gameObject);
                isAnimationStarted = true;
                ((s_CreatureAnimationController)(GetComponent(typeof(s_CreatureAnimationController)))).setIdleAttackAnimation();
            }

        }
        else
        {

            if (((s_NpcParams)(GetComponent(typeof(s_NpcParams)))).isDead)
                return;

            // Health is polled at most every 0.2 seconds. getToDeath sets isDead before its first
            // yield, so the early return above prevents a second death coroutine.
            if (Time.time - deathCheckTime > 0.2f)
            {
                if (((s_NpcParams)(GetComponent(typeof(s_NpcParams)))).life_CUR <= 0)
                    StartCoroutine(getToDeath());
                deathCheckTime = Time.time;
            }

            // With automatic mode off, such as during a hit reaction, decision passes, cooldown
            // recovery and the shield cycle all stop advancing.
            if (!isAutomaticMode)
                return;



            if (Time.time - lastAutomaticMashineTime > automaticMashineIntervalReal)
            {
                StartCoroutine(aiStateMashine());
                lastAutomaticMashineTime = Time.time;
            }

            // Example: speedAttack 1.5 and an "attackup" clip of 0.8 seconds lets the next attack
            // start 2.3 seconds after the previous one began.
            if ((!creatureCanAttack) && (Time.time - creatureCanAttackTime > ((s_NpcParams)(GetComponent(typeof(s_NpcParams)))).speedAttack + ((s_CreatureAnimationController)(GetComponent(typeof(s_CreatureAnimationController)))).animationt["attackup"].length))
            {
                creatureCanAttack = true;
                creatureCanAttackTime = Time.time;
            }

            // With the defaults (3 and 10), the shield is raised at T, dropped just after T+3 and
            // can only be raised again after T+13, so it covers 3 seconds of each 13-second cycle
            // while a target is present.
            if ((Time.time - shieldtime_time > shieldtime + shieldrechargetime) && (!_is_shield_enabled) && canEnableShield)
            {
                enableShieldForDefence();
                shieldtime_time = Time.time;
            }

            if ((Time.time - shieldtime_time > shieldtime) && _is_shield_enabled)
                disableShieldForDefence();
        }
    }


    void enableShieldForDefence()
    {
        Global._playSound(gameObject, "unit_hedgehopper_shield");
        _shieldEff = (GameObject)Instantiate(Global.gass.Load("common_hedgehopper_shield"), transform.position, Quaternion.identity);
        // The shield effect is parented to the "HITPOINT" child and zeroed locally so it follows
        // the unit.
        _shieldEff.transform.parent = Global.TraverseHierarchy(transform, "HITPOINT").transform;
        _shieldEff.transform.localPosition = Vector3.zero;
        _shieldEff.transform.localEulerAngles = Vector3.zero;
        _shieldEff.transform.localScale = new Vector3(1, 1, 1);
        _is_shield_enabled = true;
    }

    void disableShieldForDefence()
    {
        // Emitters are switched off first and the object is destroyed after 0.5 seconds, letting
        // existing particles fade; the null checks let this run when no shield was ever created.
        if (_shieldEff != null)
            Global.TurnOffEmittersHierarchy(_shieldEff.transform);

        if (_shieldEff != null)
            Global.WaiterDestroyer(_shieldEff, 0.5f);
        _is_shield_enabled = false;
    }

    public virtual IEnumerator s_AI_towernpc_command_gethitstrike(bool isCrit)
    {
        // A hit is ignored while another reaction is playing or while the shield is up.
        if ((!isUnderStrike) && (!_is_shield_enabled))
        {
            isUnderStrike = true;
            s_AI_npc_HedgeHopper_command_StopBeAutomaticBoy();

            if (isCrit)
            {
                float realanimlengthFULL = ((s_CreatureAnimationController)(GetComponent(typeof(s_CreatureAnimationController)))).setHitAnimation();
                // A critical hit waits for the full hit animation minus 0.6 seconds; a normal hit
                // waits for the whole short animation.
                yield return new WaitForSeconds(realanimlengthFULL - 0.6f);
            }
            else
            {
                float realanimlengthSHORT = ((s_CreatureAnimationController)(GetComponent(typeof(s_CreatureAnimationController)))).setHitShortAnimation();
                yield return new WaitForSeconds(realanimlengthSHORT);
            }
            s_AI_npc_HedgeHopper_command_BeginBeAutomaticBoy();
            // After resuming, isUnderStrike stays true for another 0.7 seconds, so hits in that
            // window play no new reaction.
            s_AI_npc_command_runAutomaticForce();
            yield return new WaitForSeconds(0.7f);
            isUnderStrike = false;
        }
        yield break;
    }

    IEnumerator getToDeath()
    {
        // The death message goes out and isDead is set before any yield, which stops Update and
        // aiStateMashine from acting on this unit.
        Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard", ((s_NpcParams)(GetComponent(typeof(s_NpcParams)))).label);
        ((s_NpcParams)(GetComponent(typeof(s_NpcParams)))).isDead = true;

        disableShieldForDefence();
        Global._playSound(gameObject, "unit_hedgehopper_death");
        yield return new WaitForSeconds(((s_CreatureAnimationController)(GetComponent(typeof(s_CreatureAnimationController)))).setDeathAnimation() + 1);
        // The unit is removed from Global._towers by its "row_cell" key, e.g. row 2 and
        // cellForward 5 give "2_5", one second after the death animation ends.
        Global._towers.Remove(((s_NpcParams)(GetComponent(typeof(s_NpcParams)))).row + "_" + ((s_NpcParams)(GetComponent(typeof(s_NpcParams)))).cellForward);

        yield return new WaitForSeconds(3);
        // The object is handed off for destruction 3 seconds after leaving Global._towers.
        Global.AnimationDeathWaiterDestroyer(gameObject, 5);
    }


    public virtual GameObject getOnDistanceNotMadnessEnemyForDamaging()
    {
        return Global._getNearestEnemyOnRoadOnDistance(((s_NpcParams)(GetComponent(typeof(s_NpcParams)))).row,
                                                       gameObject);
    }
    public virtual GameObject getOnDistanceEnemyForDamaging()
    {
        GameObject returnObj = getOnDistanceNotMadnessEnemyForDamaging();

        if (returnObj != null)
            return returnObj;
        return null;
    }

    Vector3 getPointOfFlying(Vector3 startpos, Vector3 endpos, float part, float full, GameObject onebolt, float mtime, float corner)
    {
        // Spherically interpolates the two position vectors, then raises the point by half the
        // path length times the sine of the given angle.
        Vector3 returnPos = Vector3.Slerp(startpos, endpos, part);
        returnPos.y += (full / 2) * Mathf.Sin(corner * Mathf.Deg2Rad);
        return returnPos;
    }

    IEnumerator calculateAcrOfCatapultStone(Vector3 startpos, Vector3 endpos)
    {
        // The landing point is lowered by 4 before the path is built; after that, y is reset to 0
        // for the explosion position.
        endpos.y -= 4;
        float mtime = 0.07f;

        GameObject onebolt = (GameObject)Instantiate(Global.gass.Load("common_missile_bomb"), startpos, Quaternion.identity);
        Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[] { "newbattleeffects", onebolt }));


        // Example: a distance of 5.3 gives dist 6 path points and a flight time of 0.07 × 6 = 0.42
        // seconds.
        float dist = Mathf.FloorToInt(Vector3.Distance(startpos, endpos) + 1);
        mtime *= dist;


        float corner = 0;

        Array pathVector = new Array();
        // The angle lags one step behind the point index: point 1 uses 0°, point 4 of 6 uses 90°
        // and is raised by 3, and the last point uses 150° and is raised by 1.5.
        for (int iip = 1; iip <= dist; iip++)
        {
            pathVector.Push(getPointOfFlying(startpos, endpos, (float)iip * 1.0f / (float)dist * 1.0f, (float)dist, onebolt, (float)mtime * 1.0f, (float)corner * 1.0f));
            corner = ((float)iip * 1.0f / dist) * 180.0f;
        }
        endpos.y = 0;
        Vector3[] builtinPath = (Vector3[])pathVector.ToBuiltin(typeof(Vector3));
        iTween.MoveTo(onebolt, new Hashtable() { { "path", builtinPath }, { "time", mtime }, { "delay", 0 }, { "easetype", "linear" } });

        yield return new WaitForSeconds(0.07f);
        // The bomb starts spinning 0.07 seconds after the move begins, turning ten full turns
        // about x over the same flight time.
        iTween.RotateAdd(onebolt, new Hashtable() { { "x", 360 * 10 }, { "time", mtime }, { "delay", 0 }, { "easetype", "linear" } });

        yield return new WaitForSeconds(mtime);
        Global._playSound(gameObject, "unit_hedgehopper_hit");
        GameObject spellBumGO = (GameObject)Instantiate(Global.gass.Load("spells_BigGunExplosion"), new Vector3(endpos.x, endpos.y + 0.4f, endpos.z), Quaternion.identity);
        Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[] { "newbattleeffects", spellBumGO }));

        if (spellBumGO != null)
            Global._p_FadeOutLight(0.1f, spellBumGO, 2.5f);
        // The bomb mesh is removed at impact while the rest of the missile's emitters are switched
        // off and destroyed 4 seconds later.
        DestroyImmediate(onebolt.transform.Find("m_bomb").gameObject);
        if (onebolt != null)
            Global.TurnOffEmittersHierarchy(onebolt.transform);

        if (onebolt != null)
            Global.WaiterDestroyer(onebolt, 4);
        yield return new WaitForSeconds(0.1f);
        // The explosion's emitters are turned off 0.1 seconds after impact and the object is
        // destroyed 5 seconds later.
        if (spellBumGO != null)
            Global.TurnOffEmittersHierarchy(spellBumGO.transform);

        if (spellBumGO != null)
            Global.WaiterDestroyer(spellBumGO, 5);
    }

    public virtual IEnumerator s_AI_npc_HedgeHopper_command_makeDamageForCurrentTarget()
    {
        if (_aiCurrentTarget != null)
        {
            float animTime = ((s_CreatureAnimationController)(GetComponent(typeof(s_CreatureAnimationController)))).setAttackAnimation();
            ((s_CreatureAnimationController)(GetComponent(typeof(s_CreatureAnimationController)))).setIdleAttackAnimation();

            // The shot fires halfway through the attack animation.
            yield return new WaitForSeconds(animTime / 2);

            // стартуем звук выстрела сейчас
            Global._playSound(gameObject, "unit_hedgehopper_shot");
            GameObject spellEff1 = (GameObject)Instantiate(Global.gass.Load("effs_SturmGunShot"), transform.position, Quaternion.identity);
            Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[] { "newbattleeffects", spellEff1 }));

            string someEffPlaceName = "EFFUP";
            // The muzzle effect attaches to "EFFDOWN" when the unit uses its downward attack
            // animation, otherwise to "EFFUP"; the projectile launches from the same mount.
            if (((s_NpcParams)(GetComponent(typeof(s_NpcParams))))._is_attack_animation_DOWN)
                someEffPlaceName = "EFFDOWN";
            spellEff1.transform.parent = Global.TraverseHierarchy(gameObject.transform, someEffPlaceName).transform;
            spellEff1.transform.localPosition = Vector3.zero;
            spellEff1.transform.localEulerAngles = new Vector3(0, 0, 90);
            spellEff1.transform.localScale = new Vector3(1, 1, 1);
            if (spellEff1 != null)
                Global._p_FadeOutLight(0.3f, spellEff1, 4);


            yield return new WaitForSeconds(0.15f);

            // The projectile is launched 0.15 seconds after the muzzle flash.
            if ((gameObject != null) && (_aiCurrentTarget != null))
                StartCoroutine(calculateAcrOfCatapultStone(Global.TraverseHierarchy(gameObject.transform, someEffPlaceName).transform.position, _aiCurrentTarget.transform.position));


            // The target is captured here because later decision passes may replace
            // _aiCurrentTarget during the 0.95-second wait below.
            GameObject stoneTarget = _aiCurrentTarget;
            yield return new WaitForSeconds(0.95f);

            // наносим повреждения только после того как летящий камень взорвется

            if (stoneTarget != null)
            {
                // Damage is rolled from the unit's MIN to MAX range, floored, then passed through
                // each global boost in turn. The paralysis boost depends on the bombed target.
                int damage = Mathf.FloorToInt(Random.Range(((s_NpcParams)(GetComponent(typeof(s_NpcParams)))).damage_MIN, ((s_NpcParams)(GetComponent(typeof(s_NpcParams)))).damage_MAX));
                damage = Global.increaseDamageForSpellCallToArms(damage);
                damage = Global.increaseDamageFromRadarTower(damage);
                damage = Global.increaseDamageFromParalizing(stoneTarget, damage);

                attackRealTarget(stoneTarget, damage);
            }

            // The muzzle effect is cleaned up 2 seconds after damage, with another 2-second
            // destroy delay once emitters are off.
            yield return new WaitForSeconds(2);

            if (spellEff1 != null)
                Global.TurnOffEmittersHierarchy(spellEff1.transform);

            if (spellEff1 != null)
                Global.WaiterDestroyer(spellEff1, 2);
        }
    }

    void attackRealTarget(GameObject _aiCurrentTargetW, int damage)
    {
        if (_aiCurrentTargetW != null)
        {
            // The crit roll uses the target's health before this hit's damage is subtracted.
            bool isCritStrike = Global._calculateCritHit(((s_NpcParams)(GetComponent(typeof(s_NpcParams))))._chanceForCritToHealthNpc, ((s_NpcParams)(GetComponent(typeof(s_NpcParams))))._chanceForCritToIllNpc, ((s_NpcParams)(_aiCurrentTargetW.GetComponent(typeof(s_NpcParams)))).life_CUR, ((s_NpcParams)(_aiCurrentTargetW.GetComponent(typeof(s_NpcParams)))).life_MAX);
            ((s_NpcParams)(_aiCurrentTargetW.GetComponent(typeof(s_NpcParams)))).life_CUR -= damage;
            Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", new Array(new object[] { isCritStrike, _aiCurrentTargetW }));
        }
    }


    public virtual void s_AI_tower_command_BrakeBuilding()
    {
        // Sets isDead so Update and decision passes stop, then returns the unit to the deck
        // instead of sending the death message, and removes it from Global._towers at once rather
        // than after a death animation.
        if ((((s_NpcParams)(GetComponent(typeof(s_NpcParams)))) != null) && (!((s_NpcParams)(GetComponent(typeof(s_NpcParams)))).isDead))
        {
            ((s_NpcParams)(GetComponent(typeof(s_NpcParams)))).isDead = true;
            Global.globalBus.SendMessage("c_GameController_Battle_backTowerUnitToDeck", ((s_NpcParams)(GetComponent(typeof(s_NpcParams)))).label);
            Global._towers.Remove(((s_NpcParams)(GetComponent(typeof(s_NpcParams)))).row + "_" + ((s_NpcParams)(GetComponent(typeof(s_NpcParams)))).cellForward);
            Destroy(gameObject, 0.1f);
        }
    }
}
