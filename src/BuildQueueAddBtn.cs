/*
 * Forwards a click on this object to UIMain's BuildQueueAddBtnFunc.
 */
using UnityEngine;


public class BuildQueueAddBtn : MonoBehaviour {
	
	void OnClick()
	{
		UIMain.instance.BuildQueueAddBtnFunc();
	}
}
