/*
 * Each public virtual method, prefixed with this class name, calls exactly one base command:
 * building break, one of the two spell effects, or GotMonkey.
 */
using System;

[Serializable]
public class s_AI_tower_IcetowerMunchkins : s_AI_tower_LegacyBase
{
	public virtual void s_AI_tower_IcetowerMunchkins_command_BrakeBuilding()
	{
		BrakeBuilding();
	}

	public virtual void s_AI_tower_IcetowerMunchkins_SPELL_spellmagicalbarrier()
	{
		SPELL_spellmagicalbarrier();
	}

	public virtual void s_AI_tower_IcetowerMunchkins_SPELL_spellcalltoarms()
	{
		SPELL_spellcalltoarms();
	}

	public virtual void s_AI_tower_IcetowerMunchkins_command_GotMonkey()
	{
		GotMonkey();
	}
}
