/*
 * Runs one match battle against a matched enemy base, from the server's match reply through a
 * timed view phase and fight phase to the war report and the return home. The match reply loads
 * enemy data and starts the view countdown, and FixedUpdate drives the countdowns through
 * WarStateUpdate. During the fight, other game code reports lost troops, beast damage, destroyed
 * buildings and robbed resources through the Add and Rob methods, and these collect in pending
 * dictionaries. Every five seconds FightConsumeAndGain sends the pending batch to the server and
 * clears it, while the Total dictionaries and counters keep the whole war's sums for the report
 * and tasks. WarOver sends a last batch and the replay, ReceiveWarResult shows the report, and the
 * WarOverReturn methods tear the scene down and destroy this object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using protocol;
using dataprotocol;

public class WarManager : MonoBehaviour
{
    /// <summary>
    /// States in declaration order, so WaiteData_State is 0 and Ready_State is 1;
    /// WaiteFindNextEnemy compares the numeric values and depends on this order.
    /// </summary>
    public enum WAR_STATE                                                                                                                             //战斗状态枚举
    {
        WaiteData_State,
        Ready_State,                        //布置阶段
        Fight_State,                        //战斗阶段
        WarOver_State                       //战斗结束等待返回阶段
    };

    private static WarManager sInstance;
    /// <summary>
    /// Lazily finds the scene object named "WarManager" and caches its component; it returns null
    /// while no such object exists, and Start overwrites the cache with this instance.
    /// </summary>
    public static WarManager instance
    {
        get
        {
            if (sInstance == null)
            {
                GameObject onj = GameObject.Find("WarManager");
                if (onj != null)
                {
                    sInstance = onj.GetComponent<WarManager>();
                }
            }
            return sInstance;
        }
    }
    private GameData mGameData;
    private GameTimeManager mTime;
    private WAR_STATE war_state;                //记录现在的战斗状态                       
    /// <summary>
    /// Length of the view phase in seconds, counted from the match reply.
    /// </summary>
    const int VIEW_TIME = 30;                   //观察时间
    /// <summary>
    /// Length of the fight phase in seconds, counted from the moment ChangeWarState enters
    /// Fight_State.
    /// </summary>
    const int FIGHT_TIME = 180;                 //战斗时间
    /// <summary>
    /// Seconds accumulated since the last batch was sent; when it passes 5 it is reset and
    /// FightConsumeAndGain runs.
    /// </summary>
    private float fight_time = 0;               //记录战斗时间  用于消费计算
    /// <summary>
    /// Last value pushed to the timer display; it starts at -1 so the first ShowWarTime call always
    /// updates the UI.
    /// </summary>
    private int show_seconds = -1;              //用于显示当前时间
    /// <summary>
    /// One-shot flags for this object's lifetime: the first batch that holds troop (recalculate) or
    /// magic (mrecalculate) consumption triggers a recalculation in GameData, and later batches do
    /// not.
    /// </summary>
    private bool recalculate = true;
    private bool mrecalculate = true;
    /// <summary>
    /// Building ids passed to ShowAttackWarCup, used to tell whether building id 1 has been
    /// destroyed yet.
    /// </summary>
    private List<int> buildids = new List<int>();
    /// <summary>
    /// Pending per-batch data: these collections are sent and cleared by FightConsumeAndGain, so
    /// they hold only what happened since the last send.
    /// </summary>
    private PtIntList destroyBuildList; //用于战斗消费结算的摧毁建筑群
    private Dictionary<int, int> troopConsumeDict; //用于战斗消费结算的部队消费(单个)
    private Dictionary<int, int> magicConsumeDict; //用于战斗消费结算的魔法消费(单个)
    private Dictionary <int,int> mInvaderMonsterDict;//用于战斗消费及结算侵略兽扣血
    private Dictionary <int,int> mDefenderMonsterDict;//用于战斗消费及结算防御兽扣血

    #region WarReport使用数据
    /// <summary>
    /// Whole-war data: these collections are not cleared by the periodic send and feed the beast
    /// state, the war report and the task updates.
    /// </summary>
    private List<CntUserBeastInfo> mInvaderMonsterlist;//用于侵略类型兽状态变化
    private Dictionary<int,CntUserBeastInfo> mMonsterConsumeDict;//用于侵略类型兽状态变化
    private Dictionary<int, int> TotaltroopCousumeDict;//用于战报显示消费
    private Dictionary<int, int> TotalmagicCousumeDict;//用于战报显示消费
    private Dictionary<int,int> TotalBattleCousumeDict;//用于战报显示消费
    private Dictionary<int, int> buildGoldGainDict; //用于战斗结算的金币掠夺
    private Dictionary<int, int> buildCrystalGainDict; //用于战斗结算的精魄掠夺
    private Dictionary<int, int> buildMarrowGainDict; //用于战斗结算的精髓掠夺
    private Dictionary<int, int> buildEnergyConsumeDict; //用于战斗结算的能源消费
    /// <summary>
    /// Counts of destroyed enemy buildings per item id; DestroyBuildInCUDict counts only buildings
    /// whose State was 2 or more when destroyed.
    /// </summary>
    private Dictionary<int, int> DestroyBuildDict;  // key=itemid, value=count
    private Dictionary<int, int> DestroyBuildInCUDict;  // key=itemid, value=count
    #endregion

    /// <summary>
    /// Pending depot robbery totals, sent with the next batch and reset to zero after it.
    /// </summary>
    private int depotGoldGainNum = 0;           //用于战斗消费结算的仓库金币掠夺
    private int depotCrystalGainNum = 0;        //用于战斗消费结算的仓库精魄掠夺
    private int depotMarrowGainNum = 0;         //用于战斗消费结算的仓库精髓掠夺
    /// <summary>
    /// Lets only the first entry into the fight phase go through StartWarForSendSoilderAndMagic;
    /// the Ready_State timeout also sets it to false.
    /// </summary>
    private bool startWarFlag = true;            //开始战斗标记  防止多次调用
    private bool FirstTimeAction = true;

    /// <summary>
    /// Player resources snapshotted when the match starts, used to cap the robbed amounts reported
    /// to tasks by the storage room left at that time.
    /// </summary>
    private int SrcPlayerGold;
    private int SrcPlayerCrystal;
    private int SrcPlayerMarrow;
    /// <summary>
    /// Whole-war robbed totals, counting both building and depot robbery.
    /// </summary>
    public int TotalWarRobGold;
    public int TotalWarRobCrystal;
    public int TotalWarRobMarrow;

    /// <summary>
    /// Becomes true once the player deploys units; without it a timeout or the end button only
    /// returns home, and no war report is shown.
    /// </summary>
    public bool FightRealStart = false;
    private DateTime StartTime;
    private DateTime EndTime;
    /// <summary>
    /// Highest protection time the enemy has earned so far in this match; it only rises and is
    /// reset when a new match arrives.
    /// </summary>
    private int EnemyGetProtectTime = 0;
    private bool m_isCounterattackWar = false;
    /// <summary>
    /// Makes the timer flash; it is set when the countdown gets low and reset by every state
    /// change.
    /// </summary>
    private bool m_isTwinkle = false;

    /// <summary>
    /// True until the first match reply has been handled, so UIMain.StartWar runs only for the
    /// first enemy found.
    /// </summary>
    public bool FirstToFindEnemy = true;
    public WAR_STATE State { get { return war_state; } }

    // Use this for initialization
    void Start()
    {
        // Takes over the singleton cache before Init, so later lookups skip the scene search.
        sInstance = this;
        mGameData = GameData.instance;
        mTime = GameTimeManager.instance;
        Init();
    }

    /// <summary>
    /// Creates every collection and zeroes the counters; it is called only from Start, so these
    /// values persist across next-enemy searches on the same object.
    /// </summary>
    private void Init()                                                         //初始化相关数据
    {
        fight_time = 0;
        destroyBuildList = new PtIntList();
        troopConsumeDict = new Dictionary<int, int>();
        magicConsumeDict = new Dictionary<int, int>();
        mInvaderMonsterDict = new Dictionary<int, int>();
        mDefenderMonsterDict = new Dictionary<int, int>();

        mInvaderMonsterlist = new List<CntUserBeastInfo>();
        mMonsterConsumeDict = new Dictionary<int, CntUserBeastInfo>();
        TotaltroopCousumeDict = new Dictionary<int, int>();
        TotalmagicCousumeDict = new Dictionary<int, int>();
        TotalBattleCousumeDict = new Dictionary<int, int>();
        buildGoldGainDict = new Dictionary<int, int>();
        buildCrystalGainDict = new Dictionary<int, int>();
        buildMarrowGainDict = new Dictionary<int, int>();
        buildEnergyConsumeDict = new Dictionary<int, int>();
        DestroyBuildDict = new Dictionary<int, int>();
        DestroyBuildInCUDict = new Dictionary<int, int>();

        depotGoldGainNum = 0;
        depotCrystalGainNum = 0;
        depotMarrowGainNum = 0;
        TotalWarRobGold = TotalWarRobCrystal = TotalWarRobMarrow = 0;
    }
    private void ReadyStateInit()
    {
        // Copies the expedition beasts into a map by BeastID; a duplicate BeastID would make
        // Dictionary.Add throw.
        mInvaderMonsterlist = SummonedBeastManager.instance.GetExpeditionaryBeastList();//获取侵略类型兽列表
        mMonsterConsumeDict = new Dictionary<int, CntUserBeastInfo>();
        foreach (CntUserBeastInfo info in mInvaderMonsterlist)
        {
            mMonsterConsumeDict.Add(info.BeastID, info);
        }
        // GameData receives this same dictionary, so the HP changes made by AddInvaderMonsterHurt
        // on its entries are visible through BeastOutInfoDict.
        GameData.instance.BeastOutInfoDict = mMonsterConsumeDict;
    }

    void FixedUpdate()
    {
        WarStateUpdate();
    }

    private void WarStateUpdate()
    {
        // Ready and Fight count down to EndTime using the game clock; WarOver and WaiteData do
        // nothing per tick.
        switch (war_state)
        {
            case WAR_STATE.Ready_State:                                         
                if (mTime.Local_Time < EndTime)                             
                {
                    // Remaining seconds are rounded up, so 2.1 seconds left shows as 3 and the
                    // display reaches 0 only once time has run out.
                    int seconds = HelperTool.Ceil((EndTime - mTime.Local_Time).TotalSeconds);
                    // The view phase flashes in its last 3 seconds.
                    if (!m_isTwinkle && seconds <= 3)
                    {
                        m_isTwinkle = true;
                    }
                    ShowWarTime(seconds);
                }
                else
                {
                    // The view phase timed out with no deployment: ChangeWarState sets a new
                    // 180-second EndTime, and clearing startWarFlag keeps a later deployment from
                    // restarting the fight phase.
                    ChangeWarState(WAR_STATE.Fight_State);
                    startWarFlag = false;
                }
                break;                                                       
            case WAR_STATE.Fight_State:
                if (mTime.Local_Time < EndTime)
                {
                    int seconds =  HelperTool.Ceil((EndTime - mTime.Local_Time).TotalSeconds);
                    // The fight phase flashes in its last 30 seconds.
                    if (!m_isTwinkle && seconds <= 30)
                    {
                        m_isTwinkle = true;
                    }
                    ShowWarTime(seconds);
                }
                else
                {
                    ShowWarTime(0);
                    // After real combat, WarOver moves to WarOver_State and reports the result;
                    // with no units deployed it goes straight to the return path with no report.
                    if (FightRealStart)
                    {
                        WarOver();
                    }
                    else
                    {
                        LoadingShadeScript.instance.StartLoadingShade(WarOverReturn_1);
                    }
                }
                // In FixedUpdate, Time.deltaTime gives the fixed step, so this adds up game time
                // spent fighting and sends a batch about every 5 seconds.
                fight_time += Time.deltaTime;
                if (fight_time > 5.0f)
                {
                    fight_time = 0;
                    FightConsumeAndGain();
                }
                break;
            case WAR_STATE.WarOver_State:
                break;
            case WAR_STATE.WaiteData_State:
                break;
        }
    }

    /// <summary>
    /// Runs the side effects of entering a state, then stores it; it also clears the flash flag so
    /// each phase's threshold starts fresh.
    /// </summary>
    private void ChangeWarState(WAR_STATE state)                                    //加状态持的方法
    {
        switch (state)
        {
            case WAR_STATE.Ready_State:
                MusicManager.instance.ChangeToMusicState(MusicManager.MUSIC_STATE.Detect_State);      
                ReplayManager.Instance.BeforeRecord();
                break;
            case WAR_STATE.Fight_State:
                MusicManager.instance.ChangeToMusicState(MusicManager.MUSIC_STATE.Attack_State);                
                UIMain.instance.WarFightStart();    
                // Entering the fight restarts the clock, so the fight always lasts FIGHT_TIME from
                // this moment, whether it came from the view timeout or an early deployment.
                StartTime = GameTimeManager.instance.Local_Time;
                EndTime = StartTime.AddSeconds(FIGHT_TIME);
                UIReference.instance.WarStartLabel.text = LanguageConfig.GetText(130610);
                ReplayManager.Instance.StartRecord();
                break;
            case WAR_STATE.WarOver_State:
                MusicManager.instance.ChangeToMusicState(MusicManager.MUSIC_STATE.Quiet_State);
                break; 
        }
        war_state = state;
        m_isTwinkle = false;
    }

    public bool CheckIsWarOver()
    {
        return war_state == WAR_STATE.WarOver_State;
    }

    /// <summary>
    /// Handles the server's match reply; the view-phase EndTime is set after ChangeWarState because
    /// the Ready branch does not set the timer.
    /// </summary>
    public void ReceiveFightRequestOK(PtCntUserRoleInfo matchedUser, bool isCounterAttack = false)//战斗请求相应的方法
    {
        SceneMain.instance.PT_FightRequestFlag = false;
        m_isCounterattackWar = isCounterAttack;
        ChangeWarState(WAR_STATE.Ready_State);
        StartTime = GameTimeManager.instance.Local_Time;
        EndTime = StartTime.AddSeconds(VIEW_TIME);
        EnemyGetProtectTime = 0;
        UIReference.instance.WarStartLabel.text = LanguageConfig.GetText(130502);
        SceneMain.instance.StartWar();
        // Snapshot taken before any robbery is added, for the cap in DisposeWarDataToTask.
        SrcPlayerGold = mGameData.Gold;
        SrcPlayerCrystal = mGameData.Crystal;
        SrcPlayerMarrow = mGameData.Marrow;

        // Enemy role, debris, buildings and beasts are loaded and processed before ReadyStateInit
        // and the UI calls that display them.
        mGameData.EnemyUserRoleInfo = matchedUser;
        mGameData.Receive_EnemyDebrisInfo(matchedUser.DebrisList);
        mGameData.Receive_EnemyUserInfo(matchedUser.BuildList);
        mGameData.Receive_EnemyBeastInfo(matchedUser.BeastList);
        mGameData.EnemyDataProcessing();
        ReadyStateInit();
        if (FirstToFindEnemy)
        {
            UIMain.instance.StartWar();                  
        }
        UIMain.instance.StartWarSetEnemyInfo();                             //display enemy information
        UIMain.instance.ChangeUIState(UIMain.UI_State.War_State);
        if (UIMain.instance.IsStrike)
        {
            UIMain.instance.WarFightStart();
        }
        BuildingManager.instance.GoToWarState();                
        LoadingShadeScript.instance.EndLoadingShade();
        FirstToFindEnemy = false;
        m_isTwinkle = false;
    }

    public void ReceiveFightRequestFail()
    {
        SceneMain.instance.PT_FightRequestFlag = false;
        UIMain.instance.OnFindEnemyFail();
    }

    /// <summary>
    /// The search was cancelled: clears the request flag, refreshes data, removes the army and
    /// destroys this manager.
    /// </summary>
    public void ReceiveFightRequestCancel()
    {
        SceneMain.instance.PT_FightRequestFlag = false;
        SceneMain.instance.DataProcessReflash();
        ArmyManager.instance.Exist();
        Destroy(gameObject);
    }

    // 战斗的消费及收获
    private void FightConsumeAndGain()
    {
        // Returns without sending when all pending data is empty.
        if (depotGoldGainNum <= 0 && depotCrystalGainNum <= 0 && depotMarrowGainNum <= 0 && destroyBuildList.Count <= 0 && troopConsumeDict.Count <= 0 && buildGoldGainDict.Count <= 0
            && buildCrystalGainDict.Count <= 0 && buildMarrowGainDict.Count <= 0 && magicConsumeDict.Count <= 0 && buildEnergyConsumeDict.Count <= 0 && mInvaderMonsterDict.Count == 0 && mDefenderMonsterDict.Count == 0)
            return;

        // Each pending dictionary is copied into a protocol key/value list, keeping its key
        // (troop, magic, beast or building id) and its summed amount.
        PtIntKeyValueList troopConsumeList = new PtIntKeyValueList();
        Dictionary<int, int>.Enumerator troopEmu = troopConsumeDict.GetEnumerator();
        while (troopEmu.MoveNext())
        {
            PtIntKeyValueInfo info = new PtIntKeyValueInfo();
            info.Key = troopEmu.Current.Key;
            info.Value = troopEmu.Current.Value;
            troopConsumeList.Add(info);
        }

        PtIntKeyValueList magicConsumeList = new PtIntKeyValueList();
        Dictionary<int, int>.Enumerator magicEmu = magicConsumeDict.GetEnumerator();
        while (magicEmu.MoveNext())
        {
            PtIntKeyValueInfo info = new PtIntKeyValueInfo();
            info.Key = magicEmu.Current.Key;
            info.Value = magicEmu.Current.Value;
            magicConsumeList.Add(info);
        }

        PtIntKeyValueList mInvaderMonsterConsumeList = new PtIntKeyValueList();
        foreach (KeyValuePair<int, int> Invader in mInvaderMonsterDict)
        {
            PtIntKeyValueInfo info = new PtIntKeyValueInfo();
            info.Key = Invader.Key;
            info.Value = Invader.Value;
            mInvaderMonsterConsumeList.Add(info);
        }

        PtIntKeyValueList mDefenderMonsterConsumeList = new PtIntKeyValueList();
        foreach (KeyValuePair<int, int> Defender in mDefenderMonsterDict)
        {
            PtIntKeyValueInfo info = new PtIntKeyValueInfo();
            info.Key = Defender.Key;
            info.Value = Defender.Value;
            mDefenderMonsterConsumeList.Add(info);
        }

        PtIntKeyValueList goldGainList = new PtIntKeyValueList();
        Dictionary<int, int>.Enumerator goldEmu = buildGoldGainDict.GetEnumerator();
        while (goldEmu.MoveNext())
        {
            PtIntKeyValueInfo info = new PtIntKeyValueInfo();
            info.Key = goldEmu.Current.Key;
            info.Value = goldEmu.Current.Value;
            goldGainList.Add(info);
        }

        PtIntKeyValueList crystalGainList = new PtIntKeyValueList();
        Dictionary<int, int>.Enumerator crystalEmu = buildCrystalGainDict.GetEnumerator();
        while (crystalEmu.MoveNext())
        {
            PtIntKeyValueInfo info = new PtIntKeyValueInfo();
            info.Key = crystalEmu.Current.Key;
            info.Value = crystalEmu.Current.Value;
            crystalGainList.Add(info);
        }

        PtIntKeyValueList marrowGainList = new PtIntKeyValueList();
        Dictionary<int, int>.Enumerator marrowEmu = buildMarrowGainDict.GetEnumerator();
        while (marrowEmu.MoveNext())
        {
            PtIntKeyValueInfo info = new PtIntKeyValueInfo();
            info.Key = marrowEmu.Current.Key;
            info.Value = marrowEmu.Current.Value;
            marrowGainList.Add(info);
        }

        PtIntKeyValueList energyConsumeList = new PtIntKeyValueList();
        foreach (KeyValuePair<int, int> energyPair in buildEnergyConsumeDict)
        {
            PtIntKeyValueInfo info = new PtIntKeyValueInfo();
            info.Key = energyPair.Key;
            info.Value = energyPair.Value;
            energyConsumeList.Add(info);
        }

        // The batch is stamped with the enemy user id and the current game time.
        NetFight.instance.FightConsumeAndGain(GameData.instance.EnemyUserRoleInfo.UserID, GameTimeManager.instance.Local_Time,
            troopConsumeList, magicConsumeList, mInvaderMonsterConsumeList, destroyBuildList,
            energyConsumeList, mDefenderMonsterConsumeList, goldGainList, crystalGainList, depotGoldGainNum, depotCrystalGainNum, depotMarrowGainNum);
        // A batch with troop consumption asks GameData to recalculate training once; magic
        // consumption does the same for practice.
        if (recalculate && troopConsumeDict.Count > 0)
        {//第一次消费部队,发重新计算包
            recalculate = false;
            GameData.instance.ReCalculateTrain();
        }
        if (mrecalculate && magicConsumeDict.Count > 0)
        {//第一次消费魔法师 发计算包
            mrecalculate = false;
            GameData.instance.ReCalculatePratice();
        }
        // All pending collections and depot counters are cleared; the Total dictionaries and
        // TotalWarRob counters keep the war's sums.
        troopConsumeDict.Clear();
        magicConsumeDict.Clear();
        mInvaderMonsterDict.Clear();
        mDefenderMonsterDict.Clear();
        destroyBuildList.Clear();
        buildGoldGainDict.Clear();
        buildCrystalGainDict.Clear();
        buildMarrowGainDict.Clear();
        buildEnergyConsumeDict.Clear();
        depotGoldGainNum = depotCrystalGainNum = depotMarrowGainNum = 0;
    }

    /// <summary>
    /// Adds a building to the pending destroy list and counts it by item id for task updates; the
    /// enemy building table must contain the id, or the indexer throws.
    /// </summary>
    public void AddDestroyList(int buildid)//添加到摧毁对
    {
        destroyBuildList.Add(buildid);
        CntUserBuildInfo buildinfo = mGameData.EnemyBuildInfoDict[buildid];
        if (DestroyBuildDict.ContainsKey(buildinfo.BuildItemID))
        {
            DestroyBuildDict[buildinfo.BuildItemID]++;
        }
        else
        {
            DestroyBuildDict.Add(buildinfo.BuildItemID, 1);
        }

        if (buildinfo.State >= 2)
        {
            if (DestroyBuildInCUDict.ContainsKey(buildinfo.BuildItemID))
            {
                DestroyBuildInCUDict[buildinfo.BuildItemID]++;
            }
            else
            {
                DestroyBuildInCUDict.Add(buildinfo.BuildItemID, 1);
            }
        }
    }

    /// <summary>
    /// Handles the destruction of an enemy honour building; List.Remove returns false for an id
    /// already removed, so a repeated call does nothing.
    /// </summary>
    public void HonorBuildDestroyCheckWarOver(int buildid)
    {
        if (mGameData.EnemyHonourBuildList.Remove(buildid))
        {
            // Percent destroyed, in integer math: with 8 honour buildings and 5 left, (8 - 5) *
            // 100 / 8 = 37.
            int destroy_percent = (mGameData.TotalEnemyHonourBuild - mGameData.EnemyHonourBuildList.Count) * 100 / mGameData.TotalEnemyHonourBuild;
            // Both protection checks run because |= always evaluates its right side; the enemy
            // protection message appears if either one raised the time.
            bool ToShow = DestroyMajorCityGetProtectTime(mGameData.EnemyBuildInfoDict[buildid].BuildItemID);
            ToShow |= EnemyDestroyGetProtectTime(destroy_percent);
            if (ToShow)
            {
                UIMain.instance.TitleEnemyProtectInfo(EnemyGetProtectTime);
            }   
            Debug.Log("buildid=" + buildid + "  destroy_percent=" + destroy_percent + "  count=" + mGameData.EnemyHonourBuildList.Count);

            ShowAttackWarCup(buildid, destroy_percent, mGameData.EnemyHonourBuildList.Count);

            UIMain.instance.ReflashWarProportion(destroy_percent);
        }
    }

    /// <summary>
    /// Picks a cup from the destroy percent and whether building id 1 has been destroyed, since
    /// &amp;&amp; binds tighter than ||.
    /// </summary>
    public void ShowAttackWarCup(int buildid, int destroy_percent,int count)
    {
        buildids.Add(buildid);
        // Building id 1 destroyed and 50 to 99 percent gives silver.
        if (buildids.Contains(1) && (destroy_percent >= 50) && (destroy_percent < 100))
        {
            UIMain.instance.ShowAttackWarCup(UIMain.WarReportCupType.SILVER, 1, this, null);
        }
        else if (!buildids.Contains(1) && (destroy_percent >= 50) && (destroy_percent < 100) || buildids.Contains(1) && (destroy_percent < 50))
        {
            UIMain.instance.ShowAttackWarCup(UIMain.WarReportCupType.COPPER, 1, this, null);
        }
        else if (destroy_percent == 100 || count <= 0)
        {
            UIMain.instance.ShowAttackWarCup(UIMain.WarReportCupType.GOLD, 1, this, null);
            buildids.Clear();
        }
    }

    //某一百分比度占领获得防御时间
    private bool EnemyDestroyGetProtectTime(int percent)
    {
        int[,] FightProTimeRule = GameDefine.FightProTimeRule;
        bool ret = false;
        for (int i = 0, iEnd = FightProTimeRule.GetLength(0); i < iEnd; i++)
        {
            if (percent > FightProTimeRule[i, 0] && EnemyGetProtectTime < FightProTimeRule[i, 1])
            {
                ret = true;
                EnemyGetProtectTime = FightProTimeRule[i, 1];  
            }
        }
        return ret;
    }

    //摧毁主城获得防御时间
    private bool DestroyMajorCityGetProtectTime(int itemid)
    {
        if (itemid == 1 && EnemyGetProtectTime < GameDefine.DestroyMajorCityRule)
        {
            EnemyGetProtectTime = GameDefine.DestroyMajorCityRule;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Adds to the pending count sent with the next batch and to the whole-war count shown in the
    /// report.
    /// </summary>
    public void AddTroopConsume(int troopid, int num)                                //记录战斗消耗的部队
    {
        if (troopConsumeDict.ContainsKey(troopid))
        {
            troopConsumeDict[troopid] += num;
        }
        else
        {
            troopConsumeDict.Add(troopid, num);
        }
        if (TotaltroopCousumeDict.ContainsKey(troopid))
            TotaltroopCousumeDict[troopid] += num;
        else
            TotaltroopCousumeDict.Add(troopid, num);
    }

    public void AddMagicConsume(int Magicid, int num)                                //记录战斗消耗的魔法师
    {
        if (magicConsumeDict.ContainsKey(Magicid))
        {
            magicConsumeDict[Magicid] += num;
        }
        else
        {
            magicConsumeDict.Add(Magicid, num);
        }
        if (TotalmagicCousumeDict.ContainsKey(Magicid))
            TotalmagicCousumeDict[Magicid] += num;
        else
            TotalmagicCousumeDict.Add(Magicid, num);
    }

    /// <summary>
    /// Records damage to one of the player's expedition beasts; the id must be in
    /// mMonsterConsumeDict, or the indexer throws.
    /// </summary>
    public void AddInvaderMonsterHurt(int id, int hp)                                  //记录侵略类型兽战斗消耗
    {
        if (!mInvaderMonsterDict.ContainsKey(id))
        {
            mInvaderMonsterDict.Add(id, hp);
        }
        else
        {
            mInvaderMonsterDict[id] += hp;
        }
        mMonsterConsumeDict[id].HPValue -= hp;
        // HP is kept within 0 and the max: 50 HP hit for 80 becomes -30 and is clamped to 0, and a
        // negative hp heals but never past C_MaxHP.
        mMonsterConsumeDict[id].HPValue = Mathf.Clamp(mMonsterConsumeDict[id].HPValue, 0, mMonsterConsumeDict[id].C_MaxHP);
        mMonsterConsumeDict[id].LastHPCalcTime = GameTimeManager.instance.Local_Time;
    }

    /// <summary>
    /// Defender beast damage is only summed for the next batch and has no local HP bookkeeping.
    /// </summary>
    public void AddDefenderMonsterHurt(int id, int hp)                               //记录防御类型兽战斗消耗
    {
        if (!mDefenderMonsterDict.ContainsKey(id))
        {
            mDefenderMonsterDict.Add(id, hp);
        }
        else
        {
            mDefenderMonsterDict[id] += hp;
        }
    }

    #region 收获报告数据
    
    /// <summary>
    /// Building robbery adds to the war total, the pending amount for that building and the enemy's
    /// displayed gold; the crystal and marrow versions below work the same way.
    /// </summary>
    public void AddBuildGoldGain(int buildid, int goldnum)
    {
        TotalWarRobGold += goldnum;
        if (buildGoldGainDict.ContainsKey(buildid))
        {
            buildGoldGainDict[buildid] += goldnum;
        }
        else
        {
            buildGoldGainDict.Add(buildid, goldnum);
        }
        RobEnemyGold(goldnum);
    }

    public void AddBuildCrystalGain(int buildid, int crystalnum)
    {
        TotalWarRobCrystal += crystalnum;
        if (buildCrystalGainDict.ContainsKey(buildid))
        {
            buildCrystalGainDict[buildid] += crystalnum;
        }
        else
        {
            buildCrystalGainDict.Add(buildid, crystalnum);
        }
        RobEnemyCrystal(crystalnum);
    }

    public void AddBuildMarrowGain(int buildid, int marrownum)
    {
        TotalWarRobMarrow += marrownum;
        if (buildMarrowGainDict.ContainsKey(buildid))
        {
            buildMarrowGainDict[buildid] += marrownum;
        }
        else
        {
            buildMarrowGainDict.Add(buildid, marrownum);
        }
        RobEnemyMarrow(marrownum);
    }

    /// <summary>
    /// Energy is kept per building only until the next batch is sent.
    /// </summary>
    public void AddBuildEnergyConsume(int buildid ,int energy)
    {
        if (buildEnergyConsumeDict.ContainsKey(buildid))
        {
            buildEnergyConsumeDict[buildid] += energy;
        }
        else
        {
            buildEnergyConsumeDict.Add(buildid, energy);
        }
    }

    #endregion

    #region 仓库收获


    /// <summary>
    /// Depot robbery adds to a single pending number rather than a per-building entry, plus the war
    /// total and the enemy display.
    /// </summary>
    public void AddDepotGoldGain(int goldnum)
    {
        TotalWarRobGold += goldnum;
        depotGoldGainNum += goldnum;
        RobEnemyGold(goldnum);
    }
    public void AddDepotCrystalGain(int crystalnum)
    {
        TotalWarRobCrystal += crystalnum;
        depotCrystalGainNum += crystalnum;
        RobEnemyCrystal(crystalnum);
    }
    public void AddDepotMarrowGain(int marrownum)
    {
        TotalWarRobMarrow += marrownum;
        depotMarrowGainNum += marrownum;
        RobEnemyMarrow(marrownum);
    }
    #endregion
    #region 掠夺-改变战斗界面资源显示
    /// <summary>
    /// Lowers the enemy's displayed total and refreshes its label; the player's own resources are
    /// changed by RobSourceDispose.
    /// </summary>
    public void RobEnemyGold(int goldnum)
    {
        mGameData.TotalEnemyGold -= goldnum;
        UIMain.instance.SetEnemyGold();
    }
    public void RobEnemyCrystal(int crystalnum)
    {
        mGameData.TotalEnemyCrystal -= crystalnum;
        UIMain.instance.SetEnemyCrystal();
    }
    public void RobEnemyMarrow(int marrownum)
    {
        mGameData.TotalEnemyMarrow -= marrownum;
        UIMain.instance.SetEnemyMarrow();
    }

    #endregion
    /// <summary>
    /// Entry point for a robbery event: sourcetype 1 is gold, 2 crystal and 3 marrow, and any other
    /// value is ignored; isStore selects depot rather than building bookkeeping.
    /// </summary>
    public void RobSourceDispose(int buildid, byte sourcetype, int sourcenum, bool isStore)
    {
        if (sourcetype == 1)
        {
            // The player is credited first, then the robbed amount is recorded for the server
            // batch and the report.
            SceneMain.instance.AddPlayerGold(sourcenum);
            if (isStore)
            {
                AddDepotGoldGain(sourcenum);                //仓库掠夺
            }
            else
            {
                AddBuildGoldGain(buildid, sourcenum);          //建筑掠夺
            }
            UIMain.instance.SetEnemyGold();
        }
        else if (sourcetype == 2)
        {
            SceneMain.instance.AddPlayerCrystal(sourcenum);
            if (isStore)
            {
                AddDepotCrystalGain(sourcenum);             //仓库掠夺
            }
            else
            {
                AddBuildCrystalGain(buildid, sourcenum);      //建筑掠夺
            }
            UIMain.instance.SetEnemyCrystal();
        }
        // sourcetype 3: robbing marrow
        else if (sourcetype == 3)
        {
            SceneMain.instance.AddPlayerMarrow(sourcenum);
            if (isStore)
            {
                AddDepotMarrowGain(sourcenum);              // depot robbing
            }
            else
            {
                AddBuildMarrowGain(buildid, sourcenum);     // building robbing
            }
            UIMain.instance.SetEnemyMarrow();
        }
    }

    /// <summary>
    /// Called when units are deployed: the first call ends the view phase early and starts the
    /// 180-second fight, and later calls only set FightRealStart again.
    /// </summary>
    public void StartWarForSendSoilderAndMagic()                            //在发完兵和魔法师后 战斗才开始
    {
        if (startWarFlag)
        {
            ChangeWarState(WAR_STATE.Fight_State);
            startWarFlag = false;
            // In a counterattack, the related fight report is marked as looked.
            if (m_isCounterattackWar)
            {
                GameData.instance.Receive_MyUpdatePtCntUserFightReportInfo(GameData.instance.EnemyUserRoleInfo.UserID, (byte)EnumFightReportReviewState.FightReportReviewState_Looked);
            }
        }
        FightRealStart = true;
    }

    /// <summary>
    /// Switches the text display to normal on the first deployment only.
    /// </summary>
    public void CreateSoilderFirstTimeAction()
    {                                                                                    
        if (FirstTimeAction)
        {
            FirstTimeAction = false;
            TextManager.instance.SetShowTextState(ShowTextState.eShowText_Normal,false);
        }
    }

    /// <summary>
    /// Ends a fight that is in progress: the state changes first so the next FixedUpdate stops
    /// counting down, then the last batch is flushed, the result is sent with the replay file name,
    /// and the replay is stopped and uploaded.
    /// </summary>
    public void WarOver()                                                   //战斗结束方法
    { 
        if (war_state == WAR_STATE.Fight_State)
        {
            ChangeWarState(WAR_STATE.WarOver_State);
            FightConsumeAndGain();
            int enemyId = GameData.instance.EnemyUserRoleInfo.UserID;
            string fileName = ReplayManager.Instance.GenerateFileName();
            NetFight.instance.FightOver(enemyId, fileName);
            ReplayManager.Instance.Stop();
            ReplayManager.Instance.Upload(enemyId, fileName);
        }
        else
        {
            TextManager.instance.SetShowTextState(ShowTextState.eShowText_Normal, true);
        }
    }

    /// <summary>
    /// Server's result for the war; the report and task updates only happen after real combat, with
    /// the player's honor replaced by the server's value.
    /// </summary>
    public void ReceiveWarResult(byte fightResult, int gainHonor, int afterHonor)                   //战斗报告返回 计算战斗结果
    {
        //显示数据
        if (UIMain.instance.BoxPanelOpenFlag)
            UIMain.instance.BoxCloseBtnFunc();
        if (FightRealStart)
        {
            mGameData.Honor = afterHonor;
            DisposeWarDataToTask(afterHonor, fightResult);
            CalculateTotalBattleCousume();
            UIMain.instance.ShowWarReport(fightResult, gainHonor, TotalBattleCousumeDict);
        }
    }

    //显示战报中的战斗消费
    private void CalculateTotalBattleCousume()
    {
        Dictionary<int, int>.Enumerator TroopEmu = TotaltroopCousumeDict.GetEnumerator();
        Dictionary<int, int>.Enumerator magicEmu = TotalmagicCousumeDict.GetEnumerator();
        while (TroopEmu.MoveNext())
        {
            // Dictionary.Add throws on an existing key, so this relies on TotalBattleCousumeDict
            // holding none of these keys yet.
            TotalBattleCousumeDict.Add(TroopEmu.Current.Key, TroopEmu.Current.Value);
        }
        while (magicEmu.MoveNext())
        {
            TotalBattleCousumeDict.Add(magicEmu.Current.Key + 20, magicEmu.Current.Value);
        }
    }

    /// <summary>
    /// Tears down the war and returns to the home scene; Unity destroys the object at the end of
    /// the frame, so the call after Destroy still runs.
    /// </summary>
    public void WarOverReturn()
    {
        MusicManager.instance.ChangeToMusicState(MusicManager.MUSIC_STATE.Normal_State);
        TextManager.instance.SetShowTextState(ShowTextState.eShowText_Normal, true);
        SceneMain.instance.ChangeSceneState(SceneMain.SCENE_STATE.Normal_State);
        ArmyManager.instance.Exist();
        BuildingManager.instance.WarOverGoToMyCounty();
        Destroy(gameObject);
        LoadingShadeScript.instance.EndLoadingShade();                          
    }

    //各种情况下用于战斗返回的方法
    private void WarOverReturn_1()
    {
        NetFight.instance.FightOver(GameData.instance.EnemyUserRoleInfo.UserID, string.Empty);
        UIMain.instance.WarRetunForReady();
        SceneMain.instance.DataProcessReflash();
        WarOverReturn();
    }
    private void WarOverReturn_2()
    {
        NetFight.instance.FightOver(GameData.instance.EnemyUserRoleInfo.UserID, string.Empty);
        UIMain.instance.WarRetunForReady();
        SceneMain.instance.DataProcessReflash();
        WarOverReturn();
    }

    private void WarOverReturn_3()
    {
        NetFight.instance.FightOver(GameData.instance.EnemyUserRoleInfo.UserID, string.Empty);
        UIMain.instance.WarRetunForReady();
        SceneMain.instance.DataProcessReflash();
        WarOverReturn();
    }

    /// <summary>
    /// Return from the war report; FightOver was already sent by WarOver, so this path skips it.
    /// </summary>
    private void WarOverReturn_4()
    {
        UIMain.instance.WarReturnForFightOver();
        SceneMain.instance.DataProcessReflash();
        WarOverReturn();
    }

    //战斗结束按钮函数
    public void BtnOverTheWar()
    { 
        // In the view phase or before deployment, the button returns home at once; after real
        // combat it asks for confirmation and calls WarOver on confirm.
        switch (war_state)
        {
            case WAR_STATE.Ready_State:
                LoadingShadeScript.instance.StartLoadingShade(WarOverReturn_2);
                break;
            case WAR_STATE.Fight_State:
                if (FightRealStart)
                {
                    UIMain.instance.OpenBuildCancelBoxPanel(LanguageConfig.GetText(400028), LanguageConfig.GetText(400029), WarOver, null);
                }
                else
                {
                    LoadingShadeScript.instance.StartLoadingShade(WarOverReturn_3);
                }             
                break;
            default:
                break;
        }
    }
    public void WarReportReturnBtn()
    {
        LoadingShadeScript.instance.StartLoadingShade(WarOverReturn_4);
    }

    /// <summary>
    /// Skips to another enemy for a gold fee of 30 + 50 × house level, for example 230 gold at
    /// level 4; it does nothing while a request is already pending.
    /// </summary>
    public void FindNextEnemy()
    {
        if (SceneMain.instance.PT_FightRequestFlag) return;
        int goldnumber = 30 + 50 * mGameData.GetHouseBuildInfo().Level;                                //一等房子级数*50 + 30
        if (SceneMain.instance.ConsumePlayerGold(goldnumber))
        {
            LoadingShadeScript.instance.canGoHome = true;
            LoadingShadeScript.instance.isShowReturnHomeBtn = true;
            LoadingShadeScript.instance.StartLoadingShade(WaiteFindNextEnemy);
            // Entering WaiteData_State stops the countdown while the loading shade runs
            // WaiteFindNextEnemy.
            ChangeWarState(WAR_STATE.WaiteData_State);
            UIMain.instance.ChangeUIState(UIMain.UI_State.WarWait_State);                       //战斗寻找敌人等待状态
        }
        else
        {
            UIMain.instance.PopPromptMessage(140213);
        }
    }

    /// <summary>
    /// Loading shade callback: only in the waiting or view state does it end the current match with
    /// the server, clear the army and send a new fight request.
    /// </summary>
    public void WaiteFindNextEnemy()
    {
        if (((int)war_state) <= (int)WAR_STATE.Ready_State)
        {
            NetFight.instance.FightOver(mGameData.EnemyUserRoleInfo.UserID, string.Empty);
            ArmyManager.instance.Clear();
            // The request flag is cleared again by the three ReceiveFightRequest methods.
            SceneMain.instance.PT_FightRequestFlag = true;
            NetFight.instance.FightRequest();                                                   // second request
        }
    }

    /// <summary>
    /// The UI is touched only when the displayed second changes, not on every fixed step.
    /// </summary>
    private void ShowWarTime(int seconds)                                               //用于顶部显示战斗时间
    {
        if (seconds != show_seconds)
        {
            UIMain.instance.SetWarStateTimeTwinkle(m_isTwinkle);
            UIMain.instance.SetWarStateTime(seconds);
            show_seconds = seconds;
        }
    }

    public void DestroyForNoEnemy()                                                     //当没有找到敌人时 停止战斗
    { 
        Destroy(gameObject);
    }
        
    /// <summary>
    /// Reports the war to the task system, counting robbed gold and crystal only up to the storage
    /// room left when the match started: with Max_Gold 10000, SrcPlayerGold 9500 and 800 robbed,
    /// 500 is counted.
    /// </summary>
    private void DisposeWarDataToTask(int afterHonor, byte fightResult)                                                // 处理战斗数据到任务系统
    {
        int gold = Mathf.Min(TotalWarRobGold, mGameData.Max_Gold - SrcPlayerGold);
        int crystal = Mathf.Min(TotalWarRobCrystal, mGameData.Max_Crystal - SrcPlayerCrystal);
        if (gold > 0)
        {
            TaskManager.instance.ReflashTask(EnumTaskCondType.ETCT_PlunderRescInMatchFight, 2, gold);
        }
        if (crystal > 0)
        {
            TaskManager.instance.ReflashTask(EnumTaskCondType.ETCT_PlunderRescInMatchFight, 3, crystal);
        }
        TaskManager.instance.ReflashTask(EnumTaskCondType.ETCT_GetHonorInMatchFight, 0, afterHonor);

        // A result with either of the two low bits set counts as a win for the task.
        if ((fightResult & 3) != 0)
        {
            TaskManager.instance.ReflashTask(EnumTaskCondType.ETCT_WinTimesInMatchFight, 0, 0);
        }

        // One task update per destroyed building item id with its count, and the same below for
        // buildings destroyed in State 2 or more.
        if (DestroyBuildDict.Count > 0)
        {
            Dictionary<int, int>.Enumerator eNum = DestroyBuildDict.GetEnumerator();
            while (eNum.MoveNext())
            {
                TaskManager.instance.ReflashTask(EnumTaskCondType.ETCT_DestroyBuildInMatchFight, eNum.Current.Key, eNum.Current.Value);
            }
        }

        if (DestroyBuildInCUDict.Count > 0)
        {
            Dictionary<int, int>.Enumerator eNum = DestroyBuildInCUDict.GetEnumerator();
            while (eNum.MoveNext())
            {
                TaskManager.instance.ReflashTask(EnumTaskCondType.ETCT_DestroyInBuildInMatchFight, eNum.Current.Key, eNum.Current.Value);
            }
        }
    }

    /// <summary>
    /// Leaves the war for a relogin; the army is cleared only if an ArmyManager instance exists.
    /// </summary>
    public void ReLogin()
    {
        SceneMain.instance.ChangeSceneState(SceneMain.SCENE_STATE.Normal_State);
        if (ArmyManager.instance != null)
        {
            ArmyManager.instance.WarOverClearSoilder();
            ArmyManager.instance.Exist();
        }
        Destroy(gameObject);
    }
}
