/*
 * Forwards a click on this object to UIMain's OnMessageBoxYesBtnFunc.
 */
using UnityEngine;

public class MessageBoxYesBtnScript : MonoBehaviour {
	void OnClick()
	{
		UIMain.instance.OnMessageBoxYesBtnFunc();
	}
}
