// Stand-in for the game's servers: the handlers of the connection chain, login, reconnecting with the
// session code, role creation, entering the game, ping, logout and account binding.
using System;
using System.Net;
using protocol;
using VirtualWorld;

public partial class GameServer
{
	// Keys of the client's ErrorInfo table, sent as both key and value of PtKeyValueInfo: the login
	// and bind ones that UIMain tells apart, "cannot be done now", not enough cash or resources, and
	// the highest level.
	public const string ERR_CANNOT_NOW = "4";
	public const string ERR_NO_CASH = "2";
	public const string ERR_NO_RESOURCES = "3";
	public const string ERR_MAX_LEVEL = "5";
	public const string ERR_USER_NOT_EXIST = "10014";
	public const string ERR_WRONG_PASSWORD = "10015";
	public const string ERR_ALREADY_BINDED = "102";
	
	private void RegisterLoginHandlers()
	{
		mHandlers[METHODS.ID_C2PAS_AllocEntryPS] = OnAllocEntryPS;
		mHandlers[METHODS.ID_C2PS_ActivePingCnt] = OnActivePingCnt;
		mHandlers[METHODS.ID_C2PS_ReconnUseXcode] = OnReconnUseXcode;
		mHandlers[METHODS.ID_C2AS_UserLoginWithMacCode] = OnUserLoginWithMacCode;
		mHandlers[METHODS.ID_C2AS_UserLogin] = OnUserLogin;
		mHandlers[METHODS.ID_C2AS_UserLogout] = OnUserLogout;
		mHandlers[METHODS.ID_C2LS_UserCreateRole] = OnUserCreateRole;
		mHandlers[METHODS.ID_C2LS_UserEnterGame] = OnUserEnterGame;
		mHandlers[METHODS.ID_C2LS_GetTaskList] = OnGetTaskList;
		mHandlers[METHODS.ID_C2LS_BindGameAccount] = OnBindGameAccount;
	}
	
	private static void WriteError(InStream m, string key)
	{
		PtKeyValueInfo err = new PtKeyValueInfo();
		err.Key = key;
		err.Value = key;
		METHODS.PtKeyValueInfo_Write(m, err);
	}
	
	/// <summary>
	/// The agent hands out the game server: the address and port this link came in on, and the
	/// server's version, the client's own.
	/// </summary>
	private void OnAllocEntryPS(Session s, OutStream os)
	{
		IPEndPoint ep = (IPEndPoint)s.Client.Client.LocalEndPoint;
		InStream m = Msg(METHODS.ID_PAS2C_AllocEntryPSResult);
		m.WriteString(ep.ToString());
		m.WriteString(ep.Address.ToString());
		m.WriteShort((short)ep.Port);
		m.WriteString(GameDefine.GAME_VERSION);
		SendRaw(s, m);
	}
	
	private void OnActivePingCnt(Session s, OutStream os)
	{
		s.LastPing = DateTime.Now;
	}
	
	/// <summary>
	/// Guest login by device id: the first one makes a new account.
	/// </summary>
	private void OnUserLoginWithMacCode(Session s, OutStream os)
	{
		string macCode = os.ReadString();
		byte devicetype = os.ReadByte();
		if(macCode.Length == 0)
		{
			InStream f = Msg(METHODS.ID_AS2C_UserLoginWithMacCodeFail);
			WriteError(f, ERR_USER_NOT_EXIST);
			f.WriteString(macCode);
			f.WriteByte(devicetype);
			Reply(s, f);
			return;
		}
		Account a = mAccounts.Find(x => x.MacCode == macCode);
		LoginOK(s, a != null ? a : NewAccount(macCode), METHODS.ID_AS2C_UserLoginWithMacCodeOK);
	}
	
	/// <summary>
	/// Account login with the e-mail and password that BindGameAccount set.
	/// </summary>
	private void OnUserLogin(Session s, OutStream os)
	{
		string loginName = os.ReadString();
		string password = os.ReadString();
		string macCode = os.ReadString();
		string platKey = os.ReadString();
		byte loginMode = os.ReadByte();
		byte devicetype = os.ReadByte();
		
		Account a = mAccounts.Find(x => x.EMail.Length > 0 && string.Equals(x.EMail, loginName, StringComparison.OrdinalIgnoreCase));
		if(a == null || a.Password != password)
		{
			InStream f = Msg(METHODS.ID_AS2C_UserLoginFail);
			WriteError(f, a == null ? ERR_USER_NOT_EXIST : ERR_WRONG_PASSWORD);
			f.WriteString(loginName);
			f.WriteString(password);
			f.WriteString(macCode);
			f.WriteString(platKey);
			f.WriteByte(loginMode);
			f.WriteByte(devicetype);
			Reply(s, f);
			return;
		}
		LoginOK(s, a, METHODS.ID_AS2C_UserLoginOK);
	}
	
	/// <summary>
	/// Logs the account in on this link (a link it was on before is told so and dropped from it), gives
	/// it a new session code, then lets it enter the game, or asks for its role first.
	/// </summary>
	private void LoginOK(Session s, Account a, short okId)
	{
		if(a.Session != null && a.Session != s)
		{
			InStream d = Msg(METHODS.ID_S2C_WillDisconnect);
			d.WriteByte((byte)EnumLogoutReason.ELR_DuplicateLogin);
			d.WriteString(string.Empty);
			Reply(a.Session, d);
			a.Session.Account = null;
		}
		a.Session = s;
		s.Account = a;
		s.LastPing = DateTime.Now;
		
		PtCntUserInfo info = new PtCntUserInfo();
		info.UserID = a.UserID;
		info.LoginName = a.EMail.Length > 0 ? a.EMail : a.MacCode;
		info.PlatKey = string.Empty;
		info.RegTime = a.RegTime;
		info.EMail = a.EMail;
		info.IdentityCard = string.Empty;
		info.Cash = a.Cash;
		InStream m = Msg(okId);
		METHODS.PtCntUserInfo_Write(m, info);
		m.WriteString(Now());
		Reply(s, m);
		
		a.XCode = Guid.NewGuid().ToString("N");
		a.CntMsgNo = 0;
		InStream x = Msg(METHODS.ID_PS2C_SendReconnXcode);
		x.WriteString(a.XCode);
		SendRaw(s, x);
		
		if(a.HasRole)
		{
			InStream allow = Msg(METHODS.ID_AS2C_AllowUserEnterGame);
			allow.WriteByte(1);
			allow.WriteInt(0);
			Reply(s, allow);
		}
		else
		{
			Reply(s, Msg(METHODS.ID_AS2C_UserNeedCreateRole));
		}
	}
	
	/// <summary>
	/// A dropped link comes back with the session code of its login: the account goes on on this link,
	/// and the client sends again the game messages after the number of those received. A code the
	/// server doesn't know (it was restarted) is refused, and the client is told to log in again.
	/// </summary>
	private void OnReconnUseXcode(Session s, OutStream os)
	{
		int userid = os.ReadInt();
		string xcode = os.ReadString();
		long lastsvrmsgno = os.ReadLong();
		Account a = mAccounts.Find(x => x.UserID == userid);
		if(a == null || xcode.Length == 0 || a.XCode != xcode)
		{
			InStream f = Msg(METHODS.ID_PS2C_ReconnUseXcodeFail);
			WriteError(f, ERR_CANNOT_NOW);
			f.WriteInt(userid);
			f.WriteString(xcode);
			f.WriteLong(lastsvrmsgno);
			SendRaw(s, f);
			InStream d = Msg(METHODS.ID_S2C_WillDisconnect);
			d.WriteByte((byte)EnumLogoutReason.ELR_GmOper);
			d.WriteString(string.Empty);
			Reply(s, d);
			return;
		}
		if(a.Session != null && a.Session != s)
		{
			a.Session.Account = null;
			a.Session.Client.Close();
		}
		a.Session = s;
		s.Account = a;
		s.SvrMsgNo = lastsvrmsgno;
		s.LastPing = DateTime.Now;
		InStream m = Msg(METHODS.ID_PS2C_ReconnUseXcodeOK);
		m.WriteInt(userid);
		m.WriteString(xcode);
		m.WriteLong(lastsvrmsgno);
		m.WriteLong(a.CntMsgNo);
		SendRaw(s, m);
	}
	
	private void OnUserLogout(Session s, OutStream os)
	{
		InStream m = Msg(METHODS.ID_S2C_WillDisconnect);
		m.WriteByte((byte)EnumLogoutReason.ELR_UserSelfLogout);
		m.WriteString(string.Empty);
		Reply(s, m);
		if(s.Account != null)
		{
			s.Account.LastLogout = Now();
			SaveAccount(s.Account);
			s.Account.Session = null;
			s.Account.XCode = string.Empty;
			s.Account = null;
		}
	}
	
	/// <summary>
	/// Makes the role of a new account from newrole.xml and sends it as the create-role parts; a
	/// role without a name is named after the user id.
	/// </summary>
	private void OnUserCreateRole(Session s, OutStream os)
	{
		PtUserRoleCreateInfo create;
		METHODS.PtUserRoleCreateInfo_Read(os, out create);
		Account a = s.Account;
		if(a == null || a.HasRole)
		{
			InStream f = Msg(METHODS.ID_LS2C_UserCreateRoleFail);
			WriteError(f, ERR_CANNOT_NOW);
			METHODS.PtUserRoleCreateInfo_Write(f, create);
			Reply(s, f);
			return;
		}
		
		CreateRole(a, create.RoleName.Length > 0 ? create.RoleName : "Player" + a.UserID, create);
		SaveAccount(a);
		
		int guid = ++mLoadGuid;
		SendRoleHead(s, METHODS.ID_LS2C_UserCreateRoleOK_Send1, guid, a);
		SendPart(s, METHODS.ID_LS2C_UserCreateRoleOK_Send2, guid, a.Role.GoodsBag, METHODS.PtCntUserGoodsList_Write);
		SendPart(s, METHODS.ID_LS2C_UserCreateRoleOK_Send3, guid, a.Role.BuildList, METHODS.PtCntUserBuildList_Write);
		SendPart(s, METHODS.ID_LS2C_UserCreateRoleOK_Send5, guid, a.Role.DebrisList, METHODS.PtCntUserDebrisList_Write);
		InStream over = Msg(METHODS.ID_LS2C_UserCreateRoleOK_SendOver);
		over.WriteInt(guid);
		over.WriteInt(a.Cash);
		Reply(s, over);
	}
	
	/// <summary>
	/// Sends the role in parts, Send1 to Send10, the reports of the attacks since the last logout,
	/// then SendOver; the task list follows when the client asks for it.
	/// </summary>
	private void OnUserEnterGame(Session s, OutStream os)
	{
		Account a = s.Account;
		if(a == null || !a.HasRole)
		{
			InStream f = Msg(METHODS.ID_LS2C_UserEnterGameFail);
			WriteError(f, ERR_CANNOT_NOW);
			Reply(s, f);
			return;
		}
		
		int guid = ++mLoadGuid;
		SendRoleHead(s, METHODS.ID_LS2C_UserEnterGameOK_Send1, guid, a);
		SendPart(s, METHODS.ID_LS2C_UserEnterGameOK_Send2, guid, a.Role.GoodsBag, METHODS.PtCntUserGoodsList_Write);
		SendPart(s, METHODS.ID_LS2C_UserEnterGameOK_Send3, guid, a.Role.BuildList, METHODS.PtCntUserBuildList_Write);
		SendPart(s, METHODS.ID_LS2C_UserEnterGameOK_Send4, guid, a.Role.TroopList, METHODS.PtCntUserTroopList_Write);
		SendPart(s, METHODS.ID_LS2C_UserEnterGameOK_Send5, guid, a.Role.DebrisList, METHODS.PtCntUserDebrisList_Write);
		SendPart(s, METHODS.ID_LS2C_UserEnterGameOK_Send6, guid, a.Role.MagicList, METHODS.PtCntUserMagicList_Write);
		SendPart(s, METHODS.ID_LS2C_UserEnterGameOK_Send7, guid, a.Role.TuituList, METHODS.PtCntUserTuituList_Write);
		SendPart(s, METHODS.ID_LS2C_UserEnterGameOK_Send10, guid, a.Role.BeastList, METHODS.PtCntUserBeastList_Write);
		PtCntUserFightReportList away = Pt<PtCntUserFightReportList>(Reports(a.UserID).FindAll(r => string.CompareOrdinal(r.FightTime, a.LastLogout) >= 0));
		if(away.Count > 0)
		{
			InStream offline = Msg(METHODS.ID_BS2C_HasOfflineFightOccupy);
			offline.WriteString(a.LastLogout);
			METHODS.PtCntUserFightReportList_Write(offline, away);
			Reply(s, offline);
		}
		InStream over = Msg(METHODS.ID_LS2C_UserEnterGameOK_SendOver);
		over.WriteInt(guid);
		over.WriteInt(a.CashBuyGoldTimes);
		over.WriteInt(a.CashBuyCrystalTimes);
		Reply(s, over);
	}
	
	/// <summary>
	/// Send1 of a load: the role's own fields and the self info. The lists go in their own parts,
	/// so they are left empty here.
	/// </summary>
	private void SendRoleHead(Session s, short id, int guid, Account a)
	{
		PtCntUserRoleInfo head = a.Role;
		head.GoodsBag = new PtCntUserGoodsList();
		head.BuildList = new PtCntUserBuildList();
		head.DebrisList = new PtCntUserDebrisList();
		head.TroopList = new PtCntUserTroopList();
		head.MagicList = new PtCntUserMagicList();
		head.BeastList = new PtCntUserBeastList();
		head.TuituList = new PtCntUserTuituList();
		InStream m = Msg(id);
		m.WriteInt(guid);
		METHODS.PtCntUserRoleInfo_Write(m, head);
		METHODS.PtCntUserSelfInfo_Write(m, a.Self);
		Reply(s, m);
	}
	
	/// <summary>
	/// One list part of a load, as its first (orderid 0) and only part.
	/// </summary>
	private void SendPart<T>(Session s, short id, int guid, T list, Action<InStream, T> write)
	{
		InStream m = Msg(id);
		m.WriteInt(guid);
		m.WriteByte(0);
		write(m, list);
		Reply(s, m);
	}
	
	private void OnGetTaskList(Session s, OutStream os)
	{
		byte tasktype = os.ReadByte();
		Account a = s.Account;
		if(a == null || !a.HasRole)
		{
			InStream f = Msg(METHODS.ID_LS2C_GetTaskListFail);
			WriteError(f, ERR_CANNOT_NOW);
			f.WriteByte(tasktype);
			Reply(s, f);
			return;
		}
		RefreshTasks(a);
		InStream m = Msg(METHODS.ID_LS2C_GetTaskListOK);
		m.WriteByte(tasktype);
		METHODS.PtCntUserTaskList_Write(m, a.Tasks);
		Reply(s, m);
	}
	
	/// <summary>
	/// Binds an e-mail and password to the guest account, for account login; once only, and an
	/// e-mail binds one account.
	/// </summary>
	private void OnBindGameAccount(Session s, OutStream os)
	{
		string bindaccount = os.ReadString();
		string bindpass = os.ReadString();
		Account a = s.Account;
		if(a == null || a.EMail.Length > 0 || mAccounts.Exists(x => string.Equals(x.EMail, bindaccount, StringComparison.OrdinalIgnoreCase)))
		{
			InStream f = Msg(METHODS.ID_LS2C_BindGameAccountFail);
			WriteError(f, a == null ? ERR_CANNOT_NOW : ERR_ALREADY_BINDED);
			f.WriteString(bindaccount);
			f.WriteString(bindpass);
			Reply(s, f);
			return;
		}
		
		a.EMail = bindaccount;
		a.Password = bindpass;
		SaveAccount(a);
		InStream m = Msg(METHODS.ID_LS2C_BindGameAccountOK);
		m.WriteString(bindaccount);
		m.WriteString(bindpass);
		Reply(s, m);
	}
}
