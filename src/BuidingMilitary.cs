/*
 * Runs a military building that trains troops, practises magic, or researches troop and magic
 * levels; its building type picks which. Start chooses an init path from the scene state. In the
 * normal scene it restores any saved training queue, practice queue or running research from
 * GameData, rebuilds the finish times, and shows the progress item and title label. Update then
 * drives a per-building state machine: a queued unit completes once its finish time passes and
 * storage has room, and a research raises a level once its time is reached. A building upgrade
 * pauses the work through byte flags and later resumes it by moving the finish times forward by
 * the paused span. Player actions queue, cancel or buy out work with cash, and each change is sent
 * over NetTroop or NetMagic and written to GameData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Extends BuildingBase and overrides its upgrade, construct, cancel, accelerate, selection and
/// player-action hooks. The training and practice flags below use 0 for idle, 1 for stopped because
/// population or magic storage is full, 2 for paused by a building upgrade and 3 for running. The
/// research flags use only 0, 2 and 3. Visit scenes set every flag to 10.
/// </summary>
public class BuidingMilitary : BuildingBase
{
    /// <summary>
    /// Per-building state read by MilitaryStateUpdate. Normal, Construct, Upgrade and Repair do
    /// work each frame. War does work only in FixedUpdate, where it drives the health bar. Relic is
    /// entered when HP reaches zero.
    /// </summary>
    public enum MILITARY_STATE
    {
        Empty_State,

        Normal_State,
        Desgin_State,
        Construct_State,
        Upgrade_State,
        Repair_State,
        War_State,
        Relic_State,
    }

    /// <summary>
    /// Written only through ChangeMilitaryState, which also sets the construct or upgrade finish
    /// time on entry.
    /// </summary>
    private MILITARY_STATE mMilitaryState;

    /// <summary>
    /// Set once in Inits from mBuildItemInfo.BuildingType. Almost every switch in this class
    /// branches on it to choose between training, practice and research behaviour.
    /// </summary>
    private MILITARY_BUILDING_TYPE mMilitaryBuildingType;
    /// <summary>
    /// Config row for the current level. While designing, and for a building still under
    /// construction in non-normal scenes, it is the level 1 row instead. Its Time is the length of
    /// the upgrade out of this level, Queuelength is the queue capacity, HP is the battle health,
    /// and ids above ArmsType are refused as locked.
    /// </summary>
    private BuildingLevelConfig.MilitaryLevelInfo MilitaryLevelInfo;

    #region 曹操点功能公用参数

    /// <summary>
    /// Progress item (icon, countdown text and slider) borrowed from BuildingManager while a troop
    /// trains or is researched, and handed back when hidden. The rotation field caches the last
    /// rotation copied from ck, so the item's transform is written only when that rotation changes.
    /// </summary>
    private TUSoilderItem mTUSoilderItem;
    private Quaternion TUSoilderItemRota;
    private bool isTUSoilderItemShow = false;       //该属性只会在游戏中设置

    /// <summary>
    /// Magic counterpart of the troop progress item, shown while magic is practised or researched.
    /// It follows the same borrow, rotate and hand-back rules.
    /// </summary>
    private TUMagicItem mTUMagicItem;
    private Quaternion TUMagicItemRota;
    private bool isTUMagicItemShow = false;       //该属性只会在游戏中设置

    /// <summary>
    /// Title label above the building that shows idle or stopped text. It is fetched from the
    /// manager when shown and set to null when returned.
    /// </summary>
    private TitleInfoItem mTitleInfoItem;
    private Quaternion TitleInfoItemRota;
    private bool isTitleInfoItemShow = false;       //该属性只会在游戏中设置

    #endregion

    /// <summary>
    /// Training particles and door animation. They are looked up only for TrainTroops buildings,
    /// and the door helpers that use them are reached only from training code.
    /// </summary>
    private ParticleSystem TrainPS;
    private Animation OpenCloseDoorAnim;
    
    /// <summary>
    /// Health bar borrowed from ArmyManager on the first hit that leaves HP above zero. isBloodShow
    /// records that this building holds the bar. bloodTime counts seconds since the last hit, or
    /// since fading began, and startGradient marks the fading phase.
    /// </summary>
    private ArmyManager.WARBLOOD warBlood;
    private bool isBloodShow = false;        //是否掉血
    private bool startGradient = false;
    private float bloodTime;
    private Quaternion bloodRota;
    private Color bloodColor = new Color(1f, 1f, 1f, 1f);

    /// <summary>
    /// Sound object created under this building. Its audio plays when a trained unit is delivered
    /// and when the whole queue is bought out with cash.
    /// </summary>
    private GameObject soldier_ok;

    #region 创建士兵参数

    /// <summary>
    /// Training record kept in GameData.BuildTrainInfoDict under mUnique. TrainInfoList is the
    /// queue, whose head entry holds the unit counting down, and TrnStartTime is when that unit
    /// started.
    /// </summary>
    dataprotocol.CntUserTrainBuildInfo mTrainInfo;
    /// <summary>
    /// Moment the head unit completes. After each delivery it moves forward by one unit's create
    /// time, counted from the previous finish rather than from now. This lets time spent away be
    /// caught up over the following frames.
    /// </summary>
    private DateTime curFinishTrainTime;
    /// <summary>
    /// Debounce for the population-full push notice. Queueing a unit sets the flag and stamps the
    /// real time, and CalculateTrainFinishTime acts once 0.3 s pass without another stamp.
    /// </summary>
    private bool CalculateTrainFlag = false;
    private float CalculateTrainTime;
    private int curCreateTime;      //当前士兵的训练时间

    private int curNeedPeople;      //当前士兵所需人口

    /// <summary>
    /// Seconds of queued work, not counting the unit that is counting down: (head count − 1) × the
    /// head's time, plus count × time for each later entry. For 3 units at 10 s followed by 2 at 20
    /// s this is 2×10 + 2×20 = 60. The total shown to the player adds the seconds left on the
    /// current unit.
    /// </summary>
    private int CreatTotalTime;

    /// <summary>
    /// Queue capacity measured in population units, not in entries, taken from the level config's
    /// Queuelength.
    /// </summary>
    private short TrainQueueLength;

    /// <summary>
    /// Usually changed through ChangeTrainSoilderFlag, so the title label follows it. The upgrade
    /// branch of NormalMilitaryInit and VisitMilitaryInit assign it directly, which leaves the
    /// label untouched.
    /// </summary>
    private byte CreateSoilderFlag;

    #endregion

    #region 研究士兵参数

    /// <summary>
    /// Troop research state: 0, 2 or 3. Only one troop or magic research runs at a time, because
    /// ResearchOneSoilder and ResearchOneMagic refuse while either research flag is non-zero.
    /// </summary>
    private byte ResearchSoilderFlag;

    /// <summary>
    /// GameData troop entry whose research is in progress. Finishing, hurrying and cancelling all
    /// change its Level and State through this field.
    /// </summary>
    dataprotocol.CntUserTroopInfo mResearchInfo;
    private int mResearchNeedTime;
    /// <summary>
    /// Maps each troop id to the highest level a troop may have when its research starts at this
    /// building level. It is reloaded whenever the building level is set or restored.
    /// </summary>
    private Dictionary<int, int> SoilderUpgradeInfo;

    private DateTime curFinishResearchTime;

    #endregion

    /// <summary>
    /// False while the building is selected. The Change*Flag methods still store the new flag then,
    /// but leave the title label alone, and ResumeSign redraws the label from mSignShowFlag
    /// afterwards.
    /// </summary>
    private bool mCanSignShow;
    /// <summary>
    /// Copy of whichever work flag changed last, or 10 in visit scenes. It is read by the hide and
    /// resume sign methods.
    /// </summary>
    private int mSignShowFlag;

    #region 练功房参数

    /// <summary>
    /// Practice queue record kept in GameData.BuildPracticeInfoDict. It works like mTrainInfo, but
    /// against magic storage and gold.
    /// </summary>
    dataprotocol.CntUserPracticeBuildInfo mPracticeInfo;
    private DateTime curFinishPracticeTime;
    private bool CalculatePracticeFlag = false;
    private float CalculatePracticeTime;
    private int curCreateMagicTime;      //当前魔将的练功时间

    private int curNeedMagic;      //当前魔将所需
    /// <summary>
    /// Same rule as CreatTotalTime, applied to the practice queue.
    /// </summary>
    private int CreatMagicTotalTime;
    /// <summary>
    /// Practice capacity in magic units. When construction or an upgrade finishes, it is also
    /// written to GameData.Max_Magics.
    /// </summary>
    private short PracticeQueueLength;
    private byte CreateMagicFlag;

    #endregion

    #region 研究魔将参数

    /// <summary>
    /// Magic research state, using the same 0, 2 and 3 values as the troop research flag.
    /// </summary>
    private byte ResearchMagicFlag;

    dataprotocol.CntUserMagicInfo mResearchMagicInfo;
    private int mResearchMagicNeedTime;
    /// <summary>
    /// Maps each magic id to the highest level a magic may have when its research starts at this
    /// building level.
    /// </summary>
    private Dictionary<int, int> MagicUpgradeInfo;

    private DateTime curFinishResearchMagicTime;

    #endregion

    void Start()
    {
        Inits();
    }

    void Inits()
    {
        // Base setup runs first. The military type is then read from mBuildItemInfo before
        // SceneBuildInit, because SceneBuildInit and every init after it branch on that type.
        Init();

        mMilitaryBuildingType = (MILITARY_BUILDING_TYPE)mBuildItemInfo.BuildingType;

        SceneBuildInit();
    }

    /// <summary>
    /// Each scene state pairs a base init with a military init. Replays share the war path, and
    /// only the normal scene looks up the barracks parts and restores queues. Scene states not
    /// listed get neither, but BuildingBehaviourInit runs after the switch in every case.
    /// </summary>
    private void SceneBuildInit()
    {
        switch (SceneMain.instance.SceneState)
        {
            case SceneMain.SCENE_STATE.Normal_State:
                NormalBuildInit();
                MilitaryCompentInit();
                NormalMilitaryInit();
                break;
            case SceneMain.SCENE_STATE.War_State:
                WarBuildInit();
                WarMilitaryInit();
                break;
            case SceneMain.SCENE_STATE.Visit_State:
                VisitBuildInit();
                VisitMilitaryInit();
                break;
            case SceneMain.SCENE_STATE.Replay_State:
                WarBuildInit();
                WarMilitaryInit();
                break;
            case SceneMain.SCENE_STATE.Pass_State:
                PassBuildInit();
                PassMilitaryInit();
                break;
            case SceneMain.SCENE_STATE.Defense_State:
                DefenseBuildInit();
                DefenseMilitaryInit();
                break;
        }
        BuildingBehaviourInit();
    }

    /// <summary>
    /// Only barracks need scene parts: the particle system under LevelModel, the door animation
    /// under Model, and a sound object. BuildingEndConstruct and BuildingEndUpgrade run this again
    /// after the base class has finished its own work.
    /// </summary>
    private void MilitaryCompentInit()
    {
        switch (mMilitaryBuildingType)
        {
            case MILITARY_BUILDING_TYPE.TrainTroops:

                TrainPS = LevelModel.Find("train_troop").GetComponent<ParticleSystem>();
                // Particles stay off until TrainOpenTheDoor turns them on.
                TrainPS.gameObject.active = false;
                OpenCloseDoorAnim = Model.transform.Find("fbx_barracks_door").animation;

                soldier_ok = HelperTool.NewGameObject("Sound/gameobject/soldier_ok");
                soldier_ok.transform.parent = this.transform;

                break;
            case MILITARY_BUILDING_TYPE.AdvanceSkill:
                break;
            case MILITARY_BUILDING_TYPE.Research:
                break;
        }
    }

    /// <summary>
    /// Rebuilds runtime state from the saved building State: 1 leads to Normal, 2 to construction,
    /// 3 to upgrading. Signs are re-enabled first because the flag changes below may draw the title
    /// label. A design preview loads only the level 1 config and returns.
    /// </summary>
    private void NormalMilitaryInit()
    {
        mCanSignShow = true;
        mSignShowFlag = 0;

        if (mIsDesgin)
        {
            MilitaryLevelInfo = BuildingLevelConfig.Military_GetDictInfo(mID, 1);
            return;
        }
        switch (mBuildInfo.State)
        {
            case 1:
                ChangeMilitaryState(MILITARY_STATE.Normal_State);
                MilitaryLevelInfo = BuildingLevelConfig.Military_GetDictInfo(mID, mBuildInfo.Level);
                switch (mMilitaryBuildingType)
                {
                    case MILITARY_BUILDING_TYPE.TrainTroops:
                        
                        // A saved non-empty queue restarts from its head: finish = TrnStartTime +
                        // the head troop's create time at its current level. For example, a start
                        // of 10:00:00 with a 45 s unit gives 10:00:45. If that moment has passed,
                        // the first Update delivers the unit at once, or stops the queue if
                        // population is full.
                        TrainQueueLength = MilitaryLevelInfo.Queuelength;
                        if (GameData.instance.BuildTrainInfoDict.ContainsKey(mUnique))
                        {
                            mTrainInfo = GameData.instance.BuildTrainInfoDict[this.mUnique];
                            if (mTrainInfo.TrainInfoList.Count > 0)
                            {
                                TroopDescribeInfo soilderteminfo = TroopDescribeConfig.GetInfo(mTrainInfo.TrainInfoList[0].TroopItemID);
                                this.curNeedPeople = soilderteminfo.Population;
                                TroopBattleInfo soilderleveinfo = TroopBattleAttributeConfig.GetInfo(soilderteminfo.ID, GameData.instance.BuildTroopInfoDict[soilderteminfo.ID].Level);
                                curCreateTime = soilderleveinfo.CreateTime;
                                this.curFinishTrainTime = mTrainInfo.TrnStartTime.AddSeconds(curCreateTime);

                                CalculateCreateTotalTime();

                                ShowHideTUSoilderItem(true);
                                mTUSoilderItem.icon.spriteName = soilderteminfo.Icon;
                                mTUSoilderItem.icon.MakePixelPerfect();
                                TrainOpenTheDoor();
                                // Going from 0 to 3 hides the title label, and the door is already
                                // opening.
                                ChangeTrainSoilderFlag(3);
                            }
                            else
                            {
                                ChangeTrainSoilderFlag(0);
                            }
                        }
                        else
                        {
                            // No saved record: start idle and add an empty record with State 1
                            // under mUnique, so that GameData has a training record for this
                            // building.
                            ChangeTrainSoilderFlag(0);

                            mTrainInfo = new dataprotocol.CntUserTrainBuildInfo();
                            mTrainInfo.BuildID = this.mUnique;
                            mTrainInfo.State = 1;
                            mTrainInfo.TrainInfoList = new List<dataprotocol.CntUserTrainInfo>();
                            GameData.instance.BuildTrainInfoDict.Add(mUnique, mTrainInfo);
                        }
                        break;
                    case MILITARY_BUILDING_TYPE.AdvanceSkill:

                        // Same restore as the barracks, checked against magic storage. This
                        // building type has no door or particles.
                        PracticeQueueLength = MilitaryLevelInfo.Queuelength;
                        if (GameData.instance.BuildPracticeInfoDict.ContainsKey(this.mUnique))
                        {
                            mPracticeInfo = GameData.instance.BuildPracticeInfoDict[this.mUnique];
                            if (mPracticeInfo.PracticeInfoList.Count > 0)
                            {
                                MagicDescribeInfo magicteminfo = MagicInfoConfig.GetDesInfo(mPracticeInfo.PracticeInfoList[0].MagicItemID);
                                this.curNeedMagic = magicteminfo.Population;
                                MagicAttributeInfo magicleveinfo = MagicInfoConfig.GetAttInfo(magicteminfo.ID, GameData.instance.BuildMagicInfoDict[magicteminfo.ID].Level);
                                curCreateMagicTime = magicleveinfo.CreateTime;
                                this.curFinishPracticeTime = mPracticeInfo.TrnStartTime.AddSeconds(curCreateMagicTime);

                                CalculateCreateTotalTime();

                                ShowHideTUMagicItem(true);
                                mTUMagicItem.icon.spriteName = magicteminfo.Icon;
                                mTUMagicItem.icon.MakePixelPerfect();
                                ChangePracticeMagicFlag(3);
                            }
                            else
                            {
                                ChangePracticeMagicFlag(0);
                            }
                        }
                        else
                        {
                            ChangePracticeMagicFlag(0);
                            this.mPracticeInfo = new dataprotocol.CntUserPracticeBuildInfo();
                            this.mPracticeInfo.BuildID = mUnique;
                            this.mPracticeInfo.State = 1;
                            this.mPracticeInfo.PracticeInfoList = new List<dataprotocol.CntUserPracticeInfo>();
                            GameData.instance.BuildPracticeInfoDict.Add(this.mUnique, mPracticeInfo);
                        }
                        break;
                    case MILITARY_BUILDING_TYPE.Research:
                        // FindFlag becomes 3 at the first troop whose State is above zero, or
                        // failing that the first such magic. If more than one is marked,
                        // dictionary enumeration order decides which is taken.
                        byte FindFlag = 0;
                        // The caps are loaded before scanning, so ResearchOneSoilder and
                        // ResearchOneMagic can index them for any id.
                        SoilderUpgradeInfo = TroopBattleAttributeConfig.GetSoilderUpgradeInfo(this.mBuildInfo.Level);
                        MagicUpgradeInfo = MagicInfoConfig.GetMagicUpgradeInfo(this.mBuildInfo.Level);

                        Dictionary<int, dataprotocol.CntUserTroopInfo>.Enumerator enumeratorTroop = GameData.instance.BuildTroopInfoDict.GetEnumerator();

                        while (enumeratorTroop.MoveNext())
                        {
                            dataprotocol.CntUserTroopInfo troopinfo = enumeratorTroop.Current.Value;
                            if (troopinfo.State > 0)
                            {
                                FindFlag = 3;
                                mResearchNeedTime = TroopBattleAttributeConfig.GetInfo(troopinfo.TroopItemID, troopinfo.Level).UPTime;
                                curFinishResearchTime = troopinfo.UpdStartTime.AddSeconds(mResearchNeedTime);
                                mResearchInfo = troopinfo;

                                ShowHideTUSoilderItem(true);
                                mTUSoilderItem.icon.spriteName = TroopDescribeConfig.GetInfo(troopinfo.TroopItemID).Icon;
                                mTUSoilderItem.icon.MakePixelPerfect();

                                break;
                            }
                        }

                        // The magic scan runs only when no troop research was found, matching the
                        // rule that one research runs at a time.
                        if (FindFlag == 0)
                        {
                            Dictionary<int, dataprotocol.CntUserMagicInfo>.Enumerator enumeratorMagic = GameData.instance.BuildMagicInfoDict.GetEnumerator();

                            while (enumeratorMagic.MoveNext())
                            {
                                dataprotocol.CntUserMagicInfo magicinfo = enumeratorMagic.Current.Value;
                                if (magicinfo.State > 0)
                                {
                                    FindFlag = 3;
                                    mResearchMagicNeedTime = MagicInfoConfig.GetAttInfo(magicinfo.MagicItemID, magicinfo.Level).UPTime;
                                    curFinishResearchMagicTime = magicinfo.UpdStartTime.AddSeconds(mResearchMagicNeedTime);
                                    mResearchMagicInfo = magicinfo;

                                    ShowHideTUMagicItem(true);
                                    mTUMagicItem.icon.spriteName = MagicInfoConfig.GetDesInfo(magicinfo.MagicItemID).Icon;
                                    mTUMagicItem.icon.MakePixelPerfect();

                                    break;
                                }
                            }
                            // Passing FindFlag covers both outcomes: 3 when a magic research was
                            // found, or 0, whose 0 → 0 transition shows the idle research title in
                            // Normal state.
                            ChangeResearchMagicFlag(FindFlag);
                        }
                        else
                        {
                            // The magic flag stays at its default of 0 when a troop research is
                            // restored.
                            ChangeResearchSoilderFlag(FindFlag);
                        }
                        break;
                }
                break;
            // Under construction: the building slider shows, and the finish is UpdStartTime plus
            // the item's build time.
            case 2:
                ShowHideBuildingSlider(true);
                ShowUpgrade(true);

                this.ConstructFinishTime = mBuildInfo.UpdStartTime.AddSeconds(mBuildItemInfo.Time);
                ChangeMilitaryState(MILITARY_STATE.Construct_State);
                break;
            // Upgrading: saved work is restored but left paused. The flags are set to 2 directly
            // instead of through the Change methods, and no progress item is shown.
            // BuildingEndUpgrade or CancelBuildingUpgrade resumes the work later.
            case 3:
                MilitaryLevelInfo = BuildingLevelConfig.Military_GetDictInfo(mID, mBuildInfo.Level);
                ChangeMilitaryState(MILITARY_STATE.Upgrade_State);

                switch (mMilitaryBuildingType)
                {
                    case MILITARY_BUILDING_TYPE.TrainTroops:
                        if (GameData.instance.BuildTrainInfoDict.ContainsKey(mUnique))
                        {
                            mTrainInfo = GameData.instance.BuildTrainInfoDict[this.mUnique];
                            if (mTrainInfo.TrainInfoList.Count > 0)
                            {
                                TroopDescribeInfo soilderteminfo = TroopDescribeConfig.GetInfo(mTrainInfo.TrainInfoList[0].TroopItemID);
                                this.curNeedPeople = soilderteminfo.Population;
                                TroopBattleInfo soilderleveinfo = TroopBattleAttributeConfig.GetInfo(soilderteminfo.ID, GameData.instance.BuildTroopInfoDict[soilderteminfo.ID].Level);
                                curCreateTime = soilderleveinfo.CreateTime;
                                this.curFinishTrainTime = mTrainInfo.TrnStartTime.AddSeconds(curCreateTime);

                                CalculateCreateTotalTime();

                                CreateSoilderFlag = 2;
                                this.mSignShowFlag = 2;
                            }
                        }
                        else
                        {
                            CreateSoilderFlag = 0;
                            this.mSignShowFlag = 0;
                            mTrainInfo = new dataprotocol.CntUserTrainBuildInfo();
                            mTrainInfo.BuildID = this.mUnique;
                            mTrainInfo.State = 1;
                            mTrainInfo.TrainInfoList = new List<dataprotocol.CntUserTrainInfo>();
                            GameData.instance.BuildTrainInfoDict.Add(mUnique, mTrainInfo);
                        }
                        break;
                    case MILITARY_BUILDING_TYPE.AdvanceSkill:
                        if (GameData.instance.BuildPracticeInfoDict.ContainsKey(this.mUnique))
                        {
                            mPracticeInfo = GameData.instance.BuildPracticeInfoDict[this.mUnique];
                            if (mPracticeInfo.PracticeInfoList.Count > 0)
                            {
                                MagicDescribeInfo magicteminfo = MagicInfoConfig.GetDesInfo(mPracticeInfo.PracticeInfoList[0].MagicItemID);
                                this.curNeedMagic = magicteminfo.Population;
                                MagicAttributeInfo magicleveinfo = MagicInfoConfig.GetAttInfo(magicteminfo.ID, GameData.instance.BuildMagicInfoDict[magicteminfo.ID].Level);
                                curCreateMagicTime = magicleveinfo.CreateTime;
                                this.curFinishPracticeTime = mPracticeInfo.TrnStartTime.AddSeconds(curCreateMagicTime);

                                CalculateCreateTotalTime();

                                CreateMagicFlag = 2;
                                this.mSignShowFlag = 2;
                            }
                        }
                        else
                        {
                            CreateMagicFlag = 0;
                            this.mSignShowFlag = 0;
                            this.mPracticeInfo = new dataprotocol.CntUserPracticeBuildInfo();
                            this.mPracticeInfo.BuildID = mUnique;
                            this.mPracticeInfo.State = 1;
                            this.mPracticeInfo.PracticeInfoList = new List<dataprotocol.CntUserPracticeInfo>();
                            GameData.instance.BuildPracticeInfoDict.Add(this.mUnique, mPracticeInfo);
                        }
                        break;
                    case MILITARY_BUILDING_TYPE.Research:
                        // Research flags are reset here because this branch assigns them directly
                        // instead of calling the Change methods.
                        ResearchSoilderFlag = 0;
                        ResearchMagicFlag = 0;
                        mSignShowFlag = 0;
                        SoilderUpgradeInfo = TroopBattleAttributeConfig.GetSoilderUpgradeInfo(this.mBuildInfo.Level);
                        MagicUpgradeInfo = MagicInfoConfig.GetMagicUpgradeInfo(this.mBuildInfo.Level);

                        Dictionary<int, dataprotocol.CntUserTroopInfo>.Enumerator enumeratorTroop = GameData.instance.BuildTroopInfoDict.GetEnumerator();

                        while (enumeratorTroop.MoveNext())
                        {
                            dataprotocol.CntUserTroopInfo troopinfo = enumeratorTroop.Current.Value;
                            if (troopinfo.State > 0)
                            {
                                ResearchSoilderFlag = 2;
                                mSignShowFlag = 2;
                                mResearchInfo = troopinfo;
                                mResearchNeedTime = TroopBattleAttributeConfig.GetInfo(troopinfo.TroopItemID, troopinfo.Level).UPTime;
                                curFinishResearchTime = troopinfo.UpdStartTime.AddSeconds(mResearchNeedTime);
                                break;
                            }
                        }

                        if (ResearchSoilderFlag == 0)
                        {
                            Dictionary<int, dataprotocol.CntUserMagicInfo>.Enumerator enumeratorMagic = GameData.instance.BuildMagicInfoDict.GetEnumerator();

                            while (enumeratorMagic.MoveNext())
                            {
                                dataprotocol.CntUserMagicInfo magicinfo = enumeratorMagic.Current.Value;
                                if (magicinfo.State > 0)
                                {
                                    ResearchMagicFlag = 2;
                                    mSignShowFlag = 2;
                                    mResearchMagicInfo = magicinfo;
                                    mResearchMagicNeedTime = MagicInfoConfig.GetAttInfo(magicinfo.MagicItemID, magicinfo.Level).UPTime;
                                    curFinishResearchMagicTime = magicinfo.UpdStartTime.AddSeconds(mResearchMagicNeedTime);
                                    break;
                                }
                            }
                            
                        }

                        break;
                }

                ShowHideBuildingSlider(true);
                ShowUpgrade(true);

                // MilitaryLevelInfo still holds the pre-upgrade level's row here, and its Time is
                // the length of this upgrade.
                this.UpgradeFinishTime = mBuildInfo.UpdStartTime.AddSeconds(MilitaryLevelInfo.Time);
                break;
        }
    }

    /// <summary>
    /// Battle scenes need only HP. A building still under construction fights with level 1 HP.
    /// Queues and research are not restored, and War_State limits per-frame work to the health bar.
    /// </summary>
    private void WarMilitaryInit()
    {
        switch (mBuildInfo.State)
        {
            case 1:
                MilitaryLevelInfo = BuildingLevelConfig.Military_GetDictInfo(mID, mBuildInfo.Level);
                HP = MilitaryLevelInfo.HP;
                break;
            case 2:
                MilitaryLevelInfo = BuildingLevelConfig.Military_GetDictInfo(mID, 1);
                HP = MilitaryLevelInfo.HP;

                ShowUpgrade(true);
                break;
            case 3:
                MilitaryLevelInfo = BuildingLevelConfig.Military_GetDictInfo(mID, mBuildInfo.Level);
                HP = MilitaryLevelInfo.HP;

                ShowUpgrade(true);
                break;
        }

        ChangeMilitaryState(MILITARY_STATE.War_State);
    }

    /// <summary>
    /// Same HP setup as the war scene, without the upgrade marks.
    /// </summary>
    private void PassMilitaryInit()
    {
        switch (mBuildInfo.State)
        {
            case 1:
                MilitaryLevelInfo = BuildingLevelConfig.Military_GetDictInfo(mID, mBuildInfo.Level);
                HP = MilitaryLevelInfo.HP;
                break;
            case 2:
                MilitaryLevelInfo = BuildingLevelConfig.Military_GetDictInfo(mID, 1);
                HP = MilitaryLevelInfo.HP;
                break;
            case 3:
                MilitaryLevelInfo = BuildingLevelConfig.Military_GetDictInfo(mID, mBuildInfo.Level);
                HP = MilitaryLevelInfo.HP;
                break;
        }

        ChangeMilitaryState(MILITARY_STATE.War_State);
    }

    /// <summary>
    /// Same HP setup as the pass scene, for defense scenes.
    /// </summary>
    private void DefenseMilitaryInit()
    {
        switch (mBuildInfo.State)
        {
            case 1:
                MilitaryLevelInfo = BuildingLevelConfig.Military_GetDictInfo(mID, mBuildInfo.Level);
                HP = MilitaryLevelInfo.HP;
                break;
            case 2:
                MilitaryLevelInfo = BuildingLevelConfig.Military_GetDictInfo(mID, 1);
                HP = MilitaryLevelInfo.HP;
                break;
            case 3:
                MilitaryLevelInfo = BuildingLevelConfig.Military_GetDictInfo(mID, mBuildInfo.Level);
                HP = MilitaryLevelInfo.HP;
                break;
        }
        
        ChangeMilitaryState(MILITARY_STATE.War_State);
    }

    /// <summary>
    /// Visiting another base: Normal_State keeps the per-frame work methods running. Every flag is
    /// set to 10, which matches none of their 0, 1 or 3 checks, so nothing trains, practises,
    /// researches or shows a sign.
    /// </summary>
    private void VisitMilitaryInit()
    {
        switch (mBuildInfo.State)
        {
            case 1:
                MilitaryLevelInfo = BuildingLevelConfig.Military_GetDictInfo(mID, mBuildInfo.Level);
                HP = MilitaryLevelInfo.HP;
                break;
            case 2:
                MilitaryLevelInfo = BuildingLevelConfig.Military_GetDictInfo(mID, 1);
                HP = MilitaryLevelInfo.HP;
                ShowUpgrade(true);
                break;
            case 3:
                MilitaryLevelInfo = BuildingLevelConfig.Military_GetDictInfo(mID, mBuildInfo.Level);
                HP = MilitaryLevelInfo.HP;
                ShowUpgrade(true);
                break;
        }

        CreateSoilderFlag = 10;
        ResearchSoilderFlag = 10;
        CreateMagicFlag = 10;
        ResearchMagicFlag = 10;
        mSignShowFlag = 10;

        ChangeMilitaryState(MILITARY_STATE.Normal_State);
    }

    /// <summary>
    /// Base bookkeeping runs first, then this building's state machine.
    /// </summary>
    void Update()
    {
        BaseUpdate();
        MilitaryStateUpdate();
    }

    /// <summary>
    /// The health bar fades here. Time.deltaTime read inside FixedUpdate returns the fixed step, so
    /// the fade runs on fixed-step time.
    /// </summary>
    void FixedUpdate()
    {
        WarBaseUpdate();
        MilitaryWarStateUpdate();
    }

    void MilitaryWarStateUpdate()
    {
        switch (this.mMilitaryState)
        {
            case MILITARY_STATE.War_State:
                
                WarBloodUpdate();

                break;
        }
    }

    /// <summary>
    /// In Normal state, each building type advances its own work. Construction and upgrade compare
    /// GameTimeManager local time with their finish time: once it has passed they end the phase,
    /// otherwise they update the slider and countdown.
    /// </summary>
    void MilitaryStateUpdate()
    {
        switch (mMilitaryState)
        {
            case MILITARY_STATE.Normal_State:
                switch (mMilitaryBuildingType)
                {
                    case MILITARY_BUILDING_TYPE.TrainTroops:

                        TrainSoildersUpdate();

                        break;
                    case MILITARY_BUILDING_TYPE.AdvanceSkill:

                        PracticeMagicsUpdate();

                        break;
                    case MILITARY_BUILDING_TYPE.Research:

                        ResearchSoilderUpdate();

                        break;
                }
                TitleInfoItemReflash();

                break;
            case MILITARY_STATE.Desgin_State:
                break;
            case MILITARY_STATE.Construct_State:
                if (GameTimeManager.instance.Local_Time > this.ConstructFinishTime)
                {
                    // The state switches to Normal before BuildingEndConstruct, which then sets
                    // Level and State and puts the training flags back to idle.
                    this.ChangeMilitaryState(MILITARY_STATE.Normal_State);
                    BuildingEndConstruct(false);
                }
                else
                {
                    TimeSpan spare = this.ConstructFinishTime - GameTimeManager.instance.Local_Time;
                    float fspare = (float)spare.TotalSeconds;
                    // Example: a 600 s build with 150 s left gives (600 − 150) / 600 = 0.75 on the
                    // slider, and a label built from ceil(150).
                    mTimeSlider.sliderValue = (this.mBuildItemInfo.Time - fspare) / this.mBuildItemInfo.Time;
                    mTimeLable.text = HelperTool.IntSecondsToDHString(HelperTool.Ceil(fspare));
                }
                break;
            case MILITARY_STATE.Upgrade_State:
                if (GameTimeManager.instance.Local_Time > this.UpgradeFinishTime)
                {
                    this.ChangeMilitaryState(MILITARY_STATE.Normal_State);
                    BuildingEndUpgrade(false);
                }
                else
                {
                    TimeSpan spare = this.UpgradeFinishTime - GameTimeManager.instance.Local_Time;
                    float fspare = (float)spare.TotalSeconds;
                    // The upgrade length is MilitaryLevelInfo.Time, the row of the level being
                    // left, which is the same value UpgradeFinishTime was built from.
                    mTimeSlider.sliderValue = (this.MilitaryLevelInfo.Time - fspare) / this.MilitaryLevelInfo.Time;
                    mTimeLable.text = HelperTool.IntSecondsToDHString(HelperTool.Ceil(fspare));
                }
                break;
            case MILITARY_STATE.Repair_State:
                // Repair only waits for its finish time; no slider or label is updated.
                if (GameTimeManager.instance.Local_Time > this.RepairFinishTime)
                {
                    this.ChangeMilitaryState(MILITARY_STATE.Normal_State);
                }
                break;
            case MILITARY_STATE.Relic_State:

                break;
        }
    }

    //更新一个军营造兵的个数对应士兵对象总数
    private void UpdateBuildingSoildersInfo(int SoilderID, int count)
    {
        UIMain.instance.SoilderInfoReflash(SoilderID, count);
    }

    #region 军营相关

    /// <summary>
    /// Runs only while training (flag 3). When the head unit's finish time has passed and
    /// population has room, one unit is delivered: population rises, the task system and server are
    /// told, and the troop count in GameData grows. At most one unit completes per call, so a
    /// backlog built up while away drains over successive frames.
    /// </summary>
    void TrainSoildersUpdate()
    {
        if (this.CreateSoilderFlag == 3)
        {
            // An empty queue while running means the last unit was delivered or the queue was
            // bought out with cash. The totals are reset, the door closes, the flag returns to
            // idle and the progress item goes away.
            if (mTrainInfo.TrainInfoList.Count <= 0)
            {
                CreatTotalTime = 0;
                mBuildingManager.CreateSoilderReflash(0, new TimeSpan(0, 0, 0), 1, CreatTotalTime, mUnique);
                TrainCloseTheDoor();
                ChangeTrainSoilderFlag(0);
                ShowHideTUSoilderItem(false);
                return;
            }
            dataprotocol.CntUserTrainInfo curTrain = mTrainInfo.TrainInfoList[0];
            // Create time of the unit being reported. It is replaced by the new head's time when
            // the head entry runs out.
            int oldct = this.curCreateTime;
            if (mGameTimeManager.Local_Time >= this.curFinishTrainTime)
            {
                // Capacity check. With People 48, Max_People 50 and a unit needing 3, 48 + 3 > 50,
                // so the queue stops with flag 1 and waits for TrainSoilderConsumeForFull.
                if (mGameData.People + curNeedPeople <= mGameData.Max_People)
                {
                    curTrain.Num--;

                    int sp = mGameData.People;
                    mGameData.People += this.curNeedPeople;
                    HelperTool.PlaySound(soldier_ok.audio);
                    mBuildingManager.SourceCapcityChange(3, sp, GameData.instance.People);
                    mBuildingManager.PlayerPeopleSourceStorageChange();
                    mUIMain.NewbieGuidePopulationReachedLimit();

                    // TrnStartTime moves to this unit's finish, so the next unit starts counting
                    // from there, consistent with the chained finish time.
                    mTrainInfo.TrnStartTime = this.curFinishTrainTime;
                    TaskManager.instance.ReflashTask(protocol.EnumTaskCondType.ETCT_TroopOutput, curTrain.TroopItemID,1);
                    NetTroop.instance.TroopTrainFinish(this.mUnique, curTrain.TroopItemID, 1, curFinishTrainTime);
                    mGameData.BuildTroopInfoDict[curTrain.TroopItemID].Num++;
                    mGameData.BuildTroopsEncryption();

					// The id and the new total are captured before the head entry may be removed,
					// then reported to UIMain.
					int curtid = curTrain.TroopItemID;
					int curtnum = mGameData.BuildTroopInfoDict[curTrain.TroopItemID].Num;
					
                    if (curTrain.Num <= 0)
                    {
                        // The next entry's first unit now counts down, so its time leaves
                        // CreatTotalTime and becomes the new finish offset. Example: [A×1 at 10 s,
                        // B×2 at 20 s] has CreatTotalTime 40. After A is delivered it drops to 20,
                        // and the finish moves 20 s later.
                        mTrainInfo.TrainInfoList.RemoveAt(0);

                        if (mTrainInfo.TrainInfoList.Count > 0)
                        {
                            curTrain = mTrainInfo.TrainInfoList[0];
                            TroopBattleInfo curleveinfo = TroopBattleAttributeConfig.TroopLevelDict[curTrain.TroopItemID][mGameData.BuildTroopInfoDict[curTrain.TroopItemID].Level];
                            curCreateTime = curleveinfo.CreateTime;

                            CreatTotalTime -= curCreateTime;
                            this.curFinishTrainTime = this.curFinishTrainTime.AddSeconds(curCreateTime);
                            TroopDescribeInfo curteminfo = TroopDescribeConfig.GetInfo(curTrain.TroopItemID);
                            curNeedPeople = curteminfo.Population;

                            oldct = curleveinfo.CreateTime;

                            mTUSoilderItem.icon.spriteName = curteminfo.Icon;
                        }
                        else
                        {
                            curCreateTime = 0;
                        }
                        mBuildingManager.FinishOneCurraheeSoilder(oldct, mUnique);
                        
                        ReflashUITrainInfo();

						UpdateBuildingSoildersInfo(curtid, curtnum);
						
                        // The return skips this frame's countdown. The item is drawn with zero
                        // seconds left against oldct, so it shows full.
                        TUSoilderItemReflash(0, oldct);
                        return;
                    }

                    // The same entry continues, so one more of its units is no longer waiting.
                    // With [A×3 at 10 s], CreatTotalTime goes from 20 to 10 and the finish moves
                    // 10 s on.
                    CreatTotalTime -= curCreateTime;
                    this.curFinishTrainTime = this.curFinishTrainTime.AddSeconds(curCreateTime);
                    ReflashUITrainInfo();

					UpdateBuildingSoildersInfo(curtid, curtnum);
                }
                else
                {
                    //停止列表
                    TrainSoilderStopForFull();
                    // The stop report passes zero time left, because the unit is finished and only
                    // waiting for room.
                    mBuildingManager.CreateSoilderReflash(curTrain.Num, new TimeSpan(0, 0, 0), oldct, CreatTotalTime, mUnique);
                    return;
                }
            }
            // Still counting down: remaining seconds go to the manager and the progress item, and
            // the push-notice debounce gets a chance to fire.
            TimeSpan spare = this.curFinishTrainTime - mGameTimeManager.Local_Time;
            mBuildingManager.CreateSoilderReflash(curTrain.Num, spare, oldct, CreatTotalTime, mUnique);
            TUSoilderItemReflash((float)spare.TotalSeconds,this.curCreateTime);
            // Runs every frame while training, but acts only after a unit was queued and 0.3 s of
            // real time have passed.
            CalculateTrainFinishTime();
        }
    }

    /// <summary>
    /// Magic counterpart of TrainSoildersUpdate. It is limited by Magics and Max_Magics instead of
    /// population, and has no door, sound or task report.
    /// </summary>
    void PracticeMagicsUpdate()
    {
        if (this.CreateMagicFlag == 3)
        {
            if (mPracticeInfo.PracticeInfoList.Count <= 0)
            {
                CreatMagicTotalTime = 0;
                mBuildingManager.CreateMagicReflash(0, new TimeSpan(0, 0, 0), 1, CreatMagicTotalTime, mUnique);
                ChangePracticeMagicFlag(0);
                ShowHideTUMagicItem(false);
                return;
            }
            dataprotocol.CntUserPracticeInfo curMagic = mPracticeInfo.PracticeInfoList[0];
            int oldct = this.curCreateMagicTime;
            if (mGameTimeManager.Local_Time >= this.curFinishPracticeTime)
            {
                // With Magics 9, Max_Magics 10 and a magic needing 2, 9 + 2 > 10, so practice
                // stops with flag 1 and waits for PracticeMagicConsumeForFull.
                if (mGameData.Magics + curNeedMagic <= mGameData.Max_Magics)
                {
                    curMagic.Num--;
                    mGameData.Magics += this.curNeedMagic;
                    mUIMain.NewbieGuidePopulationReachedLimit();

                    // As in training, the start time moves to this unit's finish so the next unit
                    // counts from there.
                    mPracticeInfo.TrnStartTime = this.curFinishPracticeTime;
                    NetMagic.instance.MagicPracticeFinish(this.mUnique, curMagic.MagicItemID, 1, curFinishPracticeTime);
                    mGameData.BuildMagicInfoDict[curMagic.MagicItemID].Num++;
                    mGameData.BuildMagicEncryption();
                    if (curMagic.Num <= 0)
                    {
                        mPracticeInfo.PracticeInfoList.RemoveAt(0);

                        if (mPracticeInfo.PracticeInfoList.Count > 0)
                        {
                            curMagic = mPracticeInfo.PracticeInfoList[0];
                            MagicAttributeInfo curleveinfo = MagicInfoConfig.MagicAttributeInfoDict[curMagic.MagicItemID][mGameData.BuildMagicInfoDict[curMagic.MagicItemID].Level];
                            curCreateMagicTime = curleveinfo.CreateTime;

                            CreatMagicTotalTime -= curCreateMagicTime;
                            this.curFinishPracticeTime = this.curFinishPracticeTime.AddSeconds(curCreateMagicTime);
                            MagicDescribeInfo curteminfo = MagicInfoConfig.GetDesInfo(curMagic.MagicItemID);
                            curNeedMagic = curteminfo.Population;

                            oldct = curleveinfo.CreateTime;

                            mTUMagicItem.icon.spriteName = curteminfo.Icon;
                        }
                        else
                        {
                            curCreateMagicTime = 0;
                        }
                        mBuildingManager.FinishOneMagic(oldct, mUnique);

                        ReflashUIPracticeInfo();
                        TUMagicItemReflash(0, oldct);
                        return;
                    }

                    CreatMagicTotalTime -= curCreateMagicTime;
                    this.curFinishPracticeTime = this.curFinishPracticeTime.AddSeconds(curCreateMagicTime);
                    ReflashUIPracticeInfo();
                }
                else
                {
                    //停止列表
                    PracticeMagicStopForFull();
                    mBuildingManager.CreateMagicReflash(curMagic.Num, new TimeSpan(0, 0, 0), oldct, CreatMagicTotalTime, mUnique);
                    return;
                }
            }
            TimeSpan spare = this.curFinishPracticeTime - mGameTimeManager.Local_Time;
            mBuildingManager.CreateMagicReflash(curMagic.Num, spare, oldct, CreatMagicTotalTime, mUnique);
            TUMagicItemReflash((float)spare.TotalSeconds, this.curCreateMagicTime);
        }
    }

    /// <summary>
    /// Troop research is checked before magic research. On completion the flag drops to 0, which
    /// shows the idle research title. The level rises, State is cleared so a reload finds no
    /// running research, and the server and building manager are told.
    /// </summary>
    void ResearchSoilderUpdate()
    {
        if (ResearchSoilderFlag == 3)
        {
            if (mGameTimeManager.Local_Time >= this.curFinishResearchTime)
            {
                ChangeResearchSoilderFlag(0);
                // The flag changes before the level rises, so the title label is redrawn while the
                // old level is still stored.
                mResearchInfo.Level++;
                mGameData.BuildTroopsEncryption();
                mResearchInfo.State = 0;
                NetTroop.instance.TroopUpgradeFinish(mResearchInfo.TroopItemID, mGameTimeManager.Local_Time);
                ShowHideTUSoilderItem(false);
                mBuildingManager.FinishOneresearchSoilder(mResearchInfo.TroopItemID, mUnique);
            }
            else
            {
                TimeSpan spare = this.curFinishResearchTime - mGameTimeManager.Local_Time;
                // Seconds left are rounded up for the manager, so 12.2 s shows as 13.
                mBuildingManager.ResearchSoilderReflash(HelperTool.Ceil(spare.TotalSeconds), mUnique);
                TUSoilderItemReflash((float)spare.TotalSeconds,this.mResearchNeedTime);
            }
        }
        else if (ResearchMagicFlag == 3)
        {
            if (mGameTimeManager.Local_Time >= this.curFinishResearchMagicTime)
            {
                ChangeResearchMagicFlag(0);
                mResearchMagicInfo.Level++;
                mGameData.BuildMagicEncryption();
                mResearchMagicInfo.State = 0;
                NetMagic.instance.MagicUpgradeFinish(mResearchMagicInfo.MagicItemID, mGameTimeManager.Local_Time);
                ShowHideTUMagicItem(false);
                mBuildingManager.FinishOneresearchMagic(mResearchMagicInfo.MagicItemID, mUnique);
            }
            else
            {
                TimeSpan spare = this.curFinishResearchMagicTime - mGameTimeManager.Local_Time;
                mBuildingManager.ResearchMagicReflash(HelperTool.Ceil(spare.TotalSeconds), mUnique);
                TUMagicItemReflash((float)spare.TotalSeconds, this.mResearchMagicNeedTime);
            }
        }
    }

    /// <summary>
    /// Health bar life: after a hit it stays fully opaque for 2 s, then its alpha falls as 1 − t
    /// over the next second. At 1 s it goes back to ArmyManager. At t = 0.25 s into the fade, alpha
    /// is 0.75.
    /// </summary>
    void WarBloodUpdate()
    {
        if (this.isBloodShow)
        {
            bloodTime += Time.deltaTime;
            if (startGradient)
            {
                if (bloodTime < 1f)
                {
                    // The same colour is written to both the fill and the background sprite, so
                    // they fade together.
                    bloodColor.a = 1f - bloodTime;
                    warBlood.fw_sprite.color = bloodColor;
                    warBlood.bg_sprite.color = bloodColor;
                }
                else
                {
                    isBloodShow = false;
                    startGradient = false;
                    bloodTime = 0f;
                    ArmyManager.instance.ReturnWarBlood(warBlood);
                }
            }
            else
            {
                // The hold phase reuses bloodTime. Resetting it to 0 here starts the one-second
                // fade from full alpha.
                if (bloodTime > 2f)
                {
                    startGradient = true;
                    bloodTime = 0f;
                }
            }
            // The bar's rotation is written only when ck's rotation has changed since the last
            // copy.
            if (bloodRota != ck.rotation)
            {
                bloodRota = ck.rotation;
                warBlood.tf.rotation = this.bloodRota;
            }
        }
    }

    #endregion

    #region 状态修改

    /// <summary>
    /// Entering Construct or Upgrade recomputes the finish time from mBuildInfo.UpdStartTime. That
    /// start time, and MilitaryLevelInfo for upgrades, must be current before the call. Entering
    /// Relic calls ShowRelic. The new state is stored last.
    /// </summary>
    public void ChangeMilitaryState(MILITARY_STATE state)
    {
        switch (state)
        {
            case MILITARY_STATE.Desgin_State:
                break;
            case MILITARY_STATE.Construct_State:
                // This repeats the calculation in NormalMilitaryInit, so entering the state from
                // anywhere leaves a consistent finish time.
                this.ConstructFinishTime = mBuildInfo.UpdStartTime.AddSeconds(mBuildItemInfo.Time);
                break;
            case MILITARY_STATE.Upgrade_State:
                this.UpgradeFinishTime = this.mBuildInfo.UpdStartTime.AddSeconds(this.MilitaryLevelInfo.Time);
                break;
            case MILITARY_STATE.Repair_State:
                break;
            case MILITARY_STATE.Relic_State:
                ShowRelic();
                break;
        }
        mMilitaryState = state;
    }

    #endregion

    #region 雷达示数Item

    /// <summary>
    /// Makes room for the progress item by moving the building's level label. It rises by
    /// BUILDCUSLIDER_HEIGHT when the item appears, and drops back only when the building slider is
    /// not also using that space.
    /// </summary>
    private void ShowHideTUSoilderItemProc(bool isShow)
    {
        if (isShow)
        {
            if (isBuildingLevelShow)
                mBuildingLabel.localPosition = new Vector3(0f, mBuildItemInfo.HPHeight + GameDefine.BUILDINFO_HEIGHT + GameDefine.BUILDCUSLIDER_HEIGHT, 0f);
        }
        else
        {
            if (!isBuildingSliderShow && isBuildingLevelShow)
                mBuildingLabel.localPosition = new Vector3(0f, mBuildItemInfo.HPHeight + GameDefine.BUILDINFO_HEIGHT, 0f);
        }
    }

    /// <summary>
    /// Guarded by isTUSoilderItemShow, so repeated calls neither borrow a second item nor return
    /// one twice. Showing borrows an item, copies ck's rotation, parents it to SelfTF above the
    /// health height and moves the label. Hiding moves the label back and hands the item back.
    /// </summary>
    private void ShowHideTUSoilderItem(bool isShow)
    {
        if (this.isTUSoilderItemShow != isShow)
        {
            if (isShow)
            {
                mTUSoilderItem = BuildingManager.instance.GetTUInfoLable();
                TUSoilderItemRota = ck.rotation;
                mTUSoilderItem.item.rotation = TUSoilderItemRota;
                mTUSoilderItem.item.parent = SelfTF;
                mTUSoilderItem.item.localPosition = new Vector3(0f, mBuildItemInfo.HPHeight + GameDefine.BUILDINFO_HEIGHT, 0f);

                ShowHideTUSoilderItemProc(isShow);

                // When the item's root layer differs from the model's, every child takes the
                // model's layer.
                int layer = Model.gameObject.layer;
                if (mTUSoilderItem.item.gameObject.layer != layer)
                {
                    foreach (Transform t in mTUSoilderItem.children)
                    {
                        t.gameObject.layer = layer;
                    }
                }
            }
            else
            {
                ShowHideTUSoilderItemProc(isShow);

                mBuildingManager.RemoveTUInfoLable(this.mTUSoilderItem);
            }
            this.isTUSoilderItemShow = isShow;
        }
    }

    /// <summary>
    /// Example: totaltime 30 and time 12.4 give text from ceil(12.4) = 13 and a slider value of (30
    /// − 12.4) / 30 ≈ 0.59.
    /// </summary>
    private void TUSoilderItemReflash(float time, int totaltime)
    {
        if (TUSoilderItemRota != ck.rotation)
        {
            TUSoilderItemRota = ck.rotation;
            mTUSoilderItem.item.rotation = TUSoilderItemRota;
        }
        mTUSoilderItem.time.text = HelperTool.IntSecondsToDHString(HelperTool.Ceil(time));
        // The slider is the fraction already done. A full countdown gives 0 and zero seconds left
        // gives 1.
        mTUSoilderItem.slider.sliderValue = (totaltime - time) / totaltime;
    }

    #endregion

    #region 魔法Item

    /// <summary>
    /// Same label shifting as the troop item, applied when the magic item appears or goes away.
    /// </summary>
    private void ShowHideTUMagicItemProc(bool isShow)
    {
        if (isShow)
        {
            if (isBuildingLevelShow)
                mBuildingLabel.localPosition = new Vector3(0f, mBuildItemInfo.HPHeight + GameDefine.BUILDINFO_HEIGHT + GameDefine.BUILDCUSLIDER_HEIGHT, 0f);
        }
        else
        {
            if (!isBuildingSliderShow && isBuildingLevelShow)
                mBuildingLabel.localPosition = new Vector3(0f, mBuildItemInfo.HPHeight + GameDefine.BUILDINFO_HEIGHT, 0f);
        }
    }

    /// <summary>
    /// Same borrow and return rules as ShowHideTUSoilderItem, using the manager's magic item pool
    /// for borrowing.
    /// </summary>
    private void ShowHideTUMagicItem(bool isShow)
    {
        if (this.isTUMagicItemShow != isShow)
        {
            if (isShow)
            {
                mTUMagicItem = BuildingManager.instance.GetTUMagicInfoLable();
                TUMagicItemRota = ck.rotation;
                mTUMagicItem.item.rotation = TUMagicItemRota;
                mTUMagicItem.item.parent = SelfTF;
                mTUMagicItem.item.localPosition = new Vector3(0f, mBuildItemInfo.HPHeight + GameDefine.BUILDINFO_HEIGHT, 0f);

                ShowHideTUMagicItemProc(isShow);

                int layer = Model.gameObject.layer;
                if (mTUMagicItem.item.gameObject.layer != layer)
                {
                    foreach (Transform t in mTUMagicItem.children)
                    {
                        t.gameObject.layer = layer;
                    }
                }
            }
            else
            {
                ShowHideTUMagicItemProc(isShow);

                mBuildingManager.RemoveTUInfoLable(this.mTUMagicItem);
            }
            this.isTUMagicItemShow = isShow;
        }
    }

    /// <summary>
    /// Same countdown text and done-fraction slider as the troop item.
    /// </summary>
    private void TUMagicItemReflash(float time, int totaltime)
    {
        if (TUMagicItemRota != ck.rotation)
        {
            TUMagicItemRota = ck.rotation;
            mTUMagicItem.item.rotation = TUMagicItemRota;
        }
        mTUMagicItem.time.text = HelperTool.IntSecondsToDHString(HelperTool.Ceil(time));
        mTUMagicItem.slider.sliderValue = (totaltime - time) / totaltime;
    }

    #endregion

    #region 标题提示Item

    /// <summary>
    /// The show flag is stored before fetching, and hiding checks for null. Callers set the label
    /// text right after showing.
    /// </summary>
    void ShowHideTitleInfoItem(bool isShow)
    {
        if (isTitleInfoItemShow != isShow)
        {
            this.isTitleInfoItemShow = isShow;
            if (isShow)
            {
                mTitleInfoItem = mBuildingManager.GetTitleInfoItem();
                TitleInfoItemRota = ck.rotation;
                mTitleInfoItem.item.rotation = TitleInfoItemRota;
                mTitleInfoItem.item.parent = SelfTF;
                mTitleInfoItem.item.localPosition = new Vector3(0f, mBuildItemInfo.HPHeight + GameDefine.TITLEINFO_HEIGHT, 0f);
            }
            else
            {
                if (mTitleInfoItem != null)
                {
                    mBuildingManager.RemoveTitleInfoItem(this.mTitleInfoItem);
                    mTitleInfoItem = null;
                }
            }
        }
    }

    /// <summary>
    /// Runs each frame in Normal state. It copies ck's rotation onto the title item only when that
    /// rotation changes.
    /// </summary>
    void TitleInfoItemReflash()
    {
        if (isTitleInfoItemShow)
        {
            if (TitleInfoItemRota != ck.rotation)
            {
                TitleInfoItemRota = ck.rotation;
                mTitleInfoItem.item.rotation = TitleInfoItemRota;
            }
        }
    }

    #endregion

    #region 暂停恢复

    /// <summary>
    /// Chosen by building type. It is paired with ResumeSign around selection.
    /// </summary>
    void HideSign()
    {
        switch (mMilitaryBuildingType)
        {
            case MILITARY_BUILDING_TYPE.TrainTroops:
                HideSignForTrainSoilder();
                break;
            case MILITARY_BUILDING_TYPE.Research:
                HideSignForReserach();
                break;
            case MILITARY_BUILDING_TYPE.AdvanceSkill:
                HideSignForPracticeMagic();
                break;
        }
    }

    /// <summary>
    /// Restores the sign for the building's type after selection ends.
    /// </summary>
    void ResumeSign()
    {
        switch (mMilitaryBuildingType)
        {
            case MILITARY_BUILDING_TYPE.TrainTroops:
                ResumeSignForTrainSoilder();
                break;
            case MILITARY_BUILDING_TYPE.Research:
                ResumeSignForResearch();
                break;
            case MILITARY_BUILDING_TYPE.AdvanceSkill:
                ResumeSignForPracticeMagic();
                break;
        }
    }

    /// <summary>
    /// Stops with flag 1: the transition into 1 from a running queue shows the stopped text. The
    /// door closes, the UI is told and the item is hidden. The queue and the finished unit's time
    /// are kept for the restart.
    /// </summary>
    void TrainSoilderStopForFull()
    {
        ChangeTrainSoilderFlag(1);
        TrainCloseTheDoor();

        mUIMain.OpenCloseTrainStoped(true);
        ShowHideTUSoilderItem(false);
    }

    /// <summary>
    /// Practice stops the same way with flag 1, without a door.
    /// </summary>
    void PracticeMagicStopForFull()
    {
        ChangePracticeMagicFlag(1);

        mUIMain.OpenCloseMagicStoped(true);
        ShowHideTUMagicItem(false);
    }

    /// <summary>
    /// Pauses with flag 2. Going from 3 to 2 leaves the title as it is, while 1 → 2 and 0 → 2 hide
    /// it.
    /// </summary>
    void TrainSoilderStopForUpgrade()
    {
        ChangeTrainSoilderFlag(2);
        TrainCloseTheDoor();
        ShowHideTUSoilderItem(false);
    }

    /// <summary>
    /// Practice pauses with flag 2, and its progress item is hidden until the upgrade ends.
    /// </summary>
    void PracticeMagicStopForUpgrade()
    {
        ChangePracticeMagicFlag(2);
        ShowHideTUMagicItem(false);
    }

    /// <summary>
    /// Called from outside when population room frees up. It acts only on a queue stopped for full
    /// population. The finish time is set to now, so the waiting unit is delivered on the next
    /// Update, where the capacity check runs again.
    /// </summary>
    public void TrainSoilderConsumeForFull()
    {
        if (mMilitaryState == MILITARY_STATE.Normal_State && this.CreateSoilderFlag == 1)
        {
            if (mTrainInfo.TrainInfoList.Count > 0)
            {
                TrainOpenTheDoor();
                ChangeTrainSoilderFlag(3);
                // The unit had already finished counting when it stopped, so no extra time is
                // charged.
                curFinishTrainTime = mGameTimeManager.Local_Time;

                ShowHideTUSoilderItem(true);
                TroopDescribeInfo info = TroopDescribeConfig.GetInfo(mTrainInfo.TrainInfoList[0].TroopItemID);
                mTUSoilderItem.icon.spriteName = info.Icon;
                mTUSoilderItem.icon.MakePixelPerfect();
            }
            else
            {
                ChangeTrainSoilderFlag(0);
            }
        }
    }

    /// <summary>
    /// Practice restart after magic room frees up. As with training, the waiting unit completes on
    /// the next Update.
    /// </summary>
    public void PracticeMagicConsumeForFull()
    {
        if (mMilitaryState == MILITARY_STATE.Normal_State && this.CreateMagicFlag == 1)
        {
            if (mPracticeInfo.PracticeInfoList.Count > 0)
            {
                ChangePracticeMagicFlag(3);
                curFinishPracticeTime = mGameTimeManager.Local_Time;

                ShowHideTUMagicItem(true);
                MagicDescribeInfo info = MagicInfoConfig.GetDesInfo(mPracticeInfo.PracticeInfoList[0].MagicItemID);
                mTUMagicItem.icon.spriteName = info.Icon;
                mTUMagicItem.icon.MakePixelPerfect();
            }
            else
            {
                ChangePracticeMagicFlag(0);
            }
        }
    }

    /// <summary>
    /// Resumes training after an upgrade ends or is cancelled. The finish time moves later by the
    /// seconds since the upgrade started, plus one. TrnStartTime is rebuilt as the finish minus one
    /// unit's time. With an empty queue the building goes idle.
    /// </summary>
    void TrainSoilderConsumeForUpgrade()
    {
        if (mTrainInfo.TrainInfoList.Count > 0)
        {
            TrainOpenTheDoor();
            ChangeTrainSoilderFlag(3);

            // Example: finish 10:00:30, upgrade started at 10:00:10, now 10:05:10. That is 300 + 1
            // s, so the finish becomes 10:05:31 and the start is that time minus the unit's create
            // time.
            this.curFinishTrainTime = this.curFinishTrainTime.AddSeconds((this.mGameTimeManager.Local_Time - this.mBuildInfo.UpdStartTime).TotalSeconds + 1);
            mTrainInfo.TrnStartTime = this.curFinishTrainTime.AddSeconds(-TroopBattleAttributeConfig.GetInfo(mTrainInfo.TrainInfoList[0].TroopItemID, mGameData.BuildTroopInfoDict[mTrainInfo.TrainInfoList[0].TroopItemID].Level).CreateTime);

            ShowHideTUSoilderItem(true);
            TroopDescribeInfo info = TroopDescribeConfig.GetInfo(mTrainInfo.TrainInfoList[0].TroopItemID);
            mTUSoilderItem.icon.spriteName = info.Icon;
            mTUSoilderItem.icon.MakePixelPerfect();
        }
        else
        {
            ChangeTrainSoilderFlag(0);
        }
    }

    /// <summary>
    /// Practice version of the upgrade resume, shifting the practice finish by the same elapsed
    /// seconds plus one.
    /// </summary>
    void PracticeMagicConsumeForUpgrade()
    {
        if (mPracticeInfo.PracticeInfoList.Count > 0)
        {
            ChangePracticeMagicFlag(3);

            this.curFinishPracticeTime = this.curFinishPracticeTime.AddSeconds((this.mGameTimeManager.Local_Time - this.mBuildInfo.UpdStartTime).TotalSeconds + 1);
            mPracticeInfo.TrnStartTime = this.curFinishPracticeTime.AddSeconds(-MagicInfoConfig.GetAttInfo(mPracticeInfo.PracticeInfoList[0].MagicItemID, mGameData.BuildMagicInfoDict[mPracticeInfo.PracticeInfoList[0].MagicItemID].Level).CreateTime);

            ShowHideTUMagicItem(true);
            MagicDescribeInfo info = MagicInfoConfig.GetDesInfo(mPracticeInfo.PracticeInfoList[0].MagicItemID);
            mTUMagicItem.icon.spriteName = info.Icon;
            mTUMagicItem.icon.MakePixelPerfect();
        }
        else
        {
            ChangePracticeMagicFlag(0);
        }
    }
    
    /// <summary>
    /// Rebuilds the waiting total from scratch, used after a restore or a level change. Elsewhere
    /// the total is kept up to date step by step by queueing, cancelling and delivery.
    /// </summary>
    void CalculateCreateTotalTime()
    {
        switch (mMilitaryBuildingType)
        {
            case MILITARY_BUILDING_TYPE.TrainTroops:
                CreatTotalTime = 0;
                if (mTrainInfo.TrainInfoList.Count > 0)
                {
                    dataprotocol.CntUserTrainInfo curTrain = mTrainInfo.TrainInfoList[0];
                    // A head entry with a count of 1 adds nothing, because its one unit is the one
                    // counting down. Practice [M×1 at 30 s, N×4 at 15 s] gives 0 + 4×15 = 60.
                    if (curTrain.Num > 1)
                    {
                        CreatTotalTime += (curTrain.Num-1) * TroopBattleAttributeConfig.GetInfo(curTrain.TroopItemID, mGameData.BuildTroopInfoDict[curTrain.TroopItemID].Level).CreateTime;
                    }

                    for (int i = 1; i < mTrainInfo.TrainInfoList.Count; i++)
                    {
                        curTrain = mTrainInfo.TrainInfoList[i];
                        CreatTotalTime += (curTrain.Num) * TroopBattleAttributeConfig.GetInfo(curTrain.TroopItemID, mGameData.BuildTroopInfoDict[curTrain.TroopItemID].Level).CreateTime;
                    }
                }
                break;
            case MILITARY_BUILDING_TYPE.AdvanceSkill:
                CreatMagicTotalTime = 0;
                if (mPracticeInfo.PracticeInfoList.Count > 0)
                {
                    dataprotocol.CntUserPracticeInfo curMagic = mPracticeInfo.PracticeInfoList[0];
                    if (curMagic.Num > 1)
                    {
                        CreatMagicTotalTime += (curMagic.Num - 1) * MagicInfoConfig.GetAttInfo(curMagic.MagicItemID, mGameData.BuildMagicInfoDict[curMagic.MagicItemID].Level).CreateTime;
                    }

                    for (int i = 1; i < mPracticeInfo.PracticeInfoList.Count; i++)
                    {
                        curMagic = mPracticeInfo.PracticeInfoList[i];
                        CreatMagicTotalTime += (curMagic.Num) * MagicInfoConfig.GetAttInfo(curMagic.MagicItemID, mGameData.BuildMagicInfoDict[curMagic.MagicItemID].Level).CreateTime;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Sends the queued population, the capacity, the unlocked type and the total seconds left to
    /// the manager.
    /// </summary>
    void ReflashUITrainInfo()
    {
        int num = 0;
        foreach (dataprotocol.CntUserTrainInfo item in this.mTrainInfo.TrainInfoList)
        {
            num += TroopDescribeConfig.GetInfo(item.TroopItemID).Population * item.Num;
        }
        int ct = 0;
        // Stopped for full reports only CreatTotalTime. Running adds the current unit's remaining
        // seconds rounded up. Any other flag reports 0.
        if (CreateSoilderFlag == 1)
        {
            ct = CreatTotalTime;
        }
        else if (CreateSoilderFlag == 3)
        {
            ct = CreatTotalTime + HelperTool.Ceil((this.curFinishTrainTime - this.mGameTimeManager.Local_Time).TotalSeconds);
        }
        mBuildingManager.CurraheeTrainInfoReflash(num, this.TrainQueueLength, MilitaryLevelInfo.ArmsType, ct, this.mUnique);
    }

    void ReflashUIPracticeInfo()
    {
        int num = 0;
        foreach (dataprotocol.CntUserPracticeInfo item in this.mPracticeInfo.PracticeInfoList)
        {
            num += MagicInfoConfig.GetDesInfo(item.MagicItemID).Population * item.Num;
        }
        int ct = 0;
        if (CreateMagicFlag == 1)
        {
            ct = this.CreatMagicTotalTime;
        }
        else if (CreateMagicFlag == 3)
        {
            ct = this.CreatMagicTotalTime + HelperTool.Ceil((this.curFinishPracticeTime - this.mGameTimeManager.Local_Time).TotalSeconds);
        }
        mBuildingManager.PracticeInfoReflash(num, this.PracticeQueueLength, this.MilitaryLevelInfo.ArmsType, ct, this.mUnique);
    }

    /// <summary>
    /// Called when a troop's level changes during training. If that troop is at the head, its
    /// create time and population are reloaded from the new level, and the totals are rebuilt.
    /// </summary>
    public void RenewCreateSoilderInfoForSoilderUpgrade(int id)
    {
        if (mTrainInfo.TrainInfoList.Count > 0)
        {
            dataprotocol.CntUserTrainInfo curTrain = mTrainInfo.TrainInfoList[0];

            if (curTrain.TroopItemID == id)
            {
                TroopBattleInfo curleveinfo = TroopBattleAttributeConfig.TroopLevelDict[curTrain.TroopItemID][mGameData.BuildTroopInfoDict[curTrain.TroopItemID].Level];
                this.curCreateTime = curleveinfo.CreateTime;
                // The current finish moves later by one full unit time at the new level.
                this.curFinishTrainTime = this.curFinishTrainTime.AddSeconds(curCreateTime);
                this.curNeedPeople = TroopDescribeConfig.GetInfo(curTrain.TroopItemID).Population;

                CalculateCreateTotalTime();
            }
        }
    }

    public void RenewCreateMagicInfoForMagicUpgrade(int id)
    {
        if (mPracticeInfo.PracticeInfoList.Count > 0)
        {
            dataprotocol.CntUserPracticeInfo curPractice = mPracticeInfo.PracticeInfoList[0];

            if (curPractice.MagicItemID == id)
            {
                MagicAttributeInfo curleveinfo = MagicInfoConfig.MagicAttributeInfoDict[curPractice.MagicItemID][mGameData.BuildMagicInfoDict[curPractice.MagicItemID].Level];
                this.curCreateMagicTime = curleveinfo.CreateTime;
                this.curFinishPracticeTime = this.curFinishPracticeTime.AddSeconds(curCreateMagicTime);
                this.curNeedMagic = MagicInfoConfig.GetDesInfo(curPractice.MagicItemID).Population;

                CalculateCreateTotalTime();
            }
        }
    }

    /// <summary>
    /// Buys out the whole queue with cash. Population for every queued unit must fit first. The
    /// price comes from EC_TIME_NEED_CASH on the current unit's remaining seconds plus
    /// CreatTotalTime. Returns false when room is short or payment fails, and true otherwise,
    /// including when nothing was running.
    /// </summary>
    public bool TrainSoilderAccelerate()
    {
        if (this.CreateSoilderFlag == 3)
        {
            int needPeople = 0;

            foreach (dataprotocol.CntUserTrainInfo troopinfo in mTrainInfo.TrainInfoList)
            {
                needPeople += TroopDescribeConfig.GetInfo(troopinfo.TroopItemID).Population * troopinfo.Num;
            }
            // All queued units are counted here, not just the head. With People 40, Max_People 50
            // and 12 queued, 52 > 50 refuses the buy-out.
            if (mGameData.People + needPeople <= mGameData.Max_People)
            {
                DateTime now = mGameTimeManager.Local_Time;
                // Example: 25 s left on the current unit and CreatTotalTime 60 price 85 s of time.
                int cash = SceneMain.EC_TIME_NEED_CASH((curFinishTrainTime - now).TotalSeconds + CreatTotalTime);
                if (mSceneMain.ConsumePlayerCashAuto(cash))
                {
                    foreach (dataprotocol.CntUserTrainInfo item in mTrainInfo.TrainInfoList)
                    {
                        mGameData.BuildTroopInfoDict[item.TroopItemID].Num += item.Num;
                    }
                    mGameData.BuildTroopsEncryption();
                    NetTroop.instance.TroopTrainAccelerate(this.mUnique, now, cash);
                    this.mTrainInfo.TrainInfoList.Clear();

                    int sp = mGameData.People;
                    mGameData.People += needPeople;
                    HelperTool.PlaySound(soldier_ok.audio);
                    mBuildingManager.SourceCapcityChange(3, sp, mGameData.People);
                    mBuildingManager.PlayerPeopleSourceStorageChange();

                    mUIMain.FinishAllSoilderForUseCash();
                    ReflashUITrainInfo();
                    mUIMain.PopPromptMessage(500503);
                    return true;
                }
                return false;
            }
            else
            {
                // Different prompts are shown for population already at the cap and for a queue
                // that merely does not fit.
                if (mGameData.People == mGameData.Max_People)
                {
                    mUIMain.PopPromptMessage(150018);
                }
                else
                {
                    mUIMain.PopPromptMessage(150019);
                }
            }
            return false;
        }
        else
        {
            if (CreateSoilderFlag == 1)
            {
                mUIMain.PopPromptMessage(150018);
            }
            else if (CreateSoilderFlag == 0)
            {
                mUIMain.PopPromptMessage(150021);
            }
        }
        return true;
    }

    /// <summary>
    /// Magic buy-out, with the same rules as TrainSoilderAccelerate, using magic storage and
    /// without sound or capacity events.
    /// </summary>
    public bool PracticeMagicAccelerate()
    {
        if (this.CreateMagicFlag == 3)
        {
            int needMagic = 0;

            foreach (dataprotocol.CntUserPracticeInfo troopinfo in mPracticeInfo.PracticeInfoList)
            {
                needMagic += MagicInfoConfig.GetDesInfo(troopinfo.MagicItemID).Population * troopinfo.Num;
            }
            if (mGameData.Magics + needMagic <= mGameData.Max_Magics)
            {
                DateTime now = mGameTimeManager.Local_Time;
                int cash = SceneMain.EC_TIME_NEED_CASH((curFinishPracticeTime - now).TotalSeconds + CreatMagicTotalTime);
                if (mSceneMain.ConsumePlayerCashAuto(cash))
                {
                    foreach (dataprotocol.CntUserPracticeInfo item in mPracticeInfo.PracticeInfoList)
                    {
                        mGameData.BuildMagicInfoDict[item.MagicItemID].Num += item.Num;
                    }
                    mGameData.BuildMagicEncryption();
                    NetMagic.instance.MagicPracticeAccelerate(this.mUnique, now, cash);
                    this.mPracticeInfo.PracticeInfoList.Clear();
                    mGameData.Magics += needMagic;

                    mUIMain.FinishAllMagicForUseCash();
                    ReflashUIPracticeInfo();
                    mUIMain.PopPromptMessage(500504);
                    return true;
                }
                return false;
            }
            else
            {
                if (GameData.instance.Magics == GameData.instance.Max_Magics)
                {
                    mUIMain.PopPromptMessage(150029);
                }
                else
                {
                    mUIMain.PopPromptMessage(150031);
                }
            }
            return false;
        }
        else
        {
            if (CreateMagicFlag == 1)
            {
                mUIMain.PopPromptMessage(150029);
            }
            else if (CreateMagicFlag == 0)
            {
                mUIMain.PopPromptMessage(150032);
            }
        }
        return true;
    }

    /// <summary>
    /// Picks the title action from old × 16 + new. For example, running (3) to stopped (1) is 48 +
    /// 1 = 49, which shows the stopped text. Changes into 1 from 1, 2 or 3 show it, and 1 → 2 or 1
    /// → 3 hide it. Any of 0–3 → 0 shows the idle text only below the population cap. 0 → 1, 2 or 3
    /// hides it. Changes such as 3 → 2 or 2 → 3 leave the label as is.
    /// </summary>
    void ChangeTrainSoilderFlag(byte targetState)
    {
        if (mCanSignShow)
        {
            int curState = CreateSoilderFlag;
            // Flags are below 16, so shifting by 4 keeps the old value in the high nibble and the
            // new one in the low nibble.
            curState <<= 4;
            curState += targetState;

            switch (curState)
            {
                case 17:
                case 33:
                case 49:
                    ShowHideTitleInfoItem(true);
                    mTitleInfoItem.label.text = LanguageConfig.GetText(150016);
                    break;
                case 18:
                case 19:
                    ShowHideTitleInfoItem(false);
                    break;
                case 0:
                case 16:
                case 32:
                case 48:
                    if (mGameData.People < mGameData.Max_People)
                    {
                        ShowHideTitleInfoItem(true);
                        mTitleInfoItem.label.text = LanguageConfig.GetText(150013);
                    }
                    else
                    {
                        ShowHideTitleInfoItem(false);
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    ShowHideTitleInfoItem(false);
                    break;
            }
        }
        // The flag is stored even while signs are suppressed, so ResumeSign can redraw from the
        // final value.
        this.CreateSoilderFlag = targetState;
        mSignShowFlag = targetState;
    }

    /// <summary>
    /// Same transition table as ChangeTrainSoilderFlag, with magic storage deciding the idle case.
    /// </summary>
    void ChangePracticeMagicFlag(byte targetState)
    {
        if (mCanSignShow)
        {
            int curState = CreateMagicFlag;
            curState <<= 4;
            curState += targetState;

            switch (curState)
            {
                case 17:
                case 33:
                case 49:
                    ShowHideTitleInfoItem(true);
                    mTitleInfoItem.label.text = LanguageConfig.GetText(150027);
                    break;
                case 18:
                case 19:
                    ShowHideTitleInfoItem(false);
                    break;
                case 0:
                case 16:
                case 32:
                case 48:
                    if (mGameData.Magics < mGameData.Max_Magics)
                    {
                        ShowHideTitleInfoItem(true);
                        mTitleInfoItem.label.text = LanguageConfig.GetText(150026);
                    }
                    else
                    {
                        ShowHideTitleInfoItem(false);
                    }
                    break;
                case 1:
                case 2:
                case 3:
                     ShowHideTitleInfoItem(false);
                    break;
            }
        }
        this.CreateMagicFlag = targetState;
        mSignShowFlag = targetState;
    }

    /// <summary>
    /// Selection hides the label only for sign flags 0 and 1, the only ones that show a title here.
    /// </summary>
    void HideSignForTrainSoilder()
    {
        mCanSignShow = false;
        switch (mSignShowFlag)
        {
            case 0:
                ShowHideTitleInfoItem(false);
                break;
            case 1:
                ShowHideTitleInfoItem(false);
                break;
        }
    }

    /// <summary>
    /// Practice signs use the same flag values, so the training version serves both.
    /// </summary>
    void HideSignForPracticeMagic()
    {
        HideSignForTrainSoilder();
    }

    /// <summary>
    /// Redraws only in Normal state. Flag 0 shows the idle text only below the population cap, and
    /// flag 1 shows the stopped text.
    /// </summary>
    void ResumeSignForTrainSoilder()
    {
        mCanSignShow = true;
        if (mMilitaryState == MILITARY_STATE.Normal_State)
        {
            switch (mSignShowFlag)
            {
                case 0:
                    if (mGameData.People < mGameData.Max_People)
                    {
                        ShowHideTitleInfoItem(true);
                        mTitleInfoItem.label.text = LanguageConfig.GetText(150013);
                    }
                    break;
                case 1:
                    ShowHideTitleInfoItem(true);
                    mTitleInfoItem.label.text = LanguageConfig.GetText(150016);
                    break;
            }
        }
    }

    /// <summary>
    /// Same resume rules, with magic storage deciding the idle case.
    /// </summary>
    void ResumeSignForPracticeMagic()
    {
        mCanSignShow = true;
        if (mMilitaryState == MILITARY_STATE.Normal_State)
        {
            switch (mSignShowFlag)
            {
                case 0:
                    if (mGameData.Magics < mGameData.Max_Magics)
                    {
                        ShowHideTitleInfoItem(true);
                        mTitleInfoItem.label.text = LanguageConfig.GetText(150026);
                    }
                    break;
                case 1:
                    ShowHideTitleInfoItem(true);
                    mTitleInfoItem.label.text = LanguageConfig.GetText(150027);
                    break;
            }
        }
    }

    /// <summary>
    /// Re-runs the idle 0 → 0 transition, so the idle label follows the new cap: hidden once
    /// population reaches Max_People, shown again below it.
    /// </summary>
    public void PeopleCapcityFull()
    {
        if (CreateSoilderFlag == 0)
        {
            ChangeTrainSoilderFlag(0);
        }
    }

    /// <summary>
    /// Same refresh for the practice idle label against Max_Magics.
    /// </summary>
    public void MagicCapcityFull()
    {
        if (CreateMagicFlag == 0)
        {
            ChangePracticeMagicFlag(0);
        }
    }

    /// <summary>
    /// Debounce for the population-full push notice. Once 0.3 s of real time pass after the last
    /// queued unit, GameData is asked for a finish time. The notice is rescheduled that many
    /// seconds ahead, and delays of zero or less are skipped.
    /// </summary>
    void CalculateTrainFinishTime()
    {
        if (CalculateTrainFlag)
        {
            // realtimeSinceStartup is not affected by Time.timeScale, so the wait does not change
            // with game speed.
            if (Time.realtimeSinceStartup - CalculateTrainTime > 0.3f)
            {
                CalculateTrainFlag = false;
                DateTime mint = new DateTime();
                if (GameData.instance.GetTrainFinishTime(ref mint))
                {
                    // The old notice is cancelled before the new one is created, so only one
                    // population-full notice is pending.
                    int push = (int)(mint - mGameTimeManager.Local_Time).TotalSeconds;
                    if (push > 0)
                    {
                        SceneMain.CancelPush(PUSH_TYPE.PopulationFull_Type);
                        SceneMain.CreatePush(PUSH_TYPE.PopulationFull_Type, push);
                    }
                }

            }
        }
    }

    void CalculatePracticeFinishTime()
    {
        if (CalculatePracticeFlag)
        {
            if (Time.realtimeSinceStartup - CalculatePracticeTime > 0.3f)
            {
                CalculatePracticeFlag = false;
                DateTime mint = new DateTime();
                GameData.instance.GetPracticeFinishTime(ref mint);
            }
        }
    }

    /// <summary>
    /// Pauses a running research (3 → 2) and hides its item. An idle research passes its unchanged
    /// flag, and because the state is already Upgrade, its 0 → 0 transition hides the idle title.
    /// </summary>
    void ResearchSoilderStopForUpgrade()
    {
        byte temp = ResearchSoilderFlag;
        if (ResearchSoilderFlag == 3)
        {
            temp = 2;
            ShowHideTUSoilderItem(false);
        }
        ChangeResearchSoilderFlag(temp);
    }

    /// <summary>
    /// Magic research pauses the same way, and idle magic research hides its title for the same
    /// reason.
    /// </summary>
    void ResearchMagicStopForUpgrade()
    {
        byte temp = ResearchMagicFlag;
        if (ResearchMagicFlag == 3)
        {
            temp = 2;
            ShowHideTUMagicItem(false);
        }
        ChangeResearchMagicFlag(temp);
    }

    /// <summary>
    /// Resumes a paused research by moving both its start and its finish later by upgradetime, so
    /// the pause does not count toward research. For example, a finish of 12:00:00 with a 3600 s
    /// upgrade becomes 13:00:00.
    /// </summary>
    void ResearchSoilderConsumeForUpgrade(int upgradetime)
    {
        byte temp = ResearchSoilderFlag;
        if (ResearchSoilderFlag == 2)
        {
            temp = 3;

            ShowHideTUSoilderItem(true);
            mTUSoilderItem.icon.spriteName = TroopDescribeConfig.GetInfo(mResearchInfo.TroopItemID).Icon;
            mTUSoilderItem.icon.MakePixelPerfect();

            this.mResearchInfo.UpdStartTime = this.mResearchInfo.UpdStartTime.AddSeconds(upgradetime);
            this.curFinishResearchTime = curFinishResearchTime.AddSeconds(upgradetime);
        }
        ChangeResearchSoilderFlag(temp);
    }

    /// <summary>
    /// Magic version of the resume. Flags other than 2 pass through unchanged.
    /// </summary>
    void ResearchMagicConsumeForUpgrade(int upgradetime)
    {
        byte temp = ResearchMagicFlag;
        if (ResearchMagicFlag == 2)
        {
            temp = 3;

            ShowHideTUMagicItem(true);
            mTUMagicItem.icon.spriteName = MagicInfoConfig.GetDesInfo(mResearchMagicInfo.MagicItemID).Icon;
            mTUMagicItem.icon.MakePixelPerfect();

            this.mResearchMagicInfo.UpdStartTime = this.mResearchMagicInfo.UpdStartTime.AddSeconds(upgradetime);
            this.curFinishResearchMagicTime = curFinishResearchMagicTime.AddSeconds(upgradetime);
        }
        ChangeResearchMagicFlag(temp);
    }

    /// <summary>
    /// The price is the remaining seconds run through EC_TIME_NEED_CASH. On payment it completes
    /// the research like ResearchSoilderUpdate, also cancels the pending push and shows the new
    /// level. Returns false only when payment fails, and true when nothing is running.
    /// </summary>
    public bool ResearchSoilderAccelerate()
    {
        if (ResearchSoilderFlag == 3)
        {
            DateTime now = mGameTimeManager.Local_Time;
            TimeSpan spare = this.curFinishResearchTime - now;
            int cash = SceneMain.EC_TIME_NEED_CASH(spare.TotalSeconds);
            if (mSceneMain.ConsumePlayerCashAuto(cash))
            {
                ChangeResearchSoilderFlag(0);
                mResearchInfo.Level++;
                mGameData.BuildTroopsEncryption();
                mResearchInfo.State = 0;
                NetTroop.instance.TroopUpgradeAccelerate(mResearchInfo.TroopItemID, now, cash);
                SceneMain.CancelPush(PUSH_TYPE.SoilderUpgradeFinish_Type);
                mBuildingManager.FinishOneresearchSoilder(mResearchInfo.TroopItemID, mUnique);
                ShowHideTUSoilderItem(false);
                List<int> info1 = new List<int>() { mResearchInfo.Level };
                List<string> info2 = new List<string>() { LanguageConfig.GetText(TroopDescribeConfig.GetInfo(mResearchInfo.TroopItemID).Name) };
                mUIMain.PopPromptMessage(500505, info1, info2);
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Magic version of the research buy-out, with the same return values.
    /// </summary>
    public bool ResearchMagicAccelerate()
    {
        if (ResearchMagicFlag == 3)
        {
            DateTime now = mGameTimeManager.Local_Time;
            TimeSpan spare = this.curFinishResearchMagicTime - now;
            int cash = SceneMain.EC_TIME_NEED_CASH(spare.TotalSeconds);
            if (mSceneMain.ConsumePlayerCashAuto(cash))
            {
                ChangeResearchMagicFlag(0);
                mResearchMagicInfo.Level++;
                mGameData.BuildMagicEncryption();
                mResearchMagicInfo.State = 0;
                NetMagic.instance.MagicUpgradeAccelerate(mResearchMagicInfo.MagicItemID, now, cash);
                SceneMain.CancelPush(PUSH_TYPE.MagicUpgradeFinish_Type);

                mBuildingManager.FinishOneresearchMagic(mResearchMagicInfo.MagicItemID, mUnique);
                ShowHideTUMagicItem(false);

                List<int> info1 = new List<int>() { mResearchMagicInfo.Level };
                List<string> info2 = new List<string>() { LanguageConfig.GetText(MagicInfoConfig.GetDesInfo(mResearchMagicInfo.MagicItemID).Name) };
                mUIMain.PopPromptMessage(500505, info1, info2);
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Parameterless forms retry with the stored default id. This lets them sit in the
    /// TNRB_DELEGATE lists given to ShowUseCash.
    /// </summary>
    public bool ResearchOneSoilder()
    {
        return ResearchOneSoilder(default_Research_Soilder_ID);
    }

    public bool ResearchOneMagic()
    {
        return ResearchOneMagic(default_Research_Magic_ID);
    }

    /// <summary>
    /// Id of the research last refused because of missing crystal or a busy research slot. The
    /// retry and top-up callbacks read it.
    /// </summary>
    private int default_Research_Soilder_ID;
    private int default_Research_Magic_ID;

    /// <summary>
    /// Tops up the crystal shortfall for the stored troop's research price with cash. A balance of
    /// zero or less means nothing is missing and counts as success.
    /// </summary>
    public bool UseCashForResearchSourceNotEnough1()
    {
        TroopBattleInfo soilderleveinfo = TroopBattleAttributeConfig.GetInfo(default_Research_Soilder_ID, mGameData.BuildTroopInfoDict[default_Research_Soilder_ID].Level);
        int b = mSceneMain.GetPlayerCrystalBalance(soilderleveinfo.UPPrice);
        if (b > 0)
        {
            int cash = 0;
            if (!mSceneMain.PayCrystalUseCashAuto(b, ref cash))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Same top-up for the stored magic id's research price.
    /// </summary>
    public bool UseCashForResearchSourceNotEnough2()
    {
        MagicAttributeInfo magicleveinfo = MagicInfoConfig.GetAttInfo(default_Research_Magic_ID, mGameData.BuildMagicInfoDict[default_Research_Magic_ID].Level);
        int b = mSceneMain.GetPlayerCrystalBalance(magicleveinfo.UPPrice);
        if (b > 0)
        {
            int cash = 0;
            if (!mSceneMain.PayCrystalUseCashAuto(b, ref cash))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Title action from old × 16 + new. 0 → 0 shows the research idle text in Normal state and
    /// hides it otherwise, 0 → 3 hides it, and 3 → 0 (48) shows it. Pausing and resuming (3 ↔ 2)
    /// leave it unchanged.
    /// </summary>
    void ChangeResearchSoilderFlag(byte targetState)
    {
        if (mCanSignShow)
        {
            int curState = ResearchSoilderFlag;
            curState <<= 4;
            curState += targetState;

            switch (curState)
            {
                case 0:
                    if (mMilitaryState != MILITARY_STATE.Normal_State)
                    {
                        ShowHideTitleInfoItem(false);
                    }
                    else
                    {
                        ShowHideTitleInfoItem(true);
                        mTitleInfoItem.label.text = LanguageConfig.GetText(150015);
                    }
                    break;
                case 3:
                    ShowHideTitleInfoItem(false);
                    break;
                case 48:
                    ShowHideTitleInfoItem(true);
                    mTitleInfoItem.label.text = LanguageConfig.GetText(150015);
                    break;
            }
        }
        ResearchSoilderFlag = targetState;
        mSignShowFlag = targetState;
    }

    /// <summary>
    /// Same table as ChangeResearchSoilderFlag, with the same idle text.
    /// </summary>
    void ChangeResearchMagicFlag(byte targetState)
    {
        if (mCanSignShow)
        {
            int curState = ResearchMagicFlag;
            curState <<= 4;
            curState += targetState;

            switch (curState)
            {
                case 0:
                    if (mMilitaryState != MILITARY_STATE.Normal_State)
                    {
                        ShowHideTitleInfoItem(false);
                    }
                    else
                    {
                        ShowHideTitleInfoItem(true);
                        mTitleInfoItem.label.text = LanguageConfig.GetText(150015);
                    }
                    break;
                case 3:
                    ShowHideTitleInfoItem(false);
                    break;
                case 48:
                    ShowHideTitleInfoItem(true);
                    mTitleInfoItem.label.text = LanguageConfig.GetText(150015);
                    break;
            }
        }
        ResearchMagicFlag = targetState;
        mSignShowFlag = targetState;
    }

    /// <summary>
    /// Research shows a title only when idle, so only flag 0 needs hiding on selection.
    /// </summary>
    void HideSignForReserach()
    {
        mCanSignShow = false;
        switch (mSignShowFlag)
        {
            case 0:
                ShowHideTitleInfoItem(false);
                break;
        }
    }

    /// <summary>
    /// Redraws the idle research text after selection, only in Normal state.
    /// </summary>
    void ResumeSignForResearch()
    {
        mCanSignShow = true;
        switch (mSignShowFlag)
        {
            case 0:
                if (mMilitaryState == MILITARY_STATE.Normal_State)
                {
                    ShowHideTitleInfoItem(true);
                    mTitleInfoItem.label.text = LanguageConfig.GetText(150015);
                }
                break;
        }
    }

    /// <summary>
    /// Restarts the opening clip from the beginning, even if a door clip is still playing, and
    /// starts the particles 0.1 s later through WaitToOpenDoor. The coroutine is started by name
    /// because StopCoroutine with a string stops only coroutines started that way. isDoorOpening
    /// marks the delay as pending.
    /// </summary>
    private void TrainOpenTheDoor()
    {
        TrainPS.active = true;
        TrainPS.Clear();
        if (OpenCloseDoorAnim.isPlaying)
        {
            OpenCloseDoorAnim.Stop();
        }
        OpenCloseDoorAnim.Play("barracks_1");

        isDoorOpening = true;
        StartCoroutine("WaitToOpenDoor");        
    }

    private bool isDoorOpening = false;

    /// <summary>
    /// Clears the pending mark before playing the particles, so a later close does not stop a clip
    /// that has already opened.
    /// </summary>
    private IEnumerator WaitToOpenDoor()
    {
        yield return new WaitForSeconds(0.1f);
        isDoorOpening = false;
        TrainPS.Play();
    }

    /// <summary>
    /// Stops and hides the particles at once. If the open delay is still pending, it is cancelled
    /// and the opening clip stopped before the closing clip plays.
    /// </summary>
    private void TrainCloseTheDoor()
    {
        TrainPS.Stop();
        TrainPS.Clear();
        TrainPS.active = false;

        if (isDoorOpening)
        {
            StopCoroutine("WaitToOpenDoor");
            OpenCloseDoorAnim.Stop();
        }
        OpenCloseDoorAnim.Play("barracks_2");
    }

    /// <summary>
    /// Gold is checked before crystal, matching PE_Upgrade, so only the resource the upgrade
    /// charges is topped up with cash.
    /// </summary>
    public bool UseCashForBuildUpgradeSourceNotEnough()
    {
        if (MilitaryLevelInfo.Gold > 0)
        {
            int b = mSceneMain.GetPlayerGoldBalance(MilitaryLevelInfo.Gold);
            if (b > 0)
            {
                int cash = 0;
                if (!mSceneMain.PayGoldUseCashAuto(b, ref cash))
                {
                    return false;
                }
            }
        }
        else if (MilitaryLevelInfo.Crystal > 0)
        {
            int b = mSceneMain.GetPlayerCrystalBalance(MilitaryLevelInfo.Crystal);
            if (b > 0)
            {
                int cash = 0;
                if (!mSceneMain.PayCrystalUseCashAuto(b, ref cash))
                {
                    return false;
                }
            }
        }
        return true;
    }

    #endregion

    #region 受击

    //--------战斗
    public override void BuildingBeAttacked(int damage,int akType)
    {
        
        // Damage is scaled by the attack type against this building's DSType, then truncated: 100
        // × 1.5 removes 150 HP. A lethal hit returns the bar, marks the building dead with HP
        // clamped to 0 and enters Relic_State. Once isAlive is false, later hits are ignored.
        if (this.isAlive)
        {
            this.HP -= (int)(damage * AttributeTableConfig.GetParameter(akType, mBuildItemInfo.DSType));
            if (this.HP <= 0)
            {
                if (isBloodShow)
                {
                    ArmyManager.instance.ReturnWarBlood(warBlood);
                    isBloodShow = false;
                }
                this.isAlive = false;
                HP = 0;
                this.ChangeMilitaryState(MILITARY_STATE.Relic_State);
            }
            else
            {
                // A hit while the bar shows restarts the 2 s opaque hold and cancels any fade in
                // progress.
                if (isBloodShow)
                {
                    startGradient = false;
                    bloodTime = 0f;
                    bloodColor.a = 1f;
                    warBlood.fw_sprite.color = bloodColor;
                    warBlood.bg_sprite.color = bloodColor;
                }
                else
                {
                    isBloodShow = true;
                    warBlood = ArmyManager.instance.GetWarBlood();
                    warBlood.tf.parent = this.SelfTF;
                    warBlood.tf.localPosition = new Vector3(0, mBuildItemInfo.HPHeight, 0);

                    // Bar sizes come from HPLength. With 120, the background is 120 wide, the fill
                    // 110, and the fill is offset by −120 / 200 = −0.6.
                    warBlood.blood_silder.fullSize = new Vector2(mBuildItemInfo.HPLength - 10, warBlood.blood_silder.fullSize.y);

                    Vector3 curscale;

                    curscale = warBlood.bg_tf.localScale;
                    curscale.x = mBuildItemInfo.HPLength;
                    warBlood.bg_tf.localScale = curscale;

                    curscale = warBlood.fw_tf.localScale;
                    curscale.x = mBuildItemInfo.HPLength - 10;
                    warBlood.fw_tf.localScale = curscale;

                    bloodRota = ck.rotation;
                    warBlood.tf.rotation = this.bloodRota;
                    warBlood.blood_tf.localPosition = new Vector3(mBuildItemInfo.HPLength / -200f, 0, 0);
                }
                // The fill fraction is HP over the level's maximum, so 300 of 1200 gives 0.25.
                warBlood.blood_silder.sliderValue = (float)HP / (float)MilitaryLevelInfo.HP;
            }
        }
    }

    #endregion

    /// <summary>
    /// Acts only from Normal state outside design mode. The base call comes first, then entering
    /// Upgrade_State computes UpgradeFinishTime from mBuildInfo.UpdStartTime, and the building's
    /// work is paused.
    /// </summary>
    protected override void BuildingStartUpgrade()
    {
        if (mMilitaryState == MILITARY_STATE.Normal_State && !mIsDesgin)
        {
            base.BuildingStartUpgrade();

            this.ChangeMilitaryState(MILITARY_STATE.Upgrade_State);

            switch (mMilitaryBuildingType)
            {
                case MILITARY_BUILDING_TYPE.TrainTroops:
                    TrainSoilderStopForUpgrade();
                    break;
                case MILITARY_BUILDING_TYPE.Research:
                    ResearchSoilderStopForUpgrade();
                    ResearchMagicStopForUpgrade();
                    break;
                case MILITARY_BUILDING_TYPE.AdvanceSkill:
                    PracticeMagicStopForUpgrade();
                    break;
            }
            // The push notice is timed with this level's upgrade length and names the next level.
            SceneMain.CreatePush(PUSH_TYPE.BuildUpgradeFinish_Type, this.mUnique, this.MilitaryLevelInfo.Time, this.mBuildInfo.Level + 1, LanguageConfig.GetText(this.mBuildItemInfo.Name));
            mBuildingManager.GetPlayBuildAudioSource(SelfTF.position, "building_start");
        }
        
    }

    /// <summary>
    /// Raises the level and reloads MilitaryLevelInfo before the base and component setup. Paused
    /// work then resumes: training and practice through their ConsumeForUpgrade methods, and
    /// research moved later by the pause.
    /// </summary>
    public override void BuildingEndUpgrade(bool isAcc)
    {
        mBuildInfo.Level++;
        mTaskManager.ReflashTask(protocol.EnumTaskCondType.ETCT_BuildLevel, mBuildInfo.BuildItemID, mBuildInfo.Level);
        mBuildInfo.State = 1;
        MilitaryLevelInfo = BuildingLevelConfig.Military_GetDictInfo(mBuildItemInfo.ID, mBuildInfo.Level);

        base.BuildingEndUpgrade(isAcc);
        MilitaryCompentInit();

        ChangeMilitaryState(MILITARY_STATE.Normal_State);

        switch (mMilitaryBuildingType)
        {
            case MILITARY_BUILDING_TYPE.TrainTroops:

                TrainQueueLength = MilitaryLevelInfo.Queuelength;
                // The troop type this level unlocks gets level 1 if it has none yet, which makes
                // it trainable and researchable.
                dataprotocol.CntUserTroopInfo teminfo = mGameData.BuildTroopInfoDict[MilitaryLevelInfo.ArmsType];
                if (teminfo.Level <= 0)
                    teminfo.Level = 1;
                TrainSoilderConsumeForUpgrade();

                break;
            case MILITARY_BUILDING_TYPE.Research:

                SoilderUpgradeInfo = TroopBattleAttributeConfig.GetSoilderUpgradeInfo(mBuildInfo.Level);

                int UpgradeTime;
                if (isAcc)
                {
                    // A hurried upgrade pauses research only for the time actually spent; 125.3 s
                    // after the start gives 126. A normal upgrade uses the full upgrade time.
                    UpgradeTime = HelperTool.Ceil((GameTimeManager.instance.Local_Time - this.mBuildInfo.UpdStartTime).TotalSeconds);
                }
                else
                {
                    // Read at Level − 1 because Level was already raised, so this is the length of
                    // the upgrade just finished.
                    UpgradeTime = BuildingLevelConfig.Military_GetDictInfo(this.mBuildItemInfo.ID, (byte)(this.mBuildInfo.Level - 1)).Time;
                }

                // Magic is checked first. The troop method changes nothing unless its own flag is
                // 2.
                if (ResearchMagicFlag == 2)
                    ResearchMagicConsumeForUpgrade(UpgradeTime);
                else
                    ResearchSoilderConsumeForUpgrade(UpgradeTime);

                MagicUpgradeInfo = MagicInfoConfig.GetMagicUpgradeInfo(mBuildInfo.Level);
                break;
            case MILITARY_BUILDING_TYPE.AdvanceSkill:

                PracticeQueueLength = MilitaryLevelInfo.Queuelength;
                dataprotocol.CntUserMagicInfo teminfo2 = mGameData.BuildMagicInfoDict[MilitaryLevelInfo.ArmsType];
                if (teminfo2.Level <= 0)
                    teminfo2.Level = 1;
                PracticeMagicConsumeForUpgrade();
                // PracticeMagicConsumeForFull does nothing unless practice was stopped for full
                // storage. The new Queuelength then becomes Max_Magics.
                PracticeMagicConsumeForFull();
                this.mGameData.Max_Magics = MilitaryLevelInfo.Queuelength;

                break;
        }
    }

    /// <summary>
    /// For training and practice types, creates and registers an empty queue record with State 2
    /// before any work can be queued.
    /// </summary>
    public override void BuildingStartConstruct()
    {
        base.BuildingStartConstruct();

        ChangeMilitaryState(MILITARY_STATE.Construct_State);

        switch (mMilitaryBuildingType)
        {
            case MILITARY_BUILDING_TYPE.TrainTroops:

                mTrainInfo = new dataprotocol.CntUserTrainBuildInfo();
                mTrainInfo.BuildID = this.mUnique;
                mTrainInfo.State = 2;
                mTrainInfo.TrainInfoList = new List<dataprotocol.CntUserTrainInfo>();
                GameData.instance.BuildTrainInfoDict.Add(mUnique, mTrainInfo);

                break;
            case MILITARY_BUILDING_TYPE.AdvanceSkill:

                this.mPracticeInfo = new dataprotocol.CntUserPracticeBuildInfo();
                this.mPracticeInfo.BuildID = mUnique;
                this.mPracticeInfo.State = 2;
                this.mPracticeInfo.PracticeInfoList = new List<dataprotocol.CntUserPracticeInfo>();
                GameData.instance.BuildPracticeInfoDict.Add(this.mUnique, mPracticeInfo);

                break;
        }
        mBuildingManager.GetPlayBuildAudioSource(SelfTF.position, "building_start");
    }

    /// <summary>
    /// Sets level 1 and State 1 and loads the level 1 config. The first unit type is unlocked at
    /// level 1 and the building starts idle. Here the base and component setup run last, after the
    /// queue setup, unlike in BuildingEndUpgrade.
    /// </summary>
    public override void BuildingEndConstruct(bool isAcc)
    {
        mBuildInfo.Level = 1;
        mTaskManager.ReflashTask(protocol.EnumTaskCondType.ETCT_BuildLevel, mBuildInfo.BuildItemID, mBuildInfo.Level);
        mBuildInfo.State = 1;
        MilitaryLevelInfo = BuildingLevelConfig.Military_GetDictInfo(mBuildItemInfo.ID, mBuildInfo.Level);

        switch (mMilitaryBuildingType)
        {
            case MILITARY_BUILDING_TYPE.TrainTroops:

                TrainQueueLength = MilitaryLevelInfo.Queuelength;
                // A record exists if construction started in this session; otherwise one is
                // created and registered under mUnique.
                if (mTrainInfo == null)
                {
                    mTrainInfo = new dataprotocol.CntUserTrainBuildInfo();
                    mTrainInfo.BuildID = this.mUnique;
                    mTrainInfo.State = 2;
                    mTrainInfo.TrainInfoList = new List<dataprotocol.CntUserTrainInfo>();
                    GameData.instance.BuildTrainInfoDict.Add(mUnique, mTrainInfo);
                }

                // The record's State becomes 0 once construction has finished.
                mTrainInfo.State = 0;

                dataprotocol.CntUserTroopInfo teminfo = mGameData.BuildTroopInfoDict[MilitaryLevelInfo.ArmsType];
                if (teminfo.Level <= 0)
                    teminfo.Level = 1;
                ChangeTrainSoilderFlag(0);
                break;
            case MILITARY_BUILDING_TYPE.AdvanceSkill:

                PracticeQueueLength = MilitaryLevelInfo.Queuelength;
                if (mPracticeInfo == null)
                {
                    this.mPracticeInfo = new dataprotocol.CntUserPracticeBuildInfo();
                    this.mPracticeInfo.BuildID = mUnique;
                    this.mPracticeInfo.PracticeInfoList = new List<dataprotocol.CntUserPracticeInfo>();
                    GameData.instance.BuildPracticeInfoDict.Add(this.mUnique, mPracticeInfo);
                }

                this.mPracticeInfo.State = 0;

                dataprotocol.CntUserMagicInfo teminfo2 = mGameData.BuildMagicInfoDict[MilitaryLevelInfo.ArmsType];
                if (teminfo2.Level <= 0)
                    teminfo2.Level = 1;
                ChangePracticeMagicFlag(0);
                this.mGameData.Max_Magics = MilitaryLevelInfo.Queuelength;
                break;
            case MILITARY_BUILDING_TYPE.Research:

                SoilderUpgradeInfo = TroopBattleAttributeConfig.GetSoilderUpgradeInfo(mBuildInfo.Level);
                MagicUpgradeInfo = MagicInfoConfig.GetMagicUpgradeInfo(mBuildInfo.Level);

                break;
        }

        // MilitaryCompentInit runs only after the base finishes construction.
        base.BuildingEndConstruct(isAcc);
        MilitaryCompentInit();
    }

    public override void CancelBuildingConstruct()
    {
        base.CancelBuildingConstruct();
    }

    /// <summary>
    /// Refunds half the upgrade price, gold first and crystal otherwise. The building returns to
    /// Normal and the paused work resumes. The base cancel runs last.
    /// </summary>
    public override void CancelBuildingUpgrade()
    {
        if (MilitaryLevelInfo.Gold > 0)
        {
            // Integer division, so 1001 gold returns 500. The prompt appears only when some of the
            // refund fit into storage.
            int gold = MilitaryLevelInfo.Gold / 2;
            int realGold = mSceneMain.AddPlayerGold(gold);
            if (realGold > 0)
                mUIMain.PopPromptMessage(150022);
            mBuildingManager.CancelBuilding(mUnique, GameTimeManager.instance.Local_Time, protocol.EnumMoneyType.EMT_Gold, gold);
        }
        else if (MilitaryLevelInfo.Crystal > 0)
        {
            int crystal = MilitaryLevelInfo.Crystal / 2;
            int realCrystal = mSceneMain.AddPlayerCrystal(crystal);
            if (realCrystal > 0)
                mUIMain.PopPromptMessage(150020);
            mBuildingManager.CancelBuilding(mUnique, GameTimeManager.instance.Local_Time, protocol.EnumMoneyType.EMT_Crystal, crystal);
        }

        // The state becomes Normal before the work resumes, so research titles see Normal state.
        ChangeMilitaryState(MILITARY_STATE.Normal_State);

        switch (mMilitaryBuildingType)
        {
            case MILITARY_BUILDING_TYPE.TrainTroops:
                TrainSoilderConsumeForUpgrade();
                break;
            case MILITARY_BUILDING_TYPE.AdvanceSkill:
                PracticeMagicConsumeForUpgrade();
                break;
            case MILITARY_BUILDING_TYPE.Research:
                // Research resumes shifted by the elapsed seconds rounded up. Both methods are
                // called, but each acts only when its flag is 2.
                int upgradetime = HelperTool.Ceil((GameTimeManager.instance.Local_Time - this.mBuildInfo.UpdStartTime).TotalSeconds);
                ResearchSoilderConsumeForUpgrade(upgradetime);
                ResearchMagicConsumeForUpgrade(upgradetime);
                break;
        }

        base.CancelBuildingUpgrade();
    }

    #region 玩家操作方法组

    //建筑响应按钮 GetBuildingPlayerActions

    
    public override void PA_Cancel()
    {
        // Only asks for confirmation, with BuildingManager.ExecuteCancel as the confirm callback.
        // PE_Cancel does the actual cancel.
        base.PA_Cancel();
        if (mMilitaryState == MILITARY_STATE.Construct_State)
        {
            UIMain.instance.OpenBuildCancelBoxPanel(LanguageConfig.GetText(140208), LanguageConfig.GetText(131001), new UIMain.OnBoxFunc(BuildingManager.instance.ExecuteCancel));
        }
        else if (mMilitaryState == MILITARY_STATE.Upgrade_State)
        {
            UIMain.instance.OpenBuildCancelBoxPanel(LanguageConfig.GetText(140208), LanguageConfig.GetText(131002), new UIMain.OnBoxFunc(BuildingManager.instance.ExecuteCancel));
        }
    }

    /// <summary>
    /// Returns true in every case. A building that is neither constructing nor upgrading is left
    /// unchanged.
    /// </summary>
    public override bool PE_Cancel()
    {
        if (mMilitaryState == MILITARY_STATE.Construct_State)
        {
            CancelBuildingConstruct();
        }
        else if (mMilitaryState == MILITARY_STATE.Upgrade_State)
        {
            CancelBuildingUpgrade();
            // CancelBuildingUpgrade already switched to Normal, so this repeats the same state.
            ChangeMilitaryState(MILITARY_STATE.Normal_State);
        }
        return true;
    }

    /// <summary>
    /// Info is always offered. A building that is constructing or upgrading adds Cancel and
    /// FinishNow, priced from its remaining seconds. Otherwise it adds Upgrade below the max level,
    /// plus the action for its type.
    /// </summary>
    public override List<PlayerActionInfo> GetBuildingPlayerActions()
    {
        List<PlayerActionInfo> actions = new List<PlayerActionInfo>();
        actions.Add(new PlayerActionInfo(PlayerAction.Info));
        
        if (mMilitaryState == MILITARY_STATE.Construct_State)
        {
            actions.Add(new PlayerActionInfo(PlayerAction.Cancel));
            actions.Add(new PlayerActionInfo(PlayerAction.FinishNow, SceneMain.EC_TIME_NEED_CASH((ConstructFinishTime - GameTimeManager.instance.Local_Time).TotalSeconds), 3));
        }
        else if (mMilitaryState == MILITARY_STATE.Upgrade_State)
        {
            actions.Add(new PlayerActionInfo(PlayerAction.Cancel));
            actions.Add(new PlayerActionInfo(PlayerAction.FinishNow, SceneMain.EC_TIME_NEED_CASH((UpgradeFinishTime - GameTimeManager.instance.Local_Time).TotalSeconds), 3));
        }
        else
        {
            // The Upgrade entry carries all three prices from the current level's row.
            if (mBuildInfo.Level < mBuildItemInfo.MaxLevel)
                actions.Add(new PlayerActionInfo(PlayerAction.Upgrade, MilitaryLevelInfo.Gold, MilitaryLevelInfo.Crystal, MilitaryLevelInfo.Cash));
            switch (mMilitaryBuildingType)
            {
                case MILITARY_BUILDING_TYPE.TrainTroops:
                    actions.Add(new PlayerActionInfo(PlayerAction.TrainsTroops));
                    break;
                case MILITARY_BUILDING_TYPE.Research:
                    actions.Add(new PlayerActionInfo(PlayerAction.Research));
                    break;
                case MILITARY_BUILDING_TYPE.AdvanceSkill:
                    actions.Add(new PlayerActionInfo(PlayerAction.AdvanceSkill));
                    break;
            }
        }
        return actions;
    }

    protected override void ShowRelic()
    {
        base.ShowRelic();
    }

    /// <summary>
    /// Works out how much gold and crystal the upgrade needs before opening the panel.
    /// </summary>
    public override void PA_Upgrade()
    {
        int gold = 0, crystal = 0;
        CalculationConsumeSourceData(ref gold, ref crystal, MilitaryLevelInfo.Gold, MilitaryLevelInfo.Crystal, MilitaryLevelInfo.Cash);
        mUIMain.OpenMilitaryUpgradePanel(gold, crystal, mMilitaryBuildingType, mBuildInfo, mBuildItemInfo, MilitaryLevelInfo);
    }

    /// <summary>
    /// Opens the barracks panel with the live queue, start time, flag and waiting total, then sends
    /// the capacity summary.
    /// </summary>
    public override void PA_TrainsTroops()
    {
        mUIMain.OpenTheCurrahee(mTrainInfo.TrainInfoList, mTrainInfo.TrnStartTime, CreateSoilderFlag, CreatTotalTime);
        ReflashUITrainInfo();
    }

    /// <summary>
    /// The base action runs before the practice panel opens.
    /// </summary>
    public override void PA_PracticeMagic()
    {
        base.PA_PracticeMagic();

        mUIMain.OpenTheAdvanceSkill(mPracticeInfo.PracticeInfoList, mPracticeInfo.TrnStartTime, CreateMagicFlag, CreatMagicTotalTime);
        ReflashUIPracticeInfo();
    }

    /// <summary>
    /// Opens the research UI on the running item with its seconds left, troop research first. A
    /// paused research (flag 2) opens the plain shop.
    /// </summary>
    public override void PA_Research()
    {
        if (this.ResearchSoilderFlag == 3)
        {
            mUIMain.OpenResearchShop(mResearchInfo, HelperTool.Ceil((this.curFinishResearchTime - GameTimeManager.instance.Local_Time).TotalSeconds));
        }
            
        else if (this.ResearchMagicFlag == 3)
        {
            mUIMain.SetResearchMagic(this.mResearchMagicInfo, HelperTool.Ceil((this.curFinishResearchMagicTime - GameTimeManager.instance.Local_Time).TotalSeconds));
        }
        else
        {
            mUIMain.OpenResearchShop();
        }
    }

    public override void PA_Info()
    {
        mUIMain.OpenMilitaryInfoPanel(this.mMilitaryBuildingType, this.mBuildInfo, this.mBuildItemInfo, this.MilitaryLevelInfo);
    }

    //-------------------------------------------------------

    public override void PA_AdvanceSkill()
    {
        // The advance-skill action opens the same practice panel.
        PA_PracticeMagic();
    }

    /// <summary>
    /// Checks in order: castle level, storage cap for the price, a free builder, then payment. A
    /// price above the storage cap could never be held, so it is refused without a cash offer.
    /// </summary>
    public override bool PE_Upgrade()
    {
        byte curCastleLv = mGameData.GetHouseBuildInfo().Level;
        if (MilitaryLevelInfo.DependCastleLevel > curCastleLv)
        {
            List<int> info = new List<int>();
            info.Add(MilitaryLevelInfo.DependCastleLevel);
            mUIMain.PopPromptMessage(150005, info);
            OnUpgradeCastleLevelNotEnough();
            return false;
        }

        if (MilitaryLevelInfo.Gold > 0)
        {
            // Gold is used whenever the gold price is above zero. Crystal is checked only for a
            // level with no gold price.
            if (MilitaryLevelInfo.Gold > mGameData.Max_Gold)
            {
                mUIMain.PopPromptMessage(150006);
                OnUpgradeMaxGoldNotEnough();
                return false;
            }
        }
        else if (MilitaryLevelInfo.Crystal > 0)
        {
            if (MilitaryLevelInfo.Crystal > mGameData.Max_Crystal)
            {
                mUIMain.PopPromptMessage(150006);
                OnUpgradeMaxCrystalNotEnough();
                return false;
            }
        }

        // The builder check runs before any resource is taken, so a refusal here costs nothing.
        if (mSceneMain.ConsumeOneBuildierCheck())
        {
            bool isOk = false;
            if (MilitaryLevelInfo.Gold > 0)
            {
                isOk = mSceneMain.ConsumePlayerGold(MilitaryLevelInfo.Gold);
                if (!isOk)
                {
                    // Short on resources: the cash dialog gets a top-up callback first, then
                    // PE_Upgrade itself as the retry.
                    List<TNRB_DELEGATE> info = new List<TNRB_DELEGATE>();
                    info.Add(UseCashForBuildUpgradeSourceNotEnough);
                    info.Add(PE_Upgrade);
                    mBuildingManager.ShowUseCash(USECASH_TYPE.GoldNotEnough, mSceneMain.GetPlayerGoldBalance(MilitaryLevelInfo.Gold), default(DateTime), info);
                }
            }
            else if (MilitaryLevelInfo.Crystal > 0)
            {
                isOk = mSceneMain.ConsumePlayerCrystal(MilitaryLevelInfo.Crystal);
                if (!isOk)
                {
                    List<TNRB_DELEGATE> info = new List<TNRB_DELEGATE>();
                    info.Add(UseCashForBuildUpgradeSourceNotEnough);
                    info.Add(PE_Upgrade);
                    mBuildingManager.ShowUseCash(USECASH_TYPE.CrystalNotEnough, mSceneMain.GetPlayerCrystalBalance(MilitaryLevelInfo.Crystal), default(DateTime), info);
                }
            }
            else if (MilitaryLevelInfo.Cash > 0)
            {
                isOk = mSceneMain.ConsumePlayerCashAuto(MilitaryLevelInfo.Cash);
            }
            if (isOk)
            {
                base.PE_Upgrade();
            }

            return isOk;
        }
        else
        {
            // No free builder: the cash dialog's only callback is PE_Upgrade, to retry.
            List<TNRB_DELEGATE> info = new List<TNRB_DELEGATE>();
            info.Add(PE_Upgrade);
            mBuildingManager.ShowUseCash(USECASH_TYPE.BuildQueueNotEnough, 0, default(DateTime), info);
        }
        return false;
    }

    /// <summary>
    /// The price is based on the remaining seconds of the current phase.
    /// </summary>
    public override void PA_FinishNow()
    {
        DateTime finishtime = new DateTime();
        if (mMilitaryState == MILITARY_STATE.Construct_State)
        {
            finishtime = ConstructFinishTime;
        }
        else if (mMilitaryState == MILITARY_STATE.Upgrade_State)
        {
            finishtime = UpgradeFinishTime;
        }
        int requireCash = SceneMain.EC_TIME_NEED_CASH((finishtime - GameTimeManager.instance.Local_Time).TotalSeconds);

        // A positive GetPlayerCashBalance is taken as a shortfall and sends the player to the
        // shop. Otherwise the cash dialog gets BuildingAccelerate to run on confirm.
        if (mSceneMain.GetPlayerCashBalance(requireCash) > 0)
        {
            UIMain.instance.ShowUCForGoToShop();
        }
        else
        {
            List<TNRB_DELEGATE> info = new List<TNRB_DELEGATE>();
            info.Add(BuildingAccelerate);
            mBuildingManager.ShowUseCash(USECASH_TYPE.BuildUCAcc, requireCash, default(DateTime), info);
        }
    }

    /// <summary>
    /// After the base text refresh, rewrites the idle title text for this type. It does this only
    /// when idle, the title is shown, signs are allowed and the item exists.
    /// </summary>
    public override void PA_UpdateText()
    {
        base.PA_UpdateText();
        switch (mMilitaryBuildingType)
        {
            case MILITARY_BUILDING_TYPE.TrainTroops:
                if(CreateSoilderFlag == 0 && isTitleInfoItemShow && mCanSignShow && mTitleInfoItem != null)
                {
                    mTitleInfoItem.label.text = LanguageConfig.GetText(150013);
                }
                break;
            case MILITARY_BUILDING_TYPE.Research:
                if (ResearchSoilderFlag == 0 && ResearchMagicFlag == 0 && isTitleInfoItemShow && mCanSignShow && mTitleInfoItem != null)
                {
                    mTitleInfoItem.label.text = LanguageConfig.GetText(150015);
                }
                break;
            case MILITARY_BUILDING_TYPE.AdvanceSkill:
                if (CreateMagicFlag == 0 && isTitleInfoItemShow && mCanSignShow && mTitleInfoItem != null)
                {
                    mTitleInfoItem.label.text = LanguageConfig.GetText(150026);
                }
                break;
        }
    }

    /// <summary>
    /// Queues one unit of troop id. It returns false without charging when the type is locked or
    /// the population capacity would be exceeded. Otherwise crystal is taken, the unit is added and
    /// the server is told.
    /// </summary>
    public override bool TrainOneCurraheeSoilder(int id)
    {
        // Ids above the level's ArmsType are locked. The loop walks the later building levels to
        // tell the player which level unlocks id, and stops without a prompt after MaxLevel.
        if (id > this.MilitaryLevelInfo.ArmsType)
        {
            byte curLevel = (byte)(mBuildInfo.Level + 1);
            while (true)
            {
                BuildingLevelConfig.MilitaryLevelInfo levelUpInfo = BuildingLevelConfig.Military_GetDictInfo(mBuildItemInfo.ID, curLevel);
                TroopDescribeInfo troopInfo = TroopDescribeConfig.GetInfo(levelUpInfo.ArmsType);
                if (troopInfo.ID == id)
                {
                    List<int> info = new List<int>() { curLevel };
                    mUIMain.PopPromptMessage(150000, info);
                    break;
                }
                curLevel++;
                if (curLevel > mBuildItemInfo.MaxLevel)
                {
                    break;
                }
            }
            return false;
        }
        TroopDescribeInfo curteminfo = TroopDescribeConfig.GetInfo(id);

        int needPeople = 0;

        foreach (dataprotocol.CntUserTrainInfo item in mTrainInfo.TrainInfoList)
        {
            needPeople += TroopDescribeConfig.GetInfo(item.TroopItemID).Population * item.Num;
            // Capacity is counted in population. With TrainQueueLength 20 and a new unit of 3,
            // running sums of 10 and then 18 exceed 17, so the loop stops with a prompt.
            if (needPeople > TrainQueueLength - curteminfo.Population)
            {
                mUIMain.PopPromptMessage(140231);
                return false;
            }
        }

        int needonePeople = curteminfo.Population;
        // After the loop, this can fail only for an empty queue whose single unit is larger than
        // the whole capacity.
        if (needPeople + needonePeople > TrainQueueLength)
        {
            return false;
        }

        TroopBattleInfo curleveinfo = TroopBattleAttributeConfig.GetInfo(id, mGameData.BuildTroopInfoDict[id].Level);

        // The price is taken only after every check passes, so a refused request costs nothing.
        if (!mSceneMain.ConsumePlayerCrystal(curleveinfo.Price))
        {
            mUIMain.PopPromptMessage(400001);
            return false;
        }

        // An idle or stopped building starts running here only when the queue was empty. A unit
        // added to a queue stopped for full population leaves it stopped.
        if (this.CreateSoilderFlag == 0 || this.CreateSoilderFlag == 1)
        {
            if (mTrainInfo.TrainInfoList.Count == 0)
            {
                TrainOpenTheDoor();
                ChangeTrainSoilderFlag(3);
            }
        }

        // PredictPeople grows when a unit is queued, and ReduceOneCurraheeSoilder lowers it on
        // cancel.
        mGameData.PredictPeople += needonePeople;

        // An existing entry of the same type anywhere in the queue takes the unit, so the queue
        // keeps one entry per type. The added unit is never the one counting down, so its time
        // goes into CreatTotalTime.
        foreach (dataprotocol.CntUserTrainInfo item in mTrainInfo.TrainInfoList)
        {
            if (item.TroopItemID == id)
            {
                item.Num++;
                CreatTotalTime += curleveinfo.CreateTime;
                NetTroop.instance.TroopTrainAdd(this.mTrainInfo.BuildID, id, 1, mGameTimeManager.Local_Time);

                CalculateTrainFlag = true;
                CalculateTrainTime = Time.realtimeSinceStartup;

                ReflashUITrainInfo();
                return true;
            }
        }
        dataprotocol.CntUserTrainInfo newitem = new dataprotocol.CntUserTrainInfo();
        newitem.TroopItemID = id;
        newitem.Num = 1;

        // A unit that starts an empty queue becomes the one counting down. Its time sets the
        // finish rather than adding to CreatTotalTime.
        if (mTrainInfo.TrainInfoList.Count == 0)
        {
            mTrainInfo.TrnStartTime = mGameTimeManager.Local_Time;
            curCreateTime = curleveinfo.CreateTime;
            this.curFinishTrainTime = mTrainInfo.TrnStartTime.AddSeconds(curCreateTime);
            curNeedPeople = needonePeople;

            ShowHideTUSoilderItem(true);
            mTUSoilderItem.icon.spriteName = curteminfo.Icon;
            mTUSoilderItem.icon.MakePixelPerfect();
        }
        else
        {
            CreatTotalTime += curleveinfo.CreateTime;
        }

        NetTroop.instance.TroopTrainAdd(this.mTrainInfo.BuildID, id, 1, mGameTimeManager.Local_Time);


        // Stamps the real time so the push-notice debounce waits for any further quick additions.
        CalculateTrainFlag = true;
        CalculateTrainTime = Time.realtimeSinceStartup;

        mTrainInfo.TrainInfoList.Add(newitem);

        

        ReflashUITrainInfo();

        return true;
    }

    /// <summary>
    /// Removes one unit of id from its entry and refunds its full crystal price.
    /// </summary>
    public override void ReduceOneCurraheeSoilder(int id)
    {
        for (int i = 0; i < mTrainInfo.TrainInfoList.Count; i++)
        {
            dataprotocol.CntUserTrainInfo item = mTrainInfo.TrainInfoList[i];
            if (item.TroopItemID == id)
            {
                TroopBattleInfo curleveinfo = TroopBattleAttributeConfig.GetInfo(id, mGameData.BuildTroopInfoDict[id].Level);
                int gold = curleveinfo.Price;
                // The unit counting down is not in CreatTotalTime. So nothing is subtracted only
                // when the head's last unit is cancelled.
                if (i > 0 || item.Num > 1)
                {
                    CreatTotalTime -= curleveinfo.CreateTime;
                }
                item.Num--;
                // Takes back the population that was predicted when the unit was queued.
                mGameData.PredictPeople -= TroopDescribeConfig.GetInfo(id).Population;
                NetTroop.instance.TroopTrainCancel(this.mTrainInfo.BuildID, id, 1, mGameTimeManager.Local_Time, 3, gold);

                int realCrystal = mSceneMain.AddPlayerCrystal(gold);
                if (realCrystal > 0)
                    mUIMain.PopPromptMessage(150020);

                if (item.Num <= 0)
                {
                    mTrainInfo.TrainInfoList.RemoveAt(i);

                    // When the head entry is gone, the next one restarts from now, and its first
                    // unit leaves CreatTotalTime. A queue stopped for full population resumes, and
                    // an emptied queue goes idle.
                    if (i == 0)
                    {
                        if (mTrainInfo.TrainInfoList.Count > 0)
                        {
                            dataprotocol.CntUserTrainInfo curTrain = mTrainInfo.TrainInfoList[0];
                            TroopBattleInfo curleveinfo1 = TroopBattleAttributeConfig.GetInfo(curTrain.TroopItemID, mGameData.BuildTroopInfoDict[curTrain.TroopItemID].Level);
                            mTrainInfo.TrnStartTime = mGameTimeManager.Local_Time;
                            curCreateTime = curleveinfo1.CreateTime;
                            this.curFinishTrainTime = mTrainInfo.TrnStartTime.AddSeconds(curCreateTime);
                            TroopDescribeInfo curteminfo = TroopDescribeConfig.GetInfo(curTrain.TroopItemID);
                            curNeedPeople = curteminfo.Population;

                            mTUSoilderItem.icon.spriteName = curteminfo.Icon;
                            mTUSoilderItem.icon.MakePixelPerfect();

                            CreatTotalTime -= curCreateTime;
                            // A queue stopped for full population restarts, because the new head
                            // starts its time from zero.
                            if (this.CreateSoilderFlag == 1)
                            {
                                TrainOpenTheDoor();
                                ChangeTrainSoilderFlag(3);
                            }
                        }
                        else
                        {
                            ChangeTrainSoilderFlag(0);
                            TrainCloseTheDoor();
                            ShowHideTUSoilderItem(false);
                        }
                    }
                }
                break;
            }
        }

        ReflashUITrainInfo();
    }

    /// <summary>
    /// Routes the cash speed-up to the queue this building type runs.
    /// </summary>
    public override void TrainSoilderAcc()
    {
        switch (mMilitaryBuildingType)
        {
            case MILITARY_BUILDING_TYPE.TrainTroops:
                TrainSoilderAccelerate();
                break;
            case MILITARY_BUILDING_TYPE.AdvanceSkill:
                PracticeMagicAccelerate();
                break;
        }
    }

    /// <summary>
    /// Magic version of TrainOneCurraheeSoilder. It is paid in gold, limited by
    /// PracticeQueueLength, and has no door.
    /// </summary>
    public override bool PracticeOneMagic(int id)
    {
        if (id > this.MilitaryLevelInfo.ArmsType)
        {
            byte curLevel = (byte)(mBuildInfo.Level + 1);
            while (true)
            {
                BuildingLevelConfig.MilitaryLevelInfo levelUpInfo = BuildingLevelConfig.Military_GetDictInfo(mBuildItemInfo.ID, curLevel);
                MagicDescribeInfo magicInfo = MagicInfoConfig.GetDesInfo(levelUpInfo.ArmsType);
                if (magicInfo.ID == id)
                {
                    List<int> info = new List<int>() { curLevel };
                    mUIMain.PopPromptMessage(150030, info);
                    break;
                }
                curLevel++;
                if (curLevel > mBuildItemInfo.MaxLevel)
                {
                    break;
                }
            }
            return false;
        }
        MagicDescribeInfo curteminfo = MagicInfoConfig.GetDesInfo(id);

        int needMagic = 0;

        foreach (dataprotocol.CntUserPracticeInfo item in mPracticeInfo.PracticeInfoList)
        {
            needMagic += MagicInfoConfig.GetDesInfo(item.MagicItemID).Population * item.Num;
            if (needMagic > PracticeQueueLength - curteminfo.Population)
            {
                mUIMain.PopPromptMessage(150031);
                return false;
            }
        }

        int needoneMagic = curteminfo.Population;
        if (needMagic + needoneMagic > PracticeQueueLength)
        {
            return false;
        }

        MagicAttributeInfo magicleveinfo = MagicInfoConfig.GetAttInfo(id, mGameData.BuildMagicInfoDict[id].Level);

        // Gold is charged only after the lock and capacity checks pass.
        if (!mSceneMain.ConsumePlayerGold(magicleveinfo.Price))
        {
            mUIMain.PopPromptMessage(400003);
            return false;
        }

        if (this.CreateMagicFlag == 0 || this.CreateMagicFlag == 1)
        {
            if (mPracticeInfo.PracticeInfoList.Count == 0)
            {
                ChangePracticeMagicFlag(3);
            }
        }

        // PredictMagics is the practice counterpart of PredictPeople.
        GameData.instance.PredictMagics += needoneMagic;

        foreach (dataprotocol.CntUserPracticeInfo item in mPracticeInfo.PracticeInfoList)
        {
            if (item.MagicItemID == id)
            {
                item.Num++;
                CreatMagicTotalTime += magicleveinfo.CreateTime;
                NetMagic.instance.MagicPracticeAdd(this.mUnique, id, 1, mGameTimeManager.Local_Time);

                CalculatePracticeFlag = true;
                CalculatePracticeTime = Time.realtimeSinceStartup;

                ReflashUIPracticeInfo();
                return true;
            }
        }
        dataprotocol.CntUserPracticeInfo newitem = new dataprotocol.CntUserPracticeInfo();
        newitem.MagicItemID = id;
        newitem.Num = 1;

        if (mPracticeInfo.PracticeInfoList.Count == 0)
        {
            mPracticeInfo.TrnStartTime = mGameTimeManager.Local_Time;
            curCreateMagicTime = magicleveinfo.CreateTime;
            this.curFinishPracticeTime = mPracticeInfo.TrnStartTime.AddSeconds(curCreateMagicTime);
            curNeedMagic = needoneMagic;

            ShowHideTUMagicItem(true);
            mTUMagicItem.icon.spriteName = curteminfo.Icon;
            mTUMagicItem.icon.MakePixelPerfect();
        }
        else
        {
            CreatMagicTotalTime += magicleveinfo.CreateTime;
        }

        NetMagic.instance.MagicPracticeAdd(this.mUnique, id, 1, mGameTimeManager.Local_Time);

        CalculatePracticeFlag = true;
        CalculatePracticeTime = Time.realtimeSinceStartup;

        mPracticeInfo.PracticeInfoList.Add(newitem);

        

        ReflashUIPracticeInfo();

        return true;
    }

    /// <summary>
    /// Removes one queued magic of id. The same CreatMagicTotalTime and head-restart rules as the
    /// troop cancel apply.
    /// </summary>
    public override void ReduceOneMagic(int id)
    {
        for (int i = 0; i < mPracticeInfo.PracticeInfoList.Count; i++)
        {
            dataprotocol.CntUserPracticeInfo item = mPracticeInfo.PracticeInfoList[i];
            if (item.MagicItemID == id)
            {
                MagicAttributeInfo magicleveinfo = MagicInfoConfig.GetAttInfo(id, mGameData.BuildMagicInfoDict[id].Level);
                // Half the price comes back in gold, truncated, so a price of 75 refunds 37.
                int gold = (int)(magicleveinfo.Price * 0.5f);
                if (i > 0 || item.Num > 1)
                {
                    CreatMagicTotalTime -= magicleveinfo.CreateTime;
                }
                item.Num--;
                mGameData.PredictMagics -= MagicInfoConfig.GetDesInfo(id).Population;
                NetMagic.instance.MagicPracticeCancel(this.mPracticeInfo.BuildID, id, 1, mGameTimeManager.Local_Time, 2, gold);

                int realGold = mSceneMain.AddPlayerGold(gold);
                if (realGold > 0)
                    mUIMain.PopPromptMessage(150022);

                if (item.Num <= 0)
                {
                    mPracticeInfo.PracticeInfoList.RemoveAt(i);

                    if (i == 0)
                    {
                        if (mPracticeInfo.PracticeInfoList.Count > 0)
                        {
                            dataprotocol.CntUserPracticeInfo curPractice = mPracticeInfo.PracticeInfoList[0];
                            MagicAttributeInfo curleveinfo1 = MagicInfoConfig.GetAttInfo(curPractice.MagicItemID, mGameData.BuildMagicInfoDict[curPractice.MagicItemID].Level);
                            mPracticeInfo.TrnStartTime = mGameTimeManager.Local_Time;
                            curCreateMagicTime = curleveinfo1.CreateTime;
                            this.curFinishPracticeTime = mPracticeInfo.TrnStartTime.AddSeconds(curCreateMagicTime);
                            MagicDescribeInfo curteminfo = MagicInfoConfig.GetDesInfo(curPractice.MagicItemID);
                            curNeedMagic = curteminfo.Population;

                            mTUMagicItem.icon.spriteName = curteminfo.Icon;
                            mTUMagicItem.icon.MakePixelPerfect();

                            CreatMagicTotalTime -= curCreateMagicTime;
                            if (this.CreateMagicFlag == 1)
                            {
                                ChangePracticeMagicFlag(3);
                            }
                        }
                        else
                        {
                            ChangePracticeMagicFlag(0);
                            ShowHideTUMagicItem(false);
                        }
                    }
                }
                break;
            }
        }

        ReflashUIPracticeInfo();
    }

    public override void PracticeMagicAcc()
    {
        PracticeMagicAccelerate();
    }

    /// <summary>
    /// Starts troop research for id after the level, busy and crystal checks. Each refusal shows a
    /// prompt or a cash dialog and returns false.
    /// </summary>
    public override bool ResearchOneSoilder(int id)
    {
        dataprotocol.CntUserTroopInfo troopinfo = mGameData.BuildTroopInfoDict[id];
        // Level 0 means the troop is not unlocked yet.
        if (troopinfo.Level <= 0)
        {
            mUIMain.PopPromptMessage(140226);
            return false;
        }
        // Research may start from any level up to SoilderUpgradeInfo[id], unless the troop's max
        // level is reached. Above that limit, the prompt names the building level needed.
        if (troopinfo.Level <= SoilderUpgradeInfo[id])
        {
            if (troopinfo.Level >= TroopBattleAttributeConfig.GetTroopMaxAttributeInfoByID(id).Max_Level)
            {
                mUIMain.PopPromptMessage(140225);
                return false;
            }
        }
        else
        {
            List<int> info = new List<int>() { TroopBattleAttributeConfig.GetInfo(id, troopinfo.Level).UPLevel };
            mUIMain.PopPromptMessage(150001, info);
            return false;
        }
        // Busy: the cash dialog offers to hurry the running research, then retries this id through
        // the parameterless overload.
        if (ResearchSoilderFlag != 0)
        {
            default_Research_Soilder_ID = id;
            List<TNRB_DELEGATE> info = new List<TNRB_DELEGATE>();
            info.Add(ResearchSoilderAccelerate);
            info.Add(ResearchOneSoilder);
            mBuildingManager.ShowUseCash(USECASH_TYPE.SoilderResearchNotFinish, 0, curFinishResearchTime, info);
            return false;
        }
        if (ResearchMagicFlag != 0)
        {
            default_Research_Soilder_ID = id;
            List<TNRB_DELEGATE> info = new List<TNRB_DELEGATE>();
            info.Add(ResearchMagicAccelerate);
            info.Add(ResearchOneSoilder);
            mBuildingManager.ShowUseCash(USECASH_TYPE.MagicResearchNotFinish, 0, curFinishResearchMagicTime, info);
            return false;
        }

        TroopBattleInfo soilderleveinfo = TroopBattleAttributeConfig.GetInfo(id, mGameData.BuildTroopInfoDict[id].Level);
        // Short of crystal: if the price fits in storage, the player is offered a cash top-up and
        // a retry. Otherwise the request is refused with a capacity prompt.
        if (!mSceneMain.ConsumePlayerCrystal(soilderleveinfo.UPPrice))
        {
            if (soilderleveinfo.UPPrice <= mGameData.Max_Crystal)
            {
                default_Research_Soilder_ID = id;
                List<TNRB_DELEGATE> info = new List<TNRB_DELEGATE>();
                info.Add(UseCashForResearchSourceNotEnough1);
                info.Add(ResearchOneSoilder);
                mBuildingManager.ShowUseCash(USECASH_TYPE.CrystalNotEnough, mSceneMain.GetPlayerCrystalBalance(soilderleveinfo.UPPrice), default(DateTime), info);
            }
            else
            {
                mUIMain.PopPromptMessage(140227);
                OnResearchMaxCrystalNotEnough();
            }
            return false;
        }

        // Going from 0 to 3 hides the idle title. The finish is now plus UPTime at the current
        // level.
        ChangeResearchSoilderFlag(3);
        troopinfo.State = 1;
        troopinfo.UpdStartTime = mGameTimeManager.Local_Time;

        mResearchNeedTime = soilderleveinfo.UPTime;
        this.curFinishResearchTime = troopinfo.UpdStartTime.AddSeconds(soilderleveinfo.UPTime);
        mResearchInfo = troopinfo;
        NetTroop.instance.TroopUpgradeLaunch(mUnique, id, troopinfo.UpdStartTime);

        TroopDescribeInfo teminfo = TroopDescribeConfig.GetInfo(id);
        SceneMain.CreatePush(PUSH_TYPE.SoilderUpgradeFinish_Type, 0, soilderleveinfo.UPTime, (int)soilderleveinfo.Lvl, LanguageConfig.GetText(teminfo.Name));

        ShowHideTUSoilderItem(true);
        mTUSoilderItem.icon.spriteName = teminfo.Icon;
        mTUSoilderItem.icon.MakePixelPerfect();

        return true;
    }

    /// <summary>
    /// Magic research, with the same checks as ResearchOneSoilder, except that the busy magic slot
    /// is checked first.
    /// </summary>
    public override bool ResearchOneMagic(int id)
    {
        dataprotocol.CntUserMagicInfo magicinfo = mGameData.BuildMagicInfoDict[id];
        if (magicinfo.Level <= 0)
        {
            mUIMain.PopPromptMessage(150033);
            return false;
        }
        if (magicinfo.Level <= MagicUpgradeInfo[id])
        {
            if (magicinfo.Level >= MagicInfoConfig.MagicDescribeInfoDict[id].MaxLevel)
            {
                mUIMain.PopPromptMessage(150034);
                return false;
            }
        }
        else
        {
            List<int> info = new List<int>() { MagicInfoConfig.GetAttInfo(id, magicinfo.Level).UPLevel };
            mUIMain.PopPromptMessage(150001, info);
            return false;
        }
        if (ResearchMagicFlag != 0)
        {
            default_Research_Magic_ID = id;
            List<TNRB_DELEGATE> info = new List<TNRB_DELEGATE>();
            info.Add(ResearchMagicAccelerate);
            info.Add(ResearchOneMagic);
            mBuildingManager.ShowUseCash(USECASH_TYPE.MagicResearchNotFinish, 0, curFinishResearchMagicTime, info);
            return false;
        }
        if (ResearchSoilderFlag != 0)
        {
            default_Research_Magic_ID = id;
            List<TNRB_DELEGATE> info = new List<TNRB_DELEGATE>();
            info.Add(ResearchSoilderAccelerate);
            info.Add(ResearchOneMagic);
            mBuildingManager.ShowUseCash(USECASH_TYPE.SoilderResearchNotFinish, 0, curFinishResearchTime, info);
            return false;
        }

        // The research price and time come from the magic's current level.
        MagicAttributeInfo magicleveinfo = MagicInfoConfig.GetAttInfo(id, magicinfo.Level);
        if (!mSceneMain.ConsumePlayerCrystal(magicleveinfo.UPPrice))
        {
            if (magicleveinfo.UPPrice <= mGameData.Max_Crystal)
            {
                default_Research_Magic_ID = id;
                List<TNRB_DELEGATE> info = new List<TNRB_DELEGATE>();
                info.Add(UseCashForResearchSourceNotEnough2);
                info.Add(ResearchOneMagic);
                mBuildingManager.ShowUseCash(USECASH_TYPE.CrystalNotEnough, mSceneMain.GetPlayerCrystalBalance(magicleveinfo.UPPrice), default(DateTime), info);
            }
            else
            {
                mUIMain.PopPromptMessage(140227);
                OnResearchMaxCrystalNotEnough();
            }
            return false;
        }

        ChangeResearchMagicFlag(3);
        magicinfo.State = 1;
        magicinfo.UpdStartTime = mGameTimeManager.Local_Time;

        mResearchMagicNeedTime = magicleveinfo.UPTime;
        this.curFinishResearchMagicTime = magicinfo.UpdStartTime.AddSeconds(magicleveinfo.UPTime);
        mResearchMagicInfo = magicinfo;
        NetMagic.instance.MagicUpgradeLaunch(mUnique, id, magicinfo.UpdStartTime);
        MagicDescribeInfo teminfo = MagicInfoConfig.GetDesInfo(id);
        SceneMain.CreatePush(PUSH_TYPE.MagicUpgradeFinish_Type, 0, magicleveinfo.UPTime, magicleveinfo.Level, LanguageConfig.GetText(teminfo.Name));

        ShowHideTUMagicItem(true);
        mTUMagicItem.icon.spriteName = teminfo.Icon;
        mTUMagicItem.icon.MakePixelPerfect();
        
        return true;
    }

    /// <summary>
    /// Only a running research can be cancelled. Half the research price is refunded in crystal: a
    /// price of 501 returns 250.
    /// </summary>
    public override void CancelCurSoilder()
    {
        if (ResearchSoilderFlag != 3)
        {
            return;
        }
        // The refund uses the level the research started from, because Level rises only on
        // completion.
        int cash = TroopBattleAttributeConfig.GetInfo(this.mResearchInfo.TroopItemID, this.mResearchInfo.Level).UPPrice/2;
        int realCrystal = mSceneMain.AddPlayerCrystal(cash);
        if (realCrystal > 0)
            mUIMain.PopPromptMessage(150020);

        // State is reset to 0 on cancel, so the troop no longer reads as "in research"
        // (State > 0) to NormalMilitaryInit on the next load.
        mResearchInfo.State = 0;
        ChangeResearchSoilderFlag(0);
        mUIMain.CancelCurSoilderUpgrade();
        NetTroop.instance.TroopUpgradeCancel(mResearchInfo.TroopItemID, mGameTimeManager.Local_Time, 3, cash);
        SceneMain.CancelPush(PUSH_TYPE.SoilderUpgradeFinish_Type);

        ShowHideTUSoilderItem(false);
    }

    /// <summary>
    /// Magic research cancel, with the same half-price crystal refund.
    /// </summary>
    public override void CancelCurMagic()
    {
        if (ResearchMagicFlag != 3)
        {
            return;
        }
        int cash = MagicInfoConfig.GetAttInfo(this.mResearchMagicInfo.MagicItemID, this.mResearchMagicInfo.Level).UPPrice / 2;
        int realCrystal = mSceneMain.AddPlayerCrystal(cash);
        if (realCrystal > 0)
            mUIMain.PopPromptMessage(150020);

        mResearchMagicInfo.State = 0;
        ChangeResearchMagicFlag(0);
        mUIMain.CancelCurMagicUpgrade();
        NetMagic.instance.MagicUpgradeCancel(mResearchMagicInfo.MagicItemID, mGameTimeManager.Local_Time, 3, cash);
        SceneMain.CancelPush(PUSH_TYPE.MagicUpgradeFinish_Type);

        ShowHideTUMagicItem(false);
    }

    public override void ReserachSoilderAcc()
    {
        ResearchSoilderAccelerate();
    }

    public override void ReserachMagicAcc()
    {
        ResearchMagicAccelerate();
    }

    /// <summary>
    /// Both research flags are exposed so outside code can tell idle, paused and running apart.
    /// </summary>
    public override int GetResearchFlag()
    {
        return this.ResearchSoilderFlag;
    }

    public override int GetResearchMagicFlag()
    {
        return this.ResearchMagicFlag;
    }

    /// <summary>
    /// Reads the last researched troop, which stays set after the research finishes.
    /// </summary>
    public override int GetResearChSoilderID()
    {
        return mResearchInfo.TroopItemID;
    }

    public override int GetResearChMagicID()
    {
        return mResearchMagicInfo.MagicItemID;
    }

    /// <summary>
    /// Runs only the level checks of ResearchOneSoilder, with the same prompts. It does not check
    /// for a locked troop, a busy slot or the price.
    /// </summary>
    public override bool SoilderForUpgrade(int id)
    {
        dataprotocol.CntUserTroopInfo troopinfo = mGameData.BuildTroopInfoDict[id];
        if (troopinfo.Level <= SoilderUpgradeInfo[id])
        {
            if (troopinfo.Level >= TroopBattleAttributeConfig.GetTroopMaxAttributeInfoByID(id).Max_Level)
            {
                mUIMain.PopPromptMessage(140225);
                return false;
            }
        }
        else
        {
            List<int> info = new List<int>() { TroopBattleAttributeConfig.GetInfo(id, troopinfo.Level).UPLevel };
            mUIMain.PopPromptMessage(150001, info);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Magic version of the level check, using GetDesInfo for the max level.
    /// </summary>
    public override bool MagicForUpgrade(int id)
    {
        dataprotocol.CntUserMagicInfo magicinfo = mGameData.BuildMagicInfoDict[id];
        if (magicinfo.Level <= MagicUpgradeInfo[id])
        {
            if (magicinfo.Level >= MagicInfoConfig.GetDesInfo(id).MaxLevel)
            {
                mUIMain.PopPromptMessage(150034);
                return false;
            }
        }
        else
        {
            List<int> info = new List<int>() { MagicInfoConfig.GetAttInfo(id, magicinfo.Level).UPLevel };
            mUIMain.PopPromptMessage(150001, info);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Status code: 2 locked, 1 building level too low, 3 at max level, 4 not enough crystal, 0
    /// ready. The checks run in that order, so a locked troop reports 2 even if other conditions
    /// also fail.
    /// </summary>
    public override byte isSoilderForUpgrade(int id)
    {
        dataprotocol.CntUserTroopInfo troopinfo = mGameData.BuildTroopInfoDict[id];
        if (troopinfo.Level <= 0)
        {
            return 2;
        }
        if (troopinfo.Level <= SoilderUpgradeInfo[id])
        {
            if (troopinfo.Level >= TroopBattleAttributeConfig.GetTroopMaxAttributeInfoByID(id).Max_Level)
            {
                return 3;
            }
        }
        else
        {
            return 1;
        }
        TroopBattleInfo troopleveinfo = TroopBattleAttributeConfig.GetInfo(troopinfo.TroopItemID, troopinfo.Level);
        if (troopleveinfo.UPPrice > GameData.instance.Crystal)
        {
            return 4;
        }
        return 0;
    }

    /// <summary>
    /// Same status codes for a magic, checked in the same order.
    /// </summary>
    public override byte isMagicForUpgrade(int id)
    {
        dataprotocol.CntUserMagicInfo magicinfo = mGameData.BuildMagicInfoDict[id];
        if (magicinfo.Level <= 0)
        {
            return 2;
        }
        if (magicinfo.Level <= MagicUpgradeInfo[id])
        {
            if (magicinfo.Level >= MagicInfoConfig.GetDesInfo(id).MaxLevel)
            {
                return 3;
            }
        }
        else
        {
            return 1;
        }
        MagicAttributeInfo magicleveinfo = MagicInfoConfig.GetAttInfo(magicinfo.MagicItemID, magicinfo.Level);
        if (magicleveinfo.UPPrice > mGameData.Crystal)
        {
            return 4;
        }
        return 0;
    }

    /// <summary>
    /// Returns 1 while a troop research is running or paused, 2 for a magic research, and 0 when
    /// idle.
    /// </summary>
    public override int PA_GetResearchItem()
    {
        if (ResearchSoilderFlag > 0)
        {
            return 1;
        }
        if (ResearchMagicFlag > 0)
        {
            return 2;
        }
        return 0;
    }

    #endregion

    #region 加速实现

    /// <summary>
    /// If the base accepts payment, the phase ends at once with isAcc true. That makes research
    /// resume shifted by the time actually spent rather than the full upgrade length.
    /// </summary>
    public override bool BuildingAccelerate()
    {
        if(base.BuildingAccelerate())
        {
            if (mMilitaryState == MILITARY_STATE.Construct_State)
            {
                this.ChangeMilitaryState(MILITARY_STATE.Normal_State);
                BuildingEndConstruct(true);
            }
            else if (mMilitaryState == MILITARY_STATE.Upgrade_State)
            {
                this.ChangeMilitaryState(MILITARY_STATE.Normal_State);
                BuildingEndUpgrade(true);
            }
            return true;
        }
        return false;
    }

    #endregion

    #region 选中后复写

    /// <summary>
    /// Signs are hidden before the base selection runs, and restored after the base deselection.
    /// </summary>
    public override void StartCurSelectOperate()
    {
        HideSign();
        base.StartCurSelectOperate();
    }

    /// <summary>
    /// ResumeSign runs after the base deselection, so the title label is redrawn last.
    /// </summary>
    public override void OverCurSelectOperate()
    {
        base.OverCurSelectOperate();
        ResumeSign();

    }

    #endregion


    #region 建造面板复写

    /// <summary>
    /// Keeps the level label raised while the building slider or either progress item takes the
    /// space below it.
    /// </summary>
    public override void ShowHideBuildingInfoProc(bool isShow)
    {
        if (isShow)
        {
            if (isBuildingSliderShow || isTUSoilderItemShow || isTUMagicItemShow)
                mBuildingLabel.localPosition = new Vector3(0f, mBuildItemInfo.HPHeight + GameDefine.BUILDINFO_HEIGHT + GameDefine.BUILDCUSLIDER_HEIGHT, 0f);
        }
    }

    /// <summary>
    /// Showing the slider raises the label. Hiding it lowers the label only when no troop progress
    /// item is showing.
    /// </summary>
    public override void ShowHideBuildingSliderProc(bool isShow)
    {
        if (isShow)
        {
            if (isBuildingLevelShow)
                mBuildingLabel.localPosition = new Vector3(0f, mBuildItemInfo.HPHeight + GameDefine.BUILDINFO_HEIGHT + GameDefine.BUILDCUSLIDER_HEIGHT, 0f);
        }
        else
        {
            if (!isTUSoilderItemShow && isBuildingLevelShow)
                mBuildingLabel.localPosition = new Vector3(0f, mBuildItemInfo.HPHeight + GameDefine.BUILDINFO_HEIGHT, 0f);
        }
    }


    #endregion
}
