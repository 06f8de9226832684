/*
 * Forwards a click on this object to UIMain's CBOKBtnFunc.
 */
using UnityEngine;

public class CBOKBtnScript : MonoBehaviour {
	void OnClick()
	{
		UIMain.instance.CBOKBtnFunc();
	}
}
