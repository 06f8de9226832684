/*
 * Forwards a click on this object to UIMain's CloseWorldBtnFunc.
 */
using UnityEngine;

public class CloseWorldBtn : MonoBehaviour {
	void OnClick()
	{
		UIMain.instance.CloseWorldBtnFunc();
	}
}
