/*
 * Drives part of the main UI: launching strikes, listing land fight reports, switching the shared
 * scroll camera between list panels, pooling task list rows and showing the end-of-war report. A
 * strike starts from a report button or a typed target ID and goes through OnStrike and
 * ChickStrike to a NetFight request. The misStrike flag stays true from that request until
 * FightOneRequestOK (through the loading shade) or FightOneRequestFail clears it. Scrollable lists
 * all share ScrollUICamera and ShopListPanel: each Open…ScorllPanel method points the camera
 * viewport at its panel, resets dragging and moves its items under ShopListPanel. Task rows are
 * made once in TaskInit and then move between TaskItemQueue (idle) and TaskUseItemList (shown).
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using dataprotocol;
using protocol;
using TNetSdk;
using LitJson;

// UIMain CS Script. Handle some Main UI Logic
public partial class UIMain : MonoBehaviour
{
    /// <summary>
    /// Takes the first ';'-separated entry off strBeastConsume and splits it as
    /// "key=id|quality|rarity|level". For "a=101|2|3|4;a=102|1|1|1" it gives ID "101", quality "2",
    /// rarity "3", level "4", and leaves "a=102|1|1|1" in strBeastConsume. Calling it repeatedly
    /// walks the entries until the string is empty and it returns false.
    /// </summary>
    private bool ResolveBeastConsume(ref string strBeastConsume, ref string strBeastItemID, ref string strQuality, ref string strRarity, ref string strLevel)
    {
        // An empty string is the only case that returns false. Later steps expect three '|' after
        // the '='. With fewer, a Substring length goes negative and throws
        // ArgumentOutOfRangeException.
        if (strBeastConsume.Length <= 0)
        {
            return false;
        }

        string key = string.Copy(strBeastConsume);
        int index = key.IndexOf(';');
        string strOne = string.Empty;
        if (index < 0)
        {
            strOne = key;
            // The last entry was consumed, so the next call sees an empty string and returns
            // false.
            strBeastConsume = string.Empty;
        }
        else
        {
            strOne = key.Substring(0, index);
            // Everything after the ';' stays for the next call. A trailing ';' leaves an empty
            // string.
            strBeastConsume = key.Substring(index + 1, key.Length - index - 1);
        }

        // If there is no '=', IndexOf returns -1, so the ID is read from the start of the entry.
        int demarcationId = strOne.IndexOf('=');
        // Each search starts just past the previous separator, so the fields are found left to
        // right in order.
        int demarcationQuality = strOne.IndexOf('|', demarcationId + 1);
        int demarcationRarity = strOne.IndexOf('|', demarcationQuality + 1);
        int demarcationLevel = strOne.IndexOf('|', demarcationRarity + 1);
        strBeastItemID = strOne.Substring(demarcationId + 1, demarcationQuality - demarcationId - 1);
        strQuality = strOne.Substring(demarcationQuality + 1, demarcationRarity - demarcationQuality - 1);
        strRarity = strOne.Substring(demarcationRarity + 1, demarcationLevel - demarcationRarity - 1);
        // The level runs to the end of the entry because no separator follows it.
        strLevel = strOne.Substring(demarcationLevel + 1, strOne.Length - demarcationLevel - 1);
        return true;
    }

    /// <summary>
    /// 士兵训练显示消耗的数值
    /// </summary>
    /// <param name="go"></param>
    /// <param name="num"></param>
    private void SetTroopNum(GameObject go, int num)
    {
        // The prefab needs a child named "Num" with a UILabel. The count is shown as "x" plus the
        // number, e.g. 5 becomes "x5".
        Transform numText = go.transform.FindChild("Num");
        UILabel label = numText.gameObject.GetComponent<UILabel>();

        label.text = "x" + num.ToString();
    }

    /// <summary>
    /// 魔法训练显示消耗的数值
    /// </summary>
    /// <param name="go"></param>
    /// <param name="num"></param>
    private void SetMagicNum(GameObject go, int num)
    {
        // Magic costs use the same "Num" label layout as troop costs.
        SetTroopNum(go, num);
    }


    private void SetTime(UILabel TimeText, System.DateTime FightTime)
    {
        // Elapsed time since the fight is rounded up to whole seconds and then formatted by
        // IntSecondsToDHString.
        string Time = HelperTool.IntSecondsToDHString(HelperTool.Ceil((GameTimeManager.instance.Local_Time - FightTime).TotalSeconds));
        TimeText.text = Time;
    }

    /// <summary>
    /// 报告条回放按钮回调
    /// </summary>
    /// <param name="go"></param>
    public void PlayBackBtnFunc(GameObject go)
    {

        Debug.Log("回放");
        // go must be a key in m_ReportDict. The dictionary indexer throws KeyNotFoundException for
        // any other object.
        ReportInfo CurRI = m_ReportDict[go];

        int userId = GameData.instance.UserID;
        string videoName = CurRI.userFightReportInfo.VideoName;
        MonoBehaviour.print("UserID:" + userId);
        MonoBehaviour.print("VideoName:" + videoName);
        // The replay is requested with the current player's ID and the video name stored on the
        // report.
        ReplayManager.Instance.Download(userId, videoName);
    }


    /// <summary>
    /// True while a strike request is waiting for its success or failure callback.
    /// </summary>
    public bool IsStrike
    {
        get
        {
            return misStrike;
        }
    }

    /// <summary>
    /// 战场报告以及侦查报告反击按钮回调
    /// </summary>
    /// <param name="go"></param>
    public void StrikeBackBtn(GameObject go)
    {
        // The report found for the button goes to OnStrike(ReportInfo), which may ask for
        // confirmation first.
        ReportInfo CurRI = m_ReportDict[go];
        OnStrike(CurRI);
    }
	/// <summary>
	/// title change attack
	/// </summary>
	public void AttackTargetUserBtnFunc()
	{
		UIInput targetInput = GameObject.Find("AttactTargetInput").GetComponent<UIInput>();
		if(targetInput == null)
		{
			return;
		}
		// int.Parse throws FormatException if the typed text is not a whole number.
		OnStrike(int.Parse(targetInput.label.text));

		// Moves the input's parent to x 2500, the same off-screen position the panel toggles in
		// this class use to hide.
		targetInput.transform.parent.localPosition = new Vector3(2500,0,0);
	}

	/// <summary>
	/// title page
	/// </summary>
	/// <param name="ID"></param>
	void OnStrike(int ID)
	{
        // Blocks a second request while one is pending. The flag is cleared only in
        // WaiteFightOneRequestOK or FightOneRequestFail.
        if (misStrike)
        {
            return;
        }

        // ChickStrike also creates a WarManager when troops exist, so this path uses the one
        // made there.
        if (!ChickStrike())
        {
            return;
        }

		// misStrike is set only after a request goes out, so a failed troop check leaves strikes
		// allowed.
		NetFight.instance.FightOneRequest(ID);

		misStrike = true;
	}

    /// <summary>
    /// Strikes back at the player named in a report. The report is kept in fightOneRequestInfo
    /// because FightOneRequest takes no arguments, which lets it also serve as the message box
    /// callback.
    /// </summary>
    void OnStrike(ReportInfo ri)
    {
        if (misStrike)
        {
            return;
        }

        fightOneRequestInfo = ri;

        // Protection ends at ProtectStartTime plus ProtectHoldSeconds, e.g. a start of 10:00 with
        // 3600 seconds lasts until 11:00. While protection is active the player must confirm in
        // the box, whose callback is FightOneRequest.
        if (mGameData.ProtectStartTime.AddSeconds(mGameData.ProtectHoldSeconds) > GameTimeManager.instance.Local_Time)
        {
            OpenBoxPanel(LanguageConfig.GetText(140208), LanguageConfig.GetText(140202), null, FightOneRequest, MessageBoxType.eMBT_None);

            return;
        }

        FightOneRequest();
    }

    void FightOneRequest()
    {
        if (!ChickStrike())
        {
            return;
        }

        // Sends the report's ID and fight time taken from the stored report, not a parameter.
        NetFight.instance.FightOneRequest(fightOneRequestInfo.ID, fightOneRequestInfo.userFightReportInfo.FightTime);
        misStrike = true;
    }

    /// <summary>
    /// Returns true when any troop entry has Num above zero. It stops at the first one found.
    /// </summary>
    bool ChickStrike()
    {
        bool result = false;
        foreach (CntUserTroopInfo troopInfo in mGameData.BuildTroopInfoDict.Values)
        {
            if (troopInfo.Num > 0)
            {
                result = true;
                break;
            }
        }

        if (result)
        {
            // Each successful check adds another GameObject holding a WarManager.
            // FightOneRequestFail later calls the WarManager teardown.
            new GameObject("WarManager").AddComponent<WarManager>();
        }
        else
        {
            // With no troops, prompt 140204 is shown and no request follows.
            PopPromptMessage(140204);
            Debug.Log("没有兵了");
        }

        return result;
    }

    /// <summary>
    /// 开始出战
    /// </summary>
    public void StartStrike()
    {
        CloseBattleReportPanel();

        // Hides the main UI for the war view before the UI state changes.
        SHMainUIForWar(false, 55);

        ChangeUIState(UI_State.War_State);
    }

    public void FightOneRequestOK(PtCntUserRoleInfo targetUser)
    {
        // The target is stored so that WaiteFightOneRequestOK, which the loading shade calls later
        // without arguments, can pass it on.
        FightOneRequestUser = targetUser;
        CloseBattleReportPanel();
        // The war view is started only through the loading shade callback, not directly here.
        LoadingShadeScript.instance.StartLoadingShade(WaiteFightOneRequestOK);
    }

    // Load UI when show loadShade
    public void WaiteFightOneRequestOK()
    {
        StartStrike();

        // Hands the target to WarManager after the war UI state is set.
        WarManager.instance.ReceiveFightRequestOK(FightOneRequestUser, true);

        // Clearing the flag last allows the next strike once this one is set up.
        misStrike = false;
    }

    public void FightOneRequestFail(string key)
    {
    	// The key is a numeric code sent as a string, and int.Parse throws on anything else.
    	int msgKey = int.Parse(key);
    	
		// Only codes 10203 and 10246 get a prompt. Any other code fails silently apart from the
		// cleanup below.
		switch(msgKey)
		{
            case 10203:
                instance.PopPromptMessage(140211); //你没有护盾
                break;
            case 10246:
                instance.PopPromptMessage(140241); //你在保护期
                break;
        }

        // Tears down the WarManager that ChickStrike created before the request was sent.
        WarManager.instance.DestroyForNoEnemy();

        // Reset on failure too, so the player can try again.
        misStrike = false;
    }

	private void LandFightReportInit()
    {
        // Reports are neither built nor opened during the newbie guide.
        if (m_isNewbieGuide)
        {
            return;
        }
        LandFightReportProcessing(GameData.instance.LandFighReportList);
        // OpenLandReport does nothing when the processing step produced no items.
        OpenLandReport();
    }


	private void LandFightReportProcessing(List<CntUserFightReportInfo> cufriList)
	{
        // Old rows are destroyed first so that repeated calls do not stack duplicates.
        foreach (var item in mLandReportList)
        {
            Object.Destroy(item);
        }
        mLandReportList.Clear();
        // With no reports, the prompt and total labels keep their previous text.
        if (cufriList.Count <= 0)
        {
            return;
        }
        int TotalHonor = 0;
        string TimeStr = string.Empty;
        UILabel Text = null;
        List<Transform> childList = null;
        foreach (CntUserFightReportInfo cufri in cufriList)
        {
            // One row is cloned from the LandReportItem prefab per report. The rows are positioned
            // later by OpenLandReportScrollPanel.
            GameObject item = (GameObject)UnityEngine.Object.Instantiate(mUIReference.LandReportItem);
            childList = HelperTool.GetChildrenTransform(item.transform, true);
            Text = (HelperTool.FindChildTransform(childList, "Level").GetComponent<UILabel>());
            Text.text = cufri.RelatedLevel.ToString();
            Text = (HelperTool.FindChildTransform(childList, "Time").GetComponent<UILabel>());
            TimeStr = HelperTool.IntSecondsToDHString(HelperTool.Ceil((GameTimeManager.instance.Local_Time - cufri.FightTime).TotalSeconds));
            List<string> keyList = new List<string>();
            keyList.Add(LanguageConfig.GetText(130167));
            // The elapsed time string is merged with text 130167 through ConvertReplaceString.
            Text.text = ConvertReplaceString(TimeStr,keyList);
            Debug.Log("label.text=" + Text.text);
            Text = (HelperTool.FindChildTransform(childList, "Name").GetComponent<UILabel>());
            Text.text = cufri.RelatedRoleName;
            Text = (HelperTool.FindChildTransform(childList, "Honor").GetComponent<UILabel>());
            Text.text = cufri.GainHonor.ToString();
            mLandReportList.Add(item);
            // Honor is summed over all reports, e.g. 10 and 25 give a total of 35.
            TotalHonor += cufri.GainHonor;
        }
        childList = HelperTool.GetChildrenTransform(mUIReference.LandReportPane.transform, true);

        Text = (mUIReference.LandReportPanelPromptText.GetComponent<UILabel>());
        List<int> rankListKeyList = new List<int>();
        rankListKeyList.Add(cufriList.Count);
        // The number of reports is inserted into text 150004.
        Text.text = ConvertReplaceString(LanguageConfig.GetText(150004), rankListKeyList);

        Text = (HelperTool.FindChildTransform(childList, "TotalHonornum").GetComponent<UILabel>());
        Text.text = TotalHonor.ToString();
	}

    private void OpenCloseLandReport(bool isOpen)
    {
        // Hiding uses both deactivation and a move to x 2500. Showing reverses both.
        mUIReference.LandReportPane.gameObject.SetActiveRecursively(isOpen);
        mUIReference.LandReportPane.transform.localPosition = new Vector3((isOpen) ? 0 : 2500, 0, 0);
    }

    /// <summary>
    /// 打开战场报告面板
    /// </summary>
    private void OpenLandReport()
    {
        // Returns without changing the UI when there are no report rows to show.
        if (mLandReportList.Count <= 0)
        {
            return;
        }

        OpenCloseMainUIPanel(false);
        OpenCloseInfoBackPanel(true);
        // The bottom bar of the info back panel is hidden while the report is open, and
        // CloseLandReport turns it back on.
        mUIReference.InfoBackPanelBottom.gameObject.active = false;
        OpenCloseLandReport(true);
        // The scroll stage is set before the UI state, so the rows are already under ShopListPanel
        // when the state changes.
        ChangeScorllStage(ScorllState.eSS_LandReport);
        ChangeUIState(UI_State.LandReport_State);
        OpenCloseScrollCamera(true);
    }

    /// <summary>
    /// 关闭战场报告面板
    /// </summary>
    private void CloseLandReport()
    {
        OpenCloseLandReport(false);
        OpenCloseInfoBackPanel(false);
        mUIReference.InfoBackPanelBottom.gameObject.active = true;
        foreach (var item in mLandReportList)
        {
            // The rows are destroyed here. The list itself is cleared at the next
            // LandFightReportProcessing call.
            Object.Destroy(item);
        }
        OpenCloseScrollCamera(false);
        OpenCloseMainUIPanel(true);
        // The state is set straight to Main_State, whereas CloseTaskWindow uses ExitUIState.
        ChangeUIState(UI_State.Main_State);
    }

    /// <summary>
    /// Records the stage, activates the scroll camera and resets its spring target and local
    /// position. It then calls the setup for the chosen stage, which fills ShopListPanel.
    /// </summary>
    private void ChangeScorllStage(ScorllState eStage)
    {
        mScorllStage = eStage;
        GameObject mScrollUICamera = mUIReference.ScrollUICamera.gameObject;
        mScrollUICamera.active = true;
        GameObject ShopList = mUIReference.ShopListPanel.gameObject;
        SpringPosition sp = mScrollUICamera.GetComponent<SpringPosition>();
        if (sp != null)
        {
            //相机看着一块大的ui模型，模型的父节点是一个uipanel，挪动相机实际上是挪动的整个uipanel
            //所以可以理解为挪动sp.target相对于uipanel离半屏你超出的距离
            sp.target = mScrollUICamera.transform.parent.localPosition;
        }

        // Zeroing the local position makes each list start at its top or left edge instead of
        // where the last list was dragged.
        mScrollUICamera.transform.localPosition = Vector3.zero;
        switch (mScorllStage)
        {

            // UI的可滚动区域
            case ScorllState.eSS_Shop:
                // The shop is the only stage that scrolls horizontally, so it sets the x scale
                // where the other stages set y.
                mUIReference.ScrollUIPanel.gameObject.active = true;
                SetLeftAndRigth(mScrollUICamera, mUIReference.ScrollUIPanel.gameObject);
                UIDraggableCamera draggShop = mScrollUICamera.GetComponent<UIDraggableCamera>();
                draggShop.ResetForMomentumAndSpring();
                draggShop.scale = new Vector2(GameDefine.ScrollTrimmingVaule, 0);
                break;
            case ScorllState.eSS_WorldSelect:
                OpenWorldSelectScorllPanel();
                break;
            case ScorllState.eSS_MapFileSelect:
                OpenMapFileSelectScorllPanel();
                break;
            case ScorllState.eSS_BattleReport:
                OpenBattleReportScorllPanel();
                break;
            case ScorllState.eSS_LandReport:
                OpenLandReportScrollPanel();
                break;
            case ScorllState.eSS_Help:
                OpenHelpScorllPanel();
                break;
        }
    }

    /// <summary>
    /// 战报
    /// </summary>
    private void OpenBattleReportScorllPanel()
    {
        Transform mScrollUICamera = mUIReference.ScrollUICamera;
        Transform ShopList = mUIReference.ShopListPanel;
        // Widgets are removed from the ReportList panel before the rows move and appended to
        // ShopListPanel afterwards. Most scroll panels here use this same pairing.
        RemovePanelWidget(mUIReference.ReportList.GetComponent<UIPanel>());
        UIDraggableCamera Scroll = mScrollUICamera.GetComponent<UIDraggableCamera>();
        Scroll.scale = new Vector2(0, GameDefine.ScrollTrimmingVaule);
        Scroll.ResetForMomentumAndSpring();
        ShopList.gameObject.SetActiveRecursively(true);
        Dictionary<GameObject, ReportInfo>.Enumerator it = m_ReportDict.GetEnumerator();
        while (it.MoveNext())
        {
            ReportInfo ri = it.Current.Value;
            GameObject go = ri.item;
            // Unity keeps the world position when the parent changes, so the local position is
            // saved and restored to keep the row's layout.
            Vector3 itemPos = go.transform.localPosition;
            go.transform.parent = ShopList;
            go.transform.localPosition = itemPos;
        }
        AppendPanelWidget(ShopList.GetComponent<UIPanel>());
    }

    /// <summary>
    /// 世界选择
    /// </summary>
    private void OpenWorldSelectScorllPanel()
    {
        // Returns without touching the camera or panels when there are no world buttons.
        if (mUIReference.WorldBtnList.transform.GetChildCount() <= 0)
        {
            return;
        }

        RemovePanelWidget(mUIReference.WorldBtnList.GetComponent<UIPanel>());
        Transform mScrollUICamera = mUIReference.ScrollUICamera;
        Transform ShopList = mUIReference.ShopListPanel;
        mUIReference.StageScrollUIPanel.gameObject.active = true;
        SetLeftAndRigth(mScrollUICamera.gameObject, mUIReference.StageScrollUIPanel.gameObject);
        UIDraggableCamera Scroll = mScrollUICamera.GetComponent<UIDraggableCamera>();
        Scroll.scale = new Vector2(0, GameDefine.ScrollTrimmingVaule);
        Scroll.ResetForMomentumAndSpring();
        Dictionary<int, WorldItemInfo>.Enumerator it = mWorldItemInfoDict.GetEnumerator();
        // The start x scales with the screen width. y steps down 130 per button: 210, 80, -50 and
        // so on, in dictionary enumeration order.
        Vector3 itemPoint = new Vector3(-230 * mfScreenXScale, 210, 0);
        while (it.MoveNext())
        {
            WorldItemInfo item = it.Current.Value;
            item.WorldBtn.transform.parent = ShopList;
            item.WorldBtn.transform.localPosition = itemPoint;
            itemPoint.y -= 130;
        }
        ShopList.gameObject.SetActiveRecursively(true);
        AppendPanelWidget(ShopList.GetComponent<UIPanel>());
    }

    /// <summary>
    /// 地图选择
    /// </summary>
    private void OpenMapFileSelectScorllPanel()
    {
        Transform mScrollUICamera = mUIReference.ScrollUICamera;
        Transform ShopList = mUIReference.ShopListPanel;
        mUIReference.MapScorllUIPanel.active = true;
        SetLeftAndRigth(mScrollUICamera.gameObject, mUIReference.MapScorllUIPanel);
        UIDraggableCamera Scroll = mScrollUICamera.GetComponent<UIDraggableCamera>();
        Scroll.scale = new Vector2(0, GameDefine.ScrollTrimmingVaule);
        Scroll.ResetForMomentumAndSpring();
        for (int index = 0; index < mMapFileList.Count; index++)
        {
            GameObject item = mMapFileList[index];
            item.transform.parent = ShopList.transform;
            // The rows go downward only if mMapFileItemOffsetY is negative, because it is added,
            // e.g. y + 0, y + offset, y + 2·offset.
            item.transform.localPosition = new Vector3(mMapFileItemIntiPos.x, mMapFileItemIntiPos.y + index * mMapFileItemOffsetY, mMapFileItemIntiPos.z);
        }
    }

    /// <summary>
    /// 战场报告
    /// </summary>
    private void OpenLandReportScrollPanel()
    {
        Transform mScrollUICamera = mUIReference.ScrollUICamera;
        Transform ShopList = mUIReference.ShopListPanel;
        mUIReference.LandReportScorllUIPanel.active = true;
        SetLeftAndRigth(mScrollUICamera.gameObject, mUIReference.LandReportScorllUIPanel);
        UIDraggableCamera Scroll = mScrollUICamera.GetComponent<UIDraggableCamera>();
        Scroll.scale = new Vector2(0, GameDefine.ScrollTrimmingVaule);
        Scroll.ResetForMomentumAndSpring();
        for (int i = 0; i < mLandReportList.Count; i++)
        {
            GameObject item = mLandReportList[i];
            RemovePanelWidget(item.GetComponent<UIPanel>());
            item.transform.parent = ShopList.transform;
            // The rows step down from mLandItemInitPos, e.g. an initial y of 200 and an offset of
            // 100 give 200, 100, 0.
            Vector3 itemPos = new Vector3(mLandItemInitPos.x, mLandItemInitPos.y - mLandItemOffsetY * i, mLandItemInitPos.z);

            item.transform.localPosition = itemPos;
        }
        AppendPanelWidget(ShopList.GetComponent<UIPanel>());
    }

    /// <summary>
    /// 帮助
    /// </summary>
    private void OpenHelpScorllPanel()
    {
        Transform mScrollUICamera = mUIReference.ScrollUICamera;
        SetLeftAndRigth(mScrollUICamera.gameObject, mUIReference.HelpScorllUIPanel.gameObject);
        UIDraggableCamera Scroll = mScrollUICamera.GetComponent<UIDraggableCamera>();
        Scroll.scale = new Vector2(0, GameDefine.ScrollTrimmingVaule);
        Scroll.ResetForMomentumAndSpring();

        Transform ShopList = mUIReference.ShopListPanel;
        RemovePanelWidget(mUIReference.HelpItemList.GetComponent<UIPanel>());
        // Each help item is placed below its frontItem. It reads the front item's current
        // position, so the chain lays out correctly only when front items come earlier in the
        // enumeration.
        Dictionary<int, HelpPanelItem>.Enumerator it = m_HelpPanelItemDict.GetEnumerator();

        while (it.MoveNext())
        {
            HelpPanelItem hpi = it.Current.Value;
            Vector3 frontPos;
            frontPos = Vector3.zero;
            hpi.item.transform.parent = ShopList;
            float iHeight = 0f;
            float frontHeight = 0f;
            float frontItemBottomHeight = 0f;

            if (hpi.frontItem != null)
            {
                frontPos = hpi.frontItem.item.transform.localPosition;
                frontItemBottomHeight = frontPos.y;
                // The front item's bottom is its y minus its title lines times the title line
                // height, then minus its content lines times the content line height.
                frontHeight = (float)(hpi.frontItem.lineTitleHeight) * (float)(hpi.frontItem.lineTitleCount);
                frontItemBottomHeight -= frontHeight;
                frontHeight = (float)(hpi.frontItem.lineContentHeight) * (float)(hpi.frontItem.lineContentCount);
                frontItemBottomHeight -= frontHeight;
                // HelpTextDistance adds a gap between the front item's bottom and this item's top.
                frontPos = new Vector3(frontPos.x, frontItemBottomHeight - GameDefine.HelpTextDistance, frontPos.z);
            }
            else
            {
                // An item with no frontItem is placed at m_HelpItemPos.
                frontPos = m_HelpItemPos;
            }

            iHeight += (float)(hpi.lineTitleHeight) * (float)(hpi.lineTitleCount);
            // For example, 1 title line of 30 and 3 content lines of 20 give 30 + 60 + 95 = 185.
            iHeight += (float)(hpi.lineContentHeight) * (float)(hpi.lineContentCount) + 95;
            Vector3 mSize = hpi.boxCollider.size;
            // A center of minus half the height makes the collider extend downward from the item's
            // top, e.g. a height of 185 gives a center y of -92.5.
            hpi.boxCollider.center = new Vector3(0f, -(iHeight / 2f), 0f);
            hpi.boxCollider.size = new Vector3(mSize.x, iHeight, mSize.z);
            hpi.item.transform.localPosition = frontPos;
        }
        ShopList.gameObject.SetActiveRecursively(true);
        AppendPanelWidget(ShopList.GetComponent<UIPanel>());
    }

    private void SetLeftAndRigth(GameObject camera, GameObject ScorllUIPanel)
    {
        // Does nothing if the camera has no UIViewport. Otherwise the viewport corners come from
        // the panel's "TopLeft" and "BottomRight" children.
        UIViewport vp = camera.GetComponent<UIViewport>();
        if (vp != null)
        {
            vp.topLeft = ScorllUIPanel.transform.FindChild("TopLeft");
            vp.bottomRight = ScorllUIPanel.transform.FindChild("BottomRight");
        }
    }

    // 初始化Task对象，构造对应的转换GameObject对象
    private void TaskInit()
    {
        // Builds one row per task the player holds now. Each row goes both into the idle queue and
        // into TaskItemList, whose order is the index used by TakeTaskAward.
        TaskItemQueue = new Queue<TASK_ITEM>();
        TaskItemList = new List<TASK_ITEM>();
        TaskUseItemList = new List<TASK_ITEM>();
        int Count = mGameData.PlayerTaskInfoList.Count;
        for (int i = 0; i < Count; i++)
        {
            TASK_ITEM Item = GetOneTaskItem(i);
            TaskItemQueue.Enqueue(Item);
            TaskItemList.Add(Item);
        }
        // The container holding the idle rows is hidden. Rows only appear once ShowTaskItem
        // reparents them.
        mUIReference.TaskContainer.active = false;
    }

    private void OpenTaskFunc()
    {
        OpenTaskWindow();
    }

    /// <returns></returns>
    /// <param name="index"></param>
    private TASK_ITEM GetOneTaskItem(int index)
    {
        // Clones the TaskItem prefab and stores references to its labels, slider, button children
        // and progress bar children so they can be changed later without lookups.
        Transform tf = ((GameObject)UnityEngine.Object.Instantiate(mUIReference.TaskItem)).transform;

        TASK_ITEM Item = new TASK_ITEM();

        Item.TF = tf;
        List<Transform> TFList = HelperTool.GetChildrenTransform(tf, true);
        Item.All = TFList;
        Item.TaskName = HelperTool.FindChildTransform(TFList, "TaskName").GetComponent<UILabel>();
        Item.TaskDesc = HelperTool.FindChildTransform(TFList, "TaskDesc").GetComponent<UILabel>();
        Item.AwardExper = HelperTool.FindChildTransform(TFList, "ExperNum").GetComponent<UILabel>();
        Item.AwardCash = HelperTool.FindChildTransform(TFList, "CashNum").GetComponent<UILabel>();

        Item.ProgressLabel = HelperTool.FindChildTransform(TFList, "ProgressLabel").GetComponent<UILabel>();
        Item.TaskProcess = HelperTool.FindChildTransform(TFList, "TaskProgressBar").GetComponent<UISlider>();

        Transform btnTF = HelperTool.FindChildTransform(TFList, "TakeAwardBtn");
        // The award button is renamed to the row's creation index, matching the row's position in
        // TaskItemList.
        btnTF.name = index.ToString();

        Item.Btn = HelperTool.GetChildrenTransform(btnTF, true);
        Item.Bar = HelperTool.GetChildrenTransform(Item.TaskProcess.transform, true);

        tf.parent = mUIReference.TaskContainer;

        foreach (Transform child in TFList)
        {
            // Every child starts inactive. ShowTaskItem turns them on when the row is used.
            child.active = false;
        }

        return Item;
    }

    private void OpenCloseTaskPanel(bool isOpen)
    {
        // Open means x 0 and closed means x 2500. The panel is moved, never deactivated.
        mUIReference.TaskInfoPanel.localPosition = new Vector3((isOpen) ? 0 : 2500, 0, 0);
    }

    /// <summary>
    /// 任务面板打开
    /// </summary>
    private void OpenTaskWindow()
    {
        // 打开TaskInfoPanel
        OpenCloseMainUIPanel(false);
        OpenCloseTaskPanel(true);
        OpenCloseInfoBackPanel(true);
        mUIReference.InfoBackPanelBottom.gameObject.active = false;
        OpenCloseScrollCamera(true);

        // 在TaskInfoPanel设定ScrollUIPanel
        SetLeftAndRigth(
            mUIReference.ScrollUICamera.gameObject, mUIReference.TaskInfoScorllUIPanel
            );

        UIDraggableCamera Scroll = mUIReference.ScrollUICamera.GetComponent<UIDraggableCamera>();
        Scroll.scale = new Vector2(0, GameDefine.ScrollTrimmingVaule);
        Scroll.ResetForMomentumAndSpring();

        // 转换State，调整Item到ShopList中
        ChangeUIState(UI_State.Task_State);
        // ShowTaskItem makes this same RemovePanelWidget call on the container again before adding
        // rows.
        RemovePanelWidget(mUIReference.TaskContainer.GetComponent<UIPanel>());

        ShowTaskItem();
    }

    /// <summary>
    /// 关闭任务界面
    /// </summary>
    private void CloseTaskWindow()
    {
		OpenCloseScrollCamera(false);

        OpenCloseInfoBackPanel(false);

        OpenCloseTaskPanel(false);
        mUIReference.InfoBackPanelBottom.gameObject.active = true;

        // The rows go back to the pool before the main UI returns, so the next ShowTaskItem can
        // dequeue them again.
        HideTaskItem();

		OpenCloseScrollCamera(false);

        OpenCloseMainUIPanel(true);

        // 用当前的UIState来回退
        ExitUIState();
    }

    /// <summary>
    /// 把当前持有的任务显示到任务列表上
    /// </summary>
    private void ShowTaskItem()
    {
        RemovePanelWidget(mUIReference.TaskContainer.GetComponent<UIPanel>());
        // One row is dequeued per held task. Dequeue throws InvalidOperationException if there are
        // more tasks than rows built in TaskInit.
        for (int index = 0; index < mGameData.PlayerTaskInfoList.Count; index++)
        {
            CntUserTaskInfo cuti = mGameData.PlayerTaskInfoList[index];
            TASK_ITEM Item = TaskItemQueue.Dequeue();
            foreach (Transform ItemTF in Item.All)
            {
                ItemTF.active = true;
            }
            TaskUseItemList.Add(Item);

            Item.TaskID = cuti.TaskID;
            TaskConfig.TaskInfo Info = TaskConfig.GetTaskInfo(cuti.TaskID);
            Item.TaskName.text = Info.TaskName;
            Item.TaskDesc.text = Info.TaskDesc;

            foreach (TaskConfig.TaskAwardInfo award in Info.TaskAwardList)
            {
                // Goods ID 9 fills the experience label and 1 fills the cash label. Awards with
                // other IDs are not shown.
                if (award.GoodsID == 9)
                {
                    Item.AwardExper.text = award.Num.ToString();
                }
                else if (award.GoodsID == 1)
                {
                    Item.AwardCash.text = award.Num.ToString();
                }
            }

            // A task with IsReach 1 shows its award button with the bar hidden. Any other value
            // hides the button and shows progress.
            if (cuti.CondInfo.IsReach == 1)
            {
                foreach (Transform BtnTF in Item.Bar)
                {
                    BtnTF.active = false;
                }
            }
            else
            {
                foreach (Transform BtnTF in Item.Btn)
                {
                    BtnTF.active = false;
                }

                // Multiplying by 1.0f makes the division floating point, e.g. 3 of 10 gives 0.3
                // and the label "3/10".
                Item.TaskProcess.sliderValue = (cuti.CondInfo.DataCurrent * 1.0f) / Info.Param3;
                Item.ProgressLabel.text = cuti.CondInfo.DataCurrent + "/" + Info.Param3;
            }

            Item.TF.parent = mUIReference.ShopListPanel;
            // Rows are 169 apart starting at y 256, so they sit at 256, 87, -82 and so on.
            // FinishTaskForHaventNext uses the same formula.
            Item.TF.localPosition = new Vector3(0, 256 - 169 * index, 0);
        }

        AppendPanelWidget(mUIReference.ShopListPanel.GetComponent<UIPanel>());
    }

    private void HideTaskItem()
    {
        // Returns every shown row to the idle queue and parks it hidden under TaskContainer.
        foreach (TASK_ITEM Item in TaskUseItemList)
        {
            foreach (Transform ItemTF in Item.All)
            {
                ItemTF.active = false;
            }
            Item.TF.parent = mUIReference.TaskContainer;
            TaskItemQueue.Enqueue(Item);
        }
        TaskUseItemList.Clear();
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    private void TakeTaskAward(int index)
    {
        // The index refers to creation order in TaskItemList, not to the on-screen order in
        // TaskUseItemList.
        TASK_ITEM Item = TaskItemList[index];
        TaskManager.instance.FinishTaskAndTakeAward(Item.TaskID);
    }

    /// <summary>
    /// 完成一个任务的时候另外有任务
    /// </summary>
    public void FinishTaskForHaveNext(int finish_id, CntUserTaskInfo next_ti)
    {
        // Reuses the finished task's row for the next task, keeping its position on screen.
        foreach (TASK_ITEM Item in TaskUseItemList)
        {
            if (Item.TaskID == finish_id)
            {
                Item.TaskID = next_ti.TaskID;
                TaskConfig.TaskInfo Info = TaskConfig.GetTaskInfo(next_ti.TaskID);
                Item.TaskName.text = Info.TaskName;
                Item.TaskDesc.text = Info.TaskDesc;

                foreach (TaskConfig.TaskAwardInfo award in Info.TaskAwardList)
                {
                    if (award.GoodsID == 9)
                    {
                        Item.AwardExper.text = award.Num.ToString();
                    }
                    else if (award.GoodsID == 1)
                    {
                        Item.AwardCash.text = award.Num.ToString();
                    }
                }

                // Bar, button and progress are reset only when the next task is unfinished. If the
                // next task is already reached, they stay as they were.
                if (next_ti.CondInfo.IsReach == 0)
                {
                    foreach (Transform BtnTF in Item.Bar)
                    {
                        BtnTF.active = true;
                    }

                    foreach (Transform BtnTF in Item.Btn)
                    {
                        BtnTF.active = false;
                    }
                    Item.TaskProcess.sliderValue = (next_ti.CondInfo.DataCurrent * 1.0f) / Info.Param3;
                    Item.ProgressLabel.text = next_ti.CondInfo.DataCurrent + "/" + Info.Param3;
                }
                break;
            }
        }
    }

    /// <summary>
    /// 完成一个任务的时候没有接到任何下一个任务
    /// </summary>
    public void FinishTaskForHaventNext(int finish_id)
    {
        int index = 0;
        // After RemoveAt, index points at the row that followed the removed one, which is where
        // the shift up begins.
        for (; index < TaskUseItemList.Count; index++)
        {
            TASK_ITEM Item = TaskUseItemList[index];
            if (Item.TaskID == finish_id)
            {
                foreach (Transform ItemTF in Item.All)
                {
                    ItemTF.active = false;
                }
                Item.TF.parent = mUIReference.TaskContainer;
                TaskItemQueue.Enqueue(Item);
                TaskUseItemList.RemoveAt(index);
                break;
            }
        }

        // Returns here if the ID was not found or the removed row was the last one, since no rows
        // follow.
        if (index >= TaskUseItemList.Count)
            return;

        for (; index < TaskUseItemList.Count; index++)
        {
            // Moves the later rows up one slot, e.g. removing the row at index 1 of 3 moves the
            // old third row to y 87.
            TaskUseItemList[index].TF.localPosition = new Vector3(0, 256 - 169 * index, 0);
        }
    }

    public void OpenCloseWarReportPanel(bool isshow)
    {
        // Uses both recursive activation and the x 0 / 2500 move to show or hide the panel.
        mUIReference.WarReportPanel.gameObject.SetActiveRecursively(isshow);
        mUIReference.WarReportPanel.localPosition = new Vector3((isshow) ? 0 : 2500, 0, 0);
    }

	public void ShowWarReport(byte fightResult, int gainHonor, Dictionary<int, int> dict)
	{
        Debug.Log("ShowWarReport FightResultNum=" + fightResult + "  gainHonor=" + gainHonor + "  isLockAnim=" + isLockAnim);
        // While the attack animation is locked, the report is cached as unshown and nothing else
        // happens. It is shown later through either overload once the lock is gone.
        if (isLockAnim)
        {
            //AfterAttackFightInfoAnimationOver添加的处理，当战报在战斗动画结束之前过来的处理方案
            //保存当前战报信息，标识为未显示
            showWarRpData = new ShowWarReportData();
            showWarRpData.fightResult = fightResult;
            showWarRpData.gainHonor = gainHonor;
            showWarRpData.dict = dict;
            showWarRpData.isShowWarReportOk = false;
            return; //打断程序的继续执行
        }

        //AfterAttackFightInfoAnimationOver添加的处理，是动画结束前来的战报，需要把这里收到的战报缓存起来，等到动画结束再处理
        if (showWarRpData != null)
        {
            Debug.Log("ShowWarReport is not null====" + showWarRpData.isShowWarReportOk);
            if (!showWarRpData.isShowWarReportOk)
            {
                // A cached report that has not been shown takes priority over the values passed in
                // this call.
                ShowWarReportFinish(showWarRpData.fightResult, showWarRpData.gainHonor, showWarRpData.dict);
            }
            else
            {
                ShowWarReportFinish(fightResult, gainHonor, dict);
            }
        }
        else
        {
            ShowWarReportFinish(fightResult, gainHonor, dict);
        }
	}

    /// <summary>
    /// Only flushes a cached report that is still unshown. Its own fightResult, gainHonor, dict and
    /// flag arguments are logged or ignored, never displayed.
    /// </summary>
    public void ShowWarReport(byte fightResult, int gainHonor, Dictionary<int, int> dict,bool isShowWarReportOk)
    {
        Debug.Log("ShowWarReport FightResultNum=" + fightResult + "  gainHonor=" + gainHonor + "  isLockAnim=" + isLockAnim);
        if (isLockAnim)
        {
            return; //打断程序的继续执行
        }

        if (showWarRpData != null)
        {
            Debug.Log("ShowWarReport is not null====" + showWarRpData.isShowWarReportOk);
            if (!showWarRpData.isShowWarReportOk)
            {
                ShowWarReportFinish(showWarRpData.fightResult, showWarRpData.gainHonor, showWarRpData.dict);
            }
        }
    }

    public void ShowWarReportFinish(byte fightResult, int gainHonor, Dictionary<int, int> dict)
    {
        // The war HUD and camera rotate button are hidden and the soldiers are cleared before the
        // report panel is filled.
        mUIReference.MainCameraRotaBtn.gameObject.SetActiveRecursively(false);

        SHWarInfoPanel(false);
        HideWarSoilderUIPanel();
        SHMainTopRightMove(false);
        OpenCloseWarReportPanel(true);
        ArmyManager.instance.WarOverClearSoilder();

        // A fightResult of 4 counts as a loss, and every other value counts as a win.
        ProcFightResult(fightResult != (byte)4, mUIReference.WarReportFight);
        // This is the share of enemy honour buildings destroyed, in integer math, e.g. 8 total
        // with 2 left gives 6*100/8 = 75. A total of zero throws DivideByZeroException.
        int percent = (mGameData.TotalEnemyHonourBuild - mGameData.EnemyHonourBuildList.Count) * 100 / mGameData.TotalEnemyHonourBuild;
            mUIReference.WarTotalDamage.text = "" + percent + " %";
            mUIReference.WarCrystalNum.text = WarManager.instance.TotalWarRobCrystal.ToString();
            mUIReference.WarGoldNum.text = WarManager.instance.TotalWarRobGold.ToString();
            mUIReference.WarCupNum.text = gainHonor.ToString();

        ShowWarSoilderReport(dict, mUIReference.WarExpenseSoliderList.transform);

        // The perfect badge appears only when the percentage reaches 100.
        mUIReference.WarPerfect.SetActiveRecursively(percent >= 100 ? true : false);

        mUIReference.WarMarrowNum.text = WarManager.instance.TotalWarRobMarrow.ToString();

        mUIReference.WarPerfect.GetComponent<WarPerfectLogic>().FightResultNum = fightResult;

        ResetAttackWarCupState(1);
        // Clearing the cache keeps a later ShowWarReport from replaying this report.
        showWarRpData = null;
    }

    private void ProcFightResult(bool isWin, UISprite spr)
    {
        // The sprite name has a language suffix: "_CN" when the language is China and "_EN" for
        // any other language.
        if (GameData.LanguageType == LanguageConfig.ELanguage.China)
        {
            spr.spriteName = isWin ? "win_CN" : "lose_CN";

        }
        else
        {
            spr.spriteName = isWin ? "win_EN" : "lose_EN";
        }
        if (isWin)
        {
            HelperTool.PlaySound(MusicManager.instance.m_winAudio);
        }
        else
        {
            HelperTool.PlaySound(MusicManager.instance.m_loseAudio);
        }
    }

    //标题页面敌人保护时间
    public void TitleEnemyProtectInfo(int p_hours)
    {
        // The hours value and the enemy's role name fill the integer and string slots of message
        // 150206.
        List<int> intKeyList = new List<int>();
        List<string> strKeyList = new List<string>();
        intKeyList.Add(p_hours);
        strKeyList.Add(mGameData.EnemyUserRoleInfo.RoleName);
        PopPromptMessage(150206, intKeyList,strKeyList);
    }
}
