/*
 * Forwards a click on this object to UIMain's BuildCancelYesBtnFunc.
 */
using UnityEngine;

public class BuildCancelYesBtn : MonoBehaviour {
	void OnClick()
	{
		UIMain.instance.BuildCancelYesBtnFunc();
	}
}
