/// <summary>
/// The BreakState byte of a stage record (CntUserTuituInfo): OVER_MAX is a stage won with the best
/// result, which earns its trophy.
/// </summary>
public static class StageState
{
	public const byte OVER_MAX = 3;
}
