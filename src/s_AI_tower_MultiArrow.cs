/*
 * Four public virtual methods with the s_AI_tower_MultiArrow prefix each pass straight through to
 * a base command: break, barrier spell, call-to-arms spell or GotMonkey.
 */
using System;

[Serializable]
public class s_AI_tower_MultiArrow : s_AI_tower_LegacyBase
{
	public virtual void s_AI_tower_MultiArrow_command_BrakeBuilding()
	{
		BrakeBuilding();
	}

	public virtual void s_AI_tower_MultiArrow_SPELL_spellmagicalbarrier()
	{
		SPELL_spellmagicalbarrier();
	}

	public virtual void s_AI_tower_MultiArrow_SPELL_spellcalltoarms()
	{
		SPELL_spellcalltoarms();
	}

	public virtual void s_AI_tower_MultiArrow_command_GotMonkey()
	{
		GotMonkey();
	}
}
