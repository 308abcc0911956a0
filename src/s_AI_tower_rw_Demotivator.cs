/*
 * A defensive tower that, while in automatic mode, repeatedly scans its own row for an eligible
 * enemy just in front of it and hits it with four lightning beams that end in a madness spell sent
 * over the global bus. Update drives everything: it starts the scan coroutine on a randomised
 * interval, reopens the attack gate once the cooldown has passed, and polls for death. Each
 * finished or aborted attack uses up one fear charge, and when the charges or life run out the
 * tower plays its destruction sequence and removes itself from the shared tower table.
 */
#pragma warning disable 109

using UnityEngine;
using System;
using Boo.Lang;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
[Serializable]
public class s_AI_tower_rw_Demotivator : MonoBehaviour {
    /// <summary>
    /// Attack gate. The scan clears it when it starts an attack, and Update sets it again only
    /// after the previous attack has finished and the cooldown has passed.
    /// </summary>
    public bool creatureCanAttack = true;
    /// <summary>
    /// Start of the current cooldown. It is reset when an attack completes, not when it begins.
    /// </summary>
    private float creatureCanAttackTime;
    public float automaticMashineIntervalMin = 0.5f;
    public float automaticMashineIntervalMax = 0.5f;
    /// <summary>
    /// Update does nothing, including the death check, until a Begin command switches this on.
    /// </summary>
    private bool isAutomaticMode;
    private float lastAutomaticMashineTime;
    private float automaticMashineIntervalReal;
    private GameObject _aiCurrentTarget;
    private float deathCheckTime;
    /// <summary>
    /// Set to false while the beam coroutine is running, so the cooldown cannot reopen the gate in
    /// the middle of an attack.
    /// </summary>
    private bool _isCurrentAttackForTargetFinal = true;
    /// <summary>
    /// Number of attacks left. Reaching zero makes the death check destroy the tower.
    /// </summary>
    public int chargesFear = 5;
    public virtual void Start() {
        creatureCanAttackTime = Time.time;
        deathCheckTime = Time.time;
    }
    public virtual void s_AI_tower_Demotivator_command_BeginBeAutomaticBoy() {
        // With the default bounds of 0.5 and 0.5 this always gives 0.5 seconds. Wider bounds give
        // a float interval chosen fresh for each cycle.
        automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
        isAutomaticMode = true;
        lastAutomaticMashineTime = Time.time;
    }
    public virtual void s_AI_tower_Demotivator_command_StopBeAutomaticBoy() {
        isAutomaticMode = false;
        lastAutomaticMashineTime = Time.time;
    }
    private System.Collections.IEnumerator aiStateMashine() {
        // While the tutorial pause flag is set, the coroutine yields once per frame and resumes
        // the scan when the flag clears.
        while (Global._tutorial_battle_stop) {
            yield return null;
        }
        if (((s_CardParams)(GetComponent(typeof(s_CardParams)))).isDead) {
            yield break;
        }
        _aiCurrentTarget = getOnDistanceEnemyForDamaging();
        // All of these must hold: a target exists, it is not dead, it is not already maddened, the
        // gate is open and a charge remains. If any fails, this cycle only rerolls the interval.
        if (_aiCurrentTarget != null && !((s_NpcParams)(_aiCurrentTarget.GetComponent(typeof(s_NpcParams)))).isDead && !((s_NpcParams)(_aiCurrentTarget.GetComponent(typeof(s_NpcParams)))).isMadness && creatureCanAttack && chargesFear > 0) {
            creatureCanAttack = false;
            _isCurrentAttackForTargetFinal = false;
            StartCoroutine_Auto(s_AI_tower_Demotivator_command_makeDamageForCurrentTarget());
        }
        // This runs whether or not an attack began, and it overrides the timestamp that Update has
        // just written.
        automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
        lastAutomaticMashineTime = Time.time;
    }
    public virtual void Update() {
        if (Global._tutorial_battle_stop) {
            return;
        }
        if (isAutomaticMode == false || ((s_CardParams)(GetComponent(typeof(s_CardParams)))).isDead) {
            return;
        }
        if (Time.time - lastAutomaticMashineTime > automaticMashineIntervalReal) {
            // The scan runs as a coroutine because it may have to wait out a tutorial pause.
            StartCoroutine_Auto(aiStateMashine());
            lastAutomaticMashineTime = Time.time;
        }
        // Example: with speedAttack 2, an attack that finishes at t=10 reopens the gate at the
        // first frame after t=12, so roughly 3 s pass between attack starts because the beams
        // themselves last 1 s.
        if (Time.time - creatureCanAttackTime > ((s_CardParams)(GetComponent(typeof(s_CardParams)))).speedAttack && _isCurrentAttackForTargetFinal) {
            creatureCanAttack = true;
            creatureCanAttackTime = Time.time;
        }
        if (Time.time - deathCheckTime > 0.1f) {
            // This is checked only every 0.1 s. Because getToDeath sets isDead before its first
            // yield, the early return above stops this coroutine from being started a second time.
            if (((s_CardParams)(GetComponent(typeof(s_CardParams)))).life_CUR <= 0 || chargesFear <= 0) {
                StartCoroutine_Auto(getToDeath());
            }
            deathCheckTime = Time.time;
        }
    }
    private System.Collections.IEnumerator getToDeath() {
        // The bus is told first, using the card label, so other systems learn of the death before
        // the animation begins.
        Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard", ((s_CardParams)(GetComponent(typeof(s_CardParams)))).label);
        ((s_CardParams)(GetComponent(typeof(s_CardParams)))).isDead = true;
        Global._playSound(gameObject, "tower_destruction");
        GameObject spellDeathGO = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_towers_destroy"), new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), Quaternion.identity);
        // The wait is the length of the death animation plus one second. That length is whatever
        // value setAnimation("death") returns.
        yield return new WaitForSeconds(((s_CardAnimationNoBone)(GetComponent(typeof(s_CardAnimationNoBone)))).setAnimation("death") + 1);
        Global.AnimationDeathWaiterDestroyer(gameObject, 2);
        if (spellDeathGO != null) {
            UnityEngine.Object.Destroy(spellDeathGO);
        }
        // Towers are keyed by row and cell as "row_cell", so a tower at row 2, cell 7 is removed
        // under "2_7".
        Global._towers.Remove(((s_CardParams)(GetComponent(typeof(s_CardParams)))).row.ToString() + "_" + ((s_CardParams)(GetComponent(typeof(s_CardParams)))).cell.ToString());
    }
    /// <summary>
    /// Returns the eligible mob that is closest to the tower, that is, the one with the highest
    /// cellForward within the three cells in front of the tower. It returns null if there is none.
    /// </summary>
    public virtual GameObject getOnDistanceEnemyForDamaging() {
        GameObject perfect = null;
        // Starting at -2 lets the first qualifying mob win, because every accepted cellForward is
        // at least 0.
        int maxResult = -2;
        // Mobs are grouped by the string form of the row, so only mobs in the tower's own row are
        // considered.
        Hashtable mobHash = (Hashtable)Global._mobs[((s_CardParams)(GetComponent(typeof(s_CardParams)))).row.ToString()];
        foreach (DictionaryEntry val in mobHash) {
            GameObject someMob = (val.Value as Hashtable)["go"] as GameObject;
            if (someMob != null) {
                int mobCellForward = ((s_NpcParams)(someMob.GetComponent(typeof(s_NpcParams)))).cellForward;
                int mobCellBackward = ((s_NpcParams)(someMob.GetComponent(typeof(s_NpcParams)))).cellBackward;
                bool isDead = ((s_NpcParams)(someMob.GetComponent(typeof(s_NpcParams)))).isDead;
                bool isScared = ((s_NpcParams)(someMob.GetComponent(typeof(s_NpcParams)))).isScared;
                bool isFrozen = ((s_NpcParams)(someMob.GetComponent(typeof(s_NpcParams)))).isFrozen;
                bool isParalized = ((s_NpcParams)(someMob.GetComponent(typeof(s_NpcParams)))).isParalized;
                bool isDestroyer = ((s_NpcParams)(someMob.GetComponent(typeof(s_NpcParams)))).label == "bigdestroyer" ? true : false;
                bool isTank = ((s_NpcParams)(someMob.GetComponent(typeof(s_NpcParams)))).label == "walkingtank" ? true : false;
                // Example: a tower at cell 5 accepts cellForward values 2, 3 and 4. With mobs at 3
                // and 4 it picks the one at 4. Because the comparison is strict, when two mobs
                // share a cell the one enumerated first is kept.
                if (!isDead && !isScared && !isDestroyer && !isTank && !isFrozen && !isParalized && mobCellForward < ((s_CardParams)(GetComponent(typeof(s_CardParams)))).cell && mobCellForward >= ((s_CardParams)(GetComponent(typeof(s_CardParams)))).cell - 3 && mobCellForward > maxResult && mobCellForward > -1) {
                    maxResult = mobCellForward;
                    perfect = someMob;
                }
            }
        }
        return perfect;
    }
    public virtual IEnumerator s_AI_tower_Demotivator_command_makeDamageForCurrentTarget() {
        if (_aiCurrentTarget != null) {
            float attackTime = 1;
            GameObject laserStartPoint = Global.TraverseHierarchy(gameObject.transform, "STARTPOINT");
            GameObject laserStartPoint1 = Global.TraverseHierarchy(gameObject.transform, "STARTPOINT1");
            GameObject laserStartPoint2 = Global.TraverseHierarchy(gameObject.transform, "STARTPOINT2");
            GameObject laserStartPoint3 = Global.TraverseHierarchy(gameObject.transform, "STARTPOINT3");
            Global._playSound(gameObject, "tower_demotivator_shot");
            // The first emitter is left unparented, so it stays where it was spawned. The other
            // three are parented to their start points below, so they follow them.
            GameObject spellFlyGO = (GameObject)UnityEngine.MonoBehaviour.Instantiate(Global.gass.Load("common_lightingemmiter"), laserStartPoint.transform.position, Quaternion.identity);
            // Each effect is placed in the newbattleeffects group on the destroy controller.
            Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object [] {"newbattleeffects", spellFlyGO}));
            GameObject spellFlyGO1 = (GameObject)UnityEngine.MonoBehaviour.Instantiate(Global.gass.Load("common_lightingemmiter"), laserStartPoint1.transform.position, Quaternion.identity);
            spellFlyGO1.transform.parent = laserStartPoint1.transform;
            Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object [] {"newbattleeffects", spellFlyGO1}));
            GameObject spellFlyGO2 = (GameObject)UnityEngine.MonoBehaviour.Instantiate(Global.gass.Load("common_lightingemmiter"), laserStartPoint2.transform.position, Quaternion.identity);
            spellFlyGO2.transform.parent = laserStartPoint2.transform;
            Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object [] {"newbattleeffects", spellFlyGO2}));
            GameObject spellFlyGO3 = (GameObject)UnityEngine.MonoBehaviour.Instantiate(Global.gass.Load("common_lightingemmiter"), laserStartPoint3.transform.position, Quaternion.identity);
            spellFlyGO3.transform.parent = laserStartPoint3.transform;
            Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object [] {"newbattleeffects", spellFlyGO3}));
            // All four beams aim at the same HITPOINT child of the target.
            Transform someHitpoint = Global.TraverseHierarchy(_aiCurrentTarget.transform, "HITPOINT").transform;
            ((s_LightningEmmiter)(spellFlyGO.GetComponent(typeof(s_LightningEmmiter)))).target = someHitpoint;
            ((s_LightningEmmiter)(spellFlyGO1.GetComponent(typeof(s_LightningEmmiter)))).target = someHitpoint;
            ((s_LightningEmmiter)(spellFlyGO2.GetComponent(typeof(s_LightningEmmiter)))).target = someHitpoint;
            ((s_LightningEmmiter)(spellFlyGO3.GetComponent(typeof(s_LightningEmmiter)))).target = someHitpoint;
            // The target is copied here because the scan coroutine can overwrite _aiCurrentTarget
            // during the one-second wait.
            GameObject madnessTarget = _aiCurrentTarget;
            yield return new UnityEngine.WaitForSeconds(1);
            // The madness spell is sent only after the beams have played for one second, and only
            // if the target object still exists.
            if (madnessTarget != null) Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_SPELL_spellmadness", madnessTarget);
            if (spellFlyGO != null) Global.TurnOffEmittersHierarchy(spellFlyGO.transform);
            // Emitters are switched off first and the objects destroyed 0.6 s later, presumably so
            // that particles already emitted can fade.
            if (spellFlyGO != null) Global.WaiterDestroyer(spellFlyGO, 0.6f);
            if (spellFlyGO1 != null) Global.TurnOffEmittersHierarchy(spellFlyGO1.transform);
            if (spellFlyGO1 != null) Global.WaiterDestroyer(spellFlyGO1, 0.6f);
            if (spellFlyGO2 != null) Global.TurnOffEmittersHierarchy(spellFlyGO2.transform);
            if (spellFlyGO2 != null) Global.WaiterDestroyer(spellFlyGO2, 0.6f);
            if (spellFlyGO3 != null) Global.TurnOffEmittersHierarchy(spellFlyGO3.transform);
            if (spellFlyGO3 != null) Global.WaiterDestroyer(spellFlyGO3, 0.6f);
            resetSomeForTimingAttackBack();
        } else {
            // A target that has gone missing still uses up a charge and restarts the cooldown.
            resetSomeForTimingAttackBack();
        }
    }
    /// <summary>
    /// Ends an attack. It takes one charge, restarts the cooldown from now and lets Update reopen
    /// the gate. With chargesFear at 5, the fifth call brings it to 0 and the next death check
    /// destroys the tower.
    /// </summary>
    private void resetSomeForTimingAttackBack() {
        chargesFear -= 1;
        creatureCanAttackTime = Time.time;
        _isCurrentAttackForTargetFinal = true;
    }
    public virtual void s_AI_tower_Demotivator_SPELL_spellmagicalbarrier() {
        GameObject spellGO = (GameObject)UnityEngine.MonoBehaviour.Instantiate(Global.gass.Load("spells_spellmagicalbarrier"), transform.position, Quaternion.identity);
        // The effect is only spawned and pushed onto the shared global collection. Whatever else
        // the barrier does happens outside this method.
        Global._commonSpellMagicbarrierEffs.Push(spellGO);
    }
    public virtual void s_AI_tower_Demotivator_SPELL_spellcalltoarms() {
        GameObject spellGO = (GameObject)UnityEngine.MonoBehaviour.Instantiate(Global.gass.Load("spells_spellcalltoarms"), transform.position, Quaternion.identity);
        // The call-to-arms effect is raised 4.5 units above the tower before it is stored.
        spellGO.transform.position = new UnityEngine.Vector3(spellGO.transform.position.x, (float)spellGO.transform.position.y + 4.5f, spellGO.transform.position.z);
        Global._commonSpellCalltoarmsEffs.Push(spellGO);
    }
    /// <summary>
    /// Forces destruction by setting life to -10, on the linked paling card as well when isPaling
    /// is set. The actual death happens at the next 0.1 s check in Update, and only while automatic
    /// mode is on.
    /// </summary>
    public virtual void s_AI_tower_Demotivator_command_BrakeBuilding() {
        if (!((s_CardParams)(GetComponent(typeof(s_CardParams)))).isDead) {
            if (((s_CardParams)(GetComponent(typeof(s_CardParams)))).isPaling) {
                ((s_CardParams)(((s_CardParams)(GetComponent(typeof(s_CardParams)))).palingGO.GetComponent(typeof(s_CardParams)))).life_CUR = -10;
                ((s_CardParams)(GetComponent(typeof(s_CardParams)))).life_CUR = -10;
            } else {
                ((s_CardParams)(GetComponent(typeof(s_CardParams)))).life_CUR = -10;
            }
        }
    }
    public virtual void Main() {
    }
}
