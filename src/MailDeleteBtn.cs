/*
 * Passes the parent GameObject, not this button, to UIMain's
 * BattleReportPanel_OnMailDeleteBtnClick.
 */
using UnityEngine;

public class MailDeleteBtn : MonoBehaviour {

	void OnClick()
	{
		UIMain.instance.BattleReportPanel_OnMailDeleteBtnClick(transform.parent.gameObject);
	}
}
