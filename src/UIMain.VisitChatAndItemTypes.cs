/*
 * Drives several UIMain screens that share one pattern: a panel is shown by activating its
 * hierarchy and moving it to x=0, and hidden by deactivating it and parking it at x=2500, while
 * ChangeUIState and ExitUIState bracket the current UI state. It covers visiting another player's
 * base and returning home, a two-button confirm box, the loading screen, the login-wait countdown
 * box, the level-up effect that flies to the level label, chat and daily-reward forwarding, and
 * buying a rename with cash. UpdateBeAttackBox and UpdatePlayerLevelUp advance with frame time, so
 * they only progress while something calls them once per frame. The rest declares nested data
 * holders and enums for shop, recruitment, campaign map, reports, building info and UI states.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using protocol;
using dataprotocol;
using LitJson;
using ICSharpCode.SharpZipLib.Zip;
using TNetSdk;

public partial class UIMain : MonoBehaviour
{
	/// <summary>
	/// Parameterless callback type for the yes and cancel buttons of the confirm box; either
	/// callback may be null.
	/// </summary>
	public delegate void OnBoxFunc();

    /// <summary>
    /// Runs once the visited player's data is in GameData.instance.VisitUserRoleInfo: fills the
    /// visit header, switches the buildings into visit mode, then removes the loading shade.
    /// </summary>
    public void RequestVisitOverOK()
    {
        m_visitUserLevel.text = GameData.instance.VisitUserRoleInfo.Level.ToString();
        m_visitUserName.text = GameData.instance.VisitUserRoleInfo.RoleName;
        // Looks up the experience requirement for the visited player's level, cast to int for the
        // config lookup; the result is the divisor for the bar below.
        int we = RoleLevelConfig.Get_RoleLevelExpInfoByLevel((int)(GameData.instance.VisitUserRoleInfo.Level));
        // The left side is the visited player's Exp and the right side is the level requirement.
        // For example, Exp 450 with a requirement of 200 shows "450/200".
        m_visitUserExp.text = GameData.instance.VisitUserRoleInfo.Exp.ToString() + "/" + we;
        // The slider uses the raw ratio, so Exp 450 against 200 gives 2.25. The label above shows
        // the same figures as the bar.
        m_visitSilderExp.sliderValue = (float)GameData.instance.VisitUserRoleInfo.Exp / (float)we;
        m_visitHonorNum.text = GameData.instance.VisitUserRoleInfo.Honor.ToString();
        BuildingManager.instance.GoToVisitUserState();
        LoadingShadeScript.instance.EndLoadingShade();
        // With InGuildID 0 the guild request is skipped; any other ID is passed to
        // NetGuild.ViewGuild.
        if (GameData.instance.VisitUserRoleInfo.InGuildID != 0)
        {
            NetGuild.instance.ViewGuild(GameData.instance.VisitUserRoleInfo.InGuildID);
        }
    }
    //---------访问返回按钮动作---------
    public void VisitReturnHouseBtnFunc()
    {
        // Does not switch back directly; WaiteVisitReturn is handed to the loading shade as its
        // callback and performs the return.
        LoadingShadeScript.instance.StartLoadingShade(WaiteVisitReturn);
    }
    //---------等待屏蔽打开后再关闭播放---------
    public void WaiteVisitReturn()
    {
        // Resets the scene to normal, reloads the player's own buildings, restores the main UI and
        // clears m_isVisitUser; EndLoadingShade comes last, so every switch happens while the
        // shade is still up.
        CloseCheckLookPanel();
        SceneMain.instance.ChangeSceneState(SceneMain.SCENE_STATE.Normal_State);
        BuildingManager.instance.WarOverGoToMyCounty();
        OpenCloseMainUIPanel(true);
        SHMainUIForWar(true);
        m_isVisitUser = false;
        OpenCloseOpenAccountBindBtnProc();
        ChangeUIState(UI_State.Main_State);
        LoadingShadeScript.instance.EndLoadingShade();
    }
    //---------访问重新登录回自己---------
    public void VisitReLogin()
    {
        // A lighter version of WaiteVisitReturn: it resets the panel, scene state, war UI and
        // visit flag but leaves the buildings, the UI state and the loading shade untouched.
        CloseCheckLookPanel();
        SceneMain.instance.ChangeSceneState(SceneMain.SCENE_STATE.Normal_State);
        SHMainUIForWar(true);
        m_isVisitUser = false;
    }
	
	//---------Build Cancel Box 2012-12-27---------
    public void BuildCancelCancelBtnFunc()
	{
        // The stored cancel callback runs before the panel closes, so it still sees
        // m_isBuildCancelBox set; the box closes even when no callback is stored.
        if(m_ClickBuildCancelCancelBtnFunc != null)
		{
		    m_ClickBuildCancelCancelBtnFunc();
        }
        CloseBuildCancelBoxPanel();
	}

    public void BuildCancelYesBtnFunc()
    {
        // Same order as the cancel button: the optional yes callback first, then the panel is
        // always closed.
        if(m_ClickBuildCancelYesBtnFunc != null)
		{
		    m_ClickBuildCancelYesBtnFunc();
		}
        CloseBuildCancelBoxPanel();
    }
	
	//-----------Build Cancel Box 2012-12-27-----------
	private void BuildCancelBoxPanelInit()
	{
	     // Caches the title and text labels once and starts the box hidden, so later opens only
	     // toggle visibility and set text.
	     List<Transform> tmpTransform = HelperTool.GetChildrenTransform(mUIReference.BuildCancelBoxPanel, false);
		 m_BuildCancelTitle = HelperTool.FindChildTransform(tmpTransform, "Title").GetComponent<UILabel>();
		 m_BuildCancelText = HelperTool.FindChildTransform(tmpTransform, "Text").GetComponent<UILabel>();
         mUIReference.BuildCancelBoxPanel.gameObject.SetActiveRecursively(false);
	}

    private void OpenCloseBuildCancelBoxPanel(bool isOpen)
    {
        mUIReference.BuildCancelBoxPanel.gameObject.SetActiveRecursively(isOpen);
        // Closed means deactivated and moved to x=2500; z stays at -50 in both states.
        mUIReference.BuildCancelBoxPanel.localPosition = new Vector3(isOpen?0:2500, 0, -50);
    }
	
	public void OpenBuildCancelBoxPanel(string strTitle, string strText, OnBoxFunc yesFunc = null, OnBoxFunc cancelFunc = null)
	{
		// Does not touch BuildCancelBoxPanel or m_isBuildCancelBox itself; the texts and callbacks
		// go to OpenBoxPanel, with the cancel callback passed ahead of the yes callback.
		OpenBoxPanel(strTitle, strText, cancelFunc, yesFunc);
	}
	
	private void CloseBuildCancelBoxPanel()
	{
        // Clearing the flag here makes ReflashBuildCancelBoxPane a no-op until m_isBuildCancelBox
        // is set again.
        m_isBuildCancelBox = false;
        OpenCloseBuildCancelBoxPanel(false);
	}
	
	public void ReflashBuildCancelBoxPane()
	{
        // Closes the box only when m_isBuildCancelBox is set; otherwise nothing happens.
        if(m_isBuildCancelBox)
            CloseBuildCancelBoxPanel();
    }
	
	//-----------Local Panel 2012-12-27-----------
    void LoadingPanelInit()
    {
        // OpenCloseLoadPanel loops over this cached list, so this init must run before the loading
        // panel is first opened or closed.
        LoadingPanelList = HelperTool.GetChildrenTransform(mUIReference.LoadingPanel, true);
        m_LoadingPanelBG = HelperTool.FindChildTransform(LoadingPanelList, "LoadingPanelBG");
        m_LoadingSlider = HelperTool.FindChildTransform(LoadingPanelList, "LoadingSlider").GetComponent<UISlider>();
        m_LoadingPanelLabel = HelperTool.FindChildTransform(LoadingPanelList, "LoadingPanelLabel").GetComponent<UILabel>();
    }

    private void OpenCloseLoadPanel(bool isOpen)
    {
        foreach (Transform tf in LoadingPanelList)
        {
            // Each cached child's active flag is set one by one instead of through
            // SetActiveRecursively as the other panels here do.
            tf.active = isOpen;
        }
        mUIReference.LoadingPanel.localPosition = new Vector3(isOpen ? 0 : 2500, 0, 0);
    }

    private void OpenLoadPanel()
    {
        OpenCloseMainUIPanel(false);
        // Enters Load_State after hiding the main UI; CloseLoadPanel undoes both in reverse order,
        // ending with ExitUIState.
        ChangeUIState(UI_State.Load_State);
        OpenCloseLoadPanel(true);
        // Random.Range with int bounds excludes the upper bound, so with five entries the index is
        // 0 to 4; the chosen entry is a text ID passed to LanguageConfig.GetText.
        int i = GameDefine.LoadingTextList[UnityEngine.Random.Range(0, GameDefine.LoadingTextList.Length)];
        m_LoadingPanelLabel.text = LanguageConfig.GetText(i);
    }

    private void CloseLoadPanel()
    {
        OpenCloseLoadPanel(false);
        OpenCloseMainUIPanel(true);
        ExitUIState();
    }
    public void StartLoading()
    {
        // m_isOpenLoading keeps a repeated call from reopening the panel and entering Load_State a
        // second time; the repeat only resets the slider.
        if (m_isOpenLoading)
        {
            UILoading.instance.ReSetSilder();
            return;
        }
        m_isOpenLoading = true;
        OpenLoadPanel();
    }
    public void OverLoading()
    {
        // Closes and resets without checking m_isOpenLoading, so every call runs CloseLoadPanel
        // and ExitUIState whether or not StartLoading came first.
        CloseLoadPanel();
        UILoading.instance.ReSetSilder();
        m_isOpenLoading = false;
    }
    void LoginResetPanel()
    {
        // Resets by delegating entirely to OnOverWar.
        OnOverWar();
    }
	
	//-----------登陆检测-----------
    public void StartGameOK() 
    {                       
        // Only an m_isAllow of exactly 1 lets the player in: the countdown box closes and the
        // enter-game request goes out; any other value just logs.
        if (m_isAllow == 1)
        {
            CloseBeAttackBoxPanel();
            NetControl.netbase.UserEnterGame();
        }
        else
        {
            Debug.Log("错误...");
        }

    }
    void OpenLandFailInfo()
    {
        // Both text IDs are resolved through LanguageConfig, and the time label starts from the
        // current m_StartTimer, which AllowOpenGame has just set to 240.
        OpenBeAttackBoxPanel(LanguageConfig.GetText(140209), LanguageConfig.GetText(140210), HelperTool.IntSecondsToString((int)m_StartTimer));
    }
    public bool AllowOpenGame(byte isAllow)
    {               
        // Any value other than 1 counts as refused and starts the countdown, not only 0.
        m_isAllow = isAllow;
        //1代表允许，0代表被放弃。
        if (isAllow == 1)
        {
            CloseBeAttackBoxPanel();
            m_isAllowTimer = false;
        }
        else
        {
            m_isAllowTimer = true;
            m_StartTimer = 240;     //由于服务器端开始计时的时间与客户端开始计时倒数时间的原因，不能为300秒
            // The label is filled at once from the new timer, and m_SecondsTimer is zeroed so the
            // first refresh comes one full second later.
            m_BeAttackBoxTime.text = HelperTool.IntSecondsToString((int)m_StartTimer);
            m_SecondsTimer = 0;
            OpenLandFailInfo();
        }
        // Returns true when entry is allowed at once (isAllow 1) and false when the countdown was
        // started.
        return !m_isAllowTimer;
    }
    void UpdateBeAttackBox()
    {
        // Runs only while the countdown is active; each call subtracts the frame's Time.deltaTime.
        if (m_isAllowTimer)
        {            
            float dt = Time.deltaTime;
            m_StartTimer = m_StartTimer - dt;
            if (m_StartTimer <= 0)
            {
                // On expiry the timer is clamped to 0 and stopped before StartGameOK is called, so
                // the hand-off happens once; StartGameOK still checks m_isAllow itself.
                m_StartTimer = 0;
                m_isAllowTimer = false;
                StartGameOK();
            }
            else
            {
                // The label refreshes at most once per accumulated second: with 0.4-second frames
                // the sum goes 0.4, 0.8, 1.2, the third frame refreshes and the sum resets to 0,
                // dropping the 0.2 remainder. The int cast truncates, so 239.6 seconds shows as
                // 239.
                m_SecondsTimer += dt;
                if (m_SecondsTimer >= 1)
                {
                    m_BeAttackBoxTime.text = HelperTool.IntSecondsToString((int)m_StartTimer);
                    m_SecondsTimer = 0;
                }
            }
        }
    }
    void BeAttackBoxInit()
    {
        // Passing true includes inactive children, so the Title, Text and Time labels are found
        // even while the panel is deactivated.
        Transform[] tmpTransform = mUIReference.BeAttackBoxPanel.GetComponentsInChildren<Transform>(true);
        m_BeAttackBoxTitle = HelperTool.FindChildTransform(tmpTransform, "Title").GetComponent<UILabel>();
        m_BeAttackBoxText = HelperTool.FindChildTransform(tmpTransform, "Text").GetComponent<UILabel>();
        m_BeAttackBoxTime = HelperTool.FindChildTransform(tmpTransform, "Time").GetComponent<UILabel>();
    }
    void OpenCloseBeAttackBoxPanel(bool isOpen)
    {
        mUIReference.BeAttackBoxPanel.gameObject.SetActiveRecursively(isOpen);
        mUIReference.BeAttackBoxPanel.localPosition = new Vector3(isOpen ? 0 : 2500, 0, 0);
    }

    void OpenBeAttackBoxPanel(string Title, string Text, string strTime)
    {
        OpenCloseBeAttackBoxPanel(true);
        m_BeAttackBoxTitle.text = Title;
        m_BeAttackBoxText.text = Text;
        m_BeAttackBoxTime.text = strTime;

    }

    void CloseBeAttackBoxPanel()
    {
        OpenCloseBeAttackBoxPanel(false);
    }
	//---------玩家等级动画---------
	void PlayerLevelupInit()
    {
        // The effect object is created only once; its local position at creation is kept in
        // m_initPos so each level-up restarts from the same spot.
        if (m_PlayerLevelup == null)
        {
            m_PlayerLevelup = HelperTool.NewGameObject("Particles/player_leveup");
            m_initPos = m_PlayerLevelup.transform.localPosition;		//记录初始化位置
        }
        Debug.Log(m_PlayerLevelup);
        // The animation reference is fetched again on every init call, even when the effect object
        // already existed.
        m_PlayerLevelupAnimation = m_PlayerLevelup.transform.FindChild("player_leveup").animation;
        m_isPlayLevelupAnim = false;
        Transform[] tf = mUIReference.MainTopLeft.GetComponentsInChildren<Transform>(true);
        Transform _tf = HelperTool.FindChildTransform(tf, "PlayerLevel");             //获取玩家等级的位置
        // The target is the world position of the PlayerLevel label, matching the world-space
        // movement in UpdatePlayerLevelUp.
        m_PlayerLevelPos = _tf.position;
        m_isMove = false;
    }
    public void PlayerLevelUp()
    {
        m_isPlayLevelupAnim = true;		//打开动画开关
		m_playTimer = 0f;
        // Reparenting to the UI container before resetting localPosition makes m_initPos apply
        // relative to that container.
        m_PlayerLevelup.transform.parent = UIReference.instance.UIPanelContainer;
		m_PlayerLevelup.transform.localPosition = m_initPos;
        m_PlayerLevelupAnimation.Play("leveup");
    }
    void UpdatePlayerLevelUp()
    {
        if (m_isPlayLevelupAnim)
        {
            // First phase: the animation plays in place for one second of summed frame time, then
            // the move phase takes over.
            m_playTimer += Time.deltaTime;
            if (m_playTimer >= 1f)
            {
                m_isMove = true;					//打开移动开关
                m_isPlayLevelupAnim = false;		
            }
        }
        if (m_isMove)
        {
            // Second phase: each frame the effect steps 20 units toward the label along the
            // normalized direction, whatever Time.deltaTime is. From 100 units away it goes 80,
            // 60, 40, 20, 0; from 25 it lands at 5 and stops, since arrival is any distance of 10
            // or less.
            Vector3 dis = m_PlayerLevelPos - m_PlayerLevelup.transform.position;
			dis.Normalize();
            Vector3 tp = m_PlayerLevelup.transform.position + dis * 20f;
			m_PlayerLevelup.transform.position = tp;
            if (Vector3.Distance(m_PlayerLevelPos, m_PlayerLevelup.transform.position) <= 10f)							 //到达目标
            {
                // On arrival the shown level is refreshed, both flags are cleared and the effect
                // is parked at -10000 instead of destroyed, so PlayerLevelUp can reuse it.
                SetMainPlayerLevel();
                m_isMove = false;
                m_isPlayLevelupAnim = false;
                m_PlayerLevelup.transform.localPosition = new Vector3(-10000.0f, -10000.0f, -10000.0f);
            }
        }
    }
    //---------ChatList---------
    private void SendmsgInChat()
    {
        // Dispatches on the channel string held by ChatManager; values other than "World" and
        // "Alliance" send nothing.
        switch (ChatManager.instance.nowSendChannel)
        {
            case "World":
                ChatManager.instance.SendmsgInWorldChat();
                break;
            case "Alliance":
                ChatManager.instance.SendmsgInAllianceChat();
                break;
            default:
                break;
        }
    }

    void CloseChatPanl()
    {
        // These chat handlers hold no logic here; each forwards to the ChatManager.instance method
        // of the same name.
        ChatManager.instance.CloseChatPanl();
    }

    void OpenChatPanl()
    {
        ChatManager.instance.OpenChatPanl();
    }
    void SendInWorldChannel()
    {
        ChatManager.instance.SendInWorldChannel();
    }

    void SendInAllianceChannel()
    {
        ChatManager.instance.SendInAllianceChannel();
    }

    void ChangeToWorldChannel()
    {
        ChatManager.instance.ChangeToWorldChannel();
    }

    void ChangeToAllianceChannel()
    {
        ChatManager.instance.ChangeToAllianceChannel();
    }
	
	//---------DailyRewardingPanel 2012-01-31---------
    //---------每日奖励界面自适应  2013-01-31---------
    void DailyRewardPanelAdaption()
    {
        // Hands mfScreenXScale to the reward manager's SelfAdapt; the layout work happens there.
        DailyRewardManager.Instance.SelfAdapt(mfScreenXScale);
    }
    public void OpenDailyRewardPanel()
    {
        // Opens the consume panel and enters DailyReward_State before hiding the main UI and
        // opening the reward manager; CloseDailyRewardPanel reverses the panel and manager steps.
        OpenCloseConsumePanel(true);
        ChangeUIState(UI_State.DailyReward_State);
        ShowHideMainUIPanel(false);
        DailyRewardManager.Instance.Open();
    }
    public void CloseDailyRewardPanel()
    {
        OpenCloseConsumePanel(false);
        ShowHideMainUIPanel(true);
        DailyRewardManager.Instance.Close();
    }
    //---------显示/隐藏每日奖励按钮  2012-01-31---------   
    public void ShowDailyRewardButton()
    {
        // Shows the button only when a reward can be claimed and the newbie guide is off;
        // otherwise the button is left as it was, and hiding is HideDailyRewardButton's job.
        if (DailyRewardManager.Instance.isCanGetRaward() && !m_isNewbieGuide)
        {
            mDailyRewardButton.SetActiveRecursively(true);
        }
    }
    public void HideDailyRewardButton()
    {
        mDailyRewardButton.SetActiveRecursively(false);
    }

    //-----------客户端使用改名卡改名-----------
    public void OnChangeNameUseCashBtn(string name)
    {
        Debug.Log("OnChangeNameUseCashBtn(string name).name=" + name);
        // CheckChangeName results 1, 2 and 3 each pop their own prompt and stop; any other result,
        // 0 included, goes on to payment.
        byte checkResult = CheckChangeName(name);

        if (checkResult == 1)
        {
            PopPromptMessage(140216);
            return;
        }
        else if (checkResult == 2)
        {
            PopPromptMessage(140217);
            return;
        }
        else if (checkResult == 3)
        {
            PopPromptMessage(140218);
            return;
        }

        // A false result from ConsumeCashAuto stops the flow before any request is sent; the new
        // name is applied locally only later, in UseCashChangeNameOK.
        if (!mSceneMain.ConsumeCashAuto(GameDefine.ChangeNameCost))
        {
            return;
        }
        NetBehavior.instance.ChangeRoleName(name);
    }

    public void OpenChangeNameUseCashBoxPanle()
    {
        // Moved to the origin and activated before the appear animation plays, then
        // ChangeNameUseCash_State is entered, which UseCashChangeNameOK requires.
        mUIReference.ChangeNameUseCashUI.transform.localPosition = Vector3.zero;
        mUIReference.ChangeNameUseCashUI.gameObject.SetActiveRecursively(true);
        mUIReference.ChangeNameUseCashUI.GetComponent<Animation>().Play("appear");
        ChangeUIState(UI_State.ChangeNameUseCash_State);
    }

    public void CloseChangeNameUseCashBoxPanle()
    {
        // The inverse of the open: parked at x=2500, deactivated, and the UI state left with
        // ExitUIState.
        mUIReference.ChangeNameUseCashUI.transform.localPosition = new Vector3(2500.0f, 0, 0);
        mUIReference.ChangeNameUseCashUI.gameObject.SetActiveRecursively(false);
        ExitUIState();
    }

    public void CloseChangeNameUseCashPlayAnim()
    {
        // Only starts the disappear animation; the panel stays active and in place until
        // CloseChangeNameUseCashBoxPanle runs.
        mUIReference.ChangeNameUseCashUI.GetComponent<Animation>().Play("disappear");
    }

    public void UseCashChangeNameOK(string name)
    {
        // The reply is applied only while the rename panel's state is current; in any other state
        // the name is ignored.
        if (mCurState == UI_State.ChangeNameUseCash_State)
        {
            CloseChangeNameUseCashPlayAnim();
            PopPromptMessage(140212);
            Debug.Log("UseCashChangeNameOK.name=" + name);
            mGameData.PlayerName = name;
            SetMainPlayerName();
        }
    }

//---------Shop 2012-12-28---------
private class ShopItem
{
    /// <summary>
    /// UI references for one shop entry; SiLogic is the entry's ShopItemLogic component and Gray
    /// its grayscale control.
    /// </summary>
    public Transform item;
    public UILabel Own;
    public UILabel Cost;
    public UISprite SourceType;
    public UILabel Time;
    public UILabel Name;
    public UILabel InfoText;
    public UIGrayscale2 Gray;
    public ShopItemLogic SiLogic;
}
//---------ProtectPanel 2012-12-28---------
private class ProtectItem
{
    public Transform item;
    public UILabel Name;
    public UILabel Cost;
    /// <summary>
    /// Numeric cost stored next to the Cost label, which only holds display text.
    /// </summary>
    public int CostNum;
    public UILabel CD;
    public UIGrayscale2 Gray;
    public UILabel InfoText;
    public ShopItemLogic SiLogic;

}
//---------CashPanel 2012-12-28---------
private class CashItem
{
    public Transform item;
    public UILabel CashNum;
    public UILabel Cost;
    public UIGrayscale2 Gray;

}
//---------ResourcePanel 2012-12-28---------
private class ResourceItem
{
    public Transform item;
    public UILabel Name;
    public UILabel Info;
    public UILabel Cost;
    public UIGrayscale2 Gray;
}
//-----------AdvancedShopTyte的公共结构-----------
private class ShopTyteItem
{
    /// <summary>
    /// Shared shape for advanced-shop tabs: the tab's transform and its UIGrayscale.
    /// </summary>
    public Transform item;
    public UIGrayscale Gray;
}
//-----------征兵界面保持堆的方法个结构-----------
private class CurraheeItem
{
    /// <summary>
    /// One entry of the recruitment list: lefttime and needtime are int counters shown through
    /// time_slider and time_label, and soilder_id with soilder_count identify the unit and amount.
    /// </summary>
    public Transform item;
    public UISlider time_slider;
    public UILabel time_label;
    public UILabel count_label;
    public GameObject reduceBtn;
    public UISprite IconSpr;
    public int soilder_id;
    public int soilder_count;
    public int lefttime;
    public int needtime;
    public string sprname;
    /// <summary>
    /// Created with the instance, so item_element is never null on a new entry.
    /// </summary>
    public List<Transform> item_element = new List<Transform>();
}
//-----------修行界面保持堆的方法个结构-----------
private class PracticeItem
{
    /// <summary>
    /// Same shape as CurraheeItem, with Magic_id and Magic_count in place of the soldier fields.
    /// </summary>
    public Transform item;
    public UISlider time_slider;
    public UILabel time_label;
    public UILabel count_label;
    public GameObject reduceBtn;
    public UISprite IconSpr;
    public int Magic_id;
    public int Magic_count;
    public int lefttime;
    public int needtime;
    public string sprname;
    public List<Transform> item_element = new List<Transform>();
}
//-----------征兵界面选择工具的方法个结构-----------
private class CurraheeChoseItem
{
    /// <summary>
    /// One selectable recruitment option; price keeps the numeric cost next to the cost label.
    /// </summary>
    public UILabel cost;
    public UILabel buildneed;
    public UIGrayscale gray;
    public UILabel Level;
    public UISprite backgroundspr;
    public int soilder_id;
    public int price;
}
//-----------修练界面选择工具的方法个结构-----------
private class MagicChoseItem
{
    public UILabel cost;
    public UILabel buildneed;
    public UIGrayscale gray;
    public UILabel Level;
    public UISprite backgroundspr;
    /// <summary>
    /// Same shape as CurraheeChoseItem, keyed by Magic_id instead of soilder_id.
    /// </summary>
    public int Magic_id;
    public int price;
}
//---------棋盘技能的公共结构 2012-12-28---------
private class PlayerActionItem
{
    public Transform item;
    /// <summary>
    /// Pairs a PlayerAction with its resource sprite, count label, disable control and Animation.
    /// </summary>
    public PlayerAction action;
    public UISprite source_type;
    public UILabel source_num;
    public UIDisable Gray;
    public Animation animation;
}
//-----------棋盘技能的枚举 2012-12-28-----------
public enum EPlayerActionChangeType
{
    /// <summary>
    /// Two directions only: Up is 0 and Down is 1.
    /// </summary>
    Up,
    Down
}

//-----------征兵类型的公共数据 2012-12-28-----------
private class WarSoilderItem
{
    public Transform item;

    public UILabel count_label;
    public int soilder_id;
    public int soilder_count;
    /// <summary>
    /// Unlike the list in CurraheeItem, ItemElement is not created here and stays null until
    /// assigned.
    /// </summary>
    public List<Transform> ItemElement;
    public Transform select;
    public UILabel level;
    public UISprite icon;
}
//---------War 2012-12-28---------
private class AttackWarCupAnimation
{
    /// <summary>
    /// Holds the cup tier together with references to both a WarManager and a PassManager.
    /// </summary>
    public WarReportCupType cupType;
    public int warType;
    public WarManager warManager;
    public PassManager passManager;
    public int nowWarCup;
    public string spriteName;
}

//---------奖杯种类枚举 2012-12-28---------
public enum WarReportCupType
{
    /// <summary>
    /// Declaration order gives GOLD 0, SILVER 1 and COPPER 2.
    /// </summary>
    GOLD,
    SILVER,
    COPPER,
}
//---------Tuitu 2012-12-28---------
//-----------Tuitu Struct 推图地图数据-----------
public class WorldItemInfo
{
    public int WorldID;
    public string WorldName;
    public UILabel WorldBtnName;
    public UIButton WorldBtn;
    public Transform NoOpen;
    public Transform PassWorld;
    public Transform CurStageList;
    public Transform MapBack;
    /// <summary>
    /// Both flags start false for a new world entry.
    /// </summary>
    public bool isOpen = false;
    public bool isPass = false;
    /// <summary>
    /// Per-world point table keyed by an int, created empty with each instance.
    /// </summary>
    public Dictionary<int, PointItemInfo> PointItemDict = new Dictionary<int, PointItemInfo>();
}
//-----------Tuitu Struct 每个Point的数据------------
public class PointItemInfo
{
    public Transform tfPoint;
    public int PointID;
    public string PointName;
    public Transform TPassStage;
    public Transform Trophy;
	public Transform Copper;
    public StageButton StageBtn;
    public bool isOpen = false;
    /// <summary>
    /// FightReturn starts at 0 and, as a byte, holds 0 to 255.
    /// </summary>
    public byte FightReturn = 0;
}
//-----------Tuitu Struct 打完Point后返回过来的数据-----------
public class WarFinishData
{
    public int tuituID; //推图ID
    public int pointID; //Point ID
    public byte fightResult; //返回的战争结果
    public int getRoleExp; //获得玩家经验
    /// <summary>
    /// As a byte, the returned level is limited to 0 to 255.
    /// </summary>
    public byte afterRoleLevel; //返回的玩家等级
    public int afterRoleExp;  //返回的玩家经验值
	public bool isTuiTuFinish;
}

//---------Report 2012-12-28---------
//-----------Report Struct-----------
public class ReportInfo
{
    public int ID;
    public GameObject item;
    public GameObject back;
    public GameObject background;
    public GameObject first;
    public GameObject second;
    public GameObject iconList;
    public GameObject grade;
    public Transform CounterattackBtn;

    /// <summary>
    /// The CntUserFightReportInfo record behind this report row.
    /// </summary>
    public CntUserFightReportInfo userFightReportInfo;
    
}
//---------Mail 2012-12-28----------
public class MailInfo
{
    /// <summary>
    /// ID is a long, wider than the int IDs used by the other holders here.
    /// </summary>
    public long ID;
    public GameObject item;
    public float Height;
}
//---------数据的公共结构  2012-12-28---------
private class TASK_ITEM
{
    public int TaskID;
    public Transform TF;

    public UILabel TaskName;                //任务名
    public UILabel TaskDesc;                //任务描述

    public UILabel AwardExper;              //任务奖励经验
    public UILabel AwardCash;               //任务奖励点券

    public UISlider TaskProcess;            //任务进度
    public UILabel ProgressLabel;           //任务完成度

    /// <summary>
    /// Btn, Bar and All are not created here and stay null until assigned.
    /// </summary>
    public List<Transform> Btn;         //完成任务的按钮
    public List<Transform> Bar;         //进度条

    public List<Transform> All;         //任务的所有部分
}
public class ShowWarReportData
{
    public byte fightResult;
    public int gainHonor;
    /// <summary>
    /// Maps int keys to int values and starts null; it is not created here.
    /// </summary>
    public Dictionary<int, int> dict;
    public bool isShowWarReportOk;
}
//---------数据的公共结构 2012-12-28---------
//-----国战单位信息
public class SoldierInfoItem
{
    public int SoldierID;
    public GameObject go;
    public UISprite spr;
    public UILabel Num;
}
//-----InfoQueryPanel的单位信息
public class BarItemInfo
{
    /// <summary>
    /// Two sliders per bar, MainBar and SubBar, plus the number and text labels.
    /// </summary>
    public int Index;
    public UISlider MainBar;
    public UISlider SubBar;
    public UILabel barNum;
    public UILabel barTextLabel;
    public UISprite spr;
}

public class BarParams
{
    /// <summary>
    /// A bar shows cur against max, for example cur 300 with max 1000.
    /// </summary>
    public int cur;     //当前的
    public int max;     //最大的
    public string spr;
    public int strID;   //LanguageConfig.Text的文件ID
}
public class UpgradeBarParams:BarParams
{
    /// <summary>
    /// Adds the after-upgrade pair, so one slot can show both 300/1000 now and its upgrade figures.
    /// </summary>
    public int upgradecur;   //升级的当前的参数
    public int upgrademax;   //升级的最大的参数
}
//-----建筑的普通查询界面的基础结构-----
public class InfoItemParams
{
    public byte level;                                      //等级
    public string name;                                     //建筑名称
    public string previewmodel;                             //建筑预览模型
    public string explaintext;                              //建筑的解释文本
    public BUILDING_TYPE bt;                                //Building的类型

    //----------------------各含三个参数:当前值/当前值最大----------------------
    public BarParams[] barParams;      
    public InfoItemParams()
    {
        // Fills all three slots, so barParams[0] through barParams[2] are never null on a new
        // instance; index 3 is out of range.
        barParams = new BarParams[3];
        for (int i = 0; i < barParams.Length; ++i)
        {
            barParams[i] = new BarParams();
        }
    }
}
//-----建筑的升级查询界面的基础结构-----
public class UpgradeItemParams
{
    public byte level;                                      //等级
    public int DependCastleLevel;                           //依赖大本营等级
    public string name;                                     //建筑名称
    public string previewmodel;                             //建筑预览模型
    public string explaintext;                              //建筑的解释文本

    public int num;                                         //升级对应的资源数量
    public int sprtype;                                     //升级对应的资源图片
    public int TimeNum;                                     //建造时间
    public BUILDING_TYPE bt;                                //Building的类型

    //----------------------各含五个参数:等级/当前值/当前值最大/升级时的当前值/升级时的最大值
    public UpgradeBarParams[] barParams;  

    public UpgradeItemParams()
    {
        // Same as InfoItemParams but with UpgradeBarParams, so the upgrade values can be set on
        // each of the three slots without allocating.
        barParams = new UpgradeBarParams[3];
        for (int i = 0; i < barParams.Length; ++i)
        {
            barParams[i] = new UpgradeBarParams();
        }

    }
}
//-----InfoQueryPanel的MilitaryInfo查询项-----
public class MilitaryInfoItemParams : InfoItemParams
{
    public MILITARY_BUILDING_TYPE mbt;
}
//-----InfoQueryPanel的WallInfo查询项-----
public class WallInfoItemParams : InfoItemParams
{
    public WALL_BUILDING_TYPE wbt;
}
//-----InfoQueryPanel的DefenseInfo查询项-----
public class DefenseInfoItemParams : InfoItemParams
{
    public DEFENSE_BUILDING_TYPE dbt;
    /// <summary>
    /// AKType and AKTarget are plain ints next to the DEFENSE_BUILDING_TYPE value.
    /// </summary>
    public int AKType;
    public int AKTarget;
    public float Internal;             //攻击速度
    public float RangeRadious;
}
//-----InfoQueryPanel的ProduceInfo查询项-----
public class ProduceInfoItemParams : InfoItemParams
{
    public SOURCE_BUILDING_TYPE sbt;
}
//-----InfoQueryPanel的GuildInfo查询项-----
public class GuildInfoItemParams : InfoItemParams
{
}
//-----InfoQueryPanel的BeastInfo查询项-----
public class BeastInfoItemParams : InfoItemParams
{
    public BEAST_BUILDING_TYPE bbt;
    public int OwnLimit;
}

//-----UpgradeBuilding的Military的项数据-----
public class MilitaryUpgradeItemParams : UpgradeItemParams
{
    public MILITARY_BUILDING_TYPE mbt;
    /// <summary>
    /// Created empty with the instance, so SoldiersList is never null.
    /// </summary>
    public List<string> SoldiersList = new List<string>();
}
//-----UpgradeBuilding的Wall的项数据-----
public class WallUpgradeItemParams : UpgradeItemParams
{
    public WALL_BUILDING_TYPE wbt;
}
//-----UpgradeBuilding的Defense的项数据-----
public class DefenseUpgradeItemParams : UpgradeItemParams
{
    public DEFENSE_BUILDING_TYPE dbt;
    public int AKType;
    public int DSType;
    public float Internal;             //攻击速度
    public float RangeRadious; //范围半径
}

//-----UpgradeBuilding的Beast的项数据-----
public class BeastUpgradeItemParams : UpgradeItemParams
{
    public BEAST_BUILDING_TYPE bbt;
}
//-----UpgradeBuilding的Produce的项数据-----
public class ProduceUpgradeItemParams : UpgradeItemParams
{
    public SOURCE_BUILDING_TYPE sbt;
    /// <summary>
    /// String-to-int table created empty with the instance, so BuildDict is never null.
    /// </summary>
    public Dictionary<string, int> BuildDict = new Dictionary<string, int>();
}

//---------科技的公共结构  2012-12-28---------
private class RESEARCH_INFO
{
    /// <summary>
    /// RESEARCH_INFO and MAGIC_INFO below have the same five fields.
    /// </summary>
    public Transform item;
    public UILabel lv;
    public UILabel cost;
    public UIGrayscale gray;
    public UISprite backgroundspr;

}
//---------魔法的公共结构  2012-12-28---------
private class MAGIC_INFO
{
    public Transform item;
    public UILabel lv;
    public UILabel cost;
    public UIGrayscale gray;
    public UISprite backgroundspr;
}
//---------征兵界面的状态 2012-12-28---------
private enum CURRAHEE_STATE
{
    /// <summary>
    /// Three states each for the recruitment and practice screens, starting at Empty_State as 0.
    /// </summary>
    Empty_State,
    Currahee_State,
    Info_State
}
//---------修行界面的状态 2012-01-17---------
private enum PRACTICE_STATE
{
    Empty_State,
    Practice_State,
    Info_State
}
//---------魔法界面的状态 2012-12-28---------
private enum MagicInfo_STATE
{
    Research_State,
    Bless_State
}
//-----------研发界面的状态 2012-12-28-----------
private enum RESEARCH_STATE
{
    Empty_State,
    Research_State,
    SoldierInfo_State,
    MagicInfo_State
}
//-----------研发界面的状态 2012-12-28-----------
private enum RESEARCHITEM_STATE
{
    Empty_State,
    Soldier_State,
    Magic_State
}

//---------Rank 2012-12-28---------
//-----------Rank Struct--------------
private class RankItemInfo
{
    public Transform item;
    public UISprite back;
    public UISprite NumBack;
    public UILabel Number;
    public UISprite Arrow;
    public UILabel ArrowNumber;
    public UILabel LevelNumber;

    public UILabel Name;
    public UILabel HonorNumber;
    public Vector3 pos;

    public CntUserRankInfo uri;

    public List<Transform> children;
}
//-----------Guild Rank Struct--------------
private class RankGuildItemInfo
{
    public Transform item;
    public UISprite back;
    public UISprite NumBack;
    public UILabel Number;
	public UILabel LevelNumber;
    public UISprite Flag;
    public UILabel Name;
    public UILabel HonorNumber;
    public UILabel Members;
    public Vector3 pos;

    public CntUserRankInfo gri;
	public List<Transform> children;
}
public enum ScreenScaleEnum
{
    /// <summary>
    /// eSSE_None is 0 and the rest count up from 1 in declaration order, ending with eSSE_Other as
    /// 7.
    /// </summary>
    eSSE_None=0,
    eSSE_5_4,
    eSSE_4_3,
    eSSE_3_2,
    eSSE_16_9,
    eSSE_16_10,
    eSSE_5_3,
    eSSE_Other
};

//---------Notice Panel 2012-12-28---------
//-----------Message Box Item-----------
private class NoticePanelItem
{
    public Transform item;
    public UILabel Content;
    /// <summary>
    /// Each notice line carries its own BoxCollider next to its label.
    /// </summary>
    public BoxCollider boxCollider;
}
//-----------Help-----------
//-----------Message Item-----------
private class HelpPanelItem
{
    public Transform item;
    public UILabel itemTitle;
    public UILabel itemContent;
    public int lineTitleCount;
    public int lineContentCount;
    public int lineTitleHeight;
    public int lineContentHeight;
    /// <summary>
    /// frontItem links to another HelpPanelItem, and the line counts and heights are ints kept per
    /// title and content.
    /// </summary>
    public HelpPanelItem frontItem;
    public BoxCollider boxCollider;
}
//-----------ScrollView State Type-----------
private enum ScorllState
{
    /// <summary>
    /// eSS_None is 0; the screen kinds follow from 1 to 7 in declaration order.
    /// </summary>
    eSS_None = 0,
    eSS_Shop,
    eSS_WorldSelect,
    eSS_MapFileSelect,
    eSS_BattleReport,
    eSS_LandReport,
    eSS_RankList,
    eSS_Help,
}

//-----------弹出框类型-----------
public enum MessageBoxType
{
    /// <summary>
    /// eMBT_None is 0 and the three button layouts follow as 1, 2 and 3.
    /// </summary>
    eMBT_None=0,
    eMBT_NoOK,
    eMBT_NoOKAndCancel,
    eMBT_NoCancel
};
//-----------Mian UI State-----------
public enum UI_State
{
    /// <summary>
    /// Main_State is 1, so default(UI_State), which is 0, matches no named state; the others count
    /// up from 2 in declaration order.
    /// </summary>
    Main_State = 1,
    Shop_State,
    InShop_State,
    Currahee_State,
    SoliderInfo_State,
    PlayerAction_State,
    War_State,
    Tuitu_State,
    InTuitu_State,
    TuituWar_State,
    BattleReport_Stage,
    Research_State,
    BuildingUpgrade_State,
    BuildingInfo_State,         //打开建筑物的信息界面
    LandReport_State,           //--------打开菜单
    UseCash_State,
    TuituWarOver_State,
    Task_State,
    RankList_State,
    SystemSet_State,            //---------打开设置
    AccountBind_State,
    Login_State,
    Help_State,
    DefWar_State,
    Visit_State,                //--------访问其他基地
    Load_State,                 //-------加载界面 2012-12-27--------
    WarWait_State,              //-------PVE 3分钟点击放弃 2012-12-28--------
    TuituWarWait_State,         //-------PVP 3分钟点击放弃 2012-12-28--------
    AdvanceSkill_State,         //-------进阶技能 2012-12-28--------
    MagicInfo_State,            //-------法术 2012-12-28--------
    GuildUI_State,  
    ChatUI_State,               //-------聊天UI 2012-12-28--------
    DailyReward_State,          //---------每日奖励 2012-12-28---------
	VipHelp_State,				//---------VIP特权帮助------2012-12-28-------
    BeastUI_State,              //---------Beast UI----------2012-12-28---------
    GuildUpgrade_State,         //---------联盟祭坛----------2012-12-28---------
    GuildWar_State,             //---------联盟战争UI----------2012-12-28---------
    ChangeNameUseCash_State,    //---------改名卡UI----------2012-12-28---------
    GameNotic_State,            //---------game notic UI----------2012-12-28---------

};
}
