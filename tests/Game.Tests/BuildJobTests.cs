using System;
using System.IO;
using System.Reflection;
using dataprotocol;
using protocol;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The jobs of the base, typed as a person does at the start (play/): taps and drags at screen points,
	/// buttons clicked by path, game time let pass; each checked on the screen, in the game's state and,
	/// after a new login, in what the server stand-in kept. A new role has the castle (1) at the centre,
	/// gold mine (2), crystal mine (3), gold store (4), crystal store (5), army camp (6), barracks (7) and
	/// two trees (8, 9), 1000 gold and crystal, 1000 cash and one builder.
	/// </summary>
	[Collection("GameServer")]
	public class BuildJobTests
	{
		static GameData Data { get { return GameData.instance; } }
		static BuildingManager Manager { get { return BuildingManager.instance; } }

		static void Type(string line)
		{
			Program.Run(line);
		}

		static Vector3 Screen(Vector3 world)
		{
			return Camera.main.WorldToScreenPoint(world);
		}

		static Vector3 At(int unique)
		{
			return Screen(Manager.BuildingInfoDict[unique].BuildingTF.position);
		}

		/// <summary>
		/// Where the new or selected building is on the screen.
		/// </summary>
		static Vector3 Current()
		{
			return Screen(Manager.mCurBuilding.BuildingTF.position);
		}

		static void Tap(Vector3 p)
		{
			Type("tap " + (int)p.x + " " + (int)p.y);
		}

		static void Drag(Vector3 from, Vector3 to)
		{
			Type("drag " + (int)from.x + " " + (int)from.y + " " + (int)to.x + " " + (int)to.y);
		}

		static void Act(PlayerAction action)
		{
			Type("click PlayerActionPanel/" + action);
		}

		/// <summary>
		/// Clicks the item of a building in the open shop page list (the pages are numbered from 0).
		/// </summary>
		static void Buy(int id)
		{
			Transform pages = GameObject.Find("ShopListPanel").transform;
			for (int i = 0; i < pages.GetChildCount(); i++)
				if (pages.GetChild(i).Find(id.ToString()) != null)
					Type("click ShopListPanel/" + pages.GetChild(i).name + "/" + id);
		}

		static CntUserBuildInfo Build(int unique)
		{
			return Data.PlayerBuildInfoDict[unique];
		}

		static bool Shows(string text)
		{
			return Player.ScreenText().Contains(text);
		}

		/// <summary>
		/// The server stand-in and the game on a new device whose role the server has made already, past
		/// the newbie guide, and changed by setup.
		/// </summary>
		static GameServer Start(Action<GameServer.Account> setup)
		{
			string run = Path.Combine(Path.GetTempPath(), "BuildJob-" + Guid.NewGuid().ToString("N"));
			GameServer server = new GameServer();
			server.DataFolder = Path.Combine(run, "Server");
			server.Start();
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
			GameServer.Account a = (GameServer.Account)typeof(GameServer).GetMethod("NewAccount", flags).Invoke(server, new object[] { SystemInfo.deviceUniqueIdentifier });
			PtUserRoleCreateInfo create = new PtUserRoleCreateInfo();
			create.Icon = string.Empty;
			typeof(GameServer).GetMethod("CreateRole", flags).Invoke(server, new object[] { a, "Builder", create });
			a.Self.NewGuidePos = 100;
			setup(a);
			Player.RunFolder = Path.Combine(run, "Client");
			StartAgain();
			return server;
		}

		/// <summary>
		/// The game started again on the same device: a new login, once the server has had the requests
		/// sent so far.
		/// </summary>
		static void StartAgain()
		{
			Scenes.Register();
			if (NetControl.netbase != null)
			{
				Type("wait 0.3");
				NetControl.netbase.ReNetbase();
			}
			Player.Reset();
			Scenes.Register();
			Player.LoadScene(Scenes.Boot);
			Assert.True(Player.RunUntil(() => Player.LoadedLevel == Scenes.Test, 10));
			Assert.True(StartTests.RunUntil(() => UIMain.instance.curUIState == UIMain.UI_State.Main_State));
		}

		static void Test(GameServer server, Action test)
		{
			try
			{
				test();
			}
			finally
			{
				server.Stop();
				Player.Reset();
				Directory.Delete(Path.GetDirectoryName(server.DataFolder), true);
			}
		}

		/// <summary>
		/// Gives the role a building, numbered after those of a new role: the first is 10.
		/// </summary>
		static void AddBuilding(GameServer.Account a, int itemID, int x, int y, byte level, byte state, string start)
		{
			PtCntUserBuildInfo b = (PtCntUserBuildInfo)a.Role.BuildList[0];
			b.BuildID = ++a.Self.UsedMaxBuildID;
			b.BuildItemID = itemID;
			b.PosX = (short)x;
			b.PosY = (short)y;
			b.Level = level;
			b.State = state;
			b.UpdStartTime = b.LastRescOutTime = start;
			a.Role.BuildList.Add(b);
		}

		static string HourAgo()
		{
			return DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss");
		}

		[Fact]
		public void TappingABuildingSelectsItAndShowsItsActions()
		{
			Test(Start(a => { }), delegate
			{
				Tap(At(2));
				Assert.Equal(UIMain.UI_State.PlayerAction_State, UIMain.instance.curUIState);
				Assert.Equal(2, Manager.mCurBuilding.Building_Unique);
				// The bar offers the upgrade at its price; the building shows its name and level.
				Assert.True(Shows("PA1_SourceNum: 250\n") && Shows("Name: Gold Mine\n") && Shows("Level: Level 1\n"));

				// A tap on the bare ground drops the selection.
				Tap(Screen(new Vector3(10f, 0f, -8f)));
				Assert.Equal(UIMain.UI_State.Main_State, UIMain.instance.curUIState);
				Assert.Equal(BuildingManager.BUILDING_STATE.Normal_State, Manager.BuildingState);
			});
		}

		[Fact]
		public void ANewBuildingFromTheShopIsPaidAndBuilt()
		{
			Test(Start(a => a.Role.Gold = 250), delegate
			{
				Type("click MainUIPanel/ShopBtn");
				// The resources shop lists the mines and stores.
				Type("click ShopUIPanel/SourceShopBtn");
				Assert.True(Shows("Name: Crystal Mine\n"));
				Type("click InShopUIPanel/InShopReturnBtn");
				Assert.Equal(UIMain.UI_State.Shop_State, UIMain.instance.curUIState);
				// Too little gold: the guild hall's 500 isn't taken, the box offers cash instead.
				Type("click ShopUIPanel/MilitaryShopBtn");
				Buy(21);
				Drag(Current(), Screen(new Vector3(10f, 0f, -7f)));
				Type("click CreateBuildingUIPanel/CBOKBtn");
				Assert.Equal(UIMain.UI_State.UseCash_State, UIMain.instance.curUIState);
				Type("click UseCashUIPanel/CloseBtn");
				Type("click CreateBuildingUIPanel/CBCancelBtn");
				Assert.Equal(250, Data.Gold);
				Assert.Equal(BuildingManager.BUILDING_STATE.Normal_State, Manager.BuildingState);

				Type("click MainUIPanel/ShopBtn");
				Type("click ShopUIPanel/DefenseShopBtn");
				Buy(9);
				int unique = Manager.mCurBuilding.Building_Unique;
				// The arrow tower comes in by the castle, on a place that is taken: OK does nothing.
				Type("click CreateBuildingUIPanel/CBOKBtn");
				Assert.Equal(BuildingManager.BUILDING_STATE.BuildingDesgin_State, Manager.BuildingState);
				Drag(Current(), Screen(new Vector3(9.5f, 0f, 0.5f)));
				Type("click CreateBuildingUIPanel/CBOKBtn");
				Assert.Equal(50, Data.Gold);
				Assert.Equal(BuildingState.CONSTRUCTION, Build(unique).State);
				Assert.True(Shows("BuildQueueText: 0/1\n") && Shows("Time: 10s\n"));
				Assert.NotNull(Manager.BuildingInfoDict[unique].BuildingTF.Find("scaffold_3(Clone)"));
				// Its OK button is off the screen now: a click typed on it is said and not run.
				TextWriter console = Console.Out;
				StringWriter said = new StringWriter();
				Console.SetOut(said);
				Type("click CreateBuildingUIPanel/CBOKBtn");
				Console.SetOut(console);
				Assert.Contains("CBOKBtn: not on the screen", said.ToString());
				Assert.Empty(Player.Errors);

				Vector3 placed = Manager.BuildingInfoDict[unique].BuildingTF.position;

				StartAgain();
				Assert.Equal(50, Data.Gold);
				Assert.Equal(BuildingState.CONSTRUCTION, Build(unique).State);
				Assert.Equal(placed, Manager.BuildingInfoDict[unique].BuildingTF.position);
			});
		}

		[Fact]
		public void ABuildingDraggedToAFreePlaceMovesThere()
		{
			Test(Start(a => { }), delegate
			{
				Tap(At(2));
				int x = Build(2).PosX;
				// Dropped half on the castle it floats, and nothing moves yet.
				Drag(At(2), Screen(new Vector3(2.5f, 0f, -0.5f)));
				Assert.Equal(x, Build(2).PosX);
				Drag(At(2), Screen(new Vector3(9.5f, 0f, -4.5f)));
				Assert.NotEqual(x, Build(2).PosX);
				Vector3 moved = Manager.BuildingInfoDict[2].BuildingTF.position;

				StartAgain();
				Assert.Equal(moved, Manager.BuildingInfoDict[2].BuildingTF.position);
			});
		}

		[Fact]
		public void AnUpgradeIsPaidAndStarts()
		{
			Test(Start(a => { }), delegate
			{
				// The upgrade button is on its panel, not there before the panel opens.
				Type("click PanelAttrList/UpgradeBtn");
				Assert.Empty(Player.Errors);
				// The gold mine's second level waits for the castle's.
				Tap(At(2));
				Act(PlayerAction.Upgrade);
				Type("click PanelAttrList/UpgradeBtn");
				Assert.True(Shows("Needs castle level 2."));
				Assert.Equal(1000, Data.Crystal);
				Assert.Equal(BuildingState.NORMAL, Build(2).State);
				// The barracks' panel shows the troop its next level trains.
				Tap(At(7));
				Act(PlayerAction.Upgrade);
				Assert.True(Shows("soldier: icon_archer\n"));
				Type("click PanelAttrList/UpgradeBtn");

				Tap(At(1));
				Act(PlayerAction.Upgrade);
				Assert.Equal(UIMain.UI_State.BuildingUpgrade_State, UIMain.instance.curUIState);
				Assert.True(Shows("Name: Upgrade Castle to\n"));
				Type("click PanelAttrList/UpgradeBtn");
				Assert.Equal(500, Data.Gold);
				Assert.Equal(BuildingState.UPGRADING, Build(1).State);
				Assert.True(Shows("BuildQueueText: 0/1\n"));

				StartAgain();
				Assert.Equal(500, Data.Gold);
				Assert.Equal(BuildingState.UPGRADING, Build(1).State);
			});
		}

		[Fact]
		public void ACancelledConstructionGivesHalfItsPriceBack()
		{
			// An arrow tower started just now at world (9.5, 0.5): map corrd 2 * 109 + 1, 2 * 100 + 1.
			Test(Start(a => AddBuilding(a, 9, 219, 201, 0, BuildingState.CONSTRUCTION, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))), delegate
			{
				int unique = 10;
				Tap(At(unique));
				Act(PlayerAction.Cancel);
				// Not sure after all: the box closes and the work goes on.
				Type("click MessageBoxPanel/CancelBtn");
				Assert.Equal(BuildingState.CONSTRUCTION, Build(unique).State);
				Tap(At(unique));
				Act(PlayerAction.Cancel);
				Type("click MessageBoxPanel/YesBtn");
				Assert.Equal(1100, Data.Gold);
				Assert.False(Manager.BuildingInfoDict.ContainsKey(unique));
				Assert.True(Shows("BuildQueueText: 1/1\n"));

				StartAgain();
				Assert.Equal(1100, Data.Gold);
				Assert.False(Data.PlayerBuildInfoDict.ContainsKey(unique));
			});
		}

		[Fact]
		public void FinishNowPaysCashForTheTimeLeft()
		{
			Test(Start(a => a.Cash = 1), delegate
			{
				Tap(At(1));
				Act(PlayerAction.Upgrade);
				Type("click PanelAttrList/UpgradeBtn");
				Tap(At(1));
				Act(PlayerAction.FinishNow);
				Type("click UseCashUIPanel/OKBtn");
				Assert.Equal(0, Data.Cash);
				Assert.Equal(2, Build(1).Level);
				Assert.Equal(BuildingState.NORMAL, Build(1).State);

				// With no cash left the box sends the player to the cash shop.
				Tap(At(3));
				Act(PlayerAction.Upgrade);
				Type("click PanelAttrList/UpgradeBtn");
				Tap(At(3));
				Act(PlayerAction.FinishNow);
				Type("click UseCashUIPanel/GoToShopBtn");
				Assert.Equal(UIMain.UI_State.InShop_State, UIMain.instance.curUIState);

				StartAgain();
				Assert.Equal(0, Data.Cash);
				Assert.Equal(2, Build(1).Level);
			});
		}

		[Fact]
		public void ABuildingCompletesWhenItsTimeHasPassed()
		{
			// A tower whose construction started an hour ago, while the player was away.
			Test(Start(a => AddBuilding(a, 9, 219, 201, 0, BuildingState.CONSTRUCTION, HourAgo())), delegate
			{
				int unique = 10;
				Assert.Equal(1, Build(unique).Level);
				Assert.Equal(BuildingState.NORMAL, Build(unique).State);

				Tap(At(1));
				Act(PlayerAction.Upgrade);
				Type("click PanelAttrList/UpgradeBtn");
				Player.RunFor(61f);
				Assert.Equal(2, Build(1).Level);
				Assert.True(Shows("BuildQueueText: 1/1\n"));

				StartAgain();
				Assert.Equal(1, Build(unique).Level);
				Assert.Equal(2, Build(1).Level);
				Assert.Equal(BuildingState.NORMAL, Build(1).State);
				// Five for the tower, ten for the castle's second level.
				Assert.Equal(15, Data.PlayerExp);
			});
		}

		[Fact]
		public void AWallLeftInConstructionEndsAfterTheLogin()
		{
			// A wall (10 s) started two seconds before the login holds the one builder until it ends.
			Test(Start(a => AddBuilding(a, 12, 219, 201, 0, BuildingState.CONSTRUCTION, DateTime.Now.AddSeconds(-2).ToString("yyyy-MM-dd HH:mm:ss"))), delegate
			{
				int unique = 10;
				Assert.True(Shows("BuildQueueText: 0/1\n"));
				Player.RunFor(10f);
				Assert.Equal(1, Build(unique).Level);
				Assert.Equal(BuildingState.NORMAL, Build(unique).State);
				Assert.Equal(5, Data.PlayerExp);
				Assert.True(Shows("BuildQueueText: 1/1\n"));
				Tap(At(unique));
				Assert.True(Shows("Name: Wall\n"));
				Assert.Empty(Player.Errors);
			});
		}

		[Fact]
		public void MinesAreCollectedIntoTheStores()
		{
			Test(Start(delegate(GameServer.Account a)
			{
				for (int i = 1; i <= 2; i++)
				{
					PtCntUserBuildInfo b = (PtCntUserBuildInfo)a.Role.BuildList[i];
					b.RescStoreNum = i == 1 ? 300 : 4;
					a.Role.BuildList[i] = b;
				}
			}), delegate
			{
				// A full mine is collected with a tap, one with little in it with its action.
				Tap(At(2));
				Assert.Equal(1300, Data.Gold);
				Tap(At(3));
				Act(PlayerAction.CollectCrystal);
				Assert.Equal(1004, Data.Crystal);

				StartAgain();
				Assert.Equal(1300, Data.Gold);
				Assert.Equal(1004, Data.Crystal);
				Assert.Equal(0, Build(2).RescStoreNum);
			});
		}

		[Fact]
		public void ClearedDebrisGoesAndGivesItsReward()
		{
			Test(Start(a => { }), delegate
			{
				Tap(At(9));
				Act(PlayerAction.Remove);
				Assert.Equal(950, Data.Gold);
				Assert.True(Shows("BuildQueueText: 0/1\n"));
				Player.RunFor(11f);
				Assert.True(StartTests.RunUntil(() => Data.Cash == 1000 + GameServer.DEBRIS_CASH));
				Assert.False(Manager.BuildingInfoDict.ContainsKey(9));

				StartAgain();
				Assert.False(Data.PlayerDebrisInfoDict.ContainsKey(9));
				Assert.Equal(1000 + GameServer.DEBRIS_CASH, Data.Cash);
				Assert.Equal(5, Data.PlayerExp);
			});
		}

		[Fact]
		public void ACrystalTowerSwitchesModeAndIsRefilled()
		{
			Test(Start(a => AddBuilding(a, BuildingDefense.CRYSTAL_TOWER_DOWN, 219, 201, 1, BuildingState.NORMAL, HourAgo())), delegate
			{
				int unique = 10;
				Tap(At(unique));
				Act(PlayerAction.ChangeType);
				Assert.Equal(BuildingDefense.CRYSTAL_TOWER_UP, Build(unique).BuildItemID);
				Act(PlayerAction.Resupply);
				Type("click MessageBoxPanel/YesBtn");
				Assert.Equal(900, Data.Crystal);

				StartAgain();
				Assert.Equal(BuildingDefense.CRYSTAL_TOWER_UP, Build(unique).BuildItemID);
				Assert.Equal(100, Build(unique).RescStoreNum);
				Assert.Equal(900, Data.Crystal);
			});
		}

		[Fact]
		public void TheInfoPanelShowsABuildingAndCloses()
		{
			Test(Start(a => { PtCntUserTroopInfo t = (PtCntUserTroopInfo)a.Role.TroopList[0]; t.Num = 10; a.Role.TroopList[0] = t; }), delegate
			{
				Tap(At(2));
				Act(PlayerAction.Info);
				Assert.Equal(UIMain.UI_State.BuildingInfo_State, UIMain.instance.curUIState);
				Assert.True(Shows("Label: Produces gold.\n"));
				Type("click InfoBackPanel/CloseInfoBtn");
				Assert.Equal(UIMain.UI_State.Main_State, UIMain.instance.curUIState);
				// The army camp's info lists its troops.
				Tap(At(6));
				Act(PlayerAction.Info);
				Assert.True(Shows("Num: x10\n"));
			});
		}

		[Fact]
		public void ABuilderIsBoughtWithCash()
		{
			Test(Start(a => { }), delegate
			{
				Type("click MainUIPanel/BuildQueue/BuildQueueAddBtn");
				Type("click UseCashUIPanel/OKBtn");
				Assert.Equal(750, Data.Cash);
				Assert.True(Shows("BuildQueueText: 2/2\n"));

				StartAgain();
				Assert.Equal(2, Data.TotalQueues);
				Assert.Equal(750, Data.Cash);
			});
		}

		[Fact]
		public void TheCameraMovesZoomsAndTurns()
		{
			Test(Start(a => { }), delegate
			{
				Transform pivot = CameraControl.instance.transform, turn = Camera.main.transform.parent;
				Vector3 at = pivot.position;
				Drag(Screen(new Vector3(10f, 0f, -8f)), Screen(new Vector3(5f, 0f, -8f)));
				Player.RunFrames(30);
				Assert.True(pivot.position.x > at.x + 1f);

				float distance = CameraControl.instance.CurCameraDis;
				Type("scroll 0.1");
				Assert.True(CameraControl.instance.CurCameraDis < distance);

				float yaw = turn.eulerAngles.y;
				Type("press MainUIPanel/RotaBtn");
				Player.RunFrames(15);
				Type("release MainUIPanel/RotaBtn");
				Assert.NotEqual(yaw, turn.eulerAngles.y);
			});
		}
	}
}
