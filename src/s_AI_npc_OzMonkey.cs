/*
 * Maps this unit's start, stop, hit and spell-freeze commands onto the shared base routines; it
 * defines no tower-freeze, sleep or eaten command.
 */
using System;
using System.Collections;

[Serializable]
public class s_AI_npc_OzMonkey : s_AI_npc_LegacyBase
{
	public virtual void s_AI_npc_OzMonkey_command_StopBeAutomaticBoy()
	{
		StopBeAutomaticBoy();
	}

	public virtual void s_AI_npc_OzMonkey_command_BeginBeAutomaticBoy()
	{
		BeginBeAutomaticBoy();
	}

	/// <summary>
	/// The hand is never dropped here.
	/// </summary>
	public virtual IEnumerator s_AI_npc_OzMonkey_command_gethitstrike(bool isCrit)
	{
		return strike(false);
	}

	public virtual IEnumerator s_AI_npc_OzMonkey_SPELL_spellfreezing(Hashtable spellhash)
	{
		return spellfreezing(spellhash);
	}
}
