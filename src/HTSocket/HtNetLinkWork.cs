using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using protocol;

namespace HTSocket
{
	/// <summary>
	/// The client's socket links, base of Netbase. Links are TCP; on the stream every message is a
	/// 4-byte little-endian length followed by that many bytes. Connect results are raised on a
	/// worker thread as soon as they are known; received messages and closes wait in a list that
	/// Update hands to OnReceive/OnClose on the caller's thread, in arrival order.
	/// </summary>
	public class HtNetLinkWork : IHTSocketEvent
	{
		/// <summary>
		/// Proxy server type that the 2-argument SendMsg puts in C2PS_CommunitToServer, the one the
		/// login uses.
		/// </summary>
		public const short PROXY_SVRTYPE = 1;
		
		/// <summary>
		/// How many wrapped game messages are kept for ResendSendedMsg; older ones are dropped.
		/// </summary>
		public const int MAX_SENDED_KEEP = 256;
		
		private HtSocketComm	mComm;
		
		private bool			mKeepSended;
		private long			mSendedNo;
		private Queue<KeyValuePair<long, byte[]>>	mSendedList = new Queue<KeyValuePair<long, byte[]>>();
		
		/// <summary>
		/// Starts a fresh set of links, dropping any old ones without events. keepSended keeps the
		/// wrapped game messages, numbered from 1, so that ResendSendedMsg can send them again.
		/// </summary>
		public void Create(bool keepSended)
		{
			Destroy();
			mComm = new HtSocketComm(this);
			mKeepSended = keepSended;
			lock(mSendedList)
			{
				mSendedNo = 0;
				mSendedList.Clear();
			}
		}
		
		/// <summary>
		/// Closes every link; nothing more is reported for them.
		/// </summary>
		public void Destroy()
		{
			if(mComm != null)
			{
				mComm.Destroy();
				mComm = null;
			}
		}
		
		/// <summary>
		/// Opens a TCP link; OnConnect(sid, refId) or OnConnectFail(refId, reason) follows on a
		/// worker thread, without Update.
		/// </summary>
		public void Connect(string host, int port, int refId)
		{
			if(mComm != null)
			{
				mComm.Connect(host, port, refId);
			}
		}
		
		/// <summary>
		/// Closes a link. Its OnClose, with the reason "CloseLink", comes from a later Update, after
		/// the messages already received on it.
		/// </summary>
		public void CloseLink(int sid)
		{
			CloseLink(sid, "CloseLink");
		}
		
		public void CloseLink(int sid, string reason)
		{
			if(mComm != null)
			{
				mComm.CloseLink(sid, reason);
			}
		}
		
		/// <summary>
		/// Sends a game message: wrapped in C2PS_CommunitToServer for the proxy, and kept for resend.
		/// </summary>
		public int SendMsg(int sid, byte[] data)
		{
			return SendMsg(sid, data, true, true);
		}
		
		/// <summary>
		/// false sends the message as it is (proxy-level messages), and does not keep it.
		/// </summary>
		public int SendMsg(int sid, byte[] data, bool wrap)
		{
			return SendMsg(sid, data, wrap, wrap);
		}
		
		/// <summary>
		/// wrap puts the message in C2PS_CommunitToServer; keep numbers it and keeps it for
		/// ResendSendedMsg. Returns the bytes sent, or -1 when the link is not open.
		/// </summary>
		public int SendMsg(int sid, byte[] data, bool wrap, bool keep)
		{
			if(mComm == null)
			{
				return -1;
			}
			
			if(wrap)
			{
				PtByteList list = new PtByteList();
				ConvertByteArr2PtByteListForProtocol(data, list);
				data = global::protocol.ServerCommunit_PS6C.ClientCallback.SendCallback.C2PS_CommunitToServer(PROXY_SVRTYPE, list);
			}
			
			if(keep && mKeepSended)
			{
				lock(mSendedList)
				{
					mSendedList.Enqueue(new KeyValuePair<long, byte[]>(++mSendedNo, data));
					if(mSendedList.Count > MAX_SENDED_KEEP)
					{
						mSendedList.Dequeue();
					}
				}
			}
			
			return mComm.SendMsg(sid, data);
		}
		
		/// <summary>
		/// After a session is resumed: sends again on sid the kept messages numbered above
		/// lastcntmsgno, the count the server confirms it received; the confirmed ones are dropped.
		/// reconnMsgId is the id of the request that resumed the session (C2PS_ReconnUseXcode), which
		/// is never kept.
		/// </summary>
		public void ResendSendedMsg(int sid, long lastcntmsgno, int reconnMsgId)
		{
			if(mComm == null)
			{
				return;
			}
			
			lock(mSendedList)
			{
				while(mSendedList.Count > 0 && mSendedList.Peek().Key <= lastcntmsgno)
				{
					mSendedList.Dequeue();
				}
				
				foreach(KeyValuePair<long, byte[]> msg in mSendedList)
				{
					mComm.SendMsg(sid, msg.Value);
				}
			}
		}
		
		/// <summary>
		/// Hands the messages and closes received since the last call to OnReceive and OnClose.
		/// </summary>
		public void Update()
		{
			if(mComm == null)
			{
				return;
			}
			
			ArrayList list = new ArrayList();
			mComm.Update(ref list);
			foreach(HtSocketStat stat in list)
			{
				if(stat.Data != null)
				{
					OnReceive(stat.Sid, stat.Data);
				}
				else
				{
					OnClose(stat.Sid, stat.Reason);
				}
			}
		}
		
		public byte[] ConvertPtByteList2ArrForProtocol(PtByteList list)
		{
			byte[] data = new byte[list.Count];
			for(int i = 0; i < data.Length; i++)
			{
				data[i] = (byte)list[i];
			}
			return data;
		}
		
		public void ConvertByteArr2PtByteListForProtocol(byte[] data, PtByteList list)
		{
			foreach(byte b in data)
			{
				list.Add(b);
			}
		}
		
		public virtual void OnConnect(int sid, int refId)
		{
		}
		
		public virtual void OnConnectFail(int refId, string reason)
		{
		}
		
		public virtual void OnReceive(int sid, byte[] data)
		{
		}
		
		public virtual void OnClose(int sid, string reason)
		{
		}
		
		void IHTSocketEvent.OnConnect(int sessionID, object refId)
		{
			OnConnect(sessionID, (int)refId);
		}
		
		void IHTSocketEvent.OnConnectFail(object refId, string reason)
		{
			OnConnectFail((int)refId, reason);
		}
	}
	
	/// <summary>
	/// One entry of the status list: a received message (Data), or a closed link (Data null).
	/// </summary>
	internal class HtSocketStat
	{
		public int		Sid;
		public byte[]	Data;
		public string	Reason;
	}
	
	/// <summary>
	/// The TCP transport under HtNetLinkWork: one socket and one reader thread per link.
	/// </summary>
	internal class HtSocketComm : IHTSocketComm
	{
		private IHTSocketEvent	mEvent;
		private bool			mRunning = true;
		private int				mLastSid = 0;
		private Dictionary<int, TcpClient>	mLinks = new Dictionary<int, TcpClient>();
		private ArrayList		mStatList = new ArrayList();
		
		public HtSocketComm(IHTSocketEvent evt)
		{
			mEvent = evt;
		}
		
		public bool Running
		{
			get { return mRunning; }
		}
		
		public void Destroy()
		{
			lock(mLinks)
			{
				mRunning = false;
				foreach(TcpClient client in mLinks.Values)
				{
					client.Close();
				}
				mLinks.Clear();
			}
			lock(mStatList)
			{
				mStatList.Clear();
			}
		}
		
		public void Update(ref ArrayList updateStatList)
		{
			lock(mStatList)
			{
				ArrayList list = mStatList;
				mStatList = updateStatList;
				updateStatList = list;
			}
		}
		
		public int SendMsg(int sessionID, byte[] data)
		{
			TcpClient client;
			lock(mLinks)
			{
				if(!mLinks.TryGetValue(sessionID, out client))
				{
					return -1;
				}
			}
			
			byte[] frame = new byte[4 + data.Length];
			frame[0] = (byte)data.Length;
			frame[1] = (byte)(data.Length >> 8);
			frame[2] = (byte)(data.Length >> 16);
			frame[3] = (byte)(data.Length >> 24);
			Buffer.BlockCopy(data, 0, frame, 4, data.Length);
			try
			{
				lock(client)
				{
					client.GetStream().Write(frame, 0, frame.Length);
				}
				return data.Length;
			}
			catch(Exception ex)
			{
				Lost(sessionID, ex.Message);
				return -1;
			}
		}
		
		public void CloseLink(int sessionID)
		{
			CloseLink(sessionID, "CloseLink");
		}
		
		public void CloseLink(int sessionID, string reason)
		{
			TcpClient client;
			lock(mLinks)
			{
				if(!mLinks.TryGetValue(sessionID, out client))
				{
					return;
				}
				mLinks.Remove(sessionID);
			}
			client.Close();
			AddStat(sessionID, null, reason);
		}
		
		public void Connect(string host, int port, object refId)
		{
			Thread thread = new Thread(delegate()
			{
				TcpClient client = new TcpClient();
				try
				{
					client.NoDelay = true;
					client.Connect(host, port);
				}
				catch(Exception ex)
				{
					client.Close();
					if(mRunning)
					{
						mEvent.OnConnectFail(refId, ex.Message);
					}
					return;
				}
				
				int sid;
				lock(mLinks)
				{
					if(!mRunning)
					{
						client.Close();
						return;
					}
					sid = ++mLastSid;
					mLinks[sid] = client;
				}
				mEvent.OnConnect(sid, refId);
				Read(sid, client);
			});
			thread.IsBackground = true;
			thread.Start();
		}
		
		/// <summary>
		/// Reads framed messages until the link ends; a link that ends by itself is reported closed.
		/// </summary>
		private void Read(int sid, TcpClient client)
		{
			string reason = "RemoteClose";
			try
			{
				NetworkStream stream = client.GetStream();
				byte[] head = new byte[4];
				while(ReadFull(stream, head))
				{
					byte[] data = new byte[head[0] | (head[1] << 8) | (head[2] << 16) | (head[3] << 24)];
					if(!ReadFull(stream, data))
					{
						break;
					}
					AddStat(sid, data, null);
				}
			}
			catch(Exception ex)
			{
				reason = ex.Message;
			}
			Lost(sid, reason);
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
		/// A link that failed or ended by itself: reported once, unless it was closed here first.
		/// </summary>
		private void Lost(int sid, string reason)
		{
			TcpClient client;
			lock(mLinks)
			{
				if(!mLinks.TryGetValue(sid, out client))
				{
					return;
				}
				mLinks.Remove(sid);
			}
			client.Close();
			AddStat(sid, null, reason);
		}
		
		private void AddStat(int sid, byte[] data, string reason)
		{
			HtSocketStat stat = new HtSocketStat();
			stat.Sid = sid;
			stat.Data = data;
			stat.Reason = reason;
			lock(mStatList)
			{
				if(mRunning)
				{
					mStatList.Add(stat);
				}
			}
		}
	}
}
