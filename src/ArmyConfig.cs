/// <summary>
/// Soldier ids; None is no soldier (a building that researches none).
/// </summary>
public static class ArmyConfig
{
	public enum SOLDIER_ID
	{
		None = 0,
	}
}
