// Stand-in for the game's iOS native plugin: network alert, Flurry analytics, push notices, feedback
// mail, App Store rating and version update. None of these services exist here, so each call does
// nothing and no answer comes back; the feedback mail the player would write is only kept (its address).
public static class IOSAPI
{
	public static string FeedbackAddress;

	public static void CheckNetwork()
	{
	}

	public static void FlurryStart(string key)
	{
	}

	public static void CheckNotification()
	{
	}

	public static void Local_Push(string id, string message, int sec)
	{
	}

	public static void Cancel_Push(string id)
	{
	}

	public static void Cancel_All_Push()
	{
	}

	public static void FeedbackEmail(string address)
	{
		FeedbackAddress = address;
		UnityEngine.Debug.Log("Feedback mail to " + address);
	}

	public static void ScoreAtAPPStore(string url, string message)
	{
	}

	public static void VersionUpdate(string url)
	{
	}

	public static void NobodyHere(string message)
	{
	}
}
