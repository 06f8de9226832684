/*
 * Forwards a click on this object to UIMain's OnChangeNameOKBtnFunc.
 */
using UnityEngine;


public class ChangeNameOKBtn : MonoBehaviour {
	
	void OnClick()
	{
		UIMain.instance.OnChangeNameOKBtnFunc();
	}
}
