/// <summary>
/// Equipment that changes small spells. Empty while nothing is equipped.
/// </summary>
public static class _EquipmentSK
{
	public static string _magike_UNDERWATER_FORSMALLSPELLS = string.Empty;
}
