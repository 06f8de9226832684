/*
 * Runs a scripted new-player tutorial made of numbered tasks, each split into numbered steps whose
 * data (arrow, text, blocked buttons, hidden main-UI parts) come from TutorialConfig.
 * NewBieGuideInit must run first: it finds the UI pieces and fills the enter/leave tables for
 * tasks and steps that every transition goes through. Game events arrive through
 * ResponseUserOpertion, ColliderOnClick, NewbieGuideOnOKClick and the other public notifiers,
 * which check the current task and step and call EnterTaskStep or EnterTask to move on.
 * EnterTaskStep undoes the previous step (its leave hook and grayed buttons), applies the new
 * step's shared UI setup and then calls the task's own step hook. EnterTask leaves the old task,
 * reports progress through NetTask, and uses retFinishStep to start at step 1, skip the task, or
 * resume mid-task. Update keeps following arrows and the demo hand current each frame, and
 * NewbieGuideOver restores the buttons and destroys the component.
 */
using System.Collections.Generic;
using UnityEngine;
using dataconfig;
using dataprotocol;

/// <summary>
/// Lives on UIMain's tutorial panel; all progress is the pair m_TaskID and m_TaskStep, and every
/// transition goes through EnterTask or EnterTaskStep.
/// </summary>
public class NewbieGuideLogic : MonoBehaviour {
	// 主界面按钮枚举
	enum    MainUIEnum
	{
		/// <summary>
		/// Member order matches the order NewBieGuideInit adds transforms to m_MainUIElements, so a
		/// member's integer value is that element's index there; for example eMainUI_ShopBtn is 10.
		/// </summary>
		eMainUI_BottomLeft,
		eMainUI_BottomRight,
		eMainUI_TopCenter,
		eMainUI_TopLeft,
		eMainUI_TopRight,
		
		eMainUI_BFReportBtn,
		eMainUI_MapBtn,
		eMainUI_RankListBtn,
		eMainUI_RotaBtn,
		eMainUI_SettingBtn,
		eMainUI_ShopBtn,
		eMainUI_BuildQueue,
		eMainUI_ProtectTime,
		eMainUI_EXPBar,
		eMainUI_Honour,
		eMainUI_Level,
		eMainUI_PlayerName,
		eMainUI_Task,
		eMainUI_CashBar,
		eMainUI_CrystalBar,
		eMainUI_GoldBar,
	}
	// 遮罩属性枚举
	enum    ShieldBtnEnum
	{
		eShiel_None,				// 没有操作遮罩
		eShiel_CastleBtn,			// 城堡
		eShiel_GoldmineBtn,			// 金矿
		eShiel_CrystalmineBtn,		// 水晶矿
		eShiel_GoldstoreBtn,		// 金库
		eShiel_CrystalstoreBtn,		// 水晶库
		eShiel_BarracksBtn,			// 兵营
		eShiel_ArcherBtn,			// 弓箭手营地
		eShiel_TurretBtn,			// 箭塔
		eShiel_CannonBtn,			// 加农炮
		eShiel_AirdefenseBtn,		// 防空导弹
		eShiel_WallBtn,				// 城墙
		eShiel_LlaboratoryBtn,		// 实验室
	}

	/// <summary>
	/// TaskFunc is the shape of the per-task enter and leave hooks; TaskStepFunc is the shape of
	/// the per-task step hooks, which receive the step number and switch on it.
	/// </summary>
	private delegate void TaskFunc( );
	private delegate void TaskStepFunc( int TaskStep );

	/// <summary>
	/// Cached component reference, filled on the first read of instance.
	/// </summary>
	static private NewbieGuideLogic ms_NewbieGuideLogic = null;
	static public NewbieGuideLogic instance
	{
		get
		{
			if( ms_NewbieGuideLogic == null )
			{
				// Fetched from the tutorial panel held by UIMain, so that panel must exist before
				// the first access.
				ms_NewbieGuideLogic = UIMain.instance.NewbieGuidePanel.GetComponent<NewbieGuideLogic>( );
			}
			
			return ms_NewbieGuideLogic;
		}
	}

	//主界面所有控件,在新手引导界面显示
	public List<Transform> m_MainUIElements;
	/// <summary>
	/// 0 means no task has been entered yet; real tasks are 1 to 14, matching the tables built in
	/// NewBieGuideInit.
	/// </summary>
	private int m_TaskID = 0;
	public bool isArrowFollowOK{
		get{return m_isArrowFollowOK;}
	}
	/// <summary>
	/// Read-only view of the current task number for other UI code.
	/// </summary>
	public int TaskID
	{
		get{ return m_TaskID; }
	}

	/// <summary>
	/// Set by EnterTask to the task being left; EnterTask's early-return check and the step-1
	/// branch of EnterTaskStep both read it.
	/// </summary>
	private int m_LastTaskID = 0;
	/// <summary>
	/// Step number inside the current task; 0 until the first EnterTaskStep.
	/// </summary>
	private int m_TaskStep = 0;
	public int TaskStep
	{
		get{ return m_TaskStep; }
	}
	/// <summary>
	/// Step that was active before the latest EnterTaskStep; its leave hook is the one run during
	/// that call.
	/// </summary>
	private int m_LastTaskStep = 0;
	private bool m_isNewBieGuide = false;

	//添加演示手到教程界面
	private	bool m_isShowTutorialHand = false;
	
	//当前任务信息
	private TutorialInfo m_curTutorialInfo;	
	/// <summary>
	/// Config row of the current task; the step hooks read its FCParams and SEParams as ids and
	/// counts.
	/// </summary>
	public TutorialInfo curTutorialInfo
	{
		get{ return m_curTutorialInfo; }
	}
	//当前任务步信息
	private TutorialStep m_curTutorialStep;
	/// <summary>
	/// Config row of the current step; Update, IsShieldOperation, IsCanSelectBuild and the position
	/// helpers all read it.
	/// </summary>
	public TutorialStep curTutorialStep
	{
		get{ return m_curTutorialStep; }
	}
	//上一个任务的任务步信息
	private TutorialStep m_lastTutorialStep;

	//箭头动态跟随建筑
	private bool		m_isArrowFollowBuild = false;
	private int			m_buildItemID = 0;
	private bool		m_isArrowFollowOK = false;
	
	// 进入任务函数集合
	private List<TaskFunc>					m_EnterTaskFunc;
	// 离开任务函数集合
	private List<TaskFunc>					m_LeaveTaskFunc;
	// 进入教程步函数集合
	private Dictionary<int, TaskStepFunc>	m_EnterTaskStepFunc;
	// 离开教程步函数集合
	private Dictionary<int, TaskStepFunc>	m_LeaveTaskStepFunc;

	// 禁用按钮容器
	private Dictionary<OperationEnum, UIDisable>	m_DisableBtnDict;

	// 演示手
	private GameObject	m_TutorialHand;

	// 新手引导界面的控制脚本
	private	Transform		m_NewbieGuide;
	// 箭头
	public Transform		m_NewbieGuideArrow;
	// 碰撞器组件
	private	BoxCollider		m_NewbieGuideCollider;
	// 新手引导的人物
	public	Transform		m_NewbieGuideNpc;

	//新手引导文字
	public	UILabel			m_NewbieGuidText;
	//新手引导文字  点击屏幕继续
	public	UILabel			m_Continue;			

	// 战争期间兵产生
	public	Transform 		m_NewbieGuidSoilder;

	/// <summary>
	/// Stays false until NewBieGuideInit finishes, so Update does nothing before the references it
	/// uses exist.
	/// </summary>
	private bool			m_isInit = false;
	/// <summary>
	/// Main-UI element that EnterTaskStep hides at the start of every step.
	/// </summary>
	private Transform		m_Vip;
	/// <summary>
	/// Finds the tutorial's own children and the main-UI elements, builds the four hook tables and
	/// the disabled-button map, creates the demo hand hidden, and opens the tutorial layer; it must
	/// run before any EnterTask call.
	/// </summary>
	public void NewBieGuideInit( )
	{
		m_NewbieGuide = transform;
		m_isShowTutorialHand = false;
		
		// The true argument includes inactive children, so parts that start hidden are still found
		// by name.
		Transform[] NewbieGuideTrans = m_NewbieGuide.GetComponentsInChildren<Transform>( true );
		m_NewbieGuideCollider = HelperTool.FindChildTransform( NewbieGuideTrans, "Collider" ).GetComponent<BoxCollider>( );
		m_NewbieGuideArrow = HelperTool.FindChildTransform( NewbieGuideTrans, "Arrow" );
		m_NewbieGuideNpc = HelperTool.FindChildTransform( NewbieGuideTrans, "Npc" );
		m_Continue = HelperTool.FindChildTransform( NewbieGuideTrans, "continue" ).GetComponent<UILabel>( );
		m_NewbieGuidText = HelperTool.FindChildTransform( NewbieGuideTrans, "NewbieGuideText" ).GetComponent<UILabel>( );
		m_NewbieGuidSoilder = HelperTool.FindChildTransform( NewbieGuideTrans, "Soilder" );

		// A list assigned from the Inspector is reused but emptied, so a repeated init does not
		// append a second set and shift every index.
		if( m_MainUIElements != null )
		{
			m_MainUIElements.Clear( );
		}
		else
		{
			m_MainUIElements = new List<Transform>( );
		}
		
		// Searched under the main UI panel so that EnterTaskStep's reactivation of that panel also
		// brings back elements a step hid.
		Transform[] ElementsTrans = UIReference.instance.MainUIPanel.GetComponentsInChildren<Transform>( true );
		
		// The Add order defines the indexes used by MainUIHideBtn in EnterTaskStep and matches
		// MainUIEnum; inserting or reordering a line shifts every later index.
		m_MainUIElements.Add( HelperTool.FindChildTransform( ElementsTrans, "BottomLeft" ) );
		m_MainUIElements.Add( HelperTool.FindChildTransform( ElementsTrans, "BottomRight" ) );
		m_MainUIElements.Add( HelperTool.FindChildTransform( ElementsTrans, "TopCenter" ) );
		m_MainUIElements.Add( HelperTool.FindChildTransform( ElementsTrans, "TopLeft" ) );
		m_MainUIElements.Add( HelperTool.FindChildTransform( ElementsTrans, "TopRight" ) );
		m_MainUIElements.Add( HelperTool.FindChildTransform( ElementsTrans, "BFReportBtn" ) );
		m_MainUIElements.Add( HelperTool.FindChildTransform( ElementsTrans, "MapBtn" ) );
		m_MainUIElements.Add( HelperTool.FindChildTransform( ElementsTrans, "RankListBtn" ) );
		m_MainUIElements.Add( HelperTool.FindChildTransform( ElementsTrans, "RotaBtn" ) );
		m_MainUIElements.Add( HelperTool.FindChildTransform( ElementsTrans, "SettingBtn" ) );
		m_MainUIElements.Add( HelperTool.FindChildTransform( ElementsTrans, "ShopBtn" ) );
		m_MainUIElements.Add( HelperTool.FindChildTransform( ElementsTrans, "BuildQueue" ) );
		m_MainUIElements.Add( HelperTool.FindChildTransform( ElementsTrans, "ProtectTime" ) );
		m_MainUIElements.Add( HelperTool.FindChildTransform( ElementsTrans, "EXPBar" ) );
		m_MainUIElements.Add( HelperTool.FindChildTransform( ElementsTrans, "Honour" ) );
		m_MainUIElements.Add( HelperTool.FindChildTransform( ElementsTrans, "Level" ) );
		m_MainUIElements.Add( HelperTool.FindChildTransform( ElementsTrans, "PlayerName" ) );
		m_MainUIElements.Add( HelperTool.FindChildTransform( ElementsTrans, "Task" ) );
		m_MainUIElements.Add( HelperTool.FindChildTransform( ElementsTrans, "CashBar" ) );
		m_MainUIElements.Add( HelperTool.FindChildTransform( ElementsTrans, "CrystalBar" ) );
		m_MainUIElements.Add( HelperTool.FindChildTransform( ElementsTrans, "GoldBar" ) );
		m_Vip 		  = HelperTool.FindChildTransform( ElementsTrans, "Vip" );

		// The task lists are zero-based, so task N sits at index N-1, while the step dictionaries
		// are keyed by task number; for task 5 that is m_EnterTaskFunc[4] and
		// m_EnterTaskStepFunc[5].
		m_EnterTaskFunc = new List<TaskFunc>( );
		m_LeaveTaskFunc = new List<TaskFunc>( );
		m_EnterTaskStepFunc = new Dictionary<int, TaskStepFunc>( );
		m_LeaveTaskStepFunc = new Dictionary<int, TaskStepFunc>( );

		m_EnterTaskFunc.Add( new TaskFunc( this.EnterTask_1 ) );
		m_EnterTaskFunc.Add( new TaskFunc( this.EnterTask_2 ) );
		m_EnterTaskFunc.Add( new TaskFunc( this.EnterTask_3 ) );
		m_EnterTaskFunc.Add( new TaskFunc( this.EnterTask_4 ) );
		m_EnterTaskFunc.Add( new TaskFunc( this.EnterTask_5 ) );
		m_EnterTaskFunc.Add( new TaskFunc( this.EnterTask_6 ) );
		m_EnterTaskFunc.Add( new TaskFunc( this.EnterTask_7 ) );
		m_EnterTaskFunc.Add( new TaskFunc( this.EnterTask_8 ) );
		m_EnterTaskFunc.Add( new TaskFunc( this.EnterTask_9 ) );
		m_EnterTaskFunc.Add( new TaskFunc( this.EnterTask_10 ) );
		m_EnterTaskFunc.Add( new TaskFunc( this.EnterTask_11 ) );
		m_EnterTaskFunc.Add( new TaskFunc( this.EnterTask_12 ) );
		m_EnterTaskFunc.Add( new TaskFunc( this.EnterTask_13 ) );
		m_EnterTaskFunc.Add( new TaskFunc( this.EnterTask_14 ) );


		// Leave hooks use the same N-1 indexing as the enter list; EnterTask reads them with the
		// previous task number.
		m_LeaveTaskFunc.Add( new TaskFunc( this.LeaveTask_1 ) );
		m_LeaveTaskFunc.Add( new TaskFunc( this.LeaveTask_2 ) );
		m_LeaveTaskFunc.Add( new TaskFunc( this.LeaveTask_3 ) );
		m_LeaveTaskFunc.Add( new TaskFunc( this.LeaveTask_4 ) );
		m_LeaveTaskFunc.Add( new TaskFunc( this.LeaveTask_5 ) );
		m_LeaveTaskFunc.Add( new TaskFunc( this.LeaveTask_6 ) );
		m_LeaveTaskFunc.Add( new TaskFunc( this.LeaveTask_7 ) );
		m_LeaveTaskFunc.Add( new TaskFunc( this.LeaveTask_8 ) );
		m_LeaveTaskFunc.Add( new TaskFunc( this.LeaveTask_9 ) );
		m_LeaveTaskFunc.Add( new TaskFunc( this.LeaveTask_10 ) );
		m_LeaveTaskFunc.Add( new TaskFunc( this.LeaveTask_11 ) );
		m_LeaveTaskFunc.Add( new TaskFunc( this.LeaveTask_12 ) );

		m_LeaveTaskFunc.Add( new TaskFunc( this.LeaveTask_13 ) );
		m_LeaveTaskFunc.Add( new TaskFunc( this.LeaveTask_14 ) );



		// Every task 1 to 14 must have an entry here, because EnterTaskStep indexes this
		// dictionary directly with no ContainsKey check.
		m_EnterTaskStepFunc.Add( 1,  new TaskStepFunc( this.EnterTask_1Step  ) );
		m_EnterTaskStepFunc.Add( 2,  new TaskStepFunc( this.EnterTask_2Step  ) );
		m_EnterTaskStepFunc.Add( 3,  new TaskStepFunc( this.EnterTask_3Step  ) );
		m_EnterTaskStepFunc.Add( 4,  new TaskStepFunc( this.EnterTask_4Step  ) );
		m_EnterTaskStepFunc.Add( 5,  new TaskStepFunc( this.EnterTask_5Step  ) );
		m_EnterTaskStepFunc.Add( 6,  new TaskStepFunc( this.EnterTask_6Step  ) );
		m_EnterTaskStepFunc.Add( 7,  new TaskStepFunc( this.EnterTask_7Step  ) );
		m_EnterTaskStepFunc.Add( 8,  new TaskStepFunc( this.EnterTask_8Step  ) );
		m_EnterTaskStepFunc.Add( 9,  new TaskStepFunc( this.EnterTask_9Step  ) );
		m_EnterTaskStepFunc.Add( 10, new TaskStepFunc( this.EnterTask_10Step ) );
		m_EnterTaskStepFunc.Add( 11, new TaskStepFunc( this.EnterTask_11Step ) );
		m_EnterTaskStepFunc.Add( 12, new TaskStepFunc( this.EnterTask_12Step ) );
		m_EnterTaskStepFunc.Add( 13, new TaskStepFunc( this.EnterTask_13Step ) );
		m_EnterTaskStepFunc.Add( 14, new TaskStepFunc( this.EnterTask_14Step ) );

		// The leave-step handlers carry the LevelTask prefix; EnterTaskStep and NewbieGuideOver
		// look them up by task number.
		m_LeaveTaskStepFunc.Add( 1,  new TaskStepFunc( this.LevelTask_1Step  ) );
		m_LeaveTaskStepFunc.Add( 2,  new TaskStepFunc( this.LevelTask_2Step  ) );
		m_LeaveTaskStepFunc.Add( 3,  new TaskStepFunc( this.LevelTask_3Step  ) );
		m_LeaveTaskStepFunc.Add( 4,  new TaskStepFunc( this.LevelTask_4Step  ) );
		m_LeaveTaskStepFunc.Add( 5,  new TaskStepFunc( this.LevelTask_5Step  ) );
		m_LeaveTaskStepFunc.Add( 6,  new TaskStepFunc( this.LevelTask_6Step  ) );
		m_LeaveTaskStepFunc.Add( 7,  new TaskStepFunc( this.LevelTask_7Step  ) );
		m_LeaveTaskStepFunc.Add( 8,  new TaskStepFunc( this.LevelTask_8Step  ) );
		m_LeaveTaskStepFunc.Add( 9,  new TaskStepFunc( this.LevelTask_9Step  ) );
		m_LeaveTaskStepFunc.Add( 10, new TaskStepFunc( this.LevelTask_10Step ) );
		m_LeaveTaskStepFunc.Add( 11, new TaskStepFunc( this.LevelTask_11Step ) );
		m_LeaveTaskStepFunc.Add( 12, new TaskStepFunc( this.LevelTask_12Step ) );
		m_LeaveTaskStepFunc.Add( 13, new TaskStepFunc( this.LevelTask_13Step ) );
		m_LeaveTaskStepFunc.Add( 14, new TaskStepFunc( this.LevelTask_14Step ) );
		

		// Both task counters start at 0 so the first EnterTask(1) runs no leave hook.
		m_TaskID = 0;
		m_LastTaskID = 0;

		// A new map each init, so InitDisableBtnDict's Add calls do not collide with keys from an
		// earlier run.
		m_DisableBtnDict = new Dictionary<OperationEnum, UIDisable>( );

		InitDisableBtnDict( );

		// The hand prefab is created once and kept hidden until a step sets m_isShowTutorialHand
		// and Update reveals it.
		if( m_TutorialHand == null )
		{
			m_TutorialHand = HelperTool.NewGameObject( "GameObject/object/tutorial" );
		}

		m_TutorialHand.SetActiveRecursively( false );
		// The soldier panel is shown only by task 3 step 2 and is hidden again at the start of
		// every step.
		m_NewbieGuidSoilder.gameObject.SetActiveRecursively( false );
		// Opens the tutorial layer in UIMain; NewbieGuideOver closes it again with false.
		UIMain.instance.OpenCloseNewBieGuide( true );
		// Screen taps do not advance anything until a step hook enables the collider.
		m_NewbieGuideCollider.enabled = false;
		m_isInit = true;
	}

	/// <summary>
	/// Binds each blockable operation to a fixed slot of
	/// UIReference.instance.NewbieGuidDisableBtnList, 57 slots from 0 to 56, so that list must be
	/// at least that long and in this order; a slot may hold null, which later readers log and
	/// skip.
	/// </summary>
	private void InitDisableBtnDict( )
	{
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInfoOrUpgradePanelCloseBtn, 	UIReference.instance.NewbieGuidDisableBtnList[ 0]  );
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickConsumePanelCloseBtn, 		UIReference.instance.NewbieGuidDisableBtnList[ 1]  );	
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickCashShopBtn, 					UIReference.instance.NewbieGuidDisableBtnList[ 2]  );	
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickDefseShopBtn, 				UIReference.instance.NewbieGuidDisableBtnList[ 3]  );	
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickMilitaryShopBtn, 				UIReference.instance.NewbieGuidDisableBtnList[ 4]  );	
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickDecorateShopBtn, 				UIReference.instance.NewbieGuidDisableBtnList[ 5]  );	
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickShieldShopBtn, 				UIReference.instance.NewbieGuidDisableBtnList[ 6]  );	
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickSourceShopBtn,				UIReference.instance.NewbieGuidDisableBtnList[ 7]  );	
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickPAInfoBtn,					UIReference.instance.NewbieGuidDisableBtnList[ 8]  );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickPAUpgradeBtn,					UIReference.instance.NewbieGuidDisableBtnList[ 9]  );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickPACancelBtn,					UIReference.instance.NewbieGuidDisableBtnList[ 10] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickPAFilishBtn,					UIReference.instance.NewbieGuidDisableBtnList[ 11] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickPAGatherGoldBtn,				UIReference.instance.NewbieGuidDisableBtnList[ 12] );			
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickPAGatherCrystalBtn,			UIReference.instance.NewbieGuidDisableBtnList[ 13] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickPATrainSoldiersBtn,			UIReference.instance.NewbieGuidDisableBtnList[ 14] );	
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickPASoldiersUpgradeBtn,			UIReference.instance.NewbieGuidDisableBtnList[ 15] );			
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickReturnShopBtn,				UIReference.instance.NewbieGuidDisableBtnList[ 16] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickTuituReturnBtn,				UIReference.instance.NewbieGuidDisableBtnList[ 17] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickFindPlayerBtn, 				UIReference.instance.NewbieGuidDisableBtnList[ 18] );	
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShopShield1Btn,				UIReference.instance.NewbieGuidDisableBtnList[ 19] );				
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShopGoldmineBtn, 	  		UIReference.instance.NewbieGuidDisableBtnList[ 20] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShopShield2Btn, 	  		UIReference.instance.NewbieGuidDisableBtnList[ 21] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShopCrystalmineBtn, 	  	UIReference.instance.NewbieGuidDisableBtnList[ 22] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShopShield3Btn, 	  		UIReference.instance.NewbieGuidDisableBtnList[ 23] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShopGoldstoreBtn,	  		UIReference.instance.NewbieGuidDisableBtnList[ 24] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShopCrystalstoreBtn,  		UIReference.instance.NewbieGuidDisableBtnList[ 25] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShopHouseBtn, 		  		UIReference.instance.NewbieGuidDisableBtnList[ 26] );	
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShopBarracksBtn, 	  		UIReference.instance.NewbieGuidDisableBtnList[ 27] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShopArcherBtn, 		  		UIReference.instance.NewbieGuidDisableBtnList[ 28] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShopTurretBtn, 		  		UIReference.instance.NewbieGuidDisableBtnList[ 29] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShopCannonBtn, 		  		UIReference.instance.NewbieGuidDisableBtnList[ 30] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShopAirdefenseBtn,	  		UIReference.instance.NewbieGuidDisableBtnList[ 31] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShopWallBtn, 		  		UIReference.instance.NewbieGuidDisableBtnList[ 32] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShopLaboratoryBtn,	  		UIReference.instance.NewbieGuidDisableBtnList[ 33] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShopeMagictower,	  		UIReference.instance.NewbieGuidDisableBtnList[ 34] );				
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickTuituWarReturnHouseBtn, 	  	UIReference.instance.NewbieGuidDisableBtnList[ 35] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickCBCancelBtn, 			  		UIReference.instance.NewbieGuidDisableBtnList[ 36] );				
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickUseCashCloseBtn, 		  		UIReference.instance.NewbieGuidDisableBtnList[ 37] );				
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickCloseWorldBtn,		  		UIReference.instance.NewbieGuidDisableBtnList[ 38] );				
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShopshocktower,		  		UIReference.instance.NewbieGuidDisableBtnList[ 39] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShopbombsmall,		  		UIReference.instance.NewbieGuidDisableBtnList[ 40] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShopgod,			  		UIReference.instance.NewbieGuidDisableBtnList[ 41] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShopbombbig,		  		UIReference.instance.NewbieGuidDisableBtnList[ 42] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShopbombair,		  		UIReference.instance.NewbieGuidDisableBtnList[ 43] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShoptrap,			  		UIReference.instance.NewbieGuidDisableBtnList[ 44] );			
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShopguild,			  		UIReference.instance.NewbieGuidDisableBtnList[ 45] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShopwarehouse,		  		UIReference.instance.NewbieGuidDisableBtnList[ 46] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShoppound,			  		UIReference.instance.NewbieGuidDisableBtnList[ 47] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickInShopcrystaltowers,	  		UIReference.instance.NewbieGuidDisableBtnList[ 48] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickBeastManagerBtn,  			UIReference.instance.NewbieGuidDisableBtnList[ 49] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickBeastSummoneBtn,  			UIReference.instance.NewbieGuidDisableBtnList[ 50] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickBeastUICloseBtn,				UIReference.instance.NewbieGuidDisableBtnList[ 51] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickBeastCashSummoneBtn,  		UIReference.instance.NewbieGuidDisableBtnList[ 52] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickBeastReputationSummoneBtn,  	UIReference.instance.NewbieGuidDisableBtnList[ 53] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickBeastSupperCashSummoneBtn,  	UIReference.instance.NewbieGuidDisableBtnList[ 54] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickBeastBackManagementUIBtn,  	UIReference.instance.NewbieGuidDisableBtnList[ 55] );		
		m_DisableBtnDict.Add( OperationEnum.eOpe_ClickBeastSummonAgainUseCashBtn,  	UIReference.instance.NewbieGuidDisableBtnList[ 56] );		
	}

	/// <summary>
	/// Ends the tutorial for good: returns every mapped button to normal, runs the current task's
	/// leave hook for the current step, moves the NPC off screen, tells UIMain to resume normal
	/// play, and destroys this object.
	/// </summary>
	public void NewbieGuideOver( )
	{
		var iter = m_DisableBtnDict.GetEnumerator( );
		while( iter.MoveNext( ) )
		{//禁用按钮恢复正常
			// Restores every mapped button, not only those the current step blocked, since nothing
			// should stay grayed after the tutorial.
			UIDisable temp = iter.Current.Value;
			if( temp == null )
			{
				// A null slot is logged by its operation key so the missing UI reference can be
				// found.
				Debug.Log( iter.Current.Key );
				continue;
			}
			temp.ShowNormal( );
		}

		//清理掉演示层的preferb
		if( m_LeaveTaskStepFunc.ContainsKey( m_TaskID ) )
		{
			// The ContainsKey check covers m_TaskID 0, for which no hook exists; otherwise this
			// undoes whatever the current step's enter hook set up, such as a reparented arrow.
			m_LeaveTaskStepFunc[m_TaskID]( m_TaskStep );
		}
		// 把新手引导人移除界面
		m_NewbieGuideNpc.localPosition = new Vector3( 2500, 0, 0 );
		// 新手引导关闭，回到正常流程
		UIMain.instance.OpenCloseNewBieGuide( false );
		UIMain.instance.NewbieGuideOver( );

		// Destroying the object ends Update and every later event for this guide.
		GameObject.Destroy( gameObject );

	}

	/// <summary>
	/// Moves a following arrow each frame and shows the demo hand when it may appear.
	/// </summary>
	void Update( )
	{
		if ( m_isInit == false )	{	return;	}
		
		// Only arrow types that track moving targets are handled here; static arrows are placed
		// once in EnterTaskStep.
		if( m_curTutorialStep != null && m_curTutorialStep.isShowArrow == 1 )
		{
			switch( m_curTutorialStep.arrowType )
			{//箭头动态跟随	
						
				case ArrowType.eArrowType_FollowBuildOK:
				    // Tracks the build-confirm button and adds the offset for the current screen
				    // ratio from GetArrowPosi.
				    m_NewbieGuideArrow.position = UIReference.instance.CBOKBtn.position + GetArrowPosi( );
					break;
				case ArrowType.eArrowType_FollowBuild:
				    // ATParams[0] is the building id looked up by NewbieGuideGetBuildInfo; its
				    // world position is converted through the main camera to screen space.
				    Vector3 buildPos = NewbieGuideGetBuildInfo( m_curTutorialStep.ATParams[0] ).BuildingTF.position;
					Vector3 buildPosInScreen = Camera.main.WorldToScreenPoint( buildPos );
					// ScreenToWorldPoint uses z as the distance in front of the camera, so this
					// fixes how far in front of the UI camera the converted point lies.
					buildPosInScreen.z = 650f;
					
					// The screen point is turned back into world space with the UI camera so the
					// arrow, which lives in the UI hierarchy, sits over the building on screen.
					Vector3 WorldPos = UIMain.instance.transform.parent.camera.ScreenToWorldPoint( buildPosInScreen );
					m_NewbieGuideArrow.position = WorldPos;
					// The ratio offset is added after the conversion, so it is in UI world units,
					// not screen pixels.
					m_NewbieGuideArrow.position += GetArrowPosi();
					break;
			}			
		}
		
		
		// The hand is shown only once the loading shade has fully closed; SetTutorialHandShow
		// returns early when the state already matches, so calling it every frame is cheap.
		if( m_TutorialHand != null && m_isShowTutorialHand && LoadingShadeScript.instance.GetShadeState( ) == LoadingShadeScript.SHADE_STATE.Close_State )
		{
			SetTutorialHandShow( m_isShowTutorialHand );
		}
	}

	/// <summary>
	/// Central hook for UI and world events. Each case checks the current task, and sometimes the
	/// step, then enters a step or the next task; other operations fall through to break. Most
	/// cases test only the task, so the step reached depends on which operation arrived. Task 1
	/// trace: main shop to step 4, defense shop to 5, turret shop item to 6, build confirm to 7,
	/// select turret to 8, finish to 9, turret construction done to task 2.
	/// </summary>
	public void ResponseUserOpertion( OperationEnum UserOperation )
	{
		switch( UserOperation )
		{
			case OperationEnum.eOpe_ClickInfoOrUpgradePanelCloseBtn:
				break;
			case OperationEnum.eOpe_ClickConsumePanelCloseBtn:
				break;
			case OperationEnum.eOpe_ClickCashShopBtn:
				break;
			case OperationEnum.eOpe_ClickDefseShopBtn:
				// Opening the defense shop moves task 1 to step 5, whose hook pins the arrow to a
				// shop item.
				if( m_TaskID == 1 )
				{
					EnterTaskStep( 5 );
				}
				break;
			case OperationEnum.eOpe_ClickMilitaryShopBtn:
				// Tasks 8 and 13 both reach their arrow step 4 when the military shop opens.
				switch( m_TaskID )
				{
				case 8:
					EnterTaskStep( 4 );
					break;
				case 13:
					EnterTaskStep( 4 );
					break;
				}
				break;
			case OperationEnum.eOpe_ClickDecorateShopBtn:
				break;
			case OperationEnum.eOpe_ClickShieldShopBtn:
				break;
			case OperationEnum.eOpe_ClickSourceShopBtn:
				// Tasks 5, 6 and 7 share a layout: opening the resource shop is their step 4.
				switch( m_TaskID )
				{
				case 5:
					EnterTaskStep( 4 );
					break;
				case 6:
					EnterTaskStep( 4 );
					break;
				case 7:
					EnterTaskStep( 4 );
					break;
				}
				break;
			case OperationEnum.eOpe_ClickInShopShield1Btn:
				break;
			case OperationEnum.eOpe_ClickInShopShield2Btn:
				break;
			case OperationEnum.eOpe_ClickInShopShield3Btn:
				break;
			case OperationEnum.eOpe_ClickInShopGoldmineBtn:
				break;
			case OperationEnum.eOpe_ClickInShopCrystalmineBtn:
				// The shop item that matches the task's building moves it to step 5; the three
				// cases below do the same for tasks 6, 7, 8 and 13.
				if( m_TaskID == 5 )
				{
					EnterTaskStep(5);
				}
				break;
			case OperationEnum.eOpe_ClickInShopGoldstoreBtn:
				if( m_TaskID == 6 )
				{
					EnterTaskStep( 5 );
				}
				break;
			case OperationEnum.eOpe_ClickInShopCrystalstoreBtn:
				if( m_TaskID == 7 )
				{
					EnterTaskStep( 5 );
				}
				break;
			case OperationEnum.eOpe_ClickInShopHouseBtn:
				break;
			case OperationEnum.eOpe_ClickInShopBarracksBtn:
				if( m_TaskID == 8 )
				{
					EnterTaskStep( 5 );
				}
				break;
			case OperationEnum.eOpe_ClickInShoppound:
				if( m_TaskID == 13 )
				{
					EnterTaskStep( 5 );
				}
				break;
			case OperationEnum.eOpe_ClickInShopArcherBtn:
				break;
			case OperationEnum.eOpe_ClickInShopTurretBtn:
				if( m_TaskID == 1 )
				{
					EnterTaskStep( 6 );
				}
				break;
			case OperationEnum.eOpe_ClickInShopCannonBtn:
				break;
			case OperationEnum.eOpe_ClickInShopAirdefenseBtn:
				break;
			case OperationEnum.eOpe_ClickInShopWallBtn:
				break;
			case OperationEnum.eOpe_ClickInShopLaboratoryBtn:
				break;
			
			// Opening the world map is task 10's step 3, where the arrow is pinned to a world
			// button.
			case OperationEnum.eOpe_ClickMainMapBtn:
				switch( m_TaskID )
				{
				case 10:
					EnterTaskStep( 3 );					
					break;
				}	
				break;
			case OperationEnum.eOpe_ClickMainReportBtn:
				break;
			case OperationEnum.eOpe_ClickMainRankListBtn:
				break;
			case OperationEnum.eOpe_ClickMainShopBtn:
				// Opening the main shop is step 3 of the building tasks, but step 4 for task 1,
				// which has an extra step.
				switch( m_TaskID )
				{					
				case 1:
					EnterTaskStep( 4 );
					break;
				case 8:
					EnterTaskStep( 3 );
					break;
				case 5:
					EnterTaskStep( 3 );
					break;
				case 6:
					EnterTaskStep( 3 );
					break;
				case 7:
					EnterTaskStep( 3 );
					break;
				case 13:
					EnterTaskStep( 3 );
					break;
				}
				break;
			case OperationEnum.eOpe_ClickMainSetingBtn:
				break;
			case OperationEnum.eOpe_ClickMainRatoBtn:
				break;
			case OperationEnum.eOpe_ClickMainTaskBtn:
				break;
			// Confirming a building placement; task 1 goes to step 7, the other building tasks to
			// step 6.
			case OperationEnum.eOpe_ClickCBOKBtn:
				switch( m_TaskID )
				{
				case 1 :
					EnterTaskStep( 7 );
					break;
				case 8:
					EnterTaskStep( 6 );
					break;
				case 5:
					EnterTaskStep( 6 );
					break;
				case 6:
					EnterTaskStep( 6 );
					break;
				case 7:
					EnterTaskStep( 6 );
					break;
				}

				break;
			case OperationEnum.eOpe_ClickCBCancelBtn:
				break;
			case OperationEnum.eOpe_ClickPAInfoBtn:			
				break;
			case OperationEnum.eOpe_ClickPAUpgradeBtn:
				// Task 11 step 4 follows the upgrade button on the building action panel.
				if( m_TaskID == 11 )
				{
					EnterTaskStep( 4 );
				}
				break;
			case OperationEnum.eOpe_ClickPACancelBtn:
				break;
			case OperationEnum.eOpe_ClickPAFilishBtn:
				// Speed-finishing construction: step 9 for task 1, step 8 for tasks 5 to 8, step 6
				// for the upgrade in task 11.
				switch( m_TaskID )
				{
				case 1 :
					EnterTaskStep( 9 );
					break;
				case 5:
					EnterTaskStep( 8 );
					break;
				case 6:
					EnterTaskStep( 8 );
					break;
				case 7:
					EnterTaskStep( 8 );
					break;
				case 8:
					EnterTaskStep( 8 );
					break;
				case 11:
					EnterTaskStep( 6 );
					break;
				}

				break;
			case OperationEnum.eOpe_ClickPAGatherGoldBtn:
				break;
			case OperationEnum.eOpe_ClickPAGatherCrystalBtn:
				break;
			case OperationEnum.eOpe_ClickPATrainSoldiersBtn:			
				// The train button on the building panel is task 9's step 4.
				switch( m_TaskID )
				{
				case 9:
					EnterTaskStep( 4 );
					break;

				}
				break;
			case OperationEnum.eOpe_ClickCancelSelectBuild:
				break;
			case OperationEnum.eOpe_ClickReturnShopBtn:
				break;
			case OperationEnum.eOpe_ClickSelectBuildMove:			
				break;
			case OperationEnum.eOpe_ClickNotSelectBuild:
				break;
			case OperationEnum.eOpe_ClickBuildQueueAddBtn:
				// Adding a build-queue slot is task 4's step 2; the use-cash confirm below then
				// finishes task 4.
				if( m_TaskID == 4 )
				{
					EnterTaskStep( 2 );
				}
				break;
			case OperationEnum.eOpe_ClickProtectTimeAddBtn:			
				break;
			case OperationEnum.eOpe_ClickDispatchTroops:
				// Task 3 step 3 moves on only once the count for troop type SEParams[0] has
				// reached 0 or below, i.e. after every granted troop has been sent out.
				if( m_TaskID == 3 && m_TaskStep == 3 && GameData.instance.BuildTroopInfoDict[m_curTutorialInfo.SEParams[0]].Num <= 0 )
				{
					EnterTaskStep( 4 );
				}
				break;
			case OperationEnum.eOpe_ClickSelectDispatchTroops:			
				break;
			case OperationEnum.eOpe_ClickNewbieGuideOKBtn:
				break;
			case OperationEnum.eOpe_ClickSelectWorldBtn:
				// Task 10's world-map path: select world goes to step 4, select stage to step 5,
				// attack to step 6.
				switch( m_TaskID )
				{
				case 10:
					EnterTaskStep( 4 );
					break;
				}	
				break;
			case OperationEnum.eOpe_ClickSelectStageBtn:
				switch( m_TaskID )
				{
				case 10:
					EnterTaskStep( 5 );
					break;
				}	
				break;
			case OperationEnum.eOpe_ClickCancelSelectStageBtn:
				break;
			case OperationEnum.eOpe_ClickAttackBtn:
				switch( m_TaskID )
				{
				case 10:
					EnterTaskStep( 6 );
					break;
				}	
				break;
			// For task 3 only step 5, reached after a win in NewbieGuideOnTuituFilish, moves on;
			// task 10 moves on from any step.
			case OperationEnum.eOpe_ClickTuituOverOK:
				switch( m_TaskID )
				{
				case 3:
					switch( m_TaskStep )
					{
					case 5:
						EnterTask( m_TaskID + 1 );
						break;
					}
					break;
				case 10:
					EnterTask( m_TaskID + 1 );
					break;
				}
				break;
			case OperationEnum.eOpe_ClickTrainSoldiersBtn:
				break;
			case OperationEnum.eOpe_ClickCurraheeUseCash:
				break;
			case OperationEnum.eOpe_ClickUseCashOKBtn:
				// Only task 4 at step 2 reacts, and it goes straight to task 5.
				switch( m_TaskID )
				{
				case 4:
					switch( m_TaskStep )
					{
					case 2:
						EnterTask( m_TaskID + 1 );
						break;
					}
					break;
				}
				break;
				
			case OperationEnum.eOpe_ClickTrainSoldiersUseCashBtn:
				// From task 9 step 5, reached through the population-limit notice, paying cash to
				// train skips to task 10.
				if( m_TaskID == 9 && m_TaskStep == 5)
				{
					EnterTask(10);
				}
				break;
			case OperationEnum.eOpe_ClickUpgradePanelUpgradeBtn:
				// Task 11's upgrade confirm inside the upgrade panel is step 5.
				if( m_TaskID == 11 )
				{
					EnterTaskStep( 5 );
				}
			break;
			case OperationEnum.eOpe_ClickSelectBuild:
				break;
			case OperationEnum.eOpe_ClickSelectHome:
				// Selecting the home building is step 3 of task 11.
				if( m_TaskID == 11 )
				{
					EnterTaskStep( 3 );
				}
			break;
			case OperationEnum.eOpe_ClickSelectGoldmine:				
				break;
			case OperationEnum.eOpe_ClickSelectCrystalmine:
				// After building, selecting the new building is step 7 for tasks 5, 6 and 7.
				if( m_TaskID == 5 )
				{
					EnterTaskStep( 7 );
				}			
				break;
			case OperationEnum.eOpe_ClickSelectGoldstore:
				if( m_TaskID == 6 )
				{
					EnterTaskStep( 7 );
				}
				break;
			case OperationEnum.eOpe_ClickSelectCrystalstore:
				if( m_TaskID == 7 )
				{
					EnterTaskStep( 7 );
				}
				break;
			case OperationEnum.eOpe_ClickSelectHouse:
				break;
			case OperationEnum.eOpe_ClickSelectBarracks:
				// Selecting barracks is checked by step: task 8 only from step 6, task 9 only from
				// step 2, so a stray tap at another step is ignored.
				switch( m_TaskID  )
				{
				case 8:	
					switch( m_TaskStep )
					{
						case 6:
							EnterTaskStep( 7 );
							break;
					}
					break;
				case 9:
					switch( m_TaskStep )
					{
					case 2:
						EnterTaskStep( 3 );
						break;
					}
					break;
				}
				break;
			case OperationEnum.eOpe_ClickSelectArcher:
				break;
			case OperationEnum.eOpe_ClickSelectTurret:
				// Selecting the turret is step 8 of task 1.
				if( m_TaskID == 1 )
				{
					EnterTaskStep( 8 );
				}
				break;
			case OperationEnum.eOpe_ClickSelectCannon:
				break;
			case OperationEnum.eOpe_ClickSelectAirdefense:
				break;
			case OperationEnum.eOpe_ClickSelectWall:
				break;
			case OperationEnum.eOpe_ClickSelectLaboratory:
				break;
			case OperationEnum.eOpe_ClickSelectePound:
				// Selecting the pound is step 3 of task 14.
				if( m_TaskID == 14 )
				{
					EnterTaskStep( 3 );
				}
				break;
			case OperationEnum.eOpe_ClickNotSelectPound:
				break;

			case OperationEnum.eOpe_ClickNotSelectGoldmine:
				break;
			case OperationEnum.eOpe_ClickNotSelectCrystalmine:
				break;
			case OperationEnum.eOpe_ClickNotSelectGoldstore:
				break;
			case OperationEnum.eOpe_ClickNotSelectCrystalstore:
				break;
			case OperationEnum.eOpe_ClickNotSelectHouse:
				break;
			case OperationEnum.eOpe_ClickNotSelectBarracks:
				break;
			case OperationEnum.eOpe_ClickNotSelectArcher:
				break;
			case OperationEnum.eOpe_ClickNotSelectTurret:
				break;
			case OperationEnum.eOpe_ClickNotSelectCannon:
				break;
			case OperationEnum.eOpe_ClickNotSelectAirdefense:
				break;
			case OperationEnum.eOpe_ClickNotSelectWall:
				break;
			case OperationEnum.eOpe_ClickNotSelectLaboratory:
				break;

			case OperationEnum.eOpe_ClickCancelSelectGoldmine:
				break;
			case OperationEnum.eOpe_ClickCancelSelectCrystalmine:
				break;
			case OperationEnum.eOpe_ClickCancelSelectGoldstore:
				break;
			case OperationEnum.eOpe_ClickCancelSelectCrystalstore:
				break;
			case OperationEnum.eOpe_ClickCancelSelectHouse:
				break;
			case OperationEnum.eOpe_ClickCancelSelectBarracks:
				break;
			case OperationEnum.eOpe_ClickCancelSelectArcher:
				break;
			case OperationEnum.eOpe_ClickCancelSelectTurret:
				break;
			case OperationEnum.eOpe_ClickCancelSelectCannon:
				break;
			case OperationEnum.eOpe_ClickCancelSelectAirdefense:
				break;
			case OperationEnum.eOpe_ClickCancelSelectWall:
				break;
			case OperationEnum.eOpe_ClickCancelSelectLaboratory:
				break;

			case OperationEnum.eOpe_BuildConstructFilish:
				break;
			case OperationEnum.eOpe_BuildConstructFilishGoldmine:
				break;
			case OperationEnum.eOpe_BuildConstructFilishCrystalmine:
				// A finished construction whose building matches the current task completes it;
				// for example finishing a crystal mine in task 5 enters task 6.
				if( m_TaskID == 5 )
				{
					EnterTask( m_TaskID + 1 );
				}	
				break;
			case OperationEnum.eOpe_BuildConstructFilishGoldstore:
				if( m_TaskID == 6 )
				{
					EnterTask( m_TaskID + 1 );
				}
				break;
			case OperationEnum.eOpe_BuildConstructFilishCrystalstore:
				if( m_TaskID == 7 )
				{
					EnterTask( m_TaskID + 1 );
				}
				break;
			case OperationEnum.eOpe_BuildConstructFilishHouse:
				break;
			case OperationEnum.eOpe_BuildConstructFilishBarracks:
				if( m_TaskID == 8 )
				{
					EnterTask( m_TaskID + 1 );
				}
				break;
			case OperationEnum.eOpe_BuildConstructFilishArcher:
				break;
			case OperationEnum.eOpe_BuildConstructFilishTurret:
				if( m_TaskID == 1 )
				{
					EnterTask( m_TaskID + 1 );
				}
				break;
			case OperationEnum.eOpe_BuildConstructFilishCannon:
				break;
			case OperationEnum.eOpe_BuildConstructFilishAirdefense:
				break;
			case OperationEnum.eOpe_BuildConstructFilishWall:
				break;
			case OperationEnum.eOpe_BuildConstructFilishLaboratory:
				break;
			case OperationEnum.eOpe_BuildConstructFilishPound:
				if( m_TaskID == 13 )
				{
					EnterTask( m_TaskID + 1 );
				}
				break;			
			case OperationEnum.eOpe_BuildUpgradeFilishHome:
				// The home upgrade finishing ends task 11 and enters task 12.
				if( m_TaskID == 11 )
				{
					EnterTask( m_TaskID + 1 );
				}
				break;
			case OperationEnum.eOpe_ClickBeastManagerBtn:
				break;
			case OperationEnum.eOpe_ClickBeastSummoneBtn:
				// Task 14's summon button is step 4.
				if( m_TaskID==14 )
				{
					EnterTaskStep( 4 );
				}
				break;
			case OperationEnum.eOpe_ClickBeastUICloseBtn:
				if( m_TaskID == 14 )
				{
					// Closing the beast UI advances task 14 from step 5 to 6, and at step 6 ends
					// the whole tutorial; NewbieGuideOver destroys this object, so nothing else
					// may run afterwards.
					if( TaskStep==6 )
					{
						NewbieGuideLogic.instance.NewbieGuideOver();
						Debug.Log( "完成所有新手教程" );
					}
					else if( TaskStep==5 )
					{
						EnterTaskStep( 6 );
					}
				}
				break;
			case OperationEnum.eOpe_ClickBeastCashSummoneBtn:
				break;
			case OperationEnum.eOpe_ClickBeastReputationSummoneBtn:
				break;
			case OperationEnum.eOpe_ClickBeastSupperCashSummoneBtn:
				break;
			case OperationEnum.eOpe_OnBeastSummaonOver:
				if( m_TaskID == 14 )
				{
					// After a summon, task 14 enters step 5 and reports a position one past
					// TutorialConfig.maxTaskID to the server.
					EnterTaskStep( 5 );
					NetTask.instance.RecNewGuidePos( (short)(TutorialConfig.maxTaskID + 1) );
				}
				break;
		}
	}

	// OK按钮响应函数
	public void NewbieGuideOnOKClick(  )
	{
		// The tutorial OK button only matters in task 3, moving step 2 to step 3.
		switch( m_TaskID )
		{
		case 3 :
			switch( m_TaskStep )
			{
			case 2:
				EnterTaskStep( 3 );
				break;
			}
			break;
		}
	}

	//新手引导  建造一个防御箭塔
	public void NewbieGuideBuildPound( )
	{
		// Called from outside when the pound is built; only task 12 reacts and enters task 13.
		if( m_TaskID == 12 )
		{			
			EnterTask( m_TaskID + 1);
		}
	}

	/// <summary>
	/// Handler for the full-screen collider, which step hooks turn on for tap-to-continue steps.
	/// Step 1 goes to step 2 in most tasks; task 1 also goes from 2 to 3, and task 2 step 3 goes on
	/// to task 3. Tasks 4 and 12 have no case, so a tap there does nothing.
	/// </summary>
	public void	ColliderOnClick( )
	{
		switch( m_TaskID )			
		{
		case 1:
			switch( m_TaskStep )
			{
			case 1:
				EnterTaskStep( 2 );				
				break;
			case 2:
				EnterTaskStep( 3 );	
				break;		
			}
			break;
		case 2:
			switch( m_TaskStep )
			{
			case 1:
				EnterTaskStep( 2 );				
				break;
			case 3:
				EnterTask( m_TaskID + 1);
				break;
			}
			break;
		case 3:
			switch( m_TaskStep )
			{				
			case 1:
				EnterTaskStep( 2 );				
				break;	
			}
			break;
		case 8:
			switch( m_TaskStep )
			{
			case 1:
				EnterTaskStep( 2 );				
				break;	
			}
			break;
		case 9:
			switch( m_TaskStep )
			{
			case 1:
				EnterTaskStep( 2 );				
				break;	
			}
			break;
		case 10:
			switch( m_TaskStep )
			{
			case 1:
				EnterTaskStep( 2 );				
				break;	
			}
			break;
		case 5:
			switch( m_TaskStep )
			{
			case 1:
				EnterTaskStep( 2 );				
				break;	
			}
			break;
		case 6:
			switch( m_TaskStep )
			{
			case 1:
				EnterTaskStep( 2 );				
				break;	
			}	
			break;
		case 7:
			switch( m_TaskStep )
			{
			case 1:
				EnterTaskStep( 2 );				
				break;	
			}	
			break;
		case 11:
			switch( m_TaskStep )
			{
			case 1:
				EnterTaskStep( 2 );				
				break;	
			}
			break;
		case 13:
			switch( m_TaskStep )
			{
			case 1:
				EnterTaskStep( 2 );				
				break;	
			}
			break;
		case 14:
			switch( m_TaskStep )
			{
			case 1:
				EnterTaskStep( 2 );				
				break;	
			}
			break;
		}
	}

	// 进入教程
	public void	EnterTask( int TaskID )
	{	
		// Returns only when the requested task equals the one left most recently, which blocks
		// going back one task; a request for the current task is not caught by this check.
		if( m_LastTaskID == TaskID ){	return;	}
		
		// The previous task number is saved before m_TaskID changes, so the leave hooks and
		// EnterTaskStep's step-1 branch can find it.
		m_LastTaskID = m_TaskID;
		// 离开上个教程
		if( TaskID > 1 && m_LastTaskID - 1 >= 0 && m_LastTaskID - 1 < m_LeaveTaskFunc.Count )
		{
			// Runs the previous task's leave hook at index N-1, e.g. entering task 6 from 5 calls
			// LeaveTask_5; when starting from task 0 the range check fails and nothing runs.
			m_LeaveTaskFunc[m_LastTaskID - 1]( );					
			Debug.Log( "完成教程  " + m_LastTaskID );
		}

		// Must be set before the enter hook and the step entry below, which read m_TaskID.
		m_TaskID = TaskID;			
		// 进入教程
		m_EnterTaskFunc[ m_TaskID - 1 ]( );
		Debug.Log( "进入教程  " + TaskID );
		
		// Every task entered is reported to the server as its progress position.
		NetTask.instance.RecNewGuidePos( (short)m_TaskID );

		if( m_TaskID == 10 )
		{
			// Task 10 also reports 11 right away, so the server already holds the later position.
			NetTask.instance.RecNewGuidePos( (short)(m_TaskID + 1) );
		}

		// Loaded after the hooks but before retFinishStep and EnterTaskStep, both of which read
		// it.
		m_curTutorialInfo = TutorialConfig.GetTutorialInfo( TaskID );
		// 根据条件判断是否已经进入过该教程
		switch( retFinishStep( ) )
		{
		// No progress found: start the task at step 1.
		case 0:
			// 进入第一步
			EnterTaskStep( 1);	
			break;
		// Already done: the call recurses into the next task, so several finished tasks can be
		// skipped in one chain.
		case 1:
			// 该教程已经完成，进入下一个教程
			EnterTask( m_TaskID + 1 );	
			break;
		// Started but not finished: resume at the step number stored in FCParams[2].
		case 2:
			// 该教程已经开始未完成  直接进入教程完成条件的前一步
			EnterTaskStep( m_curTutorialInfo.FCParams[2] ); 	
			break;
		}
	}
	
	/// <summary>
	/// Checks saved progress for the current task: 0 means not started, 1 finished, 2 in progress.
	/// Only eIF_BuildUpgrade tasks are checked; they look for a player building whose id is
	/// FCParams[0]. State 1 at level FCParams[1] gives 1, state 2 or 3 gives 2, and the scan stops
	/// at the first building that gives a result. Example with FCParams {X, 2, 5}: building X in
	/// state 1 at level 2 returns 1 so the task is skipped, while state 2 returns 2 and resumes at
	/// step 5.
	/// </summary>
	byte retFinishStep( )
	{
		byte retVal = 0;
		bool isRet = false;
		if( m_curTutorialInfo.finishConditions == FinishConditions.eIF_BuildUpgrade )
		{
			var iter = BuildingManager.instance.PlayerBuildInfoDict.GetEnumerator();
			while( iter.MoveNext( ) )
			{
				CntUserBuildInfo SeverBuildInfo = iter.Current.Value;
				if( SeverBuildInfo.BuildItemID == m_curTutorialInfo.FCParams[0] )
				{
					switch( SeverBuildInfo.State )
					{
						case 1:	
							if( SeverBuildInfo.Level == m_curTutorialInfo.FCParams[1] )
							{
								isRet = true;
								retVal = 1;
							}
							break;
						case 2:	
						case 3:	
						    isRet = true;
							retVal = 2;
							break;
					}
					
					// A matching building in state 1 at another level sets no result, so the scan
					// goes on to the remaining buildings.
					if( isRet )	{			break;		}
				}
				
			}	
		}
		
		return retVal;
	}

	// 进入教程步
	public void EnterTaskStep( int TaskStep )
	{	
		// Reactivates the whole main UI first, so elements hidden by the previous step come back
		// before this step hides its own list.
		UIReference.instance.MainUIPanel.SetActiveRecursively( true );
		//每次新手引导步    中民兵隐藏
		m_NewbieGuidSoilder.gameObject.SetActiveRecursively( false );
		// The daily-reward button and the Vip element are hidden again at every step.
		UIMain.instance.HideDailyRewardButton( );
		
		m_Vip.gameObject.SetActiveRecursively(false);
		
		m_LastTaskStep = m_TaskStep;
		//退出上个教程的脚本	
		if( TaskStep == 1 && m_LastTaskID > 0 )
		{//退出上个教程最后一步 的特效
			// On step 1 after a task change, the step still recorded belongs to the old task, so
			// the old task's hook undoes it; e.g. task 1 step 9 to task 2 runs LevelTask_1Step(9).
			m_LeaveTaskStepFunc[m_LastTaskID]( m_LastTaskStep );
		}
		else if( m_LastTaskStep > 0 )
		{
			// Within a task the current task's hook undoes the previous step; m_LastTaskStep 0
			// means nothing to undo.
			m_LeaveTaskStepFunc[m_TaskID]( m_LastTaskStep );
		}

		// 进入教程步
		
		m_TaskStep = TaskStep;


		// Kept so the buttons the old step grayed can be restored before the new step's list is
		// applied.
		m_lastTutorialStep = m_curTutorialStep;
		//把上一步的被屏蔽的按钮  恢复正常
		if( m_lastTutorialStep != null )
		{		
			// Restores only the operations the previous step blocked; those missing from the map
			// are ignored and null slots are logged.
			foreach( OperationEnum OperationIndex in m_lastTutorialStep.ShielUserOperation  )
			{
				if( m_DisableBtnDict.ContainsKey( OperationIndex )  )
				{
					if( m_DisableBtnDict[OperationIndex] == null )
					{
						Debug.Log( OperationIndex );
						continue;
					}					
					m_DisableBtnDict[OperationIndex].ShowNormal();
				}				
			}
		}	

		// May return null, which the blocking loop checks, but the text, arrow and hide code below
		// reads it without a check.
		m_curTutorialStep = TutorialConfig.GetTutorialStep( TaskID, TaskStep );
		//把当前步需要屏蔽的按钮  设置为屏蔽		
		if( m_curTutorialStep != null )
		{
			// Grays every mapped operation this step blocks; IsShieldOperation answers from the
			// same list when the input arrives.
			foreach( OperationEnum OperationIndex in m_curTutorialStep.ShielUserOperation  )
			{
				if( m_DisableBtnDict.ContainsKey( OperationIndex )  )
				{
					if( m_DisableBtnDict[OperationIndex] == null )
					{
						Debug.Log( OperationIndex + "   值为NULL" );
						continue;
					}	
					else
					{
						Debug.Log( OperationIndex );
						m_DisableBtnDict[OperationIndex].ShowGrayScale();
					}
				}				
			}		
		}		

		// A value of 1 places the NPC box at the offset for the current screen ratio and fills it;
		// any other value moves it off screen.
		if( m_curTutorialStep.isShowText == 1 )
		{
			// 展示包括文字变化及位移
			ShowText( GetTextPosi() );
			// 显示文字
			SetText( LanguageConfig.GetText( m_curTutorialStep.TextID ) );

			// The NPC animation plays again on every step that shows text.
			m_NewbieGuideNpc.animation.Play( "newbieguide" );
		}
		else
		{
			// 隐藏文字
			HideText();
		}

		// FollowBuild and FollowBuildOK are placed each frame by Update, FollowScroll gets no
		// position here, and None is placed once; the rotation below applies to every type.
		if( m_curTutorialStep.isShowArrow == 1 )
		{
			switch( m_curTutorialStep.arrowType )
			{
				case ArrowType.eArrowType_FollowBuild :
				// 箭头指向建筑并跟随
				break;
				case ArrowType.eArrowType_FollowBuildOK :
				// 箭头指向按钮并跟随	建造确定按钮
				break;
				case ArrowType.eArrowType_FollowScroll :
				
				break;
				case ArrowType.eArrowType_None :
				// 箭头静止在屏幕
				ShowArrow( GetArrowPosi() );
				break;
			}
			
			// ArrowRato is read as Euler angles for the arrow's local rotation.
			m_NewbieGuideArrow.localRotation = Quaternion.Euler( m_curTutorialStep.ArrowRato );  
		}
		else
		{
			// 隐藏箭头
			HideArrow();
		}
		
		// 隐藏主界面元素 
		foreach( int EnumInt in m_curTutorialStep.MainUIHideBtn )
		{
			// Each value is an index into m_MainUIElements (MainUIEnum order); the panel
			// reactivation at the top of the next step shows them again.
			m_MainUIElements[EnumInt].gameObject.SetActiveRecursively( false );
		}
		
		// The task hook runs last, so it can override the shared setup, such as reparenting the
		// arrow to a shop item.
		m_EnterTaskStepFunc[ m_TaskID ]( m_TaskStep );
	}
	
	
	//教习1
	void	EnterTask_1( )
	{}
	/// <summary>
	/// Cancels any building selection and closes the use-cash panel so the next task starts without
	/// leftover UI.
	/// </summary>
	void	LeaveTask_1( )
	{
		UIMain.instance.NewbieGuideCancleSelectBuild( );
		UIMain.instance.NewbieGuideCloseUseCash( );
	}
	/// <summary>
	/// Task 1 step hook: steps 1 and 2 enable the tap collider, and step 5 pins the arrow to a shop
	/// item.
	/// </summary>
	void	EnterTask_1Step( int TaskStep )
	{
		Debug.Log( "EnterTask_1Step " + TaskStep );
		switch( TaskStep )
		{
		case 1:			
			// 进入碰撞器组件
			m_NewbieGuideCollider.enabled = true;
			break;
		case 2:
			//开启碰撞器
			m_NewbieGuideCollider.enabled = true;
			
			break;
		case 3:
			
			break;
		case 5:
			if( m_curTutorialStep.isShowArrow == 1 )
			{
				//箭头指向防御按钮
				Transform ProtectArrowPosi = UIReference.instance.ShopItemList[m_curTutorialInfo.FCParams[0]-2].transform;
				// Parenting to the shop item makes the arrow move with it, and localPosition then
				// sets the ratio offset relative to that item.
				m_NewbieGuideArrow.parent = ProtectArrowPosi;
				m_NewbieGuideArrow.localPosition = GetArrowPosi();
			}
			break;
		}
	}
	/// <summary>
	/// Undoes task 1 step changes: the collider goes off after steps 1 and 2, and after step 5 the
	/// arrow goes back under the tutorial root at zero; any step hook that reparents the arrow
	/// needs this matching undo.
	/// </summary>
	void	LevelTask_1Step( int TaskStep )
	{
		Debug.Log( "LevelTask_1Step " + TaskStep );
		switch( TaskStep )
		{
		case 1:			
			// 屏蔽碰撞器组件
			m_NewbieGuideCollider.enabled = false;
			break;
		case 2:
			//屏蔽碰撞器
			m_NewbieGuideCollider.enabled = false;
			
			break;
		case 5:
			//解除箭头  绑定在医院按钮
			m_NewbieGuideArrow.parent = m_NewbieGuide;
			m_NewbieGuideArrow.localPosition = Vector3.zero;
			
			break;
		case 8:
			
			break;
		case 9:
			
			break;
		}		
	}

	
	//教习2	伤兵恢复
	void	EnterTask_2( )
	{}
	void	LeaveTask_2( )
	{}
	/// <summary>
	/// Task 2 step hook: step 2 starts a scripted defense battle configured from the task data, and
	/// steps 1 and 3 wait for a tap; FilishOneDefenseWar moves the task to step 3.
	/// </summary>
	void	EnterTask_2Step( int TaskStep )
	{
		Debug.Log( "EnterTask " + m_TaskID + "Step " + TaskStep );
		switch( TaskStep )			
		{
		case 1:			
			// 进入碰撞器组件
			m_NewbieGuideCollider.enabled = true;
			break;
		case 2:
			// StartDefenseWar adds the DefenseWarManager component, so it runs before the
			// DefenseWarManager calls below.
			StartDefenseWar( );
			
			// 设置防御战士兵编号
			ArmyManager.instance.ChangeCreateID( m_curTutorialInfo.SEParams[0] );
			// 设置防御战防守建筑编号
			DefenseWarManager.instance.DefenseWarMgrInit( );
			// FCParams[0] is the building to defend and SEParams[1] the number of wounded troops,
			// while SEParams[0] is the troop id given to ArmyManager.
			DefenseWarManager.instance.buildItemID = m_curTutorialInfo.FCParams[0];
			// 设置受伤兵数量
			DefenseWarManager.instance.WarTroopNum = m_curTutorialInfo.SEParams[1];
			
			break;
		case 3:
			// 进入碰撞器
			m_NewbieGuideCollider.enabled = true;			
			break;
		}		
	}
	/// <summary>
	/// Task 2 undo: turns the collider off after steps 1 and 3; step 2 leaves the battle objects
	/// alone.
	/// </summary>
	void	LevelTask_2Step( int TaskStep )
	{
		Debug.Log( "LevelTask " + m_TaskID + "Step " + TaskStep );
		switch( TaskStep )
		{
		case 1:			
			// 屏蔽碰撞器组件
			m_NewbieGuideCollider.enabled = false;
			break;
		case 2:
			break;
		case 3:			
			// 屏蔽碰撞器组件
			m_NewbieGuideCollider.enabled = false;
			break;
		}		
	}

	//教习3		战争
	void	EnterTask_3( )
	{}
	void	LeaveTask_3( )
	{}
	/// <summary>
	/// Task 3 step hook: step 2 shows the soldier panel and tops up the troops, and step 3 starts
	/// the battle with the demo hand.
	/// </summary>
	void	EnterTask_3Step( int TaskStep )
	{
		Debug.Log( "EnterTask_3Step " + TaskStep );
		switch( TaskStep )			
		{
		case 1:			
			// 进入碰撞器组件
			m_NewbieGuideCollider.enabled = true;
			break;
		case 2:
			m_NewbieGuidSoilder.gameObject.SetActiveRecursively( true );
			//进入碰撞器组件
			m_NewbieGuideCollider.enabled = true;
			//设置战争兵的icon和数量
			Transform[] SoilderTransform = m_NewbieGuidSoilder.GetComponentsInChildren<Transform>( true );
			// Troops still missing to reach the target count SEParams[1] of type SEParams[0]; e.g.
			// a target of 10 with 3 owned gives 7.
			int SoilderNum = m_curTutorialInfo.SEParams[1] - GameData.instance.BuildTroopInfoDict[m_curTutorialInfo.SEParams[0]].Num;
			if( SoilderNum > 0 )//数量初始化
			{
				// Only when troops are missing does the server get asked to grant them, after
				// which the local count is set to the target at level 1 without waiting for a
				// reply.
				NetTask.instance.PresentTroop4NewGuide( m_curTutorialInfo.SEParams[0], SoilderNum );
				GameData.instance.BuildTroopInfoDict[m_curTutorialInfo.SEParams[0]].Level = 1;
				GameData.instance.BuildTroopInfoDict[m_curTutorialInfo.SEParams[0]].Num = m_curTutorialInfo.SEParams[1];
			}
			UILabel SoilderNumLabel = HelperTool.FindChildTransform( SoilderTransform, "Num" ).GetComponent<UILabel>( );
			UISprite SoilderSprite = HelperTool.FindChildTransform( SoilderTransform, "IconSpr" ).GetComponent<UISprite>( );			
			// The label shows the computed difference, e.g. "x7" in the example above, and "x0"
			// when the count already matches.
			SoilderNumLabel.text = "x" + SoilderNum.ToString();			
			TroopDescribeInfo TroopInfo = TroopDescribeConfig.GetInfo( m_curTutorialInfo.SEParams[0] );			
			SoilderSprite.spriteName = TroopInfo.Icon;
			SoilderSprite.MakePixelPerfect( );
			break;
		case 3:
			UIMain.instance.NewbieGuideStartTuitu(  );
			// Update shows the hand once the loading shade has closed.
			m_isShowTutorialHand = true;		
			break;
		}
	}
	/// <summary>
	/// Task 3 undo: step 2 hides the soldier panel and disables the collider, and step 3 destroys
	/// the hand, which Unity then treats as null so Update skips it.
	/// </summary>
	void	LevelTask_3Step( int TaskStep )
	{
		Debug.Log( "LevelTask_3Step " + TaskStep );
		switch( TaskStep )
		{
			case 1:			
				break;
			case 2:			
				// 屏蔽碰撞器组件
				m_NewbieGuidSoilder.gameObject.SetActiveRecursively( false );
				m_NewbieGuideCollider.enabled = false;
				break;
			case 3:
			//隐藏演示动画
				m_isShowTutorialHand = false;
				GameObject.Destroy( m_TutorialHand );
				break;
		}		
	}
	
	//教习4  商店
	void	EnterTask_4( )
	{}
	void	LeaveTask_4( )
	{}
	/// <summary>
	/// Task 4 moves only through ResponseUserOpertion: add a build-queue slot for step 2, then
	/// confirm the cash use to enter task 5.
	/// </summary>
	void	EnterTask_4Step( int TaskStep )
	{
		Debug.Log( "EnterTask_4Step " + TaskStep );
		switch( TaskStep )			
		{
		case 1:			
			m_NewbieGuideCollider.enabled = false;//因为图标位置变动  不能再用碰撞了
			break;
		case 2:
			break;
		}		
	}
	void	LevelTask_4Step( int TaskStep )
	{
		Debug.Log( "LevelTask_4Step " + TaskStep );
		switch( TaskStep )
		{
			case 1:			
				break;
			case 2:			
				// Leaving step 2 closes the use-cash panel opened for the queue slot.
				UIMain.instance.NewbieGuideCloseUseCash();
				break;
		}		
	}
	
	//教习5		资源矿
	void	EnterTask_5( )
	{}
	/// <summary>
	/// Building tasks 5 to 8, 11 and 13 all cancel the selection and close the use-cash panel when
	/// they end.
	/// </summary>
	void	LeaveTask_5( )
	{
		UIMain.instance.NewbieGuideCancleSelectBuild( );
		UIMain.instance.NewbieGuideCloseUseCash( );
	}
	/// <summary>
	/// Task 5 flow as driven elsewhere: tap, main shop, resource shop with arrow, crystal mine
	/// item, confirm, select, finish, and finished construction enters task 6.
	/// </summary>
	void	EnterTask_5Step( int TaskStep )
	{
		Debug.Log( "EnterTask_5Step " + TaskStep );
		switch( TaskStep )			
		{
			case 1:			
				m_NewbieGuideCollider.enabled = true;			
				break;
			case 2:
				break;	
			case 4:
				if( m_curTutorialStep.isShowArrow == 1 )
				{//箭头指向建造按钮
					// Same FCParams[0] minus 2 shop index as task 1, so the arrow sits on the item
					// the player must buy.
					Transform ProtectArrowPosi = UIReference.instance.ShopItemList[m_curTutorialInfo.FCParams[0]-2].transform;
				m_NewbieGuideArrow.parent = ProtectArrowPosi;
				m_NewbieGuideArrow.localPosition = GetArrowPosi();	
				}
				break;
		}		
	}
	/// <summary>
	/// Task 5 undo: collider off after step 1, arrow returned to the tutorial root after step 4.
	/// </summary>
	void	LevelTask_5Step( int TaskStep )
	{
		Debug.Log( "LevelTask_5Step " + TaskStep );
		switch( TaskStep )
		{
			case 1:			
				m_NewbieGuideCollider.enabled = false;			
				break;
			case 2:
				break;
			case 3:
				
				break;
			case 4:
				m_NewbieGuideArrow.parent = m_NewbieGuide;
				m_NewbieGuideArrow.localPosition = Vector3.zero;
				break;
			case 8:
				break;
		}		
	}

	//教习6 金库
	void	EnterTask_6( )
	{}
	void	LeaveTask_6( )
	{
		UIMain.instance.NewbieGuideCancleSelectBuild( );
		UIMain.instance.NewbieGuideCloseUseCash( );
	}
	/// <summary>
	/// Task 6 uses the task 5 layout, with the gold store as the building; finishing it enters task
	/// 7.
	/// </summary>
	void	EnterTask_6Step( int TaskStep )
	{
		Debug.Log( "EnterTask_6Step " + TaskStep );
		switch( TaskStep )			
		{
			case 1:			
				m_NewbieGuideCollider.enabled = true;
				break;
			case 2:
				break;	
			case 4:
				if( m_curTutorialStep.isShowArrow == 1 )
				{//箭头指向建造按钮
					Transform ProtectArrowPosi = 
					UIReference.instance.ShopItemList[m_curTutorialInfo.FCParams[0]-2].transform;
				m_NewbieGuideArrow.parent = ProtectArrowPosi;
				m_NewbieGuideArrow.localPosition = GetArrowPosi();	
				}
				
				break;
		}		
	}
	/// <summary>
	/// Task 6 undo: collider off after step 1, arrow back under the root after step 4.
	/// </summary>
	void	LevelTask_6Step( int TaskStep )
	{
		Debug.Log( "LevelTask_6Step " + TaskStep );
		switch( TaskStep )
		{
			case 1:			
				m_NewbieGuideCollider.enabled = false;			
				break;
			case 2:
				break;
			case 4:
				m_NewbieGuideArrow.parent = m_NewbieGuide;
				m_NewbieGuideArrow.localPosition = Vector3.zero;
				break;
			case 8:
				break;
		}		
	}

	//教习7	水晶矿
	void	EnterTask_7( )
	{}
	void	LeaveTask_7( )
	{
		UIMain.instance.NewbieGuideCancleSelectBuild( );
		UIMain.instance.NewbieGuideCloseUseCash( );
	}
	/// <summary>
	/// Task 7 uses the same layout for the crystal store; finishing it enters task 8.
	/// </summary>
	void	EnterTask_7Step( int TaskStep )
	{
		Debug.Log( "EnterTask_7Step " + TaskStep );
		switch( TaskStep )			
		{
			case 1:			
				m_NewbieGuideCollider.enabled = true;			
				break;
			case 2:
				break;	
			case 4:
				if( m_curTutorialStep.isShowArrow == 1 )
				{//箭头指向建造按钮
					Transform ProtectArrowPosi = UIReference.instance.ShopItemList[m_curTutorialInfo.FCParams[0]-2].transform;
				m_NewbieGuideArrow.parent = ProtectArrowPosi;
				m_NewbieGuideArrow.localPosition = GetArrowPosi();	
				}
				break;
		}		
	}
	/// <summary>
	/// Task 7 undo: as task 6, plus closing the use-cash panel when leaving step 8.
	/// </summary>
	void	LevelTask_7Step( int TaskStep )
	{
		Debug.Log( "LevelTask_7Step " + TaskStep );
		switch( TaskStep )
		{
			case 1:			
				m_NewbieGuideCollider.enabled = false;			
				break;
			case 2:
				break;
			case 4:
				m_NewbieGuideArrow.parent = m_NewbieGuide;
				m_NewbieGuideArrow.localPosition = Vector3.zero;
				break;
			case 8:
				UIMain.instance.NewbieGuideCloseUseCash( );				
				break;
		}		
	}
	
	//教习8		军营
	void	EnterTask_8( )
	{}
	void	LeaveTask_8( )
	{
		UIMain.instance.NewbieGuideCancleSelectBuild( );
		UIMain.instance.NewbieGuideCloseUseCash( );
	}
	/// <summary>
	/// Task 8 builds the barracks through the military shop; selecting it is accepted only at step
	/// 6, and finished construction enters task 9.
	/// </summary>
	void	EnterTask_8Step( int TaskStep )
	{
		Debug.Log( "EnterTask_8Step " + TaskStep );
		switch( TaskStep )			
		{
			case 1:			
				m_NewbieGuideCollider.enabled = true;			
				break;
			case 2:
				break;
			case 3:
				
				break;
			case 4:
				if( m_curTutorialStep.isShowArrow == 1 )
				{//箭头指向建造按钮
					Transform ProtectArrowPosi = UIReference.instance.ShopItemList[m_curTutorialInfo.FCParams[0]-2].transform;
				m_NewbieGuideArrow.parent = ProtectArrowPosi;
				m_NewbieGuideArrow.localPosition = GetArrowPosi();	
				}
				break;
		}		
	}
	/// <summary>
	/// Task 8 undo: collider off after step 1, arrow restored after step 4, use-cash panel closed
	/// after step 8.
	/// </summary>
	void	LevelTask_8Step( int TaskStep )
	{
		Debug.Log( "LevelTask_8Step " + TaskStep );
		switch( TaskStep )
		{
			case 1:			
				m_NewbieGuideCollider.enabled = false;			
				break;
			case 4:
				m_NewbieGuideArrow.parent = m_NewbieGuide;
				m_NewbieGuideArrow.localPosition = Vector3.zero;
				break;
			case 8:
				UIMain.instance.NewbieGuideCloseUseCash( );				
				break;
		}		
	}

	//教习9		部队训练
	void	EnterTask_9( )
	{}
	/// <summary>
	/// Closes the selection and the troop-training panel, the screen task 9 left open.
	/// </summary>
	void	LeaveTask_9( )
	{
		UIMain.instance.NewbieGuideCancleSelectBuild( );
		UIMain.instance.NewbieGuideCloseCurrahee( );
	}
	/// <summary>
	/// Task 9 flow: tap, select barracks, press train for step 4, population limit for step 5, then
	/// cash training enters task 10.
	/// </summary>
	void	EnterTask_9Step( int TaskStep )
	{
		Debug.Log( "EnterTask_9Step " + TaskStep );
		switch( TaskStep )			
		{
			case 1:			
				m_NewbieGuideCollider.enabled = true;			
				break;
			case 2:
				break;
		}		
	}
	/// <summary>
	/// Task 9 undo: only step 1's collider needs turning off.
	/// </summary>
	void	LevelTask_9Step( int TaskStep )
	{
		Debug.Log( "LevelTask_9Step " + TaskStep );
		switch( TaskStep )
		{
			case 1:			
				m_NewbieGuideCollider.enabled = false;			
				break;
			case 2:
				break;
		}		
	}

	//教习10  世界
	void	EnterTask_10( )
	{}
	void	LeaveTask_10( )
	{}
	/// <summary>
	/// Task 10 step hook: step 3 pins the arrow to the world button for FCParams[0]; later steps
	/// come from world selection, stage selection, attack and fight end.
	/// </summary>
	void	EnterTask_10Step( int TaskStep )
	{
		Debug.Log( "EnterTask_10Step " + TaskStep );
		switch( TaskStep )			
		{
			case 1:			
				m_NewbieGuideCollider.enabled = true;			
				break;
			case 2:
				break;
			case 3:
				// WorldItemInfoDict is indexed by FCParams[0], so that world must be listed in
				// UIMain before step 3.
				m_NewbieGuideArrow.parent = UIMain.instance.WorldItemInfoDict[m_curTutorialInfo.FCParams[0]].WorldBtn.transform;
				m_NewbieGuideArrow.localPosition = GetArrowPosi();
				break;			
		}		
	}
	/// <summary>
	/// Task 10 undo: collider off after step 1, arrow back under the root after step 3.
	/// </summary>
	void	LevelTask_10Step( int TaskStep )
	{
		Debug.Log( "LevelTask_10Step " + TaskStep );
		switch( TaskStep )
		{
			case 1:			
				m_NewbieGuideCollider.enabled = false;			
				break;
			case 2:
				break;
			case 3:
				m_NewbieGuideArrow.parent = m_NewbieGuide;
				m_NewbieGuideArrow.localPosition = Vector3.zero;
				break;		
		}		
	}
	
	//教习11  升级医院
	void	EnterTask_11( )
	{}
	void	LeaveTask_11( )
	{
		UIMain.instance.NewbieGuideCancleSelectBuild( );
		UIMain.instance.NewbieGuideCloseUseCash();
	}
	/// <summary>
	/// Task 11 upgrades the home building: tap, select home, upgrade button, confirm, finish, and
	/// the finished upgrade enters task 12.
	/// </summary>
	void	EnterTask_11Step( int TaskStep )
	{
		Debug.Log( "EnterTask_11Step " + TaskStep );
		switch( TaskStep )			
		{
			case 1:			
				m_NewbieGuideCollider.enabled = true;			
				break;
			case 2:
				break;
		}		
	}
	/// <summary>
	/// Task 11 undo: only the collider from step 1.
	/// </summary>
	void	LevelTask_11Step( int TaskStep )
	{
		Debug.Log( "LevelTask_11Step " + TaskStep );
		switch( TaskStep )
		{
			case 1:			
				m_NewbieGuideCollider.enabled = false;			
				break;
			case 2:
				break;
		}		
	}

	//教习12  取名 
	void	EnterTask_12( )
	{}
	void	LeaveTask_12( )
	{}
	/// <summary>
	/// Task 12 opens the rename panel at step 1; NewbieGuideBuildPound, called from outside, moves
	/// on to task 13.
	/// </summary>
	void	EnterTask_12Step( int TaskStep )
	{
		Debug.Log( "EnterTask_12Step " + TaskStep );
		switch( TaskStep )
		{		
			case 1:			
				//弹出名称更改面板
				UIMain.instance.OpenChangeNamePanel(  );
				break;
		}		
	}
	/// <summary>
	/// Leaving step 1 closes the rename panel opened on entry.
	/// </summary>
	void	LevelTask_12Step( int TaskStep )
	{
		Debug.Log( "LevelTask_12Step " + TaskStep );
		switch( TaskStep )
		{
		case 1:
			//关闭更改名称界面
			UIMain.instance.CloseChangeNamePanel(  );
			break;
			
		}		
	} 
	
	//教习13	重建箭塔
	void	EnterTask_13( )
	{}
	void	LeaveTask_13( )
	{
		UIMain.instance.NewbieGuideCancleSelectBuild( );
		UIMain.instance.NewbieGuideCloseUseCash( );
	}
	/// <summary>
	/// Task 13 builds the pound through the military shop with the arrow on its item, and finished
	/// construction enters task 14.
	/// </summary>
	void	EnterTask_13Step( int TaskStep )
	{
		Debug.Log( "EnterTask_13Step " + TaskStep );
		switch( TaskStep )
		{
			case 1:			
				m_NewbieGuideCollider.enabled = true;			
				break;
			case 2:
				break;
			case 3:
				
				break;
			case 4:
				if( m_curTutorialStep.isShowArrow == 1 )
				{//箭头指向建造按钮
					Transform ProtectArrowPosi = UIReference.instance.ShopItemList[m_curTutorialInfo.FCParams[0]-2].transform;
				m_NewbieGuideArrow.parent = ProtectArrowPosi;
				m_NewbieGuideArrow.localPosition = GetArrowPosi();	
				}
				break;
		}		
	}
	/// <summary>
	/// Task 13 undo: collider off after step 1, arrow restored after step 4.
	/// </summary>
	void	LevelTask_13Step( int TaskStep )
	{
		Debug.Log( "LevelTask_13Step " + TaskStep );
		switch( TaskStep )
		{
			case 1:			
				m_NewbieGuideCollider.enabled = false;			
				break;
			case 4:
				m_NewbieGuideArrow.parent = m_NewbieGuide;
				m_NewbieGuideArrow.localPosition = Vector3.zero;
				break;
			case 8:
				break;
		}		
	}

	//教习14		神兽召唤
	void	EnterTask_14( )
	{}
	/// <summary>
	/// Task 14's summon screen is closed through NewbieGuideCloseCurrahee, as in task 9.
	/// </summary>
	void	LeaveTask_14( )
	{
		UIMain.instance.NewbieGuideCancleSelectBuild( );
		UIMain.instance.NewbieGuideCloseCurrahee( );
	}
	/// <summary>
	/// Task 14 flow: tap, select pound, summon, summon finished, then two closes of the beast UI
	/// end the tutorial.
	/// </summary>
	void	EnterTask_14Step( int TaskStep )
	{
		Debug.Log( "EnterTask_14Step " + TaskStep );
		switch( TaskStep )			
		{
			case 1:			
				m_NewbieGuideCollider.enabled = true;			
				break;
			case 2:
				break;
		}		
	}
	/// <summary>
	/// Task 14 undo: only the collider from step 1.
	/// </summary>
	void	LevelTask_14Step( int TaskStep )
	{
		Debug.Log( "LevelTask_14Step " + TaskStep );
		switch( TaskStep )
		{
			case 1:			
				m_NewbieGuideCollider.enabled = false;			
				break;
			case 2:
				break;
		}		
	}
	/// <summary>
	/// Shows by moving, not activating: ShowArrow puts the arrow at a local position, and HideArrow
	/// moves it to x 2500, off the visible area.
	/// </summary>
	void	ShowArrow( Vector3 pos )
	{
		//显示箭头
		m_NewbieGuideArrow.localPosition = pos;
	}
	void	HideArrow( )
	{
		m_NewbieGuideArrow.localPosition = new Vector3( 2500, 0, 0 );
	}
	
	/// <summary>
	/// The NPC text box is shown and hidden the same way as the arrow, by local position.
	/// </summary>
	void	ShowText( Vector3 pos )
	{
		//显示文字
		m_NewbieGuideNpc.localPosition = pos;
	}
	
	void	HideText( )
	{
		//隐藏文字
		m_NewbieGuideNpc.localPosition = new Vector3( 2500, 0, 0 );
	}
	
	/// <summary>
	/// Fills the NPC text; ShowContinueLable 1 adds the continue prompt from text id 180100, 0
	/// clears it, and any other value keeps the previous prompt.
	/// </summary>
	void	SetText( string text )
	{
		//设置文字
		m_NewbieGuidText.text = text;
		if( m_curTutorialStep.ShowContinueLable == 1 )
		{
			m_Continue.text = LanguageConfig.GetText( 180100 );
		}
		else if( m_curTutorialStep.ShowContinueLable == 0 )
		{
			m_Continue.text = string.Empty;
		}
		
		
	}
		
	//finish
	public void NewbieGuideOnTuituFilish( byte fightResult )
	{
		switch( m_TaskID )
		{
		case 3:
			
			if( m_TaskStep < 5 && fightResult > 0 )
			{
				EnterTaskStep( 5 );
			}
			break;
		case 10:
			EnterTaskStep( 7 );
			break;
		}
	}
	/// <summary>
	/// Linear scan of the building map; returns the first entry whose Building_ID matches, or null.
	/// </summary>
	BuildingInfo NewbieGuideGetBuildInfo( int BuildItemID )
	{		
		var iter = BuildingManager.instance.BuildingInfoDict.GetEnumerator();
		while( iter.MoveNext( ) )
		{
			BuildingInfo TempTuituBuild = iter.Current.Value;
			if( TempTuituBuild.Building_ID == BuildItemID )
			{
				return TempTuituBuild;
			}
			
		}	
		
		return null;
	}
	/// <summary>
	/// Called when the training target hits its limit; enters step 5 in any task, except that task
	/// 9 already at step 5 is left alone so repeated training does not re-run that step.
	/// </summary>
	public	void	NewbieGuideTargetPeopleReachLimit( )
	{
		if( m_TaskID == 9 && m_TaskStep == 5 )
		{//不进入训练士兵如果再次训练 2,3步
			return;
		}
		Debug.Log( "目标人口达到上限" );
		EnterTaskStep( 5 );
	}
	/// <summary>
	/// Called when population hits its limit; moves to the next task from any task except 10.
	/// </summary>
	public	void	NewbieGuidePeopleReachLimit()
	{
		if( m_TaskID == 10 )
		{
			return;
		}
		Debug.Log( "人口达到当前上限" );
		EnterTask( m_TaskID + 1 );
	}
	/// <summary>
	/// Returns true for every map point it blocks; only in task 10 step 4 is the stage named by
	/// FCParams[0] and FCParams[1] left selectable.
	/// </summary>
	public	bool	NewbieGuideIsShieldPoint( string PointName )
	{
		// 教程10			世界取消五七黄金矿
		if( m_TaskID == 10 && m_TaskStep == 4 )
		{				
			StageInfo temp = MapConfig.GetStageInfo( m_curTutorialInfo.FCParams[0], m_curTutorialInfo.FCParams[1] );
			if( PointName == temp.Name )
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// True only in task 10 step 5, the single state where cancelling a stage selection is blocked.
	/// </summary>
	public	bool	NewbieGuideIsShielPointCancle( )
	{
		if( m_TaskID == 10 && m_TaskStep == 5 )
		{
			return true;
		}
		return false;
	}
	
	//设置手型演示动画  是否显示
	void	SetTutorialHandShow( bool isShow )
	{
		// The check avoids re-toggling the hierarchy every frame when Update calls this.
		if( m_TutorialHand.active == isShow )
		{
			return;
		}
		
		m_TutorialHand.SetActiveRecursively( isShow );
	}
	
	/// <summary>
	/// Picks the arrow offset stored on the current step for the detected screen ratio, or zero for
	/// an unknown ratio; it needs m_curTutorialStep to be set.
	/// </summary>
	Vector3	GetArrowPosi()
	{
		switch( UIMain.instance.ScreenScale )
		{
		case UIMain.ScreenScaleEnum.eSSE_4_3 :
			return m_curTutorialStep.ArrowPosi_4_3;
		case UIMain.ScreenScaleEnum.eSSE_3_2 :
			return m_curTutorialStep.ArrowPosi_3_2;
		case UIMain.ScreenScaleEnum.eSSE_16_9 :
			return m_curTutorialStep.ArrowPosi_16_9;
		case UIMain.ScreenScaleEnum.eSSE_16_10 :
			return m_curTutorialStep.ArrowPosi_16_10;
		case UIMain.ScreenScaleEnum.eSSE_5_3 :
			return m_curTutorialStep.ArrowPosi_5_3;
		case UIMain.ScreenScaleEnum.eSSE_Other :
			return m_curTutorialStep.ArrowPosi_Other;
		default :			
			return new Vector3(0,0,0);
		}
	}
	
	/// <summary>
	/// Same ratio lookup as GetArrowPosi, for the NPC text box position.
	/// </summary>
	Vector3	GetTextPosi()
	{
		switch( UIMain.instance.ScreenScale )
		{
		case UIMain.ScreenScaleEnum.eSSE_4_3 :
			return m_curTutorialStep.TextPosi_4_3;
		case UIMain.ScreenScaleEnum.eSSE_3_2 :
			return m_curTutorialStep.TextPosi_3_2;
		case UIMain.ScreenScaleEnum.eSSE_16_9 :
			return m_curTutorialStep.TextPosi_16_9;
		case UIMain.ScreenScaleEnum.eSSE_16_10 :
			return m_curTutorialStep.TextPosi_16_10;
		case UIMain.ScreenScaleEnum.eSSE_5_3 :
			return m_curTutorialStep.TextPosi_5_3;
		case UIMain.ScreenScaleEnum.eSSE_Other :
			return m_curTutorialStep.TextPosi_Other;
		default :			
			return new Vector3(0,0,0);
		}
	}
	
	/// <summary>
	/// Lets input handlers refuse an operation the current step blocks, matching the buttons
	/// EnterTaskStep grayed; with no step loaded nothing is blocked.
	/// </summary>
	public bool	IsShieldOperation( OperationEnum userOper )
	{
		if( m_curTutorialStep == null )
		{
			return false;
		}
		
		foreach( OperationEnum OperationIndex in m_curTutorialStep.ShielUserOperation  )
		{
			if( userOper == OperationIndex )
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// With no step loaded every building can be selected; otherwise a positive CanSelectBuild
	/// allows only that id, e.g. 5 allows only building 5.
	/// </summary>
	public bool	IsCanSelectBuild( int BuildItemID )
	{
		if( m_curTutorialStep == null )
		{
			return true;
		}
		
		if( m_curTutorialStep.CanSelectBuild == 0 ) //数据值0  表示全部都不能选
		{
			return false;
		}
		else if( m_curTutorialStep.CanSelectBuild == -1 )	//数据值-1  表示全部都能选
		{
			return true;
		}		
		else if( m_curTutorialStep.CanSelectBuild == BuildItemID )
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Switches the scene into the tutorial's defense battle: creates the manager, starts the scene
	/// battle, resets player defense data, puts buildings in defense state, creates the army, and
	/// switches UIMain to the defense-war state.
	/// </summary>
	void	StartDefenseWar( )
	{
		new GameObject( "DefenseWarManager" ).AddComponent<DefenseWarManager>( );
		//创建防御战打击范围实例
	    SceneMain.instance.StartDefenseWar( );
		//设置基础资源  主城等级  所有建筑显示血量上限
		GameData.instance.Receive_PlayerDefInit( );
		BuildingManager.instance.GoToDefenseState( );
		//设置防守战
		ArmyManager.CreateInstance( );
		// Player actions are recovered and then exited before the UI state changes.
		UIMain.instance.RecoverPlayerActions( );
		UIMain.instance.ExitPlayerActions( );
		UIMain.instance.ChangeUIState( UIMain.UI_State.DefWar_State );
	}

	// 完成一次防守战
	public void FilishOneDefenseWar( )
	{
		// Called when a defense battle ends; enters step 3 of the current task, which in task 2
		// waits for the tap that starts task 3.
		EnterTaskStep( 3 );
	}

}
