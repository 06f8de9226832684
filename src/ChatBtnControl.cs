/*
 * Each method forwards one chat action to UIMain.instance; none is named OnClick, so a click alone
 * triggers nothing and each must be called by its method name.
 */
using UnityEngine;


public class ChatBtnControl : MonoBehaviour {
	void SendMessage()
	{
		UIMain.instance.SendmsgInChatBtnFunc();
	}
	void CloseChatPanl()
	{
		UIMain.instance.CloseChatPanlBtnFunc();
	}
	void OpenChatPanl()
	{
		UIMain.instance.OpenChatPanlBtnFunc();
	}
	void SendInWorldChannel()
	{
		UIMain.instance.SendInWorldChannelBtnFunc();
	}
	void SendInAllianceChannel()
	{
		UIMain.instance.SendInAllianceChannelBtnFunc();
	}
	void ChangeToWorldChannel()
	{
		UIMain.instance.ChangeToWorldChannelBtnFunc();
	}
	void ChangeToAllianceChannel()
	{
		UIMain.instance.ChangeToAllianceChannelBtnFunc();
	}
}
