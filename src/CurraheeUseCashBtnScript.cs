/*
 * Forwards a click on this object to UIMain's CurraheeUseCashBtnFunc.
 */
using UnityEngine;

public class CurraheeUseCashBtnScript : MonoBehaviour {
	
	void OnClick()
	{
		UIMain.instance.CurraheeUseCashBtnFunc();
	}
}
