/*
 * Base behaviour for a building placed on the grid map. It reads its config and server record,
 * stamps its footprint into grid arrays borrowed from BuildingManager, and drives dragging,
 * selection visuals, construction, upgrade, debris removal, damage and stealth. Init must run
 * first, because it caches the singletons, maps and size that every later step reads. One of the
 * scene-specific *BuildInit pairs then fills the footprint arrays and places the building, and
 * BuildingBehaviourInit settles it. GetBuildingMapCorrd and GetWorldPosi convert between world
 * space and a doubled map coordinate, and the Mark* methods write or clear the shared arrays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using dataprotocol;

/// <summary>
/// Implements IAttackable so attackers can treat buildings uniformly. BaseUpdate and WarBaseUpdate
/// hold the per-frame work and are protected, so flicker, billboarding and the stealth timer only
/// advance when a subclass calls them from its own update.
/// </summary>
public class BuildingBase : MonoBehaviour, IAttackable
{
	//建筑游戏物体
    protected GameObject SelfGO;
    /// <summary>
    /// ck is the main camera's transform, cached in Init; the slider and the info label are turned
    /// to its rotation so they face the viewer.
    /// </summary>
    protected Transform SelfTF, ck;

    ///////////////////////////////////
    // 领地建造相关 //
    ///////////////////////////////////
    //建造状态
    protected bool mDirect = true;

    protected byte mMarkType;
    /// <summary>
    /// Raw footprint size in cells, truncated from the config Scale in Init. The local walk arrays
    /// are built from these raw values, while grid checks and marking go through BuildingWidth and
    /// BuildingLength, which swap them when mDirect is false.
    /// </summary>
    protected byte mBuildingWidth;
    protected byte mBuildingLenght;
    /// <summary>
    /// Footprint centre in half-cell (doubled) units: a 3-wide building at 207 covers cells 102 to
    /// 104. It follows the pointer in Move, while mLastRightCorrd keeps the last accepted spot,
    /// which is where OverSelectOperate snaps back to.
    /// </summary>
    protected MAP_CORRD mBuildingCorrd;
    protected MAP_CORRD mLastRightCorrd;
    /// <summary>
    /// Result of the latest BuildingMapCheck run by Move; the drop, select and purchase paths
    /// branch on it.
    /// </summary>
    protected bool mCurCorrdRight;
    /// <summary>
    /// True for a new placement whose unique id is above GameData.UsedMaxBuildID. Such a building
    /// has a locally made level-0 record and is not stamped into the grid until
    /// OverSelectNewOperate pays for it and clears the flag.
    /// </summary>
    protected bool mIsDesgin;

    //建造光圈
    protected BuildingLot mbuildinglot;

    //毁灭粒子
    protected ParticleSystem destroyParticle, attackParticle;
    //运输机粒子
    protected PackedSprite copterParticle;

    //建筑模型
    protected Transform LevelModel;
    /// <summary>
    /// Lawn is the ground piece instantiated under the building in Init; Move hides it and a
    /// successful drop shows it again.
    /// </summary>
    protected GameObject Model, Lawn;
    /// <summary>
    /// MaterialList keeps each renderer's shared material as loaded, index for index with
    /// RenderList, so SetBuildingFlicker(false) can put the originals back. Only NormalCompentInit,
    /// VisitCompentInit and ReflashLevelModel fill it.
    /// </summary>
    protected Renderer[] RenderList;
    protected Material[] MaterialList;
    /// <summary>
    /// Assigned only by NormalCompentInit and VisitCompentInit; ShowHideCollider switches it when
    /// another building's drag covers this one.
    /// </summary>
    protected Collider mCollider;

    //建筑滑动条
    protected Transform mBuildingSlider;
    /// <summary>
    /// Last camera rotation written to the slider; BuildingShowUpdate compares against it so the
    /// transform is only touched after the camera turns.
    /// </summary>
    protected Quaternion mBuildingSliderRota;
    protected UISlider mTimeSlider;
    protected UILabel mTimeLable;
    /// <summary>
    /// Guards ShowHideBuildingSlider so the slider is created once on show and destroyed once on
    /// hide.
    /// </summary>
    protected Boolean isBuildingSliderShow = false;

    //建筑信息标签
    protected Transform mBuildingLabel;
    protected Quaternion mBuildingLabelRota;
    protected UILabel mNameLabel, mLevelLabel;
    /// <summary>
    /// Same guard for the name and level label, which is borrowed from BuildingManager rather than
    /// created here.
    /// </summary>
    protected bool isBuildingLevelShow = false;

    //管理组件
    protected BuildingManager mBuildingManager;
    protected GameTimeManager mGameTimeManager;
    protected GameData mGameData;
    protected UIMain mUIMain;
    protected SceneMain mSceneMain;
    protected TaskManager mTaskManager;
    protected NpcManager mNpcManager;
    protected SceneReference mSceneReference;
    protected ReplayManager mReplayManager;
	protected CameraControl mCameraControl;

    //地图数据组件
    protected byte[,] mSFS_Map; //士兵能否飞行状态的行走地图
    protected Vector3[,] mSM_Map;   //标记士兵行走偏移量的寻路地图
    /// <summary>
    /// These four hold the same array objects as BuildingManager, assigned in Init, so writes here
    /// change the grid that every building shares. mBC_Map and mSC_Map take absolute cell indices;
    /// mBI_Map takes the cell index minus 75.
    /// </summary>
    protected bool[,] mBC_Map;  //标记障碍物是否存在的地图
    protected bool[,] mSU_Map;  //标记建筑物是否解锁的地图
    protected bool[,] mSC_Map;  //标记建筑物边缘地带的地图
    protected BuildingInfo[,] mBI_Map;  //标记建筑物实例的数据地图
    /// <summary>
    /// Filled from children of the model's pos node whose names equal a footprint cell index.
    /// GetAttackPoint chooses among them, and ReflashLevelModel rebuilds the list for a new model.
    /// </summary>
    public List<Transform> AttackPointList;

    #region 数据

    /// <summary>
    /// Wreck model spawned by DeActiveBuildingModel; BuildingDestroy removes it together with the
    /// building.
    /// </summary>
    private GameObject warDestroyModel;
    
    //建筑数据信息
    public BuildingConfig.BuildingInfo mBuildItemInfo;
    //建筑的名
    protected string mBuildingName;
	//连接服务器返回的建筑数据
    protected CntUserBuildInfo mBuildInfo;
    //建筑的唯一标识id
    protected int mUnique;
    //建筑的配置表id
    protected int mID;
    //防御建筑动画播放
    private GameObject m_attackTarget;
    //防御建筑血量
    protected int HP;
    //建筑建造完成的时间
    protected DateTime ConstructFinishTime;
    //建筑维修完成的时间
    protected DateTime RepairFinishTime;
    //建筑改造完成的时间
    protected DateTime UpgradeFinishTime;
    //建筑移除废墟完成的时间
    protected DateTime DebrisRemoveFinishTime;
    //建筑是否活着
    protected bool isAlive = true;
    // 隐形状态
    private StealthState mStealthState = StealthState.Normal;
    // 渐现动画时间
    private float mStealthAppearAnimTime = 0.0f;

    //底泥显示状态
    private bool isActive;
    //闪烁状态
    private bool Flicker_Start;
    /// <summary>
    /// Flicker brightness, kept between 0.5 and 1, and its change per second (+1 or -1).
    /// FlickerUpdate turns the pair into a grey tint.
    /// </summary>
    private float m_color;
    private float delta_color;
    //第一摄像机图层状态
    private bool isFirstFlag;
    //脚手架模型
    private GameObject ConstructGo;

    /// <summary>
    /// SetStealth(true) moves Normal to Stealth, and SetStealth(false) moves Stealth to AppearAnim.
    /// WarBaseUpdate returns AppearAnim to Normal when its timer runs out.
    /// </summary>
    enum StealthState
    {
        Stealth,
        AppearAnim,
        Normal
    }
    #endregion

    #region 属性

    public bool IsDesgin
    {
        get { return mIsDesgin; }
    }

    public bool IsCurCorrdRight
    {
        get
        {
            return mCurCorrdRight;
        }
    }

    /// <summary>
    /// Width along the map x axis after orientation: with mDirect false, width and length trade
    /// places. Grid checks, marking, the lot size and spawn searches all read this property.
    /// </summary>
    protected byte BuildingWidth
    {
        get
        {
            return mDirect ? mBuildingWidth : mBuildingLenght;
        }
    }
    protected byte BuildingLength
    {
        get
        {
            return mDirect ? mBuildingLenght : mBuildingWidth;
        }
    }

    public CntUserBuildInfo BuildInfo
    {
        get { return mBuildInfo; }
    }
    public DateTime CurConstructFinishTime
    {
        get
        {
            return ConstructFinishTime;
        }
    }
    public DateTime CurUpgradeFinishTime
    {
        get
        {
            return UpgradeFinishTime;
        }
    }
    public DateTime CurDebrisRemoveFinishTime
    {
        get
        {
            return DebrisRemoveFinishTime;
        }
    }
    #endregion

    #region IAttackable 接口
	
	/// <summary>
	/// IAttackable entry point. It defers to BeAttacked, so the class filter, replay handling and
	/// recording apply to every hit.
	/// </summary>
	public void BeAttack(int damage,int attackType)
	{
		BeAttacked(damage,attackType);
	}
	
	public Vector3 GetPosition()
	{
		return transform.position;
	}
	
	/// <summary>
	/// Buildings have no separate sprite, so both position queries return the transform position.
	/// </summary>
	public Vector3 GetSpritePosition()
	{
		return transform.position;
	}
	
	public bool IsBuilding()
	{
		return true;
	}
	
	public bool IsAlive()
	{
		// The this != null test uses Unity's overloaded comparison, so a destroyed building
		// reports not alive even through a stale reference. Otherwise HP must be above zero.
		return ((this != null) && (HP>0));
	}
	
	#endregion
	#region 建筑通用方法
    //初始化建筑数据
    protected void Init()
    {
		SelfGO = gameObject;
		SelfTF = transform;
        // Camera.main must exist when Init runs; its transform is cached here for billboarding.
        ck = Camera.main.transform;
		
        mBuildingName = SelfGO.name;
        // The GameObject name must have at least three '_'-separated parts, with integers in the
        // second and third: a name like A_12_1005 gives config id 12 and unique id 1005. Any other
        // shape throws here.
        string[] idandunique = mBuildingName.Split('_');
        mID = int.Parse(idandunique[1]);
        mUnique = int.Parse(idandunique[2]);

        // Scale x and y are cast to byte, so fractional sizes are truncated: 2.9 becomes 2.
        mBuildItemInfo = BuildingConfig.GetBuildingInfo(mID);
        mBuildingWidth = (byte)mBuildItemInfo.Scale.x;
        mBuildingLenght = (byte)mBuildItemInfo.Scale.y;

        mBuildingCorrd = new MAP_CORRD();
        mLastRightCorrd = new MAP_CORRD();
        // mLastRightCorrd starts at (100,100); a data init or a successful drop replaces it.
        mLastRightCorrd.x = 100;
        mLastRightCorrd.y = 100;
        mCurCorrdRight = true;
        mNpcManager = NpcManager.Instance;
        mTaskManager = TaskManager.instance;
        mUIMain = UIMain.instance;
        mGameData = GameData.instance;
        mGameTimeManager = GameTimeManager.instance;
        mBuildingManager = BuildingManager.instance;
        mSceneMain = SceneMain.instance;
		mSceneReference = SceneReference.instance;
		mReplayManager = ReplayManager.Instance;
		mCameraControl = CameraControl.instance;
		
        mBC_Map = mBuildingManager.BC_Map;
        mSU_Map = mBuildingManager.SU_Map;
        mSC_Map = mBuildingManager.SC_Map;
        mBI_Map = mBuildingManager.BI_Map;
        
        // The lawn template is chosen by the config Terrain value and parented at the building's
        // origin. isActive is copied from the new instance so that SetLawnActive's change check
        // starts in step.
        Lawn = (GameObject)Instantiate(mBuildingManager.GetBuildingLawn(mBuildItemInfo.Terrain));
        Lawn.transform.parent = SelfTF;
        Lawn.transform.localPosition = Vector3.zero;
        isActive = Lawn.active;
    }

    //不同场景初始化数据
    #region building init
    protected void NormalBuildInit()
    {
        // The component step has to come first. The data step's Mark_SFS_SM_Map copies mSFS_Map
        // and mSM_Map, which only the component step allocates, and the same order holds in every
        // pair below.
        NormalCompentInit();
        NormalDataInit();
    }
    protected void WarBuildInit()
    {
        WarCompentInit();
        WarDataInit();
    }
    protected void PassBuildInit()
    {
        PassCompentInit();
        PassDataInit();
    }
    protected void DefenseBuildInit()
    {
        DefenseCompentInit();
        DefenseDataInit();
    }
    protected void RePlayBuildInit()
    {
        // Replay reuses the war component and data setup.
        WarCompentInit();
        WarDataInit();
    }
    protected void VisitBuildInit()
    {
        VisitCompentInit();
        VisitDataInit();
    }
    #endregion
    /////////---------------------------------------- data init start

    #region data init
    /// <summary>
    /// 行走地图，地图偏移，攻击点列表，模型加载
    /// </summary>
    private void NormalCompentInit()
    {
        mCollider = SelfGO.collider;
		
        // The prefab must contain model/building and model/pos. Find returns null otherwise, and
        // the following lines fail.
        LevelModel = SelfTF.Find("model");
        Model = LevelModel.Find("building").gameObject;
        RenderList = Model.GetComponentsInChildren<Renderer>();
        MaterialList = new Material[RenderList.Length];
        for (int i = 0; i < RenderList.Length; ++i)
        {
            // sharedMaterial is read before any flicker so the untouched asset material is saved;
            // reading material later gives each renderer its own copy.
            MaterialList[i] = RenderList[i].sharedMaterial;
        }
        Transform pos = LevelModel.Find("pos");
        List<Transform> attackPoints = HelperTool.GetChildrenTransform(pos, false);
        mSFS_Map = new byte[mBuildingWidth, mBuildingWidth];
        mSM_Map = new Vector3[mBuildingWidth, mBuildingWidth];
        AttackPointList = new List<Transform>();
        Transform target;
        // posx holds each column's centre relative to the building centre. Width 4 (even, half 2)
        // gives -1.5, -0.5, 0.5, 1.5; width 3 (odd, half 1) gives -1, 0, 1. The same table is read
        // with the row index i for the z offset.
        bool isEvenScale = ((mBuildingWidth & 1) == 0);
        int halfWidth = mBuildingWidth >> 1;
        float[] posx = new float[mBuildingWidth];
        for (int i = 0; i < mBuildingWidth; i++)
        {
            posx[i] = isEvenScale ? i - halfWidth + 0.5f : i - halfWidth;
        }
        for (int i = 0; i < mBuildingLenght; i++)
        {
            int index0 = i * mBuildingWidth;
            for (int j = 0; j < mBuildingWidth; j++)
            {
                // Attack points are named by row-major cell index i*width+j: in a 3-wide building,
                // row 1, column 2 is looked up as 5.
                target = HelperTool.FindChildTransform(attackPoints, (index0 + j).ToString());
                if (target == null)
                {
                    // For a cell with no attack point, walls store the AIWeight of their level
                    // config and every other building stores 0. A wall uses level 1 while it is
                    // still a design placement and the stored level otherwise. The cell's offset
                    // is simply its own centre.
                    if (mBuildItemInfo.BuildingClass == BUILDING_TYPE.Wall)
                    {
                        mIsDesgin = mUnique > GameData.instance.UsedMaxBuildID;
                        if (IsDesgin)
                            mSFS_Map[j, i] = (byte)BuildingLevelConfig.Wall_GetDictInfo(mID, 1).AIWeight;
                        else
                        {
                            mBuildInfo = mBuildingManager.PlayerBuildInfoDict[mUnique];
                            mSFS_Map[j, i] = (byte)BuildingLevelConfig.Wall_GetDictInfo(mBuildInfo.BuildItemID, mBuildInfo.Level).AIWeight;
                        }
                    }
                    else
                        mSFS_Map[j, i] = 0;
                    mSM_Map[j, i] = new Vector3(posx[j], 0, posx[i]);
                }
                else
                {
                    AttackPointList.Add(target);
                    // A cell with an attack point stores 2 and the point's local position minus
                    // the cell centre. Mark_SFS_SM_Map adds this offset onto the manager's SM_Map
                    // entry for that cell.
                    mSFS_Map[j, i] = 2;
                    mSM_Map[j, i] = new Vector3(target.localPosition.x - posx[j], 0, target.localPosition.z - posx[i]);
                }
            }
        }
    }
    /// <summary>
    /// 行走地图，地图偏移，攻击点列表，模型加载
    /// </summary>
    private void WarCompentInit()
    {
        // Same footprint walk as NormalCompentInit, but no collider or MaterialList is captured
        // and walls always read the stored record, matching WarDataInit, which never treats the
        // building as a design placement.
        LevelModel = SelfTF.Find("model");
        Model = LevelModel.Find("building").gameObject;
        RenderList = Model.GetComponentsInChildren<Renderer>();
        Transform pos = LevelModel.Find("pos");
        List<Transform> attackPoints = HelperTool.GetChildrenTransform(pos, false);
        mSFS_Map = new byte[mBuildingWidth, mBuildingWidth];
        mSM_Map = new Vector3[mBuildingWidth, mBuildingWidth];
        AttackPointList = new List<Transform>();
        Transform target;
        bool isEvenScale = ((mBuildingWidth & 1) == 0);
        int halfWidth = mBuildingWidth >> 1;
        float[] posx = new float[mBuildingWidth];
        for (int i = 0; i < mBuildingWidth; i++)
        {
            posx[i] = isEvenScale ? i - halfWidth + 0.5f : i - halfWidth;
        }
        for (int i = 0; i < mBuildingLenght; i++)
        {
            int index0 = i * mBuildingWidth;
            for (int j = 0; j < mBuildingWidth; j++)
            {
                target = HelperTool.FindChildTransform(attackPoints, (index0 + j).ToString());
                if (target == null)
                {
                    if (mBuildItemInfo.BuildingClass == BUILDING_TYPE.Wall)
                    {
                        mBuildInfo = mBuildingManager.PlayerBuildInfoDict[mUnique];
                        mSFS_Map[j, i] = (byte)BuildingLevelConfig.Wall_GetDictInfo(mBuildInfo.BuildItemID, mBuildInfo.Level).AIWeight;
                    }
                    else
                        mSFS_Map[j, i] = 0;
                    mSM_Map[j, i] = new Vector3(posx[j], 0, posx[i]);
                }
                else
                {
                    AttackPointList.Add(target);
                    mSFS_Map[j, i] = 2;
                    mSM_Map[j, i] = new Vector3(target.localPosition.x - posx[j], 0, target.localPosition.z - posx[i]);
                }
            }
        }
    }
    /// <summary>
    /// 行走地图，地图偏移，攻击点列表，模型加载
    /// </summary>
    private void PassCompentInit()
    {
        // Pass-scene copy of the WarCompentInit walk: no collider or MaterialList, and walls read
        // the stored record.
        LevelModel = SelfTF.Find("model");
        Model = LevelModel.Find("building").gameObject;
        RenderList = Model.GetComponentsInChildren<Renderer>();
        Transform pos = LevelModel.Find("pos");
        List<Transform> attackPoints = HelperTool.GetChildrenTransform(pos, false);
        mSFS_Map = new byte[mBuildingWidth, mBuildingWidth];
        mSM_Map = new Vector3[mBuildingWidth, mBuildingWidth];
        AttackPointList = new List<Transform>();
        Transform target;
        bool isEvenScale = ((mBuildingWidth & 1) == 0);
        int halfWidth = mBuildingWidth >> 1;
        float[] posx = new float[mBuildingWidth];
        for (int i = 0; i < mBuildingWidth; i++)
        {
            posx[i] = isEvenScale ? i - halfWidth + 0.5f : i - halfWidth;
        }
        for (int i = 0; i < mBuildingLenght; i++)
        {
            int index0 = i * mBuildingWidth;
            for (int j = 0; j < mBuildingWidth; j++)
            {
                target = HelperTool.FindChildTransform(attackPoints, (index0 + j).ToString());
                if (target == null)
                {
                    if (mBuildItemInfo.BuildingClass == BUILDING_TYPE.Wall)
                    {
                        mBuildInfo = mBuildingManager.PlayerBuildInfoDict[mUnique];
                        mSFS_Map[j, i] = (byte)BuildingLevelConfig.Wall_GetDictInfo(mBuildInfo.BuildItemID, mBuildInfo.Level).AIWeight;
                    }
                    else
                        mSFS_Map[j, i] = 0;
                    mSM_Map[j, i] = new Vector3(posx[j], 0, posx[i]);
                }
                else
                {
                    AttackPointList.Add(target);
                    mSFS_Map[j, i] = 2;
                    mSM_Map[j, i] = new Vector3(target.localPosition.x - posx[j], 0, target.localPosition.z - posx[i]);
                }
            }
        }
    }
    /// <summary>
    /// 行走地图，地图偏移，攻击点列表，模型加载
    /// </summary>
    private void DefenseCompentInit()
    {
        // Defense-scene copy of the same walk, with the same differences from NormalCompentInit as
        // WarCompentInit.
        LevelModel = SelfTF.Find("model");
        Model = LevelModel.Find("building").gameObject;
        RenderList = Model.GetComponentsInChildren<Renderer>();
        Transform pos = LevelModel.Find("pos");
        List<Transform> attackPoints = HelperTool.GetChildrenTransform(pos, false);
        mSFS_Map = new byte[mBuildingWidth, mBuildingWidth];
        mSM_Map = new Vector3[mBuildingWidth, mBuildingWidth];
        AttackPointList = new List<Transform>();
        Transform target;
        bool isEvenScale = ((mBuildingWidth & 1) == 0);
        int halfWidth = mBuildingWidth >> 1;
        float[] posx = new float[mBuildingWidth];
        for (int i = 0; i < mBuildingWidth; i++)
        {
            posx[i] = isEvenScale ? i - halfWidth + 0.5f : i - halfWidth;
        }
        for (int i = 0; i < mBuildingLenght; i++)
        {
            int index0 = i * mBuildingWidth;
            for (int j = 0; j < mBuildingWidth; j++)
            {
                target = HelperTool.FindChildTransform(attackPoints, (index0 + j).ToString());
                if (target == null)
                {
                    if (mBuildItemInfo.BuildingClass == BUILDING_TYPE.Wall)
                    {
                        mBuildInfo = mBuildingManager.PlayerBuildInfoDict[mUnique];
                        mSFS_Map[j, i] = (byte)BuildingLevelConfig.Wall_GetDictInfo(mBuildInfo.BuildItemID, mBuildInfo.Level).AIWeight;
                    }
                    else
                        mSFS_Map[j, i] = 0;
                    mSM_Map[j, i] = new Vector3(posx[j], 0, posx[i]);
                }
                else
                {
                    AttackPointList.Add(target);
                    mSFS_Map[j, i] = 2;
                    mSM_Map[j, i] = new Vector3(target.localPosition.x - posx[j], 0, target.localPosition.z - posx[i]);
                }
            }
        }
    }

    private void RePlayCompentInit()
    {
    }
    /// <summary>
    /// 行走地图，地图偏移，攻击点列表，模型加载
    /// </summary>
    private void VisitCompentInit()
    {
        // Visit-scene walk that, like NormalCompentInit, captures the collider and the original
        // materials and lets a wall with an id above UsedMaxBuildID use its level-1 weight.
        mCollider = SelfGO.collider;
        LevelModel = SelfTF.Find("model");
        Model = LevelModel.Find("building").gameObject;
        RenderList = Model.GetComponentsInChildren<Renderer>();

        MaterialList = new Material[RenderList.Length];
        for (int i = 0; i < RenderList.Length; ++i)
        {
            MaterialList[i] = RenderList[i].sharedMaterial;
        }

        Transform pos = LevelModel.Find("pos");
        List<Transform> attackPoints = HelperTool.GetChildrenTransform(pos, false);
        mSFS_Map = new byte[mBuildingWidth, mBuildingWidth];
        mSM_Map = new Vector3[mBuildingWidth, mBuildingWidth];
        AttackPointList = new List<Transform>();
        Transform target;
        bool isEvenScale = ((mBuildingWidth & 1) == 0);
        int halfWidth = mBuildingWidth >> 1;
        float[] posx = new float[mBuildingWidth];
        for (int i = 0; i < mBuildingWidth; i++)
        {
            posx[i] = isEvenScale ? i - halfWidth + 0.5f : i - halfWidth;
        }
        for (int i = 0; i < mBuildingLenght; i++)
        {
            int index0 = i * mBuildingWidth;
            for (int j = 0; j < mBuildingWidth; j++)
            {
                target = HelperTool.FindChildTransform(attackPoints, (index0 + j).ToString());
                if (target == null)
                {
                    if (mBuildItemInfo.BuildingClass == BUILDING_TYPE.Wall)
                    {
                        mIsDesgin = mUnique > GameData.instance.UsedMaxBuildID;
                        if (IsDesgin)
                            mSFS_Map[j, i] = (byte)BuildingLevelConfig.Wall_GetDictInfo(mID, 1).AIWeight;
                        else
                        {
                            mBuildInfo = mBuildingManager.PlayerBuildInfoDict[mUnique];
                            mSFS_Map[j, i] = (byte)BuildingLevelConfig.Wall_GetDictInfo(mBuildInfo.BuildItemID, mBuildInfo.Level).AIWeight;
                        }
                    }
                    else
                        mSFS_Map[j, i] = 0;
                    mSM_Map[j, i] = new Vector3(posx[j], 0, posx[i]);
                }
                else
                {
                    AttackPointList.Add(target);
                    mSFS_Map[j, i] = 2;
                    mSM_Map[j, i] = new Vector3(target.localPosition.x - posx[j], 0, target.localPosition.z - posx[i]);
                }
            }
        }
    }

    /// <summary>
    /// 建筑信息，行走位置，地图减阻，建筑哈希表数据
    /// </summary>
    private void NormalDataInit()
    {
        // A unique id above GameData.UsedMaxBuildID marks a new placement. It gets a fresh level-0
        // record, a lot, flicker, and a first Move that snaps it to the grid and validates the
        // spot. GetBuildingLot must run before Move, because Move toggles the lot's OK and Wrong
        // indicators.
        mIsDesgin = mUnique > GameData.instance.UsedMaxBuildID;
        if (mIsDesgin)
        {
            mBuildInfo = new CntUserBuildInfo();
            mBuildInfo.BuildID = mUnique;
            mBuildInfo.BuildItemID = mID;
            mBuildInfo.IsWreck = false;
            mBuildInfo.Level = 0;
            GetBuildingLot();
            SetBuildingFlicker(true);
            Move(SelfTF.position);
            // The record takes the snapped position even when the spot is invalid;
            // UpdateBuildConstruct writes it again on purchase.
            mBuildInfo.PosX = mBuildingCorrd.x;
            mBuildInfo.PosY = mBuildingCorrd.y;
            // An invalid starting spot moves the building onto the first-camera layer at once, as
            // StartCurMoveOperate does when a drag starts.
            if (!mCurCorrdRight)
            {
                mBuildingManager.SetFirstCamera(true);
                SetBuildingLayer(true);
            }
        }
        else
        {
            // An existing building takes its record from PlayerBuildInfoDict by unique id and
            // moves to the stored position. It stamps occupancy, edge, BI and walk maps there, and
            // that spot also becomes the last accepted one.
            mBuildInfo = mBuildingManager.PlayerBuildInfoDict[mUnique];
            mBuildingCorrd.x = mBuildInfo.PosX;
            mBuildingCorrd.y = mBuildInfo.PosY;
            mLastRightCorrd = mBuildingCorrd;
            SelfTF.position = GetWorldPosi(mBuildingCorrd);
            MarkMap(mBuildingCorrd, true);
            Mark_SFS_SM_Map(mBuildingCorrd, true);
        }
    }
    /// <summary>
    /// 建筑信息，行走位置，地图减阻，建筑哈希表数据
    /// </summary>
    private void WarDataInit()
    {
        // mIsDesgin is forced false, so the building is always loaded from the stored record and
        // stamped at its saved position.
        mIsDesgin = false;
        mBuildInfo = mBuildingManager.PlayerBuildInfoDict[mUnique];
        mBuildingCorrd.x = mBuildInfo.PosX;
        mBuildingCorrd.y = mBuildInfo.PosY;
        mLastRightCorrd = mBuildingCorrd;
        SelfTF.position = GetWorldPosi(mBuildingCorrd);
        MarkMap(mBuildingCorrd, true);
        Mark_SFS_SM_Map(mBuildingCorrd, true);
    }
    /// <summary>
    /// 建筑信息，行走位置，地图减阻，建筑哈希表数据
    /// </summary>
    private void PassDataInit()
    {
        mIsDesgin = false;
        mBuildInfo = mBuildingManager.PlayerBuildInfoDict[mUnique];
        mBuildingCorrd.x = mBuildInfo.PosX;
        mBuildingCorrd.y = mBuildInfo.PosY;
        mLastRightCorrd = mBuildingCorrd;
        SelfTF.position = GetWorldPosi(mBuildingCorrd);
        MarkMap(mBuildingCorrd, true);
        Mark_SFS_SM_Map(mBuildingCorrd, true);
    }
    /// <summary>
    /// 建筑信息，行走位置，地图减阻，建筑哈希表数据
    /// </summary>
    private void DefenseDataInit()
    {
        mIsDesgin = false;
        mBuildInfo = mBuildingManager.PlayerBuildInfoDict[mUnique];
        mBuildingCorrd.x = mBuildInfo.PosX;
        mBuildingCorrd.y = mBuildInfo.PosY;
        mLastRightCorrd = mBuildingCorrd;
        SelfTF.position = GetWorldPosi(mBuildingCorrd);
        MarkMap(mBuildingCorrd, true);
        Mark_SFS_SM_Map(mBuildingCorrd, true);
    }
    private void RePlayDataInit()
    {
        mIsDesgin = false;
    }
    /// <summary>
    /// 建筑信息，行走位置，地图减阻，建筑哈希表数据
    /// </summary>
    private void VisitDataInit()
    {
        mIsDesgin = false;
        mBuildInfo = mBuildingManager.PlayerBuildInfoDict[mUnique];
        mBuildingCorrd.x = mBuildInfo.PosX;
        mBuildingCorrd.y = mBuildInfo.PosY;
        mLastRightCorrd = mBuildingCorrd;
        SelfTF.position = GetWorldPosi(mBuildingCorrd);
        MarkMap(mBuildingCorrd, true);
        Mark_SFS_SM_Map(mBuildingCorrd, true);
    }
    #endregion
    /////////---------------------------------------- data init end

    /// <summary>
    /// 自动构造，自动升级
    /// </summary>
    protected void BuildingBehaviourInit()
    {
        // A new placement runs the drop logic once, so a valid starting spot hides the lot
        // indicators, shows the lawn and plays dust. Because mIsDesgin is still set, nothing is
        // stamped into the maps. An existing building only ends the move behaviour.
        if (mIsDesgin)
            OverCurMoveOperate();
        else
            EndMoveBehaviour();
    }
	
	#region  building update
	
	protected void BaseUpdate()
    {
        // Per-frame work for the selection visuals; nothing here runs unless a subclass calls it.
        FlickerUpdate();
        BuildingShowUpdate();
    }

    protected void WarBaseUpdate()
    {
        // Counts the appear animation down by frame time. Once the timer reaches zero the building
        // leaves stealth and IsStealth turns false.
        if (mStealthState == StealthState.AppearAnim)
        {
            mStealthAppearAnimTime -= Time.deltaTime;
            if (mStealthAppearAnimTime <= 0.0f)
            {
                mStealthState = StealthState.Normal;
            }
        }
    }
	#endregion
    /// <summary>
    /// 移动建筑数据，检测数据，闪烁底泥，更新位置
    /// </summary>
    /// <param name="targetPosi"></param>
    /// <returns></returns>
    public Vector3 Move(Vector3 targetPosi)
    {
        // Snaps the pointer to the grid, moves there, re-checks the spot and shows the OK or Wrong
        // indicator. Moving within the same coordinate returns early with no re-check. The lawn is
        // always hidden while moving, and only a new placement reports validity to the manager.
        MAP_CORRD temp = GetBuildingMapCorrd(targetPosi);
        if (temp == mBuildingCorrd)
            return SelfTF.position;
        mBuildingCorrd = temp;
        SelfTF.position = GetWorldPosi(temp);
        mCurCorrdRight = BuildingMapCheck(temp);
        if (mCurCorrdRight)
        {
            mbuildinglot.OK.active = true;
            mbuildinglot.Wrong.active = false;
        }
        else
        {
            mbuildinglot.OK.active = false;
            mbuildinglot.Wrong.active = true;
        }
        SetLawnActive(false);

        if (IsDesgin)
        {
            mBuildingManager.SetCBCurCorrdRight(mCurCorrdRight);
        }
        return SelfTF.position;
    }
    /// <summary>
    /// 根据世界地图坐标计算建筑的在数据地图的模型坐标（有偏差计算）
    /// </summary>
    /// <param name="targetPosi"></param>
    /// <returns></returns>
    protected MAP_CORRD GetBuildingMapCorrd(Vector3 targetPosi)
    {
        MAP_CORRD temp = new MAP_CORRD();
        // Odd sizes snap to cell centres (odd doubled values) and even sizes to grid lines (even
        // values). Width 3 at x=3.2: (int)103.2 is 103, giving 207, which GetWorldPosi maps to
        // 3.5. Width 2 at x=3.2: (int)103.7 is 103, giving 206, mapped to 3.0. Adding 100 lets the
        // cast's truncation act as a floor for x above -100.
        if ((BuildingWidth & 1) == 0)
            temp.x = (((int)(targetPosi.x + 100.5f)) << 1);
        else
            temp.x = (((int)(targetPosi.x + 100)) << 1) + 1;
        if ((BuildingLength & 1) == 0)
            temp.y = (((int)(targetPosi.z + 100.5f)) << 1);
        else
            temp.y = (((int)(targetPosi.z + 100)) << 1) + 1;
        return temp;
    }
    /// <summary>
    /// 数据转换，把200尺寸模型坐标转换为世界地图坐标
    /// </summary>
    /// <param name="corrd"></param>
    /// <returns></returns>
    protected Vector3 GetWorldPosi(MAP_CORRD corrd)
    {
        Vector3 wp = Vector3.zero;
        // Inverse of the snap: doubled 207 gives (207-200)/2 = 3.5. The height is always 0.
        wp.x = (float)(corrd.x - 200) / 2;
        wp.z = (float)(corrd.y - 200) / 2;
        return wp;
    }
    /// <summary>
    /// 检测该矩形范围的可行性
    /// </summary>
    /// <param name="corrd"></param>
    /// <returns></returns>
    protected bool BuildingMapCheck(MAP_CORRD corrd)
    {
        // Example: width 3 at 207 gives cells 102 to 104. The footprint must lie within cells 80
        // to 119 on both axes, and no cell may be set in mBC_Map or mSU_Map. During a drag the
        // building's own old cells count as free, because StartCurMoveOperate cleared them first.
        int minx = (corrd.x - BuildingWidth) >> 1;
        if (minx < 80) return false;
        int miny = (corrd.y - BuildingLength) >> 1;
        if (miny < 80) return false;

        int maxx = minx + BuildingWidth - 1;
        if (maxx > 119) return false;
        int maxy = miny + BuildingLength - 1;
        if (maxy > 119) return false;
        for (int i = minx; i <= maxx; i++)
        {
            for (int k = miny; k <= maxy; k++)
            {
                if (mBC_Map[i, k] || mSU_Map[i, k]) return false;
            }
        }
        return true;
    }
    /// <summary>
    /// 标记该矩形范围的数据地图
    /// </summary>
    /// <param name="corrd"></param>
    /// <param name="markType"></param>
    protected void MarkMap(MAP_CORRD corrd, bool markType)
    {
        // Writes occupancy for the footprint clipped to cells 75..124, then the BI map, then the
        // edge map. For classes other than debris and decoration, marking clears mSC_Map over the
        // footprint plus a one-cell ring. Unmarking sets a cell back only when
        // CheckNotBuildingSide finds no other blocking building beside it. The occupancy clear has
        // to come before that check, which reads mBC_Map.
        int minx = (corrd.x - BuildingWidth) >> 1;
        int miny = (corrd.y - BuildingLength) >> 1;
        int maxx = minx + BuildingWidth - 1;
        int maxy = miny + BuildingLength - 1;

        // A footprint lying entirely outside 75..124 leaves every map untouched, the BI map
        // included.
        if (minx > 124 || miny > 124 || maxx < 75 || maxy < 75) return;

        int tminx = Mathf.Clamp(minx, 75, 124);
        int tminy = Mathf.Clamp(miny, 75, 124);
        int tmaxx = Mathf.Clamp(maxx, 75, 124);
        int tmaxy = Mathf.Clamp(maxy, 75, 124);

        for (int i = tminx; i <= tmaxx; i++)
        {
            for (int k = tminy; k <= tmaxy; k++)
            {
                mBC_Map[i, k] = markType;
            }
        }
        Mark_BI_Map(corrd, markType);

        // Debris keeps the bare footprint, while other classes widen it by one cell per side. Only
        // the edge loop below reads the widened box, and that loop skips debris and decoration.
        if (mBuildItemInfo.BuildingClass == BUILDING_TYPE.Debris)
        {
            minx = Mathf.Clamp(minx, 75, 124);
            miny = Mathf.Clamp(miny, 75, 124);
            maxx = Mathf.Clamp(maxx, 75, 124);
            maxy = Mathf.Clamp(maxy, 75, 124);
        }
        else
        {
            minx = Mathf.Clamp(minx - 1, 75, 124);
            miny = Mathf.Clamp(miny - 1, 75, 124);
            maxx = Mathf.Clamp(maxx + 1, 75, 124);
            maxy = Mathf.Clamp(maxy + 1, 75, 124);
        }

        if (mBuildItemInfo.BuildingClass != BUILDING_TYPE.Debris && mBuildItemInfo.BuildingClass != BUILDING_TYPE.Decorate)
        {
            if (markType)
            {
                for (int i = minx; i <= maxx; i++)
                {
                    for (int k = miny; k <= maxy; k++)
                    {
                        mSC_Map[i, k] = false;
                    }
                }
            }
            else
            {
                for (int i = minx; i <= maxx; i++)
                {
                    for (int k = miny; k <= maxy; k++)
                    {
                        if (CheckNotBuildingSide(i, k))
                            mSC_Map[i, k] = true;
                    }
                }
            }
        }

    }
    /// <summary>
    /// 检测数据地图的空位的周围是都有建筑的检测函数
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    private bool CheckNotBuildingSide(int x, int y)
    {
        // Returns true outside 75..124. Otherwise it scans the 3x3 block around (x,y), clipped to
        // that range, and returns false on the first occupied cell whose building is neither
        // debris nor decoration. Every occupied cell therefore needs a BI entry, or the lookup
        // fails.
        if (x < 75 || x > 124 || y < 75 || y > 124) return true;
        int miny = Mathf.Clamp(y - 1, 75, 124);
        int minx = Mathf.Clamp(x - 1, 75, 124);
        int maxy = Mathf.Clamp(y + 1, 75, 124);
        int maxx = Mathf.Clamp(x + 1, 75, 124);
        for (int i = miny; i <= maxy; i++)
        {
            for (int k = minx; k <= maxx; k++)
            {
                if (mBC_Map[k, i])
                {
                    BUILDING_TYPE type = mBI_Map[k - 75, i - 75].Info.BuildingClass;
                    if (type != BUILDING_TYPE.Debris && type != BUILDING_TYPE.Decorate)
                        return false;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// 标记该矩形范围内BI地图的数据
    /// </summary>
    /// <param name="corrd"></param>
    /// <param name="markType"></param>
    protected void Mark_BI_Map(MAP_CORRD corrd, bool markType)
    {
        // Converts to BI indices by subtracting 75: width 3 at 207 writes columns 27 to 29.
        // Marking stores this building's BuildingInfo from BuildingInfoDict, and unmarking stores
        // null.
        int minx = (corrd.x - BuildingWidth) >> 1;
        int miny = (corrd.y - BuildingLength) >> 1;
        minx -= 75;
        miny -= 75;
        BuildingInfo temp = markType ? mBuildingManager.BuildingInfoDict[mUnique] : null;
        for (int i = 0; i < BuildingWidth; i++)
        {
            for (int k = 0; k < BuildingLength; k++)
            {
                mBuildingManager.BI_Map[i + minx, k + miny] = temp;
            }
        }
    }
    /// <summary>
    /// 标记该矩形范围内SFS和SM地图的数据
    /// </summary>
    /// <param name="corrd"></param>
    /// <param name="markType"></param>
    protected void Mark_SFS_SM_Map(MAP_CORRD corrd, bool markType)
    {
        // Marking copies the local SFS values and adds the local SM offsets into the manager's
        // arrays. Because SM is added to, a spot must be cleared before it is marked again;
        // OverCurMoveOperate clears mLastRightCorrd before marking the new spot.
        int minx = (corrd.x - BuildingWidth) >> 1;
        int miny = (corrd.y - BuildingLength) >> 1;
        minx -= 75;
        miny -= 75;
        if (markType)
        {
            for (int i = 0; i < BuildingWidth; i++)
            {
                for (int k = 0; k < BuildingLength; k++)
                {
                    mBuildingManager.SFS_Map[i + minx, k + miny] = mSFS_Map[i, k];
                    mBuildingManager.SM_Map[i + minx, k + miny] += mSM_Map[i, k];
                }
            }
        }
        else
        {
            for (int i = 0; i < BuildingWidth; i++)
            {
                for (int k = 0; k < BuildingLength; k++)
                {
                    int tempi = i + minx;
                    int tempk = k + miny;
                    mBuildingManager.SFS_Map[tempi, tempk] = 1;
                    // tempi - 24.5 is the world x of that cell's centre. Cell c's centre is
                    // doubled coordinate 2c+1, which GetWorldPosi maps to c - 99.5, that is (c -
                    // 75) - 24.5. Cell 100, index 25, gives 0.5. Clearing also resets SFS to 1 and
                    // drops the BI entry.
                    mBuildingManager.SM_Map[tempi, tempk] = new Vector3(tempi - 24.5f, 0, tempk - 24.5f);
                    mBuildingManager.BI_Map[i + minx, k + miny] = null;
                }
            }
        }

    }
    /// <summary>
    /// 标记BI数据地图对应矩形范围内的建筑的碰撞器开关
    /// </summary>
    /// <param name="corrd"></param>
    /// <param name="isShow"></param>
    private void Mark_Collider_Color(MAP_CORRD corrd, bool isShow)
    {
        // Covers the footprint plus a one-cell ring in BI indices, clipped to 5..44, which is
        // cells 80..119, the range BuildingMapCheck accepts. Width 3 at 207: (207-3-1)>>1 = 101,
        // giving indices 26 to 30, cells 101 to 105 around 102 to 104. Each building found there
        // has its collider switched.
        int minx = ((corrd.x - BuildingWidth - 1) >> 1) - 75;
        int miny = ((corrd.y - BuildingLength - 1) >> 1) - 75;
        int maxx = minx + BuildingWidth + 1;
        int maxy = miny + BuildingLength + 1;
        if (minx > 44 || miny > 44 || maxx < 5 || maxy < 5) return;

        minx = Mathf.Clamp(minx, 5, 44);
        miny = Mathf.Clamp(miny, 5, 44);
        maxx = Mathf.Clamp(maxx, 5, 44);
        maxy = Mathf.Clamp(maxy, 5, 44);

        for (int i = minx; i <= maxx; i++)
        {
            for (int k = miny; k <= maxy; k++)
            {
                BuildingInfo temp = mBuildingManager.BI_Map[i, k];
                if (temp != null)
                    temp.BuildingControl.ShowHideCollider(isShow);
            }
        }
    }
    /// <summary>
    /// 拖动建筑的数据操作
    /// </summary>
    public void StartCurMoveOperate()
    {
        // At a valid spot the footprint is lifted off the occupancy, edge and BI maps so the
        // building's own cells don't block its move; the walk maps stay until the drop. At an
        // invalid spot, the colliders switched off by the last failed drop are switched back on.
        if (mCurCorrdRight)
        {
            MarkMap(mBuildingCorrd, false);
        }
        else
        {
            Mark_Collider_Color(mBuildingCorrd, true);
        }
        // Puts the building on the first-camera layer for the drag; a successful drop or
        // OverSelectOperate on an invalid spot moves it back.
        mBuildingManager.SetFirstCamera(true);
        SetBuildingLayer(true);
        StartMoveBehaviour();
    }
    /// <summary>
    /// 拖动建筑结束的数据操作
    /// </summary>
    public void OverCurMoveOperate()
    {
        // On a drop at a valid spot, an existing building records a changed position, clears its
        // walk maps at the old spot and re-stamps all maps at the new one before NpcManager hears
        // of the move. A new placement only updates mLastRightCorrd and the visuals; its maps wait
        // for purchase.
        if (mCurCorrdRight)
        {
            if (!mIsDesgin)
            {
                if (mBuildingCorrd != mLastRightCorrd)
                    UpdateBuildMove(mLastRightCorrd, mBuildingCorrd);
                Mark_SFS_SM_Map(mLastRightCorrd, false);
            }
            mLastRightCorrd = mBuildingCorrd;
            mbuildinglot.Wrong.active = false;
            mbuildinglot.OK.active = false;

            SetLawnActive(true);
            if (!mIsDesgin)
            {
                MarkMap(mBuildingCorrd, true);
                Mark_SFS_SM_Map(mBuildingCorrd, true);
                mNpcManager.OnBuildingMove(this);
            }

            mBuildingManager.SetFirstCamera(false);
            SetBuildingLayer(false);
            // Dust and the move sound play for every class except debris.
            if (mBuildItemInfo.BuildingClass != BUILDING_TYPE.Debris)
            {
                mBuildingManager.GetPlayDust(SelfTF.position, mBuildItemInfo.Dust);
                mBuildingManager.GetPlayBuildAudioSource(SelfTF.position, mBuildItemInfo.MoveAS);
            }
            EndMoveBehaviour();
        }
        else
        {
            // A drop at an invalid spot leaves the building where it is and switches off the
            // colliders of buildings on and around it. StartCurMoveOperate or OverSelectOperate
            // later switches them back on.
            Mark_Collider_Color(mBuildingCorrd, false);
        }
    }
    /// <summary>
    /// 选择已经存在的建筑的数据操作
    /// </summary>
    public void OverSelectOperate()
    {
        // Ends a selection: flicker and label go and the lot returns to the pool. At an invalid
        // spot the building snaps back to mLastRightCorrd, restores colliders and layer, and
        // re-stamps occupancy there; at a valid spot it re-stamps where it stands.
        SetBuildingFlicker(false);
        ShowHideBuildingInfo(false);
        mBuildingManager.RemoveBuildingLot(mBuildingWidth);
        mbuildinglot = null;

        if (!mCurCorrdRight)
        {
            SetBuildingLayer(false);
            mBuildingManager.SetFirstCamera(false);
            Mark_Collider_Color(mBuildingCorrd, true);
            mBuildingCorrd = mLastRightCorrd;
            mCurCorrdRight = true;
            SelfTF.position = GetWorldPosi(mBuildingCorrd);
            // MoveComponent is a virtual hook, empty here, that a subclass can use to follow the
            // snap-back.
            MoveComponent(SelfTF.position);
            MarkMap(mLastRightCorrd, true);
            EndMoveBehaviour();
        }
        else
        {
            MarkMap(mBuildingCorrd, true);
        }
    }
    /// <summary>
    /// 选择构造新建筑的数据操作
    /// </summary>
    private bool OverSelectNewOperate()
    {
        // Buys a new placement, which needs a design placement at a valid spot and a free builder.
        // Only the first positive price is charged, in the order gold, crystal, cash. With no
        // positive price res stays false and nothing is built.
        if (mIsDesgin && mCurCorrdRight)
        {
            if (mSceneMain.ConsumeOneBuildierCheck())
            {
                bool res = false;
                if (mBuildItemInfo.Gold > 0)
                {
                    res = mSceneMain.ConsumePlayerGold(mBuildItemInfo.Gold);
                    if (!res)
                    {
                        // On a gold shortfall the use-cash dialog gets the missing amount,
                        // UseCashForBuildConstructSourceNotEnough and OKNewBuilding as confirm
                        // callbacks, and CancelNewBuilding for cancel; this call still returns
                        // false.
                        List<TNRB_DELEGATE> tdl = new List<TNRB_DELEGATE>();
                        tdl.Add(UseCashForBuildConstructSourceNotEnough);
                        tdl.Add(mBuildingManager.OKNewBuilding);
                        mBuildingManager.ShowUseCash(USECASH_TYPE.GoldNotEnough, mSceneMain.GetPlayerGoldBalance(mBuildItemInfo.Gold), default(DateTime), tdl, mBuildingManager.CancelNewBuilding);
                    }
                }
                else if (mBuildItemInfo.Crystal > 0)
                {
                    res = mSceneMain.ConsumePlayerCrystal(mBuildItemInfo.Crystal);
                    if (!res)
                    {
                        List<TNRB_DELEGATE> tdl = new List<TNRB_DELEGATE>();
                        tdl.Add(UseCashForBuildConstructSourceNotEnough);
                        tdl.Add(BuildingManager.instance.OKNewBuilding);
                        mBuildingManager.ShowUseCash(USECASH_TYPE.CrystalNotEnough, mSceneMain.GetPlayerCrystalBalance(mBuildItemInfo.Crystal), default(DateTime), tdl, mBuildingManager.CancelNewBuilding);
                    }
                }
                else if (mBuildItemInfo.Cash > 0)
                {
                    // A cash price has no dialog path: a failed charge simply leaves res false.
                    res = mSceneMain.ConsumePlayerCashAuto(mBuildItemInfo.Cash);
                }
                if (res)
                {
                    SetBuildingFlicker(false);
                    mBuildingManager.RemoveBuildingLot(mBuildingWidth);
                    mbuildinglot = null;
                    // From here the building counts as placed. Its record goes to state 2 with the
                    // current time and position, then the scaffold and slider appear, and only
                    // then is the footprint stamped into the maps.
                    mIsDesgin = false;
                    UpdateBuildConstruct();
                    BuildingStartConstruct();
                    MarkMap(mBuildingCorrd, true);
                    Mark_SFS_SM_Map(mBuildingCorrd, true);
                }
                return res;
            }
            else
            {
                // With no free builder, the dialog opens with a zero amount and OKNewBuilding as
                // its only confirm callback.
                List<TNRB_DELEGATE> tdl = new List<TNRB_DELEGATE>();
                tdl.Add(BuildingManager.instance.OKNewBuilding);
                mBuildingManager.ShowUseCash(USECASH_TYPE.BuildQueueNotEnough, 0, default(DateTime), tdl, mBuildingManager.CancelNewBuilding);
                return false;
            }
        }
        return false;
    }
    /// <summary>
    /// 取消构造新建筑的数据操作
    /// </summary>
    public void CancelSelectNewOperate()
    {
        // Only a design placement is cancelled here. Its maps were never stamped, so only
        // colliders, flicker and the lot need undoing before the object is destroyed.
        if (mIsDesgin)
        {
            Mark_Collider_Color(mBuildingCorrd, true);
            SetBuildingFlicker(false);
            mBuildingManager.RemoveBuildingLot(mBuildingWidth);
            mbuildinglot = null;
            BuildingDestroy();
        }
    }
    /// <summary>
    /// 取消当前选择构造新建筑的数据操作
    /// </summary>
    public void CancelCurSelectForNewBuilding()
    {
        // Goes through the virtual CancelCurSelectNewOperate so that subclass overrides run.
        CancelCurSelectNewOperate();
    }
    /// <summary>
    /// 取消当前选择现有建筑的数据操作
    /// </summary>
    public void CancelCurSelectForOldBuilding()
    {
        OverCurSelectOperate();
    }
    /// <summary>
    /// 选择现有建筑的数据开始操作（新建同样使用此方法）
    /// </summary>
    public void StartSelectOperate()
    {
        // Starts a selection. The label always appears; the lot appears only outside the visit
        // scene, and for debris only in editor mode. Then come flicker, the model's animation and
        // the select sound.
        ShowHideBuildingInfo(true);
        if (mSceneMain.SceneState != SceneMain.SCENE_STATE.Visit_State)
        {
            if (mBuildItemInfo.BuildingClass != BUILDING_TYPE.Debris || mGameData.isEditor)
            //创建光圈
            GetBuildingLot();
        }
        //添加高亮材质
        SetBuildingFlicker(true);
        PlaySelectedAnimation();
        PlaySelectedAS();
    }
    private void PlaySelectedAnimation()
    {
        Model.animation.Play();
    }
    private void PlaySelectedAS()
    {
        mBuildingManager.GetPlayBuildAudioSource(SelfTF.position, mBuildItemInfo.SelectAS);
    }
    //由构造光圈组件使用的方法
    private void SetLawnActive(bool is_active)
    {
        // The cached isActive avoids writing Lawn.active when nothing changes.
        if ((isActive != is_active))
        {
            Lawn.active = is_active;
            isActive = is_active;
        }
    }
    //由构造光圈组件使用的方法
    /// <summary>
    /// 设置渲染材质列表的方法（选中状态、正常状态、取消拖动状态）
    /// </summary>
    /// <param name="is_start"></param>
    public void SetBuildingFlicker(bool is_start)
    {
        // Starting swaps the shader on each renderer's instanced material, skipping renderers that
        // use Sprite/airParticles-3, and config id 20 gets BuildingSelectedShader2. Stopping
        // destroys those instances and restores the saved shared materials, so MaterialList must
        // match RenderList. A repeated call with the same value does nothing.
        if (Flicker_Start != is_start)
        {
            Flicker_Start = is_start;
            if (is_start)
            {
                m_color = 1f; delta_color = 1f;
                Shader shader;
                if (mID == 20)
                {
                    shader = mBuildingManager.BuildingSelectedShader2;
                }
                else
                {
                    shader = mBuildingManager.BuildingSelectedShader;
                }

                for (int i = 0; i < RenderList.Length; i++)
                {
                    if (!RenderList[i].material.shader.Equals(Shader.Find("Sprite/airParticles-3")))
                        RenderList[i].material.shader = shader;
                }
            }
            else
            {
                for (int k = 0; k < RenderList.Length; ++k)
                {
                    Destroy(RenderList[k].sharedMaterial);
                    RenderList[k].sharedMaterial = MaterialList[k];
                }
            }
        }
    }
    /// <summary>
    /// 拖动模式下的建筑泥板
    /// </summary>
    private void FlickerUpdate()
    {
        if (Flicker_Start)
        {
            // Triangle wave: brightness falls from 1 to 0.5 and rises back at one unit per second,
            // so a full cycle takes one second. The start values 1 and +1 flip to -1 on the first
            // frame. The tint goes through material, the per-renderer instances.
            m_color += delta_color * Time.deltaTime;
            if (m_color >= 1f) { m_color = 1f; delta_color = -1f; }
            else if (m_color <= 0.5f) { m_color = 0.5f; delta_color = 1f; }
            Color color = new Color(m_color, m_color, m_color, 1f);
            foreach (var x in RenderList)
            {
                if (x != null)
                {
                    x.material.color = color;
                }
            }
        }
    }
    /// <summary>
    /// 选择后修改建筑第一摄像机的图层
    /// </summary>
    /// <param name="isFirst"></param>
    private void SetBuildingLayer(bool isFirst)
    {
        // Debris never changes layer. Other buildings use layer 10 while selected or dragged and 0
        // otherwise, and the flag skips repeated calls.
        if (mBuildItemInfo.BuildingClass != BUILDING_TYPE.Debris)
        {
            if (isFirstFlag != isFirst)
            {
                isFirstFlag = isFirst;
                int layer = isFirst ? 10 : 0;
                List<Transform> tlist = HelperTool.GetChildrenTransform(SelfTF, false);
                foreach (var x in tlist)
                {
                    x.gameObject.layer = layer;
                }
            }
        }
    }
    /// <summary>
    /// 从池中拿取建筑光圈并初始化（大小、位置、颜色、旋转方向）
    /// </summary>
    private void GetBuildingLot()
    {
        // Takes a lot sized by the oriented width from the manager's pool and centres it on the
        // building with both indicators hidden. Each arrow is named after this GameObject.
        mbuildinglot = mBuildingManager.GetBuildingLot(BuildingWidth);
        mbuildinglot.Lot.parent = SelfTF;
        mbuildinglot.Wrong.active = false;
        mbuildinglot.OK.active = false;
        mbuildinglot.Lot.localPosition = Vector3.zero;

        foreach (var x in mbuildinglot.arrowlist)
        {
            x.name = SelfTF.name;
        }
    }
    /// <summary>
    /// 选择状态下的建筑信息面板
    /// </summary>
    private void BuildingShowUpdate()
    {
        if (isBuildingSliderShow)
        {
            if (mBuildingSliderRota != ck.rotation)
            {
                mBuildingSliderRota = ck.rotation;
                mBuildingSlider.rotation = mBuildingSliderRota;
            }
        }
        if (isBuildingLevelShow)
        {
            if (mBuildingLabelRota != ck.rotation)
            {
                mBuildingLabelRota = ck.rotation;
                mBuildingLabel.rotation = mBuildingLabelRota;
            }
        }
    }
    /// <summary>
    /// 显隐建筑构造升级和取消升级的共同建筑滑动条
    /// </summary>
    /// <param name="isshow"></param>
    protected void ShowHideBuildingSlider(bool isshow)
    {
        // Showing instantiates the slider above the building at HPHeight plus BUILDINFO_HEIGHT,
        // finds its Slider and Time children, faces it to the camera and lets the Proc hook raise
        // the label. A non-zero model layer is copied to all slider objects so they render with a
        // lifted building. Hiding lowers the label first, then destroys the slider.
        if (isBuildingSliderShow != isshow)
        {
            if (isshow)
            {
                mBuildingSlider = HelperTool.InstanceObject(mSceneReference.BuildingSlider).transform;
                mBuildingSlider.parent = SelfTF;
                mBuildingSlider.localPosition = new Vector3(0, mBuildItemInfo.HPHeight + GameDefine.BUILDINFO_HEIGHT, 0);
                mBuildingSlider.name = "Building Slider";
                List<Transform> tempT = HelperTool.GetChildrenTransform(mBuildingSlider, true);
                mTimeSlider = HelperTool.FindChildTransform(tempT, "Slider").GetComponent<UISlider>();
                mTimeLable = HelperTool.FindChildTransform(tempT, "Time").GetComponent<UILabel>();

                mBuildingSliderRota = ck.rotation;
                mBuildingSlider.rotation = mBuildingSliderRota;

                ShowHideBuildingSliderProc(isshow);

                int layer = Model.gameObject.layer;
                if (layer != 0)
                {
                    foreach (var x in tempT)
                    {
                        x.gameObject.layer = layer;
                    }
                }
            }
            else
            {
                ShowHideBuildingSliderProc(isshow);
                Destroy(mBuildingSlider.gameObject);
            }
            isBuildingSliderShow = isshow;
        }
    }
    /// <summary>
    /// 显隐建筑信息面板（可升级提示、等级）
    /// </summary>
    /// <param name="isshow"></param>
    protected void ShowHideBuildingInfo(bool isshow)
    {
        if (isBuildingLevelShow != isshow)
        {
            if (isshow)
            {
                // The label object comes from BuildingManager with its two text components. The
                // level text reads Level N for levels above 0 and stays empty for level 0 and for
                // debris. The container panel is refreshed after each change.
                mBuildingLabel = mBuildingManager.GetBuildingInfoLabel(out mNameLabel, out mLevelLabel);
                mNameLabel.text = LanguageConfig.GetText(mBuildItemInfo.Name);
                if (mBuildItemInfo.BuildingClass != BUILDING_TYPE.Debris)
                    mLevelLabel.text = (mBuildInfo.Level > 0)? "Level " + mBuildInfo.Level : string.Empty;
                else
                    mLevelLabel.text = string.Empty;
                mBuildingLabel.parent = SelfTF;
                mBuildingLabel.localPosition = new Vector3(0, mBuildItemInfo.HPHeight + GameDefine.BUILDINFO_HEIGHT, 0);
                mBuildingLabelRota = ck.rotation;
                mBuildingLabel.rotation = mBuildingLabelRota;
                mSceneReference.BuildingContainerPanel.Refresh();

                ShowHideBuildingInfoProc(isshow);
            }
            else
            {
                mBuildingLabel = null;
                mBuildingManager.RemoveBuildingInfoLabel();
                mSceneReference.BuildingContainerPanel.Refresh();
            }

            isBuildingLevelShow = isshow;
        }
    }
    /// <summary>
    /// 刷新建筑模型
    /// </summary>
    protected void ReflashLevelModel()
    {
        // Replaces the level model with the prefab named in the level config for the current
        // level. The old layer is read before the destroy so the new model can inherit it.
        // Materials are captured afresh, and if flicker is running the selection shader is put
        // back on. Attack points are rebuilt, but the walk arrays are not.
        int layer = LevelModel.gameObject.layer;
        Destroy(LevelModel.gameObject);
        LevelModel = HelperTool.NewGameObject("GameObject/building/" + BuildingLevelConfig.Build_GetDictInfo(mID, mBuildInfo.Level).Model).transform;
        LevelModel.name = "model";
        LevelModel.parent = SelfTF;
        LevelModel.localPosition = Vector3.zero;
        Model = LevelModel.Find("building").gameObject;
        RenderList = Model.GetComponentsInChildren<Renderer>();
        MaterialList = new Material[RenderList.Length];
        for (int i = 0; i < RenderList.Length; ++i)
        {
            MaterialList[i] = RenderList[i].sharedMaterial;
        }
        if (Flicker_Start)
        {
            Shader shader;
            if (mID == 20)
            {
                shader = mBuildingManager.BuildingSelectedShader2;
            }
            else
            {
                shader = mBuildingManager.BuildingSelectedShader;
            }

            for (int i = 0; i < RenderList.Length; i++)
            {
                if (!RenderList[i].material.shader.Equals(Shader.Find("Sprite/airParticles-3")))
                    RenderList[i].material.shader = shader;
            }
        }
        if (layer != 0)
        {
            List<Transform> tlist = HelperTool.GetChildrenTransform(LevelModel, true);
            foreach (var x in tlist)
            {
                x.gameObject.layer = layer;
            }
        }
        AttackPointList.Clear();
        Transform pos = LevelModel.Find("pos");
        List<Transform> attackPoints = HelperTool.GetChildrenTransform(pos, false);
        for (int i = 0; i < mBuildingLenght; i++)
        {
            int index0 = i * mBuildingWidth;
            for (int j = 0; j < mBuildingWidth; j++)
            {
                Transform target = HelperTool.FindChildTransform(attackPoints, (index0 + j).ToString());
                if (target == null)
                {
                    continue;
                }
                AttackPointList.Add(target);
            }
        }
    }
    /// <summary>
    /// 战斗需要销毁的模型
    /// </summary>
    protected void DeActiveBuildingModel()
    {
        // Spawns the destroy effect with its sound, removed after 4.5 seconds, and a wreck model
        // raised 0.1 above ground. It then deactivates the level model rather than destroying it.
        Vector3 position = SelfTF.position;
        GameObject gameObject = HelperTool.NewGameObject("Particles/building_destroy");
        gameObject.transform.position = position;
        HelperTool.PlaySound(gameObject.audio);
        position.y += 0.1f;
        warDestroyModel = HelperTool.NewGameObject("GameObject/object/fbx_" + mBuildItemInfo.Model + "_destroy");

        warDestroyModel.transform.position = position;

        GameObject.Destroy(gameObject, 4.5f);
        LevelModel.gameObject.SetActiveRecursively(false);
    }
    protected void PlayBuildingOKEffect(string BuildingOKEffect)
    {
        GameObject go = HelperTool.NewGameObject("Particles/" + BuildingOKEffect);
        go.transform.position = SelfTF.position;
        // The effect object removes itself after 3 seconds.
        Destroy(go, 3f);
    }
    #region building start
    #endregion
    /// <summary>
    /// 注释：经验飘出
    /// </summary>
    private void ConstructAwardExp()
    {
        // AddPlayerExp returns the exp actually granted and sets nup on a player level-up. The
        // floating number appears only when exp is above zero, at HPHeight plus
        // PRODUCESOURCENUM_HEIGHT.
        bool nup = false;
        int exp = mSceneMain.AddPlayerExp(mBuildItemInfo.Exp, ref nup);
        if (nup)
        {
            mBuildingManager.PlayerLevelUp();
        }
        if (exp > 0)
        {
            Vector3 temppos = SelfTF.position;
            temppos.y = mBuildItemInfo.HPHeight + GameDefine.PRODUCESOURCENUM_HEIGHT;
            GameObject tobj = HelperTool.InstanceObject(mSceneReference.SourceNum, temppos);
            tobj.transform.parent = mSceneReference.Self_TF;
            tobj.GetComponent<UIPopNum>().SetInfo((int)UIPopNum.PopNum_Type.Exp, exp);
        }
    }
    /// <summary>
    /// 结束升级时经验飘出
    /// </summary>
    private void UpgradeAwardExp()
    {
        // Exp comes from the level config for the record's current level, not from the building
        // config.
        BuildingLevelConfig.BuildingLevelInfo bli = BuildingLevelConfig.Build_GetDictInfo(mBuildInfo.BuildItemID, mBuildInfo.Level);
        bool nup = false;
        int exp = mSceneMain.AddPlayerExp(bli.Exp, ref nup);
        if (nup)
        {
            mBuildingManager.PlayerLevelUp();
        }
        if (exp > 0)
        {
            Vector3 temppos = SelfTF.position;
            temppos.y = mBuildItemInfo.HPHeight + GameDefine.PRODUCESOURCENUM_HEIGHT;
            GameObject tobj = HelperTool.InstanceObject(mSceneReference.SourceNum, temppos);
            tobj.transform.parent = mSceneReference.Self_TF;
            tobj.GetComponent<UIPopNum>().SetInfo((int)UIPopNum.PopNum_Type.Exp, exp);
        }
    }
    /// <summary>
    /// 战斗摧毁经验飘出
    /// </summary>
    private void DestroyHouseAwardExp()
    {
        // Only config id 1 grants exp when destroyed. War reads it from the building's level
        // config and pass from the stage config; any other scene leaves exp at 0 and shows
        // nothing. A level-up here refreshes the main level display instead of calling
        // PlayerLevelUp.
        if(mBuildItemInfo.ID != 1)
            return;
        int exp=0;
        bool nup = false;
        if (mSceneMain.SceneState == SceneMain.SCENE_STATE.War_State)
        {
            BuildingLevelConfig.BuildingLevelInfo bli = BuildingLevelConfig.Build_GetDictInfo(mBuildInfo.BuildItemID, mBuildInfo.Level);
            exp = mSceneMain.AddPlayerExp(bli.Exp, ref nup); 
        }
        else if (mSceneMain.SceneState == SceneMain.SCENE_STATE.Pass_State)
        {
            StageInfo pli = MapConfig.GetStageInfo(mGameData.TuituID, mGameData.PointID);
            exp = mSceneMain.AddPlayerExp(pli.Exp, ref nup);
        }
        
        if (nup)
        {
            mUIMain.SetMainPlayerLevel();
        }

        if (exp > 0)
        {
            Vector3 temppos = SelfTF.position;
            temppos.y = mBuildItemInfo.HPHeight + GameDefine.PRODUCESOURCENUM_HEIGHT;
            GameObject tobj = HelperTool.InstanceObject(mSceneReference.SourceNum, temppos);
            tobj.transform.parent = mSceneReference.Self_TF;
            tobj.GetComponent<UIPopNum>().SetInfo((int)UIPopNum.PopNum_Type.Exp, exp);
        }
    }
    /// <summary>
    /// 碰撞器开关
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowHideCollider(bool isShow)
    {
        // Needs mCollider, which only the normal and visit component setups assign.
        mCollider.enabled = isShow;
    }
    /// <summary>
    /// 建筑当前位置合法性
    /// </summary>
    /// <returns></returns>
    public bool CheckBuildingCorrdRight()
    {
        return mCurCorrdRight;
    }
    #region transportation
    /// <summary>
    /// 播放空投战机轰炸粒子效果
    /// </summary>
    public void PlayCopterAttackPartilce()
    {
        // The bomber effect is created once, 1000 units up over the building with its sprite
        // pushed ParticleDis along local z, then reused. It restarts only when not already
        // animating.
        if (isAlive)
        {
            if (copterParticle == null)
            {
                GameObject go = HelperTool.NewGameObject("GameObject/attack/coptattackparent");
                go.transform.position = new Vector3(SelfTF.position.x, 1000, SelfTF.position.z);
                go.transform.parent = transform;
                copterParticle = go.GetComponentInChildren<PackedSprite>();
                copterParticle.gameObject.transform.localPosition = new Vector3(0, 0, mBuildItemInfo.ParticleDis);
            }
            if (!copterParticle.IsAnimating())
            {
                copterParticle.PlayAnim("New Animation");
            }
        }
    }
    #endregion
    #region action method
    /// <summary>
    /// 获取建筑当前位置数据
    /// </summary>
    /// <returns></returns>
    public MAP_CORRD GetBuildCurPosi()
    {
        return mBuildingCorrd;
    }
    /// <summary>
    /// UI弹出框内购买
    /// </summary>
    /// <returns></returns>
    public bool UseCashForBuildConstructSourceNotEnough()
    {
        // Buys the missing gold or crystal for the first positive price. A shortfall of zero or
        // less buys nothing and returns true; the result is false only when the cash payment
        // fails.
        if (mBuildItemInfo.Gold > 0)
        {
            int val = mSceneMain.GetPlayerGoldBalance(mBuildItemInfo.Gold);
            if (val > 0)
            {
                int total = 0;
                if (!mSceneMain.PayGoldUseCashAuto(val, ref total))
                {
                    return false;
                }
            }
        }
        else if (mBuildItemInfo.Crystal > 0)
        {
            int val = mSceneMain.GetPlayerCrystalBalance(mBuildItemInfo.Crystal);
            if (val > 0)
            {
                int total = 0;
                if (!mSceneMain.PayCrystalUseCashAuto(val, ref total))
                {
                    return false;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// 兵营类建筑的出兵口位置
    /// </summary>
    /// <returns></returns>
    public Vector3 OutHomeToCreateSoldier()
    {
        // Pushes the spawn search outward: the last accepted spot's offset from 200 is scaled by
        // 1.3, so 230 becomes 239, which is halved to cell 119.
        float tempx = (mLastRightCorrd.x - 200) * 1.3f + 200;
        float tempy = (mLastRightCorrd.y - 200) * 1.3f + 200;
        int intx = (int)tempx >> 1;
        int inty = (int)tempy >> 1;
        int x1 = intx;
        int y1 = inty;
        int x2 = x1 + 1;
        int y2 = y1 + 1;
        // The first search box is 2 by 2, clipped to 75..124. Each pass grows it by one cell per
        // side, now clipped to 0..199, until some mSC_Map cell is true.
        x1 = Mathf.Clamp(x1, 75, 124);
        y1 = Mathf.Clamp(y1, 75, 124);
        x2 = Mathf.Clamp(x2, 75, 124);
        y2 = Mathf.Clamp(y2, 75, 124);

        MAP_CORRD posi = new MAP_CORRD();

        bool bfind = false;
        while (!bfind)
        {
            for (int i = x1; i <= x2; i++)
            {
                for (int j = y1; j <= y2; j++)
                {
                    if (mSC_Map[i, j])
                    {
                        posi.x = i;
                        posi.y = j;
                        bfind = true;
                        break;
                    }
                }
                if (bfind) break;
            }
            if (bfind) break;
            x1--;
            y1--;
            x2++;
            y2++;
            x1 = Mathf.Clamp(x1, 0, 199);
            y1 = Mathf.Clamp(y1, 0, 199);
            x2 = Mathf.Clamp(x2, 0, 199);
            y2 = Mathf.Clamp(y2, 0, 199);
        }
        // The first free cell found is converted to a world position by HelperTool.
        return HelperTool.Map200CorrdToWorldPosi(posi);
    }
    /// <summary>
    /// 通用建筑在四周找可以放置看士兵的位置
    /// </summary>
    /// <returns></returns>
    public Vector3 NearestBuildToCreateSoilder()
    {
        // Starts with the ring one cell outside the footprint: width 3 at 207 gives x1 101 and x2
        // 105. Each pass scans the top and bottom rows column by column, then the left and right
        // sides, and widens the ring by one when no mSC_Map cell is true.
        int x1 = ((mLastRightCorrd.x - BuildingWidth) >> 1) - 1;
        int y1 = ((mLastRightCorrd.y - BuildingLength) >> 1) - 1;
        int x2 = x1 + BuildingWidth + 1;
        int y2 = y1 + BuildingLength + 1;
        MAP_CORRD posi = new MAP_CORRD();
        bool bfind = false;
        while (true)
        {
            //up
            for (int i = x1; i <= x2; i++)
            {
                if (mSC_Map[i, y1])
                {
                    posi.x = i;
                    posi.y = y1;
                    bfind = true;
                    break;
                }
                if (mSC_Map[i, y2])
                {
                    posi.x = i;
                    posi.y = y2;
                    bfind = true;
                    break;
                }
            }
            if (bfind) break;
            //mid
            for (int i = y1; i < y2; i++)
            {
                if (mSC_Map[x1, i])
                {
                    posi.x = x1;
                    posi.y = i;
                    bfind = true;
                    break;
                }
                if (mSC_Map[x2, i])
                {
                    posi.x = x2;
                    posi.y = i;
                    bfind = true;
                    break;
                }
            }
            if (bfind) break;
            x1--;
            y1--;
            x2++;
            y2++;
        }
        return HelperTool.Map200CorrdToWorldPosi(posi);
    }
    /// <summary>
    /// 建筑构造模式切换
    /// </summary>
    protected void UpdateBuildConstruct()
    {
        // State 2 is the value BuildingAccelerate reads as construction. The start time and
        // snapped position go into the record before the manager confirms it.
        mBuildInfo.State = 2;
        mBuildInfo.UpdStartTime = mGameTimeManager.Local_Time;
        mBuildInfo.PosX = mBuildingCorrd.x;
        mBuildInfo.PosY = mBuildingCorrd.y;
        
        mBuildingManager.ConstructBuildingForSure(mBuildInfo,mBuildingName,this,SelfTF);
    }
    /// <summary>
    /// 建筑升级模式切换
    /// </summary>
    protected void UpdateBuildUpgrade()
    {
        // State 3 is the value BuildingAccelerate reads as upgrading; resource buildings also
        // notify UpdateBuildRescUpdate first.
        mBuildInfo.State = 3;
        if (mBuildItemInfo.BuildingClass == BUILDING_TYPE.Resource)
            mBuildingManager.UpdateBuildRescUpdate(mBuildInfo);
        mBuildingManager.UpdateBuildUpgrade(mBuildInfo);
    }
    /// <summary>
    /// 建筑移动数据
    /// </summary>
    /// <param name="oldcorrd"></param>
    /// <param name="newcorrd"></param>
    protected virtual void UpdateBuildMove(MAP_CORRD oldcorrd, MAP_CORRD newcorrd)
    {
        // The record is updated before the manager is given the old and new coordinates.
        mBuildInfo.PosX = newcorrd.x;
        mBuildInfo.PosY = newcorrd.y;

        mBuildingManager.UpdateBuildMove(mBuildInfo.BuildID, oldcorrd, newcorrd);
    }
    /// <summary>
    /// 建筑开始构造时的模型变化
    /// </summary>
    /// <param name="isshow"></param>
    protected virtual void ShowConstruct(bool isshow)
    {
        // With a config build time of zero or less nothing happens, on show or on hide. The
        // scaffold hangs under the building root and copies a non-default model layer.
        if (mBuildItemInfo.Time <= 0) return;
        if (isshow)
        {
            ConstructGo = HelperTool.NewGameObject("GameObject/object/" + mBuildItemInfo.Scaffold);
            ConstructGo.transform.parent = SelfTF;
            ConstructGo.transform.localPosition = Vector3.zero;

            int layer = Model.gameObject.layer;
            if (layer != 0)
            {
                List<Transform> tempT = HelperTool.GetChildrenTransform(ConstructGo.transform, true);
                foreach (var x in tempT)
                {
                    x.gameObject.layer = layer;
                }
            }
        }
        else
        {
            if (ConstructGo != null)
            {
                Destroy(ConstructGo);
            }
        }
    }
    /// <summary>
    /// 建筑开始升级时的模型变化
    /// </summary>
    /// <param name="isshow"></param>
    protected virtual void ShowUpgrade(bool isshow)
    {
        if (isshow)
        {
            // A level-0 building always gets scaffolding; above level 0 it is skipped when the
            // current level's config time is zero or less. Unlike ShowConstruct, the scaffold
            // hangs under LevelModel.
            if (mBuildInfo.Level > 0)
            {
                BuildingLevelConfig.BuildingLevelInfo info = BuildingLevelConfig.Build_GetDictInfo(mID, mBuildInfo.Level);
                if(info.Time <= 0) return;
            }
            ConstructGo = HelperTool.NewGameObject("GameObject/object/" + mBuildItemInfo.Scaffold);
            ConstructGo.transform.parent = LevelModel;
            ConstructGo.transform.localPosition = Vector3.zero;

            int layer = Model.gameObject.layer;
            if (layer != 0)
            {
                List<Transform> tempT = HelperTool.GetChildrenTransform(ConstructGo.transform, true);
                foreach (var x in tempT)
                {
                    x.gameObject.layer = layer;
                }
            }
        }
        else
        {
            if (ConstructGo != null)
            {
                Destroy(ConstructGo);
            }
        }
    }
    #endregion
    
    /// <summary>
    /// 场景资源转移建筑表下线
    /// </summary>
    protected virtual void ShowRelic()
    {
        // Awards exp, shows the wreck and clears the walk maps, then records the destruction and
        // hands over to the manager. The occupancy maps stay marked.
        DestroyHouseAwardExp();
        DeActiveBuildingModel();
        Mark_SFS_SM_Map(mBuildingCorrd, false);
        mSceneMain.AddDestroyBuild(mUnique);
        mBuildingManager.BuildingRelic(mUnique);
    }
    #region relate method
    /// <summary>
    /// 攻击建筑寻路相交
    /// </summary>
    public virtual void BuildingRelateInit()
    {

    }
    /// <summary>
    /// Unity defers Destroy to the end of the frame, so code after this call, as in
    /// CancelBuildingConstruct, can still read this object's fields.
    /// </summary>
    public virtual void BuildingDestroy()
    {
        if (warDestroyModel != null)
            Destroy(warDestroyModel);
        Destroy(SelfGO);
    }

    public bool CanBeAttack()
    {
        // Decoration, debris and mines are never damaged; every other class is.
        switch (mBuildItemInfo.BuildingClass)
        {
            case BUILDING_TYPE.Decorate:
            case BUILDING_TYPE.Debris:
            case BUILDING_TYPE.Mine:
                return false;
            default:
                return true;
        }
    }
    /// <summary>
    /// 建筑受创接口
    /// </summary>
    /// <param name="damage"></param>
    public void BeAttacked(int damage,int akType)
    {
        if (!CanBeAttack())
            return;
        
        // The hit effect plays even in replay. In the replay scene, damage arrives only through
        // BeAttackedByReplay, which skips the class filter and recording. When recording, the hit
        // is logged before it is applied.
        PlayBeAttackParticle();
		if(mSceneMain.SceneState == SceneMain.SCENE_STATE.Replay_State)
			return;
		
		if(mReplayManager.IsRecord())
		{
			ReplayManager.Action_BuildingHurt action = new ReplayManager.Action_BuildingHurt();
			action.Id = mUnique;
			action.AttackType = akType;
			action.AttackValue = damage;
			mReplayManager.AddAction(action);
		}
		
		BuildingBeAttacked(damage,akType);
    }
	
	public void BeAttackedByReplay(int damage,int akType)
	{
		BuildingBeAttacked(damage, akType);
	}
	

    /// <summary>
    /// Empty here; damage handling is left to subclasses.
    /// </summary>
    public virtual void BuildingBeAttacked(int damage, int akType)
    {

    }
    /// <summary>
    /// 建筑垂直受创粒子
    /// </summary>
    public virtual void PlayBeAttackParticle()
    {
        if (isAlive)
        {
            // Created once under ArmyManager, 1000 units up over the building with the particle
            // pushed ParticleDis along local z, then restarted only when not already playing.
            if (attackParticle == null)
            {
                GameObject gameObject = HelperTool.NewGameObject("Particles/beattackParent");
                gameObject.transform.parent = ArmyManager.instance.transform;
                gameObject.transform.localPosition = new Vector3(this.SelfTF.position.x, 1000, this.SelfTF.position.z);
                this.attackParticle = gameObject.GetComponentInChildren<ParticleSystem>();
                this.attackParticle.transform.localPosition = new Vector3(0, 0, this.mBuildItemInfo.ParticleDis * 1f);
            }
            if (!this.attackParticle.isPlaying)
            {
                this.attackParticle.Play();
            }
        }
    }
    #endregion

    #region building upgrade

    #endregion
    /// <summary>
    /// 建筑开始升级
    /// </summary>
    virtual protected void BuildingStartUpgrade()
    {
        // Takes a builder and stamps the start time before showing scaffold and slider; PE_Upgrade
        // then records state 3.
        mSceneMain.ConsumeOneBuildier();
        mBuildInfo.UpdStartTime = mGameTimeManager.Local_Time;
        ShowUpgrade(true);
        ShowHideBuildingSlider(true);
    }
    /// <summary>
    /// 建筑完成升级
    /// </summary>
    /// <param name="isAcc"></param>
    virtual public void BuildingEndUpgrade(bool isAcc)
    {
        // Refreshes panels, frees a builder and updates the level label when this building is the
        // current selection outside normal state. It reports OperationEnum 500 plus the item id to
        // the newbie guide, swaps in the new model and grants exp. An accelerated finish (isAcc)
        // skips UpdateFinishBuildState.
        mBuildingManager.ReflashBuildCancelBoxPanel(mUnique);
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        list.Add(LanguageConfig.GetText(mBuildItemInfo.Name));
        mUIMain.PopPromptMessage(150202,list);
        mSceneMain.LiberateOneBuilder();
        if (mBuildingManager.BuildingState != BuildingManager.BUILDING_STATE.Normal_State)
            if (mBuildingManager.mCurBuilding.BuildingName == mBuildingName)
            {
                mLevelLabel.text = "Level " + mBuildInfo.Level;
            }
        mUIMain.NewbieGuideResponse((OperationEnum)(500 + mBuildInfo.BuildItemID));
        ShowUpgrade(false);
        ShowHideBuildingSlider(false);
        ReflashLevelModel();
        mBuildingManager.GetPlayBuildAudioSource(SelfTF.position, "building_ok");
        mBuildingManager.PlayerActionReflash(mUnique);
        UpgradeAwardExp();
        PlayBuildingOKEffect(mBuildItemInfo.BuildingOKEffect);
        if (!isAcc)
            mBuildingManager.UpdateFinishBuildState(mUnique, mBuildInfo.Level, UpgradeFinishTime);
    }
    /// <summary>
    /// UI升级结束却不升级，返回资源界面
    /// </summary>
    virtual public void GuildEndUpgrade()
    {
        if (mBuildingManager.BuildingState != BuildingManager.BUILDING_STATE.Normal_State)
            if (mBuildingManager.mCurBuilding.BuildingName == mBuildingName)
            {
                // The label may not exist yet, so it is fetched before the level text is set.
                if (mLevelLabel == null)
                {
                    mBuildingLabel = mBuildingManager.GetBuildingInfoLabel(out mNameLabel, out mLevelLabel);
                }
                mLevelLabel.text = "Level " + mBuildInfo.Level;
            }
        ReflashLevelModel();
        mBuildingManager.PlayerActionReflash(mUnique);
    }
    #region building construct
    /// <summary>
    /// 建筑开始构造
    /// </summary>
    public virtual void BuildingStartConstruct()
    {
        ShowConstruct(true);
        ShowHideBuildingSlider(true);
    }
    /// <summary>
    /// 建筑结束构造
    /// </summary>
    /// <param name="isAcc"></param>
    public virtual void BuildingEndConstruct(bool isAcc)
    {
        // Same sequence as BuildingEndUpgrade, with OperationEnum 400 plus the item id,
        // ShowConstruct and ConstructAwardExp; isAcc again skips UpdateFinishBuildState.
        mBuildingManager.ReflashBuildCancelBoxPanel(mUnique);
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        list.Add(LanguageConfig.GetText(mBuildItemInfo.Name));
        mUIMain.PopPromptMessage(150202,list);
        mSceneMain.LiberateOneBuilder();
        if (mBuildingManager.BuildingState != BuildingManager.BUILDING_STATE.Normal_State)
            if (mBuildingManager.mCurBuilding.BuildingName == mBuildingName)
            {
                mLevelLabel.text = "Level " + mBuildInfo.Level;
            }
        mUIMain.NewbieGuideResponse((OperationEnum)(400 + mBuildInfo.BuildItemID));
        ShowConstruct(false);
        ShowHideBuildingSlider(false);
        ReflashLevelModel();
        mBuildingManager.GetPlayBuildAudioSource(SelfTF.position, "building_ok");
        mBuildingManager.PlayerActionReflash(mUnique);
        ConstructAwardExp();
        PlayBuildingOKEffect(mBuildItemInfo.BuildingOKEffect);
        if (!isAcc)
            mBuildingManager.UpdateFinishBuildState(mUnique, mBuildInfo.Level, ConstructFinishTime);
    }
    #endregion

    #region debris remove
    /// <summary>
    /// 开始清除废墟
    /// </summary>
    public virtual void DebrisRemoveStart()
    {
        // Only takes a builder; DebrisRemoveEnd frees it.
        mSceneMain.ConsumeOneBuildier();
    }
    /// <summary>
    /// 结束清除废墟
    /// </summary>
    /// <param name="isAcc"></param>
    public virtual void DebrisRemoveEnd(bool isAcc)
    {
        // Frees the builder, plays the finish effect, returns the manager to normal state and,
        // unless accelerated, reports the finish time. DestroyDebris then removes the wreck and
        // its map entries.
        mBuildingManager.ReflashBuildCancelBoxPanel(mUnique);
        mSceneMain.LiberateOneBuilder();
        ShowHideBuildingSlider(false);
        mBuildingManager.GetPlayBuildAudioSource(SelfTF.position, "building_ok");
        PlayBuildingOKEffect(mBuildItemInfo.BuildingOKEffect);
        mBuildingManager.ChangeBuildingState(BuildingManager.BUILDING_STATE.Normal_State);
        if (!isAcc)
            mBuildingManager.UpdateFinishDebrisState(mUnique, DebrisRemoveFinishTime);
        DestroyDebris();
    }
    #endregion

    #region cancel operate
    /// <summary>
    /// 取消构造（取消按钮、UI界面按钮）
    /// </summary>
    public virtual void CancelBuildingConstruct()
    {
        // Refunds half the gold or crystal price with integer division, so 75 becomes 37; a cash
        // price refunds nothing here. The prompt shows only when AddPlayerGold or AddPlayerCrystal
        // returns more than 0. Maps, UI, pool and dictionary are then cleared before the object is
        // destroyed and the manager and push system are told.
        mSceneMain.LiberateOneBuilder();
        if (mBuildItemInfo.Gold > 0)
        {
            int tgold = mBuildItemInfo.Gold / 2;
            if (mSceneMain.AddPlayerGold(tgold) > 0)
            {
                mUIMain.PopPromptMessage(150022);
            }
            mBuildingManager.CancelBuilding(mUnique, mGameTimeManager.Local_Time, protocol.EnumMoneyType.EMT_Gold, tgold);
        }
        else if (mBuildItemInfo.Crystal > 0)
        {
            int tcrystal = mBuildItemInfo.Crystal / 2;
            if (mSceneMain.AddPlayerCrystal(tcrystal) > 0)
            {
                mUIMain.PopPromptMessage(150020);
            }
            mBuildingManager.CancelBuilding(mUnique, mGameTimeManager.Local_Time, protocol.EnumMoneyType.EMT_Crystal, tcrystal);
        }
        MarkMap(mBuildingCorrd, false);
        Mark_SFS_SM_Map(mBuildingCorrd, false);
        ShowHideBuildingInfo(false);
        ShowConstruct(false);
        ShowHideBuildingSlider(false);
        mBuildingManager.RemoveBuildingLot(mBuildingWidth);
        mBuildingManager.RemoveBuildingInDict(mUnique);
        this.BuildingDestroy();
        mBuildingManager.CancelBuildingConstruct(mUnique, mID);
        SceneMain.CancelPush(PUSH_TYPE.ConstructFinish_Type,mUnique);
    }
    /// <summary>
    /// 编辑器地图，拉取地图配置，进入地图编辑器模式（编辑器）
    /// </summary>
    public void DestroyBuildingForEditor()
    {
        // Editor removal: clears the attack range display and the occupancy maps, tears down the
        // UI, destroys the building, then leaves the action menu.
        mBuildingManager.RemoveDefenseBuildAttackRange();
        MarkMap(mBuildingCorrd, false);
        ShowHideBuildingInfo(false);
        ShowConstruct(false);
        ShowHideBuildingSlider(false);
        mBuildingManager.RemoveBuildingLot(mBuildingWidth);
        mBuildingManager.RemoveBuildingInDict(mUnique);
        this.BuildingDestroy();
        mUIMain.ExitPlayerActions();
    }
    /// <summary>
    /// 销毁废墟
    /// </summary>
    public void DestroyDebris()
    {
        MarkMap(mBuildingCorrd, false);
        Mark_SFS_SM_Map(mBuildingCorrd, false);
        ShowHideBuildingInfo(false);
        ShowHideBuildingSlider(false);
        mBuildingManager.RemoveBuildingInDict(mUnique);
        this.BuildingDestroy();
        // The action menu is left only when the debris being removed is the current selection.
        if (mBuildingManager.mCurBuilding != null)
        {
            if (mBuildingManager.mCurBuilding.Building_Unique == mUnique)
            {
                mUIMain.ExitPlayerActions();
                mBuildingManager.ChangeBuildingState(BuildingManager.BUILDING_STATE.Normal_State);
            }
        }
    }
    /// <summary>
    /// 取消升级（取消按钮、UI界面按钮）
    /// </summary>
    virtual public void CancelBuildingUpgrade()
    {
        // Frees the builder, removes scaffold and slider, refreshes the actions and cancels the
        // upgrade-finish push.
        mSceneMain.LiberateOneBuilder();
        ShowUpgrade(false);
        ShowHideBuildingSlider(false);
        mBuildingManager.PlayerActionReflash(mUnique);
        SceneMain.CancelPush(PUSH_TYPE.BuildUpgradeFinish_Type,mUnique);
    }
    #endregion
    #endregion
    #region 玩家动作
    #region get player action
    /// <summary>
    /// 获取建筑的可行动作列表
    /// </summary>
    virtual public List<PlayerActionInfo> GetBuildingPlayerActions()
    {
        return new List<PlayerActionInfo>();
    }
    #endregion
    #region execute player action
    /// <summary>
    /// Picks the first positive price in the order gold, crystal, cash and reports it with type 1,
    /// 2 or 3. With no positive price, num and sprtype keep what the caller passed.
    /// </summary>
    protected void CalculationConsumeSourceData(ref int sprtype, ref int num, int gold, int crystal, int cash)
    {
        if (gold > 0)
        {
            num = gold;
            sprtype = 1;
        }
        else if (crystal > 0)
        {
            num = crystal;
            sprtype = 2;
        }
        else if (cash > 0)
        {
            num = cash;
            sprtype = 3;
        }
    }

    /// <summary>
    /// This and the action hooks below are empty here for a subclass to override.
    /// </summary>
    virtual public void PA_Upgrade()
    {

    }
    virtual public void PA_Cancel()
    {

    }
    virtual public void PA_FinishNow()
    {

    }
    virtual public void PA_Collect()
    {

    }
    virtual public void PA_TrainsTroops()
    {

    }
    virtual public void PA_PracticeMagic()
    {

    }
    virtual public void PA_Research()
    {

    }
    virtual public void PA_AdvanceSkill()
    {

    }
    virtual public void PA_Guild()
    {

    }
    virtual public void PA_GuildWar()
    {

    }
    virtual public void PA_Beast()
    {

    }
    virtual public void PA_BeastBeastSummone()
    {

    }
    virtual public void PA_BeastBeastManagement()
    {

    }
    virtual public void PA_Remove()
    {

    }
    virtual public void PA_Info()
    {

    }
    virtual public void PA_UpdateText()
    {
    }
    virtual public void PA_Sell()
    {

    }
    virtual public int PA_GetResearchItem()
    {
        return 0;
    }
    virtual public void PA_Delete()
    {

    }
    virtual public void PA_ChangeType()
    {

    }
    //Resupply Information
    virtual public void PA_Resupply()
    {

    }
    #endregion
    #region execute player action
    /// <summary>
    /// Default upgrade: visuals and builder first, then the record goes to state 3 and the manager
    /// is told. It always reports success.
    /// </summary>
    virtual public bool PE_Upgrade()
    {
        BuildingStartUpgrade();
        UpdateBuildUpgrade();
        return true;
    }
    virtual public bool PE_Remove()
    {
        return true;
    }
    virtual public bool PE_Cancel()
    {
        return true;
    }
    virtual public void PE_Sell()
    {
    }
    virtual public void PE_Delete()
    {
    }
    #endregion
    #region execute operator which come from ui panel
    /// <summary>
    /// 兵营专用
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    virtual public bool TrainOneCurraheeSoilder(int id)
    {
        return false;
    }
    /// <summary>
    /// 世界树专用
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    virtual public bool PracticeOneMagic(int id)
    {
        return false;
    }
    /// <summary>
    /// 兵营专用
    /// </summary>
    /// <param name="id"></param>
    virtual public void ReduceOneCurraheeSoilder(int id)
    {

    }
    virtual public void ReduceOneMagic(int id)
    {

    }
    /// <summary>
    /// 设施专用
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    virtual public bool ResearchOneSoilder(int id)
    {
        return false;
    }
    virtual public bool ResearchOneMagic(int id)
    {
        return false;
    }
    virtual public int GetResearchFlag()
    {
        return 10;
    }
    virtual public int GetResearchMagicFlag()
    {
        return 10;
    }
    virtual public int GetResearChSoilderID()
    {
        return (int)ArmyConfig.SOLDIER_ID.None;
    }
    virtual public int GetResearChMagicID()
    {
        return (int)ArmyConfig.SOLDIER_ID.None;
    }
    virtual public void CancelCurSoilder()
    {

    }
    virtual public void CancelCurMagic()
    {

    }
    virtual public void ReserachSoilderAcc()
    {

    }
    virtual public void ReserachMagicAcc()
    {

    }
    virtual public void TrainSoilderAcc()
    {

    }
    virtual public void PracticeMagicAcc()
    {

    }
    #endregion
    #endregion
    #region space transform method
    /// <summary>
    /// Raises the label above the slider when it appears while a slider is already up; hiding the
    /// label needs no change here.
    /// </summary>
    virtual public void ShowHideBuildingInfoProc(bool isShow)
    {
        if (isShow)
        {
            if (isBuildingSliderShow)
            {
                mBuildingLabel.localPosition = new Vector3(0, mBuildItemInfo.HPHeight + GameDefine.BUILDINFO_HEIGHT + GameDefine.BUILDCUSLIDER_HEIGHT, 0);
            }
        }
    }
    /// <summary>
    /// While the slider is shown, a visible label sits BUILDCUSLIDER_HEIGHT higher; once the slider
    /// is hidden, the label returns to HPHeight plus BUILDINFO_HEIGHT.
    /// </summary>
    virtual public void ShowHideBuildingSliderProc(bool isShow)
    {
        if (isShow)
        {
            if (isBuildingLevelShow)
            {
                mBuildingLabel.localPosition = new Vector3(0, mBuildItemInfo.HPHeight + GameDefine.BUILDINFO_HEIGHT + GameDefine.BUILDCUSLIDER_HEIGHT, 0);
            }
        }
        else
        {
            if (isBuildingLevelShow)
            {
                mBuildingLabel.localPosition = new Vector3(0, mBuildItemInfo.HPHeight + GameDefine.BUILDINFO_HEIGHT, 0);
            }
        }
    }
    #endregion

    #region other execute operator method
    #region build wall
    virtual public Transform BuildWallBarrier(byte level, string model, int direct, BuildingBase bi)
    {
        return null;
    }
    virtual public void BeRemoveWallBarrier(int index)
    {

    }
    virtual public Transform BeUpgradeWallBarrier(byte level, string model, int direct)
    {
        return null;
    }
    #endregion

    virtual public void ShowSourceModel(int cur_source)
    {
    }
    /// <summary>
    /// 显示通知
    /// </summary>
    virtual public void ShowPublicNotify()
    {
    }
    #region move behaviour
    /// <summary>
    /// The move behaviour itself lives in BuildingManager; these overridable wrappers forward to
    /// it.
    /// </summary>
    virtual public void StartMoveBehaviour()
    {
        mBuildingManager.StartMoveBehaviour();
    }
    virtual public void EndMoveBehaviour()
    {
        mBuildingManager.EndMoveBehaviour();
    }
    #endregion
    #region select behaviour
    /// <summary>
    /// These public virtual select entry points forward to the private and protected
    /// implementations, so a subclass can add steps around them.
    /// </summary>
    virtual public void StartCurSelectOperate()
    {
        StartSelectOperate();
    }
    virtual public void OverCurSelectOperate()
    {
        OverSelectOperate();
    }
    virtual public bool OverCurSelectNewOperate()
    {
        return OverSelectNewOperate();
    }

    virtual public void CancelCurSelectNewOperate()
    {
        CancelSelectNewOperate();
    }
    #endregion
    #endregion
    
    #region touch operate
    virtual public bool AcceptClick()
    {
        return false;
    }
    #endregion

    #region accelerate
    /// <summary>
    /// State 1 needs no charge and returns true. States 2 and 3 price the seconds left until
    /// ConstructFinishTime or UpgradeFinishTime with EC_TIME_NEED_CASH. A successful charge
    /// notifies NetBuild and cancels the matching finish push, and a failed one returns false.
    /// Finish times are not changed here.
    /// </summary>
    virtual public bool BuildingAccelerate()
    {
        //检测加速时间能否被购买
        if (mBuildInfo.State != 1)
        {
            DateTime now = mGameTimeManager.Local_Time;
            DateTime finish = new DateTime();
            if (mBuildInfo.State == 2)
                finish = ConstructFinishTime;
            else if (mBuildInfo.State == 3)
                finish = UpgradeFinishTime;
            int cash = SceneMain.EC_TIME_NEED_CASH((finish - now).TotalSeconds);
            bool res = mSceneMain.ConsumePlayerCashAuto(cash);
            if (res)
            {

                NetBuild.instance.BuildingAccelerate(mUnique, now, cash);
                if (mBuildInfo.State == 2)
                        SceneMain.CancelPush(PUSH_TYPE.ConstructFinish_Type,mUnique);
                    else if (mBuildInfo.State == 3)
                        SceneMain.CancelPush(PUSH_TYPE.BuildUpgradeFinish_Type,mUnique);
            }
            else
            {
                return false;
            }
        }
        return true;
    }
    #endregion
    #region attack target
    /// <summary>
    /// Reuses the manager's attack target icon: restarts its animation, moves it onto this building
    /// and copies the main camera rotation.
    /// </summary>
    public void PlayFirstAttackAnim()
    {
        Animation ani = BuildingManager.instance.GetAttackTargetIcon();
        ani.Stop();
        ani.Play();
        ani.transform.parent = SelfTF;
        ani.transform.localPosition = Vector3.zero;
		ani.transform.rotation = SceneReference.instance.MainCa_TF.rotation;
    }
    #endregion
    /// <summary>
    /// 检测并处理可以正在升级的兵种
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    virtual public bool SoilderForUpgrade(int id)
    {
        return false;
    }
	
	virtual public byte isSoilderForUpgrade(int id)
    {
        return 0;
    }

    virtual public bool MagicForUpgrade(int id)
    {
        return false;
    }

    virtual public byte isMagicForUpgrade(int id)
    {
        return 0;
    }

    virtual public void ReflashGuildFlag(int id)
    {
    }
	
	//通用的移动UI控制组件
	virtual public void MoveComponent(Vector3 pos)
	{
		
	}

    // 隐形状态
    protected void StealthInit()
    {
        // Only buildings flagged Stealth in config hide, and never in NormalMap_State.
        if (SceneMain.instance.SceneState != SceneMain.SCENE_STATE.NormalMap_State && mBuildItemInfo.Stealth)
        {
            SetStealth(true);
        }
    }
    protected void SetStealth(bool stealth)
    {
        // Normal with true deactivates the whole hierarchy, then reactivates the root alone, so
        // this component stays active while model and effects are hidden. Stealth with false
        // reactivates everything, plays the model's appear animation and starts WarBaseUpdate's
        // timer. AppearAnim ignores both values, as do same-state requests.
        switch (mStealthState)
        {
            case StealthState.Stealth:
                if (!stealth)
                {
                    gameObject.SetActiveRecursively(true);
                    transform.FindChild("model").FindChild("building").animation.Play("appear");
                    mStealthAppearAnimTime = mBuildItemInfo.StealthAppearAnimTime;
                    mStealthState = StealthState.AppearAnim;
                }
                break;
            case StealthState.AppearAnim:
                break;
            case StealthState.Normal:
                if (stealth)
                {
                    gameObject.SetActiveRecursively(false);
                    gameObject.active = true;
                    mStealthState = StealthState.Stealth;
                }
                break;
        }
    }
    /// <summary>
    /// True during the appear animation as well as while hidden.
    /// </summary>
    protected bool IsStealth()
    {
        return mStealthState != StealthState.Normal;
    }

    // 兵种在该建筑物上的攻击优先级
    public int GetAttackPriority(int soldierId)
    {
        // Earlier entries rank higher: with AttackPriority {5, 9, 3}, soldier 9 sits at index 1
        // and gets 3 - 1 = 2, while soldier 5 gets 3. A soldier not listed gets the lowest
        // priority, 0.
        for (int i = 0; i < mBuildItemInfo.AttackPriority.Length; ++i)
        {
            if (mBuildItemInfo.AttackPriority[i] == soldierId)
            {
                return mBuildItemInfo.AttackPriority.Length - i;
            }
        }
        return GetLowestAttackPriority();
    }
    public int GetLowestAttackPriority()
    {
        return 0;
    }

    public Vector3 GetAttackPoint(Vector3 attackerPos)
    {
        // Both vectors point toward the building centre, so a dot above 0.7 (about 46 degrees)
        // keeps only attack points on the attacker's side. One is chosen at random and shifted up
        // to 0.5 along the horizontal perpendicular. With no such point, the target is 1 unit from
        // the centre toward the attacker, shifted up to 0.2.
        List<Vector3> availPoints = new List<Vector3>();
        Vector3 attackerToBuilding = (transform.position - attackerPos).normalized;
        foreach (Transform t in AttackPointList)
        {
            Vector3 buildingToPoint = (transform.position - t.position).normalized;
            if (Vector3.Dot(attackerToBuilding, buildingToPoint) > 0.7f)
            {
                availPoints.Add(t.position);
            }
        }
        if (availPoints.Count > 0)
        {
            int idx = UnityEngine.Random.Range(0, availPoints.Count);
            Vector3 point = availPoints[idx];
            Vector3 attackerToPoint = transform.position - point;
            Vector3 tangentVector = Vector3.Cross(attackerToPoint, Vector3.up);
            return point + tangentVector.normalized * UnityEngine.Random.Range(-0.5f, 0.5f);
        }
        else
        {
            Vector3 midPoint = Vector3.MoveTowards(transform.position, attackerPos, 1.0f);
            Vector3 attackerToMidPoint = transform.position - midPoint;
            Vector3 tangentVector = Vector3.Cross(attackerToMidPoint, Vector3.up);
            return midPoint + tangentVector.normalized * UnityEngine.Random.Range(-0.2f, 0.2f);
        }
    }
    public void ShowPromptArrow()
    {
        // Loads and instantiates a new arrow on every call, parented at the building's origin.
        GameObject arrow = Instantiate(Resources.Load("GameObject/UI/PromptArrow")) as GameObject;
        arrow.transform.parent = transform;
        arrow.transform.localPosition = Vector3.zero;
    }

    protected void OnUpgradeCastleLevelNotEnough()
    {
        // The handlers below follow one pattern: find the relevant building, close the panel,
        // return to the main UI state, point an arrow at it and move the camera there. If no
        // building is found they do nothing.
        BuildingInfo castle = mBuildingManager.GetCastle();
        if (castle == null)
        {
            return;
        }

        mUIMain.CloseBuildingUpgradePanel();
        mUIMain.ChangeUIState(global::UIMain.UI_State.Main_State);
        castle.BuildingControl.ShowPromptArrow();
		mCameraControl.StartAutoMove(castle.BuildingTF.position);
    }

    protected void OnUpgradeMaxGoldNotEnough()
    {
        // Targets the lowest-level gold storage that the manager returns.
        BuildingInfo info = mBuildingManager.GetLowestLevelGoldStorage();
        if (info == null)
        {
            return;
        }
        
        mUIMain.CloseBuildingUpgradePanel();
        mUIMain.ChangeUIState(global::UIMain.UI_State.Main_State);
        info.BuildingControl.ShowPromptArrow();
		mCameraControl.StartAutoMove(info.BuildingTF.position);
    }

    protected void OnUpgradeMaxCrystalNotEnough()
    {
        BuildingInfo info = mBuildingManager.GetLowestLevelCrystalStorage();
        if (info == null)
        {
            return;
        }

        mUIMain.CloseBuildingUpgradePanel();
        mUIMain.ChangeUIState(global::UIMain.UI_State.Main_State);
        info.BuildingControl.ShowPromptArrow();
		mCameraControl.StartAutoMove(info.BuildingTF.position);
    }

    protected void OnResearchMaxCrystalNotEnough()
    {
        BuildingInfo info = mBuildingManager.GetLowestLevelCrystalStorage();
        if (info == null)
        {
            return;
        }

        mUIMain.CloseReserachStatePanel();
        mUIMain.ChangeUIState(global::UIMain.UI_State.Main_State);
        info.BuildingControl.ShowPromptArrow();
		mCameraControl.StartAutoMove(info.BuildingTF.position);
    }
    /// <summary>
    /// Unlike the handlers above, this one closes no panel and leaves the UI state alone; it only
    /// shows the arrow and moves the camera.
    /// </summary>
    protected void OnMaxCrystalNotEnough()
    {
        BuildingInfo info = mBuildingManager.GetLowestLevelCrystalStorage();
        if (info == null)
        {
            return;
        }

        info.BuildingControl.ShowPromptArrow();
		mCameraControl.StartAutoMove(info.BuildingTF.position);
    }
}
