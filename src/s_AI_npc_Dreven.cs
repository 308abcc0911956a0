/*
 * Maps this unit's command names onto the shared base routines, so changes to hit, freeze or
 * spell-freeze behaviour belong in the base class.
 */
using System;
using System.Collections;

[Serializable]
public class s_AI_npc_Dreven : s_AI_npc_LegacyBase
{
	public virtual void s_AI_npc_Dreven_command_StopBeAutomaticBoy()
	{
		StopBeAutomaticBoy();
	}

	public virtual void s_AI_npc_Dreven_command_BeginBeAutomaticBoy()
	{
		BeginBeAutomaticBoy();
	}

	/// <summary>
	/// A hit always pauses the unit without dropping its hand.
	/// </summary>
	public virtual IEnumerator s_AI_npc_Dreven_command_gethitstrike(bool isCrit)
	{
		return strike(false);
	}

	public virtual IEnumerator s_AI_npc_Dreven_TOWER_somefreeze(float duration)
	{
		return freeze(duration);
	}

	public virtual IEnumerator s_AI_npc_Dreven_SPELL_spellfreezing(Hashtable spellhash)
	{
		return spellfreezing(spellhash);
	}
}
