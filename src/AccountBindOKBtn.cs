/*
 * On click, calls UIMain's account-binding confirm handler through its shared instance.
 */
using UnityEngine;

public class AccountBindOKBtn : MonoBehaviour 
{
	void OnClick ()
	{	
		UIMain.instance.AccountBuindOKBtnFunc();
	}
}
