using UnityEngine;

public class NetLoginPanelCloseBtn:MonoBehaviour
{
	// Use this for initialization
	void OnClick( )
	{		
		// Forwards the click to UIMain.
		UIMain.instance.NetLoginPanelCloseBtn();
	}
}
