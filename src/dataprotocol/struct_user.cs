/*
 * Data classes in the dataprotocol namespace describe a player's buildings, training queues,
 * troops, spells, beasts, totems, battle reports, mail, tasks, debris and rankings, along with
 * guilds and stronghold contests. They hold public fields and no logic, except CntSpointVieInfo,
 * whose constructor sets SpointID. Some classes nest others: the training and practice buildings
 * hold lists of CntUserTrainInfo and CntUserPracticeInfo, the beast cage holds CntUserBeastInfo
 * records, and a task holds one CntUserTaskCondInfo. User classes store times as DateTime, while
 * guild and stronghold classes store them as strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace dataprotocol
{
    /*
         玩家建筑物
    */
    public class CntUserBuildInfo
    {
       /// <summary>
       /// CntUserTrainBuildInfo and CntUserPracticeBuildInfo carry a BuildID of the same type and
       /// meaning.
       /// </summary>
       public int BuildID;                   // 建筑物唯一标识
       /// <summary>
       /// BuildID names the placed instance; this field names its item kind.
       /// </summary>
       public int BuildItemID;               // 建筑物物品ID
       public int PosX;                      // 坐标X
       public int PosY;                      // 坐标Y
       /// <summary>
       /// Level and State are bytes, so each holds 0 to 255.
       /// </summary>
       public byte Level;                    // 建筑物等级
       public byte State;                    // 建筑物状态
       /// <summary>
       /// Holds DateTime.MinValue until assigned.
       /// </summary>
       public DateTime UpdStartTime;         // 升级开始时间
       public bool IsWreck;
       public int RescStoreNum;              // 资源量
       public DateTime LastRescOutTime;      // 上一次产出的时间
    }

    /*
         玩家建筑物:具有训练队的
    */
    public class CntUserTrainBuildInfo
    {
       public int BuildID;                   // 建筑物唯一标识
       public byte State;                    // 建筑物状态
       /// <summary>
       /// One start time covers the whole queue, while each CntUserTrainInfo keeps its own
       /// TrnAddTime.
       /// </summary>
       public DateTime TrnStartTime;         // 训练队开始时间
       /// <summary>
       /// Null until assigned; each element is one queued batch with its own item ID, count and add
       /// time.
       /// </summary>
       public List<CntUserTrainInfo> TrainInfoList;  // 训练的队伍列表信息
    }

    /*
         玩家建筑物:具有练功房
    */
    public class CntUserPracticeBuildInfo
    {
       public int BuildID;                   // 建筑物唯一标识
       public byte State;                    // 建筑物状态
       public DateTime TrnStartTime;         // 训练队开始时间
       /// <summary>
       /// Same layout as CntUserTrainBuildInfo, but entries are CntUserPracticeInfo keyed by
       /// MagicItemID.
       /// </summary>
       public List<CntUserPracticeInfo> PracticeInfoList;  // 训练的练功术法信息
    }
    
    /*
         玩家建筑物:训练兽笼
    */
    public class CntUserPracticeBeastInfo
    {
       public int BeastItemID;                             // 仙兽物品ID
       /// <summary>
       /// Num is stored apart from the list, and nothing in this class keeps it equal to
       /// PracticeBeastInfoList.Count.
       /// </summary>
       public int Num;                                     // 仙兽数量             
       /// <summary>
       /// Holds full CntUserBeastInfo records, the same type used for equipped beasts.
       /// </summary>
       public List<CntUserBeastInfo> PracticeBeastInfoList;  // 训练的仙兽信息
    }

    /*
         玩家建筑物:魔术师塔Info
    */
    public class CntUserPracticeInfo
    {
       public int MagicItemID;               // 训练项物品
       public int Num;                       // 训练数量
       /// <summary>
       /// Matches CntUserTrainInfo field for field, with MagicItemID in place of TroopItemID.
       /// </summary>
       public DateTime TrnAddTime;           // 本次训练的加入时间
    }

    /*
         玩家队伍信息
    */
    public class CntUserTrainInfo
    {
       public int TroopItemID;               // 训练项物品
       public int Num;                       // 训练数量
       public DateTime TrnAddTime;           // 本次训练的加入时间
    } 

    /*
         玩家兵营队伍
    */
    public class CntUserTroopInfo
    {
       public int TroopItemID;               // 训练项物品
       public int Num;                       // 训练数量
       /// <summary>
       /// CntUserTroopInfo and CntUserMagicInfo share the Level, State and UpdStartTime trio with
       /// CntUserBuildInfo.
       /// </summary>
       public byte Level;                    // 队伍等级
       public byte State;                    // 队伍状态
       public DateTime UpdStartTime;         // 升级开始时间
    }

    /*
         玩家法术Info
    */
    public class CntUserMagicInfo
    {
       public int MagicItemID;               // 法术物品ID
       public int Num;                       // 法术数量
       public byte Level;                    // 法术等级
       public byte State;                    // 法术状态
       public DateTime UpdStartTime;         // 升级开始时间
    }

    /*
         玩家装备的仙兽信息
    */ 
    public class CntUserBeastInfo
    {
       /// <summary>
       /// BeastID names one owned beast; BeastItemID names its item type.
       /// </summary>
       public int BeastID;                   // 玩家仙兽唯一性标志
       public int BeastItemID;               // 仙兽物品ID
       public byte C_BeastType;              // 仙兽类型 
       public byte Ququality;                // 仙兽品质 
       public byte Rarity;                   // 仙兽稀有度  
       public byte Level;                    // 仙兽等级 
       public byte C_MaxLevel;               // 仙兽最大等级 
       public int C_UpgradeMarrow;           // 仙兽升级消耗仙髓 
       public string Icon;                   // 仙兽贴图 
       /// <summary>
       /// The class stores InitHP, C_BaseMaxHP, C_MaxHP and HPValue separately and computes nothing
       /// from them.
       /// </summary>
       public int InitHP;                    // 仙兽生命值      
       public int C_BaseMaxHP;               // 没有仙童增加的仓吓K大生命值      
       public int C_MaxHP;                   // 仙兽最大生命值      
       public int HPValue;                   // 仙兽附加生命值      
       /// <summary>
       /// Holds DateTime.MinValue until assigned.
       /// </summary>
       public DateTime LastHPCalcTime;       // 上次生命值计算时间   
       public int InitAK;                    // 仙兽攻击值（关swf上而言的）  
       public int C_BaseAK;                  // 没有仙童增加的仓服K击值  
       /// <summary>
       /// AKValue is a float, while InitAK and C_BaseAK are ints.
       /// </summary>
       public float AKValue;                 // 仙兽综合攻击值（与被攻击系IC附加有关，可以详见接口文档  
       public DateTime GetTime;              // 获得时间  
       public DateTime StateChangeTime;      // 状态改变时间 
       /// <summary>
       /// This State is a bool, unlike the byte State fields in the other classes.
       /// </summary>
       public bool State;                    // 使用状态    
       public int BindCages;                 // 绑定牢笼信息    
    }

    /*
         图腾Info
    */
    public class CntUserTuituInfo
    {
       public int TuituID;                   // 图腾ID
       public int PointID;                   // 图腾所在地图据点编号        
       public byte BreakState;               // 图腾破译状态      
       public DateTime LastBreakTime;        // 最近一次破译时间    
       /// <summary>
       /// Each plunder total is an int, so it tops out at int.MaxValue (2,147,483,647).
       /// </summary>
       public int PlunderGoldSum;            // 破译获得金币总数    
       public int PlunderCrystalSum;         // 破译获得水晶总数    
       public int PlunderMarrowSum;          // 破译获得仙髓总数  
       public int C_BreakTimes;              // 破译次数     
       public DateTime C_BreakStatTime;      // 破译统计时间
    }

    /*
         玩家战报
    */
    public class CntUserFightReportInfo
    {
       public DateTime FightTime;            // 战斗时间         
       public int RelatedUserID;             // 相关用户ID        
       public string RelatedRoleName;        // 相关角色名称       
       public byte RelatedGender;            // 角色性别       
       public string RelatedIcon;            // 角色头像       
       public byte RelatedLevel;             // 相关人员等级      
       /// <summary>
       /// FightResult and FightBackState are byte codes with no values listed in this type.
       /// </summary>
       public byte FightResult;              // 战果    
       public int GainHonor;                 // 获得荣誉值  
       /// <summary>
       /// Troop, magic and beast consumption are single strings, not lists like those in the
       /// training classes.
       /// </summary>
       public string TroopConsume;           // 兵营队伍消耗   
       public string MagicConsume;           // 法术消耗      
       public string AttachBeastConsume;     // 牢笼损失仙兽消耗  
       public string VideoName;              // 录像名字     
       /// <summary>
       /// Losses are kept per resource, mirroring the gold, crystal and marrow totals in
       /// CntUserTuituInfo.
       /// </summary>
       public int GoldLoss;                  // 战斗损失金币数    
       public int CrystalLoss;               // 战斗损失水晶数    
       public int MarrowLoss;                // 战斗损失仙髓数    
       public byte FightBackState;           // 反击状态   
       public DateTime LastFightBackTime;    // 上次反击时间   
    }

    /*
         玩家邮件
    */
    public class CntUserMailInfo
    {
       /// <summary>
       /// MailID is the only long identifier among these classes.
       /// </summary>
       public long MailID;                   // 邮件ID         
       public int SendUserID;                // 发送者ID        
       public string SendRoleName;           // 发送者名字       
       public byte SendGender;               // 发送者性别      
       public string SendIcon;               // 发送者头像       
       public string Title;                  // 标题      
       public string Context;                // 上下文      
       /// <summary>
       /// HasAttach, IsReaded and IsHolded are byte flags rather than bools.
       /// </summary>
       public byte HasAttach;                // 是否有附件   
       public DateTime SendTime;             // 发送时间  
       public byte IsReaded;                 // 是否已读   
       public byte IsHolded;                 // 是否保留   
    }

    /*
         玩家任务条件信息
    */
    public class CntUserTaskCondInfo
    {
       public int DataCurrent;       // 条件当前值     
       /// <summary>
       /// IsReach is a byte flag, not a bool.
       /// </summary>
       public byte IsReach;          // 是否达成任务   
    }

    /*
         玩家任务信息
    */
    public class CntUserTaskInfo
    {
       public int TaskID;                    // 任务配置ID             
       public byte State;                    // 任务状态            
       /// <summary>
       /// A single condition object per task, null until assigned.
       /// </summary>
       public CntUserTaskCondInfo CondInfo;  // 任务条件信息
    }

    /*
         玩家遇见仙缘Info
    */
    public class CntUserDebrisInfo
    {
       public int DebrisID;                      // 玩家遇见仙缘ID               
       public int DebrisItemID;                  // 仙缘物品ID在ItemInfo中 
       /// <summary>
       /// Debris coordinates are shorts (-32768 to 32767), while CntUserBuildInfo uses int
       /// positions.
       /// </summary>
       public short PosX;                        // 仙缘横坐标，x作为客户端人为之处。   
       public short PosY;                        // 仙缘纵坐标，Y   
       public byte State;                        // 仙缘状态            
       public DateTime GenerateTime;             // 仙缘生成时间            
       public DateTime CleanStartTime;           // 仙缘展开时间   
    }

    /*
         玩家排行榜Info
    */
    public class CntUserRankInfo
    {
        public int RankNo;        // 玩家排行榜名次  
        public int UserID;        // 玩家ID          
        public string RoleName;   // 角色名称        
        public byte Gender;       // 角色性别        
        public string Icon;       // 头像           
        public byte Level;        // 等级           
        public int RankInt;       // 排序整数       
        public int LastRankNo;    // 玩家排行榜名次  
    }

    /*
         门派成员Info
    */
    public class CntGuildMemberInfo
    {
       public int GuildID;                   // 门派ID   
       public int UserID;                    // 用户ID        
       public string C_RoleName;             // 角色名称        
       /// <summary>
       /// Times in the guild and stronghold classes are strings, so no DateTime parsing or range
       /// applies to them.
       /// </summary>
       public string C_MemberExpireTime;     // 成员会员到期  
       public byte C_IsVip;                  // 是否会员       
       public byte C_Level;                  // 等级       
       public int C_Honor;                   // 荣誉值     
       public int C_Contribution;            // 表现值     
       public string JoinTime;               // 入门时间    
       public GuildPostType GuildPost;       // 门派职务 
       public byte C_IsOnline;               // 在线情况         
       public byte C_IsLocked;               // 冻结情况         
       public string C_LockTime;             // 冻结时间    
    }

    /*
         门派Info
    */
    public class CntGuildInfo
    {
       public int GuildID;              // 门派ID    
       public string GuildName;         // 门派名字          
       public byte Level;               // 门派等级         
       public int Exp;                  // 门派经验         
       /// <summary>
       /// Stored as given, not derived from Exp or Level here.
       /// </summary>
       public int C_UpdNeedExp;         // 门派到下级经验差       
       public int CreateUserID;         // 门派创建者ID          
       public string C_CreateRoleName;  // 门派创建者名字         
       public string CreateTime;        // 门派创建时间        
       public int C_ChairUserID;        // 门派掌门ID          
       public string C_ChairRoleName;   // 门派掌门      
       public int GuildFlag;            // 门派旗帜            
       public string GuildPurpose;      // 门派宗旨           
       public string GuildBroad;        // 门派公告        
       /// <summary>
       /// Nothing in this class keeps C_MemberCount within C_MaxMemberLimit.
       /// </summary>
       public int C_MemberCount;        // 门派当前成员数     
       public int C_MaxMemberLimit;     // 门派容纳成员数     
       /// <summary>
       /// A long, unlike the int honor of each member, so a sum over many members fits.
       /// </summary>
       public long C_HonorTotal;        // 门派荣耀总和    
       public byte JoinAuditType;       // 允许加入类型    
       public int JoinHonorRestrict;    // 加入荣誉限制    
       public byte C_State;             // 搜索状态
    }

    /*
         门派加入申请Info
    */
    public class CntGuildJoinApplyInfo
    {
       /// <summary>
       /// Mirrors the leading fields of CntGuildMemberInfo, with ApplyTime in place of membership
       /// data.
       /// </summary>
       public int GuildID;                   // 门派ID    
       public int UserID;                    // 用户ID           
       public string C_RoleName;             // 角色名称         
       public string C_MemberExpireTime;     // 成员会员到期   
       public byte C_IsVip;                  // 是否会员        
       public byte C_Level;                  // 等级        
       public int C_Honor;                   // 荣誉值      
       public string ApplyTime;              // 申请时间      
    }

    /*
         圣域优越据点夺占Info
    */
    public class CntSpointOccupyInfo
    {
       public int SpointID;                  // 圣域据点ID
       public int GuildID;                   // 门派ID   
       public string GuildName;              // 门派名称          
       public string OccupyPeriod;           // 据点夺占周期(yyyyWww)       
       public string OccupyTime;             // 据点夺占时间     
       public int OccupyTroops;              // 据点夺占兵力     
       /// <summary>
       /// The three top contributors are kept as fixed sets of fields (ID, name, contribution,
       /// award) rather than a list, so there are exactly three slots.
       /// </summary>
       public int FirstUserID;               // 首席贡献玩家ID       
       public string FirstRoleName;          // 首席贡献玩家名称       
       public int FirstContribution;         // 首席贡献值     
       public int C_AwardCash1;              // 赏金1      
       public int SecondUserID;              // 次席贡献玩家ID       
       public string SecondRoleName;         // 次席贡献玩家名称       
       public int SecondContribution;        // 次席贡献值     
       public int C_AwardCash2;              // 赏金2      
       public int ThirdUserID;               // 三席贡献玩家ID       
       public string ThirdRoleName;          // 三席贡献玩家名称       
       public int ThirdContribution;         // 三席贡献值     
       public int C_AwardCash3;              // 赏金3      
       public byte IsOpen;                   // 开启状态      
       public int C_AwardResc;               // 门派奖励的矿石数量
    }

    /*
         圣域优越据点争夺Info
    */
    public class CntSpointVieInfo
    {
       public int SpointID;                  // 圣域优越据点ID           
       /// <summary>
       /// The same three contributor slots appear here, without the award fields.
       /// </summary>
       public string ViePeriod;              // 据点争夺周期(yyyyWww)           
       public int GuildID;                   // 门派ID                 
       public string C_GuildName;            // 门派名称          
       public string JoinTime;               // 加人时间          
       public int ContributeTroops;          // 累计贡献兵力          
       public string LastContributeTime;     // 近一次贡献时间          
       public int C_FirstUserID;             // 首席贡献玩家ID            
       public string C_FirstRoleName;        // 首席贡献玩家名称          
       public int C_FirstContribution;       // 首席贡献值          
       public int C_SecondUserID;            // 次席贡献玩家ID            
       public string C_SecondRoleName;       // 次席贡献玩家名称          
       public int C_SecondContribution;      // 次席贡献值          
       public int C_ThirdUserID;             // 三席贡献用户ID            
       public string C_ThirdRoleName;        // 三席贡献玩家名称          
       public int C_ThirdContribution;       // 三席贡献值     
       
       public CntSpointVieInfo()
       {
            // Sets SpointID to 0, the value an int field already starts with; no other field is
            // set here.
            SpointID=0;
       }
    }

    /*
         圣域优越据点门派成员贡献Info
    */
    public class CntSpointContributeInfo
    {
       /// <summary>
       /// Records one member's contribution, identified by SpointID, ViePeriod, GuildID and UserID.
       /// </summary>
       public int SpointID;                  // 圣域优越据点ID            
       public string ViePeriod;              // 据点争夺周期(yyyyWww)            
       public int GuildID;                   // 门派ID                 
       public int UserID;                    // 门派成员用户ID           
       public string C_RoleName;             // 角色名称          
       public int Contribution;              // 目前贡献值            
       /// <summary>
       /// A string, as in CntSpointVieInfo.
       /// </summary>
       public string LastContributeTime;     // 贡献最近一次时间  
    }
}
