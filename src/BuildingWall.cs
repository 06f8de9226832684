/*
 * Runs one wall segment in the base scene. It picks level data and a starting wall state from the
 * scene mode and the saved build record, then advances construction or upgrade timers and a fading
 * war health bar on each fixed step. Each wall has four slots, 0 to 3, for the grid cells at y-1,
 * x+1, y+1 and x-1; each slot holds the neighbouring wall and the barrier model that joins the
 * two, and slot i on one wall pairs with slot (i+2)%4 on the other. Barriers are built when
 * related buildings initialise or a move ends, torn down when the wall turns to a relic or starts
 * moving, and swapped for new models after an upgrade. The info, upgrade and cancel actions fill
 * shared UI parameter objects, check castle level, storage caps and builders, then spend resources
 * or offer a cash fallback.
 */
using UnityEngine;
using protocol;
using System.Collections.Generic;

public class BuildingWall : BuildingBase
{
    //建筑状态标志位
    public enum WALL_STATE
    {
        /// <summary>
        /// Empty_State is the enum's zero value, so mWallState holds it until an init method or a
        /// state change assigns another.
        /// </summary>
        Empty_State,
        Normal_State,
        Desgin_State,
        Construct_State,
        Upgrade_State,
        Repair_State,
        War_State,
        Relic_State
    }

    /// <summary>
    /// Cast from mBuildItemInfo.BuildingType in Init; it picks no UI parameter set, because both
    /// panels always read the Normal entry.
    /// </summary>
    WALL_BUILDING_TYPE       mWallBuildingType = default(WALL_BUILDING_TYPE);
    /// <summary>
    /// Level row for the current level (level 1 while in design or under construction); it supplies
    /// timer lengths, costs, HP and the model name for barriers.
    /// </summary>
    BuildingLevelConfig.WallLevelInfo WallLevelInfo;
    /// <summary>
    /// Read by WallStateUpdate each fixed step and written only through ChangeWallState.
    /// </summary>
    private WALL_STATE       mWallState;
    /// <summary>
    /// Barrier model shared with the neighbour in the same slot; the neighbour's matching slot
    /// holds the same Transform.
    /// </summary>
    Transform[] Barrier;                                    // 4个
    /// <summary>
    /// Neighbouring wall per slot, or null when there is no link; it is cleared on either side when
    /// the link is torn down.
    /// </summary>
    BuildingBase[] SideWall;                                // 4个
    /// <summary>
    /// Pooled health bar, held only while isBloodShow is true and handed back to ArmyManager when
    /// it has faded or the wall dies.
    /// </summary>
    private ArmyManager.WARBLOOD warBlood;
    private bool isBloodShow = false;
    /// <summary>
    /// The fade timing, with bloodTime counting seconds, is worked through in WarBloodUpdate.
    /// </summary>
    private bool startGradient = false;
    private float bloodTime = 0.0f;
    private Color bloodColor = new Color(1, 1, 1, 1);
    /// <summary>
    /// Last rotation copied from ck, so the bar's Transform is written only when it changes.
    /// </summary>
    private Quaternion bloodRota;

    void Start()
    {
        Init();
    }

    void Init()
    {
        // The slot arrays are null until this runs, and both the neighbour entry points and the
        // barrier loops index them directly.
        Barrier = new Transform[4];
        SideWall = new BuildingBase[4];

        base.Init();
        // Read after base.Init, which fills the build item record used here.
        mWallBuildingType = (WALL_BUILDING_TYPE)mBuildItemInfo.BuildingType;

        SceneBuildInit();
    }
    
    void SceneBuildInit()
    {
        // Replay uses the same setup as War; a scene state not listed here gets no wall setup, so
        // WallLevelInfo stays unset and the state stays Empty_State.
        switch (SceneMain.instance.SceneState)
        {
            case SceneMain.SCENE_STATE.Normal_State:
                NormalBuildInit();
                NormalWallInit();
                break;
            case SceneMain.SCENE_STATE.War_State:
                WarBuildInit();
                WarWallInit();
                break;
            case SceneMain.SCENE_STATE.Visit_State:
                VisitBuildInit();
                VisitWallInit();
                break;
            case SceneMain.SCENE_STATE.Replay_State:
                WarBuildInit();
                WarWallInit();
                break;
            case SceneMain.SCENE_STATE.Pass_State:
                PassBuildInit();
                PassWallInit();
                break;
            case SceneMain.SCENE_STATE.Defense_State:
                DefenseBuildInit();
                DefenseWallInit();
                break;
        }
        // Runs after the mode-specific setup, whichever branch was taken.
        BuildingBehaviourInit();
    }
    
    // 初始化城区墙
    void NormalWallInit()
    {
        // A wall still in design always uses level 1 data and keeps Empty_State.
        if (!mIsDesgin)
        {
            // State 1 is finished, 2 is under construction, 3 is upgrading; any other value leaves
            // WallLevelInfo and mWallState as they were.
            switch (mBuildInfo.State)
            {
                case 1:     // 完成状态
                    WallLevelInfo = BuildingLevelConfig.Wall_GetDictInfo(mID, mBuildInfo.Level);
                    ChangeWallState(WALL_STATE.Normal_State);
                    break;
                case 2:     //建筑建造
                    ShowHideBuildingSlider(true);
                    WallLevelInfo = BuildingLevelConfig.Wall_GetDictInfo(mID, 1);
                    // ChangeWallState recomputes this same finish time from UpdStartTime, so both
                    // give the same value.
                    ConstructFinishTime = mBuildInfo.UpdStartTime.AddSeconds(mBuildItemInfo.Time);
                    ChangeWallState(WALL_STATE.Construct_State);
                    break;
                case 3:     //建筑升级
                    ShowHideBuildingSlider(true);
                    // Uses the current level's row, whose Time also sets the upgrade length;
                    // WallLevelInfo must be set before ChangeWallState, which reads
                    // WallLevelInfo.Time.
                    WallLevelInfo = BuildingLevelConfig.Wall_GetDictInfo(mID, mBuildInfo.Level);
                    UpgradeFinishTime = mBuildInfo.UpdStartTime.AddSeconds(WallLevelInfo.Time);
                    ChangeWallState(WALL_STATE.Upgrade_State);
                    break;
            }
        }
        else
        {
            WallLevelInfo = BuildingLevelConfig.Wall_GetDictInfo(mID, 1);
        }
    }
    
    /// <summary>
    /// In every branch HP starts full at the chosen level's HP; construction counts as level 1, and
    /// every case ends in War_State, so the timers never run in battle.
    /// </summary>
    void WarWallInit()
    {
        switch (mBuildInfo.State)
        {
            case 1:     // 完成状态
                WallLevelInfo = BuildingLevelConfig.Wall_GetDictInfo(mID, mBuildInfo.Level);
                HP = WallLevelInfo.HP;
                break;
            case 2:     //建筑建造
                WallLevelInfo = BuildingLevelConfig.Wall_GetDictInfo(mID, 1);
                HP = WallLevelInfo.HP;
                break;
            case 3:     //建筑升级
                WallLevelInfo = BuildingLevelConfig.Wall_GetDictInfo(mID, mBuildInfo.Level);
                HP = WallLevelInfo.HP;
                break;
        }
        ChangeWallState(WALL_STATE.War_State);
    }
    
    /// <summary>
    /// Same setup as WarWallInit: full HP for the chosen level, then War_State.
    /// </summary>
    void PassWallInit()
    {
        switch (mBuildInfo.State)
        {
            case 1:     // 完成状态
                WallLevelInfo = BuildingLevelConfig.Wall_GetDictInfo(mID, mBuildInfo.Level);
                HP = WallLevelInfo.HP;
                break;
            case 2:     //建筑建造
                WallLevelInfo = BuildingLevelConfig.Wall_GetDictInfo(mID, 1);
                HP = WallLevelInfo.HP;
                break;
            case 3:     //建筑升级
                WallLevelInfo = BuildingLevelConfig.Wall_GetDictInfo(mID, mBuildInfo.Level);
                HP = WallLevelInfo.HP;
                break;
        }
        ChangeWallState(WALL_STATE.War_State);
    }
    
    /// <summary>
    /// Same setup as WarWallInit: full HP for the chosen level, then War_State.
    /// </summary>
    void DefenseWallInit()
    {
        switch (mBuildInfo.State)
        {
            case 1:     // 完成状态
                WallLevelInfo = BuildingLevelConfig.Wall_GetDictInfo(mID, mBuildInfo.Level);
                HP = WallLevelInfo.HP;
                break;
            case 2:     //建筑建造
                WallLevelInfo = BuildingLevelConfig.Wall_GetDictInfo(mID, 1);
                HP = WallLevelInfo.HP;
                break;
            case 3:     //建筑升级
                WallLevelInfo = BuildingLevelConfig.Wall_GetDictInfo(mID, mBuildInfo.Level);
                HP = WallLevelInfo.HP;
                break;
        }
        ChangeWallState(WALL_STATE.War_State);
    }
    
    /// <summary>
    /// Loads HP like the battle modes but ends in Normal_State, so no war health bar is driven and
    /// no build timers run.
    /// </summary>
    void VisitWallInit()
    {
        switch (mBuildInfo.State)
        {
            case 1:     // 完成状态
                WallLevelInfo = BuildingLevelConfig.Wall_GetDictInfo(mID, mBuildInfo.Level);
                HP = WallLevelInfo.HP;
                break;
            case 2:     //建筑建造
                WallLevelInfo = BuildingLevelConfig.Wall_GetDictInfo(mID, 1);
                HP = WallLevelInfo.HP;
                break;
            case 3:     //建筑升级
                WallLevelInfo = BuildingLevelConfig.Wall_GetDictInfo(mID, mBuildInfo.Level);
                HP = WallLevelInfo.HP;
                break;
        }
        ChangeWallState(WALL_STATE.Normal_State);
    }

    void FixedUpdate()
    {
        // Base updates run first, then the wall's own state step.
        BaseUpdate();
        WarBaseUpdate();
        WallStateUpdate();
    }

    void WallStateUpdate()
    {
        switch (mWallState)
        {
            case WALL_STATE.Upgrade_State:
                {
                    // Finishing switches to Normal_State before BuildingEndUpgrade, so the level
                    // increment and barrier swap happen with the timer already stopped.
                    if (GameTimeManager.instance.Local_Time > UpgradeFinishTime)
                    {
                        ChangeWallState(WALL_STATE.Normal_State);
                        BuildingEndUpgrade(false);
                    }
                    else
                    {
                        System.TimeSpan ts = UpgradeFinishTime - GameTimeManager.instance.Local_Time;
                        float wastetime = (float)ts.TotalSeconds;
                        // Progress is elapsed over total. Example: Time 600 with 150 s left gives
                        // (600 - 150) / 600 = 0.75, and the label shows the remaining 150 s
                        // rounded up.
                        mTimeSlider.sliderValue = (WallLevelInfo.Time - wastetime) / WallLevelInfo.Time;
                        mTimeLable.text = HelperTool.IntSecondsToDHString(HelperTool.Ceil(wastetime));
                    }
                }
                break;
            case WALL_STATE.Repair_State:
                {
                    // Repair has no progress display; it only returns to Normal_State once
                    // Local_Time passes RepairFinishTime.
                    if (GameTimeManager.instance.Local_Time > RepairFinishTime)
                    {
                        ChangeWallState(WALL_STATE.Normal_State);
                    }
                }
                break;
            case WALL_STATE.Construct_State:
                {
                    if (GameTimeManager.instance.Local_Time > ConstructFinishTime)
                    {
                        // Construction finishing sets the level and record first, then returns to
                        // Normal_State.
                        BuildingEndConstruct(false);
                        ChangeWallState(WALL_STATE.Normal_State);
                    }
                    else
                    {
                        System.TimeSpan ts = ConstructFinishTime - GameTimeManager.instance.Local_Time;
                        float wastetime = (float)ts.TotalSeconds;
                        // Construction length comes from the build item, not the level row.
                        // Example: Time 300 with 60 s left gives 240 / 300 = 0.8.
                        mTimeSlider.sliderValue = (mBuildItemInfo.Time - wastetime) / mBuildItemInfo.Time;
                        mTimeLable.text = HelperTool.IntSecondsToDHString(HelperTool.Ceil(wastetime));
                    }
                }
                break;
            case WALL_STATE.War_State:
                WarBloodUpdate();
                break;
        }
    }

    private void WarBloodUpdate()
    {
        // The bar stays fully visible for 2 s after the last hit, then fades over 1 s. Example:
        // 0.25 s into the fade gives alpha 0.75; at 1 s it is reset and handed back to the pool.
        if(isBloodShow)
        {
            bloodTime += Time.deltaTime;
            if (startGradient)
            {
                if (bloodTime < 1.0f)
                {
                    bloodColor.a = (1.0f - bloodTime);
                    warBlood.fw_sprite.color = bloodColor;
                    warBlood.bg_sprite.color = bloodColor;
                }
                else
                {
                    isBloodShow = false;
                    startGradient = false;
                    bloodTime = 0.0f;
                    ArmyManager.instance.ReturnWarBlood(warBlood);
                }
            }
            else if (bloodTime > 2.0f)
            {
                startGradient = true;
                bloodTime = 0.0f;
            }
            // Copies ck.rotation only when it differs, so the bar turns with it.
            if (bloodRota != ck.rotation)
            {
                bloodRota = ck.rotation;
                warBlood.tf.rotation = bloodRota;
            }
        }
    }
    
    // 外部类统一调用
    public void ChangeWallState(WALL_STATE state)
    {
        // Construct and Upgrade recompute their finish times from mBuildInfo.UpdStartTime as it
        // stands, so callers must update the record first. Relic calls ShowRelic before the state
        // field changes; the other listed states only record the new value.
        switch (state)
        {
            case WALL_STATE.War_State:
                break;
            case WALL_STATE.Desgin_State:
                break;
            case WALL_STATE.Construct_State:
                ConstructFinishTime = mBuildInfo.UpdStartTime.AddSeconds(mBuildItemInfo.Time);
                break;
            case WALL_STATE.Upgrade_State:
                // Uses WallLevelInfo.Time, so the level row must already be loaded.
                UpgradeFinishTime = mBuildInfo.UpdStartTime.AddSeconds(WallLevelInfo.Time);
                break;
            case WALL_STATE.Repair_State:
                break;
            case WALL_STATE.Relic_State:
                ShowRelic();
                break;
        }
        mWallState = state;
    }
    
    // 显示周边所有空白墙，未开启
    void ShowAllBarrier()
    {
        // Turns the building coordinate into a BI_Map index. Example: coordinate (160, 170) gives
        // (80 - 75, 85 - 75) = (5, 10).
        int x = (mBuildingCorrd.x >> 1) - 75;
        int y = (mBuildingCorrd.y >> 1) - 75;
        Transform wallobj;
        BuildingInfo wallinfo;
        // Slots that are already filled are skipped, for example when the neighbour built the
        // shared barrier earlier. Unity's == treats a destroyed Transform as null, so slots
        // emptied by RemoveAllBarrier are built again.
        if (Barrier[0] == null)
        {
            wallinfo = BuildingManager.instance.BI_Map[x, y - 1];
            // Only a wall neighbour gets a barrier; any other building or an empty cell leaves the
            // slot empty.
            if (wallinfo != null && wallinfo.Info.BuildingClass == BUILDING_TYPE.Wall)
            {
                SideWall[0] = wallinfo.BuildingControl;
                // The neighbour creates the model and stores it in its own opposite slot (2 here),
                // so both walls hold the same Transform.
                wallobj = wallinfo.BuildingControl.BuildWallBarrier(mBuildInfo.Level, WallLevelInfo.Model, 0, this);
                Barrier[0] = wallobj;
                wallobj.localEulerAngles = new Vector3(270, 0, 0);
                // Half a cell toward the neighbour, so the barrier sits on the shared edge; east
                // and west barriers also turn 90 degrees about Y.
                wallobj.localPosition = SelfTF.position - new Vector3(0, 0, 0.5f);
            }
        }

        if (Barrier[1] == null)
        {
            wallinfo = BuildingManager.instance.BI_Map[x + 1, y];
            if (wallinfo != null && wallinfo.Info.BuildingClass == BUILDING_TYPE.Wall)
            {
                SideWall[1] = wallinfo.BuildingControl;
                wallobj = wallinfo.BuildingControl.BuildWallBarrier(mBuildInfo.Level, WallLevelInfo.Model, 1, this);
                Barrier[1] = wallobj;
                wallobj.localEulerAngles =  new Vector3(270, 90, 0);
                wallobj.localPosition = SelfTF.position + new Vector3(0.5f, 0, 0);
            }
        }

        if (Barrier[2] == null)
        {
            wallinfo = BuildingManager.instance.BI_Map[x, y + 1];
            if (wallinfo != null && wallinfo.Info.BuildingClass == BUILDING_TYPE.Wall)
            {
                SideWall[2] = wallinfo.BuildingControl;
                wallobj = wallinfo.BuildingControl.BuildWallBarrier(mBuildInfo.Level, WallLevelInfo.Model, 2, this);
                Barrier[2] = wallobj;
                wallobj.localEulerAngles = new Vector3(270, 0, 0);
                wallobj.localPosition = SelfTF.position + new Vector3(0, 0, 0.5f);
            }
        }

        if (Barrier[3] == null)
        {
            wallinfo = BuildingManager.instance.BI_Map[x - 1, y];
            if (wallinfo != null && wallinfo.Info.BuildingClass == BUILDING_TYPE.Wall)
            {
                SideWall[3] = wallinfo.BuildingControl;
                wallobj = wallinfo.BuildingControl.BuildWallBarrier(mBuildInfo.Level, WallLevelInfo.Model, 3, this);
                Barrier[3] = wallobj;
                wallobj.localEulerAngles =  new Vector3(270, 90, 0);
                wallobj.localPosition = SelfTF.position - new Vector3(0.5f, 0, 0);
            }
        }
    }
    
    // 移除周围墙旌旗
    void RemoveAllBarrier()
    {
        // Each linked neighbour first drops its link to this wall, then the shared model is
        // destroyed once and the local link is cleared; Barrier[i] keeps the destroyed reference.
        for (int i = 0; i < 4; i++)
        {
            if (SideWall[i] != null)
            {
                SideWall[i].BeRemoveWallBarrier(i);
                if (Barrier[i].gameObject != null)
                {
                    Object.Destroy(Barrier[i].gameObject);
                }
                SideWall[i] = null;
            }
        }
    }

    void BeRemoveBarrier(int index)
    {
        // Maps this wall's slot to the caller's slot. Example: a neighbour removing its slot 1
        // clears slot 3 here. Barrier is left alone because the caller destroys the shared object.
        index = (index + 2) % 4;
        SideWall[index] = null;
    }

    Transform BeBuildWallBarrier(byte level, string model, int direct, BuildingBase bi)
    {
        // The barrier takes the model of the lower-level wall. Example: a level 3 wall asking a
        // level 2 neighbour gets the neighbour's level 2 model; level 0 also falls back to this
        // wall's own level.
        if (level == 0 || mBuildInfo.Level < level)
        {
            level = mBuildInfo.Level;
            model = WallLevelInfo.Model;
        }
        Transform modelobj = HelperTool.NewGameObject("GameObject/object/"+model+"_1").transform;
        modelobj.parent = BuildingManager.instance.WallContainer;
        // The caller's direction points at this wall, so the opposite slot here points back at the
        // caller.
        direct = (direct + 2) % 4;
        Barrier[direct] = modelobj;
        SideWall[direct] = bi;

        return modelobj;
    }
    
    Transform BeBuildWallUpgradeBarrier(byte level, string model, int direct)
    {
        direct = (direct + 2) % 4;
        Transform modelobj = Barrier[direct];
        // The model is swapped only if the new level is at most this wall's level, which keeps the
        // lower-level model on a shared barrier. Position and rotation are carried over because
        // the new object is created fresh.
        if (level <= mBuildInfo.Level)
        {
            Vector3 euler = modelobj.transform.eulerAngles;
            Vector3 pos = modelobj.transform.position;
            UnityEngine.Object.Destroy(modelobj.gameObject);
            modelobj = HelperTool.NewGameObject("GameObject/object/" + model + "_1").transform;
            Barrier[direct] = modelobj;
            modelobj.eulerAngles = euler;
            modelobj.position = pos;
        }

        return modelobj;
    }

    /// <summary>
    /// Used as the first callback after a failed spend: only the first cost that is above zero,
    /// gold before crystal, is considered. A positive balance is paid through the automatic cash
    /// payment; it returns false only when that payment fails, and true when nothing needs paying.
    /// </summary>
    public bool UseCashForBuildUpgradeSourceNotEnough()
    {
        if (WallLevelInfo.Gold > 0)
        {
            int CashForGold = SceneMain.instance.GetPlayerGoldBalance(WallLevelInfo.Gold);
            if (CashForGold > 0)
            {
                int CashBalance = 0;
                if (!SceneMain.instance.PayGoldUseCashAuto(CashForGold, ref CashBalance))
                {
                    return false;
                }
            }
        }
        else if (WallLevelInfo.Crystal > 0)
        {
            int CashForCrystal = SceneMain.instance.GetPlayerCrystalBalance(WallLevelInfo.Crystal);
            if (CashForCrystal > 0)
            {
                int CashBalance = 0;
                if (!SceneMain.instance.PayCrystalUseCashAuto(CashForCrystal, ref CashBalance))
                {
                    return false;
                }
            }
        }

        return true;
    }
    #region Action操作接口

    public override void PA_Upgrade()
    {
        // The shared Normal entry is reused and changed in place for every wall type.
        UIMain.WallUpgradeItemParams param = UIMain.instance.mWallUpgradeParamsDict[WALL_BUILDING_TYPE.Normal];
        param.bt = mBuildItemInfo.BuildingClass;
        param.TimeNum = WallLevelInfo.Time;
        param.DependCastleLevel = WallLevelInfo.DependCastleLevel;
        param.name = LanguageConfig.GetText(mBuildItemInfo.Name);
        param.level = mBuildInfo.Level;
        // Resource type and amount are chosen by CalculationConsumeSourceData from the current
        // level's gold, crystal and cash costs.
        CalculationConsumeSourceData(ref param.sprtype, ref  param.num, WallLevelInfo.Gold, WallLevelInfo.Crystal, WallLevelInfo.Cash);

        //condition
        UIMain.UpgradeBarParams bParam = param.barParams[0];
        bParam.cur = WallLevelInfo.HP;
        bParam.max = mBuildItemInfo.MaxHP;

        //预览参数
        BuildingLevelConfig.WallLevelInfo lvInfo = BuildingLevelConfig.Wall_GetDictInfo(mBuildItemInfo.ID, (byte)(mBuildInfo.Level + 1));
        param.previewmodel = lvInfo.Model;
        param.level = lvInfo.Level;
        bParam.upgradecur = lvInfo.HP;
        // The bar maximum stays at the item's MaxHP for both the current and the preview value.
        bParam.upgrademax = bParam.max;
        param.explaintext = LanguageConfig.GetText(mBuildItemInfo.TextID);
        UIMain.instance.OpenWallUpgradePanel(param);
    }

    public override void PA_Info()
    {
        // Like PA_Upgrade, this fills the shared Normal entry in place; the switch below adds
        // nothing for the Normal type.
        UIMain.WallInfoItemParams param = UIMain.instance.mWallInfoParamsDict[WALL_BUILDING_TYPE.Normal];
        param.bt = mBuildItemInfo.BuildingClass;
        param.previewmodel = WallLevelInfo.Model;
        param.name = LanguageConfig.GetText(mBuildItemInfo.Name);
        param.level = mBuildInfo.Level;
        param.explaintext = LanguageConfig.GetText(mBuildItemInfo.TextID);
        
        //condition
        UIMain.BarParams bParams = null;
        bParams = param.barParams[0];
        bParams.cur = WallLevelInfo.HP;
        bParams.max = mBuildItemInfo.MaxHP;
        switch (mWallBuildingType)
        {
            case WALL_BUILDING_TYPE.Normal:
                break;
        }

        UIMain.instance.OpenWallInfoPanel(param);
    }

    public override bool PE_Upgrade()
    {
        // Checks run in order (castle level, storage cap, free builder, spending), and each
        // failure shows its own prompt and returns false before anything is spent.
        byte CastleLevel = GameData.instance.GetHouseBuildInfo().Level;
        if (WallLevelInfo.DependCastleLevel > CastleLevel)
        {
            List<int> intparam1 = new List<int>();
            intparam1.Add(WallLevelInfo.DependCastleLevel);
            UIMain.instance.PopPromptMessage(150005, intparam1);
            OnUpgradeCastleLevelNotEnough();
            return false;
        }
        // Only the first cost that is above zero is checked against storage, gold before crystal;
        // a cost above capacity can never be afforded.
        if (WallLevelInfo.Gold > 0)
        {
            if (WallLevelInfo.Gold > GameData.instance.Max_Gold)
            {
                UIMain.instance.PopPromptMessage(150006);
                OnUpgradeMaxGoldNotEnough();
                return false;
            }
        }
        else if (WallLevelInfo.Crystal > 0)
        {
            if (WallLevelInfo.Crystal > GameData.instance.Max_Crystal)
            {
                UIMain.instance.PopPromptMessage(150006);
                OnUpgradeMaxCrystalNotEnough();
                return false;
            }
        }
        if (SceneMain.instance.ConsumeOneBuildierCheck())
        {
            bool result = false;
            if (WallLevelInfo.Gold > 0)
            {
                // On failure, the cash dialog gets a list that first tops up the shortfall with
                // cash, then runs the base upgrade.
                result = SceneMain.instance.ConsumePlayerGold(WallLevelInfo.Gold);
                if (!result)
                {
                    List<TNRB_DELEGATE> SourceNotEnoughOperater = new List<TNRB_DELEGATE>();
                    SourceNotEnoughOperater.Add(new TNRB_DELEGATE(this.UseCashForBuildUpgradeSourceNotEnough));
                    SourceNotEnoughOperater.Add(new TNRB_DELEGATE(base.PE_Upgrade));
                    BuildingManager.instance.ShowUseCash(USECASH_TYPE.GoldNotEnough, SceneMain.instance.GetPlayerGoldBalance(WallLevelInfo.Gold), default(System.DateTime), SourceNotEnoughOperater, null);
                }
            }
            else if (WallLevelInfo.Crystal > 0)
            {
                result = SceneMain.instance.ConsumePlayerCrystal(WallLevelInfo.Crystal);
                if (!result)
                {
                    List<TNRB_DELEGATE> SourceNotEnoughOperater = new List<TNRB_DELEGATE>();
                    SourceNotEnoughOperater.Add(new TNRB_DELEGATE(this.UseCashForBuildUpgradeSourceNotEnough));
                    SourceNotEnoughOperater.Add(new TNRB_DELEGATE(base.PE_Upgrade));
                    BuildingManager.instance.ShowUseCash(USECASH_TYPE.CrystalNotEnough, SceneMain.instance.GetPlayerCrystalBalance(WallLevelInfo.Crystal), default(System.DateTime), SourceNotEnoughOperater, null);
                }
            }
            else if (WallLevelInfo.Cash > 0)
            {
                // A cash cost has no fallback dialog; result is simply whether the automatic cash
                // spend worked.
                result = SceneMain.instance.ConsumePlayerCashAuto(WallLevelInfo.Cash);
            }
            if (result)
            {
                // The base upgrade starts only after the spend worked, so a failed spend never
                // starts it.
                base.PE_Upgrade();
            }
            return result;
        }
        else
        {
            // With no builder free, the dialog's callback list holds only the base upgrade, and
            // this call returns false.
            List<TNRB_DELEGATE> onbuildquecviplevelup = new List<TNRB_DELEGATE>();
            onbuildquecviplevelup.Add(new TNRB_DELEGATE(base.PE_Upgrade));
            BuildingManager.instance.ShowUseCash(USECASH_TYPE.BuildQueueNotEnough, 0, default(System.DateTime), onbuildquecviplevelup, null);
        }
        return false;
    }
    #endregion Action操作接口

    #region Building 生命周期

    public override void BuildingRelateInit()
    {
        // Runs the same neighbour scan as the end of a move, linking to walls already placed.
        ShowAllBarrier();
    }

    public override void BuildingDestroy()
    {
        base.BuildingDestroy();
        // Destroys every barrier this wall holds, including ones the neighbour created.
        for (int i = 0; i < 4; i++)
        {
            if (Barrier[i] != null)
            {
                UnityEngine.Object.Destroy(Barrier[i].gameObject);
            }
        }
    }

    public override void BuildingBeAttacked(int damage, int akType)
    {
        if (isAlive)
        {
            // Damage is scaled by the attack and defence type factor and cut to an integer.
            // Example: 100 damage with factor 0.75 takes 75 HP.
            HP -= (int)(damage * AttributeTableConfig.GetParameter(akType, mBuildItemInfo.DSType));
            if (HP <= 0)
            {
                // The pooled bar goes back before the wall becomes a relic, which also tears down
                // its barriers.
                if (isBloodShow)
                {
                    ArmyManager.instance.ReturnWarBlood(warBlood);
                    isBloodShow = false;
                }
                isAlive = false;
                HP = 0;
                ChangeWallState(WALL_STATE.Relic_State);
            }
            else
            {
                if (isBloodShow)
                {
                    // A further hit while the bar is shown restarts the 2 s hold at full alpha.
                    startGradient = false;
                    bloodTime = 0.0f;
                    bloodColor.a = 1.0f;
                    warBlood.fw_sprite.color = bloodColor;
                    warBlood.bg_sprite.color = bloodColor;
                }
                else
                {
                    isBloodShow = true;
                    // A new bar is sized from the item. Example: HPLength 100 gives a background
                    // scale of 100, a foreground of 90, and a fill offset of 100 / -200 = -0.5.
                    warBlood = ArmyManager.instance.GetWarBlood();
                    warBlood.tf.parent = this.SelfTF;
                    warBlood.tf.localPosition = new Vector3(0.0f, mBuildItemInfo.HPHeight, 0.0f);
                    warBlood.blood_silder.fullSize = new Vector2((float)(mBuildItemInfo.HPLength - 10), warBlood.blood_silder.fullSize.y);
                    Vector3 ts = warBlood.bg_tf.localScale;
                    ts.x = mBuildItemInfo.HPLength;
                    warBlood.bg_tf.localScale = ts;
                    ts = warBlood.fw_tf.localScale;
                    ts.x = mBuildItemInfo.HPLength - 10;
                    warBlood.fw_tf.localScale = ts;

                    bloodRota = ck.rotation;
                    warBlood.tf.rotation = bloodRota;
                    warBlood.blood_tf.localPosition = new Vector3(mBuildItemInfo.HPLength / -200.0f, 0.0f, 0.0f);
                }
                // Fill is HP over the level's full HP. Example: 300 of 1200 gives 0.25.
                warBlood.blood_silder.sliderValue = (float)HP / (float)WallLevelInfo.HP;
            }
        }
    }

    protected override void BuildingStartUpgrade()
    {
        // Upgrades start only from Normal_State and outside design mode, and the base runs first
        // so the record is current when ChangeWallState computes the finish time.
        if(mWallState == WALL_STATE.Normal_State && !mIsDesgin)
        {
            base.BuildingStartUpgrade();
            ChangeWallState(WALL_STATE.Upgrade_State);
        }
    }

    public override void BuildingEndUpgrade(bool isAcc)
    {
        // The level is raised before the config reload and the barrier swap, so both use the new
        // level.
        mBuildInfo.Level ++;
        TaskManager.instance.ReflashTask(EnumTaskCondType.ETCT_BuildLevel, mBuildInfo.BuildItemID, mBuildInfo.Level);
        mBuildInfo.State = 1;
        WallLevelInfo = BuildingLevelConfig.Wall_GetDictInfo(mBuildItemInfo.ID, mBuildInfo.Level);
        base.BuildingEndUpgrade(isAcc);
        // Each neighbour decides whether to take the new model (see BeBuildWallUpgradeBarrier),
        // and the returned Transform is stored so both slots keep pointing at the same object.
        for (int i = 0; i < 4; i++)
        {
            if (SideWall[i] != null)
            {
                Barrier[i] = SideWall[i].BeUpgradeWallBarrier(mBuildInfo.Level, WallLevelInfo.Model, i);
            }
        }
    }

    public override void BuildingStartConstruct()
    {
        base.BuildingStartConstruct();
        ChangeWallState(WALL_STATE.Construct_State);
    }

    /// <summary>
    /// Called from the construct timer before the switch to Normal_State; it fixes the level at 1
    /// and marks the record finished.
    /// </summary>
    public override void BuildingEndConstruct(bool isAcc)
    {
        mBuildInfo.Level = 1;
        TaskManager.instance.ReflashTask(EnumTaskCondType.ETCT_BuildLevel, mBuildInfo.BuildItemID, mBuildInfo.Level);
        mBuildInfo.State = 1;
        WallLevelInfo = BuildingLevelConfig.Wall_GetDictInfo(mBuildItemInfo.ID, mBuildInfo.Level);
        base.BuildingEndConstruct(isAcc);
    }

    public override void CancelBuildingConstruct()
    {
        base.CancelBuildingConstruct();
    }

    public override void CancelBuildingUpgrade()
    {
        // Refunds the current level row's cost, gold before crystal; the prompt appears only when
        // the add call returns above zero.
        if (WallLevelInfo.Gold > 0)
        {
            if (SceneMain.instance.AddPlayerGold(WallLevelInfo.Gold) > 0)
            {
                UIMain.instance.PopPromptMessage(150022);
            }
        }
        else if (WallLevelInfo.Crystal > 0 && SceneMain.instance.AddPlayerCrystal(WallLevelInfo.Crystal) > 0)
        {
            UIMain.instance.PopPromptMessage(150020);
        }
        base.CancelBuildingUpgrade();
    }

    //取消建筑 发起一个<tellpublic>询问操作
    public override void PA_Cancel()
    {
        // The confirm box is shown only during construction or upgrade, with different text; in
        // any other state only the base action runs.
        base.PA_Cancel();
        
        //ask=>设置弹出文字
        if (mWallState == WALL_STATE.Construct_State)
        {
            UIMain.instance.OpenBuildCancelBoxPanel(LanguageConfig.GetText(140208), LanguageConfig.GetText(131001), BuildingManager.instance.ExecuteCancel, null);
        }
        else if (mWallState == WALL_STATE.Upgrade_State)
        {
            UIMain.instance.OpenBuildCancelBoxPanel(LanguageConfig.GetText(140208), LanguageConfig.GetText(131002), BuildingManager.instance.ExecuteCancel, null);
        }
    }

    //取消建筑操作调用的公共函数
    public override bool PE_Cancel()
    {
        // Upgrade cancel returns to Normal_State here; construct cancel leaves the state change to
        // the base. Returns true in every state.
        if (mWallState == WALL_STATE.Construct_State)
        {
            CancelBuildingConstruct();
        }
        else if (mWallState == WALL_STATE.Upgrade_State)
        {
            CancelBuildingUpgrade();
            ChangeWallState(WALL_STATE.Normal_State);
        }
        return true;
    }

    public override List<PlayerActionInfo> GetBuildingPlayerActions()
    {
        List<PlayerActionInfo> pas = new List<PlayerActionInfo>();
        pas.Add(new PlayerActionInfo(PlayerAction.Info));
        // Upgrade is offered only below MaxLevel, together with the current level's costs.
        if (mBuildInfo.Level < mBuildItemInfo.MaxLevel)
        {
            pas.Add(new PlayerActionInfo(PlayerAction.Upgrade, WallLevelInfo.Gold, WallLevelInfo.Crystal, WallLevelInfo.Cash));
        }
        return pas;
    }

    protected override void ShowRelic()
    {
        // Barriers are removed before the base relic display runs.
        RemoveAllBarrier();
        base.ShowRelic();
    }

    public override void StartMoveBehaviour()
    {
        // Links and models are removed so the moved wall does not keep barriers to its old
        // neighbours.
        RemoveAllBarrier();
        base.StartMoveBehaviour();
    }

    public override void EndMoveBehaviour()
    {
        // Reconnects to the walls around the new position.
        ShowAllBarrier();
        base.EndMoveBehaviour();
    }
    #endregion Building 生命周期

    /// <summary>
    /// Called on the neighbour by ShowAllBarrier; direct is the caller's slot.
    /// </summary>
    public override Transform BuildWallBarrier(byte level, string model, int direct, BuildingBase bi)
    {
        return BeBuildWallBarrier(level, model, direct, bi);
    }

    /// <summary>
    /// Called on the neighbour by RemoveAllBarrier; index is the caller's slot.
    /// </summary>
    public override void BeRemoveWallBarrier(int index)
    {
        BeRemoveBarrier(index);
    }

    /// <summary>
    /// Called on the neighbour by BuildingEndUpgrade with the caller's new level and model.
    /// </summary>
    public override Transform BeUpgradeWallBarrier(byte level, string model, int direct)
    {
        return BeBuildWallUpgradeBarrier(level, model, direct);
    }
}
