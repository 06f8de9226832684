// !!!!!!!!!!!!!!!!!!!!! 注意，本代码为自动生成代码，请不要更改 ！！！！！！！！！！！！！！！！！！！！！！！！
using System;

using VirtualWorld;

namespace protocol
{
    /// <summary>
    /// 协议结构定义
    /// </summary>
    public partial class METHODS {

		/// <summary>
		/// The field order here is the wire format. Ints, strings and bytes are written back to
		/// back with no tags, so PtUserFriendInfo_Read must consume them in the same sequence and
		/// types, and adding a field means changing both methods together.
		/// </summary>
		public static void PtUserFriendInfo_Write(InStream ins, PtUserFriendInfo v)
		{
			ins.WriteInt(v.UserID);
			ins.WriteInt(v.FriendUserID);
			ins.WriteString(v.AddTime);
			ins.WriteString(v.AddSource);
			ins.WriteString(v.RoleName);
			ins.WriteByte(v.IsVip);
			ins.WriteString(v.MemberExpireTime);
			ins.WriteByte(v.Gender);
			ins.WriteString(v.Icon);
			ins.WriteByte(v.Level);
		}

		/// <summary>
		/// Builds a new instance and fills it in the order the writer emits. A type mismatch
		/// anywhere, such as ReadInt where a string was written, shifts every following field.
		/// </summary>
		public static void PtUserFriendInfo_Read(OutStream os, out PtUserFriendInfo v)
		{
			v = new PtUserFriendInfo();
			v.UserID = os.ReadInt();
			v.FriendUserID = os.ReadInt();
			v.AddTime = os.ReadString();
			v.AddSource = os.ReadString();
			v.RoleName = os.ReadString();
			v.IsVip = os.ReadByte();
			v.MemberExpireTime = os.ReadString();
			v.Gender = os.ReadByte();
			v.Icon = os.ReadString();
			v.Level = os.ReadByte();
		}

		/// <summary>
		/// The message layout leads with a long MessageID, then two ints and a run of strings and
		/// byte flags. It must stay mirrored in PtUserMessageInfo_Read.
		/// </summary>
		public static void PtUserMessageInfo_Write(InStream ins, PtUserMessageInfo v)
		{
			ins.WriteLong(v.MessageID);
			ins.WriteInt(v.UserID);
			ins.WriteInt(v.SendUserID);
			ins.WriteString(v.SendRoleName);
			ins.WriteByte(v.SendGender);
			ins.WriteString(v.SendIcon);
			ins.WriteString(v.Context);
			ins.WriteString(v.SendTime);
			ins.WriteByte(v.IsReaded);
			ins.WriteString(v.ReadTime);
			ins.WriteByte(v.IsHolded);
			ins.WriteString(v.HoldTime);
		}

		/// <summary>
		/// Reads the twelve message fields in the writer's order, so IsReaded and IsHolded are each
		/// read as a single byte between the strings around them.
		/// </summary>
		public static void PtUserMessageInfo_Read(OutStream os, out PtUserMessageInfo v)
		{
			v = new PtUserMessageInfo();
			v.MessageID = os.ReadLong();
			v.UserID = os.ReadInt();
			v.SendUserID = os.ReadInt();
			v.SendRoleName = os.ReadString();
			v.SendGender = os.ReadByte();
			v.SendIcon = os.ReadString();
			v.Context = os.ReadString();
			v.SendTime = os.ReadString();
			v.IsReaded = os.ReadByte();
			v.ReadTime = os.ReadString();
			v.IsHolded = os.ReadByte();
			v.HoldTime = os.ReadString();
		}

		/// <summary>
		/// The mail layout extends the message layout with Title after SendIcon, and with a
		/// HasAttach byte plus an Attach string after Context. The Attach string is written whether
		/// or not the flag is set.
		/// </summary>
		public static void PtUserMailInfo_Write(InStream ins, PtUserMailInfo v)
		{
			ins.WriteLong(v.MailID);
			ins.WriteInt(v.UserID);
			ins.WriteInt(v.SendUserID);
			ins.WriteString(v.SendRoleName);
			ins.WriteByte(v.SendGender);
			ins.WriteString(v.SendIcon);
			ins.WriteString(v.Title);
			ins.WriteString(v.Context);
			ins.WriteByte(v.HasAttach);
			ins.WriteString(v.Attach);
			ins.WriteString(v.SendTime);
			ins.WriteByte(v.IsReaded);
			ins.WriteString(v.ReadTime);
			ins.WriteByte(v.IsHolded);
			ins.WriteString(v.HoldTime);
		}

		/// <summary>
		/// Attach is read unconditionally as well, so both sides stay aligned whatever HasAttach
		/// holds.
		/// </summary>
		public static void PtUserMailInfo_Read(OutStream os, out PtUserMailInfo v)
		{
			v = new PtUserMailInfo();
			v.MailID = os.ReadLong();
			v.UserID = os.ReadInt();
			v.SendUserID = os.ReadInt();
			v.SendRoleName = os.ReadString();
			v.SendGender = os.ReadByte();
			v.SendIcon = os.ReadString();
			v.Title = os.ReadString();
			v.Context = os.ReadString();
			v.HasAttach = os.ReadByte();
			v.Attach = os.ReadString();
			v.SendTime = os.ReadString();
			v.IsReaded = os.ReadByte();
			v.ReadTime = os.ReadString();
			v.IsHolded = os.ReadByte();
			v.HoldTime = os.ReadString();
		}

		/// <summary>
		/// Comment records are keyed by a long BroadID plus an int CommentID. They are the elements
		/// PtUserBroadCommentList_Write emits inside each PtUserBroadInfo.
		/// </summary>
		public static void PtUserBroadCommentInfo_Write(InStream ins, PtUserBroadCommentInfo v)
		{
			ins.WriteLong(v.BroadID);
			ins.WriteInt(v.CommentID);
			ins.WriteInt(v.SendUserID);
			ins.WriteString(v.SendRoleName);
			ins.WriteByte(v.SendIsVip);
			ins.WriteString(v.SendMemberExpireTime);
			ins.WriteByte(v.SendGender);
			ins.WriteString(v.SendIcon);
			ins.WriteByte(v.SendLevel);
			ins.WriteString(v.CommentContext);
			ins.WriteString(v.SendTime);
			ins.WriteByte(v.State);
			ins.WriteString(v.StateChangeTime);
		}

		/// <summary>
		/// Mirrors the writer's thirteen fields, ending with the State byte and the StateChangeTime
		/// string.
		/// </summary>
		public static void PtUserBroadCommentInfo_Read(OutStream os, out PtUserBroadCommentInfo v)
		{
			v = new PtUserBroadCommentInfo();
			v.BroadID = os.ReadLong();
			v.CommentID = os.ReadInt();
			v.SendUserID = os.ReadInt();
			v.SendRoleName = os.ReadString();
			v.SendIsVip = os.ReadByte();
			v.SendMemberExpireTime = os.ReadString();
			v.SendGender = os.ReadByte();
			v.SendIcon = os.ReadString();
			v.SendLevel = os.ReadByte();
			v.CommentContext = os.ReadString();
			v.SendTime = os.ReadString();
			v.State = os.ReadByte();
			v.StateChangeTime = os.ReadString();
		}

		/// <summary>
		/// A broadcast carries its comments inline. The scalar fields go first and the nested
		/// comment list, with its own short count prefix, is appended last, so one call serializes
		/// the whole tree.
		/// </summary>
		public static void PtUserBroadInfo_Write(InStream ins, PtUserBroadInfo v)
		{
			ins.WriteLong(v.BroadID);
			ins.WriteString(v.LangType);
			ins.WriteInt(v.SendUserID);
			ins.WriteString(v.SendRoleName);
			ins.WriteByte(v.SendIsVip);
			ins.WriteString(v.SendMemberExpireTime);
			ins.WriteByte(v.SendGender);
			ins.WriteString(v.SendIcon);
			ins.WriteByte(v.SendLevel);
			ins.WriteString(v.BroadContext);
			ins.WriteString(v.SendTime);
			ins.WriteByte(v.State);
			ins.WriteString(v.StateChangeTime);
			ins.WriteByte(v.SetTop);
			ins.WriteString(v.SetTopTime);
			// This must stay the final write so that the reader's nested list read lines up with
			// it.
			PtUserBroadCommentList_Write(ins, v.CommentList);
		}

		/// <summary>
		/// Decodes the scalar fields, then calls the comment list reader, which fills CommentList
		/// directly through the out argument.
		/// </summary>
		public static void PtUserBroadInfo_Read(OutStream os, out PtUserBroadInfo v)
		{
			v = new PtUserBroadInfo();
			v.BroadID = os.ReadLong();
			v.LangType = os.ReadString();
			v.SendUserID = os.ReadInt();
			v.SendRoleName = os.ReadString();
			v.SendIsVip = os.ReadByte();
			v.SendMemberExpireTime = os.ReadString();
			v.SendGender = os.ReadByte();
			v.SendIcon = os.ReadString();
			v.SendLevel = os.ReadByte();
			v.BroadContext = os.ReadString();
			v.SendTime = os.ReadString();
			v.State = os.ReadByte();
			v.StateChangeTime = os.ReadString();
			v.SetTop = os.ReadByte();
			v.SetTopTime = os.ReadString();
			PtUserBroadCommentList_Read(os, out v.CommentList);
		}

		/// <summary>
		/// Every list codec in this file uses the same framing: a 16-bit count, then each element
		/// in enumeration order via its element codec. Because Count is cast to short, the prefix
		/// can only express up to 32767 entries.
		/// </summary>
		public static void PtUserGoodsList_Write(InStream ins, PtUserGoodsList v) {
			ins.WriteShort((short) v.Count);
			foreach (PtUserGoodsInfo e in v) {
				PtUserGoodsInfo_Write(ins, e);
			}
		}

		/// <summary>
		/// Reads the count, then exactly that many elements, appending them in stream order. A
		/// count of zero or below yields an empty list and reads nothing more.
		/// </summary>
		public static void PtUserGoodsList_Read(OutStream os, out PtUserGoodsList v) {
			v = new PtUserGoodsList();
			short count = os.ReadShort();
			for (short i = 0; i < count; i++) {
				PtUserGoodsInfo info;
				PtUserGoodsInfo_Read(os, out info);
				v.Add(info);
			}
		}


		/// <summary>
		/// Uses the same count-then-elements framing, delegating each entry to
		/// PtUserTrainInfo_Write.
		/// </summary>
		public static void PtUserTrainList_Write(InStream ins, PtUserTrainList v) {
			ins.WriteShort((short) v.Count);
			foreach (PtUserTrainInfo e in v) {
				PtUserTrainInfo_Write(ins, e);
			}
		}

		/// <summary>
		/// The loop index is a short like the count, matching the 16-bit range of the prefix.
		/// </summary>
		public static void PtUserTrainList_Read(OutStream os, out PtUserTrainList v) {
			v = new PtUserTrainList();
			short count = os.ReadShort();
			for (short i = 0; i < count; i++) {
				PtUserTrainInfo info;
				PtUserTrainInfo_Read(os, out info);
				v.Add(info);
			}
		}


		/// <summary>
		/// This and the per-user lists that follow differ only in their element type and element
		/// codec.
		/// </summary>
		public static void PtUserPracticeList_Write(InStream ins, PtUserPracticeList v) {
			ins.WriteShort((short) v.Count);
			foreach (PtUserPracticeInfo e in v) {
				PtUserPracticeInfo_Write(ins, e);
			}
		}

		public static void PtUserPracticeList_Read(OutStream os, out PtUserPracticeList v) {
			v = new PtUserPracticeList();
			short count = os.ReadShort();
			for (short i = 0; i < count; i++) {
				PtUserPracticeInfo info;
				PtUserPracticeInfo_Read(os, out info);
				v.Add(info);
			}
		}


		public static void PtUserBuildList_Write(InStream ins, PtUserBuildList v) {
			ins.WriteShort((short) v.Count);
			foreach (PtUserBuildInfo e in v) {
				PtUserBuildInfo_Write(ins, e);
			}
		}

		/// <summary>
		/// PtUserBuildInfo_Read decodes the entries one by one. The stream carries no total byte
		/// length here, so the count is the only thing telling the reader where the list ends.
		/// </summary>
		public static void PtUserBuildList_Read(OutStream os, out PtUserBuildList v) {
			v = new PtUserBuildList();
			short count = os.ReadShort();
			for (short i = 0; i < count; i++) {
				PtUserBuildInfo info;
				PtUserBuildInfo_Read(os, out info);
				v.Add(info);
			}
		}


		/// <summary>
		/// Each debris entry is written by PtUserDebrisInfo_Write right after the count, with no
		/// separator between entries.
		/// </summary>
		public static void PtUserDebrisList_Write(InStream ins, PtUserDebrisList v) {
			ins.WriteShort((short) v.Count);
			foreach (PtUserDebrisInfo e in v) {
				PtUserDebrisInfo_Write(ins, e);
			}
		}

		public static void PtUserDebrisList_Read(OutStream os, out PtUserDebrisList v) {
			v = new PtUserDebrisList();
			short count = os.ReadShort();
			for (short i = 0; i < count; i++) {
				PtUserDebrisInfo info;
				PtUserDebrisInfo_Read(os, out info);
				v.Add(info);
			}
		}


		/// <summary>
		/// For an empty troop list only the zero count is written.
		/// </summary>
		public static void PtUserTroopList_Write(InStream ins, PtUserTroopList v) {
			ins.WriteShort((short) v.Count);
			foreach (PtUserTroopInfo e in v) {
				PtUserTroopInfo_Write(ins, e);
			}
		}

		public static void PtUserTroopList_Read(OutStream os, out PtUserTroopList v) {
			v = new PtUserTroopList();
			short count = os.ReadShort();
			for (short i = 0; i < count; i++) {
				PtUserTroopInfo info;
				PtUserTroopInfo_Read(os, out info);
				v.Add(info);
			}
		}


		public static void PtUserMagicList_Write(InStream ins, PtUserMagicList v) {
			ins.WriteShort((short) v.Count);
			foreach (PtUserMagicInfo e in v) {
				PtUserMagicInfo_Write(ins, e);
			}
		}

		public static void PtUserMagicList_Read(OutStream os, out PtUserMagicList v) {
			v = new PtUserMagicList();
			short count = os.ReadShort();
			for (short i = 0; i < count; i++) {
				PtUserMagicInfo info;
				PtUserMagicInfo_Read(os, out info);
				v.Add(info);
			}
		}


		public static void PtUserBeastList_Write(InStream ins, PtUserBeastList v) {
			ins.WriteShort((short) v.Count);
			foreach (PtUserBeastInfo e in v) {
				PtUserBeastInfo_Write(ins, e);
			}
		}

		/// <summary>
		/// Each element is read into a local and then appended, so the list order matches the order
		/// in which the writer enumerated it.
		/// </summary>
		public static void PtUserBeastList_Read(OutStream os, out PtUserBeastList v) {
			v = new PtUserBeastList();
			short count = os.ReadShort();
			for (short i = 0; i < count; i++) {
				PtUserBeastInfo info;
				PtUserBeastInfo_Read(os, out info);
				v.Add(info);
			}
		}


		public static void PtUserTuituList_Write(InStream ins, PtUserTuituList v) {
			ins.WriteShort((short) v.Count);
			foreach (PtUserTuituInfo e in v) {
				PtUserTuituInfo_Write(ins, e);
			}
		}

		public static void PtUserTuituList_Read(OutStream os, out PtUserTuituList v) {
			v = new PtUserTuituList();
			short count = os.ReadShort();
			for (short i = 0; i < count; i++) {
				PtUserTuituInfo info;
				PtUserTuituInfo_Read(os, out info);
				v.Add(info);
			}
		}


		public static void PtUserOperActList_Write(InStream ins, PtUserOperActList v) {
			ins.WriteShort((short) v.Count);
			foreach (PtUserOperActInfo e in v) {
				PtUserOperActInfo_Write(ins, e);
			}
		}

		/// <summary>
		/// Operation-activity entries use the same count-prefixed layout. A count that disagrees
		/// with the entries written would make the reader consume bytes belonging to the next
		/// field.
		/// </summary>
		public static void PtUserOperActList_Read(OutStream os, out PtUserOperActList v) {
			v = new PtUserOperActList();
			short count = os.ReadShort();
			for (short i = 0; i < count; i++) {
				PtUserOperActInfo info;
				PtUserOperActInfo_Read(os, out info);
				v.Add(info);
			}
		}


		public static void PtUserTaskCondList_Write(InStream ins, PtUserTaskCondList v) {
			ins.WriteShort((short) v.Count);
			foreach (PtUserTaskCondInfo e in v) {
				PtUserTaskCondInfo_Write(ins, e);
			}
		}

		public static void PtUserTaskCondList_Read(OutStream os, out PtUserTaskCondList v) {
			v = new PtUserTaskCondList();
			short count = os.ReadShort();
			for (short i = 0; i < count; i++) {
				PtUserTaskCondInfo info;
				PtUserTaskCondInfo_Read(os, out info);
				v.Add(info);
			}
		}


		public static void PtUserTaskList_Write(InStream ins, PtUserTaskList v) {
			ins.WriteShort((short) v.Count);
			foreach (PtUserTaskInfo e in v) {
				PtUserTaskInfo_Write(ins, e);
			}
		}

		public static void PtUserTaskList_Read(OutStream os, out PtUserTaskList v) {
			v = new PtUserTaskList();
			short count = os.ReadShort();
			for (short i = 0; i < count; i++) {
				PtUserTaskInfo info;
				PtUserTaskInfo_Read(os, out info);
				v.Add(info);
			}
		}


		public static void PtUserFightReportList_Write(InStream ins, PtUserFightReportList v) {
			ins.WriteShort((short) v.Count);
			foreach (PtUserFightReportInfo e in v) {
				PtUserFightReportInfo_Write(ins, e);
			}
		}

		public static void PtUserFightReportList_Read(OutStream os, out PtUserFightReportList v) {
			v = new PtUserFightReportList();
			short count = os.ReadShort();
			for (short i = 0; i < count; i++) {
				PtUserFightReportInfo info;
				PtUserFightReportInfo_Read(os, out info);
				v.Add(info);
			}
		}


		/// <summary>
		/// Game log entries are written in the list's enumeration order, which the reader
		/// preserves.
		/// </summary>
		public static void PtUserGameLogList_Write(InStream ins, PtUserGameLogList v) {
			ins.WriteShort((short) v.Count);
			foreach (PtUserGameLogInfo e in v) {
				PtUserGameLogInfo_Write(ins, e);
			}
		}

		public static void PtUserGameLogList_Read(OutStream os, out PtUserGameLogList v) {
			v = new PtUserGameLogList();
			short count = os.ReadShort();
			for (short i = 0; i < count; i++) {
				PtUserGameLogInfo info;
				PtUserGameLogInfo_Read(os, out info);
				v.Add(info);
			}
		}


		/// <summary>
		/// Wraps PtUserFriendInfo_Write. Each friend adds two ints, five strings and three bytes
		/// after the count.
		/// </summary>
		public static void PtUserFriendList_Write(InStream ins, PtUserFriendList v) {
			ins.WriteShort((short) v.Count);
			foreach (PtUserFriendInfo e in v) {
				PtUserFriendInfo_Write(ins, e);
			}
		}

		public static void PtUserFriendList_Read(OutStream os, out PtUserFriendList v) {
			v = new PtUserFriendList();
			short count = os.ReadShort();
			for (short i = 0; i < count; i++) {
				PtUserFriendInfo info;
				PtUserFriendInfo_Read(os, out info);
				v.Add(info);
			}
		}


		/// <summary>
		/// Each element is a message record as laid out by PtUserMessageInfo_Write.
		/// </summary>
		public static void PtUserMessageList_Write(InStream ins, PtUserMessageList v) {
			ins.WriteShort((short) v.Count);
			foreach (PtUserMessageInfo e in v) {
				PtUserMessageInfo_Write(ins, e);
			}
		}

		public static void PtUserMessageList_Read(OutStream os, out PtUserMessageList v) {
			v = new PtUserMessageList();
			short count = os.ReadShort();
			for (short i = 0; i < count; i++) {
				PtUserMessageInfo info;
				PtUserMessageInfo_Read(os, out info);
				v.Add(info);
			}
		}


		/// <summary>
		/// Each element is a mail record, including its Attach string, as laid out by
		/// PtUserMailInfo_Write.
		/// </summary>
		public static void PtUserMailList_Write(InStream ins, PtUserMailList v) {
			ins.WriteShort((short) v.Count);
			foreach (PtUserMailInfo e in v) {
				PtUserMailInfo_Write(ins, e);
			}
		}

		public static void PtUserMailList_Read(OutStream os, out PtUserMailList v) {
			v = new PtUserMailList();
			short count = os.ReadShort();
			for (short i = 0; i < count; i++) {
				PtUserMailInfo info;
				PtUserMailInfo_Read(os, out info);
				v.Add(info);
			}
		}


		/// <summary>
		/// PtUserBroadInfo_Write and PtUserBroadInfo_Read call this nested list for CommentList, so
		/// its framing is part of every broadcast record.
		/// </summary>
		public static void PtUserBroadCommentList_Write(InStream ins, PtUserBroadCommentList v) {
			ins.WriteShort((short) v.Count);
			foreach (PtUserBroadCommentInfo e in v) {
				PtUserBroadCommentInfo_Write(ins, e);
			}
		}

		public static void PtUserBroadCommentList_Read(OutStream os, out PtUserBroadCommentList v) {
			v = new PtUserBroadCommentList();
			short count = os.ReadShort();
			for (short i = 0; i < count; i++) {
				PtUserBroadCommentInfo info;
				PtUserBroadCommentInfo_Read(os, out info);
				v.Add(info);
			}
		}


		/// <summary>
		/// Two levels of counts appear on the wire: this outer broadcast count, then inside each
		/// broadcast its own comment count. For example, 2 broadcasts with 3 and 0 comments give
		/// count 2, broadcast A, count 3, three comments, broadcast B, count 0.
		/// </summary>
		public static void PtUserBroadList_Write(InStream ins, PtUserBroadList v) {
			ins.WriteShort((short) v.Count);
			foreach (PtUserBroadInfo e in v) {
				PtUserBroadInfo_Write(ins, e);
			}
		}

		public static void PtUserBroadList_Read(OutStream os, out PtUserBroadList v) {
			v = new PtUserBroadList();
			short count = os.ReadShort();
			for (short i = 0; i < count; i++) {
				PtUserBroadInfo info;
				PtUserBroadInfo_Read(os, out info);
				v.Add(info);
			}
		}


		/// <summary>
		/// Maps each member to a fixed int code from 0 (EST_Unknown) to 12 (EST_Ad) instead of
		/// using the enum's underlying values, so renumbering the C# enum does not change the wire
		/// format. A value matching no case writes nothing.
		/// </summary>
		public static void EnumServerType_Write(InStream ins, EnumServerType v) {
			switch (v) {
				case EnumServerType.EST_Unknown:
					 ins.WriteInt(0);
					 break;
				case EnumServerType.EST_Admin:
					 ins.WriteInt(1);
					 break;
				case EnumServerType.EST_Dbcache:
					 ins.WriteInt(2);
					 break;
				case EnumServerType.EST_Logic:
					 ins.WriteInt(3);
					 break;
				case EnumServerType.EST_Branch:
					 ins.WriteInt(4);
					 break;
				case EnumServerType.EST_Fight:
					 ins.WriteInt(5);
					 break;
				case EnumServerType.EST_Map:
					 ins.WriteInt(6);
					 break;
				case EnumServerType.EST_Rank:
					 ins.WriteInt(7);
					 break;
				case EnumServerType.EST_ProxyAlloc:
					 ins.WriteInt(8);
					 break;
				case EnumServerType.EST_Proxy:
					 ins.WriteInt(9);
					 break;
				case EnumServerType.EST_Gm:
					 ins.WriteInt(10);
					 break;
				case EnumServerType.EST_UpDown:
					 ins.WriteInt(11);
					 break;
				case EnumServerType.EST_Ad:
					 ins.WriteInt(12);
					 break;
			}
		}
		/// <summary>
		/// The inverse of the writer: codes 0 to 12 map back to members, and any other int, such as
		/// 13 or -1, throws an Exception.
		/// </summary>
		public static void EnumServerType_Read(OutStream os, out EnumServerType v) {
			int i = os.ReadInt();
			switch (i) {
				case 0:
					 v = EnumServerType.EST_Unknown;
					 break;
				case 1:
					 v = EnumServerType.EST_Admin;
					 break;
				case 2:
					 v = EnumServerType.EST_Dbcache;
					 break;
				case 3:
					 v = EnumServerType.EST_Logic;
					 break;
				case 4:
					 v = EnumServerType.EST_Branch;
					 break;
				case 5:
					 v = EnumServerType.EST_Fight;
					 break;
				case 6:
					 v = EnumServerType.EST_Map;
					 break;
				case 7:
					 v = EnumServerType.EST_Rank;
					 break;
				case 8:
					 v = EnumServerType.EST_ProxyAlloc;
					 break;
				case 9:
					 v = EnumServerType.EST_Proxy;
					 break;
				case 10:
					 v = EnumServerType.EST_Gm;
					 break;
				case 11:
					 v = EnumServerType.EST_UpDown;
					 break;
				case 12:
					 v = EnumServerType.EST_Ad;
					 break;
				default:
					 throw new Exception("unknown enumeration member!");
			}
		}

		/// <summary>
		/// Uses the same explicit-code scheme for logout reasons, 0 through 8; for example,
		/// ELR_DuplicateLogin goes on the wire as 4.
		/// </summary>
		public static void EnumLogoutReason_Write(InStream ins, EnumLogoutReason v) {
			switch (v) {
				case EnumLogoutReason.ELR_Unknown:
					 ins.WriteInt(0);
					 break;
				case EnumLogoutReason.ELR_ServerClose:
					 ins.WriteInt(1);
					 break;
				case EnumLogoutReason.ELR_UserSelfLogout:
					 ins.WriteInt(2);
					 break;
				case EnumLogoutReason.ELR_UserDisconnect:
					 ins.WriteInt(3);
					 break;
				case EnumLogoutReason.ELR_DuplicateLogin:
					 ins.WriteInt(4);
					 break;
				case EnumLogoutReason.ELR_AgentNotify:
					 ins.WriteInt(5);
					 break;
				case EnumLogoutReason.ELR_AgentConnectClosed:
					 ins.WriteInt(6);
					 break;
				case EnumLogoutReason.ELR_SessionOutTime:
					 ins.WriteInt(7);
					 break;
				case EnumLogoutReason.ELR_GmOper:
					 ins.WriteInt(8);
					 break;
			}
		}
		/// <summary>
		/// Rejects codes outside 0 to 8 with an Exception, so both peers must share the same table
		/// before a reason is added.
		/// </summary>
		public static void EnumLogoutReason_Read(OutStream os, out EnumLogoutReason v) {
			int i = os.ReadInt();
			switch (i) {
				case 0:
					 v = EnumLogoutReason.ELR_Unknown;
					 break;
				case 1:
					 v = EnumLogoutReason.ELR_ServerClose;
					 break;
				case 2:
					 v = EnumLogoutReason.ELR_UserSelfLogout;
					 break;
				case 3:
					 v = EnumLogoutReason.ELR_UserDisconnect;
					 break;
				case 4:
					 v = EnumLogoutReason.ELR_DuplicateLogin;
					 break;
				case 5:
					 v = EnumLogoutReason.ELR_AgentNotify;
					 break;
				case 6:
					 v = EnumLogoutReason.ELR_AgentConnectClosed;
					 break;
				case 7:
					 v = EnumLogoutReason.ELR_SessionOutTime;
					 break;
				case 8:
					 v = EnumLogoutReason.ELR_GmOper;
					 break;
				default:
					 throw new Exception("unknown enumeration member!");
			}
		}

		/// <summary>
		/// ServerType and the two ports are written as shorts, while MaxUserConnect, SessionID and
		/// Pressure are ints. The reader must use the same widths.
		/// </summary>
		public static void PtServerInfo_Write(InStream ins, PtServerInfo v)
		{
			ins.WriteString(v.ServerName);
			ins.WriteShort(v.ServerType);
			ins.WriteString(v.Address);
			ins.WriteShort(v.Port);
			ins.WriteString(v.OutAddress);
			ins.WriteShort(v.OutPort);
			ins.WriteString(v.LogFile);
			ins.WriteString(v.LogName);
			ins.WriteInt(v.MaxUserConnect);
			ins.WriteInt(v.SessionID);
			ins.WriteInt(v.Pressure);
			ins.WriteString(v.Envirment);
		}

		/// <summary>
		/// Reads the twelve server fields back in writer order into a new PtServerInfo.
		/// </summary>
		public static void PtServerInfo_Read(OutStream os, out PtServerInfo v)
		{
			v = new PtServerInfo();
			v.ServerName = os.ReadString();
			v.ServerType = os.ReadShort();
			v.Address = os.ReadString();
			v.Port = os.ReadShort();
			v.OutAddress = os.ReadString();
			v.OutPort = os.ReadShort();
			v.LogFile = os.ReadString();
			v.LogName = os.ReadString();
			v.MaxUserConnect = os.ReadInt();
			v.SessionID = os.ReadInt();
			v.Pressure = os.ReadInt();
			v.Envirment = os.ReadString();
		}

		/// <summary>
		/// The login fields are followed by a nested key-value list, AllocSvrList, written by
		/// PtKeyValueList_Write. It must stay last to match the reader.
		/// </summary>
		public static void PtUserSvrInfo_Write(InStream ins, PtUserSvrInfo v)
		{
			ins.WriteInt(v.UserID);
			ins.WriteString(v.LoginName);
			ins.WriteString(v.MacCode);
			ins.WriteByte(v.IsGM);
			ins.WriteString(v.LoginTime);
			ins.WriteString(v.LoginIP);
			ins.WriteString(v.Remark);
			PtKeyValueList_Write(ins, v.AllocSvrList);
		}

		/// <summary>
		/// Reads the scalar fields, then fills AllocSvrList through the key-value list reader's out
		/// argument.
		/// </summary>
		public static void PtUserSvrInfo_Read(OutStream os, out PtUserSvrInfo v)
		{
			v = new PtUserSvrInfo();
			v.UserID = os.ReadInt();
			v.LoginName = os.ReadString();
			v.MacCode = os.ReadString();
			v.IsGM = os.ReadByte();
			v.LoginTime = os.ReadString();
			v.LoginIP = os.ReadString();
			v.Remark = os.ReadString();
			PtKeyValueList_Read(os, out v.AllocSvrList);
		}

		/// <summary>
		/// Lists servers using the shared short-count framing, with each element encoded by
		/// PtServerInfo_Write.
		/// </summary>
		public static void PtServerInfoList_Write(InStream ins, PtServerInfoList v) {
			ins.WriteShort((short) v.Count);
			foreach (PtServerInfo e in v) {
				PtServerInfo_Write(ins, e);
			}
		}

		/// <summary>
		/// Returns an empty list when the count is zero or negative; otherwise it appends each
		/// decoded PtServerInfo in order.
		/// </summary>
		public static void PtServerInfoList_Read(OutStream os, out PtServerInfoList v) {
			v = new PtServerInfoList();
			short count = os.ReadShort();
			for (short i = 0; i < count; i++) {
				PtServerInfo info;
				PtServerInfo_Read(os, out info);
				v.Add(info);
			}
		}


    }
    /// <summary>
    /// An ArrayList subclass with no added members, so its elements are untyped objects. The
    /// ad-list reply parser obtains it through METHODS.PtAdList_Read.
    /// </summary>
    public class PtAdList : System.Collections.ArrayList
    {
        public PtAdList()
        {

        }
    }
}
