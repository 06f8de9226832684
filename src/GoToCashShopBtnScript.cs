/*
 * Forwards a click on this object to UIMain's GoToCashShopBtnFunc.
 */
using UnityEngine;

public class GoToCashShopBtnScript : MonoBehaviour {
	
	void OnClick()
	{
		UIMain.instance.GoToCashShopBtnFunc();
	}
}
