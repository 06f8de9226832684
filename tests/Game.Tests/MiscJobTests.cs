using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using protocol;
using UnityEngine;
using VirtualWorld;
using Xunit;
using BuildSend = protocol.BuildProto.ClientCallback.SendCallback;
using LoginSend = protocol.UserLoginProto.ClientCallback.SendCallback;
using TaskSend = protocol.TaskProto.ClientCallback.SendCallback;

namespace Game.Tests
{
	/// <summary>
	/// Tasks, the cash shop, shields, renaming, the newbie guide, the daily reward, the 91 centre and
	/// the map editor from the start: the game booted in-process against the server stand-in.
	/// </summary>
	[Collection("GameServer")]
	public class MiscJobTests : IDisposable
	{
		readonly string run = Path.Combine(Path.GetTempPath(), "MiscJobTests-" + Guid.NewGuid().ToString("N"));
		readonly GameServer server = new GameServer();

		public MiscJobTests()
		{
			server.DataFolder = Path.Combine(run, "Server");
			server.Start();
		}

		public void Dispose()
		{
			server.Stop();
			Player.Reset();
			GameDefine.VERSION = VERSION_TYPE.EDITOR;
			Directory.Delete(run, true);
		}

		/// <summary>
		/// A player on a link of its own with its role made, the guide reached at this task (0: not
		/// begun, past the last: done).
		/// </summary>
		internal static SocialJobTests.Client Role(string device, string name, short guide)
		{
			SocialJobTests.Client c = new SocialJobTests.Client();
			c.GuestLogin(device);
			PtUserRoleCreateInfo create = new PtUserRoleCreateInfo();
			create.RoleName = name;
			c.SendMsg(c.Sid, LoginSend.C2LS_UserCreateRole(create));
			c.NextOf(METHODS.ID_LS2C_UserCreateRoleOK_SendOver);
			if (guide > 0)
			{
				c.SendMsg(c.Sid, TaskSend.C2LS_RecNewGuidePos(guide));
				c.NextOf(METHODS.ID_LS2C_RecNewGuidePosOK);
			}
			return c;
		}

		/// <summary>
		/// Gives the server's player of the device soldiers (troop 1), which a new role hasn't.
		/// </summary>
		internal static void Soldiers(GameServer server, string device, int num)
		{
			GameServer.Account a = Account(server, device);
			PtCntUserTroopInfo soldiers = (PtCntUserTroopInfo)a.Role.TroopList[0];
			soldiers.Num = num;
			a.Role.TroopList[0] = soldiers;
		}

		/// <summary>
		/// The player of this device, whom the game logs in as a guest.
		/// </summary>
		static SocialJobTests.Client Me(short guide = 100)
		{
			return Role(SystemInfo.deviceUniqueIdentifier, "", guide);
		}

		/// <summary>
		/// Starts the game and waits for the base.
		/// </summary>
		void Boot()
		{
			Start();
			Assert.True(Wait(() => UIMain.instance.curUIState == UIMain.UI_State.Main_State), string.Join("\n", Player.Errors));
		}

		/// <summary>
		/// Starts the game, up to its game scene.
		/// </summary>
		void Start()
		{
			Player.Reset();
			Player.RunFolder = Path.Combine(run, "Client");
			Scenes.Register();
			Player.LoadScene(Scenes.Boot);
			Assert.True(Player.RunUntil(() => Player.LoadedLevel == Scenes.Test, 10));
		}

		/// <summary>
		/// The server's account of the device, or null.
		/// </summary>
		internal static GameServer.Account Account(GameServer server, string device)
		{
			return ((List<GameServer.Account>)typeof(GameServer).GetField("mAccounts", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(server)).Find(a => a.MacCode == device);
		}

		GameServer.Account Account()
		{
			return Account(server, SystemInfo.deviceUniqueIdentifier);
		}

		static bool Wait(Func<bool> condition)
		{
			return StartTests.RunUntil(condition);
		}

		/// <summary>
		/// Waits up to the given game seconds, at the pace of the clock (a battle).
		/// </summary>
		static bool Wait(Func<bool> condition, int seconds)
		{
			return Player.RunUntil(() =>
			{
				Thread.Sleep(5);
				return condition();
			}, seconds * 30);
		}

		static bool Shows(string text)
		{
			return Player.ScreenText().Contains(text);
		}

		/// <summary>
		/// Types a command of the start, as a person does.
		/// </summary>
		static void Type(string line)
		{
			Program.Run(line);
		}

		static string Now(double seconds = 0)
		{
			return DateTime.Now.AddSeconds(seconds).ToString("yyyy-MM-dd HH:mm:ss");
		}

		/// <summary>
		/// The role as a new login gets it (the first part of entering the game).
		/// </summary>
		static PtCntUserSelfInfo Self(out PtCntUserRoleInfo role)
		{
			SocialJobTests.Client me = new SocialJobTests.Client();
			me.GuestLogin(SystemInfo.deviceUniqueIdentifier);
			me.SendMsg(me.Sid, LoginSend.C2LS_UserEnterGame());
			OutStream os = me.NextOf(METHODS.ID_LS2C_UserEnterGameOK_Send1);
			os.ReadInt();
			METHODS.PtCntUserRoleInfo_Read(os, out role);
			PtCntUserSelfInfo self;
			METHODS.PtCntUserSelfInfo_Read(os, out self);
			me.Destroy();
			return self;
		}

		/// <summary>
		/// The castle raised to level 2 reaches task 1, whose award adds cash and experience and opens
		/// task 4 counted from the castle's level; a new login finds them so, and the award of a task
		/// not reached is refused.
		/// </summary>
		[Fact]
		public void TaskProgressFollowsThePlayerAndItsAwardIsTaken()
		{
			SocialJobTests.Client me = Me();
			me.SendMsg(me.Sid, BuildSend.C2LS_BuildingUpgrade(1, 1, Now(-120)));
			me.NextOf(METHODS.ID_LS2C_BuildingUpgradeOK);
			me.SendMsg(me.Sid, BuildSend.C2LS_BuildingFinish(2, 1, Now()));
			me.NextOf(METHODS.ID_LS2C_BuildingFinishOK);
			me.Destroy();

			Boot();
			int cash = GameData.instance.Cash;
			Assert.True(Player.Click("UIContainer/MainUIPanel/Task"));
			string screen = Player.ScreenText();
			Assert.Contains("TaskName: Castle level 2\n", screen);
			Assert.Contains("ProgressLabel: 0/10\n", screen);
			const string award = "UIContainer/ShopListPanel/TaskItem(Clone)/0";
			Assert.True(Player.Click(award));
			Assert.Equal(cash + 10, GameData.instance.Cash);
			Assert.Equal(30, GameData.instance.PlayerExp);
			screen = Player.ScreenText();
			Assert.DoesNotContain("TaskName: Castle level 2\n", screen);
			Assert.Contains("TaskName: Castle level 3\n", screen);
			Assert.Contains("ProgressLabel: 2/3\n", screen);
			Assert.Null(GameObject.Find(award));
			Assert.True(Player.Click("InfoBackPanel/CloseInfoBtn"));
			Assert.Equal(UIMain.UI_State.Main_State, UIMain.instance.curUIState);

			me = new SocialJobTests.Client();
			me.GuestLogin(SystemInfo.deviceUniqueIdentifier);
			me.SendMsg(me.Sid, TaskSend.C2LS_TakeTaskAward(3));
			me.NextOf(METHODS.ID_LS2C_TakeTaskAwardFail);
			me.SendMsg(me.Sid, TaskSend.C2LS_GetTaskList(0));
			OutStream os = me.NextOf(METHODS.ID_LS2C_GetTaskListOK);
			os.ReadByte();
			PtCntUserTaskList tasks;
			METHODS.PtCntUserTaskList_Read(os, out tasks);
			Assert.Equal(new int[] { 4, 2, 3 }, Array.ConvertAll(tasks.ToArray(), t => ((PtCntUserTaskInfo)t).TaskID));
			me.Destroy();
		}

		/// <summary>
		/// On the phone builds a diamond pack is refused unpaid by the store, and a receipt the App
		/// Store build sends is refused by the server, so no cash comes; the consume panel's close
		/// button leaves the shop.
		/// </summary>
		[Fact]
		public void TheCashShopCreditsNothingUnpaidAndClosesToTheBase()
		{
			Me().Destroy();
			GameDefine.VERSION = VERSION_TYPE.IOS;
			Boot();
			int cash = GameData.instance.Cash;
			Assert.True(Player.Click("UIContainer/MainUIPanel/ShopBtn"));
			Assert.True(Player.Click("UIContainer/ShopUIPanel/CashShopBtn"));
			Assert.True(Player.Click("UIContainer/ShopListPanel/0/1001"));
			IOSIAP.Receipt = "receipt";
			try
			{
				Assert.True(Player.Click("UIContainer/ShopListPanel/0/1002"));
			}
			finally
			{
				IOSIAP.Receipt = null;
			}
			Assert.True(PlayerPrefs.HasKey("com.cok.tier10:1"));
			Assert.True(Wait(() => !PlayerPrefs.HasKey("com.cok.tier10:1")));
			GameDefine.VERSION = VERSION_TYPE.ANDROID;
			Assert.True(Player.Click("UIContainer/ShopListPanel/2/1003"));
			Assert.Equal(cash, GameData.instance.Cash);

			Assert.True(Player.Click("UIContainer/ConsumeUIPanel/ConsumeCloseBtn"));
			Assert.Equal(UIMain.UI_State.Main_State, UIMain.instance.curUIState);
		}

		/// <summary>
		/// Gold bought with cash in the cash shop, and a shield from the shop the shield time opens:
		/// an hour more of protection, then its cool-down refuses another.
		/// </summary>
		[Fact]
		public void ResourcesAndAShieldAreBoughtWithCash()
		{
			Me().Destroy();
			Boot();
			GameData data = GameData.instance;
			int gold = data.Gold, cash = data.Cash, hold = data.ProtectHoldSeconds;
			Assert.True(Player.Click("UIContainer/MainUIPanel/ShopBtn"));
			Assert.True(Player.Click("UIContainer/ShopUIPanel/CashShopBtn"));
			Assert.True(Player.Click("UIContainer/ShopListPanel/4/2001"));
			Assert.True(Player.Click("UseCashUIPanel/OKBtn"));
			// A tenth of what the castle (1000) and the gold store (1500) hold, at 200 gold a cash rounded up.
			Assert.Equal(gold + 250, data.Gold);
			Assert.Equal(cash - 2, data.Cash);
			cash = data.Cash;
			Assert.True(Player.Click("UIContainer/ConsumeUIPanel/ConsumeCloseBtn"));

			Assert.True(Player.Click("UIContainer/MainUIPanel/ProtectTime"));
			Assert.True(Shows("Name: Shield (1 hour)\n"));
			Assert.True(Player.Click("UIContainer/ShopListPanel/1/1"));
			Assert.True(Player.Click("UseCashUIPanel/OKBtn"));
			Assert.Equal(cash - 10, data.Cash);
			Assert.Equal(hold + 3600, data.ProtectHoldSeconds);
			Assert.True(Player.Click("UIContainer/ShopListPanel/1/1"));
			Assert.Contains("Text: You can buy this shield again in", Player.ScreenText());

			PtCntUserRoleInfo role = new PtCntUserRoleInfo();
			Assert.True(SpinWait.SpinUntil(() => Self(out role).ProtectHoldSeconds == hold + 3600, 3000));
			Assert.Equal(gold + 250, role.Gold);
		}

		/// <summary>
		/// The guide's naming step refuses a name with digits and takes a good one for cash, and the
		/// guide goes on; the player's name then opens the box to rename for cash again.
		/// </summary>
		[Fact]
		public void TheNameIsChangedWithTheCodesChecks()
		{
			Me(12).Destroy();
			Boot();
			GameData data = GameData.instance;
			int cash = data.Cash;
			Assert.True(Player.Type("ChangeNamePanel/NameInput", "Bob1"));
			Assert.True(Player.Click("ChangeNamePanel/OKBtn"));
			Assert.Contains("The name cannot contain digits.", Player.ScreenText());
			Assert.True(Player.Type("ChangeNamePanel/NameInput", "\b"));
			Assert.True(Player.Click("ChangeNamePanel/OKBtn"));
			Assert.True(Wait(() => data.PlayerName == "Bob"));
			Assert.Equal(cash - GameDefine.ChangeNameCost, data.Cash);
			Assert.Contains("PlayerName: Bob\n", Player.ScreenText());
			Assert.Equal(13, NewbieGuideLogic.instance.TaskID);

			Assert.True(Player.Click("UIContainer/MainUIPanel/PlayerName"));
			Assert.True(Player.Type("ChangeNameUseCashUI/NameInput", "Carl"));
			Assert.True(Player.Click("ChangeNameUseCashUI/OKBtn"));
			Assert.True(Wait(() => data.PlayerName == "Carl" && UIMain.instance.curUIState == UIMain.UI_State.Main_State));
			Assert.Equal(cash - 2 * GameDefine.ChangeNameCost, data.Cash);
			Assert.Contains("PlayerName: Carl\n", Player.ScreenText());
			PtCntUserRoleInfo role;
			Self(out role);
			Assert.Equal("Carl", role.RoleName);
		}

		/// <summary>
		/// At home the panels the code parks are closed, as the code leaves them: typed into and
		/// clicked, the rename box takes no cash, the bind panel binds nothing, and the battle's,
		/// stage's, replay's and beast summon's buttons run nothing.
		/// </summary>
		[Fact]
		public void TheParkedPanelsStartClosed()
		{
			Me().Destroy();
			Boot();
			int cash = GameData.instance.Cash;
			TextWriter console = Console.Out;
			StringWriter said = new StringWriter();
			Console.SetOut(said);
			foreach (string line in new string[] { "type ChangeNameUseCashUI/NameInput Bob", "click ChangeNameUseCashUI/OKBtn", "type ChangeNamePanel/NameInput Carl", "click ChangeNamePanel/OKBtn",
				"type AccountBindPanel/EmailInput a@b.cn", "type AccountBindPanel/PasswordInput secret1", "click AccountBindPanel/OKBtn", "click WarBackBtn",
				"click FindEnemyBtn", "click TuituReturnBtn",
				"click StageAttack/AttackBtn", "click RestartBtn", "click ReturnBtn", "click SummonedBeastPanel/BeastSummonePanel/CashSummoneBtn",
				"click TuituInfoBackPanelReturnBtn", "click MapBackPanel/CloseWorldBtn", "click StageSelectPanel/Background" })
				Type(line);
			Console.SetOut(console);
			Assert.DoesNotContain(": hit ", said.ToString());
			Player.RunFor(1f);
			Assert.Equal(cash, GameData.instance.Cash);
			Assert.Equal("", Account().EMail);
			Assert.Equal(UIMain.UI_State.Main_State, UIMain.instance.curUIState);
			Assert.Empty(Player.Errors);
		}

		/// <summary>
		/// A new player's guide goes on at taps on it and at the buttons it guards, and refuses one it
		/// shields at the time; the arrow tower built and finished ends its first task, and a new login
		/// resumes at the second. Its soldiers, sent one by one, win its first stage; a builder, a
		/// training, a second stage, the castle's upgrade, a name, a beast pen and a beast summoned with
		/// the new role's cash end it, with the shield kept and the experience the client shows.
		/// </summary>
		[Fact]
		public void TheNewbieGuideWalksItsStepsAndSavesTheTaskReached()
		{
			Me(0).Destroy();
			GameServer.Account me = Account();
			Boot();
			Assert.True(Shows("NewbieGuideText: Welcome, commander! Let's build up your base.\n"));
			Type("click NewbieGuide(Clone)/Collider");
			Type("click NewbieGuide(Clone)/Collider");
			Assert.True(Shows("NewbieGuideText: Open the shop.\n"));
			Type("click MainUIPanel/ShopBtn");
			Assert.True(Shows("NewbieGuideText: Tap Defense.\n"));
			Type("click CashShopBtn");
			Assert.Equal(UIMain.UI_State.Shop_State, UIMain.instance.curUIState);
			Type("click ShopUIPanel/DefenseShopBtn");
			Assert.True(Shows("NewbieGuideText: Pick the Arrow Tower.\n"));
			BuildingManager manager = BuildingManager.instance;
			Transform pages = GameObject.Find("ShopListPanel").transform;
			for (int i = 0; i < pages.GetChildCount(); i++)
				if (pages.GetChild(i).Find("9") != null)
				{
					Type("click ShopListPanel/" + pages.GetChild(i).name + "/12");
					Assert.Null(manager.mCurBuilding.BuildingTF);
					Type("click ShopListPanel/" + pages.GetChild(i).name + "/9");
				}
			Assert.True(Shows("NewbieGuideText: Place it and tap OK.\n"));
			Vector3 tower = Camera.main.WorldToScreenPoint(manager.mCurBuilding.BuildingTF.position);
			Vector3 place = Camera.main.WorldToScreenPoint(new Vector3(9.5f, 0f, 0.5f));
			Type("drag " + (int)tower.x + " " + (int)tower.y + " " + (int)place.x + " " + (int)place.y);
			Type("click CreateBuildingUIPanel/CBOKBtn");
			Assert.True(Shows("NewbieGuideText: Building takes time. Tap the tower.\n"));
			Type("tap " + (int)place.x + " " + (int)place.y);
			Assert.True(Shows("NewbieGuideText: Tap Finish Now to complete it at once.\n"));
			Type("click PlayerActionPanel/Cancel");
			Type("click MessageBoxPanel/YesBtn");
			Type("click PlayerActionPanel/FinishNow");
			Type("click UseCashUIPanel/OKBtn");
			Assert.True(Wait(() => Shows("NewbieGuideText: Enemies are coming! Watch your tower.\n")));

			Boot();
			Assert.True(Shows("NewbieGuideText: Enemies are coming! Watch your tower.\n"));
			Type("click NewbieGuide(Clone)/Collider");
			Assert.True(Wait(() => Shows("NewbieGuideText: The attack is over. Well defended!\n")));
			Type("click NewbieGuide(Clone)/Collider");
			Assert.True(Shows("NewbieGuideText: Now it is our turn to attack.\n"));
			Type("click NewbieGuide(Clone)/Collider");
			Assert.True(Shows("NewbieGuideText: Take these soldiers and attack!\n"));
			Assert.Equal(10, GameData.instance.BuildTroopInfoDict[1].Num);
			Type("click NewbieGuide(Clone)/NewbieGuideOKBtn");
			Assert.True(Shows("NewbieGuideText: Tap the ground to send your soldiers.\n"));
			Assert.True(SpinWait.SpinUntil(() => ((PtCntUserTroopInfo)me.Role.TroopList[0]).Num == 10, 3000));
			Assert.Equal(3, me.Self.NewGuidePos);

			for (int x = 300; x <= 660; x += 40)
			{
				Type("tap " + x + " 46");
				Type("frames 120");
			}
			Assert.True(Wait(() => Shows("NewbieGuideText: Victory! Tap OK to go home.\n"), 120));
			Type("click ExitTuituWarBtn");
			Assert.True(Wait(() => Shows("NewbieGuideText: Add a builder to build faster.\n")));
			Type("click MainUIPanel/BuildQueue/BuildQueueAddBtn");
			Type("click UseCashUIPanel/OKBtn");
			Assert.True(Wait(() => Shows("NewbieGuideText: Now train an army.\n")));
			Type("click NewbieGuide(Clone)/Collider");
			Tap("Build_7_7");
			Type("click PlayerActionPanel/TrainsTroops");
			Type("press CurraheeUIPanel/1");
			Type("frames 90");
			Type("release CurraheeUIPanel/1");
			Assert.True(Shows("NewbieGuideText: Your camps are full. Finish the training at once.\n"));
			Type("click CurraheeUIPanel/CurraheeUseCashBtn");
			Assert.True(Wait(() => Shows("NewbieGuideText: Let's conquer more lands.\n")));
			Type("click NewbieGuide(Clone)/Collider");
			Type("click MapBtn");
			Type("click ShopListPanel/172001");
			Type("click world1/stage1_2/ButtonStage");
			Type("click StageAttack/AttackBtn");
			Assert.True(Wait(() => Shows("NewbieGuideText: Send your troops!\n") && LoadingShadeScript.instance.GetShadeState() == LoadingShadeScript.SHADE_STATE.Empty_State));
			for (int x = 300; x <= 660; x += 20)
				Type("tap " + x + " 46");
			Assert.True(Wait(() => Shows("NewbieGuideText: Well fought! Tap OK to go home.\n"), 120));
			Type("click ExitTuituWarBtn");
			Assert.True(Wait(() => Shows("NewbieGuideText: A bigger castle allows more buildings.\n")));
			Type("click NewbieGuide(Clone)/Collider");
			Tap("Build_1_1");
			Type("click PlayerActionPanel/Upgrade");
			Type("click PanelAttrList/UpgradeBtn");
			Assert.True(Shows("NewbieGuideText: Tap Finish Now.\n"));
			Type("click PlayerActionPanel/FinishNow");
			Type("click UseCashUIPanel/OKBtn");
			Assert.True(Wait(() => Shows("NewbieGuideText: Choose a name for yourself.\n")));
			Type("type ChangeNamePanel/NameInput Bob");
			Type("click ChangeNamePanel/OKBtn");
			Assert.True(Wait(() => Shows("NewbieGuideText: Beasts fight for you. Build a beast pen.\n")));
			Type("click NewbieGuide(Clone)/Collider");
			Type("click MainUIPanel/ShopBtn");
			Type("click ShopUIPanel/MilitaryShopBtn");
			Type("click ShopListPanel/2/47");
			place = Camera.main.WorldToScreenPoint(new Vector3(-9.5f, 0f, 0.5f));
			Type("drag 481 321 " + (int)place.x + " " + (int)place.y);
			Type("click CreateBuildingUIPanel/CBOKBtn");
			Assert.True(Wait(() => Shows("NewbieGuideText: Your beast pen is ready.\n")));
			Type("click NewbieGuide(Clone)/Collider");
			Tap("Build_47_" + ((PtCntUserBuildInfo)me.Role.BuildList[me.Role.BuildList.Count - 1]).BuildID);
			Type("click PlayerActionPanel/BeastSummone");
			int cash = GameData.instance.Cash;
			Type("click SummonedBeastPanel/BeastSummonePanel/CashSummoneBtn");
			Assert.True(Wait(() => Shows("NewbieGuideText: A new beast! Close this window.\n")));
			Assert.Equal(cash - 330, GameData.instance.Cash);
			Type("click SummonedBeastPanel/BackPanel/CloseBtn");
			Type("click SummonedBeastPanel/BackPanel/CloseBtn");
			Assert.False(UIMain.instance.isNewbieGuide);
			Assert.Empty(Player.Errors);
			Assert.True(SpinWait.SpinUntil(() => me.Self.NewGuidePos > TutorialConfig.maxTaskID && me.Role.Exp == GameData.instance.PlayerExp, 3000));
			Assert.True(me.Self.ProtectHoldSeconds > 0);
		}

		static void Tap(string building)
		{
			Vector3 p = Camera.main.WorldToScreenPoint(GameObject.Find(building).transform.position);
			Type("tap " + (int)p.x + " " + (int)p.y);
		}

		/// <summary>
		/// The daily reward's button opens the cards; a card turned gives the gold and crystal once,
		/// another card then gives nothing, and the next login shows no button.
		/// </summary>
		[Fact]
		public void TheDailyRewardIsTakenOnce()
		{
			Me().Destroy();
			Boot();
			GameData data = GameData.instance;
			int gold = data.Gold, crystal = data.Crystal;
			Assert.True(Player.Click("UIContainer/MainUIPanel/DailyRewardButton"));
			Assert.Equal(UIMain.UI_State.DailyReward_State, UIMain.instance.curUIState);
			Assert.True(Player.Click("DailyRewardPanel/Card2/Button"));
			Assert.True(Wait(() => data.Gold == gold + GameServer.DAILY_AWARD));
			Assert.Equal(crystal + GameServer.DAILY_AWARD, data.Crystal);
			Assert.Contains("You got 100 gold.", Player.ScreenText());
			Assert.True(Player.Click("DailyRewardPanel/Card1/Button"));
			Player.RunFor(1f);
			Assert.Equal(gold + GameServer.DAILY_AWARD, data.Gold);

			Boot();
			Assert.Null(GameObject.Find("UIContainer/MainUIPanel/DailyRewardButton"));
			Assert.Equal(gold + GameServer.DAILY_AWARD, GameData.instance.Gold);
		}

		/// <summary>
		/// The castle's notice shows the web page's text in place of the main screen; its close button
		/// gives the main screen back, and it opens again.
		/// </summary>
		[Fact]
		public void TheCastlesNoticeShowsTheWebTextAndCloses()
		{
			Directory.CreateDirectory(server.DataFolder);
			File.WriteAllText(Path.Combine(server.DataFolder, "notice.txt"), "Server down at noon.");
			Me().Destroy();
			Boot();
			for (int i = 0; i < 2; i++)
			{
				Type("tap 480 292");
				Type("click PlayerActionPanel/Notify");
				Assert.True(Wait(() => Shows("NoticeText: Server down at noon.\n")), string.Join("\n", Player.Errors));
				Assert.False(Shows("PlayerLevel: "));
				Type("click NoticePanel(Clone)/CloseBtn");
				Assert.True(Wait(() => UIMain.instance.curUIState == UIMain.UI_State.Main_State && Shows("PlayerLevel: 1\n")));
				Assert.False(Shows("NoticeText: "));
			}
			Assert.Empty(Player.Errors);
		}

		/// <summary>
		/// The 91 build's login waits for the 91 platform's sign-in, which the stand-in never gives: the
		/// game stays on the login panel, not logged in, with the button of the 91 user centre, which
		/// enters the centre (the stand-in shows none) and logs nothing in.
		/// </summary>
		[Fact]
		public void The91CentreIsOpenedFromTheLoginOfThe91Build()
		{
			GameDefine.VERSION = VERSION_TYPE.IOS_91;
			Start();
			Player.RunFor(2f);
			Assert.True(Player.Click("LoginPanel/91CenterBtn"));
			Player.RunFor(2f);
			Assert.Equal(UIMain.UI_State.Login_State, UIMain.instance.curUIState);
			Assert.Equal(LoginState.UnLogin_State, GameMain.instance.Plat91LoginState);
			Assert.True(Shows("GAME_VERSION: " + GameDefine.GAME_VERSION + "\n"));
			Assert.Null(Account());
		}

		/// <summary>
		/// The login panel's editor button lists the maps (those below the screen come up with a drag); one chosen is set up as a stage's
		/// battle ground, the editor's Create adds a building or debris to it and Save writes the map file.
		/// </summary>
		[Fact]
		public void TheMapEditorLoadsEditsAndSavesAShippedMap()
		{
			string file = Path.Combine(Application.dataPath, "Resources/MapData/stage1_1.bytes");
			byte[] shipped = File.ReadAllBytes(file);
			int count = new OutStream(shipped).ReadInt();
			// Sixteen maps, more than a screen lists.
			for (int i = 4; i <= 16; i++)
				File.WriteAllBytes(file.Replace("1_1", "1_" + i), shipped);
			Me().Destroy();
			try
			{
				Boot();
				Type("click MainUIPanel/SettingBtn");
				Type("click SystemSetPanel/LogoutBtn");
				Type("click LoginPanel/NetLoginBtn");
				Type("click NetLoginPanel/EditorBtn");
				// The maps below the screen come up with a drag up it.
				List<GameObject> below = new List<GameObject>();
				for (int i = 1; i <= 16; i++)
					if (!Player.Seen(GameObject.Find("ShopListPanel/stage1_" + i)))
						below.Add(GameObject.Find("ShopListPanel/stage1_" + i));
				Assert.Equal(6, below.Count);
				Type("drag 480 100 480 500");
				Type("wait 1");
				Assert.True(below.TrueForAll(Player.Seen));
				Assert.True(Shows("Label: stage1_1\n") && Shows("[GUI] Button: Save\n"));
				Type("click ShopListPanel/stage1_1");
				BuildingManager manager = BuildingManager.instance;
				Assert.Same(GameData.instance.TuituBuildInfoDict, manager.PlayerBuildInfoDict);
				Assert.Equal(count, manager.PlayerBuildInfoDict.Count);
				Type("field 0 9");
				Type("button Create");
				Assert.Equal(count + 1, manager.PlayerBuildInfoDict.Count);
				Type("button Save");
				Assert.Equal(count + 1, new OutStream(File.ReadAllBytes(file)).ReadInt());
				Type("tap " + (Screen.width / 2 + 3) + " " + (Screen.height / 2 + 3));
				Assert.Equal(9, manager.mCurBuilding.Building_ID);
				Type("button Delete");
				Assert.Equal(count, manager.PlayerBuildInfoDict.Count);
				int debris = manager.PlayerDebrisInfoDict.Count;
				Type("field 0 10101");
				Type("button Create");
				Type("button Save");
				Type("click ShopListPanel/stage1_1");
				Assert.Equal(debris + 1, BuildingManager.instance.PlayerDebrisInfoDict.Count);
				Assert.Empty(Player.Errors);
			}
			finally
			{
				File.WriteAllBytes(file, shipped);
				for (int i = 4; i <= 16; i++)
					File.Delete(file.Replace("1_1", "1_" + i));
				GameData.instance.isEditor = false;
			}
		}
	}
}
