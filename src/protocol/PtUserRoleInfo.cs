//---------------------------------------------------------
//------------  !!!WARNING!!!  ---------------------------
//------------ The Codes are Generated Automatically By ---------------
//-------- Dbcache2008_TakidoPack更新.date/Tools/ProtoTool.exe --
//------------ DO NOT MODIFY!!!   ---------------------------
//-------- Breviloquence takes place of verbosity in Codes -------
//---------------------------------------------------------
using System.Net.Sockets ;
using com.quatevo.coder ;
using protocol ;


namespace protocol
{
	/// <summary>
	/// Update-type codes 0 to 10 in declaration order; EURUT_All and EURUT_AllIns are distinct
	/// values, 0 and 1.
	/// </summary>
	public enum EnumUserRoleUpdType
	{
		EURUT_All = 0,
		EURUT_AllIns = 1,
		EURUT_RoleBase = 2,
		EURUT_Member = 3,
		EURUT_Money = 4,
		EURUT_LevelInfo = 5,
		EURUT_Protect = 6,
		EURUT_UnlockInfo = 7,
		EURUT_ValueData = 8,
		EURUT_GuildInfo = 9,
		EURUT_StaticNum = 10,
	};
	
	/// <summary>
	/// Role snapshot: Gold, Crystal and Marrow are ints and Level is a byte, capped at 255.
	/// InGuildPost is a byte wide enough for the guild post codes. Seven nested list fields hold
	/// goods, buildings, debris, troops, magic, beasts and Tuitu entries.
	/// </summary>
	public struct PtCntUserRoleInfo
	{
		public int UserID;
		public string RoleName;
		public string CreateTime;
		public byte Gender;
		public string Icon;
		public string C_MyInviteCode;
		public string MemberExpireTime;
		public byte C_IsVip;
		public int Gold;
		public int Crystal;
		public int Marrow;
		public byte Level;
		public int Exp;
		public int C_UpgradeExp;
		public int Honor;
		public int TuituSilverCup;
		public int TuituGoldCup;
		public int InGuildID;
		public string InGuildName;
		public int InGuildFlag;
		public byte InGuildPost;
		public PtCntUserGoodsList GoodsBag;
		public PtCntUserBuildList BuildList;
		public PtCntUserDebrisList DebrisList;
		public PtCntUserTroopList TroopList;
		public PtCntUserMagicList MagicList;
		public PtCntUserBeastList BeastList;
		public PtCntUserTuituList TuituList;
	}
	
	/// <summary>
	/// Protection is held as a start-time string plus ProtectHoldSeconds, with three separate
	/// C_LastBuyTime4Protect strings numbered 1 to 3. AddQueues is a byte and NewGuidePos is a
	/// short.
	/// </summary>
	public struct PtCntUserSelfInfo
	{
		public int UserID;
		public string UsedInviteCode;
		public string ProtectStartTime;
		public int ProtectHoldSeconds;
		public string C_LastBuyTime4Protect1;
		public string C_LastBuyTime4Protect2;
		public string C_LastBuyTime4Protect3;
		public string UnlockGoods;
		public byte AddQueues;
		public int UsedMaxBuildID;
		public short NewGuidePos;
		public int GuildScore;
	}
	
	/// <summary>
	/// One consecutive-login award row: ContinuousDay is a byte, the award amounts are ints and
	/// AwardGoodsID is a string.
	/// </summary>
	public struct PtContinuousLoginAwardInfo
	{
		public byte ContinuousDay;
		public int AwardCash;
		public int AwardGold;
		public int AwardCrystal;
		public string AwardGoodsID;
	}
}
