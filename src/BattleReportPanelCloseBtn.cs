/*
 * On click, calls UIMain's method that closes the battle report panel.
 */
using UnityEngine;

public class BattleReportPanelCloseBtn : MonoBehaviour 
{	
	void OnClick ()
	{		
		UIMain.instance.CloseBattleReportPanel();
	}
}
