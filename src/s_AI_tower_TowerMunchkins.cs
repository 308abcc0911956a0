/*
 * Each of its four class-prefixed public virtual methods forwards to a single base command:
 * building break, magical barrier, call to arms or GotMonkey.
 */
using System;

[Serializable]
public class s_AI_tower_TowerMunchkins : s_AI_tower_LegacyBase
{
	public virtual void s_AI_tower_TowerMunchkins_command_BrakeBuilding()
	{
		BrakeBuilding();
	}

	public virtual void s_AI_tower_TowerMunchkins_SPELL_spellmagicalbarrier()
	{
		SPELL_spellmagicalbarrier();
	}

	public virtual void s_AI_tower_TowerMunchkins_SPELL_spellcalltoarms()
	{
		SPELL_spellcalltoarms();
	}

	public virtual void s_AI_tower_TowerMunchkins_command_GotMonkey()
	{
		GotMonkey();
	}
}
