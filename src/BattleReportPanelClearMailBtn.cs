/*
 * On click, asks UIMain's battle report panel to clear its mail.
 */
using UnityEngine;

public class BattleReportPanelClearMailBtn : MonoBehaviour 
{
	void OnClick ()
	{	
		UIMain.instance.BattleReportPanel_OnClearMailBtnClick();
	}
}
