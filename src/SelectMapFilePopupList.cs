/*
 * Sends the text of the first UILabel under the child named Label to UIMain as the chosen map.
 */
using UnityEngine;

public class SelectMapFilePopupList:MonoBehaviour
{	
	// Use this for initialization
	void OnClick( )
	{
		Transform tran = gameObject.transform.FindChild("Label");
		
		if( tran != null)
		{
			UILabel label = tran.GetComponentInChildren<UILabel>();
			
			if( label ) 
			{
				Debug.Log( "OnClick label" + label.text );
				UIMain.instance.OnSelectMapFunc(label.text); 
			}
		}
	}
}
