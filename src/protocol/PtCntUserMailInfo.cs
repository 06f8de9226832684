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
	/// HasAttach is a separate flag from AttachList, so the two must agree.
	/// </summary>
	public struct PtCntUserMailInfo
	{
		public long MailID;
		public int SendUserID;
		public string SendRoleName;
		public byte SendGender;
		public string SendIcon;
		public string Title;
		public string Context;
		public byte HasAttach;
		public string SendTime;
		public byte IsReaded;
		public byte IsHolded;
		public PtCntUserMailAttachList AttachList;
	}
}
