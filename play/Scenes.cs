// The scenes of the phone build, as the start registers them with the engine stand-in's player: each
// scene is its root objects with the scripts on them, named as the code finds them. The rest of a scene
// (widgets, prefabs, inspector fields) is the player's blank placeholders, but for what the code finds
// by searching: the shop items, named after their ids, and the children of the objects in Content.
using System.Collections.Generic;
using UnityEngine;
using Btn = GuildUIBthLogicScript.BottonType;

public static class Scenes
{
	public const string Boot = "Boot";
	public const string DebugBoot = "DebugBoot";
	public const string Test = "TestScene";

	// The layer of the UI, which the UI camera alone sees.
	const int UILayer = 8;

	// "Object: children" that the code finds by searching the object's children (a list's items under the list's name; "+" in a name is a space).
	static readonly string[] Content =
	{
		"AccountBind: AccountBindOpen AccountBindPanel",
		"AccountBindOpen: OpenAccountBindBtn",
		"AccountBindPanel: EmailInput PasswordInput",
		"BeAttackBoxPanel: Text Time Title",
		"BuildCancelBoxPanel: Text Title",
		"CommonPanel: 1Bar 2Bar 3Bar LevelPanel",
		"1Bar: Num Sprite SubBar TextLabel",
		"2Bar: Num Sprite SubBar TextLabel",
		"3Bar: Num Sprite SubBar TextLabel",
		"CurraheeChooseItemList: Backgroundspr Level",
		"CurraheeItemList: IconSpr bar count reduce time",
		"CurraheeUIPanel: CurraheeTime+Panel TargetGo TrainSotpedLabel",
		"LoadingPanel: LoadingPanelBG LoadingPanelLabel LoadingSlider",
		"LoginBoxPanel: Text",
		"LoginPanel: 91CenterBtn FindPassword FindPasswordPanel GAME_VERSION LoginPanelBG NetLoginBtn NetLoginPanel OtherAccounts UserLoginPanel bg gamestart name",
		"UserLoginPanel: LoginEmailInput LoginPasswordInput",
		"FindPasswordPanel: FindPasswordEmailInput",
		"NetLoginPanel: NetLoginAccountInput",
		"HelpItem: HelpTitle HelpContent",
		"LandReportItem: Honor Level Name Time",
		"LandReportPane: LandReportPanelPromptText TotalHonornum",
		"TitleInfo: Label",
		"MagicChooseItemList: Backgroundspr Level",
		"MagicWishUIPanel: MagicTime+Panel StopWishLabel",
		"MainUIPanel: BFReportBtn BottomLeft BottomRight BuildQueue CashBar CrystalBar DailyRewardButton EXPBar GoldBar Honour LeftMain_BG Level MapBtn PlayerName ProtectTime RankListBtn RightMain_BG RotaBtn SettingBtn ShopBtn Task TopCenter TopLeft TopRight Vip",
		"MessageBoxPanel: Text Time Title",
		"NewbieGuide: Arrow Collider NewbieGuideOKBtn NewbieGuideText Npc Soilder continue",
		"Soilder: IconSpr Num",
		"NoticePanel: Root/NoticeText frontframe",
		"Plane1_Container: Plane",
		"Plane2_Container: Plane",
		"Plane3_Container: Plane",
		"PanelAttrList: Explain ItemList PanelAttribute PanelInterval PanelPattern PanelTarget Prompt UpgradeBtn UpgradeTimePanel blackLine",
		"PlayerActionList: SourceNum SourceType",
		"PracticeItemList: IconSpr bar count reduce time",
		"ReserachItemList: Background",
		"ReserachMagicItemList: Background",
		"TrainSoilder: SoilderIcon Slider Time",
		"BeastRewardInfo: AttackValue Background BeastName Beast_Icon HPValue Level Quality",
		"RewardBeastInfo: Background Beast_Icon Level Quality",
		"ItemsBtns: AttackNum BeastIcon BeastIconBac BeastInfo/Background BeastLevel HPNum Quality",
		"beastpen_1: rest",
		"beastpen_2: rest",
		"beastpen_3: rest",
		"RankListItem: CArrow CNumber HonorNumber LevelNumber NameText NumBack Number back",
		"RankGuildListItem: FlagBack HonorNumber LevelNumber MemberNumber NameText NumBack Number back",
		"SearchPlayerBtn: SearchPlayerGoldNum",
		"TaskItem: CashNum ExperNum ProgressLabel TakeAwardBtn TaskDesc TaskName TaskProgressBar",
		"MapFileItem: Label",
		"VisitUserPanel: EXPBar HonorNum PlayerEXP PlayerLevel PlayerName ReturnHouseBtn VisitLeftTop",
		"WarOverPanel: MarrowNum Spritebeast WarCrystalNum WarExpenseSoliderList WarGoldNum WarPerfect WarReportFight WarTotalDamage beasRarity beast beastStar1 beastStar2 beastStar3 beastStar4 beastStar5",
		"WorldBtnItem: Label NoOpen PassMapSprite",
		"world1: MapBack stage1_1 stage1_2 stage1_3",
		"stage1_: ButtonStage Copper PassFlagSprite TrophySprite",
		"ShopItemList: Cost CostSprite InfoText Name Own Time",
		"ProtectShopItemList: CD Cost InfoText Name",
		"CashShopItemList: Cost Num",
		"ResourceItemList: Cost Name",
		"building: 0 1 2 3 4",
		"BuildingLotList: ok wrong object_tool_arrow",
		"BuildingSlider: Slider Time",
		"UpgradeBtn: Icon Num",
		"SoldierItem: Level soldier",
		"SoldierInfoItem: Level Num soldier",
	};

	static readonly Dictionary<BUILDING_TYPE, System.Type> BuildingScripts = new Dictionary<BUILDING_TYPE, System.Type>
	{
		{ BUILDING_TYPE.Source, typeof(BuildingProduce) }, { BUILDING_TYPE.Defense, typeof(BuildingDefense) },
		{ BUILDING_TYPE.Military, typeof(BuidingMilitary) }, { BUILDING_TYPE.Wall, typeof(BuildingWall) },
		{ BUILDING_TYPE.Debris, typeof(BuildingDebris) }, { BUILDING_TYPE.Guild, typeof(BuildingGuild) },
		{ BUILDING_TYPE.Beast, typeof(BuildingBeast) },
	};

	public static void Register()
	{
		// A start after another in the same process (as the tests do) begins without the last one's link.
		if (NetControl.netbase != null)
			NetControl.netbase.ReNetbase();
		Player.RegisterScene(Boot, delegate
		{
			Add("StartLoad", null).AddComponent<StartLoad>();
			Add("TextureInit", null).AddComponent<TextureInit>();
		});
		// The debug boot scene has no StartLoad: once TextureInit (which the game's data needs) is awake,
		// the game's data and tables load as StartLoad loads them, before a button loads TestScene.
		Player.RegisterScene(DebugBoot, delegate
		{
			Add("TextureInit", null).AddComponent<TextureInit>();
			Add("NextScene", null).AddComponent<NextScene>().StartCoroutine(LoadTables());
		});
		Player.RegisterScene(Test, BuildTestScene);
		foreach (string line in Content)
		{
			string[] parts = line.Split(':');
			Player.Content[parts[0]] = parts[1].Trim().Replace(' ', ',').Replace('+', ' ').Split(',');
		}
		// Set by the code when a beast pen is chosen.
		Player.Unset.Add("SummonedBeastManager.CurBuildingBeast");
		Player.Unset.Add("SummonedBeastManager.mMonster");
		Player.Unset.Add("BuildingBeast.mBeastManager");
		Player.Unset.Add("BuildingBeast.mMonster");
		Player.Unset.Add("BuildingDefense.mCurrentAttackBhv");
	}

	static System.Collections.IEnumerator LoadTables()
	{
		yield return null;
		GameData.instance.Init();
		typeof(StartLoad).GetMethod("LoadConfig", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(new StartLoad(), null);
	}

	static void BuildTestScene()
	{
		// Started in this order: the buildings before GameMain, whose villagers look for the castle.
		// The scene's seven building titles each show their own label; more are copied from TitleInfo.
		SceneReference titles = Add("BuildingContainer", null).AddComponent<SceneReference>();
		for (int i = 0; i < 7; i++)
		{
			Transform title = Add("TitleInfo" + i, titles.transform).transform;
			titles.TitleInfoList.Add(title);
			titles.TitleInfoLableList.Add(title.Find("Label").gameObject.AddComponent<UILabel>());
		}
		Add("BuildingManager", null).AddComponent<BuildingManager>();
		GameObject logic = Add("GameLogic", null);
		logic.AddComponent<GameMain>();
		logic.AddComponent<LoadingManager>();
		logic.AddComponent<NetControl>();
		logic.AddComponent<GameTimeManager>();
		logic.AddComponent<TaskManager>();
		logic.AddComponent<GameInputManager>();
		Add("SceneLogic", null).AddComponent<SceneMain>();
		Add("MusicManager", null).AddComponent<MusicManager>();
		Add("VisitManager", null).AddComponent<VisitManager>();
		Add("Net_Control", null).AddComponent<LocalStorageManager>();
		Add("TextManager", null).AddComponent<TextManager>();
		Add("IOSMsg", null).AddComponent<IOSMsgScript>();
		Add("IOS91Msg", null).AddComponent<IOS91MsgScript>();

		// The building prefabs carry the script of their class (debris: GameObject/mapobject/debris), and
		// the ground that rays find buildings' places on is layer 9.
		foreach (BuildingConfig.BuildingInfo b in BuildingConfig.BuildingInfoDict.Values)
			if (BuildingScripts.ContainsKey(b.BuildingClass))
				Player.Scripts[b.BuildingClass == BUILDING_TYPE.Debris ? "debris" : b.Model] = new System.Type[] { BuildingScripts[b.BuildingClass] };
		GameObject ground = Add("Ground", null);
		ground.layer = 9;
		BoxCollider land = ground.AddComponent<BoxCollider>();
		land.center = new Vector3(0f, -0.5f, 0f);
		land.size = new Vector3(200f, 1f, 200f);

		// The camera rig: CameraControl on the pivot, the main camera under the parent that turns it.
		GameObject rig = Add("CameraControl", null);
		rig.AddComponent<CameraControl>();
		Camera main = Add("Main Camera", Add("CameraRotation", rig.transform).transform).AddComponent<Camera>();
		main.tag = "MainCamera";
		main.cullingMask = ~(1 << UILayer);

		// The UI: the root, and under it an orthographic camera over the UI layer that sees a unit as a pixel
		// of the 768 high layout (so what the code makes and moves under the UI keeps a scale of one), with
		// UIContainer and the panels under the camera.
		GameObject uiRoot = Add("UI Root", null);
		uiRoot.layer = UILayer;
		Camera ui = Add("UICamera", uiRoot.transform).AddComponent<Camera>();
		ui.orthographic = true;
		ui.orthographicSize = 384f;
		ui.depth = 1f;
		// Its rays start in front of the layout, so that a widget moved towards the camera (a lower z) is hit before one behind it.
		ui.nearClipPlane = -10f;
		ui.cullingMask = 1 << UILayer;
		GameObject container = Add("UIContainer", ui.transform);
		container.AddComponent<UIMain>();
		container.AddComponent<UILogic>();
		UIReference r = container.AddComponent<UIReference>();
		// The scroll lists' camera: a viewport camera over the UI layer, on the screen between the open list's TopLeft and
		// BottomRight (the whole screen), which a drag moves; it is off until a list opens.
		Camera scroll = (r.ScrollUICamera = Add("ScrollUICamera", r.transform).transform).gameObject.AddComponent<Camera>();
		scroll.orthographic = true;
		scroll.depth = 2f;
		scroll.nearClipPlane = ui.nearClipPlane;
		scroll.cullingMask = ui.cullingMask;
		UIViewport view = scroll.gameObject.AddComponent<UIViewport>();
		view.sourceCamera = ui;
		view.fullSize = ui.orthographicSize;
		// Each list's corners (TopLeft, BottomRight), where SetLeftAndRigth finds them, are the screen's: the shop's pages,
		// the stages (whose panel the UI stretches from the 1024 wide layout to the screen's width), the map files, the land
		// report, the help and the tasks (the reports and the mail: FightUI).
		Corners(r.ScrollUIPanel = Add("ScrollUIPanel", r.transform).transform);
		Corners(r.StageScrollUIPanel = Add("StageScrollUIPanel", r.transform).transform, 512f);
		Corners((r.MapScorllUIPanel = Add("MapScorllUIPanel", r.transform)).transform);
		Corners((r.LandReportScorllUIPanel = Add("LandReportScorllUIPanel", r.transform)).transform);
		Corners(r.HelpScorllUIPanel = Add("HelpScorllUIPanel", r.transform).transform);
		Corners((r.TaskInfoScorllUIPanel = Add("TaskInfoScorllUIPanel", r.transform)).transform);
		r.ScrollUICamera.gameObject.active = false;
		// The shop items, named after the ids of the buildings (the guide finds building id at [id - 2]),
		// shields, diamond packs and resource packs.
		r.ShopItemList = Items(r.transform, "ShopItemList", 2, 47);
		// The shop's pages, and the prompts' labels, wait off the screen while nothing shows them.
		(r.ShopItemListContainer = Add("ShopItemListContainer", r.transform).transform).localPosition = new Vector3(2500f, 0f, 0f);
		(r.InteractiveTextList = Add("InteractiveTextList", r.transform)).transform.localPosition = new Vector3(2500f, 0f, 0f);
		r.ProtectShopItemList = Items(r.transform, "ProtectShopItemList", 1, 3);
		r.CashShopItemList = Items(r.transform, "CashShopItemList", 1001, 5);
		r.ResourceItemList = Items(r.transform, "ResourceItemList", 2001, 6);
		Add("LoadingShade Panel", ui.transform).AddComponent<LoadingShadeScript>();
		Add("GuildUIPanel", ui.transform).AddComponent<GuildManager>();
		Add("SummonedBeastPanel", ui.transform).AddComponent<SummonedBeastManager>();
		Add("RankListPanel", ui.transform).AddComponent<RankListManager>();
		Add("ChatManager", ui.transform).AddComponent<ChatManager>();
		Add("DailyRewardPanel", ui.transform).AddComponent<DailyRewardManager>();
		Add("BloodPanel", ui.transform);
		Add("AttactTargetInput", ui.transform).AddComponent<UIInput>();
		SocialUI(r, ui.transform);
		LoginUI(r);
		MiscUI(r, ui.transform);
		FightUI(r, ui.transform);
		BuildUI(r, rig);
		TroopUI(r);
		BeastUI(ui.transform);
	}

	// The buttons, inputs and item prefabs of mail, chat and the rank lists, where the code finds them.
	static void SocialUI(UIReference r, Transform ui)
	{
		// Mail: the report button with the unread count, the report panel's mail tab and buttons, the mail items.
		r.MainBottomLeft = Add("MainBottomLeft", r.transform).AddComponent<UIAnchor>();
		On<BFReportBtnScript>(r.MainBottomLeft.transform, "BottomLeft Panel/BFReportBtn");
		r.BattleReportPanel = Add("BattleReportPanel", r.transform);
		On<BattleReportPanelMailTab>(r.BattleReportPanel.transform, "MailTab");
		On<BattleReportPanelClearMailBtn>(r.BattleReportPanel.transform, "MailView/ClearMailBtn");
		On<BattleReportPanelCloseBtn>(r.BattleReportPanel.transform, "CloseBtn");
		// A mail row is as high as its background, which the code spaces the rows by, and is tapped anywhere on it.
		r.MailItem = Template("MailItem", r.transform, "MailType", "Title", "Content", "Time", "background", "bg");
		r.MailItem.AddComponent<MailBGBtn>();
		Row(r.MailItem);
		r.MailItem.transform.Find("background").localScale = r.MailItem.transform.Find("bg").localScale = new Vector3(1f, 110f, 1f);
		RowButton<MailDeleteBtn>(r.MailItem.transform, "DeleteBtn", 300f);

		// Chat: its buttons call ChatBtnControl, on an object of its own, by name; the input shows in Inputmsg.
		r.MainUIPanel = WithContent("MainUIPanel", r.transform);
		ChatManager chat = ui.Find("ChatManager").GetComponent<ChatManager>();
		chat.MainUIPanel = r.MainUIPanel;
		GameObject control = Add("ChatBtnControl", chat.transform);
		control.AddComponent<ChatBtnControl>();
		chat.ChatPanl = Add("ChatPanl", chat.transform);
		Transform panel = chat.ChatPanl.transform;
		chat.ChatOpenBtn = Message(chat.transform, "ChatOpenBtn", control, "OpenChatPanl");
		chat.ChatOpenPanelBtn = Message(chat.transform, "ChatOpenPanelBtn", control, "OpenChatPanl");
		chat.OpenBtnLabel = Add("OpenBtnLabel", chat.ChatOpenPanelBtn.transform).AddComponent<UILabel>();
		chat.WorldPanel = Add("WorldPanel", panel);
		chat.WorldOutputmsg = Add("WorldOutputmsg", chat.WorldPanel.transform).AddComponent<UILabel>();
		chat.AlliancPanel = Add("AlliancPanel", panel);
		chat.AllianceOutputmsg = Add("AllianceOutputmsg", chat.AlliancPanel.transform).AddComponent<UILabel>();
		Message(panel, "SendmsgBtn", control, "SendMessage");
		chat.CloseChatPanlBtn = On<CloseChatPanlBtn>(panel, "CloseChatPanlBtn").gameObject;
		chat.SendInWorldChannelBtn = Message(panel, "SendInWorldChannelBtn", control, "SendInWorldChannel");
		chat.SendInAllianceChannelBtn = Message(panel, "SendInAllianceChannelBtn", control, "SendInAllianceChannel");
		Message(panel, "ChatChannle/WorldChannelBtn", control, "ChangeToWorldChannel");
		Message(panel, "ChatChannle/AllianceChannelBtn", control, "ChangeToAllianceChannel");
		chat.InputFeild = Add("InputFeild", panel);
		UIInput input = chat.InputFeild.AddComponent<UIInput>();
		chat.Inputmsg = input.label = Add("Inputmsg", chat.InputFeild.transform).AddComponent<UILabel>();
		// Closed, as CloseChatPanl leaves it: the panel on, what is on it off.
		foreach (Transform child in panel)
			child.gameObject.SetActiveRecursively(false);

		// Rank lists: the main screen's button, the panel's tabs and close button, the player and guild rows.
		RankListManager rank = ui.Find("RankListPanel").GetComponent<RankListManager>();
		r.RankListPanel = rank.transform;
		Message(r.MainUIPanel.transform, "RankListBtn", r.gameObject, "OpenRankList");
		rank.PlayerRankBtn = RankButton(rank, rank.transform, "PlayerRankButton", OnRankListBtnScript.BtnState.PlayerRankBtn).transform;
		rank.GuildRankBtn = RankButton(rank, rank.transform, "GuildRankButton", OnRankListBtnScript.BtnState.GuildRankBtn).transform;
		rank.CloesBtn = RankButton(rank, rank.transform, "BackPanel/CloseBtn", OnRankListBtnScript.BtnState.RankCloseBtn).transform;
		r.iPlayerRankListPanel = Add("iPlayerRankListPanel", rank.transform).transform;
		r.iGuildRankListPanel = Add("iGuildRankListPanel", rank.transform).transform;
		Closed(rank.gameObject);
		GameObject playerRow = Template("RankListItem", r.transform);
		playerRow.AddComponent<RankListItemButton>();
		r.RankListItem = playerRow;
		GameObject guildRow = Template("RankGuildListItem", r.transform);
		RankButton(rank, guildRow.transform, "", OnRankListBtnScript.BtnState.GuildItemClick);
		r.RankGuildListItem = guildRow;
		r.LookGuildBtnPanel = Add("LookGuildBtnPanel", r.transform).transform;
		On<CheckLookBtn>(r.LookGuildBtnPanel, "CheckLookBtn");
		Closed(r.LookGuildBtnPanel.gameObject);
		GuildUI(ui.Find("GuildUIPanel").GetComponent<GuildManager>());
	}

	// The guild screen: tabs, the panels' buttons and inputs, the items copied for guilds, members
	// and applicants (named by their index, which the buttons read), the upgrade panel and the
	// stronghold map (strongholds and troops named by their ids).
	static void GuildUI(GuildManager guild)
	{
		Transform g = guild.GuildUIPanel = guild.transform;
		guild.CloseBtn = GuildButton(g, "CloseBtn", Btn.CloseBtn).transform;
		guild.TabCreatModifyBtn = GuildButton(g, "TabBtns/CreatModifyTab", Btn.CreatModifyTab);
		guild.TabInfoBtn = GuildButton(g, "TabBtns/InfoTab", Btn.InfoTab);
		guild.TabMemberBtn = GuildButton(g, "TabBtns/MemberTab", Btn.MemberTab);
		guild.TabSearchGuildBtn = GuildButton(g, "TabBtns/SearchGuildTab", Btn.SearchGuildTab);
		guild.TabApplyJoinGuildBtn = GuildButton(g, "TabBtns/ApplyJoinTab", Btn.ApplyJoinTab);
		guild.TabGuidPostBtn = GuildButton(g, "TabBtns/GuidPostTab", Btn.GuidPostTab);

		Transform create = (guild.CreateModifyGuildPanel = Add("CreateModifyGuildPanel", g)).transform;
		guild.CreatBtn = GuildButton(create, "CreatBtn", Btn.CreatModifyBtn);
		guild.ModifyBtn = GuildButton(create, "ModifyBtn", Btn.CreatModifyBtn);
		GuildButton(create, "CheckBox1", Btn.CheckBox1);
		GuildButton(create, "CheckBox2", Btn.CheckBox2);
		GuildButton(create, "CheckBox3", Btn.CheckBox3);
		GuildButton(create, "NextFlagBtn", Btn.NextFlagBtn);
		GuildButton(create, "PreFlagBtn", Btn.PreFlagBtn);
		UIInput name = TextInput(create, "NameInput");
		guild.M_GuildNameInput = name.gameObject;
		guild.M_GuildNameBox = name.gameObject.AddComponent<BoxCollider>();
		guild.C_GuildName = name.label;
		guild.C_HonerLimit = TextInput(create, "HonerInput").label;

		Transform info = (guild.GuildInfoPanel = Add("GuildInfoPanel", g)).transform;
		guild.I_Btn1 = GuildButton(info, "ModifyBtn", Btn.ModifyBtn);
		guild.I_Btn2 = GuildButton(info, "DisBandBtn", Btn.DisBandBtn);
		guild.I_Btn3 = GuildButton(info, "JoinLeaveBtn", Btn.JoinLeaveBtn);
		guild.I_Btn3Label = Add("Label", guild.I_Btn3.transform).AddComponent<UILabel>();

		Transform search = (guild.SearchGuildPanel = Add("SearchGuildPanel", g)).transform;
		guild.S_GuildName = TextInput(search, "NameInput").label;
		GuildButton(search, "SearchBtn", Btn.SearchBtn);
		guild.SearchGuildDraggPanel = Add("DraggPanel", search).transform;
		guild.GuildItemObj = GuildButton(WithContent("GuildItem", search, "GuildName", "MemberNum", "HonerNum", "Flag").transform, "", Btn.GuildItem);

		GameObject buttons = guild.ItemsBtns = Add("ItemsBtns", g);
		guild.LookGuildBtn = GuildButton(buttons.transform, "LookGuildBtn", Btn.LookGuildBtn).transform;
		guild.LookMemberBtn = GuildButton(buttons.transform, "LookMemberBtn", Btn.LookMemberBtn).transform;
		guild.KickOffBtn = GuildButton(buttons.transform, "KickOffBtn", Btn.KickOffBtn).transform;
		GuildButton(buttons.transform, "MemberPopView/KickOffBtn", Btn.KickOffBtn);
		GuildButton(buttons.transform, "MemberPopView/GiveLeaderBtn", Btn.GiveLeaderBtn);
		GuildButton(buttons.transform, "MemberPopView/LookMemberBtn", Btn.LookMemberBtn);
		string[] member = { "MemberName", "RankNum", "MemberLevel", "HonerNum", "ContributeNum", "Background" };
		Transform members = (guild.GuildMemberPanel = Add("GuildMemberPanel", g)).transform;
		guild.GuildMemberDraggPanel = Add("DraggPanel", members).AddComponent<UIDraggablePanel>().transform;
		guild.MemberItemObj = GuildButton(WithContent("MemberItem", members, member).transform, "", Btn.MemberItem).transform;
		Transform applies = (guild.ApplyJoinPanel = Add("ApplyJoinPanel", g)).transform;
		guild.ApplyJoinDraggPanel = Add("DraggPanel", applies).transform;
		Transform apply = GuildButton(WithContent("ApplyItem", applies, member).transform, "", Btn.ApplyJoinItem).transform;
		GuildButton(apply, "Btns/AcceptBtn", Btn.AcceptApplyJoin);
		GuildButton(apply, "Btns/RefuseBtn", Btn.RefuseApplyJoin);
		guild.ApplyJoinItemObj = apply;
		Transform post = (guild.GuildPostPanel = Add("GuildPostPanel", g)).transform;
		TextInput(post, "PostInput");
		GuildButton(post, "PostBtn", Btn.PostBtn);

		// The upgrade and war panels are beside the guild screen, which the code parks while they show.
		Transform upgrade = guild.GuildUpgradePanel = Add("GuildUpgradePanel", g.parent).transform;
		GuildButton(upgrade, "ContributeGoldBtn", Btn.ContributeGoldBtn);
		GuildButton(upgrade, "ContrubuteCrystalBtn", Btn.ContrubuteCrystalBtn);
		GuildButton(upgrade, "CloseBtn", Btn.CloseUpgradeBtn);

		Transform war = guild.GuildWarPanel = Add("GuildWarPanel", g.parent).transform;
		GuildButton(war, "CloseBtn", Btn.CloseWar);
		GuildButton(war, "MapBackBtn", Btn.MapBackBtn);
		guild.VieSpointBtn = GuildButton(war, "VieSpointBtn", Btn.VieSpointBtn);
		guild.WSpointList = new List<GameObject>();
		guild.WSpointSelectList = new List<GameObject>();
		for (int id = 0; id <= GuildSpointInfoConfig.Dict.Count; id++)
		{
			guild.WSpointList.Add(GuildButton(war, "Map/" + id, Btn.SpointClick));
			guild.WSpointSelectList.Add(war.Find("Map/" + id + "/Select").gameObject);
		}
		Transform troops = guild.WDonateSoldierPanle = Add("DonateSoldierPanel", war).transform;
		guild.WSoldierSpr = new List<UIGrayscale2>();
		guild.WSoldierBackSpr = new List<UISprite>();
		guild.WSoldierCountLab = new List<UILabel>();
		for (int id = 0; id <= TroopDescribeConfig.TroopBattleInfoDict.Count; id++)
		{
			Transform troop = GuildButton(troops, id.ToString(), Btn.ContributeOneSoldier).transform;
			guild.WSoldierSpr.Add(troop.gameObject.AddComponent<UIGrayscale2>());
			guild.WSoldierBackSpr.Add(Add("Back", troop).AddComponent<UISprite>());
			guild.WSoldierCountLab.Add(Add("Count", troop).AddComponent<UILabel>());
		}
		// The labels and sprites of the create (C_), info (I_), upgrade (U) and war (W) panels are on them.
		PrefixedOnPanels(guild, new Dictionary<string, Transform> { { "C_", create }, { "I_", info }, { "U", upgrade }, { "W", war } });
		// The upgrade and war panels start off the screen, where their close leaves them.
		upgrade.localPosition = war.localPosition = new Vector3(2500f, 0f, 0f);
	}

	static GameObject GuildButton(Transform parent, string path, Btn type)
	{
		GuildUIBthLogicScript button = On<GuildUIBthLogicScript>(parent, path);
		button.BtnType = type;
		return button.gameObject;
	}

	// The login panel and its sub-panels, account binding, the settings panel and the message box, with their buttons.
	static void LoginUI(UIReference r)
	{
		GameObject main = r.gameObject;
		Transform login = r.LoginPanel = WithContent("LoginPanel", r.transform).transform;
		On<LoginStartGameBtn>(login, "gamestart");
		On<OtherAccountsBtn>(login, "OtherAccounts");
		On<FindPasswordBtn>(login, "FindPassword");
		On<NetLoginBtn>(login, "NetLoginBtn");
		Message(login, "UserLoginPanel/OKBtn", main, "UserLoginBtnFunc");
		On<LocalLoginBtn>(login, "UserLoginPanel/LocalLoginBtn");
		Message(login, "UserLoginPanel/CloseBtn", main, "UserLoginPanelCloseBtnFunc");
		r.UserLoginPanelAnim = Closes(login.Find("UserLoginPanel"), AnimationEvent.PanelType.OtherAcount);
		On<FindPasswordOKBtn>(login, "FindPasswordPanel/OKBtn");
		On<FindPasswordPanelCloseBtn>(login, "FindPasswordPanel/CloseBtn");
		r.FindPasswordPanelAnim = Closes(login.Find("FindPasswordPanel"), AnimationEvent.PanelType.FindPassword);
		On<NetLoginOKBtn>(login, "NetLoginPanel/OKBtn");
		On<NetLoginPanelCloseBtn>(login, "NetLoginPanel/CloseBtn");

		r.AccountBind = WithContent("AccountBind", r.transform).transform;
		On<OpenAccountBindBtn>(r.AccountBind, "AccountBindOpen/OpenAccountBindBtn");
		On<AccountBindOKBtn>(r.AccountBind, "AccountBindPanel/OKBtn");
		On<AccountBindPanelCloseBtn>(r.AccountBind, "AccountBindPanel/CloseBtn");
		Closed(Closes(r.AccountBind.Find("AccountBindPanel"), AnimationEvent.PanelType.AcountBind).gameObject);

		// Settings, opened from the main screen: music, sound, language, help, contact us and log out.
		Message(r.MainUIPanel.transform, "SettingBtn", main, "SettingBtnFunc");
		Transform set = r.SystemSetPanel = Add("SystemSetPanel", r.transform).transform;
		set.localPosition = new Vector3(2500f, 0f, 0f);
		Closes(set, AnimationEvent.PanelType.SystemSetting);
		Message(set, "CloseBtn", main, "SystemSetPanelCloseBtnFunc");
		r.MusicOpenSelect = On<MusicOpenBtn>(set, "MusicOpenBtn").transform.Find("Select");
		r.MusicCloseSelect = On<MusicCloseBtn>(set, "MusicCloseBtn").transform.Find("Select");
		r.SoundOpenSelect = Message(set, "SoundOpenBtn", main, "SoundOpenBtnFunc").transform.Find("Select");
		r.SoundCloseSelect = Message(set, "SoundCloseBtn", main, "SoundCloseBtnFunc").transform.Find("Select");
		r.SystemSetPanel_Language = set.Find("Language");
		r.ChinaOpenSelect = On<ChinaBtn>(set, "Language/ChinaBtn").transform.Find("Select");
		r.EnglishOpenSelect = On<EnglishBtn>(set, "Language/EnglishBtn").transform.Find("Select");
		// The on/off marks are sprites.
		foreach (Transform mark in new Transform[] { r.MusicOpenSelect, r.MusicCloseSelect, r.SoundOpenSelect, r.SoundCloseSelect, r.ChinaOpenSelect, r.EnglishOpenSelect })
			mark.gameObject.AddComponent<UISprite>().spriteName = "select";
		On<HelpBtnScript>(set, "HelpBtn").HelpKind = HelpBtnScript.HelpType.Normal;
		On<HelpBtnScript>(r.MainUIPanel.transform, "Vip").HelpKind = HelpBtnScript.HelpType.Vip;
		On<ContactUsBtn>(set, "ContactUsBtn");
		On<LogoutBtn>(set, "LogoutBtn");
		// The back panel of help and the info panels, with their close button.
		r.InfoBackPanel = Add("InfoBackPanel", r.transform);
		On<CloseInfoBtn>(r.InfoBackPanel.transform, "CloseInfoBtn");
		Closed(r.InfoBackPanel);
		// The land report's prompt is on it, which moves off the screen when it closes.
		r.LandReportPane = WithContent("LandReportPane", r.transform);
		r.LandReportPanelPromptText = r.LandReportPane.transform.Find("LandReportPanelPromptText").gameObject;

		// The message box: its yes buttons run the opener's OK callback, the others its close callback.
		Transform box = (r.MessageBoxPanel = WithContent("MessageBoxPanel", r.transform)).transform;
		On<MessageBoxYesBtnScript>(box, "YesBtn");
		On<MessageBoxYesBtnScript>(box, "CenterYesBtn");
		On<MessageBoxNoBtnScript>(box, "CancelBtn");
		On<MessageBoxNoBtnScript>(box, "CloseBtn");
	}

	// The buttons of the tasks, the cash and resource packs, shields, renaming, the daily reward, the
	// consume panel, the 91 centre and the map editor, and the item prefabs of the tasks and map files.
	static void MiscUI(UIReference r, Transform ui)
	{
		GameObject main = r.gameObject;
		On<OpenTaskScript>(r.MainUIPanel.transform, "Task");
		GameObject task = Template("TaskItem", r.transform);
		On<TaskTakeAwardBtnScript>(task.transform, "TakeAwardBtn");
		r.TaskItem = task;

		// The shop: the main screen's button, the cash shop's packs and the shields' button.
		Message(r.MainUIPanel.transform, "ShopBtn", main, "ShopBtnFunc");
		foreach (GameObject item in r.CashShopItemList)
			item.AddComponent<BuyDiamondBtnScript>();
		foreach (GameObject item in r.ResourceItemList)
			item.AddComponent<ShopItemLogic>();
		On<ProtectTimeAddBtn>(r.MainUIPanel.transform, "ProtectTime");
		// The box that asks to pay cash: OK pays, the close button doesn't, the shop button goes to the cash shop; it starts closed.
		Transform pay = r.UseCashUIPanel = Add("UseCashUIPanel", r.transform).transform;
		r.UseCashTitle = Add("UseCashTitle", pay).AddComponent<UILabel>();
		r.UseCashContext = Add("UseCashContext", pay).AddComponent<UILabel>();
		r.UseCashNeedCash = Add("UseCashNeedCash", pay).AddComponent<UILabel>();
		r.UseCashGoToShop = Add("UseCashGoToShop", pay).AddComponent<UILabel>();
		r.UseCashSprite = Add("UseCashSprite", pay).transform;
		Message(pay, "OKBtn", main, "UseCashBtnFunc");
		Message(pay, "CloseBtn", main, "UseCashCloseBtnFunc");
		On<GoToCashShopBtnScript>(pay, "GoToShopBtn");
		pay.localPosition = new Vector3(2500f, 0f, 0f);
		// The resources' rollers and the close button of the consume panel are on it, which the code moves off the screen.
		r.ConsumeUIPanel = Add("ConsumeUIPanel", r.transform);
		foreach (string name in new string[] { "ConsumeGoldRoller", "ConsumeCrystalRoller", "ConsumeCashRoller", "ConsumeMarrowRoller" })
			typeof(UIReference).GetField(name).SetValue(r, Add(name, r.ConsumeUIPanel.transform).AddComponent<UIRollerNumber>());
		(r.ConsumeCloseBtn = Add("ConsumeCloseBtn", r.ConsumeUIPanel.transform)).AddComponent<ConsumeCloseBtnScript>();

		// Renaming: in the guide's panel, or for cash in the box that tapping the player's name opens.
		r.ChangeNamePanel = Add("ChangeNamePanel", r.transform).transform;
		r.ChangeNameInput = TextInput(r.ChangeNamePanel, "NameInput");
		On<ChangeNameOKBtn>(r.ChangeNamePanel, "OKBtn");
		Closed(r.ChangeNamePanel.gameObject);
		Transform box = r.ChangeNameUseCashUI = Add("ChangeNameUseCashUI", r.transform).transform;
		Closes(box, AnimationEvent.PanelType.ChangenameUseCash);
		RenameButton(r.MainUIPanel.transform, "PlayerName", ChangeNameUseCashBtnScript.BtnType.Open);
		// The main screen's labels, marks and rollers are on its corner groups, which battles hide (on the main screen, which the
		// code moves off the screen to hide it): the player's on the top left, the builders' and the shield's on the top centre,
		// the resources' on the top right but the cash on its bar, the finished tasks' on the bottom right.
		Transform corners = r.MainUIPanel.transform;
		OnPanel(r, (r.MainTopLeft = Add("MainTopLeft", corners).AddComponent<UIAnchor>()).transform, "PlayerName", "PlayerLevel", "PlayerEXP", "PlayerVipLevel", "MainHonourText");
		OnPanel(r, (r.MainTopCenter = Add("MainTopCenter", corners)).transform, "BuildQueueText", "ProtectTimeText");
		OnPanel(r, (r.MainTopRight = Add("MainTopRight", corners).AddComponent<UIAnchor>()).transform, "MaxGoldNum", "MaxCrystalNum", "MaxMarrowNum", "CrystalRollNum", "GoldRollNum", "MarrowRoolNum");
		OnPanel(r, r.MainTopRightCashBar = Add("MainTopRightCashBar", corners).transform, "CashRollNum");
		OnPanel(r, (r.MainBottomRight = Add("MainBottomRight", corners).AddComponent<UIAnchor>()).transform, "TaskFinishLabel", "TaskFinishSprite");
		RenameButton(box, "CloseBtn", ChangeNameUseCashBtnScript.BtnType.Close);
		RenameButton(box, "OKBtn", ChangeNameUseCashBtnScript.BtnType.ChangeName).Name = TextInput(box, "NameInput").label;
		Closed(box.gameObject);

		// The guide's panel (a prefab) takes taps anywhere on its collider and has an OK button.
		Player.Scripts["Collider"] = new System.Type[] { typeof(NewbieGuideColliderBtn) };
		Player.Scripts["NewbieGuideOKBtn"] = new System.Type[] { typeof(NewbieGuideOKBtn) };

		// The castle's notice (a prefab): each copy gets its list's corners, the close button and the "disappear" clip that closes it.
		// A drag scrolls it as the scroll camera moves; the camera its Root names for the drag (ShopListShow/Camera) is off.
		Add("Camera", (r.ShopListShow = Add("ShopListShow", r.transform)).transform).active = false;
		Player.Setup["NoticePanel"] = delegate(GameObject notice)
		{
			Corners(notice.transform.Find("frontframe"));
			Message(notice.transform, "CloseBtn", main, "CloseNoticePanelBtnFunc");
			Closes(notice.transform, AnimationEvent.PanelType.NoticPanel);
		};

		// The daily reward: the main screen's button opens the panel of cards, a card turns when its button is clicked.
		Message(r.MainUIPanel.transform, "DailyRewardButton", main, "OpenDailyRewardPanel");
		Transform daily = ui.Find("DailyRewardPanel");
		for (int i = 1; i <= 3; i++)
		{
			Transform card = daily.Find("Card" + i);
			Animation turn = Closes(card, AnimationEvent.PanelType.RewardCard);
			turn.clip = turn.GetClip("disappear");
			On<DailyReWardBtnScript>(card, "Button");
		}

		On<RenbeNorCenterBtnScript>(r.LoginPanel, "91CenterBtn");
		On<NetLoginEditorBtn>(r.LoginPanel, "NetLoginPanel/EditorBtn");
		Player.Scripts["MapFileItem"] = new System.Type[] { typeof(SelectMapFilePopupList) };
	}

	// The base: the action bar of a selected building (a button per action, named after it, in
	// PlayerAction order), the shop's building pages and their return button, a new building's OK and
	// cancel, the upgrade panel's button, the build cancel box, the builder queue's button, the camera's
	// rotate button (held down it turns the camera).
	static void BuildUI(UIReference r, GameObject rig)
	{
		GameObject main = r.gameObject;
		// The action bar's buttons wait off the screen, where the code puts them back, until they show at PlayerActionPosi.
		Transform bar = r.PlayerActionPanel = Add("PlayerActionPanel", r.transform).transform;
		for (int i = 0; i <= (int)PlayerAction.Notify; i++)
			r.PlayerActionList.Add(On<PlayerActionBtnScript>(WithContent(((PlayerAction)i).ToString(), bar, "SourceNum", "SourceType").transform, "").transform);
		// The upgrade's price and the finish's cash are on their buttons, named after their fields.
		r.PA1_SourceType = Add("PA1_SourceType", bar.Find("Upgrade")).AddComponent<UISprite>();
		r.PA1_SourceNum = Add("PA1_SourceNum", bar.Find("Upgrade")).AddComponent<UILabel>();
		r.PA3_SourceNum = Add("PA3_SourceNum", bar.Find("FinishNow")).AddComponent<UILabel>();
		bar.localPosition = new Vector3(2500f, 0f, 0f);

		Transform shop = (r.ShopUIPanel = Add("ShopUIPanel", r.transform)).transform;
		r.SourceShopBtn = Message(shop, "SourceShopBtn", main, "SourceShopBtnFunc").transform;
		r.CashShopBtn = On<CashShopBtnScript>(shop, "CashShopBtn").transform;
		r.DefenseShopBtn = On<DefenseShopBtnScript>(shop, "DefenseShopBtn").transform;
		r.MilitaryShopBtn = On<MilitaryShopBtnScript>(shop, "MilitaryShopBtn").transform;
		r.DecorateShopBtn = On<DecorateShopBtnScript>(shop, "DecorateShopBtn").transform;
		r.InShopUIPanel = Add("InShopUIPanel", r.transform);
		r.InShopReturnBtn = On<InShopReturnBtnScript>(r.InShopUIPanel.transform, "InShopReturnBtn").gameObject;
		Transform create = r.CreateBuildingUIPanel = Add("CreateBuildingUIPanel", r.transform).transform;
		r.CBOKBtn = On<CBOKBtnScript>(create, "CBOKBtn").transform;
		r.CBOKBtnSprite = Add("CBOKBtnSprite", r.CBOKBtn).AddComponent<UISprite>();
		On<CBCancelBtnScript>(create, "CBCancelBtn");

		// The upgrade button is on the info panel's list, and the panel starts closed.
		r.InfoPanel = Add("InfoPanel", r.transform);
		r.PanelAttrList = WithContent("PanelAttrList", r.InfoPanel.transform);
		r.CommonPanel = WithContent("CommonPanel", r.InfoPanel.transform);
		Message(r.PanelAttrList.transform, "UpgradeBtn", main, "OnUpgradeBtnFunc");
		r.InfoPanel.SetActiveRecursively(false);
		r.BuildCancelBoxPanel = WithContent("BuildCancelBoxPanel", r.transform).transform;
		On<BuildCancelYesBtn>(r.BuildCancelBoxPanel, "YesBtn");
		On<BuildCancelCancelBtn>(r.BuildCancelBoxPanel, "CancelBtn");
		r.BuildQueueAddBtn = On<BuildQueueAddBtn>(r.MainUIPanel.transform, "BuildQueue/BuildQueueAddBtn").transform;

		r.MainCameraRotaBtn = Message(r.MainUIPanel.transform, "RotaBtn", rig, "StartCameraRota").transform;
		UIButtonMessage end = r.MainCameraRotaBtn.gameObject.AddComponent<UIButtonMessage>();
		end.target = rig;
		end.functionName = "EndCameraRota";
		end.trigger = UIButtonMessage.Trigger.OnRelease;
		r.MainCameraRotaBtn.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnPress;
	}

	// The battles: the soldiers' sprites and health bars, the map, search, next-enemy, leave, return and
	// attack-by-id buttons, the war panels with the troop items, the report items with their replay,
	// revenge and visit buttons, the replay panel, the visit's return and the stage panels' buttons.
	static void FightUI(UIReference r, Transform ui)
	{
		GameObject main = r.gameObject;
		foreach (TroopDescribeInfo troop in TroopDescribeConfig.TroopBattleInfoDict.Values)
			Player.Content[troop.Prefab] = new string[] { "SoldierSprite" };
		Player.Scripts["SoldierSprite"] = new System.Type[] { typeof(PackedSprite) };
		Player.Content["WarBlood"] = new string[] { "Slider", "Background" };
		Player.Content["Honor"] = Player.Content["Trophy"] = new string[] { "Num" };
		Player.Content["WarExpenseSoliderList"] = new string[] { "1", "2", "3", "4", "5", "6", "7", "8" };
		Player.Content["SoldierIconItem"] = new string[] { "IconSpr", "Num", "Level", "LevelIcon" };
		Player.Content["StageInfoPanel"] = new string[] { "Name" };
		Player.Scripts["WorldBtnItem"] = new System.Type[] { typeof(MenuBtn) };

		On<MapBtnScript>(r.MainBottomLeft.transform, "BottomLeft Panel/MapBtn");
		// The world's search button, honour and trophies are on the panel that opens and closes with the world.
		r.MilitaryExploitsPanel = Add("MilitaryExploitsPanel", r.transform);
		(r.SearchPlayerBtn = WithContent("SearchPlayerBtn", r.MilitaryExploitsPanel.transform)).AddComponent<SearchPlayerBtn>();
		r.Honor = WithContent("Honor", r.MilitaryExploitsPanel.transform);
		r.Trophy = WithContent("Trophy", r.MilitaryExploitsPanel.transform);
		// Closed, as OpenCloseMilitaryExploitsPanel leaves it: off and off the screen.
		r.MilitaryExploitsPanel.SetActiveRecursively(false);
		r.MilitaryExploitsPanel.transform.localPosition = new Vector3(2500f, 0f, 0f);
		On<AttackTargetUserBtn>(ui, "AttackTargetUserBtn");
		LoadingShadeScript shade = ui.Find("LoadingShade Panel").GetComponent<LoadingShadeScript>();
		shade.ReturnHomeBtn = On<BackHomeBtn>(shade.transform, "ReturnHomeBtn").transform;
		shade.ReturnHomeBtnBG = Add("ReturnHomeBtnBG", shade.ReturnHomeBtn).AddComponent<UISlicedSprite>();
		r.WarUIPanel = Add("WarUIPanel", r.transform).transform;
		// The war's timer, its label and share, the enemy player's labels, the back button and the next search's panel
		// (its button and price), which the fight's start hides, are on the war info panel, which a battle against a player
		// shows and its end hides (closed till then); a stage's return button is on the stage's info panel.
		r.WarInfoPanel = Add("WarInfoPanel", r.transform);
		Message(r.WarInfoPanel.transform, "WarBackBtn", main, "WarBackBtnFunc");
		r.EnemyNextPanel = Add("EnemyNextPanel", r.WarInfoPanel.transform);
		On<FindEnemyBtnScript>(r.EnemyNextPanel.transform, "FindEnemyBtn");
		r.FindEnemyCost = Add("FindEnemyCost", r.EnemyNextPanel.transform).AddComponent<UILabel>();
		foreach (string name in new string[] { "WarStartLabel", "WarStartTime", "ProportionNum", "EnemyName", "EnemyLevel", "EnemyGold", "EnemyCrystal", "EnemyMarrow", "WinHonor", "DefeatHonor" })
			typeof(UIReference).GetField(name).SetValue(r, Add(name, r.WarInfoPanel.transform).AddComponent<UILabel>());
		r.WarInfoPanel.SetActiveRecursively(false);
		Closed(r.WarUIPanel.gameObject);
		r.WarOverPanel = WithContent("WarOverPanel", r.transform);
		Message(r.WarOverPanel.transform, "WarReturnBtn", main, "WarReturnBtnFunc");
		On<ExitTuituWarBtn>(r.WarOverPanel.transform, "ExitTuituWarBtn");
		// A battle's result is on it too (the code opens it as the war report panel), and it starts closed.
		r.WarReportPanel = r.WarOverPanel.transform;
		r.WarReportPanel.localPosition = new Vector3(2500f, 0f, 0f);
		OnPanel(r, r.WarReportPanel, "WarTotalDamage", "WarCrystalNum", "WarCupNum", "WarGoldNum", "WarMarrowNum", "WarReportFight");
		// The stage's resources and description are on the box that moves to the touched stage, its battle's pass and loot on its info panel.
		r.mStageRes = Add("mStageRes", r.transform);
		r.StageInfoPanel = WithContent("StageInfoPanel", r.transform);
		foreach (string name in new string[] { "mStageGold", "mStageCrystal", "mStageMarrow", "mStageDes", "PassProportionNum", "PassGoldNum", "PassCrystalNum", "PassMarrowNum" })
			typeof(UIReference).GetField(name).SetValue(r, Add(name, (name[0] == 'm' ? r.mStageRes : r.StageInfoPanel).transform).AddComponent<UILabel>());
		On<TuituReturnBtn>(r.StageInfoPanel.transform, "TuituReturnBtn");
		Closed(r.StageInfoPanel);
		// The troop items, named after their troops' ids (21 and on: magic, 31 and on: beasts, whose
		// items past these are copies of item 32).
		r.WarSoilderItemContainer = Add("WarSoilderItemContainer", r.transform).transform;
		r.WarSoilderItemContainer.localPosition = new Vector3(2500f, 0f, 0f);
		for (int id = 1; id <= 40; id++)
		{
			GameObject item = WithContent(id.ToString(), r.WarSoilderItemContainer, "1", "Level", "Select", "Sprite");
			item.AddComponent<WarSoilderItemButton>();
			r.WarSoilderItemList.Add(item.transform);
			r.WarSoilderCountLabelList.Add(item.transform.Find("1").gameObject.AddComponent<UILabel>());
		}
		GameObject used = Template("WarSoilderItem", r.transform, "IconSpr");
		On<UILabel>(used.transform, "Num");
		On<UILabel>(used.transform, "Level");
		r.WarSoilderItem = used;

		// A report row: the row opens the visit button, "first/red" takes revenge, "second/replay" plays the replay.
		GameObject report = Template("WarReportItem", r.transform, "FightResult", "List", "CrystalNum", "HonorNum", "GoldNum", "Time", "Playname", "LevelNum", "grade", "back", "background", "second/replayDisable");
		report.AddComponent<WarReportItemButton>();
		// A row is tapped anywhere on it but on its buttons; the report and mail lists' corners.
		Row(report);
		Corners(r.BattleReportPanel.transform.Find("ReportView/Scroll"));
		Corners(r.BattleReportPanel.transform.Find("MailView/Scroll"));
		RowButton<StrikeBackBtn>(report.transform, "first/red", 200f);
		RowButton<PlayBackBtn>(report.transform, "second/replay", 300f);
		r.WarReportItem = report;
		On<BattleReportPanelReportTab>(r.BattleReportPanel.transform, "ReportTab");
		Closed(r.BattleReportPanel);
		r.ReplayPanel = WithContent("ReplayPanel", r.transform, "Time", "TimeLabel", "ChangeSpeedBtn/Label").transform;
		On<ReplayButton>(r.ReplayPanel, "ChangeSpeedBtn").Function = "ChangeSpeed";
		On<ReplayButton>(r.ReplayPanel, "RestartBtn").Function = "RestartReplay";
		On<ReplayButton>(r.ReplayPanel, "ReturnBtn").Function = "ReturnHome";
		r.ReplayPanel.gameObject.SetActiveRecursively(false);
		r.VisitUserBtnPanel = Add("VisitUserBtnPanel", r.transform).transform;
		On<CheckLookBtn>(r.VisitUserBtnPanel, "CheckLookBtn");
		Closed(r.VisitUserBtnPanel.gameObject);
		r.VisitUserPanel = WithContent("VisitUserPanel", r.transform).transform;
		Message(r.VisitUserPanel, "ReturnHouseBtn", main, "VisitReturnHouseBtnFunc");
		Closed(r.VisitUserPanel.gameObject);

		// The stages: the world's close button, the stage list's return, the attack button and the background that drops the choice.
		r.MapBackPanel = Add("MapBackPanel", r.transform).transform;
		On<CloseWorldBtn>(r.MapBackPanel, "CloseWorldBtn");
		r.MapBackPanel.localPosition = new Vector3(2500f, 0f, 0f);
		(r.TuituInfoBackPanelReturnBtn = Add("TuituInfoBackPanelReturnBtn", r.transform)).AddComponent<ReturnStageMenuBtn>();
		r.TuituInfoBackPanelReturnBtn.active = false;
		r.StageSelectPanel = Add("StageSelectPanel", r.transform);
		On<SelectStageBackButton>(r.StageSelectPanel.transform, "Background");
		r.StageSelectPanel.transform.localPosition = new Vector3(2500f, 0f, 0f);
		r.mAttckBtn = On<AttackButton>(Add("StageAttack", r.transform).transform, "AttackBtn").gameObject;
		Closed(r.mAttckBtn);
		r.mAttckBtn.transform.parent.gameObject.active = false;
	}

	// The buttons that the scene's inspector wires to a method taking the item they sit on, or to the
	// replay manager, which the game makes only when it needs it.
	class WarSoilderItemButton : MonoBehaviour
	{
		void OnClick()
		{
			UIMain.instance.WarSoilderBtnFunc(int.Parse(name));
		}
	}

	class WarReportItemButton : MonoBehaviour
	{
		void OnClick()
		{
			UIMain.instance.WarReportItemBtnFunc(transform);
		}
	}

	class RankListItemButton : MonoBehaviour
	{
		void OnClick()
		{
			UIMain.instance.RankListItemBtnFunc(transform);
		}
	}

	class ReplayButton : MonoBehaviour
	{
		public string Function;

		void OnClick()
		{
			ReplayManager.Instance.gameObject.SendMessage(Function, null);
		}
	}

	// Training, brewing and research: the barracks' troop choices and the spell factory's spell choices
	// (named after their ids; held down they repeat), the spells' info buttons, the queues' cash buttons;
	// the laboratory's troop and spell items, the info panels' research buttons, and the running
	// research's cancel and cash buttons.
	static void TroopUI(UIReference r)
	{
		GameObject main = r.gameObject;
		r.CurraheeUIPanel = WithContent("CurraheeUIPanel", r.transform);
		foreach (GameObject item in Items(r.CurraheeUIPanel.transform, "CurraheeChooseItemList", 1, 10))
			r.CurraheeChooseItemList.Add(item.AddComponent<CurraheeChooseSoilderBtnScript>().transform);
		r.CurraheeUseCashBtn = On<UIDisable>(r.CurraheeUIPanel.transform, "CurraheeUseCashBtn");
		r.CurraheeUseCashBtn.gameObject.AddComponent<CurraheeUseCashBtnScript>();
		// The training panel's labels are on it (the choices' on theirs, the timer's and the target's on their panels),
		// which moves off the screen to hide them.
		foreach (Transform item in r.CurraheeChooseItemList)
		{
			r.CurraheeChooseCostList.Add(Add("CurraheeChooseCost", item).AddComponent<UILabel>());
			r.CurraheeChooseBuildNeedList.Add(Add("CurraheeChooseBuildNeed", item).AddComponent<UILabel>());
		}
		foreach (string name in new string[] { "CurraheeTime Panel/CurraheeTotalTime", "CurraheeTime Panel/CurraheeNeedCashLabel", "CurraheeTrainMaxLabel", "CurraheePopulationMaxLabel", "TargetGo/TargetPopulationLabel" })
			typeof(UIReference).GetField(name.Substring(name.LastIndexOf('/') + 1)).SetValue(r, On<UILabel>(r.CurraheeUIPanel.transform, name));

		r.MagicWishUIPanel = WithContent("MagicWishUIPanel", r.transform).transform;
		foreach (GameObject item in Items(r.MagicWishUIPanel, "MagicChooseItemList", 1, 5))
			r.MagicChooseItemList.Add(item.AddComponent<PracticeChooseMagicBtnScript>().transform);
		for (int id = 1; id <= 5; id++)
			On<PracticeMagicInfoBtnScript>(r.MagicWishUIPanel, "Info/" + id);
		r.MagicUseCashBtn = On<UIDisable>(r.MagicWishUIPanel, "MagicUseCashBtn");
		r.MagicUseCashBtn.gameObject.AddComponent<PracticeUseCashBtnScript>();
		// The spell panel's labels are on it as the training panel's are.
		foreach (Transform item in r.MagicChooseItemList)
		{
			r.MagicChooseCostList.Add(Add("MagicChooseCost", item).AddComponent<UILabel>());
			r.MagicChooseBuildNeedList.Add(Add("MagicChooseBuildNeed", item).AddComponent<UILabel>());
		}
		foreach (string name in new string[] { "MagicTime Panel/MagicTotalTime", "MagicTime Panel/MagicNeedCashLabel", "MagicPopulationMaxLabel", "TargetMagicLabel" })
			typeof(UIReference).GetField(name.Substring(name.LastIndexOf('/') + 1)).SetValue(r, On<UILabel>(r.MagicWishUIPanel, name));
		// The spells in store are its items too, with their level, count and icon.
		for (int i = 0; i < 5; i++)
		{
			Transform store = Add("StoreMagic", r.MagicWishUIPanel).transform;
			r.StoreMagicList.Add(store);
			r.StoreMagicLevelList.Add(Add("Level", store).AddComponent<UILabel>());
			r.StoreMagicCountList.Add(Add("Count", store).AddComponent<UILabel>());
			r.StoreMagicIconList.Add(Add("Icon", store).AddComponent<UISprite>());
		}

		Transform lab = r.ResearchUIPanel = Add("ResearchUIPanel", r.transform).transform;
		foreach (GameObject item in Items(lab, "ReserachItemList", 1, 10))
			r.ReserachItemList.Add(item.AddComponent<ResearchSoilderBtnScript>().transform);
		foreach (GameObject item in Items(lab.Find("Magic"), "ReserachMagicItemList", 1, 5))
			r.ReserachMagicItemList.Add(item.AddComponent<ResearchMagicBtnScript>().transform);
		r.ResearchUpgradeInfo = Add("ResearchUpgradeInfo", lab).transform;
		On<CancelUpgradeSoilderBtnScript>(r.ResearchUpgradeInfo, "CancelBtn");
		r.ResearchNeedCashBtnGray = Message(r.ResearchUpgradeInfo, "UseCashBtn", main, "ResearchUseCashBtnFunc").AddComponent<UIGrayscale2>();
		// The lab's items show their level and price, the running research its levels, icons, time and cash.
		foreach (Transform item in r.ReserachItemList)
		{
			r.ResearchLvList.Add(Add("ResearchLv", item).AddComponent<UILabel>());
			r.ReserachCostList.Add(Add("ReserachCost", item).AddComponent<UILabel>());
		}
		foreach (Transform item in r.ReserachMagicItemList)
		{
			r.ResearchMagicLvList.Add(Add("ResearchMagicLv", item).AddComponent<UILabel>());
			r.ReserachMagicCostList.Add(Add("ReserachMagicCost", item).AddComponent<UILabel>());
		}
		OnPanel(r, r.ResearchUpgradeInfo, "ResearchCur_Lv", "ResearchNext_Lv", "ResearchCur_Icon", "ResearchNext_Icon", "ResearchNeedCashLabel", "ResearchNeedTimeLabel");
		// The laboratory starts off the screen, where its close leaves it (a running research sets its labels while it's chosen).
		lab.localPosition = new Vector3(2500f, 0f, 0f);
		r.SoilderInfoPanel = Add("SoilderInfoPanel", r.transform).transform;
		r.SI_UpgradeSoilderBtn = On<EnsureResearchSoilderBtnScript>(r.SoilderInfoPanel, "SI_UpgradeSoilderBtn").transform;
		r.MagicInfoPanel = Add("MagicInfoPanel", r.transform).transform;
		r.MI_UpgradeMagicBtn = On<EnsureResearchMagicBtnScript>(r.MagicInfoPanel, "MI_UpgradeMagicBtn").transform;
		PrefixedOnPanels(r, new Dictionary<string, Transform> { { "SI_", r.SoilderInfoPanel }, { "MI_", r.MagicInfoPanel } });
		// The upgrade buttons show only while their info panel is open for an upgrade.
		r.SI_UpgradeSoilderBtn.gameObject.active = r.MI_UpgradeMagicBtn.gameObject.active = false;
	}

	// The beast pen's panels: the summons (cash, reputation, ten times), their result's again and
	// next buttons and the results of a summon (ten at most); the cage's beast with its take-back,
	// heal, info and turn buttons, the list of beasts (pages of an item prefab with info, release and
	// choose buttons), the decomposition's mode and confirm buttons and the pages' buttons; a beast's
	// level-up, evolution and decomposition; the close and back buttons.
	static void BeastUI(Transform ui)
	{
		SummonedBeastManager beasts = ui.Find("SummonedBeastPanel").GetComponent<SummonedBeastManager>();
		// A beast's preview model plays its clips on its first child, as the battle's beasts on "model".
		foreach (BeastDescribeInfo beast in BeastConfig.BeastBattleInfoDict.Values)
			Player.Content[beast.UIPrefab] = new string[] { "model" };
		Player.Scripts["model"] = new System.Type[] { typeof(Animation) };
		Transform panel = (beasts.SummonedBeastPanel = beasts.gameObject).transform;
		beasts.BackPanel = Add("BackPanel", panel);
		beasts.CloseBtn = BeastButton(beasts.BackPanel.transform, "CloseBtn", BeastUIBtn.BottonType.CloseBtn).transform;
		beasts.BackBtn = BeastButton(beasts.BackPanel.transform, "BackBtn", BeastUIBtn.BottonType.BackBtn).transform;
		Transform summon = (beasts.BeastSummonePanel = Add("BeastSummonePanel", panel)).transform;
		BeastButton(summon, "CashSummoneBtn", BeastUIBtn.BottonType.CashSummoneBtn);
		BeastButton(summon, "ReputationSummoneBtn", BeastUIBtn.BottonType.ReputationSummoneBtn);
		BeastButton(summon, "SupperCashSummoneBtn", BeastUIBtn.BottonType.SupperCashSummoneBtn);
		Transform reward = (beasts.BeastReward = Add("BeastReward", panel)).transform;
		beasts.BeastRewardInfo = WithContent("BeastRewardInfo", reward).transform;
		beasts.LotteryAgainBtn = BeastButton(reward, "LotteryAgainBtn", BeastUIBtn.BottonType.LotteryAgainBtn);
		beasts.NextBeastBtn = BeastButton(reward, "NextBeastBtn", BeastUIBtn.BottonType.NextBeastInfoBtn);
		beasts.BeastRewardPanel = Add("BeastRewardPanel", panel);
		beasts.RewardBeast = Add("RewardBeast", beasts.BeastRewardPanel.transform);
		beasts.RewardBeastInfo = Items(beasts.RewardBeast.transform, "RewardBeastInfo", 0, 10).ConvertAll(item => item.transform).ToArray();

		Transform manage = (beasts.BeastManagementPanel = Add("BeastManagementPanel", panel)).transform;
		beasts.BeastCallinBtn = BeastButton(manage, "BeastCallinBtn", BeastUIBtn.BottonType.CallinButton);
		beasts.BeastRecoverBtn = BeastButton(manage, "BeastRecoverBtn", BeastUIBtn.BottonType.RecoverBtn);
		BeastButton(manage, "InfoButton", BeastUIBtn.BottonType.InfoButton);
		On<BeastRotateBtnScrip>(manage, "BeastRotateBtn");
		beasts.EntDecompositionModeBtn = BeastButton(manage, "EntDecompositionModeBtn", BeastUIBtn.BottonType.DecompositionModeBtn);
		beasts.BackNormalModeBtn = BeastButton(manage, "BackNormalModeBtn", BeastUIBtn.BottonType.DecompositionModeBtn);
		beasts.DecompositionSureBtn = BeastButton(manage, "DecompositionSureBtn", BeastUIBtn.BottonType.DecompositionSureBtn);
		beasts.NextBeastPageBt = BeastButton(manage, "NextBeastPageBt", BeastUIBtn.BottonType.NextBeastPageBtn);
		beasts.LastBeastPageBt = BeastButton(manage, "LastBeastPageBt", BeastUIBtn.BottonType.LastBeastPageBtn);
		beasts.BeastItemPanel = Add("BeastItemPanel", manage).transform;
		// The pages the code leaves (and the templates of a page and a row) are parked off the screen.
		(beasts.ItemsParent = Add("ItemsParent", manage)).transform.localPosition = new Vector3(2500f, 0f, 0f);
		beasts.ItemParent = WithContent("ItemParent", beasts.ItemsParent.transform, "Items");
		// A page of rows, which a drag scrolls up and down.
		beasts.ItemParent.AddComponent<UIDraggablePanel>().scale = new Vector3(0f, 1f, 0f);
		Transform item = (beasts.ItemsBtns = WithContent("ItemsBtns", beasts.ItemsParent.transform)).transform;
		BeastButton(item, "Info/ItemsInfoBtn", BeastUIBtn.BottonType.ItemsInfoBtn);
		BeastButton(item, "Release/ReleaseBtn", BeastUIBtn.BottonType.ReleaseBtn);
		BeastButton(item, "Decompose/ChoseDecompositionBtn", BeastUIBtn.BottonType.ChoseDecompositionBtn);

		Transform info = (beasts.BeastInfoPanel = Add("BeastInfoPanel", panel)).transform;
		BeastButton(info, "BeastUpgradeBtn", BeastUIBtn.BottonType.BeastUpgradeBtn);
		BeastButton(info, "BeastEvolutionBtn", BeastUIBtn.BottonType.BeastEvolutionBtn);
		BeastButton(info, "BeastDecompositionBtn", BeastUIBtn.BottonType.BeastDecompositionBtn);
		beasts.BeastUpGradePanel = Add("BeastUpGradePanel", panel);
		beasts.UP_BeastUpBtn = BeastButton(beasts.BeastUpGradePanel.transform, "UpgradeBeastBtn", BeastUIBtn.BottonType.UpgradeBeastBtn).AddComponent<UIGrayscale2>();
		beasts.BeastEvolutionPanel = Add("BeastEvolutionPanel", panel);
		beasts.EV_BeastEvBtn = BeastButton(beasts.BeastEvolutionPanel.transform, "EvolutionBtn", BeastUIBtn.BottonType.EvolutionBtn).AddComponent<UIGrayscale2>();
		// The labels, sprites and bars are on the panels that show and hide them, named after their fields: the cage's
		// beast's (EX_) and the beasts' count on the management panel, the guild points on the summons, a beast's info
		// (SI_), level-up (UP_) and evolution (EV_) on theirs.
		beasts.BeastNum = Add("BeastNum", manage).AddComponent<UILabel>();
		beasts.BeastPageNum = Add("BeastPageNum", manage).AddComponent<UILabel>();
		beasts.mGuildScore = Add("mGuildScore", summon).AddComponent<UILabel>();
		Dictionary<string, Transform> panels = new Dictionary<string, Transform> { { "EX_", manage }, { "SI_", info }, { "UP_", beasts.BeastUpGradePanel.transform }, { "EV_", beasts.BeastEvolutionPanel.transform } };
		foreach (System.Reflection.FieldInfo f in typeof(SummonedBeastManager).GetFields())
			if (f.Name.Length > 3 && panels.ContainsKey(f.Name.Substring(0, 3)) && f.GetValue(beasts) == null)
			{
				GameObject go = Add(f.Name, panels[f.Name.Substring(0, 3)]);
				f.SetValue(beasts, f.FieldType == typeof(Transform) ? go.transform : typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(f.FieldType).Invoke(go, null));
			}
		// The copies that an evolution needs: a slot each (five, a beast's stars) under NecessaryBeast on the evolution panel,
		// with its icon, level, mark, stars and background; the code shows the slots it fills.
		Transform slots = (beasts.NecessaryBeast = Add("NecessaryBeast", beasts.BeastEvolutionPanel.transform)).transform;
		foreach (System.Reflection.FieldInfo f in typeof(SummonedBeastManager).GetFields())
			if (f.FieldType.IsArray && f.Name.Contains("NecessaryBeast"))
			{
				System.Array items = System.Array.CreateInstance(f.FieldType.GetElementType(), 5);
				for (int i = 0; i < items.Length; i++)
				{
					GameObject go = Add(f.Name + i, slots.Find(i.ToString()));
					items.SetValue(f.FieldType == typeof(GameObject[]) ? go : Part(go, f.FieldType.GetElementType()), i);
				}
				f.SetValue(beasts, items);
			}
		// Closed, as CloseBeastUI leaves it: the panel on, what is on it off.
		foreach (Transform child in panel)
			child.gameObject.SetActiveRecursively(false);
	}

	// The script's fields named after the paths' last names (a widget, script or Transform each), made at the paths under the panel.
	static void OnPanel(Component script, Transform panel, params string[] paths)
	{
		foreach (string path in paths)
		{
			System.Reflection.FieldInfo f = script.GetType().GetField(path.Substring(path.LastIndexOf('/') + 1));
			f.SetValue(script, Part(panel.Find(path).gameObject, f.FieldType));
		}
	}

	// The script's fields named with a panel's prefix, left unset, made on that panel, named after them.
	static void PrefixedOnPanels(Component script, Dictionary<string, Transform> panels)
	{
		foreach (System.Reflection.FieldInfo f in script.GetType().GetFields())
			foreach (KeyValuePair<string, Transform> panel in panels)
				if (f.Name.StartsWith(panel.Key) && typeof(Component).IsAssignableFrom(f.FieldType) && f.GetValue(script) == null)
					f.SetValue(script, Part(Add(f.Name, panel.Value), f.FieldType));
	}

	// The object's Transform, or a new component of the type on it.
	static object Part(GameObject go, System.Type type)
	{
		return type == typeof(Transform) ? go.transform : typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
	}

	static GameObject BeastButton(Transform parent, string path, BeastUIBtn.BottonType type)
	{
		BeastUIBtn button = On<BeastUIBtn>(parent, path);
		button.BtnType = type;
		return button.gameObject;
	}

	static UIInput TextInput(Transform parent, string path)
	{
		UIInput input = On<UIInput>(parent, path);
		input.label = Add("Label", input.transform).AddComponent<UILabel>();
		return input;
	}

	static ChangeNameUseCashBtnScript RenameButton(Transform parent, string path, ChangeNameUseCashBtnScript.BtnType type)
	{
		ChangeNameUseCashBtnScript button = On<ChangeNameUseCashBtnScript>(parent, path);
		button.btnType = type;
		return button;
	}

	// Closed, as the code leaves a panel it parks: off, and off the screen.
	static void Closed(GameObject panel)
	{
		panel.SetActiveRecursively(false);
		panel.transform.localPosition = new Vector3(2500f, 0f, 0f);
	}

	// A panel whose "disappear" clip ends with the event that closes it, on the AnimationEvent of its kind.
	static Animation Closes(Transform panel, AnimationEvent.PanelType type)
	{
		panel.gameObject.AddComponent<AnimationEvent>().CurPanel = type;
		Animation anim = panel.gameObject.AddComponent<Animation>();
		UnityEngine.AnimationEvent end = new UnityEngine.AnimationEvent();
		end.time = anim.GetClip("disappear").length;
		end.functionName = "OnClosePanel";
		anim.GetClip("disappear").AddEvent(end);
		return anim;
	}

	// The script on the object at the path under the parent, as the scene's buttons carry them.
	static T On<T>(Transform parent, string path) where T : Component
	{
		return parent.Find(path).gameObject.AddComponent<T>();
	}

	// A list row's template: off the screen (so its buttons take no taps), with a collider of a row's size.
	static void Row(GameObject template)
	{
		template.transform.localPosition = new Vector3(2500f, 0f, 0f);
		template.AddComponent<BoxCollider>().size = new Vector3(800f, 100f, 1f);
	}

	// A button on a list's row, at its own place in the row and in front of the row's collider.
	static T RowButton<T>(Transform row, string path, float x) where T : Component
	{
		T button = On<T>(row, path);
		button.transform.localPosition = new Vector3(x, 0f, -1f);
		button.gameObject.AddComponent<BoxCollider>().size = new Vector3(80f, 80f, 1f);
		return button;
	}

	// A button that calls the named method of the target's scripts.
	static GameObject Message(Transform parent, string path, GameObject target, string function)
	{
		UIButtonMessage button = On<UIButtonMessage>(parent, path);
		button.target = target;
		button.functionName = function;
		return button.gameObject;
	}

	static GameObject RankButton(RankListManager rank, Transform parent, string path, OnRankListBtnScript.BtnState type)
	{
		OnRankListBtnScript button = On<OnRankListBtnScript>(parent, path);
		button.BtnType = type;
		button.Rm = rank;
		return button.gameObject;
	}

	// A scene object with the children Content names for it and those given.
	static GameObject WithContent(string name, Transform parent, params string[] children)
	{
		GameObject go = Add(name, parent);
		string[] content;
		if (Player.Content.TryGetValue(name, out content))
			foreach (string child in content)
				go.transform.Find(child);
		foreach (string child in children)
			go.transform.Find(child);
		return go;
	}

	// A prefab the code copies, kept out of sight in the scene.
	static GameObject Template(string name, Transform parent, params string[] children)
	{
		GameObject go = WithContent(name, parent, children);
		go.active = false;
		return go;
	}

	// Scene objects named after the ids the code reads from their names, with the children Content lists for the list.
	static List<GameObject> Items(Transform parent, string list, int first, int count)
	{
		List<GameObject> items = new List<GameObject>();
		for (int id = first; id < first + count; id++)
		{
			GameObject item = Add(id.ToString(), parent);
			foreach (string child in Player.Content[list])
				item.transform.Find(child);
			items.Add(item);
		}
		return items;
	}

	// A scroll list's corners at the screen's: the top left and bottom right of the 768 high layout.
	static void Corners(Transform list)
	{
		Corners(list, 384f * Screen.width / Screen.height);
	}

	// A scroll list's corners: the top left and bottom right of the 768 high layout, half its width from its centre.
	static void Corners(Transform list, float half)
	{
		Add("TopLeft", list).transform.localPosition = new Vector3(-half, 384f, 0f);
		Add("BottomRight", list).transform.localPosition = new Vector3(half, -384f, 0f);
	}

	static GameObject Add(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent;
			go.transform.localScale = Vector3.one;
			go.layer = parent.gameObject.layer;
		}
		return go;
	}
}
