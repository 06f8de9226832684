/*
 * Forwards a click on this object to GameMain's LogOutGame.
 */
using UnityEngine;

public class LogoutBtn : MonoBehaviour {
	void OnClick()
	{
		GameMain.instance.LogOutGame();
	}
}
