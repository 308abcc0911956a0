/*
 * Holds the state changes shared by the older units. Hits, freezes and sleep stop the unit through
 * s_NpcParams flags and isAutomaticMode, wait, then restore them. The timed routines are
 * iterators, so they act only when run as coroutines. Freeze and sleep each restart the unit only
 * if the other condition is not also active.
 */
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

// Commands shared by the earlier enemy set; each s_AI_npc_<Name> exposes them under the names the distributor calls.
[Serializable]
public class s_AI_npc_LegacyBase : MonoBehaviour
{
	public bool hasHand = true;
	protected bool isAutomaticMode;

	protected void StopBeAutomaticBoy()
	{
		isAutomaticMode = false;
	}

	protected void BeginBeAutomaticBoy()
	{
		isAutomaticMode = true;
	}

	/// <summary>
	/// A hit on a frozen or sleeping unit is ignored; the flags are checked again after the
	/// 0.7-second wait, so a freeze or sleep that begins during the pause keeps the unit stopped.
	/// </summary>
	protected IEnumerator strike(bool dropHand)
	{
		s_NpcParams npc = GetComponent<s_NpcParams>();
		if (!npc.isFrozen && !npc.isSlept)
		{
			if (dropHand)
			{
				hasHand = false;
			}
			npc.isMoving = false;
			StopBeAutomaticBoy();
			yield return new WaitForSeconds(0.7f);
			if (!npc.isFrozen && !npc.isSlept)
			{
				npc.isMoving = true;
				BeginBeAutomaticBoy();
			}
		}
	}

	/// <summary>
	/// With no entry guard, overlapping freezes each run their own wait, and the first to end
	/// clears isFrozen.
	/// </summary>
	protected IEnumerator freeze(float duration)
	{
		s_NpcParams npc = GetComponent<s_NpcParams>();
		npc.isFrozen = true;
		npc.isMoving = false;
		StopBeAutomaticBoy();
		yield return new WaitForSeconds(duration);
		npc.isFrozen = false;
		if (!npc.isSlept)
		{
			npc.isMoving = true;
			BeginBeAutomaticBoy();
		}
	}

	protected IEnumerator spellfreezing(Hashtable spellhash)
	{
		// The entry must be a string such as "2.5", which is parsed with the invariant culture to
		// 2.5 seconds; an entry of any other type fails the cast.
		return freeze(float.Parse((string)spellhash["duration"], CultureInfo.InvariantCulture));
	}

	protected IEnumerator sleep(float duration)
	{
		s_NpcParams npc = GetComponent<s_NpcParams>();
		npc.isSlept = true;
		npc.isMoving = false;
		StopBeAutomaticBoy();
		yield return new WaitForSeconds(duration);
		npc.isSlept = false;
		// A unit that is still frozen when sleep ends stays stopped until its freeze ends.
		if (!npc.isFrozen)
		{
			npc.isMoving = true;
			BeginBeAutomaticBoy();
		}
	}

	protected void beeaten()
	{
		s_NpcParams npc = GetComponent<s_NpcParams>();
		npc.isMoving = false;
		// The entry is removed from the row's table in Global._mobs, which is keyed by the row
		// number as text, and then the object is destroyed.
		npc.isDead = true;
		((Hashtable)Global._mobs[npc.row.ToString()]).Remove(gameObject.name);
		Destroy(gameObject);
	}
}
