/*
 * Forwards a click on this object to UIMain's ConsumeCloseBtnFunc.
 */
using UnityEngine;

public class ConsumeCloseBtnScript : MonoBehaviour {
	void OnClick()
	{
		UIMain.instance.ConsumeCloseBtnFunc();
	}
}
