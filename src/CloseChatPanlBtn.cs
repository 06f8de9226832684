/*
 * Forwards a click on this object to UIMain's CloseChatPanlBtnFunc.
 */
using UnityEngine;

public class CloseChatPanlBtn : MonoBehaviour {
	void OnClick()
	{
		UIMain.instance.CloseChatPanlBtnFunc();
	}
}
