/// <summary>
/// The kind of resource gathered, robbed or stored, as the byte the buildings pass on.
/// </summary>
public enum CHOP_MONEY_TYPE
{
	Gold = 1,
	Crystal = 2,
	Troop = 3,
	Marrow = 4,
}
