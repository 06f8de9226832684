/*
 * Runs one raid battle's stage flow and its bookkeeping. A state moves from none through ready and
 * fight to fight-over, and ChangePassStage switches the music on each move. While fighting, the
 * Add* methods and RobSourceDispose add troop, magic, monster-damage and plunder amounts into
 * per-batch containers and into longer-lived totals. FightConsumeAndGain sends the batch through
 * NetFight after every five seconds of fight time and once more when the fight ends, then clears
 * it. Server replies arrive through ReceiveTuituFightRequest, which records the target and builds
 * the monster lookup, and ReceiveTuituFightOver, which updates stage records; PassWarOverReturn
 * then restores the normal scene and destroys this object.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;
using dataprotocol;

/// <summary>
/// 关卡阶段管理
/// </summary>
public class PassManager : MonoBehaviour {
    
    /// <summary>
    /// Only ChangePassStage, BtnOverTheWar and ReLogin write the state. PS_None is both the
    /// starting value and the value set when leaving through the fight-over return or a relogin.
    /// </summary>
    public enum PASS_STATE
    {
        PS_None,        //未进入关卡
        PS_Ready,       //关卡准备阶段
        PS_Fight,       //关卡战斗阶段
        PS_FightOver,   //关卡战斗结束
    }
    PASS_STATE m_PassState = PASS_STATE.PS_None;

    static PassManager sInstance = null;
    /// <summary>
    /// Falls back to a search for a scene object named PassManager when Start has not run yet or
    /// the cached component was destroyed, since a destroyed Unity object compares equal to null.
    /// If no object has that name, GetComponent is called on null and throws.
    /// </summary>
    public static PassManager instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = GameObject.Find("PassManager").GetComponent<PassManager>();
            }
            return PassManager.sInstance;
        }
    }

    public PASS_STATE PassState
    {
        get { return m_PassState; }
    }

    /// <summary>
    /// The network calls in this class read GameData.instance.TuituID and PointID, not these
    /// fields, which are reached only through these properties.
    /// </summary>
    public int TuituID
    {
        get { return m_TuituID; }
        set { m_TuituID = value; }
    }

    public int PointID
    {
        get { return m_PointID; }
        set { m_PointID = value; }
    }

    public Dictionary<int, int> TroopConsumeCountDict
    {
        get { return troopConsumeCountDict; }
    }

    public Dictionary<int, int> TotalBattleConsumeCount
    {
        get { return TotalBattleCousumeDict; }
    }

    public int TotalWarRobGold
    {
        get { return mTotalWarRobGold; }
        set { mTotalWarRobGold = value; }
    }

    public int TotalWarRobCrystal
    {
        get { return mTotalWarRobCrystal; }
        set { mTotalWarRobCrystal = value; }
    }

    public int TotalWarRobMarrow
    {
        get { return mTotalWarRobMarrow; }
        set { mTotalWarRobMarrow = value; }
    }

    /// <summary>
    /// Batch containers (destroyBuildList, troopConsumeDict, magicConsumeDict, mInvaderMonsterDict
    /// and the three build*GainDict) are emptied after every send. The Total* dictionaries grow for
    /// the whole battle, and the two *CountDict dictionaries are reset only when a sortie starts.
    /// </summary>
    PtIntList destroyBuildList;  //摧毁建筑列表=============新增
    Dictionary<int, int> troopConsumeDict;     //兵种消耗字典
    Dictionary<int, int> magicConsumeDict;     //魔法消耗字典
    List<CntUserBeastInfo> mInvaderMonsterlist;//侵略怪物字典
    Dictionary<int, CntUserBeastInfo> mMonsterConsumeDict;
    Dictionary<int, int> mInvaderMonsterDict;//侵略怪物字典
    Dictionary<int, int> TotaltroopCousumeDict; //兵种消耗字典
    Dictionary<int, int> TotalmagicCousumeDict; //魔法消耗字典
    public Dictionary<int, int> TotalBattleCousumeDict; //兵种消耗字典
    Dictionary<int, int> buildGoldGainDict;     //建筑打掠夺资源收益字典 金
    Dictionary<int, int> buildCrystalGainDict;     //建筑打掠夺资源收益字典 晶
    Dictionary<int, int> buildMarrowGainDict;     //建筑打掠夺资源收益字典 髓

    Dictionary<int, int> troopConsumeCountDict; //兵种消耗字典(累计消耗，上阵部队和魔法用)
    Dictionary<int, int> magicConsumeCountDict; //魔法消耗字典(累计消耗，上阵部队和魔法用)

    /// <summary>
    /// Depot plunder has no building key, so it is kept as plain sums that are zeroed together with
    /// the batch.
    /// </summary>
    int depotGoldGainNum = 0;                  //仓库掠夺收益数 金
    int depotCrystalGainNum = 0;                  //仓库掠夺收益数 晶
    int depotMarrowGainNum = 0;                    //仓库掠夺收益数 髓
    public int mTotalWarRobGold;         //总共掠夺数 金
    public int mTotalWarRobCrystal;      //总共掠夺数 晶
    public int mTotalWarRobMarrow;        //总共掠夺数 髓
    /// <summary>
    /// Seconds spent in the fight state since the last periodic send.
    /// </summary>
    float fight_time = 0;                      //战斗阶段时间
    int m_TuituID = 0;                         //进入的突袭图ID
    int m_PointID = 0;                         //进入的突袭点ID
    /// <summary>
    /// Both flags start true and are only ever set to false, so each recalculation runs at most
    /// once for this component's lifetime.
    /// </summary>
    private bool recalculate = true;          //是否要重计算
	private bool mrecalculate = true; 
    bool m_isStartWar;
    bool bStartWar = true;

    /// <summary>
    /// Set from MapConfig when a fight request arrives; it stays null until then.
    /// </summary>
    public StageInfo CurStageInfo;

    void Start()
    {
        // Caches this component so the instance getter does not need a name search.
        sInstance = this.gameObject.GetComponent<PassManager>();
        Init();
    }

    /// <summary>
    /// Allocates the batch, total and count containers and zeroes the depot and plunder counters.
    /// mMonsterConsumeDict and mInvaderMonsterlist are not created here; they are filled only by
    /// ReceiveTuituFightRequest.
    /// </summary>
    private void Init()
    {
        destroyBuildList = new PtIntList();
        troopConsumeDict = new Dictionary<int, int>();
        magicConsumeDict = new Dictionary<int, int>();
        mInvaderMonsterDict = new Dictionary<int, int>();
        TotaltroopCousumeDict = new Dictionary<int, int>();
        TotalmagicCousumeDict = new Dictionary<int, int>();
        TotalBattleCousumeDict = new Dictionary<int, int>();
        buildGoldGainDict = new Dictionary<int, int>();
        buildCrystalGainDict = new Dictionary<int, int>();
        buildMarrowGainDict = new Dictionary<int, int>();
        troopConsumeCountDict = new Dictionary<int, int>();
        magicConsumeCountDict = new Dictionary<int, int>();
        depotGoldGainNum = 0;
        depotCrystalGainNum = 0;
        depotMarrowGainNum = 0;
        TotalWarRobGold = TotalWarRobCrystal = TotalWarRobMarrow = 0;
    }

    void Update()
    {
        //关卡界面流程
        PassWarFlowControl();
		
    }
    /// <summary>
    /// 关卡界面流程控制
    /// </summary>
    void PassWarFlowControl()
    {
        switch (m_PassState)
        {
            case PASS_STATE.PS_Ready: //关卡准备阶段
                {
                    
                }
                break;
            case PASS_STATE.PS_Fight: //关卡战斗阶段
                {
                    // Example: at 0.02 s per frame the total passes 5 on the 251st frame (5.02 s).
                    // A batch is sent and the timer restarts from 0, dropping the 0.02 s
                    // overshoot.
                    fight_time += Time.deltaTime;
                    if (fight_time > 5)
                    {
                        fight_time = 0;
                        FightConsumeAndGain();
                    }
                    // Normal text display is switched on every frame while in the fight and
                    // fight-over states.
                    TextManager.instance.SetShowTextState(ShowTextState.eShowText_Normal, true);
                }
                break;
            case PASS_STATE.PS_FightOver: //关卡战斗结算
                {
                    TextManager.instance.SetShowTextState(ShowTextState.eShowText_Normal, true);
                    
                }
                break;
        }
    }

    /// <summary>
    /// Turns the pending batch into protocol lists, sends it and clears it. When nothing is pending
    /// it returns at once, so the timer and the end-of-fight paths can all call it without sending
    /// empty batches. The totals and per-sortie counts are left untouched.
    /// </summary>
    void FightConsumeAndGain()
    {
        // The early return needs every batch container empty and every depot counter at zero. Any
        // single pending entry, even one destroyed building, causes a send.
        if (depotGoldGainNum <= 0 && 
            depotCrystalGainNum <= 0 && 
            depotMarrowGainNum <= 0 && 
            destroyBuildList.Count <= 0 && 
            troopConsumeDict.Count <= 0 && 
            buildGoldGainDict.Count <= 0 && 
            buildCrystalGainDict.Count <= 0 &&
            buildMarrowGainDict.Count <= 0 &&   
            magicConsumeDict.Count <= 0 &&
            mInvaderMonsterDict.Count == 0)
        {
            return;
        }
        //兵种消耗处理
        Dictionary<int, int>.Enumerator enumTroop = troopConsumeDict.GetEnumerator();
        // Each dictionary entry becomes one key/value pair in the list, in the dictionary's
        // enumeration order; nothing is sorted.
        PtIntKeyValueList tList = new PtIntKeyValueList();
        while (enumTroop.MoveNext())
        {
            PtIntKeyValueInfo tPair = new PtIntKeyValueInfo();
            tPair.Key = enumTroop.Current.Key;
            tPair.Value = enumTroop.Current.Value;
            tList.Add(tPair);
        }

        //魔法消耗处理
        Dictionary<int, int>.Enumerator enumMagic = magicConsumeDict.GetEnumerator();

        PtIntKeyValueList mList = new PtIntKeyValueList();
        while (enumMagic.MoveNext())
        {
            PtIntKeyValueInfo tPair = new PtIntKeyValueInfo();
            tPair.Key = enumMagic.Current.Key;
            tPair.Value = enumMagic.Current.Value;
            mList.Add(tPair);
        }

        //侵略怪物处理
        PtIntKeyValueList InvaderMonsterList = new PtIntKeyValueList();
        foreach (KeyValuePair<int, int> k in mInvaderMonsterDict)
        {
            PtIntKeyValueInfo tPair = new PtIntKeyValueInfo();
            tPair.Key = k.Key;
            tPair.Value = k.Value;
            InvaderMonsterList.Add(tPair);
        }

        //金收益处理
        Dictionary<int, int>.Enumerator enumGold = buildGoldGainDict.GetEnumerator();
        PtIntKeyValueList tGoldList = new PtIntKeyValueList();
        while (enumGold.MoveNext())
        {
            PtIntKeyValueInfo tPair = new PtIntKeyValueInfo();
            tPair.Key = enumGold.Current.Key;
            tPair.Value = enumGold.Current.Value;
            tGoldList.Add(tPair);
        }

        //晶收益处理
        Dictionary<int, int>.Enumerator enumCrystal = buildCrystalGainDict.GetEnumerator();
        PtIntKeyValueList tCrystalList = new PtIntKeyValueList();
        while (enumCrystal.MoveNext())
        {
            PtIntKeyValueInfo tPair = new PtIntKeyValueInfo();
            tPair.Key = enumCrystal.Current.Key;
            tPair.Value = enumCrystal.Current.Value;
            tCrystalList.Add(tPair);
        }

        //髓收益处理
        Dictionary<int, int>.Enumerator enumMarrow = buildMarrowGainDict.GetEnumerator();
        PtIntKeyValueList tMarrowList = new PtIntKeyValueList();
        while (enumMarrow.MoveNext())
        {
            PtIntKeyValueInfo tPair = new PtIntKeyValueInfo();
            tPair.Key = enumMarrow.Current.Key;
            tPair.Value = enumMarrow.Current.Value;
            tMarrowList.Add(tPair);
        }

        //战斗消耗包消息回发
        NetFight.instance.TuituFightConsumeAndGain(GameData.instance.TuituID, GameData.instance.PointID, GameTimeManager.instance.Local_Time, tList, mList, InvaderMonsterList, GameData.instance.isHouseDestory, GameData.instance.GetTuituPercentage(), depotGoldGainNum, depotCrystalGainNum, depotMarrowGainNum);

        //如果有兵种减少，则重新计算兵种相关的数据
        if (recalculate && troopConsumeDict.Count > 0) 
        {
            recalculate = false;
            GameData.instance.ReCalculateTrain();
        }
        if (mrecalculate && magicConsumeDict.Count > 0)
        {
            mrecalculate = false;
            GameData.instance.ReCalculatePratice();
        }
        
        //清空消耗数据
        troopConsumeDict.Clear();
        magicConsumeDict.Clear();
        mInvaderMonsterDict.Clear();
        destroyBuildList.Clear();
        buildGoldGainDict.Clear();
        buildCrystalGainDict.Clear();
        buildMarrowGainDict.Clear();
        depotGoldGainNum = depotCrystalGainNum = depotMarrowGainNum = 0;
    }

    /// <summary>
    /// 掠夺加成计算
    /// </summary>
    public void RobSourceDispose(int buildid, byte sourcetype, int sourcenum,bool isStore)
    {
        //代表金
        if (sourcetype == (byte)1)
        {
            //玩家获得银币
            SceneMain.instance.AddPlayerGold(sourcenum);
            //增加掠夺的金收益
            if(isStore)
            {
                // Depot plunder goes into an unkeyed sum, while building plunder is kept per
                // building ID. Both paths also add to the battle total and subtract the same
                // amount from the stage's remaining stock. Example: sourcenum 50, isStore false
                // and buildid 7 give buildGoldGainDict[7] += 50, mTotalWarRobGold += 50 and
                // AddTotalStageGold(-50). A sourcetype other than 1, 2 or 3 matches no branch, so
                // nothing is credited or recorded.
                AddDepotGoldGain(sourcenum);
            }
            else
            {  
                AddBuildGoldGain(buildid, sourcenum);
            }
            //扣除仓库剩余金
            UIMain.instance.SetTuituStageGold();
        }
        //代表晶
        else if (sourcetype == (byte)2)
        {
            //玩家获得晶
            SceneMain.instance.AddPlayerCrystal(sourcenum);
            //增加掠夺的晶收益
            if (isStore)
            {
                AddDepotCrystalGain(sourcenum);
            }
            else
            {
                AddBuildCrystalGain(buildid, sourcenum);
            }
            //扣除仓库剩余晶
            UIMain.instance.SetTuituStageCrystal();
        }
        //代表髓
        else if (sourcetype == (byte)3)
        {
            //玩家获得髓
            SceneMain.instance.AddPlayerMarrow(sourcenum);
            //增加掠夺的髓收益
            if (isStore)
            {
                AddDepotMarrowGain(sourcenum);
            }
            else
            {
                AddBuildMarrowGain(buildid, sourcenum);
            }
            //扣除仓库剩余髓
            UIMain.instance.SetTuituStageMarrow();
        }
    }

    /// <summary>
    /// 增加摧毁建筑
    /// </summary>
    public void AddDestroyList(int buildid)
    {
        // Destroyed buildings only decide whether a batch is sent; the list is cleared with the
        // batch.
        destroyBuildList.Add(buildid);
    }

    /// <summary>
    /// 增加兵种消耗
    /// </summary>
    public void AddTroopConsume(int troopid, int num)
    {
        //新手引导
        UIMain.instance.NewbieGuideResponse(OperationEnum.eOpe_ClickDispatchTroops);
        //累计消耗字典
        if (troopConsumeCountDict.ContainsKey(troopid))
        {
            // The same amount goes into three dictionaries with different lifetimes. Example: two
            // calls with troopid 5 and num 3 leave 6 under key 5 in all three. After the next send
            // troopConsumeDict no longer has key 5, while the count and total entries stay at 6.
            troopConsumeCountDict[troopid] += num;
        }
        else
        {
            troopConsumeCountDict.Add(troopid, num);
        }
        //消耗中间字典
        if (troopConsumeDict.ContainsKey(troopid))
        {
            troopConsumeDict[troopid] += num;
        }
        else
        {
            troopConsumeDict.Add(troopid, num);
        }
        //消耗总计字典
        if (TotaltroopCousumeDict.ContainsKey(troopid))
        {
            TotaltroopCousumeDict[troopid] += num;
        }
        else
        {
            TotaltroopCousumeDict.Add(troopid, num);
        }
    }

    /// <summary>
    /// 增加魔法消耗
    /// </summary>
    public void AddMagicConsume(int magicid, int num)
    {
        //累计消耗字典
        if (magicConsumeCountDict.ContainsKey(magicid))
        {
            // Same three-dictionary update as AddTroopConsume, for magic, but without the
            // newbie-guide notification.
            magicConsumeCountDict[magicid] += num;
        }
        else
        {
            magicConsumeCountDict.Add(magicid, num);
        }

        if (magicConsumeDict.ContainsKey(magicid))
        {
            magicConsumeDict[magicid] += num;
        }
        else
        {
            magicConsumeDict.Add(magicid, num);
        }
        //消耗总计字典
        if (TotalmagicCousumeDict.ContainsKey(magicid))
        {
            TotalmagicCousumeDict[magicid] += num;
        }
        else
        {
            TotalmagicCousumeDict.Add(magicid, num);
        }
    }

    /// <summary>
    /// 增加侵略怪物消耗
    /// </summary>
    public void AddInvaderMonsterHurt(int id, int hp)
    {
        // Damage per monster is summed into the batch, and the monster's shared record loses HP at
        // once.
        if (!mInvaderMonsterDict.ContainsKey(id))
        {
            mInvaderMonsterDict.Add(id, hp);
        }
        else
        {
            mInvaderMonsterDict[id] += hp;
        }
      
        // mMonsterConsumeDict exists only after ReceiveTuituFightRequest, and the ID must belong
        // to a listed beast, or the indexer throws KeyNotFoundException. The record is the same
        // object held by GameData.BeastOutInfoDict, so the HP change shows there too. Example:
        // HPValue 30 hit for 50 becomes -20 and is clamped to 0.
        mMonsterConsumeDict[id].HPValue -= hp;
        mMonsterConsumeDict[id].HPValue = Mathf.Clamp(mMonsterConsumeDict[id].HPValue, 0, mMonsterConsumeDict[id].C_MaxHP);
        // Stamps the local time of this HP change on the record.
        mMonsterConsumeDict[id].LastHPCalcTime = GameTimeManager.instance.Local_Time;
    }

    /// <summary>
    /// 增加摧毁建筑获得的金收益
    /// </summary>
    private void AddBuildGoldGain(int buildid, int goldnum)
    {
        // Adds to the battle total first, then to this building's batch entry, then removes the
        // same amount from the stage's remaining gold. The crystal and marrow versions below
        // follow the same steps.
        mTotalWarRobGold += goldnum;
        if (buildGoldGainDict.ContainsKey(buildid))
        {
            buildGoldGainDict[buildid] =buildGoldGainDict[buildid]+ goldnum;
        }
        else
        {
            buildGoldGainDict.Add(buildid, goldnum);
        }
        RobEnemyGold(goldnum);
    }

    /// <summary>
    /// 增加摧毁建筑获得的晶收益
    /// </summary>
    private void AddBuildCrystalGain(int buildid, int crystalnum)
    {
        mTotalWarRobCrystal += crystalnum;
        if (buildCrystalGainDict.ContainsKey(buildid))
        {
            buildCrystalGainDict[buildid] = buildCrystalGainDict[buildid] + crystalnum;
        }
        else
        {
            buildCrystalGainDict.Add(buildid, crystalnum);
        }
        RobEnemyCrystal(crystalnum);
    }

    /// <summary>
    /// 增加摧毁建筑获得的髓收益
    /// </summary>
    private void AddBuildMarrowGain(int buildid, int marrownum)
    {
        mTotalWarRobMarrow += marrownum;
        if (buildMarrowGainDict.ContainsKey(buildid))
        {
            buildMarrowGainDict[buildid] = buildMarrowGainDict[buildid] + marrownum;
        }
        else
        {
            buildMarrowGainDict.Add(buildid, marrownum);
        }
        RobEnemyMarrow(marrownum);
    }

    /// <summary>
    /// 增加金仓库掠夺收益
    /// </summary>
    private void AddDepotGoldGain(int goldnum)
    {
        // Depot plunder skips the per-building dictionary; its sum goes out as one number in the
        // next batch.
        mTotalWarRobGold += goldnum;
        depotGoldGainNum += goldnum;
        RobEnemyGold(goldnum);
    }
    /// <summary>
    /// 增加晶仓库掠夺收益
    /// </summary>
    private void AddDepotCrystalGain(int crystalnum)
    {
        mTotalWarRobCrystal += crystalnum;
        depotCrystalGainNum += crystalnum;
        RobEnemyCrystal(crystalnum);
    }
    /// <summary>
    /// 增加髓仓库掠夺收益
    /// </summary>
    private void AddDepotMarrowGain(int marrownum)
    {
        mTotalWarRobMarrow += marrownum;
        depotMarrowGainNum += marrownum;
        RobEnemyMarrow(marrownum);
    }
    /// <summary>
    /// 掠夺敌方资源金
    /// </summary>
    private void RobEnemyGold(int goldnum)
    {
        // Passing the negated amount lowers the stage's remaining gold, and the stage gold display
        // is then refreshed.
        GameData.instance.AddTotalStageGold(-goldnum);
        UIMain.instance.SetTuituStageGold();
    }
    /// <summary>
    /// 掠夺敌方资源晶
    /// </summary>
    private void RobEnemyCrystal(int crystalnum)
    {
        GameData.instance.AddTotalStageCrystal(-crystalnum);
        UIMain.instance.SetTuituStageCrystal();
    }
    /// <summary>
    /// 掠夺敌方资源髓
    /// </summary>
    private void RobEnemyMarrow(int Marrownum)
    {
        GameData.instance.AddTotalStageMarrow(-Marrownum);
        UIMain.instance.SetTuituStageMarrow();
    }
    /// <summary>
    /// 选择兵种、魔法完毕开始东征
    /// </summary>
    public void StartPassForSendSoilderAndMagic()
    {
        // Acts only in the ready state, so presses after the fight starts do nothing. The count
        // dictionaries are cleared here so they reflect only the current sortie.
        if (m_PassState == PASS_STATE.PS_Ready)
        {
            //重置出击部队累计消耗数量
            troopConsumeCountDict.Clear();
            magicConsumeCountDict.Clear();
            ChangePassStage(PASS_STATE.PS_Fight);
        }
    }

    /// <summary>
    /// One-shot flag: the first call hides normal text and later calls do nothing. This class never
    /// sets the flag back to true.
    /// </summary>
    bool FirstTimeAction = true;
    public void CreateSoilderFirstTimeAction()
    {
        if (FirstTimeAction == true)
        {
            FirstTimeAction = false;

            TextManager.instance.SetShowTextState(ShowTextState.eShowText_Normal, false);
        }
    }
    public void PassWarOver()
    {
        // Switching to PS_FightOver first stops the periodic send in Update. The final batch is
        // then flushed before the fight-over message, so the server receives the last consumption
        // before the end notice.
        if (m_PassState == PASS_STATE.PS_Fight)
        {
            ChangePassStage(PASS_STATE.PS_FightOver);
            FightConsumeAndGain();
            NetFight.instance.TuituFightOver(GameData.instance.TuituID,GameData.instance.PointID);
        }
    }

    /// <summary>
    /// Restores normal music, scene state and text display, and has the army and building managers
    /// return home. It then destroys this object, after which the instance getter searches by name
    /// again.
    /// </summary>
    public void PassWarOverReturn()
    {
        MusicManager.instance.ChangeToMusicState(MusicManager.MUSIC_STATE.Normal_State);
        SceneMain.instance.ChangeSceneState(SceneMain.SCENE_STATE.Normal_State);

        TextManager.instance.SetShowTextState(ShowTextState.eShowText_Normal, true);//突袭结束，恢复文字显示
        ArmyManager.instance.Exist();
        BuildingManager.instance.WarOverGoToMyCounty();
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Music is chosen by the target state. PS_None matches no case, so the music is not changed,
    /// but the state is still stored.
    /// </summary>
    public void ChangePassStage(PASS_STATE state)
    {
        switch (state)
        {
            case PASS_STATE.PS_Ready:
                MusicManager.instance.ChangeToMusicState(MusicManager.MUSIC_STATE.Detect_State);
                break;
            case PASS_STATE.PS_Fight:
                MusicManager.instance.ChangeToMusicState(MusicManager.MUSIC_STATE.Attack_State);
                break;
            case PASS_STATE.PS_FightOver:
                MusicManager.instance.ChangeToMusicState(MusicManager.MUSIC_STATE.Quiet_State);
                break;
        }
        m_PassState = state;
    }

    /// <summary>
    /// 检验战斗是否结束
    /// </summary>
    public bool CheckIsWarOver() 
    {
        return m_PassState == PASS_STATE.PS_FightOver;
    }

    // ==================== 消息回应函数 ==================== //
    /// <summary>
    /// 收到城池战斗请求
    /// </summary>
    /// <param name="tuituID">突袭图ID</param>
    /// <param name="pointID">突袭点ID</param>
    /// <param name="leftGold">城池剩余的金</param>
    /// <param name="leftCrystal">城池剩余的晶</param>
    /// <param name="leftMarrow">城池剩余的髓</param>
    /// <param name="appearBeast">城池出现的突袭怪物信息</param>
    public void ReceiveTuituFightRequest(int tuituID, int pointID, int leftGold, int leftCrystal, int leftMarrow, CntUserBeastInfo appearBeast)
    {
        // Stores the target and its remaining resources in GameData, where the percentage, the
        // stage UI and the network calls read them. isHouseDestory starts at 0 for the new fight.
        GameData.instance.TuituID = tuituID;
        GameData.instance.PointID = pointID;
        GameData.instance.TotalTuituGold = leftGold;
        GameData.instance.TotalTuituCrystal = leftCrystal;
        GameData.instance.TotalTuituMarrow = leftMarrow;
        GameData.instance.TuituAppearBeast = appearBeast;
        GameData.instance.isHouseDestory = 0;

        CurStageInfo = MapConfig.GetStageInfo(tuituID, pointID);

        //总共掠夺数据清零
        mTotalWarRobCrystal = mTotalWarRobGold = mTotalWarRobMarrow = 0;

        // The monster lookup must be rebuilt before the war UI starts, because
        // AddInvaderMonsterHurt indexes it during the fight.
        mInvaderMonsterlist = SummonedBeastManager.instance.GetExpeditionaryBeastList();
        MonsterlistToMonsterDict();

        UIMain.instance.StartTuituWar(GameData.instance.TuituID, GameData.instance.PointID);
    }
	
    /// <summary>
    /// Keys each beast by BeastID. A duplicate ID makes Dictionary.Add throw ArgumentException, and
    /// a null list throws on enumeration. GameData receives this same dictionary object.
    /// </summary>
    public void MonsterlistToMonsterDict() 
    {
        mMonsterConsumeDict = new Dictionary<int, CntUserBeastInfo>();

        foreach (CntUserBeastInfo item in mInvaderMonsterlist)
        {
            mMonsterConsumeDict.Add(item.BeastID, item);
        }
        GameData.instance.BeastOutInfoDict = mMonsterConsumeDict;
    }

    /// <summary>
    /// Merges troop and magic totals into one dictionary, with magic IDs shifted by 20 so both
    /// share one key space; magic 3 becomes key 23. Dictionary.Add throws ArgumentException when a
    /// key already exists. That happens if a troop ID equals a shifted magic ID, or on a second
    /// call without clearing TotalBattleCousumeDict.
    /// </summary>
    public void CalculateTotalBattleCousume()
    {
        Dictionary<int, int>.Enumerator enum_troopComsume = TotaltroopCousumeDict.GetEnumerator();
        Dictionary<int, int>.Enumerator enum_magicComsume = TotalmagicCousumeDict.GetEnumerator();
        while (enum_troopComsume.MoveNext())
        {            
            TotalBattleCousumeDict.Add(enum_troopComsume.Current.Key, enum_troopComsume.Current.Value);
        }

        while (enum_magicComsume.MoveNext())
        {
            TotalBattleCousumeDict.Add(enum_magicComsume.Current.Key + 20, enum_magicComsume.Current.Value);
        }
    }
    /// <summary>
    /// 收到城池战斗结束消息包
    /// </summary>
    /// <param name="tuituID">城池ID</param>
    /// <param name="pointID">关卡ID</param>
    /// <param name="fightResult">战斗结果0新挑战胜利、1重挑战已胜、2战斗失败、3重挑战后依然胜利、</param>
    /// <param name="getRoleExp">获得的主角经验  98/23</param>
    /// <param name="afterRoleLevel">战斗后主角等级</param>
    /// <param name="afterRoleExp">战斗后主角经验  98/23</param>
    /// <param name="tuituSilverCup">突袭银杯数量</param>
    /// <param name="tuituGoldCup">突袭金杯数量</param>
    public void ReceiveTuituFightOver(int tuituID, int pointID, byte fightResult, int getRoleExp, byte afterRoleLevel, int afterRoleExp, int tuituSilverCup, int tuituGoldCup)
    {
        // Any open box panel is closed before the result is processed.
        if( UIMain.instance.BoxPanelOpenFlag )
        {
            UIMain.instance.BoxCloseBtnFunc();
        }
        //如果胜利，本地记录该城池点被打败 - 金银铜杯数从消息包中更新
        if (fightResult == 3)
        {
            //如果有该突袭图
            if (GameData.instance.WorldStageDict.ContainsKey(tuituID) && GameData.instance.WorldStageDict[tuituID].ContainsKey(pointID))
            {
                if (GameData.instance.WorldStageDict[tuituID][pointID].BreakState != 3)
                {
                    GameData.instance.Trophy += 1;
                    TaskManager.instance.ReflashTask(EnumTaskCondType.ETCT_GetCupInTuituFight, 0, 0);
                }
            }
            else
            {
                CntUserTuituInfo newTuituData = new CntUserTuituInfo();
                newTuituData.TuituID = tuituID;
                newTuituData.PointID = pointID;
                newTuituData.BreakState = 3;

                // The map dictionary may already exist without this point; a new inner dictionary
                // is made only when the map itself is missing.
                if (GameData.instance.WorldStageDict.ContainsKey(tuituID))
                {
                    GameData.instance.WorldStageDict[tuituID].Add(pointID, newTuituData);
                }
                else
                {
                    Dictionary<int, CntUserTuituInfo> tule = new Dictionary<int, CntUserTuituInfo>();
                    tule.Add(pointID, newTuituData);
                    GameData.instance.WorldStageDict.Add(tuituID, tule);
                }
                GameData.instance.Trophy += 1;
                TaskManager.instance.ReflashTask(EnumTaskCondType.ETCT_GetCupInTuituFight, 0, 0);
            }
           
            StageInfo TempResultInfo = MapConfig.GetStageInfo(tuituID,pointID);
           
            //只有第一次普通挑战普通关卡时，被破坏的建筑调用LevelLogic存储过，
            //当被破坏的建筑要从保留到box，此处不保存，通过突袭成功后自动回城保存
            if (TempResultInfo.IsSpecial != 1)    //如果不是特殊关卡，则此处存储被占领的过程
            {
                TempResultInfo.Golden   = GameData.instance.TotalTuituGold;
                TempResultInfo.Crystal  = GameData.instance.TotalTuituCrystal;
                TempResultInfo.Marrow   = GameData.instance.TotalTuituMarrow;
                TempResultInfo.isCalculate = true;
            }


            // Both branches above leave a record for this tuituID and pointID, so these lookups
            // cannot miss here.
            TempResultInfo.BreakTimes++;
            GameData.instance.WorldStageDict[tuituID][pointID].C_BreakTimes++;
            GameData.instance.WorldStageDict[tuituID][pointID].LastBreakTime = GameTimeManager.instance.Local_Time;

        }
        else 
        {
            StageInfo TempResultInfo = MapConfig.GetStageInfo(tuituID,pointID);

            // Only fightResult 3 takes the victory branch. Every other value ends here, where the
            // stage just keeps this fight's remaining resources and is marked as calculated.
            TempResultInfo.Golden = GameData.instance.TotalTuituGold;
            TempResultInfo.Crystal = GameData.instance.TotalTuituCrystal;
            TempResultInfo.Marrow = GameData.instance.TotalTuituMarrow;
            TempResultInfo.isCalculate = true;
        }
        //表示战斗没开始，没有战斗结果面板
        if (m_PassState != PASS_STATE.PS_Ready)
        {
            // Reached in the fight, fight-over and PS_None states; a return from the ready state
            // skips the result panel.
            UIMain.instance.TuituWarFinish(tuituID, pointID, fightResult, getRoleExp, afterRoleLevel, afterRoleExp);
        }
        //清除战斗中状态
        GameData.instance.TuituID = 0;
        GameData.instance.PointID = 0;
        GameData.instance.BeastOutInfoDict = null;
    }

    public void BtnOverTheWar()
    {
        
        // One return button with three meanings. In ready it ends the unstarted fight and leaves
        // at once. In fight it asks for confirmation, and ConfirmOverWar runs only if the player
        // confirms. After the fight it resets the state to PS_None and leaves. In PS_None nothing
        // happens.
        switch (m_PassState)
        {
            case PASS_STATE.PS_Ready:
                {
                    //点击返回
                    UIMain.instance.WarRetunForReady();
                    SceneMain.instance.DataProcessReflash();
                    NetFight.instance.TuituFightOver(GameData.instance.TuituID, GameData.instance.PointID);
                    PassWarOverReturn(); 
                }
                break;
            case PASS_STATE.PS_Fight:
                {
                    UIMain.instance.OpenBuildCancelBoxPanel(LanguageConfig.GetText(400028), LanguageConfig.GetText(400029), ConfirmOverWar, null);
                }
                break;
            case PASS_STATE.PS_FightOver:
                {
                    UIMain.instance.WarReturnForFightOver(); 
                    SceneMain.instance.DataProcessReflash();
                    m_PassState = PASS_STATE.PS_None;
                    PassWarOverReturn();
                }
                break;
        }
    }

    //放弃战斗函数
    void ConfirmOverWar()
    {
        // Same order as PassWarOver but without the state check, followed by clearing soldiers
        // from the field.
        ChangePassStage(PASS_STATE.PS_FightOver);
        FightConsumeAndGain();
        NetFight.instance.TuituFightOver(GameData.instance.TuituID, GameData.instance.PointID);
        ArmyManager.instance.WarOverClearSoilder();
    }
    
    /// <summary>
    /// 主建筑被摧毁，被通知
    /// </summary>
    public void NotifyDefenderMonsterDead(int id)
    {
        // Marks the main building destroyed and zeroes the monster count before the refreshes, so
        // the percentage read below already includes it. The cup check gets building ID 1, the ID
        // that BuildDestroyCheckWarOver also treats as the main building.
        GameData.instance.isHouseDestory = 1;
        GameData.instance.TotalTuituMonster = 0;
        OnHouseDestory();
        UIMain.instance.ReflashPassWarProportion(GameData.instance.GetTuituPercentage());
        ShowAttackWarCup(1, GameData.instance.GetTuituPercentage(), GameData.instance.StageHonourBuildList.Count);
    }
    /// <summary>
    /// 主建筑被摧毁
    /// </summary>
    public void OnHouseDestory()
    {
        // Flushes pending consumption now instead of waiting for the timer, then reports the stage
        // pass with flag 1 and the current percentage.
        FightConsumeAndGain();
        UIMain.instance.PassStage(GameData.instance.TuituID, GameData.instance.PointID, 1, GameData.instance.GetTuituPercentage());
    }
    /// <summary>
    /// List.Remove returns true only while the ID is still listed, so each building is counted once
    /// even if destroy notices repeat. TuituBuildInfoDict must contain Unique, or the lookups below
    /// throw.
    /// </summary>
    public void BuildDestroyCheckWarOver(int Unique)
    {
        //成功摧毁剩余建筑
        if (GameData.instance.StageHonourBuildList.Remove(Unique))
        {
            //如果被破坏建筑为龙，则立即完成突袭；
            //不管军事建筑剩余多少，除了s-江陵外都不算完成突袭；
            if (GameData.instance.TuituBuildInfoDict[Unique].BuildItemID == 1)
            {
                // BuildItemID 1 ends the raid like NotifyDefenderMonsterDead, but without zeroing
                // the monster count.
                GameData.instance.isHouseDestory = 1;
                OnHouseDestory();
            }
            Debug.Log("buildid=" + GameData.instance.TuituBuildInfoDict[Unique].BuildItemID + "  destroy_percent=" + GameData.instance.GetTuituPercentage() + "  count=" + GameData.instance.StageHonourBuildList.Count);
            ShowAttackWarCup(GameData.instance.TuituBuildInfoDict[Unique].BuildItemID, GameData.instance.GetTuituPercentage(), GameData.instance.StageHonourBuildList.Count);
            //更新关卡界面
            UIMain.instance.ReflashPassWarProportion(GameData.instance.GetTuituPercentage());
        }
    }

    /// <summary>
    /// IDs of buildings destroyed since the last gold cup. The list keeps growing across calls and
    /// is emptied only when gold is shown.
    /// </summary>
    List<int> buildids = new List<int>();
    public void ShowAttackWarCup(int buildid, int destroy_percent, int count)
    {
        buildids.Add(buildid);
        // Example: destroying building 1 at 40% shows copper, reaching 60% later shows silver, and
        // 100% or no buildings left shows gold and resets the list. Without building 1, a result
        // under 50% with buildings left shows no cup.
        if (buildids.Contains(1) && destroy_percent >= 50 && destroy_percent < 100)
        {
            UIMain.instance.ShowAttackWarCup(UIMain.WarReportCupType.SILVER, 2, null, this);
        }
        else if ((!buildids.Contains(1) && destroy_percent >= 50 && destroy_percent < 100) ||
                 (buildids.Contains(1) && destroy_percent < 50))
        {
            UIMain.instance.ShowAttackWarCup(UIMain.WarReportCupType.COPPER, 2, null, this);
        }
        else if (destroy_percent == 100 || count <= 0)
        {
            UIMain.instance.ShowAttackWarCup(UIMain.WarReportCupType.GOLD, 2, null, this);
            buildids.Clear();
        }
    }

    /// <summary>
    /// Tears down the battle without NetFight or music calls: it sets PS_None, clears and removes
    /// the army, then destroys this object.
    /// </summary>
    public void ReLogin()
    {
        SceneMain.instance.ChangeSceneState(SceneMain.SCENE_STATE.Normal_State);
        m_PassState = PASS_STATE.PS_None;
        ArmyManager.instance.WarOverClearSoilder();
        ArmyManager.instance.Exist(); 
        Destroy(this.gameObject);
    }
}
