/*
 * Forwards a click on this object to UIMain's LocalLoginBtnFunc.
 */
using UnityEngine;

public class LocalLoginBtn : MonoBehaviour {
	void OnClick()
	{
		UIMain.instance.LocalLoginBtnFunc();
	}
}
