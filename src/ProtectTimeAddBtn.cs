/*
 * Forwards a click on this object to UIMain's ProtectTimeAddBtnFunc.
 */
using UnityEngine;

public class ProtectTimeAddBtn : MonoBehaviour {
	
	void OnClick()
	{
		UIMain.instance.ProtectTimeAddBtnFunc();
	}
}
