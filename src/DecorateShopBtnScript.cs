/*
 * Forwards a click on this object to UIMain's DecorateShopBtnFunc.
 */
using UnityEngine;

public class DecorateShopBtnScript : MonoBehaviour {
	
	void OnClick()
	{
		UIMain.instance.DecorateShopBtnFunc();
	}
}
