using UnityEngine;

public class TuituReturnBtn:MonoBehaviour
{
	// Use this for initialization
	void OnClick( )
	{
		UIMain.instance.TuituReturnBtnFunc();
	}
}
