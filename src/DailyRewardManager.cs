using UnityEngine;

/// <summary>
/// The daily reward panel (the scene object "DailyRewardPanel"). Its reward is the VIP daily
/// resources: at login the server tells whether they are still to take (CanGetPersonReward), a click
/// on a reward card asks for them and turns the card, and the reply adds the gold and crystal
/// (NetMall.On_LS2C_VipRescAwardOK). Like the other panels it is shown and hidden by moving it.
/// </summary>
public class DailyRewardManager : MonoBehaviour
{
	private static DailyRewardManager sInstance = null;
	public static DailyRewardManager Instance
	{
		get
		{
			if (sInstance == null)
			{
				sInstance = GameObject.Find("DailyRewardPanel").GetComponent<DailyRewardManager>();
			}
			return sInstance;
		}
	}

	/// <summary>
	/// Set from NetMall.On_LS2C_QueryVipRescAwardResult: the reward of today is not taken yet.
	/// </summary>
	public bool CanGetPersonReward = false;

	private string mTurningCard = null;     //正在翻开的奖励卡

	void Start()
	{
		sInstance = this;
		Close();
	}

	public bool isCanGetRaward()
	{
		return CanGetPersonReward;
	}

	/// <summary>
	/// The cards are spread over the width of the screen.
	/// </summary>
	public void SelfAdapt(float xscale)
	{
		foreach (Transform child in transform)
		{
			Vector3 position = child.localPosition;
			position.x *= xscale;
			child.localPosition = position;
		}
	}

	public void Open()
	{
		transform.localPosition = Vector3.zero;
	}

	public void Close()
	{
		transform.localPosition = new Vector3(2500, 0, 0);
	}

	/// <summary>
	/// cardName is the card whose button was clicked. One card turns at a time, and only while the
	/// reward is still to take.
	/// </summary>
	public void RewardButtonClick(string cardName)
	{
		if (!CanGetPersonReward || mTurningCard != null)
		{
			return;
		}
		CanGetPersonReward = false;
		mTurningCard = cardName;
		NetMall.instance.VipRescAward();
		Transform card = HelperTool.FindChildTransform(GetComponentsInChildren<Transform>(true), cardName);
		if (card != null && card.animation != null)
		{
			card.animation.Play();
		}
		else
		{
			mTurningCard = null;
		}
	}

	/// <summary>
	/// Called by the card's AnimationEvent when it has turned.
	/// </summary>
	public void CheckRewardAnimationOver(string cardName)
	{
		if (cardName == mTurningCard)
		{
			mTurningCard = null;
		}
	}

	/// <summary>
	/// The reward was taken: the entry button on the main screen goes.
	/// </summary>
	public void GetNormalRewardOK()
	{
		if (!isCanGetRaward())
		{
			UIMain.instance.HideDailyRewardButton();
		}
	}
}
