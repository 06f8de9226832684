/*
 * Forwards a click on this object to UIMain's CheckLookBtnFunc.
 */
using UnityEngine;

public class CheckLookBtn : MonoBehaviour {
	void OnClick()
	{
		UIMain.instance.CheckLookBtnFunc();
	}
}
