using UnityEngine;

public class AttackButton:MonoBehaviour
{
	// Use this for initialization
	void OnClick( )
	{		
		// Uses the stage button clicked last; this fails if none has been clicked.
		UIMain.instance.AttackBtnFunc( StageButton.GetClickButton().transform.parent );
	}
}
