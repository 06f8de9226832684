/*
 * Forwards a click on this object to UIMain's OnCloseInfoPanelBtnFunc.
 */
using UnityEngine;

public class CloseInfoBtn : MonoBehaviour {
	void OnClick()
	{
		UIMain.instance.OnCloseInfoPanelBtnFunc();
	}
}
