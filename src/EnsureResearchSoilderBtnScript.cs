/*
 * Forwards a click on this object to UIMain's EnsureResearchSoilderBtnFunc.
 */
using UnityEngine;


public class EnsureResearchSoilderBtnScript : MonoBehaviour {
	void OnClick()
	{
		UIMain.instance.EnsureResearchSoilderBtnFunc();
	}
}
