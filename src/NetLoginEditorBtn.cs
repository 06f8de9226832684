using UnityEngine;

public class NetLoginEditorBtn:MonoBehaviour
{
	// Use this for initialization
	void OnClick( )
	{		
		// Forwards the click to UIMain.
		UIMain.instance.NetLoginEditorBtn();
	}
}
