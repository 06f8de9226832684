/*
 * Forwards a click on this object to UIMain's OtherAccountsBtnFunc.
 */
using UnityEngine;


public class OtherAccountsBtn : MonoBehaviour {
	void OnClick()
	{
		UIMain.instance.OtherAccountsBtnFunc();
	}
}
