/*
 * Passes this object's name string, unparsed, to UIMain's PlayerActionBtnFunc on click.
 */
using UnityEngine;

public class PlayerActionBtnScript : MonoBehaviour {

	void OnClick()
	{
		UIMain.instance.PlayerActionBtnFunc(name);
	}
}
