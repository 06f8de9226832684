/*
 * When OnClosePanel runs, it calls one close handler, picked by the CurPanel value set on this
 * component. A reward card goes to DailyRewardManager, and every other listed panel goes to a
 * UIMain close method. Null, or any value not listed, falls through the switch and does nothing.
 */
using UnityEngine;

public class AnimationEvent : MonoBehaviour {
	public enum PanelType
	{
		RewardCard,
		ChangenameUseCash,
		SystemSetting,
		AcountBind,
		FindPassword,
		OtherAcount,
		NoticPanel,
		Null,
	}
	
	/// <summary>
	/// Set on each component instance, and the only thing that decides which handler OnClosePanel
	/// runs.
	/// </summary>
	public PanelType CurPanel;

	public void OnClosePanel ()
	{
		switch (CurPanel)
		{
			case PanelType.RewardCard:
				//when the reward card open,the animation is end,it will be call this function.
				RewardCardUpOver();
				break;
			
			case PanelType.ChangenameUseCash:
				OnCloseChangenameUseCashBoxPanel();
				break;
			
			case PanelType.SystemSetting:
				OnCloseSystemSettingPanel();
				break;
			
			case PanelType.AcountBind:
				OnCloseAcountBindPanel();
				break;
			
			case PanelType.FindPassword:
				OnCloseFindPasswordPanel();
				break;
			
			case PanelType.OtherAcount:
				OnCloseOtherAcountPanel();
				break;
			
			case PanelType.NoticPanel:
				OnCloseNoticPanel();
				break;
		}
	}
	
	//when the reward card open,the animation is end,it will be call this function.
	void RewardCardUpOver()
	{
		// Passes this GameObject's name, so the reward manager gets the finished card identified
		// by its object.
		DailyRewardManager.Instance.CheckRewardAnimationOver(name);
	}
	
	void OnCloseChangenameUseCashBoxPanel ()
	{
		UIMain.instance.CloseChangeNameUseCashBoxPanle();
	}
	
	void OnCloseSystemSettingPanel ()
	{
		UIMain.instance.CloseSystemSetPanel();
	}
	
	void OnCloseAcountBindPanel ()
	{
		UIMain.instance.CloseAccountBindPanel();
	}
	
	void OnCloseFindPasswordPanel ()
	{
		UIMain.instance.CloseFindPasswordPanel();
	}
	
	void OnCloseOtherAcountPanel ()
	{
		// OtherAcount closes the user login panel, not a panel named after it.
		UIMain.instance.CloseUserLoginPanel();
	}
	
	void OnCloseNoticPanel ()
	{
		UIMain.instance.CloseNoticePanel();
	}
}
