/*
 * Drives one defensive building through a per-building state machine in both the home base and
 * battle scenes. Init reads the building type, runs the setup for the current scene and picks a
 * starting DEFENSE_STATE. FixedUpdate then advances that state each physics step, and LateUpdate
 * puts back the cached barrel rotations after animation has run. In battle the building loops
 * War_State, then Adjust_State (pick a target and turn to it), then Defense_State (wait for the
 * interval and fire), then War_State again. In the home scene the same machine counts down
 * construction and upgrades and lets cannon and turret barrels sway at random. Player actions such
 * as upgrade, info, finish now, cancel, crystal tower mode switch and resupply are handled here
 * too, some of them by offering a cash prompt with a list of callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using protocol;

public class BuildingDefense : BuildingBase
{
    /// <summary>
    /// Building item IDs of the two crystal tower modes. PA_ChangeType toggles mID between them,
    /// and CanAttackTarget limits the UP mode to ground units while the DOWN mode can hit any unit.
    /// </summary>
    public static int CRYSTAL_TOWER_DOWN = 48;
    public static int CRYSTAL_TOWER_UP = 49;

    /// <summary>
    /// States handled by DefenseStateUpdate and ChangeDefenseState. Normal, Construct, Upgrade,
    /// Adjust, Defense and War do work every step. Relic only shows the ruin when entered.
    /// Rest_State has no case in either switch, so a building in it does nothing.
    /// </summary>
    public enum DEFENSE_STATE

    {
        Empty_State,
        Normal_State,
        Desgin_State,
        Construct_State,
        Upgrade_State,
        Repair_State,
        War_State,
        Relic_State,

        
        Adjust_State,
        Defense_State,
        Rest_State,
    }

    /// <summary>
    /// Cast from mBuildItemInfo.BuildingType in Init. It picks the model paths, the turning logic,
    /// the projectile prefab and the air or ground target filter.
    /// </summary>
    public DEFENSE_BUILDING_TYPE mDefenseBuildingType;
    /// <summary>
    /// Stats for the current level. They are reloaded whenever the level or mID changes. Internal
    /// is the firing interval in seconds, and InsideRange and OutsideRange bound the ring in which
    /// targets are valid.
    /// </summary>
    public BuildingLevelConfig.DefenseLevelInfo DefenseLevelInfo;

    /// <summary>
    /// Change this only through ChangeDefenseState so that the entry actions of the new state run.
    /// </summary>
    DEFENSE_STATE mDefenseState;

    /// <summary>
    /// Target chosen by GetAttackTarget each time Adjust_State is entered. It is null when no valid
    /// unit is inside the ring.
    /// </summary>
    public BattleBhv mCurrentAttackBhv = null;
    /// <summary>
    /// Target of the last shot. On entering Defense_State it is compared with mCurrentAttackBhv to
    /// decide whether the change-target delay applies.
    /// </summary>
    BattleBhv mLastAttackBhv = null;
    /// <summary>
    /// Countdown in seconds before the first shot at a newly chosen target. It is set from
    /// mBuildItemInfo.ChangeTargetWaitTime.
    /// </summary>
    float mChangeTargetWaitTime = 0.0f;

    /// <summary>
    /// Seconds since the last shot. It grows in every state, and starting at 1000 lets the first
    /// shot fire without waiting as long as Internal is below that.
    /// </summary>
    float mAttackTimer = 1000.0f;

    /// <summary>
    /// Part of the model that turns: Point02 for cannon and turret, or the whole body for air
    /// defense. Outside Adjust_State, LateUpdate overwrites its rotation with mCurrentQuaternion.
    /// </summary>
    Transform mTempTrans;
    /// <summary>
    /// Animation on the model. Cannon and turret play it when firing, and the crystal tower uses it
    /// for its up, down and idle clips.
    /// </summary>
    Animation mLaunchAnim;
    /// <summary>
    /// Spawn point for electric and crystal tower effects. It also gives the cannon and turret
    /// barrel tip.
    /// </summary>
    public Transform mLaunchPoint;
    /// <summary>
    /// Heading in radians that the cannon must turn to, worked out when Adjust_State is entered.
    /// </summary>
    float mNeedRotateAngle = 0.0f;
    float mCurrentAngle = 0.0f;
    float mAlgleSpeed = 0;
    /// <summary>
    /// World rotation cached for mTempTrans so that LateUpdate can put it back after the Animation
    /// component has posed the model for the frame.
    /// </summary>
    Quaternion mCurrentQuaternion;

    /// <summary>
    /// Health bar taken from the ArmyManager pool. It is held only while isBloodShow is true and is
    /// given back when it fades out or the building dies.
    /// </summary>
    ArmyManager.WARBLOOD warBlood = null;
    bool isBloodShow = false;
    /// <summary>
    /// startGradient marks the fade-out phase, and bloodTime times the visible phase and then the
    /// fade.
    /// </summary>
    bool startGradient = false;
    float bloodTime = 0;
    /// <summary>
    /// Last rotation copied onto the bar, kept so it is written only when ck.rotation changes.
    /// </summary>
    Quaternion bloodRota;
    /// <summary>
    /// Only the alpha of this color changes; it goes to both bar sprites during the fade.
    /// </summary>
    Color bloodColor = new Color(1, 1, 1, 1.0f);

    //旋转和倾斜随机数
    bool m_isRota = false;
    /// <summary>
    /// Sway target for the turret, made relative to its pose at the moment the sway starts.
    /// </summary>
    Quaternion m_desQuat;
    /// <summary>
    /// Idle rotation timing: seconds waited so far, the random wait before the next sway, and the
    /// random angle of that sway. All start at zero.
    /// </summary>
    float m_fEndRotaTime = 0.0f;
    float m_fRotaIntervalTime = 0.0f;
    float m_fRotaAngle = 0.0f;

    /// <summary>
    /// Same timing fields for the cannon's up and down tilt, which only the cannon uses.
    /// </summary>
    bool m_isTilt = false;
    float m_fEndTiltTime = 0.0f;
    float m_fTiltIntervalTime = 0.0f;
    float m_fTiltAngle = 0.0f;

    /// <summary>
    /// Cannon Point03, the part that tilts. m_QuatPoint_3 caches its world rotation for LateUpdate.
    /// </summary>
    Transform m_point_3;
    Quaternion m_QuatPoint_3;

    /// <summary>
    /// Targets for the cannon's turn and tilt, used by the idle sway and also when aiming in
    /// Adjust_State.
    /// </summary>
    Quaternion m_destQuatPoint_2;
    Quaternion m_destQuatPoint_3;

    // Use this for initialization
    void Start()
    {
        Init();
    }
    /// <summary>
    /// base.Init runs first because the type cast and every scene setup read mBuildItemInfo and the
    /// loaded model. The crystal tower setup runs after the scene setup so it can use the model
    /// parts and stats that setup filled in.
    /// </summary>
    protected void Init()
    {
        base.Init();

        mDefenseBuildingType = (DEFENSE_BUILDING_TYPE)mBuildItemInfo.BuildingType;

        SceneBuildInit();

        if (mDefenseBuildingType == DEFENSE_BUILDING_TYPE.CRYSTAL_TOWER)
        {
            CrystalTower_Init();
        }

        StealthInit();
    }
    #region 初始化，根据场景分割
    /// <summary>
    /// Replay uses the same setup as War, so recorded battles start with the same HP and model
    /// points. Design, Construct, Save and Transition scenes do no defense setup, but attack point
    /// lookup and BuildingBehaviourInit still run for every scene.
    /// </summary>
    void SceneBuildInit()
    {
        switch (mSceneMain.SceneState)
        {
            case SceneMain.SCENE_STATE.Normal_State:

                NormalBuildInit();
                NormalDefenseInit();
                break;
            case SceneMain.SCENE_STATE.Desgin_State:

                break;
            case SceneMain.SCENE_STATE.Construct_State:

                break;
            case SceneMain.SCENE_STATE.Save_State:

                break;
            case SceneMain.SCENE_STATE.Transition_State:

                break;
            case SceneMain.SCENE_STATE.War_State:

                WarBuildInit();
                WarDefenseInit();
                break;
            case SceneMain.SCENE_STATE.Visit_State:

                VisitBuildInit();
                VisitDefenseInit();
                break;
            case SceneMain.SCENE_STATE.Replay_State:

                WarBuildInit();
                WarDefenseInit();
                break;
            case SceneMain.SCENE_STATE.Pass_State:

                PassBuildInit();
                PassDefenseInit();
                break;
            case SceneMain.SCENE_STATE.Defense_State:

                DefenseBuildInit();
                DefenseDefenseInit();
                break;
        }

        InitAttackPoint();
        BuildingBehaviourInit();
    }

    /// <summary>
    /// Only electric and crystal towers look for their child named attack here, one level deeper in
    /// the crystal tower model. Other types keep any launch point already set by
    /// InitWarModelPoints, which runs before this.
    /// </summary>
    void InitAttackPoint()
    {
        switch(mDefenseBuildingType)
        {
            case DEFENSE_BUILDING_TYPE.ELECTRIC_TOWER:
                mLaunchPoint = LevelModel.Find("building").GetChild(0).FindChild("attack");
                if (mLaunchPoint == null)
                {
                    Debug.LogError("not find attack point");
                }
                break;
            case DEFENSE_BUILDING_TYPE.CRYSTAL_TOWER:
                mLaunchPoint = LevelModel.Find("building").GetChild(0).GetChild(0).FindChild("attack");
                if (mLaunchPoint == null)
                {
                    Debug.LogError("not find attack point");
                }
                break;
            default:
                break;
        }
    }


    #region 普通场景 建造物初始化
    /// <summary>
    /// mBuildInfo.State is read as 1 finished, 2 under construction and 3 upgrading, matching the
    /// notes in the battle setup. A design preview always uses level 1 stats and shows the attack
    /// range ring.
    /// </summary>
    void NormalDefenseInit()
    {
        if (!mIsDesgin)
        {
            switch (mBuildInfo.State)
            {
                case 1:
                    DefenseLevelInfo = BuildingLevelConfig.Defense_GetDictInfo(mID, mBuildInfo.Level);
                    ChangeDefenseState(DEFENSE_STATE.Normal_State);
                    break;
                case 2:
                    ShowHideBuildingSlider(true);
                    ShowUpgrade(true);

                    // Finish time is the stored start time plus the build time. For example, a
                    // start of 10:00:00 with a build time of 600 s gives 10:10:00.
                    // ChangeDefenseState computes the same value again on entry.
                    ConstructFinishTime = mBuildInfo.UpdStartTime.AddSeconds(mBuildItemInfo.Time);

                    DefenseLevelInfo = BuildingLevelConfig.Defense_GetDictInfo(mID, 1);

                    ChangeDefenseState(DEFENSE_STATE.Construct_State);
                    break;
                case 3:
                    ShowHideBuildingSlider(true);
                    ShowUpgrade(true);
                    DefenseLevelInfo = BuildingLevelConfig.Defense_GetDictInfo(mID, mBuildInfo.Level);

                    // The level-N entry holds the time and cost of going from N to N+1, so the
                    // current level's entry gives the upgrade length. BuildingEndUpgrade only
                    // raises the level once this time has passed.
                    UpgradeFinishTime = mBuildInfo.UpdStartTime.AddSeconds(DefenseLevelInfo.Time);

                    ChangeDefenseState(DEFENSE_STATE.Upgrade_State);
                    break;
            }
        }
        else
        {
            DefenseLevelInfo = BuildingLevelConfig.Defense_GetDictInfo(mID, 1);
            GetAttackRange();
        }
        // Caches the cannon and turret turning parts for the idle sway; it does so only in the
        // Normal and Visit scenes.
        GetModleData();
    }
    #endregion




    #region 战斗场景 建造物初始化
    /// <summary>
    /// In a live battle only finished buildings fight. State 1 gets its model points and enters
    /// War_State. Buildings under construction or upgrade get full HP but sit in Rest_State, so
    /// they never pick targets.
    /// </summary>
    void WarDefenseInit()
    {

        switch (mBuildInfo.State)
        {

            case 1:
                DefenseLevelInfo = BuildingLevelConfig.Defense_GetDictInfo(mID, mBuildInfo.Level);
                HP = DefenseLevelInfo.HP;

                InitWarModelPoints();
                ChangeDefenseState(DEFENSE_STATE.War_State);
                break;
            case 2://正在建造
                DefenseLevelInfo = BuildingLevelConfig.Defense_GetDictInfo(mID, 1);

                HP = DefenseLevelInfo.HP;
                ShowUpgrade(true);

                ChangeDefenseState(DEFENSE_STATE.Rest_State);
                break;

            case 3://正在升级
                DefenseLevelInfo = BuildingLevelConfig.Defense_GetDictInfo(mID, mBuildInfo.Level);

                HP = DefenseLevelInfo.HP;
                ShowUpgrade(true);

                ChangeDefenseState(DEFENSE_STATE.Rest_State);
                break;
        }
    }
    #endregion
    #region 重播场景 建造物初始化
    /// <summary>
    /// Unlike the live battle setup, all three build states get model points and start in
    /// War_State, so a building still under construction or upgrade fights here as well.
    /// </summary>
    void PassDefenseInit()
    {
        switch (mBuildInfo.State)
        {

            case 1:
                DefenseLevelInfo = BuildingLevelConfig.Defense_GetDictInfo(mID, mBuildInfo.Level);

                HP = DefenseLevelInfo.HP;
                InitWarModelPoints();
                break;
            case 2://正在建造
                DefenseLevelInfo = BuildingLevelConfig.Defense_GetDictInfo(mID, 1);

                HP = DefenseLevelInfo.HP;
                InitWarModelPoints();
                break;

            case 3://正在升级
                DefenseLevelInfo = BuildingLevelConfig.Defense_GetDictInfo(mID, mBuildInfo.Level);

                HP = DefenseLevelInfo.HP;
                InitWarModelPoints();

                break;
        }
        ChangeDefenseState(DEFENSE_STATE.War_State);
    }
    #endregion

    #region 防守场景初始化
    /// <summary>
    /// Same as the setup for Pass_State: every build state fights with its level's full HP.
    /// </summary>
    void DefenseDefenseInit()
    {
        switch (mBuildInfo.State)
        {

            case 1:
                DefenseLevelInfo = BuildingLevelConfig.Defense_GetDictInfo(mID, mBuildInfo.Level);

                HP = DefenseLevelInfo.HP;
                InitWarModelPoints();
                break;
            case 2://正在建造
                DefenseLevelInfo = BuildingLevelConfig.Defense_GetDictInfo(mID, 1);

                HP = DefenseLevelInfo.HP;
                InitWarModelPoints();
                break;

            case 3://正在升级
                DefenseLevelInfo = BuildingLevelConfig.Defense_GetDictInfo(mID, mBuildInfo.Level);

                HP = DefenseLevelInfo.HP;
                InitWarModelPoints();

                break;
        }
        ChangeDefenseState(DEFENSE_STATE.War_State);
    }
    #endregion

    /// <summary>
    /// Each case finds fixed node names in the model tree. Air defense turns its whole body and has
    /// no launch animation, so LateUpdate, which needs both mTempTrans and mLaunchAnim, leaves it
    /// alone.
    /// </summary>
    void InitWarModelPoints()
    {
        switch (mDefenseBuildingType)
        {
            case DEFENSE_BUILDING_TYPE.CANNON:
                mTempTrans = LevelModel.Find("building/fbx_cannon/Point01/Point02");
                mLaunchAnim = LevelModel.Find("building/fbx_cannon").animation;
                mLaunchPoint = LevelModel.Find("building/fbx_cannon/Point01/Point02/Point03/Point04");
                m_point_3 = LevelModel.Find("building/fbx_cannon/Point01/Point02/Point03");
                break;
            case DEFENSE_BUILDING_TYPE.AIR_DEFENSE:
                mTempTrans = LevelModel.Find("building/fbx_airdefense_01");
                break;
            case DEFENSE_BUILDING_TYPE.TURRET:
                mTempTrans = LevelModel.Find("building/fbx_turret/Point01/Point02");
                mLaunchAnim = LevelModel.Find("building/fbx_turret").animation;
                mLaunchPoint = LevelModel.Find("building/fbx_turret/Point01/Point02/Point03/Point04");
                mCurrentQuaternion = mTempTrans.rotation;
                break;
            default:
                break;
        }
    }

    #region 访问场景
    /// <summary>
    /// Stats and HP are loaded but no countdown runs in this scene. The building sits in
    /// Normal_State so cannon and turret sway at idle, which is why their turning parts and
    /// starting rotations are cached here.
    /// </summary>
    void VisitDefenseInit()
    {
        switch (mBuildInfo.State)
        {

            case 1:
                DefenseLevelInfo = BuildingLevelConfig.Defense_GetDictInfo(mID, mBuildInfo.Level);

                HP = DefenseLevelInfo.HP;
                break;
            case 2://正在建造
                DefenseLevelInfo = BuildingLevelConfig.Defense_GetDictInfo(mID, 1);

                HP = DefenseLevelInfo.HP;
                ShowUpgrade(true);
                break;

            case 3://正在升级
                DefenseLevelInfo = BuildingLevelConfig.Defense_GetDictInfo(mID, mBuildInfo.Level);

                HP = DefenseLevelInfo.HP;
                ShowUpgrade(true);

                break;
        }

        switch (mDefenseBuildingType)
        {
            case DEFENSE_BUILDING_TYPE.CANNON:
                mTempTrans = LevelModel.Find("building/fbx_cannon/Point01/Point02");
                m_point_3 = LevelModel.Find("building/fbx_cannon/Point01/Point02/Point03");
                mCurrentQuaternion = mTempTrans.rotation;

                m_QuatPoint_3 = m_point_3.rotation;

                break;
            case DEFENSE_BUILDING_TYPE.TURRET:
                mTempTrans = LevelModel.Find("building/fbx_turret/Point01/Point02");
                mCurrentQuaternion = mTempTrans.rotation;

                break;

            case DEFENSE_BUILDING_TYPE.AIR_DEFENSE:

                break;
        }
        ChangeDefenseState(DEFENSE_STATE.Normal_State);
    }
    #endregion


    #endregion


    /// <summary>
    /// Base and battle updates run first, and the state machine runs last in the step.
    /// </summary>
    void FixedUpdate()
    {
        BaseUpdate();
        WarBaseUpdate();

        DefenseStateUpdate();
    }


    /// <summary>
    /// Runs after animation has posed the model for the frame. Writing the cached rotations back
    /// keeps the firing clips from overriding the aim. Adjust_State is skipped because there the
    /// code turns mTempTrans itself each step.
    /// </summary>
    void LateUpdate()
    {
        if (mTempTrans != null && mLaunchAnim != null)
        {
            if (mDefenseState != DEFENSE_STATE.Adjust_State)
            {


                switch (mDefenseBuildingType)
                {
                    case DEFENSE_BUILDING_TYPE.CANNON:
                        mTempTrans.rotation = mCurrentQuaternion;
                        m_point_3.rotation = m_QuatPoint_3;
                        break;
                    case DEFENSE_BUILDING_TYPE.TURRET:
                        mTempTrans.rotation = mCurrentQuaternion;
                        break;

                    case DEFENSE_BUILDING_TYPE.AIR_DEFENSE:
                        break;
                }


            }
        }
    }

    /// <summary>
    /// The timer is raised before the switch, in every state, so time spent aiming and waiting
    /// counts toward the next shot.
    /// </summary>
    void DefenseStateUpdate()
    {
        mAttackTimer += Time.deltaTime;

        switch (mDefenseState)
        {
            case DEFENSE_STATE.Normal_State:

                //旋转
                switch (mDefenseBuildingType)
                {
                    // Idle sway. After waiting m_fRotaIntervalTime, a target offset about local Z
                    // from the current pose is built. Slerp then closes 5% of the remaining angle
                    // each step. When the target is reached, a new random wait and a new angle of
                    // random sign within the GameDefine limits are drawn. The fields start at
                    // zero, so the first sway starts on the first step with a zero angle and
                    // finishes at once.
                    case DEFENSE_BUILDING_TYPE.CANNON:
                        if (!m_isRota)
                        {
                            m_fEndRotaTime += Time.deltaTime;
                            if (m_fEndRotaTime >= m_fRotaIntervalTime)
                            {
                                m_destQuatPoint_2 = Quaternion.AngleAxis(Mathf.Deg2Rad * m_fRotaAngle, new Vector3(0, 0, 1));
                                // Multiplying on the right applies the offset in the part's own
                                // frame, relative to where it points now.
                                m_destQuatPoint_2 = mTempTrans.rotation * m_destQuatPoint_2;

                                m_isRota = true;
                            }
                        }
                        if (m_isRota)
                        {
                            // With factor 0.05, a gap of 20 degrees becomes 19 after one step and
                            // about 7.2 after twenty.
                            mTempTrans.rotation = Quaternion.Slerp(mTempTrans.rotation, m_destQuatPoint_2, 0.05f);
                            if (Quaternion.Angle(mTempTrans.rotation, m_destQuatPoint_2) <= 0.0f)
                            {
                                m_fEndRotaTime = 0.0f;
                                m_isRota = false;
                                // Random.Range with int bounds excludes the upper one, so Range(0,
                                // 2) gives 0 or 1 at even odds. With limits 10 and 30, the angle
                                // falls in -30 to -10 or in 10 to 30.
                                m_fRotaIntervalTime = UnityEngine.Random.Range(GameDefine.TurretRotaMinTime, GameDefine.TurretRotaMaxTime);
                                if (UnityEngine.Random.Range(0, 2) == 1)
                                {
                                    m_fRotaAngle = UnityEngine.Random.Range(-GameDefine.TurretRotaMaxAngle, -GameDefine.TurretRotaMinAngle);
                                }
                                else
                                {
                                    m_fRotaAngle = UnityEngine.Random.Range(GameDefine.TurretRotaMinAngle, GameDefine.TurretRotaMaxAngle);
                                }
                            }
                            // Keep the cache in step with the sway; otherwise LateUpdate would
                            // snap the part back to its old rotation.
                            mCurrentQuaternion = mTempTrans.rotation;
                        }

                        //倾斜
                        if (!m_isTilt)
                        {
                            m_fEndTiltTime += Time.deltaTime;
                            if (m_fEndTiltTime >= m_fTiltIntervalTime)
                            {
                                // The tilt target is an absolute local rotation about X, not an
                                // offset from the current tilt.
                                m_destQuatPoint_3 = Quaternion.AngleAxis(Mathf.Deg2Rad * m_fTiltAngle, new Vector3(1, 0, 0));

                                m_isTilt = true;
                            }
                        }
                        if (m_isTilt)
                        {
                            m_point_3.localRotation = Quaternion.Slerp(m_point_3.localRotation, m_destQuatPoint_3, 0.05f);
                            if (Quaternion.Angle(m_point_3.localRotation, m_destQuatPoint_3) <= 0.0f)
                            {
                                m_fEndTiltTime = 0.0f;
                                m_isTilt = false;
                                m_fTiltIntervalTime = UnityEngine.Random.Range(GameDefine.TurretTiltMinTime, GameDefine.TurretTiltMaxTime);
                                if (UnityEngine.Random.Range(0, 2) == 1)
                                {
                                    m_fTiltAngle = UnityEngine.Random.Range(-GameDefine.TurretTiltMaxAngle, -GameDefine.TurretTiltMinAngle);
                                }
                                else
                                {
                                    m_fTiltAngle = UnityEngine.Random.Range(GameDefine.TurretTiltMinAngle, GameDefine.TurretTiltMaxAngle);
                                }
                            }

                            // Cache Point03's world rotation so LateUpdate holds the tilt.
                            m_QuatPoint_3 = m_point_3.rotation;
                        }
                        break;

                    // Turret sway uses the same timing as the cannon, but about local Y and
                    // without a tilt.
                    case DEFENSE_BUILDING_TYPE.TURRET:
                        if (!m_isRota)
                        {
                            m_fEndRotaTime += Time.deltaTime;
                            if (m_fEndRotaTime >= m_fRotaIntervalTime)
                            {
                                m_desQuat = Quaternion.AngleAxis(Mathf.Deg2Rad * m_fRotaAngle, new Vector3(0, 1, 0));
                                m_desQuat = mTempTrans.rotation * m_desQuat;

                                m_isRota = true;
                            }
                        }
                        if (m_isRota)
                        {
                            mTempTrans.rotation = Quaternion.Slerp(mTempTrans.rotation, m_desQuat, 0.05f);
                            if (Quaternion.Angle(mTempTrans.rotation, m_desQuat) <= 0.0f)
                            {
                                m_fEndRotaTime = 0.0f;
                                m_isRota = false;
                                m_fRotaIntervalTime = UnityEngine.Random.Range(GameDefine.TurretRotaMinTime, GameDefine.TurretRotaMaxTime);
                                if (UnityEngine.Random.Range(0, 2) == 1)
                                {
                                    m_fRotaAngle = UnityEngine.Random.Range(-GameDefine.TurretRotaMaxAngle, -GameDefine.TurretRotaMinAngle);
                                }
                                else
                                {
                                    m_fRotaAngle = UnityEngine.Random.Range(GameDefine.TurretRotaMinAngle, GameDefine.TurretRotaMaxAngle);
                                }
                            }
                            mCurrentQuaternion = mTempTrans.rotation;
                        }
                        break;
                    default:
                        break;

                }
                break;

            case DEFENSE_STATE.Desgin_State:

                break;

            case DEFENSE_STATE.Construct_State:
                // Once local time passes the finish time, the building goes back to Normal_State
                // and then finishes construction. Until then the slider and label show progress.
                if (mGameTimeManager.Local_Time > ConstructFinishTime)
                {
                    ChangeDefenseState(DEFENSE_STATE.Normal_State);

                    BuildingEndConstruct(false);
                }
                else
                {
                    TimeSpan time = ConstructFinishTime - mGameTimeManager.Local_Time;
                    float sec = (float)time.TotalSeconds;

                    // Progress is elapsed over total. With a build time of 600 s and 150 s left,
                    // the value is (600 − 150) / 600 = 0.75. The label shows the remaining seconds
                    // rounded up.
                    mTimeSlider.sliderValue = (mBuildItemInfo.Time - sec) / mBuildItemInfo.Time;

                    mTimeLable.text = HelperTool.IntSecondsToDHString(HelperTool.Ceil(sec));
                }
                break;

            case DEFENSE_STATE.Upgrade_State:
                // Same countdown as construction, but the length comes from the current level's
                // upgrade Time.
                if (mGameTimeManager.Local_Time > UpgradeFinishTime)
                {
                    ChangeDefenseState(DEFENSE_STATE.Normal_State);

                    BuildingEndUpgrade(false);
                }
                else
                {
                    TimeSpan time = UpgradeFinishTime - mGameTimeManager.Local_Time;
                    float sec = (float)time.TotalSeconds;
                    mTimeSlider.sliderValue = (DefenseLevelInfo.Time - sec) / DefenseLevelInfo.Time;
                    mTimeLable.text = HelperTool.IntSecondsToDHString(HelperTool.Ceil(sec));

                }
                break;

            case DEFENSE_STATE.Repair_State:

                break;

            case DEFENSE_STATE.Relic_State:

                break;

            // Entering Adjust_State already chose the target, because ChangeDefenseState runs
            // GetAttackTarget. Each step here turns toward that target and moves to Defense_State
            // once aimed. Tower types have no turning part and pass through at once. If there is
            // no target, the state falls back to War_State, which re-enters Adjust_State on the
            // next step and searches again.
            case DEFENSE_STATE.Adjust_State:

                WarBloodUpdate();

                if (mCurrentAttackBhv != null)
                {
                    switch (mDefenseBuildingType)
                    {
                        case DEFENSE_BUILDING_TYPE.TOWER:
                        case DEFENSE_BUILDING_TYPE.MAGIC_TOWER:
                        case DEFENSE_BUILDING_TYPE.ELECTRIC_TOWER:
                        case DEFENSE_BUILDING_TYPE.CRYSTAL_TOWER:
                            ChangeDefenseState(DEFENSE_STATE.Defense_State);
                            break;

                        case DEFENSE_BUILDING_TYPE.CANNON:
                            // On entering Adjust_State, m_isRota and m_isTilt are reset to false
                            // and act as flags that each turn is done. The cannon fires only after
                            // both the turn and the tilt reach their targets.
                            if (!m_isRota)
                            {
                                // Local rotation is compared against the absolute Euler targets
                                // built in ChangeDefenseState. Only this check sets the done
                                // flags.
                                mTempTrans.localRotation = Quaternion.Slerp(mTempTrans.localRotation, m_destQuatPoint_2, 0.05f);
                                if (Quaternion.Angle(mTempTrans.localRotation, m_destQuatPoint_2) <= 0.0f)
                                {
                                    m_isRota = true;
                                }
                                mCurrentQuaternion = mTempTrans.rotation;
                            }

                            if (!m_isTilt)
                            {
                                m_point_3.localRotation = Quaternion.Slerp(m_point_3.localRotation, m_destQuatPoint_3, 0.05f);
                                if (Quaternion.Angle(m_point_3.localRotation, m_destQuatPoint_3) <= 0.0f)
                                {
                                    m_isTilt = true;
                                }
                                m_QuatPoint_3 = m_point_3.rotation;
                            }

                            if (m_isTilt && m_isRota)
                            {
                                ChangeDefenseState(DEFENSE_STATE.Defense_State);
                            }

                            break;

                        case DEFENSE_BUILDING_TYPE.AIR_DEFENSE:
                            // Aim point for air defense. prow is the point at the enemy's height
                            // straight above or below the launcher. If the enemy is more than 1
                            // unit away from it horizontally, the aim point is pulled in to 1
                            // unit. An enemy 10 units out and 5 up is aimed at as 1 out and 5 up,
                            // so the barrel pitches about 79 degrees instead of about 27.
                            Vector3 enemyPos = mCurrentAttackBhv.ModelTransform.position;
                            Vector3 myPos = mTempTrans.transform.position;
                            Vector3 prow = myPos;
                            prow.y = enemyPos.y;
                            if (Vector3.Distance(prow, enemyPos) > 1.0f)
                            {
                                enemyPos = (enemyPos - prow).normalized * 1 + prow;
                            }
                            Quaternion cq = Quaternion.LookRotation(enemyPos - myPos);
                            mTempTrans.rotation = Quaternion.Slerp(mTempTrans.rotation, cq, 0.05f);
                            // Within 15 degrees counts as aimed. The rest of the turn is left
                            // undone when the state changes.
                            if (Quaternion.Angle(mTempTrans.rotation, cq) < 15)
                            {
                                ChangeDefenseState(DEFENSE_STATE.Defense_State);
                            }
                            break;
                        case DEFENSE_BUILDING_TYPE.TURRET:
                            // Flattening the target height to the turret's own height makes it
                            // turn only around the vertical axis.
                            Vector3 destPosTurret = mCurrentAttackBhv.ModelTransform.position;
                            Vector3 currentPosTurret = mTempTrans.transform.position;
                            destPosTurret.y = currentPosTurret.y;
                            Quaternion destTurretRotation = Quaternion.LookRotation(destPosTurret - currentPosTurret);
                            mTempTrans.rotation = Quaternion.Slerp(mTempTrans.rotation, destTurretRotation, 0.05f);
                            if (Quaternion.Angle(mTempTrans.rotation, destTurretRotation) < 15)
                            {
                                // Store the aimed rotation so LateUpdate keeps it while the attack
                                // clip plays.
                                mCurrentQuaternion = mTempTrans.rotation;

                                ChangeDefenseState(DEFENSE_STATE.Defense_State);
                            }
                            break;
                    }
                }
                else
                {
                    if (mTempTrans != null)
                    {
                        mCurrentQuaternion = mTempTrans.rotation;
                    }

                    ChangeDefenseState(DEFENSE_STATE.War_State);
                }

                break;

            // Fires at most one shot per entry into this state, then returns to War_State so the
            // target is chosen again before the next shot.
            case DEFENSE_STATE.Defense_State:

                WarBloodUpdate();

                if (mCurrentAttackBhv != null)
                {
                    // If IsStealth reports true, SetStealth(false) is called and the rest of the
                    // step is skipped. The earliest shot is then on the next step.
                    if (IsStealth())
                    {
                        SetStealth(false);
                        return;
                    }

                    // The change-target delay runs down first. Only after it has run out is the
                    // firing interval checked.
                    if (mChangeTargetWaitTime > 0.0f)
                    {
                        mChangeTargetWaitTime -= Time.deltaTime;
                    }
                    else
                    {
                        // With Internal 1.5, a shot fires on the first step where the timer
                        // exceeds 1.5, and the timer then restarts from zero.
                        if (mAttackTimer > DefenseLevelInfo.Internal)
                        {
                            mAttackTimer = 0.0f;
                            switch (mDefenseBuildingType)
                            {
                                case DEFENSE_BUILDING_TYPE.CANNON:
                                    mLaunchAnim.Play("Take 001");
                                    break;
                                case DEFENSE_BUILDING_TYPE.TURRET:
                                    mLaunchAnim.Play("attack");
                                    break;
                            }

                            // Remember who was shot, so that keeping the same target on the next
                            // Adjust pass adds no change-target delay.
                            mLastAttackBhv = mCurrentAttackBhv;

                            // Energy is taken before the shot. ConsumeEnergy also turns the
                            // particle effect off once the tower can no longer afford the next
                            // shot.
                            if (mDefenseBuildingType == DEFENSE_BUILDING_TYPE.CRYSTAL_TOWER)
                            {
                                CrystalTower_ConsumeEnergy();
                            }

                            Attack();
                            ChangeDefenseState(DEFENSE_STATE.War_State);
                        }
                    }
                }
                else
                {
                    if (mTempTrans != null)
                    {
                        mCurrentQuaternion = mTempTrans.rotation;
                    }

                    ChangeDefenseState(DEFENSE_STATE.War_State);
                }
                break;

            // A crystal tower without enough stored energy stays here and does nothing. Every
            // other type moves on to Adjust_State on each step.
            case DEFENSE_STATE.War_State:

                WarBloodUpdate();

                if (mDefenseBuildingType == DEFENSE_BUILDING_TYPE.CRYSTAL_TOWER && !CrystalTower_CanAttack())
                {
                    break;
                }

                ChangeDefenseState(DEFENSE_STATE.Adjust_State);
                break;
        }
    }

    /// <summary>
    /// The bar stays fully visible for 2 s after the last hit, then its alpha falls linearly over 1
    /// s, after which it goes back to the pool. For example, 0.25 s into the fade the alpha is
    /// 0.75. BuildingBeAttacked restarts this cycle on each hit. The bar is also turned to match
    /// ck.rotation whenever that changes.
    /// </summary>
    void WarBloodUpdate()
    {
        if (isBloodShow)
        {
            bloodTime += Time.deltaTime;
            if (startGradient)
            {
                if (bloodTime < 1.0f)
                {
                    bloodColor.a = 1.0f - bloodTime;
                    warBlood.fw_sprite.color = bloodColor;
                    warBlood.bg_sprite.color = bloodColor;
                }
                else
                {
                    isBloodShow = false;
                    startGradient = false;
                    bloodTime = 0;

                    ArmyManager.instance.ReturnWarBlood(warBlood);
                }
            }
            else
            {
                if (bloodTime > 2.0f)
                {
                    startGradient = true;
                    bloodTime = 0;
                }
            }
            if (bloodRota != ck.rotation)
            {
                bloodRota = ck.rotation;
                warBlood.tf.rotation = bloodRota;
            }
        }
    }

    /// <summary>
    /// Entry actions run before mDefenseState is assigned, so they still see the old state.
    /// </summary>
    public void ChangeDefenseState(DEFENSE_STATE state)
    {
        switch (state)
        {
            case DEFENSE_STATE.Desgin_State:

                break;

            case DEFENSE_STATE.Construct_State:

                // Recomputed on entry with the same formula as in NormalDefenseInit, so every way
                // into construction gets the same finish time.
                ConstructFinishTime = mBuildInfo.UpdStartTime.AddSeconds(mBuildItemInfo.Time);

                break;

            case DEFENSE_STATE.Upgrade_State:

                UpgradeFinishTime = mBuildInfo.UpdStartTime.AddSeconds(DefenseLevelInfo.Time);

                break;

            case DEFENSE_STATE.Repair_State:

                break;

            case DEFENSE_STATE.Relic_State:

                ShowRelic();
                break;

            case DEFENSE_STATE.Adjust_State:

                // The target is picked again on every entry to Adjust_State, which happens before
                // every shot.
                GetAttackTarget();

                if (mCurrentAttackBhv != null)
                {
                    switch (mDefenseBuildingType)
                    {
                        // Works out the cannon heading on the flat XZ plane. tempVector points
                        // from the enemy to the building. acos gives its angle from +X in 0 to π,
                        // and the cross product's y sign extends this to 0 to 2π. Subtracting π/2
                        // and mirroring with 2π − x turns it into the model's Z rotation. For an
                        // enemy due −X of the building, tempVector is +X, so acos is 0. The cross
                        // product is 0, which selects 2π. That becomes 3π/2 after the subtraction
                        // and π/2, or 90 degrees, after the mirror.
                        case DEFENSE_BUILDING_TYPE.CANNON:
                            Vector3 EnemyPos = mCurrentAttackBhv.transform.position;
                            Vector3 MyPos = SelfTF.position;

                            EnemyPos.y = 0.0f;
                            MyPos.y = 0.0f;


                            Vector3 tempVector = MyPos - EnemyPos;

                            float tempAngle = Mathf.Acos(Vector3.Dot(tempVector.normalized, Vector3.right));

                            if (Vector3.Cross(tempVector.normalized, Vector3.right).y > 0)
                            {
                                mNeedRotateAngle = tempAngle;
                            }
                            else
                            {
                                mNeedRotateAngle = (Mathf.PI * 2) - tempAngle;
                            }
                            mNeedRotateAngle -= Mathf.PI / 2.0f;

                            mNeedRotateAngle = (Mathf.PI * 2) - mNeedRotateAngle;
                            // Fresh stats for the current level, used only for the ranges below.
                            BuildingLevelConfig.DefenseLevelInfo tempData = BuildingLevelConfig.Defense_GetDictInfo(mID, mBuildInfo.Level);

                            // Extra elevation applies only when the flat distance is beyond
                            // OutsideRange. It adds 20 degrees for each full ring width
                            // (OutsideRange − InsideRange) past it. With ranges 3 and 10 and a
                            // distance of 10.7, the excess is 0.7 / 7 × 20 = 2 degrees on top of
                            // the base 5.67232.
                            float temp1 = Mathf.Abs(Vector3.Distance(EnemyPos, MyPos));
                            float tempB = 0;
                            temp1 -= (float)tempData.OutsideRange;
                            if (temp1 > 0)
                            {
                                tempB = temp1 / (tempData.OutsideRange - tempData.InsideRange) * 20;
                            }
                            else
                            {
                                tempB = 0;
                            }
                            // Both targets are absolute Euler rotations. Adjust_State compares
                            // them with the parts' local rotations.
                            m_destQuatPoint_2 = Quaternion.Euler(new Vector3(0, 0, mNeedRotateAngle * Mathf.Rad2Deg));
                            m_destQuatPoint_3 = Quaternion.Euler(new Vector3(5.67232f + tempB, 0, 0));

                            // Reset the done flags that Adjust_State uses for the cannon.
                            m_isTilt = false;
                            m_isRota = false;

                            break;
                        case DEFENSE_BUILDING_TYPE.TURRET:

                            break;
                    }

                }

                break;

            // The delay applies only when the new target differs from the last unit fired at, so
            // repeated shots at one unit are not slowed.
            case DEFENSE_STATE.Defense_State:
                if (mCurrentAttackBhv != mLastAttackBhv)
                {
                    mChangeTargetWaitTime = mBuildItemInfo.ChangeTargetWaitTime;
                }
                break;

            case DEFENSE_STATE.War_State:

                break;
        }
        mDefenseState = state;
    }


    /// <summary>
    /// Chooses the best unit inside the ring. Priority ranks first, and distance breaks ties only
    /// when allowed. The search starts from the lowest priority and float.MaxValue, so with no
    /// current target any in-range unit can qualify and the nearest one of the highest priority
    /// wins. A current target that is still alive and in range is kept unless a unit of strictly
    /// higher priority appears. Equal-priority units closer than it do not replace it, because
    /// isMinDistance stays false until such a switch. For example, with a current target of
    /// priority 2 at 5 m, another priority 2 unit at 3 m is ignored. A priority 3 unit at 8 m takes
    /// over, and any closer priority 3 unit after it wins again.
    /// </summary>
    void GetAttackTarget()
    {
        BattleBhv tempAttackBhv = null;
        float MinDistance = float.MaxValue;
        int HighestPriority = GetLowestAttackPriority();

        if (mCurrentAttackBhv != null && mCurrentAttackBhv.IsAlive())
        {
            float tempDistance = Vector3.Distance(mCurrentAttackBhv.transform.position, transform.position);

            // The ring check includes both bounds: InsideRange ≤ distance ≤ OutsideRange.
            if (tempDistance >= DefenseLevelInfo.InsideRange && tempDistance <= DefenseLevelInfo.OutsideRange)
            {
                tempAttackBhv = mCurrentAttackBhv;
                MinDistance = tempDistance;

                HighestPriority = GetAttackPriority(tempAttackBhv.BattleInfo.ID);
            }
        }

        bool isMinDistance = (tempAttackBhv == null);

        // Only invaders that pass CanAttackTarget are considered, which means alive and matching
        // this type's air or ground rule.
        foreach (BattleBhv tempBhv in ArmyManager.instance.InvaderBhvs)
        {
            if (CanAttackTarget(tempBhv))
            {
                float tempDistance = Vector3.Distance(transform.position, tempBhv.transform.position);

                if (tempDistance >= DefenseLevelInfo.InsideRange && tempDistance <= DefenseLevelInfo.OutsideRange)
                {
                    int priority = GetAttackPriority(tempBhv.DescInfo.ID);

                    if (priority > HighestPriority)
                    {
                        tempAttackBhv = tempBhv;
                        MinDistance = tempDistance;
                        HighestPriority = priority;

                        isMinDistance = true;
                    }
                    else if (isMinDistance && priority == HighestPriority)
                    {

                        if (tempDistance < MinDistance)
                        {
                            tempAttackBhv = tempBhv;
                            MinDistance = tempDistance;
                            HighestPriority = priority;
                        }
                    }
                }
            }
        }
        mCurrentAttackBhv = tempAttackBhv;
    }

    /// <summary>
    /// Spawns one projectile or effect as a child of the building and hands it the target and this
    /// building. Without a target nothing happens.
    /// </summary>
    void Attack()
    {
        if (mCurrentAttackBhv == null)
            return;

        switch(mDefenseBuildingType)
        {
            case DEFENSE_BUILDING_TYPE.TOWER:
                GameObject tempArrow = GameObject.Instantiate(ArmyManager.instance.arrow) as GameObject;
                tempArrow.transform.parent = transform;
                TowerArrowBhv tempBhv = tempArrow.AddComponent<TowerArrowBhv>();
                // Arrows start at the building position plus the level's Offset.
                tempBhv.gameObject.transform.position = transform.position + DefenseLevelInfo.Offset;
                tempBhv.init(mCurrentAttackBhv, this);
                ArmyManager.instance.GetPlayTowerShotAudio(tempBhv.transform.position);
                break;
            case DEFENSE_BUILDING_TYPE.CANNON:
                GameObject cannon = GameObject.Instantiate(ArmyManager.instance.cannon) as GameObject;
                cannon.transform.parent = transform;
                CannonBhv ballBhv = cannon.AddComponent<CannonBhv>();
                ballBhv.init(mCurrentAttackBhv, this);
                break;
            case DEFENSE_BUILDING_TYPE.AIR_DEFENSE:
                GameObject rocket = GameObject.Instantiate(ArmyManager.instance.airDefense) as GameObject;
                rocket.transform.parent = transform;
                AirDefenseBhv airDefenseBhv = rocket.AddComponent<AirDefenseBhv>();
                airDefenseBhv.init(mCurrentAttackBhv, this);
                HelperTool.PlaySound(airDefenseBhv.audio);
                break;
            case DEFENSE_BUILDING_TYPE.TURRET:
                GameObject ball = GameObject.Instantiate(ArmyManager.instance.turrentBall) as GameObject;
                ball.transform.parent = transform;
                TurrentBallBhv turrentBhv = ball.AddComponent<TurrentBallBhv>();
                turrentBhv.init(mCurrentAttackBhv, this);
                break;
            case DEFENSE_BUILDING_TYPE.MAGIC_TOWER:
                GameObject Thunderbolt = GameObject.Instantiate(ArmyManager.instance.magicTowerBall) as GameObject;
                Thunderbolt.transform.parent = transform;
                MagicTowerBallBhv magicBhv = Thunderbolt.AddComponent<MagicTowerBallBhv>();
                magicBhv.SetInfo(mCurrentAttackBhv, this);
                HelperTool.PlaySound(magicBhv.audio);
                break;
            case DEFENSE_BUILDING_TYPE.ELECTRIC_TOWER:
                GameObject Electric = GameObject.Instantiate(ArmyManager.instance.Electric) as GameObject;
                Electric.transform.parent = transform;
                // Electric and crystal towers spawn at mLaunchPoint. The crystal tower reuses
                // ElectricBhv with its own prefab.
                Electric.transform.position = mLaunchPoint.position;
                ElectricBhv tempThunder = Electric.AddComponent<ElectricBhv>();
                tempThunder.SetInfo(mCurrentAttackBhv, this);
                break;
            case DEFENSE_BUILDING_TYPE.CRYSTAL_TOWER:

                GameObject Effct = GameObject.Instantiate(ArmyManager.instance.CrystalLight) as GameObject;
                Effct.transform.parent = transform;
                Effct.transform.position = mLaunchPoint.position;
                ElectricBhv tempThunder1 = Effct.AddComponent<ElectricBhv>();
                tempThunder1.SetInfo(mCurrentAttackBhv, this);
                break;
        }
    }

    /// <summary>
    /// Attaches the manager's range ring for the current level's ranges at the building's origin.
    /// The selection and cancel handlers remove it through RemoveDefenseBuildAttackRange.
    /// </summary>
    void GetAttackRange()
    {
        Transform tempAttackRange = BuildingManager.instance.GetDefenseBuildAttackRange(DefenseLevelInfo.OutsideRange, DefenseLevelInfo.InsideRange);
        tempAttackRange.parent = SelfTF;
        tempAttackRange.localPosition = Vector3.zero;
    }
    /// <summary>
    /// 升级时资源不足的使用钻石处理
    /// </summary>
    /// <returns></returns>
    public bool UseCashForBuildUpgradeSourceNotEnough()
    {
        // One of the callbacks PE_Upgrade passes to the cash prompt, listed before PE_Upgrade
        // itself. It checks gold first, then crystal, matching how the upgrade is priced. A
        // positive balance result from SceneMain is paid with cash, and a failed payment returns
        // false. Cash-priced upgrades, or a zero balance result, return true with nothing paid.
        int require;  
        if (DefenseLevelInfo.Gold > 0)
        {
            require = mSceneMain.GetPlayerGoldBalance(DefenseLevelInfo.Gold);//可以使用的金币个数
            if (require > 0)
            {
                int Cash = 0;

                //金币消耗
                if (false == mSceneMain.PayGoldUseCashAuto(require, ref Cash))
                {
                    return false;
                }
            }
               
        }
        else if (DefenseLevelInfo.Crystal > 0)
        {
            require = mSceneMain.GetPlayerCrystalBalance(DefenseLevelInfo.Crystal);//可以使用的水晶个数
            if (require > 0)
            {
                int Cash = 0;

                //水晶消耗
                if (false == mSceneMain.PayCrystalUseCashAuto(require, ref Cash))
                {
                    return false;
                }
            }


        }
        return true;
    }

    /// <summary>
    /// 资源不足的使用钻石处理
    /// </summary>
    /// <returns></returns>
    public bool UseCashForResupply()
    {
        // Resupply version of the cash fallback. The amount is the tower's missing energy, and
        // whatever GetPlayerCrystalBalance returns for it is paid through PayCrystalUseCashAuto.
        int require = CrystalTower_GetResupplyCrystal();

        int canUse = mSceneMain.GetPlayerCrystalBalance(require);
        int Cash = 0;

        //水晶消耗
        if (false == mSceneMain.PayCrystalUseCashAuto(canUse, ref Cash))
        {
            return false;
        }

        return true;
    }

    //升级
    public override void PA_Upgrade()
    {
        // Fills the upgrade panel for this type from the current level's entry and previews the
        // next level's entry. The three bars are HP, attack and storage. Each shows current and
        // next-level values against the item's maximum. The level field is first the current level
        // and is then replaced by the previewed one.
        UIMain.DefenseUpgradeItemParams tempUniParams = mUIMain.mDefenseUpgradeParamsDict[mDefenseBuildingType];

        tempUniParams.bt = mBuildItemInfo.BuildingClass;

        tempUniParams.TimeNum = DefenseLevelInfo.Time;
        tempUniParams.name = LanguageConfig.GetText(mBuildItemInfo.Name);

        tempUniParams.level = mBuildInfo.Level;

        tempUniParams.AKType = mBuildItemInfo.AKType;
        tempUniParams.DSType = mBuildItemInfo.DSType;
        tempUniParams.Internal = DefenseLevelInfo.Internal;
        tempUniParams.RangeRadious = DefenseLevelInfo.RangeRadious;
        tempUniParams.DependCastleLevel = DefenseLevelInfo.DependCastleLevel;

        
        CalculationConsumeSourceData(ref tempUniParams.sprtype, ref tempUniParams.num , DefenseLevelInfo.Gold, DefenseLevelInfo.Crystal, DefenseLevelInfo.Cash);


        UIMain.UpgradeBarParams barData;

        barData = tempUniParams.barParams[0];
        barData.cur = DefenseLevelInfo.HP;
        barData.max = mBuildItemInfo.MaxHP;

        // Reads level + 1. GetBuildingPlayerActions offers Upgrade only below MaxLevel, which
        // keeps this within the table.
        BuildingLevelConfig.DefenseLevelInfo tempDefenseInfo = BuildingLevelConfig.Defense_GetDictInfo(mID, (byte)(mBuildInfo.Level + 1));
        
        tempUniParams.previewmodel = tempDefenseInfo.Model;
        tempUniParams.level = tempDefenseInfo.Level;

        barData.upgradecur = tempDefenseInfo.HP;
        barData.upgrademax = barData.max;

        barData = tempUniParams.barParams[1];
        barData.cur = DefenseLevelInfo.Attack;
        barData.max = mBuildItemInfo.MaxAttack;

        barData.upgradecur = tempDefenseInfo.Attack;
        barData.upgrademax = barData.max;

        barData = tempUniParams.barParams[2];
        barData.cur = DefenseLevelInfo.Storage;
        barData.max = mBuildItemInfo.MaxCrystalCapacity;

        barData.upgradecur = tempDefenseInfo.Storage;
        barData.upgrademax = barData.max;


        tempUniParams.explaintext = LanguageConfig.GetText(mBuildItemInfo.TextID);

        mUIMain.OpenDefenseUpgradePanel(tempUniParams);
    }

    //建造物详情
    public override void PA_Info()
    {
        // Same panel layout as for an upgrade, but with no preview. The third bar shows the energy
        // stored now against this level's Storage capacity.
        UIMain.DefenseInfoItemParams tempInfoParams = mUIMain.mDefenseInfoParamsDict[mDefenseBuildingType];

        tempInfoParams.bt = mBuildItemInfo.BuildingClass;

        tempInfoParams.name = LanguageConfig.GetText(mBuildItemInfo.Name);

        tempInfoParams.previewmodel = DefenseLevelInfo.Model;

        tempInfoParams.level = mBuildInfo.Level;

        tempInfoParams.AKType = mBuildItemInfo.AKType;
        tempInfoParams.AKTarget = mBuildItemInfo.AttackMode;
        tempInfoParams.Internal = DefenseLevelInfo.Internal;
        tempInfoParams.RangeRadious = DefenseLevelInfo.RangeRadious;

        UIMain.BarParams barData = null;

        barData = tempInfoParams.barParams[0];

        barData.cur = DefenseLevelInfo.HP;
        barData.max = mBuildItemInfo.MaxHP;

        barData = tempInfoParams.barParams[1];
        barData.cur = DefenseLevelInfo.Attack;
        barData.max = mBuildItemInfo.MaxAttack;

        barData = tempInfoParams.barParams[2];
        barData.cur = BuildInfo.RescStoreNum;
        barData.max = DefenseLevelInfo.Storage;


        tempInfoParams.explaintext = LanguageConfig.GetText(mBuildItemInfo.TextID);

        mUIMain.OpenDefenseInfoPanel(tempInfoParams);
    }

    /// <summary>
    /// Checks run in order: castle level, then storage capacity, then a free builder, then payment.
    /// Only the first positive price among gold, crystal and cash is charged. When gold or crystal
    /// runs short, the cash prompt gets the fallback payment and then a retry of this method, and
    /// false is returned for now. base.PE_Upgrade runs only after a successful payment.
    /// </summary>
    public override bool PE_Upgrade()
    {
        byte castleLevel = mGameData.GetHouseBuildInfo().Level;
        // For example, an upgrade needing castle level 5 with the castle at 4 shows message 150005
        // with 5 filled in.
        if (DefenseLevelInfo.DependCastleLevel > castleLevel)
        {
            List<int> tempList = new List<int>();
            tempList.Add(DefenseLevelInfo.DependCastleLevel);
            mUIMain.PopPromptMessage(150005, tempList);
            OnUpgradeCastleLevelNotEnough();
            return false;
        }

        if (DefenseLevelInfo.Gold > 0)
        {
            // A price above the storage maximum could not be paid even from full storage, so it is
            // refused before any builder or payment check.
            if (DefenseLevelInfo.Gold > mGameData.Max_Gold)
            {
                mUIMain.PopPromptMessage(150006);
                OnUpgradeMaxGoldNotEnough();
                return false;
            }
        }
        else if (DefenseLevelInfo.Crystal > 0)
        {
            if (DefenseLevelInfo.Crystal > mGameData.Max_Crystal)
            {
                mUIMain.PopPromptMessage(150006);
                OnUpgradeMaxCrystalNotEnough();
                return false;
            }
        }

        if (mSceneMain.ConsumeOneBuildierCheck())
        {
            bool flag = false;

            if (DefenseLevelInfo.Gold > 0)
            {
                flag = mSceneMain.ConsumePlayerGold(DefenseLevelInfo.Gold);

                if (flag == false)
                {
                    List<TNRB_DELEGATE> tempList = new List<TNRB_DELEGATE>();
                    tempList.Add(UseCashForBuildUpgradeSourceNotEnough);
                    tempList.Add(PE_Upgrade);
                    mBuildingManager.ShowUseCash(USECASH_TYPE.GoldNotEnough, mSceneMain.GetPlayerGoldBalance(DefenseLevelInfo.Gold), new DateTime(), tempList, null);
                }
            }
            else if (DefenseLevelInfo.Crystal > 0)
            {
                flag = mSceneMain.ConsumePlayerCrystal(DefenseLevelInfo.Crystal);

                if (flag == false)
                {
                    List<TNRB_DELEGATE> tempList = new List<TNRB_DELEGATE>();
                    tempList.Add(UseCashForBuildUpgradeSourceNotEnough);
                    tempList.Add(PE_Upgrade);
                    mBuildingManager.ShowUseCash(USECASH_TYPE.CrystalNotEnough, mSceneMain.GetPlayerCrystalBalance(DefenseLevelInfo.Crystal), new DateTime(), tempList, null);
                }
            }
            else if (DefenseLevelInfo.Cash > 0)
            {
                // Cash-priced upgrades pay through the automatic cash method and never open the
                // shortfall prompt.
                flag = mSceneMain.ConsumePlayerCashAuto(DefenseLevelInfo.Cash);
            }

            if (flag)
            {
                base.PE_Upgrade();
            }
            return flag;
        }
        else
        {
            List<TNRB_DELEGATE> tempList = new List<TNRB_DELEGATE>();
            tempList.Add(PE_Upgrade);
            mBuildingManager.ShowUseCash(USECASH_TYPE.BuildQueueNotEnough, 0, new DateTime(), tempList, null);
        }
        return false;
    }

    /// <summary>
    /// The remaining time comes from whichever countdown is running and is turned into a cash price
    /// by EC_TIME_NEED_CASH. As with the gold and crystal balance calls in this class, a positive
    /// result from the cash balance call is treated as a shortfall and sends the player to the
    /// shop. Otherwise a prompt offers BuildingAccelerate. GetBuildingPlayerActions offers this
    /// action only during construction or upgrade.
    /// </summary>
    public override void PA_FinishNow()
    {
        DateTime controlTime = new DateTime();
        if (mDefenseState == DEFENSE_STATE.Construct_State)
        {
            controlTime = ConstructFinishTime;
        }
        else if (mDefenseState == DEFENSE_STATE.Upgrade_State)
        {
            controlTime = UpgradeFinishTime;
        }

        int require = SceneMain.EC_TIME_NEED_CASH((controlTime - GameTimeManager.instance.Local_Time).TotalSeconds);

        if (SceneMain.instance.GetPlayerCashBalance(require) > 0)
        {
            mUIMain.ShowUCForGoToShop();
        }
        else
        {
            List<TNRB_DELEGATE> tempList = new List<TNRB_DELEGATE>();
            tempList.Add(BuildingAccelerate);
            mBuildingManager.ShowUseCash(USECASH_TYPE.BuildUCAcc, require, new DateTime(), tempList, null);
        }
        
    }

    /// <summary>
    /// Toggles the crystal tower between its two IDs. Any mID other than DOWN becomes DOWN. The new
    /// stats are loaded at the current level before DefenseLevelInfo is replaced, then the item
    /// info, the stored player data and the network copy are updated. The range ring is rebuilt
    /// because the two modes can have different ranges.
    /// </summary>
    public override void PA_ChangeType()
    {
        if (mID == CRYSTAL_TOWER_DOWN)
        {
            mID = CRYSTAL_TOWER_UP;

            CrystalTower_PlayUpAnim();
        }
        else
        {
            mID = CRYSTAL_TOWER_DOWN;

            CrystalTower_PlayDownAnim();
        }

        // 修改数值
        DefenseLevelInfo = BuildingLevelConfig.Defense_GetDictInfo(mID, DefenseLevelInfo.Level);

        mBuildItemInfo = BuildingConfig.GetBuildingInfo(mID);

        // 修改数据库ID数据
        mGameData.PlayerBuildInfoDict[mUnique].BuildItemID = mID;

        // 上传前也要修改上传需要的ID数据
        NetBuild.instance.BuildingModeSwitch(mUnique, mID);

        // 此处修改范围
        mBuildingManager.RemoveDefenseBuildAttackRange();
        GetAttackRange();
    }
    /// <summary>
    /// The amount is the missing energy; for example, storage 100 with 30 stored gives 70. Zero
    /// means full, and nothing happens. If the player holds enough crystal, a confirm box calls
    /// PE_Resupply. Otherwise, an amount above the crystal storage maximum is refused, and any
    /// other shortfall goes to the cash prompt.
    /// </summary>
    public override void PA_Resupply()
    {
        int canResupply = CrystalTower_GetResupplyCrystal();

        if (canResupply == 0)
        {
            return;
        }

        if (canResupply <= mGameData.Crystal)
        {
            string content = LanguageConfig.GetText(400068);
            string msg = LanguageConfig.GetText(400069);
            msg = UIMain.instance.ConvertReplaceString(msg, canResupply);

            mUIMain.OpenBoxPanel(content, msg, null, PE_Resupply, UIMain.MessageBoxType.eMBT_None);
        }
        else
        {
            if (canResupply > mGameData.Max_Crystal)
            {
                mUIMain.PopPromptMessage(150006);
                OnMaxCrystalNotEnough();
                return;
            }

            List<TNRB_DELEGATE> tempList = new List<TNRB_DELEGATE>();

            tempList.Add(UseCashForResupply);
            tempList.Add(PE_Resupply_UseCash);
            mBuildingManager.ShowUseCash(USECASH_TYPE.CrystalNotEnough, mSceneMain.GetPlayerCrystalBalance(canResupply), new DateTime(), tempList, null);
        }
    }

    /// <summary>
    /// Wraps the void PE_Resupply in a method returning bool so it fits the callback list passed to
    /// ShowUseCash.
    /// </summary>
    public bool PE_Resupply_UseCash()
    {
        PE_Resupply();

        return true;
    }

    /// <summary>
    /// The amount is worked out again here, so it matches the stored energy at the moment of
    /// confirming. The tower is filled, the UI refreshed and the server told only when the crystal
    /// payment succeeds.
    /// </summary>
    public void PE_Resupply()
    {
        int canResupply = CrystalTower_GetResupplyCrystal();

        if (mSceneMain.ConsumePlayerCrystal(canResupply))
        {
            CrystalTower_Resupply();

            mUIMain.PlayerActionReflash();

            NetBuild.instance.BuildingFillEnergy(mUnique, canResupply, DefenseLevelInfo.Storage, mGameTimeManager.Local_Time);

        }
    }


    /// <summary>
    /// Damage is scaled by the attribute table factor for this attack type against the building's
    /// defense type, then cut to an int; 40 damage at 1.5 takes 60 HP. At zero or below, the bar
    /// goes back to the pool, HP is clamped to 0 and the ruin is shown. Any other hit resets the
    /// bar to fully visible, or takes and sizes a new one, and restarts the fade timer.
    /// </summary>
    public override void BuildingBeAttacked(int damage, int akType)
    {
        if (isAlive)
        {
            HP -= (int)(damage * AttributeTableConfig.GetParameter(akType, mBuildItemInfo.DSType));
            if (HP <= 0)
            {
                if (isBloodShow)
                {
                    ArmyManager.instance.ReturnWarBlood(warBlood);
                    isBloodShow = false;
                }
                isAlive = false;
                HP = 0;
                ChangeDefenseState(DEFENSE_STATE.Relic_State);
            }
            else
            {
                if (isBloodShow)
                {
                    startGradient = false;
                    bloodTime = 0;
                    bloodColor.a = 1.0f;
                    warBlood.fw_sprite.color = bloodColor;
                    warBlood.bg_sprite.color = bloodColor;
                }
                else
                {
                    isBloodShow = true;
                    warBlood = ArmyManager.instance.GetWarBlood();
                    warBlood.tf.parent = SelfTF;
                    warBlood.tf.localPosition = new Vector3(0, mBuildItemInfo.HPHeight, 0);
                    // The bar is sized from HPLength: the background is HPLength wide and the fill
                    // 10 less, and the fill is shifted left by HPLength / 200. With HPLength 100,
                    // that gives 100, 90 and −0.5.
                    warBlood.blood_silder.fullSize = new Vector2(mBuildItemInfo.HPLength - 10, warBlood.blood_silder.fullSize.y);
                    Vector3 temp = warBlood.bg_tf.localScale;
                    temp.x = mBuildItemInfo.HPLength;
                    warBlood.bg_tf.localScale = temp;
                    temp = warBlood.fw_tf.localScale;
                    temp.x = mBuildItemInfo.HPLength - 10;
                    warBlood.fw_tf.localScale = temp;
                    bloodRota = ck.rotation;
                    warBlood.tf.rotation = bloodRota;
                    warBlood.blood_tf.localPosition = new Vector3(mBuildItemInfo.HPLength / -200.0f, 0, 0);
                }
                // The fill fraction is HP over this level's full HP, so 300 of 400 gives 0.75.
                warBlood.blood_silder.sliderValue = (float)HP / (float)DefenseLevelInfo.HP;
            }
        }
    }

    /// <summary>
    /// Starts only from Normal_State and not in design mode. base runs first, then the upgrade
    /// countdown starts. The push notice names level + 1, the level being reached.
    /// </summary>
    protected override void BuildingStartUpgrade()
    {
        if (mDefenseState == DEFENSE_STATE.Normal_State)
        {
            if (mIsDesgin == false)
            {
                base.BuildingStartUpgrade();

                ChangeDefenseState(DEFENSE_STATE.Upgrade_State);

                SceneMain.CreatePush(PUSH_TYPE.BuildUpgradeFinish_Type, mUnique, DefenseLevelInfo.Time, mBuildInfo.Level + 1, LanguageConfig.GetText(mBuildItemInfo.Name));
                BuildingManager.instance.GetPlayBuildAudioSource(SelfTF.position, "building_start");
            }
        }
    }

    /// <summary>
    /// The level is raised before the stats are reloaded, so the new level's entry is used. State 1
    /// marks the building as finished. Model parts are cached again afterwards, and a crystal tower
    /// restarts its idle clip and particle state.
    /// </summary>
    public override void BuildingEndUpgrade(bool isAcc)
    {
        mBuildInfo.Level++;
        TaskManager.instance.ReflashTask(EnumTaskCondType.ETCT_BuildLevel, mBuildInfo.BuildItemID, mBuildInfo.Level);
        mBuildInfo.State = 1;
        DefenseLevelInfo = BuildingLevelConfig.Defense_GetDictInfo(mBuildItemInfo.ID, mBuildInfo.Level);
        base.BuildingEndUpgrade(isAcc);


        GetModleData();

        if (mDefenseBuildingType == DEFENSE_BUILDING_TYPE.CRYSTAL_TOWER)
        {
            CrystalTower_Init();
        }
    }

    /// <summary>
    /// base runs before the state change, so Construct_State's entry works out the finish time
    /// after the base start.
    /// </summary>
    public override void BuildingStartConstruct()
    {
        base.BuildingStartConstruct();

        ChangeDefenseState(DEFENSE_STATE.Construct_State);

        BuildingManager.instance.GetPlayBuildAudioSource(SelfTF.position, "building_start");
    }

    /// <summary>
    /// Construction always ends at level 1, after which the same reload and model refresh as for an
    /// upgrade run.
    /// </summary>
    public override void BuildingEndConstruct(bool isAcc)
    {
        mBuildInfo.Level = 1;
        TaskManager.instance.ReflashTask(EnumTaskCondType.ETCT_BuildLevel, mBuildInfo.BuildItemID, mBuildInfo.Level);
        mBuildInfo.State = 1;
        DefenseLevelInfo = BuildingLevelConfig.Defense_GetDictInfo(mBuildItemInfo.ID, mBuildInfo.Level);
        base.BuildingEndConstruct(isAcc);

        GetModleData();
        if (mDefenseBuildingType == DEFENSE_BUILDING_TYPE.CRYSTAL_TOWER)
        {
            CrystalTower_Init();
        }
    }

    /// <summary>
    /// Removes the range ring before the base cancel runs.
    /// </summary>
    public override void CancelBuildingConstruct()
    {
        BuildingManager.instance.RemoveDefenseBuildAttackRange();

        base.CancelBuildingConstruct();
    }

    /// <summary>
    /// Refunds half the upgrade price, with integer division, so 125 gold gives 62. Gold is checked
    /// before crystal, and the cancel is reported to BuildingManager with the refunded amount and
    /// money type.
    /// </summary>
    public override void CancelBuildingUpgrade()
    {
        if (DefenseLevelInfo.Gold > 0)
        {
            int returnGold = DefenseLevelInfo.Gold / 2;

            if (SceneMain.instance.AddPlayerGold(returnGold) > 0)
            {
                UIMain.instance.PopPromptMessage(150022);
            }

            BuildingManager.instance.CancelBuilding(mUnique, GameTimeManager.instance.Local_Time, EnumMoneyType.EMT_Gold, returnGold);
        }
        else if (DefenseLevelInfo.Crystal > 0)
        {
            int returnCrystal = DefenseLevelInfo.Crystal / 2;

            if (SceneMain.instance.AddPlayerCrystal(returnCrystal) > 0)
            {
                UIMain.instance.PopPromptMessage(150020);
            }

            BuildingManager.instance.CancelBuilding(mUnique, GameTimeManager.instance.Local_Time, EnumMoneyType.EMT_Crystal, returnCrystal);
        }
        // Cash 取消升级不出钱

        base.CancelBuildingUpgrade();
    }

    /// <summary>
    /// Opens a confirm box whose text depends on whether construction or an upgrade is running.
    /// Outside both states, only base.PA_Cancel runs.
    /// </summary>
    public override void PA_Cancel()
    {
        base.PA_Cancel();

        if (mDefenseState == DEFENSE_STATE.Construct_State)
        {
            UIMain.instance.OpenBuildCancelBoxPanel(LanguageConfig.GetText(140208), LanguageConfig.GetText(131001), BuildingManager.instance.ExecuteCancel, null);
        }
        else if (mDefenseState == DEFENSE_STATE.Upgrade_State)
        {
            UIMain.instance.OpenBuildCancelBoxPanel(LanguageConfig.GetText(140208), LanguageConfig.GetText(131002), BuildingManager.instance.ExecuteCancel, null);
        }
    }

    /// <summary>
    /// A cancelled upgrade returns to Normal_State here. A cancelled construction leaves the state
    /// to the base cancel path.
    /// </summary>
    public override bool PE_Cancel()
    {
        if (mDefenseState == DEFENSE_STATE.Construct_State)
        {
            CancelBuildingConstruct();
        }
        else if (mDefenseState == DEFENSE_STATE.Upgrade_State)
        {
            CancelBuildingUpgrade();

            ChangeDefenseState(DEFENSE_STATE.Normal_State);
        }

        return true;
    }

    /// <summary>
    /// Info is always offered. While building or upgrading, Cancel and FinishNow are offered, with
    /// FinishNow priced from the time left. Otherwise Upgrade is offered below MaxLevel, and a
    /// crystal tower also gets ChangeType (0 when in DOWN mode, 1 otherwise) and Resupply priced at
    /// its missing energy.
    /// </summary>
    public override List<PlayerActionInfo> GetBuildingPlayerActions()
    {
        List<PlayerActionInfo> tempList = new List<PlayerActionInfo>();

        tempList.Add(new PlayerActionInfo(PlayerAction.Info));

        if (mDefenseState == DEFENSE_STATE.Construct_State)
        {
            tempList.Add(new PlayerActionInfo(PlayerAction.Cancel));
            tempList.Add(new PlayerActionInfo(PlayerAction.FinishNow, SceneMain.EC_TIME_NEED_CASH((ConstructFinishTime - GameTimeManager.instance.Local_Time).TotalSeconds), 3));
        }
        else if (mDefenseState == DEFENSE_STATE.Upgrade_State)
        {
            tempList.Add(new PlayerActionInfo(PlayerAction.Cancel));
            tempList.Add(new PlayerActionInfo(PlayerAction.FinishNow, SceneMain.EC_TIME_NEED_CASH((UpgradeFinishTime - GameTimeManager.instance.Local_Time).TotalSeconds), 3));
            
        }
        else
        {
            if (mBuildInfo.Level < mBuildItemInfo.MaxLevel)
            {
                tempList.Add(new PlayerActionInfo(PlayerAction.Upgrade, DefenseLevelInfo.Gold, DefenseLevelInfo.Crystal, DefenseLevelInfo.Cash));
            }
            if (mDefenseBuildingType == DEFENSE_BUILDING_TYPE.CRYSTAL_TOWER)
            {
                int GoTree = mID == CRYSTAL_TOWER_DOWN ? 0 : 1;
                tempList.Add(new PlayerActionInfo(PlayerAction.ChangeType, GoTree));
                tempList.Add(new PlayerActionInfo(PlayerAction.Resupply, CrystalTower_GetResupplyCrystal(), 2));
            }
        }

        return tempList;
    }

    /// <summary>
    /// The range ring is shown while the building is selected. The three handlers below remove it
    /// when selection ends or is cancelled.
    /// </summary>
    public override void StartCurSelectOperate()
    {
        base.StartCurSelectOperate();
        GetAttackRange();
    }

    public override void OverCurSelectOperate()
    {
        base.OverCurSelectOperate();
        BuildingManager.instance.RemoveDefenseBuildAttackRange();
    }

    public override bool OverCurSelectNewOperate()
    {
        // The ring is removed only when the base reports the operation succeeded.
        bool flag = base.OverCurSelectNewOperate();
        if (flag)
        {
            BuildingManager.instance.RemoveDefenseBuildAttackRange();
        }
        return flag;
    }

    public override void CancelCurSelectNewOperate()
    {
        base.CancelCurSelectNewOperate();
        BuildingManager.instance.RemoveDefenseBuildAttackRange();
    }

    /// <summary>
    /// When the base acceleration succeeds, the running countdown is ended at once with isAcc true.
    /// The state goes to Normal first, the same order the countdown path in DefenseStateUpdate
    /// uses.
    /// </summary>
    public override bool BuildingAccelerate()
    {
        if (base.BuildingAccelerate())
        {

            if (mDefenseState == DEFENSE_STATE.Construct_State)
            {
                ChangeDefenseState(DEFENSE_STATE.Normal_State);

                BuildingEndConstruct(true);
            }
            else if (mDefenseState == DEFENSE_STATE.Upgrade_State)
            {
                ChangeDefenseState(DEFENSE_STATE.Normal_State);

                BuildingEndUpgrade(true);
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Hides every particle child under the model before the base ruin display.
    /// </summary>
    protected override void ShowRelic()
    {
        Transform tempTrans = LevelModel.transform.Find("particle");
        if (tempTrans != null)
        {
            List<Transform> tempChildList = HelperTool.GetChildrenTransform(tempTrans, true);
            foreach (Transform tempTF in tempChildList)
            {
                tempTF.active = false;
            }
        }

        base.ShowRelic();
    }


    /// <summary>
    /// Caches the turning parts only in the Normal and Visit scenes. The battle scenes get theirs
    /// from InitWarModelPoints instead.
    /// </summary>
    void GetModleData()
    {
        if (mSceneMain.SceneState == SceneMain.SCENE_STATE.Normal_State
             || mSceneMain.SceneState == SceneMain.SCENE_STATE.Visit_State)
        {

            switch (mDefenseBuildingType)
            {
                case DEFENSE_BUILDING_TYPE.CANNON:
                    mTempTrans = LevelModel.Find("building/fbx_cannon/Point01/Point02");
                    m_point_3 = LevelModel.Find("building/fbx_cannon/Point01/Point02/Point03");
                    mCurrentQuaternion = mTempTrans.rotation;

                    m_QuatPoint_3 = m_point_3.rotation;

                    break;
                case DEFENSE_BUILDING_TYPE.TURRET:
                    mTempTrans = LevelModel.Find("building/fbx_turret/Point01/Point02");
                    mCurrentQuaternion = mTempTrans.rotation;

                    break;

                case DEFENSE_BUILDING_TYPE.AIR_DEFENSE:

                    break;
            }
        }
    }

    /// <summary>
    /// Dead units are never targets. Cannon and turret hit only ground units, and air defense only
    /// air units. A crystal tower in UP mode hits only ground units, and in DOWN mode any unit.
    /// Every other type hits any unit.
    /// </summary>
    public bool CanAttackTarget(BattleBhv bhv)
    {
        if (!bhv.IsAlive())
        {
            return false;
        }

        bool isAir = bhv.IsAirUnit();

        switch (mDefenseBuildingType)
        {
            case DEFENSE_BUILDING_TYPE.CANNON:
            case DEFENSE_BUILDING_TYPE.TURRET:
                return !isAir;

            case DEFENSE_BUILDING_TYPE.AIR_DEFENSE:
                return isAir;
            case DEFENSE_BUILDING_TYPE.CRYSTAL_TOWER:
                if (mID == CRYSTAL_TOWER_UP)
                {
                    return !isAir;
                }
                else
                {
                    return true;
                }
            default:
                return true;
        }
    }

    #region CrystalTower专用函数

    /// <summary>
    /// Plays the idle clip for the current mode. In the Pass scene the tower starts with full
    /// energy. The particle effect is on only when one shot's Cost is stored.
    /// </summary>
    void CrystalTower_Init()
    {
        mLaunchAnim = LevelModel.Find("building").GetChild(0).animation;
        if (mID == CRYSTAL_TOWER_DOWN)
        {
            mLaunchAnim.Play("down_idle");
        }
        else
        {
            mLaunchAnim.Play("up_idle");
        }

        if (SceneMain.instance.SceneState == SceneMain.SCENE_STATE.Pass_State)
        {
            CrystalTower_Resupply();
        }

        CrystalTower_EnableParticle(CrystalTower_CanAttack());
    }

    /// <summary>
    /// The transition clip plays and the idle clip is queued behind it, so the tower settles into
    /// the new mode's idle.
    /// </summary>
    void CrystalTower_PlayUpAnim()
    {
        mLaunchAnim.Play("down_up");
        mLaunchAnim.PlayQueued("up_idle");
    }

    void CrystalTower_PlayDownAnim()
    {
        mLaunchAnim.Play("up_down");
        mLaunchAnim.PlayQueued("down_idle");
    }

    void CrystalTower_EnableParticle(bool enable)
    {
        LevelModel.Find("crystaltowers_1").gameObject.SetActiveRecursively(enable);
    }

    /// <summary>
    /// Missing energy is capacity minus stored energy; Storage 100 with 40 stored gives 60.
    /// </summary>
    int CrystalTower_GetResupplyCrystal()
    {
        return DefenseLevelInfo.Storage - BuildInfo.RescStoreNum;
    }

    void CrystalTower_Resupply()
    {
        BuildInfo.RescStoreNum = DefenseLevelInfo.Storage;

        CrystalTower_EnableParticle(true);
    }

    /// <summary>
    /// The tower can fire only if one full shot's Cost is stored: 25 stored at a Cost of 10 allows
    /// two more shots, leaving 5.
    /// </summary>
    bool CrystalTower_CanAttack()
    {
        return BuildInfo.RescStoreNum >= DefenseLevelInfo.Cost;
    }

    /// <summary>
    /// Called once per shot from Defense_State. The particle effect goes off as soon as the next
    /// shot can no longer be paid for. In a live battle the spent energy is also reported to
    /// WarManager.
    /// </summary>
    void CrystalTower_ConsumeEnergy()
    {
        BuildInfo.RescStoreNum -= DefenseLevelInfo.Cost;
        if (!CrystalTower_CanAttack())
        {
            CrystalTower_EnableParticle(false);
        }

        // 如果是战斗场景，将耗损的能量传至WarManager保存
        if (mSceneMain.SceneState == SceneMain.SCENE_STATE.War_State)
        {
            WarManager.instance.AddBuildEnergyConsume(mUnique, DefenseLevelInfo.Cost);
        }
    }

    #endregion
}
