using UnityEngine;


public class ExitTuituWarBtn : MonoBehaviour {

	// Use this for initialization
	void OnClick()
	{
		// Forwards the click to UIMain.
		UIMain.instance.ExitTuituWarBtnFunc();
	}
}
