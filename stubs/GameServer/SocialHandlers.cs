// Stand-in for the game's servers: mail, chat and the rank lists, and the social state (mail boxes,
// guilds, the world chat history) kept in the data folder's Social.dat with the game's own codecs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using protocol;
using VirtualWorld;

public partial class GameServer
{
	/// <summary>
	/// Mails a request for the list gets per page, and rows a rank page holds.
	/// </summary>
	public const int PAGE_SIZE = 10;
	
	/// <summary>
	/// World chat records kept for the history a login asks for.
	/// </summary>
	public const int CHAT_HISTORY = 20;
	
	/// <summary>
	/// The cash a world chat message costs, which the client takes before it sends.
	/// </summary>
	public const int WORLD_CHAT_CASH = 1;
	
	private long	mLastMailID;
	private readonly Dictionary<int, List<PtCntUserMailInfo>>	mMails = new Dictionary<int, List<PtCntUserMailInfo>>();
	private readonly List<PtChatRecordInfo>	mChats = new List<PtChatRecordInfo>();
	
	private string SocialFile
	{
		get { return Path.Combine(DataFolder, "Social.dat"); }
	}
	
	private void RegisterSocialHandlers()
	{
		mHandlers[METHODS.ID_C2BS_GetMyMailList] = OnGetMyMailList;
		mHandlers[METHODS.ID_C2BS_ReadMail] = OnReadMail;
		mHandlers[METHODS.ID_C2BS_DelMail] = OnDelMail;
		mHandlers[METHODS.ID_C2BS_CleanMail] = OnCleanMail;
		mHandlers[METHODS.ID_C2RS_WorldChat] = OnWorldChat;
		mHandlers[METHODS.ID_C2RS_GuildChat] = OnGuildChat;
		mHandlers[METHODS.ID_C2RS_GetLastChatRecord] = OnGetLastChatRecord;
		mHandlers[METHODS.ID_C2RS_GetUserRank] = OnGetUserRank;
		mHandlers[METHODS.ID_C2RS_GetMyPeripheryUserRankNo] = OnGetMyPeripheryUserRankNo;
		RegisterGuildHandlers();
	}
	
	private void LoadSocial()
	{
		mMails.Clear();
		mChats.Clear();
		mGuilds.Clear();
		mLastMailID = 0;
		mLastGuildID = 0;
		if(GuildSpointInfoConfig.Dict == null)
		{
			GuildSpointInfoConfig.LoadXML("Xml/GuildSpointInfo");
		}
		if(!File.Exists(SocialFile))
		{
			return;
		}
		OutStream os = new OutStream(File.ReadAllBytes(SocialFile));
		mLastMailID = os.ReadLong();
		for(int n = os.ReadInt(); n > 0; n--)
		{
			int userID = os.ReadInt();
			PtCntUserMailList mails;
			METHODS.PtCntUserMailList_Read(os, out mails);
			mMails[userID] = Items<PtCntUserMailInfo>(mails);
		}
		PtChatRecordList chats;
		METHODS.PtChatRecordList_Read(os, out chats);
		mChats.AddRange(Items<PtChatRecordInfo>(chats));
		LoadGuilds(os);
	}
	
	/// <summary>
	/// Writes the social state; called after each change to it.
	/// </summary>
	private void SaveSocial()
	{
		InStream w = new InStream();
		w.WriteLong(mLastMailID);
		w.WriteInt(mMails.Count);
		foreach(KeyValuePair<int, List<PtCntUserMailInfo>> box in mMails)
		{
			w.WriteInt(box.Key);
			METHODS.PtCntUserMailList_Write(w, Pt<PtCntUserMailList>(box.Value));
		}
		METHODS.PtChatRecordList_Write(w, Pt<PtChatRecordList>(mChats));
		SaveGuilds(w);
		Directory.CreateDirectory(DataFolder);
		File.WriteAllBytes(SocialFile, w.GetByteStream());
	}
	
	/// <summary>
	/// The items of one of the protocol's lists, and the other way round.
	/// </summary>
	private static List<T> Items<T>(ArrayList list)
	{
		List<T> items = new List<T>();
		foreach(object o in list)
		{
			items.Add((T)o);
		}
		return items;
	}
	
	private static L Pt<L>(IEnumerable items) where L : ArrayList, new()
	{
		L list = new L();
		foreach(object o in items)
		{
			list.Add(o);
		}
		return list;
	}
	
	/// <summary>
	/// A failure reply with its error written; the request's fields follow.
	/// </summary>
	private static InStream Fail(short id, string key)
	{
		InStream f = Msg(id);
		WriteError(f, key);
		return f;
	}
	
	private Account FindAccount(int userID)
	{
		return mAccounts.Find(x => x.UserID == userID && x.HasRole);
	}
	
	/// <summary>
	/// Every player who is logged in, but the one given.
	/// </summary>
	private List<Session> Online(Session except)
	{
		return mSessions.FindAll(x => x != except && x.Account != null && x.Account.HasRole);
	}
	
#region Mail
	
	private List<PtCntUserMailInfo> MailBox(int userID)
	{
		List<PtCntUserMailInfo> box;
		if(!mMails.TryGetValue(userID, out box))
		{
			box = new List<PtCntUserMailInfo>();
			mMails[userID] = box;
		}
		return box;
	}
	
	/// <summary>
	/// Puts a mail at the top of the player's box, and hands it on at once if the player is logged in.
	/// </summary>
	private void SendMail(Account to, Account from, string title, string context)
	{
		PtCntUserMailInfo mail = new PtCntUserMailInfo();
		mail.MailID = ++mLastMailID;
		mail.SendUserID = from.UserID;
		mail.SendRoleName = from.Role.RoleName;
		mail.SendGender = from.Role.Gender;
		mail.SendIcon = from.Role.Icon;
		mail.Title = title;
		mail.Context = context;
		mail.SendTime = Now();
		mail.AttachList = new PtCntUserMailAttachList();
		MailBox(to.UserID).Insert(0, mail);
		if(to.Session != null)
		{
			InStream m = Msg(METHODS.ID_BS2C_HasReceiveOneMail);
			METHODS.PtCntUserMailInfo_Write(m, mail);
			Reply(to.Session, m);
		}
	}
	
	/// <summary>
	/// One page of the player's mails, newest first, and the number of pages (at least one).
	/// </summary>
	private void OnGetMyMailList(Session s, OutStream os)
	{
		byte pageno = os.ReadByte();
		if(s.Account == null || !s.Account.HasRole || pageno == 0)
		{
			InStream f = Fail(METHODS.ID_BS2C_GetMyMailListFail, ERR_CANNOT_NOW);
			f.WriteByte(pageno);
			Reply(s, f);
			return;
		}
		List<PtCntUserMailInfo> box = MailBox(s.Account.UserID);
		int from = Math.Min((pageno - 1) * PAGE_SIZE, box.Count);
		InStream m = Msg(METHODS.ID_BS2C_GetMyMailListOK);
		m.WriteByte(pageno);
		m.WriteByte((byte)Math.Max(1, (box.Count + PAGE_SIZE - 1) / PAGE_SIZE));
		METHODS.PtCntUserMailList_Write(m, Pt<PtCntUserMailList>(box.GetRange(from, Math.Min(PAGE_SIZE, box.Count - from))));
		Reply(s, m);
	}
	
	/// <summary>
	/// Marks the mail read; the client expects no answer.
	/// </summary>
	private void OnReadMail(Session s, OutStream os)
	{
		long mailid = os.ReadLong();
		if(s.Account == null)
		{
			return;
		}
		List<PtCntUserMailInfo> box = MailBox(s.Account.UserID);
		int i = box.FindIndex(x => x.MailID == mailid);
		if(i >= 0)
		{
			PtCntUserMailInfo mail = box[i];
			mail.IsReaded = 1;
			box[i] = mail;
			SaveSocial();
		}
	}
	
	private void OnDelMail(Session s, OutStream os)
	{
		long mailid = os.ReadLong();
		if(s.Account == null || MailBox(s.Account.UserID).RemoveAll(x => x.MailID == mailid) == 0)
		{
			InStream f = Fail(METHODS.ID_BS2C_DelMailFail, ERR_CANNOT_NOW);
			f.WriteLong(mailid);
			Reply(s, f);
			return;
		}
		SaveSocial();
		InStream m = Msg(METHODS.ID_BS2C_DelMailOK);
		m.WriteLong(mailid);
		Reply(s, m);
	}
	
	private void OnCleanMail(Session s, OutStream os)
	{
		if(s.Account == null)
		{
			InStream f = Fail(METHODS.ID_BS2C_CleanMailFail, ERR_CANNOT_NOW);
			Reply(s, f);
			return;
		}
		MailBox(s.Account.UserID).Clear();
		SaveSocial();
		Reply(s, Msg(METHODS.ID_BS2C_CleanMailOK));
	}
	
#endregion
	
#region Chat
	
	/// <summary>
	/// A world message costs the sender WORLD_CHAT_CASH; it reaches every other player logged in
	/// and goes into the history.
	/// </summary>
	private void OnWorldChat(Session s, OutStream os)
	{
		string langType = os.ReadString();
		string chatmsg = os.ReadString();
		Account a = s.Account;
		if(a == null || !a.HasRole || a.Cash < WORLD_CHAT_CASH)
		{
			InStream f = Fail(METHODS.ID_RS2C_WorldChatFail, a == null ? ERR_CANNOT_NOW : ERR_NO_CASH);
			f.WriteString(langType);
			f.WriteString(chatmsg);
			Reply(s, f);
			return;
		}
		a.Cash -= WORLD_CHAT_CASH;
		SaveAccount(a);
		
		PtChatRecordInfo record = new PtChatRecordInfo();
		record.UserId = a.UserID;
		record.UserName = a.Role.RoleName;
		record.LangType = langType;
		record.RecordTime = Now();
		record.RecordMsg = chatmsg;
		mChats.Insert(0, record);
		if(mChats.Count > CHAT_HISTORY)
		{
			mChats.RemoveAt(CHAT_HISTORY);
		}
		SaveSocial();
		
		InStream m = Msg(METHODS.ID_RS2C_WorldChatOK);
		m.WriteString(langType);
		m.WriteString(chatmsg);
		Reply(s, m);
		InStream one = Msg(METHODS.ID_RS2C_HaveOneWorldChat);
		one.WriteInt(a.UserID);
		one.WriteString(a.Role.RoleName);
		one.WriteString(langType);
		one.WriteString(chatmsg);
		foreach(Session other in Online(s))
		{
			Reply(other, one);
		}
	}
	
	/// <summary>
	/// A guild message reaches the other members of the sender's guild who are logged in.
	/// </summary>
	private void OnGuildChat(Session s, OutStream os)
	{
		int guildID = os.ReadInt();
		string chatmsg = os.ReadString();
		Account a = s.Account;
		if(a == null || !a.HasRole || guildID == 0 || a.Role.InGuildID != guildID)
		{
			InStream f = Fail(METHODS.ID_RS2C_GuildChatFail, ERR_CANNOT_NOW);
			f.WriteInt(guildID);
			f.WriteString(chatmsg);
			Reply(s, f);
			return;
		}
		InStream m = Msg(METHODS.ID_RS2C_GuildChatOK);
		m.WriteInt(guildID);
		m.WriteString(chatmsg);
		Reply(s, m);
		InStream one = Msg(METHODS.ID_RS2C_HaveOneGuildChat);
		one.WriteInt(guildID);
		one.WriteInt(a.UserID);
		one.WriteString(a.Role.RoleName);
		one.WriteString(chatmsg);
		foreach(Session other in Online(s))
		{
			if(other.Account.Role.InGuildID == guildID)
			{
				Reply(other, one);
			}
		}
	}
	
	/// <summary>
	/// The kept world messages in this language, newest first.
	/// </summary>
	private void OnGetLastChatRecord(Session s, OutStream os)
	{
		string langtype = os.ReadString();
		List<PtChatRecordInfo> records = mChats.FindAll(x => x.LangType == langtype);
		InStream m = Msg(METHODS.ID_RS2C_GetLastChatRecordResult);
		m.WriteString(langtype);
		m.WriteInt(records.Count);
		METHODS.PtChatRecordList_Write(m, Pt<PtChatRecordList>(records));
		Reply(s, m);
	}
	
#endregion
	
#region Rank
	
	/// <summary>
	/// The rank list of this type, computed from the players and guilds now: players by honour,
	/// guilds by their members' honour; ties go to the lower id. A guild's row carries the guild id
	/// as the user id, its flag as the gender and its member count as the icon, as the client reads it.
	/// </summary>
	private List<PtUserRankInfo> RankList(EnumUserRankType ranktype)
	{
		List<PtUserRankInfo> list = new List<PtUserRankInfo>();
		if(ranktype == EnumUserRankType.EURT_Honor)
		{
			foreach(Account a in mAccounts)
			{
				if(a.HasRole)
				{
					PtUserRankInfo r = new PtUserRankInfo();
					r.UserID = a.UserID;
					r.RoleName = a.Role.RoleName;
					r.Gender = a.Role.Gender;
					r.Icon = a.Role.Icon;
					r.Level = a.Role.Level;
					r.RankInt = a.Role.Honor;
					list.Add(r);
				}
			}
		}
		else if(ranktype == EnumUserRankType.EURT_GuildHonor)
		{
			foreach(Guild g in mGuilds)
			{
				PtGuildInfo info = GuildInfo(g);
				PtUserRankInfo r = new PtUserRankInfo();
				r.UserID = info.GuildID;
				r.RoleName = info.GuildName;
				r.Gender = (byte)info.GuildFlag;
				r.Icon = info.C_MemberCount.ToString();
				r.Level = info.Level;
				r.RankInt = (int)info.C_HonorTotal;
				list.Add(r);
			}
		}
		list.Sort((x, y) => x.RankInt != y.RankInt ? y.RankInt.CompareTo(x.RankInt) : x.UserID.CompareTo(y.UserID));
		for(int i = 0; i < list.Count; i++)
		{
			PtUserRankInfo r = list[i];
			r.RankNo = i + 1;
			list[i] = r;
		}
		return list;
	}
	
	/// <summary>
	/// One page of a rank list, and the number of pages (at least one, which the client needs to
	/// finish the list).
	/// </summary>
	private void OnGetUserRank(Session s, OutStream os)
	{
		EnumUserRankType ranktype;
		METHODS.EnumUserRankType_Read(os, out ranktype);
		int pageno = os.ReadInt();
		if(s.Account == null || pageno < 1)
		{
			InStream f = Fail(METHODS.ID_RS2C_GetUserRankFail, ERR_CANNOT_NOW);
			METHODS.EnumUserRankType_Write(f, ranktype);
			f.WriteInt(pageno);
			Reply(s, f);
			return;
		}
		List<PtUserRankInfo> list = RankList(ranktype);
		int from = Math.Min((pageno - 1) * PAGE_SIZE, list.Count);
		InStream m = Msg(METHODS.ID_RS2C_GetUserRankOK);
		METHODS.EnumUserRankType_Write(m, ranktype);
		m.WriteInt(pageno);
		m.WriteInt(Math.Max(1, (list.Count + PAGE_SIZE - 1) / PAGE_SIZE));
		METHODS.PtUserRankList_Write(m, Pt<PtUserRankList>(list.GetRange(from, Math.Min(PAGE_SIZE, list.Count - from))));
		Reply(s, m);
	}
	
	/// <summary>
	/// The player's own place in a rank list and up to radius rows before and after it.
	/// </summary>
	private void OnGetMyPeripheryUserRankNo(Session s, OutStream os)
	{
		EnumUserRankType ranktype;
		METHODS.EnumUserRankType_Read(os, out ranktype);
		byte radius = os.ReadByte();
		List<PtUserRankInfo> list = RankList(ranktype);
		int i = s.Account == null ? -1 : list.FindIndex(x => x.UserID == (ranktype == EnumUserRankType.EURT_GuildHonor ? s.Account.Role.InGuildID : s.Account.UserID));
		if(i < 0)
		{
			InStream f = Fail(METHODS.ID_RS2C_GetMyPeripheryUserRankNoFail, ERR_CANNOT_NOW);
			METHODS.EnumUserRankType_Write(f, ranktype);
			f.WriteByte(radius);
			Reply(s, f);
			return;
		}
		int front = Math.Max(0, i - radius);
		InStream m = Msg(METHODS.ID_RS2C_GetMyPeripheryUserRankNoOK);
		METHODS.EnumUserRankType_Write(m, ranktype);
		m.WriteByte(radius);
		m.WriteInt(i + 1);
		METHODS.PtUserRankInfo_Write(m, list[i]);
		METHODS.PtUserRankList_Write(m, Pt<PtUserRankList>(list.GetRange(front, i - front)));
		METHODS.PtUserRankList_Write(m, Pt<PtUserRankList>(list.GetRange(i + 1, Math.Min(radius, list.Count - i - 1))));
		Reply(s, m);
	}
	
#endregion
}
