/*
 * Forwards a click on this object to UIMain's InShopReturnBtnFunc.
 */
using UnityEngine;

public class InShopReturnBtnScript : MonoBehaviour {
	void OnClick()
	{
		UIMain.instance.InShopReturnBtnFunc();
	}
}
