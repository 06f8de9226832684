/*
 * Forwards a click on this object to UIMain's BuildCancelCancelBtnFunc.
 */
using UnityEngine;

public class BuildCancelCancelBtn : MonoBehaviour {
	void OnClick()
	{
		UIMain.instance.BuildCancelCancelBtnFunc();
	}
}
