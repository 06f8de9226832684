/*
 * Declares the plain data records that the protocol layer passes between servers and clients, each
 * struct holding public fields only, with no methods, constructors or checks. A default instance
 * therefore has zero numbers, null strings and the zero value of each enum field, and nothing here
 * rejects or repairs such values. All times and many compound values are kept as strings, so their
 * format is set by whoever fills them. Several records come in pairs, a PtGm… form and a PtUser…
 * or Pt… form sharing core fields, where the PtGm… form carries extra fields, many with a C_
 * prefix.
 */
using System;

namespace protocol
{
	/// <summary>
	/// Carries the same fields, in the same order, as PtUserRoleInfo, plus eleven fields whose
	/// names start with C_, and it swaps most list fields for their PtGm… types. OperActList keeps
	/// the PtUserOperActList type in both structs. When a field is added to one of the two role
	/// records, the other usually needs the matching field to stay aligned.
	/// </summary>
	public struct PtGmUserRoleInfo
	{
		public System.Int32 UserID;
		public System.String RoleName;
		public System.String CreateTime;
		public byte Gender;
		public System.String Icon;
		public System.String C_MyInviteCode;
		public System.String UsedInviteCode;
		public System.String MemberExpireTime;
		/// <summary>
		/// Placed between MemberExpireTime and Gold; PtUserRoleInfo has no such field, so code
		/// copying between the two role structs must skip it.
		/// </summary>
		public byte C_IsVip;
		public System.Int32 Gold;
		public System.Int32 C_GoldMaxLimit;
		public System.Int32 Crystal;
		public System.Int32 C_CrystalMaxLimit;
		public System.Int32 Marrow;
		public System.Int32 C_MarrowMaxLimit;
		public System.Int32 C_PopulateCurr;
		public System.Int32 C_PopulateMaxLimit;
		/// <summary>
		/// A byte, so role levels range from 0 to 255. Callbacks such as On_LS2C_BuildingFinishOK
		/// report roleLevel with the same byte type.
		/// </summary>
		public byte Level;
		public System.Int32 Exp;
		public System.Int32 C_UpgradeExp;
		public System.String ProtectStartTime;
		public System.Int32 ProtectHoldSeconds;
		public System.String UnlockGoods;
		public byte AddQueues;
		public System.String LastNotifyTime;
		public System.String LastDebrisGenTime;
		public System.Int32 Honor;
		public System.Int32 TuituSilverCup;
		public System.Int32 TuituGoldCup;
		public System.Int32 UsedMaxBuildID;
		public System.Int16 NewGuidePos;
		public System.Int32 GuildScore;
		public System.Int32 InGuildID;
		public System.String InGuildName;
		public System.Int32 InGuildFlag;
		public byte InGuildPost;
		public System.Int32 FriendNum;
		public System.Int32 ChargedCash;
		public byte C_FightState;
		public byte C_IsAllowLogin;
		public System.Int32 C_LoginWaitSeconds;
		/// <summary>
		/// These list fields are plain references or values assigned as a whole. Because the
		/// enclosing type is a struct, reassigning a field on a copy never changes the original.
		/// </summary>
		public PtGmUserGoodsList GoodsBag;
		public PtGmUserBuildList BuildList;
		public PtGmUserDebrisList DebrisList;
		public PtGmUserTroopList TroopList;
		public PtGmUserMagicList MagicList;
		public PtGmUserBeastList BeastList;
		public PtGmUserTuituList TuituList;
		public PtUserOperActList OperActList;
		public PtGmUserTaskList TaskList;
	}

	/// <summary>
	/// Extends the fields of PtTaskCondInfo with UserID, DataWhenCreate, C_DataCurrent and
	/// C_IsReach. The condition parameters stay as three strings whose meaning depends on CondType.
	/// </summary>
	public struct PtGmUserTaskCondInfo
	{
		public System.Int32 UserID;
		public System.Int32 TaskID;
		public byte CondID;
		public EnumTaskCondType CondType;
		public System.String Param1;
		public System.String Param2;
		public System.String Param3;
		public System.String CondDesc;
		public System.String DataWhenCreate;
		public System.String C_DataCurrent;
		public byte C_IsReach;
	}

	/// <summary>
	/// Adds TaskName and TaskType to the fields of PtUserTaskInfo and uses PtGmUserTaskCondList for
	/// its conditions.
	/// </summary>
	public struct PtGmUserTaskInfo
	{
		public System.Int32 UserID;
		public System.Int32 TaskID;
		public System.String TaskName;
		public byte TaskType;
		public byte State;
		public System.String AcceptTime;
		public System.String FinishTime;
		public System.Int32 FinishNum;
		public PtGmUserTaskCondList CondList;
	}

	/// <summary>
	/// Field for field the same as PtUserTrainInfo, so a value can be moved between the two by
	/// copying each field across.
	/// </summary>
	public struct PtGmUserTrainInfo
	{
		public System.Int32 UserID;
		public System.Int32 BuildID;
		public System.Int32 TroopItemID;
		public System.Int32 Num;
		public System.String TrnAddTime;
		public byte State;
		public System.String TrnStartTime;
	}

	/// <summary>
	/// Same fields as PtUserTroopInfo; State and UpdStartTime match the state and updStartTime
	/// values sent by the troop upgrade pause and resume notifications.
	/// </summary>
	public struct PtGmUserTroopInfo
	{
		public System.Int32 UserID;
		public System.Int32 TroopItemID;
		public System.Int32 Num;
		public byte Level;
		public byte State;
		public System.String UpdStartTime;
	}

	/// <summary>
	/// Holds everything in PtUserTuituInfo plus C_BreakTimes and C_BreakStatTime.
	/// </summary>
	public struct PtGmUserTuituInfo
	{
		public System.Int32 UserID;
		public System.Int32 TuituID;
		public System.Int32 PointID;
		public byte BreakState;
		public System.String LastBreakTime;
		public System.Int32 PlunderGoldSum;
		public System.Int32 PlunderCrystalSum;
		public System.Int32 PlunderMarrowSum;
		public System.Int32 C_BreakTimes;
		public System.String C_BreakStatTime;
	}

	/// <summary>
	/// Lists up to four input goods as numbered ID and count pairs in fixed slots; supporting a
	/// fifth input means adding new fields here and in whatever fills them.
	/// </summary>
	public struct PtGoodsExchangeInfo
	{
		public System.Int32 TargetGoodsID;
		public byte ExchangeWay;
		public byte CanUseCash;
		public System.Int32 UseGoodsID1;
		public System.Int32 UseGoodsNum1;
		public System.Int32 UseGoodsID2;
		public System.Int32 UseGoodsNum2;
		public System.Int32 UseGoodsID3;
		public System.Int32 UseGoodsNum3;
		public System.Int32 UseGoodsID4;
		public System.Int32 UseGoodsNum4;
	}

	/// <summary>
	/// Prices are kept per currency in separate Int32 fields, while RepairPriceRate is a byte and
	/// so stays in the range 0 to 255.
	/// </summary>
	public struct PtGoodsInfo
	{
		public System.Int32 GoodsID;
		public System.String GoodsName;
		public EnumGoodsClass GoodsClass;
		public System.Int32 SortOrder;
		public System.String BagClass;
		public System.String Icon;
		public System.Int32 CumulateLimit;
		public System.Int32 CashPrice;
		public System.Int32 GoldPrice;
		public System.Int32 CrystalPrice;
		public byte RepairPriceRate;
		public System.Int32 SellPrice;
		public System.String Describe;
		public byte RecOperAct;
		public byte NeedRoleLevel;
		public System.Int32 UnlockNeedCash;
		public byte UseNeedRoleLevel;
		/// <summary>
		/// Ten free string slots with no typed meaning here; any parsing depends on GoodsClass and
		/// happens wherever the struct is read.
		/// </summary>
		public System.String Data01;
		public System.String Data02;
		public System.String Data03;
		public System.String Data04;
		public System.String Data05;
		public System.String Data06;
		public System.String Data07;
		public System.String Data08;
		public System.String Data09;
		public System.String Data10;
	}

	/// <summary>
	/// Current prices sit next to NeedMallLevel and the two byte flags IsHotSell and IsNewSell;
	/// nothing here links these to the base prices in PtGoodsInfo.
	/// </summary>
	public struct PtGoodsMallInfo
	{
		public System.Int32 MallID;
		public System.String ViewClass;
		public System.Int32 GoodsID;
		public byte NeedMallLevel;
		public System.Int32 CurrCashPrice;
		public System.Int32 CurrGoldPrice;
		public System.Int32 CurrCrystalPrice;
		public byte IsHotSell;
		public byte IsNewSell;
	}

	/// <summary>
	/// C_HonorTotal is Int64, while each member's C_Honor in PtGuildMemberInfo and
	/// PtGuildJoinApplyInfo is Int32.
	/// </summary>
	public struct PtGuildInfo
	{
		public System.Int32 GuildID;
		public System.String GuildName;
		public byte Level;
		public System.Int32 Exp;
		public System.Int32 C_UpdNeedExp;
		public System.Int32 CreateUserID;
		public System.String C_CreateRoleName;
		public System.String CreateTime;
		public System.Int32 C_ChairUserID;
		public System.String C_ChairRoleName;
		public System.Int32 GuildFlag;
		public System.String GuildPurpose;
		public System.String GuildBroad;
		public System.Int32 C_MemberCount;
		public System.Int32 C_MaxMemberLimit;
		public System.Int64 C_HonorTotal;
		public byte JoinAuditType;
		public System.Int32 JoinHonorRestrict;
		public byte C_State;
	}

	/// <summary>
	/// Starts with the same GuildID, UserID and C_ fields, in the same order, as PtGuildMemberInfo,
	/// then ends with ApplyTime instead of member data.
	/// </summary>
	public struct PtGuildJoinApplyInfo
	{
		public System.Int32 GuildID;
		public System.Int32 UserID;
		public System.String C_RoleName;
		public System.String C_MemberExpireTime;
		public byte C_IsVip;
		public byte C_Level;
		public System.Int32 C_Honor;
		public System.String ApplyTime;
	}

	/// <summary>
	/// C_IsLocked and C_LockTime are stored separately, so whoever fills this struct must keep the
	/// flag and the time in agreement.
	/// </summary>
	public struct PtGuildMemberInfo
	{
		public System.Int32 GuildID;
		public System.Int32 UserID;
		public System.String C_RoleName;
		public System.String C_MemberExpireTime;
		public byte C_IsVip;
		public byte C_Level;
		public System.Int32 C_Honor;
		public System.Int32 C_Contribution;
		public System.String JoinTime;
		public EnumGuildPostType GuildPost;
		public byte C_IsOnline;
		public byte C_IsLocked;
		public System.String C_LockTime;
	}

	/// <summary>
	/// Integer counterpart of PtKeyValueInfo.
	/// </summary>
	public struct PtIntKeyValueInfo
	{
		public System.Int32 Key;
		public System.Int32 Value;
	}

	/// <summary>
	/// FixDropGoodsList and ten numbered DropGoodsList slots are all raw strings. DropGoodsTimes is
	/// a byte, so it cannot exceed 255.
	/// </summary>
	public struct PtInteractDropGoodsInfo
	{
		public System.Int32 InteractDropID;
		public System.String FixDropGoodsList;
		public byte DropGoodsTimes;
		public System.String DropGoodsList1;
		public System.String DropGoodsList2;
		public System.String DropGoodsList3;
		public System.String DropGoodsList4;
		public System.String DropGoodsList5;
		public System.String DropGoodsList6;
		public System.String DropGoodsList7;
		public System.String DropGoodsList8;
		public System.String DropGoodsList9;
		public System.String DropGoodsList10;
	}

	/// <summary>
	/// DropInteractType is an enum, so a default instance takes that enum's zero value.
	/// </summary>
	public struct PtInteractDropInfo
	{
		public EnumDropInteractType DropInteractType;
		public System.Int32 InteractDropID;
		public System.Int32 OccupyRateBase;
		public System.Int32 OccupyRate;
	}

	/// <summary>
	/// Each Fail callback in the receive interfaces takes this struct as its first argument,
	/// errinfo. A default value has both Key and Value null, so handlers reading them should allow
	/// for that.
	/// </summary>
	public struct PtKeyValueInfo
	{
		public System.String Key;
		public System.String Value;
	}

	public struct PtOnlineUserInfo
	{
		public System.Int32 UserID;
		public System.String RoleName;
		public byte Gender;
		public System.String Icon;
		public byte Level;
	}

	/// <summary>
	/// ID is Int64 while PushNum is Int32. ClientType is a byte whose values are not defined in
	/// this code.
	/// </summary>
	public struct PtPushNotifyInfo
	{
		public System.Int64 ID;
		public System.Int32 GmID;
		public System.String PushTime;
		public System.String NotifyMsg;
		public System.String CmdOper;
		public System.String ExpireTime;
		public byte ClientType;
		public System.String LangType;
		public System.String FilterCond;
		public System.Int32 PushNum;
	}

	/// <summary>
	/// Pairs one EnumRoleProp with the amount AddedVal; a property raised several times would need
	/// several entries.
	/// </summary>
	public struct PtRolePropChangeInfo
	{
		public EnumRoleProp RoleProp;
		public System.Int32 AddedVal;
	}

	/// <summary>
	/// Holds the same five fields as PtOnlineUserInfo, in the same order, plus C_IsOnline.
	/// </summary>
	public struct PtSearchedUserInfo
	{
		public System.Int32 UserID;
		public System.String RoleName;
		public byte Gender;
		public System.String Icon;
		public byte Level;
		public byte C_IsOnline;
	}

	/// <summary>
	/// Keeps an inner Address and Port alongside OutAddress and OutPort, both ports as Int16;
	/// SessionID and Pressure are plain Int32 values.
	/// </summary>
	public struct PtServerInfo
	{
		public System.String ServerName;
		public System.Int16 ServerType;
		public System.String Address;
		public System.Int16 Port;
		public System.String OutAddress;
		public System.Int16 OutPort;
		public System.String LogFile;
		public System.String LogName;
		public System.Int32 MaxUserConnect;
		public System.Int32 SessionID;
		public System.Int32 Pressure;
		public System.String Envirment;
	}

	/// <summary>
	/// A contribution record is identified by SpointID, ViePeriod, GuildID and UserID together;
	/// ViePeriod is a string.
	/// </summary>
	public struct PtSpointContributeInfo
	{
		public System.Int32 SpointID;
		public System.String ViePeriod;
		public System.Int32 GuildID;
		public System.Int32 UserID;
		public System.String C_RoleName;
		public System.Int32 Contribution;
		public System.String LastContributeTime;
	}

	/// <summary>
	/// The top three contributors are held in fixed First, Second and Third field groups, each with
	/// a user ID, role name, contribution and C_AwardCash value, so a fourth rank has no place
	/// here.
	/// </summary>
	public struct PtSpointOccupyInfo
	{
		public System.Int32 SpointID;
		public System.Int32 GuildID;
		public System.String GuildName;
		public System.String OccupyPeriod;
		public System.String OccupyTime;
		public System.Int32 OccupyTroops;
		public System.Int32 FirstUserID;
		public System.String FirstRoleName;
		public System.Int32 FirstContribution;
		public System.Int32 C_AwardCash1;
		public System.Int32 SecondUserID;
		public System.String SecondRoleName;
		public System.Int32 SecondContribution;
		public System.Int32 C_AwardCash2;
		public System.Int32 ThirdUserID;
		public System.String ThirdRoleName;
		public System.Int32 ThirdContribution;
		public System.Int32 C_AwardCash3;
		public byte IsOpen;
		public System.Int32 C_AwardResc;
	}

	/// <summary>
	/// Repeats the fixed three-rank layout of PtSpointOccupyInfo, with every rank field named using
	/// a C_ prefix.
	/// </summary>
	public struct PtSpointVieInfo
	{
		public System.Int32 SpointID;
		public System.String ViePeriod;
		public System.Int32 GuildID;
		public System.String C_GuildName;
		public System.String JoinTime;
		public System.Int32 ContributeTroops;
		public System.String LastContributeTime;
		public System.Int32 C_FirstUserID;
		public System.String C_FirstRoleName;
		public System.Int32 C_FirstContribution;
		public System.Int32 C_SecondUserID;
		public System.String C_SecondRoleName;
		public System.Int32 C_SecondContribution;
		public System.Int32 C_ThirdUserID;
		public System.String C_ThirdRoleName;
		public System.Int32 C_ThirdContribution;
	}

	/// <summary>
	/// One award row per TaskID and GoodsID with a count Num; a task with several goods needs
	/// several rows.
	/// </summary>
	public struct PtTaskAwardInfo
	{
		public System.Int32 TaskID;
		public System.Int32 GoodsID;
		public System.Int32 Num;
		public System.String AwardDesc;
	}

	/// <summary>
	/// CondType decides how Param1 to Param3 are read; all three stay strings here whatever their
	/// type.
	/// </summary>
	public struct PtTaskCondInfo
	{
		public System.Int32 TaskID;
		public byte CondID;
		public EnumTaskCondType CondType;
		public System.String Param1;
		public System.String Param2;
		public System.String Param3;
		public System.String CondDesc;
	}

	/// <summary>
	/// PreTaskID and NeedRoleLevel sit next to each other, and NeedRoleLevel is a byte with the
	/// same range as role Level.
	/// </summary>
	public struct PtTaskInfo
	{
		public System.Int32 TaskID;
		public System.String TaskName;
		public byte TaskType;
		public System.Int32 PreTaskID;
		public byte NeedRoleLevel;
		public System.Int32 FinishableCash;
		public System.String TaskDesc;
	}

	/// <summary>
	/// The beast callbacks send BeastID, State, StateChangeTime, BindCages, CurrHP and
	/// LastHPCalcTime one by one, and those values line up with these fields. A handler keeping a
	/// local copy updates them field by field.
	/// </summary>
	public struct PtUserBeastInfo
	{
		public System.Int32 UserID;
		public System.Int32 BeastID;
		public System.Int32 BeastItemID;
		public byte Quality;
		public byte Rarity;
		public byte Level;
		public System.Int32 InitHP;
		public System.Int32 CurrHP;
		public System.String LastHPCalcTime;
		public System.Int32 InitAK;
		public System.String GetTime;
		public byte State;
		public System.String StateChangeTime;
		public System.Int32 BindCages;
	}

	/// <summary>
	/// A comment is identified by the pair BroadID (Int64) and CommentID (Int32), the same pair
	/// passed to the delete, shield and unshield comment callbacks.
	/// </summary>
	public struct PtUserBroadCommentInfo
	{
		public System.Int64 BroadID;
		public System.Int32 CommentID;
		public System.Int32 SendUserID;
		public System.String SendRoleName;
		public byte SendIsVip;
		public System.String SendMemberExpireTime;
		public byte SendGender;
		public System.String SendIcon;
		public byte SendLevel;
		public System.String CommentContext;
		public System.String SendTime;
		public byte State;
		public System.String StateChangeTime;
	}

	/// <summary>
	/// BroadID is Int64 and matches broadid in the broadcast callbacks. State and StateChangeTime,
	/// and SetTop and SetTopTime, are separate pairs that the set-top, shield and delete notices
	/// update.
	/// </summary>
	public struct PtUserBroadInfo
	{
		public System.Int64 BroadID;
		public System.String LangType;
		public System.Int32 SendUserID;
		public System.String SendRoleName;
		public byte SendIsVip;
		public System.String SendMemberExpireTime;
		public byte SendGender;
		public System.String SendIcon;
		public byte SendLevel;
		public System.String BroadContext;
		public System.String SendTime;
		public byte State;
		public System.String StateChangeTime;
		public byte SetTop;
		public System.String SetTopTime;
		public PtUserBroadCommentList CommentList;
	}

	/// <summary>
	/// Level, State, UpdStartTime, RescStoreNum and LastRescOutTime match the values reported by
	/// the construct, upgrade, finish and gather callbacks. PosX and PosY are Int16, the same type
	/// as the oldPosX and oldPosY sent when a move fails.
	/// </summary>
	public struct PtUserBuildInfo
	{
		public System.Int32 UserID;
		public System.Int32 BuildID;
		public System.Int32 BuildItemID;
		public System.Int16 PosX;
		public System.Int16 PosY;
		public byte Level;
		public byte State;
		public System.String UpdStartTime;
		public byte IsWreck;
		public System.Int32 RescStoreNum;
		public System.String LastRescOutTime;
		public PtUserTrainList TrainList;
		public PtUserPracticeList PracticeList;
	}

	/// <summary>
	/// PosX and PosY are Int16, as in On_LS2C_SetDebrisPosOK. State and CleanStartTime match the
	/// values sent by On_LS2C_DebrisClearOK.
	/// </summary>
	public struct PtUserDebrisInfo
	{
		public System.Int32 UserID;
		public System.Int32 DebrisID;
		public System.Int32 DebrisItemID;
		public System.Int16 PosX;
		public System.Int16 PosY;
		public byte State;
		public System.String GenerateTime;
		public System.String CleanStartTime;
	}

	/// <summary>
	/// Consumption is kept as strings (TroopConsume, MagicConsume, AttachBeastConsume), while
	/// losses of the three resources are Int32. FightBackState and LastFightBackTime form a
	/// separate flag and time pair.
	/// </summary>
	public struct PtUserFightReportInfo
	{
		public System.Int32 UserID;
		public System.String FightTime;
		public System.Int32 RelatedUserID;
		public System.String RelatedRoleName;
		public byte RelatedGender;
		public System.String RelatedIcon;
		public byte RelatedLevel;
		public byte FightResult;
		public System.Int32 GainHonor;
		public System.String TroopConsume;
		public System.String MagicConsume;
		public System.String AttachBeastConsume;
		public System.String VideoName;
		public System.Int32 GoldLoss;
		public System.Int32 CrystalLoss;
		public System.Int32 MarrowLoss;
		public byte FightBackState;
		public System.String LastFightBackTime;
	}

	/// <summary>
	/// A friendship is identified by UserID and FriendUserID together; the friend's display fields
	/// are stored in the same record.
	/// </summary>
	public struct PtUserFriendInfo
	{
		public System.Int32 UserID;
		public System.Int32 FriendUserID;
		public System.String AddTime;
		public System.String AddSource;
		public System.String RoleName;
		public byte IsVip;
		public System.String MemberExpireTime;
		public byte Gender;
		public System.String Icon;
		public byte Level;
	}

	/// <summary>
	/// LogType and LogContext are enums that decide how LogParam, a raw string, is read.
	/// </summary>
	public struct PtUserGameLogInfo
	{
		public System.Int32 UserID;
		public EnumGameLogType LogType;
		public System.Int32 RelatedUserID;
		public System.String RelatedRoleName;
		public byte RelatedGender;
		public System.String RelatedIcon;
		public byte RelatedLevel;
		public System.String LogTime;
		public EnumGameLogContext LogContext;
		public System.String LogParam;
		public byte Audited;
	}

	/// <summary>
	/// GoodsID names the kind of goods and UniqueID tells one stack apart, matching the goods ID
	/// and unique ID pair in On_LS2C_UseRoleUpgradeGoodsFail.
	/// </summary>
	public struct PtUserGoodsInfo
	{
		public System.Int32 UserID;
		public System.Int32 GoodsID;
		public System.String UniqueID;
		public System.Int32 Num;
		public System.String ExpireTime;
	}

	/// <summary>
	/// OnlineSeconds is Int64 while OnlineSecondsToday is Int32. State, StateSetTime and
	/// StateHoldDays, and likewise GagState, GagSetTime and GagHoldMinutes, form groups that must
	/// be set together.
	/// </summary>
	public struct PtUserInfo
	{
		public System.Int32 UserID;
		public System.String LoginName;
		public System.String Password;
		public System.String MacCode;
		public System.String PlatKey;
		public byte RegFrom;
		public System.String RegTime;
		public System.String EMail;
		public System.String IdentityCard;
		public System.Int32 Cash;
		public System.Int64 OnlineSeconds;
		public System.Int32 OnlineSecondsToday;
		public System.String LastOstRecTime;
		public byte State;
		public System.String StateSetTime;
		public System.Int16 StateHoldDays;
		public byte GagState;
		public System.String GagSetTime;
		/// <summary>
		/// A byte, so a stored gag length can be at most 255 minutes.
		/// </summary>
		public byte GagHoldMinutes;
		public byte IsGM;
		public System.String LoginTime;
		public System.String LogoutTime;
		public System.String LoginIP;
	}

	/// <summary>
	/// Same layout as PtUserTroopInfo, with MagicItemID in place of TroopItemID.
	/// </summary>
	public struct PtUserMagicInfo
	{
		public System.Int32 UserID;
		public System.Int32 MagicItemID;
		public System.Int32 Num;
		public byte Level;
		public byte State;
		public System.String UpdStartTime;
	}

	/// <summary>
	/// MailID is Int64. HasAttach is stored apart from Attach, IsReaded apart from ReadTime, and
	/// IsHolded apart from HoldTime, and nothing here keeps each pair in agreement.
	/// </summary>
	public struct PtUserMailInfo
	{
		public System.Int64 MailID;
		public System.Int32 UserID;
		public System.Int32 SendUserID;
		public System.String SendRoleName;
		public byte SendGender;
		public System.String SendIcon;
		public System.String Title;
		public System.String Context;
		public byte HasAttach;
		public System.String Attach;
		public System.String SendTime;
		public byte IsReaded;
		public System.String ReadTime;
		public byte IsHolded;
		public System.String HoldTime;
	}

	/// <summary>
	/// Same layout as PtUserMailInfo without Title and the attachment fields.
	/// </summary>
	public struct PtUserMessageInfo
	{
		public System.Int64 MessageID;
		public System.Int32 UserID;
		public System.Int32 SendUserID;
		public System.String SendRoleName;
		public byte SendGender;
		public System.String SendIcon;
		public System.String Context;
		public System.String SendTime;
		public byte IsReaded;
		public System.String ReadTime;
		public byte IsHolded;
		public System.String HoldTime;
	}

	/// <summary>
	/// Keeps counters for day, week, month, year and total next to LastStatNum; nothing in this
	/// struct resets or rolls them over.
	/// </summary>
	public struct PtUserOperActInfo
	{
		public System.Int32 UserID;
		public System.String OperClass;
		public System.String OperAct;
		public System.String OperData;
		public System.String FirstTime;
		public System.String LastTime;
		public System.Int32 LastStatNum;
		public System.Int32 DayStatNum;
		public System.Int32 WeekStatNum;
		public System.Int32 MonthStatNum;
		public System.Int32 YearStatNum;
		public System.Int32 TotalStatNum;
	}

	/// <summary>
	/// Same layout as PtUserTrainInfo, with MagicItemID in place of TroopItemID.
	/// </summary>
	public struct PtUserPracticeInfo
	{
		public System.Int32 UserID;
		public System.Int32 BuildID;
		public System.Int32 MagicItemID;
		public System.Int32 Num;
		public System.String TrnAddTime;
		public byte State;
		public System.String TrnStartTime;
	}

	/// <summary>
	/// Stores both RankNo and LastRankNo; nothing here works out the movement between them.
	/// </summary>
	public struct PtUserRankInfo
	{
		public System.Int32 RankNo;
		public System.Int32 UserID;
		public System.String RoleName;
		public byte Gender;
		public System.String Icon;
		public byte Level;
		public System.Int32 RankInt;
		public System.Int32 LastRankNo;
	}

	/// <summary>
	/// The three fields a client supplies when creating a role.
	/// </summary>
	public struct PtUserRoleCreateInfo
	{
		public System.String RoleName;
		public byte Gender;
		public System.String Icon;
	}

	/// <summary>
	/// Each PtUser… list type here corresponds to a PtGm… list type in PtGmUserRoleInfo, apart from
	/// OperActList, which both structs declare as PtUserOperActList.
	/// </summary>
	public struct PtUserRoleInfo
	{
		public System.Int32 UserID;
		public System.String RoleName;
		public System.String CreateTime;
		public byte Gender;
		public System.String Icon;
		public System.String UsedInviteCode;
		public System.String MemberExpireTime;
		public System.Int32 Gold;
		public System.Int32 Crystal;
		public System.Int32 Marrow;
		public byte Level;
		public System.Int32 Exp;
		public System.String ProtectStartTime;
		public System.Int32 ProtectHoldSeconds;
		public System.String UnlockGoods;
		public byte AddQueues;
		public System.String LastNotifyTime;
		public System.String LastDebrisGenTime;
		public System.Int32 Honor;
		public System.Int32 TuituSilverCup;
		public System.Int32 TuituGoldCup;
		public System.Int32 UsedMaxBuildID;
		public System.Int16 NewGuidePos;
		public System.Int32 GuildScore;
		public System.Int32 InGuildID;
		public System.String InGuildName;
		public System.Int32 InGuildFlag;
		public byte InGuildPost;
		public System.Int32 FriendNum;
		public System.Int32 ChargedCash;
		public PtUserGoodsList GoodsBag;
		public PtUserBuildList BuildList;
		public PtUserDebrisList DebrisList;
		public PtUserTroopList TroopList;
		public PtUserMagicList MagicList;
		public PtUserBeastList BeastList;
		public PtUserTuituList TuituList;
		public PtUserOperActList OperActList;
		public PtUserTaskList TaskList;
	}

	/// <summary>
	/// Holds only Gender, and it is the rolemodify argument of On_LS2C_ModifyRoleInfoFail.
	/// </summary>
	public struct PtUserRoleModifyInfo
	{
		public byte Gender;
	}

	/// <summary>
	/// AllocSvrList is a PtKeyValueList, so its entries are string pairs.
	/// </summary>
	public struct PtUserSvrInfo
	{
		public System.Int32 UserID;
		public System.String LoginName;
		public System.String MacCode;
		public byte IsGM;
		public System.String LoginTime;
		public System.String LoginIP;
		public System.String Remark;
		public PtKeyValueList AllocSvrList;
	}

	/// <summary>
	/// Keeps only the key fields and DataWhenCreate; the condition's type and parameters are held
	/// in PtTaskCondInfo under the same TaskID and CondID.
	/// </summary>
	public struct PtUserTaskCondInfo
	{
		public System.Int32 UserID;
		public System.Int32 TaskID;
		public byte CondID;
		public System.String DataWhenCreate;
	}

	/// <summary>
	/// Holds no TaskName or TaskType; those come from PtTaskInfo for the same TaskID.
	/// </summary>
	public struct PtUserTaskInfo
	{
		public System.Int32 UserID;
		public System.Int32 TaskID;
		public byte State;
		public System.String AcceptTime;
		public System.String FinishTime;
		public System.Int32 FinishNum;
		public PtUserTaskCondList CondList;
	}

	public struct PtUserTrainInfo
	{
		public System.Int32 UserID;
		public System.Int32 BuildID;
		public System.Int32 TroopItemID;
		public System.Int32 Num;
		public System.String TrnAddTime;
		public byte State;
		public System.String TrnStartTime;
	}

	public struct PtUserTroopInfo
	{
		public System.Int32 UserID;
		public System.Int32 TroopItemID;
		public System.Int32 Num;
		public byte Level;
		public byte State;
		public System.String UpdStartTime;
	}

	/// <summary>
	/// Lacks the C_BreakTimes and C_BreakStatTime fields that PtGmUserTuituInfo adds.
	/// </summary>
	public struct PtUserTuituInfo
	{
		public System.Int32 UserID;
		public System.Int32 TuituID;
		public System.Int32 PointID;
		public byte BreakState;
		public System.String LastBreakTime;
		public System.Int32 PlunderGoldSum;
		public System.Int32 PlunderCrystalSum;
		public System.Int32 PlunderMarrowSum;
	}
}
