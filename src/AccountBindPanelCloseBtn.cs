/*
 * On click, calls UIMain's handler that closes the account-binding panel.
 */
using UnityEngine;

public class AccountBindPanelCloseBtn : MonoBehaviour
{	
	void OnClick ()
	{	
		UIMain.instance.AccountBindCloseBtnFunc();
	}
}
