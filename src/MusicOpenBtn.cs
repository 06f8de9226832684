/*
 * Forwards a click on this object to UIMain's MusicOpenBtnFunc.
 */
using UnityEngine;

public class MusicOpenBtn : MonoBehaviour {
	
	void OnClick()
	{
		UIMain.instance.MusicOpenBtnFunc();
	}
}
