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
	/// Zero means update everything. The other values select one section.
	/// </summary>
	public enum EnumUserInfoUpdType
	{
		EUIUT_All = 0,
		EUIUT_LoginInfo = 1,		//　登录信息
		EUIUT_AccountInfo = 2,		//　账号信息
		EUIUT_OnlineInfo = 3,		//　在线信息
		EUIUT_State = 4,			//　状态
		EUIUT_GagState = 5,			//　禁言状态
	};
	
	/// <summary>
	/// Cash is an int, so it cannot exceed 2,147,483,647.
	/// </summary>
	public struct PtCntUserInfo
	{
		public int UserID;
		public string LoginName;
		public string PlatKey;
		public string RegTime;
		public string EMail;
		public string IdentityCard;
		public int Cash;
	}
}
