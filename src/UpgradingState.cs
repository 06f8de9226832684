/// <summary>
/// The State byte of a troop or magic record (CntUserTroopInfo.State, CntUserMagicInfo.State).
/// </summary>
public static class UpgradingState
{
	public const byte NORMAL = 0;
	// Held by a laboratory upgrade (BuidingMilitary's research flag 2). A running research is 1, and a
	// held one keeps 1 here and in the server stand-in: no record is given this value.
	public const byte RESEARCH = 2;
}
