/*
 * Forwards a click on this object to UIMain's EnsureResearchMagicBtnFunc.
 */
using UnityEngine;

public class EnsureResearchMagicBtnScript : MonoBehaviour {
	void OnClick()
	{
		UIMain.instance.EnsureResearchMagicBtnFunc();
	}
}
