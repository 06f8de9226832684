/*
 * Forwards a click on this object to UIMain's FindPasswordOKBtnFunc.
 */
using UnityEngine;

public class FindPasswordOKBtn : MonoBehaviour {

	void OnClick()
	{
		UIMain.instance.FindPasswordOKBtnFunc();
	}
}
