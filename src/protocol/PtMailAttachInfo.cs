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
	/// Attachment as sent: goods, unique instance and count only.
	/// </summary>
	public struct PtCntMailAttachSendInfo
	{
		public int GoodsID;
		public string UniqueID;
		public int Num;
	}
	
	/// <summary>
	/// AttachID is a byte, so one mail carries at most 256 distinct attachment IDs. IsTaked marks
	/// an attachment already claimed.
	/// </summary>
	public struct PtCntUserMailAttachInfo
	{
		public byte AttachID;
		public int GoodsID;
		public string UniqueID;
		public int Num;
		public string ExpireTime;
		public byte IsTaked;
	}
}
