using UnityEngine;

public class RenbeNorCenterBtnScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick()
	{
		// Forwards the click to UIMain, which does the work.
		UIMain.instance.RenbeNorCenterBtnFunc();
	}
}
