/// <summary>
/// The State byte of a debris record (CntUserDebrisInfo): FINISH_REMOVING is being cleared, to be
/// finished when its time is up.
/// </summary>
public static class DebrisState
{
	public const byte FINISH_REMOVING = 2;
}
