/// <summary>
/// The State byte of a troop or magic record (CntUserTroopInfo.State, CntUserMagicInfo.State).
/// </summary>
public static class UpgradingState
{
	public const byte NORMAL = 0;
	// Held by a laboratory upgrade (BuidingMilitary's research flag 2); a running research is 1. The
	// server stand-in holds it while the upgrade runs and after it ran out, when the login adds its time.
	public const byte RESEARCH = 2;
}
