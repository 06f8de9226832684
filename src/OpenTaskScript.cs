/*
 * Forwards a click on this object to UIMain's OpenTaskBtnFunc.
 */
using UnityEngine;

public class OpenTaskScript : MonoBehaviour {
	void OnClick()
	{
		UIMain.instance.OpenTaskBtnFunc();
	}
}
