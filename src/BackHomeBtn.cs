/*
 * On click, calls UIMain's handler for returning to the home view.
 */
using UnityEngine;

public class BackHomeBtn : MonoBehaviour {

	void OnClick ()
	{			
		UIMain.instance.BackHomeBtnFunc();
	}
}
