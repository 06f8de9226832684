using UnityEngine;
using System;
using System.Globalization;
using System.Collections.Generic;
using protocol;
using dataprotocol;

/// <summary>
/// GameData存本地的主角数据
/// </summary>
public class GameData
{
    [System.Runtime.InteropServices.DllImport ("__Internal")]
    extern static private bool Platform_IsTraditionChinese();
    //攻防系数
    const int fa_x1 = 30;
    const int fa_a1 = 10;
    const int fa_b1 = 2;
    const int fa_c1 = 10;
    const int fa_x2 = 20;
    const int fa_a2 = 10;
    const int fa_b2 = 1;
    const int fa_c2 = 10;
    static GameData sInstance;
    //IOS
    public String LocalCurrency=null;
	public String IOS_Cost_500=null;
    public String IOS_Cost_1200=null;
    public String IOS_Cost_2500=null;
    public String IOS_Cost_6500 = null;
    public String IOS_Cost_14000 = null;
    public int LocalCurrencyFlag=0;
    #region 登陆帐号信息

    string m_account;
    string m_password;
    string mlastaccount;
    string mlastpassword;
    int mlastloginMode;
    int mLoginMode = 1;
    #endregion
    #region 登陆app Market appScoreType=1 代表AppStore的评论  appScoreType=2 代表google的评论
    public int appScoreType;
    #endregion

    #region 玩家基本信息
    //玩家在玩哪款游戏
    public string GameID;
    //玩家所在服务器
    public string ZoneID;
    //玩家用户编号
    public int UserID;
    //玩家vip等级
    public int Vip;
    //玩家昵称
    public string PlayerName;
    //玩家等级
    public byte PlayerLevel;
    //经验和下级所需的经验值
    public int PlayerExp;
    //玩家所属联盟编号
    //0代表还没有加入联盟
    public int GuildID;
    public string GuildName;
    public int GuildFlag;
    public byte GuildLevel = 1;
    public int GuildScore;
    public bool isHaveGuildBuild;
    public GuildPostType GuildPost;
    public CntGuildInfo UserGuildInfo;
    //提取联盟资源
    public byte TCGoldTimes;              //今日已提取黄金次数      
    public int NCGoldNeedRescNum;         //需上缴的黄金额度数      
    public int NCGoldAwardMarrow;         //兑换髓石数              
    public int NCGoldAwardGuildExp;       //获得的联盟经验          
    public int NCGoldAwardGuildScore;     //获得的总局分数          
    public byte TCCrystalTimes;           //今日已提取黄晶次数      
    public int NCCrystalNeedRescNum;      //需上缴的黄晶额度数      
    public int NCCrystalAwardMarrow;      //兑换髓石数              
    public int NCCrystalAwardGuildExp;    //获得的联盟经验          
    public int NCCrystalAwardGuildScore;  //获得的总局分数
    //联盟胜点

    public CntSpointVieInfo UserGuildVieSpoint;
    public List<CntSpointOccupyInfo> CurSpointInfoList;
    #endregion

    #region 资源
    //金币
    public int Gold;
    //水晶
    public int Crystal;
    //礼券
    public int Cash;
    //髓石
    public int Marrow;
    //人口
    public int People;
    //预计人口
    public int PredictPeople;
    //魔能 获取魔能加成数值在FormulaConfig里
    public int Magics;
    //预计魔能
    public int PredictMagics;
    //兽所数量 获取兽所带来额外兽数量加成数值在FormulaConfig里
    public int BeastNum;
    /// <summary>
    /// 当前可以容纳魔能总数Max_Magics
    /// </summary>
    public int Max_Magics=0;
	public bool isHaveBeastBuild = false;
    /// <summary>
    /// 当前黄金容量Max_Gold
    /// </summary>
    public int Max_Gold;
    /// <summary>
    /// 当前黄晶容量Max_Crystal
    /// </summary>
    public int Max_Crystal;
    /// <summary>
    /// 当前可以容纳人口总数Max_People
    /// </summary>
    public int Max_People;
    /// <summary>
    /// 当前髓石仓库容量Max_Marrow
    /// </summary>
    public int Max_Marrow;
	/// <summary>
	/// 当前能够养育魔神的容量,来自兽所
	/// </summary>
	public int Max_Beast;
    //保护结束时间
    public DateTime ProtectStartTime;
    //保护一共有多长时间
    public int ProtectHoldSeconds;
    //购买保护最后时间
    public List<DateTime> LastBuyTime4ProtectList;
    /// <summary>
    /// 剩余队列数目，随构建数的变化而改变
    /// </summary>
    public byte RemainQueues;
    /// <summary>
    /// 总队列数，通过购买增加
    /// </summary>
    public byte TotalQueues;
    #endregion

    #region 其他属性
    //主角的荣誉值
    public int Honor;
    //主角使用过的建筑ID最大值
    public int UsedMaxBuildID;
	//主角获得的奖杯数
	int mTrophy;

    //记录新手引导的进度位置
    private short m_NewGuidePos;

    public short NewGuidePos
    {
        get { return m_NewGuidePos; }
        set { m_NewGuidePos = value; }
    }

    //玩家拥有的每个种类建筑的数量
    //Key为建筑种类ID取值范围1..35
    //Value为每个种类建筑的数量
    public Dictionary<int, int> PlayerOwnBuildNum;
    #endregion

    public static GameData instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new GameData();
            }
            return sInstance;
        }
    }

    public void Init()
    {
        Get_GameSetting();
    }

    #region 玩家基本资源信息初始化
    public void PlayerDataInit()
    {
        OtherInfoInit();
        PlayerInfoInit();
    }

    private void PlayerInfoInit()
    {
        Max_Gold = 0;
        Max_Crystal = 0;
        Max_People = 0;
        Max_Magics = 0;
        BeastNum = 0;
        PlayerOwnBuildNum = new Dictionary<int, int>();
        foreach (CIntPair itor in BuildingConfig.BuildingSortList)
        {
            PlayerOwnBuildNum.Add(itor.x, 0);
        }
    }
    #endregion

	public int Trophy
	{
		get {return mTrophy;}
		set {mTrophy = value;}
	}

    #region 其他初始化及相关操作

    private void OtherInfoInit()
    {
        PlayerBuildInfoDict = new Dictionary<int, CntUserBuildInfo>();
        // The troop and spell lists received next read the military buildings before BuildDataProcessing:
        // the lists kept by kind of the last login go.
        SourceBuildList = MilitaryBuildList = DefenseBuildList = WallBuildList = DecorateBuildList = BeastBuildList = null;
        BuildTrainInfoDict = new Dictionary<int, CntUserTrainBuildInfo>();
        BuildTroopInfoDict = new Dictionary<int, CntUserTroopInfo>();
        m_GiveTroopInfoList = new List<CntUserTroopInfo>();
        BuildPracticeInfoDict = new Dictionary<int, CntUserPracticeBuildInfo>();
        BuildMagicInfoDict = new Dictionary<int, CntUserMagicInfo>();
        m_GiveMagicInfoList = new List<CntUserMagicInfo>();
        FighReportList = new List<CntUserFightReportInfo>();
        LandFighReportList = new List<CntUserFightReportInfo>();
        PlayerTaskInfoList = new List<CntUserTaskInfo>();
        m_rankList = new List<CntUserRankInfo>();
        m_guildList = new List<CntUserRankInfo>();
		BeastOutInfoDict = new Dictionary<int, CntUserBeastInfo>();
		PracticeBeastInfoDict = new Dictionary<int, CntUserPracticeBeastInfo>();
        TuituDataInit();
    }

	/// <summary>
	/// 玩家拥有的每种魔神个体数据
	/// </summary>
	public Dictionary<int, CntUserPracticeBeastInfo> PracticeBeastInfoDict;

    public List<CntUserTroopInfo> GiveTroopInfoList{get{return m_GiveTroopInfoList;}}
    public List<CntUserMagicInfo> GiveMagicInfoList { get { return m_GiveMagicInfoList; } }
    
    #region 邮件
    List<CntUserMailInfo> mMailList = new List<CntUserMailInfo>();
    public List<CntUserMailInfo> MailList { get { return mMailList; } }
    #endregion

    #region 推图数据
    /// <summary>
    /// Keys==TuituID         
    /// Values==是否打开   
    /// </summary>
    public Dictionary<int, bool> mOpenWorldDict;
    /// <summary>
    /// Keys==TuituID         
    /// Values关卡信息Dict             
    /// 关卡信息Dict==Keys：PointID 
    ///              Values：关卡信息
    /// </summary>
    public Dictionary<int, Dictionary<int, CntUserTuituInfo>> mWorldStageDict;
    #endregion
    public Dictionary<int, bool> OpenWorldDict { get { return mOpenWorldDict; } }
    public Dictionary<int, Dictionary<int, CntUserTuituInfo>> WorldStageDict { get { return mWorldStageDict; } }
    #endregion

    #region 队列相关
    /// <summary>
    /// 建筑信息存储Dict，key为建筑建造的编号
    /// </summary>
    public Dictionary<int, CntUserBuildInfo> PlayerBuildInfoDict;
    /// <summary>
    /// 军队研究所的建筑编号，-1表示尚未查找
    /// </summary>
    private int TroopID = -1;
    /// <summary>
    /// 屋子的建筑编号，-1表示尚未查找
    /// </summary>
    private int HouseID = -1;
    /// <summary>
    /// 获得屋子的数据
    /// </summary>
    /// <returns>建筑信息</returns>
    public CntUserBuildInfo GetHouseBuildInfo()
    {
        if (HouseID == -1)
        {
            int tmpID = BuildingConfig.GetHouseBuildInfo().ID;
            foreach (CntUserBuildInfo info in PlayerBuildInfoDict.Values)
            {
                if (info.BuildItemID == tmpID)
                {
                    HouseID = info.BuildID;
                    return info;
                }
            }
            return null;
        }
        return PlayerBuildInfoDict[HouseID];
    }

    public CntUserBuildInfo GetResearchBuildInfo()
    {
        if (TroopID == -1)
        {
            int tmpID = BuildingConfig.GetResearchBuildInfo().ID;
            foreach (CntUserBuildInfo info in PlayerBuildInfoDict.Values)
            {
                if (info.BuildItemID == tmpID)
                {
                    TroopID = info.BuildID;
                    return info;
                }
            }
            return null;
        }
        return PlayerBuildInfoDict[TroopID];
    }

    /// <summary>
    /// 兽所信息
    /// Key为BeastItemID
    /// </summary>
    public Dictionary<int,CntUserBeastInfo> BeastOutInfoDict;

    /// <summary>
    /// 建筑队列，建造生产硬币
    /// 建造及研究所采用单队列
    /// </summary>
    List<CntUserBuildInfo> SourceBuildList = null;
    public List<CntUserBuildInfo> GetSourceBuildList()
    {
        if (SourceBuildList == null)
        {
            SourceBuildList = new List<CntUserBuildInfo>();
            foreach (CntUserBuildInfo itor in PlayerBuildInfoDict.Values)
            {
                if (BuildingConfig.GetBuildingInfo(itor.BuildItemID).BuildingClass == BUILDING_TYPE.Source)
                {
                    SourceBuildList.Add(itor);
                }
            }
        }
        return SourceBuildList;
    }
    /// <summary>
    /// 建筑队列，建造军事建筑，包含建造及研究所
    /// 采用多队列
    /// </summary>
    List<CntUserBuildInfo> MilitaryBuildList = null;
    public List<CntUserBuildInfo> GetMilitaryBuildList()
    {
        if (MilitaryBuildList == null)
        {
            MilitaryBuildList = new List<CntUserBuildInfo>();
            foreach (CntUserBuildInfo itor in PlayerBuildInfoDict.Values)
            {
                if (BuildingConfig.GetBuildingInfo(itor.BuildItemID).BuildingClass == BUILDING_TYPE.Military)
                {
                    MilitaryBuildList.Add(itor);
                }
            }
        }
        return MilitaryBuildList;
    }
	
	/// <summary>
	/// 兽建筑队列，建造兽所
	/// </summary>
	List<CntUserBuildInfo> BeastBuildList = null;
	public List<CntUserBuildInfo> GetBeastBuildList()
	{
		if (BeastBuildList == null)
		{
			BeastBuildList = new List<CntUserBuildInfo>();
			foreach (CntUserBuildInfo itor in PlayerBuildInfoDict.Values)
			{
				if (BuildingConfig.GetBuildingInfo(itor.BuildItemID).BuildingClass == BUILDING_TYPE.Beast)
				{
					BeastBuildList.Add(itor);
				}
			}
		}
		return BeastBuildList;
	}
    /// <summary>
    /// 建筑队列，建造防御塔，城墙数据，装饰数据
    /// </summary>
    List<CntUserBuildInfo> DefenseBuildList = null;
    public List<CntUserBuildInfo> GetDefenseBuildList()
    {
        if (DefenseBuildList == null)
        {
            DefenseBuildList = new List<CntUserBuildInfo>();
            foreach (CntUserBuildInfo itor in PlayerBuildInfoDict.Values)
            {
                if (BuildingConfig.GetBuildingInfo(itor.BuildItemID).BuildingClass == BUILDING_TYPE.Defense)
                {
                    DefenseBuildList.Add(itor);
                }
            }
        }
        return DefenseBuildList;
    }

    List<CntUserBuildInfo> WallBuildList = null;
    public List<CntUserBuildInfo> GetWallBuildList()
    {
        if (WallBuildList == null)
        {
            WallBuildList = new List<CntUserBuildInfo>();
            foreach (CntUserBuildInfo itor in PlayerBuildInfoDict.Values)
            {
                if (BuildingConfig.GetBuildingInfo(itor.BuildItemID).BuildingClass == BUILDING_TYPE.Wall)
                {
                    WallBuildList.Add(itor);
                }
            }
        }
        return WallBuildList;
    }

    List<CntUserBuildInfo> DecorateBuildList = null;
    public List<CntUserBuildInfo> GetDecorateBuildList()
    {
        if (DecorateBuildList == null)
        {
            DecorateBuildList = new List<CntUserBuildInfo>();
            foreach (CntUserBuildInfo itor in PlayerBuildInfoDict.Values)
            {
                if (BuildingConfig.GetBuildingInfo(itor.BuildItemID).BuildingClass == BUILDING_TYPE.Decorate)
                {
                    DecorateBuildList.Add(itor);
                }
            }
        }
        return DecorateBuildList;
    }

    public void ReceiveNewBuildToOperateList(CntUserBuildInfo ubi)
    {
        BuildingConfig.BuildingInfo bi = BuildingConfig.GetBuildingInfo(ubi.BuildItemID);
        switch (bi.BuildingClass)
        {
            case BUILDING_TYPE.Source:
                if (SourceBuildList != null)
                {
                    SourceBuildList.Add(ubi);
                }
                break;
            case BUILDING_TYPE.Military:
                if (MilitaryBuildList != null)
                {
                    MilitaryBuildList.Add(ubi);
                }
                if (ubi.BuildItemID == BuildingConfig.GetResearchBuildInfo().ID)
                {
                    TroopID = ubi.BuildID;
                }
                break;
            case BUILDING_TYPE.Defense:
                if (DefenseBuildList != null)
                {
                    DefenseBuildList.Add(ubi);
                }
                break;
            case BUILDING_TYPE.Wall:
                if (WallBuildList != null)
                {
                    WallBuildList.Add(ubi);
                }
                break;
            case BUILDING_TYPE.Decorate:
                if (DecorateBuildList != null)
                {
                    DecorateBuildList.Add(ubi);
                }
                break;
            default:
                break;
        }
    }

    public void RemoveBuildToOperateList(CntUserBuildInfo ubi)
    {
        BuildingConfig.BuildingInfo bi = BuildingConfig.GetBuildingInfo(ubi.BuildItemID);
        switch (bi.BuildingClass)
        {
            case BUILDING_TYPE.Source:
                if (SourceBuildList != null)
                {
                    SourceBuildList.Remove(ubi);
                }
                break;
            case BUILDING_TYPE.Military:
                if (MilitaryBuildList != null)
                {
                    MilitaryBuildList.Remove(ubi);
                }
                if (ubi.BuildItemID == BuildingConfig.GetResearchBuildInfo().ID)
                {
                    TroopID = -1;
                }
                break;
            case BUILDING_TYPE.Defense:
                if (DefenseBuildList != null)
                {
                    DefenseBuildList.Remove(ubi);
                }
                break;
            case BUILDING_TYPE.Wall:
                if (WallBuildList != null)
                {
                    WallBuildList.Remove(ubi);
                }
                break;
            case BUILDING_TYPE.Decorate:
                if (DecorateBuildList != null)
                {
                    DecorateBuildList.Remove(ubi);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 根据建筑物种类获得最高级的建筑物等级
    /// </summary>
    /// <param name="itemid">种类</param>
    /// <returns>最高级别</returns>
    public int GetBuildingMaxLevelByItemID(int itemid)
    {
        int Level = 0;
        foreach (CntUserBuildInfo itor in PlayerBuildInfoDict.Values)
        {
            if (itor.BuildItemID == itemid && Level < itor.Level)
            {
                Level = itor.Level;
            }
        }
        return Level;
    }

    /// <summary>
    /// 建造队列数据,一种兵只有一个新建造队列
    /// Key为建筑物ID
    /// </summary>
    public Dictionary<int, CntUserTrainBuildInfo> BuildTrainInfoDict;

    private class TrainDPInfo
    {
        public DateTime curFinishTime;
        public int curCreateTime;
        public int curNeedPeople;
        public CntUserTrainBuildInfo tbi;
        public int FinishNum;
        public DateTime LastFinishTime;
    }
    
    public bool GetTrainFinishTime(ref DateTime finishTime)
    {
        List<TrainDPInfo> dpInfoList = new List<TrainDPInfo>();
        foreach (CntUserTrainBuildInfo itor in BuildTrainInfoDict.Values)
        {
            if (PlayerBuildInfoDict[itor.BuildID].State == BuildingState.NORMAL
                && itor.TrainInfoList.Count > 0)
            {
                TrainDPInfo dpInfo = new TrainDPInfo();
                CntUserTrainBuildInfo tmpsingleTrain = new CntUserTrainBuildInfo();
                tmpsingleTrain.BuildID = itor.BuildID;
                tmpsingleTrain.State = itor.State;
                tmpsingleTrain.TrnStartTime = itor.TrnStartTime;
                tmpsingleTrain.TrainInfoList = new List<CntUserTrainInfo>();
                foreach (CntUserTrainInfo term in itor.TrainInfoList)
                {
                    CntUserTrainInfo tmpTerm = new CntUserTrainInfo();
                    tmpTerm.TroopItemID = term.TroopItemID;
                    tmpTerm.Num = term.Num;
                    tmpTerm.TrnAddTime = term.TrnAddTime;
                    tmpsingleTrain.TrainInfoList.Add(tmpTerm);
                }
                dpInfo.tbi = tmpsingleTrain;
                CntUserTrainInfo tInfo = tmpsingleTrain.TrainInfoList[0];
                dpInfo.curCreateTime = TroopBattleAttributeConfig.GetInfo(tInfo.TroopItemID, BuildTroopInfoDict[tInfo.TroopItemID].Level).CreateTime;
                dpInfo.curNeedPeople = TroopDescribeConfig.GetInfo(tInfo.TroopItemID).Population;
                dpInfo.curFinishTime = tmpsingleTrain.TrnStartTime.AddSeconds(dpInfo.curCreateTime);
                dpInfo.LastFinishTime = dpInfo.curFinishTime;
                dpInfo.FinishNum = 0;
                dpInfoList.Add(dpInfo);
            }
        }
        int currPeople = People;
        if (dpInfoList.Count > 0)
        {
            DateTime limitTime = GameTimeManager.instance.Local_Time.AddYears(10);
            finishTime = limitTime;
            int i = GetLatestFinishTime(dpInfoList);
            TrainDPInfo first = dpInfoList[i];
            while (true)
            {
                if (first.curNeedPeople + currPeople <= Max_People)
                {
                    first.tbi.TrainInfoList[0].Num--;
                    first.LastFinishTime = first.curFinishTime;
                    finishTime = first.curFinishTime;
                    currPeople = currPeople + first.curNeedPeople;
                    if (first.tbi.TrainInfoList[0].Num == 0)
                    {
                        first.tbi.TrainInfoList.RemoveAt(0);
                        if (first.tbi.TrainInfoList.Count > 0)
                        {
                            CntUserTrainInfo tInfo = first.tbi.TrainInfoList[0];
                            first.curCreateTime = TroopBattleAttributeConfig.GetInfo(tInfo.TroopItemID, BuildTroopInfoDict[tInfo.TroopItemID].Level).CreateTime;
                            first.curNeedPeople = TroopDescribeConfig.GetInfo(tInfo.TroopItemID).Population;
                            first.curFinishTime = first.curFinishTime.AddSeconds(first.curCreateTime);
                        }
                        else
                        {
                            first.curFinishTime = limitTime;
                        }
                    }
                    else
                    {
                        first.curFinishTime = first.curFinishTime.AddSeconds(first.curCreateTime);
                    }
                }
                else
                {
                    first.curFinishTime = limitTime;
                }
                i = GetLatestFinishTime(dpInfoList);
                first = dpInfoList[i];
                if (first.curFinishTime == limitTime)
                {
                    break;
                }
            }
            if (finishTime != limitTime)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 建造队列数据,一种魔能只有一个新建造队列
    /// Key为建筑物ID
    /// </summary>
    public Dictionary<int, CntUserPracticeBuildInfo> BuildPracticeInfoDict;

    private class PracticeDPInfo
    {
        public DateTime curFinishTime;
        public int curCreateTime;
        public int curNeedMagics;
        public CntUserPracticeBuildInfo pbi;
        public int FinishNum;
        public DateTime LastFinishTime;
    }

    public bool GetPracticeFinishTime(ref DateTime finishTime)
    {
        List<PracticeDPInfo> dpInfoList = new List<PracticeDPInfo>();
        foreach (CntUserPracticeBuildInfo itor in BuildPracticeInfoDict.Values)
        {
            if (PlayerBuildInfoDict[itor.BuildID].State == BuildingState.NORMAL
                && itor.PracticeInfoList.Count > 0)
            {
                PracticeDPInfo dpInfo = new PracticeDPInfo();
                CntUserPracticeBuildInfo tmpsinglePractice = new CntUserPracticeBuildInfo();
                tmpsinglePractice.BuildID = itor.BuildID;
                tmpsinglePractice.State = itor.State;
                tmpsinglePractice.TrnStartTime = itor.TrnStartTime;
                tmpsinglePractice.PracticeInfoList = new List<CntUserPracticeInfo>();
                foreach (CntUserPracticeInfo term in itor.PracticeInfoList)
                {
                    CntUserPracticeInfo tmpTerm = new CntUserPracticeInfo();
                    tmpTerm.MagicItemID = term.MagicItemID;
                    tmpTerm.Num = term.Num;
                    tmpTerm.TrnAddTime = term.TrnAddTime;
                    tmpsinglePractice.PracticeInfoList.Add(tmpTerm);
                }
                dpInfo.pbi = tmpsinglePractice;
                CntUserPracticeInfo tInfo = tmpsinglePractice.PracticeInfoList[0];
                dpInfo.curCreateTime = MagicInfoConfig.GetAttInfo(tInfo.MagicItemID, BuildMagicInfoDict[tInfo.MagicItemID].Level).CreateTime;
				dpInfo.curNeedMagics = MagicInfoConfig.GetDesInfo(tInfo.MagicItemID).Population;
                dpInfo.curFinishTime = tmpsinglePractice.TrnStartTime.AddSeconds(dpInfo.curCreateTime);
                dpInfo.LastFinishTime = dpInfo.curFinishTime;
                dpInfo.FinishNum = 0;
                dpInfoList.Add(dpInfo);
            }
        }
        int currMagics = Magics;
        if (dpInfoList.Count > 0)
        {
            DateTime limitTime = GameTimeManager.instance.Local_Time.AddYears(10);
            finishTime = limitTime;
            int i = GetLatestFinishTime(dpInfoList);
            PracticeDPInfo first = dpInfoList[i];
            while (true)
            {
                if (first.curNeedMagics + currMagics <= Max_Magics)
                {
                    first.pbi.PracticeInfoList[0].Num--;
                    first.LastFinishTime = first.curFinishTime;
                    finishTime = first.curFinishTime;
                    currMagics = currMagics + first.curNeedMagics;
                    if (first.pbi.PracticeInfoList[0].Num == 0)
                    {
                        first.pbi.PracticeInfoList.RemoveAt(0);
                        if (first.pbi.PracticeInfoList.Count > 0)
                        {
                            CntUserPracticeInfo tInfo = first.pbi.PracticeInfoList[0];
                            first.curCreateTime = MagicInfoConfig.GetAttInfo(tInfo.MagicItemID, BuildMagicInfoDict[tInfo.MagicItemID].Level).CreateTime;
							first.curNeedMagics = MagicInfoConfig.GetDesInfo(tInfo.MagicItemID).Population;
                            first.curFinishTime = first.curFinishTime.AddSeconds(first.curCreateTime);
                        }
                        else
                        {
                            first.curFinishTime = limitTime;
                        }
                    }
                    else
                    {
                        first.curFinishTime = first.curFinishTime.AddSeconds(first.curCreateTime);
                    }
                }
                else
                {
                    first.curFinishTime = limitTime;
                }
                i = GetLatestFinishTime(dpInfoList);
                first = dpInfoList[i];
                if (first.curFinishTime == limitTime)
                {
                    break;
                }
            }
            if (finishTime != limitTime)
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region 军队相关
    /// <summary>
    /// 军队数据,不需要建造队列
    /// 建造出来是军队阶段0，等级1
    /// Key为军队种类ID
    /// </summary>
    public Dictionary<int, CntUserTroopInfo> BuildTroopInfoDict;
    List<CntUserTroopInfo> m_GiveTroopInfoList;
    /// <summary>
    /// 获得士兵
    /// </summary>
    /// <param name="TroopID"></param>
    /// <param name="level"></param>
    /// <param name="num"></param>
    public void Receive_AddGiveTroop(int TroopID, byte level, int num)
    {
        foreach (CntUserTroopInfo itor in m_GiveTroopInfoList)
        {
            if (TroopID == itor.TroopItemID && level == itor.Level)
            {
                itor.Num += num;
                return;
            }
        }
        CntUserTroopInfo info = new CntUserTroopInfo();
        info.TroopItemID = TroopID;
        info.Level = level;
        info.Num = num;
        m_GiveTroopInfoList.Add(info);
    }
    /// <summary>
    /// 魔能数据,不需要建造队列
    /// Key为魔能种类ID
    /// </summary>
    public Dictionary<int, CntUserMagicInfo> BuildMagicInfoDict;
    List<CntUserMagicInfo> m_GiveMagicInfoList;
    /// <summary>
    /// 魔能相关
    /// </summary>
    /// <param name="MagicID"></param>
    /// <param name="level"></param>
    /// <param name="num"></param>
    public void Receive_AddGiveMagic(int MagicID, byte level, int num)
    {
        foreach (CntUserMagicInfo itor in m_GiveMagicInfoList)
        {
            if (MagicID == itor.MagicItemID && level == itor.Level)
            {
                itor.Num += num;
                return;
            }
        }
        CntUserMagicInfo info = new CntUserMagicInfo();
        info.MagicItemID = MagicID;
        info.Level = level;
        info.Num = num;
        m_GiveMagicInfoList.Add(info);
    }
    #endregion

    #region 战报相关
    /// <summary>
    /// 战报
    /// </summary>
    public List<CntUserFightReportInfo> FighReportList;
    public List<CntUserFightReportInfo> LandFighReportList;
    #endregion

    #region 任务相关
    /// <summary>
    /// 主角任务数据
    /// 需要时请注意主角的信息列表排序
    /// </summary>
    public List<CntUserTaskInfo> PlayerTaskInfoList;
    #endregion

    #region 杂物相关
    /// <summary>
    /// 主角杂物数据
    /// Key为杂物ID
    /// </summary>
    public Dictionary<int, CntUserDebrisInfo> PlayerDebrisInfoDict;
	#endregion

    #region 推图相关
    /// <summary>
    /// 推图初始化
    /// </summary>
    private void TuituDataInit()
    {
        mOpenWorldDict = new Dictionary<int, bool>();
        mWorldStageDict = new Dictionary<int, Dictionary<int, CntUserTuituInfo>>();
    }

    /// <summary>
    /// 进图信息
    /// </summary>
    /// <param name="tuitulist">进图信息</param>
    public void Receive_MyPtCntUserTuituList(ref PtCntUserTuituList tuitulist)
    {
        for (int i = 0; i < tuitulist.Count; ++i)
        {
            PtCntUserTuituInfo term = (PtCntUserTuituInfo)tuitulist[i];
            CntUserTuituInfo info = DataConvert.PtCntUserTuituInfo2C(ref term);
			if(info.BreakState == StageState.OVER_MAX)
			{
				mTrophy++;
			}
            Dictionary<int, CntUserTuituInfo> worlddict;
            if (mWorldStageDict.ContainsKey(info.TuituID))
            {
                worlddict = mWorldStageDict[info.TuituID];
                if (!worlddict.ContainsKey(info.PointID))
                {
                    worlddict.Add(info.PointID, info);
                }
            }
            else
            {
                worlddict = new Dictionary<int, CntUserTuituInfo>();
                worlddict.Add(info.PointID, info);
                mWorldStageDict.Add(info.TuituID, worlddict);
            }
            StageInfo tmp = MapConfig.GetStageInfo(info.TuituID, info.PointID);
            if (tmp.IsSpecial == MapConfig.SPECIALSTAGE)
            {
                if (info.LastBreakTime.DayOfYear == GameTimeManager.instance.Local_Time.DayOfYear)
                {
                    tmp.BreakTimes = info.C_BreakTimes;
                    if (!tmp.isCalculate && tmp.BreakTimes == 0)
                    {
                        tmp.Golden = tmp.Golden - info.PlunderGoldSum;
                        if (tmp.Golden < 0)
                        {
                            tmp.Golden = 0;
                        }
                        tmp.Crystal = tmp.Crystal - info.PlunderCrystalSum;
                        if (tmp.Crystal < 0)
                        {
                            tmp.Crystal = 0;
                        }
                        tmp.Marrow = tmp.Marrow - info.PlunderMarrowSum;
                        if (tmp.Marrow < 0)
                        {
                            tmp.Marrow = 0;
                        }
                        tmp.isCalculate = true;
                    }
                }
            }
            else
            {
                if (!tmp.isCalculate)
                {
                    tmp.Golden = tmp.Golden - info.PlunderGoldSum;
                    if (tmp.Golden < 0)
                    {
                        tmp.Golden = 0;
                    }
                    tmp.Crystal = tmp.Crystal - info.PlunderCrystalSum;
                    if (tmp.Crystal < 0)
                    {
                        tmp.Crystal = 0;
                    }
                    tmp.Marrow = tmp.Marrow - info.PlunderMarrowSum;
                    if (tmp.Marrow < 0)
                    {
                        tmp.Marrow = 0;
                    }
                    tmp.isCalculate = true;
                }
            }            
        }
    }

    /// <summary>
    /// 更新推图信息
    /// </summary>
    /// <param name="tuituid">推图序号</param>
    /// <param name="pointid">地块序号</param>
    /// <param name="fightresult">战斗结果</param>
    void Receive_UpdataTuituList(int tuituid, int pointid, byte fightresult)
    {
        mWorldStageDict[tuituid][pointid].BreakState = fightresult;
    }
    #endregion

    //主角本地数据处理///////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// 推送数据列表
    /// </summary>
    public List<PUSH_DATA> GamePushList;

    /// <summary>
    /// 数据处理要得到最新的Build等
    /// </summary>
    public void DataProcessing()
    {
        GamePushList = new List<PUSH_DATA>();
        PlayerDataProcessing();
        BuildDataProcessing();
        TroopDataProcessing();
        MagicDataProcessing();
        TrainDataProcessing();
        PushDataProcessing();
        PracticeDataProcessing();
    }

    /// <summary>
    /// 玩家数据处理
    /// </summary>
    private void PlayerDataProcessing()
    {
        DateTime protectEndTime = ProtectStartTime.AddSeconds(ProtectHoldSeconds);
        if (protectEndTime > GameTimeManager.instance.Local_Time)
        {
            GamePushList.Add(new PUSH_DATA(PUSH_TYPE.ProtectTime_Type, (int)(protectEndTime - GameTimeManager.instance.Local_Time).TotalSeconds));
        }
    }

    /// <summary>
    /// 建筑物数据处理
    /// </summary>
    private void BuildDataProcessing()
    {
        TroopID = -1;
        SourceBuildList = null;
        MilitaryBuildList = null;
        DefenseBuildList = null;
        WallBuildList = null;
        DecorateBuildList = null;
		BeastBuildList = null;
		
        SourceBuildDataProcessing();
        MilitaryBuildDataProcessing();
        DefenseBuildDataProcessing();
        WallBuildDataProcessing();
        DecorateBuildDataProcessing();
        GuildBuildDataProcessing();
        DebrisDataProcessing();
		
		BeastBuildDataProcessing();
    }

    /// <summary>
    /// Source建筑数据处理
    /// 分类：建造or升级状态检验
    ///       正常状态产出髓石局部重新计算
    /// </summary>
    private void SourceBuildDataProcessing()
    {
        Max_People = 0;
        Max_Gold = 0;
        Max_Crystal = 0;
        Max_Marrow = 0;
        RemainQueues = TotalQueues;
        List<CntUserBuildInfo> tmpList = GetSourceBuildList();
        foreach (CntUserBuildInfo itor in tmpList)
        {
            BuildingConfig.BuildingInfo bInfo = BuildingConfig.GetBuildingInfo(itor.BuildItemID);
            bool flag = true;//该building提供计算最大容量
            switch (itor.State)
            {
                case BuildingState.NORMAL:
                    break;
                case BuildingState.CONSTRUCTION:
                    itor.LastRescOutTime = itor.UpdStartTime.AddSeconds(bInfo.Time);
                    if (GameTimeManager.instance.Local_Time < itor.LastRescOutTime)
                    {
                        GamePushList.Add(new PUSH_DATA(PUSH_TYPE.ConstructFinish_Type, itor.BuildID, (int)(itor.LastRescOutTime - GameTimeManager.instance.Local_Time).TotalSeconds, 1, LanguageConfig.GetText(bInfo.Name)));
                        flag = false;
                        RemainQueues--;
                        Debug.Log("RemainQueues--=" + RemainQueues);
                    }
                    else
                    {
                        itor.Level++;
                        TaskManager.instance.ReflashTask(EnumTaskCondType.ETCT_BuildLevel, itor.BuildItemID, itor.Level);
                        itor.State = BuildingState.NORMAL;
                        NetBuild.instance.BuildingFinish(itor.BuildID, itor.LastRescOutTime);
                    }
                    break;
                case BuildingState.UPGRADING:
                    BuildingLevelConfig.SourceLevelInfo tmpInfo1 = BuildingLevelConfig.Source_GetDictInfo(itor.BuildItemID, itor.Level);
                    itor.LastRescOutTime = itor.UpdStartTime.AddSeconds(tmpInfo1.Time);
                    if (GameTimeManager.instance.Local_Time < itor.LastRescOutTime)
                    {
                        GamePushList.Add(new PUSH_DATA(PUSH_TYPE.BuildUpgradeFinish_Type, itor.BuildID, (int)(itor.LastRescOutTime - GameTimeManager.instance.Local_Time).TotalSeconds, itor.Level + 1, LanguageConfig.GetText(bInfo.Name)));
                        if(bInfo.BuildingType <= 1)
                        {
                            flag = false;
                        }
                        RemainQueues--;
                        Debug.Log("RemainQueues--=" + RemainQueues);
                    }
                    else
                    {
                        itor.Level++;
                        TaskManager.instance.ReflashTask(EnumTaskCondType.ETCT_BuildLevel, itor.BuildItemID, itor.Level);
                        itor.State = BuildingState.NORMAL;
                        NetBuild.instance.BuildingFinish(itor.BuildID, itor.LastRescOutTime);
                        if (itor.BuildItemID == 1 && itor.Level == 3) {
                            SceneMain.instance.LaunchAppScore();
                        }
                    }
                    break;
            }
            if (flag)
            {
                BuildingLevelConfig.SourceLevelInfo tmpInfo2 = BuildingLevelConfig.Source_GetDictInfo(bInfo.ID, itor.Level);
                if (bInfo.BuildingType <= 1)//只有种类号小于等于1的建筑才会有武器生产，即髓石和魔能
                {
					TimeSpan t = GameTimeManager.instance.Local_Time - itor.LastRescOutTime;
					int rescDiff = (int)(tmpInfo2.Production * t.TotalHours);
					itor.RescStoreNum = itor.RescStoreNum + rescDiff;
                    if (itor.RescStoreNum > tmpInfo2.MaxProduction) {
                        itor.RescStoreNum = tmpInfo2.MaxProduction;
                    }
					itor.LastRescOutTime = GameTimeManager.instance.Local_Time;
                }
				else
				{
	                switch (bInfo.BuildingType)
	                {
	                    case 2:
	                        Max_Gold = Max_Gold + tmpInfo2.Capacity;
	                        break;
	                    case 3:
	                        Max_Crystal = Max_Crystal + tmpInfo2.Capacity;
	                        break;
	                    case 4:
	                        Max_Gold = Max_Gold + tmpInfo2.Capacity;
	                        Max_Crystal = Max_Crystal + tmpInfo2.Capacity;
	                        break;
	                    case 5:
	                        Max_People = Max_People + tmpInfo2.Capacity;
	                        break;
	                    case 6:
	                        Max_Marrow = Max_Marrow + tmpInfo2.Capacity;
	                        break;
	                    default:
	                        break;
	                }
				}
            }
        }
    }

    /// <summary>
    /// Military建筑数据处理
    /// 仅需要考虑建筑升级状态数据，无建造数据----------升级需要
    /// </summary>
    private void MilitaryBuildDataProcessing()
    {
        Max_Magics = 0;
        List<CntUserBuildInfo> tmpList =GetMilitaryBuildList();
        foreach (CntUserBuildInfo itor in tmpList)
        {
            switch (itor.State)
            {
                case BuildingState.CONSTRUCTION:
                    BuildingConfig.BuildingInfo bInfo = BuildingConfig.GetBuildingInfo(itor.BuildItemID);
                    DateTime tcDoneTime = itor.UpdStartTime.AddSeconds(bInfo.Time);
                    if (GameTimeManager.instance.Local_Time >= tcDoneTime)
                    {
                        itor.Level = 1;
                        TaskManager.instance.ReflashTask(EnumTaskCondType.ETCT_BuildLevel, itor.BuildItemID, itor.Level);
                        itor.State = BuildingState.NORMAL;
                        NetBuild.instance.BuildingFinish(itor.BuildID, tcDoneTime);
                    }
                    else
                    {
                        GamePushList.Add(new PUSH_DATA(PUSH_TYPE.ConstructFinish_Type, itor.BuildID, (int)(tcDoneTime - GameTimeManager.instance.Local_Time).TotalSeconds, 1, LanguageConfig.GetText(bInfo.Name)));
                        RemainQueues--;
                        Debug.Log("RemainQueues--=" + RemainQueues);
                    }
                    break;
                case BuildingState.UPGRADING:
                    BuildingLevelConfig.MilitaryLevelInfo tmpInfo = BuildingLevelConfig.Military_GetDictInfo(itor.BuildItemID, itor.Level);
                    DateTime tuDoneTime = itor.UpdStartTime.AddSeconds(tmpInfo.Time);
                    if (GameTimeManager.instance.Local_Time >= tuDoneTime)
                    {
                        itor.Level++;
                        TaskManager.instance.ReflashTask(EnumTaskCondType.ETCT_BuildLevel, itor.BuildItemID, itor.Level);
                        itor.State = BuildingState.NORMAL;
                        NetBuild.instance.BuildingFinish(itor.BuildID, tuDoneTime);
                    }
                    else
                    {
                        GamePushList.Add(new PUSH_DATA(PUSH_TYPE.BuildUpgradeFinish_Type, itor.BuildID, (int)(tuDoneTime - GameTimeManager.instance.Local_Time).TotalSeconds, itor.Level + 1, LanguageConfig.GetText(BuildingConfig.GetBuildingInfo(itor.BuildItemID).Name)));
                        RemainQueues--;
                        Debug.Log("RemainQueues--=" + RemainQueues);
                    }
                    break;
            }
            if (itor.BuildItemID == 17 && itor.Level > 0)
            {
                Max_Magics = BuildingLevelConfig.Military_GetDictInfo(17, itor.Level).Queuelength;
                // A level ended here opens its spell, as BuidingMilitary's BuildingEndConstruct does.
                CntUserMagicInfo magic = BuildMagicInfoDict[BuildingLevelConfig.Military_GetDictInfo(17, itor.Level).ArmsType];
                if (magic.Level <= 0)
                {
                    magic.Level = 1;
                }
            }
            if (itor.BuildItemID == 7 && itor.Level > 0)
            {
                // As the barracks' BuildingEndUpgrade does, a level ended here opens its troop.
                CntUserTroopInfo troop = BuildTroopInfoDict[BuildingLevelConfig.Military_GetDictInfo(7, itor.Level).ArmsType];
                if (troop.Level <= 0)
                {
                    troop.Level = 1;
                }
            }
        }
    }
	
	private void BeastBuildDataProcessing()
	{
		Max_Beast = 0;
		List<CntUserBuildInfo> tmpList =GetBeastBuildList();
		foreach (CntUserBuildInfo itor in tmpList)
		{
			BuildingLevelConfig.BeastBuildLevelInfo tmpInfo = (BuildingLevelConfig.BeastBuildLevelInfo)BuildingLevelConfig.Build_GetDictInfo(itor.BuildItemID, itor.Level);
			Max_Beast += tmpInfo.OwnLimit;
			switch (itor.State)
			{
			case BuildingState.CONSTRUCTION:
				BuildingConfig.BuildingInfo bInfo = BuildingConfig.GetBuildingInfo(itor.BuildItemID);
				DateTime tcDoneTime = itor.UpdStartTime.AddSeconds(bInfo.Time);
				if (GameTimeManager.instance.Local_Time >= tcDoneTime)
				{
					itor.Level = 1;
					TaskManager.instance.ReflashTask(EnumTaskCondType.ETCT_BuildLevel, itor.BuildItemID, itor.Level);
					itor.State = BuildingState.NORMAL;
					NetBuild.instance.BuildingFinish(itor.BuildID, tcDoneTime);
				}
				else
				{
					GamePushList.Add(new PUSH_DATA(PUSH_TYPE.ConstructFinish_Type, itor.BuildID, (int)(tcDoneTime - GameTimeManager.instance.Local_Time).TotalSeconds, 1, LanguageConfig.GetText(bInfo.Name)));
					RemainQueues--;
					Debug.Log("RemainQueues--=" + RemainQueues);
				}
				break;
			case BuildingState.UPGRADING:
				BuildingLevelConfig.BeastBuildLevelInfo tmpBeastInfo = (BuildingLevelConfig.BeastBuildLevelInfo)BuildingLevelConfig.Build_GetDictInfo(itor.BuildItemID, itor.Level);
				DateTime tuDoneTime = itor.UpdStartTime.AddSeconds(tmpBeastInfo.Time);
				if (GameTimeManager.instance.Local_Time >= tuDoneTime)
				{
					itor.Level++;
					TaskManager.instance.ReflashTask(EnumTaskCondType.ETCT_BuildLevel, itor.BuildItemID, itor.Level);
					itor.State = BuildingState.NORMAL;
					NetBuild.instance.BuildingFinish(itor.BuildID, tuDoneTime);
				}
				else
				{
					GamePushList.Add(new PUSH_DATA(PUSH_TYPE.BuildUpgradeFinish_Type, itor.BuildID, (int)(tuDoneTime - GameTimeManager.instance.Local_Time).TotalSeconds, itor.Level + 1, LanguageConfig.GetText(BuildingConfig.GetBuildingInfo(itor.BuildItemID).Name)));
					RemainQueues--;
					Debug.Log("RemainQueues--=" + RemainQueues);
				}
				break;
			}
		}
	}

    /// <summary>
    /// Defense建筑数据处理
    /// </summary>
    private void DefenseBuildDataProcessing()
    {
        List<CntUserBuildInfo> tmpList = GetDefenseBuildList();
        foreach (CntUserBuildInfo itor in tmpList)
        {
            switch (itor.State)
            {
                case BuildingState.CONSTRUCTION:
                    BuildingConfig.BuildingInfo bInfo = BuildingConfig.GetBuildingInfo(itor.BuildItemID);
                    DateTime tcDoneTime = itor.UpdStartTime.AddSeconds(bInfo.Time);
                    if (GameTimeManager.instance.Local_Time >= tcDoneTime)
                    {
                        itor.Level = 1;
                        TaskManager.instance.ReflashTask(EnumTaskCondType.ETCT_BuildLevel, itor.BuildItemID, itor.Level);
                        itor.State = BuildingState.NORMAL;
                        NetBuild.instance.BuildingFinish(itor.BuildID, tcDoneTime);
                    }
                    else
                    {
                        GamePushList.Add(new PUSH_DATA(PUSH_TYPE.ConstructFinish_Type, itor.BuildID, (int)(tcDoneTime - GameTimeManager.instance.Local_Time).TotalSeconds, 1, LanguageConfig.GetText(bInfo.Name)));
                        RemainQueues--;
                        Debug.Log("RemainQueues--=" + RemainQueues);
                    }
                    break;
                case BuildingState.UPGRADING:
                    BuildingLevelConfig.DefenseLevelInfo tmpInfo = BuildingLevelConfig.Defense_GetDictInfo(itor.BuildItemID, itor.Level);
                    DateTime tuDoneTime = itor.UpdStartTime.AddSeconds(tmpInfo.Time);
                    if (GameTimeManager.instance.Local_Time >= tuDoneTime)
                    {
                        itor.Level++;
                        TaskManager.instance.ReflashTask(EnumTaskCondType.ETCT_BuildLevel, itor.BuildItemID, itor.Level);
                        itor.State = BuildingState.NORMAL;
                        NetBuild.instance.BuildingFinish(itor.BuildID, tuDoneTime);
                    }
                    else
                    {
                        GamePushList.Add(new PUSH_DATA(PUSH_TYPE.BuildUpgradeFinish_Type, itor.BuildID, (int)(tuDoneTime - GameTimeManager.instance.Local_Time).TotalSeconds, itor.Level + 1, LanguageConfig.GetText(BuildingConfig.GetBuildingInfo(itor.BuildItemID).Name)));
                        RemainQueues--;
                        Debug.Log("RemainQueues--=" + RemainQueues);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Wall建筑数据处理
    /// A wall in construction or upgrade holds a builder until the wall itself ends it (BuildingWall).
    /// </summary>
    private void WallBuildDataProcessing()
    {
        foreach (CntUserBuildInfo itor in GetWallBuildList())
        {
            if (itor.State == BuildingState.CONSTRUCTION || itor.State == BuildingState.UPGRADING)
            {
                RemainQueues--;
            }
        }
    }

    /// <summary>
    /// Decorate数据处理
    /// 装饰物同样无队列属性但为了以后考虑增加位置不应删除
    /// </summary>
    private void DecorateBuildDataProcessing()
    {
    }

    /// <summary>
    /// A guild hall in construction holds a builder until the hall itself ends it (BuildingGuild).
    /// </summary>
    private void GuildBuildDataProcessing()
    {
        foreach (CntUserBuildInfo itor in PlayerBuildInfoDict.Values)
        {
            if (itor.State == BuildingState.CONSTRUCTION && BuildingConfig.GetBuildingInfo(itor.BuildItemID).BuildingClass == BUILDING_TYPE.Guild)
            {
                RemainQueues--;
            }
        }
    }

    private void DebrisDataProcessing()
    {
        Dictionary<int, CntUserDebrisInfo>.Enumerator rator = PlayerDebrisInfoDict.GetEnumerator();
        //杂物移除显示
        List<int> RemoveKeys = new List<int>();
        while (rator.MoveNext())
        {
            CntUserDebrisInfo dInfo = rator.Current.Value;
            if (dInfo.State == DebrisState.FINISH_REMOVING)
            {
                BuildingConfig.BuildingInfo binfo = BuildingConfig.GetBuildingInfo(dInfo.DebrisItemID);
                DateTime removeFinishTime = dInfo.CleanStartTime.AddSeconds(binfo.Time);
                if (GameTimeManager.instance.Local_Time >= removeFinishTime)
                {
                    RemoveKeys.Add(dInfo.DebrisID);
					UIMain.instance.DebrisClearEnd(LanguageConfig.GetText(binfo.Name));
                    NetBuild.instance.DebrisClearFinish(dInfo.DebrisID, removeFinishTime);
                }
                else
                {
                    RemainQueues--;
                }
                Debug.Log("RemainQueues--=" + RemainQueues);
            }
        }
        foreach (int key in RemoveKeys)
        {
            PlayerDebrisInfoDict.Remove(key);
        }
    }
    /// <summary>
    /// 军队数据更新
    /// </summary>
    private void TroopDataProcessing()
    {
        bool researchfinish = false;
        CntUserBuildInfo bInfo = GetResearchBuildInfo();
        if (bInfo != null && bInfo.State == BuildingState.NORMAL)
        {
            researchfinish = true;
        }
        People = 0;
        Dictionary<int, CntUserTroopInfo>.Enumerator rator = BuildTroopInfoDict.GetEnumerator();
        while (rator.MoveNext())
        {
            CntUserTroopInfo info = rator.Current.Value;
            TroopDescribeInfo dInfo = TroopDescribeConfig.GetInfo(info.TroopItemID);
            People += info.Num * dInfo.Population;
            if (researchfinish && info.State != UpgradingState.NORMAL)
            {
                if (info.State == UpgradingState.RESEARCH)
                {
                    info.UpdStartTime = info.UpdStartTime.AddSeconds(BuildingLevelConfig.Military_GetDictInfo(bInfo.BuildItemID, (byte)(bInfo.Level - 1)).Time);
                }
                int time = TroopBattleAttributeConfig.GetInfo(info.TroopItemID, info.Level).UPTime;
                DateTime doneTime = info.UpdStartTime.AddSeconds(time);
                if (doneTime <= GameTimeManager.instance.Local_Time)
                {
                    info.State = UpgradingState.NORMAL;
                    info.Level++;
                    NetTroop.instance.TroopUpgradeFinish(info.TroopItemID, doneTime);
                }
                else
                {
                    GamePushList.Add(new PUSH_DATA(PUSH_TYPE.SoilderUpgradeFinish_Type, 0, (int)(doneTime - GameTimeManager.instance.Local_Time).TotalSeconds, info.Level + 1, LanguageConfig.GetText(dInfo.Name)));
                }
                researchfinish = false;
            }
        }
    }

    /// <summary>
    /// 魔能数据更新
    /// </summary>
    private void MagicDataProcessing()
    {
        bool researchfinish = false;
        CntUserBuildInfo bInfo = GetResearchBuildInfo();
        if (bInfo != null && bInfo.State == BuildingState.NORMAL)
        {
            researchfinish = true;
        }
        Magics = 0;
        Dictionary<int, CntUserMagicInfo>.Enumerator rator = BuildMagicInfoDict.GetEnumerator();
        while (rator.MoveNext())
        {
            CntUserMagicInfo info = rator.Current.Value;
            MagicDescribeInfo dInfo = MagicInfoConfig.GetDesInfo(info.MagicItemID);
            Magics += info.Num * dInfo.Population;
            if (researchfinish && info.State != UpgradingState.NORMAL)
            {
                if (info.State == UpgradingState.RESEARCH)
                {
                    info.UpdStartTime = info.UpdStartTime.AddSeconds(BuildingLevelConfig.Military_GetDictInfo(bInfo.BuildItemID, (byte)(bInfo.Level - 1)).Time);
                }
                int time = MagicInfoConfig.GetAttInfo(info.MagicItemID, info.Level).UPTime;
                DateTime doneTime = info.UpdStartTime.AddSeconds(time);
                if (doneTime <= GameTimeManager.instance.Local_Time)
                {
                    info.State = UpgradingState.NORMAL;
                    info.Level++;
                    NetMagic.instance.MagicUpgradeFinish(info.MagicItemID, doneTime);
                }
                else
                {
                    GamePushList.Add(new PUSH_DATA(PUSH_TYPE.MagicUpgradeFinish_Type, 0, (int)(doneTime - GameTimeManager.instance.Local_Time).TotalSeconds, info.Level + 1, LanguageConfig.GetText(dInfo.Name)));
                }
                researchfinish = false;
            }
        }
    }

    /// <summary>
    /// train队列更新
    /// </summary>
    private void TrainDataProcessing()
    {
        List<TrainDPInfo> dpInfoList = new List<TrainDPInfo>();
        foreach (CntUserTrainBuildInfo itor in BuildTrainInfoDict.Values)
        {
            if (PlayerBuildInfoDict[itor.BuildID].State == BuildingState.NORMAL
                && itor.TrainInfoList.Count > 0)
            {
                TrainDPInfo dpInfo = new TrainDPInfo();
                dpInfo.tbi = itor;
                CntUserTrainInfo tInfo = itor.TrainInfoList[0];
                dpInfo.curCreateTime = TroopBattleAttributeConfig.GetInfo(tInfo.TroopItemID, BuildTroopInfoDict[tInfo.TroopItemID].Level).CreateTime;
                dpInfo.curNeedPeople = TroopDescribeConfig.GetInfo(tInfo.TroopItemID).Population;
                dpInfo.curFinishTime = itor.TrnStartTime.AddSeconds(dpInfo.curCreateTime);
                dpInfo.FinishNum = 0;
                dpInfo.LastFinishTime = dpInfo.curFinishTime;
                if (itor.State == 2)
                {
                    CntUserBuildInfo buildInfo = PlayerBuildInfoDict[itor.BuildID];
                    dpInfo.curFinishTime = dpInfo.curFinishTime.AddSeconds(BuildingLevelConfig.Military_GetDictInfo(buildInfo.BuildItemID, (byte)(buildInfo.Level - 1)).Time);
                }
                dpInfoList.Add(dpInfo);
            }
        }
        if (dpInfoList.Count > 0)
        {
            DateTime limitTime = GameTimeManager.instance.Local_Time.AddDays(1);
            int i = GetLatestFinishTime(dpInfoList);
            TrainDPInfo first = dpInfoList[i];
            while (first.curFinishTime <= GameTimeManager.instance.Local_Time)
            {
                if (first.curNeedPeople + People <= Max_People)
                {
                    first.tbi.TrainInfoList[0].Num--;
                    first.FinishNum++;
                    first.LastFinishTime = first.curFinishTime;
                    first.tbi.TrnStartTime = first.LastFinishTime;
                    People = People + first.curNeedPeople;
                    if (first.tbi.TrainInfoList[0].Num == 0)
                    {
                        TaskManager.instance.ReflashTask(EnumTaskCondType.ETCT_TroopOutput, first.tbi.TrainInfoList[0].TroopItemID, first.FinishNum);
                        BuildTroopInfoDict[first.tbi.TrainInfoList[0].TroopItemID].Num += first.FinishNum;
                        NetTroop.instance.TroopTrainFinish(first.tbi.BuildID, first.tbi.TrainInfoList[0].TroopItemID, first.FinishNum, first.LastFinishTime);
                        first.tbi.TrainInfoList.RemoveAt(0);
                        if (first.tbi.TrainInfoList.Count > 0)
                        {
                            CntUserTrainInfo tInfo = first.tbi.TrainInfoList[0];
                            first.curCreateTime = TroopBattleAttributeConfig.GetInfo(tInfo.TroopItemID, BuildTroopInfoDict[tInfo.TroopItemID].Level).CreateTime;
                            first.curNeedPeople = TroopDescribeConfig.GetInfo(tInfo.TroopItemID).Population;
                            first.curFinishTime = first.curFinishTime.AddSeconds(first.curCreateTime);
                        }
                        else
                        {
                            first.curFinishTime = limitTime;
                        }
                        first.FinishNum = 0;
                    }
                    else
                    {
                        first.curFinishTime = first.curFinishTime.AddSeconds(first.curCreateTime);
                    }
                }
                else
                {
                    first.curFinishTime = limitTime;
                    if (first.FinishNum > 0)
                    {
                        TaskManager.instance.ReflashTask(EnumTaskCondType.ETCT_TroopOutput, first.tbi.TrainInfoList[0].TroopItemID, first.FinishNum);
                        BuildTroopInfoDict[first.tbi.TrainInfoList[0].TroopItemID].Num += first.FinishNum;
                        NetTroop.instance.TroopTrainFinish(first.tbi.BuildID, first.tbi.TrainInfoList[0].TroopItemID, first.FinishNum, first.LastFinishTime);
                        first.FinishNum = 0;
                    }
                }
                i = GetLatestFinishTime(dpInfoList);
                first = dpInfoList[i];
            }
            for (int j = 0; j < dpInfoList.Count; ++j)
            {
                if (dpInfoList[j].FinishNum > 0)
                {
                    TaskManager.instance.ReflashTask(EnumTaskCondType.ETCT_TroopOutput, dpInfoList[j].tbi.TrainInfoList[0].TroopItemID, dpInfoList[j].FinishNum);
                    BuildTroopInfoDict[dpInfoList[j].tbi.TrainInfoList[0].TroopItemID].Num += dpInfoList[j].FinishNum;
                    NetTroop.instance.TroopTrainFinish(dpInfoList[j].tbi.BuildID, dpInfoList[j].tbi.TrainInfoList[0].TroopItemID, dpInfoList[j].FinishNum, dpInfoList[j].LastFinishTime);
                    dpInfoList[j].FinishNum = 0;
                }
            }
        }
        PredictPeople = People;
        foreach (CntUserTrainBuildInfo itor in BuildTrainInfoDict.Values)
        {
            foreach (CntUserTrainInfo tinfo in itor.TrainInfoList)
            {
                PredictPeople += TroopDescribeConfig.GetInfo(tinfo.TroopItemID).Population * tinfo.Num;
            }
        }
    }

    /// <summary>
    /// Practice队列更新
    /// </summary>
    private void PracticeDataProcessing()
    {
        List<PracticeDPInfo> dpInfoList = new List<PracticeDPInfo>();
        foreach (CntUserPracticeBuildInfo itor in BuildPracticeInfoDict.Values)
        {
            if (PlayerBuildInfoDict[itor.BuildID].State == BuildingState.NORMAL
                && itor.PracticeInfoList.Count > 0)
            {
                PracticeDPInfo dpInfo = new PracticeDPInfo();
                dpInfo.pbi = itor;
                CntUserPracticeInfo tInfo = itor.PracticeInfoList[0];
                dpInfo.curCreateTime = MagicInfoConfig.GetAttInfo(tInfo.MagicItemID, BuildMagicInfoDict[tInfo.MagicItemID].Level).CreateTime;
                dpInfo.curNeedMagics = MagicInfoConfig.GetDesInfo(tInfo.MagicItemID).Population;
                dpInfo.curFinishTime = itor.TrnStartTime.AddSeconds(dpInfo.curCreateTime);
                dpInfo.FinishNum = 0;
                dpInfo.LastFinishTime = dpInfo.curFinishTime;
                if (itor.State == 2)
                {
                    CntUserBuildInfo buildInfo = PlayerBuildInfoDict[itor.BuildID];
                    dpInfo.curFinishTime = dpInfo.curFinishTime.AddSeconds(BuildingLevelConfig.Military_GetDictInfo(buildInfo.BuildItemID, (byte)(buildInfo.Level - 1)).Time);
                }
                dpInfoList.Add(dpInfo);
            }
        }
        if (dpInfoList.Count > 0)
        {
            DateTime limitTime = GameTimeManager.instance.Local_Time.AddDays(1);
            int i = GetLatestFinishTime(dpInfoList);
            PracticeDPInfo first = dpInfoList[i];
            while (first.curFinishTime <= GameTimeManager.instance.Local_Time)
            {
                if (first.curNeedMagics + Magics <= Max_Magics)
                {
                    first.pbi.PracticeInfoList[0].Num--;
                    first.FinishNum++;
                    first.LastFinishTime = first.curFinishTime;
                    first.pbi.TrnStartTime = first.LastFinishTime;
                    Magics = Magics + first.curNeedMagics;
                    if (first.pbi.PracticeInfoList[0].Num == 0)
                    {
                        BuildMagicInfoDict[first.pbi.PracticeInfoList[0].MagicItemID].Num += first.FinishNum;
                        NetMagic.instance.MagicPracticeFinish(first.pbi.BuildID, first.pbi.PracticeInfoList[0].MagicItemID, first.FinishNum, first.LastFinishTime);
                        first.pbi.PracticeInfoList.RemoveAt(0);
                        if (first.pbi.PracticeInfoList.Count > 0)
                        {
                            CntUserPracticeInfo tInfo = first.pbi.PracticeInfoList[0];
                            first.curCreateTime = MagicInfoConfig.GetAttInfo(tInfo.MagicItemID, BuildMagicInfoDict[tInfo.MagicItemID].Level).CreateTime;
                            first.curNeedMagics = MagicInfoConfig.GetDesInfo(tInfo.MagicItemID).Population;
                            first.curFinishTime = first.curFinishTime.AddSeconds(first.curCreateTime);
                        }
                        else
                        {
                            first.curFinishTime = limitTime;
                        }
                        first.FinishNum = 0;
                    }
                    else
                    {
                        first.curFinishTime = first.curFinishTime.AddSeconds(first.curCreateTime);
                    }
                }
                else
                {
                    first.curFinishTime = limitTime;
                    if (first.FinishNum > 0)
                    {
                        BuildMagicInfoDict[first.pbi.PracticeInfoList[0].MagicItemID].Num += first.FinishNum;
                        NetMagic.instance.MagicPracticeFinish(first.pbi.BuildID, first.pbi.PracticeInfoList[0].MagicItemID, first.FinishNum, first.LastFinishTime);
                        first.FinishNum = 0;
                    }
                }
                i = GetLatestFinishTime(dpInfoList);
                first = dpInfoList[i];
            }
            for (int j = 0; j < dpInfoList.Count; ++j)
            {
                if (dpInfoList[j].FinishNum > 0)
                {
                    BuildMagicInfoDict[dpInfoList[j].pbi.PracticeInfoList[0].MagicItemID].Num += dpInfoList[j].FinishNum;
                    NetMagic.instance.MagicPracticeFinish(dpInfoList[j].pbi.BuildID, dpInfoList[j].pbi.PracticeInfoList[0].MagicItemID, dpInfoList[j].FinishNum, dpInfoList[j].LastFinishTime);
                    dpInfoList[j].FinishNum = 0;
                }
            }
        }
    }

    private int GetLatestFinishTime(List<TrainDPInfo> list)
    {
        int finalIndex = 0;
        for (int i = 1; i < list.Count; ++i)
        {
            if (list[i].curFinishTime < list[finalIndex].curFinishTime)
            {
                finalIndex = i;
            }
        }
        return finalIndex;
    }

    private int GetLatestFinishTime(List<PracticeDPInfo> list)
    {
        int finalIndex = 0;
        for (int i = 1; i < list.Count; ++i)
        {
            if (list[i].curFinishTime < list[finalIndex].curFinishTime)
            {
                finalIndex = i;
            }
        }
        return finalIndex;
    }

    /// <summary>
    /// 推送数据更新
    /// </summary>
    private void PushDataProcessing()
    {
        SceneMain.CancelAllPush();
        foreach (PUSH_DATA itor in GamePushList)
        {
            SceneMain.CreatePush(itor.Type, itor.Unique, itor.Sec, itor.Level, itor.Name);
        }
    }

    /// <summary>
    /// 构建矿列状态重新刷新
    /// </summary>
    public void ReCalculateTrain()
    {
        foreach (CntUserTrainBuildInfo itor in BuildTrainInfoDict.Values)
        {
            if (itor.State == BuildingState.NORMAL
                && itor.TrainInfoList.Count > 0)
            {
                CntUserTrainInfo tInfo = itor.TrainInfoList[0];
                TroopDescribeInfo dInfo = TroopDescribeConfig.GetInfo(tInfo.TroopItemID);
                if (dInfo.Population + People > Max_People)
                {
                    TroopBattleInfo tbInfo = TroopBattleAttributeConfig.GetInfo(tInfo.TroopItemID, BuildTroopInfoDict[tInfo.TroopItemID].Level);
                    if (itor.TrnStartTime.AddSeconds(tbInfo.CreateTime) <= GameTimeManager.instance.Local_Time)
                    {
                        itor.TrnStartTime = GameTimeManager.instance.Local_Time.AddSeconds(-tbInfo.CreateTime);
                        NetTroop.instance.TroopTrainUpdate(itor.BuildID, tInfo.TroopItemID, itor.TrnStartTime);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 构建魔能队列状态重新刷新
    /// </summary>
    public void ReCalculatePratice()
    {
        foreach (CntUserPracticeBuildInfo itor in BuildPracticeInfoDict.Values)
        {
            if (itor.State == BuildingState.NORMAL
                && itor.PracticeInfoList.Count > 0)
            {
                CntUserPracticeInfo tInfo = itor.PracticeInfoList[0];
                MagicDescribeInfo dInfo = MagicInfoConfig.GetDesInfo(tInfo.MagicItemID);
                if (dInfo.Population + Magics > Max_Magics)
                {
                    MagicAttributeInfo tbInfo = MagicInfoConfig.GetAttInfo(tInfo.MagicItemID, BuildMagicInfoDict[tInfo.MagicItemID].Level);
                    if (itor.TrnStartTime.AddSeconds(tbInfo.CreateTime) <= GameTimeManager.instance.Local_Time)
                    {
                        itor.TrnStartTime = GameTimeManager.instance.Local_Time.AddSeconds(-tbInfo.CreateTime);
                        NetMagic.instance.MagicPracticeUpdate(itor.BuildID, tInfo.MagicItemID, itor.TrnStartTime);
                    }
                }
            }
        }
    }

    #region 敌人改换数据
    /// <summary>
    /// 敌人建筑数据Key编号 Value建筑数据
    /// </summary>
    public Dictionary<int, CntUserBuildInfo> EnemyBuildInfoDict;
    /// <summary>
    /// 敌人房子的信息
    /// </summary>
    CntUserBuildInfo EnemyHouseBuildInfo;
    /// <summary>
    /// 敌人用户信息
    /// </summary>
    public PtCntUserRoleInfo EnemyUserRoleInfo;
    public void Receive_EnemyUserInfo(PtCntUserBuildList buildlist)
    {
        EnemyBuildInfoDict = new Dictionary<int, CntUserBuildInfo>();
        for (int i = 0; i < buildlist.Count; ++i)
        {
            PtCntUserBuildInfo term = (PtCntUserBuildInfo)buildlist[i];
            CntUserBuildInfo tmpInfo = DataConvert.PtCntUserBuildInfo2C(ref term);
            if (tmpInfo.BuildItemID == 1)
            {
                EnemyHouseBuildInfo = tmpInfo;
            }
            EnemyBuildInfoDict.Add(tmpInfo.BuildID, tmpInfo);
        }
    }
    
    public List<CntUserBeastInfo> EnemyBeastList;
    public void Receive_EnemyBeastInfo(PtCntUserBeastList beastlist)
    {
        EnemyBeastList = DataConvert.PtCntBeastInfoList2C(ref beastlist);
    }

    /// <summary>
    /// KEY为杂物类型
    /// </summary>
    public Dictionary<int, CntUserDebrisInfo> EnemyDebrisInfoDict;
    public void Receive_EnemyDebrisInfo(PtCntUserDebrisList debrislist)
    {
        EnemyDebrisInfoDict = new Dictionary<int, CntUserDebrisInfo>();
        for (int i = 0; i < debrislist.Count; ++i)
        {
            PtCntUserDebrisInfo term = (PtCntUserDebrisInfo)debrislist[i];
            CntUserDebrisInfo com = DataConvert.PtCntUserDebrisInfo2C(term);
            if (com.PosX == 0 || com.PosY == 0)
            {
                continue;
            }
            EnemyDebrisInfoDict.Add(com.DebrisID, com);
        }
    }
    //基于主角信息计算的敌人数据
    public int RobEnemyPercent;
    public int TotalEnemyGold;
    public int TotalEnemyCrystal;
    public int TotalEnemyMarrow;
    public int CHomeGoldCapacity;
    public int CHomeCrystalCapacity;
    public int TotalEnemyHonourBuild;
    public int EnemyWinHonor;
    public int EnemyDefeatHonor;
    public List<int> EnemyHonourBuildList;
    public List<CIntPair> EnemyGoldStore;
    public List<CIntPair> EnemyCrystalStore;
    public List<CIntPair> EnemyMarrowStore;
    public void EnemyDataProcessing()
    {
        int self = GetHouseBuildInfo().Level;
        int target = GetEnemyHouseBuildInfo().Level;
        EnemyWinHonor = fa_x1 - ((self - target) * fa_a1 + (PlayerLevel - EnemyUserRoleInfo.Level) * fa_b1) / fa_c1;
        EnemyDefeatHonor = ((EnemyUserRoleInfo.Level - PlayerLevel) * fa_a2 + (target - self) * fa_b2) / fa_c2 - fa_x2;
        CalculateHonor(ref EnemyWinHonor, ref EnemyDefeatHonor, Honor - EnemyUserRoleInfo.Honor);
        //掠夺资源比例
        int dLevel = self - target;
        if (dLevel >= 4)
        {
            RobEnemyPercent = 5;
        }
        else if (dLevel == 3)
        {
            RobEnemyPercent = 25;
        }
        else if (dLevel == 2)
        {
            RobEnemyPercent = 50;
        }
        else if (dLevel == 1)
        {
            RobEnemyPercent = 90;
        }
        else if (dLevel == 0)
        {
            RobEnemyPercent = 100;
        }
        else if (dLevel == -1)
        {
            RobEnemyPercent = 110;
        }
        else if (dLevel == -2)
        {
            RobEnemyPercent = 150;
        }
        else if (dLevel <= -3)
        {
            RobEnemyPercent = 200;
        }
        //根据掠夺资源比例计算当前用户可掠夺敌兵仓库容量
        //敌人房子的信息
        EnemyGoldStore = new List<CIntPair>();
        EnemyCrystalStore = new List<CIntPair>();
        EnemyMarrowStore = new List<CIntPair>();
        EnemyHonourBuildList = new List<int>();
        TotalEnemyHonourBuild = 0;
        TotalEnemyGold = 0;
        TotalEnemyCrystal = 0;
        TotalEnemyMarrow = 0;
        Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@EnemyUserRoleInfo.Gold=" + EnemyUserRoleInfo.Gold);
        Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@EnemyUserRoleInfo.Crystal=" + EnemyUserRoleInfo.Crystal);
        Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@EnemyUserRoleInfo.Marrow=" + EnemyUserRoleInfo.Marrow);
        int tmpGoldCapacity = 0;
        int tmpCrystalCapacity = 0;
        int tmpMarrowCapacity = 0;
        Dictionary<int, CntUserBuildInfo>.Enumerator rator = EnemyBuildInfoDict.GetEnumerator();
        while (rator.MoveNext())
        {
            CntUserBuildInfo itor = rator.Current.Value;
            BUILDING_TYPE tmpType = BuildingConfig.GetBuildingInfo(itor.BuildItemID).BuildingClass;
            if (tmpType != BUILDING_TYPE.Wall && tmpType != BUILDING_TYPE.Debris 
                && tmpType != BUILDING_TYPE.Decorate && tmpType != BUILDING_TYPE.Mine)//计算重大建筑数量
            {
                TotalEnemyHonourBuild++;
                EnemyHonourBuildList.Add(itor.BuildID);
            }
            switch (itor.BuildItemID)//计算房子数量
            {
                case 2:
                    itor.RescStoreNum = itor.RescStoreNum * RobEnemyPercent / 200;//髓石产出容量只有一半
                    TotalEnemyGold += itor.RescStoreNum;
                    break;
                case 3:
                    itor.RescStoreNum = itor.RescStoreNum * RobEnemyPercent / 200;//髓石产出容量只有一半
                    TotalEnemyCrystal += itor.RescStoreNum;
                    break;
                case 1:
                    BuildingLevelConfig.SourceLevelInfo tmpHInfo = BuildingLevelConfig.Source_GetDictInfo(1, itor.Level);
                    CHomeGoldCapacity = Mathf.Min(EnemyUserRoleInfo.Gold, tmpHInfo.Capacity);
                    CHomeCrystalCapacity = Mathf.Min(EnemyUserRoleInfo.Crystal, tmpHInfo.Capacity);
                    TotalEnemyGold += CHomeGoldCapacity;
                    TotalEnemyCrystal += CHomeCrystalCapacity;
                    Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@CHomeGoldCapacity=" + CHomeGoldCapacity);
		            break;
                case 4:
                    BuildingLevelConfig.SourceLevelInfo tmpGInfo = BuildingLevelConfig.Source_GetDictInfo(4, itor.Level);
                    CIntPair goldTmpPair = new CIntPair();
                    goldTmpPair.x = itor.BuildID;
                    goldTmpPair.y = tmpGInfo.Capacity;
                    tmpGoldCapacity += tmpGInfo.Capacity;
                    EnemyGoldStore.Add(goldTmpPair);
                    break;
                case 5:
                    BuildingLevelConfig.SourceLevelInfo tmpCInfo = BuildingLevelConfig.Source_GetDictInfo(5, itor.Level);
                    CIntPair crystalTmpPair = new CIntPair();
                    crystalTmpPair.x = itor.BuildID;
                    crystalTmpPair.y = tmpCInfo.Capacity;
                    tmpCrystalCapacity += tmpCInfo.Capacity;
                    EnemyCrystalStore.Add(crystalTmpPair);
                    break;
                case 46:
                    BuildingLevelConfig.SourceLevelInfo tmpMInfo = BuildingLevelConfig.Source_GetDictInfo(46, itor.Level);
                    CIntPair marrowTmpPair = new CIntPair();
                    marrowTmpPair.x = itor.BuildID;
                    marrowTmpPair.y = tmpMInfo.Capacity;
                    tmpMarrowCapacity += tmpMInfo.Capacity;
                    EnemyMarrowStore.Add(marrowTmpPair);
                    break;
                default:
                    break;
            }
        }
        int useGoldCapacity = EnemyUserRoleInfo.Gold - CHomeGoldCapacity;
        int useCrystalCapacity = EnemyUserRoleInfo.Crystal - CHomeCrystalCapacity;
        int useMarrowCapacity = EnemyUserRoleInfo.Marrow;
        useGoldCapacity = Mathf.Min(Mathf.Min(useGoldCapacity / 5, 200000) * RobEnemyPercent / 100, useGoldCapacity);
        useCrystalCapacity = Mathf.Min(Mathf.Min(useCrystalCapacity / 5, 200000) * RobEnemyPercent / 100, useCrystalCapacity);
        useMarrowCapacity = useMarrowCapacity / 10;//最大敌兵数量不应大于当前拥有数量
        //门仓库的储存量
        float tmpScale = 0.0f;
        int count = EnemyGoldStore.Count;
        tmpScale = 1.0f * useGoldCapacity / tmpGoldCapacity;
        for (int i = 0; i < count; ++i)
        {
            EnemyGoldStore[i].y = (int)(1.0f * EnemyGoldStore[i].y * tmpScale);
            TotalEnemyGold += EnemyGoldStore[i].y;
        }
        count = EnemyCrystalStore.Count;
        tmpScale = 1.0f * useCrystalCapacity / tmpCrystalCapacity;
        for (int i = 0; i < count; ++i)
        {
            EnemyCrystalStore[i].y = (int)(1.0f * EnemyCrystalStore[i].y * tmpScale);
            TotalEnemyCrystal += EnemyCrystalStore[i].y;
        }
        count = EnemyMarrowStore.Count;
        tmpScale = 1.0f * useMarrowCapacity / tmpMarrowCapacity;
        for (int i = 0; i < count; ++i)
        {
            EnemyMarrowStore[i].y = (int)(1.0f * EnemyMarrowStore[i].y * tmpScale);
            TotalEnemyMarrow += EnemyMarrowStore[i].y;
        }
    }

    public static int EnemySortBuildByCapacity(CIntPair a, CIntPair b)
    {
        return a.y - b.y;
    }

    /// <summary>
    /// 根据荣誉调整掠夺和失败所得荣誉基数计算
    /// </summary>
    /// <param name="WinHonor">掠夺所得荣誉</param>
    /// <param name="DefeatHonor">掠夺失败所得荣誉</param>
    /// <param name="honorDiff">主角与敌人的荣誉之差</param>
    private static void CalculateHonor(ref int WinHonor, ref int DefeatHonor,int honorDiff)
    {
        float tmp;
        if (honorDiff >= 600)
        {
            tmp = 0.1f;
            tmp = tmp * WinHonor;
            WinHonor =(int)tmp;
            DefeatHonor = DefeatHonor * 3;
        }
        else if (honorDiff >= 400)
        {
            tmp = 0.25f;
            tmp = tmp * WinHonor;
            WinHonor = (int)tmp;
            DefeatHonor = DefeatHonor * 2;
        }
        else if (honorDiff >= 200)
        {
            tmp = 0.5f;
            tmp = tmp * WinHonor;
            WinHonor = (int)tmp;
            tmp = 1.5f;
            tmp = tmp * DefeatHonor;
            DefeatHonor =(int)tmp;
        }
        else if (honorDiff <= -600)
        {
            WinHonor = WinHonor * 3;
            tmp = 0.1f;
            tmp = tmp * DefeatHonor;
            DefeatHonor = (int)tmp;
        }
        else if (honorDiff <= -400)
        {
            WinHonor = WinHonor * 2;
            tmp = 0.25f;
            tmp = tmp * DefeatHonor;
            DefeatHonor = (int)tmp;
        }
        else if (honorDiff <= -200)
        {
            tmp = 1.5f;
            tmp = tmp * WinHonor;
            WinHonor = (int)tmp;
            tmp = 0.5f;
            tmp = tmp * DefeatHonor;
            DefeatHonor = (int)tmp;
        }
    }
    public CntUserBuildInfo GetEnemyHouseBuildInfo()
    {
        return EnemyHouseBuildInfo;
    }
    #endregion

    #region 推图改写数据
    /// <summary>
    /// Key编号:Value建筑数据
    /// </summary>
    Dictionary<int, CntUserBuildInfo> m_TuituBuildInfoDict;
    /// <summary>
    /// Key杂物ID: Value杂物数据
    /// </summary>
    Dictionary<int, CntUserDebrisInfo> m_TuituDebrisInfoDict;
    /// <summary>
    /// 基于CHome基数计算出来的当前战斗敌人可以容纳的各类资源
    /// 一建筑一条数据
    /// 项数x:建筑编号
    /// y:资源大小
    /// </summary>
    public List<CIntPair> mTuituGoldStore;
    public List<CIntPair> TuituGoldStore { get { return mTuituGoldStore; } }
    public List<CIntPair> mTuituCrystalStore;
    public List<CIntPair> TuituCrystalStore { get { return mTuituCrystalStore; } }
    public List<CIntPair> mTuituMarrowStore;
    public List<CIntPair> TuituMarrowStore { get { return mTuituMarrowStore; } }
    /// <summary>
    /// 关卡中的房子的信息
    /// </summary>
    CntUserBuildInfo mTuituHouseBuildInfo;
    public CntUserBuildInfo GetTuituHouseBuildInfo()
    {
        return mTuituHouseBuildInfo;
    }
    /// <summary>
    /// 敌人房子是否被摧毁
    /// </summary>
    byte m_isHouseDestroy;

    public byte isHouseDestory
    {
        get { return m_isHouseDestroy; }
        set { m_isHouseDestroy = value; }
    }
    /// <summary>
    /// 出现的魔神信息
    /// </summary>
    CntUserBeastInfo mTuituAppearBeast;

    public CntUserBeastInfo TuituAppearBeast
    {
        get { return mTuituAppearBeast; }
        set { mTuituAppearBeast = value; }
    }

    public Dictionary<int, CntUserBuildInfo> TuituBuildInfoDict { get { return m_TuituBuildInfoDict; } }
    public Dictionary<int, CntUserDebrisInfo> TuituDebrisInfoDict { get { return m_TuituDebrisInfoDict; } }
    List<int> mTuituHonourBuildList;
    public List<int> StageHonourBuildList { get { return mTuituHonourBuildList; } }
    public int TotalTuituGold { get { return mTotalTuituGold; } set { mTotalTuituGold = value; } }
    public int TotalTuituCrystal { get { return mTotalTuituCrystal; } set { mTotalTuituCrystal = value; } }
    public int TotalTuituMonster { get { return mTotalTuituMonster; } set { mTotalTuituMonster = value; } }
    public int TotalTuituMarrow { get { return mTotalTuituMarrow; } set { mTotalTuituMarrow = value; } }
    /// <summary>
    /// 记录推图数据
    /// 因为需要进入不同路线进行连续打图判断通过地块决定图号
    /// </summary>
    int mTuituID;
    public int TuituID { get { return mTuituID; } set { mTuituID = value; } }
    /// <summary>
    /// 记录当前地块编号
    /// </summary>
    int mPointID;
    public int PointID { get { return mPointID; } set { mPointID = value; } }
    /// <summary>
    /// 最大重大建筑的数量
    /// </summary>
    int mTotalTuituHonourBuild;
    int mTotalTuituGold;
    int mTotalTuituCrystal;
    int mTotalTuituMarrow;
    int mTotalTuituMonster;

    public void AddTotalStageGold(int gold)
    {
        mTotalTuituGold += gold;
    }

    public void AddTotalStageCrystal(int crystal)
    {
        mTotalTuituCrystal += crystal;
    }

    public void AddTotalStageMarrow(int marrow)
    {
        mTotalTuituMarrow += marrow;
    }
    /// <summary>
    /// 如果TAB键是显示剩余重大建筑数量
    /// 如果TAB键是显示重大建筑百分比则将获取以下方法执行获取百分比的值intResult
    /// </summary>
    /// <returns>重大建筑百分比</returns>
    public byte GetTuituPercentage()
    {
        if (mTuituHonourBuildList == null)
        {
            return 0;
        }
        return (byte)((mTotalTuituHonourBuild - (mTuituHonourBuildList.Count + mTotalTuituMonster)) * 100 / mTotalTuituHonourBuild);
    }
    public int GetWarPercentage()
    {
        if (EnemyHonourBuildList == null)
        {
            return 0;
        }
        return (TotalEnemyHonourBuild - EnemyHonourBuildList.Count) * 100 / TotalEnemyHonourBuild;
    }
    /// <summary>
    /// 战斗数据初始化(本地数据处理)
    /// </summary>
    /// <param name="TuituBuildInfoDict">介绍地块上建筑的属性</param>
    /// <param name="TuituDebrisInfoDict">介绍地块上杂物的属性</param>
    public void Receive_TuituInfo(Dictionary<int, CntUserBuildInfo> TuituBuildInfoDict, Dictionary<int, CntUserDebrisInfo> TuituDebrisInfoDict)
    {
        m_isHouseDestroy = 0;
        m_TuituBuildInfoDict = TuituBuildInfoDict;
        m_TuituDebrisInfoDict = TuituDebrisInfoDict;
        Dictionary<int, CntUserBuildInfo>.Enumerator rator = m_TuituBuildInfoDict.GetEnumerator();
        while (rator.MoveNext())
        {
            CntUserBuildInfo info = rator.Current.Value;
            if (info.BuildItemID == 1)
            {
                mTuituHouseBuildInfo = info;
                break;
            }
        }
    }
    /// <summary>
    /// 推图数据处理
    /// </summary>
    /// <param name="mapid">地图编号</param>
    /// <param name="stageid">地块编号</param>
    public void TuituDataProcessing(int mapid, int stageid)
    {
        int self = GetHouseBuildInfo().Level;
        mTuituGoldStore = new List<CIntPair>();
        mTuituCrystalStore = new List<CIntPair>();
        mTuituMarrowStore = new List<CIntPair>();
        mTuituHonourBuildList = new List<int>();
        mTotalTuituHonourBuild = 0;
        TotalEnemyGold = 0;
        TotalEnemyCrystal = 0;
        TotalEnemyMarrow = 0;
        mTotalTuituMonster = 0;
        if (mTuituAppearBeast.BeastItemID != 0)
        {
            mTotalTuituMonster = 1;
            mTotalTuituHonourBuild++;
        }
        Dictionary<int, CntUserBuildInfo>.Enumerator rator = m_TuituBuildInfoDict.GetEnumerator();
        while (rator.MoveNext())
        {
            KeyValuePair<int, CntUserBuildInfo> itor = rator.Current;
            CntUserBuildInfo info = itor.Value;
            BUILDING_TYPE tmpType = BuildingConfig.GetBuildingInfo(info.BuildItemID).BuildingClass;
            if (tmpType != BUILDING_TYPE.Wall && tmpType != BUILDING_TYPE.Debris
                && tmpType != BUILDING_TYPE.Decorate && tmpType != BUILDING_TYPE.Mine)//计算重大建筑数量
            {
                mTotalTuituHonourBuild++;
                mTuituHonourBuildList.Add(info.BuildID);
            }
            switch (info.BuildItemID)//计算资源
            {
                case 1:
                    BuildingLevelConfig.SourceLevelInfo tmpHInfo = BuildingLevelConfig.Source_GetDictInfo(1, info.Level);
                    CIntPair tmpGPair = new CIntPair();
                    CIntPair tmpCPair = new CIntPair();
                    tmpCPair.x = tmpGPair.x = info.BuildID;//房子编号
                    tmpCPair.y = tmpGPair.y = tmpHInfo.Capacity;//房子容量
                    mTuituGoldStore.Add(tmpGPair);
                    mTuituCrystalStore.Add(tmpCPair);
                    break;
                case 4:
                    BuildingLevelConfig.SourceLevelInfo tmpGInfo = BuildingLevelConfig.Source_GetDictInfo(4, info.Level);
                    CIntPair tmpGoldT = new CIntPair();
                    tmpGoldT.x = info.BuildID;//建筑编号
                    tmpGoldT.y = tmpGInfo.Capacity;//存储容量
                    mTuituGoldStore.Add(tmpGoldT);
                    break;
                case 5:
                    BuildingLevelConfig.SourceLevelInfo tmpCInfo = BuildingLevelConfig.Source_GetDictInfo(5, info.Level);
                    CIntPair tmpCrystalT = new CIntPair();
                    tmpCrystalT.x = info.BuildID;//建筑编号
                    tmpCrystalT.y = tmpCInfo.Capacity;//存储容量
                    mTuituCrystalStore.Add(tmpCrystalT);
                    break;
                case 46:
                    BuildingLevelConfig.SourceLevelInfo tmpMInfo = BuildingLevelConfig.Source_GetDictInfo(46, info.Level);
                    CIntPair tmpMarrowT = new CIntPair();
                    tmpMarrowT.x = info.BuildID;//建筑编号
                    tmpMarrowT.y = tmpMInfo.Capacity;//存储容量
                    mTuituMarrowStore.Add(tmpMarrowT);
                    break;
                default:
                    break;
            }
        }
        //从小到大排序
        int useG = mTotalTuituGold;
        int useC = mTotalTuituCrystal;
        int useM = mTotalTuituMarrow;
        mTuituGoldStore.Sort(EnemySortBuildByCapacity);
        mTuituCrystalStore.Sort(EnemySortBuildByCapacity);
        mTuituMarrowStore.Sort(EnemySortBuildByCapacity);
        int count = mTuituGoldStore.Count;
        for (int i = 0; i < count; ++i)
        {
            int tmpIndex = useG / (count - i);
            if (tmpIndex > mTuituGoldStore[i].y)
            {
                useG = useG - mTuituGoldStore[i].y;
                continue;
            }
            else
            {
                mTuituGoldStore[i].y = tmpIndex;
                useG = useG - tmpIndex;
            }
        }
        
        count = mTuituCrystalStore.Count;
        for (int i = 0; i < count; ++i)
        {
            int tmpIndex = useC / (count - i);
            if (tmpIndex > mTuituCrystalStore[i].y)
            {
                useC = useC - mTuituCrystalStore[i].y;
                continue;
            }
            else
            {
                mTuituCrystalStore[i].y = tmpIndex;
                useC = useC - tmpIndex;
            }
        }
        count = mTuituMarrowStore.Count;
        for (int i = 0; i < count; ++i)
        {
            int tmpIndex = useM / (count - i);
            if (tmpIndex > mTuituMarrowStore[i].y)
            {
                useM = useM - mTuituMarrowStore[i].y;
                continue;
            }
            else
            {
                mTuituMarrowStore[i].y = tmpIndex;
                useM = useM - tmpIndex;
            }
        }
    }
    #endregion

    #region 仇恨改写数据
    /// <summary>
    /// Key建造ID
    /// 建筑信息数据
    /// </summary>
    public Dictionary<int, CntUserBuildInfo> PlayerDefBuildInfoDict;

    /// <summary>
    /// 杂物信息
    /// KEY为杂物类型
    /// </summary>
    public Dictionary<int, CntUserDebrisInfo> PlayerDefDebrisInfoDict;

    /// <summary>
    /// 士兵信息
    /// KEY为士兵类型
    /// </summary>
    public Dictionary<int, int> SiegeTroopInfoDict;

    public void Receive_PlayerDefInit()
    {
        PlayerDefBuildInfoDict = new Dictionary<int, CntUserBuildInfo>();
        SiegeTroopInfoDict = new Dictionary<int, int>();
        Dictionary<int, CntUserBuildInfo>.Enumerator rator_1 = PlayerBuildInfoDict.GetEnumerator();
        while (rator_1.MoveNext())
        {
            CntUserBuildInfo itor = rator_1.Current.Value;
            CntUserBuildInfo tmpInfo = new CntUserBuildInfo();
            tmpInfo.BuildID = itor.BuildID;
            tmpInfo.BuildItemID = itor.BuildItemID;
            tmpInfo.PosX = itor.PosX;
            tmpInfo.PosY = itor.PosY;
            tmpInfo.Level = itor.Level;
            tmpInfo.State = itor.State;
            tmpInfo.UpdStartTime = itor.UpdStartTime;
            tmpInfo.IsWreck = itor.IsWreck;
            tmpInfo.RescStoreNum = itor.RescStoreNum;
            tmpInfo.LastRescOutTime = itor.LastRescOutTime;
            tmpInfo.BuildID = itor.BuildID;
            PlayerDefBuildInfoDict.Add(tmpInfo.BuildID, tmpInfo);
        }
        PlayerDefDebrisInfoDict = new Dictionary<int, CntUserDebrisInfo>();
        Dictionary<int, CntUserDebrisInfo>.Enumerator rator_2 = PlayerDebrisInfoDict.GetEnumerator();
        while (rator_2.MoveNext())
        {
            CntUserDebrisInfo itor = rator_2.Current.Value;
            CntUserDebrisInfo tmpInfo = new CntUserDebrisInfo();
            tmpInfo.DebrisID = itor.DebrisID;
            tmpInfo.DebrisItemID = itor.DebrisItemID;
            tmpInfo.PosX = itor.PosX;
            tmpInfo.PosY = itor.PosY;
            tmpInfo.State = itor.State;
            tmpInfo.GenerateTime = itor.GenerateTime;
            tmpInfo.CleanStartTime = itor.CleanStartTime;
            PlayerDefDebrisInfoDict.Add(tmpInfo.DebrisID, tmpInfo);
        }
    }
    #endregion

    #region 访问他人改写数据
    //当前访问其他玩家数据
    public Dictionary<int, CntUserBuildInfo> VisitUserBuildInfoDict { get{ return m_VisitUserBuildInfoDict;}}
    Dictionary<int, CntUserBuildInfo> m_VisitUserBuildInfoDict;

    public Dictionary<int, CntUserDebrisInfo> VisitUserDebrisInfoDict { get{ return m_VisitUserDebrisInfoDict;}}
    Dictionary<int, CntUserDebrisInfo> m_VisitUserDebrisInfoDict;
    public PtCntUserRoleInfo VisitUserRoleInfo { get { return m_VisitUserRoleInfo; } }
    PtCntUserRoleInfo m_VisitUserRoleInfo;
    public List<CntUserBeastInfo> VistUserBeastInfo;
    CntUserBuildInfo m_VisitUserHouseBuildInfo;
    public void Receive_VisitInit()
    {
        m_VisitUserBuildInfoDict = new Dictionary<int, CntUserBuildInfo>();
        m_VisitUserDebrisInfoDict = new Dictionary<int, CntUserDebrisInfo>();
    }
    public void Receive_VisitUserRoleInfo(PtCntUserRoleInfo targetuserrole)
    {
        m_VisitUserRoleInfo = targetuserrole;
		VistUserBeastInfo = DataConvert.PtCntBeastInfoList2C(ref targetuserrole.BeastList);
    }
    public void Receive_VisitUserBuildInfo(PtCntUserBuildList buildlist)
    {
        for (int i = 0; i < buildlist.Count; ++i)
        {
            PtCntUserBuildInfo term = (PtCntUserBuildInfo)buildlist[i];
            CntUserBuildInfo tmpInfo = DataConvert.PtCntUserBuildInfo2C(ref term);
            if (tmpInfo.BuildItemID == 1)
            {
                m_VisitUserHouseBuildInfo = tmpInfo;
            }
            m_VisitUserBuildInfoDict.Add(tmpInfo.BuildID, tmpInfo);
        }
    }
    public void Receive_VisitUserDebrisInfo(PtCntUserDebrisList debrislist)
    {
        for (int i = 0; i < debrislist.Count; ++i)
        {
            PtCntUserDebrisInfo term = (PtCntUserDebrisInfo)debrislist[i];
            CntUserDebrisInfo com = DataConvert.PtCntUserDebrisInfo2C(term);
            if (com.PosX == 0 || com.PosY == 0)
            {
                continue;
            }
            m_VisitUserDebrisInfoDict.Add(com.DebrisID, com);
        }
    }
    public List<CntUserBuildInfo> GetVisitUserSourceBuildList() 
    {
        List<CntUserBuildInfo> tmpList = new List<CntUserBuildInfo>();
        foreach (CntUserBuildInfo itor in VisitUserBuildInfoDict.Values)
        {
            if (BuildingConfig.GetBuildingInfo(itor.BuildItemID).BuildingClass == BUILDING_TYPE.Source)
            {
                tmpList.Add(itor);
            }
        }
        return tmpList;
    }

    #endregion

    #region 排名

    List<CntUserRankInfo> m_rankList;

    public List<CntUserRankInfo> rankList
    {
        get { return m_rankList; }
    }

    List<CntUserRankInfo> m_guildList;

    public List<CntUserRankInfo> GuildRankList
    {
        get { return m_guildList; }
    }

    public void Receive_RankInfo(PtUserRankList ranklist)
    {
        for (int i = 0; i < ranklist.Count; ++i)
        {
            PtUserRankInfo term = (PtUserRankInfo)ranklist[i];
            m_rankList.Add(DataConvert.PtCntUserRankInfo2C(term));
        }
    }

    public void Receive_GuildRankInfo(PtUserRankList ranklist)
    {
		for (int i = 0; i < ranklist.Count; ++i)
        {
            PtUserRankInfo term = (PtUserRankInfo)ranklist[i];
            m_guildList.Add(DataConvert.PtCntUserRankInfo2C(term));
        }
    }
    #endregion
    #region 语言配置

    static LanguageConfig.ELanguage mCurrentLanguage;

    static LanguageConfig.ELanguage mLocalLanguage;

    void GetLocalLanguage()
    {
        bool isTaiWan = false;
#if UNITY_EDITOR || UNITY_STANDALONE
        switch (Application.systemLanguage)
        {
            case SystemLanguage.ChineseSimplified:
                mLocalLanguage = LanguageConfig.ELanguage.China;
                break;
            case SystemLanguage.ChineseTraditional:
                mLocalLanguage = LanguageConfig.ELanguage.TChina;
                break;
            case SystemLanguage.Vietnamese:
                mLocalLanguage = LanguageConfig.ELanguage.Vietnam;
                break;
            default:
                mLocalLanguage = LanguageConfig.ELanguage.English;
                break;
        }
#elif UNITY_IPHONE
        isTaiWan = Platform_IsTraditionChinese();
        if (isTaiWan)
        {
            mLocalLanguage = LanguageConfig.ELanguage.TChina;
        }
        else
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.ChineseSimplified:
                    mLocalLanguage = LanguageConfig.ELanguage.China;
                    break;
                case SystemLanguage.Vietnamese:
                    mLocalLanguage = LanguageConfig.ELanguage.Vietnam;
                    break;
                default:
                    mLocalLanguage = LanguageConfig.ELanguage.English;
                    break;
            }
        }
#elif UNITY_ANDROID
        using (var locale = new AndroidJavaClass("java.util.Locale"))
        {
            using (var loc_obj = locale.CallStatic<AndroidJavaObject>("getDefault"))
            {
                string lan = loc_obj.Call<string>("toString");
                isTaiWan = (lan == "zh_TW");
            }
        }

        if (isTaiWan)
        {
            mLocalLanguage = LanguageConfig.ELanguage.TChina;
        }
        else
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.ChineseSimplified:
                    mLocalLanguage = LanguageConfig.ELanguage.China;
                    break;
                case SystemLanguage.Vietnamese:
                    mLocalLanguage = LanguageConfig.ELanguage.Vietnam;
                    break;
                default:
                    mLocalLanguage = LanguageConfig.ELanguage.English;
                    break;
            }
        }
#endif
    }
    #endregion
    
    public string LastAccount 
    {
        get { return mlastaccount; }
        set { mlastaccount = value; }
    }
    public string LastPassword 
    {
        get { return mlastpassword; }
        set { mlastpassword = value; }
    }
    public int LoginMode
    {
        get { return mLoginMode; }
        set { mLoginMode = value; }
    }
    public int LastLoginMode
    {
        get { return mlastloginMode; }
        set { mlastloginMode = value; }
    }
    public string Account
    {
        get { return m_account; }
        set { m_account = value; }
    }
    public string PassWord
    {
        get { return m_password; }
        set { m_password = value; }
    }
   

    private void Get_LocalSetting()
    {

    }



    private static bool m_IsMusicON = true;
    private static bool m_IsSoundON = true;

    public static bool IsMusicON
    {
        get { return m_IsMusicON; }
        set { m_IsMusicON = value; }
    }

    public static bool IsSoundON
    {
        get { return m_IsSoundON; }
        set { m_IsSoundON = value; }
    }

    private void Get_GameSetting()
    {
        if (PlayerPrefs.HasKey(GameDefine.LastOpenMusic))
        {
            IsMusicON = (PlayerPrefs.GetInt(GameDefine.LastOpenMusic) == 1);
        }
        else
        {
            IsMusicON = true;
        }
        if (PlayerPrefs.HasKey(GameDefine.LastOpenSound))
        {
            IsSoundON = (PlayerPrefs.GetInt(GameDefine.LastOpenSound) == 1);
        }
        else
        {
            IsSoundON = true;
        }

        GetLocalLanguage();
        if (PlayerPrefs.HasKey(GameDefine.LastLanguageType))
        {
            LanguageConfig.ELanguage temp = (LanguageConfig.ELanguage)PlayerPrefs.GetInt(GameDefine.LastLanguageType);
            if (temp == LanguageConfig.ELanguage.English || temp == LocalLanguage)
            {
                LanguageType = temp;
            }
            else
            {
                LanguageType = LocalLanguage;
            }
        }
        else
        {
            LanguageType = LocalLanguage;            
        }
        TextureInit.Instance.SetFont(LocalLanguage);
        

        if (PlayerPrefs.HasKey(GameDefine.LastLoginType))
        {
            LastLoginMode = PlayerPrefs.GetInt(GameDefine.LastLoginType);
            if (PlayerPrefs.HasKey(GameDefine.LastAccount))
            {
                LastAccount = PlayerPrefs.GetString(GameDefine.LastAccount);
            }
            if (PlayerPrefs.HasKey(GameDefine.LastPassword))
            {
                LastPassword = PlayerPrefs.GetString(GameDefine.LastPassword);
            }
        }
        else
        {
            LastLoginMode = 1;
        }

        //获取评论类型
        if (PlayerPrefs.HasKey(GameDefine.AppStoreScore))
        {
            appScoreType = PlayerPrefs.GetInt(GameDefine.AppStoreScore);
        }
        else
        { //默认1
            appScoreType = 1;
        }
    }

    public static LanguageConfig.ELanguage LanguageType
    {
        get { return mCurrentLanguage; }
        set { mCurrentLanguage = value; }
    }
    

    public static LanguageConfig.ELanguage LocalLanguage
    {
        get { return mLocalLanguage; }
    }

    bool m_isEditor;

    public bool isEditor
    {
        get { return m_isEditor; }
        set { m_isEditor = value; }
    }
    #region 角色信息
    public void Receive_MyPtCntUserInfo(ref PtCntUserInfo ui)
    {
        Cash = ui.Cash;
        Account = ui.LoginName;
    }

    /// <summary>
    /// 主角基本信息接收
    /// </summary>
    /// <param name="ri">主角基本数据</param>
    public void Receive_MyPtCntUserRoleInfo(ref PtCntUserRoleInfo ri, ref PtCntUserSelfInfo si)
    {
        UserID = ri.UserID;
        Vip = ri.C_IsVip;
        PlayerName = ri.RoleName;
        PlayerLevel = ri.Level;
        PlayerExp = ri.Exp;
        Gold = ri.Gold;
        Crystal = ri.Crystal;
        Marrow = ri.Marrow;
		Debug.Log("Receive_MyPtCntUserRoleInfo1");
		Debug.Log(si.ProtectStartTime);
        ProtectStartTime = DateTime.Parse(si.ProtectStartTime);
        ProtectHoldSeconds = si.ProtectHoldSeconds;
        LastBuyTime4ProtectList = new List<DateTime>();
        LastBuyTime4ProtectList.Add(DateTime.Parse(si.C_LastBuyTime4Protect1));
        LastBuyTime4ProtectList.Add(DateTime.Parse(si.C_LastBuyTime4Protect2));
        LastBuyTime4ProtectList.Add(DateTime.Parse(si.C_LastBuyTime4Protect3));
        TotalQueues = (byte)(si.AddQueues + 1);
        Honor = ri.Honor;
        //公会信息，可能加入了公会也可能未加入公会
        GuildID = ri.InGuildID;
		Debug.Log("Receive_MyPtCntUserRoleInfo2");
        GuildFlag = 0;
        isHaveGuildBuild = false;
        {
            if (GuildID != 0)
            {
                try
                {
                    GuildName = ri.InGuildName;
                    GuildFlag = ri.InGuildFlag;
                    GuildPost = (GuildPostType)ri.InGuildPost;
                    GuildScore = si.GuildScore;
                    
                    NetGuild.instance.ViewGuild(GuildID);
                    NetGuild.instance.QuyContributeGuildResc(GuildID);
                    NetGuild.instance.GetGuildSpointVie(GuildID);
                    if(GuildPost == GuildPostType.Chairman)
                    {
                        GuildManager.instance.isHaveJoinApply = false;
                        NetGuild.instance.GetGuildJoinApplyList(GuildID, 1, 10);
                    }
                    NetGuild.instance.GetSpointOccupyList();
                    NetGuild.instance.QuyGuildSpointContribute();
                    NetGuild.instance.QuyTakeSpointAward(GuildID);
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message);
                }
            }
        }
		Debug.Log("Receive_MyPtCntUserRoleInfo3");
        UsedMaxBuildID = Mathf.Max(si.UsedMaxBuildID, 1000);
        m_NewGuidePos = si.NewGuidePos;

		Debug.Log("Receive_MyPtCntUserRoleInfo4");
    }

    public void Receive_MyNewGuildInfo(ref PtGuildInfo pgi)
    {
        GuildID = pgi.GuildID;
        GuildName = pgi.GuildName;
        GuildFlag = pgi.GuildFlag;
        GuildLevel = pgi.Level;
        Debug.Log("GuildFlag=" + GuildFlag);

        BuildingInfo build = BuildingManager.instance.GetGuildBuilding();

        if (build != null)
        {
            build.BuildingControl.ReflashGuildFlag(GuildFlag);
            build.BuildingControl.BuildingEndUpgrade(true);
        }
        UserGuildInfo = DataConvert.PtCntGuildInfo2C(ref pgi);
    }
    public void Receive_MyNewGuildInfo(ref CntGuildInfo pgi)
    {
        GuildID = pgi.GuildID;
        GuildName = pgi.GuildName;
        GuildFlag = pgi.GuildFlag;
        GuildLevel = pgi.Level;
        BuildingInfo build = BuildingManager.instance.GetGuildBuilding();

        if (build != null)
        {
            build.BuildingControl.ReflashGuildFlag(GuildFlag);
            ((build.BuildingControl as BuildingGuild)).SetGuildLevel(GuildLevel);
        }
        UserGuildInfo = pgi;
    }
    /// <summary>
    /// 联盟等级改变通知
    /// </summary>
    /// <param name="level"></param>
    /// <param name="exp"></param>
    /// <param name="c_UpdNeedExp"></param>
    /// <param name="c_MaxMemberLimit"></param>
    public void Notify_GuildLevelUp(byte level, int exp,int c_UpdNeedExp, int c_MaxMemberLimit)
    {
        UserGuildInfo.Level = level;
        UserGuildInfo.Exp = exp;
        UserGuildInfo.C_UpdNeedExp = c_UpdNeedExp;
        UserGuildInfo.C_MaxMemberLimit = c_MaxMemberLimit;
        BuildingInfo build = BuildingManager.instance.GetGuildBuilding();
        if (build != null)
        {
            build.BuildingControl.BuildingEndUpgrade(true);
        }
    }

    /// <summary>
    /// 联盟胜点争夺信息
    /// </summary>
    /// <param name="pi"></param>
    public void GetMyGuildVieInfo(ref PtSpointVieInfo pi)
    {
        UserGuildVieSpoint = DataConvert.PtSpointVieInfo2C(ref pi);
    }
    #endregion

    #region 建筑信息
    /// <summary>
    /// 建筑物初始化
    /// </summary>
    /// <param name="buildlist">建筑物信息</param>
    public void Receive_MyPtCntUserBuildList(ref PtCntUserBuildList buildlist)
    {
        for (int i = 0; i < buildlist.Count; ++i)
        {
            PtCntUserBuildInfo term = (PtCntUserBuildInfo)buildlist[i];
            CntUserBuildInfo comBInfo = DataConvert.PtCntUserBuildInfo2C(ref term);
            PlayerBuildInfoDict.Add(comBInfo.BuildID, comBInfo);
            SceneMain.instance.AddBuildItem(comBInfo.BuildItemID);
            //Train信息添加
            if (term.TrainList.Count > 0)
            {
                CntUserTrainBuildInfo comTraInfo = DataConvert.PtCntUserTrainList2C(ref term.TrainList);
                comTraInfo.BuildID = term.BuildID;
                BuildTrainInfoDict.Add(term.BuildID, comTraInfo);
            }
            if (term.PracticeList.Count > 0)
            {
                CntUserPracticeBuildInfo comTraInfo = DataConvert.PtCntUserPracticeList2C(ref term.PracticeList);
                comTraInfo.BuildID = term.BuildID;
                BuildPracticeInfoDict.Add(term.BuildID, comTraInfo);
            }
        }
    }

    /// <summary>
    /// 军队信息初始化
    /// </summary>
    /// <param name="trooplist">军队信息</param>
    public void Receive_MyPtCntUserTroopList(ref PtCntUserTroopList trooplist)
    {
        foreach (int itor in TroopDescribeConfig.TroopBattleInfoDict.Keys)
        {
            TroopDescribeInfo di = TroopDescribeConfig.TroopBattleInfoDict[itor];
            CntUserTroopInfo ui = new CntUserTroopInfo();
            ui.TroopItemID = di.ID;
            ui.Level = 0;
            ui.Num = 0;
            ui.State = 0;
            BuildTroopInfoDict.Add(di.ID, ui);
        }
        for (int i = 0; i < trooplist.Count; ++i)
        {
            PtCntUserTroopInfo term = (PtCntUserTroopInfo)trooplist[i];
            CntUserTroopInfo comTInfo = BuildTroopInfoDict[term.TroopItemID];
            comTInfo.Level = term.Level;
            comTInfo.Num = term.Num;
            comTInfo.State = term.State;
            comTInfo.UpdStartTime = DateTime.Parse(term.UpdStartTime);
        }
        int troopType = 0;
        List<CntUserBuildInfo> tmpList = GetMilitaryBuildList();
        foreach (CntUserBuildInfo itor in tmpList)
        {
            if (itor.BuildItemID == 7 && itor.Level > 0)
            {
                troopType = Mathf.Max(troopType, BuildingLevelConfig.Military_GetDictInfo(7, itor.Level).ArmsType);
            }
        }
        for (int i = 1; i <= troopType; ++i)
        {
            CntUserTroopInfo info = BuildTroopInfoDict[i];
            if (info.Level <= 0)
            {
                info.Level = 1;
            }
        }
    }
    /// <summary>
    /// 社区接收军队信息初始化
    /// </summary>
    public void Receive_MyPtCntUserTroopListFL()
    {
        foreach (int itor in TroopDescribeConfig.TroopBattleInfoDict.Keys)
        {
            TroopDescribeInfo di = TroopDescribeConfig.TroopBattleInfoDict[itor];
            CntUserTroopInfo ui = new CntUserTroopInfo();
            ui.TroopItemID = di.ID;
            ui.Level = 0;
            ui.Num = 0;
            ui.State = 0;
            BuildTroopInfoDict.Add(di.ID, ui);
        }
    }

    /// <summary>
    /// 魔能信息初始化
    /// </summary>
    /// <param name="magiclist">魔能信息</param>
    public void Receive_MyPtCntUserMagicList(ref PtCntUserMagicList magiclist)
    {
        foreach (int itor in MagicInfoConfig.MagicDescribeInfoDict.Keys)
        {
            MagicDescribeInfo di = MagicInfoConfig.MagicDescribeInfoDict[itor];
            CntUserMagicInfo ui = new CntUserMagicInfo();
            ui.MagicItemID = di.ID;
            ui.Level = 0;
            ui.Num = 0;
            ui.State = 0;
            BuildMagicInfoDict.Add(di.ID, ui);
        }
        for (int i = 0; i < magiclist.Count; ++i)
        {
            PtCntUserMagicInfo term = (PtCntUserMagicInfo)magiclist[i];
            CntUserMagicInfo comTInfo = BuildMagicInfoDict[term.MagicItemID];
            comTInfo.Level = term.Level;
            comTInfo.Num = term.Num;
            comTInfo.State = term.State;
            comTInfo.UpdStartTime = DateTime.Parse(term.UpdStartTime);
        }
        int magicType = 0;
        List<CntUserBuildInfo> tmpList = GetMilitaryBuildList();
        foreach (CntUserBuildInfo itor in tmpList)
        {
            if (itor.BuildItemID == 17 && itor.Level > 0)
            {
                magicType = Mathf.Max(magicType, BuildingLevelConfig.Military_GetDictInfo(17, itor.Level).ArmsType);
            }
        }
        for (int i = 1; i <= magicType; ++i)
        {
            CntUserMagicInfo info = BuildMagicInfoDict[i];
            if (info.Level <= 0)
            {
                info.Level = 1;
            }
        }
    }

    /// <summary>
    /// 社区接收魔能信息初始化
    /// </summary>
    public void Receive_MyPtCntUserMagicListFL()
    {
        foreach (int itor in MagicInfoConfig.MagicDescribeInfoDict.Keys)
        {
            MagicDescribeInfo di = MagicInfoConfig.MagicDescribeInfoDict[itor];
            CntUserMagicInfo ui = new CntUserMagicInfo();
            ui.MagicItemID = di.ID;
            ui.Level = 0;
            ui.Num = 0;
            ui.State = 0;
            BuildMagicInfoDict.Add(di.ID, ui);
        }
    }

    public void BuildTroopsEncryption()
    {
        Dictionary<int, CntUserTroopInfo> tmpdic = new Dictionary<int, CntUserTroopInfo>();
        Dictionary<int, CntUserTroopInfo>.Enumerator itor = BuildTroopInfoDict.GetEnumerator();
        while (itor.MoveNext())
        {
            CntUserTroopInfo itorval = new CntUserTroopInfo();
            itorval.Level = itor.Current.Value.Level;
            itorval.Num = itor.Current.Value.Num;
            itorval.State = itor.Current.Value.State;
            itorval.TroopItemID = itor.Current.Value.TroopItemID;
            itorval.UpdStartTime = itor.Current.Value.UpdStartTime;
            tmpdic.Add(itor.Current.Key, itorval);

        }
        BuildTroopInfoDict.Clear();
        BuildTroopInfoDict = tmpdic;
    }
	
    public void BuildMagicEncryption()
    {
        Dictionary<int, CntUserMagicInfo> tmpdic = new Dictionary<int, CntUserMagicInfo>();
        Dictionary<int, CntUserMagicInfo>.Enumerator itor = BuildMagicInfoDict.GetEnumerator();
        while (itor.MoveNext())
        {
            CntUserMagicInfo itorval = new CntUserMagicInfo();
            itorval.Level = itor.Current.Value.Level;
            itorval.Num = itor.Current.Value.Num;
            itorval.State = itor.Current.Value.State;
            itorval.MagicItemID = itor.Current.Value.MagicItemID;
            itorval.UpdStartTime = itor.Current.Value.UpdStartTime;
            tmpdic.Add(itor.Current.Key, itorval);

        }
        BuildMagicInfoDict.Clear();
        BuildMagicInfoDict = tmpdic;
    }

    /// <summary>
    /// 战报
    /// </summary>
    /// <param name="pilist"></param>
    public void Receive_MyPtCntUserFightReportInfo(PtCntUserFightReportList pilist)
    {
        for (int i = 0; i < pilist.Count; ++i)
        {
            PtCntUserFightReportInfo term = (PtCntUserFightReportInfo)pilist[i];
            CntUserFightReportInfo info = DataConvert.PtCntUserFightReportInfo2C(ref term);
            FighReportList.Add(info);
        }
    }
    
    
    public void Receive_MyPtCntUserMailInfo(PtCntUserMailInfo info) 
    {
        CntUserMailInfo com = DataConvert.PtCntUserMailInfo2C(info);
        MailList.Insert(0,com);
    }


    public void Receive_MyPtCntUserMailInfoList(PtCntUserMailList list) 
    {
        for (int i = 0; i < list.Count; ++i) 
        {
           PtCntUserMailInfo term = (PtCntUserMailInfo)list[i];
           CntUserMailInfo info = DataConvert.PtCntUserMailInfo2C(term);
           MailList.Add(info);
        }
    }

    public void Receive_MyUpdatePtCntUserFightReportInfo(DateTime fightTime, int relatedUserID, Byte fightBackState, DateTime lastFightBackTime)
    {
        foreach (CntUserFightReportInfo itor in FighReportList)
        {
            if (itor.RelatedUserID == relatedUserID)
            {
                itor.FightTime = fightTime;
                itor.FightBackState = fightBackState;
                itor.LastFightBackTime = lastFightBackTime;
            }
        }
    }

    public void Receive_MyUpdatePtCntUserFightReportInfo(int relatedUserID, Byte fightBackState)
    {
        foreach (CntUserFightReportInfo itor in FighReportList)
        {
            if (itor.RelatedUserID == relatedUserID)
            {
                itor.FightBackState = fightBackState;
            }
        }
    }

    /// <summary>
    /// 战报
    /// </summary>
    /// <param name="pilist"></param>
    public void Receive_LandPtCntUserFightReportInfo(PtCntUserFightReportList pilist)
    {
        for (int i = 0; i < pilist.Count; ++i)
        {
            PtCntUserFightReportInfo term = (PtCntUserFightReportInfo)pilist[i];
            CntUserFightReportInfo info = DataConvert.PtCntUserFightReportInfo2C(ref term);
            LandFighReportList.Add(info);
        }
    }
  
    /// <summary>
    /// 主角任务
    /// </summary>
    /// <param name="taskList"></param>
    public void Receive_MyPtCntUserTaskInfo(ref PtCntUserTaskList taskList)
    {
		PlayerTaskInfoList = new List<CntUserTaskInfo>();
        for (int i = 0; i < taskList.Count; ++i)
        {
            PtCntUserTaskInfo term = (PtCntUserTaskInfo)taskList[i];
            PlayerTaskInfoList.Add(DataConvert.PtCntUserTaskInfo2C(ref term));
        }
    }

    /// <summary>
    /// 杂物信息初始化
    /// </summary>
    /// <param name="debrislist">杂物信息</param>
    public void Receive_MyCntUserDebrisInfo(PtCntUserDebrisList debrislist)
    {
        PlayerDebrisInfoDict = new Dictionary<int, CntUserDebrisInfo>();
        foreach (PtCntUserDebrisInfo term in debrislist)
        {
            CntUserDebrisInfo comDebris = DataConvert.PtCntUserDebrisInfo2C(term);
            PlayerDebrisInfoDict.Add(comDebris.DebrisID, comDebris);
        }
    }
	

	
	/// <summary>
	/// 兽所信息数据接收
	/// </summary>
	/// <param name="beastlist"></param>
	public void Receive_MyPtCntUserBeastList(ref PtCntUserBeastList beastlist)
	{
		BeastNum += beastlist.Count;
        foreach (var itor in BeastConfig.BeastBattleInfoDict.Keys)
        {
            var di = BeastConfig.BeastBattleInfoDict[itor];
            var ci = new CntUserPracticeBeastInfo();
			ci.BeastItemID = di.ID;
			ci.PracticeBeastInfoList = new List<CntUserBeastInfo>();
			if (!PracticeBeastInfoDict.ContainsKey(di.ID)) 
			{
				PracticeBeastInfoDict.Add(di.ID, ci);
			}
        }
		for (int i = 0; i < beastlist.Count; ++i)
		{
            var term = (PtCntUserBeastInfo)beastlist[i];
			CntUserPracticeBeastInfo comUserBeastInfo = PracticeBeastInfoDict[term.BeastItemID];
			var tmpInfo = DataConvert.PtCntBeastInfo2C(ref term);

            if (tmpInfo.HPValue < tmpInfo.C_MaxHP)
            {
                float k = 3600.0f * (1.0f - tmpInfo.HPValue * 1.0f / tmpInfo.C_MaxHP);
                DateTime t1 = tmpInfo.LastHPCalcTime.AddSeconds((int)k);
                if (GameTimeManager.instance.Local_Time > t1)
                {
                    tmpInfo.HPValue = tmpInfo.C_MaxHP;
                }
                else
                {
                    var t2 = t1 - GameTimeManager.instance.Local_Time;
                    tmpInfo.HPValue = (int)(tmpInfo.C_MaxHP * (1 - t2.TotalSeconds / 3600.0f));
                    tmpInfo.LastHPCalcTime = GameTimeManager.instance.Local_Time;
                    NetBeast.instance.UpdateBeastHP(tmpInfo.BeastID, tmpInfo.HPValue, tmpInfo.LastHPCalcTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
                }
            }

            switch (term.BeastItemID)
            {
                case 1:
                    comUserBeastInfo.PracticeBeastInfoList.Add(tmpInfo);
                    break;
                case 2:
                    comUserBeastInfo.PracticeBeastInfoList.Add(tmpInfo);
                    break;
                case 3:
                    comUserBeastInfo.PracticeBeastInfoList.Add(tmpInfo);
                    break;
                default:
                    break;
            }
        }
        foreach (var itor in PracticeBeastInfoDict.Keys)
        {
            BeastInfoSort(PracticeBeastInfoDict[itor]);
        }
	}
    public void BeastInfoSort(CntUserPracticeBeastInfo cntInfo)
    {
        CntUserBeastInfo tmpx;//交换变量
        //种类优先
        for (int i = cntInfo.PracticeBeastInfoList.Count - 1; i > 0; --i)
        {
            for (int j = 0; j < i; ++j)
            {
                if (cntInfo.PracticeBeastInfoList[j + 1].Rarity > cntInfo.PracticeBeastInfoList[j].Rarity)
                {
                    tmpx = cntInfo.PracticeBeastInfoList[j];
                    cntInfo.PracticeBeastInfoList[j] = cntInfo.PracticeBeastInfoList[j + 1];
                    cntInfo.PracticeBeastInfoList[j + 1] = tmpx;
                }
            }
        }
        for (int i = cntInfo.PracticeBeastInfoList.Count - 1; i > 0; --i)
        {
            for (int j = 0; j < i; ++j)
            {
                if (cntInfo.PracticeBeastInfoList[j + 1].Rarity == cntInfo.PracticeBeastInfoList[j].Rarity
                    && cntInfo.PracticeBeastInfoList[j + 1].Ququality > cntInfo.PracticeBeastInfoList[j].Ququality)
                {
                    tmpx = cntInfo.PracticeBeastInfoList[j];
                    cntInfo.PracticeBeastInfoList[j] = cntInfo.PracticeBeastInfoList[j + 1];
                    cntInfo.PracticeBeastInfoList[j + 1] = tmpx;
                }
            }
        }//品质优先
        for (int i = cntInfo.PracticeBeastInfoList.Count - 1; i > 0; --i)
        {
            for (int j = 0; j < i; ++j)
            {
                if (cntInfo.PracticeBeastInfoList[j + 1].Rarity == cntInfo.PracticeBeastInfoList[j].Rarity
                    && cntInfo.PracticeBeastInfoList[j + 1].Ququality == cntInfo.PracticeBeastInfoList[j].Ququality
                    && cntInfo.PracticeBeastInfoList[j + 1].Level > cntInfo.PracticeBeastInfoList[j].Level)
                {
                    tmpx = cntInfo.PracticeBeastInfoList[j];
                    cntInfo.PracticeBeastInfoList[j] = cntInfo.PracticeBeastInfoList[j + 1];
                    cntInfo.PracticeBeastInfoList[j + 1] = tmpx;
                }
            }
        }//等级优先
    }
    #endregion
}
#region 战斗数据
// CIntPair is built from PacketData.cs, whose copy is the same.
#if false
/// <summary>
/// 地图上的资源对表格
/// 建筑编号 资源数量
/// </summary>
public class CIntPair
{
    public int x, y;
}
#endif
#endregion
