/*
 * Forwards a click on this object to UIMain's CashShopBtnFunc.
 */
using UnityEngine;

public class CashShopBtnScript : MonoBehaviour {
	void OnClick()
	{
		UIMain.instance.CashShopBtnFunc();
	}
}
