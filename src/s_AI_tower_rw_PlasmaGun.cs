/*
 * Drives a turret tower that, in automatic mode, scans its own row and the two rows beside it for
 * a mob, fires a plasma ball at the chosen one, and on impact deals random damage and requests a
 * paralysis effect. Update runs three timers: a randomized scan interval that starts
 * aiStateMashine, an attack cooldown from speedAttack, and a 0.1 s death check that starts
 * getToDeath. A shot keeps _isCurrentAttackForTargetFinal false until a destroy helper ends it, so
 * the cooldown only restarts after the ball has resolved. Update also turns the gun head toward
 * the current target every frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class s_AI_tower_rw_PlasmaGun : MonoBehaviour {
    /// <summary>
    /// True when a new shot may start. aiStateMashine clears it when firing, and Update sets it
    /// again after the cooldown once the previous shot has finished. Because it starts true, the
    /// first valid scan can fire at once.
    /// </summary>
    public bool creatureCanAttack = true;
    /// <summary>
    /// Time from which the attack cooldown is measured. Update resets it when the cooldown rearms,
    /// and the destroy helpers reset it when a shot ends.
    /// </summary>
    private float creatureCanAttackTime;

    /// <summary>
    /// Bounds for the random scan interval. With both at 0.5, a scan starts on the first frame more
    /// than 0.5 s after the last one.
    /// </summary>
    public float automaticMashineIntervalMin = 0.5f;
    public float automaticMashineIntervalMax = 0.5f;
    /// <summary>
    /// Update does nothing until s_AI_tower_PlasmaGun_command_BeginBeAutomaticBoy sets this.
    /// </summary>
    private bool isAutomaticMode;
    private float lastAutomaticMashineTime;
    private float automaticMashineIntervalReal;

    private GameObject _aiCurrentTarget;
    /// <summary>
    /// False when the target is the per-row fallback object rather than a real mob. In that case no
    /// shot is fired, but the head still turns toward the fallback.
    /// </summary>
    private bool _aiCurrentTarget_flag;

    private float deathCheckTime;

    /// <summary>
    /// False while a ball is in flight. It blocks the cooldown in Update from rearming until
    /// destroyFireballSpellGO or destroyFireballSpellGOFast sets it back.
    /// </summary>
    private bool _isCurrentAttackForTargetFinal = true;
    private GameObject someHead;
    /// <summary>
    /// Pose of the gun head captured in Start. Update restores it every frame before rotating.
    /// </summary>
    private Quaternion _firstRotation;
    private Vector3 _firstPosition;

    public float paralysistime = 5.0f;

    /// <summary>
    /// Ball speed in units per second, used to turn a distance into a flight time.
    /// </summary>
    private float fireBallSpeed = 30.0f;
    /// <summary>
    /// Remaining distance at or below which go_fire_effects stops re-aiming and makes the final
    /// flight that deals damage.
    /// </summary>
    private float explosion_fireDistance = 1.5f;

    public void Start () {
        // The child path must exist in the prefab, because .gameObject is read directly on the
        // result of Find.
        someHead = gameObject.transform.Find("a_idle/mesh/Plasma_gun01").gameObject;
        _firstRotation = someHead.transform.rotation;
        _firstPosition = someHead.transform.position;

        creatureCanAttackTime = Time.time;
        deathCheckTime = Time.time;
    }

    /// <summary>
    /// Draws a fresh interval and restarts the timer, so the first scan comes one interval later.
    /// </summary>
    public void s_AI_tower_PlasmaGun_command_BeginBeAutomaticBoy () {
        automaticMashineIntervalReal = Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
        isAutomaticMode = true;
        lastAutomaticMashineTime = Time.time;
    }

    public void s_AI_tower_PlasmaGun_command_StopBeAutomaticBoy () {
        isAutomaticMode = false;
        lastAutomaticMashineTime = Time.time;
    }

    private IEnumerator aiStateMashine () {
        // Polls once per frame while the tutorial pause flag is set.
        while(Global._tutorial_battle_stop) {
            yield return null;
        }

        if(GetComponent<s_CardParams>().isDead) yield break;

        // Element 0 is the target object and element 1 says whether it is a real mob.
        UnityScript.Lang.Array centerMobArray = getOnDistanceEnemyForDamaging();
        _aiCurrentTarget = (GameObject)centerMobArray[0];
        _aiCurrentTarget_flag = (bool)centerMobArray[1];

        // The flag is tested first, so the fallback object is never checked for s_NpcParams. A
        // shot needs a live, non-maddened mob and an expired cooldown.
        if(_aiCurrentTarget_flag && _aiCurrentTarget != null && !_aiCurrentTarget.GetComponent<s_NpcParams>().isDead && !_aiCurrentTarget.GetComponent<s_NpcParams>().isMadness && creatureCanAttack) {
            creatureCanAttack = false;
            _isCurrentAttackForTargetFinal = false;

            StartCoroutine(s_AI_tower_PlasmaGun_command_makeDamageForCurrentTarget());
        }

        // Each scan redraws the interval, so the spacing between scans varies within the bounds.
        automaticMashineIntervalReal = Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
        lastAutomaticMashineTime = Time.time;
    }

    public void Update () {
        if(Global._tutorial_battle_stop) {
            return ;
        }

        if(!isAutomaticMode || GetComponent<s_CardParams>().isDead) return;

        if(Time.time - lastAutomaticMashineTime > automaticMashineIntervalReal) {
            StartCoroutine(aiStateMashine());
            lastAutomaticMashineTime = Time.time;
        }

        // Both conditions must hold. For example, with speedAttack 2 and a shot that ends at t=10,
        // the cooldown rearms on the first frame after t=12.
        if(Time.time - creatureCanAttackTime > GetComponent<s_CardParams>().speedAttack && _isCurrentAttackForTargetFinal) {
            creatureCanAttack = true;
            creatureCanAttackTime = Time.time;
        }

        if(Time.time - deathCheckTime > 0.1f) {
            // getToDeath sets isDead before its first yield, so the check above returns early from
            // then on and the coroutine starts only once.
            if(GetComponent<s_CardParams>().life_CUR <= 0) StartCoroutine(getToDeath());
            deathCheckTime = Time.time;
        }

        if(_aiCurrentTarget != null) {
            // RotateAround turns relative to the current pose, so the head goes back to its first
            // rotation and position every frame. Without this reset the turn would add up frame after frame.
            someHead.transform.rotation = _firstRotation;
            someHead.transform.position = _firstPosition;

            GameObject needPos = Global.TraverseHierarchy(_aiCurrentTarget.transform, "HITPOINT");
            GameObject centerPos = Global.TraverseHierarchy(gameObject.transform, "PIVOT");

            float lenghtx = Vector3.Distance(centerPos.transform.position, needPos.transform.position);
            // The yaw is the arcsine of the z offset over the straight-line distance, and Mathf.Rad2Deg
            // converts radians to degrees. For example, dz = 3 and distance = 6 give asin(0.5) =
            // 0.5236 rad, which is 30°.
            float anglex = Mathf.Asin((centerPos.transform.position.z - needPos.transform.position.z) * 1.0f / lenghtx * 1.0f);

            // Rotates the head about the tower's PIVOT around world up, by the angle in degrees.
            someHead.transform.RotateAround(centerPos.transform.position, Vector3.up, anglex * Mathf.Rad2Deg);
        }
    }

    private IEnumerator getToDeath () {
        // Notifies the controller with the card label before marking the card dead.
        Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard", GetComponent<s_CardParams>().label);
        GetComponent<s_CardParams>().isDead = true;

        Global._playSound(gameObject,"tower_lasergun_destroy");
        // Waits for the length returned by setAnimation("death"), then another 0.2 s.
        yield return new WaitForSeconds(GetComponent<s_CardAnimationDistribution>().setAnimation("death"));

        yield return new WaitForSeconds(0.2f);

        // Destroy takes effect at the end of the frame, so the GetComponent calls on the next line
        // still work. The key is row and cell joined by an underscore: row 2, cell 5 gives "2_5".
        Destroy(gameObject);
        Global._towers.Remove(GetComponent<s_CardParams>().row.ToString() + "_" + GetComponent<s_CardParams>().cell.ToString());
    }

    /// <summary>
    /// Returns the live, unscared mob in the given row with the largest cellForward that is still
    /// at or below the tower's cell, or null. Rows outside 0..4 return null. For a tower at cell 5
    /// with mobs at 3, 5 and 7, the mob at 5 wins. Ties go to whichever mob the Hashtable yields
    /// first.
    /// </summary>
    public GameObject getOnDistanceEnemyForDamagingSub(int _row) {
        if(_row < 0) return null;
        if(_row > 4) return null;

        GameObject mobList = null;

        // Global._mobs maps a row string to a Hashtable whose values are Hashtables holding the
        // mob under "go".
        Hashtable rowMobs = (Hashtable)Global._mobs[_row.ToString()];
        IEnumerator iter = rowMobs.GetEnumerator();

        int firstBiggestMax = -2;
        GameObject currentNpcInside = null;

        while (iter.MoveNext()) {
            DictionaryEntry DE = (DictionaryEntry)iter.Current;
            Hashtable currentHashtableInside = DE.Value as Hashtable;

            currentNpcInside = currentHashtableInside["go"] as GameObject;

            int cellToNpc = currentNpcInside.GetComponent<s_NpcParams>().cellForward;
            bool isDeadCheck = currentNpcInside.GetComponent<s_NpcParams>().isDead;
            bool isScared = currentNpcInside.GetComponent<s_NpcParams>().isScared;

            // The test cellToNpc > -1 drops negative cells, so firstBiggestMax's start of -2 never
            // decides the result on its own.
            if(!isDeadCheck && !isScared && cellToNpc <= GetComponent<s_CardParams>().cell && cellToNpc > firstBiggestMax && cellToNpc > -1) {
                firstBiggestMax = cellToNpc;
                mobList = currentNpcInside;
            }
        }

        return mobList;
    }

    public UnityScript.Lang.Array getOnDistanceEnemyForDamaging() {
        GameObject mobListResult = null;
        bool normalStrategy = true;

        GameObject mobList1 = getOnDistanceEnemyForDamagingSub(GetComponent<s_CardParams>().row);
        GameObject mobList0 = getOnDistanceEnemyForDamagingSub(GetComponent<s_CardParams>().row-1);
        GameObject mobList2 = getOnDistanceEnemyForDamagingSub(GetComponent<s_CardParams>().row+1);

        // -1 marks a row with no candidate.
        int inCell1 = -1;
        int inCell0 = -1;
        int inCell2 = -1;

        if(mobList1 != null) inCell1 = mobList1.GetComponent<s_NpcParams>().cellForward;
        if(mobList0 != null) inCell0 = mobList0.GetComponent<s_NpcParams>().cellForward;
        if(mobList2 != null) inCell2 = mobList2.GetComponent<s_NpcParams>().cellForward;

        // The three checks run in order row-1, row+1, own row, and later ones overwrite earlier
        // ones on ties. With inCell0 = 4, inCell1 = 4 and inCell2 = 2, row-1 is picked first and
        // then the tower's own row replaces it.
        if(inCell0 >= inCell1 && inCell0 >= inCell2 && inCell0 != -1) mobListResult = mobList0;
        if(inCell2 >= inCell0 && inCell2 >= inCell1 && inCell2 != -1) mobListResult = mobList2;
        if(inCell1 >= inCell0 && inCell1 >= inCell2 && inCell1 != -1) mobListResult = mobList1;

        if(mobListResult == null) {
            // With no candidate in any row, this returns the row's empty-enemy object and marks
            // the strategy as not normal.
            mobListResult = (GameObject)Global._battleEmptyEnemy[GetComponent<s_CardParams>().row.ToString()];
            normalStrategy = false;
        }

        return new UnityScript.Lang.Array(new object[] { mobListResult, normalStrategy });
    }

    public IEnumerator s_AI_tower_PlasmaGun_command_makeDamageForCurrentTarget () {
        // With no target, the else branch only ends the shot state, so the cooldown can rearm.
        if(_aiCurrentTarget != null) {
            GameObject startfireballpoint = Global.TraverseHierarchy(gameObject.transform, "STARTFIREBALL");
            Global._playSound(gameObject,"tower_plasmagun_shot");

            GameObject spellShotGO = (GameObject)Instantiate(Global.gass.Load("spells_PlasmaShot"), startfireballpoint.transform.position, Quaternion.identity);
            spellShotGO.transform.parent = startfireballpoint.transform;
            spellShotGO.transform.localPosition = Vector3.zero;
            spellShotGO.transform.localEulerAngles = new Vector3(0,0,-90);
            spellShotGO.transform.localScale = new Vector3(1,1,1);

            if(spellShotGO != null) Global._p_FadeOutLight(0.9f, spellShotGO, 3.5f);

            GameObject spellFlyGO = (GameObject)Instantiate(Global.gass.Load("spells_PlasmaBall"), startfireballpoint.transform.position, Quaternion.identity);
            // Registers the ball in the "newbattleeffects" group of the destroy controller.
            Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", spellFlyGO }));

            spellShotGO.transform.parent = null;

            // Passes the target as it is now, so the ball keeps chasing that mob even if
            // _aiCurrentTarget changes later. The value 50 caps the number of re-aim steps.
            StartCoroutine(go_fire_effects(spellFlyGO, 50, _aiCurrentTarget));

            // After 1.1 s, the muzzle flash emitters stop and the flash is destroyed 0.2 s later.
            yield return new WaitForSeconds(1.1f);
            
            if(spellShotGO != null) Global.TurnOffEmittersHierarchy(spellShotGO.transform);
            if(spellShotGO != null) Global.WaiterDestroyer (spellShotGO, 0.2f);
        }
        else {
            destroyFireballSpellGO(null);
        }
    }

    /// <summary>
    /// Homes by re-aiming. Each call aims at a predicted point, waits two thirds of the flight
    /// time, then starts a new call with depth reduced by one. At close range or when depth reaches
    /// 0, it makes the final flight and applies the hit.
    /// </summary>
    private IEnumerator go_fire_effects(GameObject spellFlyGO, int depth, GameObject _aiCurrentTargetW) {
        float npcGoDistanceWhileFireBallFly = 0f;
        float fireDistance = 0f;

        if(_aiCurrentTargetW != null) {
            GameObject hitpoint = Global.TraverseHierarchy(_aiCurrentTargetW.transform, "HITPOINT");

            // Stops the previous tween before measuring, so MoveTo tweens don't stack.
            iTween.Stop(spellFlyGO);
            fireDistance = Vector3.Distance(hitpoint.transform.position, spellFlyGO.transform.position);            

            if(fireDistance > explosion_fireDistance && depth > 0) {
                // For example, a distance of 15 at speed 30 gives a 0.5 s flight, and the next
                // re-aim comes after about 0.33 s.
                float dealyTime = ((fireDistance * 1.0f) / (fireBallSpeed * 1.0f));

                // Lead along x is walkSpeed times the flight time. Walk speed 2 over 0.5 s gives
                // 1, negated when the mob is forward-going, and it is applied only while the mob
                // is moving.
                npcGoDistanceWhileFireBallFly = dealyTime * _aiCurrentTargetW.GetComponent<s_NpcParams>().walkSpeed * 1.0f;
                if(_aiCurrentTargetW.GetComponent<s_NpcParams>().isForwardGoing) npcGoDistanceWhileFireBallFly *= -1;

                Hashtable args = new Hashtable();
                args.Add("x", hitpoint.transform.position.x + (_aiCurrentTargetW.GetComponent<s_NpcParams>().isMoving == true ? npcGoDistanceWhileFireBallFly : 0));
                args.Add("y", hitpoint.transform.position.y);
                args.Add("z", hitpoint.transform.position.z);
                args.Add("time", dealyTime);
                args.Add("delay", 0);
                args.Add("easetype", "linear");
                iTween.MoveTo(spellFlyGO, args);

                yield return new WaitForSeconds(dealyTime/1.5f);

                StartCoroutine(go_fire_effects(spellFlyGO, (depth-1), _aiCurrentTargetW));
            }
            else if(_aiCurrentTargetW != null) {
                iTween.Stop(spellFlyGO);
                fireDistance = Vector3.Distance(hitpoint.transform.position, spellFlyGO.transform.position);
                npcGoDistanceWhileFireBallFly = ((fireDistance * 1.0f) / (fireBallSpeed * 1.0f)) * _aiCurrentTargetW.GetComponent<s_NpcParams>().walkSpeed * 1.0f;
                if(_aiCurrentTargetW.GetComponent<s_NpcParams>().isForwardGoing) npcGoDistanceWhileFireBallFly *= -1;

                Hashtable args = new Hashtable();
                args.Add("x", hitpoint.transform.position.x + (_aiCurrentTargetW.GetComponent<s_NpcParams>().isMoving == true ? npcGoDistanceWhileFireBallFly : 0));
                args.Add("y", hitpoint.transform.position.y);
                args.Add("z", hitpoint.transform.position.z);
                args.Add("time", (fireDistance*1.0f) / (fireBallSpeed*1.0f));
                args.Add("delay", 0);
                args.Add("easetype", "linear");
                iTween.MoveTo(spellFlyGO, args);

                yield return new WaitForSeconds(fireDistance*1.0f / (fireBallSpeed*1.0f));

                // The mob may have been destroyed during the flight. Unity's null check then skips
                // the damage.
                if(_aiCurrentTargetW != null) {
                    Global._playSound(gameObject,"tower_plasmagun_explosion");

                    GameObject spellBumGO = (GameObject)Instantiate(Global.gass.Load("spells_PlasmaExplosion"), new Vector3(_aiCurrentTargetW.transform.position.x, _aiCurrentTargetW.transform.position.y + 0.5f , _aiCurrentTargetW.transform.position.z), Quaternion.identity);
                    Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", spellBumGO }));

                    int damage = Mathf.FloorToInt((float)Random.Range(GetComponent<s_CardParams>().damage_MIN, GetComponent<s_CardParams>().damage_MAX));

                    // PASSIVE ADDITIONAL DAMAGE ON SOME POWERS
                    damage = Global.increaseDamageForSpellCallToArms(damage);
                    // The modifiers run in sequence, each taking the previous result.
                    damage = Global.increaseDamageFromRadarTower(damage);
                    damage = Global.increaseDamageFromParalizing(_aiCurrentTargetW, damage);

                    bool isCrit = Global._calculateCritHit(GetComponent<s_CardParams>()._chanceForCritToHealthNpc, GetComponent<s_CardParams>()._chanceForCritToIllNpc, _aiCurrentTargetW.GetComponent<s_NpcParams>().life_CUR, _aiCurrentTargetW.GetComponent<s_NpcParams>().life_MAX);

                    _aiCurrentTargetW.GetComponent<s_NpcParams>().life_CUR -= damage;

                    Hashtable paralysisParams = new Hashtable();
                    // The duration is sent as a string, so 5.0f becomes "5".
                    paralysisParams.Add("duration", paralysistime.ToString());
                    Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_SPELL_spellparalizing", new UnityScript.Lang.Array(new object[] { paralysisParams, _aiCurrentTargetW }));

                    // Ends the shot, which resets the cooldown start and lets Update rearm after
                    // speedAttack.
                    destroyFireballSpellGOFast(spellFlyGO);

                    // The explosion plays for 1 s, then its emitters stop, and it is destroyed
                    // after 5 s while its light fades.
                    yield return new WaitForSeconds(1);

                    if(spellBumGO != null) Global.TurnOffEmittersHierarchy(spellBumGO.transform);
                    if(spellBumGO != null) Global.WaiterDestroyer (spellBumGO, 5);
                    if(spellBumGO != null) Global._p_FadeOutLight(0.1f, spellBumGO, 5);
                }
                else destroyFireballSpellGOFast(spellFlyGO);
            }
            else destroyFireballSpellGOFast(spellFlyGO);
        }
        else destroyFireballSpellGOFast(spellFlyGO);
    }

    /// <summary>
    /// Same as destroyFireballSpellGOFast, but the ball lingers 5 s instead of 0.3 s.
    /// </summary>
    private void destroyFireballSpellGO(GameObject spellFlyGO) {
        if(spellFlyGO != null) Global.TurnOffEmittersHierarchy(spellFlyGO.transform);
        if(spellFlyGO != null) Global.WaiterDestroyer (spellFlyGO, 5);

        creatureCanAttackTime = Time.time;
        _isCurrentAttackForTargetFinal = true;
    }

    private void destroyFireballSpellGOFast(GameObject spellFlyGO) {
        if(spellFlyGO != null) Global.TurnOffEmittersHierarchy(spellFlyGO.transform);
        if(spellFlyGO != null) Global.WaiterDestroyer (spellFlyGO, 0.3f);

        creatureCanAttackTime = Time.time;
        _isCurrentAttackForTargetFinal = true;
    }

    public void s_AI_tower_PlasmaGun_SPELL_spellmagicalbarrier() {
        GameObject spellGO = (GameObject)Instantiate(Global.gass.Load("spells_spellmagicalbarrier"), transform.position, Quaternion.identity);
        Global._commonSpellMagicbarrierEffs.Push(spellGO);
    }

    public void s_AI_tower_PlasmaGun_SPELL_spellcalltoarms() {
        GameObject spellGO = (GameObject)Instantiate(Global.gass.Load("spells_spellcalltoarms"), transform.position, Quaternion.identity);
        Vector3 spellPos = spellGO.transform.position;
        // Lifts the call-to-arms effect 4.5 units above the tower.
        spellPos.y = spellGO.transform.position.y + 4.5f;
        spellGO.transform.position = spellPos;
        Global._commonSpellCalltoarmsEffs.Push(spellGO);
    }

    /// <summary>
    /// Forces destruction by setting life to -10. Update's death check picks this up within 0.1 s,
    /// but only while automatic mode is on. When isPaling is set, the linked palingGO is also set
    /// to -10.
    /// </summary>
    public void s_AI_tower_PlasmaGun_command_BrakeBuilding() {
        if(!GetComponent<s_CardParams>().isDead) {
            if(GetComponent<s_CardParams>().isPaling) {
                GetComponent<s_CardParams>().palingGO.GetComponent<s_CardParams>().life_CUR = -10;
                    GetComponent<s_CardParams>().life_CUR = -10;
            }
            else GetComponent<s_CardParams>().life_CUR = -10;
        }
    }
}
