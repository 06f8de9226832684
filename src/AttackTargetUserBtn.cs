/*
 * On click, calls UIMain's handler for attacking the target user.
 */
using UnityEngine;

public class AttackTargetUserBtn : MonoBehaviour {

	void OnClick ()
	{			
		UIMain.instance.AttackTargetUserBtnFunc();
	}
}
