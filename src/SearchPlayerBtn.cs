/*
 * Disables its UIButton on start; clicks still forward to UIMain's player search.
 */
using UnityEngine;

public class SearchPlayerBtn:MonoBehaviour
{
	void Start()
	{
		gameObject.GetComponent<UIButton>().enabled = false;
	}
	// Use this for initialization
	void OnClick( )
	{
		UIMain.instance.OnSearchPlayerBtnFunc();
	}
}
