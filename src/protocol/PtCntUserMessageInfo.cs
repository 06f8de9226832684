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
	/// MessageID is a long, while user IDs here are ints.
	/// </summary>
	public struct PtCntUserMessageInfo
	{
		public long MessageID;
		public int SendUserID;
		public string SendRoleName;
		public byte SendGender;
		public string SendIcon;
		public string Context;
		public string SendTime;
		public byte IsReaded;
		public byte IsHolded;
	}
}
