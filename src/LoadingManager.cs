/*
 * Runs the login and loading sequence as a state machine on the GameLogic object. StartLogin
 * enters First_State, and Update then polls First_State to choose the version's path and
 * Fourth_State to wait for the server address. All other transitions are made by the Receive_
 * callbacks from GameMain and the network layer. ChangeLoadState performs each state's entry
 * actions, mostly moving the loading slider, and records the new state afterwards. A successful
 * login saves the credentials used, so GameMain can restore them on the next start.
 */
using UnityEngine;

public class LoadingManager : MonoBehaviour
{
    private static LoadingManager sInstance = null;
    public static LoadingManager instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = GameObject.Find("GameLogic").GetComponent<LoadingManager>();
            }
            return sInstance;
        }
    }

    /// <summary>
    /// Second_State, Third_State and RenbeNor_State are reached only on IOS_91; the other versions
    /// go from First_State straight to Fourth_State.
    /// </summary>
    private enum LOAD_STATE
    {
        Empty_State,
        First_State,
        Second_State,
        Third_State,
		RenbeNor_State,
        Fourth_State,
        WaitAdd_State,
		Fifth_State,
		Sixth_State,
		Seventh_State,
        Eighth_State,
		Ninth_State,
    }
    private LOAD_STATE load_state;

    private LOGIN_TYPE login_type;

    /// <summary>
    /// Set from the last version-update reply (true when the update is forced). On IOS_91 it
    /// decides whether an already logged-in platform session checks for updates again before
    /// connecting.
    /// </summary>
    private bool RenbeNorUpdateType;

    // Use this for initialization
    void Start()
    {
        load_state = LOAD_STATE.Empty_State;
    }

    // Update is called once per frame
    void Update()
    {
        LoadStateUpdate();
    }

    void LoadStateUpdate()
    {
        switch (load_state)
        {
            // IOS_91 with an active platform login goes to RenbeNor_State if the last update reply
            // was forced, and straight to Fourth_State otherwise. Without a platform login it
            // starts the update check in Second_State. Every other version goes straight to
            // Fourth_State.
            case LOAD_STATE.First_State:
                switch (GameDefine.VERSION)
                {
                    case VERSION_TYPE.EDITOR:
                    case VERSION_TYPE.IOS:
                        ChangeLoadState(LOAD_STATE.Fourth_State);
                        break;
                    case VERSION_TYPE.IOS_91:
                        if (GameMain.instance.Plat91LoginState == LoginState.Logined_State)
                        {
                            if (RenbeNorUpdateType)
                            {
                                ChangeLoadState(LOAD_STATE.RenbeNor_State);
                            }
                            else
                            {
                                ChangeLoadState(LOAD_STATE.Fourth_State);
                            }
                        }
                        else
                        {
                            ChangeLoadState(LOAD_STATE.Second_State);
                        }
                        break;
                    case VERSION_TYPE.ANDROID:
                        ChangeLoadState(LOAD_STATE.Fourth_State);
                        break;
                }
                break;
            // Second_State and Third_State do nothing per frame; they wait for platform callbacks
            // that arrive through GameMain.
            case LOAD_STATE.Second_State:
                break;
            case LOAD_STATE.Third_State:
                break;
            case LOAD_STATE.Fourth_State:
                // Waits until GameMain has resolved the server address.
                if (GameDefine.IS_GET_LAST_ADDRESS)
                {
                    ChangeLoadState(LOAD_STATE.WaitAdd_State);
                }
                break;
            case LOAD_STATE.WaitAdd_State:
                // This call repeats every frame while the state is WaitAdd_State, which changes
                // only when Receive_LoginOK or some other transition is called.
                NetControl.instance.NetworkInterruptForStartLogin();
                break;
        }
    }
	
	/// <summary>
	/// 加载状态的转移，包括初始化
	/// </summary>
    void ChangeLoadState(LOAD_STATE state)
    {
        switch (state)
        {
            case LOAD_STATE.Empty_State:
                {
                }
                break;
            case LOAD_STATE.First_State:
                {
                    UILoading.instance.StartLoading();
                }
                break;
            case LOAD_STATE.Second_State:
                {
                    UILoading.instance.SetLoadSider(0.1f);
                    Bonjour.checkUpdate();
                }
                break;
            case LOAD_STATE.Third_State:
                {
                    UILoading.instance.SetLoadSider(0.2f);
                    Bonjour.login();
                }
                break;
			case LOAD_STATE.RenbeNor_State:
				{
					Bonjour.checkUpdate();
				}
				break;
            case LOAD_STATE.Fourth_State:
                {
                }
                break;
            case LOAD_STATE.WaitAdd_State:
                {
                    // Manual logins show the login box, while auto logins go to the connection
                    // without it.
                    if (login_type == LOGIN_TYPE.Manual_Type)
                    {
                        UIMain.instance.OpenLoginBoxPanel(LanguageConfig.GetText(140208), LanguageConfig.GetText(140214));
                    }
                    UIMain.instance.isGameLoginForStart = true;
                    if (UIMain.instance.isNoticeShow)
                    {
                    }

                    UILoading.instance.SetLoadSider(0.3f);
                    // The login data is built at this point, so GameMain's account, password and
                    // session fields must be final before this state is entered.
                    NetControl.netbase.Login_Data = GameMain.instance.GetLoginData();
                    NetControl.netbase.ConnectPolicy(GameDefine.GAME_NETWORK_ADDRESS, 843);
                }
                break;
            case LOAD_STATE.Fifth_State:
                {
                    UILoading.instance.SetLoadSider(0.4f);
                }
                break;
            case LOAD_STATE.Sixth_State:
                {
                    UILoading.instance.SetLoadSider(0.8f);
                }
                break;
            case LOAD_STATE.Seventh_State:
                {
                    UILoading.instance.SetLoadSider(0.85f);
                    GameData.instance.DataProcessing();
                    // Seventh_State, Eighth_State and Ninth_State run their entry actions back to
                    // back within one call. Because load_state is assigned after the switch, each
                    // returning call overwrites the nested one, so load_state ends as
                    // Seventh_State.
                    ChangeLoadState(LOAD_STATE.Eighth_State);
                }
                break;
            case LOAD_STATE.Eighth_State:
                {
                    UILoading.instance.SetLoadSider(0.9f);
                    BuildingManager.instance.SceneBuildingInitForPlayer();
                    ChangeLoadState(LOAD_STATE.Ninth_State);
                }
                break;
            case LOAD_STATE.Ninth_State:
                {
					SceneMain.instance.IOSRecordInit();
                    UILoading.instance.SetLoadSider(1.0f);
                    NetMall.instance.QueryVipRescAward();
                    ChatManager.instance.GetMsgRecord();
                }
                break;
        }
        load_state = state;
    }

    public void Receive_91VersionSucc(bool isForced)
    {
        // Called from GameMain after an accepted update reply. From RenbeNor_State it moves on to
        // connecting; from any other state it starts platform login in Third_State. The forced
        // flag is stored after the transition, so it affects only the next First_State check.
        if (load_state == LOAD_STATE.RenbeNor_State)
        {
            ChangeLoadState(LOAD_STATE.Fourth_State);
        }
        else
        {
            ChangeLoadState(LOAD_STATE.Third_State);
        }
        RenbeNorUpdateType = isForced;
    }

    public void Receive_91SessionID()
    {
        // Only Auto_type logins advance to the address wait here; for Manual_Type, the arrival of
        // the session changes no state.
        if (login_type == LOGIN_TYPE.Auto_type)
        {
            ChangeLoadState(LOAD_STATE.Fourth_State);
        }
    }

    public void Receive_LoginOK()
    {
        //记录第一次登陆的方式
        PlayerPrefs.SetInt(GameDefine.LastLoginType, GameData.instance.LoginMode);
        GameData.instance.LastLoginMode = GameData.instance.LoginMode;
        // Mode 1 stores the account, which GetLoginData fills with the device ID, under
        // LastDeviceCode. Other modes save account and password both to PlayerPrefs and to
        // GameData, so that GameLoginForStart can restore them.
        if (GameData.instance.LoginMode == 1)
        {
			PlayerPrefs.SetString(GameDefine.LastDeviceCode, GameData.instance.Account);
        }
        else
        {
            PlayerPrefs.SetString(GameDefine.LastAccount, GameData.instance.Account);
            PlayerPrefs.SetString(GameDefine.LastPassword, GameData.instance.PassWord);
            GameData.instance.LastAccount = GameData.instance.Account;
            GameData.instance.LastPassword = GameData.instance.PassWord;
        }

        // Only manual logins have the login panel open, so only they close it and start the
        // loading display.
        if (login_type == LOGIN_TYPE.Manual_Type)
        {
            UIMain.instance.CloseLoginPanel();
            UIMain.instance.StartLoading();
        }
        GameMain.instance.GameLoginStateChange(LoginState.Logined_State);
        ChangeLoadState(LOAD_STATE.Fifth_State);
    }

    public void Receive_PlayerInfo()
    {
        ChangeLoadState(LOAD_STATE.Sixth_State);
    }

    public void Receive_TaskInfo()
    {
        TaskManager.instance.SetInit(GameData.instance.PlayerTaskInfoList);
        ChangeLoadState(LOAD_STATE.Seventh_State);
    }

    /// <summary>
    /// 开始登陆请求
    /// </summary>
    /// <param name="type"></param>
    public void StartLogin(LOGIN_TYPE type)
    {
        login_type = type;
        ChangeLoadState(LOAD_STATE.First_State);
    }

    /// <summary>
    /// 进度条出错时使用
    /// </summary>
    public void CancelLogin()
    {
        ChangeLoadState(LOAD_STATE.Empty_State);
    }

    public void LoadSliderOver()
    {
        UIMain.instance.StartInit();
        // Returning to Empty_State stops Update's polling; a new StartLogin is needed to run the
        // sequence again.
        ChangeLoadState(LOAD_STATE.Empty_State);
        UIMain.instance.OverLoading();
    }
}
