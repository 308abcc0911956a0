/*
 * A bomb trap that explodes once, after its attack interval has passed since Start. The explosion
 * plays a sound and the attack animation, spawns a fireball effect and registers it for cleanup,
 * and deals random damage to mobs in its own row and the two neighbouring rows within one cell. It
 * then marks itself dead, turns off and schedules removal of the effect, destroys itself and drops
 * its entry from Global._traps. Update only starts the coroutine, and isStartAttack keeps it from
 * starting twice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class s_AI_tower_Bomb : MonoBehaviour
{
	/// <summary>
	/// Set in Start; Update measures elapsed time from this against speedAttack.
	/// </summary>
	private float creatureCanAttackTime;

	private bool isStartAttack;

	public virtual void Start()
	{
		creatureCanAttackTime = Time.time;
	}

	public virtual void Update()
	{
		// The coroutine sets this flag first, so later frames return here instead of starting a
		// second explosion.
		if (isStartAttack)
		{
			return;
		}
		// The check is strictly greater than. If Start ran at 2.0s with speedAttack 3, the
		// explosion starts on the first frame after 5.0s.
		if (Time.time - creatureCanAttackTime <= GetComponent<s_CardParams>().speedAttack)
		{
			return;
		}
		StartCoroutine(s_AI_tower_Bomb_command_wideExplosion());
	}

	private IEnumerator s_AI_tower_Bomb_command_wideExplosion()
	{
		isStartAttack = true;
		Global._playSound(gameObject, "sound_obj_traps_bomb_hit");
		// The wait is the distance between the value setAnimation returns and 0.8s. A return of
		// 1.0 gives 0.2s, and 0.5 gives 0.3s.
		yield return new WaitForSeconds(Mathf.Abs(GetComponent<s_CardAnimationDistribution>().setAnimation("attack") - 0.8f));
		GameObject spellBumGO = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_spellfireball_exp"), new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.4f, gameObject.transform.position.z), Quaternion.identity);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[]
		{
			"newbattleeffects",
			spellBumGO
		}));
		// The random value is floored, so fractional rolls round down.
		int damage = Mathf.FloorToInt(UnityEngine.Random.Range(GetComponent<s_CardParams>().damage_MIN, GetComponent<s_CardParams>().damage_MAX));
		setDamageToNpcsUnderAttacked(damage);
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
		yield return new WaitForSeconds(0.1f);
		UnityEngine.Object.Destroy(gameObject);
		// Destroy is deferred to the end of the frame, so GetComponent still works here. The
		// removed key is row and cell joined by an underscore, e.g. "2_5".
		Global._traps.Remove(GetComponent<s_CardParams>().row + "_" + GetComponent<s_CardParams>().cell);
	}

	private void setDamageToNpcsUnderAttacked(int damage)
	{
		object obj;
		// Covers rows at offsets -1, 0 and +1 from the bomb's row. Rows with no entry in
		// Global._mobs are skipped.
		for (int row = -1; row <= 1; row++)
		{
			if (!Global._mobs.ContainsKey((GetComponent<s_CardParams>().row + row).ToString()))
			{
				continue;
			}
			obj = Global._mobs[(GetComponent<s_CardParams>().row + row).ToString()];
			if (!(obj is Hashtable))
			{
				obj = RuntimeServices.Coerce(obj, typeof(Hashtable));
			}
			Hashtable rowList = (Hashtable)obj;
			// Each mob in the row is re-checked for every cell offset, but a mob is hit at most
			// once per explosion even when its forward and backward cells match different offsets.
			HashSet<GameObject> hitNpcs = new HashSet<GameObject>();
			for (int i = -1; i <= 1; i++)
			{
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(rowList);
				while (enumerator.MoveNext())
				{
					DictionaryEntry de = (DictionaryEntry)enumerator.Current;
					object obj2 = (de.Value as Hashtable)["go"];
					if (!(obj2 is GameObject))
					{
						obj2 = RuntimeServices.Coerce(obj2, typeof(GameObject));
					}
					GameObject currentNpcGO = (GameObject)obj2;
					UnityRuntimeServices.Update(enumerator, de);
					int forwardCell = currentNpcGO.GetComponent<s_NpcParams>().cellForward;
					int backWardCell = currentNpcGO.GetComponent<s_NpcParams>().cellBackward;
					bool isDead = currentNpcGO.GetComponent<s_NpcParams>().isDead;
					bool isOzMonkey = currentNpcGO.GetComponent<s_NpcParams>().label == "ozmonkey";
					bool isDwarf = currentNpcGO.GetComponent<s_NpcParams>().label == "dwarf";
					bool dwarfOnTheGround = false;
					if (isDwarf && currentNpcGO.GetComponent<s_AI_npc_Dwarf>()._isDwarfOnTheGround)
					{
						dwarfOnTheGround = true;
					}
					// The check skips dead mobs, ozmonkeys, dwarves not on the ground, and mobs
					// whose forward and backward cells both differ from the bomb's cell plus i.
					if (!(!isDwarf || (isDwarf && dwarfOnTheGround)) || isDead || isOzMonkey || (forwardCell != GetComponent<s_CardParams>().cell + i && backWardCell != GetComponent<s_CardParams>().cell + i))
					{
						continue;
					}
					if (!hitNpcs.Add(currentNpcGO))
					{
						continue;
					}
					bool isCritHit = Global._calculateCritHit(GetComponent<s_CardParams>()._chanceForCritToHealthNpc, GetComponent<s_CardParams>()._chanceForCritToIllNpc, currentNpcGO.GetComponent<s_NpcParams>().life_CUR, currentNpcGO.GetComponent<s_NpcParams>().life_MAX);
					// Full damage applies only in the bomb's own row with a cell on the bomb's
					// cell. Every other hit takes half, floored, so 7 becomes 3.
					if (row == 0 && (forwardCell == GetComponent<s_CardParams>().cell || backWardCell == GetComponent<s_CardParams>().cell))
					{
						currentNpcGO.GetComponent<s_NpcParams>().life_CUR = currentNpcGO.GetComponent<s_NpcParams>().life_CUR - damage;
					}
					else
					{
						currentNpcGO.GetComponent<s_NpcParams>().life_CUR = currentNpcGO.GetComponent<s_NpcParams>().life_CUR - Mathf.FloorToInt((float)damage / 2f);
					}
					// The crit result is used only in this strike message.
					Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", new Array(new object[]
					{
						isCritHit,
						currentNpcGO
					}));
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
