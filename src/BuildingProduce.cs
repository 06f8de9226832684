/*
 * Runs a resource building (the Gold and Crystal producers, the Gold, Crystal, Marrow and combined
 * stores, and People housing) through its life in the scene. Start picks a setup path from the
 * scene state. Normal play sets up production timers and construction or upgrade countdowns, while
 * war, replay, pass, defense and visit scenes load hit points and, except for visits, the amounts
 * that can be looted. Update advances the PRODUCE_STATE machine, and FixedUpdate fades the blood
 * bar and batches loot effects. Overhead signs go through SignShow, keyed on the previous sign
 * state in mSignShowFlag, and player actions override base building hooks that update shared game
 * data, tasks and the network.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Collections.Generic;
using dataprotocol;

public class BuildingProduce : BuildingBase {
	/// <summary>
	/// Building kind, cast from the build item's BuildingType in Init; every per-type branch below
	/// switches on it.
	/// </summary>
	SOURCE_BUILDING_TYPE mSourceBuildingType;
    /// <summary>
    /// Config row for the current level (level 1 while designing, and in war-type setups while
    /// under construction). It supplies HP, production rate, production cap, capacity, costs and
    /// upgrade time. BuildingEndUpgrade replaces it only after reading the old row's capacity.
    /// </summary>
    BuildingLevelConfig.SourceLevelInfo SourceLevelInfo;

    /// <summary>
    /// Each WarStore* field holds the lootable amount at the start of a fight, and the matching
    /// ResWarStore* field holds what is left; RobSource compares a percentage of the first against
    /// the second.
    /// </summary>
    int WarStoreGold;
    int ResWarStoreGold;
    int WarStoreCrystal;
    int ResWarStoreCrystal;
    int WarStoreMarrow;
    int ResWarStoreMarrow;
    /// <summary>
    /// Loot taken since the last effect flush; ProduceWarStateUpdate turns each non-zero sum into
    /// one particle burst and clears it.
    /// </summary>
    int WarRobGold;
    int WarRobCrystal;
    int WarRobMarrow;
    /// <summary>
    /// Seconds counted toward the next one-second loot flush.
    /// </summary>
    float RobTime;

    /// <summary>
    /// Produce_State is entered only by the types whose enum value is at most Crystal, and
    /// Normal_State by the rest in normal play. War_State is used in battle scenes and Relic_State
    /// after destruction. ChangeProduceState is the only setter in this class.
    /// </summary>
    public enum PRODUCE_STATE
    {
        Empty_State=0,
        Normal_State=1,
        Desgin_State=2,
        Construct_State=3,
        Upgrade_State=4,
        Produce_State=5,
        War_State=6,
        Relic_State=7
    }

    /// <summary>
    /// Empty_State has no branch in either update switch, so nothing ticks until a setup path picks
    /// a state.
    /// </summary>
    PRODUCE_STATE mProduceState=PRODUCE_STATE.Empty_State;
    //产出式建筑专用
    //一次消耗产出式建筑资源的提示只出现一次
    bool CheckPromptFlag=false;
    /// <summary>
    /// True while waiting for NeedPromptTime. Once that time passes, the gather title is shown and
    /// this turns false until a click gather or an upgrade start sets it back.
    /// </summary>
    bool HasPrompt=true;
    /// <summary>
    /// Moment the stored amount reaches 1% of the production cap, from GetNeedPromptTime.
    /// </summary>
    DateTime NeedPromptTime;
    /// <summary>
    /// True while the collect action is disabled; cleared when CanGatherTime passes, and set again
    /// when a gather leaves nothing stored.
    /// </summary>
    bool CanNotGather=true;
    DateTime CanGatherTime;
    /// <summary>
    /// Gather title made and destroyed by mShowHideTitleGather; TitleGatherBG is its "BG" sprite,
    /// tinted red while storage is full.
    /// </summary>
    Transform TitleGather;
    UISprite TitleGatherBG;
    /// <summary>
    /// Last camera rotation copied to the title; billboard steps only write when the camera has
    /// turned.
    /// </summary>
    Quaternion TitleGatherRota;
    bool isTitleGatherShow=false;
    /// <summary>
    /// Cached in Init for the title, the info item and the blood bar, which all copy its rotation.
    /// </summary>
    Transform Main_Camera;
    /// <summary>
    /// Call counter that throttles UpdateProduceInfo.
    /// </summary>
    int mUpdateNum=0;

    /// <summary>
    /// Label item borrowed from the building manager to show the People full message;
    /// ShowHideTitleInfoItem borrows and returns it.
    /// </summary>
    bool isTitleInfoItemShow = false;
    TitleInfoItem mTitleInfoItem;
    Quaternion TitleInfoItemRota;

    /// <summary>
    /// Model part groups by fill tier, built by ProduceCompentInit. For the store types, index i
    /// holds the child found for the name i+1 (tiers 1 to 4). For People, index i holds the child
    /// named i (0 to 4).
    /// </summary>
    List<List<Transform>> SourceModelList;
    /// <summary>
    /// Store fill tier now shown; 0 means no tier group is switched on.
    /// </summary>
    int CapcityPercent=0;

    /// <summary>
    /// People tier now shown; reset to 3 so ProduceCompentInit lights child "3".
    /// </summary>
    int PeopleCapcityPercent=3;

    /// <summary>
    /// Cleared while the building is selected or upgrading; SignShow then only records the target
    /// state without touching visuals.
    /// </summary>
    bool mCanSignShow = true;
    /// <summary>
    /// Current sign state: 0 none, 1 gather title shown, 2 capacity full.
    /// </summary>
    int mSignShowFlag=0;

    /// <summary>
    /// Blood bar pooled by ArmyManager: taken on the first surviving hit and returned after fading
    /// out or on destruction.
    /// </summary>
    ArmyManager.WARBLOOD warBlood;
    /// <summary>
    /// isBloodShow marks the bar as out, startGradient marks the fade phase, bloodTime counts
    /// seconds in the current phase, bloodRota is the last camera rotation applied, and
    /// bloodColor's alpha drives the fade.
    /// </summary>
    bool isBloodShow;
    bool startGradient;
    float bloodTime;
    Quaternion bloodRota;
    float mLastPercent;
    Color bloodColor = new Color(1f, 1f, 1f, 1f);

    void Start() {
        Init();
    }

    void Init() {
        Main_Camera = Camera.main.transform;
        base.Init();
        // The type must be set before SceneBuildInit, since every setup branch switches on it.
        mSourceBuildingType = (SOURCE_BUILDING_TYPE)mBuildItemInfo.BuildingType;
        SceneBuildInit();
    }

    /// <summary>
    /// Each case runs the base setup for that scene, then ProduceCompentInit, then the
    /// type-specific setup. The order matters because the war and pass setups call ShowSourceModel,
    /// which indexes SourceModelList. Replay reuses the war path. BuildingBehaviourInit runs
    /// afterward for every state, including any state no case matches.
    /// </summary>
    void SceneBuildInit() {
        switch (SceneMain.instance.SceneState) {
            case SceneMain.SCENE_STATE.Normal_State:
                NormalBuildInit();
                ProduceCompentInit();
                NormalProduceInit();
                break;
            case SceneMain.SCENE_STATE.War_State:
                WarBuildInit();
                ProduceCompentInit();
                WarProductInit();
                break;
            case SceneMain.SCENE_STATE.Visit_State:
                VisitBuildInit();
                ProduceCompentInit();
                VisitProductInit();
                break;
            case SceneMain.SCENE_STATE.Replay_State:
                WarBuildInit();
                ProduceCompentInit();
                WarProductInit();
                break;
            case SceneMain.SCENE_STATE.Pass_State:
                PassBuildInit();
                ProduceCompentInit();
                PassProductInit();
                break;
            case SceneMain.SCENE_STATE.Defense_State:
                DefenseBuildInit();
                ProduceCompentInit();
                DefenseProductInit();
                break;
        }
        BuildingBehaviourInit();
    }

    void ProduceCompentInit() {
        // Tiers go back to their defaults while every store tier group is hidden below, so the
        // next ShowSourceModel with a non-zero tier switches that group on.
        SourceModelList = new List<List<Transform>>();
        CapcityPercent = 0;
        PeopleCapcityPercent = 3;

        // Only direct children of the model are matched by name.
        List<Transform> _list_tf = new List<Transform>();
        for (int i = 0, max = Model.transform.GetChildCount(); i < max; i++) {
            _list_tf.Add(Model.transform.GetChild(i));
        }

        switch (mSourceBuildingType) {
            case SOURCE_BUILDING_TYPE.Store_Gold:
            case SOURCE_BUILDING_TYPE.Store_Crystal:
            case SOURCE_BUILDING_TYPE.Store_Marrow:
                string _str;
                // Names "1" to "4" are searched in order and each match is appended, so a missing
                // name moves every later group down one slot in SourceModelList.
                for (int i = 1; i < 5; i++) {
                    _str = i.ToString();
                    foreach (Transform _tf in _list_tf) {
                        if (_tf.name == _str) {
                            // The whole subtree of the matched child is collected and hidden; the
                            // stored tier is shown later by ShowSourceModel.
                            List<Transform> _tfs = HelperTool.GetChildrenTransform(_tf, true);
                            SourceModelList.Add(_tfs);
                            foreach (Transform _tfchild in _tfs) {
                                _tfchild.active = false;
                            }
                        }
                    }
                }
                break;
            case SOURCE_BUILDING_TYPE.People:
                // People groups use names "0" to "4", so the list index equals the tier number;
                // only the group named after PeopleCapcityPercent (3 after the reset) starts
                // visible.
                for (int i = 0; i < 5; i++) {
                    _str = i.ToString();
                    foreach (Transform _tf in _list_tf) {
                        if (_tf.name == _str) {

                            List<Transform> _tfs = HelperTool.GetChildrenTransform(_tf, true);
                            SourceModelList.Add(_tfs);
                            if (_str == PeopleCapcityPercent.ToString()) {
                                foreach (Transform _tfchild in _tfs) {
                                    _tfchild.active = true;
                                }
                            } else {
                                foreach (Transform _tfchild in _tfs) {
                                    _tfchild.active = false;
                                }
                            }
                        }
                    }
                }
                break;
        }
    }

    //	Scene_Normal初始化
    void NormalProduceInit() {
        // Sign state starts empty on every normal setup.
        mCanSignShow = true;
        mSignShowFlag = 0;

        // In design preview only the level 1 config is loaded and no state is set, so neither
        // update switch does anything.
        if (!mIsDesgin) {
            switch (mBuildInfo.State) {
//				正常
                case 1:
                    SourceLevelInfo = BuildingLevelConfig.Source_GetDictInfo(mID, mBuildInfo.Level);
                    switch (mSourceBuildingType) {
                        case SOURCE_BUILDING_TYPE.Gold:
                        case SOURCE_BUILDING_TYPE.Crystal:
                            // Producers derive their prompt and gather-enable times from the saved
                            // stored amount and last collect time before entering Produce_State.
                            NeedPromptTime = GetNeedPromptTime(mBuildInfo.RescStoreNum, mBuildInfo.LastRescOutTime, SourceLevelInfo);
                            CanGatherTime = GetCanGatherTime(mBuildInfo.RescStoreNum, mBuildInfo.LastRescOutTime, SourceLevelInfo);
                            ChangeProduceState(PRODUCE_STATE.Produce_State);
                            break;
                        case SOURCE_BUILDING_TYPE.People:
                            // Housing already at its population limit shows the full sign right
                            // away.
                            if(mGameData.People>=mGameData.Max_People){
                                SourceCapcityFull();
                            }
					        ChangeProduceState(PRODUCE_STATE.Normal_State);
                            break;
                    }
                    break;
//				施工中
                case 2:
                    ShowHideBuildingSlider(true);
                    ShowUpgrade(true);
                    // The finish time is the server-side start time plus the build item's total
                    // build time; ChangeProduceState computes the same value again.
                    ConstructFinishTime = mBuildInfo.UpdStartTime.AddSeconds(mBuildItemInfo.Time);
                    ChangeProduceState(PRODUCE_STATE.Construct_State);
                    break;
//				升级中
                case 3:
                    // Signs stay blocked during the upgrade; BuildingStartUpgrade uses the same
                    // block for upgrades started in play.
                    mCanSignShow = false;
				    ShowHideBuildingSlider(true);
                    ShowUpgrade(true);
                    SourceLevelInfo = BuildingLevelConfig.Source_GetDictInfo(mID, mBuildInfo.Level);
                    // Upgrade duration comes from the current level's row, so the row must be
                    // loaded first.
                    UpgradeFinishTime = mBuildInfo.UpdStartTime.AddSeconds(SourceLevelInfo.Time);
                    ChangeProduceState(PRODUCE_STATE.Upgrade_State);
                    break;
            }
        } else {
		    SourceLevelInfo = BuildingLevelConfig.Source_GetDictInfo(mID, 1);
	    }

    }

    void WarProductInit() {
        // HP is taken from the level row; a building still under construction fights with level 1
        // stats.
        switch (mBuildInfo.State) {
//				正常
            case 1:
                SourceLevelInfo = BuildingLevelConfig.Source_GetDictInfo(mID, mBuildInfo.Level);
                HP = SourceLevelInfo.HP;
                break;
//				施工中
            case 2:
                SourceLevelInfo = BuildingLevelConfig.Source_GetDictInfo(mID, 1);
                HP = SourceLevelInfo.HP;
                ShowUpgrade(true);
                break;
//				升级中
            case 3:
                SourceLevelInfo = BuildingLevelConfig.Source_GetDictInfo(mID, mBuildInfo.Level);
                HP = SourceLevelInfo.HP;
                ShowUpgrade(true);
                break;
        }
        // Each branch sets the start and remaining amounts equal, so the first hit robs against a
        // full store.
        switch (mSourceBuildingType) {
            case SOURCE_BUILDING_TYPE.Gold:
                ResWarStoreGold =WarStoreGold=mBuildInfo.RescStoreNum;
                break;
            case SOURCE_BUILDING_TYPE.Crystal:
                ResWarStoreCrystal=WarStoreCrystal=mBuildInfo.RescStoreNum;
                break;
            case SOURCE_BUILDING_TYPE.Store_Gold:
                // The enemy store list pairs a building id (x) with its stored amount (y); with no
                // matching entry the amounts stay 0 and no tier model is shown.
                if (mGameData.EnemyGoldStore != null) {
                    foreach (CIntPair _pair in mGameData.EnemyGoldStore) {
                        if (_pair.x == mUnique) {
                            ResWarStoreGold = WarStoreGold =_pair.y;
                            ShowSourceModel(ResWarStoreGold);
                            break;
                        }
                    }
                }
                break;
            case SOURCE_BUILDING_TYPE.Store_Crystal:
                if (mGameData.EnemyCrystalStore != null) {
                    foreach (CIntPair _pair in mGameData.EnemyCrystalStore) {
                        if (_pair.x == mUnique) {
                            ResWarStoreCrystal = WarStoreCrystal =_pair.y;
                            ShowSourceModel(ResWarStoreCrystal);
                            break;
                        }
                    }
                }
                break;
            case SOURCE_BUILDING_TYPE.Store_Marrow:
                if (mGameData.EnemyMarrowStore != null) {
                    foreach (CIntPair _pair in mGameData.EnemyMarrowStore) {
                        if (_pair.x == mUnique) {
                            ResWarStoreMarrow = WarStoreMarrow =_pair.y;
                            ShowSourceModel(ResWarStoreMarrow);
                            break;
                        }
                    }
                }
                break;
            case SOURCE_BUILDING_TYPE.Store_All:
                // The combined store takes the home capacity values rather than a per-building
                // entry.
                ResWarStoreGold = WarStoreGold =mGameData.CHomeGoldCapacity;
                ResWarStoreCrystal = WarStoreCrystal =mGameData.CHomeCrystalCapacity;
                Debug.Log("#######################ResWarStoreGold=" + ResWarStoreGold);
                break;
		    case SOURCE_BUILDING_TYPE.People:
			    break;
        }
        ChangeProduceState(PRODUCE_STATE.War_State);
    }

    void PassProductInit() {
        // Same HP loading as the war path, but no upgrade marker is shown.
        switch (mBuildInfo.State) {
//				正常
            case 1:
                SourceLevelInfo = BuildingLevelConfig.Source_GetDictInfo(mID, mBuildInfo.Level);
                HP = SourceLevelInfo.HP;
                break;
//				施工中
            case 2:
                SourceLevelInfo = BuildingLevelConfig.Source_GetDictInfo(mID, 1);
                HP = SourceLevelInfo.HP;
                break;
//				升级中
            case 3:
                SourceLevelInfo = BuildingLevelConfig.Source_GetDictInfo(mID, mBuildInfo.Level);
                HP = SourceLevelInfo.HP;
                break;
        }
        switch (mSourceBuildingType) {
            case SOURCE_BUILDING_TYPE.Gold:
                ResWarStoreGold =WarStoreGold=mBuildInfo.RescStoreNum;
                break;
            case SOURCE_BUILDING_TYPE.Crystal:
                ResWarStoreCrystal=WarStoreCrystal=mBuildInfo.RescStoreNum;
                break;
            case SOURCE_BUILDING_TYPE.Store_Gold:
                // Store amounts come from the Tuitu lists, matched the same way on x == mUnique.
                foreach (CIntPair _pair in mGameData.TuituGoldStore) {
                    if (_pair.x == mUnique) {
                        ResWarStoreGold = WarStoreGold =_pair.y;
                        ShowSourceModel(ResWarStoreGold);
                        break;
                    }
                }
                break;
            case SOURCE_BUILDING_TYPE.Store_Crystal:
                foreach (CIntPair _pair in mGameData.TuituCrystalStore) {
                    if (_pair.x == mUnique) {
                        ResWarStoreCrystal = WarStoreCrystal =_pair.y;
                        ShowSourceModel(ResWarStoreCrystal);
                        break;
                    }
                }
                break;
            case SOURCE_BUILDING_TYPE.Store_Marrow:
                foreach (CIntPair _pair in mGameData.TuituMarrowStore) {
                    if (_pair.x == mUnique) {
                        ResWarStoreMarrow = WarStoreMarrow =_pair.y;
                        ShowSourceModel(ResWarStoreMarrow);
                        break;
                    }
                }
                break;
            case SOURCE_BUILDING_TYPE.Store_All:
                // The combined store looks up its own entry in both the gold and the crystal list.
                foreach (CIntPair _pair in mGameData.TuituGoldStore) {
                    if (_pair.x == mUnique) {
                        ResWarStoreGold = WarStoreGold =_pair.y;
                        break;
                    }
                }
                foreach (CIntPair _pair in mGameData.TuituCrystalStore) {
                    if (_pair.x == mUnique) {
                        ResWarStoreCrystal = WarStoreCrystal =_pair.y;
                        break;
                    }
                }
                break;
		    case SOURCE_BUILDING_TYPE.People:
			    break;
        }
        ChangeProduceState(PRODUCE_STATE.War_State);
    }

    void DefenseProductInit() {
        switch (mBuildInfo.State) {
//				正常
            case 1:
                SourceLevelInfo = BuildingLevelConfig.Source_GetDictInfo(mID, mBuildInfo.Level);
                HP = SourceLevelInfo.HP;
                break;
//				施工中
            case 2:
                SourceLevelInfo = BuildingLevelConfig.Source_GetDictInfo(mID, 1);
                HP = SourceLevelInfo.HP;
                break;
//				升级中
            case 3:
                SourceLevelInfo = BuildingLevelConfig.Source_GetDictInfo(mID, mBuildInfo.Level);
                HP = SourceLevelInfo.HP;
                break;
        }
        // Only producers get lootable amounts here; the storage branches leave every amount at 0.
        switch (mSourceBuildingType) {
            case SOURCE_BUILDING_TYPE.Gold:
                ResWarStoreGold =WarStoreGold=mBuildInfo.RescStoreNum;
                break;
            case SOURCE_BUILDING_TYPE.Crystal:
                ResWarStoreCrystal=WarStoreCrystal=mBuildInfo.RescStoreNum;
                break;
            case SOURCE_BUILDING_TYPE.Store_Gold:
                break;
            case SOURCE_BUILDING_TYPE.Store_Crystal:
                break;
            case SOURCE_BUILDING_TYPE.Store_All:
                break;
        }
        ChangeProduceState(PRODUCE_STATE.War_State);
    }

    void VisitProductInit() {
        // A visit loads HP and markers only and sits in Normal_State, so no production timers or
        // loot run.
        switch (mBuildInfo.State) {
//				正常
            case 1:
                SourceLevelInfo = BuildingLevelConfig.Source_GetDictInfo(mID, mBuildInfo.Level);
                HP = SourceLevelInfo.HP;
                break;
//				施工中
            case 2:
                SourceLevelInfo = BuildingLevelConfig.Source_GetDictInfo(mID, 1);
                HP = SourceLevelInfo.HP;
                ShowUpgrade(true);
                break;
//				升级中
            case 3:
                SourceLevelInfo = BuildingLevelConfig.Source_GetDictInfo(mID, mBuildInfo.Level);
                HP = SourceLevelInfo.HP;
                ShowUpgrade(true);
                break;
        }
        ChangeProduceState(PRODUCE_STATE.Normal_State);
    }

    /// <summary>
    /// Base per-frame work runs before the state machine each frame.
    /// </summary>
    void Update() {
		BaseUpdate();
        ProduceStateUpdate();
    }

    /// <summary>
    /// Inside FixedUpdate Unity reports the fixed step through Time.deltaTime, so the blood fade
    /// and the loot flush run on physics-step time.
    /// </summary>
    void FixedUpdate(){
		WarBaseUpdate();
        ProduceWarStateUpdate();
    }

    void ProduceWarStateUpdate() {
        switch (mProduceState) {
            case PRODUCE_STATE.War_State:
				WarBloodUpdate();
#region
                // Loot is batched: hits add to the WarRob* sums, and at most one burst per
                // resource type plays each second, so rapid hits do not spawn an effect each.
                // Codes 1, 2 and 3 select the gold, crystal and third particle sets in
                // ShowGatherEffects.
                if (RobTime < 1f) {
                    RobTime += Time.deltaTime;
                } else {
                    if (WarRobGold > 0) {
                        ShowGatherEffects(1, WarRobGold);
                        WarRobGold = 0;
                    }
                    if (WarRobCrystal > 0) {
                        ShowGatherEffects(2, WarRobCrystal);
                        WarRobCrystal = 0;
                    }
                    if (WarRobMarrow > 0) {
                        ShowGatherEffects(3, WarRobMarrow);
                        WarRobMarrow = 0;
                    }
                    RobTime = 0f;
                }
#endregion
                break;
        }
    }

    void ProduceStateUpdate() {
        switch (mProduceState) {
            case PRODUCE_STATE.Normal_State:
                if (isTitleInfoItemShow) {
                    // Keeps the People info item facing the camera.
                    if (TitleInfoItemRota != Main_Camera.rotation) {
                        TitleInfoItemRota = Main_Camera.rotation;
                        mTitleInfoItem.item.rotation = TitleInfoItemRota;
                    }
                }
                break;
            case PRODUCE_STATE.Desgin_State:
                break;
            case PRODUCE_STATE.Construct_State:
                if (mGameTimeManager.Local_Time >= ConstructFinishTime) {
                    // The next state is set before BuildingEndConstruct, and FinishUpd runs last
                    // so the produce clock restarts from the moment construction ended.
                    if (mSourceBuildingType <= SOURCE_BUILDING_TYPE.Crystal) {
                        ChangeProduceState(PRODUCE_STATE.Produce_State);
                    } else {
                        ChangeProduceState(PRODUCE_STATE.Normal_State);
                    }

                    BuildingEndConstruct(false);
                    FinishUpd();
                } else {
                    // Progress is the elapsed share of the total. With a build time of 120 s and
                    // 30 s left, the slider reads (120-30)/120 = 0.75 and the label shows the
                    // rounded-up 30 s.
                    TimeSpan _timespan = ConstructFinishTime - mGameTimeManager.Local_Time;
                    float _seconds = (float)_timespan.TotalSeconds;
                    mTimeSlider.sliderValue = (mBuildItemInfo.Time - _seconds) / mBuildItemInfo.Time;
                    mTimeLable.text = HelperTool.IntSecondsToDHString(HelperTool.Ceil(_seconds));
                }
                break;
            case PRODUCE_STATE.Upgrade_State:
                if (mGameTimeManager.Local_Time >= UpgradeFinishTime) {
                    if (mSourceBuildingType <= SOURCE_BUILDING_TYPE.Crystal) {
                        ChangeProduceState(PRODUCE_STATE.Produce_State);
                    } else {
                        ChangeProduceState(PRODUCE_STATE.Normal_State);
                    }
                    BuildingEndUpgrade(false);
                    FinishUpd();
                } else {
                    TimeSpan _timespan = UpgradeFinishTime - mGameTimeManager.Local_Time;
                    float _seconds = (float)_timespan.TotalSeconds;
                    // Same progress formula, using the upgrade time from the current level row.
                    mTimeSlider.sliderValue = (SourceLevelInfo.Time - _seconds) / SourceLevelInfo.Time;
                    mTimeLable.text = HelperTool.IntSecondsToDHString(HelperTool.Ceil(_seconds));
                }
                break;
            case PRODUCE_STATE.Relic_State:
                break;
            case PRODUCE_STATE.Produce_State:
                // The prompt fires once per cycle: when NeedPromptTime passes, the gather title is
                // shown and turned red if the player's matching resource is already at its limit.
                if (HasPrompt) {
                    if (mGameTimeManager.Local_Time >= NeedPromptTime) {
                        HasPrompt = false;
                        ShowHideTitleGather(true);
                        if (mSourceBuildingType == SOURCE_BUILDING_TYPE.Gold) {
                            if (mGameData.Gold >= mGameData.Max_Gold) {
                                SourceCapcityFull();
                            }

                        } else if (mSourceBuildingType == SOURCE_BUILDING_TYPE.Crystal) {
                            if (mGameData.Crystal >= mGameData.Max_Crystal) {
                                SourceCapcityFull();
                            }
                        }
                    }
                } else if(isTitleGatherShow){
                    if (TitleGatherRota != Main_Camera.rotation) {
                        TitleGatherRota = Main_Camera.rotation;
                        TitleGather.rotation = TitleGatherRota;
                    }
                }
                // Collect becomes available once at least one unit is expected; the building
                // manager is told so the action button can switch on.
                if (CanNotGather && mGameTimeManager.Local_Time >= CanGatherTime) {
                    CanNotGather = false;
                    if (mSourceBuildingType == SOURCE_BUILDING_TYPE.Gold) {
                        mBuildingManager.ReflashPlayerAction(new PlayerActionInfo(PlayerAction.CollectGold,1), mUnique);
                    } else if (mSourceBuildingType == SOURCE_BUILDING_TYPE.Crystal) {
                        mBuildingManager.ReflashPlayerAction(new PlayerActionInfo(PlayerAction.CollectCrystal, 1), mUnique);
                    }
                }
                // Runs every frame in Produce_State so an open info panel shows the growing
                // amount.
                UpdateProduceInfo();
                break;
        }
    }

    //更新生产建筑信息
    void UpdateProduceInfo() {
        // Only applies while the info panel is open and this building is the one selected. The
        // counter refreshes the panel on the call where it has reached 3, then restarts at 1, so
        // after the first refresh (on the fourth call) it refreshes every third call.
        if (mUIMain.curUIState == UIMain.UI_State.BuildingInfo_State) {
            if (mBuildingManager.CurBuilding.Building_Unique == mUnique) {
                if (mUpdateNum >= 3) {
                    mUIMain.UpdateProduceInfoPanel(mSourceBuildingType, CalculateProduce(), SourceLevelInfo.MaxProduction);
                    mUpdateNum = 0;
                }
                mUpdateNum++;
            }
        }
    }

#region//血条控制
    void WarBloodUpdate() {
        // After a hit the bar stays fully visible until 2 s pass. Its alpha then falls from 1 to 0
        // over the next second, after which it goes back to the pool and every flag resets.
        // BuildingBeAttacked restarts this timeline on each hit that is not fatal.
        if (isBloodShow) {
            bloodTime += Time.deltaTime;
            if (startGradient) {
                if (bloodTime < 1f) {
                    bloodColor.a = 1f - bloodTime;
                    warBlood.fw_sprite.color = bloodColor;
                    warBlood.bg_sprite.color = bloodColor;
                } else {
                    isBloodShow = false;
                    startGradient = false;
                    bloodTime = 0f;
                    ArmyManager.instance.ReturnWarBlood(warBlood);
                }
            } else if (bloodTime > 2f) {
                startGradient = true;
                bloodTime = 0f;
            }
            // Billboard step; rotation is written only when the camera has turned.
            if (bloodRota != Main_Camera.rotation) {
                bloodRota = Main_Camera.rotation;
                warBlood.tf.rotation = bloodRota;
            }
        }
    }
#endregion

#region//状态转变
    public void ChangeProduceState(PRODUCE_STATE state) {
        // Construct and upgrade finish times are recomputed from UpdStartTime on entry. For an
        // upgrade this reads the current level row, so SourceLevelInfo must already match the
        // level being upgraded.
        switch (state) {
            case PRODUCE_STATE.Desgin_State:
                break;
            case PRODUCE_STATE.Construct_State:
                ConstructFinishTime = mBuildInfo.UpdStartTime.AddSeconds(mBuildItemInfo.Time);
                break;
            case PRODUCE_STATE.Upgrade_State:
                UpgradeFinishTime = mBuildInfo.UpdStartTime.AddSeconds(SourceLevelInfo.Time);
                break;
            case PRODUCE_STATE.Relic_State:
                // Destruction shows the relic once on entry; Relic_State itself does nothing per
                // frame.
                ShowRelic();
                break;
            case PRODUCE_STATE.Produce_State:
                break;
        }
        mProduceState = state;
    }
#endregion

#region//SourceCapcity Show
    public void SignShow(int targetState) {
        if (mCanSignShow) {
            // The previous state (0 to 2) is shifted left two bits and the target added, giving
            // one case per transition. For example, from 1 (title shown) to 2 (full): 4+2 = 6, so
            // the title is tinted red. From 2 to 1: 8+1 = 9, so the full mark clears. From 2 to 0:
            // case 8 hides everything. Combination 10 (2 to 2) changes nothing.
            int num = mSignShowFlag;
            num <<= 2;
            num += targetState;
            switch (num) {
                case 1:
                case 5:
                    mShowHideTitleGather(true);
                    break;
                case 0:
                case 4:
                    mShowHideTitleGather(false);
                    break;
                case 2:
                case 6:
                    mSourceCapcityFull();
                    break;
                case 8:
                    HideTitleForSignShow();
                    break;
                case 9:
                    mSourceCapcityNotFull();
                    break;
            }
        }
        // The target is recorded even while signs are blocked, so ResumeSign can later rebuild the
        // right visuals.
        mSignShowFlag = targetState;
    }

    /// <summary>
    /// Removes the visuals but keeps mSignShowFlag, so ResumeSign can restore them.
    /// </summary>
    void HideSign() {
        mCanSignShow = false;
        switch (mSignShowFlag) {
            case 1:
                mShowHideTitleGather(false);
                break;
            case 2:
                HideTitleForSignShow();
                break;
        }
    }

    void ResumeSign() {
        mCanSignShow = true;
        // For state 2, producers first recreate the gather title, because mSourceCapcityFull only
        // tints a title that is showing. People only need the full message.
        switch (mSignShowFlag) {
            case 1:
                mShowHideTitleGather(true);
                break;
            case 2:
                if (mSourceBuildingType != SOURCE_BUILDING_TYPE.People) {
                    mShowHideTitleGather(true);
                }
                mSourceCapcityFull();
                break;
        }

    }

    void mShowHideTitleGather(bool isShow) {
        // Runs only on a real change, so repeated calls create no duplicate titles and destroy no
        // missing ones.
        if (isTitleGatherShow != isShow) {
            isTitleGatherShow = isShow;
            if (isShow) {
                if (mSourceBuildingType == SOURCE_BUILDING_TYPE.Gold) {
                    TitleGather = HelperTool.InstanceObject(SceneReference.instance.TitleGold).transform;
                    TitleGatherBG = TitleGather.Find("BG").GetComponent<UISprite>();
                } else if (mSourceBuildingType == SOURCE_BUILDING_TYPE.Crystal) {
                    TitleGather = HelperTool.InstanceObject(SceneReference.instance.TitleCrystal).transform;
                    TitleGatherBG = TitleGather.Find("BG").GetComponent<UISprite>();
                }
                // The title is parented to the building at hit-bar height plus a fixed offset, and
                // faces the camera at once.
                TitleGather.name = SelfGO.name;
                TitleGather.parent = SelfTF;
                TitleGather.localPosition = new Vector3(0f, mBuildItemInfo.HPHeight + GameDefine.PRODUCETITLEGATHER_HEIGHT, 0f);
                TitleGatherRota = Main_Camera.rotation;
                TitleGather.rotation = TitleGatherRota;
            } else {
                Destroy(TitleGather.gameObject);
            }
        }
    }

    void mSourceCapcityFull() {

        // People show the borrowed info item with a localized message; other types tint the gather
        // title red, and only if it is showing.
        if (mSourceBuildingType == SOURCE_BUILDING_TYPE.People) {
            ShowHideTitleInfoItem(true);
            mTitleInfoItem.label.text=LanguageConfig.GetText(150014);
        } else if (isTitleGatherShow) {
            TitleGatherBG.color = new Color(1f, 82f / 255f, 82f / 255f,1f);
        }
    }

    void mSourceCapcityNotFull() {
        if (mSourceBuildingType == SOURCE_BUILDING_TYPE.People) {
            ShowHideTitleInfoItem(false);
        } else if (isTitleGatherShow) {
            // Restores the plain white tint that mSourceCapcityFull replaced.
            TitleGatherBG.color = new Color(1f, 1f, 1f, 1f);
        }
    }

    void HideTitleForSignShow() {
        if (mSourceBuildingType == SOURCE_BUILDING_TYPE.People) {
            ShowHideTitleInfoItem(false);
        } else {
            mShowHideTitleGather(false);
        }
    }

    /// <summary>
    /// Routes the plain show and hide requests through SignShow so the sign state stays consistent.
    /// </summary>
    void ShowHideTitleGather(bool isShow) {
        SignShow(isShow ? 1 : 0);
    }

    public void SourceCapcityFull() {
        // People always move to the full state. Other types move only from state 1, so a building
        // whose title is not shown gets no red mark.
        if (mSourceBuildingType == SOURCE_BUILDING_TYPE.People) {
            SignShow(2);
        } else {
            if (mSignShowFlag == 1) {
                SignShow(2);
            }
        }
    }

    public void SourceCapcityNotFull() {
        // People clear to 0, hiding the message; other types return from 2 to 1, keeping the title
        // but dropping the red tint.
        if (mSourceBuildingType == SOURCE_BUILDING_TYPE.People) {
            SignShow(0);
        } else {
            if (mSignShowFlag == 2) {
                SignShow(1);
            }
        }
    }
#endregion

#region//产出数据操作
    int CalculateProduce() {
        // The stored amount plus the rate times the hours since the last collect, truncated and
        // capped. For example, 100 stored at 600 per hour after 30 minutes gives 100+300 = 400,
        // and a cap of 1000 leaves 400. During construction or upgrade only the saved amount is
        // reported, so growth is paused.
        if (mSourceBuildingType <= SOURCE_BUILDING_TYPE.Crystal) {
            switch (mProduceState) {
                case PRODUCE_STATE.Construct_State:
                case PRODUCE_STATE.Upgrade_State:
                    return mBuildInfo.RescStoreNum;
                default:
                    int _curnum = mBuildInfo.RescStoreNum + (int)(SourceLevelInfo.Production * ((mGameTimeManager.Local_Time - mBuildInfo.LastRescOutTime).TotalHours));
                    return _curnum > SourceLevelInfo.MaxProduction ? SourceLevelInfo.MaxProduction : _curnum;
            }
        } else {
            return 0;
        }
    }

    static int SortBuildByCapacity(CIntPair a, CIntPair b) {
        // Puts larger capacities first; equal values are never reported as equal.
        if (a.y < b.y) {
            return 1;
        } else {
            return -1;
        }
    }

    void ReflashProduce() {
        // Before an upgrade, production up to the upgrade start is folded into the saved amount,
        // capped at the production cap. FinishUpd later restarts the clock, so the upgrade time
        // adds nothing.
        if (mSourceBuildingType <= SOURCE_BUILDING_TYPE.Crystal) {
            mBuildInfo.RescStoreNum += (int)(SourceLevelInfo.Production * ((mBuildInfo.UpdStartTime - mBuildInfo.LastRescOutTime).TotalHours));
            if (SourceLevelInfo.MaxProduction < mBuildInfo.RescStoreNum) {
                mBuildInfo.RescStoreNum = SourceLevelInfo.MaxProduction;
            }
        }
    }

    void GatherProduce() {
        // Starts at -1 so other types skip the network send at the end.
        int num = -1;
        if (mSourceBuildingType == SOURCE_BUILDING_TYPE.Gold) {
            num = mBuildInfo.RescStoreNum + (int)(SourceLevelInfo.Production * ((mGameTimeManager.Local_Time - mBuildInfo.LastRescOutTime).TotalHours));
            if (SourceLevelInfo.MaxProduction < num) {
                num = SourceLevelInfo.MaxProduction;
            }
            if (num > 0) {
                // The value returned is kept as what stays in the building, and num minus it is
                // what the player received. For example, if 400 is ready and 100 comes back, the
                // player gets 300 and 100 stays stored.
                mBuildInfo.RescStoreNum = mSceneMain.AddPlayerGold(num);
                num -= mBuildInfo.RescStoreNum;
                mBuildInfo.LastRescOutTime = mGameTimeManager.Local_Time;
                // The collect time moves to now and the prompt time is recomputed from what stayed
                // behind.
                NeedPromptTime = GetNeedPromptTime(mBuildInfo.RescStoreNum, mBuildInfo.LastRescOutTime, SourceLevelInfo);
                if (num > 0) {
                    ShowGatherEffects((byte)CHOP_MONEY_TYPE.Gold, num);
                    Vector3 pos = SelfTF.position;
                    pos.y = mBuildItemInfo.HPHeight+GameDefine.PRODUCESOURCENUM_HEIGHT;
				    GameObject numGo = HelperTool.InstanceObject(mSceneReference.SourceNum, pos);
				    numGo.transform.parent = mSceneReference.Self_TF;
				    numGo.GetComponent<UIPopNum>().SetInfo(1, num);
				    // A fully emptied building disables collect until one unit is expected again.
				    if (mBuildInfo.RescStoreNum == 0) {
					    CanNotGather = true;
					    CanGatherTime = GetCanGatherTime(mBuildInfo.RescStoreNum, mBuildInfo.LastRescOutTime, SourceLevelInfo);
					    mBuildingManager.ReflashPlayerAction(new PlayerActionInfo(PlayerAction.CollectGold, 0), mUnique);
				    }
				    // Task progress counts only what actually moved to the player.
				    mTaskManager.ReflashTask(protocol.EnumTaskCondType.ETCT_RescOutput, 2, num);
                } else {
                    // Nothing fit into the player's stock, so a prompt message is shown instead of
                    // effects.
                    mUIMain.PopPromptMessage(150022);
                }
            }
        } else if (mSourceBuildingType == SOURCE_BUILDING_TYPE.Crystal) {
            num = mBuildInfo.RescStoreNum + (int)(SourceLevelInfo.Production * ((mGameTimeManager.Local_Time - mBuildInfo.LastRescOutTime).TotalHours));
            if (SourceLevelInfo.MaxProduction < num) {
                num = SourceLevelInfo.MaxProduction;
            }
            if (num > 0) {
                mBuildInfo.RescStoreNum = mSceneMain.AddPlayerCrystal(num);
                num -= mBuildInfo.RescStoreNum;
                mBuildInfo.LastRescOutTime = mGameTimeManager.Local_Time;
                NeedPromptTime = GetNeedPromptTime(mBuildInfo.RescStoreNum, mBuildInfo.LastRescOutTime, SourceLevelInfo);
                if (num > 0) {
                    ShowGatherEffects((byte)CHOP_MONEY_TYPE.Crystal, num);
                    Vector3 pos = SelfTF.position;
                    pos.y = mBuildItemInfo.HPHeight+GameDefine.PRODUCESOURCENUM_HEIGHT;
				    GameObject numGo = HelperTool.InstanceObject(mSceneReference.SourceNum, pos);
				    numGo.transform.parent = mSceneReference.Self_TF;
				    numGo.GetComponent<UIPopNum>().SetInfo(2, num);
				    if (mBuildInfo.RescStoreNum == 0) {
					    CanNotGather = true;
					    CanGatherTime = GetCanGatherTime(mBuildInfo.RescStoreNum, mBuildInfo.LastRescOutTime, SourceLevelInfo);
					    mBuildingManager.ReflashPlayerAction(new PlayerActionInfo(PlayerAction.CollectCrystal, 0), mUnique);
				    }
				    mTaskManager.ReflashTask(protocol.EnumTaskCondType.ETCT_RescOutput, 3, num);
                } else {
                    mUIMain.PopPromptMessage(150020);
                }
            }
        }
        // The server gets the amount taken, the amount left and the new collect time as an
        // invariant-culture timestamp with milliseconds.
        if (num > 0) {
            NetBuild.instance.BuildingGather(mUnique, num, mBuildInfo.RescStoreNum, mBuildInfo.LastRescOutTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
        }
    }
#endregion

    void ShowGatherEffects(byte type, int num) {
        // The amount picks one of five effect sizes: up to 300 uses 1, up to 1500 uses 2, up to
        // 5000 uses 3, up to 10000 uses 4, and anything more uses 5. For example, 2000 gold loads
        // "Particles/other_gold_3". Each effect plays its sound 2 units above the building and is
        // destroyed after 3 s.
        int n = 0;
        if (num <= 300) {
            n = 1;
        } else if (num <= 1500) {
            n = 2;
        } else if (num <= 5000) {
            n = 3;
        } else if (num <= 10000) {
            n = 4;
        } else {
            n = 5;
        }
        if (type == 1) {
            GameObject go = HelperTool.NewGameObject("Particles/other_gold_"+n);
            go.transform.position = SelfTF.position + new Vector3(0, 2, 0);
            HelperTool.PlaySound(go.audio);
            Destroy(go, 3f);
        } else if (type == 2) {
            GameObject go = HelperTool.NewGameObject("Particles/other_crystal_" + n);
            go.transform.position = SelfTF.position + new Vector3(0, 2, 0);
            HelperTool.PlaySound(go.audio);
            Destroy(go, 3f);
        } else if (type == 3) {
            GameObject go = HelperTool.NewGameObject("Particles/other_ware_" + n);
            go.transform.position = SelfTF.position + new Vector3(0, 2, 0);
            HelperTool.PlaySound(go.audio);
            Destroy(go, 3f);
        }
    }

    void FinishUpd() {
        // After a build or upgrade, producers start counting from now and recompute their prompt
        // and collect times.
        if (mSourceBuildingType <= SOURCE_BUILDING_TYPE.Crystal) {
            mBuildInfo.LastRescOutTime = mGameTimeManager.Local_Time;
            NeedPromptTime = GetNeedPromptTime(mBuildInfo.RescStoreNum, mBuildInfo.LastRescOutTime, SourceLevelInfo);
            CanGatherTime = GetCanGatherTime(mBuildInfo.RescStoreNum, mBuildInfo.LastRescOutTime, SourceLevelInfo);
        }
    }

    DateTime GetNeedPromptTime(int StoreNum, DateTime LastRescOutTime, BuildingLevelConfig.SourceLevelInfo sli) {
        // The prompt threshold is 1% of the production cap, with integer division. For example, a
        // cap of 5000 gives 50; with 0 stored at 600 per hour the prompt comes 50*3600/600 = 300 s
        // after the last collect. If the threshold is already met, the prompt time is now.
        int leftnum = sli.MaxProduction/100;
        if (leftnum > StoreNum) {
            return LastRescOutTime.AddSeconds((leftnum - StoreNum) * 3600 / sli.Production);
        } else {
            return mGameTimeManager.Local_Time;
        }
    }

    DateTime GetCanGatherTime(int StoreNum, DateTime LastRescOutTime, BuildingLevelConfig.SourceLevelInfo sli) {
        // Collect is available at once if anything is stored. Otherwise it waits for one unit,
        // 3600/rate seconds after the last collect, so 600 per hour gives 6 s.
        if (StoreNum>0) {
            return mGameTimeManager.Local_Time;
        }
        return LastRescOutTime.AddSeconds(3600 / sli.Production);
    }

    void RobSource(float precent) {
        // Remaining loot is kept at the HP share of the starting amount, and anything above that
        // is robbed. With a 1000 start: a hit leaving 70% HP sets the target to 700 and robs 300,
        // and a later hit at 40% robs another 300. Destruction passes 0 and robs the rest. Each
        // robbery is reported to the scene with a flag saying whether this building is not the
        // matching producer.
        if (ResWarStoreGold > 0) {
            int aimnum = (int)((float)WarStoreGold * precent);
            int robnum = ResWarStoreGold - aimnum;
            WarRobGold += robnum;
            mSceneMain.SceneStateRobSource(mUnique, (byte)CHOP_MONEY_TYPE.Gold, robnum, mSourceBuildingType != SOURCE_BUILDING_TYPE.Gold);
            ResWarStoreGold = aimnum;
        }
        if (ResWarStoreCrystal > 0) {
            int aimnum = (int)((float)WarStoreCrystal * precent);
            int robnum = ResWarStoreCrystal - aimnum;
            WarRobCrystal += robnum;
            mSceneMain.SceneStateRobSource(mUnique, (byte)CHOP_MONEY_TYPE.Crystal, robnum, mSourceBuildingType != SOURCE_BUILDING_TYPE.Crystal);
            ResWarStoreCrystal = aimnum;
        }
        if (ResWarStoreMarrow > 0) {
            int aimnum = (int)((float)WarStoreMarrow * precent);
            int robnum = ResWarStoreMarrow - aimnum;
            WarRobMarrow += robnum;
            mSceneMain.SceneStateRobSource(mUnique, 3, robnum, mSourceBuildingType != SOURCE_BUILDING_TYPE.Crystal);
            ResWarStoreMarrow = aimnum;
        }
    }

    public bool UseCashForBuildUpgradeSourceNotEnough() {
        // The shortfall for the upgrade cost is paid with cash. A false result from the payment
        // stops the caller's callback chain, and no shortfall counts as success.
        if (SourceLevelInfo.Gold > 0) {
            int _cash = mSceneMain.GetPlayerGoldBalance(SourceLevelInfo.Gold);
            if (_cash > 0) {
                int _real_cost_cash = 0;//实际不足金额，用来配置祈福节点
                if (!mSceneMain.PayGoldUseCashAuto(_cash,ref _real_cost_cash)) {
                    return false;
                }
            }
        } else if (SourceLevelInfo.Crystal > 0) {
            int _cash = mSceneMain.GetPlayerCrystalBalance(SourceLevelInfo.Crystal);
            if (_cash > 0) {
                int _real_cost_cash = 0;//实际不足金额，用来配置祈福节点
                if (!mSceneMain.PayCrystalUseCashAuto(_cash,ref _real_cost_cash)) {
                    return false;
                }
            }
        }
        return true;
    }

    void ShowHideTitleInfoItem(bool isShow) {
        // Runs only on a real change; the item is taken from the manager and placed above the
        // building, or handed back when hidden.
        if (isTitleInfoItemShow != isShow) {
            isTitleInfoItemShow = isShow;
            if (isShow) {
                mTitleInfoItem = mBuildingManager.GetTitleInfoItem();
                TitleInfoItemRota = Main_Camera.rotation;
                mTitleInfoItem.item.rotation = TitleInfoItemRota;
                mTitleInfoItem.item.parent = SelfTF;
                mTitleInfoItem.item.localPosition = new Vector3(0f, mBuildItemInfo.HPHeight + GameDefine.TITLEINFO_HEIGHT, 0f);
            } else {
                mBuildingManager.RemoveTitleInfoItem(mTitleInfoItem);
            }
        }
    }

    public override void ShowSourceModel(int cur_source) {
        int capcity_percent=0;
        float _precent = 0;
        // For People the value is used directly as the tier index: the old group is hidden and the
        // new one shown.
        if (mSourceBuildingType == SOURCE_BUILDING_TYPE.People) {
            capcity_percent = cur_source;
            ShowHideSourceModel2(PeopleCapcityPercent, false);
            ShowHideSourceModel2(capcity_percent, true);
            PeopleCapcityPercent = capcity_percent;
        } else {
            if (cur_source == 0) {
                capcity_percent = 0;
            } else {

                // For stores the fill share picks a tier: up to 25% is 1, up to 50% is 2, up to
                // 75% is 3, and above that is 4. For example, 600 of 1000 is 60%, giving tier 3.
                // An empty store is tier 0.
                _precent = (float)cur_source * 100f / (float)SourceLevelInfo.Capacity;
                capcity_percent = (int)(_precent / 25f);
                if (_precent <= 25f) {
                    capcity_percent = 1;
                } else if (_precent <= 50f) {
                    capcity_percent = 2;
                } else if (_precent <= 75f) {
                    capcity_percent = 3;
                } else {
                    capcity_percent = 4;
                }

            }
            if (mSourceBuildingType == SOURCE_BUILDING_TYPE.Store_Marrow) {
                // The Marrow model tops out at tier 3.
                capcity_percent = Mathf.Clamp(capcity_percent, 0, 3);
            }
            // Groups are swapped only when the tier changes, hiding the old one before showing the
            // new.
            if (CapcityPercent != capcity_percent) {
                ShowHideSourceModel(CapcityPercent, false);
                ShowHideSourceModel(capcity_percent, true);
                CapcityPercent = capcity_percent;
            }
        }
    }

    void ShowHideSourceModel(int capcity_percent,bool isshow){
        // Tier 0 has no group; tier n uses slot n-1.
        if(capcity_percent==0){
            return;
        }
      List<Transform>  _tfs=  SourceModelList[capcity_percent - 1];
      foreach (Transform _tf in _tfs) {
          _tf.active = isshow;
      }
    }

    void ShowHideSourceModel2(int capcity_percent,bool isshow){
        // People tiers map to slots directly; negative values are ignored.
        if (capcity_percent < 0) {
            return;
        }
        List<Transform> _tfs = SourceModelList[capcity_percent];
        foreach (Transform _tf in _tfs) {
            _tf.gameObject.active = isshow;
        }
    }

    int CalculateGoldCapcity() {
        // Estimates this store's share of the player's gold by spreading it across the qualifying
        // stores, largest capacity first. Each store in turn takes the remaining gold divided by
        // the number of stores left, but never more than its capacity. The loop stops at this
        // building. For example, 5000 gold across capacities 3000, 1000 and 1000 gives 1666, then
        // 1000, then 1000. With no qualifying stores the result is 0.
        switch (mProduceState) {
            case PRODUCE_STATE.Construct_State:
                return 0;
            default:
                List<CntUserBuildInfo> _list_cntbuild = mGameData.GetSourceBuildList();
                List<CIntPair> _list_pair = new List<CIntPair>();
                foreach (CntUserBuildInfo cntbuild in _list_cntbuild) {
                    if (cntbuild.BuildItemID == 4 || cntbuild.BuildItemID == 1) {
                        CIntPair _pair = new CIntPair();
                        BuildingLevelConfig.SourceLevelInfo _sli = BuildingLevelConfig.Source_GetDictInfo(cntbuild.BuildItemID, cntbuild.Level);
                        _pair.x = cntbuild.BuildID;
                        _pair.y = _sli.Capacity;
                        _list_pair.Add(_pair);
                    }
                }
                _list_pair.Sort(SortBuildByCapacity);
                int copy_gold = mGameData.Gold;
                int cnt = _list_pair.Count;
                int result = 0;
                for (int i = 0; i < cnt; i++) {
                    int _aver = copy_gold / (cnt - i);
                    if (_aver > _list_pair[i].y) {
                        copy_gold -= _list_pair[i].y;
                        result = _list_pair[i].y;
                    } else {
                        copy_gold -= _aver;
                        result = _aver;
                    }
                    if (_list_pair[i].x == mUnique) {
                        break;
                    }
                }
                return result;
        }
    }

    int CalculateCrystalCapcity() {
        switch (mProduceState) {
            case PRODUCE_STATE.Construct_State:
                return 0;
            default:
                List<CntUserBuildInfo> _list_cntbuild = mGameData.GetSourceBuildList();
                List<CIntPair> _list_pair = new List<CIntPair>();
                foreach (CntUserBuildInfo cntbuild in _list_cntbuild) {
                    // Stores still under construction are left out of the split.
                    if (cntbuild.State == (byte)USERBUILD_STATE.USERBUILD_STATE_CONSTRUCTING) {
                        continue;
                    }
                    if (cntbuild.BuildItemID == 5 || cntbuild.BuildItemID == 1) {
                        CIntPair _pair = new CIntPair();
                        BuildingLevelConfig.SourceLevelInfo _sli = BuildingLevelConfig.Source_GetDictInfo(cntbuild.BuildItemID, cntbuild.Level);
                        _pair.x = cntbuild.BuildID;
                        _pair.y = _sli.Capacity;
                        _list_pair.Add(_pair);
                    }
                }
                _list_pair.Sort(SortBuildByCapacity);
                int copy_crystal = mGameData.Crystal;
                int cnt = _list_pair.Count;
                int result = 0;
                for (int i = 0; i < cnt; i++) {
                    int _aver = copy_crystal / (cnt - i);
                    if (_aver > _list_pair[i].y) {
                        copy_crystal -= _list_pair[i].y;
                        result = _list_pair[i].y;
                    } else {
                        copy_crystal -= _aver;
                        result = _aver;
                    }
                    if (_list_pair[i].x == mUnique) {
                        break;
                    }
                }
                return result;
        }
    }

    int CalculateMarrowCapcity() {
        switch (mProduceState) {
            case PRODUCE_STATE.Construct_State:
                return 0;
            default:
                List<CntUserBuildInfo> _list_cntbuild = mGameData.GetSourceBuildList();
                List<CIntPair> _list_pair = new List<CIntPair>();
                foreach (CntUserBuildInfo cntbuild in _list_cntbuild) {
                    if (cntbuild.State == (byte)USERBUILD_STATE.USERBUILD_STATE_CONSTRUCTING) {
                        continue;
                    }
                    // Same split as the crystal version over a single build item id, using the
                    // player's Marrow amount.
                    if (cntbuild.BuildItemID == 46) {
                        CIntPair _pair = new CIntPair();
                        BuildingLevelConfig.SourceLevelInfo _sli = BuildingLevelConfig.Source_GetDictInfo(cntbuild.BuildItemID, cntbuild.Level);
                        _pair.x = cntbuild.BuildID;
                        _pair.y = _sli.Capacity;
                        _list_pair.Add(_pair);
                    }
                }
                _list_pair.Sort(SortBuildByCapacity);
                int copy_crystal = mGameData.Marrow;
                int cnt = _list_pair.Count;
                int result = 0;
                for (int i = 0; i < cnt; i++) {
                    int _aver = copy_crystal / (cnt - i);
                    if (_aver > _list_pair[i].y) {
                        copy_crystal -= _list_pair[i].y;
                        result = _list_pair[i].y;
                    } else {
                        copy_crystal -= _aver;
                        result = _aver;
                    }
                    if (_list_pair[i].x == mUnique) {
                        break;
                    }
                }
                return result;
        }
    }

    int CalculatePeopleCapcity() {
        // Returns 0 in every state.
        int result = 0;
        switch (mProduceState) {
            case PRODUCE_STATE.Construct_State:
                return 0;
            default:
                return result;
        }
    }

    public override void PA_Upgrade() {
        // Parameters come from the UI's per-type dictionary and are overwritten in place. Bar 0
        // compares current and next-level HP against the item's maximum, and the later bars depend
        // on the type.
        UIMain.ProduceUpgradeItemParams _paras = mUIMain.mProduceUpgradeParamsDict[mSourceBuildingType];
        _paras.DependCastleLevel = SourceLevelInfo.DependCastleLevel;
        _paras.bt = mBuildItemInfo.BuildingClass;
        _paras.TimeNum = SourceLevelInfo.Time;
        _paras.name = LanguageConfig.GetText(mBuildItemInfo.Name);
        _paras.level = mBuildInfo.Level;
        // Fills the cost sprite type and amount from the level row's gold, crystal and cash costs.
        CalculationConsumeSourceData(ref _paras.sprtype, ref _paras.num, SourceLevelInfo.Gold, SourceLevelInfo.Crystal,SourceLevelInfo.Cash);
        _paras.sbt = mSourceBuildingType;
        // Next-level row used for the preview model, the displayed level and the upgraded bar
        // values.
        BuildingLevelConfig.SourceLevelInfo _nextLevelInfo = BuildingLevelConfig.Source_GetDictInfo(mBuildItemInfo.ID, (byte)(mBuildInfo.Level + 1));
        _paras.previewmodel = _nextLevelInfo.Model;
        _paras.level = _nextLevelInfo.Level;
        UIMain.UpgradeBarParams _bpara;
        _bpara = _paras.barParams[0];
        _bpara.cur = SourceLevelInfo.HP;
        _bpara.max = mBuildItemInfo.MaxHP;
        _bpara.upgradecur = _nextLevelInfo.HP;
        _bpara.upgrademax = _bpara.max;
        switch (mSourceBuildingType) {
            case SOURCE_BUILDING_TYPE.Gold:
                _bpara = _paras.barParams[1];
                _bpara.cur = SourceLevelInfo.Production;
                _bpara.max = mBuildItemInfo.MaxGold;
                _bpara.upgradecur = _nextLevelInfo.Production;
                _bpara.upgrademax = _bpara.max;
                _bpara = _paras.barParams[2];
                _bpara.cur = SourceLevelInfo.MaxProduction;
                _bpara.max = mBuildItemInfo.MaxGoldCapacity;
                _bpara.upgradecur = _nextLevelInfo.MaxProduction;
                _bpara.upgrademax = _bpara.max;
                break;
            case SOURCE_BUILDING_TYPE.Crystal:
                _bpara = _paras.barParams[1];
                _bpara.cur = SourceLevelInfo.Production;
                _bpara.max = mBuildItemInfo.MaxCrystal;
                _bpara.upgradecur = _nextLevelInfo.Production;
                _bpara.upgrademax = _bpara.max;
                _bpara = _paras.barParams[2];
                _bpara.cur = SourceLevelInfo.MaxProduction;
                _bpara.max = mBuildItemInfo.MaxCrystalCapacity;
                _bpara.upgradecur = _nextLevelInfo.MaxProduction;
                _bpara.upgrademax = _bpara.max;
                break;
            case SOURCE_BUILDING_TYPE.Store_Gold:
                _bpara = _paras.barParams[1];
                _bpara.cur = SourceLevelInfo.Capacity;
                _bpara.max = mBuildItemInfo.MaxGoldCapacity;
                _bpara.upgradecur = _nextLevelInfo.Capacity;
                _bpara.upgrademax = _bpara.max;
                break;
            case SOURCE_BUILDING_TYPE.Store_Crystal:
                _bpara = _paras.barParams[1];
                _bpara.cur = SourceLevelInfo.Capacity;
                _bpara.max = mBuildItemInfo.MaxCrystalCapacity;
                _bpara.upgradecur = _nextLevelInfo.Capacity;
                _bpara.upgrademax = _bpara.max;
                break;
            case SOURCE_BUILDING_TYPE.Store_Marrow:
                _bpara = _paras.barParams[1];
                _bpara.cur = SourceLevelInfo.Capacity;
                _bpara.max = BuildingLevelConfig.Source_GetDictInfo(mBuildItemInfo.ID,(byte)mBuildItemInfo.MaxLevel).Capacity;
                _bpara.upgradecur = _nextLevelInfo.Capacity;
                _bpara.upgrademax = _bpara.max;
                break;
            case SOURCE_BUILDING_TYPE.Store_All:
                _bpara = _paras.barParams[1];
                _bpara.cur = SourceLevelInfo.Capacity;
                _bpara.max = mBuildItemInfo.MaxGoldCapacity;
                _bpara.upgradecur = _nextLevelInfo.Capacity;
                _bpara.upgrademax = _bpara.max;
                _bpara = _paras.barParams[2];
                _bpara.cur = SourceLevelInfo.Capacity;
                _bpara.max = mBuildItemInfo.MaxCrystalCapacity;
                _bpara.upgradecur = _nextLevelInfo.Capacity;
                _bpara.upgrademax = _bpara.max;

                // For the combined store, lists each building whose allowed count rises between
                // the current level and the next (skipping id 49) as icon mapped to the increase.
                // The limit tables are indexed by this building's level.
                _paras.BuildDict.Clear();
                Dictionary<int, BuildingLimitConfig.BuildingLimitInfo>.Enumerator _enumer = BuildingLimitConfig.BuildingLimitDict.GetEnumerator();
                while (_enumer.MoveNext()) {
                    BuildingLimitConfig.BuildingLimitInfo _bi=_enumer.Current.Value;
                    if (_bi.ID == 49) {
                        continue;
                    }
                    BuildingLimitConfig.LimitLevelInfo _curLimitLevelInfo = _bi.LimitLevelDict[mBuildInfo.Level];
                    BuildingLimitConfig.LimitLevelInfo _nextLimitLevelInfo = _bi.LimitLevelDict[_nextLevelInfo.Level];
                    if (_nextLimitLevelInfo.Count - _curLimitLevelInfo.Count > 0) {
                        BuildingConfig.BuildingInfo _nextBuildItemInfo = BuildingConfig.GetBuildingInfo(_bi.ID);
                        Debug.Log(_nextBuildItemInfo.Icon);
                        _paras.BuildDict.Add(_nextBuildItemInfo.Icon, _nextLimitLevelInfo.Count - _curLimitLevelInfo.Count);
                    }
                }
                break;
		    case SOURCE_BUILDING_TYPE.People:
			    _bpara = _paras.barParams[1];
                _bpara.cur = SourceLevelInfo.Capacity;
                _bpara.max = mBuildItemInfo.MaxTroopCapacity;
                _bpara.upgradecur = _nextLevelInfo.Capacity;
                _bpara.upgrademax = _bpara.max;
			    break;
        }
        _paras.explaintext = LanguageConfig.GetText(mBuildItemInfo.TextID);
        mUIMain.OpenProduceUpgradePanel(_paras);
    }

    public override void PA_Collect() {
        GatherProduce();
    }

    public override void PA_Info() {
        // Fills the info panel: bar 0 shows HP, producers show the rate and the live amount,
        // stores show their estimated share against capacity, and People show population against
        // its limit.
        UIMain.ProduceInfoItemParams _paras = mUIMain.mProduceInfoParamsDict[mSourceBuildingType];
        _paras.bt = mBuildItemInfo.BuildingClass;
        _paras.name = LanguageConfig.GetText(mBuildItemInfo.Name);
        _paras.previewmodel = SourceLevelInfo.Model;
        _paras.level = mBuildInfo.Level;
        _paras.sbt = mSourceBuildingType;
        UIMain.BarParams _bpara = null;
        _bpara = _paras.barParams[0];
        _bpara.cur = SourceLevelInfo.HP;
        _bpara.max = mBuildItemInfo.MaxHP;
        switch (mSourceBuildingType) {
            case SOURCE_BUILDING_TYPE.Gold:
                _bpara = _paras.barParams[1];
                _bpara.cur = SourceLevelInfo.Production;
                _bpara.max = mBuildItemInfo.MaxGold;
                _bpara = _paras.barParams[2];
                _bpara.cur = CalculateProduce();
                _bpara.max = SourceLevelInfo.MaxProduction;
                break;
            case SOURCE_BUILDING_TYPE.Crystal:
                _bpara = _paras.barParams[1];
                _bpara.cur = SourceLevelInfo.Production;
                _bpara.max = mBuildItemInfo.MaxCrystal;
                _bpara = _paras.barParams[2];
                _bpara.cur = CalculateProduce();
                _bpara.max = SourceLevelInfo.MaxProduction;
                break;
            case SOURCE_BUILDING_TYPE.Store_Gold:
                _bpara = _paras.barParams[1];
                _bpara.cur = CalculateGoldCapcity();
                _bpara.max = SourceLevelInfo.Capacity;
                break;
            case SOURCE_BUILDING_TYPE.Store_Crystal:
                _bpara = _paras.barParams[1];
                _bpara.cur = CalculateCrystalCapcity();
                _bpara.max = SourceLevelInfo.Capacity;
                break;
            case SOURCE_BUILDING_TYPE.Store_Marrow:
                _bpara = _paras.barParams[1];
                _bpara.cur = CalculateMarrowCapcity();
                _bpara.max = SourceLevelInfo.Capacity;
                break;
            case SOURCE_BUILDING_TYPE.Store_All:
                _bpara = _paras.barParams[1];
                _bpara.cur = CalculateGoldCapcity();
                _bpara.max = SourceLevelInfo.Capacity;
                _bpara = _paras.barParams[2];
                _bpara.cur = CalculateCrystalCapcity();
                _bpara.max = SourceLevelInfo.Capacity;
                break;
		    case SOURCE_BUILDING_TYPE.People:
			    _bpara = _paras.barParams[1];
                _bpara.cur = mGameData.People;
                _bpara.max = mGameData.Max_People;
			    break;
        }
        _paras.explaintext = LanguageConfig.GetText(mBuildItemInfo.TextID);
        mUIMain.OpenProduceInfoPanel(_paras);
    }

    public override bool PE_Upgrade() {
        // Checks run in order: castle level, then a cost above the player's storage limit (which
        // could never be paid), then a free builder, then payment.
        byte _curCastleLevel = mGameData.GetHouseBuildInfo().Level;
        if (SourceLevelInfo.DependCastleLevel > _curCastleLevel) {
            List<int> _list = new List<int>();
            _list.Add(SourceLevelInfo.DependCastleLevel);
            mUIMain.PopPromptMessage(150005, _list);
            OnUpgradeCastleLevelNotEnough();
            return false;
        } else {
            if (SourceLevelInfo.Gold > 0) {
                if (SourceLevelInfo.Gold > mGameData.Max_Gold) {
                    mUIMain.PopPromptMessage(150006);
                    OnUpgradeMaxGoldNotEnough();
                    return false;
                }
            } else if (SourceLevelInfo.Crystal > 0) {
                if (SourceLevelInfo.Crystal > mGameData.Max_Crystal) {
                    mUIMain.PopPromptMessage(150006);
                    OnUpgradeMaxCrystalNotEnough();
                    return false;
                }
            }
        }

        // If gold or crystal is short, the cash dialog gets two callbacks: first pay the shortfall
        // with cash, then retry this method. The base upgrade starts only after payment succeeds.
        if (mSceneMain.ConsumeOneBuildierCheck()) {
            bool flag = false;
            if (SourceLevelInfo.Gold > 0) {
                flag = mSceneMain.ConsumePlayerGold(SourceLevelInfo.Gold);
                if (!flag) {
                    List<TNRB_DELEGATE> _list = new List<TNRB_DELEGATE>();
                    _list.Add(UseCashForBuildUpgradeSourceNotEnough);
                    _list.Add(PE_Upgrade);
                    mBuildingManager.ShowUseCash(USECASH_TYPE.GoldNotEnough, mSceneMain.GetPlayerGoldBalance(SourceLevelInfo.Gold),DateTime.MinValue,_list);
                    return false;
                }
            } else if (SourceLevelInfo.Crystal > 0) {
                flag = mSceneMain.ConsumePlayerCrystal(SourceLevelInfo.Crystal);
                if (!flag) {
                    List<TNRB_DELEGATE> _list = new List<TNRB_DELEGATE>();
                    _list.Add(UseCashForBuildUpgradeSourceNotEnough);
                    _list.Add(PE_Upgrade);
                    mBuildingManager.ShowUseCash(USECASH_TYPE.CrystalNotEnough, mSceneMain.GetPlayerCrystalBalance(SourceLevelInfo.Crystal),DateTime.MinValue, _list);
                    return false;
                }
            } else if (SourceLevelInfo.Cash > 0) {
                flag=mSceneMain.ConsumePlayerCashAuto(SourceLevelInfo.Cash);
            }
            if (flag) {
                base.PE_Upgrade();
            }
            return flag;
        } else {
            List<TNRB_DELEGATE> _list = new List<TNRB_DELEGATE>();
            _list.Add(PE_Upgrade);
            // With no free builder, the dialog's only callback retries this method.
            mBuildingManager.ShowUseCash(USECASH_TYPE.BuildQueueNotEnough,0,DateTime.MinValue, _list);
            return false;
        }
    }

    public override void PA_FinishNow() {
        // The remaining time of whichever countdown is running is priced in cash. A positive
        // balance result sends the player to the shop; otherwise a confirm dialog calls
        // BuildingAccelerate.
        DateTime _endTime=new DateTime();
        if (mProduceState == PRODUCE_STATE.Construct_State) {
            _endTime = ConstructFinishTime;
        } else if (mProduceState == PRODUCE_STATE.Upgrade_State) {
            _endTime = UpgradeFinishTime;
        }
        int _cash = SceneMain.EC_TIME_NEED_CASH((_endTime - mGameTimeManager.Local_Time).TotalSeconds);
        if (mSceneMain.GetPlayerCashBalance(_cash) > 0) {
            mUIMain.ShowUCForGoToShop();
        } else {
            List<TNRB_DELEGATE> _list = new List<TNRB_DELEGATE>();
            _list.Add(BuildingAccelerate);
            mBuildingManager.ShowUseCash(USECASH_TYPE.BuildUCAcc, _cash,DateTime.MinValue, _list);
        }
    }

    public override void BuildingBeAttacked(int damage, int akType) {
        if (isAlive) {
            // Damage is scaled by the table factor for this attack type against the building's
            // defense type and truncated to int.
            HP -= (int)(damage * AttributeTableConfig.GetParameter(akType,mBuildItemInfo.DSType));
            if (HP <= 0) {//建筑物状态变为遗迹
				// On destruction the bar goes back to the pool, HP is clamped to 0, all remaining
				// loot is robbed and the relic state begins.
				if(isBloodShow){
					ArmyManager.instance.ReturnWarBlood(warBlood);
					isBloodShow=false;
				}
                isAlive = false;
                HP=0;
                RobSource(0f);
                ChangeProduceState(PRODUCE_STATE.Relic_State);
            } else {
				// A hit on a visible bar restarts its full-visibility period and cancels any fade.
				if(isBloodShow){
					startGradient=false;
					bloodTime=0f;
					bloodColor.a=1f;
					warBlood.fw_sprite.color=bloodColor;
					warBlood.bg_sprite.color=bloodColor;
				}else{
					// First hit: a pooled bar is placed at hit-bar height and its background and
					// fill widths are sized from HPLength, with the fill 10 units narrower.
					isBloodShow=true;
					warBlood=ArmyManager.instance.GetWarBlood();
					warBlood.tf.parent=SelfTF;
					warBlood.tf.localPosition =new Vector3(0,mBuildItemInfo.HPHeight,0);
					warBlood.blood_silder.fullSize=new Vector2(mBuildItemInfo.HPLength-10,warBlood.blood_silder.fullSize.y);
					Vector3 _scale=warBlood.bg_tf.localScale;
					_scale.x=mBuildItemInfo.HPLength;
					warBlood.bg_tf.localScale=_scale;
					_scale=warBlood.fw_tf.localScale;
					_scale.x=mBuildItemInfo.HPLength-10;
					warBlood.fw_tf.localScale=_scale;

					bloodRota=Main_Camera.rotation;
					warBlood.tf.rotation=bloodRota;
					warBlood.blood_tf.localPosition =new Vector3((-mBuildItemInfo.HPLength) / 200f,0,0);
				}
				// The HP share drives both the slider and how much loot remains.
				float _percent =(float)HP/(float)SourceLevelInfo.HP;
				warBlood.blood_silder.sliderValue=_percent;
                RobSource(_percent);
            }
        }
    }

    protected override void BuildingStartUpgrade() {
        // The base call runs first; ReflashProduce then folds production up to UpdStartTime into
        // storage before the state flips to upgrade.
        base.BuildingStartUpgrade();
        ReflashProduce();
        ChangeProduceState(PRODUCE_STATE.Upgrade_State);
        // Schedules a push notice for the upgrade end, naming the next level.
        SceneMain.CreatePush(PUSH_TYPE.BuildUpgradeFinish_Type, mUnique, SourceLevelInfo.Time,mBuildInfo.Level+1,LanguageConfig.GetText(mBuildItemInfo.Name));
        mBuildingManager.GetPlayBuildAudioSource(SelfTF.position, "building_start");
        // Signs hide, and the prompt cycle and sign state reset, so prompts start fresh after the
        // upgrade.
        HideSign();
        HasPrompt = true;
        mSignShowFlag = 0;
    }

    public override void BuildingEndUpgrade(bool isAcc) {
        // The level is raised before the task update and config lookup, so both see the new level.
        mBuildInfo.Level++;
        mTaskManager.ReflashTask(protocol.EnumTaskCondType.ETCT_BuildLevel, mBuildInfo.BuildItemID, mBuildInfo.Level);
        mBuildInfo.State = (byte)(USERBUILD_STATE.USERBUILD_STATE_NORMAL);
        BuildingLevelConfig.SourceLevelInfo _sli = BuildingLevelConfig.Source_GetDictInfo(mBuildItemInfo.ID, mBuildInfo.Level);
        if (mSourceBuildingType <= SOURCE_BUILDING_TYPE.Crystal) {
            mBuildInfo.LastRescOutTime = mGameTimeManager.Local_Time;

        } else {
            switch (mSourceBuildingType) {
                case SOURCE_BUILDING_TYPE.Store_Gold:
                    int _oldmax_gold=mGameData.Max_Gold;
                    // Storage limits grow by the capacity difference between the new row and the
                    // still-current old row. For example, going from 5000 to 8000 raises Max_Gold
                    // by 3000. The old and new limits are then reported to the manager.
                    mGameData.Max_Gold +=_sli.Capacity-SourceLevelInfo.Capacity;
                    mUIMain.SetMainMaxGoldNum();
                    mBuildingManager.SourceMaxCapcityChange((int)CHOP_MONEY_TYPE.Gold, _oldmax_gold, GameData.instance.Max_Gold);
                    break;
                case SOURCE_BUILDING_TYPE.Store_Crystal:
                    int _oldmax_crystal = mGameData.Max_Crystal;
                    mGameData.Max_Crystal +=_sli.Capacity-SourceLevelInfo.Capacity;
                    mUIMain.SetMainMaxCrystalNum();
                    mBuildingManager.SourceMaxCapcityChange((int)CHOP_MONEY_TYPE.Crystal, _oldmax_crystal, GameData.instance.Max_Crystal);
                    break;
                case SOURCE_BUILDING_TYPE.Store_Marrow:
                    int _oldmax_marrow = mGameData.Max_Marrow;
                    mGameData.Max_Marrow += _sli.Capacity - SourceLevelInfo.Capacity;
                    mUIMain.SetMainMaxMarrowNum();
                    mBuildingManager.SourceMaxCapcityChange((int)CHOP_MONEY_TYPE.Marrow, _oldmax_marrow, GameData.instance.Max_Marrow);
                    break;
			    case SOURCE_BUILDING_TYPE.People:
				    int _oldmax=mGameData.Max_People;
				    mGameData.Max_People+=_sli.Capacity-SourceLevelInfo.Capacity;
				    mBuildingManager.ReflashForMaxPeople();
                    mBuildingManager.SourceMaxCapcityChange((int)CHOP_MONEY_TYPE.Troop, _oldmax, GameData.instance.Max_People);
				    break;
                case SOURCE_BUILDING_TYPE.Store_All:
                    //金库满级则需要打分
                    if(mBuildInfo.Level==3){
                        mSceneMain.LaunchAppScore();
                    }
                    break;
            }
        }

        // The new row is stored only after the deltas above have read the old one.
        SourceLevelInfo = _sli;
        base.BuildingEndUpgrade(isAcc);
        // Model groups are rebuilt, which hides all store tiers and resets the shown tier, and the
        // manager is then told storage changed.
        ProduceCompentInit();
        if (mSourceBuildingType == SOURCE_BUILDING_TYPE.Store_Crystal) {
            mBuildingManager.PlayerCrystalSourceStorageChange();
        } else if (mSourceBuildingType == SOURCE_BUILDING_TYPE.Store_Gold) {
            mBuildingManager.PlayerGoldSourceStorageChange();
        } else if (mSourceBuildingType == SOURCE_BUILDING_TYPE.People) {
            mBuildingManager.PlayerPeopleSourceStorageChange();
        } else if (mSourceBuildingType == SOURCE_BUILDING_TYPE.Store_Marrow) {
            mBuildingManager.PlayerMarrowSourceStorageChange();
        }
    }

    public override void BuildingStartConstruct() {
        base.BuildingStartConstruct();
        // Countdown state is set after the base call, since the finish time is read from the build
        // info's start time.
        ChangeProduceState(PRODUCE_STATE.Construct_State);
        mBuildingManager.GetPlayBuildAudioSource(SelfTF.position,"building_start");
    }

    public override void BuildingEndConstruct(bool isAcc) {
        // A new building is level 1; producers start empty and count from now, and stores add
        // their full capacity to the player's limits.
        mBuildInfo.Level = 1;
        mTaskManager.ReflashTask(protocol.EnumTaskCondType.ETCT_BuildLevel, mBuildInfo.BuildItemID, mBuildInfo.Level);
        SourceLevelInfo = BuildingLevelConfig.Source_GetDictInfo(mBuildItemInfo.ID, mBuildInfo.Level);
        mBuildInfo.State = (byte)(USERBUILD_STATE.USERBUILD_STATE_NORMAL);
        if (mSourceBuildingType <= SOURCE_BUILDING_TYPE.Crystal) {
            mBuildInfo.RescStoreNum = 0;
            mBuildInfo.LastRescOutTime = mGameTimeManager.Local_Time;

        } else {
            switch (mSourceBuildingType) {
                case SOURCE_BUILDING_TYPE.Store_Gold:
                    int _oldmax_gold = mGameData.Max_Gold;
                    mGameData.Max_Gold += SourceLevelInfo.Capacity;
                    mUIMain.SetMainMaxGoldNum();
                    mBuildingManager.SourceMaxCapcityChange((int)CHOP_MONEY_TYPE.Gold, _oldmax_gold, mGameData.Max_Gold);
                    break;
                case SOURCE_BUILDING_TYPE.Store_Crystal:
                    int _oldmax_crystal = mGameData.Max_Crystal;
                    mGameData.Max_Crystal += SourceLevelInfo.Capacity;
                    mUIMain.SetMainMaxCrystalNum();
                    mBuildingManager.SourceMaxCapcityChange((int)CHOP_MONEY_TYPE.Crystal, _oldmax_crystal, mGameData.Max_Crystal);
                    break;
                case SOURCE_BUILDING_TYPE.Store_Marrow:
                    int _oldmax_marrow = mGameData.Max_Marrow;
                    mGameData.Max_Marrow += SourceLevelInfo.Capacity;
                    mUIMain.SetMainMaxMarrowNum();
                    mBuildingManager.SourceMaxCapcityChange((int)CHOP_MONEY_TYPE.Marrow, _oldmax_marrow, mGameData.Max_Marrow);
                    break;
			    case SOURCE_BUILDING_TYPE.People:
				    int _oldmax=mGameData.Max_People;
				    mGameData.Max_People+=SourceLevelInfo.Capacity;
				    mBuildingManager.ReflashForMaxPeople();
                    mBuildingManager.SourceMaxCapcityChange((int)CHOP_MONEY_TYPE.Troop, _oldmax, mGameData.Max_People);
				    break;
            }
        }
        // The base call runs after the limits are raised, and the model groups are rebuilt
        // afterward.
        base.BuildingEndConstruct(isAcc);
        ProduceCompentInit();
        if (mSourceBuildingType == SOURCE_BUILDING_TYPE.Store_Crystal) {
            mBuildingManager.PlayerCrystalSourceStorageChange();
        } else if (mSourceBuildingType == SOURCE_BUILDING_TYPE.Store_Gold) {
            mBuildingManager.PlayerGoldSourceStorageChange();
        } else if (mSourceBuildingType == SOURCE_BUILDING_TYPE.People) {
            mBuildingManager.PlayerPeopleSourceStorageChange();
        } else if (mSourceBuildingType == SOURCE_BUILDING_TYPE.Store_Marrow) {
            mBuildingManager.PlayerMarrowSourceStorageChange();
        }
    }

    public override void CancelBuildingConstruct() {
        base.CancelBuildingConstruct();
    }

    public override void CancelBuildingUpgrade() {
        if (SourceLevelInfo.Gold > 0) {
            // Half the upgrade cost is refunded, rounded down (1001 gives 500). A positive return
            // from adding it shows a prompt message, and the manager records the cancel with the
            // refund.
            int canback = SourceLevelInfo.Gold / 2;
            if(mSceneMain.AddPlayerGold(canback)>0){
                mUIMain.PopPromptMessage(150022);

            }
            mBuildingManager.CancelBuilding(mUnique, mGameTimeManager.Local_Time, protocol.EnumMoneyType.EMT_Gold, canback);
        } else if (SourceLevelInfo.Crystal > 0) {
            int canback = SourceLevelInfo.Crystal / 2;
            if(mSceneMain.AddPlayerCrystal(canback)>0){
                mUIMain.PopPromptMessage(150020);
            }
            mBuildingManager.CancelBuilding(mUnique, mGameTimeManager.Local_Time, protocol.EnumMoneyType.EMT_Crystal, canback);
        }
        // Producers restart counting from now, so the cancelled upgrade period produces nothing.
        if (mSourceBuildingType <= SOURCE_BUILDING_TYPE.Crystal) {
            mBuildInfo.LastRescOutTime = mGameTimeManager.Local_Time;
        }
        base.CancelBuildingUpgrade();
    }

    public override void BuildingDestroy() {
        base.BuildingDestroy();
    }

    public override void PA_Cancel() {
        // Opens a confirm box whose message depends on whether construction or an upgrade is
        // running; confirming goes through the manager.
        base.PA_Cancel();
        if (mProduceState == PRODUCE_STATE.Construct_State) {
            mUIMain.OpenBuildCancelBoxPanel(LanguageConfig.GetText(140208), LanguageConfig.GetText(131001), mBuildingManager.ExecuteCancel, null);
        } else if(mProduceState== PRODUCE_STATE.Upgrade_State) {
            mUIMain.OpenBuildCancelBoxPanel(LanguageConfig.GetText(140208), LanguageConfig.GetText(131002), mBuildingManager.ExecuteCancel, null);
        }
    }

    public override bool PE_Cancel() {
        if (mProduceState == PRODUCE_STATE.Construct_State) {
            CancelBuildingConstruct();
        } else if (mProduceState == PRODUCE_STATE.Upgrade_State) {
            CancelBuildingUpgrade();
            if (mSourceBuildingType <= SOURCE_BUILDING_TYPE.Crystal) {
                ChangeProduceState(PRODUCE_STATE.Produce_State);
            } else {
                ChangeProduceState(PRODUCE_STATE.Normal_State);
            }
        }
        return true;
    }

    public override List<PlayerActionInfo> GetBuildingPlayerActions() {
        List<PlayerActionInfo> _list = new List<PlayerActionInfo>();
        // Info is always offered. While a countdown runs, only cancel and finish-now (priced from
        // the time left) are added.
        _list.Add(new PlayerActionInfo(PlayerAction.Info));
        if (mProduceState == PRODUCE_STATE.Construct_State) {
            _list.Add(new PlayerActionInfo(PlayerAction.Cancel));
            _list.Add(new PlayerActionInfo(PlayerAction.FinishNow, SceneMain.EC_TIME_NEED_CASH((ConstructFinishTime - mGameTimeManager.Local_Time).TotalSeconds), 3));
        } else if (mProduceState == PRODUCE_STATE.Upgrade_State) {
            _list.Add(new PlayerActionInfo(PlayerAction.Cancel));
            _list.Add(new PlayerActionInfo(PlayerAction.FinishNow, SceneMain.EC_TIME_NEED_CASH((UpgradeFinishTime - mGameTimeManager.Local_Time).TotalSeconds), 3));
        } else {
            if (mSourceBuildingType == SOURCE_BUILDING_TYPE.Store_All&&!mUIMain.isNewbieGuide) {
                _list.Add(new PlayerActionInfo(PlayerAction.Notify));
            }
            // Upgrade is offered below the item's max level, with the current row's costs. Collect
            // carries 0 while CanNotGather is set and 1 otherwise.
            if (mBuildInfo.Level < mBuildItemInfo.MaxLevel) {
                _list.Add(new PlayerActionInfo(PlayerAction.Upgrade, SourceLevelInfo.Gold, SourceLevelInfo.Crystal, SourceLevelInfo.Cash));
            }
            if (mSourceBuildingType == SOURCE_BUILDING_TYPE.Gold) {
                _list.Add(new PlayerActionInfo(PlayerAction.CollectGold, CanNotGather ? 0 : 1));
            } else if (mSourceBuildingType == SOURCE_BUILDING_TYPE.Crystal) {
                _list.Add(new PlayerActionInfo(PlayerAction.CollectCrystal, CanNotGather ? 0 : 1));
            }
        }
        return _list;
    }

    protected override void ShowRelic() {
        base.ShowRelic();
    }

    public override bool AcceptClick() {
        // A click gathers only while the prompt title is up (HasPrompt false) and the player is
        // below the resource limit. The prompt cycle then restarts and true is returned to mark
        // the click as used.
        if (mProduceState == PRODUCE_STATE.Produce_State) {
            if (mSourceBuildingType == SOURCE_BUILDING_TYPE.Gold) {
                if (!HasPrompt&&mGameData.Gold<mGameData.Max_Gold) {
                    GatherProduce();
                    HasPrompt=true;
                    ShowHideTitleGather(false);
                    return true;
                }
            } else if (mSourceBuildingType == SOURCE_BUILDING_TYPE.Crystal) {
                if (!HasPrompt&&mGameData.Crystal<mGameData.Max_Crystal) {
                    GatherProduce();
                    HasPrompt=true;
                    ShowHideTitleGather(false);
                    return true;
                }
            }
        }
        return false;
    }

    public override bool BuildingAccelerate() {
        // If the base speed-up succeeds, the same ending steps as the timed path run: set the next
        // state, end the build or upgrade, then restart the produce clock.
        if (base.BuildingAccelerate()) {
            if (mProduceState == PRODUCE_STATE.Construct_State) {
                if (mSourceBuildingType <= SOURCE_BUILDING_TYPE.Crystal) {
                    ChangeProduceState(PRODUCE_STATE.Produce_State);
                } else {
                    ChangeProduceState(PRODUCE_STATE.Normal_State);
                }
                BuildingEndConstruct(true);
                FinishUpd();
            } else if (mProduceState == PRODUCE_STATE.Upgrade_State) {
                if (mSourceBuildingType <= SOURCE_BUILDING_TYPE.Crystal) {
                    ChangeProduceState(PRODUCE_STATE.Produce_State);
                } else {
                    ChangeProduceState(PRODUCE_STATE.Normal_State);
                }
                BuildingEndUpgrade(true);
                FinishUpd();
            }
            return true;
        }
        return false;
    }

    public override void StartCurSelectOperate() {
        // Signs hide before the base selection work and come back after it ends.
        HideSign();
        base.StartCurSelectOperate();
    }
    public override void OverCurSelectOperate() {
        base.OverCurSelectOperate();
        ResumeSign();
    }

    public override void PA_UpdateText() {
        base.PA_UpdateText();
        // Refreshes the People full message text while it is shown and signs are allowed.
        if (isTitleInfoItemShow&&mCanSignShow&&mSourceBuildingType == SOURCE_BUILDING_TYPE.People) {
            if (mGameData.People >= mGameData.Max_People) {
                mTitleInfoItem.label.text = LanguageConfig.GetText(150014);
            }
        }
    }

    public override void ShowPublicNotify() {
        mUIMain.OpenNoticePanel();
    }
}
