/*
 * Forwards a click on this object to UIMain's FindPasswordPanelCloseBtnFunc.
 */
using UnityEngine;

public class FindPasswordPanelCloseBtn : MonoBehaviour {

	void OnClick()
	{
		UIMain.instance.FindPasswordPanelCloseBtnFunc();
	}
}
