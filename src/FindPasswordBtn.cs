/*
 * Forwards a click on this object to UIMain's FindPasswordBtnFunc.
 */
using UnityEngine;

public class FindPasswordBtn : MonoBehaviour {
	void OnClick()
	{
		UIMain.instance.FindPasswordBtnFunc();
	}
}
