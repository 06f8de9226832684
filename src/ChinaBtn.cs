/*
 * Forwards a click on this object to UIMain's ChinaBtnFunc.
 */
using UnityEngine;

public class ChinaBtn : MonoBehaviour {
	void OnClick()
	{
		UIMain.instance.ChinaBtnFunc();
	}
}
