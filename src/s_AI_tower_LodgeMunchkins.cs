/*
 * Forwards the break, both spells and GotMonkey to the base under class-prefixed names. Its one
 * extra command, StopBeAutomaticBoy, only sets the private isAutomaticMode flag to false.
 */
using System;

[Serializable]
public class s_AI_tower_LodgeMunchkins : s_AI_tower_LegacyBase
{
	private bool isAutomaticMode;

	public virtual void s_AI_tower_LodgeMunchkins_command_StopBeAutomaticBoy()
	{
		isAutomaticMode = false;
	}

	public virtual void s_AI_tower_LodgeMunchkins_command_BrakeBuilding()
	{
		BrakeBuilding();
	}

	public virtual void s_AI_tower_LodgeMunchkins_SPELL_spellmagicalbarrier()
	{
		SPELL_spellmagicalbarrier();
	}

	public virtual void s_AI_tower_LodgeMunchkins_SPELL_spellcalltoarms()
	{
		SPELL_spellcalltoarms();
	}

	public virtual void s_AI_tower_LodgeMunchkins_command_GotMonkey()
	{
		GotMonkey();
	}
}
