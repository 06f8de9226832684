using System;
using System.IO;
using System.Reflection;
using protocol;
using UnityEngine;
using Xunit;
using FightSend = protocol.FightProto.ClientCallback.SendCallback;

namespace Game.Tests
{
	/// <summary>
	/// Battles, battle reports and replays, PvE stages and visits from the start: the game booted
	/// in-process against the server stand-in, on the devices "A" and "B", driven by typed commands.
	/// </summary>
	[Collection("GameServer")]
	public class FightJobTests : IDisposable
	{
		const string A = "A", B = "B";
		// The players' ids: the server's own come first, then A's and B's roles, in that order.
		static readonly int IdA = GameServer.KEPT_PLAYERS + 1;
		static readonly string NameB = "Player" + (GameServer.KEPT_PLAYERS + 2);
		// A row of screen points low on the screen where the ground, and no widget, is under the pointer.
		static readonly int[] Ground = { 300, 340, 380, 420, 460, 500, 540, 580, 620, 660 };

		readonly string run = Path.Combine(Path.GetTempPath(), "FightJobTests-" + Guid.NewGuid().ToString("N"));
		readonly GameServer server = new GameServer();

		public FightJobTests()
		{
			server.DataFolder = Path.Combine(run, "Server");
			server.Start();
		}

		public void Dispose()
		{
			server.Stop();
			Player.Reset();
			Player.DeviceId = Environment.MachineName;
			Directory.Delete(run, true);
		}

		/// <summary>
		/// Starts the game on the device, up to its base.
		/// </summary>
		void Start(string device)
		{
			Player.DeviceId = device;
			Player.Reset();
			Player.RunFolder = Path.Combine(run, device);
			Scenes.Register();
			Player.LoadScene(Scenes.Boot);
			Assert.True(Player.RunUntil(() => Player.LoadedLevel == Scenes.Test, 10));
			Assert.True(Wait(() => UI.curUIState == UIMain.UI_State.Main_State && Idle()), string.Join("\n", Player.Errors));
		}

		/// <summary>
		/// The device's player, past the guide, with twenty soldiers, on its base.
		/// </summary>
		void Veteran(string device)
		{
			MiscJobTests.Role(device, "", 100).Destroy();
			MiscJobTests.Soldiers(server, device, 20);
			Start(device);
		}

		/// <summary>
		/// A, whose shield an attack of its own has ended, is attacked by B by id: B looks over A's
		/// base, sends a soldier and gives up, which leaves A the report of an attack that failed and
		/// its replay; then by C, more times, the first of which has a replay too (a copy of B's). The game then
		/// starts on A, with the land report of the attacks (B's row, the last, on the screen after a drag up it if
		/// need be), which it closes.
		/// </summary>
		void Attacked(int more = 0)
		{
			SocialJobTests.Client a = MiscJobTests.Role(A, "", 100);
			a.SendMsg(a.Sid, FightSend.C2LS_FightOneRequest(1, 1, ""));
			a.NextOf(METHODS.ID_LS2C_FightOneRequestOK);
			a.SendMsg(a.Sid, FightSend.C2LS_FightOver(2, 1, ""));
			a.NextOf(METHODS.ID_LS2C_FightOverOK);
			a.Destroy();
			MiscJobTests.Soldiers(server, A, 10);
			Veteran(B);
			Type("type AttactTargetInput " + IdA);
			Type("click AttackTargetUserBtn");
			Assert.True(Wait(() => Ready() && Shows("EnemyName: Player" + IdA + "\n")));
			Type("tap 480 46");
			Type("click WarBackBtn");
			Type("click AlertCamera/MessageBoxPanel/YesBtn");
			string replays = Path.Combine(run, "Server", "Replays");
			Assert.True(Wait(() => Shows("WarReportFight: lose_EN\n") && Directory.Exists(replays) && Directory.GetFiles(replays, "*", SearchOption.AllDirectories).Length == 1));
			Type("click WarReturnBtn");
			Assert.True(Wait(Home));
			SocialJobTests.Client c = MiscJobTests.Role("C", "", 100);
			for (int i = 0; i < more; i++)
			{
				c.SendMsg(c.Sid, FightSend.C2LS_FightOneRequest(1, IdA, ""));
				c.NextOf(METHODS.ID_LS2C_FightOneRequestOK);
				c.SendMsg(c.Sid, FightSend.C2LS_FightOver(2, IdA, "replay" + i));
				c.NextOf(METHODS.ID_LS2C_FightOverOK);
			}
			c.Destroy();
			if (more > 0)
				File.Copy(Directory.GetFiles(replays, "*", SearchOption.AllDirectories)[0], Path.Combine(Directory.GetDirectories(replays)[0], "replay0.solrotor"));
			Start(A);
			Assert.True(Wait(() => GameData.instance.FighReportList.Count == 1 + more));
			Assert.True(Wait(() => UI.curUIState == UIMain.UI_State.LandReport_State && Idle()));
			Scrolled("LandReportItem(Clone)");
			Assert.True(Shows("Name: " + NameB + "\n"));
			Type("click InfoBackPanel/CloseInfoBtn");
			Assert.True(Home() && !Shows("LandReportPanelPromptText"));
		}

		/// <summary>
		/// The last of the open list's rows so named, on the screen (after a drag up it, if it wasn't).
		/// </summary>
		internal static Transform Scrolled(string row)
		{
			Transform last = null;
			foreach (Transform t in UIReference.instance.ShopListPanel)
				if (t.name == row && t.gameObject.active)
					last = t;
			if (!Player.Seen(last.gameObject))
				Type("drag 480 100 480 500");
			Assert.True(Player.Seen(last.gameObject));
			return last;
		}

		/// <summary>
		/// A tap where the scroll list's camera shows the object.
		/// </summary>
		internal static void Tap(Transform t)
		{
			Vector3 point = UIReference.instance.ScrollUICamera.camera.WorldToScreenPoint(t.position);
			Type("tap " + (int)point.x + " " + (int)point.y);
		}

		static UIMain UI
		{
			get { return UIMain.instance; }
		}

		static bool Wait(Func<bool> condition)
		{
			return StartTests.RunUntil(condition);
		}

		/// <summary>
		/// Runs a battle's frames as fast as they go, until it ends.
		/// </summary>
		static void Fight(Func<bool> over)
		{
			foreach (int x in Ground)
				Type("tap " + x + " 46");
			Assert.True(Player.RunUntil(over, 6000));
		}

		static bool Idle()
		{
			return LoadingShadeScript.instance.GetShadeState() == LoadingShadeScript.SHADE_STATE.Empty_State;
		}

		static bool Home()
		{
			return SceneMain.instance.SceneState == SceneMain.SCENE_STATE.Normal_State && UI.curUIState == UIMain.UI_State.Main_State && Idle()
				&& BuildingManager.instance.PlayerBuildInfoDict == GameData.instance.PlayerBuildInfoDict;
		}

		/// <summary>
		/// An enemy's base is up and looked over.
		/// </summary>
		static bool Ready()
		{
			return SceneMain.instance.SceneState == SceneMain.SCENE_STATE.War_State && WarManager.instance != null
				&& WarManager.instance.State == WarManager.WAR_STATE.Ready_State && Idle();
		}

		static bool Shows(string text)
		{
			return Player.ScreenText().Contains(text);
		}

		static void Type(string line)
		{
			Program.Run(line);
		}

		/// <summary>
		/// The map and the search for an enemy, past the box that warns of the shield while there is one.
		/// </summary>
		static void Search(bool shield = true)
		{
			Type("click MapBtn");
			Type("click SearchPlayerBtn");
			if (shield)
				Type("click AlertCamera/MessageBoxPanel/YesBtn");
			Assert.True(Wait(Ready));
		}

		/// <summary>
		/// Without troops the map refuses; with them, a search takes 30 + 50 gold a castle level and
		/// brings up another player's base, with its name, level and loot.
		/// </summary>
		[Fact]
		public void FindingAnEnemyCostsGoldAndShowsItsBase()
		{
			Start(A);
			Type("click MapBtn");
			Assert.True(Shows(LanguageConfig.GetText(140204)));
			Assert.Equal(UIMain.UI_State.Main_State, UI.curUIState);

			MiscJobTests.Soldiers(server, A, 10);
			Start(A);
			Search();
			Assert.Equal(920, GameData.instance.Gold);
			Assert.True(Shows("EnemyName: Player1\n") && Shows("EnemyLevel: 1\n") && Shows("EnemyGold: 1 000\n"));
		}

		/// <summary>
		/// A spell cast on the castle and soldiers put down on the ground, who walk to the buildings and
		/// destroy them all: the war-over panel shows the win, the gold cup, the loot and the honour (the
		/// battle and its result hide the main screen's corners), which a new login still finds, with the castle's experience and the troops and the spell used.
		/// </summary>
		[Fact]
		public void ABattleWonBringsTheLootAndHonourHome()
		{
			MiscJobTests.Role(A, "", 100).Destroy();
			MiscJobTests.Soldiers(server, A, 10);
			PtCntUserMagicInfo spell = new PtCntUserMagicInfo();
			spell.MagicItemID = 1;
			spell.Num = 1;
			spell.Level = 1;
			spell.UpdStartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			MiscJobTests.Account(server, A).Role.MagicList.Add(spell);
			Start(A);
			Search();
			Type("click ShopListPanel/21");
			Vector3 castle = Camera.main.WorldToScreenPoint(GameObject.Find("Build_1_1").transform.position);
			Type("tap " + (int)castle.x + " " + (int)castle.y);
			Assert.Equal(0, GameData.instance.BuildMagicInfoDict[1].Num);
			Assert.True(Shows(" 1: x0\n") && !Shows("PlayerName: "));
			Type("click ShopListPanel/1");
			Fight(() => WarManager.instance.CheckIsWarOver());
			Assert.True(Wait(() => Shows("WarReportFight: win_EN\n")));
			string screen = Player.ScreenText();
			Assert.Contains("WarTotalDamage: 100 %\n", screen);
			Assert.DoesNotContain("BuildQueueText: ", screen);
			Assert.Equal("gold", UIReference.instance.AttackWarCup.GetComponent<UISprite>().spriteName);
			Assert.Contains("WarCupNum: 30\n", screen);
			int loot = WarManager.instance.TotalWarRobGold;
			Assert.Contains("WarGoldNum: " + loot + "\n", screen);
			Assert.True(loot > 0);
			Type("click WarReturnBtn");
			Assert.True(Wait(Home));
			int exp = GameData.instance.PlayerExp;

			Start(A);
			Assert.Equal(exp, GameData.instance.PlayerExp);
			Assert.Equal(920 + loot, GameData.instance.Gold);
			Assert.Equal(30, GameData.instance.Honor);
			Assert.Equal(0, GameData.instance.BuildTroopInfoDict[1].Num);
			Assert.Equal(0, GameData.instance.BuildMagicInfoDict[1].Num);
		}

		/// <summary>
		/// The next enemy costs gold again and can be left for home while it is searched for; an enemy
		/// only looked over is left with the war's back button. Both bring the own base back.
		/// </summary>
		[Fact]
		public void LeavingTheEnemyBringsTheBaseBack()
		{
			Veteran(A);
			Search();
			Type("click FindEnemyBtn");
			Assert.Equal(840, GameData.instance.Gold);
			Assert.True(Wait(() => GameObject.Find("ReturnHomeBtn") != null));
			Type("click ReturnHomeBtn");
			Assert.True(Wait(Home));

			// The first search ended the shield.
			Search(false);
			Type("click WarBackBtn");
			Assert.True(Wait(Home));
			Assert.True(Shows("PlayerName: " + GameData.instance.PlayerName + "\n"));
		}

		/// <summary>
		/// An unknown id attacks no one; B, who attacked A by id, is attacked back from A's report.
		/// </summary>
		[Fact]
		public void AnAttackerIsAttackedBackFromTheReport()
		{
			Attacked();
			Type("type AttactTargetInput 99");
			Type("click AttackTargetUserBtn");
			Type("wait 0.5");
			Assert.True(Home());

			Type("click BFReportBtn");
			Tap(Scrolled(NameB).Find("first/red"));
			Assert.True(Wait(() => Ready() && Shows("EnemyName: " + NameB + "\n")));
		}

		/// <summary>
		/// The report of B's attack lists B and the failed attack; of C's two reports only the older has a
		/// replay, whose button is tapped: it is downloaded and plays at double speed to its end, and home comes back.
		/// </summary>
		[Fact]
		public void TheReportsReplayPlaysAtTheChosenSpeed()
		{
			Attacked(2);
			Type("click BFReportBtn");
			Type("click BattleReportPanel/CloseBtn");
			Assert.Equal(UIMain.UI_State.Main_State, UI.curUIState);
			Type("click BFReportBtn");
			Type("click ReportTab");
			Assert.True(Shows("Playname: " + NameB + "\n") && Shows("FightResult: " + LanguageConfig.GetText(130165) + "\n"));

			Tap(Scrolled("Player" + (GameServer.KEPT_PLAYERS + 3)).Find("second/replay"));
			Assert.True(Wait(() => SceneMain.instance.SceneState == SceneMain.SCENE_STATE.Replay_State && Idle()));
			Type("click ChangeSpeedBtn");
			Assert.Equal(2f, Time.timeScale);
			Assert.True(Shows("Label: X 2\n"));
			Assert.True(Wait(() => UIReference.instance.ReplayPanel.Find("RestartBtn").gameObject.active));
			Assert.Equal(1f, Time.timeScale);
			Type("click ReturnBtn");
			Assert.True(Wait(Home));
		}

		/// <summary>
		/// A closed stage can't be chosen; the first one, chosen and dropped and chosen again, is
		/// attacked: its monsters fight back, its castle falls, its gold and the stage's
		/// experience reach the player and the map marks it passed and opens the next; the special stage's
		/// description shows with its box only.
		/// </summary>
		[Fact]
		public void AStageWonIsMarkedOnTheMap()
		{
			Veteran(A);
			Type("click MapBtn");
			Type("click ShopListPanel/172001");
			Type("click world1/stage1_3/ButtonStage");
			Assert.Null(StageButton.GetClickButton());
			Type("click world1/stage1_1/ButtonStage");
			Assert.True(Shows("mStageGold: 300\n"));
			Type("click StageSelectPanel/Background");
			Assert.Null(StageButton.GetClickButton());
			Type("click world1/stage1_1/ButtonStage");
			Type("click StageAttack/AttackBtn");
			Assert.True(Wait(() => SceneMain.instance.SceneState == SceneMain.SCENE_STATE.Pass_State && Idle()));
			Assert.NotEmpty(ArmyManager.instance.DefenderBhvs);
			Fight(() => PassManager.instance.CheckIsWarOver());
			Assert.True(Wait(() => Shows("WarReportFight: win_EN\n")));
			Assert.True(Shows("WarGoldNum: 300\n"));
			Type("click ExitTuituWarBtn");
			Assert.True(Wait(Home));
			Assert.Equal(1300, GameData.instance.Gold);
			Assert.Equal(10, GameData.instance.PlayerExp);
			// The second stage broken too opens the third, a special one, whose box shows the description (changed
			// under the server's lock, as A is still logged in).
			GameServer.Account account = MiscJobTests.Account(server, A);
			lock (typeof(GameServer).GetField("mLock", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(server))
			{
				PtCntUserTuituInfo two = (PtCntUserTuituInfo)account.Role.TuituList[0];
				two.PointID = 2;
				account.Role.TuituList.Add(two);
			}

			Start(A);
			Type("click MapBtn");
			Type("click ShopListPanel/172001");
			var one = UI.WorldItemInfoDict[1].PointItemDict[1];
			Assert.Equal(3, one.FightReturn);
			Assert.True(one.TPassStage.gameObject.active);
			Assert.False(UI.WorldItemInfoDict[1].PointItemDict[2].StageBtn.DisEnable);
			Type("click world1/stage1_3/ButtonStage");
			Assert.True(Shows("mStageDes: " + LanguageConfig.GetText(400102) + "\n"));
			Type("click StageSelectPanel/Background");
			Assert.False(Shows("mStageDes"));
			Type("click TuituInfoBackPanelReturnBtn");
			Assert.Equal(UIMain.UI_State.Tuitu_State, UI.curUIState);
			Type("click CloseWorldBtn");
			Assert.True(Home());
		}

		/// <summary>
		/// A stage is left before the fight for home, and in the fight, which ends it lost. Its battle, after an
		/// enemy player was looked over, doesn't show that enemy, the look-over's timer and share, nor the war's
		/// back and next buttons, as that look-over didn't show the stage's return.
		/// </summary>
		[Fact]
		public void AStageIsLeftForHome()
		{
			Veteran(A);
			Search();
			Type("click TuituReturnBtn");
			Type("click WarBackBtn");
			Assert.True(Wait(Home));
			Type("click MapBtn");
			Type("click ShopListPanel/172001");
			Type("click world1/stage1_1/ButtonStage");
			Type("click StageAttack/AttackBtn");
			Assert.True(Wait(() => SceneMain.instance.SceneState == SceneMain.SCENE_STATE.Pass_State && Idle()));
			Type("click TuituReturnBtn");
			Assert.True(Wait(Home));

			Type("click MapBtn");
			Type("click ShopListPanel/172001");
			Type("click world1/stage1_1/ButtonStage");
			Type("click StageAttack/AttackBtn");
			Assert.True(Wait(() => SceneMain.instance.SceneState == SceneMain.SCENE_STATE.Pass_State && Idle()));
			Assert.False(Shows("EnemyName") || Shows("WarStart") || Shows(" ProportionNum"));
			Type("click WarBackBtn");
			Type("click FindEnemyBtn");
			Assert.Empty(Player.Errors);
			Type("tap 480 46");
			Type("click TuituReturnBtn");
			Type("click AlertCamera/MessageBoxPanel/YesBtn");
			Assert.True(Wait(() => Shows("WarReportFight: lose_EN\n")));
			Type("click ExitTuituWarBtn");
			Assert.True(Wait(Home));
			Assert.Equal(0, UI.WorldItemInfoDict[1].PointItemDict[1].FightReturn);
		}

		/// <summary>
		/// The attacker in the last of eight reports, below the screen until a drag, is tapped and visited: its base,
		/// name and experience come up, and home comes back.
		/// </summary>
		[Fact]
		public void TheAttackerOfAReportIsVisited()
		{
			Attacked(7);
			MiscJobTests.Account(server, B).Role.Exp = 450;
			Type("click BFReportBtn");
			Tap(Scrolled(NameB));
			Type("click VisitUserBtnPanel/CheckLookBtn");
			Assert.True(Wait(() => SceneMain.instance.SceneState == SceneMain.SCENE_STATE.Visit_State && Idle()));
			Assert.True(Shows("PlayerName: " + NameB + "\n") && Shows("PlayerEXP: 450/50\n"));
			Assert.Same(GameData.instance.VisitUserBuildInfoDict, BuildingManager.instance.PlayerBuildInfoDict);
			Type("click ReturnHouseBtn");
			Assert.True(Wait(Home));
		}
	}
}
