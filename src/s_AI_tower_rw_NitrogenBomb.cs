/*
 * A trap card that arms itself after a delay, waits for a live enemy to stand on its cell, then
 * explodes to damage and freeze enemies in that cell and the two cells beside it, and finally
 * removes itself. Update runs two timers: after each random interval it starts aiStateMashine, and
 * while automatic mode is on it arms the bomb once speedAttack seconds have passed since Start.
 * aiStateMashine looks for a target with getOnDistanceEnemyForDamaging and, if the bomb is armed,
 * starts the explosion coroutine. That coroutine reports the card's death, deals damage through
 * setDamageToNpcsUnderAttacked, destroys the object and drops its key from Global._traps.
 * BrakeBuilding either starts the same explosion, if armed, or removes the trap without a blast.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityRuntimeServices = global::UnityScript.Lang.UnityRuntimeServices;

[Serializable]
public class s_AI_tower_rw_NitrogenBomb : MonoBehaviour
{
    /// <summary>
    /// This is the armed flag. Update sets it when the arming delay runs out, and it is cleared
    /// just before the explosion starts. BrakeBuilding uses it to choose between exploding and a
    /// quiet removal.
    /// </summary>
    public bool creatureCanAttack;
    
    /// <summary>
    /// This is set only in Start, so the arming delay is timed from when the component starts, not
    /// from BeginBeAutomaticBoy.
    /// </summary>
    private float creatureCanAttackTime;
    
    /// <summary>
    /// The polling interval is drawn from this range. With both bounds at their default of 0.5,
    /// every roll is 0.5 seconds.
    /// </summary>
    public float automaticMashineIntervalMin;
    
    public float automaticMashineIntervalMax;
    
    /// <summary>
    /// This gates only the arming check in Update. Target polling runs whether it is set or not.
    /// </summary>
    private bool isAutomaticMode;
    
    private float lastAutomaticMashineTime;
    
    private float automaticMashineIntervalReal;
    
    private GameObject _aiCurrentTarget;
    
    public string _monkeyName;
    
    public bool thisMineHasLunched;
    
    /// <summary>
    /// This is sent as a string under "duration" in each freeze message.
    /// </summary>
    public float freeztime;
    
    /// <summary>
    /// This is the flash shown when the bomb is armed. The explosion fades it, turns off its
    /// emitters and destroys it, checking it for null before each of these calls.
    /// </summary>
    private GameObject bombreadyEffect;
    
    public s_AI_tower_rw_NitrogenBomb()
    {
        automaticMashineIntervalMin = 0.5f;
        automaticMashineIntervalMax = 0.5f;
        _monkeyName = string.Empty;
        freeztime = 3f;
    }

    public virtual void Start()
    {
        creatureCanAttackTime = Time.time;
    }

    /// <summary>
    /// Rolls a new polling interval, turns arming on and restarts the polling timer from now.
    /// </summary>
    public virtual void s_AI_tower_NitrogenBomb_command_BeginBeAutomaticBoy()
    {
        automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
        isAutomaticMode = true;
        lastAutomaticMashineTime = Time.time;
    }

    public virtual void s_AI_tower_NitrogenBomb_command_StopBeAutomaticBoy()
    {
        isAutomaticMode = false;
        lastAutomaticMashineTime = Time.time;
    }

    /// <summary>
    /// A one-shot check. It waits out any tutorial pause and stops if the card is dead. It fires
    /// only when the enemy found is alive, not mad, and the bomb is armed.
    /// </summary>
    private IEnumerator aiStateMashine()
    {
        while (Global._tutorial_battle_stop)
        {
            yield return null;
        }
        if (GetComponent<s_CardParams>().isDead)
        {
            yield break;
        }
        _aiCurrentTarget = getOnDistanceEnemyForDamaging();
        if (_aiCurrentTarget != null && !_aiCurrentTarget.GetComponent<s_NpcParams>().isDead && !_aiCurrentTarget.GetComponent<s_NpcParams>().isMadness && creatureCanAttack)
        {
            creatureCanAttack = false;
            StartCoroutine_Auto(s_AI_tower_NitrogenBomb_command_makeDamageForCurrentTarget());
        }
        // The polling timer is reset here as well as in Update, so a long tutorial pause pushes
        // the next poll back.
        automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
        lastAutomaticMashineTime = Time.time;
    }

    public virtual void Update()
    {
        var bc = this as global::s_AI_tower_rw_NitrogenBomb;
        if (Global._tutorial_battle_stop)
        {
            return;
        }
        if (GetComponent<s_CardParams>().isDead)
        {
            return;
        }
        // For example, with an interval of 0.5 and a last poll at 10.0, a frame at 10.6 gives 0.6
        // > 0.5, so a new check starts and the timer restarts.
        if (!(Time.time - lastAutomaticMashineTime <= automaticMashineIntervalReal))
        {
            StartCoroutine_Auto(bc.aiStateMashine());
            lastAutomaticMashineTime = Time.time;
        }
        if (!isAutomaticMode)
        {
            return;
        }
        // For example, with speedAttack 4 and Start at 2.0, a frame at 6.1 arms the bomb. Because
        // creatureCanAttackTime is never moved, turning automatic mode on after that moment arms
        // it on the very next frame.
        if (!(Time.time - creatureCanAttackTime <= GetComponent<s_CardParams>().speedAttack))
        {
            bombreadyEffect = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_NitroBombFlash"), new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.2f, gameObject.transform.position.z), Quaternion.identity);
            Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", bombreadyEffect }));
            // Turning automatic mode off stops the flash from being spawned again on later frames.
            isAutomaticMode = false;
            creatureCanAttack = true;
        }
    }

    /// <summary>
    /// Global._mobs maps a row string to a table of entries, each holding a "go" object. This
    /// returns the first live enemy in the trap's row whose forward or backward cell equals the
    /// trap's cell, or null if the row is missing or nothing matches. Hashtable order decides which
    /// one is returned when several match.
    /// </summary>
    public virtual GameObject getOnDistanceEnemyForDamaging()
    {
        if (Global._mobs.ContainsKey(GetComponent<s_CardParams>().row.ToString()))
        {
            object obj = Global._mobs[GetComponent<s_CardParams>().row.ToString()];
            if (!(obj is Hashtable))
            {
                obj = RuntimeServices.Coerce(obj, typeof(Hashtable));
            }
            Hashtable hashtable = (Hashtable)obj;
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(hashtable);
            while (enumerator.MoveNext())
            {
                DictionaryEntry dictionaryEntry = (DictionaryEntry)enumerator.Current;
                object obj2 = (dictionaryEntry.Value as Hashtable)["go"];
                if (!(obj2 is GameObject))
                {
                    obj2 = RuntimeServices.Coerce(obj2, typeof(GameObject));
                }
                GameObject target;
                target = (GameObject)obj2;
                UnityRuntimeServices.Update(enumerator, dictionaryEntry);
                int num = target.GetComponent<s_NpcParams>().cellForward;
                int num2 = target.GetComponent<s_NpcParams>().cellBackward;
                bool isDead = target.GetComponent<s_NpcParams>().isDead;
                if (!isDead && (num == GetComponent<s_CardParams>().cell || num2 == GetComponent<s_CardParams>().cell))
                {
                    return target;
                }
            }
        }
        return (GameObject)null;
    }

    public virtual IEnumerator s_AI_tower_NitrogenBomb_command_makeDamageForCurrentTarget()
    {
        // The card's death is reported before any of the delays below.
        Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard", GetComponent<s_CardParams>().label);
        thisMineHasLunched = true;
        // An "ozmonkey" target gets an extra 0.7 seconds before the attack timing.
        if (_aiCurrentTarget != null && _aiCurrentTarget.GetComponent<s_NpcParams>().label == "ozmonkey")
        {
            yield return new WaitForSeconds(0.7f);
        }
        // The wait is the gap between the value from setAnimation("attack") and 0.8. A value of
        // 1.0 waits 0.2 seconds, and 0.5 waits 0.3.
        yield return new WaitForSeconds(Mathf.Abs(GetComponent<s_CardAnimationDistribution>().setAnimation("attack") - 0.8f));
        GameObject spellBumGO = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_NitroExplosion"), new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.4f, gameObject.transform.position.z), Quaternion.identity);
        Global._playSound(spellBumGO, "trap_nitrogenbomb_explosion");
        Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", spellBumGO }));
        // A roll of 14.7 between the minimum and maximum is floored to 14, then passed through the
        // two global increases in this order.
        int num = Mathf.FloorToInt(UnityEngine.Random.Range(GetComponent<s_CardParams>().damage_MIN, GetComponent<s_CardParams>().damage_MAX));
        num = Global.increaseDamageForSpellCallToArms(num);
        num = Global.increaseDamageFromRadarTower(num);
        setDamageToNpcsUnderAttacked(num);
        yield return new WaitForSeconds(0.1f);
        // From here on, Update and aiStateMashine stop at their isDead checks.
        GetComponent<s_CardParams>().isDead = true;
        if (bombreadyEffect != null)
        {
            Global._p_FadeOutLight(0.25f, bombreadyEffect, 3f);
        }
        if (bombreadyEffect != null)
        {
            Global.TurnOffEmittersHierarchy(bombreadyEffect.transform);
        }
        if (bombreadyEffect != null)
        {
            Global.WaiterDestroyer(bombreadyEffect, 0.3f);
        }
        if (spellBumGO != null)
        {
            Global.TurnOffEmittersHierarchy(spellBumGO.transform);
        }
        if (spellBumGO != null)
        {
            Global.WaiterDestroyer(spellBumGO, 5);
        }
        if (spellBumGO != null)
        {
            Global._p_FadeOutLight(0.3f, spellBumGO, 5f);
        }
        yield return new WaitForSeconds(0.1f);
        UnityEngine.Object.Destroy(gameObject);
        // The trap's key is row and cell joined by an underscore, so row 2, cell 5 gives "2_5".
        Global._traps.Remove(RuntimeServices.op_Addition(RuntimeServices.op_Addition(GetComponent<s_CardParams>().row.ToString(), "_"), GetComponent<s_CardParams>().cell.ToString()));
    }

    /// <summary>
    /// Makes three passes over the row, for offsets -1, 0 and 1, so a trap on cell 5 hits cells 4,
    /// 5 and 6. hitTargets is keyed by GameObject.
    /// </summary>
    private void setDamageToNpcsUnderAttacked(int damage)
    {
        if (Global._mobs.ContainsKey(GetComponent<s_CardParams>().row.ToString()))
        {
            object obj = Global._mobs[GetComponent<s_CardParams>().row.ToString()];
            if (!(obj is Hashtable))
            {
                obj = RuntimeServices.Coerce(obj, typeof(Hashtable));
            }
            Hashtable hashtable = (Hashtable)obj;
            Hashtable hitTargets = new Hashtable();
            for (int i = -1; i <= 1; i++)
            {
                IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(hashtable);
                while (enumerator.MoveNext())
                {
                    DictionaryEntry dictionaryEntry = (DictionaryEntry)enumerator.Current;
                    object obj2 = (dictionaryEntry.Value as Hashtable)["go"];
                    if (!(obj2 is GameObject))
                    {
                        obj2 = RuntimeServices.Coerce(obj2, typeof(GameObject));
                    }
                    GameObject target;
                    target = (GameObject)obj2;
                    UnityRuntimeServices.Update(enumerator, dictionaryEntry);
                    int num = target.GetComponent<s_NpcParams>().cellForward;
                    int num2 = target.GetComponent<s_NpcParams>().cellBackward;
                    // An enemy counts as in a cell if either its forward or its backward edge lies
                    // there. An enemy that matches in two passes is hit and frozen only once.
                    if (!target.GetComponent<s_NpcParams>().isDead && !hitTargets.ContainsKey(target) && (num == GetComponent<s_CardParams>().cell + i || num2 == GetComponent<s_CardParams>().cell + i))
                    {
                        hitTargets[target] = true;
                        // The increase from paralysis goes into this enemy's own damage, so it
                        // does not carry over to enemies hit later in the same blast.
                        int targetDamage = Global.increaseDamageFromParalizing(target, damage);
                        bool flag = Global._calculateCritHit(GetComponent<s_CardParams>()._chanceForCritToHealthNpc, GetComponent<s_CardParams>()._chanceForCritToIllNpc, target.GetComponent<s_NpcParams>().life_CUR, target.GetComponent<s_NpcParams>().life_MAX);
                        target.GetComponent<s_NpcParams>().life_CUR = target.GetComponent<s_NpcParams>().life_CUR - targetDamage;
                        GameObject gameObject = Global.globalBus;
                        string message = "c_GameController_NpcClassDistribution_command_SPELL_spellfreezing";
                        // The message carries two arguments: a hash with the freeze duration, then
                        // the enemy it applies to.
                        object[] array = new object[2];
                        object[] args = array;
                        int num3 = 0;
                        Boo.Lang.Hash hash = new Boo.Lang.Hash();
                        hash.Add("duration", freeztime.ToString());
                        args[num3] = hash;
                        array[1] = target;
                        gameObject.SendMessage(message, new UnityScript.Lang.Array(array));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Does nothing if the card is already dead. An armed bomb explodes normally, with damage.
    /// </summary>
    public virtual void s_AI_tower_NitrogenBomb_command_BrakeBuilding()
    {
        if (!GetComponent<s_CardParams>().isDead)
        {
            if (creatureCanAttack)
            {
                creatureCanAttack = false;
                StartCoroutine_Auto(s_AI_tower_NitrogenBomb_command_makeDamageForCurrentTarget());
            }
            else
            {
                // When not armed, the trap reports its death, marks itself dead and removes itself
                // and its Global._traps key at once, with no blast.
                Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard", GetComponent<s_CardParams>().label);
                GetComponent<s_CardParams>().isDead = true;
                UnityEngine.Object.Destroy(gameObject);
                Global._traps.Remove(RuntimeServices.op_Addition(RuntimeServices.op_Addition(GetComponent<s_CardParams>().row.ToString(), "_"), GetComponent<s_CardParams>().cell.ToString()));
            }
        }
    }

    public virtual void Main()
    {
    }
}
