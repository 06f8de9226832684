using System;
using System.IO;
using dataprotocol;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The jobs of the login panel, the account and the settings, played from the start against the
	/// server stand-in, with the scene's buttons clicked by path.
	/// </summary>
	[Collection("GameServer")]
	public class LoginJobTests
	{
		const string EMail = "hero@mail.test";
		const string Password = "secret1";

		// The server of the test running.
		static GameServer server;

		static UIMain UI { get { return UIMain.instance; } }

		static bool Is(UIMain.UI_State state)
		{
			return StartTests.RunUntil(() => UI.curUIState == state);
		}

		static void Click(string path)
		{
			Assert.True(Player.Click(path), path);
			Player.RunFrames(1);
		}

		/// <summary>
		/// Replaces the text of the input at the path, as the player types it.
		/// </summary>
		static void Type(string path, string text)
		{
			UIInput input = GameObject.Find(path).GetComponent<UIInput>();
			Assert.True(Player.Type(path, new string('\b', input.text.Length) + text), path);
		}

		static bool Shows(string text)
		{
			return Player.ScreenText().Contains(": " + text + "\n");
		}

		/// <summary>
		/// The base after a login, a second start or a re-login: the state and the player on the screen.
		/// </summary>
		static void AtBase(int userID)
		{
			Assert.True(Is(UIMain.UI_State.Main_State), Player.Errors.Count > 0 ? Player.Errors[0].ToString() : "");
			Assert.Equal(userID, GameData.instance.UserID);
			Assert.True(Shows(GameData.instance.PlayerName));
		}

		/// <summary>
		/// Starts the game again on the same run folder, as a second start of the program.
		/// </summary>
		static void StartAgain()
		{
			Player.Reset();
			Scenes.Register();
			Player.LoadScene(Scenes.Boot);
			Assert.True(Player.RunUntil(() => Player.LoadedLevel == Scenes.Test, 10));
		}

		static void LogOut()
		{
			Click("MainUIPanel/SettingBtn");
			Click("SystemSetPanel/LogoutBtn");
			Assert.Equal(UIMain.UI_State.Login_State, UI.curUIState);
		}

		/// <summary>
		/// Binds the guest account, as the account-bind panel does, and waits for the answer.
		/// </summary>
		static void Bind()
		{
			NetBehavior.instance.BindGameAccount(EMail, Password);
			Assert.True(StartTests.RunUntil(() => GameData.instance.Account == EMail));
		}

		/// <summary>
		/// Ends the newbie guide, as its last step does, and logs in again without it.
		/// </summary>
		static void EndGuide(int id)
		{
			NetTask.instance.RecNewGuidePos((short)(TutorialConfig.maxTaskID + 1));
			LogOut();
			Click("LoginPanel/gamestart");
			AtBase(id);
			Assert.False(UI.isNewbieGuide);
		}

		static void AccountLogin(string email, string password)
		{
			Click("LoginPanel/OtherAccounts");
			Type("UserLoginPanel/LoginEmailInput", email);
			Type("UserLoginPanel/LoginPasswordInput", password);
			Click("UserLoginPanel/OKBtn");
		}

		/// <summary>
		/// Boots the game against a new server and runs the test, as the iOS build (whose login panel
		/// offers the account login) or the editor build.
		/// </summary>
		static void Play(bool ios, Action test)
		{
			GameDefine.VERSION = ios ? VERSION_TYPE.IOS : VERSION_TYPE.EDITOR;
			try
			{
				server = StartTests.Boot();
				test();
				Assert.Empty(Player.Errors);
			}
			finally
			{
				GameDefine.VERSION = VERSION_TYPE.EDITOR;
				if (server != null)
					server.Stop();
				Player.Reset();
				if (server != null)
					Directory.Delete(Path.GetDirectoryName(server.DataFolder), true);
				server = null;
			}
		}

		/// <summary>
		/// A second start logs in with the mode the first one saved (also the account's).
		/// </summary>
		[Fact]
		public void SecondStartLogsInAsTheLastLogin()
		{
			Play(true, delegate
			{
				int id = GameData.instance.UserID;
				int buildings = BuildingManager.instance.BuildingInfoDict.Count;
				Assert.True(buildings > 0);
				Assert.Equal(1, PlayerPrefs.GetInt(GameDefine.LastLoginType));
				StartAgain();
				AtBase(id);
				Assert.Equal(buildings, BuildingManager.instance.BuildingInfoDict.Count);
				Assert.Equal(1, GameData.instance.LoginMode);
			});
		}

		/// <summary>
		/// The guest button of the account panel logs the device in.
		/// </summary>
		[Fact]
		public void GuestButtonLogsTheDeviceIn()
		{
			Play(true, delegate
			{
				int id = GameData.instance.UserID;
				LogOut();
				Click("LoginPanel/OtherAccounts");
				Click("UserLoginPanel/LocalLoginBtn");
				AtBase(id);
				Assert.Equal(1, GameData.instance.LoginMode);
				Assert.False(UIReference.instance.LoginPanel.gameObject.active);
			});
		}

		/// <summary>
		/// The account panel refuses an empty e-mail itself; a wrong password shows the server's
		/// refusal and opens the login panel again; the right one enters the base, and so does a second
		/// start with the account and password it saved.
		/// </summary>
		[Fact]
		public void AccountLoginChecksTheFieldsAndThePassword()
		{
			Play(true, delegate
			{
				int id = GameData.instance.UserID;
				Bind();
				LogOut();
				AccountLogin("", Password);
				Assert.True(Shows(LanguageConfig.GetText(130210)));
				Assert.False(UI.isLoginRequest);

				AccountLogin(EMail, "wrong12");
				Assert.True(StartTests.RunUntil(() => Shows(LanguageConfig.GetText(130213))));
				Assert.Equal(UIMain.UI_State.Login_State, UI.curUIState);
				Assert.True(UIReference.instance.LoginPanel.gameObject.active);

				AccountLogin(EMail, Password);
				AtBase(id);
				StartAgain();
				AtBase(id);
				Assert.Equal(2, GameData.instance.LoginMode);
				Assert.Equal(EMail, GameData.instance.Account);
			});
		}

		/// <summary>
		/// The editor's net login panel opens with the device id typed in, closes, and its OK
		/// logs in with the account in the field.
		/// </summary>
		[Fact]
		public void NetLoginPanelLogsIn()
		{
			Play(false, delegate
			{
				int id = GameData.instance.UserID;
				LogOut();
				Transform panel = GameObject.Find("LoginPanel/NetLoginPanel").transform;
				Click("LoginPanel/NetLoginBtn");
				Assert.Equal(0f, panel.localPosition.x);
				Assert.True(Shows(SystemInfo.deviceUniqueIdentifier));
				Click("NetLoginPanel/CloseBtn");
				Assert.Equal(2500f, panel.localPosition.x);

				Click("LoginPanel/NetLoginBtn");
				Type("NetLoginPanel/NetLoginAccountInput", SystemInfo.deviceUniqueIdentifier);
				Click("NetLoginPanel/OKBtn");
				AtBase(id);
			});
		}

		/// <summary>
		/// A first start logs in as a guest and creates the role, named after the user id, with
		/// every troop and magic at none, and shows the base: the player's name, level and resources.
		/// </summary>
		[Fact]
		public void FirstLoginCreatesTheRoleWithDefaultTroopsAndMagic()
		{
			Play(false, delegate
			{
				GameData data = GameData.instance;
				Assert.Equal("Player" + data.UserID, data.PlayerName);
				Assert.Equal(TroopDescribeConfig.TroopBattleInfoDict.Count, data.BuildTroopInfoDict.Count);
				Assert.Equal(MagicInfoConfig.MagicDescribeInfoDict.Count, data.BuildMagicInfoDict.Count);
				foreach (CntUserTroopInfo troop in data.BuildTroopInfoDict.Values)
					Assert.Equal(0, troop.Num);
				foreach (CntUserMagicInfo magic in data.BuildMagicInfoDict.Values)
					Assert.Equal(0, magic.Num);
				Assert.Equal(1000, data.Gold);
				// The resources roll up to their values.
				Assert.True(Player.RunUntil(() => Player.ScreenText().Contains("label: 1 000\n"), 600));
				string screen = Player.ScreenText();
				Assert.Contains("PlayerName: " + data.PlayerName + "\n", screen);
				Assert.Contains("PlayerLevel: " + data.PlayerLevel + "\n", screen);
			});
		}

		/// <summary>
		/// After the guide, the bind button opens the bind panel, which closes; it checks the
		/// e-mail and the password itself, binds them, and the account login takes them.
		/// </summary>
		[Fact]
		public void BoundAccountLogsIn()
		{
			Play(true, delegate
			{
				int id = GameData.instance.UserID;
				EndGuide(id);
				Transform bind = UIReference.instance.AccountBind;
				Transform open = bind.Find("AccountBindOpen");
				Transform panel = bind.Find("AccountBindPanel");
				Assert.Equal(0f, bind.localPosition.x + open.localPosition.x);

				Click("AccountBindOpen/OpenAccountBindBtn");
				Assert.Equal(UIMain.UI_State.AccountBind_State, UI.curUIState);
				Assert.True(panel.gameObject.active);
				Click("AccountBindPanel/CloseBtn");
				Assert.True(StartTests.RunUntil(() => !panel.gameObject.active));
				Assert.Equal(UIMain.UI_State.Main_State, UI.curUIState);

				Click("AccountBindOpen/OpenAccountBindBtn");
				Type("AccountBindPanel/EmailInput", "hero");
				Type("AccountBindPanel/PasswordInput", Password);
				Click("AccountBindPanel/OKBtn");
				Assert.True(Shows(LanguageConfig.GetText(130210)));
				Type("AccountBindPanel/EmailInput", EMail);
				Type("AccountBindPanel/PasswordInput", "12345");
				Click("AccountBindPanel/OKBtn");
				Assert.True(Shows(LanguageConfig.GetText(130212)));
				Type("AccountBindPanel/PasswordInput", Password);
				Click("AccountBindPanel/OKBtn");
				Assert.True(StartTests.RunUntil(() => Shows(LanguageConfig.GetText(130202)) && !panel.gameObject.active));
				Assert.Equal(5000f, bind.localPosition.x);

				LogOut();
				AccountLogin(EMail, Password);
				AtBase(id);
			});
		}

		/// <summary>
		/// The find-password panel opens and closes, checks the e-mail itself, and asks the web
		/// page, which knows only bound e-mails.
		/// </summary>
		[Fact]
		public void FindPasswordAsksTheWebPage()
		{
			Play(true, delegate
			{
				Bind();
				LogOut();
				Transform panel = GameObject.Find("LoginPanel/FindPasswordPanel").transform;
				Click("LoginPanel/FindPassword");
				Assert.Equal(0f, panel.localPosition.x);
				Click("FindPasswordPanel/CloseBtn");
				Assert.True(StartTests.RunUntil(() => !panel.gameObject.active));

				Click("LoginPanel/FindPassword");
				Type("FindPasswordPanel/FindPasswordEmailInput", "hero");
				Click("FindPasswordPanel/OKBtn");
				Assert.True(Shows(LanguageConfig.GetText(130210)));
				Type("FindPasswordPanel/FindPasswordEmailInput", "nobody@mail.test");
				Click("FindPasswordPanel/OKBtn");
				Assert.True(Shows(LanguageConfig.GetText(300027)));
				Assert.True(StartTests.RunUntil(() => Player.ScreenText().Contains(LanguageConfig.GetText(300026).Replace("[0]", "error: "))));

				Click("LoginPanel/FindPassword");
				Type("FindPasswordPanel/FindPasswordEmailInput", EMail);
				Click("FindPasswordPanel/OKBtn");
				Assert.True(StartTests.RunUntil(() => Shows(LanguageConfig.GetText(300025))));
			});
		}

		/// <summary>
		/// Log out to the login panel and start again; a dropped link, and a login of the same
		/// device elsewhere, end in the re-login prompt, whose button logs in again.
		/// </summary>
		[Fact]
		public void LogoutAndLostLinksLogInAgain()
		{
			SocialJobTests.Client other = new SocialJobTests.Client();
			Play(false, delegate
			{
				int id = GameData.instance.UserID;
				LogOut();
				Assert.True(Shows("gamestart_EN"));
				Assert.Empty(BuildingManager.instance.BuildingInfoDict);
				Click("LoginPanel/gamestart");
				AtBase(id);

				GameServer stopped = server;
				server = null;
				stopped.Stop();
				Assert.True(StartTests.RunUntil(() => Shows(LanguageConfig.GetText(150010))));
				server = new GameServer();
				server.DataFolder = stopped.DataFolder;
				server.Start();
				Click("MessageBoxPanel/CenterYesBtn");
				AtBase(id);

				other.GuestLogin(SystemInfo.deviceUniqueIdentifier);
				Assert.True(StartTests.RunUntil(() => Shows(LanguageConfig.GetText(150009))));
				Click("MessageBoxPanel/CenterYesBtn");
				AtBase(id);
			});
			other.Destroy();
		}

		/// <summary>
		/// On a Chinese phone the texts start in Chinese; the language buttons switch the tables
		/// and the texts on the screen, and the choice is kept for the next start.
		/// </summary>
		[Fact]
		public void LanguageSwitchChangesTheTextsAndIsKept()
		{
			Player.Language = SystemLanguage.ChineseSimplified;
			try
			{
				Play(false, delegate
				{
					int id = GameData.instance.UserID;
					UIReference r = UIReference.instance;
					Assert.Equal(LanguageConfig.ELanguage.China, GameData.LanguageType);
					string china = LanguageConfig.GetText(150013);
					Assert.True(Shows(china));
					Click("MainUIPanel/SettingBtn");
					Assert.True(r.ChinaOpenSelect.gameObject.active);
					Click("Language/EnglishBtn");
					Assert.True(Shows("Can train"));
					Assert.False(Shows(china));
					Assert.True(r.EnglishOpenSelect.gameObject.active);
					Assert.False(r.ChinaOpenSelect.gameObject.active);

					StartAgain();
					AtBase(id);
					Assert.Equal(LanguageConfig.ELanguage.English, GameData.LanguageType);
					Assert.True(Shows("Can train"));
					Click("MainUIPanel/SettingBtn");
					Click("Language/ChinaBtn");
					Assert.True(Shows(china));
				});
			}
			finally
			{
				Player.Language = SystemLanguage.English;
			}
		}

		/// <summary>
		/// The music and sound buttons move their marks, stop and play the music and the sea
		/// sound, and the choice is kept for the next start.
		/// </summary>
		[Fact]
		public void MusicAndSoundSwitchesAreKept()
		{
			Play(false, delegate
			{
				int id = GameData.instance.UserID;
				UIReference r = UIReference.instance;
				Click("MainUIPanel/SettingBtn");
				Assert.True(r.MusicOpenSelect.gameObject.active);
				Click("SystemSetPanel/MusicCloseBtn");
				Click("SystemSetPanel/SoundCloseBtn");
				Assert.True(r.MusicCloseSelect.gameObject.active);
				Assert.False(r.MusicOpenSelect.gameObject.active);
				Assert.True(r.SoundCloseSelect.gameObject.active);
				Assert.False(MusicManager.instance.home_music.gameObject.active);
				Assert.False(MusicManager.instance.sea_music.gameObject.active);

				StartAgain();
				AtBase(id);
				r = UIReference.instance;
				Assert.False(MusicManager.instance.home_music.gameObject.active);
				Assert.False(MusicManager.instance.sea_music.gameObject.active);
				Click("MainUIPanel/SettingBtn");
				Assert.True(r.MusicCloseSelect.gameObject.active);
				Click("SystemSetPanel/MusicOpenBtn");
				Click("SystemSetPanel/SoundOpenBtn");
				Assert.True(MusicManager.instance.home_music.isPlaying);
				Assert.True(MusicManager.instance.sea_music.isPlaying);
				Assert.True(r.MusicOpenSelect.gameObject.active);
				Assert.True(r.SoundOpenSelect.gameObject.active);
			});
		}

		/// <summary>
		/// Help from the settings and VIP help from the VIP mark list their texts and close;
		/// contact us opens the feedback mail to the game's address.
		/// </summary>
		[Fact]
		public void HelpAndContactUs()
		{
			Play(true, delegate
			{
				EndGuide(GameData.instance.UserID);
				Click("MainUIPanel/SettingBtn");
				Click("SystemSetPanel/HelpBtn");
				Assert.Equal(UIMain.UI_State.Help_State, UI.curUIState);
				Assert.True(Shows(LanguageConfig.GetText(160001)));
				Assert.False(Shows(LanguageConfig.GetText(160003)));
				Click("InfoBackPanel/CloseInfoBtn");
				Assert.Equal(UIMain.UI_State.SystemSet_State, UI.curUIState);
				Click("SystemSetPanel/ContactUsBtn");
				Assert.Equal(GameDefine.ContactUs_Email, IOSAPI.FeedbackAddress);
				Click("SystemSetPanel/CloseBtn");
				Assert.True(StartTests.RunUntil(() => UI.curUIState == UIMain.UI_State.Main_State));

				Click("MainUIPanel/Vip");
				Assert.Equal(UIMain.UI_State.VipHelp_State, UI.curUIState);
				Assert.True(Shows(LanguageConfig.GetText(160003)));
				Click("InfoBackPanel/CloseInfoBtn");
				Assert.Equal(UIMain.UI_State.Main_State, UI.curUIState);
			});
		}

		/// <summary>
		/// The message box shows the opener's texts; yes runs its OK callback and cancel its
		/// close callback, and either closes the box.
		/// </summary>
		[Fact]
		public void MessageBoxRunsTheOpenersCallback()
		{
			Play(false, delegate
			{
				string ran = null;
				GameObject box = UIReference.instance.MessageBoxPanel;
				UI.OpenBoxPanel("Title", "Go on?", delegate { ran = "close"; }, delegate { ran = "ok"; }, UIMain.MessageBoxType.eMBT_None);
				Assert.True(Shows("Go on?"));
				Click("MessageBoxPanel/YesBtn");
				Assert.Equal("ok", ran);
				Assert.False(box.active);

				UI.OpenBoxPanel("Title", "Go on?", delegate { ran = "close"; }, delegate { ran = "ok"; }, UIMain.MessageBoxType.eMBT_None);
				Click("MessageBoxPanel/CancelBtn");
				Assert.Equal("close", ran);
				Assert.False(box.active);
			});
		}
	}
}
