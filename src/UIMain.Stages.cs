/*
 * Runs the stage-progression (Tuitu) screens of UIMain. TuituUIInit builds world buttons and
 * stage-map prefabs into mWorldItemInfoDict from MapConfig. Opening a world shows its stage map,
 * and OpenInWorld paints each stage's markers from the PointItemInfo records. Clicking attack
 * resolves the stage into mGameData.PointID and sends the fight request behind the loading shade.
 * StartTuituWar then builds the war scene, and a finish report (held back while isLockAnim is set)
 * records progress through PassStage and shows the result panel before ExitTuituWar or ReturnHouse
 * restores the main UI. mGameData.TuituID and PointID are the shared current world and stage, and
 * panels are hidden by moving them to x = 2500 instead of deactivating them.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using dataprotocol;

/// <summary>
/// UI主脚本.
/// 主要做UI的逻辑
/// </summary>
public partial class UIMain : MonoBehaviour
{
    /// <summary>
    /// Finds the clicked stage by comparing the transform's name with each StageInfo.Name of the
    /// current world and stores its StageID in mGameData.PointID. The click is then either refused
    /// or passed to TuituFightRequestFail. Otherwise the panel closes and WaiteTuituWar runs as the
    /// loading-shade callback.
    /// </summary>
    public void AttackBtnFunc(Transform ClickStage) {
        // Checked before the stage lookup, so a click with no troops leaves PointID untouched.
        if (mIsHasTroop == false) {
            PopPromptMessage(140204);
            Debug.Log("没有兵了");
            return;
        }
        MapInfo mapInfo_attack = MapConfig.GetMapInfo(mGameData.TuituID);//取到对应的关卡信息
        Dictionary<int, StageInfo>.Enumerator stagesEnumerator = mapInfo_attack.DictStages.GetEnumerator();
        // Stays null when no stage name matches. The method then returns and the previous PointID
        // is kept.
        StageInfo TStageInfo = null;
        while (stagesEnumerator.MoveNext()) {
            StageInfo tStageInfo = stagesEnumerator.Current.Value;
            if (tStageInfo.Name == ClickStage.name) {
                TStageInfo = tStageInfo;
                break;
            }
        }
        if (TStageInfo != null)             
            mGameData.PointID = TStageInfo.StageID;
        else{
            return;
        }
        // Newbie-guide gating runs after PointID is set, so a blocked click still leaves PointID
        // on the clicked stage.
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickAttackBtn)) {
            return;
        }
        NewbieGuideResponse(OperationEnum.eOpe_ClickAttackBtn);
        // Applies only to a stage flagged IsSpecial == 1 that already has a record in
        // WorldStageDict for this world. If that record's LastBreakTime has today's day-of-year
        // and C_BreakTimes is above zero, the normal attack is refused. VIP players go to
        // TuituFightRequestFail and others get a prompt.
        if (MapConfig.GetStageInfo(mGameData.TuituID, mGameData.PointID).IsSpecial == 1
        && mGameData.WorldStageDict[mGameData.TuituID].ContainsKey(mGameData.PointID)) {
            if (mGameData.WorldStageDict[mGameData.TuituID][mGameData.PointID].LastBreakTime.DayOfYear == GameTimeManager.instance.Local_Time.DayOfYear
            && mGameData.WorldStageDict[mGameData.TuituID][mGameData.PointID].C_BreakTimes > 0) {
                if (mGameData.Vip > 0) {
                    TuituFightRequestFail(mGameData.TuituID, mGameData.PointID);
                }
                else {
                    instance.PopPromptMessage(400107);
                }
                return;
            }
        }
        CloseStageSelectPanel();
        LoadingShadeScript.instance.StartLoadingShade(WaiteTuituWar);
    }

    /// <summary>
    /// Same close-then-shade sequence as the normal attack, but the shade callback is
    /// TuituFightUseCash instead of WaiteTuituWar.
    /// </summary>
    void AttackSpecialStage()
    {
        CloseStageSelectPanel();
        LoadingShadeScript.instance.StartLoadingShade(TuituFightUseCash);
    }

    /// <summary>
    /// Shade callback for a normal attack. It relies on AttackBtnFunc having already set
    /// mGameData.TuituID and PointID, and it switches to TuituWarWait_State before the request goes
    /// out.
    /// </summary>
    public void WaiteTuituWar() {
        // 进入尖锋状态
        OpenCloseMainUIPanel(true);
        ChangeUIState(UI_State.TuituWarWait_State);
        // 通讯获取数据
        NetFight.instance.TuituFightRequest(mGameData.TuituID, mGameData.PointID,0);
    }
    /// <summary>
    /// 退出进攻界面返回屋子
    /// </summary>
    public void TuituReturnBtnFunc() {
        Debug.Log("结束~~~~~~~~~~~~~~~~~~~~~~~~~");
        // The button does nothing while isLockAnim is set or once PassManager reports
        // PS_FightOver. After the fight ends, the result panel's OK button (ExitTuituWarBtnFunc)
        // is the way out.
        if (isLockAnim) {
            return;
        }
        PassManager.PASS_STATE mPassState = PassManager.instance.PassState;

        if (mPassState == PassManager.PASS_STATE.PS_FightOver) {
            return;
        }
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickTuituWarReturnHouseBtn)) {
            return;
        }
        NewbieGuideResponse(OperationEnum.eOpe_ClickTuituWarReturnHouseBtn);
        ReturnHouse();
    }

    /// <summary>
    /// 推图结算界面确定按钮
    /// </summary>
    public void ExitTuituWarBtnFunc() {
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickTuituOverOK)) {
            return;
        }
        // Shrinks both cup colliders to zero size before leaving. StartTuituWar zeroes the pass
        // collider again at the next war start.
        mUIReference.AttakCupPassColider.size=new Vector3(0,0,0);
        mUIReference.AttakCupColider.size=new Vector3(0,0,0);
        ExitTuituWar();
    }
    /// <summary>
    /// 打开选关界面
    /// </summary>
    /// <param name="worldname"> World_1 </param>
    public void OpenStageSelectPanelBtnFunc(string worldname)
    {
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickSelectWorldBtn)) {
            return;
        }
        // Maps the clicked button name, the same name InitWorldItem gave the cloned button, to its
        // MapInfo. A world whose isOpen and isPass are both false is ignored before the guide is
        // told of the click.
        MapInfo mapInfo = MapConfig.GetMapInfoToButtonName(worldname);
        if (mWorldItemInfoDict[mapInfo.ID].isOpen == false
        && mWorldItemInfoDict[mapInfo.ID].isPass == false) {
            return;
        }
        NewbieGuideResponse(OperationEnum.eOpe_ClickSelectWorldBtn);
        CloseWorldSelectPanel();
        OpenCloseTuituInfoBackPanel(true);
        OpenCloseStageSelectPanel(true);
        ChangeUIState(UI_State.InTuitu_State);
        mUIReference.TuituInfoBackPanelReturnBtn.active = true;
        // TuituID must be set before OpenInWorld, which uses it to pick the stage list to show.
        mGameData.TuituID = mapInfo.ID;
        OpenInWorld(mGameData.TuituID);
        OpenCloseMapBackPanel(true);
    }

    /// <summary>
    /// Activates only the stage list whose WorldID equals TuituID and deactivates all others. It
    /// then refreshes each stage of that world: the button is enabled by isOpen, and FightReturn
    /// selects at most one marker, with 3 showing the pass flag, 2 the trophy, 1 the copper and any
    /// other value none. For example, FightReturn 2 shows only the trophy.
    /// </summary>
    void OpenInWorld(int TuituID) {
        Dictionary<int, WorldItemInfo>.Enumerator itf = mWorldItemInfoDict.GetEnumerator();
        while (itf.MoveNext()) {
            WorldItemInfo tWorldItem = itf.Current.Value;
            tWorldItem.CurStageList.gameObject.SetActiveRecursively((TuituID == tWorldItem.WorldID ? true : false));
        }
        // Indexing throws KeyNotFoundException if TuituID has no entry, so InitWorldItem must have
        // registered this world.
        WorldItemInfo curWorldItem = mWorldItemInfoDict[TuituID];
        Dictionary<int, PointItemInfo>.Enumerator tif = curWorldItem.PointItemDict.GetEnumerator();
        while (tif.MoveNext()) {
            PointItemInfo tPointItem = tif.Current.Value;
            SetOpenCloseStage(TuituID, tPointItem.PointID, tPointItem.isOpen);
            if (tPointItem.FightReturn == 3) {//通关
                SetIsPassStage(TuituID, tPointItem.PointID, true);
                SetStageHasTrophy(TuituID, tPointItem.PointID, false);
                SetStageHasCopper(TuituID, tPointItem.PointID, false);
            }
            else if (tPointItem.FightReturn == 2) {//胜利
                SetIsPassStage(TuituID, tPointItem.PointID, false);
                SetStageHasTrophy(TuituID, tPointItem.PointID, true);
                SetStageHasCopper(TuituID, tPointItem.PointID, false);
            }
            else if (tPointItem.FightReturn == 1) {//攻破
                SetIsPassStage(TuituID, tPointItem.PointID, false);
                SetStageHasTrophy(TuituID, tPointItem.PointID, false);
                SetStageHasCopper(TuituID, tPointItem.PointID, true);
            }
            else {//失败
                SetIsPassStage(TuituID, tPointItem.PointID, false);
                SetStageHasTrophy(TuituID, tPointItem.PointID, false);
                SetStageHasCopper(TuituID, tPointItem.PointID, false);
            }
        }
    }
    /// <summary>
    /// Shows the map list and sets each world's NoOpen and PassWorld marks from its isOpen and
    /// isPass flags.
    /// </summary>
    void OpenWorld() {
        mUIReference.MapList.active = true;
        Dictionary<int, WorldItemInfo>.Enumerator itf = mWorldItemInfoDict.GetEnumerator();
        while (itf.MoveNext()) {
            WorldItemInfo tWorldItem = itf.Current.Value;
            SetOpenCloseWorld(tWorldItem.WorldID, tWorldItem.isOpen);
            SetIsPassWorld(tWorldItem.WorldID, tWorldItem.isPass);
        }
    }

    /// <summary>
    /// StageButton.SetAllBtnDisClick runs on both open and close, and the panel is only moved,
    /// never deactivated.
    /// </summary>
    void OpenCloseStageSelectPanel(bool isOpen) {
        StageButton.SetAllBtnDisClick();
        mUIReference.StageSelectPanel.transform.localPosition = new Vector3((isOpen ? 0 : 2500), 0, 0);
    }
    void OpenCloseMilitaryExploitsPanel(bool isOpen)
    {
        // Unlike the stage-select panel, this panel is also activated or deactivated recursively
        // as well as moved.
        mUIReference.MilitaryExploitsPanel.SetActiveRecursively(isOpen);
        mUIReference.MilitaryExploitsPanel.transform.localPosition = new Vector3((isOpen ? 0 : 2500), 0, 0);
    }
    void OpenCloseWorldStagePanel(Transform WorldStage, bool isOpen) {
        WorldStage.localPosition = new Vector3((isOpen ? 0 : 2500), 0, 0);
    }

    /// <summary>
    /// Each non-null MapInfo in MapConfig.MapInfoDict gets a cloned world button under WorldBtnList
    /// and a map prefab loaded from GameObject/map/mapdatapfb/ plus its Map name under MapList.
    /// Both are registered through AddWorldItemDict. Buttons are stacked by i * mWorldOffsetY, so
    /// with an offset of -80 the third entry (i = 2) sits 160 units below the template's y.
    /// </summary>
    void InitWorldItem() {
        Dictionary<int, MapInfo> DictMapInfo = MapConfig.MapInfoDict;
        Dictionary<int, MapInfo>.Enumerator MapInfoEnumerator = DictMapInfo.GetEnumerator();
        GameObject parent = mUIReference.MapList;
        int i = 0;
        while (MapInfoEnumerator.MoveNext()) {
            MapInfo mapInfo = MapInfoEnumerator.Current.Value;
            if (mapInfo == null) {
                // i still advances for a null entry, so that entry's slot stays empty in the
                // button column.
                i++;
                continue;
            }
            GameObject mWorldBtnItem = (GameObject)Instantiate(mUIReference.WorldBtnItem);
            mWorldBtnItem.name = mapInfo.Button;
            // 把按钮挂载 到WorldBtnList上
            Vector3 v3 = mWorldBtnItem.transform.localPosition;
            mWorldBtnItem.transform.parent = mUIReference.WorldBtnList.transform;
            mWorldBtnItem.transform.localPosition = new Vector3(v3.x, (v3.y + i * mWorldOffsetY), v3.z);
            // 加载地图数据
            string mapPath = "GameObject/map/mapdatapfb/";
            mapPath = mapPath + mapInfo.Map;
            Vector3 v3_2;
            GameObject mMapDataPfb = HelperTool.NewGameObject(mapPath);
            mMapDataPfb.name = mapInfo.Map;
            // 设置地图数据的层级
            v3_2 = mMapDataPfb.transform.localPosition;
            // If MapList is null, the prefab is left where HelperTool.NewGameObject placed it.
            if (parent != null) {
                mMapDataPfb.transform.parent = parent.transform;
                mMapDataPfb.transform.localPosition = v3_2;
            }
            AddWorldItemDict(mapInfo.ID, mWorldBtnItem, mMapDataPfb);
            // mapInfo.Button serves both as the button's GameObject name and as a numeric text id,
            // and int.Parse throws FormatException if it is not an integer.
            SetWorldBtnName(mapInfo.ID, LanguageConfig.GetText(int.Parse(mapInfo.Button)));
            i++;
        }
        // Both lists start hidden, and later calls such as OpenWorld and OpenInWorld turn on what
        // they need.
        mUIReference.MapList.SetActiveRecursively(false);
        mUIReference.WorldBtnList.SetActiveRecursively(false);

    }
    /// <summary>
    /// Repeats only the naming step of InitWorldItem and skips null entries. The worlds must
    /// already be in mWorldItemInfoDict, or SetWorldBtnName throws.
    /// </summary>
    void RefreshWorldBthName()
    {
        Dictionary<int, MapInfo> DictMapInfo = MapConfig.MapInfoDict;
        Dictionary<int, MapInfo>.Enumerator MapInfoEnumerator = DictMapInfo.GetEnumerator();
        while (MapInfoEnumerator.MoveNext())
        {
            MapInfo mapInfo = MapInfoEnumerator.Current.Value;
            if (mapInfo == null)
                continue;

            SetWorldBtnName(mapInfo.ID, LanguageConfig.GetText(int.Parse(mapInfo.Button)));
        }
    }
    /// <summary>
    /// Builds one WorldItemInfo from the button's named descendants (Label, PassMapSprite, NoOpen)
    /// and from the map prefab's direct children. The child named MapBack becomes the background,
    /// and every other child is treated as a stage whose name is looked up in MapConfig for this
    /// world. Stages are keyed by StageID, and a duplicate StageID or WorldID makes Dictionary.Add
    /// throw ArgumentException.
    /// </summary>
    void AddWorldItemDict(int WorldID, GameObject WorldBtn, GameObject WorldList) {
        List<Transform> childrenList = HelperTool.GetChildrenTransform(WorldBtn.transform, true);
        WorldItemInfo worldItemInfo = new WorldItemInfo();
        worldItemInfo.WorldID = WorldID;
        worldItemInfo.WorldBtnName = HelperTool.FindChildTransform(childrenList, "Label").GetComponent<UILabel>();
        worldItemInfo.WorldBtn = WorldBtn.GetComponent<UIButton>();
        worldItemInfo.PassWorld = HelperTool.FindChildTransform(childrenList, "PassMapSprite");
        worldItemInfo.NoOpen = HelperTool.FindChildTransform(childrenList, "NoOpen");
        worldItemInfo.CurStageList = WorldList.transform;
        for (int j = 0; j < worldItemInfo.CurStageList.GetChildCount(); j++) {
            Transform curGO = worldItemInfo.CurStageList.GetChild(j);
            if (curGO.name == "MapBack") {//如果是背景
                worldItemInfo.MapBack = curGO;
            }
            else {
                // childrenList is reused for the stage's own descendants, since the button's list
                // is no longer needed here.
                childrenList = HelperTool.GetChildrenTransform(curGO, true);
                StageInfo pStageInfo = MapConfig.GetStageInfo(WorldID, curGO.name);
                PointItemInfo curPointItem = new PointItemInfo();
                curPointItem.tfPoint = curGO;
                curPointItem.PointID = pStageInfo.StageID;
                curPointItem.PointName = pStageInfo.Name;
                curPointItem.StageBtn = HelperTool.FindChildTransform(childrenList, "ButtonStage").GetComponent<StageButton>();
                curPointItem.Trophy = HelperTool.FindChildTransform(childrenList, "TrophySprite");
                curPointItem.Copper = HelperTool.FindChildTransform(childrenList, "Copper");
                curPointItem.TPassStage = HelperTool.FindChildTransform(childrenList, "PassFlagSprite");
                worldItemInfo.PointItemDict.Add(curPointItem.PointID, curPointItem);
            }
        }
        mWorldItemInfoDict.Add(WorldID, worldItemInfo);
    }
    /// <summary>
    /// InitTuituWarOver runs before the world items are built. The search-player button's gold
    /// label is then cached in m_SearchPlayerGoldNum.
    /// </summary>
    void TuituUIInit() {
        InitTuituWarOver();
        InitWorldItem();

        List<Transform> sBtnsChildren = HelperTool.GetChildrenTransform(mUIReference.SearchPlayerBtn.transform, false);
        m_SearchPlayerGoldNum = HelperTool.FindChildTransform(sBtnsChildren, "SearchPlayerGoldNum").GetComponent<UILabel>();
    }
    public void InitBuildEditor() {
        LoadMapFile();
        EditorInit();
    }
    /// <summary>
    /// Creates one MapFileItem per file in Application.dataPath + /Resources/MapData/ with the
    /// exact extension .bytes. Both its name and its label become the file name without the
    /// extension, so stage01.bytes gives stage01. Names starting with a dot or containing none are
    /// skipped, because lastPointIndex is then 0 or -1.
    /// </summary>
    void LoadMapFile() {
        string filePath = Application.dataPath + "/Resources/MapData/";
        DirectoryInfo dirInfo = new DirectoryInfo(filePath);
        foreach (var tFileInfo in dirInfo.GetFiles()) {
            if (tFileInfo.Name.Length <= 0) {
                continue;
            }

            int lastPointIndex = tFileInfo.Name.LastIndexOf('.');
            if (lastPointIndex <= 0) {
                continue;
            }

            string fileShortName = string.Copy(tFileInfo.Name);
            fileShortName = fileShortName.Substring(0, lastPointIndex);
      
            string lastFlag = string.Copy(tFileInfo.Name);
            lastFlag = lastFlag.Substring(lastPointIndex, tFileInfo.Name.Length - lastPointIndex);

            if (lastFlag == ".bytes") {
                GameObject obj = (GameObject)Instantiate(mUIReference.MapFileItem);
                obj.name = fileShortName;
                Transform objLabelTrans = obj.transform.FindChild("Label");
                if (objLabelTrans != null) {
                    // The label text is set only when both the Label child and a UILabel under it
                    // exist, but the item is added to mMapFileList either way.
                    UILabel mapFileLabel = objLabelTrans.GetComponentInChildren<UILabel>();
                    if (mapFileLabel != null) {
                        mapFileLabel.text = fileShortName;
                    }
                }
                mMapFileList.Add(obj);
            }
        }
    }
    /// <summary>
    /// Each world and stage setter indexes mWorldItemInfoDict and PointItemDict directly, so an
    /// unknown map or stage id throws KeyNotFoundException.
    /// </summary>
    public void SetIsPassWorld(int mapid, bool isPass) {
        mWorldItemInfoDict[mapid].PassWorld.active=isPass;
    }
    public void SetOpenCloseWorld(int mapid, bool isOpen) {
        mWorldItemInfoDict[mapid].NoOpen.active=!isOpen;
    }
    public void SetOpenCloseStage(int mapid, int stageid, bool isOpen) {
        // A closed stage stays visible, and only its StageButton.DisEnable flag is set.
        mWorldItemInfoDict[mapid].PointItemDict[stageid].StageBtn.DisEnable=!isOpen;
    }
    public void SetIsPassStage(int mapid, int stageid, bool isPass) {
        mWorldItemInfoDict[mapid].PointItemDict[stageid].TPassStage.active=isPass;
    }
    void SetStageHasTrophy(int mapid, int pointid, bool isHasTrophy) {
        mWorldItemInfoDict[mapid].PointItemDict[pointid].Trophy.active=isHasTrophy;
    }
    void SetStageHasCopper(int mapid, int pointid, bool isHasCopper) {
        mWorldItemInfoDict[mapid].PointItemDict[pointid].Copper.active=isHasCopper;
    }
    void SetIsSpecialStage(GameObject go, bool isSpecial) {
    }

    public void SetHonorValue(int value) {
        Transform tfHonor = mUIReference.Honor.transform;
        // GetComponentsInChildren with true includes inactive descendants, so the Num label is
        // found even while the Honor widget is hidden.
        Transform[] allTransform = tfHonor.GetComponentsInChildren<Transform>(true);
        UILabel honorNum = HelperTool.FindChildTransform(allTransform, "Num").GetComponent<UILabel>();
        honorNum.text = value.ToString();
    }
    public void SetTrophyValue(int value) {
        Transform tfTrophy = mUIReference.Trophy.transform;
        // Uses the same lookup as SetHonorValue, but on the Trophy widget.
        Transform[] allTransform = tfTrophy.GetComponentsInChildren<Transform>(true);
        UILabel honorNum = HelperTool.FindChildTransform(allTransform, "Num").GetComponent<UILabel>();
        honorNum.text = Convert.ToString(value);
    }
    void OpenCloseMapBackPanel(bool isOpen) {
        mUIReference.MapBackPanel.localPosition=new Vector3(((!isOpen) ? 2500 : 0), 0, 0);
    }
    // 推图通关，解锁世界地图和战斗关卡
    public void PassStage(int tuituID, int pointID, byte fightResult, byte percent) {
        // Updates the in-memory progress held in mWorldItemInfoDict only. FightReturn never
        // decreases: with 2 stored, a result of 1 returns early and a result of 3 is stored. Any
        // positive result opens the next stage. When that next stage is special, the stage after
        // it opens too, or, if the special stage is the world's last, the world is marked passed
        // and the next world's first stage opens. Clearing the world's last stage unlocks the next
        // world the same way.
        MapInfo mapInfo = MapConfig.GetMapInfo(tuituID);
        StageInfo mPointStage = MapConfig.GetStageInfo(tuituID, pointID);
        // 如果是天下第一关，只有打完才可以通过
        if(mPointStage.IsSpecial==1 && percent!=100) {
            return;
        }
        WorldItemInfo mWorldInfo = mWorldItemInfoDict[tuituID];
        PointItemInfo mPointInfo = mWorldInfo.PointItemDict[pointID];
        // A result equal to the stored one passes this check and reruns the unlock steps, which
        // only set the same flags again.
        if (fightResult < mPointInfo.FightReturn) {
            return;
        }
        mPointInfo.FightReturn = fightResult;
        // 如果通过小怪关卡更新关卡状态,打不过更新关卡状态
        if (fightResult > 0) {
            // 如果攻破状态，开放下一关卡
            if (mPointStage.Nextstage > 0) {
                PointItemInfo mNextPointInfo = mWorldInfo.PointItemDict[mPointStage.Nextstage];
                mNextPointInfo.isOpen = true;
                // 如果该关卡是天下第一关，则需要打完之后才能开放下一世界
                StageInfo mNextStage = MapConfig.GetStageInfo(tuituID, mPointStage.Nextstage);
                if (mNextStage.IsSpecial == 1) {
                    if (MapConfig.MapLastStage(tuituID).StageID == mPointStage.Nextstage) {
                        // 过完整个世界才能解锁下一个世界,已经通关的到达世界的最后一关
                        mWorldInfo.isPass = true;
                        // 解锁下一世界
                        if (mapInfo.Nextworld > 0) {
                            WorldItemInfo mNextWorldInfo = mWorldItemInfoDict[mapInfo.Nextworld];
                            mNextWorldInfo.isOpen = true;
                            PointItemInfo mNextPointItemInfo = mNextWorldInfo.PointItemDict[MapConfig.MapFirstStage(mapInfo.Nextworld).StageID];
                            mNextPointItemInfo.isOpen = true;
                        }
                        else {
                            // 全部地图打完
                            PassAllWorldPoint();
                        }
                    }
                    else {
                        // The stage after the special one opens at once, so reaching the special
                        // stage does not block the path behind it.
                        PointItemInfo mNextPointInfo_1 = mWorldInfo.PointItemDict[mNextStage.Nextstage];
                        mNextPointInfo_1.isOpen = true;
                    }
                }
            }
            // 如果是该世界最后一关解锁数据
            if (MapConfig.MapLastStage(tuituID).StageID == pointID) {
                // 过完整个世界才能解锁下一个世界,已经通关的到达世界的最后一关
                mWorldInfo.isPass = true;
                // 解锁下一世界
                if (mapInfo.Nextworld > 0) {
                    WorldItemInfo mNextWorldInfo = mWorldItemInfoDict[mapInfo.Nextworld];
                    mNextWorldInfo.isOpen = true;
                    PointItemInfo mNextPointItemInfo = mNextWorldInfo.PointItemDict[MapConfig.MapFirstStage(mapInfo.Nextworld).StageID];
                    mNextPointItemInfo.isOpen = true;
                }
                else {
                    // 全部地图打完
                    PassAllWorldPoint();
                }
            }
        }
    }
    void PassAllWorldPoint() {

    }

    void OpenCloseScrollPanel(bool isOpen) {
        // The scroll panel's position and its camera are switched together through
        // OpenCloseScrollCamera.
        OpenCloseScrollCamera(isOpen);
        mUIReference.ScrollUIPanel.localPosition = new Vector3((isOpen ? 0 : 2500), 0, 0);
    }
    void OpenCloseScrollCamera(bool isOpen) {
        // While open, InteractiveText is parented under the scroll camera, and when closed it goes
        // back under mUIReference, at local z = -100 in both cases. Closing also resets the
        // camera's local position and calls RemovePanelWidget on the shop list panel.
        // LoadingShadeScript is told of the change either way.
        ScrollCameraOpenFlag = isOpen;
        mUIReference.ScrollUICamera.gameObject.active = isOpen;
        if (isOpen) {
            mUIReference.InteractiveText.transform.parent = mUIReference.ScrollUICamera;
            mUIReference.InteractiveText.transform.localPosition = new Vector3(0, 0, -100.0f);
        }
        else {
            mUIReference.ScrollUICamera.localPosition = Vector3.zero;
            mUIReference.InteractiveText.transform.parent = mUIReference.transform;
            mUIReference.InteractiveText.transform.localPosition = new Vector3(0, 0, -100.0f);
            RemovePanelWidget(mUIReference.ShopListPanel.GetComponent<UIPanel>());
        }
        LoadingShadeScript.instance.ScrollCameraChange(isOpen);
    }
    void SetWorldBtnName(int mapid,string name) {
        mWorldItemInfoDict[mapid].WorldBtnName.text=name;
    }
    void OpenCloseTuituStageInfo(bool isOpen) {
        mUIReference.StageInfoPanel.SetActiveRecursively(isOpen);
        mUIReference.StageInfoPanel.transform.localPosition=new Vector3(((!isOpen) ? 2500 : 0), 0, 0);
    }
    void OpenCloseTuituWarOver(bool isOpen) {
        mUIReference.WarOverPanel.SetActiveRecursively(isOpen);
        mUIReference.WarOverPanel.transform.localPosition=new Vector3(((!isOpen) ? 2500 : 0), 0, 0);
    }
    public void StartTuituWar(int TuituID, int PointID)
    {
        // Sets up the war for the given stage. PassManager goes to PS_Ready,
        // BuildingManager.LoadMapData fills the building and debris dictionaries passed by ref,
        // and GameData receives them and processes the stage. The war UI and deploy bar are then
        // built, and the loading shade ends last.
        mUIReference.AttakCupPassColider.size=Vector3.zero;
        OnStartWar();
		TextManager.instance.SetShowTextState(ShowTextState.eShowText_Stay, false);
        PopPromptMessage(130205);
        m_isPassTuitu = false;
        OpenCloseScrollPanel(true);
        OpenCloseTuituStageInfo(true);
        PassManager.instance.ChangePassStage(PassManager.PASS_STATE.PS_Ready);
        SceneMain.instance.StartPassWar();
        // 是一个过渡的状态
        Dictionary<int, CntUserBuildInfo> userBuildInfoDic = null;
        Dictionary<int, CntUserDebrisInfo> debrisInfoDic = null;
        ArmyManager.CreateInstance();
		BuildingManager.instance.LoadMapData(TuituID, PointID, ref userBuildInfoDic, ref debrisInfoDic);

        mGameData.Receive_TuituInfo(userBuildInfoDic, debrisInfoDic);
        mGameData.TuituDataProcessing(TuituID, PointID);

        BuildingManager.instance.GoToPassWarState();
        mUIReference.ScrollUICamera.localPosition=Vector3.zero;
        SHMainBottomLeft(false);
        SHMainBottomRight(false);
        SHMainTopLeftMove(false);
        SHMainTopCenterMove(false);
        SHMainTopRightCashBar(false);
        OpenCloseWarUIPanel(true);
        WarInit();
        // The deploy position is reset to its start before any roster item is added.
        curWarCurraheePosi = WarCurraheeStartPosi;
        // Troop and magic entries get an item only when Num > 0, while each beast in
        // BeastOutInfoDict always gets one item with count 1.
        Dictionary<int, CntUserTroopInfo>.Enumerator tfd = mGameData.BuildTroopInfoDict.GetEnumerator();
        while (tfd.MoveNext()) {
            CntUserTroopInfo tTroopInfo = tfd.Current.Value;
            if (tTroopInfo.Num > 0) {
                AddWarSoilderItem(tTroopInfo.TroopItemID, tTroopInfo.Num);
            }
        }
        Dictionary<int, CntUserMagicInfo>.Enumerator mfd = mGameData.BuildMagicInfoDict.GetEnumerator();
        while (mfd.MoveNext()) {
            CntUserMagicInfo tMagicInfo = mfd.Current.Value;
            if (tMagicInfo.Num > 0) {
                AddWarSoilderItem(tMagicInfo.MagicItemID + 20, tMagicInfo.Num);
            }
        }
        Dictionary<int, CntUserBeastInfo>.Enumerator outBeastItr = mGameData.BeastOutInfoDict.GetEnumerator();
        while (outBeastItr.MoveNext()) {
            CntUserBeastInfo outBeastInfo = outBeastItr.Current.Value;
            AddWarSoilderItem(outBeastInfo.BeastID + 30, 1);
        }

        SetTuituStageGold(mGameData.TotalTuituGold);
        SetTuituStageCrystal(mGameData.TotalTuituCrystal);
        SetTuituStageMarrow(mGameData.TotalTuituMarrow);
        SetTuituStageBeastInfo(mGameData.TuituAppearBeast);

        MapInfo mapInfo = MapConfig.GetMapInfo(TuituID);
        StageInfo sInfo = mapInfo.DictStages[PointID];
        SetTuituStageName(sInfo.Name);

        ReflashPassWarProportion(GameData.instance.GetTuituPercentage());
        ChangeScorllStage(ScorllState.eSS_Shop);
        OpenCloseScrollCamera(true);
        ChangeUIState(UI_State.TuituWar_State);
        OpenCloseOpenAccountBindBtn(false);
        LoadingShadeScript.instance.EndLoadingShade();
    }
    /// <summary>
    /// Hides the war-time widgets and shows the result panel. It is filled with the gold, crystal
    /// and marrow totals PassManager gathered during the fight and with GameData's percentage and
    /// appeared beast.
    /// </summary>
    void EndTuituWar() {
        HideWarSoilderUIPanel();
        OpenCloseTuituStageInfo(false);
        SHMainBottomLeft(false);
        SHMainBottomRight(false);
        SHMainTopLeftMove(false);
        SHMainTopRightMove(false);
        SHMainTopCenterMove(false);
        SHMainTopRightCashBar(false);
        OpenCloseTuituWarOver(true);
        SetTuituWarGoldNum(PassManager.instance.TotalWarRobGold);
        SetTuituWarCrystalNum(PassManager.instance.TotalWarRobCrystal);
        SetTuituWarMarrowNum(PassManager.instance.TotalWarRobMarrow);
        SetTuituWarPercentage(GameData.instance.GetTuituPercentage());
        SetTuituWarBeastInfo(GameData.instance.TuituAppearBeast);

        mUIReference.MainCameraRotaBtn.gameObject.SetActiveRecursively(false);
        
    }
    public void TuituWarFinish(int tuituID, int pointID, byte fightResult, int getRoleExp, byte afterRoleLevel, int afterRoleExp) {
        // While isLockAnim is set, the result is stored in TuituWarFinishData with isTuiTuFinish
        // false and nothing is shown yet. Once unlocked, a stored record is shown instead of the
        // arguments, and with no stored record the arguments are shown. TuiTuWarOverShowResult
        // clears the stored record afterward.
        Debug.Log("TuituWarFinish " + tuituID + " " + pointID + " " + fightResult + "   isLockAnim=" + isLockAnim);
        if (isLockAnim == true) {
            TuituWarFinishData = new WarFinishData();
            TuituWarFinishData.tuituID = tuituID;
            TuituWarFinishData.pointID = pointID;
            TuituWarFinishData.fightResult = fightResult;
            TuituWarFinishData.getRoleExp = getRoleExp;
            TuituWarFinishData.afterRoleLevel = afterRoleLevel;
            TuituWarFinishData.afterRoleExp = afterRoleExp;
            TuituWarFinishData.isTuiTuFinish = false;
            return;
        }
        else {
            if (TuituWarFinishData != null) {
                Debug.Log("TuituWarFinishData is not null======" + TuituWarFinishData.isTuiTuFinish);
                if (TuituWarFinishData.isTuiTuFinish == false)
                    TuiTuWarOverShowResult(TuituWarFinishData.tuituID, TuituWarFinishData.pointID, TuituWarFinishData.fightResult, TuituWarFinishData.getRoleExp, TuituWarFinishData.afterRoleLevel, TuituWarFinishData.afterRoleExp);
                else {
                    Debug.Log("TuituWarFinishData is not null ");
                    TuiTuWarOverShowResult(tuituID, pointID, fightResult, getRoleExp, afterRoleLevel, afterRoleExp);
                }
                return;
            }
            Debug.Log("TuituWarFinishData is not null!");
            TuiTuWarOverShowResult(tuituID, pointID, fightResult, getRoleExp, afterRoleLevel, afterRoleExp);

        }
    }

    public void TuituWarFinish(int tuituID, int pointID, byte fightResult, int getRoleExp, byte afterRoleLevel, int afterRoleExp,bool isTuiTuFinish) {
        // Same deferral as the other overload, but the caller's isTuiTuFinish is stored. When
        // unlocked, a stored record with isTuiTuFinish false is shown in place of the arguments,
        // and one with true shows the arguments instead.
        Debug.Log("TuituWarFinish-next= " + tuituID + " " + pointID + " " + fightResult + "   isLockAnim=" + isLockAnim);
        if (isLockAnim == true) {
            TuituWarFinishData = new WarFinishData();
            TuituWarFinishData.tuituID = tuituID;
            TuituWarFinishData.pointID = pointID;
            TuituWarFinishData.fightResult = fightResult;
            TuituWarFinishData.getRoleExp = getRoleExp;
            TuituWarFinishData.afterRoleLevel = afterRoleLevel;
            TuituWarFinishData.afterRoleExp = afterRoleExp;
            TuituWarFinishData.isTuiTuFinish = isTuiTuFinish;
            return;
        }
        else {
            if (TuituWarFinishData != null) {
                Debug.Log("TuituWarFinishData is not null======" + TuituWarFinishData.isTuiTuFinish);
                if (TuituWarFinishData.isTuiTuFinish == false)
                    TuiTuWarOverShowResult(TuituWarFinishData.tuituID, TuituWarFinishData.pointID, TuituWarFinishData.fightResult, TuituWarFinishData.getRoleExp, TuituWarFinishData.afterRoleLevel, TuituWarFinishData.afterRoleExp);
                else {
                    Debug.Log("TuituWarFinishData is not null ");
                    TuiTuWarOverShowResult(tuituID, pointID, fightResult, getRoleExp, afterRoleLevel, afterRoleExp);
                }
                return;

            }
        }
    }
    public void TuiTuWarOverShowResult(int tuituID, int pointID, byte fightResult, int getRoleExp, byte afterRoleLevel, int afterRoleExp) {
        Debug.Log("TuiTuWarOverShowResult====== " + tuituID + " " + pointID + " " + fightResult + "   isLockAnim=" + isLockAnim);
        // PassStage records progress with the current percentage before EndTuituWar fills the
        // panel. The perfect display gets 4 for a fightResult of 0, and other values pass through
        // unchanged, so 2 stays 2. TuituWarFinishData is cleared last so a later finish starts
        // without a held record.
        PassStage(tuituID, pointID, fightResult, mGameData.GetTuituPercentage());
        ChangeUIState(UI_State.TuituWarOver_State);
        EndTuituWar();
        SetTuituWinOrLose(fightResult > 0);
        PassManager.instance.CalculateTotalBattleCousume();
        ShowWarSoilderReport(PassManager.instance.TotalBattleCousumeDict, m_TuituWarExpenseSoliderList);
        m_TuituWarPerfect.GetComponent<WarPerfectLogic>().FightResultNum = (fightResult == 0) ? 4 : fightResult;
        NewbieGuideTuituFilish(fightResult);
        ResetAttackWarCupState(2);
        TuituWarFinishData = null;
    }
    void ExitTuituWar() {
        // WaiteExitTuituWar runs as the shade callback, so the teardown happens behind the loading
        // shade.
        LoadingShadeScript.instance.StartLoadingShade(WaiteExitTuituWar);
    }
    void WaiteExitTuituWar() {
        // Restores the main UI, ends the war in PassManager and leaves the UI state. The shade
        // ends before the guide is told the OK click finished.
        OnOverWar();
        OpenCloseWarUIPanel(false);
        SHMainBottomLeft(true);
        SHMainBottomRight(true);
        SHMainTopLeftMove(true);
        SHMainTopRightMove(true);
        SHMainTopCenterMove(true);
        SHMainTopRightCashBar(true);
        OpenCloseTuituWarOver(false);
        PassManager.instance.BtnOverTheWar();
        mUIReference.MainCameraRotaBtn.gameObject.SetActiveRecursively(true);
        ExitUIState();
        OpenCloseOpenAccountBindBtnProc();
        LoadingShadeScript.instance.EndLoadingShade();
        NewbieGuideResponse(OperationEnum.eOpe_ClickTuituOverOK);
    }
    void CloseTuituWar() {
        // Tears the war down at once, without a loading shade, and ends with PassManager.ReLogin
        // instead of BtnOverTheWar.
        SHWarInfoPanel(false);
        CloseWarSoilderReport();
        HideWarSoilderUIPanel();
        OpenCloseWarUIPanel(false);
        SHMainBottomLeft(true);
        SHMainBottomRight(true);
        SHMainTopLeftMove(true);
        SHMainTopRightMove(true);
        SHMainTopCenterMove(true);
        SHMainTopRightCashBar(true);
        OpenCloseTuituWarOver(false);
        OpenCloseTuituStageInfo(false);
        OpenCloseWarUIPanel(false);
        PassManager.instance.ReLogin();
        mUIReference.MainCameraRotaBtn.gameObject.SetActiveRecursively(true);
    }
    void CloseTuituWarWaitState() {
        // Leaves the wait state by hiding the stage info, restoring the main UI and returning to
        // Main_State.
        OpenCloseTuituStageInfo(false);
        SHMainUIForWar(true, 55);
        ChangeUIState(UI_State.Main_State);
    }
    void ReturnHouse() {
        // During PS_Fight this only asks PassManager to end the war, without the shade or panel
        // teardown. Otherwise WaiteReturnHouse closes the war panels behind the shade.
        if (PassManager.instance.PassState == PassManager.PASS_STATE.PS_Fight) {
            PassManager.instance.BtnOverTheWar();
        }
        else {
            LoadingShadeScript.instance.StartLoadingShade(WaiteReturnHouse);
        }

    }
    public void WaiteReturnHouse() {
        Debug.Log("HAHAHA~~~~~~~~~~~~");
        OpenCloseTuituStageInfo(false);
        OpenCloseWarUIPanel(false);
        OpenCloseTuituWarOver(false);
        PassManager.instance.BtnOverTheWar();
        ExitUIState();
        OpenCloseOpenAccountBindBtnProc();
        LoadingShadeScript.instance.EndLoadingShade();
    }
    void SetTuituWinOrLose(bool isWin) {
        // The China language uses the _CN sprites and every other language the _EN ones. The win
        // or lose sound then plays to match.
        if (GameData.LanguageType == LanguageConfig.ELanguage.China) {
            m_TuituWarReportFight.spriteName = isWin ? "win_CN" : "lose_CN";
        }
        else {
            m_TuituWarReportFight.spriteName = isWin ? "win_EN" : "lose_EN";
        }
        if (isWin) {
            HelperTool.PlaySound(MusicManager.instance.m_winAudio);
        }
        else {
            HelperTool.PlaySound(MusicManager.instance.m_loseAudio);
        }
    }
}
