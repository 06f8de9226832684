/*
 * Runs the client's network session in stages keyed by refId: a link on port 10843 tagged 843
 * leads to the entry agent (0), whose reply leads to a second 10843 link (1843) and then the game
 * server (1), where the client logs in or reconnects. Each incoming packet is wrapped in a
 * server-communication message. OnReceive unwraps it, and On_PS2C_CommunitToClient offers the
 * payload to each feature handler's parser in turn. The session ids, the reconnect code and the
 * last server message number are shared state that OnClose uses to choose between a full relogin
 * and a code-based reconnect. InitInstance must run before any traffic.
 */
using System;
using UnityEngine;
using HTSocket;
using protocol;

public class Netbase : global::HTSocket.HtNetLinkWork,
	protocol.ServerCommunit_PS6C.ClientRequest.IReceiveRequest,
	protocol.UserLoginProto.ClientRequest.IReceiveRequest
{
	/// <summary>
	/// Singleton references cached by InitInstance; they are null until it runs, and the handlers
	/// below dereference them without checks.
	/// </summary>
	private UIMain		mUIMain;
	private LoadingManager	mLoadingManager;
	private GameTimeManager	mGameTimeManager;
	private GameData		mGameData;
	private NetBeast		mNetBeast;
	private NetBehavior	mNetBehavior;
	private NetBuild		mNetBuild;
	private NetChat		mNetChat;
	private NetControl	mNetControl;	
	private NetFight		mNetFight;
	private NetFightReport	mNetFightReport;
	private NetGuild		mNetGuild;	
	private NetInteraction	mNetInteraction;
	private NetMagic		mNetMagic;
	private NetMail		mNetMail;
	private NetMall		mNetMall;
	private NetRank		mNetRank;
	private NetTask		mNetTask;
	private NetTroop		mNetTroop;
	
	private GameMain		mGameMain;
	
	/// <summary>
	/// True while an agent session (refId 0 or 1) is connected. It is cleared when that session
	/// closes, on a connect failure that is not a reconnect, and when the entry agent's reply
	/// closes its session.
	/// </summary>
	public bool	IsNetConnect = false;
	
	/// <summary>
	/// Entry agent address, kept so that OnClose can log in from scratch when no reconnect code
	/// exists.
	/// </summary>
	private string	m_pasAddr = string.Empty;
	private short	m_pasPort = 0;
	/// <summary>
	/// Game-server address taken from the entry agent's reply, and reused by reconnects and
	/// SleepToConnectAgent.
	/// </summary>
	private string	m_psAddr = string.Empty;
	private short	m_psPort = 0;
	
	/// <summary>
	/// Session id of the current agent link, or -1 when there is none; every outgoing message is
	/// sent on it.
	/// </summary>
	public int		m_asSid = -1;
	/// <summary>
	/// Session of the current 10843 link, dropped once the agent link that follows it is connected.
	/// </summary>
	private int		m_843Sid = -1;
	/// <summary>
	/// Chosen in OnClose and read by OnConnect for refId 1 to pick a full login or a code-based
	/// reconnect.
	/// </summary>
	private byte	m_NetConnectFor = 0;		// 0:Login, 1:Reconnect
	
	private string	m_account = string.Empty;
	private string	m_password = string.Empty;
	
	/// <summary>
	/// Reconnect code sent by the server. While it is empty, OnClose does a full relogin instead of
	/// a reconnect.
	/// </summary>
	private string	m_ServerXCode = string.Empty;
	/// <summary>
	/// Number of the last wrapped server message, sent back together with the reconnect code.
	/// </summary>
	private long	m_LastSvrMsgNo = 0;
	
	public int		UsedOrderId = 0;
	
	/// <summary>
	/// Raised by OnConnectFail; this class clears them only in the constructor and ReNetbase.
	/// </summary>
	public	bool	SleepToConnectFlag = false;
	public	bool	LoginToConnectFlag = false;
	
	/// <summary>
	/// Role name sent when the server asks for a role to be created. It is empty unless assigned
	/// from outside, and ReNetbase clears it.
	/// </summary>
	public	string	userName = string.Empty;	
	
	/// <summary>
	/// Read by StartLogin. LoginType 1 selects the mac-code login, and any other value selects the
	/// full login with password and platform fields.
	/// </summary>
	public LOGIN_DATA Login_Data;
	
	// Ping服务器
	private float	ping_time = 30f;	//单位：秒
	
	//接受数据计数器
	private int enter_order2	=	0;
	/// <summary>
	/// Each counter holds the next orderid expected for one enter-game chunk stream;
	/// On_LS2C_UserEnterGameOK_Send1 resets them to 0.
	/// </summary>
	private int enter_order3	=	0;
	private int enter_order4	=	0;
	private int enter_order5	=	0;
	private int enter_order6	=	0;
	private int enter_order7	=	0;
	private int enter_order10	=	0;
	
	/// <summary>
	/// Same scheme for the role-creation chunk streams, reset by On_LS2C_UserCreateRoleOK_Send1.
	/// </summary>
	private int create_order2	=	0;
	private int create_order3	=	0;
	private int create_order5	=	0;
	
	public Netbase()
	{
		// Only the base link work is created here; the singleton fields stay null until
		// InitInstance.
		Create(true);
		
		UsedOrderId		=	0;
		SleepToConnectFlag	=	false;
		LoginToConnectFlag	=	false;
	}
	
	public void InitInstance()
	{
		// Must run after these singletons exist and before any message arrives, because handlers
		// use the fields directly; a reconnect reaching OnConnect first would throw on
		// mNetControl.
		mNetTask		=	NetTask.instance;
		mGameTimeManager	=	GameTimeManager.instance;
		mLoadingManager		=	LoadingManager.instance;
		mGameData		=	GameData.instance;
		mNetBeast		=	NetBeast.instance;
		mNetBehavior	=	NetBehavior.instance;
		mNetBuild		=	NetBuild.instance;
		mNetChat		=	NetChat.instance;
		mNetControl		=	NetControl.instance;
		mNetFight		=	NetFight.instance;
		mNetFightReport	=	NetFightReport.instance;
		mNetGuild		=	NetGuild.instance;
		mNetInteraction	=	NetInteraction.instance;
		mNetMagic		=	NetMagic.instance;
		mNetMail		=	NetMail.instance;
		mNetMall		=	NetMall.instance;
		mNetRank		=	NetRank.instance;
		mUIMain			=	UIMain.instance;
		mNetTroop		=	NetTroop.instance;
		mGameMain		=	GameMain.instance;
	}
	
	// 修改账号后会用到，先clear再create
	public	void	ReNetbase()
	{
		// Logout is sent on the current session before the base is destroyed and recreated. After
		// that, all session state returns to its initial values, while Login_Data is kept as it
		// was.
		UserLogout();
		
		base.Destroy();
		Create(true);
		
		m_pasAddr		=	string.Empty;
		m_pasPort		=	0;
		m_psAddr		=	string.Empty;
		m_psPort		=	0;
		
		m_asSid			=	-1;
		m_843Sid		= 	-1;
		m_NetConnectFor		=	0;
		
		m_ServerXCode		=	string.Empty;
		m_LastSvrMsgNo		=	0;
		
		userName		=	string.Empty;
		
		UsedOrderId		=	0;
		SleepToConnectFlag	=	false;
		LoginToConnectFlag	=	false;
		
		IsNetConnect		=	false;
	}
	
	public void Update()
	{
		// Meant to be called every frame: the base update runs first, then the heartbeat timer
		// advances.
		base.Update();
		
		PingToServer();
	}

	public void Destroy()
	{
		base.Destroy();
	}
	
	public void ConnectPolicy(string asAddr, int refId)
	{
		// Remembers the host so that the 843 stage can reach the entry agent at the same address.
		m_pasAddr = asAddr;
		
		if(m_843Sid >= 0)
		{
			m_843Sid = -1;
		}
		
		// The refId passed through (843 or 1843) tells OnConnect which stage comes next.
		Connect(asAddr, 10843, refId);
	}

	public void ConnectAgent(string asAddr, short asPort, int refId)
	{
		// Only refIds 0 and 1 record the address and port; any other value connects without
		// storing them.
		if(refId == 0)	//Login To PAS
		{
			m_pasAddr = asAddr;
			m_pasPort = asPort;
		}
		else if(refId == 1)	//Login To PS
		{
			m_psAddr = asAddr;
			m_psPort = asPort;
		}
		
		// Any existing agent session is closed first, so m_asSid tracks at most one agent link.
		if(m_asSid >= 0)
		{
			CloseLink(m_asSid);
			m_asSid = -1;
		}
		
		Connect(asAddr, asPort, refId);
	}
	
	public void SleepToConnectAgent()
	{
		// Goes straight to the stored game server with refId 1 and skips the 10843 stage.
		// m_NetConnectFor is left unchanged, so OnConnect continues with a login or a reconnect to
		// match it.
		ConnectAgent(m_psAddr, m_psPort, 1);
	}
	
	/// <summary>
	/// OnConnect
	/// </summary>
	/// <param name="sid">
	/// A <see cref="System.Int32"/>
	/// </param>
	/// <param name="refId">
	/// A <see cref="System.Int32"/> 目标代理端口
	/// </param>
	public override void OnConnect(int sid, int refId)
	{
		// Stage 843: keep this session, then open the entry agent on GAME_NETWORK_PORT with refId
		// 0.
		if(refId == 843)
		{
			Debug.Log("OnConnect : RefId = " + refId + ", Sid = " + sid);
			m_843Sid = sid;
			
			ConnectAgent(m_pasAddr, GameDefine.GAME_NETWORK_PORT, 0);
		}
		else if(refId == 0)
		{
			Debug.Log("OnConnect : RefId = " + refId + ", Sid = " + sid);
			// Stage 0: the entry agent is connected. Ask it for a game-server entry, then drop the
			// 10843 link.
			IsNetConnect = true;
			
			m_asSid = sid;
			
			SendMsg(m_asSid, global::protocol.ServerCommunit_PS6C.ClientCallback.SendCallback.C2PAS_AllocEntryPS(), false);
			
			if(m_843Sid >= 0)
			{
				CloseLink(m_843Sid);
				m_843Sid = -1;
			}
		}
		else if(refId == 1843)
		{
			Debug.Log("OnConnect : RefId = " + refId + ", Sid = " + sid);
			// Stage 1843: keep this session, then open the game server at the address and port
			// taken from the entry agent's reply.
			m_843Sid = sid;
			
			ConnectAgent(m_psAddr, m_psPort, 1);
		}
		else if(refId == 1)
		{
			Debug.Log("OnConnect : RefId = " + refId + ", Sid = " + sid + ", NetConnectFor = " + m_NetConnectFor);
			IsNetConnect = true;
			
			m_asSid = sid;
			
			// Stage 1: a fresh login sends credentials. A reconnect instead resumes interrupt
			// checking and sends the stored code with the last server message number.
			if(m_NetConnectFor == 0)
			{
				StartLogin();
			}
			else if(m_NetConnectFor == 1)
			{
				mNetControl.ResumeCheckNI();
				SendReconnUseXcode();
			}
			
			if(m_843Sid >= 0)
			{
				CloseLink(m_843Sid);
				m_843Sid = -1;
			}
		}
		
	}
	
	public override void OnConnectFail(int refId, string reason)
	{
		Debug.Log("OnConnectFail : refId = " + refId + ", reason = " + reason);
		// A failed reconnect to the game server only raises SleepToConnectFlag and leaves
		// IsNetConnect unchanged. Any other failure, including the 843 and 1843 stages, marks the
		// client offline and raises LoginToConnectFlag.
		if(refId == 1 && m_NetConnectFor == 1)
		{
			SleepToConnectFlag = true;
			
		}else{
			IsNetConnect = false;
			LoginToConnectFlag = true;
		}
	}
	
	public override void OnReceive(int sid, byte[] data)
	{
		// Each raw packet is parsed only as a server-communication message, whose handlers are the
		// On_PS2C_ methods below.
		bool r = global::protocol.ServerCommunit_PS6C.ClientRequest.ReceiveRequest.Parse(this, data, sid);
		
		if(!r)
			r = true;
	}
	
	
	public override void OnClose(int sessionid, string reason)
	{
		Debug.Log("OnClose : Sid = " + sessionid + ", Reason = " + reason);

		// A closed 10843 link is simply forgotten.
		if(m_843Sid == sessionid) {
			m_843Sid = -1;
		}
		else if(sessionid == m_asSid && (!reason.EndsWith("CloseLink")))
		{
			// The agent session closed for a reason not ending in "CloseLink". With a reconnect
			// code, the client reconnects to the game server directly; without one, it goes back
			// to the entry agent for a full login. Both paths skip the 10843 stage.
			IsNetConnect = false;
			if(m_ServerXCode != string.Empty)
			{
				mNetControl.StartCheckInterrupt();
				m_NetConnectFor = 1;
				m_asSid = -1;
				ConnectAgent(m_psAddr, m_psPort, 1);
			}
			else
			{
				m_NetConnectFor = 0;
				
				m_asSid = -1;
				ConnectAgent(m_pasAddr, m_pasPort, 0);
			}
		}
	}
	
	// 发送Ping值
	public	void	PingToServer()
	{
		// ping_time starts at 30, so the first frame with a positive delta passes the check and
		// pings at once. After the reset to 0, the next ping comes once more than 30 seconds have
		// added up, for example 0 rising to 30.01.
		ping_time += Time.deltaTime;
		if(ping_time > 30f)
		{
			Debug.Log("PingToServer.............");
			ping_time = 0;
			ActivePingCnt();
		}
	}
	
	private void StartLogin()
	{
		byte[] data;
		// The device byte is 1 on iOS builds and 0 otherwise.
		if(Login_Data.LoginType == 1) {
			data = global::protocol.UserLoginProto.ClientCallback.SendCallback.C2AS_UserLoginWithMacCode(
				Login_Data.Account, 
				(GameDefine.VERSION == VERSION_TYPE.IOS)?(byte)1:(byte)0);
		}
		else {
			data = global::protocol.UserLoginProto.ClientCallback.SendCallback.C2AS_UserLogin(
				Login_Data.Account, 
				Login_Data.Password, 
				Login_Data.MacCode, 
				Login_Data.PlatKey, 
				Login_Data.LoginMode, 
				(GameDefine.VERSION == VERSION_TYPE.IOS)?(byte)1:(byte)0);
		}
		
		// The login message is not sent alone: it is converted to a PtByteList and wrapped for
		// server type 1.
		global::protocol.PtByteList list = new global::protocol.PtByteList();
		ConvertByteArr2PtByteListForProtocol(data, list);
		
		CommunitToServer(1, list);
	}
	
	private void SendReconnUseXcode()
	{
		// Sends the user id from GameData, the code from On_PS2C_SendReconnXcode and the message
		// number recorded by On_PS2C_CommunitToClient.
		ReconnUseXcode(mGameData.UserID, m_ServerXCode, m_LastSvrMsgNo);
	}
	
	private void CommunitToServer(short svrtype, global::protocol.PtByteList msgdata)
	{
		// Wraps the payload in a server-communication message addressed by svrtype and sends it on
		// the current agent session.
		byte[] data = global::protocol.ServerCommunit_PS6C.ClientCallback.SendCallback.C2PS_CommunitToServer(svrtype, msgdata);
		SendMsg(m_asSid, data, false, false);
	}
	
	private void ReconnUseXcode(int userid, string xcode, long lastsvrmsgno)
	{
		byte[] data = global::protocol.ServerCommunit_PS6C.ClientCallback.SendCallback.C2PS_ReconnUseXcode(userid, xcode, lastsvrmsgno);
		SendMsg(m_asSid, data, false);
	}
	
	/// <summary>
	/// Heartbeat sent by PingToServer on its timer, and again whenever the server reports a ping
	/// timeout.
	/// </summary>
	private void ActivePingCnt()
	{
		byte[] data = protocol.ServerCommunit_PS6C.ClientCallback.SendCallback.C2PS_ActivePingCnt();
		SendMsg(m_asSid, data, false);
	}
	
	
#region [global::protocol.ServerCommunit_PS6C.ClientRequest.IReceiveRequest method]
	
	public void On_PS2C_CommunitToClient(short svrtype, long svrmsgno, global::protocol.PtByteList msgdata, int sessionID)
	{
		// Recorded before the size check, so every wrapped message counts toward the number sent
		// on reconnect.
		m_LastSvrMsgNo = svrmsgno;
		
		// Payloads of two bytes or fewer are not parsed.
		if(msgdata.Count > 2)
		{
			byte[] data = ConvertPtByteList2ArrForProtocol(msgdata);
			
			// Each protocol's parser is tried in this fixed order, and the first one that accepts
			// the data ends the search. A payload that no parser accepts is dropped without
			// notice. Login messages are handled by this class itself.
			if(global::protocol.UserLoginProto.ClientRequest.ReceiveRequest.Parse(this, data, sessionID))
			{
				return;
			}
			
			if(global::protocol.BuildProto.ClientRequest.ReceiveRequest.Parse(mNetBuild, data, sessionID))
			{
				return;
			}		
			
			if(global::protocol.TroopProto.ClientRequest.ReceiveRequest.Parse(mNetTroop, data, sessionID))
			{
				return;
			}
			
			if(global::protocol.FightProto.ClientRequest.ReceiveRequest.Parse(mNetFight, data, sessionID))
			{
				return;
			}
			
			if(global::protocol.FightReportProto.ClientRequest.ReceiveRequest.Parse(mNetFightReport, data, sessionID))
			{
				return;
			}
			
			if(global::protocol.MallProto.ClientRequest.ReceiveRequest.Parse(mNetMall, data, sessionID))
			{
				return;
			}
			
			if(global::protocol.TaskProto.ClientRequest.ReceiveRequest.Parse(mNetTask, data, sessionID))
			{
				return;
			}
			
			if(global::protocol.BehaviorProto.ClientRequest.ReceiveRequest.Parse(mNetBehavior, data, sessionID))
			{
				return;
			}
			
			if(global::protocol.RankProto.ClientRequest.ReceiveRequest.Parse(mNetRank, data, sessionID))
			{
				return;
			}
			
			if(global::protocol.InteractionProto.ClientRequest.ReceiveRequest.Parse(mNetInteraction, data, sessionID))
			{
				return;
			}
			
			if(global::protocol.MagicProto.ClientRequest.ReceiveRequest.Parse(mNetMagic, data, sessionID))
			{
				return;
			}
			
			if(global::protocol.ChatProto.ClientRequest.ReceiveRequest.Parse(mNetChat, data, sessionID))
			{
				return;
			}
			
			if(global::protocol.GuildProto.ClientRequest.ReceiveRequest.Parse(mNetGuild, data, sessionID))
			{
				return;
			}
			
			if(global::protocol.MailProto.ClientRequest.ReceiveRequest.Parse(mNetMail, data, sessionID))
			{
				return;
			}
			
			if(global::protocol.BeastProto.ClientRequest.ReceiveRequest.Parse(mNetBeast, data, sessionID))
			{
				return;
			}
		}
	}
	
	public void On_PS2C_ActivePingCntTimeOut(int sessionID)
	{
		// Replies with a heartbeat at once without resetting ping_time, so the timed ping keeps
		// its own schedule.
		ActivePingCnt();
	}
	
	public void On_PS2C_SendReconnXcode(string xcode, int sessionID)
	{
		// Storing a non-empty code switches OnClose from a full relogin to a code-based reconnect.
		m_ServerXCode = xcode;
	}
	
	public void On_PS2C_ReconnUseXcodeOK(int userid, string xcode, long lastsvrmsgno, long lastcntmsgno, int sessionID)
	{
		// Hands the server's last received client message number to the base class's resend
		// routine for this session.
		ResendSendedMsg(sessionID, lastcntmsgno, 1951);
	}
	
	public void On_PS2C_ReconnUseXcodeFail(global::protocol.PtKeyValueInfo errinfo, int userid, string xcode, long lastsvrmsgno, int sessionID)
	{
		Debug.Log("On_PS2C_ReconnUseXcodeFail" + errinfo.Value);
	}
	
#endregion	//[global::protocol.ServerCommunit_PS6C.ClientRequest.IReceiveRequest method]

	

#region [global::protocol.UserLoginProto.ClientRequest.IReceiveRequest method]

	//To PAS
	public void On_PAS2C_AllocEntryPSResult(string psName, string addr, short port, string currver, int sessionID)
	{
		
		Debug.Log("On_PAS2C_AllocEntryPSResult : PsName = " + psName + ", Addr = " + addr +
			", Port = " + port + ", CurrVer = " + currver);
		
		// Once the entry agent answers, its session is closed and cleared before the game-server
		// address is stored.
		CloseLink(sessionID, "ReconnUseXcodeFail");
		IsNetConnect = false;
		m_asSid = -1;
		
		m_psAddr = addr;
		m_psPort = port;
		
		// Only a version that GameMain accepts goes on to the 1843 stage. Otherwise UIMain is
		// asked to offer the update, and no further connection is made.
		if(GameMain.VersionCodeCheck(currver))
		ConnectPolicy(addr, 1843);
		else
		{
			Debug.Log("请更新！！！");
			mUIMain.VersionUpdate(currver);
		}
	}
	
	public void On_PAS2C_NotifyGameZoneInfo(string gameID, string zoneID, int sessionID)
	{
		mGameData.GameID = gameID;
		mGameData.ZoneID = zoneID;
	}
	
	public void On_PAS2C_GetMonitorInfoResult(string svrtime, global::protocol.PtServerInfoList svrlist, int sessionID)
	{
		
	}
	
	//To PS
	public void UserEnterGame()
	{
		// Sent when GameMain allows entry; see On_AS2C_AllowUserEnterGame.
		byte[] data = global::protocol.UserLoginProto.ClientCallback.SendCallback.C2LS_UserEnterGame();
		SendMsg(m_asSid, data);
	}
	
	public void UserLogout()
	{
		byte[] data = protocol.UserLoginProto.ClientCallback.SendCallback.C2AS_UserLogout();
		// Sent on m_asSid; ReNetbase calls this before tearing the link down.
		SendMsg(m_asSid, data);
	}
	
	public void UserCreateRole(string rolename)
	{
		global::protocol.PtUserRoleCreateInfo rolecreate = new global::protocol.PtUserRoleCreateInfo();
		rolecreate.RoleName = rolename;
		// Gender is always sent as 1.
		rolecreate.Gender = (byte)1;
		
		byte[] data = global::protocol.UserLoginProto.ClientCallback.SendCallback.C2LS_UserCreateRole(rolecreate);
		SendMsg(m_asSid, data);
	}
	
	public void Reload4ReconnUseXcode()
	{
		byte[] data = global::protocol.UserLoginProto.ClientCallback.SendCallback.C2LS_Reload4ReconnUseXcode();
		SendMsg(m_asSid, data);
	}
	public void On_AS2C_UserRegAccountFail(global::protocol.PtKeyValueInfo errinfo, string loginName, string password, 
		string email, byte devicetype, int sessionID)
	{
	}
	
	public void On_AS2C_UserRegAccountOK(int userid, string loginName, int sessionID)
	{
		
	}
	
	public void On_AS2C_UserChangePassFail(global::protocol.PtKeyValueInfo errinfo, string oldpassword, string newpassword, int sessionID)
	{
	}
	
	public void On_AS2C_UserChangePassOK(string oldpassword, string newpassword, int sessionID)
	{
		
	}
	
	public void On_AS2C_UserLoginFail(global::protocol.PtKeyValueInfo errinfo, string loginName, string password, 
		string currMacCode, string platKey, byte loginMode, byte devicetype, int sessionID)
	{
		Debug.Log("On_AS2C_UserLoginFail "+errinfo.Value+" "+loginName);
		mUIMain.UserLoginFail(errinfo.Value);
	}
	
	public void On_AS2C_UserLoginOK(global::protocol.PtCntUserInfo userinfo, string svrtime, int sessionID)
	{
		Debug.Log("On_AS2C_UserLoginOK");
		// Server time is set before the user info is stored and the loading manager is told that
		// login succeeded. The mac-code handler below repeats the same steps.
		mGameTimeManager.SetServerTime(svrtime, this);
		mGameData.Receive_MyPtCntUserInfo(ref userinfo);
		mLoadingManager.Receive_LoginOK();
	}
	
	public void On_AS2C_UserLoginWithMacCodeFail(global::protocol.PtKeyValueInfo errinfo, string macCode, byte devicetype, int sessionID)
	{
		Debug.Log("On_AS2C_UserLoginWithMacCodeFail"+errinfo.Value);
		mUIMain.UserLoginWithMacCodeFail();
	}
	
	public void On_AS2C_UserLoginWithMacCodeOK(global::protocol.PtCntUserInfo userinfo, string svrtime, int sessionID)
	{
		Debug.Log("On_AS2C_UserLoginWithMacCodeOK");
		mGameTimeManager.SetServerTime(svrtime, this);
		mGameData.Receive_MyPtCntUserInfo(ref userinfo);
		mLoadingManager.Receive_LoginOK();
	}
	
	public void On_AS2C_UserNeedCreateRole(int sessionID)
	{
		Debug.Log("On_AS2C_UserNeedCreateRole");
		
		// Uses userName as it stands, which is empty unless it was set from outside.
		UserCreateRole(userName);
	}
	
	public void On_AS2C_AllowUserEnterGame(byte isAllow, int waitSeconds, int sessionID)
	{
		Debug.Log("On_AS2C_AllowUserEnterGame "+isAllow+"  "+waitSeconds);
		
		// GameMain decides from isAllow; waitSeconds is only logged.
		if(mGameMain.AllowUserEnterGame(isAllow)){
			UserEnterGame();
		}
	}
	
	public void On_LS2C_UserEnterGameFail(global::protocol.PtKeyValueInfo errinfo, int sessionID)
	{
		Debug.Log("On_LS2C_UserEnterGameFail"+errinfo.Value);
	}	
	
	public void On_LS2C_UserEnterGameOK_Send1(int loadguid, global::protocol.PtCntUserRoleInfo userrole, 
		global::protocol.PtCntUserSelfInfo userself, int sessionID)
	{
		Debug.Log("On_LS2C_UserEnterGameOK_Send1");
		
		// A new enter-game sequence restarts every chunk counter at 0 before player data is reset.
		enter_order2 = enter_order3 = enter_order4 = enter_order5 = enter_order6 = enter_order7 = enter_order10 = 0;
		
		mGameData.PlayerDataInit();
		
		// An exception here is logged and swallowed, so later chunks and SendOver are still
		// processed.
		try
		{
			mNetTask.GetTaskList(0);		
			mGameData.Receive_MyPtCntUserRoleInfo(ref userrole, ref userself);	
		}
		catch(System.Exception ex)
		{
			UnityEngine.Debug.LogError(ex.Message);
		}
	}
	
	public void On_LS2C_UserEnterGameOK_Send2(int loadguid, byte orderid, global::protocol.PtCntUserGoodsList goodsbag, 
		int sessionID)
	{
		
		Debug.Log("On_LS2C_UserEnterGameOK_Send2");
	}	
	
	public void On_LS2C_UserEnterGameOK_Send3(int loadguid, byte orderid, global::protocol.PtCntUserBuildList buildlist, 
		int sessionID)
	{
		Debug.Log("On_LS2C_UserEnterGameOK_Send3");
		
		// A chunk is applied only when its orderid equals the expected counter, which then
		// advances. For example, chunks 0, 1, 2 arriving in order are all applied, and a repeated
		// 1 after them is ignored because the counter is 3. If 1 arrives before 0, the 1 is
		// dropped and the 0 is applied.
		if(enter_order3 == orderid)
		{
			mGameData.Receive_MyPtCntUserBuildList(ref buildlist);
			enter_order3++;
		}
	}
	
	public void On_LS2C_UserEnterGameOK_Send4(int loadguid, byte orderid, global::protocol.PtCntUserTroopList trooplist, 
		int sessionID)
	{
		Debug.Log("On_LS2C_UserEnterGameOK_Send4");
		
		// Same ordered-chunk rule as the build list, and likewise for the magic, tuitu and beast
		// streams below.
		if(enter_order4 == orderid)
		{
			mGameData.Receive_MyPtCntUserTroopList(ref trooplist);
			enter_order4++;
		}
		
	}
	
	public void On_LS2C_UserEnterGameOK_Send5(int loadguid, byte orderid, global::protocol.PtCntUserDebrisList debrislist, 
		int sessionID)
	{
		
		Debug.Log("On_LS2C_UserEnterGameOK_Send5");
		
		if(enter_order5 == orderid)
		{
			mGameData.Receive_MyCntUserDebrisInfo(debrislist);
		}
	}
	
	public void On_LS2C_UserEnterGameOK_Send6(int loadguid, byte orderid, global::protocol.PtCntUserMagicList magiclist, 
		int sessionID)
	{
		Debug.Log("On_LS2C_UserEnterGameOK_Send6");
		
		if(enter_order6 == orderid)
		{
			mGameData.Receive_MyPtCntUserMagicList(ref magiclist);
			
			enter_order6++;
		}
	}
	
	public void On_LS2C_UserEnterGameOK_Send7(int loadguid, byte orderid, global::protocol.PtCntUserTuituList tuitulist, 
		int sessionID)
	{
				
		Debug.Log("On_LS2C_UserEnterGameOK_Send7");
		
		if(enter_order7 == orderid)
		{
			mGameData.Receive_MyPtCntUserTuituList(ref tuitulist);
			
			enter_order7++;
		}
	}
	
	public void On_LS2C_UserEnterGameOK_Send10(int loadguid, byte orderid, global::protocol.PtCntUserBeastList beastlist, 
		int sessionID)
	{
		Debug.Log("On_LS2C_UserEnterGameOK_Send10");
		
		if(enter_order10 == orderid)
		{
			mGameData.Receive_MyPtCntUserBeastList(ref beastlist);
			
			enter_order10++;
		}
	}
	
	public void On_LS2C_UserEnterGameOK_SendOver(int loadguid, int cashbuygoldtimes, int cashbuycrystaltimes, int sessionID)
	{
		Debug.Log("On_LS2C_UserEnterGameOK_SendOver");
		
		// The loading manager learns that player data is complete only here, after the chunks.
		mLoadingManager.Receive_PlayerInfo();
		
		IOSAPI.CheckNotification();
	}
	
	public void On_S2C_WillDisconnect(byte reason, string remark, int sessionID)
	{
		Debug.Log("On_S2C_WillDisconnect " + (global::protocol.EnumLogoutReason)reason);
		// The reason byte is cast to EnumLogoutReason, and NetControl handles the rest.
		mNetControl.WillDisconnect((global::protocol.EnumLogoutReason)reason);
	}
	
	
	//Create Role
	public void On_LS2C_UserCreateRoleFail(global::protocol.PtKeyValueInfo errinfo, global::protocol.PtUserRoleCreateInfo rolecreate, 
		int sessionID)
	{
		Debug.Log("On_LS2C_UserCreateRoleFail" + errinfo.Value);
	}

	
	public void On_LS2C_UserCreateRoleOK_Send1(int loadguid, global::protocol.PtCntUserRoleInfo userrole, 
		global::protocol.PtCntUserSelfInfo userself, int sessionID)
	{
		Debug.Log("On_LS2C_UserCreateRoleOK_Send1");
		
		// Unlike the enter-game path, role info is stored before the task list is requested, and
		// the chunk counters are reset afterwards.
		mGameData.PlayerDataInit();
		mGameData.Receive_MyPtCntUserRoleInfo(ref userrole, ref userself);
		mNetTask.GetTaskList(0);
		
		create_order2 = create_order5 = create_order3 = 0;
	}
	
	public void On_LS2C_UserCreateRoleOK_Send2(int loadguid, byte orderid, global::protocol.PtCntUserGoodsList goodsbag, 
		int sessionID)
	{
		Debug.Log("On_LS2C_UserCreateRoleOK_Send2");
	}
	
	public void On_LS2C_UserCreateRoleOK_Send3(int loadguid, byte orderid, global::protocol.PtCntUserBuildList buildlist, 
		int sessionID)
	{
		Debug.Log("On_LS2C_UserCreateRoleOK_Send3");
		
		// Same ordered-chunk rule as the enter-game build list.
		if(create_order3 == orderid)
		{
			mGameData.Receive_MyPtCntUserBuildList(ref buildlist);

			create_order3++;
		}
	}
	
	public void On_LS2C_UserCreateRoleOK_Send5(int loadguid, byte orderid, global::protocol.PtCntUserDebrisList debrislist, 
		int sessionID)
	{
		Debug.Log("On_LS2C_UserCreateRoleOK_Send5");
		
		if(create_order5 == orderid)
		{
			mGameData.Receive_MyCntUserDebrisInfo(debrislist);
		}
	}
	
	public void On_LS2C_UserCreateRoleOK_SendOver(int loadguid, int currCash, int sessionID)
	{
		Debug.Log("On_LS2C_UserCreateRoleOK_SendOver");
		
		// User info is built here with only Cash and LoginName set. Troop and magic lists are then
		// filled by GameData's own calls rather than from chunks.
		global::protocol.PtCntUserInfo info = new global::protocol.PtCntUserInfo();
		info.Cash = currCash;
		info.LoginName = mGameData.Account;
		
		mGameData.Receive_MyPtCntUserInfo(ref info);
		
		//init troop in the beginning
		mGameData.Receive_MyPtCntUserTroopListFL();
		
		//init magic in the beginning
		mGameData.Receive_MyPtCntUserMagicListFL();
		
		mLoadingManager.Receive_PlayerInfo();
		
		IOSAPI.CheckNotification();
	}
	
	public void On_LS2C_UserHasExpiredGoods(int sessionID)
	{
		
	}
	
	public void On_LS2C_UserGoodsExpired(global::protocol.PtCntUserGoodsInfo expiredusergoods, int sessionID)
	{
		
	}
	
	public void On_LS2C_UserRoleLevelUp(byte addlevel, byte currlevel, int currexp, int upgradeexp, int sessionID)
	{
	}
	
	public void On_LS2C_HasContinousLoginAward(int continuedays, int awardcash, int awardgold, int awardcrystal, int awardgoodsid, int sessionID)
	{
	}
	
	public void On_LS2C_VipChanged(byte C_Vip, int sessionID)
	{
		// Stores the level, refreshes the VIP display, then shows prompt 500511 with the new level
		// as its argument.
		mGameData.Vip = C_Vip;
		
		mUIMain.SetMainVipLevel();
		mUIMain.PopPromptMessage(500511, (int)C_Vip);
	}
	//reload
	public void On_LS2C_Reload4ReconnUseXcodeFail(global::protocol.PtKeyValueInfo errinfo, int sessionID)
	{
		// Reload replies are only logged and change no state.
		Debug.Log("On_LS2C_Reload4ReconnUseXcodeFail");
	}
	
	public void On_LS2C_Reload4ReconnUseXcodeOK_Send1(int loadguid, global::protocol.PtCntUserRoleInfo userrole, 
		global::protocol.PtCntUserSelfInfo userself, int sessionID)
	{
		Debug.Log("On_LS2C_Reload4ReconnUseXcodeOK_Send1");
	}
	
	public void On_LS2C_Reload4ReconnUseXcodeOK_Send2(int loadguid, byte orderid, global::protocol.PtCntUserGoodsList goodsbag, 
		int sessionID)
	{
		Debug.Log("On_LS2C_Reload4ReconnUseXcodeOK_Send2");
	}
	
	public void On_LS2C_Reload4ReconnUseXcodeOK_Send3(int loadguid, byte orderid, global::protocol.PtCntUserBuildList buildlist, 
		int sessionID)
	{
		Debug.Log("On_LS2C_Reload4ReconnUseXcodeOK_Send3");
	}
	
	public void On_LS2C_Reload4ReconnUseXcodeOK_Send4(int loadguid, byte orderid, global::protocol.PtCntUserTroopList trooplist, 
		int sessionID)
	{
		Debug.Log("On_LS2C_Reload4ReconnUseXcodeOK_Send4");
	}
	
	public void On_LS2C_Reload4ReconnUseXcodeOK_Send5(int loadguid, byte orderid, global::protocol.PtCntUserDebrisList debrislist, 
		int sessionID)
	{
		Debug.Log("On_LS2C_Reload4ReconnUseXcodeOK_Send5");
	}
	
	public void On_LS2C_Reload4ReconnUseXcodeOK_Send6(int loadguid, byte orderid, global::protocol.PtCntUserMagicList magiclist, 
		int sessionID)
	{
		Debug.Log("On_LS2C_Reload4ReconnUseXcodeOK_Send6");
	}
	
	public void On_LS2C_Reload4ReconnUseXcodeOK_Send7(int loadguid, byte orderid, global::protocol.PtCntUserTuituList tuitulist, 
		int sessionID)
	{
		Debug.Log("On_LS2C_Reload4ReconnUseXcodeOK_Send7");
	}
	public void On_LS2C_Reload4ReconnUseXcodeOK_Send10(int loadguid, byte orderid, global::protocol.PtCntUserBeastList beastlist, 
		int sessionID)
	{
		Debug.Log("On_LS2C_Reload4ReconnUseXcodeOK_Send10");
	}
	public void On_LS2C_Reload4ReconnUseXcodeOK_SendOver(int loadguid, int sessionID)
	{
		
		Debug.Log("On_LS2C_Reload4ReconnUseXcodeOK_SendOver");
	}
	
#endregion	//[global::protocol.UserLoginProto.ClientRequest.IReceiveRequest method]
}
