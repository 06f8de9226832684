/*
 * Forwards a click on this object to UIMain's LoginStartGameBtnFunc.
 */
using UnityEngine;


public class LoginStartGameBtn : MonoBehaviour {

	void OnClick()
	{
		UIMain.instance.LoginStartGameBtnFunc();
	}
}
