using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using HTSocket;
using protocol;
using VirtualWorld;
using Xunit;
using LoginSend = protocol.UserLoginProto.ClientCallback.SendCallback;

namespace Game.Tests
{
	/// <summary>
	/// The login chain through the client's link against the server stand-in, run in-process. Tests
	/// that start the server share its fixed ports, so they run one at a time in this collection.
	/// </summary>
	[Collection("GameServer")]
	public class ServerTests : IDisposable
	{
		/// <summary>
		/// The client's link, keeping the replies: proxy messages as they come, game replies unwrapped.
		/// </summary>
		internal class Client : HtNetLinkWork
		{
			public int Sid = -1;
			readonly ManualResetEventSlim connected = new ManualResetEventSlim();
			readonly Queue<byte[]> replies = new Queue<byte[]>();

			public Client() { Create(true); }

			/// <summary>
			/// Closes the link, and waits the moment the server takes to save the player at the close, so
			/// that a test changing the player next doesn't change it while it is saved.
			/// </summary>
			public new void Destroy() { base.Destroy(); Thread.Sleep(100); }

			public override void OnConnect(int sid, int refId) { Sid = sid; connected.Set(); }
			public override void OnReceive(int sid, byte[] data)
			{
				OutStream os = new OutStream(data);
				if (os.ReadShort() == METHODS.ID_PS2C_CommunitToClient) {
					os.ReadShort();
					os.ReadLong();
					PtByteList inner;
					METHODS.PtByteList_Read(os, out inner);
					data = ConvertPtByteList2ArrForProtocol(inner);
				}
				replies.Enqueue(data);
			}

			public void Open(string host, int port)
			{
				connected.Reset();
				Connect(host, port, 0);
				Assert.True(connected.Wait(5000));
			}

			/// <summary>
			/// The next reply, which must have the given id; the stream is left after the id.
			/// </summary>
			public OutStream Next(short id)
			{
				for (int i = 0; i < 500 && replies.Count == 0; i++) {
					Update();
					Thread.Sleep(10);
				}
				OutStream os = new OutStream(replies.Dequeue());
				Assert.Equal(id, os.ReadShort());
				return os;
			}

			/// <summary>
			/// The next reply with the given id, passing over the others.
			/// </summary>
			public OutStream NextOf(short id)
			{
				for (int i = 0; i < 500; i++) {
					Update();
					while (replies.Count > 0) {
						OutStream os = new OutStream(replies.Dequeue());
						if (os.ReadShort() == id) {
							return os;
						}
					}
					Thread.Sleep(10);
				}
				throw new TimeoutException("no reply " + id);
			}

			/// <summary>
			/// Logs in as a guest through the agent, as Netbase does, up to the login reply and the session code.
			/// </summary>
			public void GuestLogin(string device)
			{
				Open(GameDefine.GAME_NETWORK_ADDRESS, GameServer.POLICY_PORT);
				Open(GameDefine.GAME_NETWORK_ADDRESS, GameDefine.GAME_NETWORK_PORT);
				SendMsg(Sid, protocol.ServerCommunit_PS6C.ClientCallback.SendCallback.C2PAS_AllocEntryPS(), false);
				OutStream os = Next(METHODS.ID_PAS2C_AllocEntryPSResult);
				os.ReadString();
				string addr = os.ReadString();
				short port = os.ReadShort();
				Assert.True(GameMain.VersionCodeCheck(os.ReadString()));
				CloseLink(Sid);
				Open(addr, port);
				SendMsg(Sid, LoginSend.C2AS_UserLoginWithMacCode(device, 0));
				Next(METHODS.ID_AS2C_UserLoginWithMacCodeOK);
				Next(METHODS.ID_PS2C_SendReconnXcode);
			}
		}

		readonly string folder = Path.Combine(Path.GetTempPath(), "GameServerTest" + Guid.NewGuid().ToString("N"));
		GameServer server;

		public ServerTests()
		{
			StartServer();
		}

		void StartServer()
		{
			server = new GameServer();
			server.DataFolder = folder;
			server.Start();
		}

		public void Dispose()
		{
			server.Stop();
			Directory.Delete(folder, true);
		}

		static int ListCount(OutStream os)
		{
			os.ReadInt();
			Assert.Equal(0, os.ReadByte());
			return os.ReadShort();
		}

		[Fact]
		public void NewGuestCreatesRoleAndEntersGameAfterRestart()
		{
			Client c = new Client();
			c.GuestLogin("device-1");
			c.Next(METHODS.ID_AS2C_UserNeedCreateRole);
			PtUserRoleCreateInfo create = new PtUserRoleCreateInfo();
			create.RoleName = "Hero";
			c.SendMsg(c.Sid, LoginSend.C2LS_UserCreateRole(create));
			OutStream os = c.Next(METHODS.ID_LS2C_UserCreateRoleOK_Send1);
			os.ReadInt();
			PtCntUserRoleInfo role;
			METHODS.PtCntUserRoleInfo_Read(os, out role);
			Assert.Equal("Hero", role.RoleName);
			c.Next(METHODS.ID_LS2C_UserCreateRoleOK_Send2);
			int builds = ListCount(c.Next(METHODS.ID_LS2C_UserCreateRoleOK_Send3));
			Assert.True(builds > 0);
			c.Next(METHODS.ID_LS2C_UserCreateRoleOK_Send5);
			c.Next(METHODS.ID_LS2C_UserCreateRoleOK_SendOver);
			c.Destroy();

			server.Stop();
			StartServer();
			c = new Client();
			c.GuestLogin("device-1");
			os = c.Next(METHODS.ID_AS2C_AllowUserEnterGame);
			Assert.Equal(1, os.ReadByte());
			c.SendMsg(c.Sid, LoginSend.C2LS_UserEnterGame());
			c.Next(METHODS.ID_LS2C_UserEnterGameOK_Send1);
			c.Next(METHODS.ID_LS2C_UserEnterGameOK_Send2);
			Assert.Equal(builds, ListCount(c.Next(METHODS.ID_LS2C_UserEnterGameOK_Send3)));
			Assert.True(ListCount(c.Next(METHODS.ID_LS2C_UserEnterGameOK_Send4)) > 0);
			foreach (short id in new short[] { METHODS.ID_LS2C_UserEnterGameOK_Send5, METHODS.ID_LS2C_UserEnterGameOK_Send6,
				METHODS.ID_LS2C_UserEnterGameOK_Send7, METHODS.ID_LS2C_UserEnterGameOK_Send10, METHODS.ID_LS2C_UserEnterGameOK_SendOver }) {
				c.Next(id);
			}
			c.SendMsg(c.Sid, protocol.TaskProto.ClientCallback.SendCallback.C2LS_GetTaskList(0));
			os = c.Next(METHODS.ID_LS2C_GetTaskListOK);
			Assert.Equal(0, os.ReadByte());
			Assert.True(os.ReadShort() > 0);
			c.Destroy();
		}

		[Fact]
		public void AccountLoginChecksTheBoundPassword()
		{
			Client c = new Client();
			c.GuestLogin("device-2");
			c.Next(METHODS.ID_AS2C_UserNeedCreateRole);
			c.SendMsg(c.Sid, protocol.BehaviorProto.ClientCallback.SendCallback.C2LS_BindGameAccount("a@b.c", "secret1"));
			c.Next(METHODS.ID_LS2C_BindGameAccountOK);

			c.SendMsg(c.Sid, LoginSend.C2AS_UserLogin("a@b.c", "wrong", "", "", 0, 0));
			PtKeyValueInfo err;
			METHODS.PtKeyValueInfo_Read(c.Next(METHODS.ID_AS2C_UserLoginFail), out err);
			ErrorInfoConfig.LoadXML("Xml/ErrorInfo");
			Assert.NotEqual(err.Value, ErrorInfoConfig.GetError(err.Value));
			c.SendMsg(c.Sid, LoginSend.C2AS_UserLogin("A@b.c", "secret1", "", "", 0, 0));
			PtCntUserInfo info;
			METHODS.PtCntUserInfo_Read(c.Next(METHODS.ID_AS2C_UserLoginOK), out info);
			Assert.Equal("a@b.c", info.LoginName);
			c.Destroy();
		}
	}
}
