/*
 * Passes this button's own GameObject to UIMain's BattleReportPanel_OnMailBGBtnClick on click.
 */
using UnityEngine;

public class MailBGBtn : MonoBehaviour {

	void OnClick()
	{
		UIMain.instance.BattleReportPanel_OnMailBGBtnClick(gameObject);
	}
}
