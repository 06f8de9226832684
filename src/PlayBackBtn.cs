using UnityEngine;

public class PlayBackBtn:MonoBehaviour
{
	// Use this for initialization
	void OnClick( )
	{		
		// Passes the grandparent object, so the button must sit two levels under its list item.
		UIMain.instance.PlayBackBtnFunc( gameObject.transform.parent.parent.gameObject );
	}
}
