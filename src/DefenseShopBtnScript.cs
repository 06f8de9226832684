/*
 * Forwards a click on this object to UIMain's DefenseShopBtnFunc.
 */
using UnityEngine;

public class DefenseShopBtnScript : MonoBehaviour {

	void OnClick()
	{
		UIMain.instance.DefenseShopBtnFunc();
	}
}
