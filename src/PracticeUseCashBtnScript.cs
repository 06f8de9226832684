/*
 * Forwards a click on this object to UIMain's PracticeUseCashBtnFunc.
 */
using UnityEngine;


public class PracticeUseCashBtnScript : MonoBehaviour {
	void OnClick()
	{
		UIMain.instance.PracticeUseCashBtnFunc();
	}
}
