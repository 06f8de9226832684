/*
 * Forwards a click on this object to UIMain's CBCancelBtnFunc.
 */
using UnityEngine;


public class CBCancelBtnScript : MonoBehaviour {
	void OnClick()
	{
		UIMain.instance.CBCancelBtnFunc();
	}
}
