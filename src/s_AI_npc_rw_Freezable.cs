using System;
using System.Collections;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class s_AI_npc_rw_Freezable : s_AI_npc_rw_EmeraldCarrier
{
	public bool isDroppingHand;

	public bool isFreezed;

	public bool isParalized;

	public Array someFreezeStack = new Array();

	protected float paralizeEndTime;

	protected Array paralizePull = new Array();

	// The unit's own commands that stop and restart its AI while it is paralysed or frozen.
	public virtual void stopBeAutomaticBoy()
	{
	}

	public virtual void beginBeAutomaticBoy()
	{
	}

	/// <summary>
	/// The larger of the pending paralysis and the new duration holds the unit still; if a freeze is
	/// still active when it ends, the animation and AI stay stopped.
	/// </summary>
	public virtual IEnumerator SPELL_spellparalizing(Hashtable spellhash)
	{
		float duration = float.Parse(spellhash["duration"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
		while (paralizePull.length > 0)
		{
			if ((float)paralizePull[0] > duration)
			{
				duration = (float)paralizePull[0];
			}
			break;
		}
		paralizePull.Clear();
		if (gameObject != null && !GetComponent<s_NpcParams>().isDead)
		{
			GetComponent<s_NpcParams>().isParalized = true;
			isParalized = true;
			float _animspeed = GetComponent<s_NpcParams>().walkAnimationSpeed;
			GetComponent<s_CreatureAnimationController>().setSpeedForAnimations(0f);
			paralizeEndTime = Time.time;
			paralizePull.Add(duration - (Time.time - paralizeEndTime));
			GetComponent<s_NpcParams>().isMoving = false;
			stopBeAutomaticBoy();
			iTween.Stop(gameObject);
			yield return new WaitForSeconds((float)paralizePull[paralizePull.length - 1]);
			if (!GetComponent<s_NpcParams>().isSlept)
			{
				GetComponent<s_NpcParams>().isMoving = true;
			}
			if (gameObject != null)
			{
				if (!GetComponent<s_NpcParams>().isSlept)
				{
					isParalized = false;
				}
				GetComponent<s_NpcParams>().isParalized = false;
				if (!isFreezed)
				{
					GetComponent<s_CreatureAnimationController>().setSpeedForAnimations(_animspeed);
					if (!GetComponent<s_NpcParams>().isSlept)
					{
						beginBeAutomaticBoy();
					}
				}
			}
		}
	}

	/// <summary>
	/// Laser freeze, skipped while already frozen, asleep or dropping a hand. someFreezeStack counts
	/// the active freezes; only the last one to end releases the unit, whether or not an ice tower
	/// has an entry for its label.
	/// </summary>
	public virtual IEnumerator TOWER_somefreeze_from_laser(float duration)
	{
		if (gameObject != null && !GetComponent<s_NpcParams>().isDead && !GetComponent<s_NpcParams>().isFrozen && !GetComponent<s_NpcParams>().isSlept && !isDroppingHand)
		{
			GetComponent<s_NpcParams>().isFrozen = true;
			someFreezeStack.Add("YESBOY");
			isFreezed = true;
			GameObject spFREEZE = null;
			if (GetComponent<s_NpcParams>().isCreature)
			{
				spFREEZE = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_spellfreezing"), transform.position, Quaternion.identity);
				spFREEZE.transform.parent = Global.TraverseHierarchy(transform, "HITPOINT").transform;
				spFREEZE.transform.localPosition = Vector3.zero;
				spFREEZE.transform.localEulerAngles = Vector3.zero;
				spFREEZE.transform.localScale = new Vector3(1, 1, 1);
			}
			float _animspeed = GetComponent<s_NpcParams>().walkAnimationSpeed;
			GetComponent<s_CreatureAnimationController>().setSpeedForAnimations(_animspeed * (Global._icetower_percentslowage / 100f));
			GetComponent<s_NpcParams>().isMoving = false;
			stopBeAutomaticBoy();
			iTween.Stop(gameObject);
			yield return new WaitForSeconds(duration);
			if (!GetComponent<s_NpcParams>().isSlept)
			{
				GetComponent<s_NpcParams>().isMoving = true;
			}
			if (gameObject != null)
			{
				GetComponent<s_NpcParams>().isFrozen = false;
				if (Global._icetower_names_AND_times.ContainsKey(GetComponent<s_NpcParams>().label))
				{
					((Hashtable)Global._icetower_names_AND_times[GetComponent<s_NpcParams>().label])["processed"] = false;
				}
				if (someFreezeStack.length <= 1)
				{
					if (GetComponent<s_NpcParams>().isCreature)
					{
						spFREEZE.GetComponent<ParticleAutoDestructor>()._timeOutA = 0;
						spFREEZE.GetComponent<ParticleAutoDestructor>().originalAlpha = 0;
					}
					isFreezed = false;
					if (!GetComponent<s_NpcParams>().isSlept)
					{
						GetComponent<s_CreatureAnimationController>().setSpeedForAnimations(_animspeed);
						beginBeAutomaticBoy();
					}
				}
				someFreezeStack.Pop();
			}
		}
	}
}
