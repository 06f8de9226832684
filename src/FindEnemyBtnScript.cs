/*
 * Forwards a click to UIMain's FindEnemyBtnFunc; Start does nothing.
 */
using UnityEngine;

public class FindEnemyBtnScript : MonoBehaviour {

	void Start () {
	}
	
	void OnClick()
	{
		UIMain.instance.FindEnemyBtnFunc();
	}
}
