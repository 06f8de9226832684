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
	/// EURT_Count is 4, one past the last rank type, for sizing per-type tables.
	/// </summary>
	public enum EnumUserRankType
	{
		EURT_Unknown = 0,
		EURT_Honor = 1,
		EURT_UserLevel = 2,
		EURT_GuildHonor = 3,
		EURT_Count = 4,
	}
}
