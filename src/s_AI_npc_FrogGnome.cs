/*
 * Routes this unit's commands to the shared base routines, including eaten, sleep and a hand drop,
 * so each command changes the same s_NpcParams flags as the other older units.
 */
using System;
using System.Collections;

[Serializable]
public class s_AI_npc_FrogGnome : s_AI_npc_LegacyBase
{
	public virtual void s_AI_npc_FrogGnome_command_StopBeAutomaticBoy()
	{
		StopBeAutomaticBoy();
	}

	public virtual void s_AI_npc_FrogGnome_command_BeginBeAutomaticBoy()
	{
		BeginBeAutomaticBoy();
	}

	public virtual void s_AI_npc_FrogGnome_command_beeaten()
	{
		beeaten();
	}

	/// <summary>
	/// The hand is kept.
	/// </summary>
	public virtual IEnumerator s_AI_npc_FrogGnome_command_gethitstrike(bool isCrit)
	{
		return strike(false);
	}

	/// <summary>
	/// This is the same 0.7-second pause as a hit, but the hand is cleared first; if the unit is
	/// frozen or asleep, nothing changes and the hand stays.
	/// </summary>
	public virtual IEnumerator s_AI_npc_FrogGnome_command_dropoffhand()
	{
		return strike(true);
	}

	public virtual IEnumerator s_AI_npc_FrogGnome_TOWER_somefreeze(float duration)
	{
		return freeze(duration);
	}

	public virtual IEnumerator s_AI_npc_FrogGnome_SPELL_spellfreezing(Hashtable spellhash)
	{
		return spellfreezing(spellhash);
	}

	/// <summary>
	/// power is used as seconds of sleep.
	/// </summary>
	public virtual IEnumerator s_AI_npc_FrogGnome_POPPY_sleep(float power)
	{
		return sleep(power);
	}
}
