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
	/// Same values 0, 1 and 9 as dataprotocol.GuildPostType, but it is a separate type, so moving
	/// between the two needs a cast through int.
	/// </summary>
	public enum EnumGuildPostType
	{
		EGPT_Unknown = 0,
		EGPT_Chairman = 1,			//　会长
		EGPT_OrdMember = 9,			//　普通成员
	}

	/// <summary>
	/// Chat line: UserId is an int, and the language, time and message are strings.
	/// </summary>
	public struct PtChatRecordInfo
	{
		public int UserId;
		public string UserName;
		public string LangType;
		public string RecordTime;
		public string RecordMsg;
	}

	/// <summary>
	/// BroadID is a 64-bit long, the same type as the broadcast record's BroadID, while CommentID
	/// is a 32-bit int.
	/// </summary>
	public struct PtCntUserBroadCommentInfo
	{
		public long BroadID;
		public int CommentID;
		public int SendUserID;
		public string SendRoleName;
		public byte SendIsVip;
		public string SendMemberExpireTime;
		public byte SendGender;
		public string SendIcon;
		public byte SendLevel;
		public string CommentContext;
		public string SendTime;
		public byte State;
	}

	/// <summary>
	/// Broadcast post that carries a copy of the sender's profile (name, VIP byte, member expiry,
	/// gender, icon, level). The comment count is held in C_CommentCount as an int.
	/// </summary>
	public struct PtCntUserBroadInfo
	{
		public long BroadID;
		public string LangType;
		public int SendUserID;
		public string SendRoleName;
		public byte SendIsVip;
		public string SendMemberExpireTime;
		public byte SendGender;
		public string SendIcon;
		public byte SendLevel;
		public string BroadContext;
		public string SendTime;
		public byte State;
		public string StateChangeTime;
		public byte SetTop;
		public string SetTopTime;
		public int C_CommentCount;
	}

	/// <summary>
	/// Friend entry carrying a copy of the friend's profile fields, with C_IsOnline as a byte.
	/// </summary>
	public struct PtCntUserFriendInfo
	{
		public int FriendUserID;
		public string AddTime;
		public string AddSource;
		public string RoleName;
		public byte IsVip;
		public string MemberExpireTime;
		public byte Gender;
		public string Icon;
		public byte Level;
		public byte C_IsOnline;
	}
}
