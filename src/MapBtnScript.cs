/*
 * Forwards a click on this object to UIMain's MapBtnFunc.
 */
using UnityEngine;

public class MapBtnScript : MonoBehaviour {
	
	void OnClick()
	{
		UIMain.instance.MapBtnFunc();
	}
}
