/*
 * Runs the shared network connection from a Unity component and decides when the player must log
 * in again. Start creates the static Netbase once. Each frame, Update pumps it while connected and
 * schedules a reconnect three seconds after Netbase raises SleepToConnectFlag. It also triggers a
 * re-login when an interruption check has been running for more than ten seconds. SureToReLogin
 * lets the guarded triggers prompt only once until NetControlResumeForRelogin clears it. The
 * screen-on handlers take times as text and force a re-login after a long enough absence.
 */
using UnityEngine;
using System.Collections;
using protocol;

public class NetControl : MonoBehaviour
{
    private static NetControl sInstance;
    /// <summary>
    /// Static, so it outlives this component; NetBuild and NetChat read it through the netbase
    /// property.
    /// </summary>
    private static Netbase  m_netbase;

    private bool SureToReLogin = false;//确定重登录,不再去检查
    /// <summary>
    /// While this is set, CheckNetworkInterrupt compares InterruptStartTime with
    /// Time.realtimeSinceStartup every frame.
    /// </summary>
    private bool CheckInterrupt = false;
    private float InterruptStartTime;

    public static NetControl instance
    {
        get
        {
            if (sInstance == null)
            {
                // Lets callers reach the component before Start has run, as long as an active
                // GameLogic object carries it.
                sInstance = GameObject.Find("GameLogic").GetComponent<NetControl>();
            }
            return sInstance;
        }
    }
    public static Netbase netbase
    {
        get
        {
            return m_netbase;
        }
    }
    void Start()
    {
        if (m_netbase == null)
        {
            m_netbase = new Netbase();
        }
        // InitInstance runs on every Start, even when the Netbase already existed.
        m_netbase.InitInstance();
        sInstance = this.gameObject.GetComponent<NetControl>();
    }

    public void NetControlResumeForRelogin()
    {
        SureToReLogin = false;
        CheckInterrupt = false;
        // Both guards are cleared before ReNetbase, so a new session can prompt again and an old
        // interrupt timer cannot fire.
        m_netbase.ReNetbase();
    }

    void Update()
    {
         if (m_netbase == null)
         {
             Start();
         }
         else
         {
             // Messages are pumped only while connected. The reconnect and interrupt checks run
             // either way, so a dropped link can still reconnect or time out.
             if(m_netbase.IsNetConnect)
             {
                 m_netbase.Update();
                 CheckCloseReLogin();
             }
             CheckSleepToReConnectAgent();
             
             CheckNetworkInterrupt();
             
             realtimeSinceStartup = Time.realtimeSinceStartup;
             
         }
        
    }

    void CheckSleepToReConnectAgent()
    {
        if (m_netbase.SleepToConnectFlag == true && !SureToReLogin)
        {
            // The flag is cleared before the coroutine starts, so the next frame does not start a
            // second one. While a re-login is pending, the flag is left set and ignored.
            m_netbase.SleepToConnectFlag = false;
            StartCoroutine("WaitForReConnectAgent");
        }
    }
    IEnumerator WaitForReConnectAgent()
    {
        // WaitForSeconds uses scaled time, so a Time.timeScale of 0 delays the reconnect.
        yield return new WaitForSeconds (3);
        netbase.SleepToConnectAgent();
    }
    public void StopToReConnectAgent()
    {
        m_netbase.IsNetConnect = false;
        // Stopping by name works because WaitForReConnectAgent is started with the same string.
        StopCoroutine("WaitForReConnectAgent");   
    }



    public void StartCheckInterrupt()
    {
        if (SureToReLogin)
        {
            return;
        }

        CheckInterrupt = true;
        // Each call restarts the ten-second window from now.
        InterruptStartTime = Time.realtimeSinceStartup;
    }
    void CheckNetworkInterrupt()
    {
        // Time.realtimeSinceStartup counts real seconds and ignores time scale. A window started
        // at 100.0 expires on the first frame after 110.0.
        if(CheckInterrupt && (Time.realtimeSinceStartup - InterruptStartTime)>10)
        {
            NetworkInterruptForReStart();
        }
    }
    void NetworkInterruptForReStart()
    {
        CheckInterrupt = false;
        // Pending reconnects are stopped before the guard is checked, so they are cancelled even
        // when a prompt is already showing.
        StopToReConnectAgent();
        if (SureToReLogin)
        {
            return;
        }
        SureToReLogin = true;
        UIMain.instance.PromptReLogin(1);
        
    }

    public void ResumeCheckNI()
    {
        Debug.Log("恢复");
        CheckInterrupt = false;
    }
    public void NetworkInterruptForStartLogin()
    {
        // The flag is consumed, so one failure during login gives one prompt; this path does not
        // check SureToReLogin.
        if (netbase.LoginToConnectFlag == true)
        {
            netbase.LoginToConnectFlag = false;
            if (UIMain.instance.curUIState == UIMain.UI_State.Login_State)
            {
                UIMain.instance.PromptReLogin(5); //网络中断
            }
            else
            {
                UIMain.instance.PromptReLogin(1);//网络中断
            }
        }
    }











    public void WillDisconnect(EnumLogoutReason reason)
    {
        // Logout reasons other than these two cause no action.
        switch (reason)
        {
            case EnumLogoutReason.ELR_DuplicateLogin:
                {
                    NI_DuplicateLogin();
                }break;
            case EnumLogoutReason.ELR_GmOper:
                {
                    NI_GmOper();
                }break;
        }
    }
    void NI_DuplicateLogin()
    {

        if (SureToReLogin)
        {
            return;
        }
        SureToReLogin = true;

        UIMain.instance.PromptReLogin(2);//重复登录
    }

    public void NI_GmOper()
    {
        if (SureToReLogin)
        {
            return;
        }
        SureToReLogin = true;


        UIMain.instance.PromptReLogin(3);
    }
    public void DataExceptionForReStart()
    {
        if (SureToReLogin)
        {
            return;
        }
        SureToReLogin = true;

        UIMain.instance.PromptReLogin(4);//数据异常
    }


    void CheckCloseReLogin()
    {
    }
    float realtimeSinceStartup;
    void CheckCloseReLoginForEditor()
    {
        if ((Time.realtimeSinceStartup - realtimeSinceStartup) > 10)
        {
            GameMain.instance.NIReLogin();
        }
    }

    bool CloseScreenForIOSFlag;
    double CloseScreenTime;
    public void CloseScreenForIOS(string time)
    {
        CloseScreenForIOSFlag = true;
        // double.Parse uses the current culture, so the text must use that culture's decimal
        // separator.
        CloseScreenTime = double.Parse(time);
    }
    public void OpenScreenForIOS(string time)
    {
        if (CloseScreenForIOSFlag == true)
        {
            CloseScreenForIOSFlag = false;
            if (GameMain.instance.GameLoginState == LoginState.Logined_State)
            {
                double OpenScreeTime = double.Parse(time);
                // A re-login is forced when the screen was off for more than 10 units of time, and
                // only while the player is logged in.
                if ((OpenScreeTime - CloseScreenTime) > 10)
                {
                    GameMain.instance.NIReLogin();
                }
            }
        }
    }
    public void OpenScreenForAndroid(string time)
    {
        if (GameMain.instance.GameLoginState == LoginState.Logined_State)
        {
            long OpenScreeTime = long.Parse(time);
            if (OpenScreeTime > 1000) //从主页面离开，再回来时，会以time 的方式调用
            {
                GameMain.instance.NIReLogin();
            }
        }
    }
}
