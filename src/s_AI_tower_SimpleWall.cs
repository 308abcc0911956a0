/*
 * Exposes break, the magical-barrier spell and GotMonkey under class-prefixed names, with no
 * call-to-arms entry.
 */
using System;

[Serializable]
public class s_AI_tower_SimpleWall : s_AI_tower_LegacyBase
{
	public virtual void s_AI_tower_SimpleWall_command_BrakeBuilding()
	{
		BrakeBuilding();
	}

	public virtual void s_AI_tower_SimpleWall_SPELL_spellmagicalbarrier()
	{
		SPELL_spellmagicalbarrier();
	}

	public virtual void s_AI_tower_SimpleWall_command_GotMonkey()
	{
		GotMonkey();
	}
}
