/*
 * Runs the summoned-beast screens of an NGUI interface: summoning at an altar, the management list
 * with paging and decomposition, and the info, upgrade, evolution and reward panels. Player
 * actions come in through the public button methods. These check local GameData, then either
 * change it directly or send a request through NetBeast. The matching OK or Fail method applies
 * the reply to GameData and refreshes the panel that SwitchBeastUI last opened. The isrespond flag
 * blocks further summon, upgrade and batch-decompose requests until a reply sets it back. Beasts
 * are addressed by a pair: the key into GameData.PracticeBeastInfoDict and the index in that
 * entry's PracticeBeastInfoList. midi/midj hold the pair for the selected beast and exidi/exidj
 * for the beast bound to the current cage.
 */
using System;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using dataprotocol;
using protocol;

/// <summary>
/// A single scene component. Other code reaches it through the static instance property, and most
/// of its fields are inspector references to NGUI widgets grouped by panel.
/// </summary>
public class SummonedBeastManager : MonoBehaviour
{
    /// <summary>
    /// Set by Start. It is also filled lazily by the instance getter when that getter is read
    /// before Start has run.
    /// </summary>
    private static SummonedBeastManager sInstance;
    /// <summary>
    /// Indexed by rarity - 1 everywhere in this class. Rarity 1 uses element 0, so every shown
    /// rarity must lie between 1 and the array length.
    /// </summary>
    public Texture[] BeastIconBac;
    private GameData mGameData;
    private SceneMain mSceneMain;
    private BeastState beaststate = BeastState.NoneBeast;
    /// <summary>
    /// The panel currently open. SwitchBeastUI updates it, and UpdataBeastUI and CloseBeastUI
    /// branch on it.
    /// </summary>
    private BeastUIState myBeastUIState = BeastUIState.Close;
    /// <summary>
    /// The state that was open before the most recent SwitchBeastUI call; it is passed to
    /// CloseLastUI.
    /// </summary>
    private BeastUIState LastUIstate = BeastUIState.Close;
    /// <summary>
    /// Summon results waiting to be shown one at a time by SummoneBeastInfo, which reads the entry
    /// at summonNum. SummoneResult lays the whole list out on the reward panel and then empties it.
    /// </summary>
    public List<CntUserBeastInfo> SummonBeastInfoList = new List<CntUserBeastInfo>();
    /// <summary>
    /// The BeastIDs of the spare copies sent with an evolution request. EvolutionBeast clears and
    /// refills it before each send.
    /// </summary>
    public PtIntList beastid = new PtIntList();
    /// <summary>
    /// False while a summon, upgrade or batch-decompose request is waiting for its reply. The
    /// request methods return early while it is false, and the reply handlers set it back to true.
    /// </summary>
    private bool isrespond = true;
    /// <summary>
    /// Background tints used by SetBeastBGColor for rarities 4, 3 and 2. Other rarities keep the
    /// template's own colour.
    /// </summary>
    private static readonly Color RARITY_COLOR_YELLOW = new Color32(255, 253, 207, 255);
    private static readonly Color RARITY_COLOR_BLUE = new Color32(221, 228, 255, 255);
    private static readonly Color RARITY_COLOR_GREEN = new Color32(211, 255, 211, 255);

    #region 面板界面

    public Transform CloseBtn = null;
    public Transform BackBtn = null;
	public GameObject BeastCallinBtn = null;
    public GameObject BeastRecoverBtn = null;

    public GameObject SummonedBeastPanel = null;
    public GameObject BackPanel = null;
    public GameObject BeastEvolutionPanel = null;
    public GameObject BeastInfoPanel = null;
    public GameObject BeastManagementPanel = null;
    public GameObject BeastSummonePanel = null;
    public GameObject BeastUpGradePanel = null;

    public GameObject BeastRewardPanel = null;
    public GameObject BeastReward = null;
    public Transform BeastRewardInfo = null;
    public GameObject LotteryAgainBtn = null;
    public GameObject DecompositionSureBtn = null;
    public GameObject EntDecompositionModeBtn = null;
    public GameObject NextBeastPageBt = null;
    public GameObject LastBeastPageBt = null;
    public GameObject BackNormalModeBtn = null;
    public GameObject WillgetMarrow = null;
    public UILabel WillgetMarrowLabel = null;
    public GameObject NextBeastBtn = null;

    #endregion
    #region BeastManagement

    public GameObject ItemsBtns = null;
    public GameObject ItemsParent = null;
    public GameObject ItemParent = null; 
    public Transform BeastItemPanel = null;

    public GameObject mBeastPreviewModle = null;//预览界面召唤兽模型
    public GameObject mBuildPreviewModle = null;//建筑模型

    /// <summary>
    /// Tells ShowBeastList that cards from an earlier build still exist and must be destroyed
    /// before the list is rebuilt.
    /// </summary>
    public bool isHavaBeastList = false;
    public UILabel mGuildScore = null;
    public UILabel BeastPageNum = null;
    /// <summary>
    /// The number of spare copies EvolutionBeast found. EvolutionBeastOK reuses it to index mcount
    /// from the end.
    /// </summary>
    private int count = 0;

    /// <summary>
    /// One entry per list card, in build order. A card's button name is its index here, so the
    /// button handlers look up the beast's dictionary pair from this list.
    /// </summary>
    private List<BeastItem> beastItemList = null;//鼠标点击控制列表
    /// <summary>
    /// Page roots: each one holds up to 20 cards. It differs from beastItemList above only by
    /// letter case.
    /// </summary>
    private List<Transform> BeastItemList = null;
    //init BeastItemlist
    private Vector3 mStartPosition = new Vector3(0, 40, 0);
    /// <summary>
    /// Card j on a page sits at mStartPosition - mDeltaPosition * j. For example, j = 3 gives y =
    /// 40 - 255 = -215.
    /// </summary>
    private Vector3 mDeltaPosition = new Vector3(0, 85, 0);

    /// <summary>
    /// Spare copies gathered by EvolutionBeast in list order. The copies sent with the request, and
    /// later removed in EvolutionBeastOK, are taken from its end.
    /// </summary>
    List<CntUserBeastInfo> mcount = new List<CntUserBeastInfo>();    
    /// <summary>
    /// Dictionary pairs picked for decomposition, stored as float Vector2 values (x = dictionary
    /// key, y = list index) and cast back to int when read.
    /// </summary>
    private List<Vector2> DecomposeBeastDicID = new List<Vector2>();

    public bool isbatchDecomposition = false;
    /// <summary>
    /// The number of decomposition replies received. When it equals the count of
    /// DecomposeBeastDicID, the batch is complete.
    /// </summary>
    int decomposebeastnum = 0;
    /// <summary>
    /// The running marrow total of the current decomposition selection, shown in
    /// WillgetMarrowLabel.
    /// </summary>
    int willgetMarrow = 0;

    #endregion
    #region BeastInfo

    /// <summary>
    /// The index into BeastItemList of the page now shown. BeastManagement resets it to 0, and the
    /// page methods wrap it around.
    /// </summary>
    public int beastpage = 0;
    //EX
    public BuildingBeast CurBuildingBeast = null;
    /// <summary>
    /// The cage this screen was opened for. A beast counts as the cage's active beast when its
    /// State is true and its BindCages equals this value.
    /// </summary>
    public int mBindCages = 0;    
    public int whichSummoneBeast = 0;
    /// <summary>
    /// The index of the next SummonBeastInfoList entry to show. SummoneResult and the tenth shown
    /// result both reset it to 0.
    /// </summary>
    public int summonNum = 0;

    public MonsterNpcBhv mMonster = null;
    public CntUserBeastInfo mBeast = null;//为卡片里选中的ID
    public CntUserBeastInfo ExBeast = null;//为当前出战
    /// <summary>
    /// An exidi of 0 means no beast is bound to the cage. CallinButton, InfoButton, BeastRelease
    /// and RecoverTimeDisplay all test for that value.
    /// </summary>
    public int midi = 0, midj = 0;//卡片内ID
    public int exidi = 0, exidj = 0;//出战ID

    /// <summary>
    /// 出战兽的个人信息
    /// </summary>
    public UILabel EX_AttackValue = null;//当前攻击力
    public UISlider EX_CurAttackValueBar = null;//当前攻击力进度条   
    public UILabel EX_HPValue = null;//当前血量           
    public UISlider EX_CurHPValueBar = null;//当前血量进度条

    public UILabel EX_EXPValue = null;//当前经验值（画骨）      
    public UISlider EX_CurEXPValueBar = null;//当前经验值（画骨）进度条

    public UISprite EX_BeastIcon = null;//图片
    public UISlicedSprite EX_BeastIconBac = null;//品阶背景    
    public UILabel EX_BeastLevel = null;//当前等级
    public UILabel EX_BeastName = null;//名字

    public UILabel EX_BeastStatus = null;//训练，休息，或者工作状态
    public UILabel EX_RecoverTime = null;

    public Transform EX_BeastQuality = null;//星星图标

    #endregion
    #region SummoneInfo

    public UILabel BeastNum = null;//召唤兽数量

    /// <summary>
    /// 召唤兽信息
    /// </summary>
    public UILabel SI_AttackAttribute = null;//攻击属性
    public UILabel SI_AttackCD = null;//攻击CD
    public UILabel SI_AttackHobby = null;//攻击爱好
    public UILabel SI_AttackMode = null;//攻击模式
    public UILabel SI_AttackTarget = null;//攻击对象
    public UILabel SI_DefenseType = null;//防御类型
    public UILabel SI_MoveSpeed = null;//移动速度 
    public UILabel SI_PracticeTime = null;//修炼周期
    /// <summary>
    ///  目前称号
    /// </summary>
    public UILabel SI_AttackValue = null;//当前攻击力
    public UISlider SI_CurAttackValueBar = null;//当前攻击力进度条   
    public UISlider SI_NextAttackValueBar = null;//下一级攻击力进度条进度条
    public UILabel SI_HPValue = null;//当前血量           
    public UISlider SI_CurHPValueBar = null;//当前血量进度条
    public UISlider SI_NextHPValueBar = null;//下一级血量进度条
    public UILabel SI_EXPValue = null;//当前经验值（画骨）      
    public UISlider SI_CurEXPValueBar = null;//当前经验值（画骨）进度条
    public UISlider SI_NextEXPValueBar = null;//下一级经验值（画骨）进度条
    public UISprite SI_BeastIcon = null;//图片
    public UISlicedSprite SI_BeastIconBac = null;//品阶背景    
    public UILabel SI_BeastLevel = null;//当前等级
    public UILabel SI_BeastName = null;//名字
    public UILabel SI_BeastStatus = null;//训练，休息，或者工作状态
    public UILabel SI_RecoverTime = null;
    public Transform SI_BeastQuality = null;//星星图标

    #endregion
    #region BeastUpgrade

    /// <summary>
    ///  信息
    /// </summary>
    public UILabel UP_AttackAttribute = null;//攻击属性
    public UILabel UP_AttackCD = null;//攻击CD
    public UILabel UP_AttackHobby = null;//攻击爱好
    public UILabel UP_AttackMode = null;//攻击模式
    public UILabel UP_AttackTarget = null;//攻击对象
    public UILabel UP_DefenseType = null;//防御类型
    public UILabel UP_MoveSpeed = null;//移动速度 
    public UILabel UP_PracticeTime = null;//修炼周期
    /// <summary>
    ///  目前称号
    /// </summary>
    public UILabel UP_AttackValue = null;//当前攻击力
    public UISlider UP_CurAttackValueBar = null;//当前攻击力进度条   
    public UISlider UP_NextAttackValueBar = null;//下一级攻击力进度条进度条
    public UILabel UP_HPValue = null;//当前血量           
    public UISlider UP_CurHPValueBar = null;//当前血量进度条
    public UISlider UP_NextHPValueBar = null;//下一级血量进度条
    public UILabel UP_EXPValue = null;//当前经验值（画骨）      
    public UISlider UP_CurEXPValueBar = null;//当前经验值（画骨）进度条
    public UISlider UP_NextEXPValueBar = null;//下一级经验值（画骨）进度条
    public UISprite UP_BeastIcon = null;//图片
    public UISprite UP_BeastIcon1 = null;//图片1
    public UILabel UP_BeastLevel = null;//当前等级
    public UILabel UP_BeastLevel1 = null;//下级等级
    public Transform UP_BeastQuality = null;//星星图标
    public Transform UP_BeastQuality1 = null;//星星图标
    public UISlicedSprite UP_BeastIconBac = null;//品阶背景
    public UISlicedSprite UP_BeastIconBac1 = null;//品阶背景
    public UIGrayscale2 UP_BeastUpBtn = null;//升级按钮
    public UILabel UP_NeedEXP = null;//升级需要骨髓的数量

    #endregion
    #region BeastEvolution

    public UILabel EV_AttackValue = null;//当前攻击力
    public UISlider EV_CurAttackValueBar = null;//当前攻击力进度条   
    public UISlider EV_NextAttackValueBar = null;//下一级攻击力进度条进度条
    public UILabel EV_HPValue = null;//当前血量           
    public UISlider EV_CurHPValueBar = null;//当前血量进度条
    public UISlider EV_NextHPValueBar = null;//下一级血量进度条
    public UILabel EV_EXPValue = null;//当前经验值（画骨）      
    public UISlider EV_CurEXPValueBar = null;//当前经验值（画骨）进度条
    public UISlider EV_NextEXPValueBar = null;//下一级经验值（画骨）进度条
    public UISprite EV_BeastIcon = null;//图片
    public UISprite EV_BeastIcon1 = null;//图片1
    public UISlicedSprite EV_BeastIconBac = null;//品阶背景
    public UISlicedSprite EV_BeastIconBac1 = null;//品阶背景
    public UILabel EV_BeastLevel = null;//当前等级
    public UILabel EV_BeastLevel1 = null;//下级等级
    public Transform EV_BeastQuality = null;//星星图标
    public Transform EV_BeastQuality1 = null;//星星图标

    public UISprite[] NecessaryBeastIcom = null;
    public UILabel[] NecessaryBeastLevel = null;//等级
    public GameObject[] NecessaryBeastisHave = null;//已经激活的生物
    public Transform[] Ev_NecessaryBeastQuality = null;
    public UISprite[] Ev_NecessaryBeastIconBac = null;
    public GameObject NecessaryBeast = null;

    public UIGrayscale2 EV_BeastEvBtn = null;
    public UILabel EV_EvolutionCost = null;

    #endregion
    #region RewardInfo

    public SummonePattern suPattern = SummonePattern.Cash;
    public Transform[] RewardBeastInfo = null;
    public GameObject RewardBeast = null;

    #endregion    

    /// <summary>
    /// Lazy lookup: the first read before Start finds the scene object named "SummonedBeastPanel"
    /// and caches its component.
    /// </summary>
    public static SummonedBeastManager instance
    {
        get 
        {
            if (sInstance == null)
            {
                sInstance = GameObject.Find("SummonedBeastPanel").GetComponent<SummonedBeastManager>();
            }
            return sInstance;
        
        }
    }

    public BeastUIState CurUIState
    {
        get { return myBeastUIState; }
    }

    /// <summary>
    /// mGameData and mSceneMain are set only here, so every member that reads them depends on Start
    /// having run first.
    /// </summary>
    private void Start()
    {
        sInstance = this;
        mGameData = GameData.instance;
        mSceneMain = SceneMain.instance;
    }

    /// <summary>
    /// Refreshes the recovery countdown labels every frame.
    /// </summary>
    private void Update()
    {
        RecoverTimeDisplay();
    }

    /// <summary>
    /// Pins the close button to the right edge and the back button to the left edge of a screen
    /// W_width units wide; W_width &gt;&gt; 1 is half the width. For example, W_width = 960 puts
    /// the close button at x = 449 and the back button at x = -420.
    /// </summary>
    public void BeastUIAdaption(float xscale, int W_width)
    {
        Vector3 position = CloseBtn.localPosition;
        position.x = (W_width >> 1) - 31;
        CloseBtn.localPosition = position;

        position = BackBtn.localPosition;
        position.x =   60 - (W_width >> 1);
        BackBtn.localPosition = position;
    }

    /// <summary>
    /// 召唤兽信息
    /// </summary>
    public void BeastInfo(int idi, int idj)
    {
        SetBeastInfo(idi, mBeast.Level, mBeast.Ququality, mBeast.Rarity);
    }
    /// <summary>
    /// 升级界面
    /// </summary>
    public void BeastUPInfo(int idi, int idj)
    {
        SetBeastUPInfo(idi, mBeast.Level, mBeast.Ququality, mBeast.Rarity);
    }
    /// <summary>
    /// 进化界面
    /// </summary>
    public void BeastEVInfo(int idi, int idj)
    {
        SetBeastEVInfo(idi, mBeast.Level, mBeast.Ququality, mBeast.Rarity);
    }

    /// <summary>
    /// 出战兽个人详情
    /// </summary>
    public void BeastEXInfo(int idi, int idj)
    {
        if (idi != 0)
        {
            SetBeastEXInfo(idi, ExBeast.Level, ExBeast.Ququality, ExBeast.Rarity);
        }
        else
        {
            SetBeastEXInfo(idi, 1, 1, 1);
        }
    }

    /// <summary>
    /// 召唤兽的详细信息
    /// </summary>
    private void SetBeastInfo(int id, int level, int quality, int rarity)
    {
        if (level >= mBeast.C_MaxLevel)
        {
            level = mBeast.C_MaxLevel;
        }
        if (level <= 0) level = 1;
        // Battle stats depend on id, quality and rarity, while the descriptive info depends on id
        // alone.
        BeastBattleInfo AttrInfo = BeastConfig.GetAttrInfo(id, quality, rarity);
        BeastDescribeInfo DesInfo = BeastConfig.GetInfo(id);
        SI_AttackAttribute.text = LanguageConfig.GetText(190309);
        // C# evaluates + from left to right, so whether AKInterval and AKSpeed are added or joined
        // as text depends on their types.
        SI_AttackCD.text = AttrInfo.AKInterval + AttrInfo.AKSpeed + "s";
        SI_AttackHobby.text = UIMain.instance.ConvertAKTargetToString(DesInfo.AKTarget);
        SI_DefenseType.text = LanguageConfig.GetText(190309);
        // Picks the text for key 190400 + 3 when the beast has a positive attack range, and 190400
        // + 1 otherwise.
        SI_AttackMode.text = LanguageConfig.GetText(190400 + (DesInfo.AKRange > 0 ? 3 : 1));
        SI_AttackTarget.text = LanguageConfig.GetText(190102);
        SI_MoveSpeed.text = AttrInfo.MoveSpeed.ToString();
        SI_PracticeTime.text = HelperTool.IntSecondsToDHString(AttrInfo.TrainTime);
        SI_AttackValue.text = mBeast.AKValue.ToString();
        SI_CurAttackValueBar.sliderValue = BeastConfig.GetInfoAK(id, quality, level, rarity) / BeastConfig.GetMaxAK(id, quality, rarity);
        SI_NextAttackValueBar.sliderValue = 0;
        SI_HPValue.text = mBeast.HPValue.ToString();
        // Multiplying by 1.0f forces a float division, so the bar gets a value between 0 and 1
        // rather than an integer quotient.
        SI_CurHPValueBar.sliderValue = mBeast.HPValue *1.0f / (mBeast.C_MaxHP);
        SI_NextHPValueBar.sliderValue = 0;
        SI_EXPValue.text = mBeast.C_UpgradeMarrow.ToString();
        SI_CurEXPValueBar.sliderValue = 0;
        SI_NextEXPValueBar.sliderValue = 0;
        SI_BeastIcon.spriteName = AttrInfo.Icon;
        SI_BeastIconBac.spriteName = BeastIconBac[rarity - 1].name;
        SetBeastQuality(SI_BeastQuality, quality);
        SI_BeastIcon.MakePixelPerfect();
        // The [FFFFAD]...[-] tags colour only the "LV." prefix in NGUI. A level-5 beast with a cap
        // of 30 reads LV.5/30.
        SI_BeastLevel.text = "[FFFFAD]LV.[-]" + level.ToString() + "/" + mBeast.C_MaxLevel;
        // SetBeastState classifies mBeast, and SetmBeastState turns that class into text and shows
        // or hides SI_RecoverTime.
        SI_BeastStatus.text = SetmBeastState(SetBeastState(), SI_RecoverTime); 
        SI_BeastName.text = LanguageConfig.GetText(DesInfo.Name);
    }
    /// <summary>
    /// 召唤兽升级界面
    /// </summary>
    private void SetBeastUPInfo(int id, int level, int quality, int rarity)
    {
        BeastBattleInfo AttrInfo = BeastConfig.GetAttrInfo(id, quality, rarity);
        BeastDescribeInfo DesInfo = BeastConfig.GetInfo(id);
        // The cap comes from the config's MaxLevel for this id, quality and rarity, not from
        // mBeast.C_MaxLevel.
        if (level >= BeastConfig.GetAttrInfo(id, quality, rarity).MaxLevel)
        {
            UIMain.instance.PopPromptMessage(400073);
            level = BeastConfig.GetAttrInfo(id, quality, rarity).MaxLevel;
            UP_BeastLevel.text = level.ToString() + "/" + level.ToString();
            UP_BeastLevel1.text = level.ToString() + "/" + level.ToString();
            UP_AttackValue.text = mBeast.AKValue.ToString();
            UP_HPValue.text = BeastConfig.GetInfoHP(id, quality, level, rarity).ToString();
            UP_BeastUpBtn.ShowGrayScale();
        }
        else
        {
            UP_BeastLevel.text = level.ToString() + "/" + BeastConfig.GetAttrInfo(id, quality, rarity).MaxLevel;
            UP_BeastLevel1.text = (level + 1).ToString() + "/" + BeastConfig.GetAttrInfo(id, quality, rarity).MaxLevel;
            UP_AttackValue.text = mBeast.AKValue.ToString() + " +" + AttrInfo.UPAK;
            UP_HPValue.text = BeastConfig.GetInfoHP(id, quality, level, rarity).ToString() + " +" + AttrInfo.UPHP;
            UP_BeastUpBtn.ShowNormal();
            // DeductEssence only compares the player's marrow with the cost and takes nothing.
            // Marrow is deducted in UpgradeBeastOK.
            if (DeductEssence())
            {
                UP_NeedEXP.color = new Color(1, 1, 1);
            }
            else
            {
                UP_NeedEXP.color = new Color(1, 0, 0);
            }

        }
        // Clamps a non-positive level to 1 only for the config lookups below. The level labels
        // were already written above.
        if (level <= 0) level = 1;
        UP_AttackAttribute.text = LanguageConfig.GetText(190309);
        UP_AttackCD.text = AttrInfo.AKInterval + AttrInfo.AKSpeed + "s";
        UP_AttackHobby.text = UIMain.instance.ConvertAKTargetToString(DesInfo.AKTarget);
        UP_DefenseType.text = LanguageConfig.GetText(190309);
        UP_AttackMode.text = LanguageConfig.GetText(190400 + DesInfo.AKType);
        UP_AttackTarget.text = LanguageConfig.GetText(190102);
        UP_MoveSpeed.text = AttrInfo.MoveSpeed.ToString();
        UP_EXPValue.text = mBeast.C_UpgradeMarrow.ToString();
        UP_PracticeTime.text = HelperTool.IntSecondsToDHString(AttrInfo.TrainTime);
        UP_CurAttackValueBar.sliderValue = BeastConfig.GetInfoAK(id, quality, level, rarity)/BeastConfig.GetMaxAK(id, quality, rarity);
        // The next-level bars use level + 1 even at the cap, because this line runs after the
        // branch.
        UP_NextAttackValueBar.sliderValue = BeastConfig.GetInfoAK(id, quality, level+1, rarity) / BeastConfig.GetMaxAK(id, quality, rarity);
        UP_CurHPValueBar.sliderValue = BeastConfig.GetInfoHP(id, quality, level, rarity) * 1f / (BeastConfig.GetMaxHP(id, quality, rarity));
        UP_NextHPValueBar.sliderValue = BeastConfig.GetInfoHP(id, quality, level+1, rarity) * 1f / (BeastConfig.GetMaxHP(id, quality, rarity));
        UP_CurEXPValueBar.sliderValue = 0;
        UP_NextEXPValueBar.sliderValue = 0;
        UP_BeastIcon.spriteName = AttrInfo.Icon;
        UP_BeastIcon1.spriteName = AttrInfo.Icon;
        UP_NeedEXP.text = mBeast.C_UpgradeMarrow.ToString();
        UP_BeastIconBac.spriteName = BeastIconBac[rarity - 1].name;
        UP_BeastIconBac1.spriteName = BeastIconBac[rarity - 1].name;
        SetBeastQuality(UP_BeastQuality, quality);
        SetBeastQuality(UP_BeastQuality1, quality);
        UP_BeastIcon.MakePixelPerfect();
        UP_BeastIcon1.MakePixelPerfect();
    }
    /// <summary>
    /// 召唤兽进化界面
    /// </summary>
    private void SetBeastEVInfo(int id, int level, int quality, int rarity)
    {
        BeastBattleInfo AttrInfo = BeastConfig.GetAttrInfo(id, quality, rarity);
        BeastDescribeInfo DesInfo = BeastConfig.GetInfo(id);
        if (quality >= BeastConfig.GetInfo(id).MaxQuality)
        {
            UIMain.instance.PopPromptMessage(400074);
            quality = BeastConfig.GetInfo(id).MaxQuality;
            SetBeastQuality(EV_BeastQuality, quality);
            SetBeastQuality(EV_BeastQuality1, quality);
            EV_AttackValue.text = mBeast.AKValue.ToString();
            EV_HPValue.text = BeastConfig.GetInfoHP(id, quality, level, rarity).ToString();
            EV_EXPValue.text = BeastConfig.GetInfoEXP(quality, level).ToString();
            EV_CurAttackValueBar.sliderValue = BeastConfig.GetInfoAK(id, quality, level, rarity) / BeastConfig.GetMaxAK(id, quality, rarity);
            EV_NextAttackValueBar.sliderValue = 0;
            EV_CurHPValueBar.sliderValue = BeastConfig.GetInfoHP(id, quality, level, rarity) * 1f / (BeastConfig.GetMaxHP(id, quality, rarity));
            EV_NextHPValueBar.sliderValue = 0;
            EV_BeastEvBtn.ShowGrayScale();
            EV_BeastLevel1.text = BeastConfig.GetAttrInfo(id, mBeast.Ququality, mBeast.Rarity).MaxLevel + "/" + BeastConfig.GetAttrInfo(id, mBeast.Ququality, mBeast.Rarity).MaxLevel;
        }
        else
        {
            SetBeastQuality(EV_BeastQuality, quality);
            SetBeastQuality(EV_BeastQuality1, quality + 1);
            EV_AttackValue.text = mBeast.AKValue.ToString() + " +" + (BeastConfig.GetInfoAK(id, quality + 1, level, rarity) - BeastConfig.GetInfoAK(id, quality, level, rarity));
            EV_HPValue.text = mBeast.C_MaxHP.ToString() + " +" + (BeastConfig.GetInfoHP(id, quality + 1, level, rarity) - BeastConfig.GetInfoHP(id, quality, level, rarity));
            EV_EXPValue.text = BeastConfig.GetInfoEXP(quality + 1, level).ToString();
            EV_CurAttackValueBar.sliderValue = BeastConfig.GetInfoAK(id, quality, level, rarity) / BeastConfig.GetMaxAK(id, quality+1, rarity);
            EV_NextAttackValueBar.sliderValue = BeastConfig.GetInfoAK(id, quality+1, level, rarity) / BeastConfig.GetMaxAK(id, quality+1, rarity);
            EV_CurHPValueBar.sliderValue = BeastConfig.GetInfoHP(id, quality, level, rarity) * 1f / (BeastConfig.GetMaxHP(id, quality+1, rarity));
            EV_NextHPValueBar.sliderValue = BeastConfig.GetInfoHP(id, quality + 1, level, rarity) * 1f / (BeastConfig.GetMaxHP(id, quality+1, rarity));
            EV_BeastLevel1.text = BeastConfig.GetAttrInfo(id, mBeast.Ququality, mBeast.Rarity).MaxLevel + "/" + BeastConfig.GetAttrInfo(id, mBeast.Ququality + 1, mBeast.Rarity).MaxLevel;
            EV_BeastEvBtn.ShowNormal();
            if (mGameData.Crystal > BeastEvNeedCrystal())
            {
                EV_EvolutionCost.color = new Color(1, 1, 1);
            }
            else
            {
                EV_EvolutionCost.color = new Color(1, 0, 0);
            }
        }
        // White marks the level as ready for evolution, which EvolutionBeast requires to be at the
        // cap; any other level is shown red.
        if (level == BeastConfig.GetAttrInfo(id, quality, rarity).MaxLevel)
        {
            EV_BeastLevel.color = new Color(1 , 1 , 1);
        }
        else
        {
            EV_BeastLevel.color = new Color(1, 0, 0);
        }
        if (quality <= 0) quality = 1;
        EV_BeastIcon.spriteName = AttrInfo.Icon;
        EV_BeastIcon1.spriteName = AttrInfo.Icon;
        EV_BeastIconBac.spriteName = BeastIconBac[rarity - 1].name;
        EV_BeastIconBac1.spriteName = BeastIconBac[rarity - 1].name;
        EV_CurEXPValueBar.sliderValue = 0;
        EV_NextEXPValueBar.sliderValue = 0;
        EV_EvolutionCost.text = BeastEvNeedCrystal().ToString();
        EV_BeastLevel.text = level.ToString() + "/" + BeastConfig.GetAttrInfo(id, mBeast.Ququality, mBeast.Rarity).MaxLevel; ;
        EV_BeastIcon.MakePixelPerfect();
        EV_BeastIcon1.MakePixelPerfect();

        // Hides all slots first, so slots left over from a previous higher-quality beast do not
        // stay visible.
        NecessaryBeast.SetActiveRecursively(false);
        int tempCardCount = 0;

        // Walks the list at midi, not at the id parameter, so this works only when id equals midi.
        // The test matches EvolutionBeast's: same rarity, same quality, at the level cap, not the
        // beast itself (midj) and not bound (State false).
        for (int i = 0; i < mGameData.PracticeBeastInfoDict[midi].PracticeBeastInfoList.Count; i++)//检查副卡数量
        {
            if (mGameData.PracticeBeastInfoDict[midi].PracticeBeastInfoList[i].Rarity == mBeast.Rarity
                && mGameData.PracticeBeastInfoDict[midi].PracticeBeastInfoList[i].Ququality == mBeast.Ququality
                && mGameData.PracticeBeastInfoDict[midi].PracticeBeastInfoList[i].Level == BeastConfig.GetAttrInfo(midi, mBeast.Ququality, mBeast.Rarity).MaxLevel)
            {
                if (i == midj || mGameData.PracticeBeastInfoDict[midi].PracticeBeastInfoList[i].State)
                {
                    continue;
                }
                else
                {
                    tempCardCount++;
                }
            }
        }
        print("副卡数量：" + tempCardCount);
        // Shows quality slots, because evolving from quality q uses q copies. The first
        // tempCardCount slots hide their NecessaryBeastisHave object. For example, quality 3 with
        // 2 spares shows slots 0 to 2 and hides that object on slots 0 and 1. The slot arrays and
        // NecessaryBeast's children must number at least quality.
        for (int i = 0; i < quality ; i++)
        {
            NecessaryBeastIcom[i].spriteName = AttrInfo.Icon;
            NecessaryBeastLevel[i].text = AttrInfo.MaxLevel.ToString();
            NecessaryBeastisHave[i].active = true;
            NecessaryBeast.transform.GetChild(i).gameObject.SetActiveRecursively(true);

            if (i < tempCardCount)
            {
                NecessaryBeastisHave[i].active = false;
            }
        }
        for (int i = 0; i < quality; i++)
        {
            SetBeastQuality(Ev_NecessaryBeastQuality[i], quality);
            Ev_NecessaryBeastIconBac[i].spriteName = BeastIconBac[rarity - 1].name;
        }
    }
    /// <summary>
    /// 出战兽的资料
    /// </summary>
    private void SetBeastEXInfo(int id, int level, int quality, int rarity)
    {
        if (id != 0)
        {
            BeastBattleInfo AttrInfo = BeastConfig.GetAttrInfo(id, quality, rarity);
            BeastDescribeInfo DesInfo = BeastConfig.GetInfo(id);
            EX_BeastIcon.active = true;
			EX_AttackValue.text = mBeast.AKValue.ToString();
	        EX_CurAttackValueBar.sliderValue = BeastConfig.GetInfoAK(id, quality, level, rarity)/BeastConfig.GetMaxAK(id, quality, rarity);
			EX_HPValue.text = ExBeast.HPValue.ToString();
	        EX_CurHPValueBar.sliderValue = ExBeast.HPValue*1f / (ExBeast.C_MaxHP);
			EX_EXPValue.text = ExBeast.C_UpgradeMarrow.ToString();
	        EX_CurEXPValueBar.sliderValue = 0;
	        EX_BeastIcon.spriteName = AttrInfo.Icon;
    		EX_BeastIconBac.spriteName = BeastIconBac[rarity - 1].name;
			SetBeastQuality(EX_BeastQuality, quality);
	        EX_BeastIcon.MakePixelPerfect();
	        EX_BeastLevel.text = "[FFFFAD]LV.[-]" + level.ToString() + "/" + BeastConfig.GetAttrInfo(id, mBeast.Ququality, mBeast.Rarity).MaxLevel;
	        EX_BeastStatus.text = SetmBeastState(SetBeastState(), EX_RecoverTime);
	        EX_BeastName.text = LanguageConfig.GetText(DesInfo.Name); 
            // Unity's == reports a destroyed object as null, so after the id-0 branch has
            // destroyed the preview, a later call with a bound beast builds a new one.
            if (mBeastPreviewModle == null)
            {
                AddBeastPreviewModle(BeastConfig.GetInfo(mBeast.BeastItemID).UIPrefab);
            }
        }
        else
        {
            UnityEngine.Object.Destroy(mBeastPreviewModle);
            EX_AttackValue.text = string.Empty;
            EX_CurAttackValueBar.sliderValue = 0;
            EX_HPValue.text = string.Empty;
            EX_CurHPValueBar.sliderValue = 0;
            EX_EXPValue.text = string.Empty;
            EX_CurEXPValueBar.sliderValue = 0;
            EX_BeastIcon.active = false;
            EX_BeastIconBac.spriteName = BeastIconBac[0].name;
            SetBeastQuality(EX_BeastQuality, 0);
            EX_BeastIcon.MakePixelPerfect();
            EX_BeastLevel.text = string.Empty;
            EX_RecoverTime.text = string.Empty;
            EX_BeastStatus.text = string.Empty;
            EX_BeastName.text = string.Empty;
        }

        // State 1 means a bound beast below full HP. Only then is the recover button offered in
        // place of call-in.
        if (SetBeastState() == 1)
        {
            BeastCallinBtn.SetActiveRecursively(false);
            BeastRecoverBtn.SetActiveRecursively(true);
        }
        else
        {
            BeastCallinBtn.SetActiveRecursively(true);
            BeastRecoverBtn.SetActiveRecursively(false);
        }
    }
    /// <summary>
    /// 添加召唤兽到预览界面
    /// </summary>
    /// <param name="modlename"></param>
    public void AddBeastPreviewModle(string modlename)
    {
        string path = "GameObject/ui_building/";
        path += modlename;
        mBeastPreviewModle = HelperTool.NewGameObject(path);
        Vector3 BuildPos = new Vector3(-135, 120, -50);
        if (ExBeast.BeastItemID == 3)
        {
            BuildPos = new Vector3(-135, 150, -50);
        }
        mBeastPreviewModle.transform.parent = EX_BeastName.transform.parent.transform;
        mBeastPreviewModle.transform.localScale *= 0.5f;
        mBeastPreviewModle.transform.localPosition = BuildPos;
        AnimationClip ac = mBeastPreviewModle.transform.GetChild(0).animation.GetClip("idle");
        (mBeastPreviewModle.transform.GetChild(0)).animation.clip = ac;
        (mBeastPreviewModle.transform.GetChild(0)).animation.Play();
    }
    /// <summary>
    /// 召唤兽召唤结果
    /// </summary>
    public void SetBeastREInfo(ref protocol.PtCntUserBeastList beastlist)
    {
        switch (suPattern)
        {
            case SummonePattern.Cash:
                SummonBeastInfoList.Add(DataConvert.PtCntBeastInfoList2C(ref beastlist)[0]);
                break;
            case SummonePattern.Reputation:
                SummonBeastInfoList.Add(DataConvert.PtCntBeastInfoList2C(ref beastlist)[0]);
                break;
            case SummonePattern.SupperCash:
                SummonBeastInfoList = DataConvert.PtCntBeastInfoList2C(ref beastlist);
                break;
        }
        mGameData.Receive_MyPtCntUserBeastList(ref beastlist);
        SwitchBeastUI(BeastUIState.RewardInfo);
        SummoneBeastInfo();
        isrespond = true;
        if (UIMain.instance.m_isNewbieGuide)
        {
            UIMain.instance.NewbieGuideResponse(OperationEnum.eOpe_OnBeastSummaonOver);
        }
    }
    /// <summary>
    /// 召唤兽召唤总结果
    /// </summary>
    public void SummoneResult()
    {
        RewardBeast.SetActiveRecursively(false);
        for (int i = 0; i < SummonBeastInfoList.Count; i++)
        {
            GameObject beast_item = RewardBeastInfo[i].gameObject;
            beast_item.SetActiveRecursively(true);
            List<Transform> transarr = HelperTool.GetChildrenTransform(beast_item.transform, false);
            BeastItem beastSum = new BeastItem();
            beastSum.BeastIcon = HelperTool.FindChildTransform(transarr, "Beast_Icon").GetComponent<UISprite>();
            beastSum.BeastLevel = HelperTool.FindChildTransform(transarr, "Level").GetComponent<UILabel>();
            beastSum.BeastIconBac = HelperTool.FindChildTransform(transarr, "Background").GetComponent<UISprite>();
            beastSum.BeastQuality = HelperTool.FindChildTransform(transarr, "Quality").transform;
            beastSum.BeastIcon.spriteName = SummonBeastInfoList[i].Icon;
            beastSum.BeastIconBac.spriteName = BeastIconBac[SummonBeastInfoList[i].Rarity - 1].name;
            beastSum.BeastLevel.text = SummonBeastInfoList[i].Level.ToString();
            SetBeastQuality(beastSum.BeastQuality, SummonBeastInfoList[i].Ququality);
        }
        SummonBeastInfoList.Clear();
        summonNum = 0;
    }
    /// <summary>
    /// 装配数据该早点
    /// </summary>
    public void SummoneBeastInfo()
    {
        if (UIMain.instance.mBuildPreviewModle != null)
        {
            UIMain.instance.DetBuildPreviewModle();
        }
        if (summonNum < SummonBeastInfoList.Count)
        {
            BeastItem temp = new BeastItem();
            List<Transform> transarr;

            CntUserBeastInfo item = SummonBeastInfoList[summonNum];
            
            transarr = HelperTool.GetChildrenTransform(BeastRewardInfo, false);
            temp.BeastIcon = HelperTool.FindChildTransform(transarr, "Beast_Icon").GetComponent<UISprite>();
            temp.BeastLevel = HelperTool.FindChildTransform(transarr, "Level").GetComponent<UILabel>();
            temp.BeastIconBac = HelperTool.FindChildTransform(transarr, "Background").GetComponent<UISprite>();
            temp.BeastQuality = HelperTool.FindChildTransform(transarr, "Quality").transform;
            temp.AttackNum = HelperTool.FindChildTransform(transarr, "AttackValue").GetComponent<UILabel>();
            temp.HPNum = HelperTool.FindChildTransform(transarr, "HPValue").GetComponent<UILabel>();
            temp.BeastName = HelperTool.FindChildTransform(transarr, "BeastName").GetComponent<UILabel>();
            temp.BeastIcon.spriteName = item.Icon;
            temp.BeastIconBac.spriteName = BeastIconBac[item.Rarity - 1].name;
            temp.BeastLevel.text = item.Level.ToString();
            temp.BeastName.text = LanguageConfig.GetText(BeastConfig.GetInfo(item.BeastItemID).Name);
            SetBeastQuality(temp.BeastQuality, item.Ququality);
            temp.HPNum.text = item.HPValue.ToString();
            temp.AttackNum.text = item.AKValue.ToString();

            UIMain.instance.AddBeastBuildPreviewModle(CurBuildingBeast.BeastLevelInfo.Model);
            UIMain.instance.AddBeastSummonParticle();
            StopAllCoroutines();
            StartCoroutine(UIMain.instance.AddBeastPreviewModle(BeastConfig.GetInfo(item.BeastItemID).UIPrefab));
            summonNum++;
        }
        // Reached after the tenth result has been shown, whether it came from one ten-summon or
        // from single summons appended one after another. Both follow-up buttons are then hidden
        // and the counter restarts.
        if (summonNum == 10)
        {
            LotteryAgainBtn.SetActiveRecursively(false);
			NextBeastBtn.SetActiveRecursively (false);
            summonNum = 0;
        }
    }
    /// <summary>
    /// 显示或隐藏结果界面
    /// </summary>
    public void ShowHideSummoneResultPanel(bool isshow)
    {
        BeastRewardPanel.transform.localPosition = new Vector3(0, 0, (!isshow ? 3000 : 0));
    }
    /// <summary>
    /// Returns the summon price to the currency it was taken from. Cash and SupperCash go back to
    /// Cash and Reputation goes back to GuildScore; for example, a failed ten-summon adds 3000
    /// Cash. It then refreshes both currency displays and clears isrespond.
    /// </summary>
    public void SummoneBeastFail()
    {
        switch (suPattern)
        {
            case SummonePattern.Cash:
                mGameData.Cash += BeastSummonePrice();
                break;
            case SummonePattern.Reputation:
                mGameData.GuildScore += BeastSummonePrice();
                break;
            case SummonePattern.SupperCash:
                mGameData.Cash += BeastSummonePrice();
                break;
        }
        UIMain.instance.SetMainCashNum();
        mGuildScore.text = mGameData.GuildScore.ToString();
        isrespond = true;
    }

    #region 内部方法

    /// <summary>
    /// Swith the beast UI.
    /// </summary>
    public void SwitchBeastUI(BeastUIState uistate)
    {
        try
        {
            if (myBeastUIState == uistate) return;
            BackPanel.SetActiveRecursively(true);
            UIMain.instance.ShowHideMainUIPanel(false);
            LastUIstate = myBeastUIState;
            CloseLastUI(LastUIstate);
            myBeastUIState = uistate;
            OpenNextUI(myBeastUIState);
        }
        catch(Exception e)
        {
            Debug.LogError("SwitchBeastUI:"+e.Message);
        }

    }

    /// <summary>
    /// Beyond activating each panel: Management and both reward states hide the back button.
    /// Summone hides BackPanel's "Bottom" child. Reward lays out the summary through SummoneResult.
    /// RewardInfo prints the repeat price, hides "summon again" for a ten-summon and "next beast"
    /// for single summons, and for Reputation also hides the button's "Sprit" child.
    /// </summary>
    private void OpenNextUI(BeastUIState uistate)
    {
        switch (uistate)
        {
            case BeastUIState.BeastInfo: BeastInfoPanel.SetActiveRecursively(true); break;
            case BeastUIState.Disintegrate: break;
            case BeastUIState.Evolution: BeastEvolutionPanel.SetActiveRecursively(true); break;
            case BeastUIState.Management: 
                BeastManagementPanel.SetActiveRecursively(true);
				BackBtn.gameObject.SetActiveRecursively(false);
                break;
            case BeastUIState.Summone: 
                BeastSummonePanel.SetActiveRecursively(true);
                BackPanel.transform.FindChild("Bottom").active = false;
                break;
            case BeastUIState.UpGrade: BeastUpGradePanel.SetActiveRecursively(true);break;
            case BeastUIState.Reward:
                BeastRewardPanel.SetActiveRecursively(true);
                SummoneResult();
                BackBtn.gameObject.SetActiveRecursively(false);
                break;
            case BeastUIState.RewardInfo:
                BeastReward.SetActiveRecursively(true);
                BackBtn.gameObject.SetActiveRecursively(false);
                this.LotteryAgainBtn.transform.FindChild("Cost").GetComponent<UILabel>().text = BeastSummonePrice().ToString();
                if (suPattern == SummonePattern.SupperCash)
                {
                    LotteryAgainBtn.SetActiveRecursively(false);
                }
                else
                {
                    NextBeastBtn.SetActiveRecursively(false);
                    if (suPattern == SummonePattern.Reputation)
                    {
                        LotteryAgainBtn.transform.FindChild("Sprit").active = false;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Only the Summone case does more than deactivate: it also destroys the cage model created by
    /// AddBeastBuildPreviewModle.
    /// </summary>
    private void CloseLastUI(BeastUIState uistate)
    {
        switch (uistate)
        {
            case BeastUIState.BeastInfo: BeastInfoPanel.SetActiveRecursively(false);break;
            case BeastUIState.Disintegrate: break;
            case BeastUIState.Evolution:  BeastEvolutionPanel.SetActiveRecursively(false); break;
            case BeastUIState.Management: BeastManagementPanel.SetActiveRecursively(false); break;
            case BeastUIState.Summone: 
                BeastSummonePanel.SetActiveRecursively(false);
                Destroy(mBuildPreviewModle);
                break;
            case BeastUIState.UpGrade: BeastUpGradePanel.SetActiveRecursively(false); break;
            case BeastUIState.Reward: BeastRewardPanel.SetActiveRecursively(false); break;
            case BeastUIState.RewardInfo: BeastReward.SetActiveRecursively(false); break;
        }
    }

    /// <summary>
    /// Records the cage and its building before BackManagementUIBtn runs, because BeastManagement
    /// finds the bound beast by mBindCages.
    /// </summary>
    public void OpendBeastManagement(int BindCages, BuildingBeast b)
    {
        mBindCages = BindCages;
        CurBuildingBeast = b;
        UIMain.instance.ChangeUIState(UIMain.UI_State.BeastUI_State);
        BackManagementUIBtn();
    }

    /// <summary>
    /// Switches to Summone before adding the cage model, so the model is parented under a BackPanel
    /// that SwitchBeastUI has already activated.
    /// </summary>
    public void OpenBeastSummone(int BindCages, BuildingBeast b)
    {
        mBindCages = BindCages;
        CurBuildingBeast = b;
        SwitchBeastUI(BeastUIState.Summone);
        UIMain.instance.ChangeUIState(UIMain.UI_State.BeastUI_State);
        mGuildScore.text = mGameData.GuildScore.ToString();
        AddBeastBuildPreviewModle();
    }

    /// <summary>
    /// Closing from a single summon result goes to the Reward summary instead of leaving: it stops
    /// the preview coroutine and removes UIMain's building model. From any other state it
    /// deactivates every panel, destroys both preview models, sets the state to Close and hands
    /// control back to the main UI.
    /// </summary>
    public void CloseBeastUI()
    {
        if (myBeastUIState != SummonedBeastManager.BeastUIState.RewardInfo)
        {

            BackPanel.SetActiveRecursively(false);
            BeastInfoPanel.SetActiveRecursively(false);
            BeastEvolutionPanel.SetActiveRecursively(false);
            BeastManagementPanel.SetActiveRecursively(false);
            BeastSummonePanel.SetActiveRecursively(false);
            BeastUpGradePanel.SetActiveRecursively(false);
            BeastRewardPanel.SetActiveRecursively(false);
            Destroy(mBeastPreviewModle);
            Destroy(mBuildPreviewModle);
            myBeastUIState = BeastUIState.Close;
            UIMain.instance.ShowHideMainUIPanel(true);
            UIMain.instance.ExitUIState();
        }
        else
        {
            SwitchBeastUI(BeastUIState.Reward);
            StopAllCoroutines();
            UIMain.instance.DetBuildPreviewModle();
        }
    }

    #endregion

    #region 图标切换

    /// <summary>
    /// 召唤兽管理面板
    /// </summary>
    public void BackManagementUIBtn()
    {
        BeastManagement();
        ShowBeastList();
        // NowBeastPage ends with yield break, so StartCoroutine finishes all of its work before
        // returning.
        StartCoroutine(NowBeastPage());//进入时是第一页
        NextBeastPageBt.SetActiveRecursively(BeastItemList.Count <= 1 ? false : true); //多于1页才开启切页按钮
        LastBeastPageBt.SetActiveRecursively(BeastItemList.Count <= 1 ? false : true);
    }
    /// <summary>
    /// 分解召唤兽按钮
    /// </summary>
    public void BeastDecompositionBtn()
    {
       BeastDecompose();
    }
    /// <summary>
    /// 再次召唤
    /// </summary>
	public void SummonAgainBtn()
    {
        switch (suPattern)
        {
            case SummonePattern.Cash: CashSummoneBtn(); break;
            case SummonePattern.Reputation: ReputationSummoneBtn(); break;
            case SummonePattern.SupperCash:break;
        }
    }
    /// <summary>
    /// 下一只召唤兽
    /// </summary>
    public void NextBeastInfoBtn()
    {
		SummoneBeastInfo ();
    }
    /// <summary>
    /// 召唤兽进化界面按钮
    /// </summary>
    public void BeastEvolutionBtn()
    {
        SwitchBeastUI(BeastUIState.Evolution);
        BeastEVInfo(midi, midj);
    }
    /// <summary>
    /// 召唤兽升级界面按钮
    /// </summary>
    public void BeastUpgradeBtn()
    {
        SwitchBeastUI(BeastUIState.UpGrade);
        BeastUPInfo(midi, midj);
    }
    public void EvolutionBtn()
    {
        EvolutionBeast();
    }
    /// <summary>
    /// 召唤兽召回按钮
    /// </summary>
	public void CallinButton()
    {
        if (exidi != 0)
        {
            TieBeast();
        }
    }
    /// <summary>
    /// 召唤兽出战详细信息按钮
    /// </summary>
    public void InfoButton()
    {
        if (exidi != 0)
        {
            midi = exidi;
            midj = exidj;
            mBeast = mGameData.PracticeBeastInfoDict[midi].PracticeBeastInfoList[midj];
            ExBeast = mBeast;
            SwitchBeastUI(BeastUIState.BeastInfo);
            BeastInfo(exidi, exidj);
            print(mBeast.BindCages);
        }

    }
    #endregion

    #region 召唤兽祭坛逻辑
    /// <summary>
    /// 优化烟雾消失时间问题
    /// </summary>
    public void CashSummoneBtn()
    {
        if (mGameData.BeastNum < mGameData.Max_Beast)
        {
            // A click during a pending request does nothing, so it is neither charged nor lets
            // suPattern change the refund SummoneBeastFail gives by the current suPattern price.
            if (!isrespond) return;
            suPattern = SummonePattern.Cash;
            if (SceneMain.instance.ConsumeCashAuto(BeastSummonePrice()))
            {
                isrespond = false;
                Debug.Log("抽取价格=" + BeastSummonePrice());
                NetBeast.instance.BeastBallotByCash(BeastSummonePrice());
            }
        }
        else
        {
            UIMain.instance.PopPromptMessage(400103);
        }
    }
    /// <summary>
    /// Unlike the cash modes, GuildScore is checked and deducted here, right after the request is
    /// sent. SummoneBeastFail adds it back.
    /// </summary>
    public void ReputationSummoneBtn()
    {
        if (mGameData.BeastNum < mGameData.Max_Beast)
        {
            if (!isrespond) return;
            suPattern = SummonePattern.Reputation;
            Debug.Log("GuildScore:" + mGameData.GuildScore);
            if (mGameData.GuildScore >= BeastSummonePrice())
            {
                isrespond = false;
                NetBeast.instance.BeastBallotByGuildScore(BeastSummonePrice());
                mGameData.GuildScore -= BeastSummonePrice();
            }
            else
            {
                UIMain.instance.PopPromptMessage(400105);
            }
        }
        else
        {
            UIMain.instance.PopPromptMessage(400103);
        }
    }
    /// <summary>
    /// Requires room for ten beasts with strict inequality. For example, with Max_Beast = 50 the
    /// ten-summon is allowed only up to BeastNum = 39.
    /// </summary>
    public void SupperCashSummoneBtn()
    {
        if (mGameData.BeastNum+10 < mGameData.Max_Beast)
        {
            if (!isrespond) return;
            suPattern = SummonePattern.SupperCash;
            if (SceneMain.instance.ConsumeCashAuto(BeastSummonePrice()))
            {
                isrespond = false;
                Debug.Log("抽取价格=" + BeastSummonePrice());
                NetBeast.instance.BeastBallotByCashTenEven(BeastSummonePrice());
            }
        }
        else
        {
            UIMain.instance.PopPromptMessage(400103);
        }
    }

    #endregion

    #region 召唤兽管理逻辑

    #region 召唤兽升级

    public void UpgradeBeastBtn()
    {
        UpgradeBeast();
    }

    /// <summary>
    /// id is the card's index, which ShowBeastList also uses as the button's name. It maps the card
    /// back to its dictionary pair, selects that beast and opens its info panel.
    /// </summary>
    public void ItemsInfoBtn(int id)
    {
        midi = (int)beastItemList[id].BeastDicID.x;
        midj = (int)beastItemList[id].BeastDicID.y;
        mBeast = mGameData.PracticeBeastInfoDict[midi].PracticeBeastInfoList[midj];
        SwitchBeastUI(BeastUIState.BeastInfo);
        BeastInfo(midi, midj);
        print(mBeast.BindCages);
        print(mBeast.State);
    }

    /// <summary>
    /// Sends the bind request for the chosen card's beast; BeastRelease allows it only when the
    /// cage is empty.
    /// </summary>
    public void ReleaseBtn(int id)
    {
        BeastRelease((int)beastItemList[id].BeastDicID.x, (int)beastItemList[id].BeastDicID.y);
    }

    /// <summary>
    /// Opens a confirmation box showing the building's recovery price. Confirming runs
    /// RecoverImmediately.
    /// </summary>
    public void RecoverBtn()
    {       
        string tipString = UIMain.instance.ConvertReplaceString(LanguageConfig.GetText(400077), CurBuildingBeast.RecoverPrice());
        UIMain.instance.OpenBoxPanel(LanguageConfig.GetText(400076), tipString, null, RecoverImmediately, UIMain.MessageBoxType.eMBT_None);
    }

    /// <summary>
    /// Toggles decomposition mode and swaps the card buttons to match.
    /// </summary>
    public void DecompositionModeBtn()
    {
        isbatchDecomposition = !isbatchDecomposition;
        BeastDecompositionMode(isbatchDecomposition);
    }

    public void ChoseDecompositionBtn(int id)
    {
        int idi = (int)beastItemList[id].BeastDicID.x;
        int idj = (int)beastItemList[id].BeastDicID.y;
        ChoseDecompositionBeast(idi, idj);
    }
    /// <summary>
    /// 下一个召唤兽知识卡界面
    /// </summary>
    public void NextBeastPageBtn()
    {
        NextBeastPage();
    }
    /// <summary>
    /// 上一个召唤兽知识卡界面
    /// </summary>
    public void LastBeastPageBtn()
    {
        LastBeastPage();
    }
    /// <summary>
    /// 召唤兽列表
    /// </summary>
    public void ShowBeastList()
    {
        if (isHavaBeastList)
        {
            ClearBeastList();
        }
        isHavaBeastList = true;        
        beastItemList = new List<BeastItem>();
        BeastItemList = new List<Transform>();

		GameObject beastItems;
		GameObject itemParent = null;
        int num = 0 , j = 0;
		for (int i = 1; i <= BeastConfig.BeastBattleInfoDict.Keys.Count; i++ )
		{
            if (!mGameData.PracticeBeastInfoDict.ContainsKey(i))
            {
                continue;
            }
            for (int k = 0; k < mGameData.PracticeBeastInfoDict[i].PracticeBeastInfoList.Count; k++)
            {
                CntUserBeastInfo beast = mGameData.PracticeBeastInfoDict[i].PracticeBeastInfoList[k];
                if (beast.State == true)
                {
                    continue;
                }
                //更换父类,添加效果
                beastItems = Instantiate(ItemsBtns) as GameObject;
                List<Transform> transarr = HelperTool.GetChildrenTransform(beastItems.transform, false);
                BeastItem beastitem = new BeastItem();
                beastitem.Item = beastItems.transform;
                beastitem.ItemBeastInfo = beast;
                beastitem.BeastIcon = HelperTool.FindChildTransform(transarr, "BeastIcon").GetComponent<UISprite>();
                beastitem.BeastIconBac = HelperTool.FindChildTransform(transarr, "BeastIconBac").GetComponent<UISprite>();
                beastitem.BeastLevel = HelperTool.FindChildTransform(transarr, "BeastLevel").GetComponent<UILabel>();
                beastitem.AttackNum = HelperTool.FindChildTransform(transarr, "AttackNum").GetComponent<UILabel>();
                beastitem.HPNum = HelperTool.FindChildTransform(transarr, "HPNum").GetComponent<UILabel>();
                beastitem.BeastQuality = HelperTool.FindChildTransform(transarr, "Quality").transform;

                beastitem.ItemsInfoBtn = HelperTool.FindChildTransform(transarr, "ItemsInfoBtn").gameObject;
                beastitem.ReleaseBtn = HelperTool.FindChildTransform(transarr, "ReleaseBtn").gameObject;
                beastitem.ChoseDecompositionBtn = HelperTool.FindChildTransform(transarr, "ChoseDecompositionBtn").gameObject;

                beastitem.BeastIcon.spriteName = beast.Icon;
                beastitem.BeastIconBac.spriteName = BeastIconBac[beast.Rarity - 1].name;
                beastitem.BeastLevel.text = "[FFFFAD]LV.[-]" + beast.Level.ToString();
                beastitem.AttackNum.text = ((int)beast.AKValue).ToString();
                beastitem.HPNum.text = beast.HPValue.ToString();
                SetBeastQuality(beastitem.BeastQuality, beast.Ququality);
                SetBeastBGColor(beastitem, beast.Rarity);

                // num counts cards across all pages, so num / 20 is the page index and j restarts
                // at 0 on every page.
                if (num % 20 == 0)
                {
					itemParent = Instantiate(ItemParent) as GameObject;
					itemParent.transform.parent = ItemsParent.transform;
					itemParent.name = (num / 20).ToString();
					itemParent.transform.localPosition = Vector3.zero;
                    itemParent.active = false;
                    BeastItemList.Add(itemParent.transform);
                    j = 0;
                }
                // Cards go under the page root's first child, so the ItemParent template must have
                // at least one child.
                beastitem.Item.parent = BeastItemList[num / 20].GetChild(0).transform;
                beastitem.Item.localPosition = mStartPosition - mDeltaPosition * j;
                // The card and its three buttons are named by num. The button handlers receive
                // this number as the index into beastItemList.
                beastItems.name = num.ToString();
                // Stores the pair used to look the beast up again later. The pair goes stale if
                // the list at key i is reordered before the cards are rebuilt.
                beastitem.BeastDicID = new Vector2(i, k);
                beastitem.ItemsInfoBtn.name = beastItems.name;
                beastitem.ReleaseBtn.name = beastItems.name;
                beastitem.ChoseDecompositionBtn.name = beastItems.name;
                beastitem.ChoseDecompositionBtn.SetActiveRecursively(false);

                //池截断处理方法
                if (beastItems.GetComponent<UIPanel>() != null)
                {
                    Destroy(beastItems.GetComponent<UIPanel>());
                }
                beastItemList.Add(beastitem);
                num++;
                j++;
            }
		}
    }
        
    /// <summary>
    /// Destroying a page root also destroys the cards parented under it, so only the roots are
    /// destroyed here, and then both lists are emptied.
    /// </summary>
    private void ClearBeastItems()
    {
        for (int i = 0; i < BeastItemList.Count; i++)
        {
            Destroy(BeastItemList[i].gameObject);
        }
        BeastItemList.Clear();
        beastItemList.Clear();
    }

    /// <summary>
    /// 关闭召唤兽列表
    /// </summary>
    public void ClearBeastList()
    {
        ClearBeastItems();
        isHavaBeastList = false;
    }

    #endregion

    #region 召唤兽管理面板

    /// <summary>
    /// Clears the selection and the decomposition state, which also zeroes exidi, then searches for
    /// the beast bound to mBindCages. The break leaves only the inner loop, so a match under a
    /// later key replaces an earlier one. When nothing matches, exidi stays 0 and BeastEXInfo shows
    /// an empty slot. It then opens Management in normal mode at page 0 with the beast count shown.
    /// </summary>
    private void BeastManagement()
    {
        ClearDecomposeBeastDicID();
        // Visits keys 1 to the dictionary's entry count and skips keys that are absent.
        for (int i = 1; i <= mGameData.PracticeBeastInfoDict.Keys.Count; i++)
        {
            if (!mGameData.PracticeBeastInfoDict.ContainsKey(i))
            {
                continue;
            }
            for (int j = 0; j < mGameData.PracticeBeastInfoDict[i].PracticeBeastInfoList.Count; j++)
            {
                if (mGameData.PracticeBeastInfoDict[i].PracticeBeastInfoList[j].State == true && mGameData.PracticeBeastInfoDict[i].PracticeBeastInfoList[j].BindCages == mBindCages)
                {
                    Debug.Log(mGameData.PracticeBeastInfoDict[i].PracticeBeastInfoList[j].BindCages);
                    Debug.Log(mBindCages);
                    exidi = i;
                    exidj = j;
                    break;
                }
            }
        }
        if (exidi != 0)
        {
            midi = exidi;
            midj = exidj;
            mBeast = mGameData.PracticeBeastInfoDict[midi].PracticeBeastInfoList[midj];
            ExBeast = mGameData.PracticeBeastInfoDict[exidi].PracticeBeastInfoList[exidj];
        }
        SwitchBeastUI(BeastUIState.Management);
        DecompositionSureBtn.SetActiveRecursively(false);
        EntDecompositionModeBtn.SetActiveRecursively(true);
        BackNormalModeBtn.SetActiveRecursively(false);
        WillgetMarrow.SetActiveRecursively(false);
        isbatchDecomposition = false;
        beastpage = 0;
        BeastNum.text = mGameData.BeastNum.ToString()+"/"+mGameData.Max_Beast;
        BeastEXInfo(exidi, exidj);
    }

    #endregion

    #region 召唤兽列表切换

    /// <summary>
    /// Moves the current page root under the visible BeastItemPanel, activates it and resets its
    /// scroll position. It does nothing when there are no pages.
    /// </summary>
    IEnumerator NowBeastPage()//现在页面
    {
        if (beastpage < BeastItemList.Count)
        {
			BeastItemList[beastpage].parent = BeastItemPanel;

			BeastItemList[beastpage].active = true;
			BeastItemList[beastpage].GetComponent<UIDraggablePanel>().ResetPosition();
			BeastItemList[beastpage].localPosition = Vector3.zero;
        }
        yield break;
    }
    //下一页召唤兽,t
    void NextBeastPage()
    {
		BeastItemList[beastpage].parent = ItemsParent.transform;
        BeastItemList[beastpage].active = false;
        BeastItemList[beastpage].GetComponent<UIDraggablePanel>().ResetPosition();
        BeastItemList[beastpage].localPosition = Vector3.zero;
        beastpage++;
        if (beastpage > BeastItemList.Count - 1)
            beastpage = 0;
        StartCoroutine(NowBeastPage());
    }
    //上一页召唤兽
    void LastBeastPage()
    {
		BeastItemList[beastpage].parent = ItemsParent.transform;
		BeastItemList[beastpage].active = false;
		BeastItemList[beastpage].GetComponent<UIDraggablePanel>().ResetPosition();
		BeastItemList[beastpage].localPosition = Vector3.zero;
        beastpage--;
        if (beastpage < 0)
            beastpage = BeastItemList.Count - 1;
        StartCoroutine(NowBeastPage());
    }

    #endregion

    #region 样式方法

    /// <summary>
    /// 召唤兽品阶
    /// </summary>
    private void SetBeastQuality(Transform Quality, int quality)
    {
        Quality.gameObject.SetActiveRecursively(false);
        for (int i = 1; i <= 5; i++)
        {
            if (i <= quality)
            {
                Quality.GetChild(i - 1).active = true;
            }
        }
    }
    //等级颜色，获取策划配表中相应的数值
    //白：[FFFFFF] 黄：[F8FF00] 红：[FF130A] 紫：[B54BE8] 绿：[94C251] 蓝：[50D7FF] 
    //粉：[FF27B4] 橙：[FF7008]
    //召唤兽背景添加样式
    private void SetBeastBGColor(BeastItem item, int rarity)
    {
        UISprite infoBG = item.Item.Find("BeastInfo/Background").GetComponent<UISprite>();
        switch (rarity)
        {
                case 4 : infoBG.color = RARITY_COLOR_YELLOW; break;
                case 3: infoBG.color = RARITY_COLOR_BLUE; break;
                case 2: infoBG.color = RARITY_COLOR_GREEN; break;
        }
    }

    #endregion

    #region 召唤兽升级逻辑

    /// <summary>
    /// The checks run in this order: below the config level cap (else prompt 400073), enough marrow
    /// (else prompt 400079), no request pending. The request asks for level + 1 and carries
    /// C_UpgradeMarrow as the cost.
    /// </summary>
    private void UpgradeBeast()
    {
        if (mBeast.Level < BeastConfig.GetAttrInfo(midi, mBeast.Ququality, mBeast.Rarity).MaxLevel)
        {
            if (DeductEssence())
            {
                if (!isrespond) return;
                isrespond = false;
                NetBeast.instance.BeastLevelup(mBeast.BeastID, (byte)(mBeast.Level+1), mBeast.C_UpgradeMarrow,0);
            }
            else
            {
                UIMain.instance.PopPromptMessage(400079);
            }
        }
        else
        {
            UIMain.instance.PopPromptMessage(400073);
        }
    }

    /// <summary>
    /// Uses the beast object from the reply to replace the list entry at midi/midj and to set
    /// mBeast, so the pair must still point at the upgraded beast. It subtracts the marrow amount
    /// the reply reports, then redraws the upgrade panel.
    /// </summary>
    public void UpgradeBeastOK(CntUserBeastInfo usebeast, int consumedMarrow)
    {
        isrespond = true;
        mSceneMain.ConsumePlayerMarrow(consumedMarrow);
        mGameData.PracticeBeastInfoDict[midi].PracticeBeastInfoList[midj] = usebeast;
        mBeast = mGameData.PracticeBeastInfoDict[midi].PracticeBeastInfoList[midj];
        BeastUPInfo(midi, midj);
    }

    public void UpgradeBeastFail()
    {
        isrespond = true;
    }

    /// <summary>
    /// Equal amounts pass: Marrow 500 against a cost of 500 returns true. Nothing is deducted here.
    /// </summary>
    private bool DeductEssence()
    {
        if (mGameData.Marrow >= mBeast.C_UpgradeMarrow)
        {
            return true;
        }
        return false;
    }

    #endregion

    #region 进化逻辑

    /// <summary>
    /// Requires quality below the maximum (else prompt 400074) and full HP, otherwise it opens the
    /// recover dialog. It also requires the level cap (else prompt 400072). It collects unbound
    /// spare copies that match rarity, quality and the level cap. At least Ququality copies are
    /// needed (else prompt 400075), and Crystal must be strictly above the cost (else prompt
    /// 400001). Example: quality 2, with matching copies at list indices 1, 4 and 6, gives mcount
    /// [1, 4, 6] and count 3, and the request sends the BeastIDs at indices 6 and 4.
    /// </summary>
    private void EvolutionBeast()
    {
        if (mBeast.Ququality < BeastConfig.GetInfo(midi).MaxQuality)
        {
            if (mBeast.HPValue == mBeast.C_MaxHP)
            {
                if (mBeast.Level == mBeast.C_MaxLevel)
                {
                    count = 0;
                    mcount.Clear();
                    for (int i = 0; i < mGameData.PracticeBeastInfoDict[midi].PracticeBeastInfoList.Count; i++)
                    {
                        if (mGameData.PracticeBeastInfoDict[midi].PracticeBeastInfoList[i].Rarity == mBeast.Rarity && mGameData.PracticeBeastInfoDict[midi].PracticeBeastInfoList[i].Ququality == mBeast.Ququality && mGameData.PracticeBeastInfoDict[midi].PracticeBeastInfoList[i].Level == BeastConfig.GetAttrInfo(midi, mBeast.Ququality, mBeast.Rarity).MaxLevel)
                        {
                            CntUserBeastInfo temp = mGameData.PracticeBeastInfoDict[midi].PracticeBeastInfoList[i];
                            if (i == midj || mGameData.PracticeBeastInfoDict[midi].PracticeBeastInfoList[i].State)
                            {
                                continue;
                            }
                            else
                            {
                                mcount.Add(temp);
                                count++;
                            }

                        }
                    }
                    if (count >= mBeast.Ququality)//包含自身，发协议
                    {
                        if (BeastEvNeedCrystal() < mGameData.Crystal)
                        {
                            beastid.Clear();
                            for (int i = 0; i < mBeast.Ququality; i++ )
                            {
                                beastid.Add(mcount[(count - 1) - i].BeastID);//应用C_ID
                            }
                            print(beastid.Count);
                            NetBeast.instance.BeastEvolution(mBeast.BeastID, (byte)(mBeast.Ququality +1), beastid, BeastEvNeedCrystal());
                        }
                        else
                        {
                            UIMain.instance.PopPromptMessage(400001);
                        }
                    }
                    else
                    {
                        UIMain.instance.PopPromptMessage(400075);
                    }
                }
                else
                {
                    UIMain.instance.PopPromptMessage(400072);
                }
            }
            else
            {
                RecoverBtn();
            }
        }
        else
        {
            UIMain.instance.PopPromptMessage(400074);
        }
    }

    /// <summary>
    /// Replaces the list entry with the evolved beast from the reply and redraws the panel. It then
    /// removes the copies taken from the end of mcount; the new quality minus 1 equals the quality
    /// the request was sent at. Removal is by object reference, so index shifts do not matter.
    /// Evolving from quality 2 to 3 removes two copies and lowers BeastNum by 2.
    /// </summary>
    public void EvolutionBeastOK(CntUserBeastInfo usebeast)
    {
        // The crystal the request was sent with, priced by the quality before the evolution.
        mGameData.Crystal -= BeastEvNeedCrystal();
        mGameData.PracticeBeastInfoDict[midi].PracticeBeastInfoList[midj] = usebeast;
        mBeast = mGameData.PracticeBeastInfoDict[midi].PracticeBeastInfoList[midj];
        BeastEVInfo(midi, midj);
        for (int i = 0; i < mBeast.Ququality - 1; i++)
        {
            mGameData.PracticeBeastInfoDict[midi].PracticeBeastInfoList.Remove(mcount[(count - 1) - i]);
        }
        // The evolved beast's index moves down by the copies removed before it.
        midj = mGameData.PracticeBeastInfoDict[midi].PracticeBeastInfoList.IndexOf(mBeast);
        // beastid is a shared field, cleared by EvolutionBeast before each request and here.
        beastid.Clear();
        mGameData.BeastNum -= mBeast.Ququality - 1;
        UIMain.instance.SetMainCrystalNum();
    }

    /// <summary>
    /// The cost grows with the current quality: quality 2 costs 100000 crystal.
    /// </summary>
    private int BeastEvNeedCrystal()
    {
        return mBeast.Ququality * 50000;
    }

    #endregion

    #region 召唤兽上战场回收

    /// <summary>
    /// Every caller classifies mBeast through this method, never ExBeast. A null mBeast gives 0,
    /// which no caller maps to any text or action.
    /// </summary>
    private int SetBeastState()
    {
        int state = 0;//1.正常状态，有生命倒计时，2.出战，但是生命不足，没有倒计时。3.没有出战，那么这时候也没有生命。
        if (mBeast != null)
        {
            if (mBeast.State)
            {
                if (mBeast.HPValue < mBeast.C_MaxHP)
                {
                    state = 1;
                }
                else
                {
                    state = 2;
                }
            }
            else
            {
                state = 3;
            }
        }
        return state;
    }

    /// <summary>
    /// State 0 returns an empty string and leaves the recover-time label as it was.
    /// </summary>
    private string SetmBeastState(int state, UILabel RecoverTime)
    {
        string stat = string.Empty;
        switch (state)
        {
            case 1: 
                stat = LanguageConfig.GetText(190104);
                RecoverTime.active = true;
                break;
            case 2: 
                stat = LanguageConfig.GetText(190105);
                RecoverTime.active = false;
                break;
            case 3: 
                stat = LanguageConfig.GetText(190106); 
                RecoverTime.active = false;
                break;
        }
        return stat;
    }

    /// <summary>
    /// 使用元褡兀卿
    /// </summary>
    private void RecoverImmediately()
    {
        if(SceneMain.instance.ConsumeCashAuto(CurBuildingBeast.RecoverPrice()))
        NetBeast.instance.RestoreBeastHP(ExBeast.BeastID, ExBeast.C_MaxHP, ExBeast.LastHPCalcTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture), CurBuildingBeast.RecoverPrice());
    }

    /// <summary>
    /// Applies the restore reply to ExBeast and the building: the countdown goes to 0 and the
    /// finish time becomes the reply's time. DateTime.Parse reads that time using the current
    /// culture.
    /// </summary>
    public void RecoverImmediatelyOK(int currHP, string lastHPCalcTime)
    {
        ExBeast.HPValue = currHP;
        CurBuildingBeast.newlefttime = 0;
        ExBeast.LastHPCalcTime = DateTime.Parse(lastHPCalcTime);
        CurBuildingBeast.beastFinishRecoverTime = DateTime.Parse(lastHPCalcTime);
        UpdataBeastUI();
    }

    /// <summary>
    /// Adds one sixtieth of max HP to the HP from the reply, using integer division, and caps the
    /// result at max HP. With C_MaxHP 600, a reply of 300 gives 310 and a reply of 595 gives 600.
    /// It stamps the local game time and redraws the open panel.
    /// </summary>
    public void BeastUpdateHPValueOK(int beastID,int currHP)
    {
        Vector2 id = CID2LS_IdConvert(beastID);
        CntUserBeastInfo temp = mGameData.PracticeBeastInfoDict[(int)id.x].PracticeBeastInfoList[(int)id.y];
        temp.HPValue = currHP + (temp.C_MaxHP / 60);
		if(temp.HPValue > temp.C_MaxHP)
		{
			temp.HPValue = temp.C_MaxHP;
		}
        temp.LastHPCalcTime = GameTimeManager.instance.Local_Time;
        UpdataBeastUI();
    }
	/// <summary>
	/// 实时更新召唤兽状态UI
	/// </summary>
    public void RecoverTimeDisplay()
    {
        if (exidi != 0 && SetBeastState() == 1 && UIMain.instance.mCurState == UIMain.UI_State.BeastUI_State)
        {
            EX_RecoverTime.text = HelperTool.IntSecondsToDHString(CurBuildingBeast.newlefttime);
            SI_RecoverTime.text = HelperTool.IntSecondsToDHString(CurBuildingBeast.newlefttime);
        }
    }

    /// <summary>
    /// Redraws only the panels that show one beast's stats; any other state is left as it is.
    /// </summary>
    public void UpdataBeastUI()
    {
        switch (myBeastUIState)
        {   
            case BeastUIState.Management:
                BeastEXInfo(exidi, exidj);
                break;
            case BeastUIState.Evolution:
                BeastEVInfo(midi, midj);
                break;
            case BeastUIState.UpGrade:
                BeastUPInfo(midi, midj);
                break;
            case BeastUIState.BeastInfo:
                BeastInfo(midi, midj);
                break;
        }
    }

    #endregion

    #region 摘卸召唤兽

    /// <summary>
    /// Binding a beast is allowed only when the cage is empty (exidi 0); otherwise prompt 400101 is
    /// shown.
    /// </summary>
    private void BeastRelease(int idi, int idj)
    {
        if (exidi == 0)
        {
            NetBeast.instance.UntieBeast(mGameData.PracticeBeastInfoDict[idi].PracticeBeastInfoList[idj].BeastID , mBindCages);
        }
        else
        {
            UIMain.instance.PopPromptMessage(400101);
        }
    }

    /// <summary>
    /// Unbinds the cage's previous beast, if there is one, then finds the new beast by BeastID,
    /// marks it bound to this cage and makes it both ExBeast and mBeast. The list is rebuilt
    /// because bound beasts are left out of it, and the building is told about the beast.
    /// </summary>
    public void BeastReleaseOk(int id)
    {
        if (ExBeast != null && ExBeast.BindCages == mBindCages)
        {
            ExBeast.State = false;
        }
        exidi = (int)CID2LS_IdConvert(id).x;
        exidj = (int)CID2LS_IdConvert(id).y;
        midi = (int)CID2LS_IdConvert(id).x;
        midj = (int)CID2LS_IdConvert(id).y;
        ExBeast = mGameData.PracticeBeastInfoDict[exidi].PracticeBeastInfoList[exidj];
        ExBeast.State = true;
        ExBeast.BindCages = mBindCages;
        mBeast = ExBeast;
        BeastEXInfo(exidi, exidj);
        BackManagementUIBtn();
        CurBuildingBeast.ReleaseBeast(ExBeast);
    }
    //cid转LS_id
    private Vector2 CID2LS_IdConvert(int cid)
    {
        Vector2 id;
        id = new Vector2();
        for (int i = 1; i <= mGameData.PracticeBeastInfoDict.Keys.Count; i++)
        {
            for (int j = 0; j < mGameData.PracticeBeastInfoDict[i].PracticeBeastInfoList.Count; j++)
            {
                if (mGameData.PracticeBeastInfoDict[i].PracticeBeastInfoList[j].BeastID == cid)
                {
                    id.x = i;
                    id.y = j;
                    break;
                }
            }
        }
        return id;
    }

    /// <summary>
    /// Collects every beast that is bound and at full HP, across keys 1 to the dictionary's entry
    /// count.
    /// </summary>
    public List<CntUserBeastInfo> GetExpeditionaryBeastList()
    {
        List<CntUserBeastInfo> tempBeastList = new List<CntUserBeastInfo>();
        for (int i = 1; i <= mGameData.PracticeBeastInfoDict.Keys.Count; i++)
        {
            for (int j = 0; j < GameData.instance.PracticeBeastInfoDict[i].PracticeBeastInfoList.Count; j++)
            {
                CntUserBeastInfo beast = GameData.instance.PracticeBeastInfoDict[i].PracticeBeastInfoList[j];
                if (beast.State == true && beast.HPValue >= beast.C_MaxHP)
                {
                    tempBeastList.Add(beast);
                }
            }
        }
        Debug.Log(tempBeastList.Count);
        return tempBeastList;
    }

    #endregion

    #region 召回召唤兽

    /// <summary>
    /// A bound beast below full HP (state 1) cannot be called in; the recover dialog opens in its
    /// place.
    /// </summary>
    private void TieBeast()
    {
        if (SetBeastState() != 1)
        {
            NetBeast.instance.TieBeast(ExBeast.BeastID);
        }
        else
        {
            RecoverBtn();
        }
    }

    /// <summary>
    /// Marks ExBeast unbound and clears the cage's pair. BeastEXInfo with id 0 then blanks the slot
    /// before the list is rebuilt and the building is told.
    /// </summary>
    public void TieBeastOK()
    {
        ExBeast.State = false;
        ExBeast.BindCages = 0;
        exidi = 0;
        BeastEXInfo(exidi, exidj);
        BackManagementUIBtn();
        CurBuildingBeast.CallinBeast();
    }

    #endregion

    #region 分解召唤兽

    /// <summary>
    /// Only an unbound beast (state 3) can be decomposed. Both bound states show prompt 400078, and
    /// a null mBeast does nothing.
    /// </summary>
    private void BeastDecompose()
    {
        switch (SetBeastState())
        {
            case 1:
                UIMain.instance.PopPromptMessage(400078);
                break;
            case 2:
                UIMain.instance.PopPromptMessage(400078);
                break;
            case 3:
                string tipString = UIMain.instance.ConvertReplaceString(LanguageConfig.GetText(400071), mBeast.C_UpgradeMarrow);
                UIMain.instance.OpenBoxPanel(LanguageConfig.GetText(400070), tipString, null, SureDecomposition, UIMain.MessageBoxType.eMBT_None);
                break;
        }
    }

    /// <summary>
    /// In Management it sends one request per picked pair and keeps isrespond false until
    /// BeastDecompositionOK has counted every reply. From BeastInfo it checks the marrow cap first,
    /// then records one entry so that the first reply completes the batch. In the Evolution and
    /// UpGrade states it does nothing.
    /// </summary>
    public void SureDecomposition()//分解召唤兽OK
    {
        switch (myBeastUIState)
        {
            case BeastUIState.Management://单个,or批量，then refresh beast list
                if (!isrespond) return;
                isrespond = false;
                for (int i = 0; i < DecomposeBeastDicID.Count; i++)//开始批量分解协议
                {
                    int idi = (int)DecomposeBeastDicID[i].x;
                    int idj = (int)DecomposeBeastDicID[i].y;

                    CntUserBeastInfo tempBeast = mGameData.PracticeBeastInfoDict[idi].PracticeBeastInfoList[idj];
                    NetBeast.instance.BeastDecompose(tempBeast.BeastID , tempBeast.C_UpgradeMarrow);
                }
                break;
            case BeastUIState.Evolution:
                break;
            case BeastUIState.UpGrade:
                break;
            case BeastUIState.BeastInfo:
                if (mGameData.Marrow + mBeast.C_UpgradeMarrow < mGameData.Max_Marrow)
                {
                    ClearDecomposeBeastDicID();
                    DecomposeBeastDicID.Add(new Vector2(midi, midj));
                    NetBeast.instance.BeastDecompose(mBeast.BeastID, mBeast.C_UpgradeMarrow);
                }
                else
                {
                    UIMain.instance.PopPromptMessage(400104);
                }
                break;
        }
    }

    /// <summary>
    /// Finds the beast by BeastID, not by its stored pair, because earlier replies in the same
    /// batch may already have shifted list indices. It adds the returned marrow, removes the beast
    /// and lowers BeastNum. When the reply count reaches the batch size, for example the third
    /// reply of three, it clears the selection, rebuilds the screen and sets isrespond back to
    /// true.
    /// </summary>
    public void BeastDecompositionOK(int beastID,int backMarrow)//存储点击第几个角色知识在处理状态
    {
        int idi =(int)CID2LS_IdConvert(beastID).x;
        int idj = (int)CID2LS_IdConvert(beastID).y;

        CntUserBeastInfo beast = mGameData.PracticeBeastInfoDict[idi].PracticeBeastInfoList[idj];
        mSceneMain.AddPlayerMarrow(backMarrow);
        mGameData.PracticeBeastInfoDict[idi].PracticeBeastInfoList.Remove(beast);
        mGameData.BeastNum--;
        print("召唤兽精华数量为:" + mGameData.Marrow);
        decomposebeastnum++;
        if (decomposebeastnum == DecomposeBeastDicID.Count)
        {
            ClearDecomposeBeastDicID();
            BackManagementUIBtn();
            isrespond = true;
        }
    }

    /// <summary>
    /// 清空分解召唤兽列表
    /// </summary>
    private void ClearDecomposeBeastDicID()
    {
        exidi = 0;
        exidj = 0;
        midi = 0;
        midj = 0;
        decomposebeastnum = 0;
        willgetMarrow = 0;
        WillgetMarrowLabel.text = string.Empty;
        DecomposeBeastDicID.Clear();
    }

    /// <summary>
    /// Only in Management. It swaps each card's info and bind buttons for the pick button, and the
    /// mode buttons likewise. On entering the mode, the confirm button starts hidden until
    /// something is picked.
    /// </summary>
    private void BeastDecompositionMode(bool isdec)
    {
        if (myBeastUIState == BeastUIState.Management)
        {
            for (int i = 0; i < beastItemList.Count; i++)
            {
                beastItemList[i].ItemsInfoBtn.SetActiveRecursively(!isdec);
                beastItemList[i].ReleaseBtn.SetActiveRecursively(!isdec);
                beastItemList[i].ChoseDecompositionBtn.SetActiveRecursively(isdec);
            }
            EntDecompositionModeBtn.SetActiveRecursively(!isdec);
            DecompositionSureBtn.SetActiveRecursively(isdec);
            WillgetMarrow.SetActiveRecursively(isdec);
            BackNormalModeBtn.SetActiveRecursively(isdec);
            if (isdec)
            {
                EnableDecompositionSureBtn(false);
            }
        }        
    }

    /// <summary>
    /// Toggles one beast in the selection. Adding it is allowed only while current marrow plus the
    /// selection total stays strictly below Max_Marrow. For example, with Marrow 900, Max 1000 and
    /// 50 already picked, a 60-marrow beast would reach 1010, so the add is undone and prompt
    /// 400104 is shown.
    /// </summary>
    private void ChoseDecompositionBeast(int idi,int idj)
    {
        CntUserBeastInfo beast = mGameData.PracticeBeastInfoDict[idi].PracticeBeastInfoList[idj];
        Vector2 thisBeast = new Vector2(idi, idj);
        if (!DecomposeBeastDicID.Contains(thisBeast))
        {
            willgetMarrow += beast.C_UpgradeMarrow;
            if (mGameData.Marrow + willgetMarrow < mGameData.Max_Marrow)
            {
                DecomposeBeastDicID.Add(thisBeast);

            }
            else
            {
                willgetMarrow -= beast.C_UpgradeMarrow;
                UIMain.instance.PopPromptMessage(400104);
            }

        }
        else
        {
            willgetMarrow -= beast.C_UpgradeMarrow;
            DecomposeBeastDicID.Remove(thisBeast);
        }
        WillgetMarrowLabel.text = willgetMarrow.ToString();
        EnableDecompositionSureBtn(DecomposeBeastDicID.Count > 0 ? true : false);
    }

    #endregion    

    #endregion

    #region 杂项

    /// <summary>
    /// The price depends only on suPattern, so the summon buttons set suPattern before reading the
    /// price.
    /// </summary>
    private int BeastSummonePrice()
    {
        int price = 0;
        switch (suPattern)
        {
            case SummonePattern.Reputation: price = 100; break;
            case SummonePattern.Cash: price = 330; break;
            case SummonePattern.SupperCash: price = 3000; break;
        }
        return price;
    }

    /// <summary>
    /// Turns the preview model around its y axis by the mouse's horizontal movement, scaled to 400
    /// degrees per second per unit of axis input. It acts only in Management with a bound beast,
    /// when the preview model exists.
    /// </summary>
    public void BeastSurvey()
    {
        float speed = 400;
        if (myBeastUIState == BeastUIState.Management && exidi != 0)
        {
            Vector3 vector = new Vector3(0,- (Input.GetAxis("Mouse X") * Time.deltaTime * speed), 0);
            mBeastPreviewModle.transform.Rotate(vector);
        }
    }

    /// <summary>
    /// 增加兽栏模型
    /// </summary>
    public void AddBeastBuildPreviewModle()
    {      
        string path = "GameObject/ui_building/";
        path += CurBuildingBeast.BeastLevelInfo.Model;
        mBuildPreviewModle = HelperTool.NewGameObject(path);
        Vector3 BuildPos = new Vector3(0, 100, -100);
        mBuildPreviewModle.transform.parent = BackPanel.transform;
        mBuildPreviewModle.transform.localPosition = BuildPos;
    }

    #region 按钮图片显示设置

    /// <summary>
    /// Fetched from DecompositionSureBtn the first time it is needed, then reused.
    /// </summary>
    private UIGrayscale2 mDecompositionSureBtnGrayscale;
    /// <summary>
    /// The grey or normal look follows whether any beast is picked, while enable decides whether
    /// the button is active at all.
    /// </summary>
    private void EnableDecompositionSureBtn(bool enable)
    {
        if (mDecompositionSureBtnGrayscale == null)
        {
            mDecompositionSureBtnGrayscale = DecompositionSureBtn.GetComponent<UIGrayscale2>();
        }
        if (DecomposeBeastDicID.Count > 0)
        {
            mDecompositionSureBtnGrayscale.ShowNormal();
        }
        else
        {
            mDecompositionSureBtnGrayscale.ShowGrayScale();
        }
        DecompositionSureBtn.active = enable;
    }

    #endregion

    #endregion

    #region 数据类

    /// <summary>
    /// Only used to initialise the beaststate field.
    /// </summary>
    private enum BeastState
    {
        NoneBeast = 0,
        NormalBeast,//可以工作，训练
        NoneBeastdBuild
    }

    /// <summary>
    /// Handles to one card's widgets plus the beast it shows. BeastDicID is the beast's dictionary
    /// pair at the time the card was built.
    /// </summary>
    public class BeastItem
    {
        public Transform Item;
        public Transform BeastQuality;
        public Vector2 BeastDicID;
        public UILabel BeastLevel;
        public UISprite BeastIcon;
        public UISprite BeastIconBac;
        public UILabel AttackNum;
        public UILabel HPNum;
        public UILabel BeastName;
        public GameObject BeastModle;
        public GameObject ItemsInfoBtn;
        public GameObject ReleaseBtn;
        public GameObject ChoseDecompositionBtn;
        public CntUserBeastInfo ItemBeastInfo;
    }

    /// <summary>
    /// One value per panel. Close means no beast panel is open. Disintegrate has no panel of its
    /// own in OpenNextUI or CloseLastUI.
    /// </summary>
    public enum BeastUIState
    {
        Close = 0,
        BeastInfo,
        Summone,
        Management,
        Disintegrate,
        UpGrade,
        Evolution,
        Reward ,
        RewardInfo,
    }

    /// <summary>
    /// Chooses the price in BeastSummonePrice, the currency charged and refunded, and how
    /// SetBeastREInfo fills the result queue.
    /// </summary>
    public enum SummonePattern
    {
        Cash,
        Reputation,
        SupperCash,
    }


    #endregion
}
