/*
 * Forwards break, magical barrier and GotMonkey to the base; unlike the full set, it has no
 * call-to-arms command.
 */
using System;

[Serializable]
public class s_AI_tower_ScaredOwl : s_AI_tower_LegacyBase
{
	public virtual void s_AI_tower_ScaredOwl_command_BrakeBuilding()
	{
		BrakeBuilding();
	}

	public virtual void s_AI_tower_ScaredOwl_SPELL_spellmagicalbarrier()
	{
		SPELL_spellmagicalbarrier();
	}

	public virtual void s_AI_tower_ScaredOwl_command_GotMonkey()
	{
		GotMonkey();
	}
}
