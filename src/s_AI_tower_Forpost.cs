/*
 * Gives the base's BrakeBuilding, SPELL_spellmagicalbarrier, SPELL_spellcalltoarms and GotMonkey
 * public virtual names prefixed with s_AI_tower_Forpost, each a one-line forward.
 */
using System;

[Serializable]
public class s_AI_tower_Forpost : s_AI_tower_LegacyBase
{
	public virtual void s_AI_tower_Forpost_command_BrakeBuilding()
	{
		BrakeBuilding();
	}

	public virtual void s_AI_tower_Forpost_SPELL_spellmagicalbarrier()
	{
		SPELL_spellmagicalbarrier();
	}

	public virtual void s_AI_tower_Forpost_SPELL_spellcalltoarms()
	{
		SPELL_spellcalltoarms();
	}

	public virtual void s_AI_tower_Forpost_command_GotMonkey()
	{
		GotMonkey();
	}
}
