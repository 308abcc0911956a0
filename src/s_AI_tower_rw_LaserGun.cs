/*
 * Runs a laser tower in a row-based battle: once put in automatic mode, it picks a mob in its own
 * row, turns a head mesh toward it, stretches a persistent line-renderer beam onto it and applies
 * damage changed by several global modifiers. Start creates the beam once and collapses it onto
 * the tower's start point. After that, Update drives everything from Time.time timers: a
 * randomized retarget interval that launches aiStateMashine, an attack cooldown taken from
 * s_CardParams.speedAttack, and a life check every 0.1 seconds. Attacks are gated by
 * creatureCanAttack and _isCurrentAttackForTargetFinal, which aiStateMashine clears and the damage
 * coroutine and Update restore. Update also holds a tutorial branch that pauses the battle the
 * first time the tower is damaged at user level zero or below.
 */
using Boo.Lang.Runtime;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class s_AI_tower_rw_LaserGun : MonoBehaviour
{
    /// <summary>
    /// Cleared when a shot starts; Update sets it again only after speedAttack seconds have passed
    /// and the previous shot has finished.
    /// </summary>
    public bool creatureCanAttack = true;
    /// <summary>
    /// Start of the current attack cooldown, compared against speedAttack in Update.
    /// </summary>
    float creatureCanAttackTime;
    /// <summary>
    /// Bounds for the randomized retarget interval; with both at 0.5 the interval is always 0.5
    /// seconds.
    /// </summary>
    public float automaticMashineIntervalMin = 0.5f;
    public float automaticMashineIntervalMax = 0.5f;
    /// <summary>
    /// Set only by BeginBeAutomaticBoy and cleared by StopBeAutomaticBoy; while false, Update does
    /// no scanning, cooldown, life check or aiming.
    /// </summary>
    bool isAutomaticMode;
    float lastAutomaticMashineTime;
    /// <summary>
    /// Seconds between scans, drawn again in BeginBeAutomaticBoy and at the end of each
    /// aiStateMashine run.
    /// </summary>
    float automaticMashineIntervalReal;
    /// <summary>
    /// Either a real mob or the row's placeholder from Global._battleEmptyEnemy; Update keeps
    /// aiming at it as long as it is not null.
    /// </summary>
    GameObject _aiCurrentTarget;
    /// <summary>
    /// True only when _aiCurrentTarget is a real mob rather than the placeholder.
    /// </summary>
    bool _aiCurrentTarget_flag;
    float deathCheckTime;
    /// <summary>
    /// False while a shot is in flight; Update stretches the beam to the target only then, and the
    /// cooldown cannot reset until it is true again.
    /// </summary>
    bool _isCurrentAttackForTargetFinal = true;
    GameObject someHead;
    /// <summary>
    /// Persistent beam object whose LineRenderer endpoints Start and Update set; when no shot is in
    /// flight, both endpoints sit on the start point, so nothing visible is drawn.
    /// </summary>
    GameObject _spellFlyGO;
    
    public virtual void Start()
    {
        // Requires this exact child path to exist; Find returning null would make the .gameObject
        // access throw.
        someHead = gameObject.transform.Find("a_idle/mesh/olie").gameObject;
        GameObject startPoint = Global.TraverseHierarchy(gameObject.transform, "STARTPOINT");
        _spellFlyGO = (GameObject)GameObject.Instantiate(Global.gass.Load("spells_fx_laser"), startPoint.transform.position, Quaternion.identity);
        // Registers the beam in the "newbattleeffects" group through the global message bus.
        Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[] {"newbattleeffects", _spellFlyGO}));
        ((LineRenderer) _spellFlyGO.GetComponent(typeof(LineRenderer))).SetPosition(0, startPoint.transform.position);
        ((LineRenderer) _spellFlyGO.GetComponent(typeof(LineRenderer))).SetPosition(1, startPoint.transform.position);
        // Both timers count from Start, so the first cooldown reset and the first life check come
        // no earlier than speedAttack and 0.1 seconds after spawning.
        creatureCanAttackTime = Time.time;
        deathCheckTime = Time.time;
    }
    
    /// <summary>
    /// Restarts the retarget clock, so the first scan happens one interval after automatic mode is
    /// switched on.
    /// </summary>
    public virtual void s_AI_tower_LaserGun_command_BeginBeAutomaticBoy()
    {
        automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
        isAutomaticMode = true;
        lastAutomaticMashineTime = Time.time;
    }
    
    /// <summary>
    /// Stops the timers in Update but leaves the current target and beam as they are.
    /// </summary>
    public virtual void s_AI_tower_LaserGun_command_StopBeAutomaticBoy()
    {
        isAutomaticMode = false;
        lastAutomaticMashineTime = Time.time;
    }
    
    /// <summary>
    /// One scan: wait out any tutorial pause, give up if the tower is dead, fetch a target, fire at
    /// it if allowed, then draw a new retarget interval.
    /// </summary>
    IEnumerator aiStateMashine()
    {
        // Yields one frame at a time, so a scan started before a pause resumes when the pause is
        // lifted.
        while (Global._tutorial_battle_stop)
        {
            yield return null;
        }
        if (((s_CardParams) GetComponent(typeof(s_CardParams))).isDead)
        {
            yield break;
        }
        Array centerMobArray = getOnDistanceEnemyForDamaging();
        // Element 0 is the mob or the row's placeholder; element 1 says whether a real mob was
        // found.
        _aiCurrentTarget = ((GameObject) RuntimeServices.Coerce(centerMobArray[0], typeof(GameObject)));
        _aiCurrentTarget_flag = RuntimeServices.UnboxBoolean(centerMobArray[1]);
        // The flag is tested first, so the placeholder's s_NpcParams is never read here; the
        // checks for dead and madness repeat the filter in getOnDistanceEnemyForDamaging.
        if (_aiCurrentTarget_flag && (_aiCurrentTarget != null) && !((s_NpcParams) _aiCurrentTarget.GetComponent(typeof(s_NpcParams))).isDead && !((s_NpcParams) _aiCurrentTarget.GetComponent(typeof(s_NpcParams))).isMadness && creatureCanAttack)
        {
            creatureCanAttack = false;
            // Clearing both flags blocks further shots until the coroutine marks this one finished
            // and the cooldown in Update runs out.
            _isCurrentAttackForTargetFinal = false;
            StartCoroutine(s_AI_tower_LaserGun_command_makeDamageForCurrentTarget());
        }
        // Overwrites the timing Update set when it launched this scan, so a scan delayed by a
        // pause restarts its interval from when it actually ran.
        automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
        lastAutomaticMashineTime = Time.time;
    }
    
    public virtual void Update()
    {
        // While the battle is paused, the beam is collapsed onto the start point so no laser shows
        // on a frozen target.
        if (Global._tutorial_battle_stop)
        {
            GameObject startPoint = Global.TraverseHierarchy(gameObject.transform, "STARTPOINT");
            ((LineRenderer) _spellFlyGO.GetComponent(typeof(LineRenderer))).SetPosition(0, startPoint.transform.position);
            ((LineRenderer) _spellFlyGO.GetComponent(typeof(LineRenderer))).SetPosition(1, startPoint.transform.position);
        }
        else
        {
            // Tutorial path: only at user level zero or below and only while the tower is below
            // full life.
            if (Global._userLevel <= 0 && ((s_CardParams) GetComponent(typeof(s_CardParams))).life_CUR < ((s_CardParams) GetComponent(typeof(s_CardParams))).life_MAX)
            {
                // Runs once, because _tutorial_activate_repair is set just after; it pauses the
                // battle, shows the repair hint and cuts life to a third of max.
                if (!Global._tutorial_activate_repair)
                {
                    Global._tutorial_battle_stop = true;
                    Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", new Hashtable(new Boo.Lang.Hash {{
                        "text",
                        "Your tower has been damaged! To repair it, press the button \"Repair\"\nand select the tower."
                    }, {
                        "vposition",
                        Screen.height / 4 - 84
                    }, {
                        "dark",
                        true
                    }, {
                        "callbackfunc",
                        (System.Action) delegate()
                        {
                            // When the hint is dismissed, any selected card or catapult and its
                            // cursors are cleared, repair selection and the repair cursor are
                            // switched on, and the tutorial step advances.
                            Global._isCurrentSelectedCard = false;
                            GameObject.Destroy(Global._currentSelectedCardCursorTransparentGO);
                            GameObject.Destroy(Global._currentSelectedCardCursorGO);
                            Global._currentSelectedCardHashtable = null;
                            Global._isCurrentSelectedCardCatapult = false;
                            Global._currentSelectedCardCatapultGO = null;
                            GameObject.Destroy(Global._currentSelectedCardCatapultCursorGO);
                            Global.globalBus.SendMessage("c_UpdateController_command_SetRepairSelection");
                            Global._GAME_CURSOR = "repair";
                            Global.globalBus.SendMessage("c_GameController_Battle_command_TUTORIAL_next_9");
                        }
                    }, {
                        "click",
                        new Array(new Hashtable[] {new Hashtable(new Boo.Lang.Hash {
                            {
                                "rect",
                                new Rect(0f, 0f, 0f, 0f)
                            }, {
                                "shape",
                                "circle_repair"
                            }, {
                                "position",
                                new Vector2(Screen.width - 128 + 41 + 0 - 5, Screen.height - 233 + 147 + 42 - 5)
                            }, {
                                "guiunderfunc",
                                (System.Action) delegate()
                                {
                                    // Draws the repair button and its tooltip under the highlight;
                                    // on a 1024x768 screen the group starts at (937, 682), the
                                    // button at y 724, and the click circle above sits at (932,
                                    // 719).
                                    GUI.BeginGroup(new Rect((float) (Screen.width - 128 + 41), (float) (Screen.height - 233 + 147), (float) 128, (float) 233));
                                    GUI.Box(new Rect((float) 0, (float) 42, (float) 40, (float) 40), string.Empty, Global._gstyle_common.rw_rbf_button_repair_n);
                                    Array tooltipArgs = new Array();
                                    tooltipArgs.Push(new Rect((float) (Screen.width - 128 + 41), (float) (Screen.height - 233 + 147 + 42), (float) 40, (float) 40));
                                    tooltipArgs.Push("Repair (R)");
                                    tooltipArgs.Push("You can restore " + Global._REPAIR_HEALTH.ToString() + " strength to a unit or a tower for " + Global._REPAIR_COST.ToString() + " neonium");
                                    tooltipArgs.Push(string.Empty);
                                    Global.globalBus.SendMessage("setTooltipWithCooldownTick_t", tooltipArgs);
                                    GUI.EndGroup();
                                }
                            }
                        })})
                    }}));
                    ((s_CardParams) GetComponent(typeof(s_CardParams))).life_CUR = (int) (((s_CardParams) GetComponent(typeof(s_CardParams))).life_MAX / 3f);
                }
                Global._tutorial_activate_repair = true;
                // Until the player repairs, Update stops here every frame while the tower is below
                // max, so it neither scans nor fires; once life is back to max the outer check no
                // longer applies.
                if (!Global._tutorial_HasRepaired)
                {
                    return;
                }
            }
            if (!isAutomaticMode || ((s_CardParams) GetComponent(typeof(s_CardParams))).isDead)
            {
                return;
            }
            // Starts a scan once the interval has run out; the timestamp is reset right away so
            // the next frames do not start more coroutines while this one waits.
            if (Time.time - lastAutomaticMashineTime > automaticMashineIntervalReal)
            {
                StartCoroutine(aiStateMashine());
                lastAutomaticMashineTime = Time.time;
            }
            // The cooldown resets only after the previous shot has finished, so a long shot delays
            // the next attack beyond speedAttack.
            if (Time.time - creatureCanAttackTime > ((s_CardParams) GetComponent(typeof(s_CardParams))).speedAttack && _isCurrentAttackForTargetFinal)
            {
                creatureCanAttack = true;
                creatureCanAttackTime = Time.time;
            }
            if (Time.time - deathCheckTime > 0.1f)
            {
                // getToDeath sets isDead before its first yield, so the check at the top of Update
                // prevents it from starting a second time.
                if (((s_CardParams) GetComponent(typeof(s_CardParams))).life_CUR <= 0)
                {
                    StartCoroutine(getToDeath());
                }
                deathCheckTime = Time.time;
            }
            if (_aiCurrentTarget != null)
            {
                // Every target, the placeholder included, must have a HITPOINT child.
                GameObject hitPoint = Global.TraverseHierarchy(_aiCurrentTarget.transform, "HITPOINT");
                Vector3 lookTarget = hitPoint.transform.position;
                // Zeroes the height of the look point before LookAt.
                lookTarget.y = 0f;
                someHead.transform.LookAt(lookTarget);
                GameObject startPoint = Global.TraverseHierarchy(gameObject.transform, "STARTPOINT");
                // Collapsed beam between shots, full beam from start point to hit point while a
                // shot is in flight.
                if (_isCurrentAttackForTargetFinal)
                {
                    ((LineRenderer) _spellFlyGO.GetComponent(typeof(LineRenderer))).SetPosition(0, startPoint.transform.position);
                    ((LineRenderer) _spellFlyGO.GetComponent(typeof(LineRenderer))).SetPosition(1, startPoint.transform.position);
                }
                else
                {
                    ((LineRenderer) _spellFlyGO.GetComponent(typeof(LineRenderer))).SetPosition(0, startPoint.transform.position);
                    ((LineRenderer) _spellFlyGO.GetComponent(typeof(LineRenderer))).SetPosition(1, hitPoint.transform.position);
                }
            }
        }
    }
    
    IEnumerator getToDeath()
    {
        // Reports the card's label, marks it dead, and stops and removes the beam one second
        // later.
        Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard", ((s_CardParams) GetComponent(typeof(s_CardParams))).label);
        ((s_CardParams) GetComponent(typeof(s_CardParams))).isDead = true;
        if (_spellFlyGO != null)
        {
            Global.TurnOffEmittersHierarchy(_spellFlyGO.transform);
        }
        if (_spellFlyGO != null)
        {
            Global.WaiterDestroyer(_spellFlyGO, 1);
        }
        Global._playSound(gameObject, "tower_lasergun_destroy");
        // setAnimation returns the death clip's duration, which is used as the wait.
        yield return new WaitForSeconds(((s_CardAnimationDistribution) GetComponent(typeof(s_CardAnimationDistribution))).setAnimation("death"));
        yield return new WaitForSeconds(0.2f);
        // Destroy takes effect at the end of the frame, so the s_CardParams reads just after still
        // work; the removed key is row and cell joined by an underscore, e.g. row 2, cell 5 gives
        // "2_5".
        GameObject.Destroy(gameObject);
        Global._towers.Remove(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((s_CardParams) GetComponent(typeof(s_CardParams))).row.ToString(), "_"), ((s_CardParams) GetComponent(typeof(s_CardParams))).cell.ToString()));
    }
    
    /// <summary>
    /// Scans the tower's row for a live mob that is not scared or mad, and takes the one with the
    /// highest cellForward that is still at or behind the tower's own cell. For example, with the
    /// tower at cell 4 and mobs at cells 2, 4 and 6, the mob at 4 wins. On a tie the first one
    /// enumerated is kept, and Hashtable order is not fixed.
    /// </summary>
    public virtual Array getOnDistanceEnemyForDamaging()
    {
        GameObject _centerMob = null;
        bool _centerMobFind = false;
        // The extra test for cells above -1 excludes negative cells even though the tracker starts
        // at -2.
        int _trackMaxCell = -2;
        Hashtable _dirHashtable = ((Hashtable) RuntimeServices.Coerce(Global._mobs[((s_CardParams) GetComponent(typeof(s_CardParams))).row.ToString()], typeof(Hashtable)));
        // A row with no mob table yields the placeholder with the flag false.
        if (_dirHashtable != null)
        {
            foreach (DictionaryEntry mainEnum in _dirHashtable)
            {
                int _nCell = ((s_NpcParams) ((mainEnum.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).cellForward;
                bool _nIsDead = ((s_NpcParams) ((mainEnum.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).isDead;
                bool _nIsScared = ((s_NpcParams) ((mainEnum.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).isScared;
                bool _nIsMadness = ((s_NpcParams) ((mainEnum.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).isMadness;
                if (!_nIsDead && !_nIsScared && !_nIsMadness && _nCell <= ((s_CardParams) GetComponent(typeof(s_CardParams))).cell && _nCell > _trackMaxCell && _nCell > -1)
                {
                    _trackMaxCell = _nCell;
                    _centerMob = ((GameObject) RuntimeServices.Coerce((mainEnum.Value as Hashtable)["go"], typeof(GameObject)));
                    _centerMobFind = true;
                }
            }
        }
        if (_centerMob == null)
        {
            _centerMob = ((GameObject) RuntimeServices.Coerce(Global._battleEmptyEnemy[((s_CardParams) GetComponent(typeof(s_CardParams))).row.ToString()], typeof(GameObject)));
        }
        // Returns a two-element Array of target and found flag, in that order.
        return new Array(new object[] {_centerMob, _centerMobFind});
    }
    
    /// <summary>
    /// Fires one shot at _aiCurrentTarget: it spawns a muzzle effect, applies damage and effects
    /// straight away, shows an explosion after 0.3 seconds, then marks the shot finished and cleans
    /// up the effects.
    /// </summary>
    public virtual IEnumerator s_AI_tower_LaserGun_command_makeDamageForCurrentTarget()
    {
        if (_aiCurrentTarget != null)
        {
            GameObject _startpoint = Global.TraverseHierarchy(gameObject.transform, "STARTPOINT");
            Global._playSound(gameObject, "tower_lasergun_shot");
            GameObject _lasershosteSpellObject = (GameObject)GameObject.Instantiate(Global.gass.Load("effs_LaserGunShot"), _startpoint.transform.position, Quaternion.identity);
            Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[] {"newbattleeffects", _lasershosteSpellObject}));
            // Parents the muzzle effect to the start point, so it follows the tower, placed 1.3
            // units along local x.
            _lasershosteSpellObject.transform.parent = _startpoint.transform;
            _lasershosteSpellObject.transform.localPosition = Vector3.zero;
            Vector3 shotPos = _lasershosteSpellObject.transform.localPosition;
            shotPos.x = 1.3f;
            _lasershosteSpellObject.transform.localPosition = shotPos;
            // Floors a random roll between the card's minimum and maximum damage, e.g. 12.7
            // becomes 12, before the three global modifiers are applied in turn.
            int damage = Mathf.FloorToInt(UnityEngine.Random.Range(((s_CardParams) GetComponent(typeof(s_CardParams))).damage_MIN, ((s_CardParams) GetComponent(typeof(s_CardParams))).damage_MAX));
            damage = Global.increaseDamageForSpellCallToArms(damage);
            damage = Global.increaseDamageFromRadarTower(damage);
            damage = Global.increaseDamageFromParalizing(_aiCurrentTarget, damage);
            // The crit result goes only into the strike-visual message; the life subtraction below
            // uses damage as is.
            bool isCrit = Global._calculateCritHit(((s_CardParams) GetComponent(typeof(s_CardParams)))._chanceForCritToHealthNpc, ((s_CardParams) GetComponent(typeof(s_CardParams)))._chanceForCritToIllNpc, ((s_NpcParams) _aiCurrentTarget.GetComponent(typeof(s_NpcParams))).life_CUR, ((s_NpcParams) _aiCurrentTarget.GetComponent(typeof(s_NpcParams))).life_MAX);
            ((s_NpcParams) _aiCurrentTarget.GetComponent(typeof(s_NpcParams))).life_CUR -= damage;
            Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", new Array(new object[] {isCrit, _aiCurrentTarget}));
            // Asks the global controller to slow the target for Global._icetower_durationslowage.
            Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_somefreezing_from_laser", new Array(new object[] {Global._icetower_durationslowage, _aiCurrentTarget}));
            yield return new WaitForSeconds(0.3f);
            Global._playSound(gameObject, "tower_lasergun_explosion");
            // _aiCurrentTarget is read again after the wait, so a retarget during those 0.3
            // seconds places the explosion on the new target, 0.4 units above its origin.
            GameObject _spellBumGO = (GameObject)GameObject.Instantiate(Global.gass.Load("effs_LaserExplosion"), new Vector3(_aiCurrentTarget.transform.position.x, _aiCurrentTarget.transform.position.y + 0.4f, _aiCurrentTarget.transform.position.z), Quaternion.identity);
            Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[] {"newbattleeffects", _spellBumGO}));
            if (_spellBumGO != null)
            {
                Global._p_FadeOutLight(0.2f, _spellBumGO, 4f);
            }
            if (_lasershosteSpellObject != null)
            {
                Global.TurnOffEmittersHierarchy(_lasershosteSpellObject.transform);
            }
            if (_lasershosteSpellObject != null)
            {
                Global.WaiterDestroyer(_lasershosteSpellObject, 0.9f);
            }
            // From here Update collapses the beam and the cooldown can reset, while the explosion
            // keeps emitting for another second.
            _isCurrentAttackForTargetFinal = true;
            yield return new WaitForSeconds(1);
            if (_spellBumGO != null)
            {
                Global.TurnOffEmittersHierarchy(_spellBumGO.transform);
            }
            if (_spellBumGO != null)
            {
                Global.WaiterDestroyer(_spellBumGO, 5);
            }
        }
    }
    
    public virtual void s_AI_tower_LaserGun_SPELL_spellmagicalbarrier()
    {
        // Spawns the barrier effect at the tower and keeps it in the shared global list.
        GameObject _spellObject = (GameObject)GameObject.Instantiate(Global.gass.Load("spells_spellmagicalbarrier"), transform.position, Quaternion.identity);
        Global._commonSpellMagicbarrierEffs.Push(_spellObject);
    }
    
    public virtual void s_AI_tower_LaserGun_SPELL_spellcalltoarms()
    {
        // Spawns the call-to-arms effect 4.5 units above the tower and keeps it in the shared
        // global list.
        GameObject _spellObject = (GameObject)GameObject.Instantiate(Global.gass.Load("spells_spellcalltoarms"), transform.position, Quaternion.identity);
        float raisedY = _spellObject.transform.position.y + 4.5f;
        Vector3 effectPos = _spellObject.transform.position;
        effectPos.y = raisedY;
        _spellObject.transform.position = effectPos;
        Global._commonSpellCalltoarmsEffs.Push(_spellObject);
    }
    
    /// <summary>
    /// Forces destruction by setting life to -10, on the attached paling too when there is one; the
    /// tower then dies through Update's periodic life check, which runs only in automatic mode
    /// outside a pause.
    /// </summary>
    public virtual void s_AI_tower_LaserGun_command_BrakeBuilding()
    {
        if (!((s_CardParams) GetComponent(typeof(s_CardParams))).isDead)
        {
            if (((s_CardParams) GetComponent(typeof(s_CardParams))).isPaling)
            {
                ((s_CardParams) ((s_CardParams) GetComponent(typeof(s_CardParams))).palingGO.GetComponent(typeof(s_CardParams))).life_CUR = -10;
                ((s_CardParams) GetComponent(typeof(s_CardParams))).life_CUR = -10;
            }
            else
            {
                ((s_CardParams) GetComponent(typeof(s_CardParams))).life_CUR = -10;
            }
        }
    }
}
