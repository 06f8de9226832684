// Stand-in for StoreKit in-app purchase, which can't be had here. Nothing is paid: a purchase is
// refused through IOSMsgScript.FailTransaction on the scene object named ReceiverName, and local
// prices get no answer. Only a test sets Receipt, to have a purchase completed with that receipt.
public static class IOSIAP
{
	public static string ReceiverName = "IOSMsg";
	public static string Receipt = null;

	public static void ApplyLocalPrice(string productId)
	{
	}

	public static void PayForDiamond(string productId)
	{
		if (Receipt == null)
			NativeMessage.Send(ReceiverName, "FailTransaction", null);
		else
			NativeMessage.Send(ReceiverName, "CompleteTransaction", Receipt);
	}

	public static void PayForDiamondOK(string message)
	{
	}
}
