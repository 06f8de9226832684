using UnityEngine;

public class NetLoginOKBtn:MonoBehaviour
{	
	// Use this for initialization
	void OnClick( )
	{
		// Forwards the click to UIMain.
		UIMain.instance.NetLoginOKBtn();
	}
}
