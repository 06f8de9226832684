/// <summary>
/// The State byte of a troop or magic record (CntUserTroopInfo.State, CntUserMagicInfo.State).
/// </summary>
public static class UpgradingState
{
	public const byte NORMAL = 0;
	public const byte RESEARCH = 1;
}
