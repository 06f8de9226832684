//---------------------------------------------------------
//------------  !!!WARNING!!!  ---------------------------
//------------ The Codes are Generated Automatically By ---------------
//-------- Dbcache2008_TakidoPack更新.date/Tools/ProtoTool.exe --
//------------ DO NOT MODIFY!!!   ---------------------------
//-------- Breviloquence takes place of verbosity in Codes -------
//---------------------------------------------------------
using System.Net.Sockets ;
using com.quatevo.coder ;


namespace protocol
{
	/// <summary>
	/// Class codes are sparse (0, 8, 60, 91, 98, 99), so code that treats them as consecutive
	/// indexes will miss values.
	/// </summary>
	public enum EnumGoodsClass
	{
		EGC_Unknown = 0,
		EGC_RoleUpgrade = 8,			//　英雄
		EGC_MemberCard = 60,			//　会员卡
		EGC_Chest = 91,					//　箱子
		EGC_GoodsSet = 98,				//　组合物品
		EGC_Others = 99,				//　其他
	}
	
	/// <summary>
	/// Mall entry: current and old prices come in pairs for cash, gold and crystal. The discount,
	/// hot-sell and new-sell flags are bytes.
	/// </summary>
	public struct PtCntGoodsMallInfo
	{
		public string ViewClass;
		public int GoodsID;
		public byte NeedMallLevel;
		public int CurrCashPrice;
		public int OldCashPrice;
		public int CurrGoldPrice;
		public int OldGoldPrice;
		public int CurrCrystalPrice;
		public int OldCrystalPrice;
		public byte IsDiscount;
		public byte IsHotSell;
		public byte IsNewSell;
	}
	
	/// <summary>
	/// Owned goods entry: Num is the count, and UniqueID and ExpireTime are strings.
	/// </summary>
	public struct PtCntUserGoodsInfo
	{
		public int GoodsID;
		public string UniqueID;
		public int Num;
		public string ExpireTime;
		public byte C_HasExpired;
	}
	
	/// <summary>
	/// Adds UserID, C_GoodsName, C_GoodsClass and C_SortOrder to the owned-goods fields. A default
	/// value has C_GoodsClass EGC_Unknown.
	/// </summary>
	public struct PtGmUserGoodsInfo
	{
		public int UserID;
		public int GoodsID;
		public string UniqueID;
		public int Num;
		public string ExpireTime;
		public string C_GoodsName;
		public EnumGoodsClass C_GoodsClass;
		public int C_SortOrder;
		public byte C_HasExpired;
	}
}
