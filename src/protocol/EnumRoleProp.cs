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
	/// Zero is unknown. Level and experience are 1 and 2.
	/// </summary>
	public enum EnumRoleProp
	{
		ERP_Unknown = 0,
		ERP_RoleLevel = 1,		//　角色等级
		ERP_RoleExp = 2,		//　角色经验
	}
}
