using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using protocol;
using UnityEngine;
using Xunit;
using LoginSend = protocol.UserLoginProto.ClientCallback.SendCallback;
using TaskSend = protocol.TaskProto.ClientCallback.SendCallback;

namespace Game.Tests
{
	/// <summary>
	/// Training, research and brewing in the barracks, laboratory and spell factory, and the beasts of
	/// a beast pen, from the start: the game booted in-process against the server stand-in.
	/// </summary>
	[Collection("GameServer")]
	public class TroopJobTests : IDisposable
	{
		readonly string run = Path.Combine(Path.GetTempPath(), "TroopJobTests-" + Guid.NewGuid().ToString("N"));
		readonly GameServer server = new GameServer();
		/// <summary>
		/// The player of this device, made by a login of its own and past the guide; the test adds to its
		/// state what the new role lacks.
		/// </summary>
		readonly GameServer.Account me;

		public TroopJobTests()
		{
			server.DataFolder = Path.Combine(run, "Server");
			server.Start();
			SocialJobTests.Client c = new SocialJobTests.Client();
			c.GuestLogin(SystemInfo.deviceUniqueIdentifier);
			PtUserRoleCreateInfo create = new PtUserRoleCreateInfo();
			create.RoleName = string.Empty;
			c.SendMsg(c.Sid, LoginSend.C2LS_UserCreateRole(create));
			c.NextOf(METHODS.ID_LS2C_UserCreateRoleOK_SendOver);
			c.SendMsg(c.Sid, TaskSend.C2LS_RecNewGuidePos(100));
			c.NextOf(METHODS.ID_LS2C_RecNewGuidePosOK);
			c.Destroy();
			me = MiscJobTests.Account(server, SystemInfo.deviceUniqueIdentifier);
			MiscJobTests.Soldiers(server, me.MacCode, 10);
		}

		public void Dispose()
		{
			server.Stop();
			Player.Reset();
			Directory.Delete(run, true);
		}

		/// <summary>
		/// A building of this kind at level 1 for the player, whose name in the scene is returned.
		/// </summary>
		string Build(int itemID, int x, int y)
		{
			PtCntUserBuildInfo b = (PtCntUserBuildInfo)me.Role.BuildList[0];
			b.BuildID = ++me.Self.UsedMaxBuildID;
			b.BuildItemID = itemID;
			b.PosX = (short)x;
			b.PosY = (short)y;
			b.TrainList = new PtCntUserTrainList();
			b.PracticeList = new PtCntUserPracticeList();
			me.Role.BuildList.Add(b);
			return "Build_" + itemID + "_" + b.BuildID;
		}

		/// <summary>
		/// Raises the player's building at this place in its list to this level.
		/// </summary>
		void Raise(int index, byte level)
		{
			PtCntUserBuildInfo b = (PtCntUserBuildInfo)me.Role.BuildList[index];
			b.Level = level;
			me.Role.BuildList[index] = b;
		}

		/// <summary>
		/// Puts the building last given back in its construction, started this many seconds ago.
		/// </summary>
		void Constructing(int seconds)
		{
			int i = me.Role.BuildList.Count - 1;
			PtCntUserBuildInfo b = (PtCntUserBuildInfo)me.Role.BuildList[i];
			b.Level = 0;
			b.State = BuildingState.CONSTRUCTION;
			b.UpdStartTime = DateTime.Now.AddSeconds(-seconds).ToString("yyyy-MM-dd HH:mm:ss");
			me.Role.BuildList[i] = b;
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
			Assert.True(StartTests.RunUntil(() => Player.LoadedLevel == Scenes.Test && UIMain.instance.curUIState == UIMain.UI_State.Main_State), string.Join("\n", Player.Errors));
		}

		/// <summary>
		/// Taps a building where the screen shows it, as a person does, and clicks an action of it.
		/// </summary>
		static void Act(string building, string action)
		{
			Vector3 p = Camera.main.WorldToScreenPoint(GameObject.Find(building).transform.position);
			Type("tap " + (int)p.x + " " + (int)p.y);
			Player.RunFrames(2);
			Click("UIContainer/PlayerActionPanel/" + action);
		}

		static void Type(string line)
		{
			Assert.True(Program.Run(line));
		}

		static void Click(string path)
		{
			Assert.True(Player.Click(path), path);
			Player.RunFrames(2);
		}

		/// <summary>
		/// Holds a button down for a while of game time (a frame at least, as a tap does).
		/// </summary>
		static void Hold(string path, float seconds)
		{
			Assert.True(Player.Press(path, true), path);
			Player.RunFrames(1);
			Player.RunFor(seconds);
			Player.Press(path, false);
			Player.RunFrames(1);
		}

		/// <summary>
		/// Runs the game until the server's answer has shown, and a frame more for what it made.
		/// </summary>
		static void Until(Func<bool> condition)
		{
			Assert.True(StartTests.RunUntil(condition));
			Player.RunFrames(1);
		}

		static bool Shows(string text)
		{
			return Player.ScreenText().Contains(text);
		}

		/// <summary>
		/// Waits on the wall clock for the server to have handled what was sent.
		/// </summary>
		static void Settle(Func<bool> condition)
		{
			for (int i = 0; i < 200 && !condition(); i++)
			{
				Thread.Sleep(10);
			}
			Assert.True(condition());
		}

		static int Queued(GameServer.Account a, int index)
		{
			int n = 0;
			foreach (PtCntUserTrainInfo t in ((PtCntUserBuildInfo)a.Role.BuildList[index]).TrainList)
			{
				n += t.Num;
			}
			return n;
		}

		static int Troops(GameServer.Account a, int id)
		{
			foreach (PtCntUserTroopInfo t in a.Role.TroopList)
			{
				if (t.TroopItemID == id)
				{
					return t.Num;
				}
			}
			return 0;
		}

		/// <summary>
		/// Held down, the soldier's choice in the barracks queues a soldier at once and more as it
		/// repeats, each paid in crystal; one comes out when its time has passed, one taken back is paid
		/// back, and cash finishes the rest. A full queue takes no more. A new login shows the same.
		/// </summary>
		[Fact]
		public void TrainTroopsInTheBarracks()
		{
			Boot();
			GameData data = GameData.instance;
			Act("Build_7_7", "TrainsTroops");
			Hold("UIContainer/CurraheeUIPanel/1", 1f);
			List<dataprotocol.CntUserTrainInfo> queue = data.BuildTrainInfoDict[7].TrainInfoList;
			int n = queue[0].Num;
			Assert.True(n >= 3);
			Assert.Equal(1000 - 10 * n, data.Crystal);
			Assert.True(Shows("count: " + n + "\n"));

			Player.RunFor(5f);
			Assert.Equal(11, data.BuildTroopInfoDict[1].Num);
			Assert.True(Shows("count: " + (n - 1) + "\n"));
			Hold("UIContainer/CurraheeItemList0/reduce", 0f);
			Assert.Equal(n - 2, queue[0].Num);
			Assert.Equal(1000 - 10 * (n - 1), data.Crystal);
			int cash = data.Cash;
			Click("UIContainer/CurraheeUIPanel/CurraheeUseCashBtn");
			Assert.Equal(9 + n, data.BuildTroopInfoDict[1].Num);
			Assert.Empty(queue);
			Assert.True(data.Cash < cash);

			Hold("UIContainer/CurraheeUIPanel/1", 3f);
			Assert.Equal(20, queue[0].Num);
			Assert.True(Shows("The training queue is full."));
			int crystal = data.Crystal;
			cash = data.Cash;
			Settle(() => Queued(me, 6) == 20);
			Assert.Equal(crystal, me.Role.Crystal);
			Assert.Equal(cash, me.Cash);
			Assert.Equal(9 + n, Troops(me, 1));

			Boot();
			data = GameData.instance;
			Assert.Equal(9 + n, data.BuildTroopInfoDict[1].Num);
			Assert.Equal(20, data.BuildTrainInfoDict[7].TrainInfoList[0].Num);
			Assert.Equal(crystal, data.Crystal);
		}

		/// <summary>
		/// A barracks level opens its troop: the upgrade ended here opens troop 2, which trains, and
		/// the troops above show the level that opens them, their id; the next upgrade, ended while
		/// the player was away, opens troop 3 at the new login.
		/// </summary>
		[Fact]
		public void UpgradeTheBarracksForItsNextTroop()
		{
			Raise(0, 3);
			Boot();
			Act("Build_7_7", "Upgrade");
			Click("UIContainer/InfoPanel/PanelAttrList/UpgradeBtn");
			Player.RunFor(61f);
			Act("Build_7_7", "TrainsTroops");
			Assert.True(Shows("CurraheeChooseBuildNeed: Unlocked at barracks level 3\n"));
			Assert.False(Shows("Unlocked at barracks level 2\n"));
			Hold("UIContainer/CurraheeUIPanel/2", 0f);
			Assert.Equal(2, GameData.instance.BuildTrainInfoDict[7].TrainInfoList[0].TroopItemID);
			Click("UIContainer/ConsumeUIPanel/ConsumeCloseBtn");
			Act("Build_7_7", "Upgrade");
			Click("UIContainer/InfoPanel/PanelAttrList/UpgradeBtn");
			Settle(() => ((PtCntUserBuildInfo)me.Role.BuildList[6]).State == BuildingState.UPGRADING);
			PtCntUserBuildInfo barracks = (PtCntUserBuildInfo)me.Role.BuildList[6];
			barracks.UpdStartTime = DateTime.Now.AddSeconds(-3600).ToString("yyyy-MM-dd HH:mm:ss");
			me.Role.BuildList[6] = barracks;

			Boot();
			Assert.Equal(1, GameData.instance.BuildTroopInfoDict[2].Level);
			Act("Build_7_7", "TrainsTroops");
			Hold("UIContainer/CurraheeUIPanel/3", 0f);
			Assert.Equal(3, GameData.instance.BuildTrainInfoDict[7].TrainInfoList[1].TroopItemID);
			Assert.Empty(Player.Errors);
		}

		static int Level(bool magic, GameServer.Account a, int id)
		{
			foreach (object o in magic ? (System.Collections.ArrayList)a.Role.MagicList : a.Role.TroopList)
			{
				if (magic ? ((PtCntUserMagicInfo)o).MagicItemID == id : ((PtCntUserTroopInfo)o).TroopItemID == id)
				{
					return magic ? ((PtCntUserMagicInfo)o).Level : ((PtCntUserTroopInfo)o).Level;
				}
			}
			return 0;
		}

		/// <summary>
		/// In the laboratory a troop's research is paid in crystal and raises its level once its time
		/// has passed; one stopped gives half its price back, and cash ends one at once. A troop not yet
		/// unlocked can't be chosen. A new login shows the levels.
		/// </summary>
		[Fact]
		public void ResearchATroopUpgrade()
		{
			string lab = Build(GameServer.LABORATORY, 215, 215);
			Raise(6, 2);
			Boot();
			GameData data = GameData.instance;
			Act(lab, "Research");
			Click("UIContainer/ResearchUIPanel/4");
			Assert.True(Shows("This troop is not unlocked yet."));
			Click("UIContainer/ResearchUIPanel/1");
			Click("UIContainer/SoilderInfoPanel/SI_UpgradeSoilderBtn");
			Assert.Equal(900, data.Crystal);
			Click("UIContainer/ResearchUIPanel/ResearchUpgradeInfo/CancelBtn");
			Click("UIContainer/MessageBoxPanel/YesBtn");
			Assert.Equal(950, data.Crystal);
			Assert.Equal(0, data.BuildTroopInfoDict[1].State);

			int cash = data.Cash;
			Click("UIContainer/ResearchUIPanel/2");
			Click("UIContainer/SoilderInfoPanel/SI_UpgradeSoilderBtn");
			Click("UIContainer/ResearchUIPanel/ResearchUpgradeInfo/UseCashBtn");
			Assert.Equal(2, data.BuildTroopInfoDict[2].Level);
			Assert.True(data.Cash < cash);

			Click("UIContainer/ResearchUIPanel/1");
			Click("UIContainer/SoilderInfoPanel/SI_UpgradeSoilderBtn");
			Assert.Equal(750, data.Crystal);
			Player.RunFor(29f);
			Assert.Equal(1, data.BuildTroopInfoDict[1].Level);
			Player.RunFor(2f);
			Assert.Equal(2, data.BuildTroopInfoDict[1].Level);
			Settle(() => Level(false, me, 1) == 2);
			Assert.Equal(2, Level(false, me, 2));
			Assert.Equal(750, me.Role.Crystal);

			Boot();
			Assert.Equal(2, GameData.instance.BuildTroopInfoDict[1].Level);
			Assert.Equal(2, GameData.instance.BuildTroopInfoDict[2].Level);
		}

		/// <summary>
		/// A troop's research running at a logout goes on at the next login; the laboratory's upgrade
		/// holds it, also across a login (the laboratory chosen doesn't show the closed panel's time), and it
		/// ends that much later, also after a login that follows the upgrade's end. A new login shows its level.
		/// </summary>
		[Fact]
		public void ResearchGoesOnAcrossLoginsAndALabUpgrade()
		{
			string lab = Build(GameServer.LABORATORY, 215, 215);
			Raise(0, 2);
			Boot();
			Act(lab, "Research");
			Click("UIContainer/ResearchUIPanel/1");
			Click("UIContainer/SoilderInfoPanel/SI_UpgradeSoilderBtn");
			DateTime start = GameData.instance.BuildTroopInfoDict[1].UpdStartTime;
			Boot();
			Act(lab, "Upgrade");
			Click("UIContainer/InfoPanel/PanelAttrList/UpgradeBtn");
			Boot();
			GameData data = GameData.instance;
			Player.RunFor(65f);
			Vector3 p = Camera.main.WorldToScreenPoint(GameObject.Find(lab).transform.position);
			Type("tap " + (int)p.x + " " + (int)p.y);
			Player.RunFor(2f);
			Assert.False(Shows("ResearchNeedTimeLabel"));
			Assert.Equal(1, data.BuildTroopInfoDict[1].Level);
			Boot();
			data = GameData.instance;
			RunTo(start.AddSeconds(30 + 60 - 1));
			Assert.Equal(1, data.BuildTroopInfoDict[1].Level);
			Player.RunFor(2f);
			Assert.Equal(2, data.BuildTroopInfoDict[1].Level);
			Settle(() => Level(false, me, 1) == 2);

			Boot();
			Assert.Equal(2, GameData.instance.BuildTroopInfoDict[1].Level);
		}

		/// <summary>
		/// Runs the game until its clock shows this time.
		/// </summary>
		static void RunTo(DateTime time)
		{
			Player.RunFor((float)(time - GameTimeManager.instance.Local_Time).TotalSeconds);
		}

		/// <summary>
		/// The laboratory's upgrade holds a spell's research too; cancelled, it gives the research its
		/// run back, which then ends later by the time the upgrade ran, also after a login.
		/// </summary>
		[Fact]
		public void ALabUpgradeCancelledGivesTheResearchItsRunBack()
		{
			string lab = Build(GameServer.LABORATORY, 215, 215);
			Build(GameServer.SPELL_FACTORY, 185, 215);
			Raise(0, 2);
			Boot();
			GameData data = GameData.instance;
			Act(lab, "Research");
			Click("UIContainer/ResearchUIPanel/Magic/1");
			Click("UIContainer/MagicInfoPanel/MI_UpgradeMagicBtn");
			DateTime start = data.BuildMagicInfoDict[1].UpdStartTime;
			Click("UIContainer/ConsumeUIPanel/ConsumeCloseBtn");
			Act(lab, "Upgrade");
			Click("UIContainer/InfoPanel/PanelAttrList/UpgradeBtn");
			Player.RunFor(30f);
			Act(lab, "Cancel");
			Click("UIContainer/MessageBoxPanel/YesBtn");
			Player.RunFor(35f);
			Assert.Equal(1, data.BuildMagicInfoDict[1].Level);

			Boot();
			data = GameData.instance;
			RunTo(start.AddSeconds(60 + 30));
			Assert.Equal(1, data.BuildMagicInfoDict[1].Level);
			Player.RunFor(3f);
			Assert.Equal(2, data.BuildMagicInfoDict[1].Level);
			Settle(() => Level(true, me, 1) == 2);
		}

		/// <summary>
		/// In the laboratory a spell's research is paid in crystal and raises its level once its time
		/// has passed; a spell the spell factory hasn't opened (the login ended its construction) can't
		/// be chosen. A new login shows the level.
		/// </summary>
		[Fact]
		public void ResearchAMagicUpgrade()
		{
			string lab = Build(GameServer.LABORATORY, 215, 215);
			Build(GameServer.SPELL_FACTORY, 185, 215);
			Constructing(3600);
			Boot();
			GameData data = GameData.instance;
			Act(lab, "Research");
			Click("UIContainer/ResearchUIPanel/Magic/2");
			Assert.True(Shows("This spell is not unlocked yet."));
			Assert.False(Player.Click("UIContainer/MagicInfoPanel/MI_UpgradeMagicBtn"));
			Click("UIContainer/ResearchUIPanel/Magic/1");
			Click("UIContainer/MagicInfoPanel/MI_UpgradeMagicBtn");
			Assert.Equal(800, data.Crystal);
			Player.RunFor(59f);
			Assert.Equal(1, data.BuildMagicInfoDict[1].Level);
			Player.RunFor(2f);
			Assert.Equal(2, data.BuildMagicInfoDict[1].Level);
			Settle(() => Level(true, me, 1) == 2);
			Assert.Equal(800, me.Role.Crystal);

			Boot();
			Assert.Equal(2, GameData.instance.BuildMagicInfoDict[1].Level);
		}

		/// <summary>
		/// The spell factory built in this session opens the first spell, the next level the second.
		/// Held down, a spell's choice queues spells, each paid in gold, until the
		/// spells queued fill the storage; one taken back (asked first) gives half its gold back, one
		/// is made when its time has passed and cash makes the rest at once. The info button shows the
		/// spell. A new login shows the spells.
		/// </summary>
		[Fact]
		public void BrewMagicInTheSpellFactory()
		{
			string factory = Build(GameServer.SPELL_FACTORY, 185, 215);
			Constructing(8);
			Boot();
			GameData data = GameData.instance;
			Player.RunFor(3f);
			Act(factory, "AdvanceSkill");
			Hold("UIContainer/MagicWishUIPanel/2", 0f);
			Assert.True(Shows("TextItem(Clone): Unlocked at spell factory level 2."));
			Hold("UIContainer/MagicWishUIPanel/1", 1f);
			List<dataprotocol.CntUserPracticeInfo> queue = data.BuildPracticeInfoDict[10].PracticeInfoList;
			Assert.Equal(2, queue[0].Num);
			Assert.Equal(800, data.Gold);
			Assert.True(Shows("Not enough room in the spell storage."));
			Click("UIContainer/MagicWishUIPanel/Info/1");
			Assert.True(Shows("MI_MagicInfoText: Strikes an area with lightning.\n"));
			Click("UIContainer/InfoBackPanel/CloseInfoBtn");

			Click("UIContainer/PracticeItemList0/reduce");
			Click("UIContainer/MessageBoxPanel/YesBtn");
			Assert.Equal(1, queue[0].Num);
			Assert.Equal(850, data.Gold);
			Player.RunFor(31f);
			Assert.Equal(1, data.BuildMagicInfoDict[1].Num);
			Assert.Empty(queue);
			Hold("UIContainer/MagicWishUIPanel/1", 0f);
			int cash = data.Cash;
			Click("UIContainer/MagicWishUIPanel/MagicUseCashBtn");
			Assert.Equal(2, data.BuildMagicInfoDict[1].Num);
			Assert.True(data.Cash < cash);
			Settle(() => me.Cash == data.Cash);
			Assert.Equal(750, me.Role.Gold);

			Boot();
			Assert.Equal(2, GameData.instance.BuildMagicInfoDict[1].Num);
			Assert.Equal(750, GameData.instance.Gold);
		}

		/// <summary>
		/// A beast pen bought in the shop is built when its time has passed. In it a summon for cash gives a beast of the beast table, shown by its name and
		/// its model, and the result's button summons again; a second click before the answer costs nothing; ten at once for cash give ten; in a guild
		/// guild points summon, again from the result. Without the cash, or the guild points, a summon
		/// is refused. A new login shows the beasts.
		/// </summary>
		[Fact]
		public void SummonBeastsInTheBeastPen()
		{
			SocialJobTests.Client c = new SocialJobTests.Client();
			c.GuestLogin(SystemInfo.deviceUniqueIdentifier);
			SocialJobTests.CreateGuild(c, "Knights", 1);
			c.Destroy();
			me.Self.GuildScore = 200;
			me.Cash = 3830;
			me.Role.Gold = 300;
			Boot();
			Type("click MainUIPanel/ShopBtn");
			Type("click ShopUIPanel/MilitaryShopBtn");
			Type("click ShopListPanel/2/47");
			Type("drag 481 321 300 200");
			Type("click CreateBuildingUIPanel/CBOKBtn");
			Player.RunFor(11f);
			PtCntUserBuildInfo built = (PtCntUserBuildInfo)me.Role.BuildList[me.Role.BuildList.Count - 1];
			Settle(() => ((PtCntUserBuildInfo)me.Role.BuildList[me.Role.BuildList.Count - 1]).Level == 1);
			string pen = "Build_47_" + built.BuildID;

			Boot();
			GameData data = GameData.instance;
			Act(pen, "BeastSummone");
			Assert.True(Player.Click("SummonedBeastPanel/BeastSummonePanel/CashSummoneBtn"));
			Click("SummonedBeastPanel/BeastSummonePanel/CashSummoneBtn");
			Until(() => data.BeastNum == 1);
			Assert.Equal(3500, data.Cash);
			PtCntUserBeastInfo beast = (PtCntUserBeastInfo)me.Role.BeastList[0];
			Assert.True(Shows("BeastName: " + LanguageConfig.GetText(BeastConfig.GetInfo(beast.BeastItemID).Name) + "\n"));
			Assert.Equal(BeastConfig.GetInfoHP(beast.BeastItemID, 1, 1, 1), beast.CurrHP);
			Player.RunFor(5f);
			Assert.Empty(Player.Errors);
			Click("SummonedBeastPanel/BeastReward/LotteryAgainBtn");
			Until(() => data.BeastNum == 2);
			Click("SummonedBeastPanel/BackPanel/CloseBtn");
			Click("SummonedBeastPanel/BackPanel/CloseBtn");
			Assert.Equal(UIMain.UI_State.Main_State, UIMain.instance.curUIState);

			Act(pen, "BeastSummone");
			Click("SummonedBeastPanel/BeastSummonePanel/SupperCashSummoneBtn");
			Until(() => data.BeastNum == 12);
			Assert.Equal(170, data.Cash);
			Click("SummonedBeastPanel/BeastReward/NextBeastBtn");
			Click("SummonedBeastPanel/BackPanel/CloseBtn");
			Assert.Equal(11, Player.ScreenText().Split("Beast_Icon: ").Length);
			Click("SummonedBeastPanel/BackPanel/CloseBtn");
			Assert.False(Shows("Beast_Icon: "));
			Act(pen, "BeastSummone");
			Click("SummonedBeastPanel/BeastSummonePanel/CashSummoneBtn");
			Assert.True(Shows("You do not have enough cash. Go to the shop?"));
			Click("UIContainer/MessageBoxPanel/CancelBtn");
			Click("SummonedBeastPanel/BeastSummonePanel/ReputationSummoneBtn");
			Until(() => data.BeastNum == 13);
			Click("SummonedBeastPanel/BeastReward/LotteryAgainBtn");
			Until(() => data.BeastNum == 14);
			Click("SummonedBeastPanel/BeastReward/LotteryAgainBtn");
			Assert.True(Shows("Not enough guild points."));
			Player.RunFrames(10);
			Assert.Equal(14, data.BeastNum);
			Assert.Equal(14, me.Role.BeastList.Count);
			Assert.Equal(170, me.Cash);
			Assert.Equal(0, me.Self.GuildScore);

			Boot();
			Assert.Equal(14, GameData.instance.BeastNum);
		}

		/// <summary>
		/// Beasts for the player, made as a summon makes them (the server's own NewBeast), of this kind
		/// at this level.
		/// </summary>
		void Beasts(int kind, int level, int count)
		{
			for (int n = 0; n < count; n++)
			{
				typeof(GameServer).GetMethod("NewBeast", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(server, new object[] { me });
				int i = me.Role.BeastList.Count - 1;
				PtCntUserBeastInfo b = (PtCntUserBeastInfo)me.Role.BeastList[i];
				b.BeastItemID = kind;
				b.Level = (byte)level;
				object[] stats = { b };
				typeof(GameServer).GetMethod("BeastStats", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, stats);
				me.Role.BeastList[i] = stats[0];
			}
		}

		PtCntUserBeastInfo Beast(int id)
		{
			foreach (PtCntUserBeastInfo b in me.Role.BeastList)
			{
				if (b.BeastID == id)
				{
					return b;
				}
			}
			return new PtCntUserBeastInfo();
		}

		/// <summary>
		/// In the beast pen's management: the list's pages turn, and a drag scrolls a page; a beast put in the cage shows there (a
		/// second is refused) and turns while the turn button is held and the pointer moves; it is
		/// levelled with marrow and taken back. A beast at its top level evolves with a copy of itself (shown on its panel alone) and the crystal bought
		/// into a top-level castle and crystal store, and one
		/// chosen in the decomposition mode is broken into marrow once asked. A new login shows them.
		/// </summary>
		[Fact]
		public void ManageBeastsInTheBeastPen()
		{
			string pen = Build(GameServer.BEAST_PEN, 215, 185);
			Raise(me.Role.BuildList.Count - 1, 2);
			Build(46, 185, 185);
			Beasts(1, 10, 2);
			Beasts(2, 1, 1);
			Beasts(3, 1, 18);
			me.Role.Marrow = 100;
			for (int i = 0; i < me.Role.BuildList.Count; i++)
			{
				PtCntUserBuildInfo store = (PtCntUserBuildInfo)me.Role.BuildList[i];
				if (store.BuildItemID == 1 || store.BuildItemID == 5)
					store.Level = 3;
				me.Role.BuildList[i] = store;
			}
			Boot();
			GameData data = GameData.instance;
			Type("click MainUIPanel/ShopBtn");
			Type("click CashShopBtn");
			Type("drag 900 300 100 300");
			Type("click ShopListPanel/10/2006");
			Type("click UseCashUIPanel/OKBtn");
			Type("click ConsumeCloseBtn");
			Act(pen, "BeastManagement");
			Assert.True(Shows("BeastNum: 21/30\n"));
			const string list = "SummonedBeastPanel/BeastManagementPanel/";
			Click(list + "NextBeastPageBt");
			Assert.NotNull(GameObject.Find(list + "BeastItemPanel/1/Items/20"));
			Assert.False(Player.Seen(GameObject.Find(list + "ItemsParent/0/Items/0")));
			Click(list + "LastBeastPageBt");
			Assert.NotNull(GameObject.Find(list + "BeastItemPanel/0/Items/19"));

			Click(list + "BeastItemPanel/0/Items/2/Release/2");
			Until(() => Shows("EX_BeastName: Stone Giant\n"));
			Click(list + "BeastItemPanel/0/Items/0/Release/0");
			Assert.True(Shows("This cage already holds a beast."));
			Transform model = SummonedBeastManager.instance.mBeastPreviewModle.transform;
			Quaternion turn = model.rotation;
			Type("press " + list + "BeastRotateBtn");
			Type("drag 100 100 300 100");
			Type("release " + list + "BeastRotateBtn");
			Assert.NotEqual(turn, model.rotation);

			Click(list + "InfoButton");
			Click("SummonedBeastPanel/BeastInfoPanel/BeastUpgradeBtn");
			Click("SummonedBeastPanel/BeastUpGradePanel/UpgradeBeastBtn");
			Until(() => data.Marrow == 80);
			Click("SummonedBeastPanel/BackPanel/BackBtn");
			Click(list + "BeastCallinBtn");
			Until(() => !Shows("EX_BeastName: Stone Giant\n"));
			Assert.Equal(0, Beast(3).State);

			Click(list + "BeastItemPanel/0/Items/0/Info/0");
			Click("SummonedBeastPanel/BeastInfoPanel/BeastEvolutionBtn");
			Assert.True(Shows("NecessaryBeastIcom0: icon_breaker_1\n"));
			Click("SummonedBeastPanel/BeastEvolutionPanel/EvolutionBtn");
			Until(() => data.Crystal == 6000);
			Click("SummonedBeastPanel/BackPanel/BackBtn");
			Assert.False(Shows("NecessaryBeast"));
			Click(list + "EntDecompositionModeBtn");
			GameObject last = GameObject.Find(list + "BeastItemPanel/0/Items/19");
			Assert.False(Player.Seen(last));
			Type("drag 480 40 480 600");
			Type("drag 480 40 480 600");
			Assert.True(Player.Seen(last));
			Click(list + "BeastItemPanel/0/Items/19/Decompose/19");
			Assert.True(Shows("WillgetMarrowLabel: 20\n"));
			Click(list + "DecompositionSureBtn");
			Click("UIContainer/MessageBoxPanel/YesBtn");
			Until(() => data.BeastNum == 19);
			Assert.Equal(100, data.Marrow);
			Settle(() => me.Role.BeastList.Count == 19);
			Assert.Equal(100, me.Role.Marrow);
			Assert.Equal(6000, me.Role.Crystal);
			Assert.Equal(0, Beast(2).BeastID);
			Assert.Equal(2, Beast(3).Level);

			Boot();
			data = GameData.instance;
			Assert.Equal(19, data.BeastNum);
			Assert.Equal(2, data.PracticeBeastInfoDict[1].PracticeBeastInfoList[0].Ququality);
			Assert.Equal(2, data.PracticeBeastInfoDict[2].PracticeBeastInfoList[0].Level);
		}

		/// <summary>
		/// The beast in the cage goes into a stage's battle, which hurts it; the server keeps its HP
		/// for a new login, and cash heals it at once.
		/// </summary>
		[Fact]
		public void HealABeastHurtInABattle()
		{
			string pen = Build(GameServer.BEAST_PEN, 215, 185);
			Beasts(1, 10, 1);
			PtCntUserBeastInfo caged = (PtCntUserBeastInfo)me.Role.BeastList[0];
			caged.State = 1;
			caged.BindCages = me.Self.UsedMaxBuildID;
			me.Role.BeastList[0] = caged;
			Boot();
			Type("click MapBtn");
			Type("click ShopListPanel/172001");
			Type("click world1/stage1_1/ButtonStage");
			Type("click StageAttack/AttackBtn");
			Until(() => SceneMain.instance.SceneState == SceneMain.SCENE_STATE.Pass_State);
			Click("UIContainer/ShopListPanel/31");
			Type("tap 300 46");
			Assert.True(Player.RunUntil(() => Shows("WarReportFight: "), 6000));
			Type("click ExitTuituWarBtn");
			Settle(() => Beast(1).CurrHP < Beast(1).C_MaxHP);

			Boot();
			GameData data = GameData.instance;
			Act(pen, "BeastManagement");
			Assert.True(Shows("EX_BeastStatus: Recovering\n"));
			int cash = data.Cash;
			Click("SummonedBeastPanel/BeastManagementPanel/BeastRecoverBtn");
			Click("UIContainer/MessageBoxPanel/YesBtn");
			Until(() => Shows("EX_HPValue: 950\n"));
			Assert.True(data.Cash < cash);
			Settle(() => Beast(1).CurrHP == Beast(1).C_MaxHP);
			Assert.Equal(data.Cash, me.Cash);
		}
	}
}
