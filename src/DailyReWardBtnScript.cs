/*
 * Passes the parent object's name to DailyRewardManager's RewardButtonClick on click.
 */
using UnityEngine;

public class DailyReWardBtnScript : MonoBehaviour {
	
	void OnClick()
	{
		DailyRewardManager.Instance.RewardButtonClick(this.transform.parent.gameObject.name);
	}
	
}
