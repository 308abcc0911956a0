/*
 * Maps the full set of four base commands (break, both spells and GotMonkey) to public virtual
 * methods carrying the s_AI_tower_StarTower prefix.
 */
using System;

[Serializable]
public class s_AI_tower_StarTower : s_AI_tower_LegacyBase
{
	public virtual void s_AI_tower_StarTower_command_BrakeBuilding()
	{
		BrakeBuilding();
	}

	public virtual void s_AI_tower_StarTower_SPELL_spellmagicalbarrier()
	{
		SPELL_spellmagicalbarrier();
	}

	public virtual void s_AI_tower_StarTower_SPELL_spellcalltoarms()
	{
		SPELL_spellcalltoarms();
	}

	public virtual void s_AI_tower_StarTower_command_GotMonkey()
	{
		GotMonkey();
	}
}
