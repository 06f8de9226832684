/*
 * Drives the game's startup and login lifecycle as a singleton component on the GameLogic object.
 * Start reads device info, runs the setup for the current GameDefine.VERSION, schedules LoginFirst
 * for a later frame and, unless the address is already known, fetches the game server address in a
 * coroutine. Account fields live in GameData; GetLoginData packs them for the network layer, and
 * LoadingManager runs the actual login sequence. Native callbacks for login, version update and
 * platform exit arrive through IOS91MsgScript and feed back into LoadingManager. NIReLogin and
 * LogOutGame reset the other managers, then either log in again automatically or reopen the login
 * panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using dataprotocol;
using ICSharpCode.SharpZipLib.Zip;
using System.Security.Cryptography;
using System.Collections;

public class GameMain : MonoBehaviour
{
    private static GameMain sInstance = null;
    /// <summary>
    /// Looks up the component on the scene object named GameLogic on first access and caches it; if
    /// that object is missing, the GetComponent call throws.
    /// </summary>
    public static GameMain instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = GameObject.Find("GameLogic").GetComponent<GameMain>();
            }
            return sInstance;
        }
    }

    #region Defines

    /// <summary>
    /// Index of the next store product whose local price ApplyIOSInfo will request; it runs from 0
    /// to 5, and at 5 no further requests are made.
    /// </summary>
    private int applyIOSInfoIndex;

    /// <summary>
    /// Sent as the CntType form field when asking for the last server address; GetLastAddressInit
    /// sets it per version, and it stays empty for versions not listed there.
    /// </summary>
    private string GAME_LAST_ADDRESS_TYPE = string.Empty;

    public LoginState GameLoginState;
    /// <summary>
    /// Kept apart from GameLoginState: it tracks only the IOS_91 platform login, which
    /// LoadingManager checks before deciding whether platform login is still needed.
    /// </summary>
    public LoginState Plat91LoginState;

    /// <summary>
    /// Filled by GetSetSessionInfo after a successful platform login and read by GetLoginData to
    /// build the account, the password hash and PlatKey.
    /// </summary>
    public string IOS91Session;
    public string IOS91PlayerID;
    /// <summary>
    /// Player ID captured when Enter91Center opens the platform center; Close91Center compares
    /// against it to detect a switched account.
    /// </summary>
    private string renbeNorPlayerID;

    #endregion

    #region Main

    /// <summary>
    /// 启动初始化[解决Init和Start的先后顺序问题]
    /// </summary>
    void Start()
    {
        // Platform setup runs first, LoginFirst is deferred by the coroutine, and the address
        // lookup starts in the same frame so that LoadingManager's Fourth_State can wait for its
        // result.
        GameInfo();
        StartCoroutine(WaitToStart());
        GetLastAddressInit();

        MonoSingleton<MagicManager>.Instance.Init();
        MonoSingleton<NpcManager>.Instance.Init();
    }

    IEnumerator WaitToStart()
    {
        // Yielding a plain integer makes Unity resume the coroutine on the next frame, so
        // LoginFirst runs only after every object's Start has executed.
        yield return 5;
        LoginFirst();
    }

    #endregion

    #region Init

    void GameInfo()
    {
        string sDeviceUnique = GameSystemInfo.DeviceUnique;
        // Each of these two calls acts only for its own VERSION value, so at most one of them does
        // anything.
        SetIOS91Info();
        SetIOSInfo();
    }

    void SetIOS91Info()
    {
        switch (GameDefine.VERSION)
        {
            case VERSION_TYPE.IOS_91:
                {
                    Bonjour.setAppId();
                    Bonjour.setAppKey();
                    Bonjour.U3dNdSetScreenOrientation();
                    // Zero is NetworkReachability.NotReachable, so the network check runs only
                    // when no connection is available.
                    if (Application.internetReachability == 0)
                    {
                        IOSAPI.CheckNetwork();
                    }
                    IOSAPI.FlurryStart(GameDefine.FLURRYKEY_IOS91);
                }
                break;
        }
    }

    void SetIOSInfo()
    {
        switch (GameDefine.VERSION)
        {
            case VERSION_TYPE.IOS:
                {
                    // Starts the price request chain. The later steps run from
                    // IOSMsgScript.GetLocalPrice, which calls ApplyIOSInfo again until every price
                    // and the currency symbol have arrived.
                    ApplyIOSInfo();
                    IOSAPI.FlurryStart(GameDefine.FLURRYKEY_IOS);
                }
                break;
        }
    }

    /// <summary>
    /// ios支付信息的获取，依次调用5次，当调用成功时通过iOS消息响应机制GetLocalPrice回传
    /// </summary>
    public void ApplyIOSInfo()
    {
        // Each call requests one product and advances the index, so five calls cover all five
        // products. Once the index is 5, no case matches and the call does nothing.
        switch (applyIOSInfoIndex)
        {
            case 0:
                {
                    applyIOSInfoIndex = 1;
                    IOSIAP.ApplyLocalPrice("com.cok.tier5");
                }
                break;
            case 1:
                {
                    applyIOSInfoIndex = 2;
                    IOSIAP.ApplyLocalPrice("com.cok.tier10");
                }
                break;
            case 2:
                {
                    applyIOSInfoIndex = 3;
                    IOSIAP.ApplyLocalPrice("com.cok.tier20");
                }
                break;
            case 3:
                {
                    applyIOSInfoIndex = 4;
                    IOSIAP.ApplyLocalPrice("com.cok.tier50");
                }
                break;
            case 4:
                {
                    applyIOSInfoIndex = 5;
                    IOSIAP.ApplyLocalPrice("com.cok.tier100");
                }
                break;
        }
    }

    #endregion

    #region NetInterrupt

    /// <summary>
    /// //游戏重新登陆，进行初始化
    /// </summary>
    public void NIReLogin()
    {
        // The login state is cleared first, so the resets below and the later auto login all see
        // the player as logged out.
        GameLoginStateChange(LoginState.UnLogin_State);
        GameInputManager.instance.GameInputResumeForRelogin();
        MusicManager.instance.ResetMusicState();
        TextManager.instance.ResumeForReLogin();
        LoadingShadeScript.instance.ResumeForReLogin();
        UIMain.instance.UIResumeForReLogin();
        BuildingManager.instance.SceneRestore();
        SceneMain.instance.ResumeForRelogin();
        NetControl.instance.NetControlResumeForRelogin();
        ReplayManager.Instance.ResumeForRelogin();
        MonoSingleton<MagicManager>.Instance.ResumeForRelogin();
        // Only after every subsystem is reset is the scene returned to its normal state and the
        // loading screen shown; the auto login then restarts the LoadingManager sequence.
        SceneMain.instance.ChangeSceneState(SceneMain.SCENE_STATE.Normal_State);
        UIMain.instance.StartLoading();
        GameLoginForAuto();
    }

    #endregion

    #region Login

    /// <summary>
    /// 用户是否允许进入游戏
    /// </summary>
    /// <param name="isAllow">0x00 = not allow 0x01 = allow</param>
    /// <returns>1 = allow; 0 = not allow</returns>
    public bool AllowUserEnterGame(byte isAllow)
    {
        return UIMain.instance.AllowOpenGame(isAllow);
    }

    /// <summary>
    /// 用户可以进入游戏
    /// </summary>
    public void UserEnterGameOK()
    {
        BuildingManager.instance.BuildingInitForReLogin();
    }

    /// <summary>
    /// 登陆的初始化
    /// </summary>
    void LoginInit()
    {
        // EDITOR shares the IOS path; for versions not listed here, both login states are left
        // untouched.
        switch (GameDefine.VERSION)
        {
            case VERSION_TYPE.EDITOR:
            case VERSION_TYPE.IOS:
                LoginInit_IOS();
                break;
            case VERSION_TYPE.IOS_91:
                LoginInit_IOS91();
                break;
            case VERSION_TYPE.ANDROID:
                LoginInit_ANDROID();
                break;
        }
    }

    void LoginInit_IOS()
    {
        GameLoginState = LoginState.UnLogin_State;
    }

    void LoginInit_IOS91()
    {
        GameLoginState = LoginState.UnLogin_State;
        // Only IOS_91 also resets the platform login state, which makes LoadingManager go through
        // platform login again.
        Plat91LoginState = LoginState.UnLogin_State;
    }

    void LoginInit_ANDROID()
    {
        GameLoginState = LoginState.UnLogin_State;
    }

    /// <summary>
    /// 改变游戏登陆状态
    /// </summary>
    /// <param name="state"></param>
    public void GameLoginStateChange(LoginState state)
    {
        switch (state)
        {
            case LoginState.Logined_State:
                {
                }
                break;
            case LoginState.UnLogin_State:
                {
                }
                break;
        }
        // The switch cases are empty, so the state is stored the same way whatever its value.
        GameLoginState = state;
    }

    void Plat91LoginStateChange(LoginState state)
    {
        switch (state)
        {
            case LoginState.Logined_State:
                {
                }
                break;
            case LoginState.UnLogin_State:
                {
                }
                break;
        }
        Plat91LoginState = state;
    }

    /// <summary>
    /// 自动登陆，按版本初始化登陆状态并开始登陆
    /// </summary>
    void LoginAutoDispose()
    {
        // Each branch resets the login state for its version and then starts LoadingManager in
        // Auto_type, which skips the login box and lets Receive_91SessionID advance the loading.
        switch (GameDefine.VERSION)
        {
            case VERSION_TYPE.EDITOR:
            case VERSION_TYPE.IOS:
                LoginAutoDispose_IOS();
                break;
            case VERSION_TYPE.IOS_91:
                LoginAutoDispose_IOS91();
                break;
            case VERSION_TYPE.ANDROID:
                LoginAutoDispose_ANDROID();
                break;
        }
    }

    void LoginAutoDispose_IOS()
    {
        LoginInit_IOS();
        LoadingManager.instance.StartLogin(LOGIN_TYPE.Auto_type);
    }

    void LoginAutoDispose_IOS91()
    {
        LoginInit_IOS91();
        LoadingManager.instance.StartLogin(LOGIN_TYPE.Auto_type);
    }

    void LoginAutoDispose_ANDROID()
    {
        LoginInit_ANDROID();
        LoadingManager.instance.StartLogin(LOGIN_TYPE.Auto_type);
    }

    void GetSetSessionInfo()
    {
        Debug.Log("11************************************************");
        // The session and player ID must be stored before LoadingManager is notified, because
        // GetLoginData reads them when the connection step is entered.
        IOS91Session = Bonjour.getSessionID();
        Debug.Log("IOS91Session : " + (string.IsNullOrEmpty(IOS91Session) ? "empty" : "received"));
        IOS91PlayerID = Bonjour.getPlayerID().ToString();
        Debug.Log("IOS91PlayerID : " + IOS91PlayerID);
        LoadingManager.instance.Receive_91SessionID();
        Debug.Log("22************************************************");
    }

    public void Receive_LoginNotification(Dictionary<string, int> dict)
    {
        // Only a result key equal to 1 counts as success; a missing key or any other value marks
        // the platform as logged out.
        if (dict.ContainsKey("result") && dict["result"] == 1)
        {
            Plat91LoginStateChange(LoginState.Logined_State);
            GetSetSessionInfo();
        }
        else
        {
            Plat91LoginStateChange(LoginState.UnLogin_State);
        }
    }

    public void Receive_VersionUpdateDidFinish(string result)
    {
        Dictionary<string, string> dict = HelperTool.Get91DictInfoByString(result);
        // Treated as a forced update when the reply has no updateResult key.
        bool isForce = true;
        if (dict.ContainsKey("updateResult"))
        {
            string updateResult = dict["updateResult"];
            // Only 0 and 3 let loading continue: 0 passes true and 3 passes false. Any other value
            // returns without telling LoadingManager, so loading stays in its current state.
            if (updateResult != "0" && updateResult != "3")
            {
                return;
            }
            if (updateResult == "3")
            {
                isForce = false;
            }
        }
        LoadingManager.instance.Receive_91VersionSucc(isForce);
    }

    /// <summary>
    /// 游戏第一次启动的登陆
    /// </summary>
    public void LoginFirst()
    {
        LoginInit();
        // IOS_91 skips restoring saved credentials, because its account comes from the platform
        // session.
        if (GameDefine.VERSION == VERSION_TYPE.IOS_91)
        {
            LoadingManager.instance.StartLogin(LOGIN_TYPE.Manual_Type);
        }
        else
        {
            GameLoginForStart();
        }
    }

    /// <summary>
    /// 游戏启动时的登陆
    /// </summary>
    public void GameLoginForStart()
    {
        switch (GameDefine.VERSION)
        {
            case VERSION_TYPE.EDITOR:
            case VERSION_TYPE.IOS:
            case VERSION_TYPE.ANDROID:
                GameData.instance.LoginMode = GameData.instance.LastLoginMode;
                // Saved credentials are restored only when the remembered mode is 2, although
                // GetLoginData sends account and password for every mode other than 1.
                if (GameData.instance.LoginMode == 2)
                {
                    GameData.instance.Account = GameData.instance.LastAccount;
                    GameData.instance.PassWord = GameData.instance.LastPassword;
                }
                break;
        }
        LoadingManager.instance.StartLogin(LOGIN_TYPE.Manual_Type);
    }

    /// <summary>
    /// 游戏自动登陆
    /// </summary>
    public void GameLoginForAuto()
    {
        LoginAutoDispose();
    }

    /// <summary>
    /// 获取登陆时的上传参数
    /// </summary>
    /// <returns></returns>
    public LOGIN_DATA GetLoginData()
    {
        LOGIN_DATA ld = new LOGIN_DATA();
        switch (GameDefine.VERSION)
        {
            case VERSION_TYPE.EDITOR:
            case VERSION_TYPE.IOS:
            case VERSION_TYPE.ANDROID:
                {
                    ld.LoginType = GameData.instance.LoginMode;
                    // Mode 1 sends only the device ID as the account. Every other mode sends the
                    // stored account and password, the device ID as MacCode, an empty PlatKey and
                    // LoginMode 0.
                    if (ld.LoginType == 1)
                    {
                        ld.Account = GameSystemInfo.DeviceUnique;
                    }
                    else
                    {
                        ld.Account = GameData.instance.Account;
                        ld.Password = GameData.instance.PassWord;
                        ld.PlatKey = string.Empty;
                        ld.MacCode = GameSystemInfo.DeviceUnique;
                        ld.LoginMode = 0;
                    }
                }
                break;
            case VERSION_TYPE.IOS_91:
                {
                    // IOS_91 always logs in as type 2 with LoginMode 15 and an empty MacCode. The
                    // password is HelperTool.HashToMD5Hex of two configured strings, the number 4,
                    // the player ID and the session, joined in that order. The account is copied
                    // into GameData so that Receive_LoginOK saves it.
                    ld.LoginType = 2;
                    ld.Account = IOS91PlayerID + ".91";
                    ld.Password = HelperTool.HashToMD5Hex(string.Format("{0}{1}{2}{3}{4}", "YOUR_91_APP_ID", 4, IOS91PlayerID, IOS91Session, "YOUR_91_APP_KEY"));
                    ld.MacCode = string.Empty;
                    ld.PlatKey = IOS91Session;
                    ld.LoginMode = 15;
                    GameData.instance.Account = ld.Account;
                }
                break;
        }
        return ld;
    }

    /// <summary>
    /// 进入91平台
    /// </summary>
    public void Enter91Center()
    {
        if (GameDefine.VERSION == VERSION_TYPE.IOS_91)
        {
            // The snapshot is taken before the center opens, so that Close91Center can tell
            // whether the user switched accounts inside it.
            renbeNorPlayerID = IOS91PlayerID;
            Bonjour.enter91();
        }
    }

    /// <summary>
    /// 退出91平台
    /// </summary>
    public void Close91Center()
    {
        Debug.Log(GameLoginState);
        // Nothing happens unless the game itself is logged in. The game then logs out if the
        // platform session has ended, or if the platform still reports a login but under a player
        // ID other than the snapshot.
        if (GameLoginState == LoginState.Logined_State)
        {
            Debug.Log(Bonjour.isLogined());
            if (!Bonjour.isLogined())
            {
                Plat91LoginStateChange(LoginState.UnLogin_State);
                Debug.Log("LogOut Game!");
                LogOutGame();
            }
            else
            {
                if (Bonjour.getPlayerID().ToString() != renbeNorPlayerID)
                {
                    Debug.Log("LogOut Game!");
                    LogOutGame();
                }
            }
        }
    }

    public void LogOutGame()
    {
        // Resets the same subsystems as NIReLogin except input, loading shade, replay and magic.
        // It then opens the login panel instead of logging in automatically, and changes the login
        // state only at the very end.
        MusicManager.instance.ResetMusicState();
        TextManager.instance.ResumeForReLogin();
        UIMain.instance.UIResumeForReLogin();
        BuildingManager.instance.SceneRestore();
        SceneMain.instance.ResumeForRelogin();
        NetControl.instance.NetControlResumeForRelogin();
        UIMain.instance.OpenLoginPanel();
        GameLoginStateChange(LoginState.UnLogin_State);
    }

    #endregion

    #region Update

    /// <summary>
    /// Returns true when GameDefine.GAME_VERSION is at least version_code, comparing three
    /// dot-separated numbers from left to right. Example: local 1.2.3 against 1.3.0 ties at 1, then
    /// 2 &lt; 3 gives false; against 1.2.3 every part ties, so the result is true. A string without
    /// exactly three parts gives false, and a non-numeric part makes int.Parse throw. IOS_91 and
    /// all other versions always return true.
    /// </summary>
    public static bool VersionCodeCheck(string version_code)
    {
        switch (GameDefine.VERSION)
        {
            case VERSION_TYPE.EDITOR:
            case VERSION_TYPE.IOS:
            case VERSION_TYPE.ANDROID:
                string[] sp1 = GameDefine.GAME_VERSION.Split('.');
                string[] sp2 = version_code.Split('.');
                if (sp1.Length != 3 || sp2.Length != 3)
                {
                    return false;
                }
                for (int i = 0; i < 3; i++)
                {
                    if (int.Parse(sp1[i]) > int.Parse(sp2[i]))
                    {
                        return true;
                    }
                    if (int.Parse(sp1[i]) < int.Parse(sp2[i]))
                    {
                        return false;
                    }
                }
                return true;
            case VERSION_TYPE.IOS_91:
                return true;
            default:
                return true;
        }
    }

    public void IOSGameVersionUpdate()
    {
        IOSAPI.VersionUpdate(GameDefine.IOS_VERSION_UPDATE_PATH);
    }

    public void AndroidGameVersionUpdate()
    {
        AndroidAPI.VersionUpdate();
    }

	/// <summary>
	/// Writes false into flag only while logged in, and then shows the native prompt with a
	/// localized text; otherwise the caller's flag is left unchanged.
	/// </summary>
	public void NobodyHere(ref bool flag)
	{
		if (GameMain.instance.GameLoginState == LoginState.Logined_State)
        {
            flag = false;
			IOSAPI.NobodyHere (LanguageConfig.GetText(130187));
		}
	}

	public void NobodyHereAction()
	{
		// Reached from IOSMsgScript.NobodyHere; it starts a full relogin, but only while logged
		// in.
		if (GameMain.instance.GameLoginState == LoginState.Logined_State)
        {
			NIReLogin();
		}
	}

    #endregion

    #region Attribute

    void GetLastAddressInit()
    {
        switch (GameDefine.VERSION)
        {
            case VERSION_TYPE.EDITOR:
                // In the editor the address is treated as already known, so no request is made and
                // GameDefine's address is used as set.
                GameDefine.IS_GET_LAST_ADDRESS = true;
                break;
            case VERSION_TYPE.IOS_91:
                GAME_LAST_ADDRESS_TYPE = "JySlgCn";
                break;
            case VERSION_TYPE.IOS:
                GAME_LAST_ADDRESS_TYPE = "IosCok";
                break;
            case VERSION_TYPE.ANDROID:
                GAME_LAST_ADDRESS_TYPE = "AndroidCok";
                break;
            default:
                break;
        }
        if (!GameDefine.IS_GET_LAST_ADDRESS)
        {
            StartCoroutine(GetLastServerInfo());
        }
    }

    /// <summary>
    /// Posts the version type and the game version to the login address service. After URL
    /// unescaping, the reply is expected in the form host:port; for example, the reply host:8000
    /// sets the address to host and the port to 8000. Only a successful reply sets
    /// IS_GET_LAST_ADDRESS, which lets LoadingManager leave Fourth_State.
    /// </summary>
    IEnumerator GetLastServerInfo()
    {
        WWWForm form = new WWWForm();
        form.AddField("CntType", GAME_LAST_ADDRESS_TYPE);
        form.AddField("CntVersion", GameDefine.GAME_VERSION);
        WWW www = new WWW(GameDefine.GAME_LOGIN_ADDR_PROT, form);
        yield return www;
        if (www.error == null)
        {
            string[] ipsplit = WWW.UnEscapeURL(www.text).Split(':');
            GameDefine.GAME_NETWORK_ADDRESS = ipsplit[0];
            GameDefine.GAME_NETWORK_PORT = System.Convert.ToInt16(ipsplit[1]);
            GameDefine.IS_GET_LAST_ADDRESS = true;
        }
        else
        {
            Debug.Log(www.error);
            // On error the request starts again in a new coroutine, and this repeats until a
            // request succeeds.
            StartCoroutine(GetLastServerInfo());
        }
    }

    #endregion
}
