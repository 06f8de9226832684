/*
 * Drives the login screen, the notice board, the login wait box, the help list, debris-clear
 * reward prompts and entry into another player's scene, all on the shared UIMain state. The login
 * init methods find widgets by name once, and the button handlers then validate input and call
 * UserLoginProc, which stores the mode and account on mGameData and hands off to LoadingManager.
 * m_isLoginRequest blocks repeat clicks until a failure handler, CloseLoginPanel or OpenLoginPanel
 * clears it. Panels are mostly shown and hidden by toggling activation together with moving them
 * between x 0 and x 2500. Debris results are paired with names through a FIFO queue, and
 * m_isVisitUser makes a second visit go through VisitReLogin first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TNetSdk;
using Utility;
using System;


public partial class UIMain : MonoBehaviour
{
    #region Login Panel
    // 登录面板初始化
    void LoginPanelInit()
    {
        // Every widget below is looked up by object name in this one list, so renaming an object
        // under LoginPanel means changing the matching string here; chained GetComponent calls
        // mean a missing object fails during init rather than on first click.
        List<Transform> tfList = HelperTool.GetChildrenTransform(mUIReference.LoginPanel, true);

        m_FindPasswordPanel = HelperTool.FindChildTransform(tfList, "FindPasswordPanel");
        m_UserLoginPanel = HelperTool.FindChildTransform(tfList, "UserLoginPanel");
        m_NetLoginPanel = HelperTool.FindChildTransform(tfList, "NetLoginPanel");

        m_LoginEmailInput = HelperTool.FindChildTransform(tfList, "LoginEmailInput").GetComponent<UIInput>();
        m_LoginPasswordInput = HelperTool.FindChildTransform(tfList, "LoginPasswordInput").GetComponent<UIInput>();

        m_FindPasswordEmailInput = HelperTool.FindChildTransform(tfList, "FindPasswordEmailInput").GetComponent<UIInput>();
        m_NetLoginAccountInput = HelperTool.FindChildTransform(tfList, "NetLoginAccountInput").GetComponent<UIInput>();

        m_FindPasswordBtn = HelperTool.FindChildTransform(tfList, "FindPassword");
        m_FindPassWordBtnBG = m_FindPasswordBtn.GetComponentInChildren<UISprite>();
        m_NetLoginBtn = HelperTool.FindChildTransform(tfList, "NetLoginBtn");
        m_OtherAccountsBtn = HelperTool.FindChildTransform(tfList, "OtherAccounts");
        m_OtherAccountBtnBG = m_OtherAccountsBtn.GetComponentInChildren<UISprite>();
        m_91CenterBtn = HelperTool.FindChildTransform(tfList, "91CenterBtn");
        m_LoginPanelBG = HelperTool.FindChildTransform(tfList, "LoginPanelBG");

        m_GAME_VERSION = HelperTool.FindChildTransform(tfList, "GAME_VERSION").GetComponent<UILabel>();

        // Starts with no request pending, so the start, login and Net OK handlers accept the first
        // click.
        m_isLoginRequest = false;

        m_GAME_VERSION.text = GameDefine.GAME_VERSION;

        m_StartGame = HelperTool.FindChildTransform(tfList, "gamestart");
        m_LogoName = HelperTool.FindChildTransform(tfList, "name");
    }

    // 登录面板忘记密码、用户登录、Net登录按钮初始化
    public void LoginPanelBtnInit()
    {
        // 初始所有按钮隐藏
        m_FindPasswordBtn.gameObject.SetActiveRecursively(false);
        m_OtherAccountsBtn.gameObject.SetActiveRecursively(false);
        m_NetLoginBtn.gameObject.SetActiveRecursively(false);
        m_91CenterBtn.gameObject.SetActiveRecursively(false);

        // All four buttons were hidden just above, so each build type only turns its own buttons
        // back on; ANDROID and IOS share the same pair plus sprite setup, and any other value
        // leaves all four hidden.
        switch (GameDefine.VERSION)
        {
            // 平常在Unity里面开发，且能直接跳板
            case VERSION_TYPE.EDITOR:
                m_NetLoginBtn.gameObject.SetActiveRecursively(true);
                break;
            // 打成Android包使用的版本
            case VERSION_TYPE.ANDROID:
                m_FindPasswordBtn.gameObject.SetActiveRecursively(true);
                m_OtherAccountsBtn.gameObject.SetActiveRecursively(true);
                LoginPanelBtnBGInit();
                break;
            // 打成IPA文件使用的版本
            case VERSION_TYPE.IOS:
                m_FindPasswordBtn.gameObject.SetActiveRecursively(true);
                m_OtherAccountsBtn.gameObject.SetActiveRecursively(true);
                LoginPanelBtnBGInit();
                break;

            case VERSION_TYPE.IOS_91:
                m_91CenterBtn.gameObject.SetActiveRecursively(true);
                break;
            default: break;
        }
    }

    /// <summary>
    /// Picks localized sprites for the two buttons; only China gets the _cn names, and English and
    /// every other language use the _en names.
    /// </summary>
    private void LoginPanelBtnBGInit()
    {
        switch (GameData.LanguageType)
        {
            case LanguageConfig.ELanguage.English:
                m_FindPassWordBtnBG.spriteName = "findpassword_en";
                m_OtherAccountBtnBG.spriteName = "account_en";
                break;
            case LanguageConfig.ELanguage.China:
                m_FindPassWordBtnBG.spriteName = "findpassword_cn";
                m_OtherAccountBtnBG.spriteName = "account_cn";
                break;
            default:
                m_FindPassWordBtnBG.spriteName = "findpassword_en";
                m_OtherAccountBtnBG.spriteName = "account_en";
                break;
        }
        // MakePixelPerfect resizes each sprite to its new image, so it must run after spriteName
        // is assigned or the old size would stay.
        m_FindPassWordBtnBG.MakePixelPerfect();
        m_OtherAccountBtnBG.MakePixelPerfect();
    }

    // 点首页开始按钮
    public void LoginStartGameBtnFunc()
    {
        // The start button does nothing while a login request is pending or while the notice board
        // is up; isNoticeShow is set in ShowNoticePanel and cleared in CloseNoticePanel.
        if (m_isLoginRequest)
        {
            return;
        }
        if (isNoticeShow) { return; }
            GameMain.instance.GameLoginForStart();
    }

    // 点忘记密码按钮
    public void FindPasswordBtnFunc()
    {
        OpenFindPasswordPanel();
    }

    // 点其他账号登录按钮
    public void OtherAccountsBtnFunc()
    {
        OpenUserLoginPanel();
    }

    // 点用户登录按钮
    public void UserLoginBtnFunc()
    {
        // Checks run in order (pending request, email format, password rule), and each failure
        // returns with the panel still open and the flag still false.
        if (m_isLoginRequest)
        {
            return;
        }

        // 不合法的邮箱格式
        if (!CheckRightEmial(m_LoginEmailInput.label.text))
        {
            PopPromptMessage(130210);
            return;
        }
        // 密码不符合规则
        if (!CheckRightPassword(m_LoginPasswordInput.label.text))
        {
            PopPromptMessage(130212);
            return;
        }
        // Mode 2 is the only mode where UserLoginProc writes Account and PassWord, so the two
        // input texts are passed here; the flag is set last so further clicks are ignored until a
        // failure handler or OpenLoginPanel resets it.
        UserLoginProc(2, m_LoginEmailInput.label.text, m_LoginPasswordInput.label.text);
        CloseUserLoginPanelPlayAnim();
        OpenLoginBoxPanel(LanguageConfig.GetText(140208), LanguageConfig.GetText(140214));
        m_isLoginRequest = true;
    }

    //点游客登录按钮
    public void LocalLoginBtnFunc()
    {
        if (m_isLoginRequest)
        {
            return;
        }
        // Guest login uses the device's unique id as the account; mode 1 leaves Account untouched
        // in UserLoginProc, so this assignment is what gets used.
        GameData.instance.Account = GameSystemInfo.DeviceUnique;
        UserLoginProc(1);
        CloseUserLoginPanelPlayAnim();
        OpenLoginBoxPanel(LanguageConfig.GetText(140208), LanguageConfig.GetText(140214));
        m_isLoginRequest = true;        
    }

    // 点找回密码OK按钮
    public void FindPasswordOKBtnFunc()
    {
        // 不合法的邮箱格式
        if (!CheckRightEmial(m_FindPasswordEmailInput.label.text))
        {
            PopPromptMessage(130210);
            return;
        }
        // The request runs as a coroutine and the panel starts its disappear animation right away,
        // without waiting for the server's answer.
        StartCoroutine(GetCurPassworde(m_FindPasswordEmailInput.label.text));

        CloseFindPasswordPanelPlayAnim();
    }
    /// <summary>
    /// Posts Account and cnttype to the find-password URL after showing prompt 300027. A body of
    /// exactly "1" shows 300025, any other non-empty body shows 300026 with the text attached, and
    /// a network error or empty body shows nothing more.
    /// </summary>
    IEnumerator GetCurPassworde(string acc)
    {
        PopPromptMessage(300027);
        WWWForm form = new WWWForm();
        form.AddField("Account", acc);
        form.AddField("cnttype", GameDefine.GAME_PLATFORM);
        string strUrl = GameDefine.LAST_GAME_FINDPASSWORD_PATH;
        Debug.Log("Account=" + acc + "  url=" + strUrl + "  cnttype=" + GameDefine.GAME_PLATFORM);
        WWW www = new WWW(strUrl, form);
        yield return www;
        if (www.error == null)
        {
            if (www.text != null)
            {
                if (www.text.Length > 0)
                {
                    Debug.Log(www.text);
                    if (www.text == "1")
                    {
                        PopPromptMessage(300025);
                    }
                    else
                    {
                        List<string> strList = new List<string>();
                        strList.Add("error:" + www.error + " " + www.text);
                        PopPromptMessage(300026, strList);
                    }
                }
            }
        }
    }
    // 点找回密码关闭按钮
    public void FindPasswordPanelCloseBtnFunc()
    {
        CloseFindPasswordPanelPlayAnim();
    }

    // 点用户登录关闭按钮
    public void UserLoginPanelCloseBtnFunc()
    {
        CloseUserLoginPanelPlayAnim();
    }

    // 点Net登陆按钮
    public void NetLoginBtnFunc()
    {
        OpenNetLoginPanel();
    }


    /// <summary>
    /// Fills GameData with fixed values for a session that never contacts the login server, then
    /// builds the editor scene. PlayerLevel ends as 10 because the later assignment overrides the
    /// 1, and all values are set before PlayerDataInit and InitBuildEditor are called.
    /// </summary>
    public void NetLoginEditorBtn()  
    {
        //加载出内容机
        GameData.instance.isEditor = true;
        GameData.instance.PlayerLevel = 1;

        GameData.instance.UserID = 0;
        GameData.instance.PlayerName = "11";
        GameData.instance.PlayerLevel = 10;
        GameData.instance.PlayerExp = 1;
        GameData.instance.Gold = 100000;
        GameData.instance.Crystal = 100000;
        GameData.instance.Cash = 100000;
        GameData.instance.People = 100000;

        GameData.instance.Max_Gold = 10000000;
        GameData.instance.Max_Crystal = 10000000;
        GameData.instance.Max_People = 10000000;
        GameData.instance.TotalQueues = 2;
        GameData.instance.Honor = 1111;
        
        GameData.instance.UsedMaxBuildID = 1;
        GameData.instance.PlayerDataInit();
        instance.InitBuildEditor();
        CloseNetLoginPanel();
        // The army manager is created only after the player data and buildings are set up and the
        // Net panel has closed.
        ArmyManager.CreateInstance();
    }

    // 点Net确定按钮
    public void NetLoginOKBtn()
    {
        if (m_isLoginRequest)
        {
            return;
        }
        // The account comes from the Net input, which OpenNetLoginPanel prefills with the device
        // id; mode 1 means UserLoginProc keeps this value.
        mGameData.Account = m_NetLoginAccountInput.label.text;
        UserLoginProc(1);
        CloseNetLoginPanel();
        m_isLoginRequest = true;
    }

    // 点Net关闭
    public void NetLoginPanelCloseBtn()
    {       
        CloseNetLoginPanel();
    }
    // 打开或关闭登陆面板
    void OpenCloseLoginPanel(bool isOpen)
    {
        // Deactivating and moving to x 2500 together; the Net login variant below only moves, so
        // that panel stays active while hidden.
        mUIReference.LoginPanel.gameObject.SetActiveRecursively(isOpen);
        mUIReference.LoginPanel.localPosition = new Vector3(isOpen ? 0 : 2500, 0, 0);
    }
    // 打开或关闭找回密码面板
    void OpenCloseFindPasswordPanel(bool isOpen)
    {
        m_FindPasswordPanel.gameObject.SetActiveRecursively(isOpen);
        m_FindPasswordPanel.localPosition = new Vector3(isOpen ? 0 : 2500, 0, -100);
    }
    // 打开或关闭用户登录面板
    void OpenCloseUserLoginPanel(bool isOpen)
    {
        m_UserLoginPanel.gameObject.SetActiveRecursively(isOpen);
        m_UserLoginPanel.localPosition = new Vector3(isOpen ? 0 : 2500, 0, -100);
    }
    // 打开或关闭Net登陆面板
    void OpenCloseNetLoginPanel(bool isOpen)
    {
        m_NetLoginPanel.localPosition = new Vector3(isOpen ? 0 : 2500, 0, -100);
    }

    // 开启登陆界面
    public void OpenLoginPanel()
    {
        // Resets the bg child's position and clears the request flag, so a login that failed and
        // reopened this panel accepts new clicks; language sprites are set before
        // LoginPanelBtnInit applies the build-specific buttons.
        UIReference.instance.LoginPanel.Find("bg").localPosition = Vector3.zero;
        m_isLoginRequest = false;
        ChangeUIState(UI_State.Login_State);
        OpenCloseLoginPanel(true);
        SetLoginPanelLanguage();
        LoginPanelBtnInit();
        ShowHideMainUIPanel(false);
    }

    // 设置登陆界面的语言表
    private void SetLoginPanelLanguage()
    {
        switch (GameData.LanguageType)
        {
            case LanguageConfig.ELanguage.English:
                m_StartGame.GetComponent<UISprite>().spriteName = "gamestart_EN";
                m_LogoName.GetComponent<UISprite>().spriteName = "name_EN";
                break;
            case LanguageConfig.ELanguage.China:
                m_StartGame.GetComponent<UISprite>().spriteName = "gamestart_CN";
                m_LogoName.GetComponent<UISprite>().spriteName = "name_CN";
                break;
            default:
                m_StartGame.GetComponent<UISprite>().spriteName = "gamestart_EN";
                m_LogoName.GetComponent<UISprite>().spriteName = "name_EN";
                break;
        }
    }
    #endregion

    #region Notice Panel
    /// <summary>
    /// The notice panel is instantiated from its prefab path only when the field is null; because
    /// CloseNoticePanel destroys it and Unity's null check treats a destroyed object as null, each
    /// open after a close builds a fresh one.
    /// </summary>
    public void OpenNoticePanel()
    {
        if (NoticePanel == null)
        {
            NoticePanel = HelperTool.NewGameObject("GameObject/UI/NoticePanel");
        }
        NoticePanel.transform.parent = mUIReference.UIPanelContainer;
        PublicNoticeLogic.instance.NoticeStart();
        ChangeUIState(UI_State.GameNotic_State);
        ShowNoticePanel();
        // Opening plays "appear"; the close button only plays "disappear", and the actual teardown
        // is in CloseNoticePanel.
        NoticePanel.animation.Play("appear");
        ShowHideMainUIPanel(false);
    }

    // 显示Notice面板
    public void ShowNoticePanel()
    {
        if (NoticePanel == null)
        {
            return;
        }
        isNoticeShow = true;
        NoticePanel.SetActiveRecursively(true);
        NoticePanel.transform.localPosition = new Vector3(0, 0, 0);

        OpenNoticeScollePanel();
    }

    // 显示Notice滚动面板
    public void OpenNoticeScollePanel()
    {
        // 开启滚动摄影机
        Transform tempSCCamera = mUIReference.ScrollUICamera;
        // Sets the scroll camera's bounds from the notice frame, and the x scale of 0 limits
        // dragging to the vertical axis; the momentum reset keeps a previous scroll from carrying
        // over.
        SetLeftAndRigth(tempSCCamera.gameObject, PublicNoticeLogic.instance.FrontFrame.gameObject);
        UIDraggableCamera tempDragCamScript = tempSCCamera.GetComponent<UIDraggableCamera>();
        tempDragCamScript.scale = new Vector2(0, GameDefine.ScrollTrimmingVaule);
        tempDragCamScript.ResetForMomentumAndSpring();

        // 开启滚动面板
        Transform tempSPanel = mUIReference.ShopListPanel;
        // 清除MainUI仓库列表面板的panel控件
        RemovePanelWidget(mUIReference.HelpItemList.GetComponent<UIPanel>());
        // 滚动显示面板Scroll脚本
        noticeItem = new NoticePanelItem();
        noticeItem.item = PublicNoticeLogic.instance.NoticeRoot;
        // Dragging the notice item drives the camera found under ShopListShow, not the scroll
        // camera configured above.
        noticeItem.item.GetComponent<UIDragCamera>().draggableCamera = mUIReference.ShopListShow.transform.FindChild("Camera").GetComponent<UIDraggableCamera>();
        noticeItem.Content = PublicNoticeLogic.instance.NoticeText;
        noticeItem.boxCollider = PublicNoticeLogic.instance.NoticeRoot.GetComponent<BoxCollider>();

        Vector3 tempItemPos = Vector3.zero;
        noticeItem.item.transform.parent = tempSPanel;
        // The notice item is borrowed into the shop list panel at y -292, and its collider is made
        // 10000 tall with x and z kept, so the drag area extends far beyond the visible frame.
        tempItemPos = new Vector3(0f, -292f, 0);
        Vector3 tempSize = noticeItem.boxCollider.size;
        noticeItem.boxCollider.size = new Vector3(tempSize.x, 10000f, tempSize.z);
        noticeItem.item.transform.localPosition = tempItemPos;

        //----开启滚动界面，填充内容
        tempSPanel.gameObject.SetActiveRecursively(true);
        AppendPanelWidget(tempSPanel.GetComponent<UIPanel>());
        OpenCloseScrollPanel(true);
    }

    // 关闭按钮方法
    public void CloseNoticePanelBtnFunc()
    {
        NoticePanel.animation.Play("disappear");
    }

    //关闭Notice面板
    public void CloseNoticePanel()
    {
        // 关闭公告界面
        if (NoticePanel == null || noticeItem == null)
        {
            return;
        }
        isNoticeShow = false;
        noticeItem.item.transform.parent = NoticePanel.transform;
        OpenCloseScrollPanel(false);

        GameObject.Destroy(NoticePanel);
        ShowHideMainUIPanel(true);
        ExitUIState();
    }
    #endregion

    #region Login Fail

    // 关闭登陆面板
    public void CloseLoginPanel()
    {
        // Also closes both sub-panels and the wait box and clears the request flag, so reopening
        // starts from a clean state.
        OpenCloseLoginPanel(false);
        CloseFindPasswordPanel();
        CloseUserLoginPanel();
        m_isLoginRequest = false;
        CloseLoginBoxPanel();
    }


    // 开启找回密码面板
    void OpenFindPasswordPanel()
    {
        OpenCloseFindPasswordPanel(true);
        mUIReference.FindPasswordPanelAnim.Play("appear");
    }

    // 关闭找回密码面板
    public void CloseFindPasswordPanel()
    {
        OpenCloseFindPasswordPanel(false);
    }

    // 关闭找回密码面板，加载消失动画
    void CloseFindPasswordPanelPlayAnim()
    {
        Debug.Log("CloseFindPasswordPanelPlayAnim");
        mUIReference.FindPasswordPanelAnim.Play("disappear");
    }

    // 开启用户登录面板
    void OpenUserLoginPanel()
    {
        OpenCloseUserLoginPanel(true);
        mUIReference.UserLoginPanelAnim.Play("appear");
    }

    // 关闭用户登录面板
    public void CloseUserLoginPanel()
    {
        OpenCloseUserLoginPanel(false);
    }

    // 关闭用户登录面板，加载消失动画
    void CloseUserLoginPanelPlayAnim()
    {
        mUIReference.UserLoginPanelAnim.Play("disappear");
    }

    // 开启Net登陆面板
    void OpenNetLoginPanel()
    {
        OpenCloseNetLoginPanel(true);
        // Prefills the account field with the device id each time the Net panel opens, overwriting
        // anything typed earlier.
        m_NetLoginAccountInput.label.text = GameSystemInfo.DeviceUnique;
    }

    // 关闭Net登陆面板，加载消失动画
    void CloseNetLoginPanel()
    {
        OpenCloseNetLoginPanel(false);
    }

    #region 用户登录处理

    // 进行登陆，如果为登陆模式2，则事先设置邮箱、密码，传入的loginMode参数为0是正常登陆、1是通讯登陆（不验证）、2为用户登陆
    void UserLoginProc(int loginMode, string Account = null, string Password = null)
    {
        // Only mode 2 writes Account and PassWord; modes 0 and 1 use whatever Account the caller
        // set beforehand. Every call starts a Manual_Type login.
        mGameData.LoginMode = loginMode;
        if (loginMode == 2)
        {
            mGameData.Account = Account;
            mGameData.PassWord = Password;
        }
        LoadingManager.instance.StartLogin(LOGIN_TYPE.Manual_Type);
    }

    // 通讯层返回 UserLogin、UserLoginWithMacCode 失败的消息处理
    public void UserLoginFail(string err)       // UserLogin：这是原来的登陆的
    {
        // err must be numeric, because int.Parse throws on other text and the close and reopen
        // below would then not run. Example: "10015" shows 130213, closes the wait box and reopens
        // the login panel; a code not listed shows no prompt but still reopens the panel.
        m_isLoginRequest = false;
        switch (int.Parse(err))
        {
            case 10014:         // 邮箱所属用户不存在
                PopPromptMessage(130216);
                break;
            case 10015:         // 密码错误
                PopPromptMessage(130213);
                break;
            case 10556:         // 账户被锁
                // For the locked-account code both box buttons use UserLoginFailOKBtn, and the
                // login panel is reopened right after the box is shown.
                OpenBoxPanel(LanguageConfig.GetText(140208), LanguageConfig.GetText(140245), UserLoginFailOKBtn, UserLoginFailOKBtn, MessageBoxType.eMBT_NoCancel);
                break;
        }
        CloseLoginBoxPanel();
        OpenLoginPanel();
    }

    // 用戶登陆失败，按确定按钮方法
    void UserLoginFailOKBtn()
    {
    }

    // UserLoginWithMacCode：这是后来加的登陆的
    public void UserLoginWithMacCodeFail()       
    {
        // The request flag stays set until the box's callback runs, so login buttons remain
        // ignored until the player dismisses the box.
        OpenBoxPanel(LanguageConfig.GetText(140208), LanguageConfig.GetText(140245), UserLoginWithMaxCodeFailOKBth, UserLoginWithMaxCodeFailOKBth, MessageBoxType.eMBT_NoCancel);
    }

    void UserLoginWithMaxCodeFailOKBth()
    {
        // Clears the flag and swaps the wait box for the login panel, so a new attempt can start.
        m_isLoginRequest = false;
        CloseLoginBoxPanel();
        OpenLoginPanel();
    }

    // 请求登录服务器超时失败
    public void OnLoginFail()
    {
        // Clears the flag and closes the wait box, but does not reopen the login panel; both box
        // callbacks have empty bodies.
        m_isLoginRequest = false;
        CloseLoginBoxPanel();
        OpenBoxPanel(LanguageConfig.GetText(140208), LanguageConfig.GetText(150007), OnLoginFailBoxCloseFunc, OnLoginFailBoxOKFunc, MessageBoxType.eMBT_None);
    }

    void OnLoginFailBoxCloseFunc()
    {

    }

    void OnLoginFailBoxOKFunc()
    {

    }
    #endregion
    #endregion

    #region LoginBox Panel
    // 初始化登陆通讯框
    void LoginBoxInit()
    {
        // Caches the wait box's "Text" label once; OpenLoginBoxPanel writes into it.
        List<Transform> tfList = HelperTool.GetChildrenTransform(mUIReference.LoginBoxPanel, true);

        m_LoginBoxText = HelperTool.FindChildTransform(tfList, "Text").GetComponent<UILabel>();
    }

    void OpenCloseLoginBoxPanel(bool isOpen)
    {
        mUIReference.LoginBoxPanel.gameObject.SetActiveRecursively(isOpen);
        // While the scroll camera is open, the box is reparented under it at z -70 and returned to
        // UIPanelContainer at x 2500 when closed; otherwise it stays where it is and only moves
        // between x 0 and x 2500.
        if (ScrollCameraOpenFlag)
        {
            if (isOpen)
            {
                mUIReference.LoginBoxPanel.parent = mUIReference.ScrollUICamera;
                mUIReference.LoginBoxPanel.localPosition = new Vector3(0, 0, -70);
            }
            else
            {
                mUIReference.LoginBoxPanel.parent = mUIReference.UIPanelContainer;
                mUIReference.LoginBoxPanel.localPosition = new Vector3(2500, 0, 0);
            }
        }
        else
        {
            mUIReference.LoginBoxPanel.localPosition = new Vector3(isOpen ? 0 : 2500, 0, -70);
        }
    }

    // 开启登陆通讯框
    public void OpenLoginBoxPanel(string strTitle, string strText)
    {
        // Only strText is written to the label, after the box has been opened.
        OpenCloseLoginBoxPanel(true);

        m_LoginBoxText.text = strText;
    }

    // 关闭登陆通讯框
    void CloseLoginBoxPanel()
    {
        OpenCloseLoginBoxPanel(false);
    }
    #endregion

    #region Help Info Panel

    // 初始化帮助大富翁提示信息面板
    void HelpPanelInit(int htype)
    {
        // The items of the last open are destroyed, and a new dictionary replaces the old one.
        if (m_HelpPanelItemDict != null)
        {
            foreach (HelpPanelItem oldItem in m_HelpPanelItemDict.Values)
            {
                // Unity's Destroy takes effect later in the frame, so detaching first removes the
                // old item from HelpItemList right away, before the new items are added.
                oldItem.item.parent = null;
                GameObject.Destroy(oldItem.item.gameObject);
            }
        }
        m_HelpPanelItemDict = new Dictionary<int, HelpPanelItem>();

        Dictionary<int, HelpConfig.HelpInfo> tempDict;
        // htype 2 reads the VIP help table; 1 and every other value read the normal help table.
        switch(htype)
        {
            case 1:
                tempDict = HelpConfig.HelpInfoDict;
                break;
            case 2:
                tempDict = HelpConfig.VipHelpDict;
                break;
            default:
                tempDict = HelpConfig.HelpInfoDict;
                break;
        }

        Dictionary<int, HelpConfig.HelpInfo>.Enumerator itr = tempDict.GetEnumerator();
        HelpPanelItem front = null;
        while (itr.MoveNext())
        {
            HelpConfig.HelpInfo itek = itr.Current.Value;

            HelpPanelItem tempTiem = new HelpPanelItem();

            GameObject tempItemGame = HelperTool.InstanceObject(mUIReference.HelpItem);
            Transform[] tempTFList = tempItemGame.GetComponentsInChildren<Transform>(true);
            tempTiem.item = tempItemGame.transform;
            tempTiem.item.parent = mUIReference.HelpItemList;
            tempTiem.item.localPosition = Vector3.zero;
            tempTiem.item.name = itek.ID.ToString();
            tempTiem.itemTitle = HelperTool.FindChildTransform(tempTFList, "HelpTitle").GetComponent<UILabel>();
            tempTiem.itemTitle.text = LanguageConfig.GetText(itek.Title);

            // The title label's y scale is used as its line height, and the content is then placed
            // that distance below the title: a y scale of 24 puts the content at y -24, whatever
            // lineTitleCount is.
            tempTiem.lineTitleHeight = (int)tempTiem.itemTitle.transform.localScale.y;

            // Splits on a literal backslash followed by n, not on a newline, and drops empty
            // segments: "A\nB" written with a literal backslash gives 2, and an empty title gives
            // 0.
            string[] strList = tempTiem.itemTitle.text.Split(new string[] { "\\n" }, StringSplitOptions.RemoveEmptyEntries);
            if (strList != null)
            {
                // 因为Label有这个\n的特性，不管怎样，都会有至少一行的数据（可能是空行），所以区分空行

                tempTiem.lineTitleCount = strList.Length;

            }

            tempTiem.itemContent = HelperTool.FindChildTransform(tempTFList, "HelpContent").GetComponent<UILabel>();
            tempTiem.itemContent.transform.localPosition = new Vector3(0, -tempTiem.lineTitleHeight, 0);
            tempTiem.itemContent.text = LanguageConfig.GetText(itek.Content);
            tempTiem.lineContentHeight = (int)tempTiem.itemContent.transform.localScale.y;
            strList = tempTiem.itemContent.text.Split(new string[] { "\\n" }, StringSplitOptions.RemoveEmptyEntries);
            if (strList != null)
            {
                // 因为Label有这个\n的特性，不管怎样，都会有至少一行的数据（可能是空行），所以区分空行

                tempTiem.lineContentCount = strList.Length;

            }

            tempTiem.boxCollider = tempTiem.item.GetComponent<BoxCollider>();

            // Each item links to the item enumerated before it, and the first item's frontItem is
            // null.
            tempTiem.frontItem = front;
            front = tempTiem;
            // Dictionary.Add throws on a repeated ID, so two config entries with the same ID stop
            // the build partway.
            m_HelpPanelItemDict.Add(itek.ID, tempTiem);
        }
        // The freshly built list stays hidden here; the caller makes it visible through the scroll
        // panel.
        mUIReference.HelpItemList.gameObject.SetActiveRecursively(false);
    }



    // 打开或关闭HelpUI面板
    void OpenCloseHelpPanel(bool isOpen)
    {
        mUIReference.HelpPanel.gameObject.SetActiveRecursively(isOpen);
        mUIReference.HelpPanel.localPosition = new Vector3(isOpen ? 0 : 2500, 0, 0);
    }

    // 开启HelpUI面板,1为普通帮助，2为VIP特权帮助
    void OpenHelpPanel(int htype)
    {

        // The items are built before any state change, and the system settings panel is closed
        // first so only the help view remains.
        HelpPanelInit(htype);
        CloseSystemSetPanel();
        switch(htype)
        {
            case 1:
                ChangeUIState(UI_State.Help_State);
                break;
            case 2:
                ChangeUIState(UI_State.VipHelp_State);
                break;
            default:
                ChangeUIState(UI_State.Help_State);
                break;
        }

        OpenCloseMainUIPanel(false);
        OpenCloseInfoBackPanel(true);
        OpenCloseHelpPanel(true);
        ChangeScorllStage(ScorllState.eSS_Help);
        OpenCloseScrollPanel(true);
        // Hides the bottom part of the info back panel while help is open; CloseHelpPanel turns it
        // back on.
        mUIReference.InfoBackPanelBottom.gameObject.active = false;

    }

    // 关闭HelpUI面板
    void CloseHelpPanel()
    {
        OpenCloseHelpPanel(false);
        OpenCloseInfoBackPanel(false);
        mUIReference.InfoBackPanelBottom.gameObject.active = true;
        OpenCloseScrollCamera(false);
        OpenCloseMainUIPanel(true);

        // Depends on HelpPanelInit having run, because m_HelpPanelItemDict is null before the
        // first open. Each item is reparented back to HelpItemList with its saved local position
        // restored.
        Dictionary<int, HelpPanelItem>.Enumerator itr = m_HelpPanelItemDict.GetEnumerator();

        while (itr.MoveNext())
        {
            HelpPanelItem itek = itr.Current.Value;
            Vector3 curPos = itek.item.transform.localPosition;
            itek.item.transform.parent = mUIReference.HelpItemList.transform;
            itek.item.transform.localPosition = curPos;
        }
        mUIReference.HelpItemList.gameObject.SetActiveRecursively(false);
    }

    #endregion 

    #region DebrisPanel
    
    #region DebrisPanelClear
    /// <summary>
    /// Names are queued in finish order, and each DebrisClearFinish dequeues the oldest one, so
    /// results are matched to names first-in, first-out.
    /// </summary>
    public void DebrisClearEnd(string strDebrisClearName)
    {
        m_strDebrisClearName.Enqueue(strDebrisClearName);
    }

    // 杂物清理完毕
    public void DebrisClearFinish(int debrisID, int getCash)
    {
        string currentDebrisClearName = string.Empty;
        // An empty queue leaves the name as string.Empty, and the prompt is still shown.
        if (m_strDebrisClearName.Count > 0)
        {
            currentDebrisClearName = m_strDebrisClearName.Dequeue();
        }

        // A positive amount adds cash with a reason text and shows 150203 with the amount and
        // name; for example getCash 5 passes 5 to AddPlayerCashWithReason and [5] as the value
        // list. Zero or a negative amount shows 150204 with the name only.
        if(getCash > 0)
        {
            SceneMain.instance.AddPlayerCashWithReason(getCash, "清理杂物获得" + getCash.ToString() + "砖石");

            List<int> valueInList = new List<int>();
            valueInList.Add(getCash);

            List<string> strValList = new List<string>();
            strValList.Add(currentDebrisClearName);
            PopPromptMessage(150203, valueInList, strValList);
        }
        else
        {
            List<string> strValList = new List<string>();
            strValList.Add(currentDebrisClearName);
            PopPromptMessage(150204, strValList);
        }
    }

    #endregion

    #endregion

    #region VisitPanel
    // 初始化情报部面板
    void VisitUserInit()
    {
        // Caches the labels, slider and transforms of the visited-user panel once by object name.
        List<Transform> tfList = HelperTool.GetChildrenTransform(mUIReference.VisitUserPanel, true);
        m_visitUserLevel = HelperTool.FindChildTransform(tfList, "PlayerLevel").GetComponent<UILabel>();
        m_visitUserName = HelperTool.FindChildTransform(tfList, "PlayerName").GetComponent<UILabel>();
        m_visitUserExp = HelperTool.FindChildTransform(tfList, "PlayerEXP").GetComponent<UILabel>();
        m_visitHonorNum = HelperTool.FindChildTransform(tfList, "HonorNum").GetComponent<UILabel>();
        m_visitSilderExp = HelperTool.FindChildTransform(tfList, "EXPBar").GetComponent<UISlider>();
        m_visitVisitLeftTop = HelperTool.FindChildTransform(tfList, "VisitLeftTop");
        m_visitReturnHouseBtn = HelperTool.FindChildTransform(tfList, "ReturnHouseBtn");
    }

    #region 排行榜进入内容机
    // 菜单面板访问按钮
    public void CheckLookBtnFunc()
    {
        // On the guild tab of the rank list this button shows a guild instead of visiting: the
        // player's own guild opens from local data, and any other guild is requested by ID.
        if (mCurState == UI_State.RankList_State && RankListManager.instance.UIState == RankListManager.RankUIState.GuildRank)
        {
            if (m_curSelecltGuildID == mGameData.GuildID)
               instance.OpenGuildUIForLookGuild(mGameData.UserGuildInfo);
            else
                GuildManager.instance.ViewGuild(m_curSelecltGuildID);
            return;
        }
        VisitRequest();
    }
    private IEnumerator CloseRankUIPanel()
    {
        // In Unity, yielding a plain value waits one frame, so the rank list closes on the next
        // frame.
        yield return 1;
        CloseRankList();
    }
    void OpenCheckLookBtn(Transform tfParent)
    {
        // The button panel is deactivated, moved under the given parent at z -10 and then
        // reactivated; the guild variant below does the same at x 89.
        mUIReference.VisitUserBtnPanel.gameObject.SetActiveRecursively(false);
        mUIReference.VisitUserBtnPanel.parent = tfParent;
        mUIReference.VisitUserBtnPanel.localPosition = new Vector3(0, 0, -10);
        mUIReference.VisitUserBtnPanel.gameObject.SetActiveRecursively(true);
    }

    void CloseCheckLookBtn()
    {
        mUIReference.VisitUserBtnPanel.parent = mUIReference.UIPanelContainer;
        mUIReference.VisitUserBtnPanel.localPosition = new Vector3(2500, 0, -10);
        mUIReference.VisitUserBtnPanel.gameObject.SetActiveRecursively(false);
    }

    void OpenCheckLookGuildBtn(Transform tfParent)
    {
        mUIReference.LookGuildBtnPanel.gameObject.SetActiveRecursively(false);
        mUIReference.LookGuildBtnPanel.parent = tfParent;
        mUIReference.LookGuildBtnPanel.localPosition = new Vector3(89, 0, -10);
        mUIReference.LookGuildBtnPanel.gameObject.SetActiveRecursively(true);
    }

    void CloseCheckLookGuildBtn()
    {
        mUIReference.LookGuildBtnPanel.parent = mUIReference.UIPanelContainer;
        mUIReference.LookGuildBtnPanel.localPosition = new Vector3(2500, 0, -10);
        mUIReference.LookGuildBtnPanel.gameObject.SetActiveRecursively(false);
    }
    
    // 访问请求
    private void VisitRequest()
    {
        // Visiting your own ID only shows 140221. If a visit is already active, VisitReLogin runs
        // first, and the open battle report or rank list is closed before the loading shade starts
        // with WaiteVisitRequest as its callback.
        if (m_curSelectEnemyID == mGameData.UserID)
        {
            PopPromptMessage(140221);
            return;
        }
        //进入内容机所需要的操作
        if (m_isVisitUser)
        {
            VisitReLogin();
        }

        if (curUIState == UI_State.BattleReport_Stage)
        {
            CloseBattleReportPanel();
        }

        if (curUIState == UI_State.RankList_State)
        {
            CloseRankList();
        }

        ShowHideMainUIPanel(true);
        LoadingShadeScript.instance.StartLoadingShade(WaiteVisitRequest);
    }

    public void VisitGuildMemberRequest(int memberid)
    {
        // The target is stored before the self-check, so m_curSelectEnemyID holds the member id
        // even when the request is refused.
        m_curSelectEnemyID = memberid;
        if (m_curSelectEnemyID == mGameData.UserID)
        {
            PopPromptMessage(140221);
            return;
        }
        //进入内容机所需要的操作
        if (m_isVisitUser)
        {
            VisitReLogin();
        }
        isLookGuildForRank = false;
        CloseGuildUIPanel();
        LoadingShadeScript.instance.StartLoadingShade(WaiteVisitRequest);
    }

    public void WaiteVisitRequest()
    {
        // Requests the single target's data under the "Visit" tag, starts the visit scene and
        // switches to Visit_State. The bottom-left group is shown before BFReportBtn and MapBtn
        // are found and hidden, so that order keeps those two buttons off.
        List<int> memgberIDlist = new List<int>();
        memgberIDlist.Add(m_curSelectEnemyID);
        NetInteraction.instance.RequestSomeUserData("Visit", memgberIDlist);
        SceneMain.instance.StartVisit();
        SHMainUIForWar(false, 55);
        ChangeUIState(UI_State.Visit_State);
        OpenCheckLookPanel();
        OpenCloseOpenAccountBindBtn(false);
        SHMainBottomLeft(true);
        SHMainTopRightCashBar(false);
        Transform[] tempTFList = mUIReference.MainBottomLeft.GetComponentsInChildren<Transform>(true);
        Transform _tfTemp = HelperTool.FindChildTransform(tempTFList, "BFReportBtn");
        _tfTemp.gameObject.SetActiveRecursively(false);
        _tfTemp = HelperTool.FindChildTransform(tempTFList, "MapBtn");
        _tfTemp.gameObject.SetActiveRecursively(false);
        // Marks a visit as active, so the next VisitRequest or VisitGuildMemberRequest calls
        // VisitReLogin first.
        m_isVisitUser = true;

        GameData.instance.Receive_VisitInit();
    }


    #endregion
    // 打开或关闭用户情报面板
    void OpenCloseCheckLookPanel(bool isOpen)
    {
        // Same pattern as the other panels: activation together with a move between x 0 and x
        // 2500.
        mUIReference.VisitUserPanel.gameObject.SetActiveRecursively(isOpen);
        mUIReference.VisitUserPanel.localPosition = new Vector3(isOpen ? 0 : 2500, 0, 0);
    }

    // 打开情报面板方法
    void OpenCheckLookPanel()
    {
        OpenCloseCheckLookPanel(true);
    }

    // 关闭情报面板方法
    void CloseCheckLookPanel()
    {
        OpenCloseCheckLookPanel(false);
    }

    // 拜别回访的某人——无请求过多数据时
    public void RequestVisitOverFail()
    {
    }
    #endregion
}
