/*
 * Drives a mine trap card on a row and cell battle grid. Update runs aiStateMashine at a random
 * interval, and that coroutine looks in Global._mobs for a live NPC on this trap's cell. While
 * automatic mode is on and the card's speedAttack has passed since Start, Update arms the trap by
 * stretching its two line renderers and setting creatureCanAttack. When an armed trap finds a
 * target, or BrakeBuilding is called on it, it runs makeDamageForCurrentTarget: it reports its
 * death, explodes, damages NPCs up to one cell away, then destroys itself and removes its key from
 * Global._traps. Both trigger paths clear creatureCanAttack before they start, so while it stays
 * false the other path skips detonation.
 */
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class s_AI_tower_rw_MineStretching : MonoBehaviour
{
	/// <summary>
	/// Arming flag. Update sets it, and the two trigger paths check and clear it. It starts false,
	/// so the trap can't detonate until Update arms it.
	/// </summary>
	public bool creatureCanAttack;
	/// <summary>
	/// Set only in Start, so arming happens once speedAttack seconds have passed since Start, not
	/// since automatic mode began.
	/// </summary>
	private float creatureCanAttackTime;
	public float automaticMashineIntervalMin;
	public float automaticMashineIntervalMax;
	private bool isAutomaticMode;
	private float lastAutomaticMashineTime;
	/// <summary>
	/// Starts at 0, so the first Update with Time.time above 0 runs a scan right away.
	/// </summary>
	private float automaticMashineIntervalReal;
	private GameObject _aiCurrentTarget;
	private GameObject someLine1;
	private GameObject someLine2;
	public string _monkeyName;
	public bool thisMineHasLunched;
	public s_AI_tower_rw_MineStretching()
	{
		// Min and max are equal, so the scan interval stays at 0.5 seconds unless these are
		// changed. Random.Range with floats can return either bound.
		automaticMashineIntervalMin = 0.5f;
		automaticMashineIntervalMax = 0.5f;
		_monkeyName = string.Empty;
	}

	public virtual void Start()
	{
		creatureCanAttackTime = Time.time;
		// Both child paths must exist, or Find returns null and the .gameObject access throws.
		someLine1 = ((Component)((Component)this).gameObject.transform.Find("a_idle/mesh/some/lined")).gameObject;
		someLine2 = ((Component)((Component)this).gameObject.transform.Find("a_idle/mesh/some/linet")).gameObject;
		((LineRenderer)(object)someLine1.GetComponent(typeof(LineRenderer))).SetPosition(0, new Vector3((float)0, 0.8f, -2.65f));
		((LineRenderer)(object)someLine1.GetComponent(typeof(LineRenderer))).SetPosition(1, new Vector3((float)0, 0.8f, -2.65f));
		((LineRenderer)(object)someLine2.GetComponent(typeof(LineRenderer))).SetPosition(0, new Vector3((float)0, 1.21f, -2.65f));
		((LineRenderer)(object)someLine2.GetComponent(typeof(LineRenderer))).SetPosition(1, new Vector3((float)0, 1.21f, -2.65f));
	}

	/// <summary>
	/// Rolls a new interval and restarts the scan timer. Arming itself happens later in Update.
	/// </summary>
	public virtual void s_AI_tower_MineStretching_command_BeginBeAutomaticBoy()
	{
		automaticMashineIntervalReal = Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
		isAutomaticMode = true;
		lastAutomaticMashineTime = Time.time;
	}

	public virtual void s_AI_tower_MineStretching_command_StopBeAutomaticBoy()
	{
		isAutomaticMode = false;
		lastAutomaticMashineTime = Time.time;
	}

	private IEnumerator aiStateMashine()
	{
		// Update already returns early while this flag is set, so this loop normally finishes at
		// once and the whole coroutine runs inside the StartCoroutine call.
		while (Global._tutorial_battle_stop)
			yield return null;
		if (((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams))).isDead)
		{
			yield break;
		}
		_aiCurrentTarget = getOnDistanceEnemyForDamaging();
		// All three conditions must hold: the target is alive, it is not in madness, and the trap
		// is armed. If no target is found, nothing happens until the next scan.
		if (_aiCurrentTarget != null && !((s_NpcParams)(object)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).isDead && !((s_NpcParams)(object)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).isMadness && creatureCanAttack)
		{
			creatureCanAttack = false;
			StartCoroutine_Auto(s_AI_tower_MineStretching_command_makeDamageForCurrentTarget());
		}
		// Rolls a fresh interval for the next scan. Update then resets the timer again right after
		// StartCoroutine returns.
		automaticMashineIntervalReal = Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
		lastAutomaticMashineTime = Time.time;
	}

	public virtual void Update()
	{
		if (Global._tutorial_battle_stop)
		{
			return;
		}
		if (((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams))).isDead)
		{
			return;
		}
		// Scans once more than automaticMashineIntervalReal seconds have passed. Example: last
		// scan at 3.0 with a 0.5 interval, so the next scan comes on the first frame after 3.5.
		if (!(Time.time - lastAutomaticMashineTime <= automaticMashineIntervalReal))
		{
			StartCoroutine(aiStateMashine());
			lastAutomaticMashineTime = Time.time;
		}
		if (!isAutomaticMode)
		{
			return;
		}
		if (!(Time.time - creatureCanAttackTime <= ((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams))).speedAttack))
		{
			// Arming runs once. Clearing isAutomaticMode stops this block from running again. The
			// far endpoints move from z -2.65 to 2.65, so each line spans the trap.
			isAutomaticMode = false;
			((LineRenderer)(object)someLine1.GetComponent(typeof(LineRenderer))).SetPosition(0, new Vector3((float)0, 0.8f, -2.65f));
			((LineRenderer)(object)someLine1.GetComponent(typeof(LineRenderer))).SetPosition(1, new Vector3((float)0, 0.8f, 2.65f));
			((LineRenderer)(object)someLine2.GetComponent(typeof(LineRenderer))).SetPosition(0, new Vector3((float)0, 1.21f, -2.65f));
			((LineRenderer)(object)someLine2.GetComponent(typeof(LineRenderer))).SetPosition(1, new Vector3((float)0, 1.21f, 2.65f));
			creatureCanAttack = true;
		}
	}

	/// <summary>
	/// Returns the first live NPC in this card's row whose forward or backward cell equals this
	/// card's cell, or null. Hashtable order is unspecified, so with several matches any one of
	/// them may be returned.
	/// </summary>
	public virtual GameObject getOnDistanceEnemyForDamaging()
	{
		if (Global._mobs.ContainsKey((object)((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams))).row.ToString()))
		{
			Hashtable npcsPlacing;
			// Each row value is a Hashtable whose entries are Hashtables holding the NPC
			// GameObject under "go".
			npcsPlacing = (Hashtable)(object)Global._mobs[(object)((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams))).row.ToString()];
			foreach (DictionaryEntry i in npcsPlacing)
			{
				GameObject obj;
				obj = (GameObject)(object)((Hashtable)i.Value)[(object)"go"];
				int cellForward;
				cellForward = ((s_NpcParams)(object)obj.GetComponent(typeof(s_NpcParams))).cellForward;
				int cellBackward;
				cellBackward = ((s_NpcParams)(object)obj.GetComponent(typeof(s_NpcParams))).cellBackward;
				bool isDead;
				isDead = ((s_NpcParams)(object)obj.GetComponent(typeof(s_NpcParams))).isDead;
				bool isMonkey;
				isMonkey = ((s_NpcParams)(object)obj.GetComponent(typeof(s_NpcParams))).label == "ozmonkey";
				if (!isDead)
				{
					if (cellForward == ((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams))).cell || cellBackward == ((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams))).cell)
					{
						return obj;
					}
				}
			}
		}
		return null;
	}

	public virtual IEnumerator s_AI_tower_MineStretching_command_makeDamageForCurrentTarget()
	{
		// Reports the card's death at the start, before the explosion happens.
		Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard", (object)((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams))).label);
		thisMineHasLunched = true;
		if (_aiCurrentTarget != null && ((s_NpcParams)(object)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).label == "ozmonkey")
		{
			// If the target's label is "ozmonkey", the explosion waits an extra 0.7 seconds.
			yield return new WaitForSeconds(0.7f);
		}
		// Waits for the absolute difference between setAnimation's result and 0.8. Example: a
		// result of 1.0 gives a 0.2 second wait, and 0.5 gives 0.3.
		yield return new WaitForSeconds(Mathf.Abs(((s_CardAnimationDistribution)(object)((Component)this).GetComponent(typeof(s_CardAnimationDistribution))).setAnimation("attack") - 0.8f));
		GameObject spellBumGO;
		// The effect spawns 0.4 units above the trap.
		spellBumGO = (GameObject)(object)Object.Instantiate(Global.gass.Load("effs_BombExplosion"), new Vector3(((Component)this).gameObject.transform.position.x, ((Component)this).gameObject.transform.position.y + 0.4f, ((Component)this).gameObject.transform.position.z), Quaternion.identity);
		Global._playSound(spellBumGO, "trap_minestretching_explosion");
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", (object)new UnityScript.Lang.Array(new object[]
		{
			"newbattleeffects",
			spellBumGO
		}));
		if (spellBumGO != null)
		{
			Global._p_FadeOutLight(0.3f, spellBumGO, 5f);
		}
		int damage;
		// The random roll is floored. Example: 12.7 becomes 12, and then the two global modifiers
		// adjust it.
		damage = Mathf.FloorToInt(Random.Range(((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams))).damage_MIN, ((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams))).damage_MAX));
		damage = Global.increaseDamageForSpellCallToArms(damage);
		damage = Global.increaseDamageFromRadarTower(damage);
		setDamageToNpcsUnderAttacked(damage);
		yield return new WaitForSeconds(0.1f);
		((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams))).isDead = true;
		yield return new WaitForSeconds(0.1f);
		// Destroy takes effect at the end of the frame, so the GetComponent calls on the next line
		// still work.
		Object.Destroy((Object)((Component)this).gameObject);
		// Trap keys use the form row_cell. Example: row 2, cell 5 gives "2_5".
		Global._traps.Remove((object)RuntimeServices.op_Addition(RuntimeServices.op_Addition(((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams))).row.ToString(), "_"), ((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams))).cell.ToString()));
		yield return new WaitForSeconds(1);
		if (spellBumGO != null)
		{
			Global.TurnOffEmittersHierarchy(spellBumGO.transform);
		}
		if (spellBumGO != null)
		{
			Global.WaiterDestroyer(spellBumGO, 5);
		}
	}

	/// <summary>
	/// Hits live NPCs in this row whose forward or backward cell is within one of the trap's cell.
	/// An "ozmonkey" NPC is hit only if its object name equals _monkeyName.
	/// </summary>
	private void setDamageToNpcsUnderAttacked(int damage)
	{
		if (Global._mobs.ContainsKey((object)((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams))).row.ToString()))
		{
			Hashtable npcsPlacing;
			npcsPlacing = (Hashtable)(object)Global._mobs[(object)((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams))).row.ToString()];
			List<GameObject> hitObjs = new List<GameObject>();
			// k goes from -1 to 1, which covers the cells cell-1, cell and cell+1.
			for (int k = -1; k <= 1; k++)
			{
				foreach (DictionaryEntry i in npcsPlacing)
				{
					GameObject obj;
					obj = (GameObject)(object)((Hashtable)i.Value)[(object)"go"];
					int cellForward;
					cellForward = ((s_NpcParams)(object)obj.GetComponent(typeof(s_NpcParams))).cellForward;
					int cellBackward;
					cellBackward = ((s_NpcParams)(object)obj.GetComponent(typeof(s_NpcParams))).cellBackward;
					bool isDead;
					isDead = ((s_NpcParams)(object)obj.GetComponent(typeof(s_NpcParams))).isDead;
					bool isMonkey;
					isMonkey = ((s_NpcParams)(object)obj.GetComponent(typeof(s_NpcParams))).label == "ozmonkey";
					if (!isDead && !isMonkey && (cellForward == ((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams))).cell + k || cellBackward == ((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams))).cell + k) || !isDead && isMonkey != false && _monkeyName == ((Object)obj).name && (cellForward == ((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams))).cell + k || cellBackward == ((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams))).cell + k))
					{
						// An NPC can match more than one k. Example: with the trap at cell 5, an
						// NPC with backward cell 4 and forward cell 5 matches at k=-1 and at k=0.
						// This check makes sure it is damaged only once.
						if (hitObjs.Contains(obj))
						{
							continue;
						}
						hitObjs.Add(obj);
						int objDamage = Global.increaseDamageFromParalizing(obj, damage);
						bool strikeIsCritical;
						// Critical chance is worked out from the NPC's life before damage is
						// subtracted. The result only goes to the visual message and does not
						// change objDamage.
						strikeIsCritical = Global._calculateCritHit(((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams)))._chanceForCritToHealthNpc, ((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams)))._chanceForCritToIllNpc, ((s_NpcParams)(object)obj.GetComponent(typeof(s_NpcParams))).life_CUR, ((s_NpcParams)(object)obj.GetComponent(typeof(s_NpcParams))).life_MAX);
						((s_NpcParams)(object)obj.GetComponent(typeof(s_NpcParams))).life_CUR -= objDamage;
						Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", (object)new UnityScript.Lang.Array(new object[]
						{
							strikeIsCritical,
							obj
						}));
					}
				}
			}
		}
	}

	/// <summary>
	/// If the trap is armed, this detonates it as usual. If not, it reports the death and removes
	/// the trap without an explosion or damage. A card already marked dead is left alone.
	/// </summary>
	public virtual void s_AI_tower_MineStretching_command_BrakeBuilding()
	{
		if (!((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams))).isDead)
		{
			if (creatureCanAttack)
			{
				creatureCanAttack = false;
				StartCoroutine_Auto(s_AI_tower_MineStretching_command_makeDamageForCurrentTarget());
			}
			else
			{
				Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard", (object)((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams))).label);
				((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams))).isDead = true;
				Object.Destroy((Object)((Component)this).gameObject);
				Global._traps.Remove((object)RuntimeServices.op_Addition(RuntimeServices.op_Addition(((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams))).row.ToString(), "_"), ((s_CardParams)(object)((Component)this).GetComponent(typeof(s_CardParams))).cell.ToString()));
			}
		}
	}

	public virtual void Main()
	{
	}
}
