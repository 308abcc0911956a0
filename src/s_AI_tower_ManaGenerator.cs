/*
 * A Unity tower component that, while in automatic mode and alive, periodically adds a mana entry
 * to a shared global table and watches its own health. Update drives three timers: the automatic
 * interval calls aiStateMashine, which starts mana production only when the cooldown flag is set;
 * the cooldown is set again after speedAttack seconds; and health is polled every 0.1 s. The tower
 * is registered in Global._towers under the key "row_cell", which both death paths remove.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class s_AI_tower_ManaGenerator : MonoBehaviour
{
	/// <summary>
	/// Cooldown flag: it is cleared when mana production starts and set again by Update once
	/// speedAttack seconds pass. It starts true, so the first interval tick produces at once.
	/// </summary>
	public bool creatureCanAttack = true;

	private float creatureCanAttackTime;

	public float automaticMashineIntervalMin = 0.5f;

	public float automaticMashineIntervalMax = 0.5f;

	private bool isAutomaticMode;

	private float lastAutomaticMashineTime;

	/// <summary>
	/// This is drawn from the min/max range. With both defaults at 0.5 it is always 0.5.
	/// </summary>
	private float automaticMashineIntervalReal;

	private float deathCheckTime;

	private float lastIdleMusikTime;

	private GameObject someFX_spellmagicbarrier;

	private GameObject someFX_spellcalltoarms;

	public virtual void Start()
	{
		creatureCanAttackTime = Time.time;
		deathCheckTime = Time.time;
	}

	public virtual void s_AI_tower_ManaGenerator_command_BeginBeAutomaticBoy()
	{
		automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
		isAutomaticMode = true;
		// Resetting the timestamp means the first production comes one full interval after this
		// command, not on the next frame.
		lastAutomaticMashineTime = Time.time;
	}

	public virtual void s_AI_tower_ManaGenerator_command_StopBeAutomaticBoy()
	{
		isAutomaticMode = false;
		lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// This runs on each interval tick. If the cooldown is still running, the tick produces nothing
	/// but still re-rolls the interval.
	/// </summary>
	private void aiStateMashine()
	{
		if (creatureCanAttack)
		{
			creatureCanAttack = false;
			StartCoroutine(s_AITowerController_command_createMana());
			creatureCanAttackTime = Time.time;
		}
		automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
		lastAutomaticMashineTime = Time.time;
	}

	public virtual void Update()
	{
		// getToDeath sets isDead at once, so this early return also keeps later frames from
		// starting a second death coroutine.
		if (!isAutomaticMode || ((s_CardParams)GetComponent(typeof(s_CardParams))).isDead)
		{
			return;
		}
		// The comparison is strict. For example, with an interval of 0.5 and a last tick at 10.0,
		// the tick fires on the first frame after 10.5.
		if (!(Time.time - lastAutomaticMashineTime <= automaticMashineIntervalReal))
		{
			aiStateMashine();
			lastAutomaticMashineTime = Time.time;
		}
		if (!(Time.time - creatureCanAttackTime <= ((s_CardParams)GetComponent(typeof(s_CardParams))).speedAttack))
		{
			creatureCanAttack = true;
			creatureCanAttackTime = Time.time;
		}
		if (!(Time.time - deathCheckTime <= 0.1f))
		{
			if (((s_CardParams)GetComponent(typeof(s_CardParams))).life_CUR <= 0)
			{
				StartCoroutine(getToDeath());
			}
			deathCheckTime = Time.time;
		}
		if (!(Time.time - lastIdleMusikTime <= (float)15))
		{
			lastIdleMusikTime = Time.time;
		}
	}

	public virtual void s_AI_tower_ManaGenerator_command_GotMonkey()
	{
		((s_CardParams)GetComponent(typeof(s_CardParams))).isDead = true;
		// The tower is marked dead and unregistered without being destroyed, and Update then goes
		// idle.
		Global._towers.Remove(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((s_CardParams)GetComponent(typeof(s_CardParams))).row.ToString(), "_"), ((s_CardParams)GetComponent(typeof(s_CardParams))).cell.ToString()));
	}

	private IEnumerator getToDeath()
	{
		((s_CardParams)GetComponent(typeof(s_CardParams))).isDead = true;
		Global._playSound(gameObject, "tower_destruction");
		UnityEngine.Object.Instantiate(Global.gass.Load("spells_towers_destroy"), new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), Quaternion.identity);
		// setAnimation returns a duration, so the coroutine waits out the death animation and then
		// 0.2 s more.
		yield return new WaitForSeconds(((s_CardAnimationDistribution)GetComponent(typeof(s_CardAnimationDistribution))).setAnimation("death"));
		yield return new WaitForSeconds(0.2f);
		UnityEngine.Object.Destroy(gameObject);
		// Unity defers Destroy until after the current update loop, so GetComponent still resolves
		// here.
		Global._towers.Remove(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((s_CardParams)GetComponent(typeof(s_CardParams))).row.ToString(), "_"), ((s_CardParams)GetComponent(typeof(s_CardParams))).cell.ToString()));
	}

	private IEnumerator s_AITowerController_command_createMana()
	{
		// The wait is the attack animation's length minus 0.8 s, so the mana appears before the
		// animation finishes.
		yield return new WaitForSeconds(((s_CardAnimationDistribution)GetComponent(typeof(s_CardAnimationDistribution))).setAnimation("attack") - 0.8f);
		int damage = Mathf.FloorToInt(UnityEngine.Random.Range(((s_CardParams)GetComponent(typeof(s_CardParams))).damage_MIN, ((s_CardParams)GetComponent(typeof(s_CardParams))).damage_MAX));
		// Names take the form mana_NNNN_NNNN, where each integer Range gives 1111 to 9998.
		// Hashtable.Add throws if that name is already present.
		string manaName = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("mana_", UnityEngine.Random.Range(1111, 9999).ToString()), "_"), UnityEngine.Random.Range(1111, 9999).ToString());
		Hashtable z = Global._managenerator_manaproduct;
		Hash hash = new Hash();
		hash["pos"] = gameObject.transform.position;
		hash["value"] = damage.ToString();
		hash["isExists"] = true;
		hash["xshift"] = 0;
		hash["yshift"] = 0;
		hash["up"] = true;
		hash["mrow"] = ((s_CardParams)GetComponent(typeof(s_CardParams))).row.ToString();
		hash["animnum"] = "begin";
		hash["animvector"] = default(Vector2);
		hash["fade"] = 0f;
		hash["fadein"] = true;
		hash["fadeout"] = false;
		hash["xshiftdestination"] = UnityEngine.Random.Range(-50, 50);
		// The entry is copied into a new Hashtable and then announced on the global bus by name.
		z.Add(manaName, new Hashtable(hash));
		Global.globalBus.SendMessage("c_UpdateController_command_setManaBubbleOnTimer", manaName);
	}

	public virtual void s_AI_tower_ManaGenerator_SPELL_spellmagicalbarrier()
	{
		// The barrier effect spawns at the tower. It is added to the "newbattle" destroy group and
		// also pushed onto the shared barrier list.
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_spellmagicalbarrier"), transform.position, Quaternion.identity);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array("newbattle", gameObject));
		Global._commonSpellMagicbarrierEffs.Push(gameObject);
	}

	public virtual void s_AI_tower_ManaGenerator_SPELL_spellcalltoarms()
	{
	}

	public virtual void s_AI_tower_ManaGenerator_command_BrakeBuilding()
	{
		// This does nothing on an already dead tower.
		if (!((s_CardParams)GetComponent(typeof(s_CardParams))).isDead)
		{
			// A paling tower also sets its linked paling object's life to -10, so the 0.1 s health
			// checks destroy both.
			if (((s_CardParams)GetComponent(typeof(s_CardParams))).isPaling)
			{
				((s_CardParams)((s_CardParams)GetComponent(typeof(s_CardParams))).palingGO.GetComponent(typeof(s_CardParams))).life_CUR = -10;
				((s_CardParams)GetComponent(typeof(s_CardParams))).life_CUR = -10;
			}
			else
			{
				((s_CardParams)GetComponent(typeof(s_CardParams))).life_CUR = -10;
			}
		}
	}

	public virtual void Main()
	{
	}
}
