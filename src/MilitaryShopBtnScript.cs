/*
 * Forwards a click on this object to UIMain's MilitaryShopBtnFunc.
 */
using UnityEngine;

public class MilitaryShopBtnScript : MonoBehaviour {

	void OnClick()
	{
		UIMain.instance.MilitaryShopBtnFunc();
	}
}
