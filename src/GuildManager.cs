/*
 * Runs the guild window: it reads the player's guild standing from GameData, shows or hides tab
 * buttons and panels to match, sends guild requests through NetGuild, and builds scrolling rows
 * from GuildInfoList, GuildMemberInfoList and CurJoinApplylist once those lists are filled.
 * Opening goes OpenGuildUI, then CheckPlayerGuildState (sets guildstate and tabs), then
 * CheckPlayerGuildUIState, then OpenNextUI; each tab click goes through SwitchGuildUI, which
 * closes the current screen before opening the next. The window is hidden by moving it 2500 units
 * off-screen and deactivating its panels. The upgrade and war screens have their own open and
 * close methods, and while the war screen is open Update refreshes a countdown about once a
 * second. Start must run before the other methods, because DataInit loads the flag textures and
 * tab sprite names that later calls read.
 */
using UnityEngine;
using System.Collections.Generic;
using dataprotocol;

public class GuildManager : MonoBehaviour
{
	/// <summary>
	/// Set by Start; the getter only falls back to a scene lookup when the property is read before
	/// Start has run.
	/// </summary>
	static private GuildManager sInstance = null;
	static public GuildManager instance
	{
		get
		{
			if (sInstance == null)
			{
				// Looks up the scene object named "GuildUIPanel" and takes the GuildManager
				// component on it.
				sInstance = GameObject.Find("GuildUIPanel").GetComponent<GuildManager>();
			}
			return sInstance;
		}
	}
	/// <summary>
	/// Set in DataInit to the length of GuildFlag; SwitchFlag wraps mCurSelectFlag within 0 to this
	/// value minus one.
	/// </summary>
	public int MaxGuidFlagCount;
	/// <summary>
	/// Replaced in DataInit by the flag list of the guild building prefab. Each texture's name is
	/// used as a sprite name, indexed by a guild's flag number.
	/// </summary>
	public Texture[] GuildFlag;
	private GameData mGameData;
	/// <summary>
	/// Set by CheckPlayerGuildState and read by the tab and button handlers to decide what a click
	/// does.
	/// </summary>
	private enum GuildState
	{
		NoneJoinGuild,			// 没公会		 
		NormalGuild,			// 公会成员
		ChairManGuild,			// 公会会长
		NoneGuildBuild,       // 没有公会大厅
	}
	/// <summary>
	/// Upgrade and War are set by their own open methods, not by OpenNextUI; Close is the state
	/// after UIInit or after closing those two screens.
	/// </summary>
	public enum GuildUIState
	{
		Close,
		Create,
		Modify,
		MyGuildInfo,
		OtherGuildInfo,
		Member,
		Search,
		ApplyJoin,
		GuidPost,
		Upgrade,
		War,
	}
	/// <summary>
	/// Kept in step with GameData by CheckPlayerGuildState, which SwitchGuildUI calls on every tab
	/// change.
	/// </summary>
	private GuildState guildstate;
	private CntGuildInfo mCurSelectGuild;	// 当前列表所选中的公会item
	private int mCurLookGuildID;			// 当前所查看的公会
	private int mCurSelectMemberID;		// 当前列表所选中的成员ID
	private int mCurSelectMemberListID;	// 当前列表所选中的成员Item序数
	/// <summary>
	/// Index into GuildFlag for the flag shown on the create and modify form; sent as the guild
	/// flag by CreatGuild and ModifyGuild.
	/// </summary>
	private int mCurSelectFlag;
	/// <summary>
	/// Filled outside this class; ShowGuildSearchList builds one row per entry, so its indices
	/// match guildItemList.
	/// </summary>
	public List<CntGuildInfo> GuildInfoList;
	/// <summary>
	/// Filled outside this class; ShowMemberList builds one row per entry, and KickOffbtn reads the
	/// selected member's name from it by row index.
	/// </summary>
	public List<CntGuildMemberInfo> GuildMemberInfoList;
	public CntGuildMemberInfo CurGuildMeberInfo; 
	/// <summary>
	/// Read by Passed and Rejected for the guild and user of the request being answered.
	/// </summary>
	public CntGuildJoinApplyInfo GuildJoinApplyInfo;
	public GuildUIState CurUIstate;
	/// <summary>
	/// SwitchGuildUI copies CurUIstate here before closing it, so this names the screen just
	/// closed.
	/// </summary>
	public GuildUIState LastUIstate;
	/// <summary>
	/// Created on first use by AddApplyItem; ShowMemberApplyList draws at most its first 10
	/// entries.
	/// </summary>
	public List<CntGuildJoinApplyInfo> CurJoinApplylist;
	public bool isHaveJoinApply;
	public Transform CloseBtn;
	public Transform GuildUIPanel;
	public GameObject GuildBackPanel;
	public GameObject CreateModifyGuildPanel;
	public GameObject GuildInfoPanel;
	public GameObject GuildMemberPanel;
	public GameObject SearchGuildPanel;
	public GameObject ApplyJoinPanel;		
	public GameObject GuildPostPanel;
	/// <summary>
	/// Normal tab sprite, copied in DataInit from the Info tab's sprite as authored in the scene.
	/// </summary>
	private string TabBtnOnSprite;	
	/// <summary>
	/// Pressed tab sprite, copied in DataInit from the Create tab's sprite as authored, so the
	/// scene must leave the Create tab in its pressed look.
	/// </summary>
	private string TabBtnDownSprite;
	public GameObject Tabs;
	public GameObject TabCreatModifyBtn;
	public GameObject TabInfoBtn;
	public GameObject TabMemberBtn;
	public GameObject TabSearchGuildBtn;
	public GameObject TabApplyJoinGuildBtn;
	public GameObject TabGuidPostBtn;
	public UISprite CreatBtnSprite;
	public UILabel CreatBtnLable;
	public UISprite MemberBtnSprite;
	public UISprite InfoBtnSprite;
	public UISprite SearchBtnSprite;
	public UISprite ApplyJoinBtnSprite;
	public UISprite GuildPostBtnSprite;
	// create Guild
	public UILabel C_GuildName;
	public UILabel C_GuildDes;
	public UILabel C_GuildBroad;
	public UISprite C_GuildFlag;
	public UILabel C_HonerLimit;
	public UILabel C_CreatModifyBtnLable;
	// Info Guild
	public UILabel I_GuildName;
	public UILabel I_GuildDes;
	public UILabel I_GuildBroad;
	public UISprite I_GuildFlag;
	public UILabel I_ChairMan;
	public UILabel I_JoinType;
	public UILabel I_AllHoner;
	public UILabel I_HonerLimit;
	public UILabel I_MemberNum;
    public UILabel I_PostLabel;
	public GameObject I_Btn1;
	public GameObject I_Btn2;
	public UILabel I_Btn3Label;
	public GameObject I_Btn3;
	// Search Guild
	public UILabel S_GuildName;
	// Modify Guild
	public GameObject M_GuildNameInput;
	public BoxCollider M_GuildNameBox;
	// Items
    public GameObject ItemsBtns;
	public Transform SearchGuildDraggPanel;
    public GameObject GuildItemObj;
    public Transform LookGuildBtn;
    public GameObject RankGuildListItem;

    public Transform GuildMemberDraggPanel;
    public Transform ApplyJoinDraggPanel;
	public Transform MemberItemObj;
    public Transform ApplyJoinItemObj;
	public Transform LookMemberBtn;
	public Transform KickOffBtn;
    public Transform LookPlayerBtn;
    public Transform JoinPassedBtn;

	public GameObject CreatBtn;
	public GameObject ModifyBtn;

	/// <summary>
	/// Four slots holding the start positions of the create, member, search and apply-join tabs;
	/// SortTabPosition packs the visible tabs into them.
	/// </summary>
	Vector3[] TabPosition;

	private bool isSearched;
	private List<MemberItem> memberItemList;
	public bool isHavaMemberList;
	private List<MemberItem> memberApplyItemList;
	private bool isShowApplylist;
	/// <summary>
	/// Offset at which LookMemberBtn is placed inside the clicked member or applicant row.
	/// </summary>
	private Vector3 LookMemberBtnPosition = new Vector3(-80.0f, 0f, 0f);
	private Vector3 KickOffMemberBtnPosition = new Vector3(70.0f, 0.0f, 0.0f);
	private List<GuildItem> guildItemList;
	public bool isHaveGuildSearchList;

    /// <summary>
    /// Offset at which LookGuildBtn is placed inside the clicked search row.
    /// </summary>
    private Vector3 LookGuildBtnPosition = new Vector3(0f, -250f, 0f);
	// 创建与修改公会的数据
	private byte C_JionType = 1;
	
    /// <summary>
    /// Popup template found under ItemsBtns in DataInit; MemberItemBtn clones it once into
    /// mMemberPopViewInstance and then reparents that clone.
    /// </summary>
    private GameObject mMemberPopView; 
    private GameObject mMemberPopViewInstance;

    /// <summary>
    /// Scroll panel of the member list, used by MemberItemBtn to scroll to the top or bottom.
    /// </summary>
    private UIDraggablePanel mMemberDragPanel;
	//************ 迭代
	//升级工会界面
	//------------
	public Transform GuildUpgradePanel;
	public UISprite UFlag;
	public UILabel UGuildName;
	public UILabel UGuildLevel;
	public UILabel UChairMan;
	public UILabel UMemberNum;
	public UILabel UCGoldNum;
	public UILabel UCGoldAwardGuildExp;
	public UILabel UCGoldAwardMarrow;
	public UILabel UCGoldAwardGuildScore;
	public UILabel UCCrystalNum;
	public UILabel UCCrystalAwardGuildExp;
	public UILabel UCCrystalAwardMarrow;
	public UILabel UCCrystalAwardGuildScore;
	public UISlider UGuildExpSlider;
	public UILabel UGuildExp;
	public UIGrayscale2 UCGoldbtn;
	public UIGrayscale2 UCCrystalbtn;
	/// <summary>
	/// Cleared by ContributeRes once a gold contribution is sent, which blocks further ones; this
	/// class never sets it back to true.
	/// </summary>
	public bool isCanCGold = true;
	/// <summary>
	/// Same as isCanCGold, for crystal contributions.
	/// </summary>
	public bool isCanCCrystal = true;
	//************ 迭代
	//公会战
	public int CurSelectSpointID;
	/// <summary>
	/// Count donated per troop id. RefreshDonateSoldierPanel reads ids 1 to WSoldierBackSpr.Count
	/// minus one, and a Dictionary indexer throws KeyNotFoundException on a missing key, so each of
	/// those ids needs an entry.
	/// </summary>
	public Dictionary<int, int> CurDonateSoldier;
	/// <summary>
	/// Raised to 10 plus the VIP level by RefreshDonateSoldierPanel whenever it is below 10.
	/// </summary>
	public int SoldierLimit;
	public Transform GuildWarPanel;
	public UILabel WSpointName;
	public UILabel WSpointDes;
	public UILabel WMyVieGuildName;
	public UILabel WMyViePower;
	public UILabel WTimeLable;
	public UILabel WTimeTileLable;
	//--------
	public Transform WGuildRankPanel;
	//--------
	public List<GameObject> WSpointList;
	public List<GameObject> WSpointSelectList;
	public Transform ItemPanle;
	public Transform WDonateSoldierPanle;
	public Transform WDonateSoldierBack;
	public Transform WDonateSoldierArrow;
	public List<UIGrayscale2> WSoldierSpr;
	public List<UISprite> WSoldierBackSpr;
	public List<UILabel> WSoldierCountLab;

	public List<CntSpointVieInfo> CurSpointVieInfoList;
	public GameObject VieSpointGuildtemp;
	public GameObject VieSpointBtn;
	private string mHaveSoldierBG = "soldier_frame_BG";
	private string mNoneSoldierBG = "soldier_frame_BG_3";
	
	/// <summary>
	/// One hour before WGuildWarStartTime; set by CalculateGuildWarFinshTime.
	/// </summary>
	private System.DateTime WGuildWarFinishTime;
	private System.DateTime WGuildWarStartTime;
	/// <summary>
	/// Moment the on-screen countdown runs toward, either WGuildWarFinishTime or
	/// WGuildWarStartTime.
	/// </summary>
	private System.DateTime temp;
	
	public List<UILabel> W1stMemberAwardInfo;		// 1，2，3名工会成员的整体信息
	public List<UILabel> W2ndMemberAwardInfo;
	public List<UILabel> W3rdMemberAwardInfo;
	public List<UILabel> WAwardToPanelInfo;			// 最后胜利方的信息
	private float mOffset = 42.4f;					// 成员信息的间隔大小
	private GameTimeManager mGameTimeManager = null;
	/// <summary>
	/// Seconds left before Update next redraws the countdown; starts at 0, so the first War frame
	/// redraws at once.
	/// </summary>
	private float tm;
	/// <summary>
	/// True while the current time is before WGuildWarFinishTime; SpointClick shows the donate
	/// panel or vie button only while it holds.
	/// </summary>
	private bool isCanDonate;
	
	/// <summary>
	/// Six war-screen transforms, sized and placed by UIAdaption from the screen width.
	/// </summary>
	public List<Transform> WPanelAdaptionList;
    /// <summary>
    /// Stretches the layout horizontally. Values multiplied by xscale compound, so a second call
    /// scales again. The centre background's x scale is multiplied and the tab row moves left by
    /// half the growth; for example, scale 800 with xscale 1.2 becomes 960, and the tabs shift 80
    /// left. The row templates are changed in place, so rows cloned later inherit the stretch.
    /// </summary>
    public void UIAdaption(float xscale, float screenwith)
    {
        Vector3 localposition = CloseBtn.localPosition;
        localposition.x *= xscale;
        CloseBtn.localPosition = localposition;

        Transform centertransform = GuildBackPanel.transform.Find("GuildCenter");
        Vector3 centerlocalscale = centertransform.localScale;
        centerlocalscale.x *= xscale;
        float differencevalue = centerlocalscale.x - centertransform.localScale.x;
        differencevalue *= 0.5f;
        centertransform.localScale = centerlocalscale;

        Transform tabbtnstransform = GuildUIPanel.Find("TabBtns").transform;
        tabbtnstransform.localPosition -= new Vector3(differencevalue, 0f, 0f);

        // On each row template the "Background" child is widened and every other child has its x
        // position scaled, keeping columns in proportion.
        foreach (Transform item1 in MemberItemObj)
        {
            if (item1.name == "Background")
            {
                Vector3 currentlocalscale = item1.localScale;
                currentlocalscale.x *= xscale;
                item1.localScale = currentlocalscale;
            }
            else
            {
                Vector3 currentlocalpositon = item1.localPosition;
                currentlocalpositon.x *= xscale;
                item1.localPosition = currentlocalpositon;
            }
        }

        foreach (Transform item2 in ApplyJoinItemObj)
        {
            if (item2.name == "Background")
            {
                Vector3 currentlocalscale = item2.localScale;
                currentlocalscale.x *= xscale;
                item2.localScale = currentlocalscale;
            }
            else
            {
                Vector3 currentlocalpositon = item2.localPosition;
                currentlocalpositon.x *= xscale;
                item2.localPosition = currentlocalpositon;
            }
        }

		// 工会战的整体界面适应
		Vector3 currentlocalscale1 = WPanelAdaptionList[0].localScale;
		currentlocalscale1.x = screenwith - 4;
		WPanelAdaptionList[0].localScale = currentlocalscale1;
		
		Vector3 currentlocalpositon1 = WPanelAdaptionList[1].localPosition;
		currentlocalpositon1.x = screenwith / 2 - 45;
		WPanelAdaptionList[1].localPosition = currentlocalpositon1;
		
		Vector3 currentlocalpositon2 = WPanelAdaptionList[2].localPosition;
		currentlocalpositon2.x = 186.2f - screenwith / 2;
		WPanelAdaptionList[2].localPosition = currentlocalpositon2;
		
		Vector3 currentlocalpositon3 = WPanelAdaptionList[3].localPosition;
		currentlocalpositon3.x = 557.8f - screenwith / 2;
		WPanelAdaptionList[3].localPosition = currentlocalpositon3;
		
		Vector4 clipRange = WPanelAdaptionList[4].GetComponent<UIPanel>().clipRange;
		// Clip width is the screen width minus 620, with its centre placed half that width in from
		// the left edge plus 3.5; at 1024 that is width 404 and centre x -306.5.
		clipRange.z = screenwith - 620f;
		clipRange.x = clipRange.z / 2f + 3.5f - screenwith / 2;
		WPanelAdaptionList[4].GetComponent<UIPanel>().clipRange = clipRange;
		
		Vector3 currentlocalpositon4 = WPanelAdaptionList[5].localPosition;
		currentlocalpositon4.x = screenwith / 2 - 311.8f;
		WPanelAdaptionList[5].localPosition = currentlocalpositon4;
    }
	/// <summary>
	/// DataInit must come before UIInit: UIInit overwrites the Create tab's sprite with the normal
	/// one, so the pressed sprite name has to be read first.
	/// </summary>
	private void Start()
	{
		sInstance = this;
		DataInit();
		UIInit();
    	
	}
	private void DataInit()
	{
		// Only four slots exist, although SortTabPosition walks five tabs.
		TabPosition = new Vector3[4];
		mGameData = GameData.instance;
		TabPosition[0] = TabCreatModifyBtn.transform.localPosition;
		TabPosition[1] = TabMemberBtn.transform.localPosition;
		TabPosition[2] = TabSearchGuildBtn.transform.localPosition;
		TabPosition[3] = TabApplyJoinGuildBtn.transform.localPosition;
		TabBtnDownSprite = CreatBtnSprite.spriteName;
		TabBtnOnSprite = InfoBtnSprite.spriteName;
		mMemberDragPanel = GuildMemberPanel.transform.Find("DraggPanel").GetComponent<UIDraggablePanel>();
        mMemberPopView = ItemsBtns.transform.Find("MemberPopView").gameObject;
		// Loads the guild building prefab from Resources only to take its flag textures; any flags
		// set in the inspector are replaced.
		GameObject guildResource = Resources.Load("GameObject/building/guild") as GameObject;
		BuildingGuild guildAttribute = guildResource.GetComponent<BuildingGuild>();
    	mGameTimeManager = GameTimeManager.instance;
        GuildFlag = guildAttribute.FlagId;
		MaxGuidFlagCount = GuildFlag.Length;
		WSpointDes.text = string.Empty;
	}
	/// <summary>
	/// Returns the window to its closed state; CloseGuildUI also calls this. It clears the selected
	/// guild and isSearched, so the next search tab starts empty.
	/// </summary>
	private void UIInit()
	{
		// The window is hidden by moving it 2500 units up, and OpenGuildUI moves it back to the
		// origin.
		GuildUIPanel.localPosition = new Vector3(0f,2500f,0f);
		GuildBackPanel.SetActiveRecursively(false);
		CreateModifyGuildPanel.SetActiveRecursively(false);
		TabCreatModifyBtn.SetActiveRecursively(false);
		GuildInfoPanel.SetActiveRecursively(false);
		TabInfoBtn.SetActiveRecursively(false);
		GuildMemberPanel.SetActiveRecursively(false);
		TabMemberBtn.SetActiveRecursively(false);
		SearchGuildPanel.SetActiveRecursively(false);
        GuildPostPanel.SetActiveRecursively(false);
		ApplyJoinPanel.SetActiveRecursively(false);
		TabSearchGuildBtn.SetActiveRecursively(false);
		CreatBtnSprite.spriteName = TabBtnOnSprite;
		InfoBtnSprite.spriteName = TabBtnOnSprite;
		MemberBtnSprite.spriteName = TabBtnOnSprite;
		SearchBtnSprite.spriteName = TabBtnOnSprite;
		ApplyJoinBtnSprite.spriteName = TabBtnOnSprite;
		GuildPostBtnSprite.spriteName = TabBtnOnSprite;
		CurUIstate = GuildUIState.Close;
		// Shared buttons are parked under ItemsBtns; rows are destroyed with their children, so a
		// button left inside a row would go with it.
		LookGuildBtn.parent = ItemsBtns.transform;
		LookGuildBtn.localPosition = Vector3.zero;
		LookMemberBtn.parent = ItemsBtns.transform;
		LookMemberBtn.localPosition = Vector3.zero;
		KickOffBtn.parent = ItemsBtns.transform;
		KickOffBtn.localPosition = Vector3.zero;
		ItemsBtns.SetActiveRecursively(false);
		Tabs.SetActiveRecursively(false);
    	mCurSelectGuild = null;  
		isSearched = false;
        mCurLookGuildID = 0;
	}
	/// <summary>
	/// Decides guildstate and which tabs show. With no guild, the guild building brings Create and
	/// Search; without the building, Info and Member show instead. Inside a guild, only the
	/// chairman sees the apply-join and post tabs. It ends with SortTabPosition so the visible tabs
	/// close up.
	/// </summary>
	public void CheckPlayerGuildState()
	{
		if (mGameData.GuildID == 0)
		{
			if (mGameData.isHaveGuildBuild)
			{
				guildstate = GuildState.NoneJoinGuild;
				TabCreatModifyBtn.SetActiveRecursively(true);
				TabInfoBtn.SetActiveRecursively(false);
				TabMemberBtn.SetActiveRecursively(false);
				TabSearchGuildBtn.SetActiveRecursively(true);
			}
			else
			{
				guildstate = GuildState.NoneGuildBuild;
                TabCreatModifyBtn.SetActiveRecursively(false);
                TabInfoBtn.SetActiveRecursively(true);
                TabMemberBtn.SetActiveRecursively(true);
                TabSearchGuildBtn.SetActiveRecursively(false);
			}
			TabApplyJoinGuildBtn.SetActiveRecursively(false);
			TabGuidPostBtn.SetActiveRecursively(false);
		}
		else
		{
			if (mGameData.GuildPost == GuildPostType.Chairman)
			{
				guildstate = GuildState.ChairManGuild;
			}
			else
			{
				guildstate = GuildState.NormalGuild;
			}
			TabApplyJoinGuildBtn.SetActiveRecursively(mGameData.GuildPost == GuildPostType.Chairman);
			TabGuidPostBtn.SetActiveRecursively(mGameData.GuildPost == GuildPostType.Chairman);
			TabCreatModifyBtn.SetActiveRecursively(false);
			TabInfoBtn.SetActiveRecursively(true);
			TabMemberBtn.SetActiveRecursively(true);
			TabSearchGuildBtn.SetActiveRecursively(true);
		}
		// While a different guild is selected, the create, apply-join and post tabs are hidden
		// whatever the player's own standing.
		if (mCurSelectGuild != null && mCurSelectGuild.GuildID != mGameData.GuildID)
		{
			TabCreatModifyBtn.SetActiveRecursively(false);
			TabApplyJoinGuildBtn.SetActiveRecursively(false);
			TabGuidPostBtn.SetActiveRecursively(false);
			TabInfoBtn.SetActiveRecursively(true);
			TabSearchGuildBtn.SetActiveRecursively(true);
			TabMemberBtn.SetActiveRecursively(true);
		}
		SortTabPosition();
	}
	/// <summary>
	/// Places each active tab, in fixed order, into the next free slot. For a chairman, Info,
	/// Member, Search and ApplyJoin fill slots 0 to 3. TabGuidPostBtn is not in the array, so its
	/// position never changes here.
	/// </summary>
	private void SortTabPosition()
	{
		GameObject[] tabs = new GameObject[]{TabCreatModifyBtn, TabInfoBtn, TabMemberBtn, TabSearchGuildBtn, TabApplyJoinGuildBtn};
		int count = 0;
		foreach (GameObject tab in tabs)
		{
			if (count >= TabPosition.Length)
			{
				break;
			}
			// GameObject.active is the object's own flag, not whether its parents are active.
			if (tab.active == true)
			{
				tab.transform.localPosition = TabPosition[count];
				count++;
			}
		}
	}
	/// <summary>
	/// Picks the first screen: Create without a guild, MyGuildInfo with one, and OtherGuildInfo
	/// whenever a different guild is selected.
	/// </summary>
	public void CheckPlayerGuildUIState()
	{
		if (mGameData.GuildID == 0)
		{
			LastUIstate = CurUIstate = GuildUIState.Create;
		}
		else
		{
			LastUIstate = CurUIstate = GuildUIState.MyGuildInfo;
		}
		if (mCurSelectGuild != null && mCurSelectGuild.GuildID != mGameData.GuildID)
		{
			LastUIstate = CurUIstate = GuildUIState.OtherGuildInfo;
		}
	}
	/// <summary>
	/// The back panel is activated before the checks and the window is moved on-screen before
	/// OpenNextUI fills it.
	/// </summary>
	public void OpenGuildUI()
	{
		GuildBackPanel.SetActiveRecursively(true);
		CheckPlayerGuildState();
		CheckPlayerGuildUIState();
		GuildUIPanel.localPosition = Vector3.zero;
		OpenNextUI(CurUIstate);
	}
	/// <summary>
	/// Selection is set first so both checks see the other guild; the OtherGuildInfo screen is then
	/// opened directly.
	/// </summary>
	public void OpenGuildUIForLookGuild(CntGuildInfo info)
	{
		mCurSelectGuild = info;
		GuildBackPanel.SetActiveRecursively(true);
		CheckPlayerGuildState();
		CheckPlayerGuildUIState();
		GuildUIPanel.localPosition = Vector3.zero;
		OpenNextUI(GuildUIState.OtherGuildInfo);
	}
	public void CloseGuildUI()
	{
		UIInit();
	}
	/// <summary>
	/// Tab visibility is rechecked first, then the current screen is closed and the new one opened.
	/// Asking for the current screen closes and reopens it, which repeats its requests.
	/// </summary>
	public void SwitchGuildUI(GuildUIState uistate)
	{
		CheckPlayerGuildState();
		LastUIstate = CurUIstate;
		CloseLastUI(LastUIstate);
		CurUIstate = uistate;
		OpenNextUI(CurUIstate);

	}
	/// <summary>
	/// One form serves both actions, so the screen state decides which request is sent.
	/// </summary>
	public void CreatModifybtn()
	{
		if (CurUIstate == GuildUIState.Create)
		{
			CreatGuild();
		}
		else if (CurUIstate == GuildUIState.Modify)
		{
			ModifyGuild();
		}
	}
	/// <summary>
	/// In any other guildstate the click does nothing.
	/// </summary>
	public void CreatModifyTabbtn()
	{
		switch (guildstate)
		{
		case GuildState.NoneJoinGuild:
			SwitchGuildUI(GuildUIState.Create);
			break;
		case GuildState.ChairManGuild:
			SwitchGuildUI(GuildUIState.Modify);
			break;
		}
	}
	/// <summary>
	/// Shows the player's own guild unless a different guild is selected.
	/// </summary>
	public void InfoTabbtn()
	{
		if (mCurSelectGuild == null || mCurSelectGuild.GuildID == mGameData.GuildID)
		{
			SwitchGuildUI(GuildUIState.MyGuildInfo);
		}
		else
		{
			SwitchGuildUI(GuildUIState.OtherGuildInfo);
		}
	}
	public void MemberTabbtn()
	{	
		SwitchGuildUI(GuildUIState.Member);
	}
	public void SearchGuildTabbtn()
	{
		SwitchGuildUI(GuildUIState.Search);
	}
	public void ApplyJoinTabbtn()
	{
		SwitchGuildUI(GuildUIState.ApplyJoin);
	}
    public void GuidPostTabbtn()
    {
        SwitchGuildUI(GuildUIState.GuidPost);
    }
	/// <summary>
	/// Any value other than 1, 2 or 3 leaves C_JionType unchanged.
	/// </summary>
	public void CheckBoxbtn(int type)
	{
		switch (type)
		{
		case 1:
			C_JionType = 1;
			break;
		case 2:
			C_JionType = 2;
			break;
		case 3:
			C_JionType = 0;
			break;
		}
	}
	/// <summary>
	/// Without a guild the button joins the selected guild; a normal member gets a confirm box with
	/// LeaveGuild as its callback. The chairman and the no-building state do nothing here.
	/// </summary>
	public void JoinLeavebtn()
	{
		switch (guildstate)
		{
		case GuildState.NoneJoinGuild:
			JoinGuild();
			break;
		case GuildState.NormalGuild:
			UIMain.instance.OpenBoxPanel(LanguageConfig.GetText(150017), LanguageConfig.GetText(400066), null, LeaveGuild );
			break;
		}
	}
	public void Modifybtn()
	{
		SwitchGuildUI(GuildUIState.Modify);
	}
    /// <summary>
    /// GiveLeader is passed as the box's callback and uses the member chosen by MemberItemBtn.
    /// </summary>
    public void GiveLeaderBtn()
    {
        UIMain.instance.OpenBoxPanel(string.Empty, LanguageConfig.GetText(400114), null, GiveLeader);
    }
	/// <summary>
	/// The row index picks the name for the message, while KickOffGuild sends mCurSelectMemberID;
	/// MemberItemBtn sets both.
	/// </summary>
	public void KickOffbtn()
	{
		UIMain.instance.OpenBoxPanel(LanguageConfig.GetText(150017),
											UIMain.instance.ConvertReplaceString(LanguageConfig.GetText(400035),
																				 GuildMemberInfoList[mCurSelectMemberListID].C_RoleName),
											null,
											KickOffGuild );
	}
	public void Searchbtn()
	{
		SearchGuild();
	}
	public void LookMemberbtn()
	{
		LookMember();
	}
	public void DisBandbtn()
	{
		UIMain.instance.OpenBoxPanel(LanguageConfig.GetText(150017), LanguageConfig.GetText(400031), null, DisBandGuild );
	}
	/// <summary>
	/// Uses the guild chosen by GuildItemBtn.
	/// </summary>
	public void LookGuildbtn()
	{
		SetGuildInfo(mCurSelectGuild);
		LookGuild();
	}
	public void LookGuildbtn(CntGuildInfo cgi)
	{
		SetGuildInfo(cgi);
		LookGuild();
	}
    /// <summary>
    /// Blanks the info labels before the request so the previous guild's text is not shown while
    /// waiting.
    /// </summary>
    public void ViewGuild(int id)
    {
        InitModifyGuildInfo();
        TextManager.instance.SetShowTextState(ShowTextState.eShowText_Stay, true);
        UIMain.instance.PopPromptMessage(700000);
        NetGuild.instance.ViewGuild(id);
    }
	/// <summary>
	/// Steps the flag index and wraps once: with 5 flags, 4 + 1 gives 0 and 0 - 1 gives 4. A larger
	/// step past the end snaps to 0 or the last flag rather than wrapping by modulo.
	/// </summary>
	public void SwitchFlag(int offset)
	{
		mCurSelectFlag += offset;
		if (mCurSelectFlag >= MaxGuidFlagCount)
		{
			mCurSelectFlag = 0;
		}
		if (mCurSelectFlag < 0)
		{
			mCurSelectFlag = MaxGuidFlagCount - 1;
		}
		C_GuildFlag.spriteName = GuildFlag[mCurSelectFlag].name;
	}
	/// <summary>
	/// Reacts to a member row click. In the player's own guild, the chairman gets the popup on
	/// anyone but himself, and clicking his own row destroys it; other members get the look button
	/// on anyone but themselves. In another guild the look button appears on every row.
	/// </summary>
	public void MemberItemBtn(int id)
	{
        mCurSelectMemberID = memberItemList[id].Userid;
		mCurSelectMemberListID = id;
        if (mCurLookGuildID == mGameData.GuildID)
        {
            if (guildstate == GuildState.ChairManGuild)
            {
                if (mCurSelectMemberID != mGameData.UserID)
                {
                    if (mMemberPopViewInstance == null)
                    {
                        mMemberPopViewInstance = Instantiate(mMemberPopView) as GameObject;
                    }

                    mMemberPopViewInstance.transform.parent = memberItemList[id].Item;
                    mMemberPopViewInstance.transform.localPosition = Vector3.zero;

                    // 调整滚动条位置
                    if (id <= 1)
                    {
                        mMemberDragPanel.ResetPosition();
                    }
                    else if (id >= memberItemList.Count - 2 && id >= 8)
                    {
                        // Setting one before the reset puts the list at its end; setting zero
                        // afterwards makes later resets return to the top.
                        mMemberDragPanel.relativePositionOnReset = Vector2.one;
                        mMemberDragPanel.ResetPosition();
                        mMemberDragPanel.relativePositionOnReset = Vector2.zero;
                    }
                }
                else
                {
                    if (mMemberPopViewInstance != null)
                    {
                        Destroy(mMemberPopViewInstance);
                    }
                }
            }
            else
            {
                KickOffBtn.parent = ItemsBtns.transform;
                KickOffBtn.localPosition = Vector3.zero;
                KickOffBtn.gameObject.SetActiveRecursively(false);

                if (mCurSelectMemberID != mGameData.UserID)
                {
                    LookMemberBtn.parent = memberItemList[id].Item.gameObject.transform;
                    LookMemberBtn.localPosition = LookMemberBtnPosition;
                    LookMemberBtn.gameObject.SetActiveRecursively(true);
                }
                else
                {
                    LookMemberBtn.parent = ItemsBtns.transform;
                    LookMemberBtn.localPosition = Vector3.zero;
                    LookMemberBtn.gameObject.SetActiveRecursively(false);
                }
            }
        }
        else
        {
            KickOffBtn.parent = ItemsBtns.transform;
            KickOffBtn.localPosition = Vector3.zero;
            KickOffBtn.gameObject.SetActiveRecursively(false);

            LookMemberBtn.parent = memberItemList[id].Item.gameObject.transform;
            LookMemberBtn.localPosition = LookMemberBtnPosition;
            LookMemberBtn.gameObject.SetActiveRecursively(true);
        }

		// Turning the row off and on again activates every child, including any button just
		// reparented into it.
		memberItemList[id].Item.gameObject.SetActiveRecursively(false);
		memberItemList[id].Item.gameObject.SetActiveRecursively(true);
	}
	/// <summary>
	/// Applicant rows only offer the look button; the user id is kept for LookMember.
	/// </summary>
	public void ApplyJoinItemBtn(int id)
	{
		mCurSelectMemberID = memberApplyItemList[id].Userid;
		LookMemberBtn.parent = memberApplyItemList[id].Item.gameObject.transform;
		LookMemberBtn.localPosition = LookMemberBtnPosition;
		LookMemberBtn.gameObject.SetActiveRecursively(true);
	}
	/// <summary>
	/// Same index in GuildInfoList and guildItemList, since ShowGuildSearchList builds them
	/// together.
	/// </summary>
	public void GuildItemBtn(int id)
	{
		mCurSelectGuild = GuildInfoList[id];
		LookGuildBtn.parent = guildItemList[id].Item;
		LookGuildBtn.localPosition = LookGuildBtnPosition;
		guildItemList[id].Item.gameObject.SetActiveRecursively(false);
		guildItemList[id].Item.gameObject.SetActiveRecursively(true);
	}
    /// <summary>
    /// The player is demoted to ordinary member locally without waiting for a reply, and the window
    /// is rebuilt so the chairman tabs disappear.
    /// </summary>
    private void GiveLeader()
    {
        NetGuild.instance.ChangeGuildChairman(GameData.instance.GuildID, mCurSelectMemberID);
        GameData.instance.GuildPost = GuildPostType.OrdMember;
        CloseGuildUI();
        OpenGuildUI();
    }
	//***********升级界面

	public void OpenGuildUpgradeUI()
	{
		GuildUpgradePanel.localPosition = new Vector3(0f,0f,0f);
		GuildUpgradePanel.gameObject.SetActiveRecursively(true);
		CurUIstate = GuildUIState.Upgrade;
		RefreshGuildUpUI();
	}
	public void CloseGuildUpgradeUI()
	{
		GuildUpgradePanel.localPosition = new Vector3(2500f,0f,0f);
		GuildUpgradePanel.gameObject.SetActiveRecursively(false);
		CurUIstate = GuildUIState.Close;
	}
	/// <summary>
	/// Times are computed first because they set isCanDonate, which SpointClick reads. CurUIstate
	/// becomes War so Update starts the countdown, and the selected point is restored before the
	/// panels are refreshed.
	/// </summary>
	public void OpenGuildWarUI()
	{
		CalculateGuildWarFinshTime();
		GuildWarPanel.localPosition = new Vector3(0f,0f,0f);
		GuildWarPanel.gameObject.SetActiveRecursively(true);
		CurUIstate = GuildUIState.War;
		GuildWarDataInit();
		RefreshGuildWarUI();
		RefreshSpoints();
		RefreshDonateSoldierPanel();
		
		SpointClick(CurSelectSpointID);
	}
	public void CloseGuildWarUI()
	{
		GuildWarPanel.localPosition = new Vector3(2500f,0f,0f);
		GuildWarPanel.gameObject.SetActiveRecursively(false);
		CurUIstate = GuildUIState.Close;
	}

	// Look GuildInfo
	public void SetGuildInfo(CntGuildInfo cgi)
	{
		mCurSelectGuild = cgi;
		I_GuildName.text = cgi.GuildName;
		I_GuildDes.text = cgi.GuildPurpose;
		I_GuildBroad.text = cgi.GuildBroad;
		I_ChairMan.text = cgi.C_ChairRoleName;
		switch (cgi.JoinAuditType)
		{
		case 0:
			I_JoinType.text = LanguageConfig.GetText(700204);
			break;
		case 1:
			I_JoinType.text = LanguageConfig.GetText(700202);
			break;
		case 2:
			I_JoinType.text = LanguageConfig.GetText(700203);
			break;
		}
		I_GuildFlag.spriteName = GuildFlag[cgi.GuildFlag].name;
		mCurSelectFlag = cgi.GuildFlag;
		I_AllHoner.text = cgi.C_HonorTotal.ToString();
		I_HonerLimit.text = cgi.JoinHonorRestrict.ToString();
		// Shown as count over limit, for example "12/30".
		I_MemberNum.text = cgi.C_MemberCount.ToString() + "/" + cgi.C_MaxMemberLimit;
	}
	/// <summary>
	/// Fills the create and modify form from a guild's data and keeps its flag index for
	/// ModifyGuild.
	/// </summary>
	public void SetModifyGuildInfo(CntGuildInfo cgi)
	{
		C_GuildName.text = cgi.GuildName;
		C_GuildDes.text = cgi.GuildPurpose;
		C_GuildBroad.text = cgi.GuildBroad;
		C_GuildFlag.spriteName = GuildFlag[cgi.GuildFlag].name;
		mCurSelectFlag = cgi.GuildFlag;
		C_HonerLimit.text = cgi.JoinHonorRestrict.ToString();
	}
	/// <summary>
	/// The name label starts as a placeholder text that CreatGuild rejects as a name.
	/// </summary>
	public void InitCreatGuildInfo()
	{
		C_GuildName.text = LanguageConfig.GetText(700213);
		C_GuildDes.text = " ";
		C_GuildBroad.text = " ";
		C_HonerLimit.text = "0";
		C_GuildFlag.spriteName = GuildFlag[0].name;
		mCurSelectFlag = 0;
		C_CreatModifyBtnLable.text = GameDefine.CreateGuildCost.ToString();
	}
	/// <summary>
	/// Blanks the guild info labels and resets the flag to the first one.
	/// </summary>
	public void InitModifyGuildInfo()
	{
		I_GuildName.text = " ";
		I_GuildDes.text = " ";
		I_GuildBroad.text = " ";
		I_ChairMan.text = " ";
		I_JoinType.text = " ";
		I_AllHoner.text = "0";
		I_HonerLimit.text = "0";
		I_MemberNum.text = "0";
		I_GuildFlag.spriteName = GuildFlag[0].name;
		mCurSelectFlag = 0;
	}

	/// <summary>
	/// Each case activates its panel, sets its tab to the pressed sprite and loads its data; Close,
	/// Upgrade and War have no case.
	/// </summary>
	private void OpenNextUI(GuildUIState uistate)
	{
		switch (uistate)
		{
		case GuildUIState.Create:
			{
				CreateModifyGuildPanel.SetActiveRecursively(true);
				CreatBtn.SetActiveRecursively(true);
				M_GuildNameBox.enabled = true;
				CreatBtnSprite.spriteName = TabBtnDownSprite;
				InitCreatGuildInfo();
				C_CreatModifyBtnLable.text = GameDefine.CreateGuildCost.ToString();
				// The cost label turns red when the player's gold is below the creation cost.
				if (mGameData.Gold < GameDefine.CreateGuildCost)
				{
					C_CreatModifyBtnLable.color = new Color(1f, 0f, 0f);
				}
				else
				{
					C_CreatModifyBtnLable.color = new Color(1f, 1f, 1f);
				}
				ModifyBtn.SetActiveRecursively(false);
			}
			break;
		// Shows the cached UserGuildInfo at once and asks the server for fresh data. The chairman
		// gets I_Btn1 and I_Btn2, while others get only I_Btn3 with its label set.
		case GuildUIState.MyGuildInfo:
			InitModifyGuildInfo();
			mCurLookGuildID = mGameData.GuildID;
			GuildInfoPanel.SetActiveRecursively(true);
			TextManager.instance.SetShowTextState(ShowTextState.eShowText_Stay, true);
			UIMain.instance.PopPromptMessage(700000);
			NetGuild.instance.ViewGuild(mGameData.GuildID);
			if (guildstate != GuildState.ChairManGuild)
			{
				I_Btn3.SetActiveRecursively(true);
				I_Btn1.SetActiveRecursively(false);
				I_Btn2.SetActiveRecursively(false);
				I_Btn3Label.text = LanguageConfig.GetText(700104);
			}
			else
			{
				I_Btn3.SetActiveRecursively(false);
				I_Btn1.SetActiveRecursively(true);
				I_Btn2.SetActiveRecursively(true);
			}
			InfoBtnSprite.spriteName = TabBtnDownSprite;
			SetGuildInfo(mGameData.UserGuildInfo);
			break;
		// Needs mCurSelectGuild to be set. Players without a guild get I_Btn3, red when their
		// honor is below the guild's limit; JoinGuild checks the same limit again.
		case GuildUIState.OtherGuildInfo:
			InfoBtnSprite.spriteName = TabBtnDownSprite;
			GuildInfoPanel.SetActiveRecursively(true);
			mCurLookGuildID = mCurSelectGuild.GuildID;
			if (guildstate == GuildState.NoneJoinGuild)
			{
				I_Btn3Label.text = LanguageConfig.GetText(700103);
				if (mGameData.Honor >= mCurSelectGuild.JoinHonorRestrict)
				{
					I_Btn3Label.color = new Color(1f, 1f, 1f);
				}
				else
				{
					I_Btn3Label.color = new Color(1f, 0f, 0f);
				}
				I_Btn3.SetActiveRecursively(true);
				I_Btn1.SetActiveRecursively(false);
				I_Btn2.SetActiveRecursively(false);
				TabInfoBtn.SetActiveRecursively(true);
			}
			else
			{
				I_Btn3.SetActiveRecursively(false);
				I_Btn1.SetActiveRecursively(false);
				I_Btn2.SetActiveRecursively(false);
			}
			SetGuildInfo(mCurSelectGuild);
			break;
		// Old rows are cleared, then the first page of up to 10 members is requested for
		// mCurLookGuildID, which the last info screen set. ShowMemberList builds rows from
		// GuildMemberInfoList once it is filled.
		case GuildUIState.Member:
			if (isHavaMemberList)
			{
				ClearMemberList();
			}
			TextManager.instance.SetShowTextState(ShowTextState.eShowText_Stay, true);
			UIMain.instance.PopPromptMessage(700000);
			MemberBtnSprite.spriteName = TabBtnDownSprite;
			LookMemberBtn.gameObject.SetActiveRecursively(true);
			KickOffBtn.gameObject.SetActiveRecursively(true);
			MemberItemObj.gameObject.SetActiveRecursively(true);
			NetGuild.instance.GetGuildMemberList(mCurLookGuildID, 1, 10);           
			GuildMemberPanel.SetActiveRecursively(true);
			break;
		case GuildUIState.Modify:
			CreateModifyGuildPanel.SetActiveRecursively(true);
			SetModifyGuildInfo(mGameData.UserGuildInfo);
			CreatBtnSprite.spriteName = TabBtnDownSprite;
			CreatBtn.SetActiveRecursively(false);
			ModifyBtn.SetActiveRecursively(true);
			break;
		// Earlier results stay while isSearched is true; only UIInit sets it back to false.
		case GuildUIState.Search:
			if (!isSearched)
			{
				if (isHaveGuildSearchList)
				{
					ClearGuildSearchList();
				}
				S_GuildName.text = " ";
			}
			GuildItemObj.SetActiveRecursively(true);
			LookGuildBtn.gameObject.SetActiveRecursively(true);
			SearchBtnSprite.spriteName = TabBtnDownSprite;
			SearchGuildPanel.SetActiveRecursively(true);
			break;
		case GuildUIState.ApplyJoin:
			ApplyJoinBtnSprite.spriteName = TabBtnDownSprite;
			ShowMemberApplyList();
			ApplyJoinPanel.SetActiveRecursively(true);
			break;
		case GuildUIState.GuidPost:
			GuildPostBtnSprite.spriteName = TabBtnDownSprite;
			GuildPostPanel.SetActiveRecursively(true);
			break;
		}
	}
	/// <summary>
	/// Mirrors OpenNextUI: each screen's tab returns to the normal sprite and its panel is hidden.
	/// Shared buttons are parked under ItemsBtns before their rows can be destroyed.
	/// </summary>
	private void CloseLastUI(GuildUIState uistate)
	{
		switch (uistate)
		{
		case GuildUIState.Create:
			CreatBtnSprite.spriteName = TabBtnOnSprite;
			CreateModifyGuildPanel.SetActiveRecursively(false);
			break;
		case GuildUIState.MyGuildInfo:
		case GuildUIState.OtherGuildInfo:
			InfoBtnSprite.spriteName = TabBtnOnSprite;
			GuildInfoPanel.SetActiveRecursively(false);
			break;
		case GuildUIState.Member:
			MemberBtnSprite.spriteName = TabBtnDownSprite;
			LookMemberBtn.parent = ItemsBtns.transform;
			LookMemberBtn.localPosition = Vector3.zero;
			KickOffBtn.parent = ItemsBtns.transform;
			KickOffBtn.localPosition = Vector3.zero;
			ItemsBtns.SetActiveRecursively(false);
			MemberBtnSprite.spriteName = TabBtnOnSprite;
			GuildMemberPanel.SetActiveRecursively(false);
			break;
		case GuildUIState.Modify:
			CreatBtnSprite.spriteName = TabBtnOnSprite;
			CreateModifyGuildPanel.SetActiveRecursively(false);
			break;
		case GuildUIState.Search:
			LookMemberBtn.parent = ItemsBtns.transform;
			LookMemberBtn.localPosition = Vector3.zero;
			ItemsBtns.SetActiveRecursively(false);
			SearchBtnSprite.spriteName = TabBtnOnSprite;
			SearchGuildPanel.SetActiveRecursively(false);
			break;
		case GuildUIState.ApplyJoin:
			ApplyJoinBtnSprite.spriteName = TabBtnOnSprite;
			ApplyJoinPanel.SetActiveRecursively(false);
			break;
		case GuildUIState.GuidPost:
			GuildPostBtnSprite.spriteName = TabBtnOnSprite;
			GuildPostPanel.SetActiveRecursively(false);
			break;
		}
	}
	/// <summary>
	/// Returns bool so it can be passed as a TNRB_DELEGATE. It checks the name, then that the honor
	/// limit parses, then that the cost fits under Max_Gold, then spends gold. When gold is short,
	/// it hands the cash top-up step and CreatGuild itself to ShowUseCash so creation can be
	/// retried.
	/// </summary>
	private bool CreatGuild()
	{
		string guildname = C_GuildName.text.Trim();
		if (guildname.Length == 0 || guildname == LanguageConfig.GetText(700213))
		{
			UIMain.instance.PopPromptMessage(140234);
			return false;
		}
		int honor;
		if (!int.TryParse(C_HonerLimit.text, out honor))
		{
			print("荣誉不能为非数字");
			return false;
		}
		// A cost above Max_Gold cannot be paid by saving, so the player is guided to a gold
		// storage instead.
		if (GameDefine.CreateGuildCost > mGameData.Max_Gold) {
			UIMain.instance.PopPromptMessage(150006);
			OnCreateMaxGoldNotEnough();
			return false;
		}
		if (!SceneMain.instance.ConsumePlayerGold(GameDefine.CreateGuildCost))
		{
			List<TNRB_DELEGATE> funcList = new List<TNRB_DELEGATE>();
			funcList.Add(UseCashForCreatGuildNotEnough);
			funcList.Add(CreatGuild);
			BuildingManager.instance.ShowUseCash(USECASH_TYPE.GoldNotEnough, SceneMain.instance.GetPlayerGoldBalance(GameDefine.CreateGuildCost), new System.DateTime(), funcList);
			return false;
		}
		
		string GuildPurpose = C_GuildDes.text;
		string GuildBroad = C_GuildBroad.text;
		int guildflag = mCurSelectFlag;
		NetGuild.instance.CreateGuild(guildname, guildflag, GuildPurpose, GuildBroad, C_JionType, honor);
		return true;
	}

    /// <summary>
    /// A balance of 0 means no cash is needed; otherwise the missing gold is paid with cash, and
    /// the result reports success.
    /// </summary>
    private bool UseCashForCreatGuildNotEnough()
    {
        int cashRequired = SceneMain.instance.GetPlayerGoldBalance(GameDefine.CreateGuildCost);
        if (cashRequired == 0)
            return true;
        else
        {
            int costCash = 0;
            if (SceneMain.instance.PayGoldUseCashAuto(cashRequired, ref costCash))
                return true;
            else
                return false;
        }
    }

	/// <summary>
	/// Closes the guild window, marks the lowest-level gold storage and moves the camera to it; it
	/// does nothing if none exists.
	/// </summary>
	private void OnCreateMaxGoldNotEnough()
	{
		BuildingInfo lowestLevelGoldStorage = BuildingManager.instance.GetLowestLevelGoldStorage();
		if (lowestLevelGoldStorage == null) {
			return;
		}
		
		UIMain.instance.CloseGuildUIPanel();
		
		lowestLevelGoldStorage.BuildingControl.ShowPromptArrow();
		Vector3 storagePosition = lowestLevelGoldStorage.BuildingTF.position;
		CameraControl.instance.StartAutoMove(storagePosition);
	}
	/// <summary>
	/// An unchanged name sends the change directly. A new name first opens a confirm box showing
	/// the 100 cash cost, and ConsumePlayerCash charges it and sends the change.
	/// </summary>
	private void ModifyGuild()
	{
		string GuildPurpose = C_GuildDes.text;
		string GuildBroad = C_GuildBroad.text;
		string guildname = C_GuildName.text;
		int guildflag = mCurSelectFlag;
		Debug.Log(" ModifyGuild()+mCurSelectFlag=" + mCurSelectFlag);
		int honor;
		if (!int.TryParse(C_HonerLimit.text, out honor))
		{
			print("荣誉不能为非数字");
			return;
		}
		if (guildname == mGameData.GuildName)
		{
			NetGuild.instance.ModifyGuildInfo(mGameData.GuildID, guildname, guildflag, GuildPurpose, GuildBroad, C_JionType, honor);
		}
		else
		{
			int cashnum = 100;
			List<int> replacestring = new List<int>();
			replacestring.Add(cashnum);
			UIMain.instance.OpenBoxPanel(LanguageConfig.GetText(140208),
												UIMain.instance.ConvertReplaceString(LanguageConfig.GetText(400063), replacestring),
												null,
												ConsumePlayerCash );
		}
	}
	/// <summary>
	/// Reads the form again at confirm time. int.Parse throws FormatException if the honor label no
	/// longer parses.
	/// </summary>
	private void ConsumePlayerCash()
	{
		int cashNum = 100;
		if (SceneMain.instance.ConsumePlayerCashAuto(cashNum))
		{
			NetGuild.instance.ModifyGuildInfo(mGameData.GuildID, C_GuildName.text, mCurSelectFlag, C_GuildDes.text, C_GuildBroad.text, C_JionType, int.Parse(C_HonerLimit.text));
		}
	}
	/// <summary>
	/// Passes -100 to ConsumePlayerCash to return the 100 charged for a rename.
	/// </summary>
	public void ModifyGuildNameFail()
	{
		int cashnum = -100;
		SceneMain.instance.ConsumePlayerCash(cashnum);
	}	
	private void LeaveGuild()
	{
		if (guildstate == GuildState.NormalGuild)
		{
			NetGuild.instance.QuitGuild(mGameData.GuildID);
		}
	}
	/// <summary>
	/// Checks the honor limit before applying, and stores the selected guild as UserGuildInfo as
	/// soon as the request is sent.
	/// </summary>
	private void JoinGuild()
	{
		if (guildstate == GuildState.NoneJoinGuild)
		{
			if (mGameData.Honor >= mCurSelectGuild.JoinHonorRestrict)
			{
				NetGuild.instance.ApplyJoinGuild(mCurSelectGuild.GuildID);
				mGameData.UserGuildInfo = mCurSelectGuild;
			}
			else
			{
				UIMain.instance.PopPromptMessage(400061);
			}
		}
	}
	private void KickOffGuild()
	{
		NetGuild.instance.KickOffGuild(mGameData.GuildID, mCurSelectMemberID);
	}
	private void DisBandGuild()
	{
		if (guildstate == GuildState.ChairManGuild)
		{
			NetGuild.instance.DisbandGuild(mGameData.GuildID);
		}
	}
	/// <summary>
	/// A name that is empty after trimming only shows a prompt; otherwise isSearched keeps the
	/// results when the search tab is reopened.
	/// </summary>
	private void SearchGuild()
	{
		string guildname = S_GuildName.text.Trim();		// 去掉字符串两端的空格 
		if (guildname.Length == 0)
		{
			UIMain.instance.PopPromptMessage(140234);
			return;
		}
		isSearched = true;
		NetGuild.instance.SearchGuild(guildname);

	}
	private void LookGuild()
	{
		SwitchGuildUI(GuildUIState.OtherGuildInfo);
	}
	private void LookMember()
	{
		UIMain.instance.VisitGuildMemberRequest(mCurSelectMemberID);
	}

	// 用到的Item列表
    #region ItemList
	public class MemberItem
	{
		public Transform Item;
		public Transform LookBtn;
		public Transform KickOffBtn;
		public int Userid;
		public UILabel Name;
		public UILabel Level;
		public UILabel Rank;
		public UILabel Honer;
		public UILabel Contribute;
	}
	public class GuildItem
	{
		public Transform Item;
		public Transform LookBtn;
		public string GuildName;
		public UILabel Name;
		public UISprite Flag;
		public UILabel MemberNum;
		public UILabel AllHoner;
	}
	// 成员列表
	public void ShowMemberList()
	{
		isHavaMemberList = true;
		memberItemList = new List<MemberItem>();
		for (int i = 0; i < GuildMemberInfoList.Count; i++)
		{
			GameObject item = Instantiate(MemberItemObj.gameObject) as GameObject;
			List<Transform> childrentrans = HelperTool.GetChildrenTransform(item.transform, false);
			
			MemberItem iteminfo = new MemberItem();
			iteminfo.Item = item.transform;
			iteminfo.Name = HelperTool.FindChildTransform(childrentrans, "MemberName").GetComponent<UILabel>();
			iteminfo.Rank = HelperTool.FindChildTransform(childrentrans, "RankNum").GetComponent<UILabel>();
			iteminfo.Level = HelperTool.FindChildTransform(childrentrans, "MemberLevel").GetComponent<UILabel>();
			iteminfo.Honer = HelperTool.FindChildTransform(childrentrans, "HonerNum").GetComponent<UILabel>();
			iteminfo.Contribute = HelperTool.FindChildTransform(childrentrans, "ContributeNum").GetComponent<UILabel>();
			
			iteminfo.Name.text = GuildMemberInfoList[i].C_RoleName;
			iteminfo.Rank.text = (i+1).ToString()+ ".";
			iteminfo.Level.text = GuildMemberInfoList[i].C_Level.ToString();
			iteminfo.Honer.text = GuildMemberInfoList[i].C_Honor.ToString();
			iteminfo.Contribute.text = GuildMemberInfoList[i].C_Contribution.ToString();
			iteminfo.Userid = GuildMemberInfoList[i].UserID;
			iteminfo.Item.parent = GuildMemberDraggPanel;
			iteminfo.Item.localPosition = mMemberStart - mDeltaPosition * i;
			item.name = i.ToString();
			memberItemList.Add(iteminfo);
		}
		GuildMemberDraggPanel.GetComponent<UIDraggablePanel>().ResetPosition();
	}
    Vector3 mMemberStart = new Vector3(0f, 245f, 0f);
    Vector3 mDeltaPosition = new Vector3(0f, 75f, 0f);
	
    /// <summary>
    /// Buttons are parked first so they survive. Destroy takes effect at the end of the frame, so
    /// childCount stays fixed and each index is visited. A popup left under a row is destroyed too,
    /// and Unity's == then treats mMemberPopViewInstance as null, so MemberItemBtn clones a new
    /// one.
    /// </summary>
    private void ClearMemberItems()
    {
        LookMemberBtn.parent = ItemsBtns.transform;
        KickOffBtn.parent = ItemsBtns.transform;
        LookMemberBtn.localPosition = Vector3.zero;
        KickOffBtn.localPosition = Vector3.zero;
        for (int i = 0; i < GuildMemberDraggPanel.childCount; i++)
        {
            Destroy(GuildMemberDraggPanel.GetChild(i).gameObject);
        }
        memberItemList.Clear();
    }
    public void ClearMemberList()
    {
        ClearMemberItems();
        GuildMemberInfoList.Clear();
        isHavaMemberList = false;
    }

	// 入会申请列表
	public void AddApplyItem(CntGuildJoinApplyInfo cgi)
	{
		if (CurJoinApplylist == null)
		{
			CurJoinApplylist = new List<CntGuildJoinApplyInfo>();
		}
		CurJoinApplylist.Add(cgi);
		if (CurUIstate == GuildUIState.ApplyJoin)
		{
			ShowMemberApplyList();
		}
	}
	/// <summary>
	/// Rebuilds from scratch: the look button is parked and old rows destroyed even when the list
	/// is null. With 14 pending requests only the first 10 get rows, at the same heights as member
	/// rows.
	/// </summary>
	public void ShowMemberApplyList()
	{
		LookMemberBtn.parent = ItemsBtns.transform;
		LookMemberBtn.localPosition = Vector3.zero;
		LookMemberBtn.gameObject.SetActiveRecursively(false);
        for (int i = 0; i < ApplyJoinDraggPanel.childCount; i++)
        {
            Destroy(ApplyJoinDraggPanel.GetChild(i).gameObject);
        }
        
		if (CurJoinApplylist == null)
		{
			return;
		}
		isShowApplylist = true;
		memberApplyItemList = new List<MemberItem>();
		int listcount = Mathf.Clamp(CurJoinApplylist.Count, 0, 10);
		for (int i = 0; i < listcount; i++)
		{
			GameObject item = Instantiate(ApplyJoinItemObj.gameObject) as GameObject;
			List<Transform> childrentrans = HelperTool.GetChildrenTransform(item.transform, false);			
			MemberItem iteminfo = new MemberItem();
			iteminfo.Item = item.transform;
			iteminfo.Name = HelperTool.FindChildTransform(childrentrans, "MemberName").GetComponent<UILabel>();
			iteminfo.Rank = HelperTool.FindChildTransform(childrentrans, "RankNum").GetComponent<UILabel>();
			iteminfo.Level = HelperTool.FindChildTransform(childrentrans, "MemberLevel").GetComponent<UILabel>();
			iteminfo.Honer = HelperTool.FindChildTransform(childrentrans, "HonerNum").GetComponent<UILabel>();
			iteminfo.Name.text = CurJoinApplylist[i].C_RoleName;
			iteminfo.Rank.text = (i+1).ToString()+ ".";
			iteminfo.Level.text = CurJoinApplylist[i].C_Level.ToString();
			iteminfo.Honer.text = CurJoinApplylist[i].C_Honor.ToString();
			iteminfo.Userid = CurJoinApplylist[i].UserID;
			iteminfo.Item.parent = ApplyJoinDraggPanel;
			iteminfo.Item.localPosition = mMemberStart - mDeltaPosition * i;
			item.name = i.ToString();
			memberApplyItemList.Add(iteminfo);
		}
	}
	/// <summary>
	/// Callers rebuild with ShowMemberApplyList afterwards, since removing an entry shifts the
	/// later indices down by one.
	/// </summary>
	public void RemoveApplyItem(int id)
	{
		LookMemberBtn.parent = ItemsBtns.transform;
		LookMemberBtn.localPosition = Vector3.zero;
		LookMemberBtn.gameObject.SetActiveRecursively(false);
		CurJoinApplylist.RemoveAt(id);
		memberApplyItemList.Clear();
	}

	// 公会信息列表
	public void ShowGuildSearchList()
	{
		isHaveGuildSearchList = true;
		guildItemList = new List<GuildItem>();
		for (int i = 0; i < GuildInfoList.Count; i++)
		{
			GameObject item = Instantiate(GuildItemObj) as GameObject;
			List<Transform> childrentrans = HelperTool.GetChildrenTransform(item.transform, false);
			GuildItem iteminfo = new GuildItem();
			iteminfo.Item = item.transform;
			iteminfo.Name = HelperTool.FindChildTransform(childrentrans, "GuildName").GetComponent<UILabel>();
			iteminfo.MemberNum = HelperTool.FindChildTransform(childrentrans, "MemberNum").GetComponent<UILabel>();
			iteminfo.AllHoner = HelperTool.FindChildTransform(childrentrans, "HonerNum").GetComponent<UILabel>();
			iteminfo.Flag = HelperTool.FindChildTransform(childrentrans, "Flag").GetComponent<UISprite>();
			iteminfo.GuildName = GuildInfoList[i].GuildName;

			iteminfo.Name.text = GuildInfoList[i].GuildName;
			iteminfo.MemberNum.text = GuildInfoList[i].C_MemberCount.ToString() + "/" + GuildInfoList[i].C_MaxMemberLimit.ToString();
			iteminfo.AllHoner.text = GuildInfoList[i].C_HonorTotal.ToString();
			iteminfo.Flag.spriteName = GuildFlag[GuildInfoList[i].GuildFlag].name;
			item.name = i.ToString();
			iteminfo.Item.parent = SearchGuildDraggPanel;
			iteminfo.Item.localPosition = mStartPosition - mDeltaPosition * i;
			guildItemList.Add(iteminfo);
		}
	}
	
    Vector3 mStartPosition = new Vector3(0f, 341f, 0f);
	/// <summary>
	/// Loops over GuildInfoList's count but destroys guildItemList rows, so both lists must still
	/// be the same length.
	/// </summary>
	public void ClearGuildSearchList()
	{
		LookGuildBtn.parent = ItemsBtns.transform;
		LookGuildBtn.localPosition = Vector3.zero;
		for (int i = 0; i < GuildInfoList.Count; i++)
		{
			Destroy(guildItemList[i].Item.gameObject);
		}
		GuildInfoList.Clear();
		guildItemList.Clear();
		isHaveGuildSearchList = false;
	}
    #endregion
    // 申请列表网络方法
	public void Passed()
	{
		NetGuild.instance.AuditGuildJoinApply(GuildJoinApplyInfo.GuildID, GuildJoinApplyInfo.UserID, 1);
	}
	public void Rejected()
	{
		NetGuild.instance.AuditGuildJoinApply(GuildJoinApplyInfo.GuildID, GuildJoinApplyInfo.UserID, 0);
	}
	/// <summary>
	/// Sends the answer, then drops the entry and redraws the list so row indices match
	/// CurJoinApplylist again.
	/// </summary>
	public void AcceptApplyJoinGuild(int id)
	{
		NetGuild.instance.AuditGuildJoinApply(CurJoinApplylist[id].GuildID, CurJoinApplylist[id].UserID, 1);
		RemoveApplyItem(id);
		ShowMemberApplyList();
	}
	public void RefuseApplyJoinGuild(int id)
	{
		NetGuild.instance.AuditGuildJoinApply(CurJoinApplylist[id].GuildID, CurJoinApplylist[id].UserID, 0);
		RemoveApplyItem(id);
		ShowMemberApplyList();
	}

    /// <summary>
    /// Takes the first UIInput under the post panel. Blank text only shows a prompt; otherwise the
    /// mail is sent and the field cleared.
    /// </summary>
    public void PostMail()
    {
        UIInput input = GuildPostPanel.GetComponentInChildren<UIInput>();
        string content = input.text;
        if (content.Trim().Length == 0)
        {
			UIMain.instance.PopPromptMessage(700506);
            return ;
        }

        NetGuild.instance.GuildBroadMail(GameData.instance.GuildID, GameData.instance.PlayerName, content);
        input.text = string.Empty;
    }

	//***********升级界面
	public void RefreshGuildUpUI()
	{
		if (CurUIstate != GuildUIState.Upgrade)
		{
			return ;
		}

		UFlag.spriteName = GuildFlag[mGameData.GuildFlag].name;
		UGuildName.text = mGameData.GuildName;
		UGuildLevel.text = mGameData.UserGuildInfo.Level.ToString();
		UChairMan.text = mGameData.UserGuildInfo.C_ChairRoleName;
		UMemberNum.text = mGameData.UserGuildInfo.C_MemberCount + "/" + mGameData.UserGuildInfo.C_MaxMemberLimit;
		UCGoldNum.text = mGameData.NCGoldNeedRescNum.ToString();
		UCGoldAwardGuildExp.text = "+" + mGameData.NCGoldAwardGuildExp.ToString();
		UCGoldAwardMarrow.text = "+"+mGameData.NCGoldAwardMarrow.ToString();
		UCGoldAwardGuildScore.text = "+"+mGameData.NCGoldAwardGuildScore.ToString();
		UCCrystalNum.text = mGameData.NCCrystalNeedRescNum.ToString();
		UCCrystalAwardGuildExp.text = "+"+mGameData.NCCrystalAwardGuildExp.ToString();
		UCCrystalAwardMarrow.text = "+"+mGameData.NCCrystalAwardMarrow.ToString();
		UCCrystalAwardGuildScore.text = "+"+mGameData.NCCrystalAwardGuildScore.ToString();
		if (mGameData.UserGuildInfo.C_UpdNeedExp > 0)
		{
			UGuildExpSlider.sliderValue = 1.0f*mGameData.UserGuildInfo.Exp/mGameData.UserGuildInfo.C_UpdNeedExp;
		}
		else
		{
			UGuildExpSlider.sliderValue = 0.0f;
		}
		UGuildExp.text = mGameData.UserGuildInfo.Exp.ToString() + "/" + mGameData.UserGuildInfo.C_UpdNeedExp.ToString();
		GrayContributeBtn(2);
		GrayContributeBtn(3);
	}
	
	//捐献资源
	public void ContributeRes(byte resType)
	{
		switch (resType)
		{
		case 2:
			if ( isCanCGold )
			{
				if ( mGameData.TCGoldTimes >= 4 + mGameData.Vip ) {
					UIMain.instance.PopPromptMessage(700295);
					return ;
				}
				if ( SceneMain.instance.ConsumePlayerGold(mGameData.NCGoldNeedRescNum) )
				{
					NetGuild.instance.ContributeGuildResc(mGameData.GuildID, 2, mGameData.NCGoldNeedRescNum);
					isCanCGold = false;
				}
				else {
					UIMain.instance.PopPromptMessage(400003);
				}
			}
			break;
		case 3:
			if ( isCanCCrystal )
			{
				if ( mGameData.TCCrystalTimes >= 4 + mGameData.Vip ) {
					UIMain.instance.PopPromptMessage(700295);
					return ;
				}
				if ( SceneMain.instance.ConsumePlayerCrystal(mGameData.NCCrystalNeedRescNum) )
				{
					NetGuild.instance.ContributeGuildResc(mGameData.GuildID, 3, mGameData.NCCrystalNeedRescNum);
					isCanCCrystal = false;
				}
				else {
					UIMain.instance.PopPromptMessage(400001);
				}
			}
			break;
		}
	}
	
	//根据资源捐献次数，决定其它是否必灰
	public void GrayContributeBtn(byte resType)
	{
		switch (resType)
		{
		case 2:
			if (mGameData.TCGoldTimes >= 4 + mGameData.Vip)
			{
				UCGoldbtn.ShowGrayScale();
			}
			else
			{
				UCGoldbtn.ShowNormal();
			}
			break;
		case 3:
			if (mGameData.TCCrystalTimes >= 4 + mGameData.Vip)
			{
				UCCrystalbtn.ShowGrayScale();
			}
			else
			{
				UCCrystalbtn.ShowNormal();
			}
			break;
		}
	}

	// 重新进入档位置判定工会战界面是否是本公会占领的据点
	public void GuildWarDataInit()
	{
		if (mGameData.UserGuildVieSpoint != null)
		{
			CurSelectSpointID = mGameData.UserGuildVieSpoint.SpointID;
		}
		else
		{
			CurSelectSpointID = 0;
		}
		// 进入档先处理交兵兵界面和签约按钮界面	
		WDonateSoldierPanle.parent = ItemPanle;
		WDonateSoldierPanle.localPosition = Vector3.zero;
		VieSpointBtn.transform.parent = ItemPanle;
		VieSpointBtn.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Id 0 blanks every label. Other ids read CurSpointInfoList at id - 1, so ids start at 1. The
	/// occupy time shows its first 10 characters, and Substring throws if the string is shorter.
	/// The description takes five values, with the resource award filled twice.
	/// </summary>
	public void SetGuildAwardInfoPanel(int id)
	{
		if ( id == 0 ) {
			W1stMemberAwardInfo[0].text = string.Empty;
			W1stMemberAwardInfo[1].text = string.Empty;
			W1stMemberAwardInfo[2].text = string.Empty;
			W1stMemberAwardInfo[3].text = string.Empty;
			W1stMemberAwardInfo[4].text = string.Empty;
			
			W2ndMemberAwardInfo[0].text = string.Empty;
			W2ndMemberAwardInfo[1].text = string.Empty;
			W2ndMemberAwardInfo[2].text = string.Empty;
			W2ndMemberAwardInfo[3].text = string.Empty;
			W2ndMemberAwardInfo[4].text = string.Empty;
			
			W3rdMemberAwardInfo[0].text = string.Empty;
			W3rdMemberAwardInfo[1].text = string.Empty;
			W3rdMemberAwardInfo[2].text = string.Empty;
			W3rdMemberAwardInfo[3].text = string.Empty;
			W3rdMemberAwardInfo[4].text = string.Empty;
			
			WAwardToPanelInfo[0].text = string.Empty;
			WAwardToPanelInfo[1].text = string.Empty;
			WAwardToPanelInfo[2].text = string.Empty;
			
			// 简介信息的内容
			WSpointDes.text = string.Empty;
			
		}else{
			CntSpointOccupyInfo SpointOccupyInfo = mGameData.CurSpointInfoList[id-1];

			W1stMemberAwardInfo[0].text = SpointOccupyInfo.FirstRoleName;
			W1stMemberAwardInfo[1].text = SpointOccupyInfo.C_AwardCash1.ToString();
			W1stMemberAwardInfo[2].text = SpointOccupyInfo.C_AwardResc.ToString();
			W1stMemberAwardInfo[3].text = SpointOccupyInfo.C_AwardResc.ToString();
			W1stMemberAwardInfo[4].text = SpointOccupyInfo.FirstContribution.ToString();

			W2ndMemberAwardInfo[0].text = SpointOccupyInfo.SecondRoleName;
			W2ndMemberAwardInfo[1].text = SpointOccupyInfo.C_AwardCash2.ToString();
			W2ndMemberAwardInfo[2].text = SpointOccupyInfo.C_AwardResc.ToString();
			W2ndMemberAwardInfo[3].text = SpointOccupyInfo.C_AwardResc.ToString();
			W2ndMemberAwardInfo[4].text = SpointOccupyInfo.SecondContribution.ToString();
			
			W3rdMemberAwardInfo[0].text = SpointOccupyInfo.ThirdRoleName;
			W3rdMemberAwardInfo[1].text = SpointOccupyInfo.C_AwardCash3.ToString();
			W3rdMemberAwardInfo[2].text = SpointOccupyInfo.C_AwardResc.ToString();
			W3rdMemberAwardInfo[3].text = SpointOccupyInfo.C_AwardResc.ToString();
			W3rdMemberAwardInfo[4].text = SpointOccupyInfo.ThirdContribution.ToString();
			
			WAwardToPanelInfo[0].text = SpointOccupyInfo.OccupyTroops.ToString();
			WAwardToPanelInfo[1].text = SpointOccupyInfo.GuildName;
			WAwardToPanelInfo[2].text = SpointOccupyInfo.OccupyTime.Substring(0,10);
			
			// 简介信息的内容
			int award1Cash = mGameData.CurSpointInfoList[id-1].C_AwardCash1;
			int award2Cash = mGameData.CurSpointInfoList[id-1].C_AwardCash2;
			int award3Cash = mGameData.CurSpointInfoList[id-1].C_AwardCash3;
			int awardResc = mGameData.CurSpointInfoList[id-1].C_AwardResc;

			List<int> replacestring = new List<int>();
			replacestring.Add(award1Cash);
			replacestring.Add(award2Cash);
			replacestring.Add(award3Cash);
			replacestring.Add(awardResc);
			replacestring.Add(awardResc);
			WSpointDes.text = UIMain.instance.ConvertReplaceString(LanguageConfig.GetText(700224), replacestring);
		}
	}
	
	// 处理战争界面显示内容
	public void RefreshGuildWarUI()
	{
		WMyVieGuildName.text = string.Empty;
		WMyViePower.text = string.Empty;
		if (CurSelectSpointID  == 0 )
		{
			WSpointName.text = string.Empty;
		}
		else 
		{
			WSpointName.text = LanguageConfig.GetText(GuildSpointInfoConfig.Dict[CurSelectSpointID].NameID);
			if (CurSelectSpointID == mGameData.UserGuildVieSpoint.SpointID)
			{
				WMyVieGuildName.text = mGameData.UserGuildVieSpoint.C_GuildName;
				WMyViePower.text = mGameData.UserGuildVieSpoint.ContributeTroops.ToString();
			}
			else
			{
				WMyVieGuildName.text = LanguageConfig.GetText(700607);
			}
		}
	}
	
	// 据点显示
	public void RefreshSpoints()
	{
		foreach (GameObject go in WSpointList)
		{
			go.SetActiveRecursively(false);
		}
		foreach (CntSpointOccupyInfo info in mGameData.CurSpointInfoList)
		{
			if (info.IsOpen == 1)//开启战争的档位
			{
				WSpointList[info.SpointID].SetActiveRecursively(true);
				WSpointSelectList[info.SpointID].SetActiveRecursively(false);
			}
		}
		if (CurSelectSpointID != 0)
		{
			WSpointSelectList[CurSelectSpointID].SetActiveRecursively(true);
		}		
	}
	
	// 捐赠士兵
	public void ContributeOneSoldier(int Troopid)
	{
		switch (CheckDonateSoldierPanel(Troopid))
		{
		case 0:
			CurDonateSoldier[Troopid]++;
			mGameData.BuildTroopInfoDict[Troopid].Num--;
			mGameData.BuildTroopsEncryption();
			if (mGameData.People == mGameData.Max_People)
			{
				BuildingManager.instance.PeopleCapcityNotFull();
			}
			mGameData.PredictPeople -= TroopDescribeConfig.GetInfo(Troopid).Population;
			mGameData.People -= TroopDescribeConfig.GetInfo(Troopid).Population;
			BuildingManager.instance.PlayerPeopleSourceStorageChange();

			RefreshDonateSoldierPanel();
			NetGuild.instance.GuildSpointContribute(mGameData.GuildID, CurSelectSpointID, Troopid, 1);
			break;
		case 1:
			UIMain.instance.PopPromptMessage(140242);
			break;
		case 2:
			UIMain.instance.PopPromptMessage(140226);
			break;
		case 3:
			UIMain.instance.PopPromptMessage(150021);
			break;
		}
	}
	
    
	// 点击档位
	public void SpointClick(int ID)
	{
		if ( ID == 0 )
		{
			SetGuildAwardInfoPanel(ID);
			for (int i = 0; i < WGuildRankPanel.childCount; i++)
			{
				Destroy(WGuildRankPanel.GetChild(i).gameObject);
			}
			return;
		}
		Debug.Log("SpointClick(int ID)=" + ID);
		Debug.Log("mGameData.UserGuildVieSpoint.SpointID=" + mGameData.UserGuildVieSpoint.SpointID);
		WSpointSelectList[CurSelectSpointID].SetActiveRecursively(false);
		CurSelectSpointID = ID;
		WSpointSelectList[CurSelectSpointID].SetActiveRecursively(true);
		NetGuild.instance.GetSpointVieList(ID, mGameData.GuildID);
		if (isCanDonate)
		{
			if (CurSelectSpointID == mGameData.UserGuildVieSpoint.SpointID)
			{
				ShowDonateSoldierPanel();
				HideVieBtn();
			}
			else
			{
				HideDonateSoldierPanel();
				ShowVieBtn();
			}
		}
		SetGuildAwardInfoPanel(ID);
	}
	
    // 出现交兵按钮
	public void ShowVieBtn()
	{
		if (mGameData.GuildPost == GuildPostType.Chairman)
		{
			VieSpointBtn.gameObject.SetActiveRecursively(false);
			VieSpointBtn.transform.parent = WSpointList[CurSelectSpointID].transform;
			VieSpointBtn.transform.localPosition = GuildSpointInfoConfig.Dict[CurSelectSpointID].VieBtnPos;
			VieSpointBtn.gameObject.SetActiveRecursively(true);
		}
		else
		{
			HideVieBtn();
		}
	}
	
    // 隐藏交兵按钮
	public void HideVieBtn()
	{
		VieSpointBtn.transform.parent = ItemPanle;
		VieSpointBtn.transform.localPosition = Vector3.zero;
		VieSpointBtn.gameObject.SetActiveRecursively(false);
	}
	
    // 打开交兵界面
	public void ShowDonateSoldierPanel()
	{
		WDonateSoldierPanle.parent = WSpointList[CurSelectSpointID].transform;
		WDonateSoldierPanle.gameObject.SetActiveRecursively(false);
		WDonateSoldierPanle.localPosition = GuildSpointInfoConfig.Dict[CurSelectSpointID].DSoldierPanlePos;
		WDonateSoldierBack.localPosition = GuildSpointInfoConfig.Dict[CurSelectSpointID].DSoldierBackPos;
		WDonateSoldierArrow.localPosition = GuildSpointInfoConfig.Dict[CurSelectSpointID].DSoldierArrowPos;
		WDonateSoldierArrow.localRotation = Quaternion.identity;
		WDonateSoldierArrow.Rotate(new Vector3(0, 0, GuildSpointInfoConfig.Dict[CurSelectSpointID].ArrowRation));
		WDonateSoldierPanle.localScale = new Vector3(1, 1, 1);
		WDonateSoldierPanle.gameObject.SetActiveRecursively(true);
	}
	
    // 隐藏交兵界面
	public void HideDonateSoldierPanel()
	{
		WDonateSoldierPanle.parent = ItemPanle;
		WDonateSoldierPanle.localPosition = Vector3.zero;
		WDonateSoldierPanle.gameObject.SetActiveRecursively(false);
	}
	
    // 交兵按钮点击
	public void VieSpoint()
	{
		if (mGameData.UserGuildVieSpoint.SpointID == 0)
		{
			Debug.Log("mGameData.UserGuildVieSpoint.SpointID == 0");
			NetGuild.instance.GuildJoinSpointVie(mGameData.GuildID, CurSelectSpointID, 0);
		}
		else
		{
			List<string> replacestring = new List<string>();
			replacestring.Add(LanguageConfig.GetText(GuildSpointInfoConfig.Dict[mGameData.UserGuildVieSpoint.SpointID].NameID));
			replacestring.Add(LanguageConfig.GetText(GuildSpointInfoConfig.Dict[CurSelectSpointID].NameID));
			UIMain.instance.OpenBoxPanel(LanguageConfig.GetText(700218), 
			                             UIMain.instance.ConvertReplaceString(LanguageConfig.GetText(700219), replacestring),
			                             null, ForcingVieSpoint);
		}
	}
	
    // 关闭地图
	public void MapBackClick()
	{
		HideDonateSoldierPanel();
		HideVieBtn();
		SetGuildAwardInfoPanel(0);
	}
	
    // 强行抢档
	public void ForcingVieSpoint()
	{
		NetGuild.instance.GuildJoinSpointVie(mGameData.GuildID, CurSelectSpointID, 1);
	}
	
    // 显示公会列表
	public void ShowCurSpointVieGuildList()
	{		
		RefreshGuildWarUI();
		for (int i = 0; i < WGuildRankPanel.childCount; i++)
		{
			Destroy(WGuildRankPanel.GetChild(i).gameObject);
		}
		CntSpointVieInfo temp;
		for (int i = 0; i < CurSpointVieInfoList.Count; i++)
		{
			temp = CurSpointVieInfoList[i];
			GameObject clone = HelperTool.InstanceObject(VieSpointGuildtemp);
			clone.transform.FindChild("GuildName").GetComponent<UILabel>().text = CurSpointVieInfoList[i].C_GuildName;
			clone.transform.FindChild("GuildPower").GetComponent<UILabel>().text = CurSpointVieInfoList[i].ContributeTroops.ToString();
			if (CurSpointVieInfoList[i].GuildID == mGameData.GuildID)
			{
				clone.transform.FindChild("MyBackground").gameObject.SetActiveRecursively(true);
			}
			else
			{
				clone.transform.FindChild("MyBackground").gameObject.SetActiveRecursively(false);
			}
			clone.transform.parent = WGuildRankPanel;
			clone.transform.localPosition = new Vector3(0, 111.2f - i * mOffset, 0);
		}
	}
	
    // 抢档成功
	public void VieSpointOk()
	{
		List<string> replacestring = new List<string>();
		replacestring.Add(mGameData.GuildName);
		replacestring.Add(LanguageConfig.GetText(GuildSpointInfoConfig.Dict[CurSelectSpointID].NameID));
		
		UIMain.instance.PopPromptMessage(700220, replacestring);
		if (CurUIstate == GuildUIState.War)
		{
			SpointClick(mGameData.UserGuildVieSpoint.SpointID);
		}
	}
	
    // 捐赠士兵失败
	public void GuildSpointContributeFail(int troopid, int num)
	{
		mGameData.BuildTroopInfoDict[troopid].Num += num;
		CurDonateSoldier[troopid] -= num;
		RefreshDonateSoldierPanel();
		mGameData.BuildTroopsEncryption();
	}

	
    // 刷新捐赠表
	public void RefreshDonateSoldierPanel()
	{
		if (SoldierLimit < 10)
		{
			SoldierLimit = 10 + mGameData.Vip;
		}
		int count = WSoldierBackSpr.Count;
		for (int i = 1; i < count; i++)
		{
			switch (CheckDonateSoldierPanel(i))
			{
			case 0:
				WSoldierBackSpr[i].spriteName = mHaveSoldierBG;
				WSoldierSpr[i].ShowNormal();
				break;
			case 1:
				WSoldierBackSpr[i].spriteName = mHaveSoldierBG;
				WSoldierSpr[i].ShowGrayScale();
				break;
			case 2:
				WSoldierBackSpr[i].spriteName = mNoneSoldierBG;
				WSoldierSpr[i].ShowGrayScale();
				break;
			case 3:
				WSoldierBackSpr[i].spriteName = mHaveSoldierBG;
				WSoldierSpr[i].ShowGrayScale();
				break;
			}
			WSoldierCountLab[i].text = "x" + (SoldierLimit - CurDonateSoldier[i]).ToString();
		}
	}
	
    // 检测捐赠表状态
	private byte CheckDonateSoldierPanel(int id)
	{
		if (CurDonateSoldier[id] >= SoldierLimit)
		{
			return 1;
		}
		if (mGameData.BuildTroopInfoDict[id].Level == 0)
		{
			return 2;
		}
		if (mGameData.BuildTroopInfoDict[id].Num == 0)
		{
			return 3;
		}
		return 0;
	}
	
    // 服务器时间计算
	private void CalculateGuildWarFinshTime()
	{
		WGuildWarFinishTime = mGameTimeManager.Local_Time;
		System.DayOfWeek dayofweek = WGuildWarFinishTime.DayOfWeek;
		WGuildWarFinishTime = WGuildWarFinishTime.Subtract(WGuildWarFinishTime.TimeOfDay);
		switch (dayofweek)
		{
		case System.DayOfWeek.Monday:
			WGuildWarFinishTime = WGuildWarFinishTime.AddDays(7);
			break;
		case System.DayOfWeek.Tuesday:
			WGuildWarFinishTime = WGuildWarFinishTime.AddDays(6);
			break;
		case System.DayOfWeek.Wednesday:
			WGuildWarFinishTime = WGuildWarFinishTime.AddDays(5);
			break;
		case System.DayOfWeek.Thursday:
			WGuildWarFinishTime = WGuildWarFinishTime.AddDays(4);
			break;
		case System.DayOfWeek.Friday:
			WGuildWarFinishTime = WGuildWarFinishTime.AddDays(3);
			break;
		case System.DayOfWeek.Saturday:
			WGuildWarFinishTime = WGuildWarFinishTime.AddDays(2);
			break;
		case System.DayOfWeek.Sunday:
			WGuildWarFinishTime = WGuildWarFinishTime.AddDays(1);
			break;
		}
		// A separate DateTime built from the ticks, so WGuildWarStartTime keeps midnight while the
		// finish time is moved back an hour.
		WGuildWarStartTime = new System.DateTime(WGuildWarFinishTime.Ticks);
		WGuildWarFinishTime = WGuildWarFinishTime.Subtract(new System.TimeSpan(1, 0, 0));
		if (WGuildWarFinishTime > mGameTimeManager.Local_Time)
		{
			isCanDonate = true;
			temp = WGuildWarFinishTime;
			WTimeTileLable.text = LanguageConfig.GetText(700221);
		}
		else
		{
			isCanDonate = false;
			temp = WGuildWarStartTime;
			WTimeTileLable.text = LanguageConfig.GetText(700222);
		}
	}
	
    // 时间显示
	public void Update()
	{
		if (CurUIstate == GuildUIState.War)
		{
			tm -= Time.deltaTime;
			if (tm < 0)
			{
				tm = 1;
				System.TimeSpan ssp = temp - mGameTimeManager.Local_Time;
				if (System.TimeSpan.Zero > ssp)
				{
					if (WGuildWarStartTime > mGameTimeManager.Local_Time)
					{
						ssp = WGuildWarStartTime - mGameTimeManager.Local_Time;
						temp = WGuildWarStartTime;
						isCanDonate = false;
						HideDonateSoldierPanel();
						HideVieBtn();
						WTimeTileLable.text = LanguageConfig.GetText(700222);
					}
					else
					{
						mGameData.UserGuildVieSpoint = new CntSpointVieInfo();
						CalculateGuildWarFinshTime();
						GuildWarDataInit();
						RefreshGuildWarUI();
						RefreshSpoints();
						RefreshDonateSoldierPanel();		
						SpointClick(CurSelectSpointID);
						ssp = temp - mGameTimeManager.Local_Time;
					}
				}
				// The label shows the remaining whole seconds through HelperTool's day and hour
				// formatter.
				WTimeLable.text = HelperTool.IntSecondsToDHString2((int)ssp.TotalSeconds);
			}
		}
	}
}
