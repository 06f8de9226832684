/*
 * Fills one shared building panel with either a read-only info view or an upgrade preview for
 * military, guild, beast, defense, wall and produce buildings. Each Open method hides the main UI
 * and shows the info panel. It then deactivates every attribute sub-panel through HideAddAttrPanel
 * and reactivates only the ones its building kind uses, so that call must come before the
 * ShowOrHideAttrPanel calls. Three stat bars are drawn from barParams slots 0 to 2 through
 * ShowInfoBarItem, followed by the preview model, title, explain text and an optional icon row
 * centred by ComputeItemListPos or ComputeBuildListPos. Each Open method ends by switching the UI
 * state to BuildingInfo_State or BuildingUpgrade_State.
 */
using UnityEngine;
using System.Collections.Generic;
using dataprotocol;

public partial class UIMain : MonoBehaviour
{
	//打开军事建筑信息面板

	public void OpenMilitaryInfoPanel(MILITARY_BUILDING_TYPE mbt, CntUserBuildInfo bi, BuildingConfig.BuildingInfo bcbi, BuildingLevelConfig.MilitaryLevelInfo blcmli)
	{
		// The params object comes from mMilitaryInfoParamsDict and is overwritten field by field,
		// so the same object is reused on every call for that building type. Only bar slot 0 gets
		// new values here; slots 1 and 2 keep whatever they already hold.
		MilitaryInfoItemParams mip = mMilitaryInfoParamsDict[mbt];
		mip.name = LanguageConfig.GetText(bcbi.Name);
		mip.previewmodel = blcmli.Model;
		mip.level = bi.Level;
		mip.bt = bcbi.BuildingClass;
		BarParams bap = null;
		bap = mip.barParams[0];
		bap.cur = blcmli.HP;
		bap.max = bcbi.MaxHP;

		mip.explaintext = LanguageConfig.GetText(bcbi.TextID);

		OpenCloseMainUIPanel(false);
		OpenCloseInfoPanel(true);
		SetCurBuildingType(mip.bt, (int)mip.mbt);
		HideAddAttrPanel();
		ShowOrHideAttrPanel("Explain", true);
		ShowOrHideAttrPanel("ItemList", true);

		// Every bar index from 1 to 3 goes through ShowInfoBarItem. A slot whose sprite name is
		// null or whose max is 0 stays hidden, so unused slots need no separate handling.
		string strNum = string.Empty;
		for(int i = 0; i < 3; i ++)
		{
			bap = mip.barParams[i];
			strNum = bap.cur.ToString();
			ShowInfoBarItem(i + 1, bap.cur, bap.max, bap.spr, strNum, bap.strID);
		}
		
		AddBuildPreviewModle(mip.previewmodel);
		IsOffsetExplain(false);
		SetInfoTopText(mip.name, mip.level);
		SetExplainPanelText(mip.explaintext);
		
		ChangeUIState(UI_State.BuildingInfo_State);
	}

	/// <summary>
	/// Builds a fresh params object on each call, so bar slot 0 must be given its sprite name and
	/// text id here. Without a sprite name, ShowInfoBarItem would leave the HP bar hidden.
	/// </summary>
	public void OpenGuildInfoPanel(CntUserBuildInfo bi, BuildingConfig.BuildingInfo bcbi, BuildingLevelConfig.GuildLevelInfo blcmli)
	{
		GuildInfoItemParams gip = new GuildInfoItemParams();

		BarParams bap = null;
		bap = gip.barParams[0];
		bap.spr = "UI_HP";
		bap.strID = 130000;
		gip.name = LanguageConfig.GetText(bcbi.Name);
		gip.previewmodel = blcmli.Model;
		gip.level = bi.Level;
		gip.bt = bcbi.BuildingClass;
		bap = gip.barParams[0];
		bap.cur = blcmli.HP;
		bap.max = bcbi.MaxHP;

		gip.explaintext = LanguageConfig.GetText(bcbi.TextID);

		OpenCloseMainUIPanel(false);
		OpenCloseInfoPanel(true);
		HideAddAttrPanel();
		ShowOrHideAttrPanel("Explain", true);
		ShowOrHideAttrPanel("ItemList", true);

		string strNum = string.Empty;
		for (int i = 0; i < 3; i++)
		{
			bap = gip.barParams[i];
			strNum = bap.cur.ToString();
			ShowInfoBarItem(i + 1, bap.cur, bap.max, bap.spr, strNum, bap.strID);
		}

		AddBuildPreviewModle(gip.previewmodel);
		IsOffsetExplain(false);
		SetInfoTopText(gip.name, gip.level);
		SetExplainPanelText(gip.explaintext);

		ChangeUIState(UI_State.BuildingInfo_State);
	}

	/// <summary>
	/// Same steps as OpenGuildInfoPanel on a fresh params object. Slot 0 becomes the HP bar with
	/// its sprite and text id, filled from the level's HP against the building's MaxHP.
	/// </summary>
	public void OpenBeastInfoPanel(CntUserBuildInfo bi, BuildingConfig.BuildingInfo bcbi, BuildingLevelConfig.BeastBuildLevelInfo blcmli)
	{
		BeastInfoItemParams gip = new BeastInfoItemParams();

		BarParams bap = null;
		bap = gip.barParams[0];
		bap.spr = "UI_HP";
		bap.strID = 130000;
		gip.name = LanguageConfig.GetText(bcbi.Name);
		gip.previewmodel = blcmli.Model;
		gip.level = bi.Level;
		gip.bt = bcbi.BuildingClass;
		gip.OwnLimit = blcmli.OwnLimit;
		bap = gip.barParams[0];
		bap.cur = blcmli.HP;
		bap.max = bcbi.MaxHP;

		gip.explaintext = LanguageConfig.GetText(bcbi.TextID);

		OpenCloseMainUIPanel(false);
		OpenCloseInfoPanel(true);
		HideAddAttrPanel();
		ShowOrHideAttrPanel("Explain", true);
		ShowOrHideAttrPanel("ItemList", true);

		string strNum = string.Empty;
		for (int i = 0; i < 3; i++)
		{
			bap = gip.barParams[i];
			strNum = bap.cur.ToString();
			ShowInfoBarItem(i + 1, bap.cur, bap.max, bap.spr, strNum, bap.strID);
		}

		AddBuildPreviewModle(gip.previewmodel);
		IsOffsetExplain(false);
		SetInfoTopText(gip.name, gip.level);
		SetExplainPanelText(gip.explaintext);

		ChangeUIState(UI_State.BuildingInfo_State);
	}

	//打开防御建筑信息面板

	public void OpenDefenseInfoPanel(DefenseInfoItemParams dip)
	{
		// The caller supplies a fully filled params object, and this method only lays it out. It
		// also shows the four defense text panels and the separator line, which is why the explain
		// panel is offset further down.
		OpenCloseMainUIPanel(false);
		OpenCloseInfoPanel(true);
		SetCurBuildingType(dip.bt, (int)dip.dbt);
		HideAddAttrPanel();
		ShowOrHideAttrPanel("Explain", true);
		ShowOrHideAttrPanel("ItemList", true);
		ShowOrHideAttrPanel("PanelAttribute", true);
		ShowOrHideAttrPanel("PanelInterval", true);
		ShowOrHideAttrPanel("PanelPattern", true);
		ShowOrHideAttrPanel("PanelTarget", true);
		ShowOrHideAttrPanel("blackLine", true);



		string strNum;
		for(int i = 0; i < 3; i ++)
		{
			BarParams bap = dip.barParams[i];
			strNum = bap.cur.ToString();
			// The third bar reads as a fraction with a spaced slash, e.g. cur 3 and max 5 give "3
			// / 5". The first two bars show the bare current value.
			if(i == 2)
			{
				strNum = string.Format("{0} / {1}", bap.cur, bap.max);
			}
			ShowInfoBarItem(i + 1, bap.cur, bap.max, bap.spr, strNum, bap.strID);
		}
		AddBuildPreviewModle(dip.previewmodel);
		SetInfoTopText(dip.name, dip.level);
		// Text ids are built by adding a params value to a base: the attack type to 190300 and the
		// target to 190100. The pattern text is 190401 when RangeRadious is positive and 190402
		// otherwise.
		SetDefenseInfoText("PanelAttribute", LanguageConfig.GetText(190300 + dip.AKType));
		SetDefenseInfoText("PanelInterval", CoverAttackIntervalToString(dip.Internal));
		SetDefenseInfoText("PanelPattern", LanguageConfig.GetText(190400 + (dip.RangeRadious > 0 ? 1 : 2)));
		SetDefenseInfoText("PanelTarget", LanguageConfig.GetText(190100 + dip.AKTarget));
		IsOffsetExplain(true);
		SetExplainPanelText(dip.explaintext);
		ChangeUIState(UI_State.BuildingInfo_State);
	}

	//打开防御建筑信息面板

	public void OpenWallInfoPanel(WallInfoItemParams wip)
	{
		// Walls show only the explain panel and item list, so the explain panel keeps its common y
		// position.
		OpenCloseMainUIPanel(false);
		OpenCloseInfoPanel(true);
		SetCurBuildingType(wip.bt, (int)wip.wbt);
		HideAddAttrPanel();
		ShowOrHideAttrPanel("Explain", true);
		ShowOrHideAttrPanel("ItemList", true);

		AddBuildPreviewModle(wip.previewmodel);

		string strNum;
		for (int i = 0; i < 3; i++)
		{
			BarParams bap = wip.barParams[i];
			strNum = bap.cur.ToString();
			ShowInfoBarItem(i + 1, bap.cur, bap.max, bap.spr, strNum, bap.strID);
		}

		SetInfoTopText(wip.name, wip.level);
		IsOffsetExplain(false);
		SetExplainPanelText(wip.explaintext);
		ChangeUIState(UI_State.BuildingInfo_State);
	}
	//打开生产建筑信息面板

	public void OpenProduceInfoPanel(ProduceInfoItemParams dip)
	{
		OpenCloseMainUIPanel(false);
		OpenCloseInfoPanel(true);
		SetCurBuildingType(dip.bt, (int)dip.sbt);
		HideAddAttrPanel();
		ShowOrHideAttrPanel("Explain", true);
		ShowOrHideAttrPanel("ItemList", true);
		AddBuildPreviewModle(dip.previewmodel);

		string strNum;
		for(int i = 0; i < 3; i ++)
		{
			BarParams bap = dip.barParams[i];
			strNum = bap.cur.ToString();
			// Labels depend on the slot and the building kind. Slot 0 shows the bare value. Slot 1
			// shows a rate for Farm and Crystal, e.g. 120 becomes "120/h", and "cur/max" for every
			// other kind. Slot 2 always shows "cur/max", e.g. "200/500", with no spaces, unlike
			// the defense panel.
			if(i > 0)
			{
				if(!(i == 1 && (dip.sbt == SOURCE_BUILDING_TYPE.Farm || dip.sbt == SOURCE_BUILDING_TYPE.Crystal)))
				{
					strNum += "/";
					strNum += bap.max;
				}
				if(i == 1)
				{
					if(dip.sbt == SOURCE_BUILDING_TYPE.Farm || dip.sbt == SOURCE_BUILDING_TYPE.Crystal)
					{
						strNum += "/";
						strNum += "h";
					}
				}
			}
			ShowInfoBarItem(i + 1, bap.cur, bap.max, bap.spr, strNum, bap.strID);
		}
		string str = string.Empty;
		int PeopleCount = 0;
		// Only People buildings list items here. ShowPeopleList returns how many it added, and
		// ComputeItemListPos centres them. For any other kind PeopleCount stays 0, so the Prompt
		// panel stays hidden from HideAddAttrPanel and the explain panel is not offset.
		if(dip.sbt == SOURCE_BUILDING_TYPE.People)
		{
			PeopleCount = ShowPeopleList();
			ComputeItemListPos(PeopleCount);
			str = LanguageConfig.GetText(140222);
		}
		if(PeopleCount > 0)
		{
			ShowOrHideAttrPanel("Prompt", true);
			IsOffsetExplain(true);
			ShowOrHideAttrPanel("blackLine", true);
			SetPromptText(str);
		}
		else
		{
			IsOffsetExplain(false);
		}
		SetInfoTopText(dip.name, dip.level);
		SetExplainPanelText(dip.explaintext);

		ChangeUIState(UI_State.BuildingInfo_State);
	}

	//打开升级面板

	public void OpenMilitaryUpgradePanel(int sprtype, int num,
	                                     MILITARY_BUILDING_TYPE mbt,
	                                     CntUserBuildInfo bi, BuildingConfig.BuildingInfo bcbi, BuildingLevelConfig.MilitaryLevelInfo blcmli)
	{
		// The reused params object is refilled in two parts. Time, name and current HP come from
		// the current level. The preview model, displayed level and upgraded HP come from the next
		// level's config, fetched with Level + 1 cast to byte.
		MilitaryUpgradeItemParams mup = mMilitaryUpgradeParamsDict[mbt];
		mup.TimeNum = blcmli.Time;
		mup.name = LanguageConfig.GetText(bcbi.Name);
		mup.bt = bcbi.BuildingClass;
		mup.mbt = mbt;
		mup.sprtype = sprtype;
		mup.num = num;
		UpgradeBarParams ubp = mup.barParams[0];
		ubp.cur = blcmli.HP;
		ubp.max = bcbi.MaxHP;
		BuildingLevelConfig.MilitaryLevelInfo tempBLCMLI = BuildingLevelConfig.Military_GetDictInfo(bcbi.ID, (byte)(bi.Level + 1));
		mup.previewmodel = tempBLCMLI.Model;
		mup.level = tempBLCMLI.Level;
		ubp.upgradecur = tempBLCMLI.HP;
		// Upgraded HP is drawn against the same max as current HP, so the sub bar shows how much
		// of MaxHP the next level reaches.
		ubp.upgrademax = ubp.max;
		// The params object is reused across calls, so its icon list is cleared before the switch
		// below refills it. Otherwise icons from the previous opening would pile up.
		mup.SoldiersList.Clear();

		OpenCloseMainUIPanel(false);
		OpenCloseInfoPanel(true);
		SetCurBuildingType(mup.bt, (int)mup.mbt);
		HideAddAttrPanel();
		ShowOrHideAttrPanel("Explain", true);
		ShowOrHideAttrPanel("ItemList", true);
		ShowOrHideAttrPanel("UpgradeBtn", true);
		ShowOrHideAttrPanel("UpgradeTimePanel", true);
		ShowOrHideAttrPanel("Prompt", true);

		AddBuildPreviewModle(mup.previewmodel);
		SetUpgradeConsumeSourceData(mup.sprtype, mup.num);
		SetUpgradeTime(mup.TimeNum);

		string str = null;
		// The two describe lists hold troops and magic in the order their icons enter
		// SoldiersList, with troops before magic. In the Research case, TroopLevelDict maps a
		// running 1-based slot number to the level shown for that slot.
		List<TroopDescribeInfo> tempTroopDescribeInfo = new List<TroopDescribeInfo>();
		List<MagicDescribeInfo> tempMagicDescribeInfo = new List<MagicDescribeInfo>();
		Dictionary<int, int> TroopLevelDict = new Dictionary<int, int>();
		switch(mup.mbt)
		{
			case MILITARY_BUILDING_TYPE.TrainTroops:
			str = LanguageConfig.GetText(140100);
			tempTroopDescribeInfo.Add(TroopDescribeConfig.GetInfo(tempBLCMLI.ArmsType));
			mup.SoldiersList.Add(tempTroopDescribeInfo[tempTroopDescribeInfo.Count - 1].Icon);
			break;
			// Research collects every troop, then every magic, that has an entry whose UPLevel
			// equals the level the building is being upgraded to and that the player already owns
			// at a level above 0. The inner break keeps at most one entry per troop or magic, and
			// the level shown is that entry's level plus 1. Example: if two troops and one magic
			// qualify, slots 1 to 3 are added, with icons in that same order.
			case MILITARY_BUILDING_TYPE.Research:
			int level = mup.level;
			str = LanguageConfig.GetText(140101);
			int count = 1;
			foreach(KeyValuePair<int, Dictionary<byte, TroopBattleInfo>> TBIPair in TroopBattleAttributeConfig.TroopLevelDict)
			{
				foreach(KeyValuePair<byte, TroopBattleInfo> tbiPair in TBIPair.Value)
				{
					TroopBattleInfo tbi = tbiPair.Value;
					if(tbi.UPLevel == 0)
					{
						continue;
					}
					if(tbi.UPLevel == level)
					{
						if(mGameData.BuildTroopInfoDict.ContainsKey(TBIPair.Key))
						{
							if(mGameData.BuildTroopInfoDict[TBIPair.Key].Level > 0)
							{
								tempTroopDescribeInfo.Add(TroopDescribeConfig.GetInfo(TBIPair.Key));
								mup.SoldiersList.Add(tempTroopDescribeInfo[tempTroopDescribeInfo.Count - 1].Icon);
								TroopLevelDict.Add(count, tbiPair.Value.Lvl + 1);
								count ++;
								break;
							}
						}
					} 
				}
			}
			foreach(KeyValuePair<int, Dictionary<int, MagicAttributeInfo>> maiPair in MagicInfoConfig.MagicAttributeInfoDict)
			{
				foreach(KeyValuePair<int, MagicAttributeInfo> tempMAI in maiPair.Value)
				{
					MagicAttributeInfo mai = tempMAI.Value;
					if(mai.UPLevel == 0)
					{
						continue;
					}
					if(mai.UPLevel == level)
					{
						if(mGameData.BuildMagicInfoDict.ContainsKey(maiPair.Key))
						{
							if(mGameData.BuildMagicInfoDict[maiPair.Key].Level > 0)
							{
								tempMagicDescribeInfo.Add(MagicInfoConfig.MagicDescribeInfoDict[maiPair.Key]);
								mup.SoldiersList.Add(tempMagicDescribeInfo[tempMagicDescribeInfo.Count - 1].Icon);
								TroopLevelDict.Add(count, tempMAI.Value.Level + 1);
								count ++;
								break;
							}
						}
					}
				}
			}
			break;
			case MILITARY_BUILDING_TYPE.AdvanceSkill:
			str = LanguageConfig.GetText(140232);
			tempMagicDescribeInfo.Add(MagicInfoConfig.GetDesInfo(tempBLCMLI.ArmsType));
			mup.SoldiersList.Add(tempMagicDescribeInfo[tempMagicDescribeInfo.Count - 1].Icon);
			break;
		}
		// Each bar label appends the gain when the next level raises the value, e.g. cur 300 and
		// upgradecur 450 give "300+150". A zero or negative gain shows only the current value.
		string strNum = string.Empty;
		for(int i = 0; i < 3; i ++)
		{
			UpgradeBarParams bap = mup.barParams[i];
			strNum = bap.cur.ToString();
			if((bap.upgradecur - bap.cur) > 0)
			{
				strNum += "+";
				strNum += (bap.upgradecur - bap.cur).ToString();
			}
			ShowInfoBarItem(i + 1, bap.cur, bap.max, bap.spr, strNum, bap.strID);
			// The sub bar is set after ShowInfoBarItem because that call resets SubBar to 0. It is
			// set only for slots with a sprite, the same condition under which ShowInfoBarItem can
			// show the bar.
			if(bap.spr != null)
			{
				SetCommonInfoItemAddBarVaule(i + 1, bap.upgradecur, bap.upgrademax);
			}
		}
		
		int count1 = 0;
		// In the Research case this enumerator is advanced once per icon, pairing each icon with
		// the level stored for it. That pairing relies on TroopLevelDict yielding its entries in
		// the order they were added.
		Dictionary<int, int>.Enumerator itera = TroopLevelDict.GetEnumerator();
		foreach(string s in mup.SoldiersList)
		{
			// One SoldierItem is cloned per icon under mItemList: its "soldier" sprite gets the
			// icon and its "Level" label gets the level. Each clone is first placed mItemOffsetX
			// steps from mInitItemPos, and ComputeItemListPos later recentres the row.
			GameObject tempObj = (GameObject)Instantiate(mUIReference.SoldierItem);
			tempObj.transform.parent = mItemList;
			List<Transform> tempList = HelperTool.GetChildrenTransform(tempObj.transform, false);
			UISprite uis = HelperTool.FindChildTransform(tempList, "soldier").GetComponent<UISprite>();
			uis.spriteName = s;
			uis.MakePixelPerfect();
			int level = 1;
			// The first tempTroopDescribeInfo.Count icons are troops and the rest are magic, so a
			// magic index is count1 minus the troop count. TrainTroops reads the player's current
			// troop level, AdvanceSkill the player's current magic level, and Research the stored
			// next level. A result of 0 is shown as 1.
			if(tempTroopDescribeInfo.Count > 0 && (count1 + 1 <= tempTroopDescribeInfo.Count))
			{
				switch(mup.mbt)
				{
					case MILITARY_BUILDING_TYPE.TrainTroops:
						level = mGameData.BuildTroopInfoDict[tempTroopDescribeInfo[count1].ID].Level;
					break;
					case MILITARY_BUILDING_TYPE.Research:
						itera.MoveNext();
						level = itera.Current.Value;
					break;
				}
			}
			if(count1 >= tempTroopDescribeInfo.Count && tempMagicDescribeInfo.Count > 0)
			{
				switch(mup.mbt)
				{
					case MILITARY_BUILDING_TYPE.AdvanceSkill:
						level = mGameData.BuildMagicInfoDict[tempMagicDescribeInfo[count1- tempTroopDescribeInfo.Count].ID].Level;
					break;
					case MILITARY_BUILDING_TYPE.Research:
						itera.MoveNext();
						level = itera.Current.Value;
					break;
				}
			}
			if(level == 0)
			{
				level = 1;
			}
			UILabel uil = HelperTool.FindChildTransform(tempList, "Level").GetComponent<UILabel>();
			uil.text = level.ToString();
			tempObj.transform.localPosition = new Vector3(mInitItemPos.x + count1 * mItemOffsetX, mInitItemPos.y, mInitItemPos.z);
			count1 ++;
		}
		ComputeItemListPos(count1);
		// With no icons the prompt text is cleared, but the Prompt panel itself stays active from
		// the ShowOrHideAttrPanel call above.
		if(count1 > 0)
		{
			IsOffsetExplain(true);
			SetPromptText(str);
			ShowOrHideAttrPanel("blackLine", true);
		}
		else
		{
			IsOffsetExplain(false);
			SetPromptText(string.Empty);
		}
		SetExplainPanelText(mup.explaintext);
		SetUpgradeTopText(mup.name, mup.level);

		// The button turns gray when the current level's Gold exceeds Max_Gold or its Crystal
		// exceeds Max_Crystal. It also turns gray when DependCastleLevel is above the level of the
		// building returned by GetHouseBuildInfo. Both costs are checked, whatever sprtype is.
		if(blcmli.Gold > mGameData.Max_Gold ||
		   blcmli.Crystal > mGameData.Max_Crystal ||
		   blcmli.DependCastleLevel > mGameData.GetHouseBuildInfo().Level)
		{
			mBuildUpgradeBtn.ShowGrayScale();
		}
		else
		{
			mBuildUpgradeBtn.ShowNormal();
		}

		ChangeUIState(UI_State.BuildingUpgrade_State);
	}

	/// <summary>
	/// Same layout as OpenDefenseInfoPanel, plus cost, time and the upgrade button. The target text
	/// here adds DSType to 190200, where the info panel adds AKTarget to 190100.
	/// </summary>
	public void OpenDefenseUpgradePanel(DefenseUpgradeItemParams duip)
	{
		OpenCloseMainUIPanel(false);
		OpenCloseInfoPanel(true);
		SetCurBuildingType(duip.bt, (int)duip.dbt);
		HideAddAttrPanel();

		ShowOrHideAttrPanel("Explain", true);
		ShowOrHideAttrPanel("ItemList", true);
		ShowOrHideAttrPanel("UpgradeBtn", true);
		ShowOrHideAttrPanel("UpgradeTimePanel", true);
		ShowOrHideAttrPanel("PanelAttribute", true);
		ShowOrHideAttrPanel("PanelInterval", true);
		ShowOrHideAttrPanel("PanelPattern", true);
		ShowOrHideAttrPanel("PanelTarget", true);
		ShowOrHideAttrPanel("blackLine", true);

		AddBuildPreviewModle(duip.previewmodel);
		SetUpgradeConsumeSourceData(duip.sprtype, duip.num);
		SetUpgradeTime(duip.TimeNum);

		string strNum;
		for (int i = 0; i < 3; i++)
		{
			UpgradeBarParams bap = duip.barParams[i];
			strNum = bap.cur.ToString();
			if ((bap.upgradecur - bap.cur) > 0)
			{
				strNum += "+";
				strNum += (bap.upgradecur - bap.cur).ToString();
			}
			ShowInfoBarItem(i + 1, bap.cur, bap.max, bap.spr, strNum, bap.strID);
			if (bap.spr != null)
			{
				SetCommonInfoItemAddBarVaule(i + 1, bap.upgradecur, bap.upgrademax);
			}
		}
		SetDefenseInfoText("PanelAttribute", LanguageConfig.GetText(190300 + duip.AKType));
		SetDefenseInfoText("PanelInterval", CoverAttackIntervalToString(duip.Internal));
		SetDefenseInfoText("PanelPattern", LanguageConfig.GetText(190400 + (duip.RangeRadious > 0 ? 1 : 2)));
		SetDefenseInfoText("PanelTarget", LanguageConfig.GetText(190200 + duip.DSType));
		SetExplainPanelText(duip.explaintext);
		SetUpgradeTopText(duip.name, duip.level);
		IsOffsetExplain(true);

		// sprtype chooses which cap the cost num is checked against: 1 compares it with Max_Gold
		// and 2 with Max_Crystal. Any other sprtype skips the cost check, so only the castle level
		// requirement can gray the button.
		if((duip.sprtype == 1 && duip.num > mGameData.Max_Gold) ||
		   (duip.sprtype == 2 && duip.num > mGameData.Max_Crystal) ||
		   duip.DependCastleLevel > mGameData.GetHouseBuildInfo().Level)
		{
			mBuildUpgradeBtn.ShowGrayScale();
		}
		else
		{
			mBuildUpgradeBtn.ShowNormal();
		}
		ChangeUIState(UI_State.BuildingUpgrade_State);
	}

	/// <summary>
	/// Walls show no attribute or prompt panels, so the explain panel stays at its common y
	/// position.
	/// </summary>
	public void OpenWallUpgradePanel(WallUpgradeItemParams wuip)
	{
		OpenCloseMainUIPanel(false);
		OpenCloseInfoPanel(true);
		SetCurBuildingType(wuip.bt, (int)wuip.wbt);
		HideAddAttrPanel();

		ShowOrHideAttrPanel("Explain", true);
		ShowOrHideAttrPanel("ItemList", true);
		ShowOrHideAttrPanel("UpgradeBtn", true);
		ShowOrHideAttrPanel("UpgradeTimePanel", true);

		AddBuildPreviewModle(wuip.previewmodel);
		SetUpgradeConsumeSourceData(wuip.sprtype, wuip.num);
		SetUpgradeTime(wuip.TimeNum);

		string strNum;
		for(int i = 0; i < 3; i ++)
		{
			UpgradeBarParams bap = wuip.barParams[i];
			strNum = bap.cur.ToString();
			if((bap.upgradecur - bap.cur) > 0)
			{
				strNum += "+";
				strNum += (bap.upgradecur - bap.cur).ToString();
			}
			ShowInfoBarItem(i + 1, bap.cur, bap.max, bap.spr, strNum, bap.strID);
			if(bap.spr != null)
			{
				SetCommonInfoItemAddBarVaule(i + 1, bap.upgradecur, bap.upgrademax);
			}
		}
		IsOffsetExplain(false);
		SetExplainPanelText(wuip.explaintext);
		SetUpgradeTopText(wuip.name, wuip.level);

		if((wuip.sprtype == 1 && wuip.num > mGameData.Max_Gold) ||
		   (wuip.sprtype == 2 && wuip.num > mGameData.Max_Crystal) ||
		   wuip.DependCastleLevel > mGameData.GetHouseBuildInfo().Level)
		{
			mBuildUpgradeBtn.ShowGrayScale();
		}
		else
		{
			mBuildUpgradeBtn.ShowNormal();
		}
		ChangeUIState(UI_State.BuildingUpgrade_State);
	}


	/// <summary>
	/// Same steps as OpenWallUpgradePanel, driven by the beast params.
	/// </summary>
	public void OpenBeastUpgradePanel(BeastUpgradeItemParams buip)
	{
		OpenCloseMainUIPanel(false);
		OpenCloseInfoPanel(true);
		SetCurBuildingType(buip.bt, (int)buip.bbt);
		HideAddAttrPanel();

		ShowOrHideAttrPanel("Explain", true);
		ShowOrHideAttrPanel("ItemList", true);
		ShowOrHideAttrPanel("UpgradeBtn", true);
		ShowOrHideAttrPanel("UpgradeTimePanel", true);

		AddBuildPreviewModle(buip.previewmodel);
		SetUpgradeConsumeSourceData(buip.sprtype, buip.num);
		SetUpgradeTime(buip.TimeNum);

		string strNum;
		for (int i = 0; i < 3; i++)
		{

			UpgradeBarParams bap = buip.barParams[i];
			strNum = bap.cur.ToString();
			if ((bap.upgradecur - bap.cur) > 0)
			{
				strNum += "+";
				strNum += (bap.upgradecur - bap.cur).ToString();
			}
			ShowInfoBarItem(i + 1, bap.cur, bap.max, bap.spr, strNum, bap.strID);
			if (bap.spr != null)
			{
				SetCommonInfoItemAddBarVaule(i + 1, bap.upgradecur, bap.upgrademax);
			}
		}
		IsOffsetExplain(false);
		SetExplainPanelText(buip.explaintext);
		SetUpgradeTopText(buip.name, buip.level);

		if ((buip.sprtype == 1 && buip.num > mGameData.Max_Gold) ||
			(buip.sprtype == 2 && buip.num > mGameData.Max_Crystal) ||
			buip.DependCastleLevel > mGameData.GetHouseBuildInfo().Level)
		{
			mBuildUpgradeBtn.ShowGrayScale();
		}
		else
		{
			mBuildUpgradeBtn.ShowNormal();
		}
		ChangeUIState(UI_State.BuildingUpgrade_State);
	}
	/// <summary>
	/// Works like the other upgrade panels, with an extra item row only for Store_All.
	/// </summary>
	public void OpenProduceUpgradePanel(ProduceUpgradeItemParams puip)
	{
		OpenCloseMainUIPanel(false);
		OpenCloseInfoPanel(true);
		SetCurBuildingType(puip.bt, (int)puip.sbt);
		HideAddAttrPanel();

		ShowOrHideAttrPanel("Explain", true);
		ShowOrHideAttrPanel("ItemList", true);
		ShowOrHideAttrPanel("UpgradeBtn", true);
		ShowOrHideAttrPanel("UpgradeTimePanel", true);
		ShowOrHideAttrPanel("Prompt", true);

		AddBuildPreviewModle(puip.previewmodel);
		SetUpgradeConsumeSourceData(puip.sprtype, puip.num);
		SetUpgradeTime(puip.TimeNum);

		string strNum;
		for(int i = 0; i < 3; i ++)
		{
			UpgradeBarParams bap = puip.barParams[i];
			strNum = bap.cur.ToString();
			if((bap.upgradecur - bap.cur) > 0)
			{
				strNum += "+";
				strNum += (bap.upgradecur - bap.cur).ToString();
			}
			ShowInfoBarItem(i + 1, bap.cur, bap.max, bap.spr, strNum, bap.strID);
			if(bap.spr != null)
			{
				SetCommonInfoItemAddBarVaule(i + 1, bap.upgradecur, bap.upgrademax);
			}
		}
		string str = string.Empty;
		int count = 0;
		// For Store_All, each BuildDict entry becomes one BuildItem. The key is used as the icon
		// sprite name and the value as a count label, e.g. 3 becomes "x3". Items are first spaced
		// by mItemOffsetX, then ComputeBuildListPos lays out every child again using
		// mItemOffsetBuildX.
		if(puip.sbt == SOURCE_BUILDING_TYPE.Store_All)
		{
			Dictionary<string, int>.Enumerator iter = puip.BuildDict.GetEnumerator();
			while(iter.MoveNext())
			{
				GameObject obj = (GameObject)Instantiate(mUIReference.BuildItem);
				obj.transform.parent = mItemList;
				UILabel uil = obj.transform.FindChild("Num").GetComponent<UILabel>();
				uil.text = "x" + iter.Current.Value.ToString();
				UISprite uis = obj.transform.FindChild("build").FindChild("icon").GetComponent<UISprite>();
				uis.spriteName = iter.Current.Key;
				uis.MakePixelPerfect();
				obj.transform.localPosition = new Vector3(mInitItemPos.x + count * mItemOffsetX, mInitItemPos.y, mInitItemPos.z);
				count ++;
			}
			ComputeBuildListPos(count);
			if(count > 0)
			{
				str = LanguageConfig.GetText(140223);
				ShowOrHideAttrPanel("blackLine", true);
			}
		}
		// The Prompt panel was shown above regardless of kind. For any kind other than Store_All,
		// str stays empty, so the prompt text is cleared.
		if(count > 0)
		{
			IsOffsetExplain(true);
		}
		else
		{
			IsOffsetExplain(false);
		}
		SetExplainPanelText(puip.explaintext);
		SetPromptText(str);
		SetUpgradeTopText(puip.name, puip.level);

		if((puip.sprtype == 1 && puip.num > mGameData.Max_Gold) ||
		   (puip.sprtype == 2 && puip.num > mGameData.Max_Crystal) ||
		   puip.DependCastleLevel > mGameData.GetHouseBuildInfo().Level)
		{
			mBuildUpgradeBtn.ShowGrayScale();
		}
		else
		{
			mBuildUpgradeBtn.ShowNormal();
		}
		ChangeUIState(UI_State.BuildingUpgrade_State);
	}
	//设置每一个item的数值
	public void SetCommonInfoItemAddBarVaule(int Index, int cur, int max)
	{
		// A zero max returns early and leaves the sub bar unchanged, since the float division
		// would give an infinite or NaN slider value. Adding 0.0f forces float division, e.g. 450
		// over 600 gives 0.75 instead of integer 0.
		if(max == 0)
		{
			Debug.Log("max == 0");
			return;
		}		
		// Callers pass slot i + 1, so keys 1 to 3 must exist in mBarItemInfoDict, or the indexer
		// throws KeyNotFoundException.
		BarItemInfo bii = mBarItemInfoDict[Index];
		bii.SubBar.sliderValue = (cur + 0.0f) / max;
	}

	//设置解析信息的文本
	public void SetExplainPanelText(string text)
	{
		Transform panel = mPanelAttrDict["Explain"];
		UILabel label = panel.FindChild("Label").GetComponent<UILabel>();
		label.text = text;
	}

	/// <summary>
	/// str names an entry in mPanelAttrDict, and that entry's child "Text" receives the text. The
	/// key must exist, or the dictionary lookup throws.
	/// </summary>
	public void SetDefenseInfoText(string str, string text)
	{
		UILabel label = mPanelAttrDict[str].FindChild("Text").GetComponent<UILabel>();
		label.text = text;
	}
	/// <summary>
	/// Activates the panel's children through NGUITools, then the panel and its whole subtree, so a
	/// panel hidden by HideAddAttrPanel comes back complete.
	/// </summary>
	private void ShowOrHideAttrPanel(string panelname, bool isShow)
	{
		Transform panel = mPanelAttrDict[panelname];
		NGUITools.SetActiveChildren(panel.gameObject, isShow);
		panel.gameObject.SetActiveRecursively(isShow);
	}
	/// <summary>
	/// Deactivates every registered attribute panel with its subtree. Each Open method calls this
	/// first, so only the panels it then reactivates are visible.
	/// </summary>
	private void HideAddAttrPanel()
	{
		Dictionary<string, Transform>.Enumerator iter = mPanelAttrDict.GetEnumerator();
		while(iter.MoveNext())
		{
			Transform tran = iter.Current.Value;
			tran.gameObject.SetActiveRecursively(false);
		}
	}
	//隐藏添加Info面板的所有item面板
	private void HideAddInfoBarIte()
	{
		// Hides every stat bar by deactivating its MainBar object.
		Dictionary<int, BarItemInfo>.Enumerator iter = mBarItemInfoDict.GetEnumerator();
		while(iter.MoveNext())
		{
			BarItemInfo tii = iter.Current.Value;
			tii.MainBar.gameObject.SetActiveRecursively(false);
		}
	}
	/// <summary>
	/// A strID of 0 means no caption, leaving the label text empty. The bar is always deactivated
	/// first and reactivated only when a sprite name is given and max is not 0, so unused slots
	/// stay hidden. When shown, the add-on sub bar is reset to 0 and the main fill is cur / max,
	/// e.g. 300 of 1200 gives 0.25.
	/// </summary>
	private void ShowInfoBarItem(int Index, int cur, int max, string sprname, string strNum, int strID)
	{
		string strText = string.Empty;
		if(strID != 0)
		{
			strText = LanguageConfig.GetText(strID);
		}
		BarItemInfo bii = mBarItemInfoDict[Index];
		bii.MainBar.gameObject.SetActiveRecursively(false);
		if(sprname != null)
		{
			if(max == 0)
			{
				Debug.Log("max == 0");
				return;
			}
			bii.MainBar.gameObject.SetActiveRecursively(true);
			bii.SubBar.sliderValue = 0;
			bii.spr.spriteName = sprname;
			bii.spr.MakePixelPerfect();
			bii.MainBar.sliderValue = cur * 1.0f / max;
			bii.barNum.text = strNum;
			bii.barTextLabel.text = strText;
		}
	}

	/// <summary>
	/// True moves the explain panel to mExplainLabelY; callers pass true when they also show
	/// prompts, defense texts or an item row. False moves it to mCommonY. Only the y coordinate
	/// changes.
	/// </summary>
	private void IsOffsetExplain(bool isOffset)
	{
		Transform panel = mPanelAttrDict["Explain"];
		if (isOffset)
		{
			Vector3 v = panel.localPosition;
			v.y = mExplainLabelY;
			panel.localPosition = v;
		}
		else
		{
			Vector3 v = panel.localPosition;
			v.y = mCommonY;
			panel.localPosition = v;
		}
	}
	
	/// <summary>
	/// Centres the item row. The row spans mItemOffsetX times (count − 1), and each child of
	/// mItemList is placed by its child index, then shifted left by half that span. Example: an
	/// offset of 80 and 3 items span 160, so the children land at −80, 0 and +80 around
	/// mInitItemPos.x. The halving uses integer division, so an odd span loses half a unit. A count
	/// of 0 or less leaves positions untouched.
	/// </summary>
	private void ComputeItemListPos(int count)
	{
		if (count <= 0)
		{
			return;
		}
		int tempOffsetX = mItemOffsetX * (count-1);
		int count2 = tempOffsetX / 2;
		for (int i = 0; i < mItemList.GetChildCount(); i++)
		{
			Transform child = mItemList.GetChild(i);
			Vector3 v = child.localPosition;
			v.x = mInitItemPos.x + i * mItemOffsetX;
			v.x -= count2;
			child.localPosition = v;
		}
	}
	
	/// <summary>
	/// Same centring as ComputeItemListPos but spaced by mItemOffsetBuildX. It is used for the
	/// building row in the Store_All upgrade panel.
	/// </summary>
	private void ComputeBuildListPos(int count)
	{
		if(count <= 0)
		{
			return;
		}
		int tempOffsetX = mItemOffsetBuildX * (count - 1);
		int count2 = tempOffsetX / 2;
		for(int i = 0; i < mItemList.GetChildCount(); i ++)
		{
			Transform child = mItemList.GetChild(i);
			Vector3 v = child.localPosition;
			v.x = mInitItemPos.x + i * mItemOffsetBuildX;
			v.x -= count2;
			child.localPosition = v;
		}
	}
	
	/// <summary>
	/// Writes already formatted name and level strings straight into the title labels.
	/// </summary>
	public void SetTopText(string strName, string strLevel)
	{
		UILabel label = mLevelPanel.FindChild("Level").GetComponent<UILabel>();
		label.text = strLevel;
		label = mLevelPanel.FindChild("Name").GetComponent<UILabel>();
		label.text = strName;
	}

	/// <summary>
	/// Formats the title through ConvertReplaceString. The level is passed as a one-item list with
	/// template text 150100, and the name with template text 150101, both read from LanguageConfig.
	/// </summary>
	private void SetInfoTopText(string strName, byte level)
	{
		UILabel label = mLevelPanel.FindChild("Level").GetComponent<UILabel>();
		List<int> Nums = new List<int>();
		Nums.Add(level);
		label.text = ConvertReplaceString(LanguageConfig.GetText(150100), Nums);
		label = mLevelPanel.FindChild("Name").GetComponent<UILabel>();
		List<string> StringTexts = new List<string>();
		StringTexts.Add(strName);
		label.text = ConvertReplaceString(LanguageConfig.GetText(150101), StringTexts);

	}
}
