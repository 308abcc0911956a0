/*
 * Only the building-break command is exposed, forwarded to the base.
 */
using System;

[Serializable]
public class s_AI_tower_PoppyLawn : s_AI_tower_LegacyBase
{
	public virtual void s_AI_tower_PoppyLawn_command_BrakeBuilding()
	{
		BrakeBuilding();
	}
}
