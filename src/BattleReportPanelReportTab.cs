/*
 * On click, switches UIMain's battle report panel to its report tab.
 */
using UnityEngine;

public class BattleReportPanelReportTab : MonoBehaviour
{
	void OnClick ()
	{	
		UIMain.instance.BattleReportPanel_ShowReport();
	}
}
