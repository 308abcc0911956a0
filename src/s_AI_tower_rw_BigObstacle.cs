/*
 * Watches this obstacle's s_CardParams health, checking at most every 0.1 seconds, and starts a
 * death coroutine once life is zero or below. The coroutine reports the death on the global bus,
 * marks the card dead, plays sound and a destruction effect, waits for the death animation, and
 * then drops the obstacle's "row_cell" key from Global._towers. The brake command forces this path
 * by setting life to -10.
 */
using System;
using UnityScript.Lang;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class s_AI_tower_rw_BigObstacle : MonoBehaviour
{
    private float deathCheckTime;
    public virtual void Start()
    {
        deathCheckTime = Time.time;
    }
    public virtual void s_AI_tower_BigObstacle_command_BeginBeAutomaticBoy()
    {
    }
    public virtual void s_AI_tower_BigObstacle_command_StopBeAutomaticBoy()
    {
    }
    public virtual void Update()
    {
        // isDead is set before the coroutine's first yield, so this stops a second death coroutine
        // from starting.
        if(((s_CardParams)this.GetComponent(typeof(s_CardParams))).isDead)
            return;
        // Throttle: starting at 5.0, the next health check runs at the first frame past 5.1.
        if(Time.time - deathCheckTime <= 0.1f)
            return;
        if(((s_CardParams)this.GetComponent(typeof(s_CardParams))).life_CUR <= 0)
            StartCoroutine(getToDeath());
        deathCheckTime = Time.time;
    }
    private IEnumerator getToDeath()
    {
        Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard", ((s_CardParams)this.GetComponent(typeof(s_CardParams))).label);
        ((s_CardParams)this.GetComponent(typeof(s_CardParams))).isDead = true;
        Global._playSound(this.gameObject, "tower_destruction");
        var spellDeathGO = (GameObject)Instantiate(Global.gass.Load("spells_towers_destroy"), new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z), Quaternion.identity);
        // Waits for the length that setAnimation returns plus one second, so 1.5 gives 2.5
        // seconds.
        yield return new WaitForSeconds(((s_CardAnimationNoBone)this.GetComponent(typeof(s_CardAnimationNoBone))).setAnimation("death") + 1f);
        Global.AnimationDeathWaiterDestroyer(this.gameObject, 2);
        if(spellDeathGO != null)
            Destroy(spellDeathGO);
        // With row 2 and cell 3 the key is "2_3".
        Global._towers.Remove("" + ((s_CardParams)this.GetComponent(typeof(s_CardParams))).row + "_" + ((s_CardParams)this.GetComponent(typeof(s_CardParams))).cell);
    }
    public virtual void s_AI_tower_BigObstacle_SPELL_spellmagicalbarrier()
    {
        	var spellBarrier = (GameObject) Instantiate (Global.gass.Load ("spells_spellmagicalbarrier"), this.transform.position, Quaternion.identity);
        Global._commonSpellMagicbarrierEffs.Push(spellBarrier);
    }
    public virtual void s_AI_tower_BigObstacle_command_BrakeBuilding()
    {
        if(!((s_CardParams)this.GetComponent(typeof(s_CardParams))).isDead)
        {
            // A paling obstacle also sets its linked palingGO's life to -10, so both die on their
            // next checks.
            if(((s_CardParams)this.GetComponent(typeof(s_CardParams))).isPaling)
            {
                ((s_CardParams)((s_CardParams)this.GetComponent(typeof(s_CardParams))).palingGO.GetComponent(typeof(s_CardParams))).life_CUR = -10;
                ((s_CardParams)this.GetComponent(typeof(s_CardParams))).life_CUR = -10;
            }
            else
                ((s_CardParams)this.GetComponent(typeof(s_CardParams))).life_CUR = -10;
        }
    }
    public virtual void Main()
    {
    }
}
