/*
 * Forwards a click on this object to UIMain's OnMessageBoxNoBtnFunc.
 */
using UnityEngine;

public class MessageBoxNoBtnScript : MonoBehaviour {
	void OnClick()
	{
		UIMain.instance.OnMessageBoxNoBtnFunc();
	}
}
