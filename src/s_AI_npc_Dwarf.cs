/*
 * Routes this unit's commands to the shared base routines and adds the eaten and sleep commands,
 * so all its state changes go through the same s_NpcParams flags.
 */
using System;
using System.Collections;

[Serializable]
public class s_AI_npc_Dwarf : s_AI_npc_LegacyBase
{
	public bool _isDwarfOnTheGround = true;

	public virtual void s_AI_npc_Dwarf_command_StopBeAutomaticBoy()
	{
		StopBeAutomaticBoy();
	}

	/// <summary>
	/// This is an iterator, so BeginBeAutomaticBoy runs only once the enumerator is advanced, for
	/// example by StartCoroutine.
	/// </summary>
	public virtual IEnumerator s_AI_npc_Dwarf_command_BeginBeAutomaticBoy()
	{
		BeginBeAutomaticBoy();
		yield break;
	}

	public virtual void s_AI_npc_Dwarf_command_beeaten()
	{
		beeaten();
	}

	public virtual IEnumerator s_AI_npc_Dwarf_command_gethitstrike(bool isCrit)
	{
		return strike(false);
	}

	public virtual IEnumerator s_AI_npc_Dwarf_TOWER_somefreeze(float duration)
	{
		return freeze(duration);
	}

	public virtual IEnumerator s_AI_npc_Dwarf_SPELL_spellfreezing(Hashtable spellhash)
	{
		return spellfreezing(spellhash);
	}

	/// <summary>
	/// power is passed on as the sleep length in seconds.
	/// </summary>
	public virtual IEnumerator s_AI_npc_Dwarf_POPPY_sleep(float power)
	{
		return sleep(power);
	}
}
