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
	/// EGLT_Count is 6, one past the highest type (5), so a table indexed by type needs 6 slots.
	/// Slots 0 and 1 belong to no named type besides Unknown.
	/// </summary>
	public enum EnumGameLogType
	{
		EGLT_Unknown = 0,
		EGLT_Event = 2,			//　用户事件
		EGLT_SelfRec = 3,		//　自身收益
		EGLT_Expense = 4,		//　现金消费
		EGLT_FriendApply = 5,	//　好友申请
		EGLT_Count = 6,			//　类型个数
	}
	/// <summary>
	/// Context codes are grouped by hundreds: 4xx for goods and payments, 5xx for friend events.
	/// </summary>
	public enum EnumGameLogContext
	{
		EGLC_Unknown = 0,
		EGLC_GoodsExpired = 401,	//　物品到期
		EGLC_BuyGoods = 404,		//　购买物品
		EGLC_RepaireGoods = 405,	//　修理物品
		EGLC_Recharge = 406,		//　充值
		EGLC_FriendApply = 501,		//　好友申请
	}

	/// <summary>
	/// LogParam is a free-form string whose meaning depends on LogContext.
	/// </summary>
	public struct PtCntUserGameLogInfo
	{
		public EnumGameLogType LogType;
		public int RelatedUserID;
		public string RelatedRoleName;
		public byte RelatedGender;
		public string RelatedIcon;
		public byte RelatedLevel;
		public string LogTime;
		public EnumGameLogContext LogContext;
		public string LogParam;
		public byte Audited;
	}

	/// <summary>
	/// ID is a long. MoneyLeft is the balance after MoneyChanged was applied.
	/// </summary>
	public struct PtCashLogInfo
	{
		public long ID;
		public int UserID;
		public string RoleName;
		public byte OperType;
		public int MoneyChanged;
		public int MoneyLeft;
		public string Remark;
		public string LogTime;
	}
}
