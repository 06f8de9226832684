/*
 * Forwards a click to UIMain's CancelResearchCurItemBtnFunc, despite the class name.
 */
using UnityEngine;


public class CancelUpgradeSoilderBtnScript : MonoBehaviour {

	void OnClick()
	{
		UIMain.instance.CancelResearchCurItemBtnFunc();
	}
}
