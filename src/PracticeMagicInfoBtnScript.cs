/*
 * Parses the object's name as an id in Start and sends it to PracticeMagicInfoBtnFunc on click.
 */
using UnityEngine;

public class PracticeMagicInfoBtnScript : MonoBehaviour {
	private	int	id;
	// Use this for initialization
	void Start () {
		id = int.Parse(name);
	}
	
	void OnClick()
	{
		UIMain.instance.PracticeMagicInfoBtnFunc(id);
		
	}
}
