/*
 * Routes this unit's commands, including eaten, to the shared base routines, so its pauses and
 * removal follow the base logic.
 */
using System;
using System.Collections;

[Serializable]
public class s_AI_npc_Pumpkin : s_AI_npc_LegacyBase
{
	public virtual void s_AI_npc_Pumpkin_command_StopBeAutomaticBoy()
	{
		StopBeAutomaticBoy();
	}

	public virtual void s_AI_npc_Pumpkin_command_BeginBeAutomaticBoy()
	{
		BeginBeAutomaticBoy();
	}

	public virtual void s_AI_npc_Pumpkin_command_beeaten()
	{
		beeaten();
	}

	/// <summary>
	/// A hit pauses the unit for 0.7 seconds and keeps its hand.
	/// </summary>
	public virtual IEnumerator s_AI_npc_Pumpkin_command_gethitstrike(bool isCrit)
	{
		return strike(false);
	}

	public virtual IEnumerator s_AI_npc_Pumpkin_TOWER_somefreeze(float duration)
	{
		return freeze(duration);
	}

	public virtual IEnumerator s_AI_npc_Pumpkin_SPELL_spellfreezing(Hashtable spellhash)
	{
		return spellfreezing(spellhash);
	}
}
