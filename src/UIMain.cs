using UnityEngine;
using System.Collections.Generic;
using NetWork;
using protocol;
using protocol.Tips;

public partial class UIMain : MonoBehaviour
{
    private static UIMain sInstance;

    //公共状态
    private UIReference mUIReference;

    private List<GameObject> mMapFileList = new List<GameObject>();
    private int mWidth = 1228;
    private int mHeight = 768;
    private int mBaseWidth = 1024;
    private int mBaseHeight = 768;
    private bool setShopCashFlag = true;
    public UI_State mCurState = UI_State.Login_State;


    private Camera GUI_Camera;
    private Camera Main_Camera;
    private SceneMain mSceneMain;
    private GameData mGameData;

    private bool mOpenConsumePlnel;

    private bool isUseCashPanelOpen;

    // ScorllState is built from UIMain.VisitChatAndItemTypes.cs, whose eSS_ values are the ones used.
#if false
    public enum ScorllState
    {
        ScrollBlur = 0,
        ScrollOpened = 1,
        ScrollClosed = 2,
        ScrollWorldMap = 3,
		ScrollRank,
		ScrollGuildRank,
        ScrollInShop,
        ScrollMailBox,
		ScrollBoxOpen,
		ScrollLogIn,
    }
#endif

    ScorllState mScorllStage;

    public static UIMain instance
    {
        get
        {
            if (sInstance == null)
            {
                // This is a fallback for access before Start runs; it needs a GameObject named
                // "UIContainer" that carries this component.
                sInstance = GameObject.Find("UIContainer").GetComponent<UIMain>();
            }

            return sInstance;
        }
    }

    public UI_State curUIState
    {
        get { return mCurState; }
    }

    void Start()
    {
        // The instance is set here so later lookups skip the GameObject.Find fallback.
        sInstance = this;
        mSceneMain = SceneMain.instance;
        mGameData = GameData.instance;
        mUIReference = UIReference.instance;

        Main_Camera = Camera.main;
        GUI_Camera = transform.parent.camera;
        W_hight = 768;
        // Virtual height is fixed at 768 and width follows the device aspect ratio, e.g. 1920x1080
        // gives 768*1920/1080 = 1365. The multiply comes first so the integer division does not
        // truncate the ratio to 1.
        W_width = W_hight * GameSystemInfo.ScreenWidth / GameSystemInfo.ScreenHeight;

        // Scale against the 1228-wide layout, used for images and effects; at width 1365 this is
        // about 1.11.
        mfScreenScale = ((float)W_width) / ((float)mWidth);
        // Horizontal scale against the 1024 base width, used for UI elements laid out sideways; at
        // width 1365 this is about 1.33.
        mfScreenXScale = ((float)W_width) / ((float)mBaseWidth);
        // W_hight is always 768 here, so this is always 1.0; vertical layout is never stretched.
        mfScreenYScale = ((float)W_hight) / ((float)mBaseHeight);

        m_LastUIState = mCurState;
        // The scale fields above must be set before this call and before the panel init and
        // adaption steps below.
        GetScreenScale();
     

        ShopInit();
        PlayerActionInit();
        CurraheeInit();
        PracticeInit();
        UIViewSwitchInit();
        TuituUIInit();

        ResearchSoilderInit();
        ResearchMagicInit();
        SoilderInfoPanelInit();
        MagicInfoPanelInit();
        InitBuildingInfoPanel();
        UseCashPanelInit();

        BoxInit();
        BuildCancelBoxPanelInit();

        LoginBoxInit();
        AccountBindInit();
        LoginPanelInit();
        VisitUserInit();
        LoadingPanelInit();

        BeAttackBoxInit();

        PlayerLevelupInit();

        MailInit();

        // Adaption runs after every panel Init, so the transforms and start positions those set up
        // are then rescaled. Each adaption multiplies positions in place, so running it twice
        // would scale them twice.
        SelfAdaption();

        RankItemInit();
        RankGuildItemInit();

        InitSystemSetingData();

        GameLogicStart();

        ShowHideMainUIPanel(false);
    }

    /// <summary>
    /// This runs after login. The network requests below send with no wait, so their replies may
    /// come in any order.
    /// </summary>
    public void StartInit()
    {
        InitBuildingPanelParams();
    	InitTuituPanel();

        //初始化个人信息
        PlayerGameInfoInit();

        //任务初始化
        TaskInit();

        //战报消息
        NetFightReport.instance.GetMyFightReportList(1);

        //收取邮箱
        GetMails();

		//排行消息
		NetRank.instance.GetUserRank(EnumUserRankType.EURT_Honor, 1);
		NetRank.instance.GetUserRank(EnumUserRankType.EURT_GuildHonor, 1);

        NewbieGuideProc();

        UpdateText();

        AccountBindProc();

		LoginPopPrompt();

		// The camera is placed last so that it frames the login target after the panels are set
		// up.
		CameraControl.instance.ResetCamera(GameDefine.LoginCameraTargetPosi, GameDefine.LoginCameraRotaType, CameraControl.instance.MidCameraDis);

        GameLogicStartInit();
    }

    int W_hight;
    int W_width;
    public int ScreenHeigth
    {
        get { return W_hight; }
    }
    public int ScreenWidth
    {
        get { return W_width; }
    }

    float mfScreenScale;        // width和height都按照屏幕的实际高度比例进行缩放，用于图片和特效的缩放
    float mfScreenXScale;       // w方向是实际屏幕的宽度占基准屏幕的比例，用于横向UI元素按该比例进行调整
    float mfScreenYScale;       // h方向是实际屏幕的高度占基准屏幕的比例，用于竖向UI元素按该比例进行调整

    private void SelfAdaption()
    {
        // 根据屏幕比例来触发缩放
        MainUIAdaption();
        ConsumeUIAdaption();
        ScrollUIAdaption();
        ShopUIAdaption();
        InShopUIAdaption();
        CurraheeUIAdaption();
        MagicUIAdaption();
        WarCurraheeUiAdaption();
        MapUiAdaption();
        TuituReportAdaption();
        ReportUiAdaption();
        ResearchUIAdaption();
        InfoUIPanelAdaption();
        TuituInfoUIPanelAdaption();
        TaskItemAdaption();
        RankUIAdaption();
        RankGuildUIAdaption();
        AccountBindAdaption();
        LoginPanelAdaption();
        HelpPanelAdaption();
        VisitPanelAdaption();
        LoadingAdaption();

        GuildManager.instance.UIAdaption(mfScreenXScale, W_width);
        ChatManager.instance.ChatUIAdaption(mfScreenXScale, W_width);
        SummonedBeastManager.instance.BeastUIAdaption(mfScreenXScale, W_width);
		DailyRewardPanelAdaption();
    }

	private GameObject mDailyRewardButton;
    private int nowWarCup;
    private void MainUIAdaption()
    {
        List<Transform> MainUIList = HelperTool.GetChildrenTransform(mUIReference.MainUIPanel.transform, false);
        Transform LeftMainBG = HelperTool.FindChildTransform(MainUIList, "LeftMain_BG");
        Transform RightMainBG = HelperTool.FindChildTransform(MainUIList, "RightMain_BG");

        // The UI origin is at screen centre, so the left edge is at -W_width/2. The right panel
        // sits mirrored and is pulled in by its own width (localScale.x).
        float LeftX = -(W_width / 2f);
        float RightX = -(LeftX + (RightMainBG.localScale.x));

        LeftMainBG.localPosition = new Vector3(LeftX, 1, 0);
        RightMainBG.localPosition = new Vector3(RightX + 1f, 0, 0);

		mDailyRewardButton = HelperTool.FindChildTransform(MainUIList, "DailyRewardButton").gameObject;
		// This pins the button 52 units in from the right edge; W_width >> 1 is the half width.
		mDailyRewardButton.transform.localPosition = new Vector3((W_width >> 1) - 52, mDailyRewardButton.transform.localPosition.y, mDailyRewardButton.transform.localPosition.z);
    }

    private void ConsumeUIAdaption()
    {
        Vector3 Posi;

        Vector3 Scale = new Vector3();
        Scale = mUIReference.ConsumeTopUI.transform.localScale;
        // The bars are stretched to the full virtual width, so their scale x is in pixels.
        Scale.x = W_width;
        mUIReference.ConsumeTopUI.transform.localScale = Scale;

        Scale = mUIReference.ConsumeBottomUI.transform.localScale;
        Scale.x = W_width;
        mUIReference.ConsumeBottomUI.transform.localScale = Scale;

        Posi = mUIReference.ConsumeCloseBtn.transform.localPosition;
        Posi.x = Posi.x * mfScreenXScale;
        mUIReference.ConsumeCloseBtn.transform.localPosition = Posi;
    }

    private void ScrollUIAdaption()
    {
        // These anchors mark the screen corners. z = -10 keeps them in front of the other UI along
        // the GUI camera's axis.
        mUIReference.ScrollTopLeft.transform.localPosition = new Vector3(-(W_width >> 1), W_hight >> 1, -10);
        mUIReference.ScrollBottomRight.transform.localPosition = new Vector3(W_width >> 1, -(W_hight >> 1), -10);
    }

    /// <summary>
    /// The button needs a BoxCollider and the children "Background" and "FrameBG". The collider
    /// size is copied from the scaled background so that the tap area matches what is drawn.
    /// </summary>
    private void UIAdaptionShopBtn(Transform btn)
    {
        Transform BGItem = null;
        Transform FrameBGItem = null;
        BoxCollider TargetCollider = null;
        TargetCollider = btn.GetComponent<BoxCollider>();

        BGItem = btn.FindChild("Background");
        FrameBGItem = btn.FindChild("FrameBG");

        Vector3 Posi;
        Vector3 Scale;

        Posi = btn.localPosition;
        Posi.x = Posi.x * mfScreenXScale;
        btn.localPosition = Posi;

        Scale = BGItem.localScale;
        Scale.x = Scale.x * mfScreenXScale;
        BGItem.localScale = Scale;
        TargetCollider.size = Scale;

        Scale = FrameBGItem.localScale;
        Scale.x = Scale.x * mfScreenXScale;
        FrameBGItem.localScale = Scale;
    }

    private void ShopUIAdaption()
    {
        // INITCASHSHOP
        UIAdaptionShopBtn(mUIReference.CashShopBtn);

        //NEW SHOP
        UIAdaptionShopBtn(mUIReference.DefenseShopBtn);
        UIAdaptionShopBtn(mUIReference.MilitaryShopBtn);
        UIAdaptionShopBtn(mUIReference.DecorateShopBtn);
        UIAdaptionShopBtn(mUIReference.ShieldShopBtn);
        UIAdaptionShopBtn(mUIReference.SourceShopBtn);
    }

    private void InShopUIAdaption()
    {
        // The return button and the item start point are fixed offsets from the left edge.
        mUIReference.InShopReturnBtn.transform.localPosition = new Vector3(-(W_width >> 1) + 60, 348, 0);

        inshop_startposi = new Vector3(-(W_width >> 1) + 140, 0, 0);
    }

    private void CurraheeUIAdaption()
    {
        Vector3 Posi;

        Posi = mUIReference.CurraheeTimePanel.localPosition;
        Posi.x = Posi.x * mfScreenXScale;
        mUIReference.CurraheeTimePanel.localPosition = Posi;

        Vector3 Scale = mUIReference.CurraheeCenterUI.localScale;
        Scale.x = Scale.x * mfScreenXScale;
        mUIReference.CurraheeCenterUI.localScale = Scale;

        // The start point sits 108 units in from the right edge.
        CurraheeStartPosi = new Vector3((W_width >> 1) - 108, 195, 0);
    }

    private void MagicUIAdaption()
    {
        Vector3 Posi;
        Posi = mUIReference.MagicTimePanel.localPosition;
        Posi.x = Posi.x * mfScreenXScale;
        mUIReference.MagicTimePanel.localPosition = Posi;

        Vector3 Scale = mUIReference.MagicCenterUI.localScale;
        Scale.x = Scale.x * mfScreenXScale;
        mUIReference.MagicCenterUI.localScale = Scale;
    }

    private void WarCurraheeUiAdaption()
    {
        WarCurraheeStartPosi = new Vector3(-(W_width >> 1) + 89, -323, 0);

        Vector3 Scale = mUIReference.WarSoilderItemBG.localScale;
        // The extra unit stretches the background a little past the screen width.
        Scale.x = W_width + 1;
        mUIReference.WarSoilderItemBG.localScale = Scale;
    }

    private void MapUiAdaption()
    {
        Vector3 Posi;
        Vector3 Scale;

        // mWorldItemInfoDict has to be filled before SelfAdaption runs. Only x is scaled here, so
        // the map backs widen and the points spread out horizontally.
        foreach (KeyValuePair<int, WorldItemInfo> keyPair in mWorldItemInfoDict)
        {
            WorldItemInfo Item = keyPair.Value;

            Scale = Item.MapBack.transform.localScale;
            Scale.x = Scale.x * mfScreenXScale;
            Item.MapBack.transform.localScale = Scale;

            foreach (KeyValuePair<int, PointItemInfo> KeyItem in Item.PointItemDict)
            {
                PointItemInfo PointItem = KeyItem.Value;
                Posi = PointItem.tfPoint.localPosition;
                Posi.x = Posi.x * mfScreenXScale;
                PointItem.tfPoint.localPosition = Posi;
            }
        }

        Posi = mUIReference.Honor.transform.localPosition;
        Posi.x = Posi.x * mfScreenXScale;
        mUIReference.Honor.transform.localPosition = Posi;

        Posi = mUIReference.MapBackPanel.transform.localPosition;
        Posi.x = Posi.x * mfScreenXScale;
        mUIReference.MapBackPanel.transform.localPosition = Posi;

        Scale = mUIReference.MapBackPanel.transform.localScale;
        Scale.x = Scale.x * mfScreenXScale;
        mUIReference.MapBackPanel.transform.localScale = Scale;


        Posi = mUIReference.StageScrollUIPanel.transform.localPosition;
        Posi.x = Posi.x * mfScreenXScale;
        mUIReference.StageScrollUIPanel.transform.localPosition = Posi;

        Scale = mUIReference.StageScrollUIPanel.transform.localScale;
        Scale.x = Scale.x * mfScreenXScale;
        mUIReference.StageScrollUIPanel.transform.localScale = Scale;

        Posi = mUIReference.CloseWorldBtn.localPosition;
        Posi.x = Posi.x * mfScreenXScale;
        mUIReference.CloseWorldBtn.localPosition = Posi;
    }

    private void TuituInfoUIPanelAdaption()
    {
        Vector3 Posi = mInitItemPos;
        // This uses mfScreenScale, the 1228-based value, and not the X scale that the buttons
        // below use.
        Posi.x = Posi.x * mfScreenScale;
        mInitItemPos = Posi;

        Posi = mUIReference.TuituInfoBackPanelCloseBtn.transform.localPosition;
        Posi.x = Posi.x * mfScreenXScale;
        mUIReference.TuituInfoBackPanelCloseBtn.transform.localPosition = Posi;

        Posi = mUIReference.TuituInfoBackPanelReturnBtn.transform.localPosition;
        Posi.x = Posi.x * mfScreenXScale;
        mUIReference.TuituInfoBackPanelReturnBtn.transform.localPosition = Posi;
    }

	private void TuituReportAdaption() 
	{
		Vector3 temp = mUIReference.StageInfoTopLeft.transform.localPosition;
		// This snaps the element to the left screen edge.
		temp.x = -(W_width >> 1);
		mUIReference.StageInfoTopLeft.transform.localPosition = temp;

		temp = mUIReference.StageInfoTuituReturnBtn.transform.localPosition;
		temp.x = 0;
		mUIReference.StageInfoTuituReturnBtn.transform.localPosition = temp;
	}
}
