// Stand-in for the game's Android plugin (web pay, store update), which can't be had here. Nothing
// is paid: a payment is refused through IOSMsgScript.FailTransaction on the scene object named
// IOSIAP.ReceiverName; the update call does nothing.
public static class AndroidAPI
{
	public static void VersionUpdate()
	{
	}

	public static void PayForDiamondForAndroid(string productId, string account, string userId, string gameId, string zoneId,
		string price, string alipayUrl, string googleUrl, string googleCallbackUrl, string language, string count)
	{
		NativeMessage.Send(IOSIAP.ReceiverName, "FailTransaction", null);
	}
}
