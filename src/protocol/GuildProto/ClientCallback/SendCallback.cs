/*
 * Encodes guild requests from the client as byte arrays, one static method per message. Each
 * method builds its own InStream, writes a short message tag first and then its arguments in a
 * fixed order, and returns GetByteStream(), so calls share no state and can run in any order.
 * Whatever reads these bytes must use the same order and field types. Inserting, removing or
 * reordering a write shifts every later field of that message. Arguments are written as given,
 * with no range, null or length checks here.
 */
using VirtualWorld;
namespace protocol.GuildProto.ClientCallback
{
	/// <summary>
	/// 集团功能：消息发送回调类;
	/// </summary>
	public class SendCallback
	{
		/// <summary>
		/// The class has no fields and the constructor does nothing. Every builder is static, so an
		/// instance is never needed.
		/// </summary>
		public SendCallback()
		{
			//default construct;
		}
		/// <summary>
		/// C2R_CreateGuild;
		/// </summary>
		public static byte[] C2RS_CreateGuild(string guildName,int guildFlag,
			string guildPurpose,string guildBroad,byte joinAuditType,int joinHonorRestrict)
		{
			InStream os=new InStream();
			// The short tag goes first so a reader can choose a parser from it before touching any
			// field. The ReceiveRequest Parse methods work this way: they read a short and switch
			// on it.
			os.WriteShort(1456);
			os.WriteString(guildName);
			os.WriteInt(guildFlag);
			os.WriteString(guildPurpose);
			os.WriteString(guildBroad);
			// joinAuditType is written as a single byte and joinHonorRestrict as an int, so a
			// reader must use exactly these widths to stay aligned.
			os.WriteByte(joinAuditType);
			os.WriteInt(joinHonorRestrict);
			return os.GetByteStream();
		}

		/// <summary>
		/// C2RS_ModifyGuildInfo;
		/// </summary>
		public static byte[] C2RS_ModifyGuildInfo(int guildID,string guildName,int guildFlag,
			string guildPurpose,string guildBroad,byte joinAuditType,int joinHonorRestrict)
		{
			InStream os=new InStream();
			os.WriteShort(1459);
			// Apart from the guildID int inserted right after the tag, the field sequence matches
			// C2RS_CreateGuild. A reader of one message cannot parse the other.
			os.WriteInt(guildID);
			os.WriteString(guildName);
			os.WriteInt(guildFlag);
			os.WriteString(guildPurpose);
			os.WriteString(guildBroad);
			os.WriteByte(joinAuditType);
			os.WriteInt(joinHonorRestrict);
			return os.GetByteStream();
		}
		
		/// <summary>
		/// C2RS_GetGuildList;
		/// </summary>
		public static byte[] C2RS_GetGuildList(int pageno,int numperpage)
		{
			InStream os=new InStream();
			os.WriteShort(1462);
			// Paging values are passed through unchanged, pageno before numperpage, with no check
			// that either is positive.
			os.WriteInt(pageno);
			os.WriteInt(numperpage);
			return os.GetByteStream();
		}
		
		/// <summary>
		/// C2RS_ViewGuild;
		/// </summary>
		public static byte[] C2RS_ViewGuild(int guildID)
		{
			InStream os=new InStream();
			os.WriteShort(1573);
			os.WriteInt(guildID);
			return os.GetByteStream();
		}
		
		/// <summary>
		/// C2RS_SearchGuild;
		/// </summary>
		public static byte[] C2RS_SearchGuild(string guildName)
		{
			InStream os=new InStream();
			os.WriteShort(1470);
			// Only the name string is sent, with no trimming or empty check done here.
			os.WriteString(guildName);
			return os.GetByteStream();
		}
		
		/// <summary>
		/// C2LS_ApplyJoinGuild;
		/// </summary>
		public static byte[] C2LS_ApplyJoinGuild(int guildID)
		{
			InStream os=new InStream();
			os.WriteShort(1559);
			// Carries only the guild ID; no applicant ID is written into this message.
			os.WriteInt(guildID);
			return os.GetByteStream();
		}
		
		/// <summary>
		/// C2RS_GetGuildJoinApplyList;
		/// </summary>
		public static byte[] C2RS_GetGuildJoinApplyList(int guildID,int pageno,int numperpage)
		{
			InStream os=new InStream();
			// The layout (guildID, pageno, numperpage) is identical to C2RS_GetGuildMemberList, so
			// only the tag tells the two messages apart.
			os.WriteShort(1489);
			os.WriteInt(guildID);
			os.WriteInt(pageno);
			os.WriteInt(numperpage);
			return os.GetByteStream();
		}
		
		/// <summary>
		/// C2RS_AuditGuildJoinApply;
		/// </summary>
		public static byte[] C2RS_AuditGuildJoinApply(int guildID,int applyUserID,byte auditResult)
		{
			InStream os=new InStream();
			os.WriteShort(1491);
			os.WriteInt(guildID);
			os.WriteInt(applyUserID);
			// auditResult is one byte after the applicant's user ID; its allowed values are not
			// checked here.
			os.WriteByte(auditResult);
			return os.GetByteStream();
		}
		
		/// <summary>
		/// C2RS_GetGuildMemberList;
		/// </summary>
		public static byte[] C2RS_GetGuildMemberList(int guildID,int pageno,int numperpage)
		{
			InStream os=new InStream();
			os.WriteShort(1497);
			os.WriteInt(guildID);
			os.WriteInt(pageno);
			os.WriteInt(numperpage);
			return os.GetByteStream();
		}
		
		/// <summary>
		/// C2RS_GuildBroadMail;
		/// </summary>
		public static byte[] C2RS_GuildBroadMail(int guildid,string title,string context)
		{
			InStream os=new InStream();
			os.WriteShort(1641);
			os.WriteInt(guildid);
			// The title string is written before the context string; swapping the two arguments
			// swaps them for the reader.
			os.WriteString(title);
			os.WriteString(context);
			return os.GetByteStream();
		}
		
		/// <summary>
		/// C2RS_QuitGuild;
		/// </summary>
		public static byte[] C2RS_QuitGuild(int guildID)
		{
			InStream os=new InStream();
			os.WriteShort(1499);
			// This sends just a guildID after its tag, as do C2RS_ViewGuild, C2RS_DisbandGuild and
			// several others here. Only the tag distinguishes these messages.
			os.WriteInt(guildID);
			return os.GetByteStream();
		}
		
		/// <summary>
		/// C2RS_KickOffGuild;
		/// </summary>
		public static byte[] C2RS_KickOffGuild(int guildID,int kickedUserID)
		{
			InStream os=new InStream();
			os.WriteShort(1503);
			os.WriteInt(guildID);
			os.WriteInt(kickedUserID);
			return os.GetByteStream();
		}
		
		/// <summary>
		/// C2RS_ChangeGuildChairman;         
		/// </summary>
		public static byte[] C2RS_ChangeGuildChairman(int guildID,int newChairmanUserID)
		{
			InStream os=new InStream();
			os.WriteShort(1507);
			os.WriteInt(guildID);
			os.WriteInt(newChairmanUserID);
			return os.GetByteStream();
		}
		
		/// <summary>
		/// C2RS_DisbandGuild;
		/// </summary>
		public static byte[] C2RS_DisbandGuild(int guildID)
		{
			InStream os=new InStream();
			os.WriteShort(1534);
			os.WriteInt(guildID);
			return os.GetByteStream();
		}
		
		/// <summary>
		/// C2LS_QuyContributeGuildResc;
		/// </summary>
		public static byte[] C2LS_QuyContributeGuildResc(int guildID)
		{
			InStream os=new InStream();
			os.WriteShort(1674);
			os.WriteInt(guildID);
			return os.GetByteStream();
		}
		
		/// <summary>
		/// C2RS_ContributeGuildResc;
		/// </summary>
		public static byte[] C2RS_ContributeGuildResc(int guildID,byte rescType,int rescNum)
		{
			InStream os=new InStream();
			os.WriteShort(1668);
			os.WriteInt(guildID);
			// rescType goes out as one byte and rescNum as an int, in that order, after guildID.
			os.WriteByte(rescType);
			os.WriteInt(rescNum);
			return os.GetByteStream();
		}

		/// <summary>
		/// C2RS_GetSpointOccupyList;
		/// </summary>
		public static byte[] C2RS_GetSpointOccupyList()
		{
			InStream os=new InStream();
			// A tag-only message: nothing follows the tag.
			os.WriteShort(1677);
			return os.GetByteStream();
		}

		/// <summary>
		/// C2RS_GetGuildSpointOccupy;
		/// </summary>
		public static byte[] C2RS_GetGuildSpointOccupy(int guildID)
		{
			InStream os=new InStream();
			os.WriteShort(1713);
			os.WriteInt(guildID);
			return os.GetByteStream();
		}
		
		/// <summary>
		/// C2RS_GetSpointVieList;
		/// </summary>
		public static byte[] C2RS_GetSpointVieList(int spointID,int guildID)
		{
			InStream os=new InStream();
			os.WriteShort(1691);
			// spointID comes before guildID here and in the two contribute-list messages.
			// C2RS_GuildJoinSpointVie and C2RS_GuildSpointContribute put guildID first, so callers
			// must follow each method's parameter order rather than assume a shared layout.
			os.WriteInt(spointID);
			os.WriteInt(guildID);
			return os.GetByteStream();
		}
		
		/// <summary>
		/// C2RS_GetGuildSpointVie;
		/// </summary>
		public static byte[] C2RS_GetGuildSpointVie(int guildID)
		{
			InStream os=new InStream();
			os.WriteShort(1716);
			os.WriteInt(guildID);
			return os.GetByteStream();
		}
		
		/// <summary>
		/// C2RS_GetSpointContributeList;
		/// </summary>
		public static byte[] C2RS_GetSpointContributeList(int spointID,int guildID)
		{
			InStream os=new InStream();
			os.WriteShort(1696);
			os.WriteInt(spointID);
			os.WriteInt(guildID);
			return os.GetByteStream();
		}
		
		/// <summary>
		/// C2RS_GetMySpointContribute;
		/// </summary>
		public static byte[] C2RS_GetMySpointContribute(int spointID,int guildID)
		{
			InStream os=new InStream();
			os.WriteShort(1698);
			os.WriteInt(spointID);
			os.WriteInt(guildID);
			return os.GetByteStream();
		}
		
		/// <summary>
		/// C2RS_GuildJoinSpointVie;
		/// </summary>
		public static byte[] C2RS_GuildJoinSpointVie(int guildID,int spointID,byte confirmOver)
		{
			InStream os=new InStream();
			os.WriteShort(1701);
			os.WriteInt(guildID);
			os.WriteInt(spointID);
			// confirmOver is the trailing byte after the two ints.
			os.WriteByte(confirmOver);
			return os.GetByteStream();
		}

		/// <summary>
		/// C2LS_QuyGuildSpointContribute;
		/// </summary>
		public static byte[] C2LS_QuyGuildSpointContribute()
		{
			InStream os=new InStream();
			// Another tag-only message with no payload.
			os.WriteShort(1720);
			return os.GetByteStream();
		}
		
		/// <summary>
		/// C2RS_GuildSpointContribute;
		/// </summary>
		public static byte[] C2RS_GuildSpointContribute(int guildID,int spointID,int troopItemID,int num)
		{
			InStream os=new InStream();
			os.WriteShort(1707);
			os.WriteInt(guildID);
			os.WriteInt(spointID);
			os.WriteInt(troopItemID);
			os.WriteInt(num);
			return os.GetByteStream();
		}
		
		/// <summary>
		/// C2RS_QuyTakeSpointAward;
		/// </summary>
		public static byte[] C2RS_QuyTakeSpointAward(int guildID)
		{
			InStream os=new InStream();
			// C2RS_QuyTakeSpointAward and C2RS_TakeSpointAward send identical payloads (just
			// guildID); only their tags differ.
			os.WriteShort(1736);
			os.WriteInt(guildID);
			return os.GetByteStream();
		}
		
		/// <summary>
		/// C2RS_TakeSpointAward;
		/// </summary>
		public static byte[] C2RS_TakeSpointAward(int guildID)
		{
			InStream os=new InStream();
			os.WriteShort(1727);
			os.WriteInt(guildID);
			return os.GetByteStream();
		}
	}
}
