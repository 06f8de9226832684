using UnityEngine;

public class NetLoginBtn:MonoBehaviour
{
	// Use this for initialization
	void OnClick( )
	{			
		// Forwards the click to UIMain.
		UIMain.instance.NetLoginBtnFunc();
	}
}
