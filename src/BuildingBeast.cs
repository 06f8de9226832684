/*
 * Drives a beast-cage building: it loads its level data, runs the construction, upgrade and
 * war-damage timers, and manages one monster bound to the cage. Start runs Init, which sets the
 * building up for the current scene state and spawns the beast record whose BindCages matches this
 * cage's BuildID. Each Update switches that monster between resting and moving by comparing its HP
 * with its max, and advances HP recovery. Each FixedUpdate advances the building timer or the war
 * health bar through StateUpdate. Upgrade, cancel and finish-now actions charge or refund gold,
 * crystal or cash through the scene and building managers, and they adjust Max_Beast by the
 * level's OwnLimit.
 */
using UnityEngine;
using System.Collections.Generic;
using dataprotocol;
using System;
using System.Globalization;

public class BuildingBeast : BuildingBase
{
    /// <summary>
    /// Building-level state kept in mState. StateUpdate branches on it every physics step, and
    /// ChangeBeastBuildState sets the finish times when entering the timed states.
    /// </summary>
    public enum BEAST_STATE : int
    {
        Empty_State = 0,
        Normal_State,
        Desgin_State,
        Construct_State,
        Repair_State,
        War_State,
        Relic_State,
        Visit_State,
        Defense_State,
        Upgrade_State
    }

    // Use this for battle monster's state
    public enum MonsterSTATE : int
    {
        Idle = 0,
        Move,
        Rest,
    }

    /// <summary>
    /// Used by Init when the stored level is 0, and by BuildingEndConstruct as the level of a newly
    /// built cage.
    /// </summary>
    private static readonly byte DEFAULT_LEVEL = 1;

    /// <summary>
    /// True while a pooled health bar from ArmyManager is attached to this building; it must go
    /// back through ReturnWarBlood when it is hidden.
    /// </summary>
    private bool isBloodShow = false;
    private ArmyManager.WARBLOOD warBlood;
    /// <summary>
    /// Fade timing: the bar stays opaque until bloodTime passes 2 seconds after the last hit, then
    /// startGradient is set and alpha falls from 1 to 0 over the next second.
    /// </summary>
    private bool startGradient = false;
    private float bloodTime = 0;
    private Color bloodColor = new Color(1, 1, 1, 1);
    private Quaternion bloodRota;
    private BEAST_STATE mState = BEAST_STATE.Normal_State;
    /// <summary>
    /// Set only by BeastInstantiation; CallinBeast hands it to RemoveMonster.
    /// </summary>
    public MonsterNpcBhv mMonster;
    /// <summary>
    /// The player's own beast bound to this cage. Update, the recovery methods and MoveComponent
    /// read it, and CallinBeast sets it to null.
    /// </summary>
    public CntUserBeastInfo mBeastInfo;
	public CntUserBeastInfo WarBeastInfo;
	public CntUserBeastInfo VisitBeastInfo;
    /// <summary>
    /// ChangeMonsterBhv acts only when the requested state differs from this one, so setting it
    /// back to Idle lets the next Update apply Rest or Move again.
    /// </summary>
    public MonsterSTATE mMonsterState = MonsterSTATE.Idle;
	private MINE_BUILDING_TYPE mMineType;
    private BuildingLevelConfig.BeastBuildLevelInfo mLevelInfo;
    /// <summary>
    /// Level data for which OwnLimit was last added to Max_Beast; BuildingEndUpgrade adds only the
    /// difference from it.
    /// </summary>
    private BuildingLevelConfig.BeastBuildLevelInfo mLastLevelInfo;
    public BuildingLevelConfig.BeastBuildLevelInfo BeastLevelInfo { get { return mLevelInfo; } set { mLevelInfo = value; } }
    public SummonedBeastManager mBeastManager;


    // Beast Hp Recovery
    public bool isrecover = false;
    /// <summary>
    /// Total recovery seconds at the moment recovery started; StateUpdate divides by it for the
    /// slider.
    /// </summary>
    public int recovertime;
    public DateTime beastFinishRecoverTime;
    /// <summary>
    /// Seconds-remaining threshold: a heal step happens only when the remaining time drops below
    /// it.
    /// </summary>
    public int nextrecoverTime = 0;
    /// <summary>
    /// Remaining recovery seconds, refreshed by BeastRecover on every Update while HP is below max.
    /// </summary>
    public int newlefttime;

    void Start()
    {
        // Init runs before the manager lookup, so spawning during Init can't reach mBeastManager.
        Init();
        mBeastManager = SummonedBeastManager.instance;
    }

    void Update()
    {
        // Only a bound own beast is driven here; visit and war beasts never set mBeastInfo.
        if (mBeastInfo != null)
        {
            if (mBeastInfo.HPValue < mBeastInfo.C_MaxHP)
            {
                ChangeMonsterBhv(MonsterSTATE.Rest);

            }
            else
            {
                ChangeMonsterBhv(MonsterSTATE.Move);
            }
        }
        // Runs every frame; it does nothing until BeastStartRecover sets isrecover.
        BeastRecover();
    }

    // Bind the beasts to the entrapment
    void BeastUntie()
    {
        // The config dictionary is used only for its key count; practice groups are looked up by
        // keys 1 to that count. The break leaves only the inner loop, so every group is searched
        // for an active record bound to this cage.
        for (int i = 1; i <= BeastConfig.BeastBattleInfoDict.Keys.Count; i++)
        {
            if (mGameData.PracticeBeastInfoDict.ContainsKey(i))
            {
                for (int j = 0; j < mGameData.PracticeBeastInfoDict[i].PracticeBeastInfoList.Count; j++)
                {
                    CntUserBeastInfo info = mGameData.PracticeBeastInfoDict[i].PracticeBeastInfoList[j];
                    if (info.State == true && info.BindCages == mBuildInfo.BuildID)
                    {
                        mBeastInfo = info;
                        BeastInstantiation(mBeastInfo);
                        break;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Spawns the monster two world units along x from the cage's map position and stores it in
    /// mMonster.
    /// </summary>
    void BeastInstantiation(CntUserBeastInfo BeastInfo)
    {
        MAP_CORRD corrd = new MAP_CORRD();
        corrd.x = mBuildInfo.PosX;
        corrd.y = mBuildInfo.PosY;
        Vector3 objpos = HelperTool.Map400CorrdToWorldPosi(corrd);
        objpos = HelperTool.Map400CorrdToWorldPosi(corrd) + new Vector3(2, 0, 0);
        mMonster = mNpcManager.AddMonster(BeastInfo.BeastItemID, objpos);
    }
    //Entrance into the release of creatures
    public void CallinBeast()
    {
        // Idle lets the Rest or Move call go through again for the next bound beast, and a null
        // mBeastInfo stops Update from driving a removed monster.
        mMonsterState = MonsterSTATE.Idle;
        mNpcManager.RemoveMonster(mMonster);
        mBeastInfo = null;
    }
    /// <summary>
    /// Binds the given record, spawns its monster, and resets to Idle so the next Update picks Rest
    /// or Move from its HP.
    /// </summary>
    public void ReleaseBeast(CntUserBeastInfo BeastInfo)
    {
        mBeastInfo = BeastInfo;
        BeastInstantiation(mBeastInfo);
        mMonsterState = MonsterSTATE.Idle;
    }

    /// <summary>
    /// Finds a child named "rest" under this building. Callers use only the y of its world
    /// position, as a height offset.
    /// </summary>
    private Vector3 SetMonsterPos()
    {

        List<Transform> childTrs = HelperTool.GetChildrenTransform(transform, false);
        Vector3 pos = HelperTool.FindChildTransform(childTrs, "rest").transform.position;
        return pos;
    }

    private void ChangeMonsterBhv(MonsterSTATE monsterstate)
    {
        if (monsterstate == mMonsterState)
        {
            return;
        }
        mMonsterState = monsterstate;
        switch (mMonsterState)
        {
            case MonsterSTATE.Idle:
                break;
            // Entering Rest starts the recovery timer and moves the monster 2 units back along x,
            // which cancels the spawn offset.
            case MonsterSTATE.Rest:
                mMonster.Rest();
                BeastStartRecover();
                // For every BeastItemID except 3, the rest child's world y is added to the current
                // position rather than assigned to it.
                if (mBeastInfo.BeastItemID != 3)
                {
                    mMonster.gameObject.transform.position += new Vector3(-2, SetMonsterPos().y, 0f); ;
                }
                else {
                    mMonster.gameObject.transform.position += new Vector3(-2, 0f,0f); 
                }
                break;
            case MonsterSTATE.Move:
                mMonster.Active();
                break;
        }
    }

    /// <summary>
    /// Needs a bound mBeastInfo. It returns 0 at full HP, which puts the recovery finish time at
    /// the current time.
    /// </summary>
    public int RecoverTime()
    {
        int BeastRecoverTime = 0;
        if (mBeastInfo.HPValue < mBeastInfo.C_MaxHP)
        {
            // Full recovery is counted as one hour, scaled by the share of current max HP that is
            // missing. For example, HP 250 of max 1000 gives 3600 * 0.75 = 2700 seconds. It
            // returns 0 when HP is already at the current max.
            BeastRecoverTime = (int)(3600 * (1 - (mBeastInfo.HPValue * 1f / mBeastInfo.C_MaxHP)));
        }
        return BeastRecoverTime;
    }
    /// <summary>
    /// Converts the remaining recovery seconds into whole minutes, with any partial minute counted
    /// as a full one; the count is stored in hour. For example, 2700 seconds gives 45 and 2710
    /// seconds gives 46. Zero remaining gives 0.
    /// </summary>
    public int RecoverPrice()
    {
        float use = (newlefttime * 1f / 60);
        int hour;
        if (use - (int)use > 0)
        {
            hour = (int)use + 1;
        }
        else {
            hour = (int)use;
        }
        return hour;
    }
    public void BeastStartRecover()
    {
        // Computes the finish time and total duration from the current HP. nextrecoverTime starts
        // at the full remaining seconds, so the first heal comes at the next whole-minute mark
        // below it. The current HP is sent to the server before isrecover switches the per-frame
        // ticking on.
        beastFinishRecoverTime = mGameTimeManager.Local_Time.AddSeconds(RecoverTime());
        recovertime = RecoverTime();
        TimeSpan tts = beastFinishRecoverTime - mGameTimeManager.Local_Time;
        nextrecoverTime = HelperTool.Ceil(tts.TotalSeconds);
        NetBeast.instance.UpdateBeastHP(mBeastInfo.BeastID, mBeastInfo.HPValue, mBeastInfo.LastHPCalcTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
        isrecover = true;
    }

    public void BeastRecover()
    {
        if (isrecover)
        {
            if (mBeastInfo.HPValue < mBeastInfo.C_MaxHP)
            {
                TimeSpan ts = beastFinishRecoverTime - mGameTimeManager.Local_Time;
                newlefttime = HelperTool.Ceil(ts.TotalSeconds);
                // Heals once each time the remaining seconds land on a multiple of 60 below the
                // threshold. Setting the threshold to newlefttime - 59 stops later frames in the
                // same second from healing again. For example, with 2700 seconds in total, a heal
                // happens at 2640 and the threshold becomes 2581, so the next heal comes at 2580.
                // Allowing -1 lets the last step fire at the finish time.
                if (newlefttime >= -1 && newlefttime % 60 == 0 && newlefttime < nextrecoverTime)
                {
                    nextrecoverTime = newlefttime - 59;
                    print("1111111111");
                    // Each step heals one sixtieth of max HP, rounded up. For example, max HP 600
                    // heals 10 per minute and max HP 610 heals 11.
                    mBeastInfo.HPValue = mBeastInfo.HPValue + (mBeastInfo.C_MaxHP + 59) / 60;
                    mBeastInfo.LastHPCalcTime = mGameTimeManager.Local_Time;
                    // HP is clamped to max, and the server is updated only when HP reaches full.
                    if (mBeastInfo.HPValue >= mBeastInfo.C_MaxHP)
                    {
                        mBeastInfo.HPValue = mBeastInfo.C_MaxHP;
                        NetBeast.instance.UpdateBeastHP(mBeastInfo.BeastID, mBeastInfo.C_MaxHP, mBeastInfo.LastHPCalcTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
                    }
                    mBeastManager.UpdataBeastUI();
                }
            }
            else
            {
                // At full HP, recovery stops, and the next Update switches the monster to Move.
                isrecover = false;
            }
        }
    }

    /// <summary>
    /// Uses the first enemy beast bound to this cage. It spawns a defender at the cage position
    /// only when that beast is at full HP, and it stops searching after the first match either way.
    /// </summary>
    public void BeastWarInstantiation()
    {
        Vector3 objpos = HelperTool.Map400CorrdToWorldPosi(new MAP_CORRD() { x = mBuildInfo.PosX, y = mBuildInfo.PosY });

        for (int i = 0; i < mGameData.EnemyBeastList.Count; i++)
        {
            if (mGameData.EnemyBeastList[i].BindCages == mBuildInfo.BuildID)
            {
                WarBeastInfo = mGameData.EnemyBeastList[i];
                if (WarBeastInfo.HPValue >= WarBeastInfo.C_MaxHP)
                {
                    ArmyManager.instance.CreateMonster(objpos, WarBeastInfo.BeastItemID, WarBeastInfo.Level, WarBeastInfo.Ququality, WarBeastInfo.Rarity,
                    BattleBhv.ECamps.Defender, WarBeastInfo.BeastID);
                }
                break;
            }
        }

    }

    /// <summary>
    /// Spawns the visited player's first beast bound to this cage and starts it moving at once.
    /// mBeastInfo stays null, so Update never switches this monster to Rest.
    /// </summary>
    public void BeastVisitInstantiation()
    {
        for (int i = 0; i < mGameData.VistUserBeastInfo.Count; i++)
        {
            if (mGameData.VistUserBeastInfo[i].BindCages == mBuildInfo.BuildID)
            {
                VisitBeastInfo = mGameData.VistUserBeastInfo[i];
                BeastInstantiation(VisitBeastInfo);
                mMonster.Active();
                break;
            }
        }

    }
    void Init()
    {
        // Scene setup runs before the level-0 default is applied, so SceneBuildInit sees the
        // stored level.
        base.Init();
        SceneBuildInit();

        if (mBuildInfo.Level == 0)
        {
            mBuildInfo.Level = DEFAULT_LEVEL;
        }

        mMineType = (MINE_BUILDING_TYPE)mBuildItemInfo.BuildingType;
        // Replaces whatever the scene setup loaded. mLastLevelInfo starts at the same level, so
        // the first upgrade adds only the OwnLimit gained between adjacent levels.
        mLevelInfo = (BuildingLevelConfig.BeastBuildLevelInfo)BuildingLevelConfig.Build_GetDictInfo(mID, mBuildInfo.Level);
        mLastLevelInfo = mLevelInfo;
    }
   
    void SceneBuildInit()
    {
        // Room_State does nothing here beyond BuildingBehaviourInit. Replay sets up war state
        // without spawning beasts, and Defense sets mState directly without going through
        // ChangeBeastBuildState.
        switch (SceneMain.instance.SceneState)
        {
            case SceneMain.SCENE_STATE.Room_State:

                break;
            case SceneMain.SCENE_STATE.Normal_State:
                NormalBuildInit();
                NormalBeastInit();
                BeastUntie();
                break;
            case SceneMain.SCENE_STATE.War_State:
                WarBuildInit();
                WarBeastInit();
                BeastWarInstantiation();
                break;
            case SceneMain.SCENE_STATE.Visit_State:
                VisitBuildInit();
                mState = BEAST_STATE.Visit_State;
                BeastVisitInstantiation();
                break;
			case SceneMain.SCENE_STATE.Replay_State:
					WarBuildInit();
					WarBeastInit();
					break;
            case SceneMain.SCENE_STATE.Defense_State:
                DefenseBuildInit();
                mState = BEAST_STATE.Defense_State;
                break;
        }
        BuildingBehaviourInit();
    }
    /// <summary>
    /// The init for the normal mode
    /// </summary>
    void NormalBeastInit()
    {
        // Design placement always uses level 1 data. Otherwise the stored State picks the level
        // data and the timed state; a cage under construction uses level 1 because its stored
        // level isn't built yet.
        if (!mIsDesgin)
        {
            switch (mBuildInfo.State)
            {
                case 1://idle
                    BeastLevelInfo = (BuildingLevelConfig.BeastBuildLevelInfo)BuildingLevelConfig.Build_GetDictInfo(mID, mBuildInfo.Level);
                    ChangeBeastBuildState(BEAST_STATE.Normal_State);
                    break;
                case 2: //construct
                    ShowHideBuildingSlider(true);
                    ShowUpgrade(true);
                    BeastLevelInfo = (BuildingLevelConfig.BeastBuildLevelInfo)BuildingLevelConfig.Build_GetDictInfo(mID, 1);
                    ConstructFinishTime = mBuildInfo.UpdStartTime.AddSeconds(mBuildItemInfo.Time);
                    ChangeBeastBuildState(BEAST_STATE.Construct_State);
                    break;
                case 3: //upgrade
                    ShowHideBuildingSlider(true);
                    ShowUpgrade(true);
                    BeastLevelInfo = (BuildingLevelConfig.BeastBuildLevelInfo)BuildingLevelConfig.Build_GetDictInfo(mID, mBuildInfo.Level);
                    // mLevelInfo was just set through the BeastLevelInfo setter, so this matches
                    // the time ChangeBeastBuildState recomputes.
                    UpgradeFinishTime = mBuildInfo.UpdStartTime.AddSeconds(mLevelInfo.Time);
                    ChangeBeastBuildState(BEAST_STATE.Upgrade_State);
                    break;
            }

            if (mBuildInfo.IsWreck)
            {

            }
        }
        else
        {
            BeastLevelInfo = (BuildingLevelConfig.BeastBuildLevelInfo)BuildingLevelConfig.Build_GetDictInfo(mID, 1);
        }
    }

    /// <summary>
    /// The init for the war mode
    /// </summary>
    void WarBeastInit()
    {
        // The building's HP starts at the HP of the chosen level. States 2 and 3 also show the
        // upgrade marker, and every case ends in War_State.
        switch (mBuildInfo.State)
        {
            case 1:
                BeastLevelInfo = (BuildingLevelConfig.BeastBuildLevelInfo)BuildingLevelConfig.Build_GetDictInfo(mID, mBuildInfo.Level);
                HP = BeastLevelInfo.HP;
                break;
            case 2:
                BeastLevelInfo = (BuildingLevelConfig.BeastBuildLevelInfo)BuildingLevelConfig.Build_GetDictInfo(mID, 1);
                HP = BeastLevelInfo.HP;
                ShowUpgrade(true);
                break;
            case 3:
                BeastLevelInfo = (BuildingLevelConfig.BeastBuildLevelInfo)BuildingLevelConfig.Build_GetDictInfo(mID, mBuildInfo.Level);
                HP = BeastLevelInfo.HP;
                ShowUpgrade(true);
                break;
        }

        ChangeBeastBuildState(BEAST_STATE.War_State);
    }

    void FixedUpdate()
    {
        // Base updates run before the beast-specific state update on each physics step.
        BaseUpdate();
        WarBaseUpdate();
        StateUpdate();
    }

    void StateUpdate()
    {
        switch (mState)
        {
            case BEAST_STATE.Construct_State:
                if (mGameTimeManager.Local_Time > ConstructFinishTime)
                {
                    BuildingEndConstruct(false);
                }
                else
                {
                    TimeSpan ts = ConstructFinishTime - mGameTimeManager.Local_Time;
                    float lefttime = (float)ts.TotalSeconds;
                    // Progress is elapsed time over total time; for example, a 600-second build
                    // with 150 seconds left gives 0.75.
                    mTimeSlider.sliderValue = (mBuildItemInfo.Time - lefttime) / mBuildItemInfo.Time;
                    mTimeLable.text = HelperTool.IntSecondsToDHString(HelperTool.Ceil(lefttime));
                }
                break;
            case BEAST_STATE.Normal_State:
                // In Normal state, the slider shows beast recovery and not construction; it hides
                // once the recovery finish time has passed.
                if (mGameTimeManager.Local_Time > beastFinishRecoverTime)
                {
                    ShowHideBuildingSlider(false);
                }
                else
                {
                    ShowHideBuildingSlider(true);
                    // For example, a 2700-second recovery with 900 seconds left gives 0.667.
                    mTimeSlider.sliderValue = (recovertime - newlefttime) * 1f / recovertime;
                    mTimeLable.text = HelperTool.IntSecondsToDHString(newlefttime);
                }
                break;

            case BEAST_STATE.Relic_State:
                break;
            case BEAST_STATE.Upgrade_State:
                if (mGameTimeManager.Local_Time > UpgradeFinishTime)
                {
                    // mState is set before BuildingEndUpgrade, which sets Normal_State again
                    // through ChangeBeastBuildState.
                    mState = BEAST_STATE.Normal_State;
                    BuildingEndUpgrade(false);
                }
                else
                {
                    TimeSpan ts = UpgradeFinishTime - mGameTimeManager.Local_Time;
                    float lefttime = (float)ts.TotalSeconds;
                    mTimeSlider.sliderValue = (mLevelInfo.Time - lefttime) / mLevelInfo.Time;
                    mTimeLable.text = HelperTool.IntSecondsToDHString(HelperTool.Ceil(lefttime));
                }
                break;
            case BEAST_STATE.War_State:
                // The health bar waits 2 seconds, fades over 1 second, and then returns to the
                // pool. A new hit in BuildingBeAttacked resets the timer and alpha.
                if (isBloodShow)
                {
                    bloodTime += Time.deltaTime;
                    if (startGradient)
                    {
                        if (bloodTime < 1)
                        {
                            bloodColor.a = 1 - bloodTime;
                            warBlood.fw_sprite.color = bloodColor;
                            warBlood.bg_sprite.color = bloodColor;
                        }
                        else
                        {
                            isBloodShow = false;
                            startGradient = false;
                            bloodTime = 0;
                            ArmyManager.instance.ReturnWarBlood(warBlood);
                        }
                    }
                    else
                    {
                        if (bloodTime > 2)
                        {
                            startGradient = true;
                            bloodTime = 0;
                        }
                    }
                    // ck.rotation is copied onto the bar only when it has changed since the last
                    // copy.
                    if (bloodRota != ck.rotation)
                    {
                        bloodRota = ck.rotation;
                        warBlood.tf.rotation = bloodRota;
                    }

                }
                break;
            default:
                break;
        }
    }

    public void ChangeBeastBuildState(BEAST_STATE state)
    {
        // Finish times come from the stored UpdStartTime plus the item build time for
        // construction, or plus the level time for upgrades. mState is assigned last for every
        // state, including those with no case.
        switch (state)
        {
            case BEAST_STATE.War_State:
                break;
            case BEAST_STATE.Desgin_State:
                break;
            case BEAST_STATE.Construct_State:
                ConstructFinishTime = mBuildInfo.UpdStartTime.AddSeconds(mBuildItemInfo.Time);
                break;
            case BEAST_STATE.Upgrade_State:
                UpgradeFinishTime = mBuildInfo.UpdStartTime.AddSeconds(BeastLevelInfo.Time);
                break;
            case BEAST_STATE.Relic_State:
                ShowRelic();
                break;
        }
        mState = state;
    }

    /// <summary>
    /// First callback offered when an upgrade can't be paid. A positive result from the balance
    /// call is treated as the shortfall and covered with cash, and the method returns false if that
    /// payment fails. Gold takes priority over crystal, and a level with neither returns true.
    /// </summary>
    public bool UseCashForBuildUpgradeSourceNotEnough()
    {
        if (BeastLevelInfo.Gold > 0)
        {
            int goldlack = mSceneMain.GetPlayerGoldBalance((int)BeastLevelInfo.Gold);
            if (goldlack > 0)
            {
                int num = 0;
                if (!mSceneMain.PayGoldUseCashAuto(goldlack, ref num))
                {
                    return false;
                }
            }
        }
        else if (BeastLevelInfo.Crystal > 0)
        {
            int lack = mSceneMain.GetPlayerCrystalBalance((int)BeastLevelInfo.Crystal);
            if (lack > 0)
            {
                int num = 0;
                if (!mSceneMain.PayCrystalUseCashAuto(lack, ref num))
                {
                    return false;
                }
            }
        }
        return true;
    }

    public override void PA_Info()
    {
        mUIMain.OpenBeastInfoPanel(mBuildInfo, mBuildItemInfo, BeastLevelInfo);
    }

    public override void PA_Upgrade()
    {
        // The shared parameters object from the UI dictionary is filled in place and then handed
        // to the panel.
        UIMain.BeastUpgradeItemParams upitemparams = mUIMain.mBeastUpgradeParamsDict[BEAST_BUILDING_TYPE.Normal];
        upitemparams.bt = mBuildItemInfo.BuildingClass;
        upitemparams.TimeNum = mLevelInfo.Time;
        upitemparams.name = LanguageConfig.GetText(mBuildItemInfo.Name);
        upitemparams.level = mBuildInfo.Level;
        upitemparams.DependCastleLevel = (int)mLevelInfo.DependCastleLevel;
        CalculationConsumeSourceData(ref upitemparams.sprtype, ref upitemparams.num, (int)mLevelInfo.Gold, (int)mLevelInfo.Crystal, (int)mLevelInfo.Cash);

        //before 0 hp_now 1 hp_future 2 capacity
        UIMain.UpgradeBarParams cbar = upitemparams.barParams[0];
        cbar.cur = mLevelInfo.HP;
        cbar.max = mBuildItemInfo.MaxHP;
        // The next level's data supplies the preview model, the displayed level and the future HP.
        // The level is cast to byte before the lookup.
        BuildingLevelConfig.BuildingLevelInfo nextinfo = BuildingLevelConfig.Build_GetDictInfo(this.mID, (byte)(mBuildInfo.Level + 1));
        upitemparams.previewmodel = nextinfo.Model;
        upitemparams.level = nextinfo.Level;
        cbar.upgradecur = nextinfo.HP;
        cbar.upgrademax = cbar.max;
        // Bars 1 and 2 only get their upgrade max copied from their current max here.
        cbar = upitemparams.barParams[1];
        cbar.upgrademax = cbar.max;
        cbar = upitemparams.barParams[2];
        cbar.max = mBuildItemInfo.MaxCrystalCapacity;
        cbar.upgrademax = cbar.max;
        upitemparams.explaintext = LanguageConfig.GetText(mBuildItemInfo.TextID);
        mUIMain.OpenBeastUpgradePanel(upitemparams);
    }

    public override void PA_Beast()
    {
    }
    public override void PA_BeastBeastSummone()
    {
        int BuildCageID = mBuildInfo.BuildID;
        mUIMain.OpenBeastSummonePanel(BuildCageID, this);
    }
    public override void PA_BeastBeastManagement()
    {
        int BuildCageID = mBuildInfo.BuildID;
        mUIMain.OpenBeastManagementPanel(BuildCageID, this);
    }
    public override bool PE_Upgrade()
    {
        // Checks in order: castle level, storage capacity for the cost, then a free builder, then
        // payment. Each failure shows a prompt or cash offer and returns false.
        byte castleLevel = mGameData.GetHouseBuildInfo().Level;
        if (mLevelInfo.DependCastleLevel > castleLevel)
        {
            List<int> list = new List<int>();
            list.Add(mLevelInfo.DependCastleLevel);
            mUIMain.PopPromptMessage(150005, list);
            OnUpgradeCastleLevelNotEnough();
            return false;
        }
        if (mLevelInfo.Gold > 0)
        {
            if (mLevelInfo.Gold > mGameData.Max_Gold)
            {
                mUIMain.PopPromptMessage(150006);
                OnUpgradeMaxGoldNotEnough();
                return false;
            }
        }
        else if (mLevelInfo.Crystal > 0)
        {
            if (mLevelInfo.Crystal > mGameData.Max_Crystal)
            {
                mUIMain.PopPromptMessage(150006);
                OnUpgradeMaxCrystalNotEnough();
                return false;
            }
        }

        // Gold is charged if the level has a gold cost, otherwise crystal, otherwise cash. A
        // failed gold or crystal charge offers a cash top-up whose callbacks pay the shortfall and
        // then retry PE_Upgrade.
        if (mSceneMain.ConsumeOneBuildierCheck())
        {
            bool pass = false;
            if (mLevelInfo.Gold > 0)
            {
                pass = mSceneMain.ConsumePlayerGold((int)mLevelInfo.Gold);
                if (!pass)
                {
                    List<TNRB_DELEGATE> nolist = new List<TNRB_DELEGATE>();
                    nolist.Add(UseCashForBuildUpgradeSourceNotEnough);
                    nolist.Add(PE_Upgrade);
                    mBuildingManager.ShowUseCash(USECASH_TYPE.GoldNotEnough, mSceneMain.GetPlayerGoldBalance((int)mLevelInfo.Gold), new DateTime(), nolist);
                }
            }
            else if (mLevelInfo.Crystal > 0)
            {
                pass = mSceneMain.ConsumePlayerCrystal((int)mLevelInfo.Crystal);
                if (!pass)
                {
                    List<TNRB_DELEGATE> nolist = new List<TNRB_DELEGATE>();
                    nolist.Add(UseCashForBuildUpgradeSourceNotEnough);
                    nolist.Add(PE_Upgrade);
                    mBuildingManager.ShowUseCash(USECASH_TYPE.CrystalNotEnough, mSceneMain.GetPlayerCrystalBalance((int)mLevelInfo.Crystal), new DateTime(), nolist);
                }
            }
            else if (mLevelInfo.Cash > 0)
            {
                pass = mSceneMain.ConsumePlayerCashAuto(mLevelInfo.Cash);
            }

            if (pass)
            {
                base.PE_Upgrade();
            }

            return pass;
        }

        // With no free builder, the cash offer retries PE_Upgrade after it succeeds.
        List<TNRB_DELEGATE> list1 = new List<TNRB_DELEGATE>();
        list1.Add(PE_Upgrade);
        mBuildingManager.ShowUseCash(USECASH_TYPE.BuildQueueNotEnough, 0, new DateTime(), list1);
        return false;
    }

    public override void PA_FinishNow()
    {
        DateTime time = new DateTime();
        if (mState == BEAST_STATE.Construct_State)
        {
            time = ConstructFinishTime;
        }
        else if (mState == BEAST_STATE.Upgrade_State)
        {
            time = UpgradeFinishTime;
        }
        // Cash price comes from the seconds left on the active timer. A positive balance result is
        // treated as not enough cash and opens the shop prompt; otherwise, confirming calls
        // BuildingAccelerate.
        int cash = SceneMain.EC_TIME_NEED_CASH((time - mGameTimeManager.Local_Time).TotalSeconds);
        if (mSceneMain.GetPlayerCashBalance(cash) > 0)
        {
            mUIMain.ShowUCForGoToShop();
        }
        else
        {
            List<TNRB_DELEGATE> list = new List<TNRB_DELEGATE>();
            list.Add(BuildingAccelerate);
            mBuildingManager.ShowUseCash(USECASH_TYPE.BuildUCAcc, cash, new DateTime(), list);
        }

    }

    public override void BuildingBeAttacked(int damage, int akType)
    {
        if (isAlive)
        {
            // Damage is scaled by the attribute-table factor for the attack type against this
            // building's DSType and then truncated; for example, 100 damage with a factor of 1.5
            // removes 150 HP.
            HP -= (int)(damage * AttributeTableConfig.GetParameter(akType, mBuildItemInfo.DSType));
            if (HP <= 0)
            {
                // At zero HP, the bar goes back to the pool before the building turns into a relic
                // and stops taking damage.
                if (isBloodShow)
                {
                    ArmyManager.instance.ReturnWarBlood(warBlood);
                    isBloodShow = false;
                }

                isAlive = false;
                HP = 0;
                mState = BEAST_STATE.Relic_State;
                ShowRelic();
            }
            else
            {
                if (isBloodShow)
                {
                    startGradient = false;
                    bloodTime = 0;
                    bloodColor.a = 1;
                    warBlood.fw_sprite.color = bloodColor;
                    warBlood.bg_sprite.color = bloodColor;
                }
                else
                {
                    // A new bar is taken from the pool and sized by HPLength. The front bar is 10
                    // units shorter, and the fill is offset by HPLength / -200, so a length of 200
                    // gives -1.
                    isBloodShow = true;
                    warBlood = ArmyManager.instance.GetWarBlood();
                    warBlood.tf.parent = SelfTF;
                    warBlood.tf.localPosition = new Vector3(0, mBuildItemInfo.HPHeight, 0);
                    warBlood.blood_silder.fullSize = new Vector2(mBuildItemInfo.HPLength - 10, warBlood.blood_silder.fullSize.y);
                    Vector3 scale = warBlood.bg_tf.localScale;
                    scale.x = mBuildItemInfo.HPLength;
                    warBlood.bg_tf.localScale = scale;
                    scale = warBlood.fw_tf.localScale;
                    scale.x = mBuildItemInfo.HPLength - 10;
                    warBlood.fw_tf.localScale = scale;
                    bloodRota = ck.rotation;
                    warBlood.tf.rotation = bloodRota;
                    warBlood.blood_tf.localPosition = new Vector3(mBuildItemInfo.HPLength / -200f, 0, 0);
                }
                // Fill is current HP over the current level's full HP.
                warBlood.blood_silder.sliderValue = (float)HP / mLevelInfo.HP;
            }
        }
    }

    public override void BuildingStartConstruct()
    {
        base.BuildingStartConstruct();
        mBuildingManager.GetPlayBuildAudioSource(SelfTF.position, "building_start");
        ChangeBeastBuildState(BEAST_STATE.Construct_State);
    }

    public override bool BuildingAccelerate()
    {
        // After a successful base acceleration, whichever timer is active is completed
        // immediately; the method returns true even in other states.
        if (base.BuildingAccelerate())
        {
            if (mState == BEAST_STATE.Construct_State)
            {
                ChangeBeastBuildState(BEAST_STATE.Normal_State);
                BuildingEndConstruct(true);
            }
            else if (mState == BEAST_STATE.Upgrade_State)
            {
                ChangeBeastBuildState(BEAST_STATE.Normal_State);
                BuildingEndUpgrade(true);
            }
            return true;
        }
        return false;
    }

    public override void BuildingEndConstruct(bool isAcc)
    {
        // A finished build always sets level 1 and idle state (1) before loading that level's data
        // for the base completion logic.
        mBuildInfo.Level = DEFAULT_LEVEL;
        mTaskManager.ReflashTask(protocol.EnumTaskCondType.ETCT_BuildLevel, mBuildInfo.BuildItemID, mBuildInfo.Level);
        mBuildInfo.State = 1;

        mLevelInfo = (BuildingLevelConfig.BeastBuildLevelInfo)BuildingLevelConfig.Build_GetDictInfo(mBuildItemInfo.ID, mBuildInfo.Level);
        base.BuildingEndConstruct(isAcc);
        //Add beast might
        mLastLevelInfo = mLevelInfo;
        // The full OwnLimit of the new cage is added to the global beast limit.
        mGameData.Max_Beast += (int)mLevelInfo.OwnLimit;
        ChangeBeastBuildState(BEAST_STATE.Normal_State);

    }

    protected override void BuildingStartUpgrade()
    {
        // Upgrades start only from Normal_State outside design mode. A push notification is
        // scheduled for the upgrade time, naming the level after the current one.
        if (mState == BEAST_STATE.Normal_State && !mIsDesgin)
        {
            base.BuildingStartUpgrade();
            ChangeBeastBuildState(BEAST_STATE.Upgrade_State);
            SceneMain.CreatePush(PUSH_TYPE.BuildUpgradeFinish_Type, mUnique
                , mLevelInfo.Time, mBuildInfo.Level + 1 , LanguageConfig.GetText( mBuildItemInfo.Name));
            mBuildingManager.GetPlayBuildAudioSource(SelfTF.position, "building_start");
           Debug.Log(mState);
        }
    }

    public override void BuildingEndUpgrade(bool isAcc)
    {
        // Only the OwnLimit difference between the new and previous level is added; for example,
        // going from 5 to 8 adds 3. mLastLevelInfo then moves forward so the next upgrade's
        // difference is correct.
        mBuildInfo.Level++;
        mTaskManager.ReflashTask(protocol.EnumTaskCondType.ETCT_BuildLevel, mBuildInfo.BuildItemID, mBuildInfo.Level);
        mBuildInfo.State = 1;
        mLevelInfo = (BuildingLevelConfig.BeastBuildLevelInfo)BuildingLevelConfig.Build_GetDictInfo(mBuildItemInfo.ID, mBuildInfo.Level);
        mGameData.Max_Beast += (int)(mLevelInfo.OwnLimit - mLastLevelInfo.OwnLimit);
        mLastLevelInfo = mLevelInfo;
        base.BuildingEndUpgrade(isAcc);
        ChangeBeastBuildState(BEAST_STATE.Normal_State);

    }

    public override List<PlayerActionInfo> GetBuildingPlayerActions()
    {
        // Info is always listed. Timed states add Cancel and a cash-priced FinishNow. Normal_State
        // adds Upgrade below max level plus beast management and summoning, and other states list
        // only Info.
        List<PlayerActionInfo> list = new List<PlayerActionInfo>();
        list.Add(new PlayerActionInfo(PlayerAction.Info));
        if (mState == BEAST_STATE.Construct_State)
        {
            list.Add(new PlayerActionInfo(PlayerAction.Cancel));
            list.Add(new PlayerActionInfo(PlayerAction.FinishNow,
                SceneMain.EC_TIME_NEED_CASH((ConstructFinishTime - GameTimeManager.instance.Local_Time).TotalSeconds), 3));
       
        }
        else if (mState == BEAST_STATE.Upgrade_State)
        {
            list.Add(new PlayerActionInfo(PlayerAction.Cancel));
            list.Add(new PlayerActionInfo(PlayerAction.FinishNow,
                    SceneMain.EC_TIME_NEED_CASH((UpgradeFinishTime - GameTimeManager.instance.Local_Time).TotalSeconds), 3));

        }
        else if (mState == BEAST_STATE.Normal_State)
        {
            if (mBuildInfo.Level < mBuildItemInfo.MaxLevel)
            {
                list.Add(new PlayerActionInfo(PlayerAction.Upgrade, (int)mLevelInfo.Gold, (int)mLevelInfo.Crystal, (int)mLevelInfo.Cash));
            }
            list.Add(new PlayerActionInfo(PlayerAction.BeastManagement));
            list.Add(new PlayerActionInfo(PlayerAction.BeastSummone));

        }
        return list;
    }

    public override void CancelBuildingUpgrade()
    {
        // Half the gold or crystal cost is refunded using integer division, so 1001 refunds 500.
        // The prompt shows only when the add call returns a positive value, and the building
        // manager is told of the cancel and the refund either way.
        if (mLevelInfo.Gold > 0)
        {
            int gold = (int)mLevelInfo.Gold / 2;
            if (mSceneMain.AddPlayerGold(gold) > 0)
            {
                mUIMain.PopPromptMessage(150022);
            }
            mBuildingManager.CancelBuilding(mUnique, mGameTimeManager.Local_Time, protocol.EnumMoneyType.EMT_Gold, gold);
        }
        else if (mLevelInfo.Crystal > 0)
        {
            int crystal = (int)mLevelInfo.Crystal / 2;
            if (mSceneMain.AddPlayerCrystal(crystal) > 0)
            {
                mUIMain.PopPromptMessage(150020);
            }
            mBuildingManager.CancelBuilding(mUnique, mGameTimeManager.Local_Time, protocol.EnumMoneyType.EMT_Crystal, crystal);
        }
        ChangeBeastBuildState(BEAST_STATE.Normal_State);
        base.CancelBuildingUpgrade();
    }

    public override void PA_Cancel()
    {
        base.PA_Cancel();
        // Opens a confirmation box whose text depends on whether construction or an upgrade is
        // being cancelled; confirming runs BuildingManager's ExecuteCancel.
        if (mState == BEAST_STATE.Construct_State)
        {
            mUIMain.OpenBuildCancelBoxPanel(LanguageConfig.GetText(140208), LanguageConfig.GetText(131001), BuildingManager.instance.ExecuteCancel);
        }
        else if (mState == BEAST_STATE.Upgrade_State)
        {
            mUIMain.OpenBuildCancelBoxPanel(LanguageConfig.GetText(140208), LanguageConfig.GetText(131002), BuildingManager.instance.ExecuteCancel);
        }
    }
    public override bool PE_Cancel()
    {
        // Cancels whichever timer is active and always reports success.
        if (mState == BEAST_STATE.Construct_State)
        {
            CancelBuildingConstruct();
        }
        else if (mState == BEAST_STATE.Upgrade_State)
        {
            CancelBuildingUpgrade();
            ChangeBeastBuildState(BEAST_STATE.Normal_State);
        }
        return true;
    }

    public override void MoveComponent(Vector3 pos)
    {
        // A monster in Rest or Move follows the building when it is moved. A resting, damaged
        // beast whose BeastItemID is not 3 keeps the rest point's height added to the new
        // position.
        if (mMonsterState != MonsterSTATE.Idle)
        {
            if (mBeastInfo.HPValue < mBeastInfo.C_MaxHP&&mBeastInfo.BeastItemID!=3)
            {
                mMonster.gameObject.transform.position = pos + new Vector3(0, SetMonsterPos().y, 0);
            }
            else
            {
                mMonster.gameObject.transform.position = pos;
            }
        }
        base.MoveComponent(pos);

    }

}
