/*
 * Owns the buildings of the current scene. Records from one of GameData's build and debris
 * dictionaries are spawned into BuildingInfoDict by SceneBuildingInit and torn down by
 * SceneRestore, and the GoTo methods swap in enemy, Tuitu, defense or visited data between the
 * two. Input drives a small state machine through normal, selected, design and move, with
 * mCurBuilding as the building being worked on; actions go to its BuildingBase controller and
 * changes go to the server through NetBuild. It also keeps the grids for placement, build lines
 * and area damage, pools effects and labels, lays out stored-resource models, and saves and loads
 * map files in editor mode.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using dataprotocol;
using protocol;
using UnityEngine;

public class BuildingManager : MonoBehaviour
{
    private SceneMain mSceneMain;
    private UIMain mUIMain;
    private SceneReference mSceneReference;
    private GameData mGameData;
    private UIReference mUIReference;
    private NpcManager mNpcManager;

    /// <summary>
    /// Init fills this; before that the getter searches the scene for an object named
    /// BuildingManager and caches its component, giving null if there is none.
    /// </summary>
    private static BuildingManager sInstance = null;
    public static BuildingManager instance
    {
        get
        {
            if (sInstance == null)
            {
                GameObject go = GameObject.Find("BuildingManager");
                if (go != null)
                {
                    sInstance = go.GetComponent<BuildingManager>();
                }
            }
            return sInstance;
        }
    }

    /// <summary>
    /// Only BuildingMove_State does per-frame work in BuildingStateUpdate; the others are set and
    /// read by the selection and building methods.
    /// </summary>
    public enum BUILDING_STATE
    {
        Normal_State,           //正常状态
        BuildingSelected_State, //选中建筑状态
        BuildingDesgin_State,   //旋转建筑
        BuildingMove_State,     //移动建筑
    }

    public BuildingManager.BUILDING_STATE BuildingState;
    public BuildingInfo mCurBuilding;
    /// <summary>
    /// Last people-storage band from GetPeopleSourceStoragePercent; it starts at -200, outside the
    /// 0 to 4 bands, so the first computed band is always recorded.
    /// </summary>
    public int CurPeopleStoragePercent;

    public BuildingInfo CurBuilding
    {
        get
        {
            return mCurBuilding;
        }
    }

	private Transform BuildingContainer;
	private Transform BuildAttackRange;
	private Transform AttackRange;
	private Transform UnAttackRange;
	private Transform Main_Camera;

    /// <summary>
    /// Reusable titles: seven come from the scene in TitleInfoInit, and more are instantiated when
    /// the queue runs dry.
    /// </summary>
    private Queue<TitleInfoItem> TitleInfoQueue;

	/// <summary>
	/// Placement lots cached per footprint size by GetBuildingLot.
	/// </summary>
	private Dictionary<byte,BuildingLot> BuildingLotDict;			//可点区域
	private Dictionary<string, UnityEngine.Object> BuildingLawnDict;//草坪
	/// <summary>
	/// Every building and debris object spawned in the current scene, keyed by its unique id, which
	/// is also the last part of its GameObject name.
	/// </summary>
	public Dictionary<int, BuildingInfo> BuildingInfoDict;

	/// <summary>
	/// Not owned here: these point at one of GameData's dictionaries chosen by the GoTo and init
	/// methods, so adding or removing entries changes that GameData dictionary.
	/// </summary>
	public Dictionary<int, CntUserBuildInfo> PlayerBuildInfoDict;
	public Dictionary<int, CntUserDebrisInfo> PlayerDebrisInfoDict;
	
	/// <summary>
	/// Pools keyed by prefab name; a returned item finds its queue through its GameObject name, so
	/// the get methods name new objects after the key.
	/// </summary>
	public Dictionary<string, Queue<ParticleSystem>> DustQueueDict;

	public Dictionary<string, Queue<AudioSource>> BuildAudioSouceQueueDict;
	public Dictionary<string, Queue<AudioSource>> BuildSelectQueueDict;

    public Queue<AudioSource> BuildUCStartQueue;
    public Queue<AudioSource> BuildUCOKQueue;
	
	/// <summary>
	/// Each shader is found by name with Shader.Find on first use and then cached.
	/// </summary>
	private Shader mBuildingSelectedShader;
    private Shader mBuildingSelectedShader2;
	private Shader mBuildingNormalShader;

    public Shader BuildingSelectedShader
    {
        get
        {
            if (mBuildingSelectedShader == null)
            {
                mBuildingSelectedShader = Shader.Find("Diffuse");
            }
            return mBuildingSelectedShader;
        }
    }
    public Shader BuildingSelectedShader2
    {
        get
        {
            if (mBuildingSelectedShader2 == null)
            {
                mBuildingSelectedShader2 = Shader.Find("Transparent/Diffuse");
            }
            return mBuildingSelectedShader2;
        }
    }
    public Shader BuildingNormalShader
    {
        get
        {
            if (mBuildingNormalShader == null)
            {
                mBuildingNormalShader = Shader.Find("Unlit/Texture");
            }
            return mBuildingNormalShader;
        }
    }
    
    /// <summary>
    /// Created on first access as a child of the scene root at its origin.
    /// </summary>
    private Transform wallContainer;        //城墙分组，减少altlas个数
    public Transform WallContainer
    {
        get
        {
            if (wallContainer == null)
            {
                wallContainer = (new GameObject("WallContainer")).transform;
                wallContainer.parent = SceneReference.instance.Self_TF;
                wallContainer.localPosition = Vector3.zero;
            }
            return wallContainer;
        }
    }

	void Start()
	{
        Init();
	}

    /// <summary>
    /// Order matters: sInstance and the singletons come first, the grids and title pool next, and
    /// PlaneInit last because it reads mUIReference. Each plane container needs at least one child,
    /// since PlaneInit peeks its queue and Queue.Peek throws when empty.
    /// </summary>
    private void Init()
    {
        sInstance = this;
        mSceneMain = SceneMain.instance;
        mUIMain = UIMain.instance;
        mSceneReference = SceneReference.instance;
        mGameData = GameData.instance;
        mUIReference = UIReference.instance;
        mNpcManager = MonoSingleton<NpcManager>.Instance;

        CurPeopleStoragePercent = -200;
        BuildingState = BuildingManager.BUILDING_STATE.Normal_State;
        mCurBuilding = new BuildingInfo();
        Main_Camera = Camera.main.transform;
        SFS_MAPInit();
        SM_MapInit();
        BC_MapInit();
        SU_MapInit();
        SC_MapInit();
        
        TitleInfoQueue = new Queue<TitleInfoItem>();          
        TitleInfoInit();                         //建筑上方标题

        BuildingContainer = SceneReference.instance.Self_TF;
        BuildAttackRange = UIReference.instance.AttackRange;
        AttackRange = UIReference.instance.AttackRangeScale;
        UnAttackRange = UIReference.instance.UnAttackRangeScale;

        BuildingLotDict = new Dictionary<byte, BuildingLot>();
        BuildingLawnDict = new Dictionary<string, UnityEngine.Object>();
        BuildingInfoDict = new Dictionary<int, BuildingInfo>();

        mTUMagicQueue = new Queue<TUMagicItem>();
        mTUSoilderQueue = new Queue<TUSoilderItem>();
        DustQueueDict = new Dictionary<string, Queue<ParticleSystem>>();
        WarRelicBuildList = new List<BuildingInfo>();

        BuildAudioSouceQueueDict = new Dictionary<string, Queue<AudioSource>>();
        BuildingLineMaterialList = new List<Material>();
        line_color = new Color(1, 1, 1, 1);

        PlaneInit();
    }

	/// <summary>
	/// State handling runs before the build-line fade, and editor input runs last.
	/// </summary>
	void Update () 
	{
		BuildingStateUpdate ();
        ChooseBuildingFinishUpdate();
        EditorUpdate();
	}

	/// <summary>
	/// While moving, each frame with the button held casts to the ground again and moves the
	/// building to the hit point. On release the move ends and the state becomes design when the
	/// controller reports IsDesgin, otherwise selected, and the build line is drawn if the new spot
	/// is valid.
	/// </summary>
	private void BuildingStateUpdate()
	{
		switch (BuildingState)
        {
            case BUILDING_STATE.Normal_State:
                break;
            case BUILDING_STATE.BuildingSelected_State:
                break;
            case BUILDING_STATE.BuildingDesgin_State:
                break;
            case BUILDING_STATE.BuildingMove_State:
                if (GameInput.GetMouseButtonUp())
                {
                    mCurBuilding.BuildingControl.OverCurMoveOperate();
                    if (mCurBuilding.BuildingControl.IsDesgin)
                    {
                        ChangeBuildingState(BUILDING_STATE.BuildingDesgin_State);
                    }
                    else
                    {
                        ChangeBuildingState(BUILDING_STATE.BuildingSelected_State);
                        if (mCurBuilding.BuildingControl.IsCurCorrdRight)
                        {
                            PromotBuildingLine();
                        }
                    }
                }
                else
                {
                    if (isRayColGround())
                    {
                        mCurBuilding.BuildingControl.MoveComponent(mCurBuilding.BuildingControl.Move(mHitGround.point));
                    }
                }
                break;
		}
	}               //update

    //建造线路渐隐
    private void ChooseBuildingFinishUpdate()
    {
        // Alpha drops by each frame's deltaTime, so from 1 it goes below 0 after about one second;
        // only then are the tiles handed back to their pools.
        if (BuildingLineClear)
        {
            if (line_color.a < 0)
            {
                BuildingLineClear = false;
                RemoveBuildingLot();
            }
            else
            {
                line_color.a -= Time.deltaTime;
                Plane_ShareMaterial.color = line_color;
            }
        }
    }

	/// <summary>
	/// Entering move resets auto_direct to -1, so the next automatic wall or mine placement
	/// searches for its direction again.
	/// </summary>
	public void ChangeBuildingState(BuildingManager.BUILDING_STATE state)
	{
		switch(state)
		{
			case BUILDING_STATE.Normal_State:
                break;
            case BUILDING_STATE.BuildingSelected_State:
                break;
            case BUILDING_STATE.BuildingMove_State:
                auto_direct = -1;
                break;
            case BUILDING_STATE.BuildingDesgin_State:
                break;
		}
		BuildingState = state;
	}

    /// <summary>
    /// isRayColBuilding and isRayColGround leave their hits here, and the selection, move and
    /// soldier methods read them afterwards, so a ray must be cast first.
    /// </summary>
    private RaycastHit rayhit;
	public Transform mHitBuilding;
    public RaycastHit mHitGround;
    
    /// <summary>
    /// The unique id is the third part of the hit object's name: Build_13_42 gives 42. Either
    /// newbie-guide check can stop the click. When AcceptClick returns false the building becomes
    /// current and selected; otherwise the state goes to normal. The guide is told eOpe_ClickBuild
    /// or eOpe_ClickBuildEnd plus the building's config id.
    /// </summary>
    public void SetCurClickBuildingSelected()
    {	        
        if(mHitBuilding == null) return;
        bool isChange = false;
		string[] names = mHitBuilding.name.Split('_');
		BuildingInfo bi = BuildingInfoDict[int.Parse(names[2])];
        if (!mUIMain.NewbieGuideIsCanSelectBuild(bi))
            return;
        if (!mUIMain.NewbieGuideClickSelectBuild())
            return;
        if (!bi.BuildingControl.AcceptClick())
        {            
            SetCurClickBuilding(bi);
            ChangeBuildingState(BUILDING_STATE.BuildingSelected_State);
            SetFirstCamera(true);
            isChange = true;
        }
        else
        {
            ChangeBuildingState(BUILDING_STATE.Normal_State);
        }

        if (isChange)
            mUIMain.NewbieGuideResponse((OperationEnum)((int)OperationEnum.eOpe_ClickBuild + bi.Building_ID));
        else
            mUIMain.NewbieGuideResponse((OperationEnum)((int)OperationEnum.eOpe_ClickBuildEnd + bi.Building_ID));
    }

    /// <summary>
    /// mCurBuilding is replaced before the guide checks, so a refused long press still changes the
    /// current building. Debris falls back to a plain click; other buildings are selected and put
    /// straight into move state.
    /// </summary>
    public void SetCurClickBuildStateForLongPass()
    {
        string[] names = mHitBuilding.name.Split('_');
		mCurBuilding = BuildingInfoDict[int.Parse(names[2])];
		if(mCurBuilding.Info.BuildingClass == BUILDING_TYPE.Debris)
		{
            SetCurClickBuildingSelected();
		}
		else
		{
            if (!mUIMain.NewbieGuideIsCanSelectBuild(mCurBuilding))
                return;
            if (!mUIMain.NewbieGuideClickSelectBuild())
                return;            
			mCurBuilding.BuildingControl.StartCurSelectOperate();
            ShowCurBuildingPlayerActions(mCurBuilding.BuildingControl);

			mCurBuilding.BuildingControl.StartCurMoveOperate();
            ChangeBuildingState(BUILDING_STATE.BuildingMove_State);
            mUIMain.NewbieGuideResponse(OperationEnum.eOpe_ClickSelectBuildMove);
            mUIMain.NewbieGuideResponse((OperationEnum)((int)OperationEnum.eOpe_ClickBuild + mCurBuilding.Building_ID));
		}
    }

    /// <summary>
    /// Debris can be moved only in editor mode, and nothing moves while visiting another player.
    /// </summary>
    public void SetCurBuildingMove()
    {
        if (mCurBuilding.Info.BuildingClass == BUILDING_TYPE.Debris && !mGameData.isEditor)
        {
            return;
        }
        if (mSceneMain.SceneState == SceneMain.SCENE_STATE.Visit_State)
        {
            return;
        }
        mCurBuilding.BuildingControl.StartCurMoveOperate();
        ChangeBuildingState(BUILDING_STATE.BuildingMove_State);
        mUIMain.NewbieGuideResponse(OperationEnum.eOpe_ClickSelectBuildMove);
    }

    /// <summary>
    /// BuildingState stays as it is here; the ToNormal variant below also resets it and reads the
    /// id first, so the guide message names the building being left.
    /// </summary>
    public void CancelCurBuildingSelected()
    {
        if (!mUIMain.NewbieGuideClickSelectBuild())
            return;
        mCurBuilding.BuildingControl.OverCurSelectOperate();
        RecoverPlayerActions();
    }

    public void CancelCurBuildingSelectedToNormal()
    {
        if (!mUIMain.NewbieGuideClickSelectBuild())
            return;
        int id = mCurBuilding.Building_ID;
        mCurBuilding.BuildingControl.OverCurSelectOperate();
        RecoverPlayerActions();
        ChangeBuildingState(BUILDING_STATE.Normal_State);
        mUIMain.NewbieGuideResponse((OperationEnum)((int)OperationEnum.eOpe_ClickSelectBuildCacel + id));
    }

    public void SetCurClickBuilding(BuildingInfo bi)
    {
        mCurBuilding = bi;
        bi.BuildingControl.StartCurSelectOperate();
        ShowCurBuildingPlayerActions(bi.BuildingControl);
    }

    /// <summary>
    /// Skipped while visiting, so a visitor never gets an action bar.
    /// </summary>
    private void ShowCurBuildingPlayerActions(BuildingBase bb)
    {
        if (mSceneMain.SceneState == SceneMain.SCENE_STATE.Visit_State)
        {
            return;
        }
        List<PlayerActionInfo> actions = bb.GetBuildingPlayerActions();
        mUIMain.ChangeShowPlayerActions(actions);	
    }

    /// <summary>
    /// Same action list as ShowCurBuildingPlayerActions, but handed to ShowPlayerActions and not
    /// skipped while visiting.
    /// </summary>
    private void ReflashCurBuildPlayerActions(BuildingBase bb)
    {
        List<PlayerActionInfo> actions = bb.GetBuildingPlayerActions();
        mUIMain.ShowPlayerActions(actions);
    }

    /// <summary>
    /// The action bar is closed only in the normal scene state.
    /// </summary>
    private void RecoverPlayerActions()
    {
        if (SceneMain.instance.SceneState != SceneMain.SCENE_STATE.Normal_State)
        {
            return;
        }
        mUIMain.ExitPlayerActions();
    }

    /// <summary>
    /// Upgrade and GuildUpdate both reach PA_Upgrade, and both collect actions reach PA_Collect;
    /// actions with no case do nothing.
    /// </summary>
    public void ExecutePlayerActions(PlayerAction pa)
    {
        switch (pa)
        {
            case PlayerAction.Upgrade:
                mCurBuilding.BuildingControl.PA_Upgrade();
                break;
            case PlayerAction.Cancel:
                mCurBuilding.BuildingControl.PA_Cancel();
                break;
            case PlayerAction.FinishNow:
                mCurBuilding.BuildingControl.PA_FinishNow();
                break;
            case PlayerAction.CollectGold:
            case PlayerAction.CollectCrystal:
                mCurBuilding.BuildingControl.PA_Collect();
                break;
            case PlayerAction.TrainsTroops:
                mCurBuilding.BuildingControl.PA_TrainsTroops();
                break;
            case PlayerAction.Research:
                mCurBuilding.BuildingControl.PA_Research();
                break;
            case PlayerAction.AdvanceSkill:
                mCurBuilding.BuildingControl.PA_AdvanceSkill();
                break;
            case PlayerAction.Remove:
                mCurBuilding.BuildingControl.PA_Remove();
                break;
            case PlayerAction.Info:
                mCurBuilding.BuildingControl.PA_Info();
                break;
            case PlayerAction.Sell:
                mCurBuilding.BuildingControl.PA_Sell();
                break;
            case PlayerAction.Guild:
                mCurBuilding.BuildingControl.PA_Guild();
                break;
            case PlayerAction.BeastManagement:
                mCurBuilding.BuildingControl.PA_BeastBeastManagement();
                break;
            case PlayerAction.BeastSummone:
                mCurBuilding.BuildingControl.PA_BeastBeastSummone();
                break;
            case PlayerAction.Delete:
                mCurBuilding.BuildingControl.PA_Delete();
                break;
            case PlayerAction.GuildUpdate:
                mCurBuilding.BuildingControl.PA_Upgrade();
                break;
            case PlayerAction.GuildWar:
                mCurBuilding.BuildingControl.PA_GuildWar();
                break;
            case PlayerAction.ChangeType:
                mCurBuilding.BuildingControl.PA_ChangeType();
                break;
            case PlayerAction.Resupply:
                mCurBuilding.BuildingControl.PA_Resupply();
                break;
            case PlayerAction.Notify:
                mCurBuilding.BuildingControl.ShowPublicNotify();
                break;
        }
    }

    /// <summary>
    /// Unlike the Execute methods below, this one does not check the selected state.
    /// </summary>
    public bool ExecuteUpgrade()
    {
        return mCurBuilding.BuildingControl.PE_Upgrade();   
    }

    /// <summary>
    /// Cancel, sell and delete act only while a building is selected, since they work on
    /// mCurBuilding; cancel and sell then refresh the action bar.
    /// </summary>
    public void ExecuteCancel()
    {
        if (BuildingState == BUILDING_STATE.BuildingSelected_State)
        {
            mCurBuilding.BuildingControl.PE_Cancel();
            mUIMain.PlayerActionReflash();
        }
    }

    public void ExecuteSell()
    {
        if (BuildingState == BUILDING_STATE.BuildingSelected_State)
        {
            mCurBuilding.BuildingControl.PE_Sell();
            mUIMain.PlayerActionReflash();
        }
    }

    public void ExecuteDelete()
    {
        if (BuildingState == BUILDING_STATE.BuildingSelected_State)
        {
            mCurBuilding.BuildingControl.PE_Delete();
        }
    }

    public bool CheckBuildingSelectedState()
    {
        if (BuildingState == BUILDING_STATE.BuildingSelected_State)
        {
            ShowCurBuildingPlayerActions(mCurBuilding.BuildingControl);
            return true;
        }
        return false;
    }

    public void PlayerActionReflash()
    {
        if (BuildingState == BUILDING_STATE.BuildingSelected_State)
        {
            ReflashCurBuildPlayerActions(mCurBuilding.BuildingControl);
        }
    }

    /// <summary>
    /// Refreshes only when the building with this unique id is the selected one; changes on other
    /// buildings are ignored.
    /// </summary>
    public void PlayerActionReflash(int unique)
    {
        if (BuildingState == BUILDING_STATE.BuildingSelected_State && mCurBuilding.Building_Unique == unique)
        {
            mUIMain.PlayerActionReflash();
        }
    }

    public void StartMoveBehaviour()
    {
        mUIMain.HidePlayerActionForMoveStart();
    }

    public void EndMoveBehaviour()
    {
        mUIMain.ResumePlayerActionForMoveOver();
    }

    /// <summary>
    /// Names embed the unique id, so equal names mean the same building.
    /// </summary>
    public bool CheckHitBuildingIsCur()
    {
        if (mCurBuilding == null || mHitBuilding == null)
        {
            return false;
        }
        return mCurBuilding.BuildingName == mHitBuilding.name;
    }

    /// <summary>
    /// The item is destroyed in any case; the selection is dropped only when that building is the
    /// selected one.
    /// </summary>
    public void CancelBuildingConstruct(int unique, int itemid)
    {
        mSceneMain.DestroyBuildItem(itemid);
        if (BuildingState == BUILDING_STATE.BuildingSelected_State && mCurBuilding.Building_Unique == unique)
        {            
            RecoverPlayerActions();
            ChangeBuildingState(BUILDING_STATE.Normal_State);
        }
    }

    /// <summary>
    /// The record leaves both the server-side and the scene dictionary before the item is
    /// destroyed.
    /// </summary>
    public void RemoveClientBuildingData(int unique, int itemid)
    {
        PlayerBuildInfoDict.Remove(unique);
        BuildingInfoDict.Remove(unique);
        mSceneMain.DestroyBuildItem(itemid);
        if (BuildingState == BUILDING_STATE.BuildingSelected_State && mCurBuilding.Building_Unique == unique)
        {
            RecoverPlayerActions();
            ChangeBuildingState(BUILDING_STATE.Normal_State);
        }
    }

    private bool isFirstCameraShow = false;
    /// <summary>
    /// The active flag is written only when the requested value differs from the cached one.
    /// </summary>
    public void SetFirstCamera(bool isShow)
    {
        if (isFirstCameraShow != isShow)
        {
            isFirstCameraShow = isShow;
            mSceneReference.FirstCa_TF.gameObject.active = isShow;
        }
    }

	/// <summary>
	/// mHitBuilding is set for any hit, building or not. A hit counts only when the name is longer
	/// than 6 characters and starts with Build, as in Build_1_5.
	/// </summary>
	public bool isRayColBuilding()
	{
        if (GameInput.GetHitObjectByRaycast(out rayhit))
        {
            mHitBuilding = rayhit.transform;
            string str = mHitBuilding.name;
			if (str.Length > 6 && str.Substring(0, 5) == "Build")
            {
                return true;
            }
        }
        return false;
	}

    public bool isRayColGround()
    {
        if (GameInput.GetHitGroundByRaycast(out mHitGround))
        {
            return true;
        }
        return false;
    }

    //检测士兵是否在区域
    public bool CheckSoilderCreatePosi()
    {
        // Clamps the last ground hit to -24..24 on x and z, writes it back into mHitGround so
        // later readers see the clamped point, and returns SC_Map for that point's 200-grid cell;
        // SC_MapInit sets every cell true.
        Vector3 mp    = mHitGround.point;
        mp.x          = Mathf.Clamp(mp.x, -24, 24);
        mp.z          = Mathf.Clamp(mp.z, -24, 24);
        mHitGround.point = mp;

        MAP_CORRD mc  = HelperTool.WorldPosiToMap200Corrd(mHitGround.point);
        return SC_Map[mc.x, mc.y];
    }
	
	/// <summary>
	/// 200 by 200 flags; BuildingMapCheck treats a true cell here or in SU_Map as taken.
	/// </summary>
	public bool[,] BC_Map = new bool[200,200];
	private void BC_MapInit()
	{
		for(int i=0;i<200;i++)
		{
			for(int j=0;j<200;j++)
			{
				BC_Map[i,j] = false;
			}
		}
    }

    /// <summary>
    /// Called only from SceneRestore; a newly created array already holds nulls.
    /// </summary>
    private void BI_MapInit()
    {
        for (int i = 0; i < 50; i++)
        {
            for (int j = 0; j < 50; j++)
            {
                BI_Map[i, j] = null;
            }
        }
    }

    /// <summary>
    /// Coordinates outside 0..49 give null instead of throwing, so callers may probe past the map
    /// edge.
    /// </summary>
    private BuildingInfo GetBuildingInfoFromMap(int x, int y)
    {
        if (x < 0 || x >= 50 || y < 0 || y >= 50)
        {
            return null;
        }
        return BI_Map[x, y];
    }
	
	public bool[,] SU_Map = new bool[200,200];
	private void SU_MapInit()
	{
		for(int i=0;i<200;i++)
		{
			for(int j=0;j<200;j++)
			{
				SU_Map[i,j] = false;
			}
		}
    }
	
	/// <summary>
	/// Starts all true; PromotBuildingLine draws tiles on the false cells and reads their
	/// neighbours to pick a tile shape.
	/// </summary>
	public bool[,] SC_Map = new bool[200,200];
    public void SC_MapInit()
    {
        for (int i = 0; i < 200; i++)
        {
            for (int j = 0; j < 200; j++)
            {
                SC_Map[i, j] = true;
            }
        }
    }

	/// <summary>
	/// 50 by 50 grids. SM_Map holds cell centres one unit apart: cell i has x = i - 24.5, so 0 sits
	/// at -24.5 and 49 at 24.5.
	/// </summary>
	public BuildingInfo[,] BI_Map = new BuildingInfo[50,50];
	public byte[,] SFS_Map = new byte[50,50];
	public Vector3[,] SM_Map = new Vector3[50,50];
	/// <summary>
	/// Every cell starts at 1.
	/// </summary>
	private void SFS_MAPInit()
	{
		for(int i=0; i<50; i++)
		{
			for(int j=0; j<50; j++)
			{
				SFS_Map[i,j]=1; 
			}
		}
	}
	private void SM_MapInit()
	{
		for(int i=0;i<50;i++)
		{
			for(int j=0;j<50;j++)
			{
				SM_Map[i,j].x = i-24.5f;
				SM_Map[i,j].z = j-24.5f;
				SM_Map[i,j].y = 0;
			}
		}
	}   

    /// <summary>
    /// Lots are built on first request from BuildingLotList[size - 1], so size 1 uses the first
    /// entry and size 0 throws. Each call turns all the lot's children on again, undoing
    /// RemoveBuildingLot.
    /// </summary>
    public BuildingLot GetBuildingLot(byte size)
    {
        if (!BuildingLotDict.ContainsKey(size))
        {
            BuildingLot bl = new BuildingLot();
            bl.Size = size;
            bl.Lot = mSceneReference.BuildingLotList[size - 1];
            bl.children = HelperTool.GetChildrenTransform(bl.Lot, true);
            // The lot prefab needs children named ok and wrong; arrows are gathered by the name
            // object_tool_arrow.
            bl.OK = HelperTool.FindChildTransform(bl.children, "ok").gameObject;
            bl.Wrong = HelperTool.FindChildTransform(bl.children, "wrong").gameObject;
            bl.arrowlist = new List<Transform>();
            foreach (Transform tf in bl.children)
            {
                if (tf.name == "object_tool_arrow")
                {
                    bl.arrowlist.Add(tf);
                }
            }
            BuildingLotDict.Add(size, bl);
        }
        BuildingLot instance = BuildingLotDict[size];
        foreach (Transform tf in instance.children)
        {
            tf.gameObject.active = true;
        }
        return instance;
    }

    /// <summary>
    /// Detaches the lot, parks it at the shared start position and turns its children off; a size
    /// never requested is ignored.
    /// </summary>
    public void RemoveBuildingLot(byte size)
    {
        if (!BuildingLotDict.ContainsKey(size))
            return;
        BuildingLot bl = BuildingLotDict[size];
        bl.Lot.parent = null;
        bl.Lot.position = GameDefine.GAMEOBJECT_START_POSI;

        foreach (Transform tf in bl.children)
        {
            tf.gameObject.active = false;
        }
    }

    /// <summary>
    /// Each terrain prefab is loaded once; Resources.Load gives null for a missing path and that
    /// null is cached as well.
    /// </summary>
    public UnityEngine.Object GetBuildingLawn(string terrain)
    {
        if(!BuildingLawnDict.ContainsKey(terrain))
        {
            BuildingLawnDict.Add(terrain, Resources.Load("GameObject/object/" + terrain));
        }
        return BuildingLawnDict[terrain];
    }
    //获取攻击范围
    public Transform GetDefenseBuildAttackRange(float Outscale, float Inscale)
    {
        // Ring scales are diameters: an outer radius of 7 gives scale 14. The inner ring is
        // switched on only for a positive inner radius and otherwise stays as it was until
        // RemoveDefenseBuildAttackRange turns every part off.
        BuildAttackRange.gameObject.active = true;
        AttackRange.gameObject.active = true;
        AttackRange.localScale = new Vector3(Outscale * 2, Outscale * 2, 1);
        if (Inscale > 0)
        {
            UnAttackRange.gameObject.active = true;
            UnAttackRange.localScale = new Vector3(Inscale * 2, Inscale * 2, 1);
        }
        return BuildAttackRange;
    }

    public void RemoveDefenseBuildAttackRange()
    {
        BuildAttackRange.parent = null;
        BuildAttackRange.position = GameDefine.GAMEOBJECT_START_POSI;
        BuildAttackRange.gameObject.active = false;
        AttackRange.gameObject.active = false;
        UnAttackRange.gameObject.active = false;
    }

    /// <summary>
    /// Reuses a parked particle system of this name or instantiates one named after the key; after
    /// ps.duration seconds the coroutine deactivates it, parks it and queues it again.
    /// </summary>
    public void GetPlayDust(Vector3 posi, string dust)
    {
        if (!DustQueueDict.ContainsKey(dust))
        {
            DustQueueDict[dust] = new Queue<ParticleSystem>();
        }
        ParticleSystem ps = null;
        if (DustQueueDict[dust].Count > 0)
        {
            ps = DustQueueDict[dust].Dequeue();
            ps.gameObject.active = true;
            // Clear drops particles left from the last play before it restarts at the new spot.
            ps.Clear();
        }
        else
        {
            GameObject go = HelperTool.NewGameObject("Particles/" + dust);
            go.transform.parent = mSceneReference.Self_TF;
            go.name = dust;
            ps = go.GetComponent<ParticleSystem>();
        }
        ps.transform.position = posi;
        ps.Play();
        StartCoroutine(WaitReturnDust(ps));
    }

    private IEnumerator WaitReturnDust(ParticleSystem ps)
    {
        yield return new WaitForSeconds(ps.duration);
        ReturnDust(ps);
    }

    private void ReturnDust(ParticleSystem ps)
    {
        ps.gameObject.active = false;
        ps.transform.position = GameDefine.GAMEOBJECT_START_POSI;
        DustQueueDict[ps.name].Enqueue(ps);
    }

    /// <summary>
    /// Same pooling as dust, keyed by sound name and returned after the clip's length.
    /// </summary>
    public void GetPlayBuildAudioSource(Vector3 posi, string name)
    {
        if (!BuildAudioSouceQueueDict.ContainsKey(name))
        {
            BuildAudioSouceQueueDict[name] = new Queue<AudioSource>();
        }
        AudioSource source = null;
        if (BuildAudioSouceQueueDict[name].Count > 0)
        {
            source = BuildAudioSouceQueueDict[name].Dequeue();
            source.gameObject.active = true;
        }
        else
        {
            GameObject go = HelperTool.NewGameObject("Sound/gameobject/" + name);
            go.transform.parent = mSceneReference.Self_TF;
            go.name = name;
            source = go.audio;
        }
        source.transform.position = posi;
        HelperTool.PlaySound(source);
        StartCoroutine(WaitReturnBuildAudioSource(source));
    }

    private IEnumerator WaitReturnBuildAudioSource(AudioSource source)
    {
        yield return new WaitForSeconds(source.clip.length);
        source.gameObject.active = false;
        BuildAudioSouceQueueDict[source.name].Enqueue(source);
    }

    private Transform m_attackTargetIcon = null;
    private Animation m_attackTargetIcon_anim = null;
    /// <summary>
    /// One icon serves every call. The hide coroutine is started and stopped by name because
    /// StopCoroutine with a string only stops coroutines started with that string; this restarts
    /// the timer, so the icon hides one clip length after the latest call.
    /// </summary>
    public Animation GetAttackTargetIcon()
    {
        if (m_attackTargetIcon == null)
        {
            m_attackTargetIcon = HelperTool.NewGameObject("GameObject/UI/attack_target", GameDefine.GAMEOBJECT_START_POSI).transform;
            m_attackTargetIcon_anim = m_attackTargetIcon.animation;
        }
        m_attackTargetIcon.gameObject.active = true;
        StopCoroutine("WaitReturnAttackTargetIcon");
        StartCoroutine("WaitReturnAttackTargetIcon");
        return m_attackTargetIcon_anim;
    }
    private IEnumerator WaitReturnAttackTargetIcon()
    {
        yield return new WaitForSeconds(m_attackTargetIcon_anim.clip.length);
        if (m_attackTargetIcon != null)
            ReturnAttackTargetIcon();
    }
    /// <summary>
    /// The icon is parented under ArmyManager when that exists, then parked and deactivated.
    /// </summary>
    private void ReturnAttackTargetIcon()
    {
        if (ArmyManager.instance != null)
            m_attackTargetIcon.parent = ArmyManager.instance.transform;
        m_attackTargetIcon.position = GameDefine.GAMEOBJECT_START_POSI;
        m_attackTargetIcon.gameObject.active = false;
    }
    private Transform mBuildingInfoLabel;
    private UILabel mBuildingNameLabel;
    private UILabel mBuildingLevelLabel;
    /// <summary>
    /// A single label set is shared by all buildings; each call resets the three objects to layer 0
    /// and returns the same UILabel instances.
    /// </summary>
    public Transform GetBuildingInfoLabel(out UILabel name, out UILabel level)
    {
        if (mBuildingInfoLabel == null)
        {
            mBuildingInfoLabel = HelperTool.InstanceObject(SceneReference.instance.BuildingInfoLabel).transform;
            mBuildingNameLabel = mBuildingInfoLabel.Find("Name").GetComponent<UILabel>();
            mBuildingLevelLabel = mBuildingInfoLabel.Find("Level").GetComponent<UILabel>();
        }
        name = mBuildingNameLabel;
        level = mBuildingLevelLabel;
        mBuildingInfoLabel.gameObject.layer = 0;
        name.gameObject.layer = 0;
        level.gameObject.layer = 0;
        return mBuildingInfoLabel;
    }

    public void RemoveBuildingInfoLabel()
    {
        if (mBuildingInfoLabel == null) return;
        mBuildingInfoLabel.parent = null;
        mBuildingInfoLabel.position = GameDefine.GAMEOBJECT_START_POSI;
    }
    
    Queue<TUSoilderItem> mTUSoilderQueue;
    Queue<TUMagicItem> mTUMagicQueue;

	/// <summary>
	/// New items come from the TrainSoilder prefab, and GetTUMagicInfoLable below builds from the
	/// same prefab; the two kinds still keep separate queues.
	/// </summary>
	public TUSoilderItem GetTUInfoLable()
	{
        TUSoilderItem item;
        if (mTUSoilderQueue.Count == 0)
        {
            item = new TUSoilderItem();
            item.item = HelperTool.InstanceObject(mSceneReference.TrainSoilder).transform; ;
            item.children = HelperTool.GetChildrenTransform(item.item, true);
            item.icon = HelperTool.FindChildTransform(item.children, "SoilderIcon").GetComponent<UISprite>();
            item.slider = HelperTool.FindChildTransform(item.children, "Slider").GetComponent<UISlider>();
            item.time = HelperTool.FindChildTransform(item.children, "Time").GetComponent<UILabel>();
        }
        else
        {
            item = mTUSoilderQueue.Dequeue();
        }
        return item;
	}

    public TUMagicItem GetTUMagicInfoLable()
    {
        TUMagicItem item;
        if (mTUMagicQueue.Count == 0)
        {
            item = new TUMagicItem();
            item.item = HelperTool.InstanceObject(mSceneReference.TrainSoilder).transform; ;
            item.children = HelperTool.GetChildrenTransform(item.item, true);
            item.icon = HelperTool.FindChildTransform(item.children, "SoilderIcon").GetComponent<UISprite>();
            item.slider = HelperTool.FindChildTransform(item.children, "Slider").GetComponent<UISlider>();
            item.time = HelperTool.FindChildTransform(item.children, "Time").GetComponent<UILabel>();
        }
        else
        {
            item = mTUMagicQueue.Dequeue();
        }
        return item;
    }

    /// <summary>
    /// Items are parked at -20000 on each axis and queued; they stay active.
    /// </summary>
    public void RemoveTUInfoLable(TUSoilderItem item)
    {
        item.item.parent = null;
        item.item.position = new Vector3(-20000, -20000, -20000);
        mTUSoilderQueue.Enqueue(item);
    }

    public void RemoveTUInfoLable(TUMagicItem item)
    {
        item.item.parent = null;
        item.item.position = new Vector3(-20000, -20000, -20000);
        mTUMagicQueue.Enqueue(item);
    }
	
	/// <summary>
	/// Seeds the pool with seven items from the scene's title lists, so both lists need at least
	/// seven entries.
	/// </summary>
	private void TitleInfoInit()
	{
		for(int i=0;i<7;i++)
		{
            TitleInfoItem item = new TitleInfoItem();
            item.item = mSceneReference.TitleInfoList[i];
            item.children = HelperTool.GetChildrenTransform(item.item, true);
            item.label = mSceneReference.TitleInfoLableList[i];
            TitleInfoQueue.Enqueue(item);
		}
    }

    public TitleInfoItem GetTitleInfoItem()
    {
        TitleInfoItem item;
        if (TitleInfoQueue.Count <=0)//数量不够需要新建
        {            
            item = new TitleInfoItem();
            item.item = ((GameObject)GameObject.Instantiate(mSceneReference.TitleInfo)).transform;
            item.children = HelperTool.GetChildrenTransform(item.item, true);
            item.label = HelperTool.FindChildTransform(item.children, "Label").GetComponent<UILabel>();
        }
        else
        {
            // Reused items get their children turned back on, undoing RemoveTitleInfoItem.
            item = TitleInfoQueue.Dequeue();
            foreach (Transform tf in item.children)
            {
                tf.gameObject.active = true;
            }
            
        }
        
        return item;
    }

    /// <summary>
    /// Parented back under the scene root and parked before its children are switched off.
    /// </summary>
    public void RemoveTitleInfoItem(TitleInfoItem item)
    {
        item.item.parent = mSceneReference.Self_TF;
        item.item.localPosition = new Vector3(-20000,-20000,-20000);
        foreach (Transform tf in item.children)
        {
            tf.gameObject.active = false;
        }
        TitleInfoQueue.Enqueue(item);
    }

	/// <summary>
	/// Records the build, registers its scene object, tells the server, and only when the build
	/// takes time schedules a completion push carrying the item's translated name.
	/// </summary>
	public void ConstructBuildingForSure(CntUserBuildInfo bi,string name,BuildingBase bb,Transform tf)
	{
		AddPlayerBuildInfoDict(bi);//增加数据，仅为方便查阅
		AddBuildingInDict(bi.BuildItemID,bi.BuildID,name,bb,tf);//增加建筑	
		NetBuild.instance.BuildingConstruct(bi.BuildID,bi.BuildItemID,(short)bi.PosX,(short)bi.PosY,bi.UpdStartTime);//表现层通知后台


        //生成推送
        BuildingConfig.BuildingInfo bf = BuildingConfig.GetBuildingInfo(bi.BuildItemID);
        // Builds with no build time get no push.
        if (bf.Time > 0)
        {
            SceneMain.CreatePush(PUSH_TYPE.ConstructFinish_Type, bi.BuildID, bf.Time, 1, LanguageConfig.GetText(bf.Name));
        }
	}	

	public void UpdateBuildUpgrade(CntUserBuildInfo bi)
	{
		NetBuild.instance.BuildingUpgrade(bi.BuildID, bi.UpdStartTime);
	}

    public void UpdateBuildRescUpdate(CntUserBuildInfo bi)
    {
        Debug.Log("UpdateBuildRescUpdate");        
        NetBuild.instance.BuildingRescUpdate(bi.BuildID, bi.RescStoreNum, bi.UpdStartTime);
    }

	/// <summary>
	/// Map coordinates go to the server as shorts.
	/// </summary>
	public void UpdateBuildMove(int unique,MAP_CORRD oldcorrd,MAP_CORRD newcorrd)
	{
		NetBuild.instance.BuildingMove(unique,(short)oldcorrd.x,(short)oldcorrd.y,(short)newcorrd.x,(short)newcorrd.y);
	}

    /// <summary>
    /// The level argument is not sent; only the unique id and end time are.
    /// </summary>
    public void UpdateFinishBuildState(int unique,byte level, DateTime endTime)
	{
        NetBuild.instance.BuildingFinish(unique, endTime);
    }
	
	public void CancelBuilding(int unique,DateTime cancelTime,EnumMoneyType type,int backRescNum)
	{
        NetBuild.instance.BuildingCancel(unique, cancelTime, (byte)type, backRescNum);
	}

    public void SellBuilding(int unique, DateTime cancelTime, EnumMoneyType type, int backRescNum)
    {
        NetBuild.instance.BuildingSell(unique, cancelTime, (byte)type, backRescNum);
    }

    public void DestroyBuilding(int buildID, DateTime destroyTime)
    {
        NetBuild.instance.BuildingDestroy(buildID, destroyTime);
    }

    public void SetDebrisPos(int debrisID,short posX,short posY)
    {
        NetBuild.instance.SetDebrisPos(debrisID, posX, posY);
    }

    public void DebrisClear(CntUserDebrisInfo udi)
    {
        NetBuild.instance.DebrisClear(udi.DebrisID, udi.CleanStartTime);
    }

	public void UpdateFinishDebrisState(int debrisID,DateTime endTime)
	{
        NetBuild.instance.DebrisClearFinish(debrisID, endTime);
	}

    public void CancelDebrisClear(int debrisID, DateTime cancelTime, EnumMoneyType backRescType, int backRescNum)
	{
        NetBuild.instance.DebrisClearCancel(debrisID, cancelTime, (byte)backRescType, backRescNum);
	}

    /// <summary>
    /// Each Military building of type 0 is cast to BuidingMilitary; a controller of another class
    /// there would throw InvalidCastException.
    /// </summary>
    public void ReflashForMaxPeople()
    {
        var etor = BuildingInfoDict.GetEnumerator();
        while (etor.MoveNext())
        {
            BuildingConfig.BuildingInfo bi = etor.Current.Value.Info;
            if (bi.BuildingClass == BUILDING_TYPE.Military && bi.BuildingType == 0)//type 0兵营
            {
                BuildingBase bf = etor.Current.Value.BuildingControl;
                BuidingMilitary omb = (BuidingMilitary)bf;
                omb.TrainSoilderConsumeForFull();
            }
        }
    }
    /// <summary>
    /// Same walk for Military buildings of type 2.
    /// </summary>
    public void ReflashForMaxMagics()
    {
        var etor = BuildingInfoDict.GetEnumerator();
        while (etor.MoveNext())
        {
            BuildingConfig.BuildingInfo bi = etor.Current.Value.Info;
            if (bi.BuildingClass == BUILDING_TYPE.Military && bi.BuildingType == 2)//type 2魔法所
            {
                 BuildingBase bf = etor.Current.Value.BuildingControl;
                 BuidingMilitary omb = (BuidingMilitary)bf;
                 omb.PracticeMagicConsumeForFull();
            }
        }
    }
    public void ReflashForSoilderUpgrade(int id)
    {
        var etor = BuildingInfoDict.GetEnumerator();
        while (etor.MoveNext())
        {
            BuildingConfig.BuildingInfo bi = etor.Current.Value.Info;
            if (bi.BuildingClass == BUILDING_TYPE.Military && bi.BuildingType == 0)//type 0兵营
            {
                BuildingBase bf = etor.Current.Value.BuildingControl;
                BuidingMilitary omb = (BuidingMilitary)bf;
                omb.RenewCreateSoilderInfoForSoilderUpgrade(id);
            }
        }

    }
	
	/// <summary>
	/// Reacts only to crossings of the cap. With Max_Gold 1000, going from 1000 to 800 reports not
	/// full and from 900 to 1000 reports full, while 800 to 900 reports nothing. Type 3 reports
	/// only reaching full and also tells the type 0 Military buildings. Other types are ignored.
	/// </summary>
	public void SourceCapcityChange(byte type,int oldnum,int newnum)
	{
         switch(type)
         {
             case 1:
                 int maxgold = GameData.instance.Max_Gold;
                 if(oldnum == maxgold && newnum < maxgold)
                 {
                     SourceCapcityNotFull(SOURCE_BUILDING_TYPE.Gold);
                 }
                 if (newnum == maxgold && oldnum < maxgold)
                 {
                     SourceCapcityFull(SOURCE_BUILDING_TYPE.Gold);
                 }
                 break;
             case 2:
                 int maxcrystal = GameData.instance.Max_Crystal;
                 if (oldnum == maxcrystal && newnum < maxcrystal)
                 {
                     SourceCapcityNotFull(SOURCE_BUILDING_TYPE.Crystal);
                 }
                 if (newnum == maxcrystal && oldnum < maxcrystal)
                 {
                     SourceCapcityFull(SOURCE_BUILDING_TYPE.Crystal);
                 }
                 break;
             case 3:
                 int maxpeople = GameData.instance.Max_People;
                 if (newnum == maxpeople && oldnum < maxpeople)
                 {
                     SourceCapcityFull(SOURCE_BUILDING_TYPE.People);
                     TrainSoilderFull();
                 }
                 break;           
         }
    }
    //max数值变大处理
    public void SourceMaxCapcityChange(byte type, int oldmax, int newmax)
    {
        // Handles a raised cap: when the stored amount sat exactly at the old cap, such as gold
        // 500 with cap 500 raised to 800, the matching producers are told they are no longer full.
        // Type 4 is Marrow.
        switch (type)
        {
            case 1:
                if (GameData.instance.Gold == oldmax && oldmax < newmax)
                {
                    SourceCapcityNotFull(SOURCE_BUILDING_TYPE.Gold);
                }                
                break;
            case 2:
                if (GameData.instance.Crystal == oldmax && oldmax < newmax)
                {
                    SourceCapcityNotFull(SOURCE_BUILDING_TYPE.Crystal);
                }                
                break;
            case 3:
                if (GameData.instance.People == oldmax && oldmax < newmax)
                {
                    SourceCapcityNotFull(SOURCE_BUILDING_TYPE.People);
                }
                break;
            case 4:
                if (GameData.instance.Marrow == oldmax && oldmax < newmax)
                {
                    SourceCapcityNotFull(SOURCE_BUILDING_TYPE.Store_Marrow);
                }
                break;
        }
    }

    //人口剩余部分变大
    public void PeopleCapcityNotFull()
    {
        SourceCapcityNotFull(SOURCE_BUILDING_TYPE.People);
    }
	
	//全部满了消耗品
	private void SourceCapcityFull(SOURCE_BUILDING_TYPE s_type)
	{
        // Matches BuildingClass 0 whose BuildingType equals the enum value, and casts each match
        // to BuildingProduce.
        int type = (int)s_type;

		var etor = BuildingInfoDict.GetEnumerator();
		while(etor.MoveNext())
		{
			BuildingConfig.BuildingInfo bi = etor.Current.Value.Info;
			if((int)bi.BuildingClass == 0 && bi.BuildingType == type)
			{
				BuildingBase bf = etor.Current.Value.BuildingControl;
				BuildingProduce bp = (BuildingProduce)bf;
				bp.SourceCapcityFull();
			}
		}
	}
	//满了不消耗了
	private void SourceCapcityNotFull(SOURCE_BUILDING_TYPE s_type)
	{
        int type = (int)s_type;
		var etor = BuildingInfoDict.GetEnumerator();
		while(etor.MoveNext())
		{
			BuildingConfig.BuildingInfo bi = etor.Current.Value.Info;
            if (((int)bi.BuildingClass == 0 && bi.BuildingType == type))
            {
                BuildingBase bf = etor.Current.Value.BuildingControl;
                BuildingProduce bp = (BuildingProduce)bf;
                bp.SourceCapcityNotFull();
            }	
        }
	}
	
	private void TrainSoilderFull()
	{
		var etor = BuildingInfoDict.GetEnumerator();
		while(etor.MoveNext())
		{
			BuildingConfig.BuildingInfo bi = etor.Current.Value.Info;
			if(bi.BuildingClass == BUILDING_TYPE.Military && bi.BuildingType == 0)//type 0兵营
            {
                BuildingBase bf = etor.Current.Value.BuildingControl;
                BuidingMilitary omb = (BuidingMilitary)bf;
				omb.PeopleCapcityFull();
			}
		}
	}
	  
	/// <summary>
	/// Dictionary.Add throws if the build id is already present.
	/// </summary>
	private void AddPlayerBuildInfoDict(CntUserBuildInfo bi)
	{
		PlayerBuildInfoDict.Add(bi.BuildID, bi);
		mGameData.ReceiveNewBuildToOperateList(bi);
	}
	
	/// <summary>
	/// The config lookup uses the dictionary indexer, so an unknown id throws KeyNotFoundException.
	/// </summary>
	private void AddBuildingInDict(int id, int unique, string name, BuildingBase bb, Transform tf)
	{
		BuildingInfo bi = new BuildingInfo();	
		bi.Building_ID = id;
		bi.BuildingName = name;
		bi.BuildingControl = bb;
		bi.BuildingTF = tf;
		bi.Building_Unique = unique;
		bi.Info = BuildingConfig.BuildingInfoDict[id];		
		
		BuildingInfoDict.Add(unique, bi);
	}
	
	/// <summary>
	/// Debris records live in PlayerDebrisInfoDict, buildings in PlayerBuildInfoDict plus
	/// GameData's operate list; the scene entry is removed in both cases.
	/// </summary>
	public void RemoveBuildingInDict(int unique)
	{
		BuildingInfo bi = BuildingInfoDict[unique];
        if (bi.Info.BuildingClass == BUILDING_TYPE.Debris)
		{
			PlayerDebrisInfoDict.Remove(unique);
		}
		else
		{
			mGameData.RemoveBuildToOperateList(PlayerBuildInfoDict[unique]);
			PlayerBuildInfoDict.Remove(unique);
		}
        BuildingInfoDict.Remove(unique);
    }
    
    //建造线路handle==============================
    private Queue<Transform> Plane1_Queue;
    /// <summary>
    /// Tile pools for the build line: Plane3 for cells with no true neighbour, Plane2 for one,
    /// Plane1 for two adjacent ones; tiles in use stay in the lists below until RemoveBuildingLot.
    /// </summary>
    private Queue<Transform> Plane2_Queue;
    private Queue<Transform> Plane3_Queue;

    private List<Transform> Plane1_UsedList;
    private List<Transform> Plane2_UsedList;
    private List<Transform> Plane3_UsedList;

    /// <summary>
    /// Taken from a Plane1 tile; the fade works by changing this material's color.
    /// </summary>
    private Material Plane_ShareMaterial;
    private UnityEngine.Object Plane1_Resource;
    private UnityEngine.Object Plane2_Resource;
    private UnityEngine.Object Plane3_Resource;

    /// <summary>
    /// Existing children of the three UI containers form the initial pools, and the first of each
    /// is kept as the template cloned when a pool runs dry.
    /// </summary>
    private void PlaneInit()
    {
        Plane1_UsedList = new List<Transform>();
        Plane2_UsedList = new List<Transform>();
        Plane3_UsedList = new List<Transform>();

        Plane1_Queue = new Queue<Transform>();
        Plane2_Queue = new Queue<Transform>();
        Plane3_Queue = new Queue<Transform>();

        List<Transform> trans = HelperTool.GetChildrenTransform(UIReference.instance.Plane1_Container, false);
        foreach (Transform tf in trans)
        {
            Plane1_Queue.Enqueue(tf);
        }
        trans = HelperTool.GetChildrenTransform(mUIReference.Plane2_Container, false);
        foreach (Transform tf in trans)
        {
            Plane2_Queue.Enqueue(tf);
        }
        trans = HelperTool.GetChildrenTransform(mUIReference.Plane3_Container, false);
        foreach (Transform tf in trans)
        {
            Plane3_Queue.Enqueue(tf);
        }
        Plane_ShareMaterial = Plane1_Queue.Peek().renderer.sharedMaterial;
        Plane1_Resource = Plane1_Queue.Peek();
        Plane2_Resource = Plane2_Queue.Peek();
        Plane3_Resource = Plane3_Queue.Peek();
    }
    
    private UnityEngine.Object mBuildingLine;
    private Transform mBuildingLineContainer;
    List<Material> BuildingLineMaterialList;
    bool BuildingLineClear = false;
    Color line_color;
    /// <summary>
    /// Scans the central block of SC_Map, cells 75 to 124, and puts a tile on each false cell
    /// according to which neighbours are true. Only j-1 gives 1 and a Plane2 turned (-90,0,0); j-1
    /// with i+1 gives 3 and a Plane1 turned (-90,0,-90); no neighbour gives a Plane3; opposite
    /// pairs and three or four neighbours are logged and skipped. Lines are white in normal and
    /// visit scenes, red elsewhere.
    /// </summary>
    public void PromotBuildingLine()
    {
        //需要清理之前的捡道
        if (BuildingLineClear)
            RemoveBuildingLot();

        switch (mSceneMain.SceneState)
        {
            case SceneMain.SCENE_STATE.Normal_State:
            case SceneMain.SCENE_STATE.Visit_State:
                line_color = new Color(1, 1, 1, 1);
                break;
            default:
                line_color = new Color(1, 0, 0, 1);
                break;
        }
        Plane_ShareMaterial.color = line_color;

        for (int i = 75; i < 125; i++)
        {
            for (int j = 75; j < 125; j++)
            {
                if (!SC_Map[i, j])
                {
                    byte size = CheckBuildingStyle(i, j);
                    Transform tf = null;
                    switch (size)
                    {
                        case 0:
                            tf = Plane3_DeQueue();
                            Plane3_UsedList.Add(tf);
                            break;
                        case 1:
                            tf = Plane2_DeQueue();
                            Plane2_UsedList.Add(tf);
                            tf.localEulerAngles = new Vector3(-90, 0, 0);
                            break;
                        case 2:
                            tf = Plane2_DeQueue();
                            Plane2_UsedList.Add(tf);
                            tf.localEulerAngles = new Vector3(-90, 0, -90);
                            break;
                        case 4:
                            tf = Plane2_DeQueue();
                            Plane2_UsedList.Add(tf);
                            tf.localEulerAngles = new Vector3(-90, 0, 180);
                            break;
                        case 8:
                            tf = Plane2_DeQueue();
                            Plane2_UsedList.Add(tf);
                            tf.localEulerAngles = new Vector3(-90, 0, 90);
                            break;
                        case 9:
                            tf = Plane1_DeQueue();
                            Plane1_UsedList.Add(tf);
                            tf.localEulerAngles = new Vector3(-90, 0, 0);
                            break;
                        case 3:
                            tf = Plane1_DeQueue();
                            Plane1_UsedList.Add(tf);
                            tf.localEulerAngles = new Vector3(-90, 0, -90);
                            break;
                        case 6:
                            tf = Plane1_DeQueue();
                            Plane1_UsedList.Add(tf);
                            tf.localEulerAngles = new Vector3(-90, 0, 180);
                            break;
                        case 12:
                            tf = Plane1_DeQueue();
                            Plane1_UsedList.Add(tf);
                            tf.localEulerAngles = new Vector3(-90, 0, 90);
                            break;
                        default://其它
                            Debug.LogError("Posi:" + i + "," + j + "  Size:" + size + " is not exit!");
                            continue;
                    }
                    MAP_CORRD mc = new MAP_CORRD();
                    mc.x = i;
                    mc.y = j;
                    tf.position = HelperTool.Map200CorrdToWorldPosi(mc);
                }
            }
        }
        // Setting this starts the fade on the next frame, so the line disappears after about a
        // second.
        BuildingLineClear = true;
    }
    //清空Line
    void RemoveBuildingLot()
    {
        // Hands every used tile back to its queue at the local origin; the shared color is left as
        // it is and reset by the next PromotBuildingLine.
        foreach (Transform tf in Plane1_UsedList)
        {
            Plane1_Queue.Enqueue(tf);
            tf.localPosition = Vector3.zero;
        }
        foreach (Transform tf in Plane2_UsedList)
        {
            Plane2_Queue.Enqueue(tf);
            tf.localPosition = Vector3.zero;
        }
        foreach (Transform tf in Plane3_UsedList)
        {
            Plane3_Queue.Enqueue(tf);
            tf.localPosition = Vector3.zero;
        }
        Plane1_UsedList.Clear();
        Plane2_UsedList.Clear();
        Plane3_UsedList.Clear();        
    }
    //检测建筑线路类型
    byte CheckBuildingStyle(int i, int j)
    {
        // Bit 1 is j-1, 2 is i+1, 4 is j+1, 8 is i-1; each bit is set at most once, so ^= acts
        // like |=. Called only for cells 75 to 124, so the neighbours stay inside the 200 grid.
        byte b = 0;
        if (SC_Map[i, j - 1]) { b ^= 1; }
        if (SC_Map[i + 1, j]) { b ^= 2; }
        if (SC_Map[i, j + 1]) { b ^= 4; }
        if (SC_Map[i - 1, j]) { b ^= 8; }
        return b;
    }
    //获取新的Line
    Transform Plane1_DeQueue()
    {
        // An empty queue means all tiles of this kind are in the used list, so the clone takes its
        // parent from the first used tile.
        if (Plane1_Queue.Count <= 0)
        {
            Transform tf = (Transform)Instantiate(Plane1_Resource);
            tf.parent = Plane1_UsedList[0].parent;
            return tf;
        }
        return Plane1_Queue.Dequeue();
    }
    Transform Plane2_DeQueue()
    {
        if (Plane2_Queue.Count <= 0)
        {
            Transform tf = (Transform)Instantiate(Plane2_Resource);
            tf.parent = Plane2_UsedList[0].parent;
            return tf;
        }
        return Plane2_Queue.Dequeue();
    }
    Transform Plane3_DeQueue()
    {
        if (Plane3_Queue.Count <= 0)
        {
            Transform tf = (Transform)Instantiate(Plane3_Resource);
            tf.parent = Plane3_UsedList[0].parent;
            return tf;
        }
        return Plane3_Queue.Dequeue();
    }


	//新建筑============================
    private int auto_direct = -1;
    private string m_CurrEditorMapName = "newmap";
	/// <summary>
	/// The object is named Build_ plus the config id and the next unique id, and placed where a ray
	/// through the screen centre hits layer mask 512 within 200 units, or at the local origin. The
	/// old selection is closed before mCurBuilding is replaced. The unique id is not reserved here;
	/// OKNewBuilding raises the counter only when placement succeeds.
	/// </summary>
	public void NewBuilding(int id)
	{
		//在表格里获取建筑信息=======================
		BuildingConfig.BuildingInfo bi = BuildingConfig.GetBuildingInfo(id);

        GameObject go = HelperTool.NewGameObject("GameObject/building/" + bi.Model);
		Transform tf = go.transform;
		go.name = "Build_" + bi.ID + "_" + (mGameData.UsedMaxBuildID + 1);		
		tf.parent = BuildingContainer;
	    RaycastHit hitResult;
        // Shifting by one halves the screen size, so the ray passes through the screen centre.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Screen.width >> 1, Screen.height >> 1, 0)), out hitResult, 200, 512))
	    {
			tf.localPosition = hitResult.point;
		}
		else
		{
            tf.localPosition = Vector3.zero;
		}

        GameObject model = HelperTool.NewGameObject("GameObject/building/" + bi.Model + "_0");
        model.name = "model";
        model.transform.parent = tf;
        model.transform.localPosition = Vector3.zero;

        StartEndShowCBOperate(true, tf);
        //关闭原建筑操作面板
        if (BuildingState == BUILDING_STATE.BuildingSelected_State)
        {
            mCurBuilding.BuildingControl.CancelCurSelectForOldBuilding();
        }
        else if (BuildingState == BUILDING_STATE.BuildingDesgin_State)
        {
            mCurBuilding.BuildingControl.CancelCurSelectForNewBuilding();
        }
		//在当前状态的会话里刷新属性============================
		mCurBuilding = new BuildingInfo();
		mCurBuilding.Building_Unique = mGameData.UsedMaxBuildID + 1;
		mCurBuilding.Building_ID = id;
		mCurBuilding.BuildingName = go.name;
		mCurBuilding.BuildingTF = tf;
		mCurBuilding.BuildingControl = go.GetComponent<BuildingBase>();
		mCurBuilding.Info = bi;
		
		//---------------------------------
        ChangeBuildingState(BUILDING_STATE.BuildingDesgin_State);
        auto_direct = -1;
	}
	
	/// <summary>
	/// Places the piece from a 200-grid coordinate: x = mc.x / 2 - 100, so 210 becomes 5. The
	/// camera offset is taken while mCurBuilding is still the previous piece, which is why it comes
	/// before the replacement.
	/// </summary>
	public void NewBuildingAuto(int id,MAP_CORRD mc)
	{
		//在表格里获取建筑信息=======================
		BuildingConfig.BuildingInfo bi = BuildingConfig.GetBuildingInfo(id);

        GameObject go = HelperTool.NewGameObject("GameObject/building/" + bi.Model);
		Transform tf = go.transform;
		go.name = "Build_" + bi.ID + "_" + (mGameData.UsedMaxBuildID + 1);		
		tf.parent = BuildingContainer;
        tf.localPosition = new Vector3(mc.x / 2f - 100, 0, mc.y / 2f - 100);

        GameObject model = HelperTool.NewGameObject("GameObject/building/" + bi.Model + "_0");
        model.name = "model";
        model.transform.parent = tf;
        model.transform.localPosition = Vector3.zero;

        StartEndShowCBOperate(true, tf);
        //关闭原建筑操作面板
        if (BuildingState == BUILDING_STATE.BuildingSelected_State)
        {
            mCurBuilding.BuildingControl.CancelCurSelectForOldBuilding();
        }
        else if (BuildingState == BUILDING_STATE.BuildingDesgin_State)
        {
            mCurBuilding.BuildingControl.CancelCurSelectForNewBuilding();
        }
        //镜头跟随
        CameraControl.instance.FollowBuildCreat(tf.position - mCurBuilding.BuildingTF.position);
		//在当前状态的会话里刷新属性============================
		mCurBuilding = new BuildingInfo();
		mCurBuilding.Building_Unique = mGameData.UsedMaxBuildID + 1;
		mCurBuilding.Building_ID = id;
		mCurBuilding.BuildingName = go.name;
		mCurBuilding.BuildingTF = tf;
		mCurBuilding.BuildingControl = go.GetComponent<BuildingBase>();
		mCurBuilding.Info = bi;
		
		//---------------------------------
        ChangeBuildingState(BUILDING_STATE.BuildingDesgin_State);
	}
	
	/// <summary>
	/// When the controller accepts the spot, a builder is used, the item added and the id counter
	/// raised. A wall or mine below its limit at the current house level starts the next piece at
	/// once and returns true in design state. Otherwise the state returns to normal and, for walls
	/// and mines, higher house levels are tried upward until one allows more pieces, showing prompt
	/// 150207 with that level when none is owned and 150002 otherwise; the loop ends past MaxLevel.
	/// </summary>
	public bool OKNewBuilding()
	{
		bool issuccess = mCurBuilding.BuildingControl.OverCurSelectNewOperate();	
		if(issuccess)
		{
            mSceneMain.ConsumeOneBuildier();
			mSceneMain.AddBuildItem(mCurBuilding.Building_ID);
            mSceneMain.AddUsedMaxBuildID();


            //自动放置处理
            if (mCurBuilding.Info.BuildingClass == BUILDING_TYPE.Wall
                || mCurBuilding.Info.BuildingClass == BUILDING_TYPE.Mine
                )
            {
                if (mGameData.PlayerOwnBuildNum[mCurBuilding.Info.ID] < BuildingLimitConfig.GetLimitLevelInfo(mCurBuilding.Info.ID, mGameData.GetHouseBuildInfo().Level).Count)
                {                    
                    NewBuildingAuto(mCurBuilding.Info.ID, GetAutoPosi(mCurBuilding));
                    return true;
                }
            }
            ChangeBuildingState(BUILDING_STATE.Normal_State);
            
            if (mCurBuilding.Info.BuildingClass == BUILDING_TYPE.Wall
                || mCurBuilding.Info.BuildingClass == BUILDING_TYPE.Mine
                )
            {
                // The search starts one house level above the current one.
                byte lv = (byte)(mGameData.GetHouseBuildInfo().Level + 1);
                while(true)
                {
                    if (lv > BuildingConfig.GetHouseBuildInfo().MaxLevel)
                    {
                        Debug.Log("已到上限");
                        break;
                    }
                    
                    if (mGameData.PlayerOwnBuildNum[mCurBuilding.Info.ID] < BuildingLimitConfig.GetLimitLevelInfo(mCurBuilding.Info.ID, lv).Count)
                    {                       
                        List<int> ieps = new List<int>();
                        ieps.Add((int)lv);
                        if (GameData.instance.PlayerOwnBuildNum[mCurBuilding.Info.ID] <= 0)
                        {
                            mUIMain.PopPromptMessage(150207, ieps);
                        }
                        else
                        {
                            mUIMain.PopPromptMessage(150002, ieps);
                        }
                        break;
                    }
                    lv++;
                }
            }
            StartEndShowCBOperate(false, null);
        }
        return issuccess;
	}

    /// <summary>
    /// Works in the 200 grid, halved for BC_Map and shifted by 75 for BI_Map. While auto_direct is
    /// -1 it looks for a neighbour with the same config id in the order y+1, x-1, y-1, x+1 and
    /// steps 2 away from it, so a match at y+1 gives y-2 and fixes direction 0. With no match it
    /// steps x-2 and fixes nothing. Later calls repeat the fixed step.
    /// </summary>
    MAP_CORRD GetAutoPosi(BuildingInfo bi)
    {
        int id = bi.Info.ID;
        MAP_CORRD mc = bi.BuildingControl.GetBuildCurPosi();
        MAP_CORRD outmc = new MAP_CORRD();
        outmc.x = mc.x;
        outmc.y = mc.y;
        if (auto_direct < 0)//获取初次查询路径
        {
            MAP_CORRD linecorrd = new MAP_CORRD();
            MAP_CORRD corrd = new MAP_CORRD();
            corrd.x = outmc.x >> 1;
            corrd.y = outmc.y >> 1;
            linecorrd.x = corrd.x - 75;
            linecorrd.y = corrd.y - 75;
            if (linecorrd.y + 1 < 50 && BC_Map[corrd.x, corrd.y + 1] && BI_Map[linecorrd.x, linecorrd.y + 1].Info.ID == id)// up
            {
                auto_direct = 0;
                outmc.y -= 2;
                return outmc;
            }
            if (linecorrd.x - 1 >= 0 && BC_Map[corrd.x - 1, corrd.y] && BI_Map[linecorrd.x - 1, linecorrd.y].Info.ID == id)// right
            {
                auto_direct = 1;
                outmc.x += 2;
                return outmc;
            }
            if (linecorrd.y - 1 >= 0 && BC_Map[corrd.x, corrd.y - 1] && BI_Map[linecorrd.x, linecorrd.y - 1].Info.ID == id)// down
            {
                auto_direct = 2;
                outmc.y += 2;
                return outmc;
            }
            if (linecorrd.x + 1 < 50 && BC_Map[corrd.x + 1, corrd.y] && BI_Map[linecorrd.x + 1, linecorrd.y].Info.ID == id)// left
            {
                auto_direct = 3;
                outmc.x -= 2;
                return outmc;
            }
            outmc.x -= 2;
            return outmc;
        }
        switch (auto_direct)
        {
            case 0:
                outmc.y -= 2;
                break;
            case 1:
                outmc.x += 2;
                break;
            case 2:
                outmc.y += 2;
                break;
            case 3:
                outmc.x -= 2;
                break;
        }
        return outmc;
    }

	public void CancelNewBuilding()
	{
		mCurBuilding.BuildingControl.CancelCurSelectNewOperate();
        StartEndShowCBOperate(false, null);
        SetFirstCamera(false);
        ChangeBuildingState(BuildingManager.BUILDING_STATE.Normal_State);
	}

    /// <summary>
    /// Compares the gold cost, or when there is none the crystal cost, with the storage cap: gold
    /// 5000 against Max_Gold 3000 shows prompt 150006 and returns false. Items with neither cost
    /// pass.
    /// </summary>
    public bool ConstructBuildCapcityEnough(int buildid)
    {
        BuildingConfig.BuildingInfo bi = BuildingConfig.GetBuildingInfo(buildid);
        bool isenough = true;
        if (bi.Gold > 0)
        {
            isenough = bi.Gold <= GameData.instance.Max_Gold;
        }
        else if (bi.Crystal > 0)
        {
            isenough = bi.Crystal <= GameData.instance.Max_Crystal;
        }
         
        if (!isenough)
        {
            mUIMain.PopPromptMessage(150006);
        }
        return isenough;
    }
	//进入场景时建造建筑==================================
	public void SceneBuildingInitForPlayer()
	{
		// Binds the player's own dictionaries before spawning.
		PlayerBuildInfoDict = mGameData.PlayerBuildInfoDict;
		PlayerDebrisInfoDict = mGameData.PlayerDebrisInfoDict;
		SceneBuildingInit();
	}
	
	/// <summary>
	/// Started by name so SceneRestore can stop it. Editor mode skips it; otherwise yielding a
	/// plain value waits one frame before the storage models and NPCs are refreshed.
	/// </summary>
	private IEnumerator WaitBuildInit()
	{
        if (mGameData.isEditor)
            yield break;
        yield return 3;
		PlayerGoldSourceStorageChange();
		PlayerCrystalSourceStorageChange();
		PlayerPeopleSourceStorageChange();
        PlayerMarrowSourceStorageChange();
        mNpcManager.RandomGenerateNpc();
	}

    /// <summary>
    /// Asks the first building with config id 13 found in the dictionary; with none, these four
    /// queries give false or 0.
    /// </summary>
    public bool SoilderForUpgrade(int id)
    {
        var etor = BuildingInfoDict.GetEnumerator();
        while (etor.MoveNext())
        {
            BuildingInfo bi = etor.Current.Value;
            if (bi.Building_ID == 13)
            {
                return bi.BuildingControl.SoilderForUpgrade(id);                
            }
        }
        return false;
    }

    public bool MagicForUpgrade(int id)
    {
        var etor = BuildingInfoDict.GetEnumerator();
        while (etor.MoveNext())
        {
            BuildingInfo bi = etor.Current.Value;
            if (bi.Building_ID == 13)
            {
                return bi.BuildingControl.MagicForUpgrade(id);
            }
        }
        return false;
    }

    public byte isSoilderForUpgrade(int id)
    {
        var etor = BuildingInfoDict.GetEnumerator();
        while (etor.MoveNext())
        {
            BuildingInfo bi = etor.Current.Value;
            if (bi.Building_ID == 13)
            {
                return bi.BuildingControl.isSoilderForUpgrade(id);
            }
        }
        return 0;
    }

    public byte isMagicForUpgrade(int id)
    {
        var etor = BuildingInfoDict.GetEnumerator();
        while (etor.MoveNext())
        {
            BuildingInfo bi = etor.Current.Value;
            if (bi.Building_ID == 13)
            {
                return bi.BuildingControl.isMagicForUpgrade(id);
            }
        }
        return 0;
    }

    /// <summary>
    /// Each record gets a root prefab named Build_ plus config id and unique id, parked at -10000
    /// on each axis, with a model from the level row when the level is above 0 or the base model
    /// plus _0 at level 0. Debris with a zero coordinate is left to GenerateDebris, which runs one
    /// frame later through DebrisStartInit.
    /// </summary>
    private void SceneBuildingInit()
    {
        var etor = PlayerBuildInfoDict.GetEnumerator();
        while (etor.MoveNext())
        {
            CntUserBuildInfo buildinfo = etor.Current.Value;
            BuildingConfig.BuildingInfo bi = BuildingConfig.GetBuildingInfo(buildinfo.BuildItemID);
            GameObject go = HelperTool.NewGameObject("GameObject/building/" + bi.Model);
            string name = "Build_" + buildinfo.BuildItemID + "_" + buildinfo.BuildID;
            go.name = name;
            go.transform.parent = BuildingContainer;
            go.transform.localPosition = new Vector3(-10000, -10000, -10000);
            
            string modelName;
            if (buildinfo.Level > 0)
            {
                modelName = BuildingLevelConfig.Build_GetDictInfo(buildinfo.BuildItemID, buildinfo.Level).Model;
            }
            else
            {
                modelName = BuildingConfig.GetBuildingInfo(buildinfo.BuildItemID).Model + "_0";
            }
            GameObject model = HelperTool.NewGameObject("GameObject/building/" + modelName);
            model.name = "model";
            model.transform.parent = go.transform;
            model.transform.localPosition = Vector3.zero;
            

            AddBuildingInDict(buildinfo.BuildItemID, buildinfo.BuildID, name, go.GetComponent<BuildingBase>(), go.transform);
		}
		
		var etor2 = PlayerDebrisInfoDict.GetEnumerator();
		while(etor2.MoveNext())
		{
			CntUserDebrisInfo CntUserDebrisInfo = etor2.Current.Value;
			BuildingConfig.BuildingInfo bi = BuildingConfig.GetBuildingInfo(CntUserDebrisInfo.DebrisItemID);
			// Debris with a zero coordinate has no position yet.
			if(CntUserDebrisInfo.PosX == 0 || CntUserDebrisInfo.PosY == 0)
			{
				continue;
			}
			GameObject go = HelperTool.NewGameObject("GameObject/mapobject/debris");
			string name = "Build_" + CntUserDebrisInfo.DebrisItemID + "_" + CntUserDebrisInfo.DebrisID;
			go.name = name;
			go.transform.parent = BuildingContainer;	
			go.transform.localPosition = new Vector3(-10000, -10000, -10000);
			string modelName = bi.Model;
            GameObject model = HelperTool.NewGameObject("GameObject/mapobject/" + modelName);
			model.name="model";
			model.transform.parent = go.transform;
            model.transform.localPosition = Vector3.zero;

            AddBuildingInDict(CntUserDebrisInfo.DebrisItemID, CntUserDebrisInfo.DebrisID, name, go.GetComponent<BuildingBase>(), go.transform);
		}				
        DebrisStartInit();
        StartCoroutine("WaitBuildInit");
    }
	
	//废墟生成方法
	private void DebrisStartInit()
	{
		StartCoroutine(WaiteToDebrisStartInit());
	}
	
	private IEnumerator WaiteToDebrisStartInit()
	{
		yield return 5;
		GenerateDebris();
	}

    #region 编辑器模式 和 制作地图
    public string CurrEditorMapName
    {
        get { return m_CurrEditorMapName; }
        set { m_CurrEditorMapName = value; }
    }

    /// <summary>
    /// Maps a 200-grid coordinate to world space: 210 gives (210 - 200) / 2 = 5, the same as
    /// NewBuildingAuto's x / 2 - 100.
    /// </summary>
    private Vector3 GetWorldPosi(MAP_CORRD corrd)
    {
        Vector3 posi = Vector3.zero;
        posi.x = (corrd.x - 200) / 2f;
        posi.z = (corrd.y - 200) / 2f;
        return posi;
    }

    /// <summary>
    /// Highest unique id among spawned objects, or 0 when the scene is empty.
    /// </summary>
    private int GetBuildMaxID()
    {
        int max = 0;
        var etor = BuildingInfoDict.GetEnumerator();
        while (etor.MoveNext())
        {
            if (etor.Current.Value.Building_Unique >= max)
            {
                max = etor.Current.Value.Building_Unique;
            }
        }
        return max;
    }

    /// <summary>
    /// Editor placement: the id counter becomes one above the highest spawned id. A screen-centre
    /// hit is snapped with the config footprint; a miss puts the building at the world origin with
    /// map coordinate 0,0. The record goes into whichever dictionary PlayerBuildInfoDict points at
    /// now.
    /// </summary>
    public void CreateBuilding(int id, int level)
    {
        mGameData.UsedMaxBuildID = GetBuildMaxID();
        mGameData.UsedMaxBuildID++;

        BuildingConfig.BuildingInfo bi = BuildingConfig.GetBuildingInfo(id);
        Vector3 posi;
        MAP_CORRD mapPosi = new MAP_CORRD();
        RaycastHit hitResult;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Screen.width >> 1, Screen.height >> 1, 0)), out hitResult, 200, 512))
        {
            mapPosi = GetBuildingMapCorrd(hitResult.point, bi.Scale.x, bi.Scale.y);
            posi = GetWorldPosi(mapPosi);
        }
        else
        {
            posi = Vector3.zero;
        }

        CntUserBuildInfo udi = new CntUserBuildInfo();

        udi.BuildID = mGameData.UsedMaxBuildID;
        udi.BuildItemID = id;
        udi.State = 1;
        udi.Level = (byte)level; 
        udi.PosX = mapPosi.x;
        udi.PosY = mapPosi.y;
         

        PlayerBuildInfoDict.Add(udi.BuildID, udi);

        GameObject go = HelperTool.NewGameObject("GameObject/building/" + bi.Model);
        string name = "Build_" + udi.BuildItemID + "_" + udi.BuildID;
        go.name = name;
        go.transform.parent = BuildingContainer;
        go.transform.localPosition = posi;

        string modelName;
        if (udi.Level > 0)
        {
            modelName = BuildingLevelConfig.Build_GetDictInfo(udi.BuildItemID, udi.Level).Model;
        }
        else
        {
            modelName = bi.Model + "_0";
        }
        GameObject model = HelperTool.NewGameObject("GameObject/building/" + modelName);
        model.name = "model";
        model.transform.parent = go.transform;
        model.transform.localPosition = Vector3.zero;
         
        AddBuildingInDict(udi.BuildItemID, udi.BuildID, name, go.GetComponent<BuildingBase>(), go.transform);
    }

    /// <summary>
    /// Debris shares the building id counter and uses the debris prefab with a mapobject model.
    /// </summary>
    public void CreateDebris(int id)
    {
        mGameData.UsedMaxBuildID = GetBuildMaxID();
        mGameData.UsedMaxBuildID++;

        BuildingConfig.BuildingInfo bi = BuildingConfig.GetBuildingInfo(id);
        Vector3 posi;
        MAP_CORRD mapPosi = new MAP_CORRD();
        RaycastHit hitResult;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Screen.width >> 1, Screen.height >> 1, 0)), out hitResult, 200, 512))
        {
            mapPosi = GetBuildingMapCorrd(hitResult.point, bi.Scale.x, bi.Scale.y);
            posi = GetWorldPosi(mapPosi);
        }
        else
        {
            posi = Vector3.zero;
        }

        CntUserDebrisInfo udi = new CntUserDebrisInfo();
		udi.DebrisID = GameData.instance.UsedMaxBuildID;
		udi.DebrisItemID = id;
        udi.State = 1;
        udi.PosX = (short)mapPosi.x;
        udi.PosY = (short)mapPosi.y;

        PlayerDebrisInfoDict.Add(udi.DebrisID, udi);

        GameObject go = HelperTool.NewGameObject("GameObject/mapobject/debris");
        string name = "Build_" + udi.DebrisItemID + "_" + udi.DebrisID;
        go.name = name;
        Debug.Log(name);
        go.transform.parent = BuildingContainer;
        go.transform.localPosition = posi;

        string modelName = bi.Model;
        GameObject model = HelperTool.NewGameObject("GameObject/mapobject/" + modelName);
        model.name = "model";
        model.transform.parent = go.transform;
        model.transform.localPosition = Vector3.zero;
         
        AddBuildingInDict(udi.DebrisItemID, udi.DebrisID, name, go.GetComponent<BuildingBase>(),go.transform);
    }
    
    private string mStrID = "1";
    private string mStrLevel = "1";

    /// <summary>
    /// Editor panel only. Ids above 10000 create debris, the rest create buildings at the typed
    /// level; text that is not a number makes int.Parse throw.
    /// </summary>
    void OnGUI()
    {
        if (mGameData.isEditor)
        {
            if (GUI.Button(new Rect(10, 100, 80, 40), "Create"))
            {
                int inputID = int.Parse(mStrID);
                if (inputID > 10000)
                {
                    CreateDebris(inputID);
                }
                else
                {
                    CreateBuilding(inputID, int.Parse(mStrLevel));
                }
            }

            if (GUI.Button(new Rect(10, 160, 80, 40), "Delete"))
            {
                if (mCurBuilding != null)
                {
                    mCurBuilding.BuildingControl.DestroyBuildingForEditor();
                    ChangeBuildingState(BUILDING_STATE.Normal_State);
                }
            }

            if (GUI.Button(new Rect(10, 220, 80, 40), "Save"))
            {
                SaveMapData(m_CurrEditorMapName);
            }
            mStrID = GUI.TextField(new Rect(60, 20, 50, 20), mStrID, 100);
            mStrLevel = GUI.TextField(new Rect(60, 50, 50, 20), mStrLevel, 100);
            GUI.Label(new Rect(10, 20, 50, 20), "ID");
            GUI.Label(new Rect(10, 50, 50, 20), "Level");
        }
    }
    /// <summary>
    /// Middle click in editor mode: id 0 moves the wild monster point, other ids spawn a defender
    /// at the clicked spot. If the ray misses, hitInfo stays default and its point is the origin.
    /// </summary>
    private void EditorUpdate()
    {
        if (!mGameData.isEditor) return;
        if (Input.GetMouseButtonDown(2))//编辑器模式创建士兵
        {
            int inputID = int.Parse(mStrID);
            byte inputLevel = byte.Parse(mStrLevel);
            RaycastHit hitInfo;
            Physics.Raycast(Camera.mainCamera.ScreenPointToRay(Input.mousePosition), out hitInfo, 200, 512);

            if (inputID == 0)
            {
                ArmyManager.instance.SetWildMonsterPoint(hitInfo.point);
            }
            else
            {
                ArmyManager.instance.CreateSoldier(hitInfo.point, inputID, inputLevel, BattleBhv.ECamps.Defender);
            }
        }
    }

    //保存地图数据
    public void SaveMapData(string filename)
    {
        // Layout: build count, then per build id, item id, x, y as ints and level as a byte;
        // debris count, then id and item id as ints and x, y as shorts; soldier count, then id,
        // level byte, x and z floats; last the wild point's x, y, z. The file under the data
        // path's Resources/MapData is created or overwritten.
        string path = Application.dataPath + "/Resources/MapData/" + filename + ".bytes";//bytes

        Dictionary<int, CntUserBuildInfo> dic = PlayerBuildInfoDict;
        var etor = dic.GetEnumerator();
        VirtualWorld.InStream outStream = new VirtualWorld.InStream();

        //建筑
        outStream.WriteInt(dic.Count);
        while (etor.MoveNext())
        {
            CntUserBuildInfo udi = etor.Current.Value;
            outStream.WriteInt(udi.BuildID);
            outStream.WriteInt(udi.BuildItemID);
            outStream.WriteInt(udi.PosX);
            outStream.WriteInt(udi.PosY);
            outStream.WriteByte(udi.Level);
        }

        var etor_d = PlayerDebrisInfoDict.GetEnumerator();
        Dictionary<int, CntUserDebrisInfo> dic_d = PlayerDebrisInfoDict;
        outStream.WriteInt(dic_d.Count);
        while (etor_d.MoveNext())
        {
            CntUserDebrisInfo udi = etor_d.Current.Value;
            outStream.WriteInt(udi.DebrisID);
            outStream.WriteInt(udi.DebrisItemID);
            outStream.WriteShort(udi.PosX);
            outStream.WriteShort(udi.PosY);
        }
        //士兵
        List<BattleBhv> last_Soldier = ArmyManager.instance.DefenderBhvs;
        last_Soldier.RemoveAll(delegate(BattleBhv bhv) { return null == bhv; }); //有些怪物已经消失了，但是因为被列表的其他元素引用所以不能销毁，但是现在要保存的话可以直接扔掉
        outStream.WriteInt(last_Soldier.Count);
        foreach (BattleBhv bhv in last_Soldier)
        {
            outStream.WriteInt(bhv.DescInfo.ID);
            outStream.WriteByte(bhv.BattleInfo.Lvl);
            outStream.WriteFloat(bhv.transform.position.x);
            outStream.WriteFloat(bhv.transform.position.z);
        }
        //野怪
        Vector3 wild_monsert_posi = ArmyManager.instance.WildMonsterPoint;
        outStream.WriteFloat(wild_monsert_posi.x);
        outStream.WriteFloat(wild_monsert_posi.y);
        outStream.WriteFloat(wild_monsert_posi.z);

        FileStream fs = new FileStream(path, FileMode.Create);
        fs.Write(outStream.GetByteStream(), 0, outStream.GetSize());
        fs.Flush();
        fs.Close();
        Debug.Log("Save ok");
    }

    //关卡地图数据
    public void LoadMapData(int TuituID, int PointID, ref Dictionary<int, CntUserBuildInfo> DictBuild, ref Dictionary<int, CntUserDebrisInfo> DictDebris)
    {
        // Resolves the stage to its map name; an unknown stage is only logged.
        StageInfo sinfo = MapConfig.GetStageInfo(TuituID, PointID);
        if (sinfo != null)
        {
            LoadMapData(sinfo.Name, ref DictBuild, ref DictDebris);           
        }
        else
        {
            Debug.Log("表格中没有此地图...");
        }
    }

    //读取地图数据
    public void LoadMapData(string filename, ref Dictionary<int, CntUserBuildInfo> DictBuild, ref Dictionary<int, CntUserDebrisInfo> DictDebris)
    {
        // Both ref dictionaries are replaced with new ones and the army is cleared before reading.
        // Sections follow the SaveMapData order, and each one after the buildings has its own try,
        // so an exception there is logged and the next section is still tried. Editor mode reads
        // the file from disk and sets UsedMaxBuildID to the largest id read; otherwise the
        // TextAsset is read, only debris ids raise the counter, and no wild point is read.
        ArmyManager.instance.Clear();

        DictBuild = new Dictionary<int, CntUserBuildInfo>(); //敌人数据
        DictDebris = new Dictionary<int, CntUserDebrisInfo>(); //敌人数据
        if (GameData.instance.isEditor)
        {
            string path = Application.dataPath + "/Resources/MapData/" + filename + ".bytes";//bytes
            FileStream fs = new FileStream(path, FileMode.Open);
            byte[] btmp = new byte[fs.Length];            
            // Reset so the loops below leave it at the largest id in the file.
            GameData.instance.UsedMaxBuildID = 0;
            fs.Read(btmp, 0, (int)fs.Length);
            VirtualWorld.OutStream instream = new VirtualWorld.OutStream(btmp);
            int num_build = instream.ReadInt();
            CntUserBuildInfo udi;

            for (int i = 0; i < num_build; i++)
            {
                udi = new CntUserBuildInfo();
                udi.BuildID = instream.ReadInt();
                udi.BuildItemID = instream.ReadInt();
                udi.PosX = instream.ReadInt();
                udi.PosY = instream.ReadInt();
                udi.Level = instream.ReadByte();
                udi.State = 1; //test
                if (mGameData.UsedMaxBuildID <= udi.BuildID)
                {
                    mGameData.UsedMaxBuildID = udi.BuildID;
                }
                udi.RescStoreNum = 50; //test自动填满
                DictBuild.Add(udi.BuildID, udi);
            }

            int num_debris=0;
			CntUserDebrisInfo debrisinfo;
            try
            {
                num_debris = instream.ReadInt();
                for (int i = 0; i < num_debris; i++)
                {
                    debrisinfo = new CntUserDebrisInfo();
                    debrisinfo.DebrisID = instream.ReadInt();
                    debrisinfo.DebrisItemID = instream.ReadInt();
                    debrisinfo.PosX = instream.ReadShort();
                    debrisinfo.PosY = instream.ReadShort();
                    debrisinfo.State = 1; //test
                    if (mGameData.UsedMaxBuildID <= debrisinfo.DebrisID)
                    {
                        mGameData.UsedMaxBuildID = debrisinfo.DebrisID;
                    }
                    DictDebris.Add(debrisinfo.DebrisID, debrisinfo);
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.ToString());             
            }
            try
            {
                int num_sdr = instream.ReadInt();
                for (int i = 0; i < num_sdr; i++)
                {
                    int inputID = instream.ReadInt();
                    byte inputLevel = instream.ReadByte();
                    float posx = instream.ReadFloat();
                    float posz = instream.ReadFloat();
                    ArmyManager.instance.CreateSoldier(new Vector3(posx, 0, posz), inputID, inputLevel, BattleBhv.ECamps.Defender);
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.ToString());
            }
            try
            {
                Vector3 wild_monsert_posi;
                wild_monsert_posi.x = instream.ReadFloat();
                wild_monsert_posi.y = instream.ReadFloat();
                wild_monsert_posi.z = instream.ReadFloat();
                ArmyManager.instance.SetWildMonsterPoint(wild_monsert_posi);
            }
            catch (Exception e)
            {
                Debug.Log(e.ToString());
            }
            fs.Flush();
            fs.Close();
        }
		else
		{
			string mapname = "MapData/"+filename;
			TextAsset binAsset = (TextAsset)Resources.Load(mapname);  
            VirtualWorld.OutStream instream = new VirtualWorld.OutStream(binAsset.bytes);
            int num_build = instream.ReadInt();
            CntUserBuildInfo udi;

            for (int i = 0; i < num_build; i++)
            {
                udi = new CntUserBuildInfo();
                udi.BuildID = instream.ReadInt();
                udi.BuildItemID = instream.ReadInt();
                udi.PosX = instream.ReadInt();
                udi.PosY = instream.ReadInt();
                udi.Level = instream.ReadByte();
                udi.State = 1; //test
                udi.RescStoreNum = 50; //test自动填满
                DictBuild.Add(udi.BuildID, udi);
            }

            int num_debris;
			CntUserDebrisInfo debrisinfo;
            try
            {
                num_debris = instream.ReadInt();
                for (int i = 0; i < num_debris; i++)
                {
                    debrisinfo = new CntUserDebrisInfo();
                    debrisinfo.DebrisID = instream.ReadInt();
                    debrisinfo.DebrisItemID = instream.ReadInt();
                    debrisinfo.PosX = instream.ReadShort();
                    debrisinfo.PosY = instream.ReadShort();
                    debrisinfo.State = 1; //test
                    if (mGameData.UsedMaxBuildID <= debrisinfo.DebrisID)
                    {
                        mGameData.UsedMaxBuildID = debrisinfo.DebrisID;
                    }
                    DictDebris.Add(debrisinfo.DebrisID, debrisinfo);
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.ToString());
            }
            try
            {
                int num_sdr = instream.ReadInt();
                for (int i = 0; i < num_sdr; i++)
                {
                    int inputID = instream.ReadInt();
                    byte inputLevel = instream.ReadByte();
                    float posx = instream.ReadFloat();
                    float posz = instream.ReadFloat();
                    ArmyManager.instance.CreateSoldier(new Vector3(posx, 0, posz), inputID, inputLevel, BattleBhv.ECamps.Defender);
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.ToString());
            }

			// The asset is unloaded once its bytes have been read.
			Resources.UnloadAsset(binAsset);
		}
    }
    #endregion    
	
	//场景初始化与销毁================================================================
	public void SceneRestore()
	{
		// Unwinds the selection UI, resets every grid, destroys each spawned and relic building,
		// and clears the castle cache and NPCs. PlayerBuildInfoDict is left bound, so callers
		// rebind it before SceneBuildingInit.
		StopCoroutine("WaitBuildInit");
        switch (BuildingState)
        {
            case BUILDING_STATE.BuildingDesgin_State:
                UIMain.instance.CancelNewBuilding();
                break;
            case BUILDING_STATE.BuildingSelected_State:
            case BUILDING_STATE.BuildingMove_State:
                CancelCurBuildingSelectedToNormal();
                break;
            default:
                break;
        }

		//客户端层的处理----------------
		SFS_MAPInit();
		SM_MapInit();
		BC_MapInit();
		SU_MapInit();
		SC_MapInit();
        BI_MapInit();
		//销毁建筑
		var etorclose = BuildingInfoDict.GetEnumerator();
		while(etorclose.MoveNext())
        {
            BuildingBase tmp = etorclose.Current.Value.BuildingControl;
            tmp.BuildingDestroy();
		}
        BuildingInfoDict.Clear();

        if (WarRelicBuildList != null)
        {
            foreach (BuildingInfo tmp in WarRelicBuildList)
            {
                BuildingBase bb = tmp.BuildingControl;
                bb.BuildingDestroy();
            }
            WarRelicBuildList.Clear();
        }

        mCastle = null;

        mNpcManager.Clear();
	}
	
	//彻底重新调入=================
	public void GoToWarState()
	{
		// Each GoTo method restores the scene, points both dictionaries at another data set in
		// GameData, and spawns it again.
		SceneRestore();
		PlayerBuildInfoDict = mGameData.EnemyBuildInfoDict;
		PlayerDebrisInfoDict = mGameData.EnemyDebrisInfoDict;
		SceneBuildingInit();
	}

    public void GoToPassWarState()
    {
        SceneRestore();
        PlayerBuildInfoDict = mGameData.TuituBuildInfoDict;
        PlayerDebrisInfoDict = mGameData.TuituDebrisInfoDict;
        SceneBuildingInit();
    }

    public void GoToDefenseState()
    {
        SceneRestore();
        PlayerBuildInfoDict = mGameData.PlayerDefBuildInfoDict;
        PlayerDebrisInfoDict = mGameData.PlayerDefDebrisInfoDict;
        SceneBuildingInit();
    }

    public void GoToVisitUserState()
    {
        SceneRestore();
        PlayerBuildInfoDict = mGameData.VisitUserBuildInfoDict;
        PlayerDebrisInfoDict = mGameData.VisitUserDebrisInfoDict;
        SceneBuildingInit();
    }

	public void WarOverGoToMyCounty()
	{
        // Relics are destroyed here and the list emptied, so SceneRestore finds nothing left in
        // it.
        if (WarRelicBuildList != null)
        {
            foreach (BuildingInfo tmp in WarRelicBuildList)
            {
                BuildingBase bb = tmp.BuildingControl;
                bb.BuildingDestroy();
            }
            WarRelicBuildList.Clear();
        }
		SceneRestore();
		PlayerBuildInfoDict = mGameData.PlayerBuildInfoDict;
		PlayerDebrisInfoDict = mGameData.PlayerDebrisInfoDict;
		SceneBuildingInit();
	}
	
	//士兵=================================
	public void CreateSoilderReflash(int count, TimeSpan lefttime, int needtime, int totaltime, int unique)
	{
		// These refreshes reach the UI only when the building with this unique id is the selected
		// one.
		if(BuildingState == BuildingManager.BUILDING_STATE.BuildingSelected_State && mCurBuilding.Building_Unique == unique)
		{
			mUIMain.CreateSoilderReflash(count, lefttime, needtime, totaltime);
		}
	}
	
	public void FinishOneCurraheeSoilder(int needtime, int unique)
	{
		if(BuildingState == BuildingManager.BUILDING_STATE.BuildingSelected_State && mCurBuilding.Building_Unique == unique)
		{
			mUIMain.FinishOneCurraheeSoilder(needtime);
		}
	}
	
	public void CurraheeTrainInfoReflash(int count, int total, int armytype, int totaltime, int unique)
	{
		if(BuildingState == BuildingManager.BUILDING_STATE.BuildingSelected_State && mCurBuilding.Building_Unique == unique)
		{
			mUIMain.CurraheeTrainNumReflash(count, total);
			mUIMain.CurraheeChooseReflash(count, total, armytype);
			mUIMain.FinishTotalTimeCash(totaltime);
			mUIMain.CurraheeFinishUseCashReflash(count);
		}
	}
	
	public void FinishOneresearchSoilder(int id, int unique)
	{
		if(BuildingState == BuildingManager.BUILDING_STATE.BuildingSelected_State && mCurBuilding.Building_Unique == unique)
		{
			mUIMain.FinishOneResearchSoilder(id);
		}
	}

    public void ResearchSoilderReflash(int sec, int unique)
    {
        if (BuildingState == BuildingManager.BUILDING_STATE.BuildingSelected_State && mCurBuilding.Building_Unique == unique)
        {
            mUIMain.ResearchSoilderReflash(sec);
        }
    }
	//魔法================================
	public void CreateMagicReflash(int count, TimeSpan lefttime, int needtime, int totaltime, int unique)
	{
		if(BuildingState == BuildingManager.BUILDING_STATE.BuildingSelected_State && mCurBuilding.Building_Unique == unique)
		{
			mUIMain.CreateMagicReflash(count, lefttime, needtime, totaltime);
		}
    }

    public void FinishOneMagic(int needtime, int unique)
    {
        if (BuildingState == BuildingManager.BUILDING_STATE.BuildingSelected_State && mCurBuilding.Building_Unique == unique)
        {
            mUIMain.FinishOneMagic(needtime);
        }
    }
	
	public void PracticeInfoReflash(int count, int total, int armytype, int totaltime, int unique)
	{
		if(BuildingState == BuildingManager.BUILDING_STATE.BuildingSelected_State && mCurBuilding.Building_Unique == unique)
		{
			mUIMain.PracticeNumReflash(count, total);
			mUIMain.MagicChooseReflash(count, total, armytype);
			mUIMain.FinishMagicTotalTimeCash(totaltime);
			mUIMain.MagicFinishUseCashReflash(count);
            mUIMain.ReflashMagicStore();
		}
	}
	
	public void FinishOneresearchMagic(int id, int unique)
	{
		if(BuildingState == BuildingManager.BUILDING_STATE.BuildingSelected_State && mCurBuilding.Building_Unique == unique)
		{
			mUIMain.FinishOneResearchMagic(id);
		}
	}

    public void ResearchMagicReflash(int sec, int unique)
    {
        if (BuildingState == BuildingManager.BUILDING_STATE.BuildingSelected_State && mCurBuilding.Building_Unique == unique)
        {
            mUIMain.ResearchMagicReflash(sec);
        }
    }
    //=====================================
    public void ReflashPlayerAction(PlayerActionInfo pa, int unique)
    {
        if(BuildingState == BuildingManager.BUILDING_STATE.BuildingSelected_State && mCurBuilding.Building_Unique == unique)
        {
            mUIMain.ReflashPlayerAction(pa);
        }
    }
	
	public int GetResearchItemInfo()
	{
        return mCurBuilding.BuildingControl.PA_GetResearchItem();
    }

    /// <summary>
    /// Buildings destroyed in battle move here out of BuildingInfoDict, so searches and area damage
    /// no longer see them, while SceneRestore still destroys their objects.
    /// </summary>
    private List<BuildingInfo> WarRelicBuildList;
    public void BuildingRelic(int Unique)
    {
        BuildingInfo bi = BuildingInfoDict[Unique];
        WarRelicBuildList.Add(bi);
        BuildingInfoDict.Remove(Unique);
        ArmyManager.instance.OnBuildingDestroy(bi.BuildingControl);
        mSceneMain.BuildingDestroyCheckWarOver(Unique);
    }

    //检测是否有建筑冲突
    public bool CheckCurBuildingCorrdRight()
    {
        return mCurBuilding.BuildingControl.CheckBuildingCorrdRight();
    }
    
    public void StartEndShowCBOperate(bool isShow, Transform building)
    {
        mUIMain.StartEndShowCBOperate(isShow, building);
    }
    public void SetCBCurCorrdRight(bool CurCorrdRight)
    {
        mUIMain.SetCBCurCorrdRight(CurCorrdRight);
    }

    /// <summary>
    /// For a full build queue FinishRecentlyCompleteBuild is put in front of the caller's actions
    /// so it runs first, and the price comes from the seconds until the soonest finish. Research
    /// prices also come from remaining seconds.
    /// </summary>
    public void ShowUseCash(USECASH_TYPE type, int data1, DateTime time1, List<TNRB_DELEGATE> UseCashToDoList, TNRN_DELEGATE UseCashNotToDo = null)
    {
        switch (type)
        {
            case USECASH_TYPE.GoldNotEnough:
                UIMain.instance.ShowUCForGoldNotEnough(data1, SceneMain.EC_GOLD_NEED_CASH(data1), UseCashToDoList, UseCashNotToDo);
                break;
            case USECASH_TYPE.CrystalNotEnough:
                UIMain.instance.ShowUCForCrystalNotEnough(data1, SceneMain.EC_CRYSTAL_NEED_CASH(data1), UseCashToDoList, UseCashNotToDo);
                break;
            case USECASH_TYPE.SoilderResearchNotFinish:
                int rtime = SceneMain.EC_TIME_NEED_CASH((time1 - GameTimeManager.instance.Local_Time).TotalSeconds);
                UIMain.instance.ShowUCForSoilderResearchNotFinish(rtime, UseCashToDoList, UseCashNotToDo);
                break;
            case USECASH_TYPE.MagicResearchNotFinish:
                int rtime2 = SceneMain.EC_TIME_NEED_CASH((time1 - GameTimeManager.instance.Local_Time).TotalSeconds);
                UIMain.instance.ShowUCForMagicResearchNotFinish(rtime2, UseCashToDoList, UseCashNotToDo);
                break;
            case USECASH_TYPE.BuildQueueNotEnough:
                UseCashToDoList.Insert(0, new TNRB_DELEGATE(FinishRecentlyCompleteBuild));
                int btime = SceneMain.EC_TIME_NEED_CASH((GetRecentlyCompleteBuild() - GameTimeManager.instance.Local_Time).TotalSeconds);
                UIMain.instance.ShowUCForBuildQueueNotEnough(btime, UseCashToDoList, UseCashNotToDo);
                break;
            case USECASH_TYPE.BuildUCAcc:
                UIMain.instance.ShowUCForBuildAcc(data1, UseCashToDoList);
                break;
        }
    }
    /// <summary>
    /// Minimum over construction finish, upgrade finish and debris removal times of entries in
    /// progress; it starts from a far-future sentinel and returns that when nothing is in progress.
    /// </summary>
    private DateTime GetRecentlyCompleteBuild()
    {
        DateTime min = new DateTime(2099,1,1);
        DateTime bTime;
        var etor = PlayerBuildInfoDict.GetEnumerator();
        while (etor.MoveNext())
        {
            CntUserBuildInfo bi = etor.Current.Value;
            if (bi.State == (int)BUILD_STATE.Upgrading)
            {
                bTime = BuildingInfoDict[bi.BuildID].BuildingControl.CurConstructFinishTime;
                if (bTime < min)
                {
                    min = bTime;
                }
            }
            else if (bi.State == (int)BUILD_STATE.Update)
            {
                bTime = BuildingInfoDict[bi.BuildID].BuildingControl.CurUpgradeFinishTime;
                if (bTime < min)
                {
                    min = bTime;
                }
            }            
        }
        var etor2 = PlayerDebrisInfoDict.GetEnumerator();
        while (etor2.MoveNext())
        {
            CntUserDebrisInfo bi = etor2.Current.Value;
            if (bi.State == (int)BUILD_STATE.Upgrading)//取得废墟
            {
                bTime = BuildingInfoDict[bi.DebrisID].BuildingControl.CurDebrisRemoveFinishTime;
                if (bTime < min)
                {
                    min = bTime;
                }
            }
        }
        return min;
    }

    /// <summary>
    /// With a free builder nothing is sped up and true is returned. Otherwise the same minimum
    /// search picks the soonest entry's id, and that building's BuildingAccelerate result is
    /// returned.
    /// </summary>
    public bool FinishRecentlyCompleteBuild()
    {
        if (SceneMain.instance.ConsumeOneBuildierCheck() == false)
        {
            int id = 0;
            DateTime min = new DateTime(2099, 1, 1);
            DateTime bTime;
            var etor = PlayerBuildInfoDict.GetEnumerator();
            while (etor.MoveNext())
            {
                CntUserBuildInfo bi = etor.Current.Value;
                if (bi.State == (int)BUILD_STATE.Upgrading)
                {
                    bTime = BuildingInfoDict[bi.BuildID].BuildingControl.CurConstructFinishTime;
                    if (bTime < min)
                    {
                        min = bTime;
                        id = bi.BuildID;
                    }
                }
                else if (bi.State == (int)BUILD_STATE.Update)
                {
                    bTime = BuildingInfoDict[bi.BuildID].BuildingControl.CurUpgradeFinishTime;
                    if (bTime < min)
                    {
                        min = bTime;
                        id = bi.BuildID;
                    }
                }
            }
            var etor2 = PlayerDebrisInfoDict.GetEnumerator();
            while (etor2.MoveNext())
            {
                CntUserDebrisInfo bi = etor2.Current.Value;
                if (bi.State == (int)BUILD_STATE.Upgrading)//取得废墟
                {
                    bTime = BuildingInfoDict[bi.DebrisID].BuildingControl.CurDebrisRemoveFinishTime;
                    if (bTime < min)
                    {
                        min = bTime;
                        id = bi.DebrisID;
                    }
                }
            }
            return BuildingInfoDict[id].BuildingControl.BuildingAccelerate();
        }
        return true;
    }
    
    public bool FinishCurCompleteBuild()
    {
        return mCurBuilding.BuildingControl.BuildingAccelerate();
    }

    /// <summary>
    /// Cached on the first lookup of config id 1 and cleared by SceneRestore; null is not cached,
    /// so a missing castle is searched for again next time.
    /// </summary>
    private BuildingInfo mCastle;
	public BuildingInfo GetCastle()
	{
		if (mCastle == null)
		{
            foreach (var info in BuildingInfoDict.Values)
            {
                if (info.Building_ID == 1)
                {
                    mCastle = info;
                    break;
                }
            }
		}

		return mCastle;
	}

    /// <summary>
    /// A copy, so callers may change the list without touching the dictionary.
    /// </summary>
    public List<BuildingInfo> GetAllBuildings()
    {
        List<BuildingInfo> all = new List<BuildingInfo>(BuildingInfoDict.Count);
        foreach (BuildingInfo info in BuildingInfoDict.Values)
        {
            all.Add(info);
        }

        return all;
    }

    //获取最低金币存放建筑
    public BuildingInfo GetLowestLevelGoldStorage()
    {
        // BuildingClass 0 with type 2; a tie keeps the first one enumerated and no match gives
        // null. The crystal version below uses type 3.
        int minLevel = int.MaxValue;
        BuildingInfo minInfo = null;
        foreach (BuildingInfo info in BuildingInfoDict.Values)
        {
            if ((int)info.Info.BuildingClass == 0
                && info.Info.BuildingType == 2)
            {
                if (info.BuildingControl.BuildInfo.Level < minLevel)
                {
                    minLevel = info.BuildingControl.BuildInfo.Level;
                    minInfo = info;
                }
            }
        }

        return minInfo;
    }
    //获取最低水晶存放建筑
    public BuildingInfo GetLowestLevelCrystalStorage()
    {
        int minLevel = int.MaxValue;
        BuildingInfo minInfo = null;
        foreach (BuildingInfo info in BuildingInfoDict.Values)
        {
            if ((int)info.Info.BuildingClass == 0
                && info.Info.BuildingType == 3)
            {
                if (info.BuildingControl.BuildInfo.Level < minLevel)
                {
                    minLevel = info.BuildingControl.BuildInfo.Level;
                    minInfo = info;
                }
            }
        }
        return minInfo;
    }

    //公会
    public BuildingInfo GetGuildBuilding()
    {
        // Returns the last Guild-class building enumerated, or null.
        BuildingInfo mGuild = null;
        foreach (BuildingInfo info in BuildingInfoDict.Values)
        {
            if (info.Info.BuildingClass == BUILDING_TYPE.Guild)
            {
                mGuild = info;
            }
        }
        return mGuild;
    }

    /// <summary>
    /// Debris, mines, walls and decorations are never targets.
    /// </summary>
    public List<BuildingInfo> GetAttackableBuildings()
    {
        List<BuildingInfo> all = new List<BuildingInfo>();
        foreach (BuildingInfo info in BuildingInfoDict.Values)
        {
            if (info.Info.BuildingClass == BUILDING_TYPE.Debris
                || info.Info.BuildingClass == BUILDING_TYPE.Mine
                || info.Info.BuildingClass == BUILDING_TYPE.Wall
				|| info.Info.BuildingClass == BUILDING_TYPE.Decorate)
            {
                continue;
            }

            all.Add(info);
        }

        return all;
    }

    /// <summary>
    /// Type 0 means class 0 except types 4 and 5, a positive type means that class, and a negative
    /// type keeps every attackable building.
    /// </summary>
    public List<BuildingInfo> GetAttackableBuildingsByType(int type)
    {
        List<BuildingInfo> all = GetAttackableBuildings();
        List<BuildingInfo> ret = new List<BuildingInfo>();
        foreach (BuildingInfo info in all)
        {
            if (0 == type)
            {
                if ((int)info.Info.BuildingClass != 0
                    || info.Info.BuildingType == 5 || info.Info.BuildingType == 4)
                {
                    continue;
                }
            }
            else if (type > 0)
            {
                if (type != (int)info.Info.BuildingClass)
                {
                    continue;
                }
            }

            ret.Add(info);
        }

        return ret;
    }

    /// <summary>
    /// Straight-line distance between transforms; null when nothing matches, as in GetNearestWall.
    /// </summary>
    public BuildingInfo GetNearestAttackableBuildingByType(int type, Vector3 pos)
    {
        List<BuildingInfo> abs = GetAttackableBuildingsByType(type);
        float min_dist = float.MaxValue;
        BuildingInfo tmp = null;
        foreach (BuildingInfo info in abs)
        {
            float dist = Vector3.Distance(info.BuildingTF.position, pos);
            if (dist < min_dist)
            {
                min_dist = dist;
                tmp = info;
            }
        }

        return tmp;
    }

    public BuildingInfo GetNearestWall(Vector3 pos)
    {
        List<BuildingInfo> abs = GetAllBuildings();
        float min_dist = float.MaxValue;
        BuildingInfo tmp = null;
        foreach (BuildingInfo info in abs)
        {
            if (info.Info.BuildingClass != BUILDING_TYPE.Wall)
            {
                continue;
            }

            float dist = Vector3.Distance(info.BuildingTF.position, pos);
            if (dist < min_dist)
            {
                min_dist = dist;
                tmp = info;
            }
        }

        return tmp;
    }

    /// <summary>
    /// Debris, mines and decorations are dropped first. Type -2 then keeps every class but walls;
    /// any other value keeps only that class.
    /// </summary>
    public List<BuildingInfo> ApplyBuildingInfoListByType(int type)
	{
		BUILDING_TYPE bt = (BUILDING_TYPE)type;
        var etor = BuildingInfoDict.GetEnumerator();
		List<BuildingInfo> list = new List<BuildingInfo>();
		while(etor.MoveNext())
		{
			BuildingInfo bi = etor.Current.Value;
			if(bi.Info.BuildingClass == BUILDING_TYPE.Debris
			 || bi.Info.BuildingClass == BUILDING_TYPE.Mine
			 || bi.Info.BuildingClass == BUILDING_TYPE.Decorate)
			{
				continue;
			}
            if (bi.Info.BuildingClass == bt || (type == -2 && bi.Info.BuildingClass != BUILDING_TYPE.Wall))//城墙单独处理
			{
				list.Add(bi);
			}
		}
		return list;
    }
    /// <summary>
    /// Class 0 buildings with types 0 to 3.
    /// </summary>
    public List<BuildingInfo> ApplySourceBuilding()
    {
        var etor = BuildingInfoDict.GetEnumerator();
        List<BuildingInfo> list = new List<BuildingInfo>();
        while (etor.MoveNext())
        {
            BuildingInfo bi = etor.Current.Value;
            if ((int)bi.Info.BuildingClass == 0 
                && bi.Info.BuildingType < 4)
            {
                list.Add(bi);
            }
        }
        return list;
    }

    public Vector3 NearestBuildToCreateSoilder(int id)
	{
		if (!BuildingInfoDict.ContainsKey(id))
		{
			return Vector3.zero;
		}
		
		return BuildingInfoDict[id].BuildingControl.NearestBuildToCreateSoilder();
    }

    /// <summary>
    /// An unknown id falls back to the entry with unique id 0.
    /// </summary>
    public Vector3 OutHomeToCreateSoldier(int id)
    {
        if (!BuildingInfoDict.ContainsKey(id))
        {
            return BuildingInfoDict[0].BuildingControl.OutHomeToCreateSoldier();
        }

        return BuildingInfoDict[id].BuildingControl.OutHomeToCreateSoldier();
    }
    
    /// <summary>
    /// Two passes collect buildings from BI_Map, each added once by unique id, and each then takes
    /// BeAttacked. The first walks integer corners strictly inside the circle: cell k spans x from
    /// k - 25 to k - 24, so a corner at i touches cells i + 24 and i + 25, and the one away from
    /// the centre is taken, e.g. centre x 0.5 with corner 1 gives cell 26. The second walks the row
    /// and column of the centre's cell.
    /// </summary>
    public void ArmyAOE(Vector3 posi, float range, int damage, int aktype)
    {
        List<BuildingInfo> list = new List<BuildingInfo>();
		posi.y=0;
		int x1 = Mathf.CeilToInt(posi.x - range);
        int x2 = (int)(posi.x + range);
        int z1 = Mathf.CeilToInt(posi.z - range);
        int z2 = (int)(posi.z + range);

        for (int i = x1; i <= x2; i++)
        {
            for (int j = z1; j <= z2; j++)
            {
                if (Vector3.Distance(new Vector3(i, 0, j), posi) < range)
                {
					int xi = 0;
					int zj = 0;
                    if (i <= posi.x)
                    {
                        xi = 24 + i; //左半部分偏移一位
                    }
                    else
                    {
                        xi = 25 + i;
                    }
                    if (j <= posi.z)
                    {
                        zj = 24 + j;
                    }
                    else
                    {
                        zj = 25 + j;
                    }
                    BuildingInfo bi = GetBuildingInfoFromMap(xi, zj);
                    if (bi != null)
                    {
                        bool isrepeat = false;
                        foreach (BuildingInfo bif in list)
                        {
                            if (bif.Building_Unique == bi.Building_Unique)
                            {
                                isrepeat = true;
                            }
                        }
                        if (!isrepeat)
                        {
                            list.Add(bi);
						}
					}
				}
            }
        }
		
		//xy建筑
		MAP_CORRD mc = HelperTool.WorldPosiToMap50Corrd(posi);
		// Truncation and CeilToInt widen the span: centre cell 30 with range 2.5 covers 27 to 33.
		x1 = (int)(mc.x - range);
		x2 = Mathf.CeilToInt(mc.x + range);
		z1 = (int)(mc.y - range);
		z2 = Mathf.CeilToInt(mc.y + range);
		for(int i=x1;i<=x2;i++)
		{
			BuildingInfo bi = GetBuildingInfoFromMap(i, mc.y);
			if (bi != null)
			{
				bool isrepeat = false;
				foreach (BuildingInfo bif in list)
				{
					if (bif.Building_Unique == bi.Building_Unique)
					{
						isrepeat = true;
					}
				}
				if (!isrepeat)
				{
					list.Add(bi);
				}
			}
		}
		for(int j=z1;j<=z2;j++)
		{
			BuildingInfo bi = GetBuildingInfoFromMap(mc.x, j);
			if (bi != null)
			{
				bool isrepeat = false;
				foreach (BuildingInfo bif in list)
				{
					if (bif.Building_Unique == bi.Building_Unique)
					{
						isrepeat = true;
					}
				}
				if (!isrepeat)
				{
					list.Add(bi);
				}
			}
		}

        foreach (BuildingInfo bif in list)
        {
            bif.BuildingControl.BeAttacked(damage, aktype);
        }
    }
	//货币处理------------
	private List<CntUserBuildInfo> GetSourceBuildList()
	{
		// Visiting uses the visited player's source list; any other scene uses the player's own.
		if(mSceneMain.SceneState != SceneMain.SCENE_STATE.Visit_State)
		{
			return mGameData.GetSourceBuildList();
		}
		return mGameData.GetVisitUserSourceBuildList();
	}

	/// <summary>
	/// Shares stored gold between items 4 and 1 above level 0, largest capacity first, and shows it
	/// on item 4 only. Each step splits what is left evenly over the buildings still to go; one
	/// whose capacity is below its share keeps its full capacity. Gold 1000 over capacities 800,
	/// 500, 100 gives 333 (667 left), 333 (334 left), then 100 because 334 exceeds 100.
	/// </summary>
	public void PlayerGoldSourceStorageChange()
	{
		if(mSceneMain.SceneState != SceneMain.SCENE_STATE.Normal_State && mSceneMain.SceneState != SceneMain.SCENE_STATE.Visit_State)
		{
			return;
		}
		List<CntUserBuildInfo> list = GetSourceBuildList();
		List<CIntPair> pl = new List<CIntPair>();
		foreach(CntUserBuildInfo bi in list)
		{
			if(bi.BuildItemID == 4 || bi.BuildItemID == 1)
			{	
				if(bi.Level > 0)
				{
					CIntPair p = new CIntPair();
					BuildingLevelConfig.SourceLevelInfo sli = BuildingLevelConfig.Source_GetDictInfo(bi.BuildItemID, bi.Level);
					p.x = bi.BuildID;  
					p.y = sli.Capacity;
					pl.Add(p);
				}
			}
		}
		pl.Sort(SortBuildByCapacity);
        
		int totalnum = mGameData.Gold;
		int lcount = pl.Count;
		for (int i = 0; i < lcount; i++)
		{
			int num = totalnum/(lcount-i);
			if (num > pl[i].y)
			{
				totalnum -= pl[i].y;			
			}
			else
			{
				totalnum -= num;
				pl[i].y = num;
			}
		}
		
		foreach (CIntPair p in pl)
		{
			BuildingInfo bi = BuildingInfoDict[p.x];
			if (bi.Building_ID == 4)
			{
				bi.BuildingControl.ShowSourceModel(p.y);
			}
		}
	}
	
	/// <summary>
	/// Same split for crystal over items 5 and 1, shown on item 5.
	/// </summary>
	public void PlayerCrystalSourceStorageChange()
	{
		if(mSceneMain.SceneState != SceneMain.SCENE_STATE.Normal_State && mSceneMain.SceneState != SceneMain.SCENE_STATE.Visit_State)
		{
			return;
		}
		List<CntUserBuildInfo> list = GetSourceBuildList();
		List<CIntPair> pl = new List<CIntPair>();
		foreach(CntUserBuildInfo bi in list)
		{
			if(bi.BuildItemID == 5 || bi.BuildItemID == 1)
			{	
				if(bi.Level > 0)
				{
					CIntPair p = new CIntPair();
					BuildingLevelConfig.SourceLevelInfo sli = BuildingLevelConfig.Source_GetDictInfo(bi.BuildItemID, bi.Level);
					p.x = bi.BuildID;  
					p.y = sli.Capacity;
					pl.Add(p);
				}
			}
		}
		pl.Sort(SortBuildByCapacity);
		
		int totalnum = mGameData.Crystal;
		int lcount = pl.Count;
		for (int i = 0; i < lcount; i++)
		{
			int num = totalnum/(lcount-i);
			if (num > pl[i].y)
			{
				totalnum -= pl[i].y;			
			}
			else
			{
				totalnum -= num;
				pl[i].y = num;
			}
		}
		
		foreach (CIntPair p in pl)
		{
			BuildingInfo bi = BuildingInfoDict[p.x];
			if (bi.Building_ID == 5)
			{
				bi.BuildingControl.ShowSourceModel(p.y);
			}
		}
	}

    /// <summary>
    /// Same split for Marrow over item 46 alone.
    /// </summary>
    public void PlayerMarrowSourceStorageChange()
    {
        if (mSceneMain.SceneState != SceneMain.SCENE_STATE.Normal_State && mSceneMain.SceneState != SceneMain.SCENE_STATE.Visit_State)
        {
            return;
        }
        List<CntUserBuildInfo> list = GetSourceBuildList();
        List<CIntPair> pl = new List<CIntPair>();
        foreach (CntUserBuildInfo bi in list)
        {
            if (bi.BuildItemID == 46)
            {
                if (bi.Level > 0)
                {
                    CIntPair p = new CIntPair();
                    BuildingLevelConfig.SourceLevelInfo sli = BuildingLevelConfig.Source_GetDictInfo(bi.BuildItemID, bi.Level);
                    p.x = bi.BuildID;
                    p.y = sli.Capacity;
                    pl.Add(p);
                }
            }
        }
        pl.Sort(SortBuildByCapacity);

        int totalnum = mGameData.Marrow;
        int lcount = pl.Count;
        for (int i = 0; i < lcount; i++)
        {
            int num = totalnum / (lcount - i);
            if (num > pl[i].y)
            {
                totalnum -= pl[i].y;
            }
            else
            {
                totalnum -= num;
                pl[i].y = num;
            }
        }

        foreach (CIntPair p in pl)
        {
            BuildingInfo bi = BuildingInfoDict[p.x];
            if (bi.Building_ID == 46)
            {
                bi.BuildingControl.ShowSourceModel(p.y);
            }
        }
    }
	
	/// <summary>
	/// Every item 6 above level 0 shows the same 0 to 4 band.
	/// </summary>
	public void PlayerPeopleSourceStorageChange()
	{
		if(SceneMain.instance.SceneState != SceneMain.SCENE_STATE.Normal_State && SceneMain.instance.SceneState != SceneMain.SCENE_STATE.Visit_State)
		{
			return;
		}
		int percent = GetPeopleSourceStoragePercent();
		List<CntUserBuildInfo> list = GetSourceBuildList();
		foreach(CntUserBuildInfo bi in list)
		{
			if(bi.BuildItemID == 6)
			{	
				if(bi.Level > 0)
				{
					BuildingInfoDict[bi.BuildID].BuildingControl.ShowSourceModel(percent);
				}
			}
		}
	}
	
	/// <summary>
	/// People equal to the cap gives 4, even when both are 0; otherwise the share gives 1 up to
	/// 33.3%, 2 up to 66.6%, 3 below 99% and 4 from there: 50 of 120 is 41.7%, band 2.
	/// </summary>
	public int GetPeopleSourceStoragePercent()
	{
		int percent=0;
		if(mGameData.People == mGameData.Max_People)
		{
			percent = 4;
		}
		else if(mGameData.People == 0)
		{
			percent = 0;
		}
		else
		{
			float pencente = mGameData.People * 100f/mGameData.Max_People;
			if(pencente <= 33.3f)
			{
				percent = 1;
			}
			else if(pencente <= 66.6f)
			{
				percent = 2;
			}
			else if(pencente < 99f)
			{
				percent = 3;
			}
			else
			{
				percent = 4;
			}
		}
		
		if(CurPeopleStoragePercent != percent)
		{
			CurPeopleStoragePercent = percent;
		}
		return percent;
	}
	
	/// <summary>
	/// Sorts by capacity, largest first; equal values are never reported as 0.
	/// </summary>
	private static int SortBuildByCapacity(CIntPair a, CIntPair b)
	{
		if (a.y < b.y) return 1;
		return -1;
	}

    public void RefreshBuildTitleText()
    {
        var etor = BuildingInfoDict.GetEnumerator();
        while (etor.MoveNext())
        {
            etor.Current.Value.BuildingControl.PA_UpdateText();
        }
    }
	
	/// <summary>
	/// These forward to the current building's controller without checking the state.
	/// </summary>
	public bool TrainOneCurraheeSoilder(int id)
	{
		return mCurBuilding.BuildingControl.TrainOneCurraheeSoilder(id);
    }

    public bool PracticeOneMagic(int id)
    {
        return mCurBuilding.BuildingControl.PracticeOneMagic(id);
    }

    public void ReduceOneCurraheeSoilder(int id)
    {
        mCurBuilding.BuildingControl.ReduceOneCurraheeSoilder(id);
    }

    public void ReduceOneMagic(int id)
    {
        mCurBuilding.BuildingControl.ReduceOneMagic(id);
    }
	
	public bool ResearchOneSoilder(int id)
	{
        return mCurBuilding.BuildingControl.ResearchOneSoilder(id);
    }

    public bool ResearchOneMagic(int id)
    {
        return mCurBuilding.BuildingControl.ResearchOneMagic(id);
    }

    public void CancelSoilderUpgrade()
    {
        mCurBuilding.BuildingControl.CancelCurSoilder();
    }

    public void CancelMagicUpgrade()
    {
        mCurBuilding.BuildingControl.CancelCurMagic();
    }

	public void ResearchUseCashAcc()
	{
		mCurBuilding.BuildingControl.ReserachSoilderAcc();
        mCurBuilding.BuildingControl.ReserachMagicAcc();
	}
	
	public void CurraheeUseCashAcc()
	{
		mCurBuilding.BuildingControl.TrainSoilderAcc();
    }

    public void MagicUseCashAcc()
    {
        mCurBuilding.BuildingControl.PracticeMagicAcc();
    }

	/// <summary>
	/// Only the build dictionary is replaced; debris stays bound as it was, and the relic list is
	/// created anew.
	/// </summary>
	public void ReLoadPlayerBuildInfo(Dictionary<int,CntUserBuildInfo> BuildInfo)
	{
		SceneRestore();
		PlayerBuildInfoDict = BuildInfo;
        WarRelicBuildList = new List<BuildingInfo>();
		SceneBuildingInit();
	}
	
	/// <summary>
	/// Spawns from the player's data without calling SceneRestore first.
	/// </summary>
	public void BuildingInitForReLogin()
	{
		PlayerBuildInfoDict = mGameData.PlayerBuildInfoDict;
		PlayerDebrisInfoDict = mGameData.PlayerDebrisInfoDict;
		SceneBuildingInit();
	}
	
	/// <summary>
	/// Result 3 marks debris for which no free spot was found; those records are removed after the
	/// loop, since a Dictionary cannot change while it is enumerated. Result 1 is debris that
	/// already had a position and was spawned by SceneBuildingInit; result 2 was just placed and is
	/// spawned here.
	/// </summary>
	private void GenerateDebris()
	{
		if(PlayerDebrisInfoDict == null)
			return;
		List<CntUserDebrisInfo> xingkongcangji = new List<CntUserDebrisInfo>();
		var etor = PlayerDebrisInfoDict.GetEnumerator();
		while(etor.MoveNext())
		{
			CntUserDebrisInfo udi = etor.Current.Value;
			BuildingConfig.BuildingInfo bi = BuildingConfig.GetBuildingInfo(udi.DebrisItemID);
			byte isOK = isDebrisAllocPosOK(udi,bi);
			if(isOK == 3)//星空残骸
			{
				xingkongcangji.Add(udi);
				continue;
			}
			//完成度判断
			if(isOK == 1)
			{
				continue;
			}
			GameObject go = HelperTool.NewGameObject("GameObject/mapobject/debris");
			string name = "Build_" + udi.DebrisItemID + "_" + udi.DebrisID;
			go.name = name;
			go.transform.parent = BuildingContainer;
			go.transform.localPosition = new Vector3(-10000, -10000, -10000);
			string modelName = bi.Model;
            GameObject model = HelperTool.NewGameObject("GameObject/mapobject/" + modelName);
			model.name="model";
			model.transform.parent = go.transform;
            model.transform.localPosition = Vector3.zero;

            AddBuildingInDict(udi.DebrisItemID, udi.DebrisID, name, go.GetComponent<BuildingBase>(), go.transform);
		}
		
		foreach(CntUserDebrisInfo udi in xingkongcangji)
		{
			PlayerDebrisInfoDict.Remove(udi.DebrisID);
		}
	}
	
	/// <summary>
	/// Only debris with a zero coordinate is placed. Random points within 20 of the origin are
	/// snapped and checked; tt rises before the limit test, so with DebrisCreateFindPosNum 5 there
	/// are at most 4 tries. A free spot is stored in the record and sent to the server.
	/// </summary>
	private byte isDebrisAllocPosOK(CntUserDebrisInfo udi,BuildingConfig.BuildingInfo bi)
	{
		if(udi.PosX == 0 || udi.PosY == 0)
		{
			int tt=0;
			MAP_CORRD o_ldmc = null;
			while(true)
			{
				tt++;
				if(tt >= GameDefine.DebrisCreateFindPosNum)
				{
					return 3;
				}
                Vector3 randomposi = new Vector3(UnityEngine.Random.Range(-20f, 20f), 0, UnityEngine.Random.Range(-20f, 20f));
				MAP_CORRD mc = GetBuildingMapCorrd(randomposi,bi.Scale.x,bi.Scale.y);
				o_ldmc = mc;
				if(BuildingMapCheck(mc,bi.Scale.x,bi.Scale.y))
				{
					break;
				}
			}
			udi.PosX = (short)o_ldmc.x;
			udi.PosY = (short)o_ldmc.y;
			SetDebrisPos(udi.DebrisID,(short)o_ldmc.x,(short)o_ldmc.y);
			return 2;
		}
		return 1;
	}	
	
	/// <summary>
	/// Snaps a world point to the 200 grid: even footprints land on even coordinates, odd ones on
	/// odd. x 3.2 gives (int)103.7 &lt;&lt; 1 = 206 for width 2, and ((int)103.2 &lt;&lt; 1) + 1 =
	/// 207 for width 3.
	/// </summary>
	private MAP_CORRD GetBuildingMapCorrd(Vector3 targetPosi,byte BuildingWidth,byte BuildingLength)
	{
	//特殊处理，因为0xn和nx0的长宽一致有偏移
		MAP_CORRD mc = new MAP_CORRD();
		if((BuildingWidth & 1) == 0)
		{
			mc.x = (int)(targetPosi.x + 100.5f) << 1;
		}
		else
		{
			mc.x = ((int)(targetPosi.x + 100f) << 1) + 1;
		}
		
		if((BuildingLength & 1) == 0)
		{
			mc.y = (int)(targetPosi.z + 100.5f) << 1;
		}
		else
		{
			mc.y = ((int)(targetPosi.z + 100f) << 1) + 1;
		}
		return mc;
	}

	/// <summary>
	/// Footprint cells start at (coordinate - size) &gt;&gt; 1 and span size cells, all within 80
	/// to 119 on both axes: coordinate 207 with width 3 gives cells 102 to 104. Any cell marked in
	/// BC_Map or SU_Map rejects the spot.
	/// </summary>
	private bool BuildingMapCheck(MAP_CORRD corrd,byte BuildingWidth,byte BuildingLength)
	{
		int startx = (corrd.x - BuildingWidth) >> 1;    //减去长宽，保证安全
		if (startx < 80) return false;
		int starty = (corrd.y - BuildingLength) >> 1;
		if (starty < 80) return false;
		int endx = startx + BuildingWidth-1;    //减去长宽，保证安全
		if (endx > 119) return false;
		int endy = starty + BuildingLength-1;
		if (endy > 119) return false;

		for (int i = startx; i <= endx; i++)
		{
			for (int j = starty; j <= endy; j++)
			{
				if (BC_Map[i, j] || SU_Map[i, j])
				{
					return false;
				}
			}
		}
		return true;
	}

    /// <summary>
    /// Refreshes the cancel box for the current building whatever the state.
    /// </summary>
    public void ReflashBuildCancelBoxPanel(int Unique)
    {
        if (mCurBuilding != null && mCurBuilding.Building_Unique == Unique)
        {
            mUIMain.ReflashBuildCancelBoxPane();
        }
    }

    public void PlayerLevelUp()
    {
        mUIMain.PlayerLevelUp();
    }
}
