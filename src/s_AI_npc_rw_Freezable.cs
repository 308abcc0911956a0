/*
 * Adds timed paralysis and laser freezing on top of flag carrying. Both are coroutines that set
 * flags on s_NpcParams, stop the unit's AI through the overridable hooks and its tweens, change
 * animation speed, wait, and then undo what they set. They share state: isFreezed stops a
 * finishing paralysis from restoring animation or AI while a freeze is active, and isSlept stops
 * either routine from restarting movement. paralizePull holds the one pending paralysis length,
 * and someFreezeStack counts the laser freezes that are running.
 */
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class s_AI_npc_rw_Freezable : s_AI_npc_rw_EmeraldCarrier
{
	/// <summary>
	/// While this is true, the laser freeze does nothing.
	/// </summary>
	public bool isDroppingHand;

	/// <summary>
	/// This is true during a laser freeze, and it keeps the paralysis routine from restoring
	/// animation speed or the AI.
	/// </summary>
	public bool isFreezed;

	public bool isParalized;

	/// <summary>
	/// There is one entry for each laser freeze still waiting, and only the last one to finish
	/// restores the unit.
	/// </summary>
	public Array someFreezeStack = new Array();

	/// <summary>
	/// This holds Time.time from the start of the latest paralysis.
	/// </summary>
	protected float paralizeEndTime;

	/// <summary>
	/// After each cast this holds only one entry, the paralysis length that was chosen.
	/// </summary>
	protected Array paralizePull = new Array();

	// The unit's own commands that stop and restart its AI while it is paralysed or frozen.
	public virtual void stopBeAutomaticBoy()
	{
	}

	public virtual void beginBeAutomaticBoy()
	{
	}

	/// <summary>
	/// The duration must parse with the invariant culture, for example "1.5" becomes 1.5 seconds.
	/// </summary>
	public virtual IEnumerator SPELL_spellparalizing(Hashtable spellhash)
	{
		float duration = float.Parse(spellhash["duration"].ToString(), CultureInfo.InvariantCulture);
		// The loop runs at most once. It takes the larger of the remaining pending paralysis and
		// the new duration. For example, pending 3 and new 2 gives 3. With nothing pending, the
		// loop does not run and duration stays the new duration.
		while (paralizePull.length > 0)
		{
			if (float.Parse(paralizePull[0].ToString(), CultureInfo.InvariantCulture) <= float.Parse(spellhash["duration"].ToString(), CultureInfo.InvariantCulture))
			{
				duration = float.Parse(spellhash["duration"].ToString(), CultureInfo.InvariantCulture);
			}
			else
			{
				duration = float.Parse(paralizePull[0].ToString(), CultureInfo.InvariantCulture);
			}
			break;
		}
		// Clearing here keeps the list to the single entry added below.
		paralizePull.Clear();
		// A dead unit is not paralysed, but the pending length has already been cleared.
		if (!Extensions.Equals(gameObject, null) && !((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead)
		{
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isParalized = true;
			isParalized = true;
			// The walk speed is saved so it can be restored once the paralysis ends.
			float _animspeed = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).walkAnimationSpeed;
			((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setSpeedForAnimations(0f);
			paralizeEndTime = UnityEngine.Time.time;
			// paralizeEndTime was just set to Time.time, so the subtraction is 0 and the entry is
			// the full duration. The entry stays at that value until the next cast, so a cast of 2
			// made after an earlier 3 still gives a 3-second wait.
			paralizePull.Add(float.Parse(duration.ToString(), CultureInfo.InvariantCulture) - float.Parse((Time.time - paralizeEndTime).ToString(), CultureInfo.InvariantCulture));
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = false;
			stopBeAutomaticBoy();
			// iTween.Stop ends any tweens on the object so it stops moving at once.
			iTween.Stop(gameObject);
			// The wait uses the entry that was just added.
			yield return new WaitForSeconds(float.Parse(paralizePull[paralizePull.length - 1].ToString(), CultureInfo.InvariantCulture));
			if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isSlept)
			{
				((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = true;
			}
			if (!Extensions.Equals(gameObject, null))
			{
				// While asleep the component's isParalized stays true, but the s_NpcParams flag is
				// cleared in every case.
				if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isSlept)
				{
					isParalized = false;
				}
				((s_NpcParams)GetComponent(typeof(s_NpcParams))).isParalized = false;
				// During a laser freeze, animation speed and the AI are left for the freeze
				// routine to restore.
				if (!isFreezed)
				{
					((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setSpeedForAnimations(_animspeed);
					if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isSlept)
					{
						beginBeAutomaticBoy();
					}
				}
			}
		}
	}

	/// <summary>
	/// A frozen unit's animation is slowed instead of stopped, and the unit stays still and without
	/// AI for duration seconds.
	/// </summary>
	public virtual IEnumerator TOWER_somefreeze_from_laser(float duration)
	{
		// The freeze is skipped for a dead, already frozen or sleeping unit, or one dropping its
		// hand. isFrozen, set next, blocks a second freeze until this one ends.
		if (!Extensions.Equals(gameObject, null) && !((s_NpcParams)GetComponent(typeof(s_NpcParams))).isDead && !((s_NpcParams)GetComponent(typeof(s_NpcParams))).isFrozen && !((s_NpcParams)GetComponent(typeof(s_NpcParams))).isSlept && !isDroppingHand)
		{
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isFrozen = true;
			someFreezeStack.Add("YESBOY");
			isFreezed = true;
			GameObject spFREEZE = null;
			// The ice effect is made only for creatures and is attached to their HITPOINT child
			// with its local position, rotation and scale reset, so it sits exactly on that point.
			if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isCreature)
			{
				spFREEZE = (GameObject)UnityEngine.Object.Instantiate((GameObject)Global.gass.Load("spells_spellfreezing"), transform.position, Quaternion.identity);
				spFREEZE.transform.parent = Global.TraverseHierarchy(transform, "HITPOINT").transform;
				spFREEZE.transform.localPosition = Vector3.zero;
				spFREEZE.transform.localEulerAngles = Vector3.zero;
				spFREEZE.transform.localScale = new Vector3(1, 1, 1);
			}
			float _animspeed = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).walkAnimationSpeed;
			((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setSpeedForAnimations(_animspeed * (Global._icetower_percentslowage / 100f));
			((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = false;
			stopBeAutomaticBoy();
			iTween.Stop(gameObject);
			yield return new WaitForSeconds(duration);
			if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isSlept)
			{
				((s_NpcParams)GetComponent(typeof(s_NpcParams))).isMoving = true;
			}
			if (!Extensions.Equals(gameObject, null))
			{
				((s_NpcParams)GetComponent(typeof(s_NpcParams))).isFrozen = false;
				// When the label has no ice tower entry, the effect is faded here; isFreezed and the
				// AI are restored below all the same.
				if (!((Hashtable)Global._icetower_names_AND_times).ContainsKey(((s_NpcParams)GetComponent(typeof(s_NpcParams))).label))
				{
					if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isCreature)
					{
						spFREEZE.GetComponent<ParticleAutoDestructor>()._timeOutA = 0;
						spFREEZE.GetComponent<ParticleAutoDestructor>().originalAlpha = 0;
					}
				}
				else
				{
					((Hashtable)((Hashtable)Global._icetower_names_AND_times)[((s_NpcParams)GetComponent(typeof(s_NpcParams))).label])["processed"] = false;
				}
				// Only the last freeze still running fades the effect, clears isFreezed and
				// restores speed and the AI.
				if (someFreezeStack.length <= 1)
				{
					if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).isCreature)
					{
						// Setting the timer and alpha to zero makes ParticleAutoDestructor fade
						// the effect.
						spFREEZE.GetComponent<ParticleAutoDestructor>()._timeOutA = 0;
						spFREEZE.GetComponent<ParticleAutoDestructor>().originalAlpha = 0;
					}
					isFreezed = false;
					if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isSlept)
					{
						((s_CreatureAnimationController)GetComponent(typeof(s_CreatureAnimationController))).setSpeedForAnimations(_animspeed);
					}
					if (!((s_NpcParams)GetComponent(typeof(s_NpcParams))).isSlept)
					{
						beginBeAutomaticBoy();
					}
				}
				if(((s_NpcParams)GetComponent<s_NpcParams>()).isCreature == false){
					GameObject.Destroy(spFREEZE);
				}
				// This removes the entry added when the freeze began, so the count matches the
				// freezes still waiting.
				someFreezeStack.Pop();
			}
		}
	}
}
