using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using HTSocket;
using protocol;
using UnityEngine;
using VirtualWorld;
using Xunit;
using ChatSend = protocol.ChatProto.ClientCallback.SendCallback;
using GuildSend = protocol.GuildProto.ClientCallback.SendCallback;
using LoginSend = protocol.UserLoginProto.ClientCallback.SendCallback;

namespace Game.Tests
{
	/// <summary>
	/// Mail, chat, guilds and the rank lists from the start: the game booted in-process against the
	/// server stand-in, the other players on links of their own.
	/// </summary>
	[Collection("GameServer")]
	public class SocialJobTests : IDisposable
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

		readonly string run = Path.Combine(Path.GetTempPath(), "SocialJobTests-" + Guid.NewGuid().ToString("N"));
		GameServer server;

		public SocialJobTests()
		{
			Restart();
		}

		/// <summary>
		/// Starts the server, or starts it again on the data it kept.
		/// </summary>
		void Restart()
		{
			if (server != null)
			{
				server.Stop();
			}
			server = new GameServer();
			server.DataFolder = Path.Combine(run, "Server");
			server.Start();
		}

		public void Dispose()
		{
			server.Stop();
			Player.Reset();
			Directory.Delete(run, true);
		}

		/// <summary>
		/// A new player on a link of its own, with a role of this name, past the newbie guide.
		/// </summary>
		static Client NewPlayer(string device, string name)
		{
			Client c = new Client();
			c.GuestLogin(device);
			PtUserRoleCreateInfo create = new PtUserRoleCreateInfo();
			create.RoleName = name;
			c.SendMsg(c.Sid, LoginSend.C2LS_UserCreateRole(create));
			c.NextOf(METHODS.ID_LS2C_UserCreateRoleOK_SendOver);
			c.SendMsg(c.Sid, protocol.TaskProto.ClientCallback.SendCallback.C2LS_RecNewGuidePos(1000));
			c.NextOf(METHODS.ID_LS2C_RecNewGuidePosOK);
			return c;
		}

		/// <summary>
		/// The player of this device, whom the game logs in as a guest.
		/// </summary>
		static Client Me(string name)
		{
			return NewPlayer(SystemInfo.deviceUniqueIdentifier, name);
		}

		internal static int CreateGuild(Client chairman, string name, byte joinAuditType)
		{
			chairman.SendMsg(chairman.Sid, GuildSend.C2RS_CreateGuild(name, 0, "", "", joinAuditType, 0));
			PtGuildInfo guild;
			METHODS.PtGuildInfo_Read(chairman.NextOf(METHODS.ID_RS2C_CreateGuildOK), out guild);
			return guild.GuildID;
		}

		/// <summary>
		/// Starts the game and waits for the base.
		/// </summary>
		void Boot()
		{
			Player.Reset();
			Player.RunFolder = Path.Combine(run, "Client");
			Scenes.Register();
			Player.LoadScene(Scenes.Boot);
			Assert.True(Player.RunUntil(() => Player.LoadedLevel == Scenes.Test, 10));
			Assert.True(StartTests.RunUntil(() => UIMain.instance.curUIState == UIMain.UI_State.Main_State), string.Join("\n", Player.Errors));
		}

		/// <summary>
		/// The text of the active label at the path, or null. Unlike a find, looking doesn't make the
		/// blank objects the scene makes for a lookup of what it lacks.
		/// </summary>
		static string Text(string path)
		{
			string[] names = path.Split('/');
			GameObject go = GameObject.Find(names[0]);
			for (int i = 1; go != null && i < names.Length; i++)
			{
				Transform next = null;
				foreach (Transform child in go.transform)
				{
					if (next == null && child.name == names[i] && child.gameObject.active)
					{
						next = child;
					}
				}
				go = next == null ? null : next.gameObject;
			}
			return go == null ? null : go.GetComponent<UILabel>().text;
		}

		/// <summary>
		/// The server's record of the player of this device.
		/// </summary>
		GameServer.Account Account(string device)
		{
			return MiscJobTests.Account(server, device);
		}

		/// <summary>
		/// Gives the player of this device a guild hall, and the gold to found a guild; the hall's id.
		/// </summary>
		int GuildHall()
		{
			GameServer.Account a = Account(SystemInfo.deviceUniqueIdentifier);
			PtCntUserBuildInfo hall = (PtCntUserBuildInfo)a.Role.BuildList[0];
			hall.BuildID = ++a.Self.UsedMaxBuildID;
			hall.BuildItemID = 21;
			hall.PosX = 221;
			a.Role.BuildList.Add(hall);
			a.Role.Gold = 2500;
			return hall.BuildID;
		}

		/// <summary>
		/// Taps the building and clicks the action in its action bar.
		/// </summary>
		static void Act(int building, PlayerAction action)
		{
			Vector3 p = Camera.main.WorldToScreenPoint(BuildingManager.instance.BuildingInfoDict[building].BuildingTF.position);
			Program.Run("tap " + (int)p.x + " " + (int)p.y);
			Click("PlayerActionPanel/" + action);
		}

		/// <summary>
		/// Clicks the object, or types into it, in a frame of its own as a person does.
		/// </summary>
		static void Click(string path)
		{
			Player.RunFrames(1);
			Assert.True(Player.Click(path), path);
			Player.RunFrames(1);
		}

		static void Type(string path, string text)
		{
			Assert.True(Player.Type(path, text), path);
			Player.RunFrames(1);
		}

		static void Yes()
		{
			Click("UIContainer/MessageBoxPanel/YesBtn");
		}

		const string GUILD = "UICamera/GuildUIPanel/";

		/// <summary>
		/// The guild's eight mails are kept by the server and come with the unread count at login; the mail
		/// tab shows them one under another and reads them, and a mail tapped and deleted or the box cleared stays so.
		/// </summary>
		[Fact]
		public void MailIsCountedReadDeletedAndCleared()
		{
			Client bob = NewPlayer("bob", "Bob");
			int guildID = CreateGuild(bob, "Knights", 1);
			Client me = Me("Ann");
			me.SendMsg(me.Sid, GuildSend.C2LS_ApplyJoinGuild(guildID));
			me.NextOf(METHODS.ID_LS2C_ApplyJoinGuildOK);
			me.Destroy();
			for (int i = 0; i < 8; i++)
			{
				bob.SendMsg(bob.Sid, GuildSend.C2RS_GuildBroadMail(guildID, "Bob", "Post " + i));
				bob.NextOf(METHODS.ID_RS2C_GuildBroadMailOK);
			}
			bob.Destroy();
			Restart();

			Boot();
			const string badge = "UIContainer/MainBottomLeft/BottomLeft Panel/BFReportBtn/UnreadMailLabel";
			Assert.True(StartTests.RunUntil(() => Text(badge) == "8"));
			Click("UIContainer/MainBottomLeft/BottomLeft Panel/BFReportBtn");
			Click("UIContainer/BattleReportPanel/MailTab");
			Assert.Contains("Content: Post 7\n", Player.ScreenText());
			Assert.Null(Text(badge));

			// The newest comes first, a row under another: the oldest, below the screen until a drag, is tapped and deleted.
			Transform oldest = FightJobTests.Scrolled("MailItem(Clone)");
			FightJobTests.Tap(oldest);
			FightJobTests.Tap(oldest.Find("DeleteBtn"));
			Assert.True(StartTests.RunUntil(() => GameData.instance.MailList.Count == 7));
			Click("UIContainer/BattleReportPanel/CloseBtn");
			Click("UIContainer/MainBottomLeft/BottomLeft Panel/BFReportBtn");
			Click("UIContainer/BattleReportPanel/MailTab");
			Assert.Equal("Post 1", FightJobTests.Scrolled("MailItem(Clone)").Find("Content").GetComponent<UILabel>().text);
			Click("UIContainer/BattleReportPanel/MailView/ClearMailBtn");
			Assert.True(StartTests.RunUntil(() => GameData.instance.MailList.Count == 0));
			Assert.DoesNotContain("MailType:", Player.ScreenText());

			// A new login finds the box as it was left.
			me = new Client();
			me.GuestLogin(SystemInfo.deviceUniqueIdentifier);
			me.SendMsg(me.Sid, protocol.MailProto.ClientCallback.SendCallback.C2BS_GetMyMailList(1));
			OutStream os = me.NextOf(METHODS.ID_BS2C_GetMyMailListOK);
			os.ReadByte();
			os.ReadByte();
			Assert.Equal(0, os.ReadShort());
			me.Destroy();
		}

		/// <summary>
		/// The world history comes at login; a world message reaches the other players online and
		/// costs a cash, one sent too soon after another is held back and costs nothing, and a guild
		/// message reaches the guild.
		/// </summary>
		[Fact]
		public void ChatReachesThePlayersOnline()
		{
			string english = LanguageConfig.ELanguage.English.ToString();
			Client bob = NewPlayer("bob", "Bob");
			int guildID = CreateGuild(bob, "Knights", 1);
			bob.SendMsg(bob.Sid, ChatSend.C2RS_WorldChat(english, "Hello all"));
			bob.NextOf(METHODS.ID_RS2C_WorldChatOK);
			Client me = Me("Ann");
			me.SendMsg(me.Sid, GuildSend.C2LS_ApplyJoinGuild(guildID));
			me.NextOf(METHODS.ID_LS2C_ApplyJoinGuildOK);
			me.Destroy();

			Boot();
			const string chat = "UICamera/ChatManager/";
			Assert.True(StartTests.RunUntil(() => Text(chat + "ChatOpenPanelBtn/OpenBtnLabel").EndsWith("Bob[-]:Hello all")));
			int cash = GameData.instance.Cash;
			Assert.False(Player.Click(chat + "ChatPanl/CloseChatPanlBtn"));
			Click(chat + "ChatOpenPanelBtn");
			Assert.Equal(UIMain.UI_State.ChatUI_State, UIMain.instance.curUIState);
			Type(chat + "ChatPanl/InputFeild", "Hi Bob");
			Click(chat + "ChatPanl/SendmsgBtn");
			OutStream os = bob.NextOf(METHODS.ID_RS2C_HaveOneWorldChat);
			os.ReadInt();
			Assert.Equal("Ann", os.ReadString());
			Assert.Equal(english, os.ReadString());
			Assert.Equal("Hi Bob", os.ReadString());
			Assert.True(StartTests.RunUntil(() => Text(chat + "ChatPanl/WorldPanel/WorldOutputmsg").Contains("Ann[-]:Hi Bob")));
			Assert.Equal(cash - 1, GameData.instance.Cash);

			Type(chat + "ChatPanl/InputFeild", "Again");
			Click(chat + "ChatPanl/SendmsgBtn");
			Assert.Contains(LanguageConfig.GetText(700503), Player.ScreenText());
			Assert.Equal(cash - 1, GameData.instance.Cash);
			bob.SendMsg(bob.Sid, ChatSend.C2RS_WorldChat(english, "Welcome Ann"));
			bob.Next(METHODS.ID_RS2C_WorldChatOK);
			Assert.True(StartTests.RunUntil(() => Text(chat + "ChatPanl/WorldPanel/WorldOutputmsg").Contains("Bob[-]:Welcome Ann")));

			Player.RunFor(3f);
			Click(chat + "ChatPanl/ChatChannle/AllianceChannelBtn");
			Type(chat + "ChatPanl/InputFeild", "\b\b\b\b\bFor the guild");
			Click(chat + "ChatPanl/SendmsgBtn");
			os = bob.NextOf(METHODS.ID_RS2C_HaveOneGuildChat);
			Assert.Equal(guildID, os.ReadInt());
			os.ReadInt();
			Assert.Equal("Ann", os.ReadString());
			Assert.Equal("For the guild", os.ReadString());
			Assert.True(StartTests.RunUntil(() => Text(chat + "ChatPanl/AlliancPanel/AllianceOutputmsg").Contains("Ann[-]:For the guild")));

			// The world panel scrolls a line up for each line past 22; a new login's history of 20
			// two-line messages scrolls it 18 lines from its start, not from where it was.
			Transform world = ChatManager.instance.WorldPanel.transform;
			float top = world.localPosition.y;
			for (int i = 0; i < 20; i++)
			{
				bob.SendMsg(bob.Sid, ChatSend.C2RS_WorldChat(english, "Line " + i + "\nmore"));
				bob.NextOf(METHODS.ID_RS2C_WorldChatOK);
			}
			Assert.True(StartTests.RunUntil(() => ChatManager.instance.WorldOutputmsg.text.Contains("Bob[-]:Line 19")));
			Assert.True(world.localPosition.y > top);
			Click(chat + "ChatPanl/CloseChatPanlBtn");
			Program.Run("click MainUIPanel/SettingBtn");
			Program.Run("click SystemSetPanel/LogoutBtn");
			Program.Run("click LoginPanel/gamestart");
			Assert.True(StartTests.RunUntil(() => UIMain.instance.curUIState == UIMain.UI_State.Main_State && ChatManager.instance.worldlineCount == 40));
			Assert.Equal(top + 18 * 23.150417f, world.localPosition.y, 2);
			Click(chat + "ChatOpenPanelBtn");
			bob.Destroy();

			// Closed, the chat gives the main screen back: its shop button, typed, opens the shop.
			Click(chat + "ChatPanl/CloseChatPanlBtn");
			Program.Run("click MainUIPanel/ShopBtn");
			Assert.Equal(UIMain.UI_State.Shop_State, UIMain.instance.curUIState);
		}

		/// <summary>
		/// The rank lists the server makes of the players and guilds it keeps (all of no honour yet,
		/// so in the order they came), the player's own row marked; a player's row visits that player.
		/// </summary>
		[Fact]
		public void RankListsShowThePlayersAndGuilds()
		{
			Client bob = NewPlayer("bob", "Bob");
			int knights = CreateGuild(bob, "Knights", 1);
			Client carl = NewPlayer("carl", "Carl");
			CreateGuild(carl, "Owls", 1);
			Client me = Me("Ann");
			me.SendMsg(me.Sid, GuildSend.C2LS_ApplyJoinGuild(knights));
			me.NextOf(METHODS.ID_LS2C_ApplyJoinGuildOK);
			me.Destroy();
			carl.Destroy();
			bob.Destroy();
			Restart();

			Boot();
			Click("UIContainer/MainUIPanel/RankListBtn");
			Assert.True(StartTests.RunUntil(() => Player.ScreenText().Contains("NameText: Ann\n")));
			// The server's own players, made before these three, come first.
			string screen = Player.ScreenText();
			int ann = screen.IndexOf("NameText: Ann\n");
			Assert.True(0 < screen.IndexOf("NameText: Bob\n") && screen.IndexOf("NameText: Bob\n") < screen.IndexOf("NameText: Carl\n"));
			Assert.True(screen.IndexOf("NameText: Carl\n") < ann && ann < screen.IndexOf("back: rank_bar_own"));

			Click("UICamera/RankListPanel/GuildRankButton");
			const string guilds = "UICamera/RankListPanel/iGuildRankListPanel/";
			Assert.True(StartTests.RunUntil(() => Text(guilds + "Guild1/NameText") == "Knights"));
			Assert.Equal("2/50", Text(guilds + "Guild1/MemberNumber"));
			Assert.Equal("Owls", Text(guilds + "Guild2/NameText"));
			Assert.DoesNotContain("NameText: Bob\n", Player.ScreenText());
			Click("UICamera/RankListPanel/BackPanel/CloseBtn");
			Assert.Equal(UIMain.UI_State.Main_State, UIMain.instance.curUIState);

			// A player's row shows the button that visits that player's base.
			Click("UIContainer/MainUIPanel/RankListBtn");
			const string players = "UICamera/RankListPanel/iPlayerRankListPanel/";
			Assert.True(StartTests.RunUntil(() => Text(players + "Player4/NameText") == "Bob"));
			Click(players + "Player4");
			Click("VisitUserBtnPanel/CheckLookBtn");
			Assert.True(StartTests.RunUntil(() => Player.ScreenText().Contains("PlayerName: Bob\n")));
			Assert.Equal(SceneMain.SCENE_STATE.Visit_State, SceneMain.instance.SceneState);
			Assert.Empty(Player.Errors);
		}


		/// <summary>
		/// The state of the player's guild hall on the server, once it has one.
		/// </summary>
		int HallState()
		{
			foreach (PtCntUserBuildInfo b in Account(SystemInfo.deviceUniqueIdentifier).Role.BuildList)
			{
				if (b.BuildItemID == 21)
				{
					return b.State;
				}
			}
			return 0;
		}

		/// <summary>
		/// A player builds a guild hall, which holds the builder for its 10 s over a new login too, and
		/// from it founds a guild, takes in an applicant, sees the members, mails them, gives gold after a
		/// new login (the marrow it brings beyond what the stores hold is lost, also at the next login), bids on a stronghold
		/// with a troop, puts the member out and disbands it.
		/// </summary>
		[Fact]
		public void AGuildIsFoundedAndRunFromTheGuildHall()
		{
			Me("Ann").Destroy();
			Account(SystemInfo.deviceUniqueIdentifier).Role.Gold = 2500;
			MiscJobTests.Soldiers(server, SystemInfo.deviceUniqueIdentifier, 10);
			Client bob = NewPlayer("bob", "Bob");
			Boot();
			Click("UIContainer/MainUIPanel/ShopBtn");
			Click("UIContainer/ShopUIPanel/MilitaryShopBtn");
			Click("ShopListPanel/2/21");
			Vector3 from = Camera.main.WorldToScreenPoint(BuildingManager.instance.mCurBuilding.BuildingTF.position);
			Vector3 to = Camera.main.WorldToScreenPoint(new Vector3(10f, 0f, -7f));
			Program.Run("drag " + (int)from.x + " " + (int)from.y + " " + (int)to.x + " " + (int)to.y);
			Click("UIContainer/CreateBuildingUIPanel/CBOKBtn");
			int hall = BuildingManager.instance.GetGuildBuilding().Building_Unique;
			Player.RunFor(5f);
			Assert.Contains("BuildQueueText: 0/1\n", Player.ScreenText());
			Assert.True(SpinWait.SpinUntil(() => HallState() == BuildingState.CONSTRUCTION, 2000));
			Boot();
			Assert.Contains("BuildQueueText: 0/1\n", Player.ScreenText());
			Player.RunFor(11f);
			Assert.Contains("BuildQueueText: 1/1\n", Player.ScreenText());
			Assert.Empty(Player.Errors);
			Assert.True(SpinWait.SpinUntil(() => HallState() == BuildingState.NORMAL, 2000));
			Boot();
			GameData data = GameData.instance;

			Act(hall, PlayerAction.Guild);
			Click(GUILD + "TabBtns/CreatModifyTab");
			string name = GUILD + "CreateModifyGuildPanel/NameInput";
			Type(name, new string('\b', Text(name + "/Label").Length) + "Knights");
			Click(GUILD + "CreateModifyGuildPanel/CheckBox3");
			Click(GUILD + "CreateModifyGuildPanel/CreatBtn");
			Assert.True(StartTests.RunUntil(() => Text(GUILD + "GuildInfoPanel/I_GuildName") == "Knights"));
			Assert.Equal(1000, data.Gold);

			bob.SendMsg(bob.Sid, GuildSend.C2LS_ApplyJoinGuild(data.GuildID));
			OutStream os = bob.NextOf(METHODS.ID_LS2C_ApplyJoinGuildOK);
			Assert.Equal(data.GuildID, os.ReadInt());
			Assert.Equal(0, os.ReadByte());
			Assert.True(StartTests.RunUntil(() => GuildManager.instance.isHaveJoinApply));
			Click(GUILD + "TabBtns/ApplyJoinTab");
			Assert.Equal("Bob", Text(GUILD + "ApplyJoinPanel/DraggPanel/0/MemberName"));
			Click(GUILD + "ApplyJoinPanel/DraggPanel/0/Btns/AcceptBtn");
			bob.NextOf(METHODS.ID_RS2C_NotifyGuildJoinApplyPassed);
			Click(GUILD + "TabBtns/MemberTab");
			Assert.True(StartTests.RunUntil(() => Text(GUILD + "GuildMemberPanel/DraggPanel/1/MemberName") == "Bob"));
			Assert.Equal("Ann", Text(GUILD + "GuildMemberPanel/DraggPanel/0/MemberName"));

			Click(GUILD + "TabBtns/GuidPostTab");
			Type(GUILD + "GuildPostPanel/PostInput", "Gather at dawn");
			Click(GUILD + "GuildPostPanel/PostBtn");
			PtCntUserMailInfo mail;
			METHODS.PtCntUserMailInfo_Read(bob.NextOf(METHODS.ID_BS2C_HasReceiveOneMail), out mail);
			Assert.Equal("Gather at dawn", mail.Context);
			Click(GUILD + "CloseBtn");

			Boot();
			data = GameData.instance;
			Act(hall, PlayerAction.GuildUpdate);
			Program.Run("click GuildUpgradePanel/ContributeGoldBtn");
			Assert.True(StartTests.RunUntil(() => data.TCGoldTimes == 1));
			Assert.Equal(800, data.Gold);
			Assert.Equal(0, data.Marrow);
			Assert.Equal(0, Account(SystemInfo.deviceUniqueIdentifier).Role.Marrow);
			Assert.Empty(Player.Errors);
			Assert.Contains("UGuildExp: 20/1000\n", Player.ScreenText());
			Program.Run("click GuildUpgradePanel/CloseBtn");
			Boot();
			data = GameData.instance;
			Assert.Equal(0, data.Marrow);

			Act(hall, PlayerAction.GuildWar);
			Program.Run("click GuildWarPanel/Map/1");
			Program.Run("click GuildWarPanel/Map/1/VieSpointBtn");
			Assert.True(StartTests.RunUntil(() => data.UserGuildVieSpoint.SpointID == 1));
			int troops = data.BuildTroopInfoDict[1].Num;
			Program.Run("press GuildWarPanel/Map/1/DonateSoldierPanel/1");
			Player.RunFrames(1);
			Program.Run("release GuildWarPanel/Map/1/DonateSoldierPanel/1");
			Assert.True(StartTests.RunUntil(() => Player.ScreenText().Contains("WMyViePower: 1\n")));
			Assert.Equal(troops - 1, data.BuildTroopInfoDict[1].Num);
			Program.Run("click GuildWarPanel/CloseBtn");

			Act(hall, PlayerAction.Guild);
			Click(GUILD + "TabBtns/MemberTab");
			Assert.True(StartTests.RunUntil(() => Text(GUILD + "GuildMemberPanel/DraggPanel/1/MemberName") == "Bob"));
			Click(GUILD + "GuildMemberPanel/DraggPanel/1");
			Click(GUILD + "GuildMemberPanel/DraggPanel/1/MemberPopView(Clone)/KickOffBtn");
			Yes();
			bob.NextOf(METHODS.ID_RS2C_NotifyHasOneKickedOffGuild);
			Click(GUILD + "TabBtns/InfoTab");
			Click(GUILD + "GuildInfoPanel/DisBandBtn");
			Yes();
			Assert.True(StartTests.RunUntil(() => data.GuildID == 0));
			Assert.Equal(0, Account("bob").Role.InGuildID);
			Assert.Equal(0, Account(SystemInfo.deviceUniqueIdentifier).Role.InGuildID);
			bob.Destroy();
		}

		/// <summary>
		/// A player finds a guild open to all by a part of its name (a search for nothing is refused),
		/// views and joins it, is made its chairman, hands the guild back and leaves it.
		/// </summary>
		[Fact]
		public void AGuildIsFoundJoinedHandedOnAndLeft()
		{
			Client bob = NewPlayer("bob", "Bob");
			int guildID = CreateGuild(bob, "Knights", 1);
			Me("Ann").Destroy();
			int hall = GuildHall();
			Boot();
			GameData data = GameData.instance;

			Act(hall, PlayerAction.Guild);
			Click(GUILD + "TabBtns/SearchGuildTab");
			Click(GUILD + "SearchGuildPanel/SearchBtn");
			Assert.Contains(LanguageConfig.GetText(140234), Player.ScreenText());
			Program.Run("type " + GUILD + "SearchGuildPanel/NameInput \\bkni");
			Click(GUILD + "SearchGuildPanel/SearchBtn");
			Assert.True(StartTests.RunUntil(() => Text(GUILD + "SearchGuildPanel/DraggPanel/0/GuildName") == "Knights"));
			Click(GUILD + "SearchGuildPanel/DraggPanel/0");
			Click(GUILD + "SearchGuildPanel/DraggPanel/0/LookGuildBtn");
			Assert.Equal("Bob", Text(GUILD + "GuildInfoPanel/I_ChairMan"));
			Assert.Equal(LanguageConfig.GetText(700103), Text(GUILD + "GuildInfoPanel/JoinLeaveBtn/Label"));
			Click(GUILD + "GuildInfoPanel/JoinLeaveBtn");
			Assert.True(StartTests.RunUntil(() => data.GuildID == guildID));
			PtGuildMemberInfo member;
			METHODS.PtGuildMemberInfo_Read(bob.NextOf(METHODS.ID_RS2C_NotifyHasOneJoinGuild), out member);
			Assert.Equal("Ann", member.C_RoleName);

			bob.SendMsg(bob.Sid, GuildSend.C2RS_ChangeGuildChairman(guildID, member.UserID));
			bob.NextOf(METHODS.ID_RS2C_ChangeGuildChairmanOK);
			Assert.True(StartTests.RunUntil(() => data.GuildPost == dataprotocol.GuildPostType.Chairman));
			Click(GUILD + "TabBtns/MemberTab");
			Assert.True(StartTests.RunUntil(() => Text(GUILD + "GuildMemberPanel/DraggPanel/1/MemberName") == "Bob"));
			Click(GUILD + "GuildMemberPanel/DraggPanel/1");
			Click(GUILD + "GuildMemberPanel/DraggPanel/1/MemberPopView(Clone)/GiveLeaderBtn");
			Yes();
			bob.NextOf(METHODS.ID_RS2C_NotifyGuildChairmanChanged);
			Assert.Equal(dataprotocol.GuildPostType.OrdMember, data.GuildPost);

			Click(GUILD + "TabBtns/InfoTab");
			Assert.Equal(LanguageConfig.GetText(700104), Text(GUILD + "GuildInfoPanel/JoinLeaveBtn/Label"));
			Click(GUILD + "GuildInfoPanel/JoinLeaveBtn");
			Yes();
			bob.NextOf(METHODS.ID_RS2C_NotifyHasOneQuitGuild);
			Assert.True(StartTests.RunUntil(() => data.GuildID == 0));
			Assert.Equal(0, Account(SystemInfo.deviceUniqueIdentifier).Role.InGuildID);
			bob.Destroy();
		}
	}
}
