/*
 * Forwards a click on this object to UIMain's OpenAccountBindBtnFunc.
 */
using UnityEngine;


public class OpenAccountBindBtn : MonoBehaviour {
	
	void OnClick()
	{
		UIMain.instance.OpenAccountBindBtnFunc();
	}
}
