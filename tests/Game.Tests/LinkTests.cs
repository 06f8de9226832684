/*
 * Tests a TCP link class against a loopback TcpListener that stands in for the server. Frames on
 * the wire are a 4-byte length in BitConverter's byte order followed by the body. The nested Link
 * subclass records each callback. A ManualResetEventSlim reports the connect result, which arrives
 * on another thread. Received data and close reasons are only seen after Update runs, so the tests
 * poll with UpdateUntil and always call Destroy in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using HTSocket;
using Xunit;

namespace Game.Tests
{
	public class LinkTests
	{
		/// <summary>
		/// Netbase's base with its events recorded; connect results come on a worker thread.
		/// </summary>
		class Link : HtNetLinkWork
		{
			/// <summary>
			/// Sid starts at -1 and is overwritten only by OnConnect; RefId keeps the reference id
			/// given to Connect, which the test expects back as 843.
			/// </summary>
			public int Sid = -1, RefId;
			public string ConnectFail;
			/// <summary>
			/// Set by both OnConnect and OnConnectFail, so a finished wait means either outcome;
			/// the caller checks Sid or ConnectFail.
			/// </summary>
			public readonly ManualResetEventSlim Done = new ManualResetEventSlim();
			public readonly List<byte[]> Received = new List<byte[]>();
			public readonly List<string> Closed = new List<string>();

			/// <summary>
			/// Both tests pass true; the flag goes straight to the base class's Create.
			/// </summary>
			public Link(bool keep) { Create(keep); }

			public override void OnConnect(int sid, int refId) { RefId = refId; Sid = sid; Done.Set(); }
			public override void OnConnectFail(int refId, string reason) { ConnectFail = reason; Done.Set(); }
			public override void OnReceive(int sid, byte[] data) { Received.Add(data); }
			public override void OnClose(int sid, string reason) { Closed.Add(reason); }

			public void Open(int port)
			{
				// Reset first so a signal left over from an earlier Open cannot satisfy this wait.
				Done.Reset();
				Connect("127.0.0.1", port, 843);
				Assert.True(Done.Wait(5000));
			}

			public void UpdateUntil(Func<bool> done)
			{
				// Up to 500 rounds with a 10 ms sleep, so roughly 5 seconds; the check after the
				// loop fails the test if the condition never held.
				for (int i = 0; i < 500 && !done(); i++) {
					Update();
					Thread.Sleep(10);
				}
				Assert.True(done());
			}
		}

		static byte[] ReadFrame(NetworkStream s)
		{
			byte[] head = ReadBytes(s, 4);
			return ReadBytes(s, BitConverter.ToInt32(head, 0));
		}

		static byte[] ReadBytes(NetworkStream s, int n)
		{
			byte[] b = new byte[n];
			// Read may return fewer bytes than asked, so it loops; a return of 0 means the peer
			// closed, and the assert fails instead of looping forever.
			for (int got = 0; got < n; ) {
				int r = s.Read(b, got, n - got);
				Assert.True(r > 0);
				got += r;
			}
			return b;
		}

		static void WriteFrame(NetworkStream s, byte[] data)
		{
			s.Write(BitConverter.GetBytes(data.Length), 0, 4);
			s.Write(data, 0, data.Length);
		}

		[Fact]
		public void MessagesGoBothWaysOverTcp()
		{
			// Port 0 lets the system choose a free port, which is read back from LocalEndpoint.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Link link = new Link(true);
			try {
				link.Open(((IPEndPoint)listener.LocalEndpoint).Port);
				Assert.Equal(843, link.RefId);
				using (TcpClient server = listener.AcceptTcpClient()) {
					NetworkStream s = server.GetStream();

					// Proxy-level messages go as they are; game messages wrapped for the proxy.
					link.SendMsg(link.Sid, new byte[] { 0x43, 0x06 }, false);
					Assert.Equal(new byte[] { 0x43, 0x06 }, ReadFrame(s));
					link.SendMsg(link.Sid, new byte[] { 0x9A, 0x08, 7 });
					// The expected frame is the header EC 03, then the bytes 1 0 and 3 0, then the
					// three payload bytes unchanged.
					Assert.Equal(new byte[] { 0xEC, 0x03, 1, 0, 3, 0, 0x9A, 0x08, 7 }, ReadFrame(s));

					// Received messages wait for Update.
					WriteFrame(s, new byte[] { 0xED, 0x03, 1, 2, 3 });
					WriteFrame(s, new byte[] { 0xEF, 0x03 });
					// Gives the link time to take in both frames, so the empty list shows they are
					// held until Update rather than not yet arrived.
					Thread.Sleep(100);
					Assert.Empty(link.Received);
					link.UpdateUntil(() => link.Received.Count == 2);
					Assert.Equal(new byte[] { 0xED, 0x03, 1, 2, 3 }, link.Received[0]);
					Assert.Equal(new byte[] { 0xEF, 0x03 }, link.Received[1]);
				}
				// Leaving the using block disposes the server socket; a remote close gives a
				// reason other than "CloseLink".
				link.UpdateUntil(() => link.Closed.Count == 1);
				Assert.False(link.Closed[0].EndsWith("CloseLink"));
				// Once closed, SendMsg returns -1 for the old sid.
				Assert.Equal(-1, link.SendMsg(link.Sid, new byte[] { 1, 2, 3 }));
			}
			finally {
				link.Destroy();
				listener.Stop();
			}
		}

		[Fact]
		public void CloseConnectFailAndResendFollowTheLinkRules()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			Link link = new Link(true);
			try {
				link.Open(port);
				using (TcpClient server = listener.AcceptTcpClient()) {
					NetworkStream s = server.GetStream();
					link.SendMsg(link.Sid, new byte[] { 1, 0, 1 });
					link.SendMsg(link.Sid, new byte[] { 2, 0, 2 });
					link.SendMsg(link.Sid, new byte[] { 3, 0, 3 }, false);
					// Drains all three frames, so later reads on this stream see only what the
					// close produces.
					ReadFrame(s);
					ReadFrame(s);
					ReadFrame(s);

					// A plain close reports "CloseLink", never from inside CloseLink itself.
					int old = link.Sid;
					link.CloseLink(old);
					Assert.Empty(link.Closed);
					link.UpdateUntil(() => link.Closed.Count == 1);
					Assert.Equal("CloseLink", link.Closed[0]);
					// A zero-byte read confirms the link really shut its socket.
					Assert.Equal(0, s.Read(new byte[1], 0, 1));
				}

				// After the server confirms message 1, only the later kept one is sent again.
				link.Open(port);
				using (TcpClient server = listener.AcceptTcpClient()) {
					link.ResendSendedMsg(link.Sid, 1, 1951);
					byte[] again = ReadFrame(server.GetStream());
					// Message 1 is confirmed and message 3 was sent raw with false, so only
					// wrapped message 2 comes back.
					Assert.Equal(new byte[] { 0xEC, 0x03, 1, 0, 3, 0, 2, 0, 2 }, again);
				}

				// With the listener stopped, the connect fails; OnConnectFail still sets Done, so
				// Open's wait passes and only ConnectFail is set.
				listener.Stop();
				link.Open(port);
				Assert.NotNull(link.ConnectFail);
			}
			finally {
				link.Destroy();
				listener.Stop();
			}
		}
	}
}
