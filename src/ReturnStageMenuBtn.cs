using UnityEngine;

public class ReturnStageMenuBtn : MonoBehaviour {
	// Use this for initialization
	void OnClick()
	{
		// Forwards the click to UIMain.
		UIMain.instance.ReturnStageMenuBtnFunc();
	}
}
