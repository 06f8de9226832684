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
	/// Only the unknown value exists, so any EnumDropInteractType is 0 unless it is cast from
	/// another integer.
	/// </summary>
	public enum EnumDropInteractType
	{
		EDIT_Unknown = 0,
	}
	
	/// <summary>
	/// Building record: a grid position in signed 16-bit coordinates (-32768 to 32767), level and
	/// state as bytes, times as strings, and nested train and practice list values.
	/// </summary>
	public struct PtCntUserBuildInfo
	{
		public int BuildID;
		public int BuildItemID;
		public short PosX;
		public short PosY;
		public byte Level;
		public byte State;
		public string UpdStartTime;
		public byte IsWreck;
		public int RescStoreNum;
		public string LastRescOutTime;
		public PtCntUserTrainList TrainList;
		public PtCntUserPracticeList PracticeList;
	}
	
	/// <summary>
	/// Debris record with the same short position pair as buildings, and its generate and
	/// clean-start times as strings.
	/// </summary>
	public struct PtCntUserDebrisInfo
	{
		public int DebrisID;
		public int DebrisItemID;
		public short PosX;
		public short PosY;
		public byte State;
		public string GenerateTime;
		public string CleanStartTime;
	}
	
	/// <summary>
	/// Fight report: gold, crystal and marrow losses are ints, the consumption fields are strings,
	/// and the result and fight-back state are bytes.
	/// </summary>
	public struct PtCntUserFightReportInfo
	{
		public string FightTime;
		public int RelatedUserID;
		public string RelatedRoleName;
		public byte RelatedGender;
		public string RelatedIcon;
		public byte RelatedLevel;
		public byte FightResult;
		public int GainHonor;
		public string TroopConsume;
		public string MagicConsume;
		public string AttachBeastConsume;
		public string VideoName;
		public int GoldLoss;
		public int CrystalLoss;
		public int MarrowLoss;
		public byte FightBackState;
		public string LastFightBackTime;
	}
	
	/// <summary>
	/// Holds the PtCntUserBuildInfo fields plus UserID and C_BuildName, and uses the PtGm list
	/// types for training and practice.
	/// </summary>
	public struct PtGmUserBuildInfo
	{
		public int UserID;
		public int BuildID;
		public string C_BuildName;
		public int BuildItemID;
		public short PosX;
		public short PosY;
		public byte Level;
		public byte State;
		public string UpdStartTime;
		public byte IsWreck;
		public int RescStoreNum;
		public string LastRescOutTime;
		public PtGmUserTrainList TrainList;
		public PtGmUserPracticeList PracticeList;
	}
	
	/// <summary>
	/// PtCntUserDebrisInfo with UserID and C_DebrisName added.
	/// </summary>
	public struct PtGmUserDebrisInfo
	{
		public int UserID;
		public int DebrisID;
		public string C_DebrisName;
		public int DebrisItemID;
		public short PosX;
		public short PosY;
		public byte State;
		public string GenerateTime;
		public string CleanStartTime;
	}
}
