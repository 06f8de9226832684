// Stand-in for the native side's UnitySendMessage: how the phone SDKs answer the game, by calling a
// method of the scripts on a scene object found by name.
using UnityEngine;

internal static class NativeMessage
{
	internal static void Send(string objectName, string method, string message)
	{
		GameObject go = GameObject.Find(objectName);
		if (go != null)
			go.SendMessage(method, message);
	}
}
