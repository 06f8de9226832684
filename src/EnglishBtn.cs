/*
 * Forwards a click on this object to UIMain's EnglishBtnFunc.
 */
using UnityEngine;

public class EnglishBtn : MonoBehaviour {
	void OnClick()
	{
		UIMain.instance.EnglishBtnFunc();
	}
}
