/*
 * Runs a light tank unit placed as a tower. Update checks health and, while automatic mode is on,
 * starts the aiStateMashine coroutine each automaticMashineIntervalReal seconds and re-arms the
 * attack gate after a cooldown. Each pass finds the nearest enemy on the unit's row. If that enemy
 * is within distanceAttack and the gate is open, the pass closes the gate and starts the firing
 * coroutine, which spawns muzzle effects, deals damage a quarter of the way into the attack
 * animation and then cleans up. A hit pauses automatic mode until the hit animation ends. Death
 * and building removal both set s_NpcParams.isDead and drop the unit's key from Global._towers.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class s_AI_towernpc_rw_LightTank : MonoBehaviour
{
    /// <summary>
    /// Gate for starting a shot. It is cleared when a shot starts and set again by Update after the
    /// cooldown. The constructor sets it true, so the first target in range is fired on at once.
    /// </summary>
    public bool creatureCanAttack;
    /// <summary>
    /// Time the gate last changed; Update measures the attack cooldown from here.
    /// </summary>
    private float creatureCanAttackTime;
    /// <summary>
    /// Bounds for the random delay between AI passes; with both at 0.2 the delay is always 0.2
    /// seconds.
    /// </summary>
    public float automaticMashineIntervalMin = 0.2f;
    public float automaticMashineIntervalMax = 0.2f;
    /// <summary>
    /// Update schedules passes and re-arms the gate only while this is true.
    /// </summary>
    private bool isAutomaticMode;
    private float lastAutomaticMashineTime;
    /// <summary>
    /// Delay in use now, rolled again when automatic mode begins and at the end of every pass.
    /// </summary>
    private float automaticMashineIntervalReal;
    /// <summary>
    /// Target from the latest pass. The firing coroutine reads this field after it waits, so a
    /// later pass can replace or clear the target during a shot.
    /// </summary>
    private GameObject _aiCurrentTarget;
    /// <summary>
    /// Last time Update checked life_CUR; the check runs at most once per 0.2 seconds.
    /// </summary>
    private float deathCheckTime;
    /// <summary>
    /// Stays true for the length of a hit reaction, so a second hit during it is ignored.
    /// </summary>
    public bool isUnderStrike;
    /// <summary>
    /// Lets the pause branch of Update stop tweens and set the idle attack pose once; nothing here
    /// resets it.
    /// </summary>
    private bool isAnimationStarted;
    /// <summary>
    /// Both timers start at spawn time, so the first cooldown and delay are counted from spawn.
    /// </summary>
    public void Start()
    {
        creatureCanAttackTime = Time.time;
        lastAutomaticMashineTime = Time.time;
    }

    /// <summary>
    /// Runs one pass now, whatever the delay, and restarts the delay from now.
    /// </summary>
    public virtual void s_AI_npc_command_runAutomaticForce()
    {
        this.StartCoroutine_Auto(this.aiStateMashine());
        lastAutomaticMashineTime = Time.time;
    }

    public virtual void s_AI_npc_LightTank_command_BeginBeAutomaticBoy()
    {
        automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
        isAutomaticMode = true;
        lastAutomaticMashineTime = Time.time;
    }

    /// <summary>
    /// Stops new passes and gate re-arming; a shot already under way still finishes.
    /// </summary>
    public virtual void s_AI_npc_LightTank_command_StopBeAutomaticBoy()
    {
        isAutomaticMode = false;
        lastAutomaticMashineTime = Time.time;
    }

    /// <summary>
    /// While the tutorial pause flag is set, the pass stops tweens and waits each frame. A dead
    /// unit leaves before it picks a target.
    /// </summary>
    private IEnumerator aiStateMashine()
    {
        while (Global._tutorial_battle_stop)
        {
            iTween.Stop(gameObject);
            yield return null;
        }
        if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
        {
            yield break;
        }
        // A null result clears the old target, so a shot that is still waiting skips its damage
        // step.
        _aiCurrentTarget = getOnDistanceEnemyForDamaging();
        if (_aiCurrentTarget != null)
        {
            if (creatureCanAttack)
            {
                // Distance is measured from the unit's position moved along x by xcenteroffset,
                // and the shot fires when it is at most distanceAttack. Example: unit at x 2,
                // offset 0.5, target at x 5 with equal y and z gives 2.5, which fires when
                // distanceAttack is 2.5 or more.
                if (!(Vector3.Distance(_aiCurrentTarget.transform.position, new Vector3(gameObject.transform.position.x + ((s_NpcParams)GetComponent(typeof(s_NpcParams))).xcenteroffset, gameObject.transform.position.y, gameObject.transform.position.z)) > ((s_NpcParams)GetComponent(typeof(s_NpcParams))).distanceAttack))
                {
                    // The gate closes before the shot starts, so passes in the next frames cannot
                    // start a second shot before the cooldown.
                    creatureCanAttackTime = Time.time;
                    creatureCanAttack = false;
                    this.StartCoroutine_Auto(s_AI_npc_LightTank_command_makeDamageForCurrentTarget());
                }
            }
        }
        else
        {
            ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setIdleAnimation();
        }
        automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
        yield break;
    }

    /// <summary>
    /// Turns the unit toward the tile one cell back on its row, or its own cell when scared, and
    /// keeps its own height so it only turns about the vertical axis. Example: row 2, cellForward
    /// 5, not scared faces tile (2,4).
    /// </summary>
    private void makeLookBackward()
    {
        int row = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).row;
        int num = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward;
        int num2;
        if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isScared)
        {
            num2 = 0;
        }
        else
        {
            num2 = 1;
        }
        Vector3 vector3OfTileByRowCol = Global.getVector3OfTileByRowCol(row, num - num2, false, false);
        float num3 = Vector3.Distance(vector3OfTileByRowCol, gameObject.transform.position);
        gameObject.transform.LookAt(new Vector3(vector3OfTileByRowCol.x, gameObject.transform.position.y, vector3OfTileByRowCol.z));
    }

    public void Update()
    {
        // While paused, the unit holds still and skips health checks and AI scheduling.
        if (Global._tutorial_battle_stop)
        {
            if(!isAnimationStarted)
            {
                iTween.Stop(gameObject);
                isAnimationStarted = true;
                ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setIdleAttackAnimation();
            }
            return;
        }
        if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
        {
            return;
        }
        // isDead is set as soon as getToDeath starts, so the early return above stops the death
        // sequence from starting twice.
        if (Time.time - deathCheckTime > 0.2f)
        {
            if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).life_CUR <= 0)
            {
                this.StartCoroutine_Auto(this.getToDeath());
            }
            deathCheckTime = Time.time;
        }
        // Health checks run even when automatic mode is off.
        if (!isAutomaticMode)
        {
            return;
        }
        if (Time.time - lastAutomaticMashineTime > automaticMashineIntervalReal)
        {
            this.StartCoroutine_Auto(this.aiStateMashine());
            lastAutomaticMashineTime = Time.time;
        }
        // Cooldown is speedAttack plus the attack clip length. Example: speedAttack 1.5 and a 0.8
        // s clip re-arm the gate 2.3 s after it closed.
        if (!creatureCanAttack && Time.time - creatureCanAttackTime > ((s_NpcParams)GetComponent(typeof(s_NpcParams))).speedAttack + ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).animationt["attack"].length)
        {
            creatureCanAttack = true;
            creatureCanAttackTime = Time.time;
        }
    }

    /// <summary>
    /// Hit reaction. It pauses automatic mode, plays a long hit animation for a crit or a short one
    /// otherwise, and then resumes.
    /// </summary>
    public virtual IEnumerator s_AI_towernpc_command_gethitstrike(bool isCrit)
    {
        if (!isUnderStrike)
        {
            isUnderStrike = true;
            s_AI_npc_LightTank_command_StopBeAutomaticBoy();
            if (isCrit)
            {
                float realanimlengthFULL = ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setHitAnimation();
                // The wait is 0.6 s shorter than the crit clip, so a 1.5 s clip resumes AI after
                // 0.9 s while the clip's end still plays.
                yield return new WaitForSeconds(realanimlengthFULL - 0.6f);
            }
            else
            {
                float realanimlengthSHORT = ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setHitShortAnimation();
                yield return new WaitForSeconds(realanimlengthSHORT);
            }
            // Automatic mode resumes with an immediate pass, but isUnderStrike stays set for 0.7 s
            // more, so hits in that window get no reaction.
            s_AI_npc_LightTank_command_BeginBeAutomaticBoy();
            s_AI_npc_command_runAutomaticForce();
            yield return new WaitForSeconds(0.7f);
            isUnderStrike = false;
            yield break;
        }
        yield break;
    }

    /// <summary>
    /// Death sequence. It reports the death, spawns explosion and flame effects, waits for the
    /// death animation, frees the tile and schedules clean-up of the effects and the unit.
    /// </summary>
    private IEnumerator getToDeath()
    {
        // The death report goes out before isDead is set; both happen before the first yield, so
        // later Update frames return early.
        Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard", ((s_NpcParams)GetComponent(typeof(s_NpcParams))).label);
        ((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead = true;
        Global._playSound(gameObject, "unit_lighttank_death");
        GameObject spellBumGO = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_TechDeathExplosion"), new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.4f, gameObject.transform.position.z), Quaternion.identity);
        Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[2]
        {
			"newbattleeffects",
			spellBumGO
		}));
        if (spellBumGO != null)
        {
            Global._p_FadeOutLight(0.1f, spellBumGO, 4f);
        }
        Global._playSound(gameObject, "tower_flamethrower_fire");
        GameObject spellBumGOFIRE = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_TechDeathFlame"), new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.1f, gameObject.transform.position.z), Quaternion.identity);
        Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[2]
        {
			"newbattleeffects",
			spellBumGOFIRE
		}));
        // Waits the death clip length plus one second before the explosion's emitters are turned
        // off.
        yield return new WaitForSeconds(((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setDeathAnimation() + 1);
        if (spellBumGO != null)
        {
            Global.TurnOffEmittersHierarchy(spellBumGO.transform);
        }
        if (spellBumGO != null)
        {
            Global.WaiterDestroyer(spellBumGO, 3);
        }
        // The tower key is "row_cell", for example row 3 and cellForward 7 give "3_7".
        Global._towers.Remove(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString(), "_"), ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward.ToString()));
        yield return new WaitForSeconds(3);
        // Three seconds after the tile is freed, the unit's own destruction is scheduled and the
        // flame starts to fade.
        Global.AnimationDeathWaiterDestroyer(gameObject, 5);
        if (spellBumGOFIRE != null)
        {
            Global.TurnOffEmittersHierarchy(spellBumGOFIRE.transform);
        }
        if (spellBumGOFIRE != null)
        {
            Global.WaiterDestroyer(spellBumGOFIRE, 10);
        }
        if (spellBumGOFIRE != null)
        {
            Global._p_FadeOutLight(0.8f, spellBumGOFIRE, 3f);
        }
        yield break;
    }

    /// <summary>
    /// The nearest enemy on this unit's row, as chosen by Global for this GameObject.
    /// </summary>
    public virtual GameObject getOnDistanceNotMadnessEnemyForDamaging()
    {
        return Global._getNearestEnemyOnRoadOnDistance(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row, gameObject);
    }

    /// <summary>
    /// Returns the row search result as it is, or null when nothing is found.
    /// </summary>
    public virtual GameObject getOnDistanceEnemyForDamaging()
    {
        GameObject gameObject = getOnDistanceNotMadnessEnemyForDamaging();
        if (!(gameObject != null))
        {
            return null;
        }
        return gameObject;
    }

    /// <summary>
    /// Crit is worked out from the target's current and maximum life before the damage is taken
    /// off. Here the crit flag goes only to the strike visual message; it does not change the
    /// damage.
    /// </summary>
    private void attackRealTarget(int damage)
    {
        if (_aiCurrentTarget != null)
        {
            bool isCrit = Global._calculateCritHit(((s_NpcParams)GetComponent(typeof(s_NpcParams)))._chanceForCritToHealthNpc, ((s_NpcParams)GetComponent(typeof(s_NpcParams)))._chanceForCritToIllNpc, ((s_NpcParams)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).life_CUR, ((s_NpcParams)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).life_MAX);
            ((s_NpcParams)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).life_CUR = ((s_NpcParams)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).life_CUR - damage;
            Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", new Array(new object[2] { isCrit, _aiCurrentTarget }));
        }
    }

    /// <summary>
    /// One shot. It starts the attack animation, puts a muzzle effect on each gun end joint and
    /// waits a quarter of the clip. If a target is still set it deals damage there, waits the rest
    /// of the clip, removes the muzzle effects and fades the impact effect a second later.
    /// </summary>
    public virtual IEnumerator s_AI_npc_LightTank_command_makeDamageForCurrentTarget()
    {
        GameObject spellEffect = null;
        if (_aiCurrentTarget != null)
        {
            float animTime = ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setAttackAnimation();
            ((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setIdleAttackAnimation();
            Global._playSound(gameObject, "unit_lighttank_shot");
            GameObject spellEff1 = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_infantryman_eff"), transform.position, Quaternion.identity);
            Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[2]
            {
             "newbattleeffects",
            spellEff1
            }));
            // Setting the parent and then zeroing the local position, rotation and scale puts each
            // effect exactly on its gun end joint.
            spellEff1.transform.parent = transform.Find("mesh/Pelvis_jnt/bashnya_01_jnt/bashnya_02_jnt/R_machigun_01_jnt/R_machigun_02_jnt/R_machigun_end_jnt/EFF1");
            spellEff1.transform.localPosition = Vector3.zero;
            spellEff1.transform.localEulerAngles = Vector3.zero;
            spellEff1.transform.localScale = new Vector3(1, 1, 1);

            GameObject spellEff2 = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_infantryman_eff"), transform.position, Quaternion.identity);
            Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[2]
            {
             "newbattleeffects",
            spellEff2
            }));
            spellEff2.transform.parent = transform.Find("mesh/Pelvis_jnt/bashnya_01_jnt/bashnya_02_jnt/L_machigun_01_jnt/L_machigun_02_jnt/L_machigun_end_jnt/EFF2");
            spellEff2.transform.localPosition = Vector3.zero;
            spellEff2.transform.localEulerAngles = Vector3.zero;
            spellEff2.transform.localScale = new Vector3(1, 1, 1);
            // animTime − 3·animTime/4 is a quarter of the clip: a 1.0 s clip hits at 0.25 s and
            // removes the muzzle effects at 1.0 s.
            yield return new WaitForSeconds(animTime - (3f * animTime / 4f));
            // The target field may have been cleared or replaced by a later pass during the wait.
            if (_aiCurrentTarget != null)
            {
                // A base damage is rolled and rounded down, then passed through the call-to-arms,
                // radar tower and paralysis modifiers in that order.
                int damage = Mathf.FloorToInt(UnityEngine.Random.Range(((s_NpcParams)GetComponent(typeof(s_NpcParams))).damage_MIN, ((s_NpcParams)GetComponent(typeof(s_NpcParams))).damage_MAX));
                damage = Global.increaseDamageForSpellCallToArms(damage);
                damage = Global.increaseDamageFromRadarTower(damage);
                damage = Global.increaseDamageFromParalizing(_aiCurrentTarget, damage);
                attackRealTarget(damage);
                Global._playSound(gameObject, "unit_lighttank_explosion");
                spellEffect = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_SmallGunExplosion"), _aiCurrentTarget.transform.position, Quaternion.identity);
                Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[2]
                {
             "newbattleeffects",
             spellEffect
             }));
                if (spellEffect != null)
                {
                    Global._p_FadeOutLight(0.25f, spellEffect, 2.5f);
                }
            }
            yield return new WaitForSeconds(3f * animTime / 4f);
            if (spellEff1 != null)
            {
                UnityEngine.Object.DestroyImmediate(spellEff1);
            }
            if (spellEff2 != null)
            {
                UnityEngine.Object.DestroyImmediate(spellEff2);
            }
            yield return new WaitForSeconds(1);

            if (spellEffect != null)
            {
                Global.TurnOffEmittersHierarchy(spellEffect.transform);
            }
            if (spellEffect != null)
            {
                Global.WaiterDestroyer(spellEffect, 2);
            }
        }
        yield break;
    }

    /// <summary>
    /// Removing the building sends the unit back to the deck with no death effects. isDead is set
    /// first, so Update and AI passes stop before the object is destroyed 0.1 s later. The null and
    /// isDead checks make repeat calls do nothing.
    /// </summary>
    public virtual void s_AI_tower_command_BrakeBuilding()
    {
        if (GetComponent(typeof(s_NpcParams)) != null && !((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
        {
            ((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead = true;
            Global.globalBus.SendMessage("c_GameController_Battle_backTowerUnitToDeck", ((s_NpcParams)GetComponent(typeof(s_NpcParams))).label);
            Global._towers.Remove(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((s_NpcParams)GetComponent(typeof(s_NpcParams))).row.ToString(), "_"), ((s_NpcParams)GetComponent(typeof(s_NpcParams))).cellForward.ToString()));
            UnityEngine.Object.Destroy(gameObject, 0.1f);
        }
    }
    public void Main()
    {
    }

    /// <summary>
    /// Field defaults; the gate starts open and both interval bounds are 0.2 s.
    /// </summary>
    public s_AI_towernpc_rw_LightTank()
    {
        creatureCanAttack = true;
        automaticMashineIntervalMin = 0.2f;
        automaticMashineIntervalMax = 0.2f;
    }
}
