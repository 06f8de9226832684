// Stand-in for the game's servers, which are not part of this project: the policy port, the agent
// server, the game server and the web pages, all on this machine at the addresses GameDefine names.
// It keeps the players in memory and in one file each under its data folder, and answers with the
// game's own protocol code. Start: `dotnet run --project stubs/GameServer [data folder]`.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using protocol;
using VirtualWorld;

/// <summary>
/// The servers the client talks to. The policy port only takes connections. The agent and the game
/// server share GameDefine's network port: the agent answers C2PAS_AllocEntryPS with that same
/// address and port, and the game server takes the rest. On the stream every message is a 4-byte
/// little-endian length followed by the message, as HtNetLinkWork frames it. Requests come raw or
/// wrapped in C2PS_CommunitToServer; replies go raw for the proxy messages and wrapped in
/// PS2C_CommunitToClient for the game. Each request id has one handler in mHandlers.
/// </summary>
public partial class GameServer
{
	public const int POLICY_PORT = 10843;
	
	/// <summary>
	/// A game link that sends no ping for this long gets PS2C_ActivePingCntTimeOut.
	/// </summary>
	public const int PING_TIMEOUT_SECONDS = 60;
	
	/// <summary>
	/// Where the players are kept, one file each, and the notice text and replays.
	/// </summary>
	public string DataFolder = Path.Combine(AppContext.BaseDirectory, "ServerData");
	
	/// <summary>
	/// One client link, with the account logged in on it.
	/// </summary>
	public class Session
	{
		public TcpClient	Client;
		public Account		Account;
		public long			SvrMsgNo;
		public DateTime		LastPing = DateTime.Now;
	}
	
	private delegate void Handler(Session s, OutStream os);
	
	private readonly object	mLock = new object();
	private readonly Dictionary<short, Handler>	mHandlers = new Dictionary<short, Handler>();
	private readonly List<Session>	mSessions = new List<Session>();
	private TcpListener		mPolicy;
	private TcpListener		mAgent;
	private HttpListener	mWeb;
	private Timer			mPingTimer;
	private volatile bool	mRunning;
	private int				mLoadGuid;
	
	public GameServer()
	{
		RegisterLoginHandlers();
		RegisterMiscHandlers();
		RegisterSocialHandlers();
		RegisterTroopHandlers();
		RegisterBeastHandlers();
		RegisterBuildHandlers();
		RegisterFightHandlers();
	}
	
	public static void Main(string[] args)
	{
		GameServer server = new GameServer();
		if(args.Length > 0)
		{
			server.DataFolder = Path.GetFullPath(args[0]);
		}
		server.Start();
		Console.WriteLine("GameServer: agent and game server on " + GameDefine.GAME_NETWORK_ADDRESS + ":" + GameDefine.GAME_NETWORK_PORT +
			", policy port " + POLICY_PORT + ", web pages at " + GameDefine.WEB_ADDRESS + ", data in " + server.DataFolder + ". Enter ends it.");
		// Without a console to read, it runs until the process is ended.
		if(Console.ReadLine() == null)
		{
			Thread.Sleep(Timeout.Infinite);
		}
		server.Stop();
	}
	
	public void Start()
	{
		LoadAccounts();
		LoadSocial();
		mRunning = true;
		
		IPAddress address = IPAddress.Parse(GameDefine.GAME_NETWORK_ADDRESS);
		mPolicy = Listen(new TcpListener(address, POLICY_PORT));
		mAgent = Listen(new TcpListener(address, GameDefine.GAME_NETWORK_PORT));
		
		mWeb = new HttpListener();
		mWeb.Prefixes.Add(GameDefine.WEB_ADDRESS);
		mWeb.Start();
		Run(ServeWeb);
		
		mPingTimer = new Timer(CheckPing, null, 10000, 10000);
	}
	
	/// <summary>
	/// Closes the links and pages and saves every player; nothing is handled after it.
	/// </summary>
	public void Stop()
	{
		mPingTimer.Dispose();
		mPolicy.Stop();
		mAgent.Stop();
		mWeb.Close();
		lock(mLock)
		{
			mRunning = false;
			foreach(Session s in mSessions)
			{
				s.Client.Close();
			}
			foreach(Account a in mAccounts)
			{
				SaveAccount(a);
			}
		}
	}
	
	private static void Run(ThreadStart work)
	{
		Thread thread = new Thread(work);
		thread.IsBackground = true;
		thread.Start();
	}
	
	private TcpListener Listen(TcpListener listener)
	{
		listener.Start();
		Run(delegate()
		{
			while(mRunning)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch(SocketException)
				{
					return;
				}
				Run(delegate() { Serve(listener, client); });
			}
		});
		return listener;
	}
	
	/// <summary>
	/// Reads one link's messages until it ends. The policy link carries no messages.
	/// </summary>
	private void Serve(TcpListener listener, TcpClient client)
	{
		Session s = new Session();
		s.Client = client;
		lock(mLock)
		{
			mSessions.Add(s);
		}
		try
		{
			NetworkStream stream = client.GetStream();
			byte[] head = new byte[4];
			while(ReadFull(stream, head))
			{
				byte[] data = new byte[BitConverter.ToInt32(head, 0)];
				if(!ReadFull(stream, data) || listener == mPolicy)
				{
					continue;
				}
				lock(mLock)
				{
					try
					{
						if(mRunning)
						{
							Dispatch(s, data);
						}
					}
					catch(Exception ex)
					{
						Console.WriteLine("GameServer: message " + BitConverter.ToInt16(data, 0) + " failed: " + ex.Message);
					}
				}
			}
		}
		catch(Exception)
		{
		}
		lock(mLock)
		{
			mSessions.Remove(s);
			if(s.Account != null && mRunning)
			{
				s.Account.LastLogout = Now();
				SaveAccount(s.Account);
				s.Account.Session = null;
			}
		}
		client.Close();
	}
	
	private static bool ReadFull(NetworkStream stream, byte[] buffer)
	{
		int got = 0;
		while(got < buffer.Length)
		{
			int n = stream.Read(buffer, got, buffer.Length - got);
			if(n <= 0)
			{
				return false;
			}
			got += n;
		}
		return true;
	}
	
	/// <summary>
	/// Unwraps C2PS_CommunitToServer and hands the message to the handler of its id.
	/// </summary>
	private void Dispatch(Session s, byte[] data)
	{
		OutStream os = new OutStream(data);
		short id = os.ReadShort();
		if(id == METHODS.ID_C2PS_CommunitToServer)
		{
			if(s.Account != null)
			{
				s.Account.CntMsgNo++;
			}
			os.ReadShort();
			PtByteList inner;
			METHODS.PtByteList_Read(os, out inner);
			byte[] msg = new byte[inner.Count];
			inner.CopyTo(msg);
			Dispatch(s, msg);
			return;
		}
		
		Handler handler;
		if(mHandlers.TryGetValue(id, out handler))
		{
			handler(s, os);
		}
		else
		{
			Console.WriteLine("GameServer: no handler for message " + id);
		}
	}
	
	/// <summary>
	/// A new message with its id written.
	/// </summary>
	private static InStream Msg(short id)
	{
		InStream m = new InStream();
		m.WriteShort(id);
		return m;
	}
	
	/// <summary>
	/// Sends a proxy message as it is.
	/// </summary>
	private void SendRaw(Session s, InStream m)
	{
		byte[] data = m.GetByteStream();
		byte[] frame = new byte[4 + data.Length];
		BitConverter.GetBytes(data.Length).CopyTo(frame, 0);
		data.CopyTo(frame, 4);
		try
		{
			s.Client.GetStream().Write(frame, 0, frame.Length);
		}
		catch(Exception)
		{
		}
	}
	
	/// <summary>
	/// Sends a game reply wrapped in PS2C_CommunitToClient, numbered per link. The client drops inner
	/// messages of two bytes or fewer, so a reply with no fields gets a padding byte.
	/// </summary>
	private void Reply(Session s, InStream m)
	{
		if(m.GetSize() <= 2)
		{
			m.WriteByte(0);
		}
		PtByteList inner = new PtByteList();
		foreach(byte b in m.GetByteStream())
		{
			inner.Add(b);
		}
		InStream w = Msg(METHODS.ID_PS2C_CommunitToClient);
		w.WriteShort(1);
		w.WriteLong(++s.SvrMsgNo);
		METHODS.PtByteList_Write(w, inner);
		SendRaw(s, w);
	}
	
	/// <summary>
	/// Reminds game links that have gone quiet to ping.
	/// </summary>
	private void CheckPing(object state)
	{
		lock(mLock)
		{
			foreach(Session s in mSessions)
			{
				if(s.Account != null && (DateTime.Now - s.LastPing).TotalSeconds > PING_TIMEOUT_SECONDS)
				{
					s.LastPing = DateTime.Now;
					SendRaw(s, Msg(METHODS.ID_PS2C_ActivePingCntTimeOut));
				}
			}
		}
	}
	
	private static string Now()
	{
		return Time(DateTime.Now);
	}
	
	private static string Time(DateTime time)
	{
		return time.ToString("yyyy-MM-dd HH:mm:ss");
	}
}
