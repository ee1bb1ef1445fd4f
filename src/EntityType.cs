/// <summary>
/// WEAPON is the name the shop's weapon slot reads; it is the same value as GUN.
/// </summary>
public enum EntityType
{
	GUN,
	ARMOR,
	ITEM,
	WEAPON = GUN
}
