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
	/// Client-side activity view. Same identity fields as PtActivityInfo, but without the numeric
	/// condition and award values, plus a State byte.
	/// </summary>
	public struct PtCntActivityInfo
	{
		public EnumActivityType ActivityType;
		public int ActivityID;
		public string ActivityName;
		public string ActivityDescribe;
		public string ActivityStartTime;
		public string ActivityEndTime;
		public byte NeedVip;
		public byte NeedMember;
		public string CondDescribe;
		public string AwardDescribe;
		public string ActiveParam;
		public byte State;
	}
}
