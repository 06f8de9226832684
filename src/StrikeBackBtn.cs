using UnityEngine;

public class StrikeBackBtn:MonoBehaviour
{
	// Use this for initialization
	void OnClick( )
	{		
		// Passes the grandparent object, so the button must sit two levels under its list item.
		UIMain.instance.StrikeBackBtn( gameObject.transform.parent.parent.gameObject );
	}
}
