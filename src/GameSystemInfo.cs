using UnityEngine;

/// <summary>
/// The device facts the game reads: its unique id, used as the account of a device login, and the
/// screen size in pixels.
/// </summary>
public static class GameSystemInfo
{
	public static string DeviceUnique
	{
		get { return SystemInfo.deviceUniqueIdentifier; }
	}
	
	public static int ScreenWidth
	{
		get { return Screen.width; }
	}
	
	public static int ScreenHeight
	{
		get { return Screen.height; }
	}
}
