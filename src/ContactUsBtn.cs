/*
 * Forwards a click on this object to UIMain's ContactUsBtnFunc.
 */
using UnityEngine;


public class ContactUsBtn : MonoBehaviour {
	void OnClick()
	{
		UIMain.instance.ContactUsBtnFunc();
	}
}
