/// <summary>
/// The State byte of a building record, as the resource buildings name it.
/// </summary>
public enum USERBUILD_STATE
{
	USERBUILD_STATE_NORMAL = 1,
	USERBUILD_STATE_CONSTRUCTING = 2,
}
