using UnityEngine;

/// <summary>
/// Build settings and game tuning values. Every address points at this machine: the server
/// stand-in's agent link on 127.0.0.1:8000 (policy port 10843) and its web pages on
/// 127.0.0.1:8080. The agent address, its port and IS_GET_LAST_ADDRESS are assigned at run time by
/// GameMain, when the address is fetched from GAME_LOGIN_ADDR_PROT.
/// </summary>
public static class GameDefine
{
	public static VERSION_TYPE VERSION = VERSION_TYPE.EDITOR;
	
	/// <summary>
	/// a.b.c; the agent server's version must not be higher (GameMain.VersionCodeCheck).
	/// </summary>
	public const string GAME_VERSION = "1.0.0";
	public const string GAME_PLATFORM = "IosCok";
	
	// Network
	public static string GAME_NETWORK_ADDRESS = "127.0.0.1";
	public static short GAME_NETWORK_PORT = 8000;
	public static bool IS_GET_LAST_ADDRESS = false;
	
	// Web pages; the replay download path is followed by the user's folders and file name.
	public const string WEB_ADDRESS = "http://127.0.0.1:8080/";
	public const string GAME_LOGIN_ADDR_PROT = WEB_ADDRESS + "LastServer";
	public const string GAME_NETWORK_NOTICE_ADDRESS = WEB_ADDRESS + "Notice";
	public const string LAST_GAME_FINDPASSWORD_PATH = WEB_ADDRESS + "FindPassword";
	public const string REPLAY_UPLOAD_PATH = WEB_ADDRESS + "Replay/Upload";
	public const string REPLAY_CHECK_PATH = WEB_ADDRESS + "Replay/Check";
	public const string REPLAY_DOWNLOAD_PATH = WEB_ADDRESS + "Replay/Files/";
	public const string RENBENOR_ADDRESS = WEB_ADDRESS + "RenbeNor/Order";
	public const string TRADE_WEB_ADDRESS = WEB_ADDRESS + "TradeWeb/";
	public const string IOS_VERSION_UPDATE_PATH = WEB_ADDRESS + "AppStore/Update";
	public const string IOS_APPSTORE_SCORE_URL = WEB_ADDRESS + "AppStore/Score";
	public const string ContactUs_Email = "support@localhost";
	
	// Analytics keys of the phone builds; not part of this build.
	public const string FLURRYKEY_IOS = "";
	public const string FLURRYKEY_IOS91 = "";
	
	// PlayerPrefs keys
	public const string LastLoginType = "LastLoginType";
	public const string LastAccount = "LastAccount";
	public const string LastPassword = "LastPassword";
	public const string LastDeviceCode = "LastDeviceCode";
	public const string LastOpenMusic = "LastOpenMusic";
	public const string LastOpenSound = "LastOpenSound";
	public const string LastLanguageType = "LastLanguageType";
	public const string AppStoreScore = "AppStoreScore";
	public const string AppStoreCode_Key = "AppStoreCode";
	public const string AppStoreProductID_Key = "AppStoreProductID";
	
	// Game rules
	public const bool IS_OPEN_GUIDE = true;
	public const int CreateGuildCost = 1000;
	public const int ChangeNameCost = 100;
	public const int DebrisCreateFindPosNum = 100;
	/// <summary>
	/// Hours of protection the defender gets when the castle falls.
	/// </summary>
	public const int DestroyMajorCityRule = 12;
	/// <summary>
	/// Rows of {destroyed percent to pass, hours of protection given}.
	/// </summary>
	public static readonly int[,] FightProTimeRule = { { 40, 8 }, { 90, 12 } };
	public const float AIRSHIP_ATTACK_RANGE = 2f;
	
	// Turret idle sway: seconds between turns and degrees per turn.
	public const float TurretRotaMinTime = 2f;
	public const float TurretRotaMaxTime = 5f;
	public const float TurretRotaMinAngle = 15f;
	public const float TurretRotaMaxAngle = 60f;
	public const float TurretTiltMinTime = 2f;
	public const float TurretTiltMaxTime = 5f;
	public const float TurretTiltMinAngle = 5f;
	public const float TurretTiltMaxAngle = 15f;
	
	// Scene and UI layout
	public static readonly Vector3 GAMEOBJECT_START_POSI = new Vector3(0f, -1000f, 0f);
	public static readonly Vector3 CameraTargetPosi = Vector3.zero;
	public const byte CameraRotaType = 0;
	public static readonly Vector3 LoginCameraTargetPosi = Vector3.zero;
	public const byte LoginCameraRotaType = 1;
	public static readonly Vector3 PopPromptInitPos = new Vector3(0f, 100f, 0f);
	public static readonly Color HealColor = Color.green;
	public const float BUILDINFO_HEIGHT = 0.5f;
	public const float BUILDCUSLIDER_HEIGHT = 0.5f;
	public const float TITLEINFO_HEIGHT = 1f;
	public const float PRODUCESOURCENUM_HEIGHT = 1f;
	public const float PRODUCETITLEGATHER_HEIGHT = 1f;
	public const float ScrollTrimmingVaule = 1f;
	public const float HelpTextDistance = 10f;
	/// <summary>
	/// Language text ids of the tips shown while loading.
	/// </summary>
	public static readonly int[] LoadingTextList = { 100101, 100102, 100103 };
}
