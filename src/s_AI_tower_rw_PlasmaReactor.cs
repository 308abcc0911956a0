/*
 * Runs a one-shot trap card. On Start it plays a work sound and spawns a flash effect. Once
 * speedAttack seconds have passed, Update launches the explosion coroutine a single time. The
 * coroutine reports the card's death and waits on the attack animation, then spawns the explosion
 * and sends a paralysis spell for each living mob on the field that is not in madness. Finally it
 * fades both effects and removes the trap from Global._traps. Both effects are also handed to the
 * destroy controller's "newbattleeffects" group.
 */
using UnityEngine;
using System.Collections;




[System.Serializable]
public class s_AI_tower_rw_PlasmaReactor : MonoBehaviour
{
	/// <summary>
	/// Time the trap was placed; the explosion delay is measured from here against
	/// s_CardParams.speedAttack.
	/// </summary>
	private float creatureCanAttackTime;
	/// <summary>
	/// Set inside the coroutine before its first yield, so it is already true when the Update call
	/// that started it returns, and no second explosion is started.
	/// </summary>
	private bool isStartAttack;
	public float paralysistime;
	public GameObject bombreadyEffect;
		
	//***********************************************************************
	public s_AI_tower_rw_PlasmaReactor()
	{
		// Seconds of paralysis given to each mob; it is sent as a string in the spell hash.
		paralysistime = 5f;
		
	}
		
	//***********************************************************************
	public virtual void Start()
	{
		creatureCanAttackTime = Time.time;
		Global._playSound(gameObject, "trap_plasmareactor_work");
		bombreadyEffect = ((GameObject)Object.Instantiate(Global.gass.Load("effs_PlasmaReactorFlash"), gameObject.transform.position, Quaternion.identity));
		// Registers the flash with the destroy controller group alongside other battle effects;
		// the explosion coroutine also fades it out at the end.
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[]{ "newbattleeffects", bombreadyEffect }));
	}
		
	//***********************************************************************
	public virtual void s_AI_tower_PlasmaReactor_command_BeginBeAutomaticBoy()
	{
	}
		
	//***********************************************************************
	public virtual void s_AI_tower_PlasmaReactor_command_StopBeAutomaticBoy()
	{
	}
		
	//***********************************************************************
	public virtual void Update()
	{
		if (isStartAttack)
			{
			return;
			}
		

		// Strict comparison: with speedAttack 3 and placement at time 10, the trap fires on the
		// first frame after time 13.
		if (Time.time - creatureCanAttackTime <= GetComponent<s_CardParams>().speedAttack)
			{
			return;
			}
		

		while (Global._tutorial_battle_stop)
			{
			return;
			}
		

		StartCoroutine_Auto(s_AI_tower_PlasmaReactor_command_wideExplosion());
	}
		
	//***********************************************************************
	private IEnumerator s_AI_tower_PlasmaReactor_command_wideExplosion()
	{
		Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard", GetComponent<s_CardParams>().label);
		isStartAttack = true;
		// Waits the gap between the value setAnimation("attack") returns and 0.8 s. Abs keeps it
		// non-negative, so 0.5 gives 0.3 s and 1.2 gives 0.4 s.
		yield return new WaitForSeconds(Mathf.Abs(GetComponent<s_CardAnimationDistribution>().setAnimation("attack") - 0.8f));
		
		GameObject spellBumGO = ((GameObject)Object.Instantiate(Global.gass.Load("spells_PlasmaExplosion"), new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.4f, gameObject.transform.position.z), Quaternion.identity));
		
		Global._playSound(spellBumGO, "trap_plasmareactor_explosion");
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[]{ "newbattleeffects", spellBumGO }));
		// Paralysis goes out right after the explosion object is spawned, before the card is
		// marked dead.
		setDamageToNpcsUnderAttacked();
			
		yield return new WaitForSeconds(0.1f);
		GetComponent<s_CardParams>().isDead = true;
		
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
			Global._p_FadeOutLight(0.1f, spellBumGO, 5);
			}
		

		yield return new WaitForSeconds(0.1f);
		
		if (bombreadyEffect != null)
			{
			Global.TurnOffEmittersHierarchy(bombreadyEffect.transform);
			}
		

		if (bombreadyEffect != null)
			{
			Global.WaiterDestroyer(bombreadyEffect, 2);
			}
		

		if (bombreadyEffect != null)
			{
			Global._p_FadeOutLight(0.3f, bombreadyEffect, 3);
			}
		

		// Destroy takes effect at the end of the frame, so the next line can still read this
		// card's row and cell. The key has the form row_cell, e.g. row 2 and cell 3 give "2_3".
		Object.Destroy(gameObject);
		Global._traps.Remove(GetComponent<s_CardParams>().row + "_" + GetComponent<s_CardParams>().cell);
	}
		
	//***********************************************************************
	private void  setDamageToNpcsUnderAttacked()
	{
		// Global._mobs holds one table per group, and each entry in it is a table whose "go" is
		// the mob object; every mob in every group is visited.
		foreach (DictionaryEntry de in Global._mobs)
			{
			Hashtable dd = (Hashtable)de.Value;
			
			foreach (DictionaryEntry de2 in dd){
				GameObject current = ((GameObject)(((Hashtable)de2.Value)["go"]));
				bool isDead = current.GetComponent<s_NpcParams>().isDead;
				bool isMadness = current.GetComponent<s_NpcParams>().isMadness;
				int cell = current.GetComponent<s_NpcParams>().cellForward;
				// Only mobs with cellForward 0 or more that are neither dead nor in madness are
				// paralysed.
				if ((cell > -1 & !isDead & !isMadness))
					{
					Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_SPELL_spellparalizing", new UnityScript.Lang.Array(new object[]{ new Boo.Lang.Hash { { "duration", paralysistime.ToString() } }, current }));
					}
				
			}
			}
		
	}
		
	//***********************************************************************
	public virtual void s_AI_tower_PlasmaReactor_command_BrakeBuilding()
	{
		// Forces life to -10 unless the card is already dead. When isPaling is set, the card in
		// palingGO is pushed to -10 as well.
		if (!GetComponent<s_CardParams>().isDead)
			{
			if (GetComponent<s_CardParams>().isPaling)
				{
				GetComponent<s_CardParams>().palingGO.GetComponent<s_CardParams>().life_CUR = -10;
				GetComponent<s_CardParams>().life_CUR = -10;
				}
			else
				{
				GetComponent<s_CardParams>().life_CUR = -10;
				}
			}
		
	}
		
	//***********************************************************************
	public virtual void Main()
	{
	}
		
}
