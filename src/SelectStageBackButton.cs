using UnityEngine;

public class SelectStageBackButton : MonoBehaviour {
	// Use this for initialization
	void OnClick()
	{
		Debug.Log( "SelectStageBackButton" );
		
		// Forwards the click to UIMain.
		UIMain.instance.OnPointCanelBtnFunc();
	}
}
