using UnityEngine;

public class MenuBtn : MonoBehaviour {


	// Use this for initialization
	void OnClick()
	{
		// The object's name selects which stage panel opens.
		UIMain.instance.OpenStageSelectPanelBtnFunc(name);
	}
}
