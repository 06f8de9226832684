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
	/// Beast record: HP and attack each appear as an Init value, a C_Base value and a C_ value,
	/// with CurrHP and LastHPCalcTime alongside. Type, quality, rarity, level and C_MaxLevel are
	/// bytes, so each fits in 0 to 255.
	/// </summary>
	public struct PtCntUserBeastInfo
	{
		public int BeastID;
		public int BeastItemID;
		public byte C_BeastType;
		public byte Quality;
		public byte Rarity;
		public byte Level;
		public byte C_MaxLevel;
		public int C_UpgradeMarrow;
		public int InitHP;
		public int C_BaseMaxHP;
		public int C_MaxHP;
		public int CurrHP;
		public string LastHPCalcTime;
		public int InitAK;
		public int C_BaseAK;
		public int C_AK;
		public string GetTime;
		public byte State;
		public string StateChangeTime;
		public int BindCages;
	}

	/// <summary>
	/// Field for field the same as PtCntUserBeastInfo apart from the leading UserID. The two are
	/// distinct struct types, so converting between them means copying each field.
	/// </summary>
	public struct PtGmUserBeastInfo
	{
		public int UserID;
		public int BeastID;
		public int BeastItemID;
		public byte C_BeastType;
		public byte Quality;
		public byte Rarity;
		public byte Level;
		public byte C_MaxLevel;
		public int C_UpgradeMarrow;
		public int InitHP;
		public int C_BaseMaxHP;
		public int C_MaxHP;
		public int CurrHP;
		public string LastHPCalcTime;
		public int InitAK;
		public int C_BaseAK;
		public int C_AK;
		public string GetTime;
		public byte State;
		public string StateChangeTime;
		public int BindCages;
	}
}
