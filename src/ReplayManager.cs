/*
 * Records a battle as a list of actions, each stamped with the fixed-update frame it happened on,
 * together with a snapshot of buildings, debris and mine positions. It can save all of this as
 * gzip-compressed XML for upload and later play it back. To record, BeforeRecord resets the
 * counters and seeds Random, StartRecord copies the building and debris data, AddAction stamps
 * each action with the current frame, and FixedUpdate advances the frame and the elapsed time.
 * Upload calls Save into a memory stream and posts it. Download fetches a replay by a URL built
 * from the user id, Load rebuilds the actions and scene data, and StartReplay restores the scene
 * and the random seed. During Replay, FixedUpdate counts the time down and fires each action whose
 * frame has been reached; the single mState field gates every one of these paths.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.GZip;

/// <summary>
/// 重演管理器，记录用户的操作信息，可以存储到文件，以便回放
/// </summary>
public class ReplayManager : MonoBehaviour
{
    /// <summary>
    /// When true, Save also writes the uncompressed XML to origin.xml, and DownloadCoroutine writes
    /// the raw downloaded bytes to download.gz.
    /// </summary>
    private static readonly bool DEBUG = false;
    /// <summary>
    /// Check asks the server about at most this many reports per request. Any report past this
    /// count keeps the disabled look that Check gives every report first.
    /// </summary>
    private static readonly int REPLAY_CHECK_COUNT = 4;

    /// <summary>
    /// FixedUpdate returns at once in Idle and BeforeRecord, so mFrame advances only in Record,
    /// Replay and Download.
    /// </summary>
    private enum State
    {
        Idle,           // 空闲
        BeforeRecord,   // 开始之前一刻，用以初始化状态
        Record,         // 录像
        Replay,         // 回放
        Download,       // 下载录像
    }

    // 行为类型
    public enum ActionType
    {
        /// <summary>
        /// These numbers are written as the TP attribute and read back by Action.FromXml, so
        /// replays that are already saved depend on them not changing.
        /// </summary>
        CreateSoldier = 1,
        CreateMagic = 2,
        SoldierHurt = 3,                // 士兵伤害
        BuildingHurt = 4,               // 建筑伤害
        CreateMonster = 5,        // 敌方野怪创建
    }

    // 操作
    public abstract class Action
    {
        /// <summary>
        /// This is the value of mFrame when AddAction stored the action. During replay the action
        /// fires on the first fixed step where mFrame has reached it.
        /// </summary>
        public int Frame;            // 第几帧

        // 将Action存储到Xml
        protected abstract void DoToXml(XmlElement xml);

        // 从Xml中读取Action状态
        protected abstract void DoFromXml(XmlElement xml);

        // 操作动作
        public abstract void ReplayAction();

        /// <summary>
        /// The base class writes the element name and the FM frame attribute; each subclass's
        /// DoToXml adds TP and its own fields to the same element.
        /// </summary>
        public XmlElement ToXml(XmlDocument document)
        {
            XmlElement xml = document.CreateElement("A");
            xml.SetAttribute("FM", Frame.ToString());
            DoToXml(xml);

            return xml;
        }

        /// <summary>
        /// Picks the subclass from the TP attribute, then fills Frame and lets the subclass read
        /// its own attributes. Parse exceptions are not caught here; they reach the caller of Load,
        /// and DownloadCoroutine catches them.
        /// </summary>
        public static Action FromXml(XmlElement xml)
        {
            Action action = null;
            ActionType type = (ActionType)int.Parse(xml.GetAttribute("TP"));
            switch (type)
            {
                case ActionType.CreateSoldier:
                    action = new Action_CreateSoldier();
                    break;
                case ActionType.CreateMagic:
                    action = new Action_CreateMagic();
                    break;
                case ActionType.SoldierHurt:
                    action = new Action_SoldierHurt();
                    break;
                case ActionType.BuildingHurt:
                    action = new Action_BuildingHurt();
                    break;
                case ActionType.CreateMonster:
                    action = new Action_CreateMonster();
                    break;
            }

            action.Frame = int.Parse(xml.GetAttribute("FM"));
            action.DoFromXml(xml);
            return action;
        }
    }

    // 创建士兵/战车
    public class Action_CreateSoldier : Action
    {
        public int Id;
        public byte Level;
        public Vector3 Pos;
        public BattleBhv.ECamps Camps;

        protected override void DoToXml(XmlElement xml)
        {
            xml.SetAttribute("TP", ((int)ActionType.CreateSoldier).ToString());
            xml.SetAttribute("ID", Id.ToString());
            xml.SetAttribute("LV", Level.ToString());
            // Vector3.ToString produces a parenthesised, comma-separated form, and ParseVector3
            // strips that form back apart when the replay is loaded.
            xml.SetAttribute("PS", Pos.ToString());
            xml.SetAttribute("CP", ((int)Camps).ToString());
        }

        protected override void DoFromXml(XmlElement xml)
        {
            Id = int.Parse(xml.GetAttribute("ID"));
            Level = byte.Parse(xml.GetAttribute("LV"));
            Pos = ReplayManager.ParseVector3(xml.GetAttribute("PS"));
            Camps = (BattleBhv.ECamps)int.Parse(xml.GetAttribute("CP"));
        }

        public override void ReplayAction()
        {
            // Replaying a creation goes through the same ArmyManager call as live play, so the
            // units spawned here can receive the later SoldierHurt actions.
            ArmyManager.instance.CreateSoldier(Pos, Id, Level, Camps);
        }
    }

    // 创建魔法
    public class Action_CreateMagic : Action
    {
        public int Id;
        public int Level;
        public Vector3 Pos;

        protected override void DoToXml(XmlElement xml)
        {
            xml.SetAttribute("TP", ((int)ActionType.CreateMagic).ToString());
            xml.SetAttribute("ID", Id.ToString());
            xml.SetAttribute("LV", Level.ToString());
            xml.SetAttribute("PS", Pos.ToString());
        }

        protected override void DoFromXml(XmlElement xml)
        {
            Id = int.Parse(xml.GetAttribute("ID"));
            Level = int.Parse(xml.GetAttribute("LV"));
            Pos = ReplayManager.ParseVector3(xml.GetAttribute("PS"));
        }

        public override void ReplayAction()
        {
            MagicManager.Instance.CastMagic(Id, Level, Pos);
        }
    }

    // 士兵伤害
    public class Action_SoldierHurt : Action
    {
        public int Id;
        public int AttackValue;
        public int AttackType;

        protected override void DoToXml(XmlElement xml)
        {
            xml.SetAttribute("TP", ((int)ActionType.SoldierHurt).ToString());
            xml.SetAttribute("ID", Id.ToString());
            xml.SetAttribute("AV", AttackValue.ToString());
            xml.SetAttribute("AT", AttackType.ToString());
        }

        protected override void DoFromXml(XmlElement xml)
        {
            Id = int.Parse(xml.GetAttribute("ID"));
            AttackValue = int.Parse(xml.GetAttribute("AV"));
            AttackType = int.Parse(xml.GetAttribute("AT"));
        }

        public override void ReplayAction()
        {
            // Id is used as an index into SoldierUniqueList, so it only finds the right unit when
            // soldiers are created in the same order as during recording. An index past the end of
            // the list, or a null entry, means the hit is skipped.
            if (ArmyManager.instance.SoldierUniqueList.Count <= Id)
                return;

            BattleBhv bhv = ArmyManager.instance.SoldierUniqueList[Id];
            if (bhv == null)
                return;

            bhv.BeAttackByReplay(AttackValue, AttackType);
        }
    }

    // 建筑伤害
    public class Action_BuildingHurt : Action
    {
        public int Id;
        public int AttackValue;
        public int AttackType;

        protected override void DoToXml(XmlElement xml)
        {
            xml.SetAttribute("TP", ((int)ActionType.BuildingHurt).ToString());
            xml.SetAttribute("ID", Id.ToString());
            xml.SetAttribute("AV", AttackValue.ToString());
            xml.SetAttribute("AT", AttackType.ToString());
        }

        protected override void DoFromXml(XmlElement xml)
        {
            Id = int.Parse(xml.GetAttribute("ID"));
            AttackValue = int.Parse(xml.GetAttribute("AV"));
            AttackType = int.Parse(xml.GetAttribute("AT"));
        }

        public override void ReplayAction()
        {
            BuildingInfo info;
            // Buildings are looked up by key in BuildingInfoDict. A key that is missing during
            // replay means the hit is dropped.
            if (!BuildingManager.instance.BuildingInfoDict.TryGetValue(Id, out info))
                return;

            info.BuildingControl.BeAttackedByReplay(AttackValue, AttackType);
        }
    }

    public class Action_CreateMonster : Action
    {
        public int Id;
        public byte Level;
        public Vector3 Pos;
        public BattleBhv.ECamps Camps;
        public byte Quality;
        public byte Rarity;


        protected override void DoToXml(XmlElement xml)
        {
            xml.SetAttribute("TP", ((int)ActionType.CreateMonster).ToString());
            xml.SetAttribute("ID", Id.ToString());
            xml.SetAttribute("LV", Level.ToString());
            xml.SetAttribute("PS", Pos.ToString());
            xml.SetAttribute("CP", ((int)Camps).ToString());
            xml.SetAttribute("QT", Quality.ToString());
            xml.SetAttribute("RT", Rarity.ToString());
        }

        protected override void DoFromXml(XmlElement xml)
        {
            Id = int.Parse(xml.GetAttribute("ID"));
            Level = byte.Parse(xml.GetAttribute("LV"));
            Pos = ReplayManager.ParseVector3(xml.GetAttribute("PS"));
            Camps = (BattleBhv.ECamps)int.Parse(xml.GetAttribute("CP"));
            Quality = byte.Parse(xml.GetAttribute("QT"));
            Rarity = byte.Parse(xml.GetAttribute("RT"));
        }

        public override void ReplayAction()
        {
            ArmyManager.instance.CreateMonster(Pos, Id, Level,Quality, Rarity,Camps,0);
        }
    }


    // 固定播放速度百分数
    private static readonly float[] SPEEDS = new float[] { 1f, 2f, 3f };
    /// <summary>
    /// This indexes into SPEEDS. ChangeSpeed cycles it, and SetSpeedIndex applies it to
    /// Time.timeScale.
    /// </summary>
    private int mSpeedIndex;
    private static readonly int DEFAULT_SPEED_INDEX = 0;

    // 录像开始的若干帧不处理,留够时间加载资源以及播放特效
    private static readonly int DELAY_FRAME = 50;
    // 录像加载之后暂停几帧再开始
    private static readonly float DELAY_TIME = 2f;

    /// <summary>
    /// sInstance is assigned only in the Instance getter. The first access creates a new GameObject
    /// that carries the component.
    /// </summary>
    private static ReplayManager sInstance = null;
    public static ReplayManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new GameObject("ReplayManager").AddComponent<ReplayManager>();
            }

            return sInstance;
        }
    }

    #region 界面相关

    private GameObject mPanel;                   // 回放界面
    private GameObject mChangeSpeedBtn;          // 改变速度界面
    private UILabel mChangeSpeedBtnLabel;        // 改变速度的标签

    private UILabel mTimeLabel;                  // 时间标签
    private UILabel mTimeDescLabel;              // 时间描述标签

    private GameObject mRestartBtn;               // 重新开始按钮

    /// <summary>
    /// Caches the replay panel's children by their names. Any method that touches mPanel, the
    /// labels or the buttons needs Start to have run, which is why ResumeForRelogin checks mPanel
    /// for null.
    /// </summary>
    void Start()
    {
        mPanel = UIReference.instance.ReplayPanel.gameObject;
        mChangeSpeedBtn = mPanel.transform.FindChild("ChangeSpeedBtn").gameObject;
        mChangeSpeedBtnLabel = mChangeSpeedBtn.transform.FindChild("Label").GetComponent<UILabel>();
        mTimeLabel = mPanel.transform.FindChild("Time").GetComponent<UILabel>();
        mTimeDescLabel = mPanel.transform.FindChild("TimeLabel").GetComponent<UILabel>();
        mRestartBtn = mPanel.transform.FindChild("RestartBtn").gameObject;
    }

    #endregion

    // 是否处于录像状态(包括录像开始之前)
    public bool IsRecord()
    {
        // BeforeRecord counts as recording, so AddAction accepts actions even before StartRecord
        // is called.
        return mState == State.Record || mState == State.BeforeRecord;
    }

    /// <summary>
    /// Moves Idle → BeforeRecord → Record while recording, Download → Replay when playing back, and
    /// back to Idle through Stop.
    /// </summary>
    private State mState = State.Idle;

    // 时间
    // 如果是Record,从0开始计时
    // 如果是Replay,重演时间
    private float mTime = 0;
    // 录像结束的时间，重演的时候使用
    private float mReplayTime = 0;

    // 帧数
    // Record以及Replay都从0开始计时
    private int mFrame = 0;

    // 已经操作到第几个Action了
    private int mActionIndex;

    // 操作列表
    private List<Action> mActions = new List<Action>();

    // 随机数种子
    private int mRandomSeed = 0;

#region 场景回放信息

    /// <summary>
    /// StartRecord fills the building and debris snapshot, or Load fills it from a downloaded file.
    /// StartReplayAfterShade then hands it to GameData as the enemy scene.
    /// </summary>
    private Dictionary<int, dataprotocol.CntUserBuildInfo> mBuildings = new Dictionary<int, dataprotocol.CntUserBuildInfo>();
    private Dictionary<int, dataprotocol.CntUserDebrisInfo> mDebris = new Dictionary<int, dataprotocol.CntUserDebrisInfo>();
    /// <summary>
    /// Only Load fills these mine lists. Save writes the mine positions from GameData's enemy
    /// stores instead.
    /// </summary>
    private List<CIntPair> mGoldStore = new List<CIntPair>();
    private List<CIntPair> mCrystalStore = new List<CIntPair>();

#endregion

    /// <summary>
    /// Frames are counted in FixedUpdate, and Unity calls FixedUpdate more often per real second
    /// when Time.timeScale is higher. So at 2x or 3x speed the frame-stamped actions still line up
    /// with the simulation, and Time.deltaTime here is scaled game time.
    /// </summary>
    void FixedUpdate()
    {
        if (mState == State.Idle || mState == State.BeforeRecord)
            return;

        // 重演
        if (mState == State.Replay)
        {
            // The zero check comes before the decrement. On the step where mTime reaches zero, due
            // actions still run and the label shows zero; EndReplay runs on the following step.
            if (mTime <= 0f)
            {
                EndReplay();
                return;
            }

            mTime -= Time.deltaTime;
            // The clamp matters because ShowTimeLabel hides the labels only when the time is
            // exactly zero.
            mTime = Mathf.Max(mTime, 0f);
            ShowTimeLabel(mTime);

            // Fires every action with Frame ≤ mFrame, in list order. The list is in recording
            // order, so the frames never decrease. Because mFrame starts at -50, an action
            // recorded at frame 0 fires on the 51st fixed step of the replay.
            while (mActionIndex < mActions.Count && mFrame >= mActions[mActionIndex].Frame)
            {
                var action = mActions[mActionIndex];
                ++mActionIndex;
                action.ReplayAction();
            }
        }

        // 录像
        if (mState == State.Record)
        {
            mTime += Time.deltaTime;
        }

        // The increment comes after the replay loop, so an action recorded while mFrame was n
        // replays on the step where mFrame equals n.
        mFrame++;
    }

    private void ShowTimeLabel(float time)
    {        
        // The time is floored to whole seconds, so 12.7 shows as 12.
        mTimeLabel.text = HelperTool.IntSecondsToString(Mathf.FloorToInt(time));
        // The labels are toggled only when their visibility has to change. A positive time shows
        // both, and exactly zero hides both.
        if (time > 0 && !mTimeLabel.gameObject.active)
        {
            mTimeLabel.gameObject.active = true;
            mTimeDescLabel.gameObject.active = true;
        }
        else if (time == 0 && mTimeLabel.gameObject.active)
        {
            mTimeLabel.gameObject.active = false;
            mTimeDescLabel.gameObject.active = false;
        }
    }

    // 恢复到重演前的状态，为了重登陆
    public void ResumeForRelogin()
    {
        // mPanel is still null if Start has not run, and in that case there is no replay UI to
        // reset.
        if (mPanel == null)
        {
            return;
        }

        // Stops first so that FixedUpdate no longer fires actions, then puts timeScale back to 1x
        // before the panel is hidden.
        Stop();
        SetSpeedIndex(DEFAULT_SPEED_INDEX);

        mPanel.SetActiveRecursively(false);

        if (ArmyManager.instance != null)
        {
            ArmyManager.instance.Exist();
        }
    }

    /// <summary>
    /// 开始录像之前调用一次
    /// 如果录像开始时不需要做任何操作(比如传递信息给服务器)，可以直接调用StartRecord
    /// </summary>
    public void BeforeRecord()
    {
        // Counters and the action list are reset here, so every recording starts at frame 0 with
        // no leftover actions.
        mTime = 0;
        mFrame = 0;

        mActions.Clear();
        mState = State.BeforeRecord;

        // 由于重演时会产生随机结果(暂定)，为了一致，用当前帧率初始化随机数种子
        // 要在开始录像之前设置
        mRandomSeed = Time.frameCount;
        // The seed comes from Time.frameCount, so it changes from one recording to the next. Save
        // writes it, and StartReplayAfterShade applies it again so that the replay draws the same
        // random values.
        UnityEngine.Random.seed = mRandomSeed;
    }

    /// <summary>
    /// 开始录像
    /// </summary>
    public void StartRecord()
    {
        // Switching to Record lets FixedUpdate start counting frames and time. Any actions added
        // during BeforeRecord keep frame 0.
        mState = State.Record;

        mBuildings.Clear();
        // Each building is copied field by field. Save writes only the ID, item ID, level,
        // position, store amount and state, so the other copied fields carry over only when the
        // local recording is replayed directly.
        foreach (KeyValuePair<int, dataprotocol.CntUserBuildInfo> pair in BuildingManager.instance.PlayerBuildInfoDict)
        {
            dataprotocol.CntUserBuildInfo build = new dataprotocol.CntUserBuildInfo();
            build.BuildID = pair.Value.BuildID;
            build.BuildItemID = pair.Value.BuildItemID;
            build.IsWreck = pair.Value.IsWreck;
            build.LastRescOutTime = pair.Value.LastRescOutTime;
            build.Level = pair.Value.Level;
            build.PosX = pair.Value.PosX;
            build.PosY = pair.Value.PosY;
            build.RescStoreNum = pair.Value.RescStoreNum;
            build.State = pair.Value.State;
            build.UpdStartTime = pair.Value.UpdStartTime;

            mBuildings.Add(pair.Key, build);
        }

        // Each debris entry is copied into a new object, so later changes to the player's debris do
        // not alter the snapshot.
        mDebris = new Dictionary<int, dataprotocol.CntUserDebrisInfo>();
        // These entries are copied field by field as well. Save writes every field copied here
        // except nothing beyond ID, item ID, position and state.
        foreach (KeyValuePair<int, dataprotocol.CntUserDebrisInfo> pair in BuildingManager.instance.PlayerDebrisInfoDict)
        {
            dataprotocol.CntUserDebrisInfo info = new dataprotocol.CntUserDebrisInfo();
            info.DebrisID = pair.Value.DebrisID;
            info.DebrisItemID = pair.Value.DebrisItemID;
            info.PosX = pair.Value.PosX;
            info.PosY = pair.Value.PosY;
            info.State = pair.Value.State;

            mDebris.Add(pair.Key, info);
        }
    }

    /// <summary>
    /// 开始重演，时间从录像时间加上DELAY_TIME开始倒数
    /// </summary>
    public void StartReplay()
    {
        // The real setup runs as the callback once the loading shade is up, so the scene can be
        // rebuilt while it is hidden.
        LoadingShadeScript.instance.StartLoadingShade(StartReplayAfterShade);
    }

    // 加载页面之后，重演开始
    private void StartReplayAfterShade()
    {
        // 创建一个新的ArmyManager，防止积压
        ArmyManager.CreateInstance();
        // 提前将战争宣告结束的标志设为真
        // 这样不要求用户具有留守部队也能重演
        // 会导致重演的时候(不确定)123资源为0,动画部分初始界面为灰色的问题
        ArmyManager.instance.WarOverClearSoilder();

        // The scene, the enemy data and the building war state are set up before mState becomes
        // Replay, so the first replayed action finds the units and buildings it needs.
        SceneMain.instance.StartReplay();

        // 设置复仇场景信息
        GameData.instance.EnemyBuildInfoDict = mBuildings;
        GameData.instance.EnemyDebrisInfoDict = mDebris;
        GameData.instance.EnemyGoldStore = mGoldStore;
        GameData.instance.EnemyCrystalStore = mCrystalStore;

        BuildingManager.instance.GoToWarState();
        UIMain.instance.ShowHideMainUIPanel(false);

        mPanel.SetActiveRecursively(true);
        mRestartBtn.SetActiveRecursively(false);
        mChangeSpeedBtn.SetActiveRecursively(true);

        // The replay starts DELAY_FRAME steps before frame 0 and with DELAY_TIME seconds added to
        // the clock. For a 90-second recording the countdown starts at 92.
        mState = State.Replay;
        mFrame = -DELAY_FRAME;
        mActionIndex = 0;
        mTime = mReplayTime + DELAY_TIME;

        // 设置速度为默认
        SetSpeedIndex(DEFAULT_SPEED_INDEX);

        // The seed is applied after the scene setup, so random draws made during setup do not
        // shift the sequence the replayed actions see.
        UnityEngine.Random.seed = mRandomSeed;
        LoadingShadeScript.instance.EndLoadingShade();
    }

    /// <summary>
    /// 重新开始重演
    /// </summary>
    public void RestartReplay()
    {
        // Stop runs before the clearing, so FixedUpdate cannot fire actions on the army and magic
        // being torn down. StartReplay then resets the frame, the action index and the seed.
        mRestartBtn.SetActiveRecursively(false);
        SetSpeedIndex(DEFAULT_SPEED_INDEX);

        Stop();

        MagicManager.Instance.Clear();
        ArmyManager.instance.Exist();

        StartReplay();
    }

    /// <summary>
    /// 结束重演，显示重新开始按钮
    /// </summary>
    public void EndReplay()
    {
        // FixedUpdate calls this when the countdown reaches zero, and CheckWarOver and ReturnHome
        // call it too. It resets the speed and the state, shows the restart button and hides the
        // speed button.
        SetSpeedIndex(DEFAULT_SPEED_INDEX);

        Stop();
        ShowTimeLabel(0f);

        mRestartBtn.SetActiveRecursively(true);
        mChangeSpeedBtn.SetActiveRecursively(false);

        // 播放录像的过程中，将ArmyManager的战争宣告结束的标志设为真
        ArmyManager.instance.WarOverClearSoilder();
    }

    /// <summary>
    /// 结束重演，返回主界面
    /// </summary>
    public void ReturnHome()
    {
        // Ending the replay first puts the state back to Idle and the timeScale back to 1x before
        // the home scene loads behind the shade.
        EndReplay();
        mPanel.SetActiveRecursively(false);

        LoadingShadeScript.instance.StartLoadingShade(ReturnHomeAfterShade);
    }

    private void ReturnHomeAfterShade()
    {
        UIMain.instance.ShowHideMainUIPanel(true);
        // This clears the flag that Download set, which it otherwise clears only in
        // CancelDownload.
        ChatManager.instance.isReply = false;

        SceneMain.instance.DataProcessReflash();
        SceneMain.instance.ChangeSceneState(SceneMain.SCENE_STATE.Normal_State);

        // 之前已经提前清空了，但是在Replay的过程中又会生成大量的ArmyManager.instance.WarOverClearSoilder();
        // 因此返回时必须再清掉
        ArmyManager.instance.Exist();
        // The army is cleared before BuildingManager switches back to the player's own buildings.
        BuildingManager.instance.WarOverGoToMyCounty();

        UIMain.instance.ChangeUIState(UIMain.UI_State.Main_State);
        LoadingShadeScript.instance.EndLoadingShade();
    }

    /// <summary>
    /// 停止回放或录像
    /// </summary>
    public void Stop()
    {
        // Only the state changes here. Callers that also need normal speed call SetSpeedIndex
        // themselves.
        mState = State.Idle;
    }

    /// <summary>
    /// 开始记录行为,只有以Record为状态的时候才会被调用
    /// </summary>
    public void AddAction(Action action)
    {
        // Actions are dropped unless the manager is in BeforeRecord or Record. While in
        // BeforeRecord, mFrame stays 0, so all those actions replay together on frame 0.
        if (!IsRecord())
            return;

        action.Frame = mFrame;
        mActions.Add(action);
    }

    // 存储行为到Xml和附属数据信息到Xml,然后存储到流中，需要进行压缩
    void Save(Stream s)
    {
        // The document has a root element with Seed and Time attributes and the child lists AS,
        // BS, DS, GSS and CSS. Load reads the same names, so these names have to match it.
        XmlDocument document = new XmlDocument();

        document.AppendChild(document.CreateXmlDeclaration("1.0", null, null));

        XmlElement root = document.CreateElement("root");
        document.AppendChild(root);

        root.SetAttribute("Seed", mRandomSeed.ToString());
        // While recording, mTime counts up, so this value is the recording's length. Load reads it
        // into mReplayTime, which sets the length of the countdown.
        root.SetAttribute("Time", mTime.ToString());

        // 存储行为
        XmlElement actions = document.CreateElement("AS");
        root.AppendChild(actions);
        foreach (var action in mActions)
        {
            var xml = action.ToXml(document);
            actions.AppendChild(xml);
        }

        // 存储建筑数据
        XmlElement builds = document.CreateElement("BS");
        root.AppendChild(builds);
        foreach (KeyValuePair<int, dataprotocol.CntUserBuildInfo> pair in mBuildings)
        {
            XmlElement xml = document.CreateElement("B");
            builds.AppendChild(xml);

            xml.SetAttribute("UN", pair.Key.ToString());
            xml.SetAttribute("ID", pair.Value.BuildID.ToString());
            xml.SetAttribute("IID", pair.Value.BuildItemID.ToString());
            xml.SetAttribute("LV", pair.Value.Level.ToString());
            xml.SetAttribute("X", pair.Value.PosX.ToString());
            xml.SetAttribute("Y", pair.Value.PosY.ToString());
            xml.SetAttribute("RS", pair.Value.RescStoreNum.ToString());
            xml.SetAttribute("ST", pair.Value.State.ToString());
        }

        // 存储废墟数据
        XmlElement debris = document.CreateElement("DS");
        root.AppendChild(debris);
        foreach (KeyValuePair<int, dataprotocol.CntUserDebrisInfo> pair in mDebris)
        {
            XmlElement xml = document.CreateElement("D");
            debris.AppendChild(xml);

            xml.SetAttribute("UN", pair.Key.ToString());
            xml.SetAttribute("ID", pair.Value.DebrisID.ToString());
            xml.SetAttribute("IID", pair.Value.DebrisItemID.ToString());
            xml.SetAttribute("X", pair.Value.PosX.ToString());
            xml.SetAttribute("Y", pair.Value.PosY.ToString());
            xml.SetAttribute("ST", pair.Value.State.ToString());
        }

        // 金矿
        XmlElement goldStores = document.CreateElement("GSS");
        root.AppendChild(goldStores);
        // The mine positions come from GameData's current enemy stores, not from mGoldStore or
        // mCrystalStore.
        foreach (var store in GameData.instance.EnemyGoldStore)
        {
            XmlElement xml = document.CreateElement("GS");
            goldStores.AppendChild(xml);

            xml.SetAttribute("X", store.x.ToString());
            xml.SetAttribute("Y", store.y.ToString());
        }

        // 水晶矿
        XmlElement crystalStores = document.CreateElement("CSS");
        root.AppendChild(crystalStores);
        foreach (var store in GameData.instance.EnemyCrystalStore)
        {
            XmlElement xml = document.CreateElement("CS");
            crystalStores.AppendChild(xml);

            xml.SetAttribute("X", store.x.ToString());
            xml.SetAttribute("Y", store.y.ToString());
        }

        if (DEBUG)
        {
            document.Save("origin.xml");
        }

        // Level 9 is the strongest gzip compression. Finish writes the remaining compressed data
        // and the gzip trailer without closing s, so UploadCoroutine can still read the stream
        // afterwards.
        GZipOutputStream gzip = new GZipOutputStream(s);
        gzip.SetLevel(9);

        document.Save(gzip);
        gzip.Finish();
    }

    // 从流中读取Xml，然后读取行为状态以及附属数据信息
    public void Load(Stream s)
    {
        // Every collection is cleared before parsing. If a parse throws partway through, the
        // collections keep whatever was read up to that point.
        mActions.Clear();
        mBuildings.Clear();
        mDebris.Clear();
        mGoldStore.Clear();
        mCrystalStore.Clear();

        XmlDocument document = new XmlDocument();

        document.Load(s);

        // The indexer returns the first child element with that name. A file without a root
        // element gives null here, and the GetAttribute call that follows then throws.
        XmlElement root = document["root"];

        mRandomSeed = int.Parse(root.GetAttribute("Seed"));
        mReplayTime = float.Parse(root.GetAttribute("Time"));

        // 读取行为状态
        foreach (XmlElement xml in root["AS"].ChildNodes)
        {
            // Actions are added in file order, which is the recording order that the FixedUpdate
            // loop relies on.
            var action = Action.FromXml(xml);
            mActions.Add(action);
        }

        // 读取建筑状态
        foreach (XmlElement xml in root["BS"].ChildNodes)
        {
            int key = int.Parse(xml.GetAttribute("UN"));
            dataprotocol.CntUserBuildInfo info = new dataprotocol.CntUserBuildInfo();
            info.BuildID = int.Parse(xml.GetAttribute("ID"));
            info.BuildItemID = int.Parse(xml.GetAttribute("IID"));
            // The level and state are parsed as byte, so a value outside 0–255 throws.
            info.Level = byte.Parse(xml.GetAttribute("LV"));
            info.PosX = int.Parse(xml.GetAttribute("X"));
            info.PosY = int.Parse(xml.GetAttribute("Y"));
            info.RescStoreNum = int.Parse(xml.GetAttribute("RS"));
            info.State = byte.Parse(xml.GetAttribute("ST"));

            mBuildings.Add(key, info);
        }

        // 读取废墟状态
        foreach (XmlElement xml in root["DS"].ChildNodes)
        {
            int key = int.Parse(xml.GetAttribute("UN"));
            dataprotocol.CntUserDebrisInfo info = new dataprotocol.CntUserDebrisInfo();
            info.DebrisID = int.Parse(xml.GetAttribute("ID"));
            info.DebrisItemID = int.Parse(xml.GetAttribute("IID"));
            // Debris positions are parsed as short, while building positions are parsed as int.
            info.PosX = short.Parse(xml.GetAttribute("X"));
            info.PosY = short.Parse(xml.GetAttribute("Y"));
            info.State = byte.Parse(xml.GetAttribute("ST"));

            mDebris.Add(key, info);
        }

        // 读取金矿 老的录像文件*没有这个节点
        if (root["GSS"] != null)
        {
            // A file without the GSS or CSS element is still accepted, and the mine list stays
            // empty.
            foreach (XmlElement xml in root["GSS"].ChildNodes)
            {
                CIntPair info = new CIntPair();
                info.x = int.Parse(xml.GetAttribute("X"));
                info.y = int.Parse(xml.GetAttribute("Y"));

                mGoldStore.Add(info);
            }
        }

        // 读取水晶矿
        if (root["CSS"] != null)
        {
            foreach (XmlElement xml in root["CSS"].ChildNodes)
            {
                CIntPair info = new CIntPair();
                info.x = int.Parse(xml.GetAttribute("X"));
                info.y = int.Parse(xml.GetAttribute("Y"));

                mCrystalStore.Add(info);
            }
        }
    }


    // 从服务器下载录像
    public void Download(int userId, string fileName)
    {
        // A second call while a download is running is ignored. The state stays Download until
        // StartReplay switches it to Replay or CancelDownload resets it.
        if (mState == State.Download)
            return;

        mState = State.Download;

        // The chat button is hidden while the download runs, and CancelDownload shows it again if
        // anything fails.
        ChatManager.instance.isReply = true;
        ChatManager.instance.ChatOpenPanelBtn.SetActiveRecursively(false);

        string url = GetReplayUrl(userId, fileName);

        StartCoroutine(DownloadCoroutine(url));
    }

    // 下载录像的协程
    private System.Collections.IEnumerator DownloadCoroutine(string url)
    {
        print("download:" + url);
        WWW www = new WWW(url);
        // The coroutine resumes once the request has finished, whether it succeeded or failed.
        yield return www;

        print("download over ");

        // 如果有错误，表示下载失败
        if (www.error != null)
        {
            Debug.LogError("下载录像失败:" + www.error);
            CancelDownload();
        }
        else
        {
            if (DEBUG)
            {
                System.IO.File.WriteAllBytes("download.gz", www.bytes);
            }

            bool loadSuccess = true;
            // 载入数据
            try
            {
                // The gzip stream decompresses as XmlDocument.Load reads it. This means a bad
                // archive and bad XML both show up as exceptions inside this try block.
                using (MemoryStream s = new MemoryStream(www.bytes))
                {
                    GZipInputStream gz = new GZipInputStream(s);
                    Load(gz);
                }
            }
            catch (Exception e)
            {
                Debug.LogError("读取录像失败:" + e.Message);
                loadSuccess = false;
            }

            if (loadSuccess)
            {
                // 如果读取成功了，点击按钮导致界面切换，但是UI_State没有
                // 强行把登陆界面隐藏，战报界面显示.
                UIMain.instance.CloseBattleReportPanel();
                UIMain.instance.ChangeUIState(UIMain.UI_State.Main_State);

                // The state stays Download until the shade callback sets Replay.
                StartReplay();
            }
            else
            {
                CancelDownload();
            }
        }
    }

    // 下载或读取失败时恢复下载前的状态
    private void CancelDownload()
    {
        // This only undoes what Download set. Collections that were partly filled by a failed Load
        // are left as they are.
        mState = State.Idle;
        ChatManager.instance.isReply = false;
        ChatManager.instance.ChatOpenPanelBtn.SetActiveRecursively(true);
    }

    // 将录像上传到服务器
    public void Upload(int userId, string fileName)
    {
        // Upload does not check mState. It saves whatever actions and snapshot are in memory when
        // it is called.
        StartCoroutine(UploadCoroutine(userId, fileName));
    }

    // 上传录像的协程
    private System.Collections.IEnumerator UploadCoroutine(int userId, string fileName)
    {
        MemoryStream s = new MemoryStream();
        Save(s);

        byte[] data = s.ToArray();

        WWWForm form = new WWWForm();
        // The server gets three form fields: the target user, the video name, and the compressed
        // bytes.
        form.AddField("SaveToUserID", userId);
        form.AddField("VideoName", fileName);
        form.AddBinaryData("FightVideo", data);

        print(string.Format("upload UserId:{0},FileName:{1}", userId, fileName));
        WWW www = new WWW(GameDefine.REPLAY_UPLOAD_PATH, form);
        yield return www;

        print("upload over " + www.error);
        if (www.error == null)
            print(WWW.UnEscapeURL(www.text));
    }

    /// <summary>
    /// Every report is disabled first. Only reports among the first REPLAY_CHECK_COUNT that the
    /// server confirms get enabled again, so a failed request leaves all of them disabled.
    /// </summary>
    public void Check(List<UIMain.ReportInfo> infos)
    {
        if (infos.Count == 0) 
            return;

        // 将所有的后面的三角变为不可选
        for (int i = 0; i < infos.Count; i++)
        {
            SetReportReplayEnable(infos[i], false);
        }

        int count = infos.Count;
        if (count > REPLAY_CHECK_COUNT)
            count = REPLAY_CHECK_COUNT;

        // GetRange makes a new list, so the coroutine keeps its own sublist even if the caller
        // changes infos.
        StartCoroutine(CheckCoroutine(infos.GetRange(0, count)));
    }

    private System.Collections.IEnumerator CheckCoroutine(List<UIMain.ReportInfo> infos)
    {
        string[] replayNames = new string[infos.Count];
        for (int i = 0; i < replayNames.Length; i++)
        {
            replayNames[i] = infos[i].userFightReportInfo.VideoName;
        }

        int userId = GameData.instance.UserID;
        // The names are joined with semicolons, so three names a, b and c are sent as "a;b;c".
        string checkList = GenerateCheckList(replayNames);

        print(string.Format("CheckReplay UserId:{0}, CheckList:{1}", userId, checkList));
        WWWForm form = new WWWForm();
        form.AddField("UserID", userId);
        form.AddField("CheckList", checkList);

        WWW www = new WWW(GameDefine.REPLAY_CHECK_PATH, form);
        yield return www;

        // When the request fails, result stays empty. ParseCheckResult then returns an empty
        // dictionary, and no report is enabled.
        string result = string.Empty;
        if (www.error != null)
        {
            print("check over:"+www.error);
        }
        else
        {
            result = WWW.UnEscapeURL(www.text);
            print("check over:" + result);
        }

        var replays = ParseCheckResult(result);
        foreach (var info in infos)
        {
            if (replays.ContainsKey(info.userFightReportInfo.VideoName))
            {
                SetReportReplayEnable(info, true);
            }
        }
    }

    // 如果可以看录像
    // 设置按钮的为可选状态，z设为-1
    // 设置按钮为不可选状态，replayDisable的z为0
    // 否则
    // 设置按钮的z为1000
    // 设置按钮为不可选状态，replayDisable的z设为-1
    private void SetReportReplayEnable(UIMain.ReportInfo info, bool enable)
    {
        // Only the z of the two children changes; x and y stay as they were. The two children
        // always get opposite values from -1 and 1000, so exactly one of them is at -1.
        Transform t = info.second.transform.FindChild("replay");
        t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, enable ? -1 : 1000);

        t = info.second.transform.FindChild("replayDisable");
        t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, enable ? 1000 : -1);
    }

    /// <summary>
    /// An empty array gives an empty string. Check returns early for an empty list, so this never
    /// sends an empty list.
    /// </summary>
    private string GenerateCheckList(string[] replayNames)
    {
        // 格式： 6;4;3;1
        // 请求查询的四个录像需要放到一个请求列表中
        return string.Join(";", replayNames);
    }

    // 每一个录像后面跟一个等于号再跟标志
    // 标志为1表示有录像，0标志没有录像
    // 每次最多查询4条，依次不确定几个值
    // 格式如下: 1121735_20120622025903.solrotor=1;1011753_20130103134432.solrotor=0;
    private Dictionary<string, bool> ParseCheckResult(string result)
    {
        // Empty pieces are dropped by RemoveEmptyEntries, so a trailing semicolon is harmless.
        // Each remaining piece is split at '='. For example, "a=1;b=0;" gives a dictionary that
        // holds only a, because names with any value other than "1" are never added.
        var dict = new Dictionary<string, bool>();
        string[] array = result.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (var pair in array)
        {
            string[] kv = pair.Split(new char[] { '=' });
            string key = kv[0];
            string value = kv[1];

            if (value == "1")
            {
                dict.Add(key, true);
            }
        }

        return dict;
    }

    public void CheckWarOver()
    {
        // The replay ends as soon as the building query with type -2 returns no entries.
        List<BuildingInfo> buildings = BuildingManager.instance.ApplyBuildingInfoListByType(-2);
        if (buildings.Count <= 0)
        {
            EndReplay();
        }
    }

    public void ChangeSpeed()
    {
        // Wraps from the last index back to 0, so repeated taps go 1x → 2x → 3x → 1x.
        int index = mSpeedIndex + 1;
        if (index >= SPEEDS.Length)
        {
            index = 0;
        }

        SetSpeedIndex(index);
    }

    public void SetSpeedIndex(int index)
    {
        mSpeedIndex = index;

        // 以多少倍播放
        float speed = SPEEDS[mSpeedIndex];
        // timeScale scales game time, so FixedUpdate runs more often per real second and the
        // countdown falls faster in real time.
        Time.timeScale = speed;
        // The button label shows the multiplier, for example "X 2".
        mChangeSpeedBtnLabel.text = string.Format("X {0}", speed);
    }

    // 解析坐标(传入的参数形如(123.2, -111.4, 99.23)
    public static Vector3 ParseVector3(string s)
    {
        // Drops the first and last character, which are the parentheses. For "(1.5, -2, 3)" this
        // gives "1.5, -2, 3", which splits into "1.5", " -2" and " 3". float.Parse accepts the
        // leading spaces.
        s = s.Substring(1, s.Length - 2);
        string[] ss = s.Split(new char[] { ',' });
        return new Vector3(float.Parse(ss[0]), float.Parse(ss[1]), float.Parse(ss[2]));
    }

    // 下载地址 + 用户ID每两位一级目录 + 文件名.solrotor
    private string GetReplayUrl(int userId, string fileName)
    {
        // The user id is padded to an even length so it splits into two-digit folders.
        string url = GameDefine.REPLAY_DOWNLOAD_PATH;
        string sUserId = userId.ToString();
        int digit = sUserId.Length;
        // Pads to an even length so the id splits into two-digit folders. For example, 12345
        // becomes "012345", giving "01/23/45/" plus the file name and ".solrotor".
        if (digit % 2 == 1)
        {
            // Prepending "0" to userId gives the same digits as sUserId with one more, so the
            // length becomes even.
            sUserId = "0" + userId;
        }

        // Each pair of digits becomes one folder level. A six-digit id gives three folder levels.
        for (int i = 0; i < sUserId.Length / 2; i++)
        {
            url += sUserId.Substring(i * 2, 2) + "/";
        }

        url += fileName + ".solrotor";

        print("GetReplayPath:" + url);

        return url;
    }

    // 自己的userId_yyyyMMddHHmmss
    public string GenerateFileName()
    {
        // The D4 and D2 formats zero-pad each part, so the date section always has 14 digits and
        // sorts in time order.
        DateTime time = GameTimeManager.instance.Local_Time;
        string date = string.Format("{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}",
            time.Year, time.Month, time.Day,
            time.Hour, time.Minute, time.Second);

        return string.Format("{0}_{1}", GameData.instance.UserID, date);
    }
}
