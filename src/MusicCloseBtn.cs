/*
 * Forwards a click on this object to UIMain's MusicCloseBtnFunc.
 */
using UnityEngine;

public class MusicCloseBtn : MonoBehaviour {
	void OnClick()
	{
		UIMain.instance.MusicCloseBtnFunc();
	}

}
