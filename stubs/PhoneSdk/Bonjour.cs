// Stand-in for the 91 platform SDK (sign-in, user centre, 91 pay), which can't be had here. No one
// signs in: login answers "not logged in" and there is no player or session; a payment is refused.
// checkUpdate gets no answer, as no update service is reachable. Answers go, as the native SDK's do,
// to IOS91MsgScript on the scene object named ReceiverName.
public static class Bonjour
{
	public static string ReceiverName = "IOS91Msg";

	public static void setAppId()
	{
	}

	public static void setAppKey()
	{
	}

	public static void U3dNdSetScreenOrientation()
	{
	}

	public static void checkUpdate()
	{
	}

	public static void login()
	{
		NativeMessage.Send(ReceiverName, "kNdCPLoginNotification", "result=0");
	}

	public static bool isLogined()
	{
		return false;
	}

	public static long getPlayerID()
	{
		return 0;
	}

	public static string getSessionID()
	{
		return string.Empty;
	}

	public static void enter91()
	{
	}

	public static void payForCoinAsyn(string cooOrderSerial, string goodsId, string goodsName, int price, int originalPrice, int count, string desc)
	{
		NativeMessage.Send(ReceiverName, "kNdCPBuyResultNotification", "result=0");
	}
}
