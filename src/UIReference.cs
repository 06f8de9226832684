/*
 * Holds scene references to the game's UI widgets (labels, sprites, sliders, number rollers,
 * panels, prefabs and lists of repeated items), assigned directly in the editor, and exposes them
 * through a static instance so other code can reach them. The setter methods turn player values
 * into display form: raw numbers go to labels, capped values go to sliders as ratios, and roller
 * widgets receive a target and a second argument. The cached instance is set in Start, or found by
 * object name if something asks for it before Start has run. The file also declares shared enums,
 * two behaviour interfaces and a small float pair struct.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// MonoBehaviour that must sit on the object the instance getter searches for; almost every public
/// field is expected to be wired in the inspector, and the setters use those fields without null
/// checks.
/// </summary>
public class UIReference : MonoBehaviour
{
    /// <summary>
    /// Cache behind the instance property; stays null until Start runs or the property first finds
    /// the component.
    /// </summary>
    private static UIReference sInstance = null;
    /// <summary>
    /// Lazy accessor: returns the cached reference if there is one, otherwise looks it up by name.
    /// GameObject.Find returns null when no active object has that name, and calling GetComponent
    /// on that null throws NullReferenceException. So callers must not use this before the
    /// container object exists and is active.
    /// </summary>
    public static UIReference instance
    {
        get
        {
            if (sInstance == null)
            {
                // If the object is found but has no UIReference component, GetComponent returns
                // null and the cache stays null, so the next access searches again.
                sInstance = GameObject.Find("UIContainer").GetComponent<UIReference>();
            }
            return sInstance;
        }
    }

    /// <summary>
    /// Start overwrites the cache with this component even if the getter already filled it. With
    /// more than one UIReference in the scene, the last one to run Start becomes the instance.
    /// </summary>
    void Start()
    {
        sInstance = this;
    }

    /// <summary>
    /// The consume-panel rollers always get 0 as the second RollToNum argument, while the
    /// main-panel crystal, gold and marrow rollers get the resource's capacity there.
    /// </summary>
    public void SetConsumeCashNum(int num)
    {
        ConsumeCashRoller.RollToNum(num, 0);
    }

    public void SetConsumeCrystalNum(int num)
    {
        ConsumeCrystalRoller.RollToNum(num, 0);
    }

    public void SetConsumeGoldNum(int num)
    {
        ConsumeGoldRoller.RollToNum(num, 0);
    }

    public void SetConsumeMarrowNum(int num)
    {
        ConsumeMarrowRoller.RollToNum(num, 0);
    }


    //--------------------------UIPlayerDataMain---------------------------------
    public void Set_MainPlayerName(string name)
    {
        PlayerName.text = name;
    }

    /// <summary>
    /// The sprite name is built from the level, for example vip 3 gives "vip_number_3", so a sprite
    /// with that name must exist in the label's atlas. MakePixelPerfect runs after the name change
    /// so the widget takes the size of the newly chosen sprite.
    /// </summary>
    public void Set_MainVipLevel(int vip)
    {
        PlayerVipLevel.spriteName = "vip_number_" + vip;
        PlayerVipLevel.MakePixelPerfect();
    }

    /// <summary>
    /// Cash uses 0 as the second roller argument, like the consume rollers, because no cash
    /// capacity is passed in.
    /// </summary>
    public void Set_MainCashForRoll(int num)
    {
        CashRollNum.RollToNum(num, 0);
    }

    /// <summary>
    /// Passes the capacity along with the value, unlike the cash roller. The max label and the bar
    /// for the same resource are updated through separate methods.
    /// </summary>
    public void Set_MainCrystalForRoll(int crystal, int max_crystal)
    {
        CrystalRollNum.RollToNum(crystal, max_crystal);
    }

    public void Set_MainGoldForRoll(int gold, int max_gold)
    {
        GoldRollNum.RollToNum(gold, max_gold);
    }

    /// <summary>
    /// Uses the MarrowRoolNum field, spelled as it is declared below.
    /// </summary>
    public void Set_MainMarrowForRoll(int marrow, int max_marrow)
    {
        MarrowRoolNum.RollToNum(marrow, max_marrow);
    }

    /// <summary>
    /// Concatenating with an empty string gives the plain decimal form, for example 12500 becomes
    /// "12500". Unlike the max labels, this does not go through UIRollerNumber.NumBlank.
    /// </summary>
    public void Set_MainCashNum(int num)
    {
        CashNum.text = num + "";
    }

    public void Set_MainCrystalNum(int num)
    {
        CrystalNum.text = num + "";
    }

    public void Set_MainGoldNum(int num)
    {
        GoldNum.text = num + "";
    }


    public void Set_MainMarrowNum(int num)
    {
        MarrowNum.text = num + "";
    }



    /// <summary>
    /// Adds the "max:" prefix to whatever UIRollerNumber.NumBlank returns for the capacity, so
    /// capacity labels are formatted differently from the plain current-value labels above.
    /// </summary>
    public void Set_MainMaxCrystalNum(int num)
    {
        MaxCrystalNum.text = "max:" + UIRollerNumber.NumBlank(num);
    }

    public void Set_MainMaxGoldNum(int num)
    {
        MaxGoldNum.text = "max:" + UIRollerNumber.NumBlank(num);
    }

    public void Set_MainMaxMarrowNum(int num)
    {
        MaxMarrowNum.text = "max:" + UIRollerNumber.NumBlank(num);
    }


    /// <summary>
    /// Level is a byte, so values range from 0 to 255.
    /// </summary>
    public void Set_MainPlayerLevel(byte level)
    {
        PlayerLevel.text = level + "";
    }
    /// <summary>
    /// Builds "exp/max" without spaces. For example, exp 120 and max_exp 500 give "120/500". No
    /// ratio is computed here; Set_MainEXPBar handles that.
    /// </summary>
    public void Set_MainPlayerExp(int exp,int max_exp)
    {
        StringBuilder sb = new StringBuilder(exp.ToString());
        sb.Append('/');
        sb.Append(max_exp);
        PlayerEXP.text = sb.ToString();
    }

    /// <summary>
    /// Both operands are cast to float, so the result is a fraction rather than an integer
    /// quotient. Gold 250 of 1000 gives 0.25. A max of 0 gives Infinity for a positive value and
    /// NaN for 0, not an exception. Values above the max give more than 1.
    /// </summary>
    public void Set_MainGoldBar(int gold, int max_gold)
    {
        GoldBar.sliderValue = (float)gold / (float)max_gold;
    }

    /// <summary>
    /// Same ratio rule as the gold bar. For example, crystal 300 of 1200 gives 0.25.
    /// </summary>
    public void Set_MainCrystalBar(int crystal, int max_crystal)
    {
        CrystalBar.sliderValue = (float)crystal / (float)max_crystal;
    }

    /// <summary>
    /// Logs both inputs, then makes sure the divisor is positive when marrow is non-negative. If
    /// max_marrow is 0 or less it becomes marrow + 1, so the bar shows just under full: marrow 40
    /// with max 0 gives 40/41, about 0.976, and marrow 0 gives 0/1 = 0.
    /// </summary>
    public void Set_MainMarrowBar(int marrow, int max_marrow)
    {
        Debug.Log(marrow);
        Debug.Log(max_marrow);
        if (max_marrow <= 0)
        {
            // With marrow at int.MaxValue this addition wraps to int.MinValue in the default
            // unchecked context, which makes the ratio negative.
            max_marrow = marrow + 1;
        }
        MarrowBar.sliderValue = (float)marrow / (float)max_marrow;
    }

    /// <summary>
    /// Same float ratio as the resource bars. For example, exp 120 of 500 gives 0.24. There is no
    /// guard for a zero max_exp.
    /// </summary>
    public void Set_MainEXPBar(int exp, int max_exp)
    {
        EXPBar.sliderValue = (float)exp / (float)max_exp;
    }

    public void SetMainUIHonour(int honor)
    {
        MainHonourText.text = honor.ToString();
    }

    /// <summary>
    /// Writes the string as given, so any time formatting is the caller's job.
    /// </summary>
    public void Set_MianProtectTime(string str)
    {
        ProtectTimeText.text = str;
    }

    /// <summary>
    /// The byte operands are concatenated around "/", for example 2 remaining of 5 gives "2/5". No
    /// check makes remaining at most total.
    /// </summary>
    public void Set_MainBuilderQueues(byte remain_builder,byte total_builder)
    {
        BuildQueueText.text = remain_builder + "/" + total_builder;
    }

    /*------------------------------------Directly in Editor-----------------------------------*/
    //-------scroll ui---------  
    public Transform AlertCamera;
    /// <summary>
    /// Camera transforms assigned in the editor, kept next to the alert camera for the scroll UI.
    /// </summary>
    public Transform ScrollUICamera;


    /// <summary>
    /// Two atlas arrays assigned in the editor. Nothing in this class links their elements to each
    /// other.
    /// </summary>
    public UIAtlas[] GrayUIAtlas;
    public UIAtlas[] UISpriteAtlas;

    //gray sprite
    public UISprite CBOKBtnSprite;

    //attack result star
    public UIAtlas BeastUIatlas;

    /// <summary>
    /// Parent transform and root objects of the individual UI panels. Some are typed GameObject and
    /// some Transform, so callers reach them in different ways.
    /// </summary>
    public Transform UIPanelContainer;
    public GameObject MainUIPanel;
    public GameObject ConsumeUIPanel;
    public GameObject ShopUIPanel;
    public GameObject InShopUIPanel;
    public GameObject CurraheeUIPanel;
    public Transform WarUIPanel;
    public Transform CreateBuildingUIPanel;
    public Transform CBOKBtn;
    public Transform WarReportPanel;
    public Transform ResearchUIPanel;
    public Transform SoilderInfoPanel;
    public Transform MagicInfoPanel;
    public Transform MagicWishUIPanel;
    public Transform UseCashUIPanel;
    public Transform ReplayPanel;

    //-----------------------basic------------------------
    public UILabel BFReportLabel;
    public UILabel MapLabel;
    public UILabel RotaLabel;
    public UILabel SettingLabel;
    public UILabel ShopLabel;
    public UILabel CrystalLabel;
    public UILabel GoldLabel;

    //-----------------------NewUI----------------------------

    //player data UI 
    public UILabel CashNum;
    public UILabel CrystalNum;
    public UILabel GoldNum;
    public UILabel MarrowNum;
    public UILabel MaxCrystalNum;
    public UILabel MaxGoldNum;
    public UILabel MaxMarrowNum;
    public UILabel PlayerName;
    public UILabel PlayerLevel;
    public UILabel PlayerEXP;
    public UISprite PlayerVipLevel;
    public UILabel ProtectTimeText;
    public UILabel BuildQueueText;
    public UILabel MainHonourText;

    /// <summary>
    /// Rollers driven by the Set_Main*ForRoll methods. The marrow one keeps the spelling
    /// MarrowRoolNum, which Set_MainMarrowForRoll uses.
    /// </summary>
    public UIRollerNumber CashRollNum;
    public UIRollerNumber CrystalRollNum;
    public UIRollerNumber GoldRollNum;
    public UIRollerNumber MarrowRoolNum;

    public Transform BuildQueueAddBtn;
    /// <summary>
    /// Sliders whose sliderValue is set to value/max ratios by the Set_Main*Bar methods.
    /// </summary>
    public UISlider EXPBar;
    public UISlider GoldBar;
    public UISlider CrystalBar;
    public UISlider MarrowBar;

    public Transform PlayerActionPanel;
    public Transform PlayerActionPosi;
    public UISprite PA1_SourceType;
    public UILabel PA1_SourceNum;
    public UILabel PA3_SourceNum;

    public Transform BuildQueueTF;
    public Transform ProtectTimeTF;

    //definitude for root ui - for ui zoom
    public UIAnchor MainBottomLeft;
    public UIAnchor MainBottomRight;
    public UIAnchor MainTopLeft;
    public UIAnchor MainTopRight;

    //definitude for big size ui - avoide size
    public GameObject MainTopCenter;
    public Transform MainTopRightCashBar;


    public Transform MainCameraRotaBtn;

    //MainUI
    //TopUI  ---player simulate data (level, exp, name....)  ------- Directly in Editor
    //RIGHT side   "right down" corner  -------- Directly in Editor
    //build queue ... BuildQueueTF ------ Directly in Editor

    //ConsumeUI
    public GameObject ConsumeTopUI;
    /// <summary>
    /// Consume panel labels and rollers. The roller fields are the ones the SetConsume*Num methods
    /// at the top of the class drive.
    /// </summary>
    public GameObject ConsumeBottomUI;
    public GameObject ConsumeCloseBtn;
    public UILabel ConsumeGold;
    public UILabel ConsumeCrystal;
    public UILabel ConsumeCash;
    public UILabel ConsumeMarrow;

    public UIRollerNumber ConsumeGoldRoller;
    public UIRollerNumber ConsumeCrystalRoller;
    public UIRollerNumber ConsumeCashRoller;
    public UIRollerNumber ConsumeMarrowRoller;

    //ScrollUI
    public Transform ScrollUIPanel;
    public GameObject ScrollTopLeft;
    public GameObject ScrollBottomRight;

    //ShopUI Entrance  -------- Directly in Editor
    //ShopUI
    public Transform CashShopBtn;
    public Transform DefenseShopBtn;
    public Transform MilitaryShopBtn;
    public Transform DecorateShopBtn;
    public Transform ShieldShopBtn;
    public Transform SourceShopBtn;
    public GameObject InShopReturnBtn;

    public Transform ShopListPanel;
    public UITable ShopListTable;
    public Transform ShopItemListContainer;

    public Transform CurraheeChooseCostListContainer;

    /// <summary>
    /// The lists are created empty at declaration, so code that reads them gets an empty list
    /// rather than null when the scene supplies no entries.
    /// </summary>
    public List<Transform> ShopTypeItemList = new List<Transform>();
    public List<GameObject> ShopItemList = new List<GameObject>();
    public List<GameObject> ProtectShopItemList = new List<GameObject>();
    public List<GameObject> CashShopItemList = new List<GameObject>();
    public List<GameObject> ResourceItemList = new List<GameObject>();
    /// <summary>
    /// The Currahee choose lists are separate lists for item transforms, cost labels, build-need
    /// labels and grayscale components; nothing here keeps their lengths or orders in step.
    /// </summary>
    public List<Transform> CurraheeChooseItemList = new List<Transform>();
    public List<UILabel> CurraheeChooseCostList = new List<UILabel>();
    public List<UILabel> CurraheeChooseBuildNeedList = new List<UILabel>();
    public List<UIGrayscale> CurraheeChooseGrayList = new List<UIGrayscale>();

    //Curraheeration UI
    public Transform CurraheeCenterUI;
    public Transform CurraheeTimePanel;
    public UILabel CurraheeTotalTime;
    public UILabel CurraheeTrainMaxLabel;
    public UILabel CurraheePopulationMaxLabel;
    public UILabel CurraheeNeedCashLabel;
    /// <summary>
    /// UIDisable component on the use-cash button of the training panel; the magic panel has its
    /// own equivalent in MagicUseCashBtn.
    /// </summary>
    public UIDisable CurraheeUseCashBtn;
    public UILabel TargetPopulationLabel;
    public List<Transform> CurraheeItemList = new List<Transform>();
    public List<UISlider> CurraheeTimeSliderList = new List<UISlider>();
    public List<UILabel> CurraheeCountLabelList = new List<UILabel>();
    public List<UILabel> CurraheeTimeLabelList = new List<UILabel>();


    //Magic Procduction UI
    public Transform MagicCenterUI;
    public Transform MagicTimePanel;
    public UILabel MagicTotalTime;
    public UILabel MagicPopulationMaxLabel;
    public UILabel MagicNeedCashLabel;
    public UIDisable MagicUseCashBtn;
    public UILabel TargetMagicLabel;
    public List<Transform> MagicChooseItemList = new List<Transform>();
    public List<UILabel> MagicChooseCostList = new List<UILabel>();
    public List<UILabel> MagicChooseBuildNeedList = new List<UILabel>();
    public List<UIGrayscale> MagicChooseGrayList = new List<UIGrayscale>();
    public List<UILabel> MagicChooseLvList = new List<UILabel>();

    //WarUI
    public Transform Plane1_Container;
    public Transform Plane2_Container;
    public Transform Plane3_Container;

    public Transform WarSoilderItemBG;
    public UILabel WarStartLabel;
    public UILabel WarStartTime;
    public UILabel FindEnemyCost;

    public GameObject WarInfoPanel;
    public GameObject EnemyInfoPanel;
    public UILabel EnemyName;
    public UILabel EnemyLevel;
    public UILabel EnemyGold;
    public UILabel EnemyCrystal;
    public UILabel EnemyMarrow;
    public UILabel WinHonor;
    public UILabel DefeatHonor;

    public GameObject EnemyNextPanel;
    public GameObject EnemyBottomLeft;
    public UISlider AttackProportionBar;
    public UILabel ProportionNum;
    public GameObject AttackWarCup;
    public GameObject AttackWarCupPass;
    /// <summary>
    /// Box colliders for the two attack cup objects above them, kept as their own fields so callers
    /// can reach the colliders directly.
    /// </summary>
    public BoxCollider AttakCupPassColider;
    public BoxCollider AttakCupColider;

    public Transform WarSoilderItemContainer;
    public UILabel WarTotalDamage;
    public UILabel WarCrystalNum;
    public UILabel WarCupNum;
    public UILabel WarGoldNum;
    public UILabel WarMarrowNum;
    public UISprite WarReportFight;
    public GameObject WarExpenseSoliderList;
    public GameObject WarPerfect;
    /// <summary>
    /// Typed as Object, which here means UnityEngine.Object because the file imports UnityEngine
    /// and not System, so it can hold a prefab asset reference.
    /// </summary>
    public Object WarSoilderItem;

    public GameObject mAttckBtn;


    //Stage UI
    public GameObject mStageRes;
    /// <summary>
    /// Stage resource labels for gold, crystal and marrow, the same trio the main panel shows.
    /// </summary>
    public UILabel mStageGold;
    public UILabel mStageCrystal;
    public UILabel mStageMarrow;

    public UILabel mStageDes;
    public List<Transform> mStageResList;
    public Transform StageScrollUIPanel;
    public GameObject StageSelectPanel;
    public GameObject MilitaryExploitsPanel;
    public GameObject TuituInfoBackPanel;
    public GameObject TuituInfoBackPanelCloseBtn;
    public GameObject TuituInfoBackPanelReturnBtn;

    //map ui
    public Transform CloseWorldBtn;
    public GameObject MapList;
    public GameObject EditorPanel;
    public GameObject MapScorllUIPanel;
    public GameObject Cube;
    public GameObject WorldBtnList;
    public GameObject Honor;
    public GameObject Trophy;
    public GameObject SearchPlayerBtn;
    public GameObject HonorBack;
    public GameObject TrophyBack;
    public GameObject StageInfoPanel;
    public GameObject WarOverPanel;
    public GameObject StageInfoTopLeft;
    public GameObject StageInfoTuituReturnBtn;
    /// <summary>
    /// Pass proportion slider and number label, laid out the same way as AttackProportionBar and
    /// ProportionNum on the war UI.
    /// </summary>
    public UISlider PassProportionBar;
    public UILabel PassProportionNum;
    public UILabel PassGoldNum;
    public UILabel PassCrystalNum;
    public UILabel PassMarrowNum;
    public GameObject PassBeast;
    public UILabel PassBeastName;
    public UISprite PassBeastIcon;

    public Transform MapBackPanel;

    //Land report UI
    public GameObject BattleReportPanel;
    public GameObject ReportList;
    public Object SoldierIconItem;
    public GameObject LandReportPane;
    public GameObject LandReportScorllUIPanel;
    public GameObject LandReportPanelPromptText;
    public GameObject LandReportPanelBottom;

    //task ui
    public Transform TaskInfoPanel;
    public GameObject TaskInfoScorllUIPanel;
    public Transform TaskContainer;
    public UILabel TaskFinishLabel;
    public UISprite TaskFinishSprite;

    //BuildingRange
    public Transform AttackRange;
    public Transform AttackRangeScale;
    public Transform UnAttackRangeScale;

    //attack attr ui
    public GameObject InfoPanel;
    public GameObject CommonPanel;
    public GameObject InfoBackPanel;
    public GameObject PanelAttrList;
    public Transform InfoBackPanelCloseBtn;
    public Transform InfoBackPanelTop;
    public Transform InfoBackPanelBottom;
    public Transform InfoBackPanelBack_2;

    //Tech upgradeUI
    public Transform ResearchUpgradeInfo;

    //Upgrade Sprite
    public UILabel ResearchCur_Lv;
    public UILabel ResearchNext_Lv;

    public UISprite ResearchCur_Icon;
    public UISprite ResearchNext_Icon;

    //research UI
    public Transform ResearchCenterUI;
    public Transform ResearchFinishPanel;
    public UILabel ResearchNeedCashLabel;
    /// <summary>
    /// Uses UIGrayscale2, a different component type from the UIGrayscale lists in the same
    /// section.
    /// </summary>
    public UIGrayscale2 ResearchNeedCashBtnGray;
    public UILabel ResearchNeedTimeLabel;

    /// <summary>
    /// Research lists run in pairs, one for normal items and one for magic items. The Reserach
    /// spelling is part of the field names and must be used as written.
    /// </summary>
    public List<UILabel> ResearchLvList = new List<UILabel>();
    public List<UILabel> ResearchMagicLvList = new List<UILabel>();
    public List<UILabel> ReserachCostList = new List<UILabel>();
    public List<UILabel> ReserachMagicCostList = new List<UILabel>();
    public List<UIGrayscale> ReserachGrayList = new List<UIGrayscale>();
    public List<UIGrayscale> ReserachMagicGrayList = new List<UIGrayscale>();
    public List<Transform> ReserachItemList = new List<Transform>();
    public List<Transform> ReserachMagicItemList = new List<Transform>();

    //prefab
    public GameObject ItemTemplate;
    public Object BuildItem;
    public Object SoldierItem;
    public Object SoldierInfoItem;
    public Object LandReportItem;
    public Object WorldBtnItem;
    public Object MapFileItem;
    public UILabel TextItem;
    public Object TaskItem;
    public Object RankGuildListItem;
    public Object RankListItem;
    public Object RankListIntervalItem;
    public Object HelpItem;
    public Object WarReportItem;
    public GameObject MailItem;


    //soilder attr panel
    public UILabel SI_AttackAttribute;
    public UILabel SI_AttackCD;
    public UILabel SI_AttackHobby;
    public UILabel SI_AttackMode;
    public UILabel SI_AttackTarget;
    public UILabel SI_DefenseType;
    public UILabel SI_MoveSpeed;
    public UILabel SI_Population;
    public UILabel SI_PracticeCost;
    public UILabel SI_PracticeTime;
    public UILabel SI_UpgradeTime;
    public UILabel SI_AttackValue;
    public UISlider SI_CurAttackValueBar;
    public UISlider SI_NextAttackValueBar;
    public UILabel SI_HPValue;
    public UISlider SI_CurHPValueBar;
    public UISlider SI_NextHPValueBar;
    public UILabel SI_UpgradeCost;
    public UISprite SI_SoilderIcon;
    public UILabel SI_SoilderLevel;
    public UILabel SI_SoilderName;
    public Transform SI_UpgradeSoilderBtn;
    public Transform SI_UpgradeTimePart;

    //magic attr panel
    public UILabel MI_AllDamageLable;
    public UILabel MI_AllDamageNum;
    public UISlider MI_CurAllDamageValueBar;
    public UISlider MI_NextAllDamageValueBar;
    public Transform MI_AllDamageBar;
    public Transform MI_OneDamageBar;
    public Transform MI_ProduceCostBar;
    public UISprite MI_SpriteAllDamageBar;
    public UISprite MI_SpriteOneDamageBar;
    public UISprite MI_SpriteProduceCostBar;

    public UILabel MI_AttakTarget;
    public UILabel MI_AttakTargetLable;
    public UILabel MI_AttackWay;
    public UILabel MI_MagicAttribute;

    public UISprite MI_MagicIcon;
    public UILabel MI_MagicInfoText;
    public UILabel MI_OneDamageLable;
    public UILabel MI_OneDamageNum;
    public UISlider MI_CurOneDamageValueBar;
    public UISlider MI_NextOneDamageValueBar;
    public UILabel MI_ProduceCostNum;
    public UISlider MI_CurProduceCostValueBar;
    public UISlider MI_NextProduceCostValueBar;

    public UILabel MI_ProduceTime;
    public UILabel MI_PutRadius;
    public UILabel MI_PutTime;
    public UILabel MI_MagicLevel;
    public UILabel MI_MagicName;
    public UILabel MI_UpgradeCost;
    public UILabel MI_UpgradeTime;
    public Transform MI_UpgradeMagicBtn;
    public Transform MI_UpgradeTimePart;

    //Cash notice 
    public UILabel UseCashTitle;
    public UILabel UseCashContext;
    public UILabel UseCashNeedCash;
    public UILabel UseCashGoToShop;
    public Transform UseCashSprite;


    //marrow ui
    public GameObject InteractiveText;
    public GameObject InteractiveTextList;
    public GameObject ShopListShow;

    //message box
    public GameObject MessageBoxPanel;
    public Transform ChangeNamePanel;
    /// <summary>
    /// Input field for the change-name panel above it.
    /// </summary>
    public UIInput ChangeNameInput;

    //rank panel
    public Transform RankListPanel;
    public Transform iGuildRankListPanel;
    public Transform iPlayerRankListPanel;

    //setting ui
    //normal
    public Transform SystemSetPanel;
    /// <summary>
    /// Setting toggles come in open/close pairs for music and sound, plus one marker per language.
    /// </summary>
    public Transform SystemSetPanel_Language;
    public Transform MusicOpenSelect;
    public Transform MusicCloseSelect;
    public Transform SoundOpenSelect;
    public Transform SoundCloseSelect;
    public Transform ChinaOpenSelect;
    public Transform EnglishOpenSelect;

    //login ui
    public Transform AccountBind;
    public Transform LoginPanel;
    public Transform LoginBoxPanel;
    public Animation FindPasswordPanelAnim;
    public Animation UserLoginPanelAnim;

    /// <summary>
    /// Label named for the game version; nothing in this class writes to it.
    /// </summary>
    public UILabel GAME_VERSION;

    //help ui
    public Transform HelpPanel;
    public Transform HelpScorllUIPanel;
    public Transform HelpItemList;

    //other player panel
    public Transform VisitUserBtnPanel;
    public Transform VisitUserPanel;

    //guild
    public Transform LookGuildBtnPanel;

    //world
    public List<Transform> PlayerActionList = new List<Transform>();

    //under attack
    public Transform BuildCancelBoxPanel;
    public Transform LoadingPanel;
    public Transform BeAttackBoxPanel;

    //cash use os training panel
    public Transform ChangeNameUseCashUI;

    /// <summary>
    /// Practice lists split item transforms, time sliders, count labels and time labels into
    /// parallel lists, with the same shape as the Currahee item lists.
    /// </summary>
    public List<Transform> PracticeItemList = new List<Transform>();
    public List<UISlider> PracticeTimeSliderList = new List<UISlider>();
    public List<UILabel> PracticeCountLabelList = new List<UILabel>();
    public List<UILabel> PracticeTimeLabelList = new List<UILabel>();

    public List<Transform> StoreMagicList = new List<Transform>();
    public List<UILabel> StoreMagicLevelList = new List<UILabel>();
    public List<UILabel> StoreMagicCountList = new List<UILabel>();
    public List<UISprite> StoreMagicIconList = new List<UISprite>();

    public List<Transform> WarSoilderItemList = new List<Transform>();
    public List<UILabel> WarSoilderCountLabelList = new List<UILabel>();
    public List<UILabel> WarSoilderNameLabelList = new List<UILabel>();

    /// <summary>
    /// Three separate lists of transforms for scale adaptation, offset adaptation and both. They
    /// are only declared here and nothing in this class processes them.
    /// </summary>
    public List<Transform> ScaleAdaptionList = new List<Transform>();
    public List<Transform> OffsetAdaptionList = new List<Transform>();
    public List<Transform> ScaleAndOffsetAdaptionList = new List<Transform>();
    /// <summary>
    /// UIDisable components grouped for the newbie guide.
    /// </summary>
    public List<UIDisable> NewbieGuidDisableBtnList = new List<UIDisable>();
}

/// <summary>
/// Numbered from 1, so 0 (the default of an uninitialised field) matches no member.
/// IAttackable.BeAttack takes the attack type as an int, so these values have to be cast when they
/// are passed there.
/// </summary>
public enum ATTACK_TYPE
{
    NORMAL_ATTACK = 1,      //remote attack   ----> to attack ground   j_mi dou jun
    MAGIC_ATTACK = 2,       //magic attack   -----> M_mofa  C_cishu
    RANGED_ATTACK = 3,      //remote attack  -----> remote  attack bofang  j_yuancheng
    BATTER_ATTACK = 4,       //close attack    ---> j_jin
    AIRDEFENSE_ATTACK = 5,     //AIR attack    ---> j_man
    THIEF_ATTACK=6,
};


/// <summary>
/// None is -1 and there is no member for 0, so default(ArrowType) is an unnamed value rather than
/// eArrowType_None.
/// </summary>
public enum ArrowType   
{ 
    eArrowType_None = -1,

    eArrowType_FollowBuildOK = 1,
    eArrowType_FollowBuild = 2,
    eArrowType_FollowScroll = 3,
};

/// <summary>
/// Numbered from 0, so a default ATTACK_WAY field reads as CLOSE_SINGLE.
/// </summary>
public enum ATTACK_WAY
{
    CLOSE_SINGLE = 0,
    CLOSE_AREA = 1,
    RANGED_SINGLE = 2,
    RANGED_AREA = 3,
    EXPOSE = 4,
}

/// <summary>
/// Starts at 1, so 0 is not a valid defense type.
/// </summary>
public enum DEFENSE_TYPE
{
    LIGHTARMOR = 1,//qing_jia_jia
    HEAVYARMOR = 2,//zhong_jia_jia
    RESOURCE = 3,//zi_yuan
    BUILD = 4,//jian_zhu
    MACHINE = 5,//liang_xie
    WALL = 6,//城墙
};

/// <summary>
/// Resource is an alias with the same value as Source, 0. A switch cannot use both as case labels,
/// and ToString on 0 may give either name.
/// </summary>
public enum BUILDING_TYPE 
{
    Source = 0,  //  zi yuan sheng chan
    Defense = 1,  // fang shou
    Military = 2,  //  jun shi
    Wall = 3,   // wall
    Decorate = 4,   // 装饰
    Debris = 5,  // 废墟
    Mine = 6,      //mine
    Guild = 7,     //guild
    Beast = 8,     //beast of building
    Resource = Source,
};

/// <summary>
/// Values 5 to 7 are skipped. Casting those ints to this enum compiles but gives unnamed values.
/// </summary>
public enum DEFENSE_BUILDING_TYPE
{
      TOWER = 0,
      CANNON = 1,
      TURRET = 2,
      MAGIC_TOWER = 3,
      AIR_DEFENSE = 4,
      ELECTRIC_TOWER = 8,
      CRYSTAL_TOWER = 9,
};

public enum MILITARY_BUILDING_TYPE
{
    TrainTroops = 0,      //fu bing chang
    Research = 1,       //yan  jiu
    AdvanceSkill = 2,   //魔法研究
};

/// <summary>
/// No explicit values, so Small to Air are 0 to 3 in declaration order.
/// </summary>
public enum MINE_BUILDING_TYPE
{
    Small,
    Big,
    Trap,
    Air
};

/// <summary>
/// Only Normal, with value 0, so every default value of this type is Normal.
/// </summary>
public enum GUILD_BUILDING_TYPE
{
    Normal,
};

public enum DECORATE_BUILDING_TYPE
{
    Normal,
};

public enum BEAST_BUILDING_TYPE
{
    Normal,
};

/// <summary>
/// Starts at 1, so a zero value is not a named monster.
/// </summary>
public enum EMonster
{
    Breaker = 1,
    Stone = 2,
    Phoenix = 3,
};

/// <summary>
/// Manhattan is set to 1 and the rest follow implicitly: MaxDXDY 2, DiagonalShortCut 3, Euclidean
/// 4, EuclideanNoSQR 5, Custom1 6.
/// </summary>
public enum HeuristicFormula {
	Manhattan = 1,
	MaxDXDY,
	DiagonalShortCut,
	Euclidean,
	EuclideanNoSQR,
	Custom1
}
/// <summary>
/// As with ArrowType, None is -1 and 0 has no name.
/// </summary>
public enum ExtraMessage
{
    eEM_None = -1,
    eEM_ShowHand = 1,
    eEM_ShowOK =2,
}

/// <summary>
/// eIF_None is -1 and eIF_BuildUpgrade is 1. The remaining members count up from there, ending with
/// eIF_OpenUI at 8.
/// </summary>
public enum FinishConditions
{
    eIF_None = -1,
    eIF_BuildUpgrade = 1,
    eIF_FilishOneDef,
    eIF_TuituFilish,
    eIF_AddBuildQueue,
    eIF_PrePelReachNum,
    eIF_PelReachNum,
    eIF_SelectBuild,
    eIF_OpenUI,
}

/// <summary>
/// Contract for anything that can take damage. The attack type is a plain int rather than
/// ATTACK_TYPE, and position and sprite position are separate queries so an implementer can return
/// different points for each.
/// </summary>
public interface IAttackable
{
    void BeAttack(int damage,int attackType);

    Vector3 GetPosition();
    Vector3 GetSpritePosition();

    bool IsBuilding();

    bool IsAlive();
}

/// <summary>
/// GetPosition has the same signature as in IAttackable, so a class implementing both interfaces
/// can satisfy both with one public method.
/// </summary>
public interface IBhv
{
    bool CanJumpWall();
    bool IsAirUnit();
    float GetAttackRange();

    Vector3 GetPosition();
    Point GetPoint();
}

/// <summary>
/// Mutable value type; a default instance has x and y equal to 0, and copies are independent.
/// </summary>
public struct CFloatPair
{
    public float x, y;
}

//background UI
public enum INSHOP_STATE{
    /// <summary>
    /// Empty_State is 0, so an unset INSHOP_STATE field reads as empty. The other six states match
    /// the shop category buttons above.
    /// </summary>
    Empty_State = 0,
    CashShop_State = 1,
    SourceShop_State =2,
    Defense_State = 3,
    MilitaryShop_State = 4,
    ShieldShop_State = 5,
    DecorateShop_State=6,
}


//login
public enum LoginState
{
    /// <summary>
    /// Logined_State is 0, so a default LoginState value means logged in, not logged out.
    /// </summary>
    Logined_State = 0,
    UnLogin_State = 1,
    
}

/// <summary>
/// Manual_Type is 0, so an unset LOGIN_TYPE reads as manual.
/// </summary>
public enum LOGIN_TYPE
{
    Manual_Type = 0,
    Auto_type = 1
}
