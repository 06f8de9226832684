// Stand-in for the game's servers: the guilds (create, view, search, join and audit, members, guild
// mail, quit, kick, chairman, disband, resource gifts and levels) and this week's stronghold bids.
// It doesn't settle the weekly stronghold war, so no guild holds a stronghold and no award waits.
using System;
using System.Collections.Generic;
using dataprotocol;
using protocol;
using VirtualWorld;

public partial class GameServer
{
	/// <summary>
	/// Guild exp a level needs is the level times GUILD_LEVEL_EXP; levels go up to the guild hall's.
	/// </summary>
	public const int GUILD_LEVEL_EXP = 1000;
	public const int GUILD_MAX_LEVEL = 3;
	
	/// <summary>
	/// Renaming a guild costs this cash, which the client takes before it asks.
	/// </summary>
	public const int GUILD_RENAME_CASH = 100;
	
	/// <summary>
	/// The n-th gift of a resource in a day (from 0) is n + 1 times this; it gives a hundredth of it
	/// as marrow, a tenth as guild exp and a twentieth as guild score.
	/// </summary>
	public const int GUILD_GIFT_RESC = 200;
	
	/// <summary>
	/// Troops of each kind a player may give to the guild's stronghold bid in a week.
	/// </summary>
	public const int SPOINT_TROOP_LIMIT = 10;
	
	/// <summary>
	/// A guild: its own fields (the counted ones are filled when sent), its members and applicants
	/// (their post, times and contribution; the rest comes from the players), and this week's
	/// stronghold bid with what each member gave to it.
	/// </summary>
	private class Guild
	{
		public PtGuildInfo	Info;
		public List<PtGuildMemberInfo>	Members = new List<PtGuildMemberInfo>();
		public List<PtGuildJoinApplyInfo>	Applies = new List<PtGuildJoinApplyInfo>();
		public PtSpointVieInfo	Vie;
		public List<PtSpointContributeInfo>	Gifts = new List<PtSpointContributeInfo>();
	}
	
	/// <summary>
	/// What a player gave: resources today, troops this week by troop id.
	/// </summary>
	private class Giver
	{
		public byte		GoldTimes;
		public string	GoldTime = NEVER;
		public byte		CrystalTimes;
		public string	CrystalTime = NEVER;
		public string	TroopPeriod = string.Empty;
		public List<PtIntKeyValueInfo>	Troops = new List<PtIntKeyValueInfo>();
	}
	
	private int		mLastGuildID;
	private readonly List<Guild>	mGuilds = new List<Guild>();
	private readonly Dictionary<int, Giver>	mGivers = new Dictionary<int, Giver>();
	
	private void RegisterGuildHandlers()
	{
		mHandlers[METHODS.ID_C2RS_CreateGuild] = OnCreateGuild;
		mHandlers[METHODS.ID_C2RS_ModifyGuildInfo] = OnModifyGuildInfo;
		mHandlers[METHODS.ID_C2RS_ViewGuild] = OnViewGuild;
		mHandlers[METHODS.ID_C2RS_SearchGuild] = OnSearchGuild;
		mHandlers[METHODS.ID_C2LS_ApplyJoinGuild] = OnApplyJoinGuild;
		mHandlers[METHODS.ID_C2RS_GetGuildJoinApplyList] = OnGetGuildJoinApplyList;
		mHandlers[METHODS.ID_C2RS_AuditGuildJoinApply] = OnAuditGuildJoinApply;
		mHandlers[METHODS.ID_C2RS_GetGuildMemberList] = OnGetGuildMemberList;
		mHandlers[METHODS.ID_C2RS_GuildBroadMail] = OnGuildBroadMail;
		mHandlers[METHODS.ID_C2RS_QuitGuild] = OnQuitGuild;
		mHandlers[METHODS.ID_C2RS_KickOffGuild] = OnKickOffGuild;
		mHandlers[METHODS.ID_C2RS_ChangeGuildChairman] = OnChangeGuildChairman;
		mHandlers[METHODS.ID_C2RS_DisbandGuild] = OnDisbandGuild;
		mHandlers[METHODS.ID_C2LS_QuyContributeGuildResc] = OnQuyContributeGuildResc;
		mHandlers[METHODS.ID_C2RS_ContributeGuildResc] = OnContributeGuildResc;
		mHandlers[METHODS.ID_C2RS_GetSpointOccupyList] = OnGetSpointOccupyList;
		mHandlers[METHODS.ID_C2RS_GetSpointVieList] = OnGetSpointVieList;
		mHandlers[METHODS.ID_C2RS_GetGuildSpointVie] = OnGetGuildSpointVie;
		mHandlers[METHODS.ID_C2RS_GuildJoinSpointVie] = OnGuildJoinSpointVie;
		mHandlers[METHODS.ID_C2LS_QuyGuildSpointContribute] = OnQuyGuildSpointContribute;
		mHandlers[METHODS.ID_C2RS_GuildSpointContribute] = OnGuildSpointContribute;
		mHandlers[METHODS.ID_C2RS_QuyTakeSpointAward] = (s, os) => NoSpointAward(s, os, METHODS.ID_RS2C_QuyTakeSpointAwardFail);
		mHandlers[METHODS.ID_C2RS_TakeSpointAward] = (s, os) => NoSpointAward(s, os, METHODS.ID_RS2C_TakeSpointAwardFail);
	}
	
	private void LoadGuilds(OutStream os)
	{
		mLastGuildID = os.ReadInt();
		for(int n = os.ReadInt(); n > 0; n--)
		{
			Guild g = new Guild();
			PtGuildMemberList members;
			PtGuildJoinApplyList applies;
			PtSpointContributeList gifts;
			METHODS.PtGuildInfo_Read(os, out g.Info);
			METHODS.PtGuildMemberList_Read(os, out members);
			METHODS.PtGuildJoinApplyList_Read(os, out applies);
			METHODS.PtSpointVieInfo_Read(os, out g.Vie);
			METHODS.PtSpointContributeList_Read(os, out gifts);
			g.Members = Items<PtGuildMemberInfo>(members);
			g.Applies = Items<PtGuildJoinApplyInfo>(applies);
			g.Gifts = Items<PtSpointContributeInfo>(gifts);
			mGuilds.Add(g);
		}
		mGivers.Clear();
		for(int n = os.ReadInt(); n > 0; n--)
		{
			int userID = os.ReadInt();
			Giver giver = new Giver();
			giver.GoldTimes = os.ReadByte();
			giver.GoldTime = os.ReadString();
			giver.CrystalTimes = os.ReadByte();
			giver.CrystalTime = os.ReadString();
			giver.TroopPeriod = os.ReadString();
			PtIntKeyValueList troops;
			METHODS.PtIntKeyValueList_Read(os, out troops);
			giver.Troops = Items<PtIntKeyValueInfo>(troops);
			mGivers[userID] = giver;
		}
	}
	
	private void SaveGuilds(InStream w)
	{
		w.WriteInt(mLastGuildID);
		w.WriteInt(mGuilds.Count);
		foreach(Guild g in mGuilds)
		{
			METHODS.PtGuildInfo_Write(w, g.Info);
			METHODS.PtGuildMemberList_Write(w, Pt<PtGuildMemberList>(g.Members));
			METHODS.PtGuildJoinApplyList_Write(w, Pt<PtGuildJoinApplyList>(g.Applies));
			METHODS.PtSpointVieInfo_Write(w, g.Vie);
			METHODS.PtSpointContributeList_Write(w, Pt<PtSpointContributeList>(g.Gifts));
		}
		w.WriteInt(mGivers.Count);
		foreach(KeyValuePair<int, Giver> giver in mGivers)
		{
			w.WriteInt(giver.Key);
			w.WriteByte(giver.Value.GoldTimes);
			w.WriteString(giver.Value.GoldTime);
			w.WriteByte(giver.Value.CrystalTimes);
			w.WriteString(giver.Value.CrystalTime);
			w.WriteString(giver.Value.TroopPeriod);
			METHODS.PtIntKeyValueList_Write(w, Pt<PtIntKeyValueList>(giver.Value.Troops));
		}
	}
	
	private Guild FindGuild(int guildID)
	{
		return mGuilds.Find(x => x.Info.GuildID == guildID);
	}
	
	/// <summary>
	/// The guild of this id if the player on the link is in it (and heads it, if asked), else null.
	/// </summary>
	private Guild MyGuild(Session s, int guildID, bool chairman)
	{
		Account a = s.Account;
		if(a == null || !a.HasRole || guildID == 0 || a.Role.InGuildID != guildID)
		{
			return null;
		}
		Guild g = FindGuild(guildID);
		return g == null || (chairman && g.Info.C_ChairUserID != a.UserID) ? null : g;
	}
	
	/// <summary>
	/// The guild as the client shows it, with the chairman's name, the member count and limit, the
	/// exp of the next level and the members' honour counted now.
	/// </summary>
	private PtGuildInfo GuildInfo(Guild g)
	{
		PtGuildInfo info = g.Info;
		info.C_ChairRoleName = FindAccount(info.C_ChairUserID).Role.RoleName;
		info.C_MemberCount = g.Members.Count;
		info.C_MaxMemberLimit = 40 + info.Level * 10;
		info.C_UpdNeedExp = info.Level < GUILD_MAX_LEVEL ? info.Level * GUILD_LEVEL_EXP : 0;
		info.C_HonorTotal = 0;
		foreach(PtGuildMemberInfo m in g.Members)
		{
			info.C_HonorTotal += FindAccount(m.UserID).Role.Honor;
		}
		return info;
	}
	
	private PtGuildMemberInfo MemberInfo(PtGuildMemberInfo m)
	{
		Account a = FindAccount(m.UserID);
		m.C_RoleName = a.Role.RoleName;
		m.C_MemberExpireTime = a.Role.MemberExpireTime;
		m.C_IsVip = a.Role.C_IsVip;
		m.C_Level = a.Role.Level;
		m.C_Honor = a.Role.Honor;
		m.C_IsOnline = (byte)(a.Session != null ? 1 : 0);
		m.C_LockTime = NEVER;
		return m;
	}
	
	private PtGuildMemberInfo NewMember(Guild g, Account a, EnumGuildPostType post)
	{
		PtGuildMemberInfo m = new PtGuildMemberInfo();
		m.GuildID = g.Info.GuildID;
		m.UserID = a.UserID;
		m.JoinTime = Now();
		m.GuildPost = post;
		g.Members.Add(m);
		SetGuild(a, g, post);
		return MemberInfo(m);
	}
	
	/// <summary>
	/// Puts the player's guild, or none, on the role, as the login sends it.
	/// </summary>
	private void SetGuild(Account a, Guild g, EnumGuildPostType post)
	{
		a.Role.InGuildID = g == null ? 0 : g.Info.GuildID;
		a.Role.InGuildName = g == null ? string.Empty : g.Info.GuildName;
		a.Role.InGuildFlag = g == null ? 0 : g.Info.GuildFlag;
		a.Role.InGuildPost = (byte)(g == null ? GuildPostType.Unknown : post == EnumGuildPostType.EGPT_Chairman ? GuildPostType.Chairman : GuildPostType.OrdMember);
		SaveAccount(a);
	}
	
	private void SetPost(Guild g, int userID, EnumGuildPostType post)
	{
		int i = g.Members.FindIndex(x => x.UserID == userID);
		PtGuildMemberInfo m = g.Members[i];
		m.GuildPost = post;
		g.Members[i] = m;
		SetGuild(FindAccount(userID), g, post);
	}
	
	/// <summary>
	/// Sends the message to the guild's members who are logged in, but the one on the given link.
	/// </summary>
	private void ToMembers(Guild g, Session except, InStream m)
	{
		foreach(PtGuildMemberInfo member in g.Members)
		{
			Session s = FindAccount(member.UserID).Session;
			if(s != null && s != except)
			{
				Reply(s, m);
			}
		}
	}
	
	private bool NameTaken(string guildName, Guild except)
	{
		return mGuilds.Exists(x => x != except && string.Equals(x.Info.GuildName, guildName, StringComparison.OrdinalIgnoreCase));
	}
	
#region Create, modify, view, search
	
	/// <summary>
	/// A player in no guild makes one for GameDefine.CreateGuildCost gold and heads it.
	/// </summary>
	private void OnCreateGuild(Session s, OutStream os)
	{
		PtGuildInfo info = new PtGuildInfo();
		info.GuildName = os.ReadString().Trim();
		info.GuildFlag = os.ReadInt();
		info.GuildPurpose = os.ReadString();
		info.GuildBroad = os.ReadString();
		info.JoinAuditType = os.ReadByte();
		info.JoinHonorRestrict = os.ReadInt();
		Account a = s.Account;
		if(a == null || !a.HasRole || a.Role.InGuildID != 0 || info.GuildName.Length == 0 || NameTaken(info.GuildName, null)
			|| a.Role.Gold < GameDefine.CreateGuildCost)
		{
			InStream f = Fail(METHODS.ID_RS2C_CreateGuildFail, a != null && a.HasRole && a.Role.Gold < GameDefine.CreateGuildCost ? ERR_NO_RESOURCES : ERR_CANNOT_NOW);
			f.WriteString(info.GuildName);
			Reply(s, f);
			return;
		}
		a.Role.Gold -= GameDefine.CreateGuildCost;
		Guild g = new Guild();
		info.GuildID = ++mLastGuildID;
		info.Level = 1;
		info.CreateUserID = a.UserID;
		info.C_CreateRoleName = a.Role.RoleName;
		info.CreateTime = Now();
		info.C_ChairUserID = a.UserID;
		g.Info = info;
		mGuilds.Add(g);
		NewMember(g, a, EnumGuildPostType.EGPT_Chairman);
		SaveSocial();
		
		InStream m = Msg(METHODS.ID_RS2C_CreateGuildOK);
		METHODS.PtGuildInfo_Write(m, GuildInfo(g));
		m.WriteInt(GameDefine.CreateGuildCost);
		Reply(s, m);
	}
	
	/// <summary>
	/// The chairman changes the guild; a new name costs GUILD_RENAME_CASH.
	/// </summary>
	private void OnModifyGuildInfo(Session s, OutStream os)
	{
		int guildID = os.ReadInt();
		string guildName = os.ReadString().Trim();
		int guildFlag = os.ReadInt();
		string guildPurpose = os.ReadString();
		string guildBroad = os.ReadString();
		byte joinAuditType = os.ReadByte();
		int joinHonorRestrict = os.ReadInt();
		Guild g = MyGuild(s, guildID, true);
		int cash = g != null && guildName != g.Info.GuildName ? GUILD_RENAME_CASH : 0;
		if(g == null || guildName.Length == 0 || NameTaken(guildName, g) || s.Account.Cash < cash)
		{
			InStream f = Fail(METHODS.ID_RS2C_ModifyGuildInfoFail, g != null && s.Account.Cash < cash ? ERR_NO_CASH : ERR_CANNOT_NOW);
			f.WriteInt(guildID);
			Reply(s, f);
			return;
		}
		s.Account.Cash -= cash;
		g.Info.GuildName = guildName;
		g.Info.GuildFlag = guildFlag;
		g.Info.GuildPurpose = guildPurpose;
		g.Info.GuildBroad = guildBroad;
		g.Info.JoinAuditType = joinAuditType;
		g.Info.JoinHonorRestrict = joinHonorRestrict;
		foreach(PtGuildMemberInfo member in g.Members)
		{
			SetGuild(FindAccount(member.UserID), g, member.GuildPost);
		}
		SaveSocial();
		
		InStream m = Msg(METHODS.ID_RS2C_ModifyGuildInfoOK);
		METHODS.PtGuildInfo_Write(m, GuildInfo(g));
		m.WriteInt(cash);
		Reply(s, m);
	}
	
	private void OnViewGuild(Session s, OutStream os)
	{
		int guildID = os.ReadInt();
		Guild g = FindGuild(guildID);
		if(g == null)
		{
			InStream f = Fail(METHODS.ID_RS2C_ViewGuildFail, ERR_CANNOT_NOW);
			f.WriteInt(guildID);
			Reply(s, f);
			return;
		}
		InStream m = Msg(METHODS.ID_RS2C_ViewGuildOK);
		METHODS.PtGuildInfo_Write(m, GuildInfo(g));
		Reply(s, m);
	}
	
	/// <summary>
	/// The guilds whose name holds the text, in any case.
	/// </summary>
	private void OnSearchGuild(Session s, OutStream os)
	{
		string guildName = os.ReadString();
		string text = guildName.Trim();
		PtGuildList list = new PtGuildList();
		foreach(Guild g in mGuilds)
		{
			if(text.Length > 0 && g.Info.GuildName.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
			{
				list.Add(GuildInfo(g));
			}
		}
		InStream m = Msg(METHODS.ID_RS2C_SearchGuildOK);
		m.WriteString(guildName);
		METHODS.PtGuildList_Write(m, list);
		Reply(s, m);
	}
	
#endregion
	
#region Join, audit, members, mail
	
	/// <summary>
	/// A player in no guild, with the honour it asks, joins a guild open to all at once, or applies
	/// to one that audits (its chairman is told); a closed or full guild takes no one.
	/// </summary>
	private void OnApplyJoinGuild(Session s, OutStream os)
	{
		int guildID = os.ReadInt();
		Account a = s.Account;
		Guild g = FindGuild(guildID);
		if(a == null || !a.HasRole || a.Role.InGuildID != 0 || g == null || a.Role.Honor < g.Info.JoinHonorRestrict
			|| g.Info.JoinAuditType == 2 || g.Members.Count >= GuildInfo(g).C_MaxMemberLimit)
		{
			InStream f = Fail(METHODS.ID_LS2C_ApplyJoinGuildFail, ERR_CANNOT_NOW);
			f.WriteInt(guildID);
			Reply(s, f);
			return;
		}
		byte joined = (byte)(g.Info.JoinAuditType == 1 ? 1 : 0);
		if(joined == 1)
		{
			InStream one = Msg(METHODS.ID_RS2C_NotifyHasOneJoinGuild);
			METHODS.PtGuildMemberInfo_Write(one, NewMember(g, a, EnumGuildPostType.EGPT_OrdMember));
			one.WriteString(g.Info.GuildName);
			one.WriteInt(g.Info.GuildFlag);
			ToMembers(g, s, one);
		}
		else if(!g.Applies.Exists(x => x.UserID == a.UserID))
		{
			PtGuildJoinApplyInfo apply = new PtGuildJoinApplyInfo();
			apply.GuildID = guildID;
			apply.UserID = a.UserID;
			apply.ApplyTime = Now();
			g.Applies.Add(apply);
			Session chair = FindAccount(g.Info.C_ChairUserID).Session;
			if(chair != null)
			{
				InStream one = Msg(METHODS.ID_RS2C_NotifyHasOneApplyJoinGuild);
				METHODS.PtGuildJoinApplyInfo_Write(one, ApplyInfo(apply));
				Reply(chair, one);
			}
		}
		SaveSocial();
		InStream m = Msg(METHODS.ID_LS2C_ApplyJoinGuildOK);
		m.WriteInt(guildID);
		m.WriteByte(joined);
		Reply(s, m);
	}
	
	private PtGuildJoinApplyInfo ApplyInfo(PtGuildJoinApplyInfo apply)
	{
		Account a = FindAccount(apply.UserID);
		apply.C_RoleName = a.Role.RoleName;
		apply.C_MemberExpireTime = a.Role.MemberExpireTime;
		apply.C_IsVip = a.Role.C_IsVip;
		apply.C_Level = a.Role.Level;
		apply.C_Honor = a.Role.Honor;
		return apply;
	}
	
	/// <summary>
	/// A page of the items and the page count (at least one).
	/// </summary>
	private static List<T> Page<T>(List<T> all, int pageno, int numperpage, out int pagetotal)
	{
		numperpage = Math.Max(1, numperpage);
		pagetotal = Math.Max(1, (all.Count + numperpage - 1) / numperpage);
		int from = Math.Min(Math.Max(0, pageno - 1) * numperpage, all.Count);
		return all.GetRange(from, Math.Min(numperpage, all.Count - from));
	}
	
	/// <summary>
	/// The applicants, for the chairman alone; anyone else gets an empty list.
	/// </summary>
	private void OnGetGuildJoinApplyList(Session s, OutStream os)
	{
		int guildID = os.ReadInt();
		int pageno = os.ReadInt();
		int numperpage = os.ReadInt();
		Guild g = MyGuild(s, guildID, true);
		int pagetotal;
		PtGuildJoinApplyList list = new PtGuildJoinApplyList();
		foreach(PtGuildJoinApplyInfo apply in Page(g == null ? new List<PtGuildJoinApplyInfo>() : g.Applies, pageno, numperpage, out pagetotal))
		{
			list.Add(ApplyInfo(apply));
		}
		InStream m = Msg(METHODS.ID_RS2C_GetGuildJoinApplyListResult);
		m.WriteInt(guildID);
		m.WriteInt(pageno);
		m.WriteInt(numperpage);
		m.WriteInt(pagetotal);
		METHODS.PtGuildJoinApplyList_Write(m, list);
		Reply(s, m);
	}
	
	/// <summary>
	/// The chairman takes (1) or turns down (0) an applicant, who is told; one who has joined
	/// another guild meanwhile, or a full guild, can't be taken.
	/// </summary>
	private void OnAuditGuildJoinApply(Session s, OutStream os)
	{
		int guildID = os.ReadInt();
		int applyUserID = os.ReadInt();
		byte auditResult = os.ReadByte();
		Guild g = MyGuild(s, guildID, true);
		Account a = FindAccount(applyUserID);
		if(g == null || g.Applies.RemoveAll(x => x.UserID == applyUserID) == 0
			|| (auditResult == 1 && (a.Role.InGuildID != 0 || g.Members.Count >= GuildInfo(g).C_MaxMemberLimit)))
		{
			if(g != null)
			{
				SaveSocial();
			}
			InStream f = Fail(METHODS.ID_RS2C_AuditGuildJoinApplyFail, ERR_CANNOT_NOW);
			f.WriteInt(guildID);
			f.WriteInt(applyUserID);
			f.WriteByte(auditResult);
			Reply(s, f);
			return;
		}
		if(auditResult == 1)
		{
			PtGuildMemberInfo member = NewMember(g, a, EnumGuildPostType.EGPT_OrdMember);
			InStream one = Msg(METHODS.ID_RS2C_NotifyHasOneJoinGuild);
			METHODS.PtGuildMemberInfo_Write(one, member);
			one.WriteString(g.Info.GuildName);
			one.WriteInt(g.Info.GuildFlag);
			ToMembers(g, a.Session, one);
			if(a.Session != null)
			{
				InStream passed = Msg(METHODS.ID_RS2C_NotifyGuildJoinApplyPassed);
				METHODS.PtGuildMemberInfo_Write(passed, member);
				passed.WriteString(g.Info.GuildName);
				passed.WriteInt(g.Info.GuildFlag);
				Reply(a.Session, passed);
			}
		}
		else if(a.Session != null)
		{
			InStream rejected = Msg(METHODS.ID_RS2C_NotifyGuildJoinApplyRejected);
			rejected.WriteInt(guildID);
			Reply(a.Session, rejected);
		}
		SaveSocial();
		InStream m = Msg(METHODS.ID_RS2C_AuditGuildJoinApplyOK);
		m.WriteInt(guildID);
		m.WriteInt(applyUserID);
		m.WriteByte(auditResult);
		Reply(s, m);
	}
	
	/// <summary>
	/// The members of any guild, the chairman first, then by honour.
	/// </summary>
	private void OnGetGuildMemberList(Session s, OutStream os)
	{
		int guildID = os.ReadInt();
		int pageno = os.ReadInt();
		int numperpage = os.ReadInt();
		Guild g = FindGuild(guildID);
		List<PtGuildMemberInfo> all = new List<PtGuildMemberInfo>();
		if(g != null)
		{
			all = g.Members.ConvertAll(MemberInfo);
			all.Sort((x, y) => x.GuildPost != y.GuildPost ? (x.GuildPost == EnumGuildPostType.EGPT_Chairman ? -1 : 1) : y.C_Honor.CompareTo(x.C_Honor));
		}
		int pagetotal;
		InStream m = Msg(METHODS.ID_RS2C_GetGuildMemberListResult);
		m.WriteInt(guildID);
		m.WriteInt(pageno);
		m.WriteInt(numperpage);
		List<PtGuildMemberInfo> page = Page(all, pageno, numperpage, out pagetotal);
		m.WriteInt(pagetotal);
		METHODS.PtGuildMemberList_Write(m, Pt<PtGuildMemberList>(page));
		Reply(s, m);
	}
	
	/// <summary>
	/// The chairman's mail to every other member.
	/// </summary>
	private void OnGuildBroadMail(Session s, OutStream os)
	{
		int guildid = os.ReadInt();
		string title = os.ReadString();
		string context = os.ReadString();
		Guild g = MyGuild(s, guildid, true);
		if(g == null || context.Trim().Length == 0)
		{
			InStream f = Fail(METHODS.ID_RS2C_GuildBroadMailFail, ERR_CANNOT_NOW);
			f.WriteInt(guildid);
			f.WriteString(title);
			Reply(s, f);
			return;
		}
		int recvNum = 0;
		foreach(PtGuildMemberInfo member in g.Members)
		{
			if(member.UserID != s.Account.UserID)
			{
				SendMail(FindAccount(member.UserID), s.Account, title, context);
				recvNum++;
			}
		}
		SaveSocial();
		InStream m = Msg(METHODS.ID_RS2C_GuildBroadMailOK);
		m.WriteInt(guildid);
		m.WriteString(title);
		m.WriteInt(recvNum);
		Reply(s, m);
	}
	
#endregion
	
#region Quit, kick, chairman, disband
	
	/// <summary>
	/// A member leaves; the chairman must hand the guild on or disband it first.
	/// </summary>
	private void OnQuitGuild(Session s, OutStream os)
	{
		int guildID = os.ReadInt();
		Guild g = MyGuild(s, guildID, false);
		if(g == null || g.Info.C_ChairUserID == s.Account.UserID)
		{
			InStream f = Fail(METHODS.ID_RS2C_QuitGuildFail, ERR_CANNOT_NOW);
			f.WriteInt(guildID);
			Reply(s, f);
			return;
		}
		LeaveGuild(g, s.Account);
		InStream m = Msg(METHODS.ID_RS2C_QuitGuildOK);
		m.WriteInt(guildID);
		Reply(s, m);
		InStream one = Msg(METHODS.ID_RS2C_NotifyHasOneQuitGuild);
		one.WriteInt(guildID);
		one.WriteInt(s.Account.UserID);
		one.WriteString(s.Account.Role.RoleName);
		ToMembers(g, s, one);
	}
	
	private void LeaveGuild(Guild g, Account a)
	{
		g.Members.RemoveAll(x => x.UserID == a.UserID);
		g.Gifts.RemoveAll(x => x.UserID == a.UserID);
		SetGuild(a, null, EnumGuildPostType.EGPT_Unknown);
		SaveSocial();
	}
	
	/// <summary>
	/// The chairman puts out another member, who is told with the rest.
	/// </summary>
	private void OnKickOffGuild(Session s, OutStream os)
	{
		int guildID = os.ReadInt();
		int kickedUserID = os.ReadInt();
		Guild g = MyGuild(s, guildID, true);
		if(g == null || kickedUserID == s.Account.UserID || !g.Members.Exists(x => x.UserID == kickedUserID))
		{
			InStream f = Fail(METHODS.ID_RS2C_KickOffGuildFail, ERR_CANNOT_NOW);
			f.WriteInt(guildID);
			f.WriteInt(kickedUserID);
			Reply(s, f);
			return;
		}
		Account kicked = FindAccount(kickedUserID);
		InStream one = Msg(METHODS.ID_RS2C_NotifyHasOneKickedOffGuild);
		one.WriteInt(guildID);
		one.WriteInt(kickedUserID);
		one.WriteString(kicked.Role.RoleName);
		ToMembers(g, s, one);
		LeaveGuild(g, kicked);
		InStream m = Msg(METHODS.ID_RS2C_KickOffGuildOK);
		m.WriteInt(guildID);
		m.WriteInt(kickedUserID);
		Reply(s, m);
	}
	
	/// <summary>
	/// The chairman hands the guild to another member and becomes an ordinary one.
	/// </summary>
	private void OnChangeGuildChairman(Session s, OutStream os)
	{
		int guildID = os.ReadInt();
		int newChairmanUserID = os.ReadInt();
		Guild g = MyGuild(s, guildID, true);
		if(g == null || newChairmanUserID == s.Account.UserID || !g.Members.Exists(x => x.UserID == newChairmanUserID))
		{
			InStream f = Fail(METHODS.ID_RS2C_ChangeGuildChairmanFail, ERR_CANNOT_NOW);
			f.WriteInt(guildID);
			f.WriteInt(newChairmanUserID);
			Reply(s, f);
			return;
		}
		g.Info.C_ChairUserID = newChairmanUserID;
		SetPost(g, s.Account.UserID, EnumGuildPostType.EGPT_OrdMember);
		SetPost(g, newChairmanUserID, EnumGuildPostType.EGPT_Chairman);
		SaveSocial();
		PtGuildMemberInfo chairman = MemberInfo(g.Members.Find(x => x.UserID == newChairmanUserID));
		InStream m = Msg(METHODS.ID_RS2C_ChangeGuildChairmanOK);
		m.WriteInt(guildID);
		METHODS.PtGuildMemberInfo_Write(m, chairman);
		Reply(s, m);
		InStream one = Msg(METHODS.ID_RS2C_NotifyGuildChairmanChanged);
		one.WriteInt(s.Account.UserID);
		METHODS.PtGuildMemberInfo_Write(one, chairman);
		ToMembers(g, s, one);
	}
	
	/// <summary>
	/// The chairman ends the guild; every member is out of it, and the others are told.
	/// </summary>
	private void OnDisbandGuild(Session s, OutStream os)
	{
		int guildID = os.ReadInt();
		Guild g = MyGuild(s, guildID, true);
		if(g == null)
		{
			InStream f = Fail(METHODS.ID_RS2C_DisbandGuildFail, ERR_CANNOT_NOW);
			f.WriteInt(guildID);
			Reply(s, f);
			return;
		}
		InStream one = Msg(METHODS.ID_RS2C_NotifyGuildDisbanded);
		one.WriteInt(guildID);
		one.WriteString(g.Info.GuildName);
		one.WriteInt(s.Account.UserID);
		one.WriteString(s.Account.Role.RoleName);
		ToMembers(g, s, one);
		foreach(PtGuildMemberInfo member in g.Members)
		{
			SetGuild(FindAccount(member.UserID), null, EnumGuildPostType.EGPT_Unknown);
		}
		mGuilds.Remove(g);
		SaveSocial();
		InStream m = Msg(METHODS.ID_RS2C_DisbandGuildOK);
		m.WriteInt(guildID);
		Reply(s, m);
	}
	
#endregion
	
#region Resource gifts and levels
	
	private Giver FindGiver(int userID)
	{
		Giver giver;
		if(!mGivers.TryGetValue(userID, out giver))
		{
			giver = new Giver();
			mGivers[userID] = giver;
		}
		return giver;
	}
	
	/// <summary>
	/// Gifts made today, from the count and the time of the last one.
	/// </summary>
	private static byte Today(byte times, string lastTime)
	{
		return lastTime.StartsWith(DateTime.Now.ToString("yyyy-MM-dd")) ? times : (byte)0;
	}
	
	/// <summary>
	/// The resource the next gift needs, then the marrow, guild exp and guild score it gives.
	/// </summary>
	private static void WriteNextGift(InStream m, byte todayTimes)
	{
		int need = GUILD_GIFT_RESC * (todayTimes + 1);
		m.WriteInt(need);
		m.WriteInt(need / 100);
		m.WriteInt(need / 10);
		m.WriteInt(need / 20);
	}
	
	private void OnQuyContributeGuildResc(Session s, OutStream os)
	{
		int guildID = os.ReadInt();
		if(MyGuild(s, guildID, false) == null)
		{
			InStream f = Fail(METHODS.ID_LS2C_QuyContributeGuildRescFail, ERR_CANNOT_NOW);
			f.WriteInt(guildID);
			Reply(s, f);
			return;
		}
		Giver giver = FindGiver(s.Account.UserID);
		InStream m = Msg(METHODS.ID_LS2C_QuyContributeGuildRescOK);
		m.WriteInt(guildID);
		m.WriteByte(Today(giver.GoldTimes, giver.GoldTime));
		m.WriteString(giver.GoldTime);
		WriteNextGift(m, Today(giver.GoldTimes, giver.GoldTime));
		m.WriteByte(Today(giver.CrystalTimes, giver.CrystalTime));
		m.WriteString(giver.CrystalTime);
		WriteNextGift(m, Today(giver.CrystalTimes, giver.CrystalTime));
		Reply(s, m);
	}
	
	/// <summary>
	/// A member gives gold (2) or crystal (3), the amount the day's next gift needs; it gets the
	/// gift's marrow and guild score, and the guild its exp, rising a level (the members are told)
	/// each time it has the level's exp.
	/// </summary>
	private void OnContributeGuildResc(Session s, OutStream os)
	{
		int guildID = os.ReadInt();
		byte rescType = os.ReadByte();
		int rescNum = os.ReadInt();
		Guild g = MyGuild(s, guildID, false);
		Giver giver = g == null ? null : FindGiver(s.Account.UserID);
		byte times = giver == null ? (byte)0 : rescType == 2 ? Today(giver.GoldTimes, giver.GoldTime) : Today(giver.CrystalTimes, giver.CrystalTime);
		int have = g == null ? 0 : rescType == 2 ? s.Account.Role.Gold : rescType == 3 ? s.Account.Role.Crystal : -1;
		if(g == null || rescNum != GUILD_GIFT_RESC * (times + 1) || have < rescNum)
		{
			InStream f = Fail(METHODS.ID_RS2C_ContributeGuildRescFail, g != null && have >= 0 && have < rescNum ? ERR_NO_RESOURCES : ERR_CANNOT_NOW);
			f.WriteInt(guildID);
			f.WriteByte(rescType);
			f.WriteInt(rescNum);
			Reply(s, f);
			return;
		}
		Account a = s.Account;
		string now = Now();
		times++;
		if(rescType == 2)
		{
			a.Role.Gold -= rescNum;
			giver.GoldTimes = times;
			giver.GoldTime = now;
		}
		else
		{
			a.Role.Crystal -= rescNum;
			giver.CrystalTimes = times;
			giver.CrystalTime = now;
		}
		Gain(a, 3, rescNum / 100);
		a.Self.GuildScore += rescNum / 20;
		int i = g.Members.FindIndex(x => x.UserID == a.UserID);
		PtGuildMemberInfo member = g.Members[i];
		member.C_Contribution += rescNum / 20;
		g.Members[i] = member;
		g.Info.Exp += rescNum / 10;
		while(g.Info.Level < GUILD_MAX_LEVEL && g.Info.Exp >= g.Info.Level * GUILD_LEVEL_EXP)
		{
			g.Info.Exp -= g.Info.Level * GUILD_LEVEL_EXP;
			g.Info.Level++;
			PtGuildInfo up = GuildInfo(g);
			InStream level = Msg(METHODS.ID_RS2C_NotifyGuildLevelUp);
			level.WriteInt(guildID);
			level.WriteByte(up.Level);
			level.WriteInt(up.Exp);
			level.WriteInt(up.C_UpdNeedExp);
			level.WriteInt(up.C_MaxMemberLimit);
			ToMembers(g, null, level);
		}
		SaveAccount(a);
		SaveSocial();
		
		InStream m = Msg(METHODS.ID_RS2C_ContributeGuildRescOK);
		m.WriteInt(guildID);
		m.WriteByte(rescType);
		m.WriteInt(rescNum);
		m.WriteByte(times);
		m.WriteString(now);
		m.WriteInt(rescNum / 100);
		m.WriteInt(rescNum / 10);
		m.WriteInt(rescNum / 20);
		WriteNextGift(m, times);
		METHODS.PtGuildInfo_Write(m, GuildInfo(g));
		Reply(s, m);
	}
	
#endregion
	
#region Strongholds
	
	/// <summary>
	/// The week of the stronghold war, named by its Monday.
	/// </summary>
	private static string Period()
	{
		DateTime today = DateTime.Today;
		return today.AddDays(-(((int)today.DayOfWeek + 6) % 7)).ToString("yyyy-MM-dd");
	}
	
	/// <summary>
	/// The guild's bid of this week; a bid of an earlier week is dropped with what was given to it.
	/// </summary>
	private PtSpointVieInfo Vie(Guild g)
	{
		if(g.Vie.SpointID != 0 && g.Vie.ViePeriod != Period())
		{
			g.Vie = new PtSpointVieInfo();
			g.Gifts.Clear();
			SaveSocial();
		}
		return g.Vie;
	}
	
	/// <summary>
	/// Every stronghold of the config, open to bids, and held by no guild.
	/// </summary>
	private void OnGetSpointOccupyList(Session s, OutStream os)
	{
		List<int> ids = new List<int>(GuildSpointInfoConfig.Dict.Keys);
		ids.Sort();
		PtSpointOccupyList list = new PtSpointOccupyList();
		foreach(int id in ids)
		{
			PtSpointOccupyInfo info = new PtSpointOccupyInfo();
			info.SpointID = id;
			info.OccupyPeriod = string.Empty;
			info.OccupyTime = NEVER;
			info.IsOpen = 1;
			list.Add(info);
		}
		InStream m = Msg(METHODS.ID_RS2C_GetSpointOccupyListResult);
		METHODS.PtSpointOccupyList_Write(m, list);
		Reply(s, m);
	}
	
	/// <summary>
	/// This week's bids on the stronghold, the most troops first, and the asking guild's own bid.
	/// </summary>
	private void OnGetSpointVieList(Session s, OutStream os)
	{
		int spointID = os.ReadInt();
		int guildID = os.ReadInt();
		List<PtSpointVieInfo> vies = new List<PtSpointVieInfo>();
		foreach(Guild g in mGuilds)
		{
			if(Vie(g).SpointID == spointID && spointID != 0)
			{
				vies.Add(g.Vie);
			}
		}
		vies.Sort((x, y) => y.ContributeTroops.CompareTo(x.ContributeTroops));
		Guild mine = FindGuild(guildID);
		InStream m = Msg(METHODS.ID_RS2C_GetSpointVieListResult);
		m.WriteInt(spointID);
		m.WriteInt(guildID);
		METHODS.PtSpointVieList_Write(m, Pt<PtSpointVieList>(vies));
		METHODS.PtSpointVieInfo_Write(m, mine == null ? new PtSpointVieInfo() : Vie(mine));
		Reply(s, m);
	}
	
	private void OnGetGuildSpointVie(Session s, OutStream os)
	{
		int guildID = os.ReadInt();
		Guild g = FindGuild(guildID);
		if(g == null || Vie(g).SpointID == 0)
		{
			InStream f = Fail(METHODS.ID_RS2C_GetGuildSpointVieFail, ERR_CANNOT_NOW);
			f.WriteInt(guildID);
			Reply(s, f);
			return;
		}
		InStream m = Msg(METHODS.ID_RS2C_GetGuildSpointVieOK);
		m.WriteInt(guildID);
		METHODS.PtSpointVieInfo_Write(m, g.Vie);
		Reply(s, m);
	}
	
	/// <summary>
	/// The chairman bids on a stronghold for this week. Moving the bid to another one, which starts
	/// it again from no troops, needs confirmOver 1.
	/// </summary>
	private void OnGuildJoinSpointVie(Session s, OutStream os)
	{
		int guildID = os.ReadInt();
		int spointID = os.ReadInt();
		byte confirmOver = os.ReadByte();
		Guild g = MyGuild(s, guildID, true);
		int last = g == null ? 0 : Vie(g).SpointID;
		if(g == null || !GuildSpointInfoConfig.Dict.ContainsKey(spointID) || last == spointID || (last != 0 && confirmOver != 1))
		{
			InStream f = Fail(METHODS.ID_RS2C_GuildJoinSpointVieFail, ERR_CANNOT_NOW);
			f.WriteInt(guildID);
			f.WriteInt(spointID);
			f.WriteByte(confirmOver);
			Reply(s, f);
			return;
		}
		PtSpointVieInfo vie = new PtSpointVieInfo();
		vie.SpointID = spointID;
		vie.ViePeriod = Period();
		vie.GuildID = guildID;
		vie.C_GuildName = g.Info.GuildName;
		vie.JoinTime = Now();
		vie.LastContributeTime = NEVER;
		g.Vie = vie;
		g.Gifts.Clear();
		SaveSocial();
		InStream m = Msg(METHODS.ID_RS2C_GuildJoinSpointVieOK);
		METHODS.PtSpointVieInfo_Write(m, vie);
		m.WriteInt(last);
		Reply(s, m);
		InStream one = Msg(METHODS.ID_RS2C_NotifyGuildJoinSpointVie);
		METHODS.PtSpointVieInfo_Write(one, vie);
		one.WriteInt(last);
		ToMembers(g, s, one);
	}
	
	/// <summary>
	/// The troops the player gave this week; an earlier week's count is dropped.
	/// </summary>
	private List<PtIntKeyValueInfo> GivenTroops(int userID)
	{
		Giver giver = FindGiver(userID);
		if(giver.TroopPeriod != Period())
		{
			giver.TroopPeriod = Period();
			giver.Troops.Clear();
		}
		return giver.Troops;
	}
	
	private void OnQuyGuildSpointContribute(Session s, OutStream os)
	{
		if(s.Account == null)
		{
			return;
		}
		InStream m = Msg(METHODS.ID_LS2C_QuyGuildSpointContributeResult);
		m.WriteInt(SPOINT_TROOP_LIMIT);
		METHODS.PtIntKeyValueList_Write(m, Pt<PtIntKeyValueList>(GivenTroops(s.Account.UserID)));
		m.WriteString(Now());
		Reply(s, m);
	}
	
	/// <summary>
	/// A member gives troops it has to the guild's bid on this stronghold, up to SPOINT_TROOP_LIMIT
	/// of a kind a week; each troop counts one to the bid and to the member's contribution and guild
	/// score, and the bid keeps its three best givers.
	/// </summary>
	private void OnGuildSpointContribute(Session s, OutStream os)
	{
		int guildID = os.ReadInt();
		int spointID = os.ReadInt();
		int troopItemID = os.ReadInt();
		int num = os.ReadInt();
		Guild g = MyGuild(s, guildID, false);
		int t = g == null ? -1 : Items<PtCntUserTroopInfo>(s.Account.Role.TroopList).FindIndex(x => x.TroopItemID == troopItemID);
		List<PtIntKeyValueInfo> given = t < 0 ? null : GivenTroops(s.Account.UserID);
		int k = given == null ? -1 : given.FindIndex(x => x.Key == troopItemID);
		int before = k < 0 ? 0 : given[k].Value;
		if(t < 0 || num <= 0 || Vie(g).SpointID != spointID || spointID == 0
			|| ((PtCntUserTroopInfo)s.Account.Role.TroopList[t]).Num < num || before + num > SPOINT_TROOP_LIMIT)
		{
			InStream f = Fail(METHODS.ID_RS2C_GuildSpointContributeFail, ERR_CANNOT_NOW);
			f.WriteInt(guildID);
			f.WriteInt(spointID);
			f.WriteInt(troopItemID);
			f.WriteInt(num);
			Reply(s, f);
			return;
		}
		Account a = s.Account;
		string now = Now();
		PtCntUserTroopInfo troop = (PtCntUserTroopInfo)a.Role.TroopList[t];
		troop.Num -= num;
		a.Role.TroopList[t] = troop;
		a.Self.GuildScore += num;
		PtIntKeyValueInfo kv = new PtIntKeyValueInfo();
		kv.Key = troopItemID;
		kv.Value = before + num;
		if(k < 0)
		{
			given.Add(kv);
		}
		else
		{
			given[k] = kv;
		}
		int total = 0;
		foreach(PtIntKeyValueInfo one in given)
		{
			total += one.Value;
		}
		
		int i = g.Gifts.FindIndex(x => x.UserID == a.UserID);
		PtSpointContributeInfo gift = i < 0 ? new PtSpointContributeInfo() : g.Gifts[i];
		gift.SpointID = spointID;
		gift.ViePeriod = g.Vie.ViePeriod;
		gift.GuildID = guildID;
		gift.UserID = a.UserID;
		gift.C_RoleName = a.Role.RoleName;
		gift.Contribution += num;
		gift.LastContributeTime = now;
		if(i < 0)
		{
			g.Gifts.Add(gift);
		}
		else
		{
			g.Gifts[i] = gift;
		}
		g.Gifts.Sort((x, y) => y.Contribution.CompareTo(x.Contribution));
		PtSpointContributeInfo[] best = new PtSpointContributeInfo[3];
		for(int n = 0; n < 3 && n < g.Gifts.Count; n++)
		{
			best[n] = g.Gifts[n];
		}
		g.Vie.ContributeTroops += num;
		g.Vie.LastContributeTime = now;
		g.Vie.C_FirstUserID = best[0].UserID;
		g.Vie.C_FirstRoleName = best[0].C_RoleName;
		g.Vie.C_FirstContribution = best[0].Contribution;
		g.Vie.C_SecondUserID = best[1].UserID;
		g.Vie.C_SecondRoleName = best[1].C_RoleName;
		g.Vie.C_SecondContribution = best[1].Contribution;
		g.Vie.C_ThirdUserID = best[2].UserID;
		g.Vie.C_ThirdRoleName = best[2].C_RoleName;
		g.Vie.C_ThirdContribution = best[2].Contribution;
		SaveAccount(a);
		SaveSocial();
		
		InStream m = Msg(METHODS.ID_RS2C_GuildSpointContributeOK);
		m.WriteInt(guildID);
		m.WriteInt(spointID);
		m.WriteInt(troopItemID);
		m.WriteInt(num);
		m.WriteInt(total);
		m.WriteString(now);
		m.WriteInt(g.Vie.ContributeTroops);
		m.WriteInt(num);
		m.WriteInt(num);
		METHODS.PtSpointContributeInfo_Write(m, gift);
		METHODS.PtSpointVieInfo_Write(m, g.Vie);
		Reply(s, m);
	}
	
	/// <summary>
	/// Asking for, or taking, a stronghold award: none waits, as no stronghold is held.
	/// </summary>
	private void NoSpointAward(Session s, OutStream os, short failId)
	{
		int guildID = os.ReadInt();
		InStream f = Fail(failId, ERR_CANNOT_NOW);
		f.WriteInt(guildID);
		Reply(s, f);
	}
	
#endregion
}
