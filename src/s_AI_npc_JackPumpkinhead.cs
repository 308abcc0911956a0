/*
 * Maps this unit's start, stop, hit, tower-freeze and spell-freeze commands onto the shared base
 * routines, so its timing and flags match the other older units.
 */
using System;
using System.Collections;

[Serializable]
public class s_AI_npc_JackPumpkinhead : s_AI_npc_LegacyBase
{
	public virtual void s_AI_npc_JackPumpkinhead_command_StopBeAutomaticBoy()
	{
		StopBeAutomaticBoy();
	}

	public virtual void s_AI_npc_JackPumpkinhead_command_BeginBeAutomaticBoy()
	{
		BeginBeAutomaticBoy();
	}

	/// <summary>
	/// A hit pauses the unit for 0.7 seconds without dropping the hand.
	/// </summary>
	public virtual IEnumerator s_AI_npc_JackPumpkinhead_command_gethitstrike(bool isCrit)
	{
		return strike(false);
	}

	public virtual IEnumerator s_AI_npc_JackPumpkinhead_TOWER_somefreeze(float duration)
	{
		return freeze(duration);
	}

	public virtual IEnumerator s_AI_npc_JackPumpkinhead_SPELL_spellfreezing(Hashtable spellhash)
	{
		return spellfreezing(spellhash);
	}
}
