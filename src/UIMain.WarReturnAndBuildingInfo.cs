/*
 * Builds and tears down the war-report and building-info parts of the main UI.
 * ShowWarSoilderReport fills numbered slots with one item per unit or spell used, and
 * CloseWarSoilderReport destroys them; the war-return handlers then bring the main UI back. The
 * two Init methods run once to cache panel children and preset the sprite and text IDs for each
 * stat bar, and each building type has its own set of bars. After that, SetCurBuildingType and
 * mCurState decide whether the refresh methods touch those bars. OnCloseInfoPanelBtnFunc routes
 * the shared close button according to the current UI state.
 */
using System.Collections.Generic;
using dataprotocol;
using UnityEngine;
using System;
public partial class UIMain : MonoBehaviour
{
	/// <summary>
	/// Keys up to 20 are troop IDs and are looked up directly. Larger keys are spell IDs offset by
	/// 20, so key 23 reads MagicInfoConfig.GetDesInfo(3). Each entry is placed in the next free
	/// slot, whose child is named "1", "2" and so on, whatever branch it came from. The troop and
	/// spell lookups index dictionaries directly, so a key missing from either config or from the
	/// player's data throws.
	/// </summary>
	void ShowWarSoilderReport(Dictionary<int, int> dict, Transform tWarExpenseSoliderList)
	{
		int k = 0;
		int total = dict.Count;
		Dictionary<int, int>.Enumerator ee = dict.GetEnumerator();
		UnityEngine.Object originalobj = mUIReference.WarSoilderItem;
		// A fresh list is assigned here without destroying earlier items, so instances from a
		// previous report are only removed if CloseWarSoilderReport ran first.
		WarSoliderList = new List<GameObject>();
		// Passing true includes inactive children, so the slots can be found while the report
		// panel is still hidden.
		Transform[] slots = tWarExpenseSoliderList.GetComponentsInChildren<Transform>(true);
		while(ee.MoveNext())
		{
			// Troop branch: the label shows the amount used from the dictionary value and the
			// player's current troop level.
			if(ee.Current.Key<=20)
			{
				TroopDescribeInfo troopinfo = TroopDescribeConfig.TroopBattleInfoDict[ee.Current.Key];
			
				CntUserTroopInfo cuti = mGameData.BuildTroopInfoDict[ee.Current.Key];

				GameObject go = (GameObject)Instantiate(originalobj);
				UILabel[] ula = go.GetComponentsInChildren<UILabel>();
				for(int m=0; m<ula.Length; m++){
					if(ula[m].gameObject.name =="Num"){
						ula[m].text = "x" + ee.Current.Value.ToString();
					}
					else if(ula[m].gameObject.name == "Level"){
						ula[m].text = cuti.Level.ToString();
					}

				}
				// k counts items placed so far across both branches, so the third entry goes under
				// the slot named "3".
				Transform t = HelperTool.FindChildTransform(slots,(k+1).ToString());
				go.transform.parent = t;
				// The item is reparented first and then zeroed, so it sits exactly on its slot's
				// origin.
				go.transform.localPosition = Vector3.zero;
				Transform[] ff = go.GetComponentsInChildren<Transform>();
				// The icon child is searched inside the new instance only, so this finds the
				// item's own sprite and not another slot's.
				UISprite us = (HelperTool.FindChildTransform(ff,"IconSpr")).GetComponent<UISprite>();
				us.spriteName = troopinfo.Icon;
				us.MakePixelPerfect();
				WarSoliderList.Add(go);
				k++;
			}
			else
			{
				// Spell branch: the key minus 20 gives the spell index, and the player's spell
				// level is then read by the resolved ID, mdi.ID.
				MagicDescribeInfo mdi = MagicInfoConfig.GetDesInfo(ee.Current.Key - 20);
				CntUserMagicInfo cmi = mGameData.BuildMagicInfoDict[mdi.ID];
				GameObject go = (GameObject)Instantiate(originalobj);
				UILabel[] ula = go.GetComponentsInChildren<UILabel>();
				for(int m=0; m<ula.Length; m++){
					if(ula[m].gameObject.name =="Num"){
						ula[m].text = "x" + ee.Current.Value.ToString();
					}
					else if(ula[m].gameObject.name == "Level"){
						ula[m].text = cmi.Level.ToString();
					}

				}
				Transform t = HelperTool.FindChildTransform(slots,(k+1).ToString());
				go.transform.parent = t;
				go.transform.localPosition = Vector3.zero;
				Transform[] ff = go.GetComponentsInChildren<Transform>();
				UISprite us = (HelperTool.FindChildTransform(ff,"IconSpr")).GetComponent<UISprite>();
				us.spriteName = mdi.Icon;
				us.MakePixelPerfect();
				WarSoliderList.Add(go);
				k++;
			}
		}
	}
	
	/// <summary>
	/// Hides the report panel even when no report was built. The null check covers a close that
	/// comes before any ShowWarSoilderReport call has created the list.
	/// </summary>
	void CloseWarSoilderReport()
	{
		OpenCloseWarReportPanel(false);
		if (WarSoliderList==null) return;
		for(int i=0; i<WarSoliderList.Count; i++)
		{
			Destroy(WarSoliderList[i]);
		}
		// Clearing after the destroy loop leaves an empty list behind, so a second close is
		// harmless.
		WarSoliderList.Clear();
	}
	/// <summary>
	/// Runs when a fight has ended. It removes the report items before the main UI comes back, so
	/// report objects do not linger in the main view. OnOverWar runs last, after the state is
	/// already Main_State.
	/// </summary>
	public void WarReturnForFightOver()
	{
		CloseWarSoilderReport();
		SHMainUIForWar(true,63);
		mUIReference.MainCameraRotaBtn.gameObject.SetActiveRecursively(true);
		OpenCloseOpenAccountBindBtnProc();
		ChangeUIState(UI_State.Main_State);
		
		OnOverWar();
		
	}
	/// <summary>
	/// Runs when the player backs out before a fight starts. It hides the war info and soldier
	/// panels in place of the report, and passes 55 to SHMainUIForWar where the fight-over path
	/// passes 63.
	/// </summary>
	public void WarRetunForReady()
	{
		SHWarInfoPanel(false);
		HideWarSoilderUIPanel();
		SHMainUIForWar(true,55);
		Debug.Log("WarRetunForReady");
		OpenCloseOpenAccountBindBtnProc();
		ChangeUIState(UI_State.Main_State);
		OnOverWar();
	}
	
	/// <summary>
	/// Runs the same sequence as WarRetunForReady, differing only in the log text.
	/// </summary>
	void SearchWarReturnForReady()
	{
		SHWarInfoPanel(false);
		HideWarSoilderUIPanel();
		SHMainUIForWar(true,55);
		Debug.Log("SearchWarRetunForReady");
		OpenCloseOpenAccountBindBtnProc();
		ChangeUIState(UI_State.Main_State);
		OnOverWar();
	}
		
	/// <summary>
	/// Both cup colliders are shrunk to zero size before control passes to WarManager, so they no
	/// longer take clicks.
	/// </summary>
	void WarReportReturnFunc()
	{
		mUIReference.AttakCupPassColider.size = new Vector3(0,0,0);
		mUIReference.AttakCupColider.size = new Vector3(0,0,0);
		WarManager.instance.WarReportReturnBtn();
	}
	
	
	
	
	/// <summary>
	/// The newbie guide can block this click. If it does not, the guide is notified before any
	/// panel closes. Some states pop the UI state stack with ExitUIState and some only hide their
	/// panel, leaving the state unchanged. A state not listed here makes the button do nothing.
	/// </summary>
	public void OnCloseInfoPanelBtnFunc()
	{
		if(NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickInfoOrUpgradePanelCloseBtn))
		{
			return;
		}
		NewbieGuideResponse(OperationEnum.eOpe_ClickInfoOrUpgradePanelCloseBtn);
		switch(mCurState)
		{
		case UI_State.BuildingInfo_State:
			CloseBuildingInfoPanel();
			ExitUIState();
			break;
		case UI_State.BuildingUpgrade_State:
			CloseBuildingUpgradePanel();
			ExitUIState();
			break;
		// Research shows either a troop or a spell panel, so both close calls are made and the
		// state is kept.
		case UI_State.Research_State:
			CloseSoilderInfoPanelForUpgrade();
			CloseMagicInfoPanelForUpgrade();
			break;
		case UI_State.Currahee_State:
			HideSoilderInfoPanelForTrainInfo();
			break;
		case UI_State.AdvanceSkill_State:
			HideMagicInfoPanelForPracticeInfo();
			break;
		case UI_State.BattleReport_Stage:
			CloseBattleReportPanel();
			ExitUIState();
			break;
		case UI_State.Task_State:
			CloseTaskWindow();
			break;
		case UI_State.LandReport_State:
			CloseLandReport();
			ExitUIState();
			break;
		case UI_State.InTuitu_State:
            CloseStageSelectPanel();
            OpenCloseMainUIPanel(true);
			ExitUIState();
			break;
        // Help leaves the state in place and reopens the system settings panel behind it, unlike
        // VipHelp, which exits the state.
        case UI_State.Help_State:
            CloseHelpPanel();
            OpenSystemSetPanel();
            OpenCloseMainUIPanel(true);
                break;
        case UI_State.VipHelp_State:
            CloseHelpPanel();
            OpenCloseMainUIPanel(true);
            ExitUIState();
            break;
		}
	}
	
	/// <summary>
	/// The info panel closes only when ExecuteUpgrade reports success. On failure the panel stays
	/// open, for example when the upgrade cannot start.
	/// </summary>
	public void OnUpgradeBtnFunc()
	{
		if(NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickUpgradePanelUpgradeBtn))
		{
			return;
		}
		NewbieGuideResponse(OperationEnum.eOpe_ClickUpgradePanelUpgradeBtn);
		if(BuildingManager.instance.ExecuteUpgrade())
		{
			OnCloseInfoPanelBtnFunc();
		}
	}
	
	
	
	
	/// <summary>
	/// The panel is both deactivated and shifted 2500 units along x, and opening restores x to 0.
	/// </summary>
	void OpenCloseInfoBackPanel(bool isOpen)
	{
		mUIReference.InfoBackPanel.SetActiveRecursively(isOpen);
		mUIReference.InfoBackPanel.transform.localPosition = new Vector3(isOpen?0:2500,0,0);
	}
	
	void OpenCloseTuituInfoBackPanel(bool isOpen)
	{
		mUIReference.TuituInfoBackPanel.SetActiveRecursively(isOpen);
		mUIReference.TuituInfoBackPanel.transform.localPosition = new Vector3(isOpen?0:2500,0,0);
	}
	
	/// <summary>
	/// Records the building whose panel is current. The refresh methods compare against these two
	/// fields to decide whether to act. The pair is also added to mBuildingTypeDict unless it is
	/// already there, so each subtype appears once per type.
	/// </summary>
	void SetCurBuildingType(BUILDING_TYPE bt,int subtype)
	{
		this.mCurBuildingType = bt;
		this.mCurSubBuildingType = subtype;
		Dictionary<BUILDING_TYPE, List<int>>.Enumerator ee = mBuildingTypeDict.GetEnumerator();
		// A linear scan that returns early when the pair is already recorded. Calling with
		// (Source, 2) twice leaves a single 2 in the Source list.
		while(ee.MoveNext())
		{
			if(bt == ee.Current.Key)
			{
				List<int> lt = ee.Current.Value;
				foreach(int i in lt)
				{
					if(subtype == i)
					{
						return;
					}
				}
			}
		}
		if(mBuildingTypeDict.ContainsKey(bt))
		{
			mBuildingTypeDict[bt].Add(subtype);
		}
		else
		{
			List<int> lt = new List<int>();
			lt.Add(subtype);
			mBuildingTypeDict.Add(bt, lt);
		}
	}
	
	/// <summary>
	/// Must run once before any bar or attribute lookup. Dictionary.Add throws on a key that is
	/// already present, so a second call raises an exception. Every FindChildTransform result is
	/// used without a null check, so a renamed child breaks this at startup.
	/// </summary>
	private void InitBuildingInfoPanel()
	{
		List<Transform> lt = HelperTool.GetChildrenTransform(mUIReference.CommonPanel.transform,false);
		// Builds bar entries 1 to 3 from the children "1Bar", "2Bar" and "3Bar". The refresh
		// methods read them by these same indices: 2 for population and 3 for storage.
		for(int i=0; i<3; i++)
		{
			string oname = (i+1).ToString();
			oname += "Bar";
			BarItemInfo newitem = new BarItemInfo();
			newitem.Index = (i+1);
			newitem.MainBar = (HelperTool.FindChildTransform(lt,oname)).GetComponent<UISlider>();
			List<Transform> lt1 = HelperTool.GetChildrenTransform(newitem.MainBar.transform,false);
			newitem.SubBar = (HelperTool.FindChildTransform(lt1,"SubBar")).GetComponent<UISlider>();
			newitem.barNum = (HelperTool.FindChildTransform(lt1,"Num")).GetComponent<UILabel>();
			newitem.barTextLabel = (HelperTool.FindChildTransform(lt1,"TextLabel")).GetComponent<UILabel>();
			newitem.spr = (HelperTool.FindChildTransform(lt1,"Sprite")).GetComponent<UISprite>();
			mBarItemInfoDict.Add(newitem.Index, newitem);
		}
		
		mLevelPanel = HelperTool.FindChildTransform(lt,"LevelPanel");
		
		// The same lt variable is reused here for the attribute list's children, so the earlier
		// common-panel children are no longer available below.
		lt = HelperTool.GetChildrenTransform(mUIReference.PanelAttrList.transform,false);
		string oname1 = "blackLine";
		Transform tblackline = HelperTool.FindChildTransform(lt,oname1);
		mPanelAttrDict.Add(oname1, tblackline);
		
		oname1 = "ItemList";
		tblackline = HelperTool.FindChildTransform(lt,oname1);
		mPanelAttrDict.Add(oname1, tblackline);
		mItemList = tblackline;
		
		oname1 = "Prompt";
		tblackline = HelperTool.FindChildTransform(lt,oname1);
		mPanelAttrDict.Add(oname1, tblackline);
		
		oname1 = "PanelAttribute";
		tblackline = HelperTool.FindChildTransform(lt,oname1);
		mPanelAttrDict.Add(oname1, tblackline);
		
		oname1 = "PanelInterval";
		tblackline = HelperTool.FindChildTransform(lt,oname1);
		mPanelAttrDict.Add(oname1, tblackline);
		
		oname1 = "PanelPattern";
		tblackline = HelperTool.FindChildTransform(lt,oname1);
		mPanelAttrDict.Add(oname1, tblackline);
		
		oname1 = "PanelTarget";
		tblackline = HelperTool.FindChildTransform(lt,oname1);
		mPanelAttrDict.Add(oname1, tblackline);
		
		oname1 = "Explain";
		tblackline = HelperTool.FindChildTransform(lt,oname1);
		mPanelAttrDict.Add(oname1, tblackline);
		
		oname1 = "UpgradeBtn";
		tblackline = HelperTool.FindChildTransform(lt,oname1);
		mPanelAttrDict.Add(oname1, tblackline);
		
		oname1 = "UpgradeTimePanel";
		tblackline = HelperTool.FindChildTransform(lt,oname1);
		mPanelAttrDict.Add(oname1, tblackline);
		
		// "UpgradeBtn" was already cached above as a Transform. Here its grayscale component is
		// kept as well.
		mBuildUpgradeBtn = (HelperTool.FindChildTransform(lt,"UpgradeBtn")).GetComponent<UIGrayscale2>();
	}
	
	/// <summary>
	/// Fills one parameter object per building subtype, once for the info panel and once for the
	/// upgrade panel. Each bar slot gets a sprite name and a text ID, which UpdateProduceInfoPanel
	/// later resolves through LanguageConfig.GetText. Every dictionary is recreated, so earlier
	/// contents are dropped.
	/// </summary>
	private void InitBuildingPanelParams()
	{
		mMilitaryInfoParamsDict = new Dictionary<MILITARY_BUILDING_TYPE, MilitaryInfoItemParams>();
		mWallInfoParamsDict = new Dictionary<WALL_BUILDING_TYPE, WallInfoItemParams>();
		mBeastInfoParamsDict = new Dictionary<BEAST_BUILDING_TYPE, BeastInfoItemParams>();
		mDefenseInfoParamsDict = new Dictionary<DEFENSE_BUILDING_TYPE, DefenseInfoItemParams>();
		mProduceInfoParamsDict = new Dictionary<SOURCE_BUILDING_TYPE, ProduceInfoItemParams>();
		
		mMilitaryUpgradeParamsDict =  new Dictionary<MILITARY_BUILDING_TYPE,MilitaryUpgradeItemParams>();
		mWallUpgradeParamsDict = new Dictionary<WALL_BUILDING_TYPE, WallUpgradeItemParams>();
		mBeastUpgradeParamsDict =  new Dictionary<BEAST_BUILDING_TYPE, BeastUpgradeItemParams>();
		mDefenseUpgradeParamsDict = new Dictionary<DEFENSE_BUILDING_TYPE, DefenseUpgradeItemParams>();
		mProduceUpgradeParamsDict = new Dictionary<SOURCE_BUILDING_TYPE, ProduceUpgradeItemParams>();
		
		BarParams newBarP = null;
		UpgradeBarParams upBarP = null;
		MilitaryInfoItemParams newItem;
		 newItem = new MilitaryInfoItemParams();
		newItem.mbt = MILITARY_BUILDING_TYPE.TrainTroops;
		mMilitaryInfoParamsDict.Add(newItem.mbt, newItem);
		newItem = new MilitaryInfoItemParams();
		newItem.mbt = MILITARY_BUILDING_TYPE.Research;
		mMilitaryInfoParamsDict.Add(newItem.mbt, newItem);
		newItem = new MilitaryInfoItemParams();
		newItem.mbt = MILITARY_BUILDING_TYPE.AdvanceSkill;
		mMilitaryInfoParamsDict.Add(newItem.mbt, newItem);
		
		// Military buildings only fill slot 0, the HP bar. The trailing loops after each group set
		// slot 0 for every entry in that dictionary.
		Dictionary<MILITARY_BUILDING_TYPE, MilitaryInfoItemParams>.Enumerator dd = 
			mMilitaryInfoParamsDict.GetEnumerator();
		while(dd.MoveNext())
		{
			newItem = dd.Current.Value;
			newBarP = newItem.barParams[0];
			newBarP.spr = "UI_HP";
			newBarP.strID = 130000;
		}
		
		MilitaryUpgradeItemParams militaryUpItem;
		 militaryUpItem = new MilitaryUpgradeItemParams();
		militaryUpItem.mbt = MILITARY_BUILDING_TYPE.TrainTroops;
		mMilitaryUpgradeParamsDict.Add(militaryUpItem.mbt, militaryUpItem);
		militaryUpItem = new MilitaryUpgradeItemParams();
		militaryUpItem.mbt = MILITARY_BUILDING_TYPE.Research;
		mMilitaryUpgradeParamsDict.Add(militaryUpItem.mbt, militaryUpItem);
		militaryUpItem = new MilitaryUpgradeItemParams();
		militaryUpItem.mbt = MILITARY_BUILDING_TYPE.AdvanceSkill;
		mMilitaryUpgradeParamsDict.Add(militaryUpItem.mbt, militaryUpItem);
		
		Dictionary<MILITARY_BUILDING_TYPE, MilitaryUpgradeItemParams>.Enumerator ka = 
			mMilitaryUpgradeParamsDict.GetEnumerator();
		while(ka.MoveNext())
		{
			militaryUpItem = ka.Current.Value;
			upBarP = militaryUpItem.barParams[0];
			upBarP.spr = "UI_HP";
			upBarP.strID = 130000;
		}
		
		
		WallInfoItemParams newWallItem;
		 newWallItem = new WallInfoItemParams();
		newWallItem.wbt = WALL_BUILDING_TYPE.Normal;
		mWallInfoParamsDict.Add(newWallItem.wbt, newWallItem);
		
		Dictionary<WALL_BUILDING_TYPE, WallInfoItemParams>.Enumerator w1ss = mWallInfoParamsDict.GetEnumerator();
		while(w1ss.MoveNext())
		{
			newWallItem = w1ss.Current.Value;
			newBarP = newWallItem.barParams[0];
			newBarP.spr = "UI_HP";
			newBarP.strID = 130000;
		}
		
		
		WallUpgradeItemParams WallUpgradeItem;
		 WallUpgradeItem = new WallUpgradeItemParams();
		WallUpgradeItem.wbt = WALL_BUILDING_TYPE.Normal;
		mWallUpgradeParamsDict.Add(WallUpgradeItem.wbt, WallUpgradeItem);
		Dictionary<WALL_BUILDING_TYPE, WallUpgradeItemParams>.Enumerator w1ss1 = mWallUpgradeParamsDict.GetEnumerator();
		while(w1ss1.MoveNext())
		{
			WallUpgradeItem = w1ss1.Current.Value;
			upBarP = WallUpgradeItem.barParams[0];
			upBarP.spr = "UI_HP";
			upBarP.strID = 130000;
		}
		
		BeastInfoItemParams newBeastItem;
		 newBeastItem = new BeastInfoItemParams();
		newBeastItem.bbt = BEAST_BUILDING_TYPE.Normal;
		mBeastInfoParamsDict.Add(newBeastItem.bbt, newBeastItem);
		
		Dictionary<BEAST_BUILDING_TYPE, BeastInfoItemParams>.Enumerator z1ss = mBeastInfoParamsDict.GetEnumerator();
		while(z1ss.MoveNext())
		{
			newBeastItem = z1ss.Current.Value;
			newBarP = newBeastItem.barParams[0];
			newBarP.spr = "UI_HP";
			newBarP.strID = 130000;
		}
		
		
		BeastUpgradeItemParams BeastUpgradeItem;
		 BeastUpgradeItem = new BeastUpgradeItemParams();
		BeastUpgradeItem.bbt = BEAST_BUILDING_TYPE.Normal;
		mBeastUpgradeParamsDict.Add(BeastUpgradeItem.bbt, BeastUpgradeItem);
		
		Dictionary<BEAST_BUILDING_TYPE, BeastUpgradeItemParams>.Enumerator z1ss4 = mBeastUpgradeParamsDict.GetEnumerator();
		while(z1ss4.MoveNext())
		{
			BeastUpgradeItem = z1ss4.Current.Value;
			upBarP = BeastUpgradeItem.barParams[0];
			upBarP.spr = "UI_HP";
			upBarP.strID = 130000;
		}
		
		//---- Defense UI Prams
		DefenseInfoItemParams newDefenseInfoItem;
		 newDefenseInfoItem = new DefenseInfoItemParams();
		newDefenseInfoItem.dbt = DEFENSE_BUILDING_TYPE.TOWER;
		mDefenseInfoParamsDict.Add(newDefenseInfoItem.dbt, newDefenseInfoItem);
		
		 newDefenseInfoItem = new DefenseInfoItemParams();
		newDefenseInfoItem.dbt = DEFENSE_BUILDING_TYPE.CANNON;
		mDefenseInfoParamsDict.Add(newDefenseInfoItem.dbt, newDefenseInfoItem);
		
		 newDefenseInfoItem = new DefenseInfoItemParams();
		newDefenseInfoItem.dbt = DEFENSE_BUILDING_TYPE.AIR_DEFENSE;
		mDefenseInfoParamsDict.Add(newDefenseInfoItem.dbt, newDefenseInfoItem);
		
		 newDefenseInfoItem = new DefenseInfoItemParams();
		newDefenseInfoItem.dbt = DEFENSE_BUILDING_TYPE.MAGIC_TOWER;
		mDefenseInfoParamsDict.Add(newDefenseInfoItem.dbt, newDefenseInfoItem);
		
		 newDefenseInfoItem = new DefenseInfoItemParams();
		newDefenseInfoItem.dbt = DEFENSE_BUILDING_TYPE.TURRET;
		mDefenseInfoParamsDict.Add(newDefenseInfoItem.dbt, newDefenseInfoItem);
		
		 newDefenseInfoItem = new DefenseInfoItemParams();
		newDefenseInfoItem.dbt = DEFENSE_BUILDING_TYPE.ELECTRIC_TOWER;
		mDefenseInfoParamsDict.Add(newDefenseInfoItem.dbt, newDefenseInfoItem);
		
		 newDefenseInfoItem = new DefenseInfoItemParams();
		newDefenseInfoItem.dbt = DEFENSE_BUILDING_TYPE.CRYSTAL_TOWER;
		mDefenseInfoParamsDict.Add(newDefenseInfoItem.dbt, newDefenseInfoItem);
		
		Dictionary<DEFENSE_BUILDING_TYPE, DefenseInfoItemParams>.Enumerator z4ss = mDefenseInfoParamsDict.GetEnumerator();
		while(z4ss.MoveNext())
		{
			newDefenseInfoItem = z4ss.Current.Value;
			newBarP = newDefenseInfoItem.barParams[0];
			newBarP.spr = "UI_HP";
			newBarP.strID = 130000;
			newBarP = newDefenseInfoItem.barParams[1];
			newBarP.spr = "UI_attack";
			newBarP.strID = 130006;
			newBarP = newDefenseInfoItem.barParams[2];
			newBarP.spr = "UI_crystalstore";
			newBarP.strID = 130002;
		}
		
		DefenseUpgradeItemParams newDefenseUpgradeItem;
		 newDefenseUpgradeItem = new DefenseUpgradeItemParams();
		newDefenseUpgradeItem.dbt = DEFENSE_BUILDING_TYPE.TOWER;
		mDefenseUpgradeParamsDict.Add(newDefenseUpgradeItem.dbt, newDefenseUpgradeItem);
		
		 newDefenseUpgradeItem = new DefenseUpgradeItemParams();
		newDefenseUpgradeItem.dbt = DEFENSE_BUILDING_TYPE.CANNON;
		mDefenseUpgradeParamsDict.Add(newDefenseUpgradeItem.dbt, newDefenseUpgradeItem);
		
		 newDefenseUpgradeItem = new DefenseUpgradeItemParams();
		newDefenseUpgradeItem.dbt = DEFENSE_BUILDING_TYPE.AIR_DEFENSE;
		mDefenseUpgradeParamsDict.Add(newDefenseUpgradeItem.dbt, newDefenseUpgradeItem);
		
		 newDefenseUpgradeItem = new DefenseUpgradeItemParams();
		newDefenseUpgradeItem.dbt = DEFENSE_BUILDING_TYPE.MAGIC_TOWER;
		mDefenseUpgradeParamsDict.Add(newDefenseUpgradeItem.dbt, newDefenseUpgradeItem);
		
		 newDefenseUpgradeItem = new DefenseUpgradeItemParams();
		newDefenseUpgradeItem.dbt = DEFENSE_BUILDING_TYPE.TURRET;
		mDefenseUpgradeParamsDict.Add(newDefenseUpgradeItem.dbt, newDefenseUpgradeItem);
		
		 newDefenseUpgradeItem = new DefenseUpgradeItemParams();
		newDefenseUpgradeItem.dbt = DEFENSE_BUILDING_TYPE.ELECTRIC_TOWER;
		mDefenseUpgradeParamsDict.Add(newDefenseUpgradeItem.dbt, newDefenseUpgradeItem);
		
		 newDefenseUpgradeItem = new DefenseUpgradeItemParams();
		newDefenseUpgradeItem.dbt = DEFENSE_BUILDING_TYPE.CRYSTAL_TOWER;
		mDefenseUpgradeParamsDict.Add(newDefenseUpgradeItem.dbt, newDefenseUpgradeItem);
		
		Dictionary<DEFENSE_BUILDING_TYPE, DefenseUpgradeItemParams>.Enumerator z4ss1 = mDefenseUpgradeParamsDict.GetEnumerator();
		while(z4ss1.MoveNext())
		{
			newDefenseUpgradeItem = z4ss1.Current.Value;
			upBarP = newDefenseUpgradeItem.barParams[0];
			upBarP.spr = "UI_HP";
			upBarP.strID = 130000;
			upBarP = newDefenseUpgradeItem.barParams[1];
			upBarP.spr = "UI_attack";
			upBarP.strID = 130006;
			upBarP = newDefenseUpgradeItem.barParams[2];
			upBarP.spr = "UI_crystalstore";
			upBarP.strID = 130002;
		}
		
		// Production types set slots 1 and 2 by hand before adding. Slot 0 is filled by the loop
		// after the group. Store_Gold, Store_Crystal, Store_Marrow and People set only slot 1.
		ProduceInfoItemParams newProduceInfoItem;
		 newProduceInfoItem = new ProduceInfoItemParams();
		newProduceInfoItem.sbt = SOURCE_BUILDING_TYPE.Gold;
		newBarP = newProduceInfoItem.barParams[1];
		newBarP.spr = "main_gold";
		newBarP.strID = 130004;
		newBarP = newProduceInfoItem.barParams[2];
		newBarP.spr = "UI_goldstore";
		newBarP.strID = 130001;
		mProduceInfoParamsDict.Add(newProduceInfoItem.sbt, newProduceInfoItem);
		
		 newProduceInfoItem = new ProduceInfoItemParams();
		newProduceInfoItem.sbt = SOURCE_BUILDING_TYPE.Crystal;
		newBarP = newProduceInfoItem.barParams[1];
		newBarP.spr = "main_crystal";
		newBarP.strID = 130005;
		newBarP = newProduceInfoItem.barParams[2];
		newBarP.spr = "UI_crystalstore";
		newBarP.strID = 130002;
		mProduceInfoParamsDict.Add(newProduceInfoItem.sbt, newProduceInfoItem);
		
		 newProduceInfoItem = new ProduceInfoItemParams();
		newProduceInfoItem.sbt = SOURCE_BUILDING_TYPE.Store_Gold;
		newBarP = newProduceInfoItem.barParams[1];
		newBarP.spr = "UI_goldstore";
		newBarP.strID = 130001;
		mProduceInfoParamsDict.Add(newProduceInfoItem.sbt, newProduceInfoItem);
		
		 newProduceInfoItem = new ProduceInfoItemParams();
		newProduceInfoItem.sbt = SOURCE_BUILDING_TYPE.Store_Crystal;
		newBarP = newProduceInfoItem.barParams[1];
		newBarP.spr = "UI_crystalstore";
		newBarP.strID = 130002;
		mProduceInfoParamsDict.Add(newProduceInfoItem.sbt, newProduceInfoItem);
		
		 newProduceInfoItem = new ProduceInfoItemParams();
		newProduceInfoItem.sbt = SOURCE_BUILDING_TYPE.Store_Marrow;
		newBarP = newProduceInfoItem.barParams[1];
		newBarP.spr = "main_exp";
		newBarP.strID = 130025;
		mProduceInfoParamsDict.Add(newProduceInfoItem.sbt, newProduceInfoItem);
		
		 // Store_All reuses the gold and crystal storage sprite and text settings in slots 1 and
		 // 2.
		 newProduceInfoItem = new ProduceInfoItemParams();
		newProduceInfoItem.sbt = SOURCE_BUILDING_TYPE.Store_All;
		newBarP = newProduceInfoItem.barParams[1];
		newBarP.spr = "UI_goldstore";
		newBarP.strID = 130001;
		newBarP = newProduceInfoItem.barParams[2];
		newBarP.spr = "UI_crystalstore";
		newBarP.strID = 130002;
		mProduceInfoParamsDict.Add(newProduceInfoItem.sbt, newProduceInfoItem);
		
		 newProduceInfoItem = new ProduceInfoItemParams();
		newProduceInfoItem.sbt = SOURCE_BUILDING_TYPE.People;
		newBarP = newProduceInfoItem.barParams[1];
		newBarP.spr = "UI_population";
		newBarP.strID = 130003;
		mProduceInfoParamsDict.Add(newProduceInfoItem.sbt, newProduceInfoItem);
		
		Dictionary<SOURCE_BUILDING_TYPE, ProduceInfoItemParams>.Enumerator a12 = mProduceInfoParamsDict.GetEnumerator();
		while(a12.MoveNext())
		{
			newProduceInfoItem = a12.Current.Value;
			newBarP = newProduceInfoItem.barParams[0];
			newBarP.spr = "UI_HP";
			newBarP.strID = 130000;
		}
		
		ProduceUpgradeItemParams ProduceUpInfoItem;
		 ProduceUpInfoItem = new ProduceUpgradeItemParams();
		ProduceUpInfoItem.sbt = SOURCE_BUILDING_TYPE.Gold;
		upBarP = ProduceUpInfoItem.barParams[1];
		upBarP.spr = "main_gold";
		upBarP.strID = 130004;
		upBarP = ProduceUpInfoItem.barParams[2];
		upBarP.spr = "UI_goldstore";
		upBarP.strID = 130001;
		mProduceUpgradeParamsDict.Add(ProduceUpInfoItem.sbt, ProduceUpInfoItem);
		
		 ProduceUpInfoItem = new ProduceUpgradeItemParams();
		ProduceUpInfoItem.sbt = SOURCE_BUILDING_TYPE.Crystal;
		upBarP = ProduceUpInfoItem.barParams[1];
		upBarP.spr = "main_crystal";
		upBarP.strID = 130005;
		upBarP = ProduceUpInfoItem.barParams[2];
		upBarP.spr = "UI_crystalstore";
		upBarP.strID = 130002;
		mProduceUpgradeParamsDict.Add(ProduceUpInfoItem.sbt, ProduceUpInfoItem);
		
		 ProduceUpInfoItem = new ProduceUpgradeItemParams();
		ProduceUpInfoItem.sbt = SOURCE_BUILDING_TYPE.Store_Gold;
		upBarP = ProduceUpInfoItem.barParams[1];
		upBarP.spr = "UI_goldstore";
		upBarP.strID = 130001;
		mProduceUpgradeParamsDict.Add(ProduceUpInfoItem.sbt, ProduceUpInfoItem);
		
		 ProduceUpInfoItem = new ProduceUpgradeItemParams();
		ProduceUpInfoItem.sbt = SOURCE_BUILDING_TYPE.Store_Crystal;
		upBarP = ProduceUpInfoItem.barParams[1];
		upBarP.spr = "UI_crystalstore";
		upBarP.strID = 130002;
		mProduceUpgradeParamsDict.Add(ProduceUpInfoItem.sbt, ProduceUpInfoItem);
		
		 ProduceUpInfoItem = new ProduceUpgradeItemParams();
		ProduceUpInfoItem.sbt = SOURCE_BUILDING_TYPE.Store_Marrow;
		upBarP = ProduceUpInfoItem.barParams[1];
		upBarP.spr = "main_exp";
		upBarP.strID = 130025;
		mProduceUpgradeParamsDict.Add(ProduceUpInfoItem.sbt, ProduceUpInfoItem);
		
		 ProduceUpInfoItem = new ProduceUpgradeItemParams();
		ProduceUpInfoItem.sbt = SOURCE_BUILDING_TYPE.Store_All;
		upBarP = ProduceUpInfoItem.barParams[1];
		upBarP.spr = "UI_goldstore";
		upBarP.strID = 130001;
		upBarP = ProduceUpInfoItem.barParams[2];
		upBarP.spr = "UI_crystalstore";
		upBarP.strID = 130002;
		mProduceUpgradeParamsDict.Add(ProduceUpInfoItem.sbt, ProduceUpInfoItem);
		
		 ProduceUpInfoItem = new ProduceUpgradeItemParams();
		ProduceUpInfoItem.sbt = SOURCE_BUILDING_TYPE.People;
		upBarP = ProduceUpInfoItem.barParams[1];
		upBarP.spr = "UI_population";
		upBarP.strID = 130003;
		mProduceUpgradeParamsDict.Add(ProduceUpInfoItem.sbt, ProduceUpInfoItem);
		
		Dictionary<SOURCE_BUILDING_TYPE, ProduceUpgradeItemParams>.Enumerator  a98 = mProduceUpgradeParamsDict.GetEnumerator();
		while(a98.MoveNext())
		{
			ProduceUpInfoItem = a98.Current.Value;
			upBarP = ProduceUpInfoItem.barParams[0];
			upBarP.spr = "UI_HP";
			upBarP.strID = 130000;
		}
	}
	
	
	/// <summary>
	/// Acts only when the open panel shows this same source subtype in the info state, so updates
	/// for other buildings are ignored. It writes bar 3, the storage bar.
	/// </summary>
	public void UpdateProduceInfoPanel(SOURCE_BUILDING_TYPE sbt,int cur, int max)
	{
		if(mCurBuildingType == BUILDING_TYPE.Source && mCurSubBuildingType == (int)sbt)
		{
			if(mCurState != UI_State.BuildingInfo_State)
			{
				return;
			}
			BarItemInfo newbar = mBarItemInfoDict[3];
			// The fill is float division, so cur 30 and max 120 give 0.25 on both sliders. A zero
			// max gives a non-finite value.
			newbar.SubBar.sliderValue = cur*1.0f/max;
			newbar.MainBar.sliderValue = cur*1.0f/max;
			
			string cch = string.Empty;
			// Only cur is written back to the cached parameters. max is passed in each time and is
			// not stored.
			BarParams curbar = mProduceInfoParamsDict[sbt].barParams[2];
			curbar.cur = cur;
			cch = curbar.cur.ToString();
			cch += "/";
			cch += max.ToString();
			// With cur 30 and max 120 the label reads "30/120", and the caption comes from the
			// slot's text ID.
			newbar.barNum.text = cch;
			newbar.barTextLabel.text = LanguageConfig.GetText(curbar.strID);
		}
		
	}
	
	
	/// <summary>
	/// Shows prompt message 150000 with the single argument 100.
	/// </summary>
	public void TextTest()
	{
		List<int> lm = new List<int>();
		lm.Add(100);
		PopPromptMessage(150000, lm);
	}

	
	/// <summary>
	/// Runs only while the training building's info panel is open. A known troop ID only gets its
	/// count label updated. An unknown ID gets a new list item. Either way the population bar is
	/// refreshed afterwards.
	/// </summary>
	public void SoilderInfoReflash(int ID,int count)
	{
		if((mCurBuildingType == BUILDING_TYPE.Military && mCurSubBuildingType==(int)MILITARY_BUILDING_TYPE.TrainTroops) && mCurState == UI_State.BuildingInfo_State)
		{
			if(mSoldierInfoItem.ContainsKey(ID))
			{
				SoldierInfoItem v = mSoldierInfoItem[ID];
				
				v.Num.text = "x" + (count).ToString();
			}
			else
			{
				TroopDescribeInfo troopinfo = TroopDescribeConfig.GetInfo(ID);
				GameObject oo = (GameObject)Instantiate(mUIReference.SoldierInfoItem);
				oo.transform.parent = mItemList;
				Transform[] tr = oo.GetComponentsInChildren<Transform>(true);
				// The count label in this prefab is looked up by the child name "Nun", and the
				// icon by "soldier".
				UILabel lab = HelperTool.FindChildTransform(tr,"Nun").GetComponent<UILabel>();
				lab.text = "x" + (count).ToString();
				UISprite sp = HelperTool.FindChildTransform(tr,"soldier").GetComponent<UISprite>();
				sp.spriteName = troopinfo.Icon;
				sp.MakePixelPerfect();
				SoldierInfoItem newitem = new SoldierInfoItem();
				newitem.SoldierID = ID;
				newitem.go = oo;
				newitem.spr = sp;
				newitem.Num = lab;
				
				
				
				// The position uses the count before this item is added. With 2 items already
				// shown, the new one goes at mInitItemPos.x + 2 * mItemOffsetX.
				oo.transform.localPosition = new Vector3(mInitItemPos.x + mSoldierInfoItem.Count*mItemOffsetX,
					mInitItemPos.y,mInitItemPos.z);
				mSoldierInfoItem.Add(newitem.SoldierID, newitem);
				
				
				// Called after the add, so it receives the new total.
				ComputeItemListPos(mSoldierInfoItem.Count);
			}
			
			// The population figure is read live from mGameData, while max stays whatever the
			// People slot already holds. Bar 2 then shows cur/max, for example "12/40" and 0.3.
			ProduceInfoItemParams personInfoItem = mProduceInfoParamsDict[SOURCE_BUILDING_TYPE.People];
			BarParams per = personInfoItem.barParams[1];
			per.cur = mGameData.People;
			BarItemInfo newbar = mBarItemInfoDict[2];
			newbar.SubBar.sliderValue = per.cur*1.0f/per.max;
			newbar.MainBar.sliderValue = newbar.SubBar.sliderValue;
			string cch = per.cur.ToString();
			cch += "/";
			cch += per.max.ToString();
			newbar.barNum.text = cch;
		}
	}
}
