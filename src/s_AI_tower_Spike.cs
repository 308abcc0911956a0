/*
 * Exposes just two forwards: building break and the call-to-arms spell.
 */
using System;

[Serializable]
public class s_AI_tower_Spike : s_AI_tower_LegacyBase
{
	public virtual void s_AI_tower_Spike_command_BrakeBuilding()
	{
		BrakeBuilding();
	}

	public virtual void s_AI_tower_Spike_SPELL_spellcalltoarms()
	{
		SPELL_spellcalltoarms();
	}
}
