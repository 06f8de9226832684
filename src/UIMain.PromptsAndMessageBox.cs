/*
 * Drives the confirmation panel for spending cash, short prompt toasts, a general message box,
 * relogin and version prompts, the UI reset after relogin, newbie-guide checks and chat-button
 * visibility. A purchase starts with an entry point such as BuildQueueAddFunc,
 * WarProtectTimeAddFunc or ShopResourceAddFunc. It builds a list of bool delegates that
 * UseCashFunc later runs in order, stopping at the first false. The parameterless overloads read
 * an index field (ProtectAddIndex, ShopResourceAddIndex), which must be stored before the panel is
 * shown. Panels are hidden by moving them to x 2500 and deactivating their child transforms, and
 * shown by moving them back to x 0. OpenBoxPanel stores two callbacks that BoxCloseBtnFunc and
 * BoxYesBtnFunc invoke after closing the box.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public partial class UIMain : MonoBehaviour
{
	//----------------[用钻界面]
	/// <summary>
	/// 关闭用钻界面.
	/// </summary>
	void CloseUseCash()
	{
		// The guard makes repeated calls harmless, so the state change below runs at most once per
		// opening.
		if(isUseCashPanelOpen)
		{
			ShowHideUseCashPanel(false);
			
			// ShowReturnLastState asks for a return to LastUIState instead of ExitUIState. It is
			// cleared here so the return applies to this one closing only.
			if(ShowReturnLastState)
			{
				ShowReturnLastState = false;
				ChangeUIState(LastUIState);
			}
			else
			{
				ExitUIState();
			}
                
			isUseCashPanelOpen = false;
		}
	}

	/// <summary>
	/// 显示/隐藏用钻界面.
	/// </summary>
	void ShowHideUseCashPanel(bool isshow)
	{
		Debug.Log(isshow);
		
		// The flag is set before branching, so it matches the requested visibility in both camera
		// modes.
		isUseCashPanelOpen = isshow;
		Debug.Log("ScrollCameraOpenFlag=" + ScrollCameraOpenFlag);
		// With the scroll camera open, the panel is reparented under AlertCamera on both show and
		// hide. Otherwise only its position and children change.
		if(ScrollCameraOpenFlag)
		{
			if(isshow)
			{
				mUIReference.UseCashUIPanel.parent = mUIReference.AlertCamera;
				mUIReference.UseCashUIPanel.localPosition = new Vector3(0,0,-50);
				// Every child is activated first, and then the controls that do not apply are
				// switched off. Doing it in the other order would reactivate them.
				foreach(Transform tran in UseCashUIList)
				{
					tran.active = true;
				}
				// When curUseCashFlag is true, the shop shortcut is hidden and the spend controls
				// remain. When it is false, the cash sprite and needed-cash label are hidden,
				// leaving the shop shortcut.
				if(curUseCashFlag)
				{
					mUIReference.UseCashGoToShop.active = false;
				}
				else
				{
					mUIReference.UseCashSprite.active = false;
					mUIReference.UseCashNeedCash.active = false;
				}
			}
			else
			{
				mUIReference.UseCashUIPanel.parent = mUIReference.AlertCamera;
				mUIReference.UseCashUIPanel.localPosition = new Vector3(2500,0,-50);
				foreach(Transform tran in UseCashUIList)
				{
					tran.active = false;
				}
			}
		}
		else
		{
			// Same visibility rules as above, but the panel keeps its current parent.
			mUIReference.UseCashUIPanel.localPosition = new Vector3(isshow ? 0 : 2500, 0, -50);
			foreach(Transform tran in UseCashUIList)
			{
				tran.active = isshow;
			}
			if(isshow)
			{
				if(curUseCashFlag)
				{
					mUIReference.UseCashGoToShop.active = false;
				}
				else
				{
					mUIReference.UseCashSprite.active = false;
					mUIReference.UseCashNeedCash.active = false;
				}
			}
		}
		
	}

	void UseCashCloseFunc()
	{
		CloseUseCash();
	}

	/// <summary>
	/// On the spend path each delegate in UseCashToDo runs in list order. The panel closes only if
	/// none of them returns false. Otherwise the panel closes and the cash shop opens.
	/// </summary>
	void UseCashFunc()
	{
		if(curUseCashFlag)
		{
			if(UseCashToDo != null)
			{
				foreach(TNRB_DELEGATE func in UseCashToDo)
				{
					// For a resource exchange the list holds ShopResourceAddFunc and then
					// CashShopReflash. If the fill returns false, the refresh is skipped and the
					// panel stays open.
					if(!func())
						return;
				}
			}
			CloseUseCash();
		}
		else
		{
			CloseUseCash();
			GoToShop();
		}
	}

	public void GoToShop()
	{
		Debug.Log("gotoshop");	
		// Any other in-shop page is closed first, and the cash shop is opened directly in every
		// case.
		if(inshop_state != INSHOP_STATE.CashShop_State)
		{
			CloseInShop();
		}
		OpenCashShopImmediately();
	}

	public void GoToShopBuyCash()
	{
		// Closes the panel belonging to the current state before switching to the shop. States not
		// listed in the switch leave their panel as it is.
		CloseCurPanelForUseCash();
		GoToShop();
	}

	private void CloseCurPanelForUseCash()
	{
		switch (mCurState)
		{
		case UI_State.Research_State:
			CloseReserachStatePanel();
			break;
		case UI_State.BuildingUpgrade_State:
			CloseBuildingUpgradePanel();
			break;
		case UI_State.Currahee_State:
			CloseCurraheeStatePanel();
			break;
		case UI_State.AdvanceSkill_State:
			ClosePracticeStatePanel();
			break;
		case UI_State.GuildUI_State:
			CloseGuildUIPanel();
			break;
		case UI_State.ChatUI_State:
			CloseChatPanlBtnFunc();
			break;
		case UI_State.ChangeNameUseCash_State:
			CloseChangeNameUseCashBoxPanle();
			break;
		case UI_State.BeastUI_State:
			SummonedBeastManager.instance.CloseBeastUI();
			// The beast reward panel is deactivated separately, with all of its children.
			SummonedBeastManager.instance.BeastRewardPanel.SetActiveRecursively(false);
			break;
		}
	}
	
	/// <summary>
	///  弹出提示信息
	/// </summary>
	public void PopPromptMessage(int ID)
	{
		// The config entry is found by the message ID. Its own ID field is then used as the text
		// key, and its Color is cast to TextColor.
		PromptMessageConfig.PromptMessageInfo pm = PromptMessageConfig.GetPromptMessageInfo(ID);
		
		TextManager.instance.AddText(LanguageConfig.GetText(pm.ID), (TextColor)pm.Color);
	}
	
	/// <summary>
	/// 替换弹出提示信息
	/// </summary>
	public void PopPromptMessage(int ID, List<int> vauleList)
	{
		PromptMessageConfig.PromptMessageInfo pm = PromptMessageConfig.GetPromptMessageInfo(ID);
		
		// In every overload, numbers fill "(n)" placeholders and strings fill "[n]" placeholders
		// in the localized text.
		TextManager.instance.AddText(ConvertReplaceString(LanguageConfig.GetText(pm.ID), vauleList), (TextColor)pm.Color);
	}
	
	public void PopPromptMessage(int ID, int vaule)
	{
		PromptMessageConfig.PromptMessageInfo pm = PromptMessageConfig.GetPromptMessageInfo(ID);
		
		TextManager.instance.AddText(ConvertReplaceString(LanguageConfig.GetText(pm.ID), vaule), (TextColor)pm.Color);
	}
	
	public void PopPromptMessage(int ID, List<string> strList)
	{
		PromptMessageConfig.PromptMessageInfo pm = PromptMessageConfig.GetPromptMessageInfo(ID);
		
		TextManager.instance.AddText(ConvertReplaceString(LanguageConfig.GetText(pm.ID), strList), (TextColor)pm.Color);
	}
	
	public void PopPromptMessage(int ID, string strList)
	{
		PromptMessageConfig.PromptMessageInfo pm = PromptMessageConfig.GetPromptMessageInfo(ID);
		
		TextManager.instance.AddText(ConvertReplaceString(LanguageConfig.GetText(pm.ID), strList), (TextColor)pm.Color);
		
	}
	
	public void PopPromptMessage(int ID, List<int> vauleList, List<string> strList)
	{
		PromptMessageConfig.PromptMessageInfo pm = PromptMessageConfig.GetPromptMessageInfo(ID);
		
		TextManager.instance.AddText(ConvertReplaceString(LanguageConfig.GetText(pm.ID), vauleList, strList), (TextColor)pm.Color);
	}
	
	public void PopPromptMessage(int ID, int vaule, string str)
	{
		PromptMessageConfig.PromptMessageInfo pm = PromptMessageConfig.GetPromptMessageInfo(ID);
		
		TextManager.instance.AddText(ConvertReplaceString(LanguageConfig.GetText(pm.ID), vaule, str), (TextColor)pm.Color);
	}
	
	/// <summary>
	/// 打开/关闭弹出提示框界面.
	/// +代表挪动位置
	/// </summary>
	void OpenCloseMessageBoxPanel(bool isOpen)
	{
		// Only moves the panel; the active state of its objects is not changed here.
		mUIReference.MessageBoxPanel.transform.localPosition = new Vector3(isOpen ? 0 : 2500, 0, 0);
	}
	
	void LoginPopPrompt()
	{
		List<string> list = new List<string>();
		list.Add(GameData.instance.PlayerName);
		// The player's name fills placeholder [0] of prompt 150205.
		PopPromptMessage(150205, list);
	}

	/// <summary>
	/// Replaces every "(i)" with the i-th value, for i from 0 to Count-1. For example, "(0) of (1)"
	/// with [50, 100] gives "50 of 100". "(1)" does not match inside "(10)", because the closing
	/// parenthesis must follow directly. The list must not be null.
	/// </summary>
	public string ConvertReplaceString(string str, List<int> vauleList)
	{
		string ret = str;
		for(int i = 0; i < vauleList.Count; i++)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append('(');sb.Append(i.ToString());sb.Append(')');
			ret = ret.Replace(sb.ToString(), vauleList[i].ToString());
		}
		return ret;
	}

	/// <summary>
	/// Only "(0)" is replaced, including each repeated occurrence.
	/// </summary>
	public string ConvertReplaceString(string str, int value)
	{
		string ret = str;
		StringBuilder sb = new StringBuilder();
		sb.Append('(');sb.Append("0");sb.Append(')');
		ret = ret.Replace(sb.ToString(), value.ToString());
		return ret;
	}

	/// <summary>
	/// Replaces each "[i]" with the i-th string, in index order. A substituted string that itself
	/// contains a later token such as "[1]" is replaced again on a later pass.
	/// </summary>
	public string ConvertReplaceString(string str, List<string> strList)
	{
		string ret = str;
		for(int i = 0; i < strList.Count; i++)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append('[');sb.Append(i.ToString());sb.Append(']');
			ret = ret.Replace(sb.ToString(), strList[i]);
		}
		return ret;
	}

	/// <summary>
	/// Only "[0]" is replaced.
	/// </summary>
	public string ConvertReplaceString(string str, string text)
	{
		string ret = str;
		StringBuilder sb = new StringBuilder();
		sb.Append('[');sb.Append("0");sb.Append(']');
		ret = ret.Replace(sb.ToString(), text);
		return ret;
	}
	
	/// <summary>
	/// All numeric placeholders are filled before any string placeholders. For example, "(0) [0]"
	/// with [3] and ["x"] gives "3 x".
	/// </summary>
	public string ConvertReplaceString(string str, List<int> vauleList, List<string> strList)
	{
		string ret = str;
		for(int i = 0; i < vauleList.Count; i++)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append('(');sb.Append(i.ToString());sb.Append(')');
			ret = ret.Replace(sb.ToString(), vauleList[i].ToString());
		}
		for(int i = 0; i < strList.Count; i++)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append('[');sb.Append(i.ToString());sb.Append(']');
			ret = ret.Replace(sb.ToString(), strList[i]);
		}
		return ret;
	}
	
	/// <summary>
	/// Fills "(0)" with the number and then "[0]" with the text.
	/// </summary>
	string ConvertReplaceString(string str, int value, string text)
	{
		string ret = str;
		StringBuilder sb = new StringBuilder();
		sb.Append('(');sb.Append("0");sb.Append(')');
		ret = ret.Replace(sb.ToString(), value.ToString());
		sb = new StringBuilder();
		sb.Append('[');sb.Append("0");sb.Append(']');
		ret = ret.Replace(sb.ToString(), text);
		return ret;
	}
	
	/// <summary>
	/// 增加建造队列操作
	/// </summary>
	public void BuildQueueAddFunc()
	{
		// Opens the spend panel only while fewer than 5 queues exist. At 5 or more the call does
		// nothing and shows no prompt.
		if(mGameData.TotalQueues < 5)
		{
			int UCNum = SceneMain.BuyBuildQueueNeedCash();
			List<TNRB_DELEGATE> action = new List<TNRB_DELEGATE>();
			action.Add(new TNRB_DELEGATE(SceneMain.instance.BuyOneBuildier));
			ShowUCForQueues(UCNum, action);
		}
	}

	/// <summary>
	/// 增加时间保护操作
	/// </summary>
	void WarProtectTimeAddFunc(int id)
	{
		WarProtectConfig.WarProtectInfo warprotectinfo = WarProtectConfig.GetWarProtectInfo(id);
		
		// LastBuyTime4ProtectList is indexed by ID-1, so protection IDs are 1-based. The cooldown
		// end is the last purchase time plus CD hours; a purchase at 10:00 with CD 24 unlocks at
		// 10:00 the next day.
		DateTime limittime = mGameData.LastBuyTime4ProtectList[warprotectinfo.ID - 1].AddHours(warprotectinfo.CD);
		if(limittime <= GameTimeManager.instance.Local_Time)
		{
			List<TNRB_DELEGATE> action = new List<TNRB_DELEGATE>();
			// The id is stored before the panel opens, because the parameterless overload reads it
			// when the spend delegates run.
			ProtectAddIndex = id;
			action.Add(new TNRB_DELEGATE(WarProtectTimeAddFunc));
			ShowUCForProtectTime(warprotectinfo.Price, warprotectinfo.Name, action);
		}
		else
		{
			List<string> strlist = new List<string>();
			// The remaining time is rounded up to whole seconds and formatted into [0] of text
			// 140228. It is shown in a center-button box with no callbacks.
			strlist.Add(HelperTool.IntSecondsToDHString(HelperTool.Ceil((limittime - GameTimeManager.instance.Local_Time).TotalSeconds)));
			OpenBoxPanel(LanguageConfig.GetText(140208),
					ConvertReplaceString(LanguageConfig.GetText(140228), strlist), 
					null, null, 
					UIMain.MessageBoxType.eMBT_NoCancel);
		}
	}

	/// <summary>
	/// Bool form used as a spend delegate; it buys the protection stored in ProtectAddIndex.
	/// </summary>
	bool WarProtectTimeAddFunc()
	{
		return SceneMain.instance.BuyProtectTime(ProtectAddIndex);
	}

	/// <summary>
	/// 交换膜的过程
	/// </summary>
	void ShopResourceAddFunc(int id)
	{
		// IDs 2001 to 2003 are gold fills (type 1) of the 10, 50 and 100 sizes, and 2004 to 2006
		// are the matching crystal fills (type 2). Any other id keeps all three values at 0.
		int curResType = 0;
		int resAddNum = 0;
		int needUCNum = 0;
		switch(id)
		{
		case 2001:
			curResType = 1;
			resAddNum = mSceneMain.GetFillGold10();
			needUCNum = SceneMain.EC_GOLD_NEED_CASH(resAddNum);
			break;
		case 2002:
			curResType = 1;
			resAddNum = mSceneMain.GetFillGold50();
			needUCNum = SceneMain.EC_GOLD_NEED_CASH(resAddNum);
			break;
		case 2003:
			curResType = 1;
			resAddNum = mSceneMain.GetFillGold100();
			needUCNum = SceneMain.EC_GOLD_NEED_CASH(resAddNum);
			break;
		case 2004:
			curResType = 2;
			resAddNum = mSceneMain.GetFillCrystal10();
			needUCNum = SceneMain.EC_CRYSTAL_NEED_CASH(resAddNum);
			break;
		case 2005:
			curResType = 2;
			resAddNum = mSceneMain.GetFillCrystal50();
			needUCNum = SceneMain.EC_CRYSTAL_NEED_CASH(resAddNum);
			break;
		case 2006:
			curResType = 2;
			resAddNum = mSceneMain.GetFillCrystal100();
			needUCNum = SceneMain.EC_CRYSTAL_NEED_CASH(resAddNum);
			break;
		}
		// A zero amount covers both an unknown id and a fill getter that returns 0. Either case
		// shows prompt 130215 instead of the panel.
		if(resAddNum == 0)
		{
			instance.PopPromptMessage(130215);
		}
		else
		{
			List<TNRB_DELEGATE> action = new List<TNRB_DELEGATE>();
			// The id is stored so that the parameterless overload can repeat the same fill once
			// the spend is confirmed.
			ShopResourceAddIndex = id;
			action.Add(new TNRB_DELEGATE(ShopResourceAddFunc));
			action.Add(new TNRB_DELEGATE(CashShopReflash));
			ShowUCForExchangeResource(needUCNum, curResType, resAddNum, action);
		}
	}

	/// <summary>
	/// Repeats the id mapping with the actual fill calls. An unrecognised index returns false,
	/// which stops the delegate chain in UseCashFunc.
	/// </summary>
	public bool ShopResourceAddFunc()
	{
		switch (ShopResourceAddIndex)
		{
		case 2001:
			return mSceneMain.FillGold10();
		case 2002:
			return mSceneMain.FillGold50();
		case 2003:
			return mSceneMain.FillGold100();
		case 2004:
			return mSceneMain.FillCrystal10();
		case 2005:
			return mSceneMain.FillCrystal50();
		case 2006:
			return mSceneMain.FillCrystal100();
		default:
			return false;
		}
	}
	
	void BoxInit()
	{
		// Caches the box's child transforms and finds the labels and four buttons by their object
		// names. It must run before OpenBoxPanel, which uses these fields.
		PromptBoxCompentList = HelperTool.GetChildrenTransform(mUIReference.MessageBoxPanel.transform, true);
		
		m_BoxTitle = HelperTool.FindChildTransform(PromptBoxCompentList, "Title").GetComponent<UILabel>();
		m_BoxText = HelperTool.FindChildTransform(PromptBoxCompentList, "Text").GetComponent<UILabel>();
		
		m_MessageBoxYesBtn = HelperTool.FindChildTransform(PromptBoxCompentList, "YesBtn");
		m_MessageBoxCenterYesBtn = HelperTool.FindChildTransform(PromptBoxCompentList, "CenterYesBtn");
		m_MessageBoxCloseBtn = HelperTool.FindChildTransform(PromptBoxCompentList, "CloseBtn");
		m_MessageBoxCancelBtn = HelperTool.FindChildTransform(PromptBoxCompentList, "CancelBtn");
		
		mUIReference.MessageBoxPanel.gameObject.SetActiveRecursively(false);
	}
	void OpenCloseBoxPanel(bool isOpen)
	{
		UseCashCloseBtnFunc();
		
		// The whole panel is activated or deactivated recursively, and then the cached children
		// are set again according to the camera mode. Z is 50 here, while the cash panel uses -50.
		mUIReference.MessageBoxPanel.gameObject.SetActiveRecursively(isOpen);
		
		if(ScrollCameraOpenFlag)
		{
			if(isOpen)
			{
				mUIReference.MessageBoxPanel.transform.parent = mUIReference.AlertCamera;
				mUIReference.MessageBoxPanel.transform.localPosition = new Vector3(0, 0, 50);
				foreach(Transform tran in PromptBoxCompentList)
				{
					tran.active = true;
				}
			}
			else
			{
				mUIReference.MessageBoxPanel.transform.parent = mUIReference.AlertCamera;
				mUIReference.MessageBoxPanel.transform.localPosition = new Vector3(2500, 0, 50);
				foreach(Transform tran in PromptBoxCompentList)
				{
					tran.active = false;
				}
			}
		}
		else
		{
			mUIReference.MessageBoxPanel.transform.localPosition = new Vector3(isOpen ? 0 : 2500, 0, 50);
			foreach(Transform tran in PromptBoxCompentList)
			{
				tran.active = isOpen;
			}
		}
	}
	/// <summary>
	/// Either callback may be null; the matching button then only closes the box. eMBT selects
	/// which buttons are visible.
	/// </summary>
	public void OpenBoxPanel(string Title, string Text,
								OnBoxFunc OnCloseFunc, OnBoxFunc OnOkFunc,
								MessageBoxType eMBT = MessageBoxType.eMBT_None)
	{
		BoxPanelOpenFlag = true;
		
		m_eMessageBoxType = eMBT;
		
		OpenCloseBoxPanel(true);
		
		m_OnCloseFunc = OnCloseFunc;
		m_OnOkFunc = OnOkFunc;
		m_BoxTitle.text = Title;
		m_BoxText.text = Text;
		
		// None shows Yes and Cancel. NoOK shows only Close. NoOKAndCancel shows no button.
		// NoCancel shows only the centered Yes.
		switch (m_eMessageBoxType)
		{
		case MessageBoxType.eMBT_None:
			m_MessageBoxYesBtn.gameObject.SetActiveRecursively(true);
			m_MessageBoxCloseBtn.gameObject.SetActiveRecursively(false);
			m_MessageBoxCancelBtn.gameObject.SetActiveRecursively(true);
			m_MessageBoxCenterYesBtn.gameObject.SetActiveRecursively(false);
			break;
		case MessageBoxType.eMBT_NoOK:
			m_MessageBoxYesBtn.gameObject.SetActiveRecursively(false);
			m_MessageBoxCloseBtn.gameObject.SetActiveRecursively(true);
			m_MessageBoxCancelBtn.gameObject.SetActiveRecursively(false);
			m_MessageBoxCenterYesBtn.gameObject.SetActiveRecursively(false);
			break;
		case MessageBoxType.eMBT_NoOKAndCancel:
			m_MessageBoxYesBtn.gameObject.SetActiveRecursively(false);
			m_MessageBoxCloseBtn.gameObject.SetActiveRecursively(false);
			m_MessageBoxCancelBtn.gameObject.SetActiveRecursively(false);
			m_MessageBoxCenterYesBtn.gameObject.SetActiveRecursively(false);
			break;
		case MessageBoxType.eMBT_NoCancel:
			m_MessageBoxYesBtn.gameObject.SetActiveRecursively(false);
			m_MessageBoxCloseBtn.gameObject.SetActiveRecursively(false);
			m_MessageBoxCancelBtn.gameObject.SetActiveRecursively(false);
			m_MessageBoxCenterYesBtn.gameObject.SetActiveRecursively(true);
			break;
		}
	}
	
	void CloseBoxPanel()
	{
		// The flag keeps a second close from running the hide logic again.
		if(BoxPanelOpenFlag)
		{
			BoxPanelOpenFlag = false;
			OpenCloseBoxPanel(false);
			m_MessageBoxYesBtn.gameObject.SetActiveRecursively(true);
			m_MessageBoxCloseBtn.gameObject.SetActiveRecursively(true);
		}
	}
	
	public void BoxCloseBtnFunc()
	{
		// The box is closed before the callback runs. A callback that opens another box therefore
		// keeps it open, which would not happen if the close came afterwards.
		CloseBoxPanel();
		if (m_OnCloseFunc != null)
		{
			m_OnCloseFunc();
		}
	}
	
	public void BoxYesBtnFunc()
	{
		CloseBoxPanel();
		if (m_OnOkFunc != null)
		{
			m_OnOkFunc();
		}
	}
	
	public void PromptReLogin(byte type)
	{
        switch (type)
        {
            // Types 1 to 4 differ only in message text, and both buttons relog in. Type 5 closes
            // the login box first and logs out instead. Any other value shows nothing.
            case 1: OpenBoxPanel(LanguageConfig.GetText(150017), LanguageConfig.GetText(150010), GameMain.instance.NIReLogin, GameMain.instance.NIReLogin, MessageBoxType.eMBT_NoCancel); break;
            case 2: OpenBoxPanel(LanguageConfig.GetText(150017), LanguageConfig.GetText(150009), GameMain.instance.NIReLogin, GameMain.instance.NIReLogin, MessageBoxType.eMBT_NoCancel); break;
            case 3: OpenBoxPanel(LanguageConfig.GetText(150017), LanguageConfig.GetText(150011), GameMain.instance.NIReLogin, GameMain.instance.NIReLogin, MessageBoxType.eMBT_NoCancel); break;
            case 4: OpenBoxPanel(LanguageConfig.GetText(150017), LanguageConfig.GetText(150012), GameMain.instance.NIReLogin, GameMain.instance.NIReLogin, MessageBoxType.eMBT_NoCancel); break;
            case 5: CloseLoginBoxPanel(); OpenBoxPanel(LanguageConfig.GetText(150017), LanguageConfig.GetText(150010), GameMain.instance.LogOutGame, GameMain.instance.LogOutGame, MessageBoxType.eMBT_NoCancel); break;
        }
        
	}
	
	public void VersionUpdate(string vc)
	{
        string str = string.Empty;
        OnBoxFunc fun = null;
		List<string> strlist = new List<string>();
		strlist.Add(vc);
        // The editor build shows the text with no OK callback. Android and iOS attach their own
        // update handler, and iOS uses text 150211. Any other version leaves the text empty.
        switch (GameDefine.VERSION)
        {
            case VERSION_TYPE.EDITOR:
                str = ConvertReplaceString(LanguageConfig.GetText(150212), strlist);
                break;
            case VERSION_TYPE.ANDROID:
				str = ConvertReplaceString(LanguageConfig.GetText(150212), strlist);
                fun = GameMain.instance.AndroidGameVersionUpdate;
                break;
            case VERSION_TYPE.IOS:
				str = ConvertReplaceString(LanguageConfig.GetText(150211), strlist);
                fun = GameMain.instance.IOSGameVersionUpdate;
                break;
        }
        CloseLoginBoxPanel();
        OpenBoxPanel(LanguageConfig.GetText(150213), str, null, fun, MessageBoxType.eMBT_NoCancel);
	}
	
	public void UIResumeForReLogin()
	{
		// The notice panel is closed only if it exists. Then every state is reset and the cache is
		// cleared.
		if (NoticePanel != null)
		{
			CloseNoticePanel();
		}
		
		ResumeAllState();
		
		ClearCache();
	}
	
	private void ResumeAllState()
	{
		// The cash panel and the message box are closed, and the scroll-camera flag is cleared,
		// before the state-specific close in the switch runs.
		if (mCurState == UI_State.UseCash_State)
		{
			CloseUseCash();
		}
		CloseBoxPanel();
		ScrollCameraOpenFlag = false;
		
		switch (mCurState)
		{
		case UI_State.Shop_State:
			AllConsumeClose();
			break;
		case UI_State.InShop_State:
			AllConsumeClose();
			break;
		case UI_State.Currahee_State:
			CloseCurraheeState();
			break;
		case UI_State.AdvanceSkill_State:
			ClosePracticeState();
			break;
		case UI_State.War_State:
			CloseWarState();
			break;
		case UI_State.Task_State:
			CloseTaskWindow();
			break;
		case UI_State.Tuitu_State:
			CloseWorldSelectPanel();
			break;
		case UI_State.InTuitu_State:
			CloseStageSelectPanel();
			break;
		case UI_State.TuituWar_State:
			CloseTuituWar();
			break;
		case UI_State.BattleReport_Stage:
			CloseBattleReportPanel();
			break;
		case UI_State.Research_State:
			CloseResearchState();
			break;
		case UI_State.BuildingUpgrade_State:
			CloseBuildingUpgradePanel();
			break;
		case UI_State.BuildingInfo_State:
			CloseBuildingInfoPanel();
			break;
		case UI_State.LandReport_State:
			CloseLandReport();
			break;
		case UI_State.RankList_State:
			CloseRankList();
			break;
		case UI_State.SystemSet_State:
			CloseSystemSetPanel();
			break;
		case UI_State.AccountBind_State:
			CloseAccountBindPanel();
			break;
		case UI_State.Help_State:
			// Closing help from the settings path returns to the settings panel. The VIP help
			// state only closes.
			CloseHelpPanel();
			OpenSystemSetPanel();
			break;
		case UI_State.VipHelp_State:
			CloseHelpPanel();
			break;
		case UI_State.DefWar_State:
			CloseDefenseWarState();
			break;
		case UI_State.Load_State:
			CloseBeAttackBoxPanel();
			break;
		case UI_State.WarWait_State:
			CloseWarWaitState();
			break;
		case UI_State.TuituWarWait_State:
			CloseTuituWarWaitState();
			break;
		case UI_State.TuituWarOver_State:
			CloseTuituWar();
			break;
		case UI_State.Login_State:
			CloseLoginPanel();
			break;
		case UI_State.GuildUI_State:
			CloseGuildUIPanel();
			break;
		case UI_State.GuildUpgrade_State:
			CloseGuildUpgradeUIPanel();
			break;
		case UI_State.GuildWar_State:
			CloseGuildWarUIPanel();
			break;
		case UI_State.ChatUI_State:
			ChatManager.instance.CloseChatPanl();
			break;
		case UI_State.DailyReward_State:
			CloseDailyRewardPanel();
			break;
		case UI_State.BeastUI_State:
			SummonedBeastManager.instance.CloseBeastUI();
			break;
		case UI_State.ChangeNameUseCash_State:
			CloseChangeNameUseCashBoxPanle();
			break;
		}
		
		// After the per-state close, visitor accounts relog as visitors, the login panel is reset,
		// and any running guide is ended.
		if (m_isVisitUser)
		{
			VisitReLogin();
		}
		LoginResetPanel();
		
		if (m_isNewbieGuide)
		{
			NewbieGuideLogic.instance.NewbieGuideOver();
		}
		
		if (mCurState == UI_State.PlayerAction_State)
		{
			ExitPlayerActions();
		}
	}
	
	private void ClearCache()
	{

	}
	
	// 新手指引相关定义
	public bool isNewbieGuide
	{
		get { return m_isNewbieGuide; }
		set	{ m_isNewbieGuide = value; }
	}
	
	public void NewbieGuideResponse(OperationEnum UserOperation)
	{
		// Operations are reported to the guide only while it is active.
		if (!m_isNewbieGuide)
		{
			return;
		}
		NewbieGuideLogic.instance.ResponseUserOpertion(UserOperation);
	}
	
	public bool NewbieGuideIsShielOperation(OperationEnum userOp)
	{
		// Outside the guide, no operation is blocked.
		if (!m_isNewbieGuide)
		{
			return false;
		}
		return NewbieGuideLogic.instance.IsShieldOperation(userOp);
	}

	public bool NewbieGuideIsCanSelectBuild(BuildingInfo bi)
	{
		if (!m_isNewbieGuide)
		{
			return true;
		}
		
		// During the guide, debris can never be selected. Other buildings depend on the guide's
		// rules for that building ID.
		if (bi.Info.BuildingClass == BUILDING_TYPE.Debris)
		{
			return false;
		}
		
		return NewbieGuideLogic.instance.IsCanSelectBuild(bi.Building_ID);
	}
	
	public bool NewbieGuideClickSelectBuild()
	{
		if (!m_isNewbieGuide)
		{
			return true;
		}
		
		// During the guide, a click is refused while a building is already selected.
		if (BuildingManager.instance.BuildingState == BuildingManager.BUILDING_STATE.BuildingSelected_State)
		{
			return false;
		}
		
		return true;
	}

	public void NewbieGuideCloseUseCash()
	{
		if (!m_isNewbieGuide)
		{
			return;
		}
		// Unlike CloseUseCash, this path never returns to LastUIState; it always exits the current
		// state.
		ShowHideUseCashPanel(false);
		ShowReturnLastState = false;
		ExitUIState();
	}

	public GameObject NewbieGuidePanel
	{
		get { return m_NewbieGuidePanel; }
	}
	
	
	private void GetScreenScale()
	{
		m_eScreenScale = ScreenScaleEnum.eSSE_None;
		
		// The width-to-height ratio is matched against known ratios within 0.01. For example,
		// 1136x640 gives 1.775, which matches 16:9. A zero height gives an infinite or NaN ratio
		// that matches nothing, so the result is Other.
		float screenScale = (float)GameSystemInfo.ScreenWidth / (float)GameSystemInfo.ScreenHeight;
		if (Math.Abs(screenScale - 1.3333334f) <= 0.01f)
		{
			m_eScreenScale = ScreenScaleEnum.eSSE_4_3;
		}
		else if (Math.Abs(screenScale - 1.5f) <= 0.01f)
		{
			m_eScreenScale = ScreenScaleEnum.eSSE_3_2;
		}
		else if (Math.Abs(screenScale - 1.7777778f) <= 0.01f)
		{
			m_eScreenScale = ScreenScaleEnum.eSSE_16_9;
		}
		else if (Math.Abs(screenScale - 1.6f) <= 0.01f)
		{
			m_eScreenScale = ScreenScaleEnum.eSSE_16_10;
		}
		else if (Math.Abs(screenScale - 1.6666666f) <= 0.01f)
		{
			m_eScreenScale = ScreenScaleEnum.eSSE_5_3;
		}
		else if (Math.Abs(screenScale - 1.25f) <= 0.01f)
		{
			m_eScreenScale = ScreenScaleEnum.eSSE_5_4;
		}
		else
		{
			m_eScreenScale = ScreenScaleEnum.eSSE_Other;
		}
	}

	public ScreenScaleEnum ScreenScale
	{
		get { return m_eScreenScale; }
	}
	
	public void ChatOpenBtnShow(bool haveonemsg)
	{
		// Chat buttons change only on the main screen, and not during the guide, a reply or a
		// visitor session. Exactly one of the two buttons is then visible.
		if(mCurState == UI_State.Main_State && 
	       !m_isNewbieGuide && 
	       !ChatManager.instance.isReply &&
	       !m_isVisitUser)
		{
			ChatManager.instance.ChatOpenPanelBtn.SetActiveRecursively(haveonemsg);
			ChatManager.instance.ChatOpenBtn.SetActiveRecursively(!haveonemsg);
	    }
	}
	
	/// <summary>
	/// Called on each state change to set main-screen extras: the account-bind button, chat
	/// buttons, daily reward button and unread mail.
	/// </summary>
	private void UIStateTransition(UI_State lastState, UI_State curState)
	{
		Debug.Log("curstate="+curState.ToString());
		if(curState == UI_State.Main_State)
		{
			if (m_isAccountBindShow)
			{
				OpenCloseOpenAccountBindBtnProc();
			}
		    if (!m_isNewbieGuide && !ChatManager.instance.isReply && !m_isVisitUser)
		    {
		        ChatManager.instance.ChatOpenPanelBtn.SetActiveRecursively(ChatManager.instance.haveOneMsg);
		        ChatManager.instance.ChatOpenBtn.SetActiveRecursively(!ChatManager.instance.haveOneMsg);
		    }
			ShowDailyRewardButton();
			
			ShowUnreadMail();
		}
		else
		{
			if (m_isAccountBindShow)
			{
				OpenCloseOpenAccountBindBtn(false);
			}
			if (!m_isNewbieGuide && !ChatManager.instance.isReply && !m_isVisitUser)
			{
				ChatManager.instance.ChatOpenPanelBtn.SetActiveRecursively(false);
				ChatManager.instance.ChatOpenBtn.SetActiveRecursively(false);
			}
			HideDailyRewardButton();
		}
		
		// The chat output camera stays on only on the main screen and in the chat UI.
		if(curState == UI_State.Main_State ||
		   curState == UI_State.ChatUI_State)
		{
			ChatManager.instance.ChatOutputFeildCamera.active = true;
		}
		else
		{
			ChatManager.instance.ChatOutputFeildCamera.active = false;
		}
		
		// Alliance and world chat output are hidden whenever the chat UI is not the current state.
		if(curState != UI_State.ChatUI_State)
		{
			ChatManager.instance.AllianceOutputmsg.active = false;
			ChatManager.instance.WorldOutputmsg.active = false;
		}
		
	}

	private void NewBieGuideInit()
	{
		m_isNewbieGuide = false;
		// A saved position above 0 resumes the guide only if it is at most maxTaskID; larger
		// values leave the guide off. A position of 0 or less starts at task 1.
		if (mGameData.NewGuidePos > 0)
		{
			if (mGameData.NewGuidePos < TutorialConfig.maxTaskID + 1)
			{
				NewbieGuideStart(mGameData.NewGuidePos);
			}
		}
		else
		{
			NewbieGuideStart(1);
		}
	}
	
	private void NewbieGuideStart(int TaskID)
	{
		Debug.Log(TaskID);
		
		// The guide panel is created once and reused, then placed under the panel container at x
		// 2500.
		if (m_NewbieGuidePanel == null)
		{
			m_NewbieGuidePanel = HelperTool.NewGameObject("GameObject/UI/NewbieGuide");
		}
		
		m_NewbieGuidePanel.transform.parent = mUIReference.UIPanelContainer;
		m_NewbieGuidePanel.transform.localPosition = new Vector3(2500, 0, -100);

		Debug.Log(TaskID);
		
		NewbieGuideLogic.instance.NewBieGuideInit();
		Debug.Log(TaskID + "  " + m_NewbieGuidePanel);
		// The flag is set before EnterTask, so guide checks are already active while the first
		// task is entered.
		m_isNewbieGuide = true;
		NewbieGuideLogic.instance.EnterTask(TaskID);
	}
}
