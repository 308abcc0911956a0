/*
 * Exposes only the building-break command, with no spells or GotMonkey.
 */
using System;

[Serializable]
public class s_AI_tower_Kustarium : s_AI_tower_LegacyBase
{
	public virtual void s_AI_tower_Kustarium_command_BrakeBuilding()
	{
		BrakeBuilding();
	}
}
