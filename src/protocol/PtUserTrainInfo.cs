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
	/// Training entry identified by BuildID and TroopItemID; Num is the count, State is a byte and
	/// both times are strings.
	/// </summary>
	public struct PtCntUserTrainInfo
	{
		public int BuildID;
		public int TroopItemID;
		public int Num;
		public string TrnAddTime;
		public byte State;
		public string TrnStartTime;
	}

	/// <summary>
	/// Same shape as the training entry, with MagicItemID in place of TroopItemID.
	/// </summary>
	public struct PtCntUserPracticeInfo
	{
		public int BuildID;
		public int MagicItemID;
		public int Num;
		public string TrnAddTime;
		public byte State;
		public string TrnStartTime;
	}

	/// <summary>
	/// PtCntUserPracticeInfo with UserID placed first.
	/// </summary>
	public struct PtGmUserPracticeInfo
	{
		public int UserID;
		public int BuildID;
		public int MagicItemID;
		public int Num;
		public string TrnAddTime;
		public byte State;
		public string TrnStartTime;
	}
}
