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
	/// Troop stock per TroopItemID: Num is an int, Level and State are bytes and UpdStartTime is a
	/// string.
	/// </summary>
	public struct PtCntUserTroopInfo
	{
		public int TroopItemID;
		public int Num;
		public byte Level;
		public byte State;
		public string UpdStartTime;
	}

	/// <summary>
	/// Magic counterpart with identical field types, identified by MagicItemID.
	/// </summary>
	public struct PtCntUserMagicInfo
	{
		public int MagicItemID;
		public int Num;
		public byte Level;
		public byte State;
		public string UpdStartTime;
	}

	/// <summary>
	/// PtCntUserMagicInfo with UserID added first.
	/// </summary>
	public struct PtGmUserMagicInfo
	{
		public int UserID;
		public int MagicItemID;
		public int Num;
		public byte Level;
		public byte State;
		public string UpdStartTime;
	}
}
