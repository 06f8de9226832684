/*
 * Runs UIMain's panel state machine, its per-frame polling, the main screen's show/hide toggles,
 * the width adaption of panels and item templates, and the handlers of the main buttons. It also
 * declares the fields that the rest of the partial class shares. Every state change goes through
 * ChangeUIState, which saves the state being left in m_LastUIState and passes both states to
 * UIStateTransition. Most buttons first ask the newbie guide whether their operation is blocked
 * and return at once if it is; otherwise they report the operation to the guide and then do their
 * work. The adaption methods multiply x positions or x scales by mfScreenXScale, so each must run
 * only once per panel or template.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using protocol;

/// <summary>
/// UIMain的状态、UI状态机和按钮入口.
/// </summary>
public partial class UIMain : MonoBehaviour
{
    #region UI State
    private UI_State m_LastUIState;                 //上一个UI状态
    /// <summary>
    /// ChangeUIState never writes this field; it is separate from m_LastUIState, which every state
    /// change overwrites.
    /// </summary>
    private UI_State LastUIState;                   //用钻界面打开前的状态
    private bool ShowReturnLastState;               //用钻界面关闭时是否回到LastUIState

    /// <summary>
    /// Enters a state. Leaving the action bar state puts its buttons away, and UIStateTransition
    /// then shows the main-screen extras (chat, daily reward, mail, account bind) only on Main_State.
    /// </summary>
    public void ChangeUIState(UI_State state)
    {
        // This is checked before mCurState is overwritten, so it tests the state being left;
        // re-entering PlayerAction_State from itself also puts the buttons away first.
        if (mCurState == UI_State.PlayerAction_State)
        {
            RecoverPlayerActions();
        }
        // The old state must be saved before mCurState changes. UIStateTransition still runs when
        // the new state equals the old one, with both arguments the same.
        m_LastUIState = mCurState;
        mCurState = state;
        UIStateTransition(m_LastUIState, mCurState);
    }

    /// <summary>
    /// Leaves the current panel: the upgrade panel back to the selected building's actions, which now
    /// offer to finish it (the guide's "Tap Finish Now."), every other panel to the main screen; the
    /// callers that must return elsewhere (visit, rank list, use-cash prompts) change the state themselves.
    /// </summary>
    public void ExitUIState()
    {
        // Short-circuit evaluation means CheckBuildingSelectedState is called only in the upgrade
        // state. For example, from Shop_State the state goes to Main. From BuildingUpgrade_State
        // with a building selected, nothing changes here. From BuildingUpgrade_State with none
        // selected, the state goes to Main.
        if (mCurState != UI_State.BuildingUpgrade_State || !BuildingManager.instance.CheckBuildingSelectedState())
            ChangeUIState(UI_State.Main_State);
    }
    #endregion

    #region Game Logic
    //---------战斗结果 (FightResult)---------
    private enum WarResult
    {
        ATTACK_WIN = 3,                             //金杯, 全部摧毁
    }

    public bool isGameLoginForStart;                //由启动登陆进入游戏

    /// <summary>
    /// The UI starts in mCurState (Login_State) with m_LastUIState set to it in Start, so the
    /// main-screen extras are put in the state the login screen needs.
    /// </summary>
    private void GameLogicStart()
    {
        // UIStateTransition gets the same state twice, the same call shape ChangeUIState makes
        // when a state is re-entered.
        UIStateTransition(m_LastUIState, mCurState);
    }

    /// <summary>
    /// StartInit is followed at once by OverLoading, which returns to the main screen, so the
    /// land report of the fights while offline opens one frame later.
    /// </summary>
    private void GameLogicStartInit()
    {
        // StartCoroutine ties the wait to this component, so the report opens only if UIMain's
        // GameObject is still active on the next frame.
        StartCoroutine(WaitLandFightReport());
    }

    IEnumerator WaitLandFightReport()
    {
        // Yielding 0 makes Unity resume the coroutine on the next frame; the value itself has no
        // meaning.
        yield return 0;
        LandFightReportInit();
    }

    void Update()
    {
        // Unity calls this every frame while the component is enabled; the four polls run in this
        // order whatever the current UI state.
        UpdateProtectTime();
        ShowCBOperateUpdate();
        UpdateBeAttackBox();
        UpdatePlayerLevelUp();
    }

    /// <summary>
    /// All switchable views start closed.
    /// </summary>
    private void UIViewSwitchInit()
    {
        OpenCloseShopPanel(false);
        OpenCloseInShopPanel(false);
        OpenCloseConsumePanel(false);
        ShowHideCurraheeUIPanel(false);
        ShowHideMagicWishUIPanel(false);
        StartEndShowCBOperate(false, null);
    }
    #endregion

    #region Main UI
    /// <summary>
    /// The main UI is moved off and on screen, so what each part shows is kept.
    /// </summary>
    public void ShowHideMainUIPanel(bool isShow)
    {
        OpenCloseMainUIPanel(isShow);
    }

    /// <summary>
    /// partMask picks the parts by bit: 1 bottom left, 2 bottom right, 4 top left, 8 top right,
    /// 16 top center, 32 cash bar. 55 leaves the top right, 63 is all of them.
    /// </summary>
    void SHMainUIForWar(bool isShow, int partMask = 63)
    {
        // Each bit is tested on its own, so masks add up. For example, 48 is 32 + 16 and touches
        // only the top center and the cash bar. A mask of 0 does nothing, and bits above 32 are
        // ignored.
        if ((partMask & 1) != 0) SHMainBottomLeft(isShow);
        if ((partMask & 2) != 0) SHMainBottomRight(isShow);
        if ((partMask & 4) != 0) SHMainTopLeftMove(isShow);
        if ((partMask & 8) != 0) SHMainTopRightMove(isShow);
        if ((partMask & 16) != 0) SHMainTopCenterMove(isShow);
        if ((partMask & 32) != 0) SHMainTopRightCashBar(isShow);
    }

    void SHMainBottomLeft(bool isShow)
    {
        // SetActiveRecursively sets the active flag on the object and on every child below it, so
        // a child that was switched off on its own is switched back on when its part is shown.
        mUIReference.MainBottomLeft.gameObject.SetActiveRecursively(isShow);
    }

    void SHMainBottomRight(bool isShow)
    {
        mUIReference.MainBottomRight.gameObject.SetActiveRecursively(isShow);
    }

    void SHMainTopLeftMove(bool isShow)
    {
        mUIReference.MainTopLeft.gameObject.SetActiveRecursively(isShow);
    }

    void SHMainTopCenterMove(bool isShow)
    {
        // This is called on the field itself, without .gameObject, because SetActiveRecursively is
        // a GameObject method and MainTopCenter is held as a GameObject.
        mUIReference.MainTopCenter.SetActiveRecursively(isShow);
    }

    void SHMainTopRightMove(bool isShow)
    {
        mUIReference.MainTopRight.gameObject.SetActiveRecursively(isShow);
    }

    void SHMainTopRightCashBar(bool isShow)
    {
        mUIReference.MainTopRightCashBar.gameObject.SetActiveRecursively(isShow);
    }
    #endregion

    #region Adaption
    /// <summary>
    /// Item templates are widened before the items are built from them, as the guild member item
    /// is: a background is stretched by the X scale and every other child moved by it.
    /// </summary>
    private void ItemTemplateAdaption(Transform template)
    {
        // Iterating a Transform visits only its direct children, so deeper children move with
        // their parent. With mfScreenXScale at 1.25, a background with x scale 2 becomes 2.5 and a
        // label at x 100 moves to 125, while a child at x 0 stays put. Running this twice on one
        // template would compound the factor to 1.5625.
        foreach (Transform item in template)
        {
            // The name test is case-sensitive, so only these three spellings are stretched; a
            // child named BG would be moved instead.
            if (item.name == "Background" || item.name == "background" || item.name == "back")
            {
                Vector3 Scale = item.localScale;
                Scale.x = Scale.x * mfScreenXScale;
                // Only x changes; the y and z of scale and position are kept, so heights and
                // vertical spacing are untouched.
                item.localScale = Scale;
            }
            else
            {
                Vector3 Posi = item.localPosition;
                Posi.x = Posi.x * mfScreenXScale;
                item.localPosition = Posi;
            }
        }
    }

    private void ReportUiAdaption()
    {
        // The explicit cast throws InvalidCastException if the referenced item is not a
        // GameObject.
        ItemTemplateAdaption(((GameObject)mUIReference.WarReportItem).transform);
    }

    private void ResearchUIAdaption()
    {
        // The finish panel's offset grows in proportion to the width while the center UI is
        // stretched; for example, x -200 with a scale of 1.2 becomes -240.
        Vector3 Posi = mUIReference.ResearchFinishPanel.localPosition;
        Posi.x = Posi.x * mfScreenXScale;
        mUIReference.ResearchFinishPanel.localPosition = Posi;

        Vector3 Scale = mUIReference.ResearchCenterUI.localScale;
        Scale.x = Scale.x * mfScreenXScale;
        mUIReference.ResearchCenterUI.localScale = Scale;
    }

    private void InfoUIPanelAdaption()
    {
        // The close button's x is scaled by the same factor that stretches the top bar, so the
        // button keeps its place relative to the bar.
        Vector3 Posi = mUIReference.InfoBackPanelCloseBtn.localPosition;
        Posi.x = Posi.x * mfScreenXScale;
        mUIReference.InfoBackPanelCloseBtn.localPosition = Posi;

        Vector3 Scale = mUIReference.InfoBackPanelTop.localScale;
        Scale.x = Scale.x * mfScreenXScale;
        mUIReference.InfoBackPanelTop.localScale = Scale;
    }

    private void TaskItemAdaption()
    {
        ItemTemplateAdaption(((GameObject)mUIReference.TaskItem).transform);
    }

    private void RankUIAdaption()
    {
        ItemTemplateAdaption(((GameObject)mUIReference.RankListItem).transform);
    }

    private void RankGuildUIAdaption()
    {
        ItemTemplateAdaption(((GameObject)mUIReference.RankGuildListItem).transform);
    }

    private void AccountBindAdaption()
    {
        // Only the x position is scaled; the bind button keeps its own size.
        Vector3 Posi = m_OpenAccountBindBtn.localPosition;
        Posi.x = Posi.x * mfScreenXScale;
        m_OpenAccountBindBtn.localPosition = Posi;
    }

    private void LoginPanelAdaption()
    {
        // The login and loading backgrounds are stretched in x only, so their height is untouched.
        Vector3 Scale = m_LoginPanelBG.localScale;
        Scale.x = Scale.x * mfScreenXScale;
        m_LoginPanelBG.localScale = Scale;
    }

    private void HelpPanelAdaption()
    {
        ItemTemplateAdaption(((GameObject)mUIReference.HelpItem).transform);
    }

    private void VisitPanelAdaption()
    {
        // The visited player's info sits on the left edge, as the stage info does.
        Vector3 Posi = m_visitVisitLeftTop.localPosition;
        // This x is set outright rather than multiplied, so repeated calls give the same result.
        // W_width >> 1 halves it, rounding down: 1136 gives -568, and 1137 also gives -568.
        Posi.x = -(W_width >> 1);
        m_visitVisitLeftTop.localPosition = Posi;

        Posi = m_visitReturnHouseBtn.localPosition;
        // Unlike the info block, the return button is scaled by mfScreenXScale like the buttons of
        // the other panels.
        Posi.x = Posi.x * mfScreenXScale;
        m_visitReturnHouseBtn.localPosition = Posi;
    }

    private void LoadingAdaption()
    {
        Vector3 Scale = m_LoadingPanelBG.localScale;
        Scale.x = Scale.x * mfScreenXScale;
        m_LoadingPanelBG.localScale = Scale;
    }
    #endregion

    #region Button
    public void BFReportBtnFunc()
    {
        // The guide check comes first, so a blocked button does nothing at all.
        // NewbieGuideResponse then runs before the action, and every guided button below follows
        // the same order.
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickMainReportBtn))
            return;

        NewbieGuideResponse(OperationEnum.eOpe_ClickMainReportBtn);
        // Here the state changes before the report panel opens, whereas ShopBtnFunc opens the shop
        // first and changes the state last.
        ChangeUIState(UI_State.BattleReport_Stage);
        OpenBattleReportPanel();
    }

    public void MapBtnFunc()
    {
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickMainMapBtn))
            return;

        NewbieGuideResponse(OperationEnum.eOpe_ClickMainMapBtn);
        // There is no state change here; any change of UI state is left to OpenStageMenuBtnFunc.
        OpenStageMenuBtnFunc();
    }

    public void ShopBtnFunc()
    {
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickMainShopBtn))
            return;

        NewbieGuideResponse(OperationEnum.eOpe_ClickMainShopBtn);
        OpenShop();
        // The shop handler hides the main UI itself and sets the scroll state before
        // ChangeUIState, so UIStateTransition runs with the shop already open.
        ShowHideMainUIPanel(false);
        ChangeScorllStage(ScorllState.eSS_Shop);
        ChangeUIState(UI_State.Shop_State);
    }

    public void SettingBtnFunc()
    {
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickMainSetingBtn))
            return;

        NewbieGuideResponse(OperationEnum.eOpe_ClickMainSetingBtn);
        // This handler also opens the settings panel without changing the UI state.
        OpenSystemSetPanel();
    }

    /// <summary>
    /// Confirm and cancel of a new building are guided too, so while eOpe_ClickCBOKBtn is blocked,
    /// this button neither confirms nor cancels the pending building.
    /// </summary>
    public void CBOKBtnFunc()
    {
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickCBOKBtn))
            return;

        NewbieGuideResponse(OperationEnum.eOpe_ClickCBOKBtn);
        OKNewBuilding();
    }

    public void CBCancelBtnFunc()
    {
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickCBCancelBtn))
            return;

        NewbieGuideResponse(OperationEnum.eOpe_ClickCBCancelBtn);
        CancelNewBuilding();
    }

    /// <summary>
    /// All five shop tab buttons share this shape and differ only in their guide operation and in
    /// the INSHOP_STATE passed to OpenInShop.
    /// </summary>
    public void CashShopBtnFunc()
    {
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickCashShopBtn))
            return;

        NewbieGuideResponse(OperationEnum.eOpe_ClickCashShopBtn);
        OpenInShop(INSHOP_STATE.CashShop_State);
    }

    public void SourceShopBtnFunc()
    {
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickSourceShopBtn))
            return;

        NewbieGuideResponse(OperationEnum.eOpe_ClickSourceShopBtn);
        OpenInShop(INSHOP_STATE.SourceShop_State);
    }

    public void DefenseShopBtnFunc()
    {
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickDefseShopBtn))
            return;

        NewbieGuideResponse(OperationEnum.eOpe_ClickDefseShopBtn);
        OpenInShop(INSHOP_STATE.Defense_State);
    }

    public void MilitaryShopBtnFunc()
    {
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickMilitaryShopBtn))
            return;

        NewbieGuideResponse(OperationEnum.eOpe_ClickMilitaryShopBtn);
        OpenInShop(INSHOP_STATE.MilitaryShop_State);
    }

    public void DecorateShopBtnFunc()
    {
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickDecorateShopBtn))
            return;

        NewbieGuideResponse(OperationEnum.eOpe_ClickDecorateShopBtn);
        OpenInShop(INSHOP_STATE.DecorateShop_State);
    }

    public void GoToCashShopBtnFunc()
    {
        // There is no guide check here, so this button works even while the guide blocks the shop
        // buttons.
        GoToShopBuyCash();
    }

    public void ConsumeCloseBtnFunc()
    {
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickConsumePanelCloseBtn))
            return;

        NewbieGuideResponse(OperationEnum.eOpe_ClickConsumePanelCloseBtn);
        // While the guide blocks this operation, AllConsumeClose is not called.
        AllConsumeClose();
    }

    public void OnMessageBoxYesBtnFunc()
    {
        // The message box buttons also skip the guide and only forward to the box handlers.
        BoxYesBtnFunc();
    }

    public void OnMessageBoxNoBtnFunc()
    {
        BoxCloseBtnFunc();
    }

    /// <summary>
    /// Only the actions Info to Research have guide operations, eOpe_ClickPAInfoBtn onwards in the
    /// same order; the beast actions answer the guide in their own panels.
    /// </summary>
    public void PlayerActionBtnFunc(string name)
    {
        foreach (PlayerActionItem one in PlayerActionUseList)
        {
            // Both the name and the action range must match. The break stops at the first match,
            // so one press reports at most one guide operation.
            if (one.item.name == name && one.action <= PlayerAction.Research)
            {
                // The offset is the action's raw value: an action whose value is 2 maps to the
                // operation two after eOpe_ClickPAInfoBtn. Info lines up with eOpe_ClickPAInfoBtn
                // only while Info's value is 0.
                OperationEnum userOp = (OperationEnum)((int)OperationEnum.eOpe_ClickPAInfoBtn + (int)one.action);
                // A blocked operation returns before ExecutePlayerActions, so the action never
                // runs.
                if (NewbieGuideIsShielOperation(userOp))
                    return;

                NewbieGuideResponse(userOp);
                break;
            }
        }
        // This is also reached when no item matched, for actions past Research and for unknown
        // names, so those run without any guide check.
        ExecutePlayerActions(name);
    }

    public void RenbeNorCenterBtnFunc()
    {
        GameMain.instance.Enter91Center();
    }
    #endregion

    #region Shop
    private List<List<Transform>> ShopItemList;                     //每种商店的页面
    private List<List<Transform>> InShopElementList;                //每种商店页面的全部元素
    private Dictionary<int, ShopItem> ShopBuildItemDict;
    private Dictionary<int, ProtectItem> ShopProtectItemDict;
    private Dictionary<int, ResourceItem> ShopResourceItemDict;
    private Dictionary<int, CashItem> ShopcashItemDict;
    private INSHOP_STATE inshop_state;
    private Vector3 inshop_startposi;
    private int ProtectAddIndex;
    private int ShopResourceAddIndex;
    #endregion

    #region Currahee / Practice
    private CurraheeItem[] mCurraheeItem;                           //训练队列的界面元素
    private List<CurraheeItem> mCurraheeItemList;                   //正在使用的训练队列
    private CurraheeItem curTrainCurrahee;                          //正在训练的一项
    private List<Transform> CurraheeUIElement;
    private Dictionary<int, CurraheeChoseItem> CurraheeChoseDict;
    private CURRAHEE_STATE currahee_state;
    private int TrainCurraheeTotalTime;
    private Transform mTrainStopedLabel;
    private Transform mTargetGo;
    private Transform mCurraheeTimePanel;
    private Vector3 CurraheeStartPosi;

    private PracticeItem[] mPracticeItem;
    private List<PracticeItem> mPracticeItemList;
    private PracticeItem curPracticeMagic;
    private Dictionary<int, MagicChoseItem> MagicChoseDict;
    private PRACTICE_STATE practice_state;
    private int PracticeMagicTotalTime;
    private Transform mPracticeStopedLabel;
    private Transform mPracticeTimePanel;
    private int mCurMagicId;                                        //待减少的魔法
    #endregion

    #region Main UI / Player Action / Create Building
    private Dictionary<PlayerAction, PlayerActionItem> PlayerActionItemDict;
    /// <summary>
    /// PlayerActionBtnFunc searches this list, not PlayerActionItemDict, so only buttons currently
    /// in the list can report to the guide.
    /// </summary>
    private List<PlayerActionItem> PlayerActionUseList;             //正在显示的操作按钮

    private bool NeedReflashTime;                                   //保护时间是否需要刷新
    private DateTime ProtectEndTime;
    private int show_protecttime;
    private int timing;
    private bool isBuildQueueAddBtnShow;

    private Transform mTargetBuilding;                              //正在创建的建筑
    private bool mCBOperateShow;
    private bool mCurCorrdRight;
    private bool mShowCorrdRight;
    #endregion

    #region War
    private bool WarInitFlag;
    private Dictionary<int, WarSoilderItem> WarSoilderItemDict;
    private List<WarSoilderItem> WarSoilderItemUseList;
    private WarSoilderItem curSelectSoilderItem;
    private Vector3 WarCurraheeStartPosi;
    private Vector3 curWarCurraheePosi;
    private bool mIsHasTroop;
    private List<Transform> EnemyNextPanelList;
    private List<Transform> WarInfoPanelList;
    private bool m_isTwinkle;
    private bool m_isRed;
    private List<GameObject> WarSoliderList;                        //战报里消耗的部队

    private GameObject AttackWarCup;
    private bool isLockAnim;                                        //奖杯动画进行中
    /// <summary>
    /// Fields with an initializer, like this list, exist from construction; reference fields
    /// without one stay null until assigned.
    /// </summary>
    private List<AttackWarCupAnimation> AttackWarCupAnimations = new List<AttackWarCupAnimation>();
    private WarManager warManager;
    private PassManager passManager;
    private ShowWarReportData showWarRpData;                        //动画结束前到达的战报

    private bool misStrike;                                         //反击请求中
    private ReportInfo fightOneRequestInfo;
    private PtCntUserRoleInfo FightOneRequestUser;
    #endregion

    #region Tuitu
    private Dictionary<int, WorldItemInfo> mWorldItemInfoDict = new Dictionary<int, WorldItemInfo>();
    private int mWorldOffsetY = -80;
    private UILabel m_SearchPlayerGoldNum;
    private int mTuituUseCashTuituID;
    private int mTuituUseCashPointID;
    private int mTuituCashNum;
    private bool m_isPassTuitu;
    private WarFinishData TuituWarFinishData;                       //动画结束前到达的推图结果

    private UILabel m_TuituWarGoldNum;
    private UILabel m_TuituWarCrystalNum;
    private UILabel m_TuituWarTotalDamage;
    private UILabel m_TuituWarMarrowNum;
    private UISprite m_TuituWarReportFight;
    private Transform m_TuituWarExpenseSoliderList;
    private Transform m_TuituWarPerfect;
    private List<GameObject> m_TuituWarBeastStar;
    private UISlicedSprite m_TuituWarBeastRarity;
    private UISlicedSprite m_TuituWarBeastIcon;
    private Transform m_TuituWarBeast;
    #endregion

    #region Report / Mail / Task / Help
    /// <summary>
    /// Report rows are looked up by their GameObject, so each row object maps to exactly one
    /// ReportInfo.
    /// </summary>
    private Dictionary<GameObject, ReportInfo> m_ReportDict = new Dictionary<GameObject, ReportInfo>();
    private Vector3 mReportItemInitPos = new Vector3(0, 230, 0);
    private float mReportItemOffsetY = 110;
    private float mSoldierIconOffsetX = 40;
    private int mMaxConsumeItemCount = 8;
    private int m_curSelectEnemyID;

    private List<MailInfo> mMailInfos = new List<MailInfo>();
    private int mUnreadMail;
    private UILabel mUnreadMailNumber;
    private GameObject mUnreadMailBG;
    private GameObject mBattleReportPanel_ReportView;
    private GameObject mBattleReportPanel_MailView;
    private UISprite mBattleReportPanel_ReportTab;
    private UISprite mBattleReportPanel_MailTab;
    private GameObject mBattleReportPanel_ReportScroll;
    private GameObject mBattleReportPanel_MailScroll;
    private const string TAB_ACTIVE_SPRITE = "tab_active";
    private const string TAB_INACTIVE_SPRITE = "tab_normal";
    /// <summary>
    /// This is the same 230 as the y of mReportItemInitPos.
    /// </summary>
    private const float MAIL_INIT = 230;

    private List<GameObject> mLandReportList = new List<GameObject>();
    private Vector3 mLandItemInitPos = new Vector3(0, 200, 0);
    private float mLandItemOffsetY = 90;
    private Vector3 mMapFileItemIntiPos = new Vector3(0, 200, 0);
    private float mMapFileItemOffsetY = -60;

    private Queue<TASK_ITEM> TaskItemQueue;                         //未使用的任务条目
    private List<TASK_ITEM> TaskItemList;
    private List<TASK_ITEM> TaskUseItemList;

    private Dictionary<int, HelpPanelItem> m_HelpPanelItemDict;
    private Vector3 m_HelpItemPos = new Vector3(0, 250, 0);
    #endregion

    #region Building Info
    private Dictionary<MILITARY_BUILDING_TYPE, MilitaryInfoItemParams> mMilitaryInfoParamsDict;
    /// <summary>
    /// Some of these parameter dictionaries are public and some private; the public ones can be
    /// read and replaced from outside UIMain.
    /// </summary>
    public Dictionary<WALL_BUILDING_TYPE, WallInfoItemParams> mWallInfoParamsDict;
    private Dictionary<BEAST_BUILDING_TYPE, BeastInfoItemParams> mBeastInfoParamsDict;
    public Dictionary<DEFENSE_BUILDING_TYPE, DefenseInfoItemParams> mDefenseInfoParamsDict;
    public Dictionary<SOURCE_BUILDING_TYPE, ProduceInfoItemParams> mProduceInfoParamsDict;
    private Dictionary<MILITARY_BUILDING_TYPE, MilitaryUpgradeItemParams> mMilitaryUpgradeParamsDict;
    public Dictionary<WALL_BUILDING_TYPE, WallUpgradeItemParams> mWallUpgradeParamsDict;
    public Dictionary<BEAST_BUILDING_TYPE, BeastUpgradeItemParams> mBeastUpgradeParamsDict;
    public Dictionary<DEFENSE_BUILDING_TYPE, DefenseUpgradeItemParams> mDefenseUpgradeParamsDict;
    public Dictionary<SOURCE_BUILDING_TYPE, ProduceUpgradeItemParams> mProduceUpgradeParamsDict;

    /// <summary>
    /// This is created empty here, so lookups work before anything is added.
    /// </summary>
    private Dictionary<BUILDING_TYPE, List<int>> mBuildingTypeDict = new Dictionary<BUILDING_TYPE, List<int>>();
    private BUILDING_TYPE mCurBuildingType;
    private int mCurSubBuildingType;
    private Dictionary<int, BarItemInfo> mBarItemInfoDict = new Dictionary<int, BarItemInfo>();
    private Dictionary<string, Transform> mPanelAttrDict = new Dictionary<string, Transform>();
    private Transform mLevelPanel;
    private Transform mItemList;
    private UIGrayscale2 mBuildUpgradeBtn;
    private Dictionary<int, SoldierInfoItem> mSoldierInfoItem = new Dictionary<int, SoldierInfoItem>();
    private Vector3 mInitItemPos;                                   //条目行的中心
    private int mItemOffsetX = 80;
    private int mItemOffsetBuildX = 100;
    private float mExplainLabelY = -100;
    private float mCommonY = -20;
    /// <summary>
    /// NonSerialized keeps this public field out of Unity's serialization and the inspector, so it
    /// holds only what is assigned at run time.
    /// </summary>
    [NonSerialized]
    public GameObject mBuildPreviewModle;                           //建筑预览模型
    #endregion

    #region Research / Soldier Info / Magic Info
    private List<RESEARCH_INFO> ResearchInfoList;
    private List<MAGIC_INFO> ResearchMagicInfoList;
    private List<Transform> ResearchUIPanelList;
    private List<Transform> ResearchUpgradeInfo;
    private RESEARCH_STATE research_state;
    private int curResearchShowSec;
    private bool RUI_Flag;                                          //锁住研发信息不被隐藏

    private List<Transform> SI_UpgradeSoilderBtnList;
    private List<Transform> SI_UpgradeTimePartList;
    private List<Transform> SoilderInfoPanelList;
    private int CurShowSoilderInfoID;
    private bool SoilderInfoType;                                   //true为升级界面
    private List<Transform> MI_UpgradeMagicBtnList;
    private List<Transform> MI_UpgradeTimePartList;
    private List<Transform> MagicInfoPanelList;
    private int CurShowMagicInfoID;
    private bool MagicInfoType;
    private Vector3[] mlocalposition;
    #endregion

    #region Use Cash / Message Box
    private List<Transform> UseCashUIList;
    private bool curUseCashFlag;                                    //确认时是否花钻
    private List<TNRB_DELEGATE> UseCashToDo;
    private TNRN_DELEGATE UseCahsNotToDo;

    public bool BoxPanelOpenFlag;
    private List<Transform> PromptBoxCompentList;
    private UILabel m_BoxTitle;
    private UILabel m_BoxText;
    private Transform m_MessageBoxYesBtn;
    private Transform m_MessageBoxCenterYesBtn;
    private Transform m_MessageBoxCloseBtn;
    private Transform m_MessageBoxCancelBtn;
    private MessageBoxType m_eMessageBoxType;
    private OnBoxFunc m_OnCloseFunc;
    private OnBoxFunc m_OnOkFunc;

    public bool ScrollCameraOpenFlag;                               //滚动摄像机是否打开
    private ScreenScaleEnum m_eScreenScale;
    #endregion

    #region Newbie Guide / Rank / Guild / System
    public bool m_isNewbieGuide;
    private GameObject m_NewbieGuidePanel;

    private List<RankItemInfo> mRankItemList;
    private List<RankGuildItemInfo> mRankGuildItemList;
    private GameObject mRankBackPanel;
    private GameObject mRankGuildTab;
    private GameObject mRankPlayerTab;
    private Vector3 mRankStartPosi = new Vector3(0, 270, 0);
    private Vector3 mGuildRankStartPosi = new Vector3(0, 270, 0);
    private float RankOffsetY = -60;
    private int m_curSelecltGuildID;
    private bool isLookGuildForRank;                                //从排行榜查看公会

    private Dictionary<TextLogicScript, int> m_TextLogicDict = new Dictionary<TextLogicScript, int>();
    #endregion

    #region Account Bind / Login
    private bool m_isAccountBindShow;
    private Transform m_AccountBindOpen;
    private Transform m_AccountBindPanel;
    private Transform m_OpenAccountBindBtn;
    private UIInput m_EmailInput;
    private UIInput m_PasswordInput;

    private bool m_isLoginRequest;                                  //登陆请求中
    private Transform m_FindPasswordPanel;
    private Transform m_UserLoginPanel;
    private Transform m_NetLoginPanel;
    private UIInput m_LoginEmailInput;
    private UIInput m_LoginPasswordInput;
    private UIInput m_FindPasswordEmailInput;
    private UIInput m_NetLoginAccountInput;
    private Transform m_FindPasswordBtn;
    private UISprite m_FindPassWordBtnBG;
    private Transform m_NetLoginBtn;
    private Transform m_OtherAccountsBtn;
    private UISprite m_OtherAccountBtnBG;
    private Transform m_91CenterBtn;
    private Transform m_LoginPanelBG;
    private UILabel m_GAME_VERSION;
    private Transform m_StartGame;
    private Transform m_LogoName;
    private UILabel m_LoginBoxText;
    #endregion

    #region Notice / Debris / Visit
    /// <summary>
    /// Like mBuildPreviewModle, this field is public for other code but is not serialized.
    /// </summary>
    [NonSerialized]
    public GameObject NoticePanel;
    public bool isNoticeShow;
    private NoticePanelItem noticeItem;
    private Queue<string> m_strDebrisClearName = new Queue<string>();

    private bool m_isVisitUser;                                     //访问其他玩家中
    private UILabel m_visitUserLevel;
    private UILabel m_visitUserName;
    private UILabel m_visitUserExp;
    private UILabel m_visitHonorNum;
    private UISlider m_visitSilderExp;
    private Transform m_visitVisitLeftTop;
    private Transform m_visitReturnHouseBtn;
    #endregion

    #region Build Cancel / Loading / Be Attack / Level Up
    private OnBoxFunc m_ClickBuildCancelCancelBtnFunc;
    private OnBoxFunc m_ClickBuildCancelYesBtnFunc;
    private bool m_isBuildCancelBox;
    private UILabel m_BuildCancelTitle;
    private UILabel m_BuildCancelText;

    private List<Transform> LoadingPanelList;
    private Transform m_LoadingPanelBG;
    private UISlider m_LoadingSlider;
    private UILabel m_LoadingPanelLabel;
    private bool m_isOpenLoading;

    private byte m_isAllow = 1;                                     //1 允许登陆
    private bool m_isAllowTimer;                                    //是否开始计时
    private float m_StartTimer;                                     //需要等待时间
    private float m_SecondsTimer;                                   //秒计时
    private UILabel m_BeAttackBoxTitle;
    private UILabel m_BeAttackBoxText;
    private UILabel m_BeAttackBoxTime;

    private GameObject m_PlayerLevelup;                             //升级特效
    private Animation m_PlayerLevelupAnimation;
    private Vector3 m_initPos;
    private Vector3 m_PlayerLevelPos;
    private bool m_isPlayLevelupAnim;
    private bool m_isMove;
    private float m_playTimer;
    #endregion
}
