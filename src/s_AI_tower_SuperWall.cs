/*
 * Like the simple wall, it forwards only break, magical barrier and GotMonkey, with no
 * call-to-arms command.
 */
using System;

[Serializable]
public class s_AI_tower_SuperWall : s_AI_tower_LegacyBase
{
	public virtual void s_AI_tower_SuperWall_command_BrakeBuilding()
	{
		BrakeBuilding();
	}

	public virtual void s_AI_tower_SuperWall_SPELL_spellmagicalbarrier()
	{
		SPELL_spellmagicalbarrier();
	}

	public virtual void s_AI_tower_SuperWall_command_GotMonkey()
	{
		GotMonkey();
	}
}
