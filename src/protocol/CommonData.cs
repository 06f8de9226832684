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
	/// Zero is reserved for unknown, so a default-initialised money type never names a real
	/// currency.
	/// </summary>
	public enum EnumMoneyType
	{
		EMT_Unknown = 0,			//　未知
		EMT_Cash = 1,				//　钻币
		EMT_Gold = 2,				//　金币
		EMT_Crystal = 3,			//　水晶
		EMT_Marrow = 4,				//　魔髓
	}

	/// <summary>
	/// Zero means unknown. Real reasons run from 1 to 8.
	/// </summary>
	public enum EnumLogoutReason
	{
		ELR_Unknown = 0,
		ELR_ServerClose = 1,
		ELR_UserSelfLogout = 2,
		ELR_UserDisconnect = 3,
		ELR_DuplicateLogin = 4,
		ELR_AgentNotify = 5,
		ELR_AgentConnectClosed = 6,
		ELR_SessionOutTime = 7,
		ELR_GmOper = 8,
	}
}
