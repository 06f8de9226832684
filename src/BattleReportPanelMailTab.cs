/*
 * On click, switches UIMain's battle report panel to its mail tab.
 */
using UnityEngine;

public class BattleReportPanelMailTab : MonoBehaviour {
	
	void OnClick ()
	{			
		UIMain.instance.BattleReportPanel_ShowMail();
	}
}
