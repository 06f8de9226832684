/*
 * Runs the main UI's beginner guide hooks, role renaming, player and guild rankings, the settings
 * panel and account binding. Each guide hook does nothing unless m_isNewbieGuide is set, and
 * otherwise hands the event to NewbieGuideLogic. Panels are shown by activating them at x = 0 and
 * hidden by deactivating them and parking them at x = 2500 or 5000. Ranking rows are built once as
 * pools, filled from GameData lists when server data arrives, and unused rows are destroyed.
 * Settings and binding buttons check their input or current GameData state before calling
 * SceneMain or NetBehavior.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

public partial class UIMain : MonoBehaviour
{
#region NewBieGuide
	public void OpenCloseNewBieGuide(bool isOpen)
	{		
		// The guide panel is parented under the scroll UI camera when that camera is in use, and
		// under the UI root otherwise. A z of -100 keeps it in front of the other panel content.
		if(ScrollCameraOpenFlag)
		{
			if(isOpen)
	        {
	            m_NewbieGuidePanel.transform.parent = mUIReference.ScrollUICamera;
	            m_NewbieGuidePanel.transform.localPosition = new Vector3(0, 0, -100);
	            m_NewbieGuidePanel.transform.gameObject.SetActiveRecursively(true);
	        }
	        else
	        {
	            // Closing detaches the panel and parks it off screen at x = 2500. This branch
	            // moves it before deactivating, and the other branch deactivates first, but both
	            // end in the same state.
	            m_NewbieGuidePanel.transform.parent = null;
	            m_NewbieGuidePanel.transform.localPosition = new Vector3(2500, 0, -100);
	            m_NewbieGuidePanel.transform.gameObject.SetActiveRecursively(false);
	        }			
		}
		else
		{
	        if(isOpen)
	        {
	            m_NewbieGuidePanel.transform.parent = mUIReference.transform;
	            m_NewbieGuidePanel.transform.localPosition = new Vector3(0, 0, -100);
	            m_NewbieGuidePanel.transform.gameObject.SetActiveRecursively(true);
	        }
	        else
	        {
	            m_NewbieGuidePanel.transform.parent = null;
	            m_NewbieGuidePanel.transform.gameObject.SetActiveRecursively(false);
	            m_NewbieGuidePanel.transform.localPosition = new Vector3(2500, 0, -100);	
	        }
        }
    }
    public void NewbieGuideTuituFilish(byte fightResult)
    {
        // Outside the guide this is a no-op. Inside it, the pass flag is set before the fight
        // result goes to the guide logic.
        if (!m_isNewbieGuide)
        {
            return;
        }
        m_isPassTuitu = true;
        NewbieGuideLogic.instance.NewbieGuideOnTuituFilish(fightResult);
    }
	
	public void NewbieGuideFilishOneDefense()
    {
        if (!m_isNewbieGuide)
        {
            return;
        }
		
		// Once the guide's defense fight is done, the UI returns to the main state before the
		// guide logic is told.
		Debug.Log("完成一次防御");
		ChangeUIState(UI_State.Main_State);
        NewbieGuideLogic.instance.FilishOneDefenseWar();
    }

    public bool NewbieGuideTrainOneCurraheeSoilder(int id)
    {
        // Returns whether training may go ahead. It always returns true outside the guide. During
        // the guide it blocks training once the predicted population reaches the cap, for example
        // PredictPeople 20 with Max_People 20 returns false and fires the guide's limit prompt.
        if (!m_isNewbieGuide)
        {
            return true;
        }
        if (GameData.instance.PredictPeople >= GameData.instance.Max_People)
        {
            NewbieGuideLogic.instance.NewbieGuideTargetPeopleReachLimit();
            return false;
        }
        return true;
    }
    public void OnNewbieGuideOKBtnFunc()
    {
        if (!m_isNewbieGuide)
        {
            return;
        }
        // The guide logic is told of every OK click, but the shared NewbieGuideResponse only runs
        // when the guide is not currently blocking this operation.
        NewbieGuideLogic.instance.NewbieGuideOnOKClick();
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickNewbieGuideOKBtn))
        {
            return;
        }
        NewbieGuideResponse(OperationEnum.eOpe_ClickNewbieGuideOKBtn);
    }
    public void NewbieGuidePopulationReachedLimit()
    {
        if (!m_isNewbieGuide)
        {
            return;
        }
        // Checks the current population, not the predicted one. The guide is only told once People
        // is at or above Max_People.
        if (GameData.instance.People >= GameData.instance.Max_People)
        {
            NewbieGuideLogic.instance.NewbieGuidePeopleReachLimit();
        }
    }
    public void NewbieGuideOver()
    {
        // Closes the summoned-beast UI if it is still open, then clears the guide flag. Only after
        // that are the main UI and the player info set up again.
        if (SummonedBeastManager.instance.CurUIState != SummonedBeastManager.BeastUIState.Close)
        {
            SummonedBeastManager.instance.CloseBeastUI();
        }
        m_isNewbieGuide = false;
        mUIReference.MainUIPanel.SetActiveRecursively(true);
        PlayerGameInfoInit();
    }
    private bool NewbieGuideShieldUIReturnBtn()
    {
        if (m_isNewbieGuide)
        {
            return false;
        }
        return false;
    }
    public void NewbieGuideStartTuitu()
    {
        // The fight request is deferred to WaiteNewbieGuideStartTuitu, which the loading shade
        // calls back once it is shown.
        LoadingShadeScript.instance.StartLoadingShade(WaiteNewbieGuideStartTuitu);
    }
    public void WaiteNewbieGuideStartTuitu()
    {
        // The world ID has to be set first, because the stage lookup and the fight request both
        // read it back from game data.
        GameData.instance.TuituID = MapConfig.FirstWorld().ID;
        GameData.instance.PointID = MapConfig.MapFirstStage(GameData.instance.TuituID).StageID;
        NetFight.instance.TuituFightRequest(mGameData.TuituID, mGameData.PointID, 0);
        ChangeUIState(UI_State.TuituWar_State);
        CameraControl.instance.ResetCamera(GameDefine.CameraTargetPosi, GameDefine.CameraRotaType, CameraControl.instance.MidCameraDis);
    }
    public bool NewbieGuideIsShieldPoint(string PointName)
    {
        if (!m_isNewbieGuide)
        {
            return false;
        }
        return NewbieGuideLogic.instance.NewbieGuideIsShieldPoint(PointName);
    }
    public bool NewbieGuideIsShielPointCancle()
    {
        if (!m_isNewbieGuide)
        {
            return false;
        }
        return NewbieGuideLogic.instance.NewbieGuideIsShielPointCancle();
    }
    public void NewbieGuideCloseCurrahee()
    {
        if (!m_isNewbieGuide)
        {
            return;
        }
        CloseCurrahee();
    }
    public void NewbieGuideCancleSelectBuild()
    {
        if (!m_isNewbieGuide)
        {
            return;
        }
        // Ends any selection operation still running on the current building, then restores and
        // exits player actions, and resets buildings to the normal state.
        if (BuildingManager.instance.mCurBuilding != null && BuildingManager.instance.mCurBuilding.BuildingControl != null)
        {
            BuildingManager.instance.mCurBuilding.BuildingControl.OverCurSelectOperate();
        }
        RecoverPlayerActions();
        ExitPlayerActions();
        BuildingManager.instance.ChangeBuildingState(BuildingManager.BUILDING_STATE.Normal_State);
    }
    #endregion

    private void NewbieGuideProc()
    {
		StartNewbieGuide();
    }
	
    private void StartNewbieGuide()
    {
        // The guide only starts when the IS_OPEN_GUIDE switch in GameDefine is on.
        if (GameDefine.IS_OPEN_GUIDE)
        {                      
            NewBieGuideInit();
        }
    }
    private void CloseDefenseWarState()
    {
        DefenseWarManager.instance.ReLogin();
    }
    
#region CheckRoleName

    /// <summary>
    /// Returns a code that OnChangeNameOKBtnFunc maps to a prompt: 0 valid, 1 empty, 2 longer than
    /// 12 characters, 3 contains an ASCII digit 0-9. For example "abc1" returns 3 and
    /// "abcdefghijklm" (13 characters) returns 2. The length checks run first, so an empty name is
    /// reported as empty and not scanned for digits.
    /// </summary>
    private byte CheckChangeName(string str)
    {
        if (str.Length <= 0)
        {
            return 1;
        }
        if (str.Length > 12)
        {
            return 2;
        }
        foreach (char ch in str)
        {
            if ((ch >= '0') && (ch <= '9'))
            {
                return 3;
            }
        }
        return 0;
    }

    public void OnChangeNameOKBtnFunc()
    {
        // Checks whether the guide is blocking this click before doing anything. The text is then
        // validated locally, and the rename request and guide response only run when the check
        // returns 0.
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickChangeNameOKBtn))
        {
            return;
        }
        Debug.Log(mUIReference.ChangeNameInput.label.text);
        byte namecheckstate = CheckChangeName(mUIReference.ChangeNameInput.label.text);
        switch (namecheckstate)
        {
            case 0:
                break;
            case 1:
                PopPromptMessage(140216); //"名字不能为空"
                return;
            case 2:
                PopPromptMessage(140217);//"名字长度不能大于12"
                return;
            case 3:
                PopPromptMessage(140218); //"名字不能包含数字"
                return;
        }
        OnChangeNameUseCashBtn(mUIReference.ChangeNameInput.label.text);
        NewbieGuideResponse(OperationEnum.eOpe_ClickChangeNameOKBtn);
    }

    public void OpenCloseChangeNamePanel(bool isOpen)
    {
        mUIReference.ChangeNamePanel.gameObject.SetActiveRecursively(isOpen);
        mUIReference.ChangeNamePanel.localPosition = new Vector3(isOpen ? 0 : 2500, 0, 0);
    }
    public void OpenChangeNamePanel()
    {
        OpenCloseChangeNamePanel(true);
    }
    public void CloseChangeNamePanel()
    {
        OpenCloseChangeNamePanel(false);
    }
    public void ChangeRoleNameFail(string err, string newrolename)
    {
        string word = string.Empty;
        // err must be a numeric string, because int.Parse throws otherwise. Codes 101 and 6 have
        // their own messages, and any other code falls back to text 140218.
        switch (int.Parse(err))
        {
            case 101://名称已存在
                word = LanguageConfig.GetText(140215);
                break;
            case 6://词库过滤名称出错
                word = LanguageConfig.GetText(140229);
                break;
            default:
                word = LanguageConfig.GetText(140218);
                break;
        }
        // Outside the guide, the rename cost GameDefine.ChangeNameCost is added back to the player
        // when the server rejects the name.
        if (!isNewbieGuide)
		{
        	mSceneMain.AddPlayerCashWithReason(GameDefine.ChangeNameCost, "修改名字出错");
		}
        OpenBoxPanel(LanguageConfig.GetText(140208), word, null, null, MessageBoxType.eMBT_NoCancel);
    }
    public void ChangeRoleNameOK(string newrolename)
    {
        // Only applies the new name when the UI is not in ChangeNameUseCash_State. In that case it
        // closes the panel, advances the guide to its next step and stores and shows the name.
        if (mCurState != UI_State.ChangeNameUseCash_State)
        {
            CloseChangeNamePanel();
            PopPromptMessage(140212);
            NewbieGuideLogic.instance.NewbieGuideBuildPound();
            mGameData.PlayerName = newrolename;
            SetMainPlayerName();
        }
    }
#endregion
    
#region RankList
    /// <summary>
    /// Builds a pool of 106 player rank rows, each parked at x = 10000 and inactive. Each row's pos
    /// is the running start position at the time it is built. Row index 100 is styled as a thin
    /// separator line: its back sprite becomes UI_line scaled to a tenth of its height, and the
    /// next row is placed 40 units lower instead of by RankOffsetY.
    /// </summary>
    private void RankItemInit()
    {
        mRankItemList = new List<RankItemInfo>();
        mRankBackPanel = mUIReference.RankListPanel.FindChild("BackPanel").gameObject;
        mRankGuildTab = mUIReference.RankListPanel.FindChild("GuildRankButton").gameObject;
        mRankPlayerTab = mUIReference.RankListPanel.FindChild("PlayerRankButton").gameObject;
        for (int i = 0; i != 106; ++i)
        {
            // Rows are named Player1 to Player106 from the 1-based index. They are parented to the
            // player list panel so that its clip range applies to them.
            GameObject go = HelperTool.InstanceObject(mUIReference.RankListItem);
            go.name = "Player" + (i + 1);
            RankItemInfo rii = new RankItemInfo();
            
            rii.item = go.transform;
            rii.pos = mRankStartPosi;
            rii.item.parent = mUIReference.iPlayerRankListPanel;
            rii.item.localPosition = new Vector3(10000, 0, 0);
            rii.children = HelperTool.GetChildrenTransform(rii.item, true);
            rii.back = HelperTool.FindChildTransform(rii.children, "back").GetComponent<UISprite>();
            rii.NumBack = HelperTool.FindChildTransform(rii.children, "NumBack").GetComponent<UISprite>();
            rii.Number = HelperTool.FindChildTransform(rii.children, "Number").GetComponent<UILabel>();
            rii.Arrow = HelperTool.FindChildTransform(rii.children, "CArrow").GetComponent<UISprite>();
            rii.ArrowNumber = HelperTool.FindChildTransform(rii.children, "CNumber").GetComponent<UILabel>();
            rii.LevelNumber = HelperTool.FindChildTransform(rii.children, "LevelNumber").GetComponent<UILabel>();
            rii.Name = HelperTool.FindChildTransform(rii.children,"NameText").GetComponent<UILabel>();
            rii.HonorNumber = HelperTool.FindChildTransform(rii.children, "HonorNumber").GetComponent<UILabel>();
            rii.item.gameObject.SetActiveRecursively(false);
            
            if (i == 100)
            {
                mRankStartPosi.y += -40;
                rii.back.spriteName = "UI_line";
                Vector3 vs = rii.back.transform.localScale;
                vs.y *= 0.1f;
                rii.back.transform.localScale = vs;
                rii.back.transform.localPosition = new Vector3(0, 20, 0);
            }
            else
            {
                mRankStartPosi.y += RankOffsetY;
            }
            
            mRankItemList.Add(rii);
        }
    }
    private void RankGuildItemInit()
    {
        // Builds a pool of exactly 100 guild rows with no separator. ReceiveGuildRankInfo indexes
        // this pool with the same index it uses for GuildRankList, so pages past the 100th row
        // have no row to fill.
        mRankGuildItemList = new List<RankGuildItemInfo>();
        for (int i = 0; i < 100; ++i)
        {
            GameObject go = HelperTool.InstanceObject(mUIReference.RankGuildListItem);
            RankGuildItemInfo rii = new RankGuildItemInfo();
            go.name = "Guild" + (i + 1);
            rii.item = go.transform;
            rii.pos = mGuildRankStartPosi;
            rii.item.parent = mUIReference.iGuildRankListPanel;
            rii.item.localPosition = new Vector3(10000, 0, 0);
            rii.children = HelperTool.GetChildrenTransform(rii.item, true);
            rii.back = HelperTool.FindChildTransform(rii.children, "back").GetComponent<UISprite>();
            rii.NumBack = HelperTool.FindChildTransform(rii.children, "NumBack").GetComponent<UISprite>();
            rii.Number = HelperTool.FindChildTransform(rii.children, "Number").GetComponent<UILabel>();
            rii.LevelNumber = HelperTool.FindChildTransform(rii.children, "LevelNumber").GetComponent<UILabel>();
            rii.Flag = HelperTool.FindChildTransform(rii.children, "FlagBack").GetComponent<UISprite>();
            rii.Name = HelperTool.FindChildTransform(rii.children,"NameText").GetComponent<UILabel>();
            rii.HonorNumber = HelperTool.FindChildTransform(rii.children, "HonorNumber").GetComponent<UILabel>();
            rii.Members = HelperTool.FindChildTransform(rii.children, "MemberNumber").GetComponent<UILabel>();
            rii.item.gameObject.SetActiveRecursively(false);
            
            mGuildRankStartPosi.y += RankOffsetY;
            
            mRankGuildItemList.Add(rii);
        }
    }
    public void ReceiveRankInfo()
    {
        int ri = mGameData.rankList.Count;
        int ii = mRankItemList.Count;
        int i = 0, j = 0;
        // Fills pool rows from the received ranking in order. When j reaches 100, the separator
        // row is put in place and skipped, so entry 100 goes into row 101. With 106 rows, at most
        // 105 entries are shown.
        for (i = 0, j = 0; i < ri && j < ii; ++i, ++j)
        {
            dataprotocol.CntUserRankInfo uri = mGameData.rankList[i];
            if (j == 100)
            {
                mRankItemList[j].item.localPosition = mRankItemList[j].pos;
                j++;
            }
            RankItemInfo rii = mRankItemList[j];
            rii.uri = uri;
            switch(uri.RankNo)
            {
                case 1:
                    rii.NumBack.spriteName = "rank_level_1";
                    break;
                case 2:
                    rii.NumBack.spriteName = "rank_level_2";
                    break;
                case 3:
                    rii.NumBack.spriteName = "rank_level_3";
                    break;
                default:
                    rii.NumBack.spriteName = "rank_level_normal";
                    break;
            }
            if (uri.UserID == GameData.instance.UserID) 
            {
                rii.back.spriteName = "rank_bar_own";
            } 
            else 
            {
                rii.back.spriteName = "rank_bar";
            }
            
            rii.Number.text = uri.RankNo.ToString()+".";
            rii.Name.text = uri.RoleName;
            rii.LevelNumber.text = uri.Level.ToString();
            rii.HonorNumber.text = uri.RankInt.ToString();
            // dis is the current rank number minus the previous one, so a lower number means the
            // player moved up. For example RankNo 5 with LastRankNo 8 gives -3, shown as rank_up
            // with "3". A LastRankNo of 0 means there is no earlier rank, and the arrow is hidden
            // like when nothing changed.
            int dis = uri.RankNo - uri.LastRankNo;
            if (dis == 0 || uri.LastRankNo == 0)
            {
                // A hidden arrow and its number are taken out of the children list and pushed 1000
                // units back on z. They are only added back as a pair when the arrow is missing
                // from the list.
                rii.children.Remove(rii.Arrow.transform);
                rii.Arrow.transform.localPosition += new Vector3(0, 0, -1000);
                rii.children.Remove(rii.ArrowNumber.transform);
                rii.ArrowNumber.transform.localPosition += new Vector3(0, 0, -1000);
            } 
            else//把被去掉的显示的替换回来
            {
                if (!rii.children.Contains(rii.Arrow.transform))
                {
                    rii.children.Add(rii.Arrow.transform);
                    rii.children.Add(rii.ArrowNumber.transform);
                }
                rii.Arrow.spriteName = dis < 0 ? "rank_up" : "rank_down";
                rii.ArrowNumber.text = Math.Abs(dis).ToString();
            }
            rii.item.localPosition = rii.pos;
        }
        // Destroys every row from j to the end of the pool. For example, 30 entries leave j = 30,
        // and rows 30 to 105, separator included, are removed. A row destroyed here is not rebuilt
        // unless RankItemInit runs again.
        for (; j < ii; --ii)
        {
            Destroy(mRankItemList[j].item.gameObject);
            mRankItemList.RemoveAt(j);
        }
    }
    public void ReceiveGuildRankInfo(int page,int totalpage)
    {
        // Pages hold 10 rows. For example page 3 with 25 guilds gives begin 20 and end 25, and
        // fills rows 20 to 24 from entries 20 to 24.
        int begin = (page - 1) * 10;
        int end = Mathf.Min(page * 10, mGameData.GuildRankList.Count);
        for (int i = begin; i < end; ++i)
        {
            dataprotocol.CntUserRankInfo gri = mGameData.GuildRankList[i];
            RankGuildItemInfo rii = mRankGuildItemList[i];
            rii.gri = gri;
            // The number and medal come from the list position i + 1, not from a rank field in the
            // entry. For guild entries, UserID is compared with the player's GuildID to highlight
            // the player's own guild.
            switch(i + 1)
            {
                case 1:
                    rii.NumBack.spriteName = "rank_level_1";
                    break;
                case 2:
                    rii.NumBack.spriteName = "rank_level_2";
                    break;
                case 3:
                    rii.NumBack.spriteName = "rank_level_3";
                    break;
                default:
                    rii.NumBack.spriteName = "rank_level_normal";
                    break;
            }
            if (gri.UserID == GameData.instance.GuildID) 
            {
                rii.back.spriteName = "rank_bar_own";
            } 
            else 
            {
                rii.back.spriteName = "rank_bar";
            }
            
            rii.Number.text = (i + 1).ToString() + ".";
            rii.Name.text = gri.RoleName;
            rii.LevelNumber.text = "Lv" + gri.Level.ToString();
            rii.HonorNumber.text = gri.RankInt.ToString();
            // Shows members as Icon over 40 + Level * 10. For example a level 3 guild with 25 in
            // Icon shows "25/70". The flag sprite is chosen by using the Gender field as an index
            // into GuildFlag.
            rii.Members.text = gri.Icon.ToString() + "/" + (40 + gri.Level * 10).ToString();
            rii.Flag.spriteName = GuildManager.instance.GuildFlag[(int)gri.Gender].name;
            rii.item.localPosition = rii.pos;
        }
        // Only on the last page are the rows past the filled range destroyed, so the pool is cut
        // down to the number of guilds received.
        if (page == totalpage)
        {
            int count = mRankGuildItemList.Count;
            for (int i = end; i < count; --count)
            {
                Destroy(mRankGuildItemList[i].item.gameObject);
                mRankGuildItemList.RemoveAt(i);
            }
        }
    }
    private void OpenRankList()
    {
        ChangeUIState(UI_State.RankList_State);
        OpenCloseRankListPanel(true);
        CloseCheckLookGuildBtn();
        // The list is filled by a coroutine so that ShowRankList runs one frame after the panel is
        // opened. A visited user's look panel is closed while the ranking is shown.
        StartCoroutine(OpenRanklistForShow());
        OpenCloseMainUIPanel(false);
        if (m_isVisitUser)
        {
            CloseCheckLookPanel();
        }
    }
    IEnumerator OpenRanklistForShow()
    {
        yield return 0;
        ShowRankList();
    }
    private void CloseRankList()
    {
        RankListManager.instance.reset();
        CloseCheckLookGuildBtn();
        CloseCheckLookBtn();
        OpenCloseRankListPanel(false);
        // When visiting another player, closing returns to the visit view unless the UI is in the
        // guild state. In every other case it just exits the current UI state.
        if (m_isVisitUser && mCurState != UI_State.GuildUI_State)
        {
            OpenCheckLookPanel();
            ChangeUIState(UI_State.Visit_State);
        }
        else
        {
            ExitUIState();
        }
    }
    private void OpenCloseRankListPanel(bool isOpen)
    {
        // When closing, the extra recursive deactivation also turns off the item rows under the
        // panel, which the three tab and back objects above do not cover.
        mUIReference.RankListPanel.gameObject.active = isOpen;
        mRankBackPanel.SetActiveRecursively(isOpen);
        mRankGuildTab.SetActiveRecursively(isOpen);
        mRankPlayerTab.SetActiveRecursively(isOpen);
        mUIReference.RankListPanel.localPosition = new Vector3(isOpen ? 0 : 2500, 0, 0);
        if (!isOpen)
        {
            mUIReference.RankListPanel.gameObject.SetActiveRecursively(false);
        }
    }
    public void RankListPanelCloseBtnFnc()
    {
        CloseRankList();
        OpenCloseMainUIPanel(true);
    }
    public void ShowRankList()
    {
        PopPromptMessage(130191);
        // The text state is set to stay while the rows are activated. The coroutine runs
        // synchronously up to its first yield, so it puts the state back to normal within this
        // same call. After that, the guild list is hidden if it was showing.
        TextManager.instance.SetShowTextState(ShowTextState.eShowText_Stay, true);
        StartCoroutine(mShowRankListor());
        if (mUIReference.iGuildRankListPanel.gameObject.active)
        {
            mUIReference.iGuildRankListPanel.gameObject.SetActiveRecursively(false);
        }
    }
    private IEnumerator mShowRankListor()
    {
        mUIReference.iPlayerRankListPanel.localPosition = new Vector3(0, 0, -5);
        // The clip range's width is scaled by mfScreenXScale, so the visible area follows the
        // screen's horizontal scale. The other values are fixed.
        mUIReference.iPlayerRankListPanel.GetComponent<UIPanel>().clipRange = new Vector4(0, -37, 1000 * mfScreenXScale, 674);
        mUIReference.iPlayerRankListPanel.gameObject.active = true;
        
        int i = 0, count = mRankItemList.Count;
        while (i < count)
        {
            mRankItemList[i].item.gameObject.SetActiveRecursively(true);
            ++i;
        }

        // When more than 101 rows remain, the separator row still has rows after it. The whole row
        // is deactivated first and then only its back sprite is turned on again, so just the line
        // shows.
        if (count > 101)
        {
            RankItemInfo rii = mRankItemList[100];
            rii.item.gameObject.SetActiveRecursively(false);
            rii.back.gameObject.SetActiveRecursively(true);
        }
        
        TextManager.instance.SetShowTextState(ShowTextState.eShowText_Normal, true);
        yield return 0;
    }
    public void ShowGuildRankList()
    {
        // Hides the player list before showing every guild row that is left in the pool.
        mUIReference.iPlayerRankListPanel.gameObject.SetActiveRecursively(false);
        StartCoroutine(mShowGuildRankListor());
    }
    private IEnumerator mShowGuildRankListor()
    {
        mUIReference.iGuildRankListPanel.localPosition = new Vector3(0, 0, -5);
        mUIReference.iGuildRankListPanel.GetComponent<UIPanel>().clipRange = new Vector4(0, -37, 1000 * mfScreenXScale, 674);
        mUIReference.iGuildRankListPanel.gameObject.active = true;
        
        int i = 0, count = mRankGuildItemList.Count;
        while (i < count)
        {
            mRankGuildItemList[i].item.gameObject.SetActiveRecursively(true);
            ++i;
        }
        yield return 0;
    }
    public void RankListItemBtnFunc(Transform tf)
    {
        // Finds the clicked row by its transform and stores that row's user ID. This ID is what
        // the check-look button acts on.
        foreach (RankItemInfo rii in mRankItemList)
        {
            if (rii.item == tf)
            {
                OpenCheckLookBtn(rii.item);
                m_curSelectEnemyID = rii.uri.UserID;
                break;
            }
        }
    }
    public void RankGuildListItemBtnFunc(Transform tf)
    {
        foreach (RankGuildItemInfo rii in mRankGuildItemList)
        {
            if (rii.item == tf)
            {
                OpenCheckLookGuildBtn(rii.item);
                // Here the guild entry's UserID field is stored as the selected guild ID.
                m_curSelecltGuildID = rii.gri.UserID;
                break;
            }
        }
    }
#endregion

#region SystemSet
    private void InitSystemSetingData()
    {
        // Setting up the settings data only refreshes all language-dependent text.
        UpdateText();
    }
    private void OpenCloseSystemSetPanel(bool isOpen)
    {
        mUIReference.SystemSetPanel.localPosition = new Vector3(isOpen ? 0 : 2500, 0, 0);
        mUIReference.SystemSetPanel.gameObject.SetActiveRecursively(isOpen);
    }
    private void OpenSystemSetPanel()
    {
        // Each time the panel opens, the music, sound and language markers are synced with the
        // current GameData values.
        ChangeUIState(UI_State.SystemSet_State);
        OpenCloseSystemSetPanel(true);
        mUIReference.SystemSetPanel.animation.Play("appear");
        ProcMusicSelect(GameData.IsMusicON);
        ProcSoundSelect(GameData.IsSoundON);
        ProcLanguageSelect(GameData.LanguageType);
    }
    public void CloseSystemSetPanel()
    {
        OpenCloseSystemSetPanel(false);
        ExitUIState();
    }
    public void CloseSystemSetPanelPlayAnim()
    {
        // Plays only the closing animation. Hiding the panel and exiting the UI state are done by
        // CloseSystemSetPanel.
        mUIReference.SystemSetPanel.animation.Play("disappear");
    }
    private void ProcMusicSelect(bool isOpen)
    {
        // Exactly one marker of each on/off pair is active at a time.
        mUIReference.MusicCloseSelect.active = !isOpen;
        mUIReference.MusicOpenSelect.active = isOpen;
    }
    private void ProcSoundSelect(bool isOpen)
    {
        mUIReference.SoundCloseSelect.active = !isOpen;
        mUIReference.SoundOpenSelect.active = isOpen;
    }
    private void ProcLanguageSelect(LanguageConfig.ELanguage type)
    {
        //美国版的游戏没有语音选项
		if(GameData.LocalLanguage == LanguageConfig.ELanguage.English)
		{
			// When the local language is English, the whole language choice is hidden. Otherwise
			// any type other than English marks the China option.
			mUIReference.SystemSetPanel_Language.gameObject.SetActiveRecursively(false);
		}
		else
		{
        	mUIReference.SystemSetPanel_Language.gameObject.SetActiveRecursively(true);
            if (type == LanguageConfig.ELanguage.English)
            {
                mUIReference.ChinaOpenSelect.gameObject.active = false;
                mUIReference.EnglishOpenSelect.gameObject.active = true;
            }
            else
            {
                mUIReference.ChinaOpenSelect.gameObject.active = true;
                mUIReference.EnglishOpenSelect.gameObject.active = false;
            }
		}
    }
    public void SystemSetPanelCloseBtnFunc()
    {
        CloseSystemSetPanelPlayAnim();
    }
    public void HelpBtnFunc(int t)
    {
        OpenHelpPanel(t);
    }
    public void ContactUsBtnFunc()
    {
        SceneMain.instance.FeedbackEmail();
    }
    public void MusicCloseBtnFunc()
    {
        // Each on/off button returns early if the setting already has that value, so SceneMain is
        // only called on a real change.
        if (!GameData.IsMusicON)
        {
            return;
        }
        ProcMusicSelect(false);
        SceneMain.instance.CloseMusic();   
    }
    public void MusicOpenBtnFunc()
    {
        if (GameData.IsMusicON)
        {
            return;
        }
        ProcMusicSelect(true);
        SceneMain.instance.OpenMusic();
    }
    public void SoundCloseBtnFunc()
    {
        if (!GameData.IsSoundON)
        {
            return;
        }
        ProcSoundSelect(false);
        SceneMain.instance.CloseSound();
    }
    public void SoundOpenBtnFunc()
    {
        if (GameData.IsSoundON)
        {
            return;
        }
        ProcSoundSelect(true);
        SceneMain.instance.OpenSound();
    }
    public void ChinaBtnFunc()
    {
        // Compares against and switches to LocalLanguage, not a fixed Chinese value, while the
        // marker still shows the China option.
        if (GameData.LanguageType == GameData.LocalLanguage)
        {
            return;
        }
        ProcLanguageSelect(LanguageConfig.ELanguage.China);
        SceneMain.instance.SetLanguageType(GameData.LocalLanguage);
    }
    public void EnglishBtnFunc()
    {
        if (GameData.LanguageType == LanguageConfig.ELanguage.English)
        {
            return;
        }
        ProcLanguageSelect(LanguageConfig.ELanguage.English);
        SceneMain.instance.SetLanguageType(LanguageConfig.ELanguage.English);
    }
    public Dictionary<TextLogicScript, int> TextLogicDict
    {
        // Gives access to the same dictionary that UpdateText walks. Its keys are the text scripts
        // to refresh, and the int values are not read in this code.
        get { return m_TextLogicDict; }
    }
    public void UpdateText() 
    {
        var enumerator = m_TextLogicDict.GetEnumerator();
        while (enumerator.MoveNext())
        {
            TextLogicScript tls = enumerator.Current.Key;
            // Null keys are skipped, which includes Unity objects that have been destroyed. Each
            // script is disabled right after its one refresh.
            if (tls != null)
            {
                tls.UpdateText();
                tls.enabled = false;
            }
        }
        // After the registered scripts, the world button names, building info and titles, task
        // info and battle report text are refreshed as well.
        RefreshWorldBthName();
        RefreshBuildInfoText();
        BuildingManager.instance.RefreshBuildTitleText();
        TaskConfig.RefreshTaskInfo();
        RefreshBattleReportText();
    }
    
    public void LanguageSwitch()
    {//切换语言，先切语言再重新刷新所有显示文本
        // The language table for GameData.LanguageType is loaded before UpdateText, so the refresh
        // reads the new language's strings.
        LanguageConfig.LoadXML(GameData.LanguageType);
        UpdateText();
        LoadingShadeScript.instance.RefreshButtonBG();
    }

#endregion

#region AccountBind
    private void AccountBindInit()
    {
        // Passing true includes inactive children, so the bind panel's nodes are found even while
        // it is hidden.
        Transform[] ts = mUIReference.AccountBind.GetComponentsInChildren<Transform>(true);
        m_AccountBindOpen = HelperTool.FindChildTransform(ts, "AccountBindOpen");
        m_AccountBindPanel = HelperTool.FindChildTransform(ts, "AccountBindPanel");
        m_OpenAccountBindBtn = HelperTool.FindChildTransform(ts, "OpenAccountBindBtn");
        m_EmailInput = HelperTool.FindChildTransform(ts, "EmailInput").GetComponent<UIInput>();
        m_PasswordInput = HelperTool.FindChildTransform(ts, "PasswordInput").GetComponent<UIInput>();
    }
    private void AccountBindProc()
    {
        // The bind entry is shown when the stored account is null or does not pass the email
        // check. For the IOS_91 build it is always hidden.
        Debug.Log(mGameData.Account);
        //检查账号里是否有绑定信息
        if (mGameData.Account == null || !CheckRightEmial(mGameData.Account))
        {
            m_isAccountBindShow = true;
            Debug.Log("m_isAccountBindShow = true;");
            if (GameDefine.VERSION == VERSION_TYPE.IOS_91)
            {
                m_isAccountBindShow = false;
            }            
        }
        else
        {
            m_isAccountBindShow = false;
        }        
        OpenCloseOpenAccountBindBtnProc();
    }
    private void OpenCloseOpenAccountBindBtnProc()
    {
        // During the guide the open button is hidden. When visiting another user nothing changes.
        // Otherwise the button follows m_isAccountBindShow.
        if (m_isNewbieGuide)
        {
            OpenCloseOpenAccountBindBtn(false);
        }
        else if (!m_isVisitUser)
        {
            OpenCloseOpenAccountBindBtn(m_isAccountBindShow);
        }
    }
    public void AccountBuindOKBtnFunc()
    {//电子邮箱和密码是否符合规范
        // Email and password are checked locally, each with its own prompt. Only input that passes
        // both is sent to the bind request.
        if (!CheckRightEmial(m_EmailInput.label.text))
        {
            PopPromptMessage(130210);
            return;
        }
        if (!CheckRightPassword(m_PasswordInput.label.text))
        {
            PopPromptMessage(130212);
            return;
        }
        NetBehavior.instance.BindGameAccount(m_EmailInput.label.text, m_PasswordInput.label.text);
    }
    public void OpenAccountBindBtnFunc()
    {
        OpenAccountBindPanel();
    }
    public void AccountBindCloseBtnFunc()
    {
        // Plays the closing animation and exits the UI state right away, without waiting for the
        // animation.
        CloseAccountBindPanelPlayAnim();
        ExitUIState();
    }
    private void OpenCloseOpenAccountBindBtn(bool isOpen)
    {
        // The whole bind root is placed by m_isAccountBindShow, while the open button inside it is
        // placed by isOpen. For example, during the guide the root can stay at x = 0 while the
        // button is parked at x = 5000.
        mUIReference.AccountBind.localPosition = new Vector3(m_isAccountBindShow ? 0 : 5000, 0, 0);
        m_AccountBindOpen.localPosition = new Vector3(isOpen ? 0 : 5000, 0, 0);
    }
    private void OpenCloseAccountBindPanel(bool isOpen)
    {
        m_AccountBindPanel.gameObject.SetActiveRecursively(isOpen);
        m_AccountBindPanel.localPosition = new Vector3(isOpen ? 0 : 2500, 0, 0);
    }
    private void OpenAccountBindPanel()
    {
        ChangeUIState(UI_State.AccountBind_State);
        OpenCloseAccountBindPanel(true);
        m_AccountBindPanel.animation.Play("appear");
    }
    public void CloseAccountBindPanel()
    {
        OpenCloseAccountBindPanel(false);       
    }
    private void CloseAccountBindPanelPlayAnim()
    {
        m_AccountBindPanel.animation.Play("disappear");
    }
    public bool isLoginRequest { get { return m_isLoginRequest; } set { m_isLoginRequest = value; } }
    public void BindGameAccountOK(string bindaccount, string bindpass)
    {
        CloseAccountBindPanelPlayAnim();
        PopPromptMessage(130202);
        // The bound credentials are stored in GameData. The show flag is cleared before the button
        // is repositioned, so the whole bind root is also moved off screen.
        GameData.instance.Account = bindaccount;
        GameData.instance.PassWord = bindpass;
        m_isAccountBindShow = false;
        OpenCloseOpenAccountBindBtn(false);
        ExitUIState();
    }
    public void BindGameAccountFail(string err)
    {
        // err must be numeric, because int.Parse throws otherwise. Only codes 102 and 6 show a
        // prompt, and any other code ends silently.
        switch (int.Parse(err))
        {
            case 102://用户已绑定账号。
                PopPromptMessage(130211);
                break;
            case 6://词库过滤非法字符
                PopPromptMessage(130214);
                break;
        }
    }
    
    private bool CheckRightEmial(string str)
    {
        // Only checks that the string contains an '@' and a '.' somewhere, in any order, so
        // "a.b@c" passes. A null string throws rather than returning false.
        if (str.IndexOf('@') != -1 && str.IndexOf('.') != -1 && str.Length > 0)
        {
            return true;
        }
        return false;
    }
    private bool CheckRightPassword(string str)
    {
        // A password is accepted when it has at least 6 characters. No other rule is checked.
        if (str.Length >= 6)
        {
            return true;
        }
        return false;
    }
    #endregion
}
