/*
 * On click, calls UIMain's battle report button handler through its shared instance.
 */
using UnityEngine;

public class BFReportBtnScript : MonoBehaviour {

	void OnClick ()
	{
		UIMain.instance.BFReportBtnFunc();
	}
}
