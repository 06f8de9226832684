/*
 * Gates login and shows its countdown on a message box, through one UILogic instance that is found
 * lazily in the scene. A disallowing value from AllowOpenGame opens the box with a 240-second
 * countdown, which Update then counts down and redraws about once per second. Panels are shown or
 * hidden by moving them between x=0 and x=2500. The box's button runs whichever close callback was
 * stored when the box was last opened.
 */
using UnityEngine;

/// <summary>
/// UI控制逻辑
/// </summary>
public class UILogic : MonoBehaviour
{
    /// <summary>
    /// 获取UI脚本实例
    /// </summary>
    public static UILogic instance
    {
        get
        {
            // The lookup runs only while the cached reference is null, so later calls reuse the
            // component found on the object named UIContainer.
            if (m_UILogic == null)
            {
                //从场景中获取UI脚本实例
                m_UILogic = GameObject.Find("UIContainer").GetComponent<UILogic>();
            }
            return m_UILogic;
        }
    }

    private static UILogic m_UILogic;               //UI脚本实例

    private float m_StartTimer;                     //需要等待时间
    private bool m_isAllowTimer;                //是否开始计时

    private float m_SecondsTimer;                   //秒计时

    public Transform LoadingPanel;
    public Transform MessageBoxPanel;

    void Start()
    {
        // The box labels are assigned here, so anything that opens the box or ticks the countdown
        // needs Start to have run first.
        BoxInit();
    }
    void Update()
    {
        UpdateLand();
    }


    /// <summary>
    /// 开关登陆判断
    /// </summary>
    private byte m_isAllow = 1;
    public byte isAllow { get { return m_isAllow; } set { m_isAllow = value; } }
     
    #region 不允许登陆

    private void OpenLandFailInfo()
    {
        OpenBoxPanel(
            LanguageConfig.GetText(140209),
            LanguageConfig.GetText(140210), 
            HelperTool.IntSecondsToString((int)m_StartTimer), 
            CloseFailInfoBtn);
    }
    private void CloseFailInfoBtn()
    {
        OpenCloseBoxPanel(false);
    }
    //开关处理函数   1 允许登陆，其他值不允许登陆
    public void AllowOpenGame(byte isAllow)
    {
        //是否关闭登陆
        m_isAllow = isAllow;

        // Only 1 allows login; every other byte value closes it and starts the countdown.
        if (isAllow == 1)
        {
            //允许登陆
            OpenCloseBoxPanel(false);
        }
        else
        {
            //关闭登陆
            m_isAllowTimer = true;
            m_StartTimer = 240f;

            OpenLandFailInfo();
        }
    }

    #endregion

    #region 计时器

    void UpdateLand()
    {
        if (m_isAllowTimer)
        {
            float tempTimer = Time.deltaTime;
            // Counting stops once the value reaches 0, and it is clamped so the display never goes
            // negative.
            m_StartTimer -= tempTimer;

            //计时结束
            if (m_StartTimer <= 0)
            {
                m_StartTimer = 0;
                m_isAllowTimer = false;
            }

            m_SecondsTimer += tempTimer;
            // The accumulator is reset to 0 rather than reduced by 1, so the leftover is dropped:
            // frames of 0.5 and 0.6 seconds reach 1.1, redraw the label, and the extra 0.1 is
            // lost.
            if (m_SecondsTimer >= 1)
            {
                //更新界面信息
                m_BoxTime.text = HelperTool.IntSecondsToString((int)m_StartTimer);
                m_SecondsTimer = 0;
            }
        }
    }

    #endregion

    #region LoadingPanel

    void OpenCloseLoadingPanel(bool isOpen)
    {
        // The panel is moved off screen rather than deactivated, so its objects stay active.
        LoadingPanel.localPosition = new Vector3(isOpen ? 0 : 2500, 0f, 0f);
    }

    #endregion

    #region MessageBoxPanel

    private UILogic.OnBoxFunc m_OnCloseFunc;
    private UILogic.OnBoxFunc m_OnOkFunc;
    
    private delegate void OnBoxFunc();   //委托函数

    private UILabel m_BoxTitle;
    private UILabel m_BoxText;
    private UILabel m_BoxTime;

    void BoxInit()
    {
        Transform[] transArr = MessageBoxPanel.GetComponentsInChildren<Transform>();
        m_BoxTitle = HelperTool.FindChildTransform(transArr, "Title").GetComponent<UILabel>();
        m_BoxText = HelperTool.FindChildTransform(transArr, "Text").GetComponent<UILabel>();
        m_BoxTime = HelperTool.FindChildTransform(transArr, "Time").GetComponent<UILabel>();
    }

    void OpenCloseBoxPanel(bool isOpen)
    {
        MessageBoxPanel.transform.localPosition = new Vector3(isOpen ? 0 : 2500, 0f, 0f);
    }

    /// <summary>
    /// 开起盒子面板
    /// </summary>
    /// <param name="Title"></param>
    /// <param name="Text"></param>
    /// <param name="strTime"></param>
    /// <param name="OnCloseFunc"></param>
    void OpenBoxPanel(string Title, string Text, string strTime, OnBoxFunc OnCloseFunc)
    {
        OpenCloseBoxPanel(true);

        // Each open replaces the previous callback.
        m_OnCloseFunc = OnCloseFunc;

        m_BoxTitle.text = Title;
        m_BoxText.text = Text;
        m_BoxTime.text = strTime;
    }

    /// <summary>
    /// 按钮触发函数
    /// </summary>
    public void BoxCloseBtnFunc()
    {
        // For the login-closed box the callback is CloseFailInfoBtn, which only hides the panel,
        // so the countdown keeps running while the box is hidden.
        if (m_OnCloseFunc != null)
        {
            m_OnCloseFunc();
        }
    }
    #endregion
}
