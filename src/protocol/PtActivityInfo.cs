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
	/// Codes 1 to 3, with 0 for unknown, so a zero-initialised PtActivityInfo has ActivityType
	/// EAT_Unknown.
	/// </summary>
	public enum EnumActivityType
	{
		EAT_Unknown = 0,
		EAT_GodOfWealth = 1,		//　财神
		EAT_LevelUp = 2,			//　冲级
		EAT_DayPresent4Charge = 3,	//　充值抽奖
	}
	
	/// <summary>
	/// Flat record of one activity. Times are strings, the day limit and the vip and member
	/// requirements are bytes (0 to 255), and there are three integer condition values plus cash
	/// and gold award amounts.
	/// </summary>
	public struct PtActivityInfo
	{
		public EnumActivityType ActivityType;
		public int ActivityID;
		public string ActivityName;
		public string ActivityDescribe;
		public byte DayLimitInGame;
		public string DayLimitBaseTime;
		public string StartTime;
		public string EndTime;
		public byte NeedVip;
		public byte NeedMember;
		public string CondDescribe;
		public int CondValue1;
		public int CondValue2;
		public int CondValue3;
		public string AwardDescribe;
		public int AwardCash;
		public int AwardGold;
		public string AwardGoods;
	}
}
