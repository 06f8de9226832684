/// <summary>
/// The State byte of a building record (CntUserBuildInfo.State).
/// </summary>
public static class BuildingState
{
	public const byte NORMAL = 1;
	public const byte CONSTRUCTION = 2;
	public const byte UPGRADING = 3;
}
