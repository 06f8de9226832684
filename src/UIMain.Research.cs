/*
 * Runs the building info/upgrade panel and the research screen of the main UI. The building side
 * loads preview models into mBuildPreviewModle, fills level, name and cost labels, and builds one
 * soldier entry per troop, keyed by troop id in mSoldierInfoItem; its close methods destroy those
 * objects again. The research side needs ResearchSoilderInit and ResearchMagicInit to run first,
 * because they build the entry lists and panel lists that the open, finish and refresh methods
 * index by id - 1. research_state records whether the research grid, a soldier info panel or a
 * magic info panel is showing, and the close methods branch on it. curResearchShowSec holds the
 * last remaining-seconds value drawn, so the refresh methods redraw only when that value changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using dataprotocol;

public partial class UIMain : MonoBehaviour
{
/// <summary>
/// Fills the Level and Name labels under mLevelPanel by putting each value, wrapped in a
/// one-element list, into its localized template through ConvertReplaceString.
/// </summary>
private void SetUpgradeTopText(string strName, byte level)
{
	UILabel text = mLevelPanel.FindChild("Level").GetComponent<UILabel>();
	List<int> lvNum = new List<int>();
	lvNum.Add(level);
	text.text = ConvertReplaceString(LanguageConfig.GetText(150200), lvNum);

	// The same label variable is reused for the Name child once Level has been set.
	text = mLevelPanel.FindChild("Name").GetComponent<UILabel>();
	List<string> nameList = new List<string>();
	nameList.Add(strName);
	// The building name is placed into the localized template 150201 through ConvertReplaceString.
	text.text = ConvertReplaceString(LanguageConfig.GetText(150201), nameList);
}


/// <summary>
/// Toggles the back panel and the info panel's active state together, and also moves the panel.
/// </summary>
public void OpenCloseInfoPanel(bool isOpen)
{
	OpenCloseInfoBackPanel(isOpen);
 	
	mUIReference.InfoPanel.SetActiveRecursively(isOpen);
	// Moving the panel to x = 2500 when closing keeps it out of view as well as inactive; opening
	// puts it back at the origin.
	mUIReference.InfoPanel.transform.localPosition = new Vector3(isOpen ? 0 : 2500, 0, 0);
}


/// <summary>
/// Loads the prefab at "GameObject/ui_building/" + modlename into mBuildPreviewModle and parents it
/// under the info panel; DetBuildPreviewModle is what destroys it.
/// </summary>
public void AddBuildPreviewModle(string modlename)
{
	string path = "GameObject/ui_building/";
	path += modlename;
	
	mBuildPreviewModle = HelperTool.NewGameObject(path);
	// The world position is read before reparenting and then applied as the local position, so the
	// prefab's own offset becomes an offset from the info panel.
	Vector3 pos = mBuildPreviewModle.transform.position;
	mBuildPreviewModle.transform.parent = mUIReference.InfoPanel.transform;
	mBuildPreviewModle.transform.localPosition = pos;
}

/// <summary>
/// Loads the same kind of prefab but parents it under the summoned-beast back panel at a fixed
/// local position of (-280, -200, -150).
/// </summary>
public void AddBeastBuildPreviewModle(string modlename)
{
	string path = "GameObject/ui_building/";
	path += modlename;
	
	mBuildPreviewModle = HelperTool.NewGameObject(path);
	Vector3 pos = new Vector3(-280f, -200f, -150f);
	mBuildPreviewModle.transform.parent = SummonedBeastManager.instance.BackPanel.transform;
	// Turns off the first child's Animation so the model shows still; the prefab needs at least
	// one child that carries an Animation component.
	mBuildPreviewModle.transform.GetChild(0).animation.active = false;
	mBuildPreviewModle.transform.localPosition = pos;
}
	
	// 召唤兽预览的建筑及声音的模型
	public IEnumerator AddBeastPreviewModle(string modlename)
	{
		// Waits one second before spawning the beast and its sound.
		yield return new WaitForSeconds(1.0f);
		
		string path = "GameObject/ui_building/";
		float time = 0;
		string path1 = string.Empty;
		// Each known beast name picks how long its appear animation runs before idle starts and
		// which sound prefab to load; for example myth_stone waits 1.9 s.
		switch(modlename)
		{
		case "myth_breaker":
			time = 3.5f;
			path1 = "Sound/gameobject/monster/Monster01_Appear2d";
			break;
		case "myth_stone":
			time = 1.900f;
			path1 = "Sound/gameobject/monster/Monster02_Appear2d";
			break;
		case "myth_phoenixred":
			time = 2.633f;
			path1 = "Sound/gameobject/monster/Monster03_Appear2d";
			break;
		}
		path +=  modlename;
		GameObject mBeastPreviewModle = HelperTool.NewGameObject(path);
		GameObject mBeastAudioSource = HelperTool.NewGameObject(path1);
		Vector3 pos = mBeastPreviewModle.transform.position;
		Vector3 pos1 = mBeastAudioSource.transform.position;
		// Both new objects are attached to the "rest" child of mBuildPreviewModle, so a building
		// preview must already exist when this coroutine runs.
		List<Transform> itemlist = HelperTool.GetChildrenTransform(mBuildPreviewModle.transform, false);

		// Both objects keep their prefab positions as local offsets under "rest", using the same
		// read-then-reparent step as AddBuildPreviewModle.
		mBeastAudioSource.transform.parent = HelperTool.FindChildTransform(itemlist, "rest");
		mBeastAudioSource.transform.localPosition = pos1;

		mBeastPreviewModle.transform.parent = HelperTool.FindChildTransform(itemlist, "rest");
		mBeastPreviewModle.transform.localPosition = pos;
		// The appear sound starts as soon as the objects are placed, in the same frame as the
		// model.
		HelperTool.PlaySound(mBeastAudioSource.transform.GetComponent<AudioSource>());
		
		Animation[] mBeastPreviewModleChildAni = mBeastPreviewModle.transform.GetComponentsInChildren<Animation>();
		if(mBeastPreviewModleChildAni == null)
		{
			Debug.Log("mBeastPreviewModleChildAni == null");
		}
		if(mBeastPreviewModleChildAni[0].clip == null)
		{
			Debug.Log("mBeastPreviewModleChildAni.clip == null");
		}
		// After the per-beast delay the first Animation switches to its "idle" clip, so from the
		// call idle starts at 1 s plus the delay, for example 4.5 s for myth_breaker.
		yield return new WaitForSeconds(time);
		AnimationClip mClip = mBeastPreviewModleChildAni[0].GetClip("idle");
		mBeastPreviewModleChildAni[0].clip = mClip;		
		mBeastPreviewModleChildAni[0].Play();
	}
	
	/// <summary>
	/// Loads the summon particle prefab, parents it under the current building preview at its
	/// prefab offset, and starts the first ParticleSystem found in its children unless that system
	/// is already playing.
	/// </summary>
	public void AddBeastSummonParticle()
	{
		string path = "Particles/myth_appear";
		GameObject mBeastSummonParticle = HelperTool.NewGameObject(path);
		Vector3 pos = mBeastSummonParticle.transform.position;
		mBeastSummonParticle.transform.parent = mBuildPreviewModle.transform;
		ParticleSystem mSummonParticleSystem = mBeastSummonParticle.GetComponentInChildren<ParticleSystem>();
		mBeastSummonParticle.transform.localPosition = pos;
		if(!mSummonParticleSystem.isPlaying)
		{
			mSummonParticleSystem.Play();
		}
	}
	
	/// <summary>
	/// Destroys the current preview model; the guard skips the call when no preview has been
	/// created.
	/// </summary>
	public void DetBuildPreviewModle()
	{
		if(mBuildPreviewModle != null)
		{
			Destroy(mBuildPreviewModle);			
		}
	}

	/// <summary>
	/// Hides the info panel, restores the main UI, and destroys the preview and every soldier
	/// entry. It also clears the id lookup and resets the current building type and sub-type to -1.
	/// </summary>
	private void CloseBuildingInfoPanel()
	{	
		OpenCloseInfoPanel(false);
		OpenCloseMainUIPanel(true);
		
		DetBuildPreviewModle();
		Transform itemList = mPanelAttrDict["ItemList"];
		// The child count is read once; Unity defers Destroy to the end of the frame, so
		// GetChild(i) still finds every child during the loop.
		int chCount = itemList.GetChildCount();
		for (int i = 0; i < chCount; i++ )
		{
			Destroy(itemList.GetChild(i).gameObject);
		}
		mSoldierInfoItem.Clear();
		// -1 is cast into the enum because the field has BUILDING_TYPE as its type.
		mCurBuildingType = (BUILDING_TYPE)(-1);
		mCurSubBuildingType = -1;
	}

	/// <summary>
	/// Writes the text into the Label child of the "Prompt" panel.
	/// </summary>
	private void SetPromptText(string strPrompt)
	{
		Transform prompt = mPanelAttrDict["Prompt"];
		UILabel label = prompt.FindChild("Label").GetComponent<UILabel>();
		label.text = strPrompt;
	}


	/// <summary>
	/// Builds the upgrade heading from two fixed strings around the level, for example level 5
	/// gives "建筑升级到5级".
	/// </summary>
	private string GroupUpgradeTopString(byte level)
	{
		string ret = "建筑升级到";
		ret += level.ToString();
		ret += "级";
		return ret;
	}


	/// <summary>
	/// Shows the upgrade cost with the icon for its resource: 1 is gold, 2 is crystal and 3 is
	/// diamonds, checked against Cash. The number turns red when the cost is above what the player
	/// holds, for example a cost of 500 with Gold at 300.
	/// </summary>
	private void SetUpgradeConsumeSourceData(int sprtype, int num)
	{
		Transform saveDetail = mPanelAttrDict["UpgradeBtn"];
		// Passing true also collects inactive children, so Icon and Num are found even while the
		// button is hidden.
		Transform[] children = saveDetail.GetComponentsInChildren<Transform>(true);
		UISprite spr = HelperTool.FindChildTransform(children, "Icon").GetComponent<UISprite>();
		UILabel label = HelperTool.FindChildTransform(children, "Num").GetComponent<UILabel>();

		// The label is reset to white first because it is reused, and a red colour from an earlier
		// call would otherwise stay.
		label.color = new Color(1, 1, 1);
		label.text = num.ToString();
		
		// Any sprtype other than 1 to 3 leaves the icon unchanged and curData at 0, so any
		// positive cost then shows in red.
		int curData = 0;
		switch (sprtype)
		{
		case 1:
			spr.spriteName = "main_gold";
			curData = GameData.instance.Gold;
			break;
		case 2:
			spr.spriteName = "main_crystal";
			curData = GameData.instance.Crystal;
			break;
		case 3:
			spr.spriteName = "main_diamond";
			curData = GameData.instance.Cash;
			break;
		}

		if (num > curData)
		{
			label.color = new Color(1, 0, 0);
		}
		spr.MakePixelPerfect();
    	
	}

	/// <summary>
	/// Does the same as CloseBuildingInfoPanel in a different order, except that it leaves
	/// mSoldierInfoItem as it is.
	/// </summary>
	public void CloseBuildingUpgradePanel()
	{
		OpenCloseInfoPanel(false);
		OpenCloseMainUIPanel(true);

		Transform itemList = mPanelAttrDict["ItemList"];
		int chCount = itemList.GetChildCount();
		for (int i = 0; i < chCount; i++)
		{
			Destroy(itemList.GetChild(i).gameObject);
		}//删除所有兵种的显示

		DetBuildPreviewModle();
	
		mCurBuildingType = (BUILDING_TYPE)(-1);
		mCurSubBuildingType = -1;
	}

	/// <summary>
	/// Formats the seconds with IntSecondsToDHString and writes them into the Time label of
	/// "UpgradeTimePanel".
	/// </summary>
	private void SetUpgradeTime(int Time)
	{
		string strUpgradeTime = HelperTool.IntSecondsToDHString(Time);
    	Transform saveDetail = mPanelAttrDict["UpgradeTimePanel"];
    	UILabel label = saveDetail.FindChild("Time").GetComponent<UILabel>();
    	label.text = strUpgradeTime;
	}

/// <summary>
/// Creates one entry from the SoldierInfoItem template for each troop with a positive count, sets
/// its count, icon and level, and lays the entries out in a row. Returns how many entries it
/// placed.
/// </summary>
private int ShowPeopleList()
{
	int posOffset = 0;
    foreach (var item in mGameData.BuildTroopInfoDict)
	{
		CntUserTroopInfo tempItem = item.Value;
	   TroopDescribeInfo troopDescribeInfo =  TroopDescribeConfig.GetInfo(tempItem.TroopItemID);

	   // Troops with a count of zero or less are skipped and take no slot, so the row has no gaps.
	   if( tempItem.Num <= 0 )
		{
			continue;
		}
	   //实例化兵种信息项
    	GameObject infoItem = (GameObject)GameObject.Instantiate(mUIReference.SoldierInfoItem);
    	infoItem.transform.parent = mItemList;

		List<Transform> itemlist = HelperTool.GetChildrenTransform(infoItem.transform, false);
		//数量标签
		UILabel numLabel = HelperTool.FindChildTransform(itemlist, "Num").GetComponent<UILabel>();
		numLabel.text = "x" + tempItem.Num.ToString();

		//兵种头像精灵
		UISprite sprItem = HelperTool.FindChildTransform(itemlist, "soldier").GetComponent<UISprite>();
		sprItem.spriteName = troopDescribeInfo.Icon;
		sprItem.MakePixelPerfect();

		//兵种等级
		UILabel lvLabel = HelperTool.FindChildTransform(itemlist, "Level").GetComponent<UILabel>();
		lvLabel.text = tempItem.Level.ToString();

		SoldierInfoItem tempSoldierInfoItem = new SoldierInfoItem();
		tempSoldierInfoItem.SoldierID = tempItem.TroopItemID;
		tempSoldierInfoItem.go = infoItem;
		tempSoldierInfoItem.spr = sprItem;
		tempSoldierInfoItem.Num = numLabel;
		// Dictionary.Add throws on a duplicate key, so mSoldierInfoItem must be cleared, as
		// CloseBuildingInfoPanel does, before this list is built again.
		mSoldierInfoItem.Add(tempSoldierInfoItem.SoldierID, tempSoldierInfoItem);

		// The x position steps by mItemOffsetX for each shown entry; the third shown entry
		// (posOffset 2) sits at mInitItemPos.x + 2 * mItemOffsetX.
		infoItem.transform.localPosition = new Vector3(mInitItemPos.x + posOffset * mItemOffsetX, mInitItemPos.y, mInitItemPos.z);
		posOffset++;
	}

	return posOffset;
    	
}

/// <summary>
/// Updates the count label of an entry already listed; ids with no entry, such as troops skipped
/// for a zero count, are ignored.
/// </summary>
private void SetUpdatePeopleNum( int ID, int num)
{
	if (mSoldierInfoItem.ContainsKey(ID))
	{
		mSoldierInfoItem[ID].Num.text = num.ToString();
	}
}

    private void ChangeResearchState(RESEARCH_STATE state)
    {
        research_state = state;
    }

	/// <summary>
	/// Builds the 10 soldier research entries from the parallel arrays in mUIReference; index i
	/// holds troop id i + 1, and the open and finish methods rely on that mapping.
	/// </summary>
	private void ResearchSoilderInit()
	{
		ResearchInfoList = new List<RESEARCH_INFO>();
		for (int i = 0; i < 10; i++)
		{
			RESEARCH_INFO temp = new RESEARCH_INFO();
			temp.item = mUIReference.ReserachItemList[i];
			temp.backgroundspr = temp.item.Find("Background").GetComponent<UISprite>();
			temp.lv = mUIReference.ResearchLvList[i];
			temp.cost = mUIReference.ReserachCostList[i];
			temp.gray = mUIReference.ReserachGrayList[i];
			ResearchInfoList.Add(temp);
		}
        // These transforms are what ShowHideResearchInfo shows and hides.
        ResearchUpgradeInfo = HelperTool.GetChildrenTransform(mUIReference.ResearchUpgradeInfo, true);
	    ResearchUIPanelList = new List<Transform>();
	    int tempChildCount = mUIReference.ResearchUIPanel.GetChildCount();
	    // Collects the transforms under every child of the research panel except the upgrade info
	    // subtree, so that opening the panel does not also force the upgrade info visible.
	    for (int i = 0; i < tempChildCount; i++)
	    {
	        Transform temp = mUIReference.ResearchUIPanel.GetChild(i);
            // The braceless if covers only the AddRange line below it.
            if (temp != mUIReference.ResearchUpgradeInfo)
	        ResearchUIPanelList.AddRange(HelperTool.GetChildrenTransform(temp, true));
	    }
        // The root is added last so that OpenCloseResearchPanel also toggles the panel itself.
        ResearchUIPanelList.Add(mUIReference.ResearchUIPanel.transform);
	}

    /// <summary>
    /// Builds the 5 magic research entries; index i holds magic id i + 1.
    /// </summary>
    private void ResearchMagicInit()
	{
		ResearchMagicInfoList = new List<MAGIC_INFO>();
		for (int i = 0; i < 5; i++)
		{
            MAGIC_INFO temp = new MAGIC_INFO();
			temp.item = mUIReference.ReserachMagicItemList[i];
			temp.backgroundspr = temp.item.Find("Background").GetComponent<UISprite>();
			temp.lv = mUIReference.ResearchMagicLvList[i];
			temp.cost = mUIReference.ReserachMagicCostList[i];
			temp.gray = mUIReference.ReserachMagicGrayList[i];
            ResearchMagicInfoList.Add(temp);
		}
	}

	/// <summary>
	/// Toggles the consume panel and every collected transform, then moves the panel root to x 0 or
	/// 2500. The upgrade info is not in the list, so only ShowHideResearchInfo controls it.
	/// </summary>
	private void OpenCloseResearchPanel(bool isOpen)
	{
		OpenCloseConsumePanel(isOpen);
	 	//对面板的开关
		foreach (var item in ResearchUIPanelList)
        {
            item.gameObject.active = isOpen;
        }
        mUIReference.ResearchUIPanel.localPosition = new Vector3(isOpen ? 0 : 2500, 0, 0);
	}

/// <summary>
/// Refreshes the 5 magic entries for magic ids 1 to 5 from BuildMagicInfoDict, showing each one's
/// level, upgrade price and frame style.
/// </summary>
private void SetResearchMagic(int level)
{
	for (int i = 0; i < 5; i++)
	{
		CntUserMagicInfo tempMr = mGameData.BuildMagicInfoDict[i + 1];
		
		MAGIC_INFO tempInfo = ResearchMagicInfoList[i];
		byte lvText;
		// A level of 0 is shown as 1, and the price is looked up at level 1, so magic not yet
		// researched shows its first-level price.
		if (tempMr.Level <= 0)
		{
			lvText = 1;
		}
		else
		{
			lvText = tempMr.Level;
		}
		tempInfo.lv.text = lvText.ToString();
		
		MagicAttributeInfo tempInfo11 = MagicInfoConfig.GetAttInfo(tempMr.MagicItemID, lvText);
		tempInfo.cost.text = tempInfo11.UPPrice.ToString();
		
		byte tempByte = BuildingManager.instance.isMagicForUpgrade(tempMr.MagicItemID);
		// Styles the entry by the code from isMagicForUpgrade: 0 is normal, 1 and 3 are grayed, 2
		// is grayed with the "soldier_frame_BG_3" frame, and 4 is grayed with a red cost. Any
		// other code leaves the previous look in place.
		switch (tempByte)
		{
		case 0:
			tempInfo.backgroundspr.spriteName = "soldier_frame_BG";
			tempInfo.gray.ShowNormal();
			tempInfo.cost.color = new Color(1, 1, 1);
			break;
		case 1:
			tempInfo.backgroundspr.spriteName = "soldier_frame_BG";
			tempInfo.gray.ShowGrayScale();
			tempInfo.cost.color = new Color(1, 1, 1);
			break;
		case 2:
			tempInfo.backgroundspr.spriteName = "soldier_frame_BG_3";
			tempInfo.gray.ShowGrayScale();
			tempInfo.cost.color = new Color(1, 1, 1);
			break;
		case 3:
			tempInfo.backgroundspr.spriteName = "soldier_frame_BG";
			tempInfo.gray.ShowGrayScale();
			tempInfo.cost.color = new Color(1, 1, 1);
			break;
		case 4:
			tempInfo.backgroundspr.spriteName = "soldier_frame_BG";
			tempInfo.gray.ShowGrayScale();
			tempInfo.cost.color = new Color(1, 0, 0);
			break;
		}
		
	}
}
    
    /// <summary>
    /// Opens the research screen with a magic upgrade already shown: current and next level, icon,
    /// remaining time and cash button. The seconds are stored so that a refresh with the same value
    /// does not redraw.
    /// </summary>
    public void SetResearchMagic(CntUserMagicInfo uti, int seconds)
    {
		// 打开升级界面时候需要初始化
		ShowHideResearchInfo(true);
        // OpenResearchShop has to run first, because it resets the cash label and
        // curResearchShowSec, which the lines below then overwrite.
        OpenResearchShop();
        
        MagicAttributeInfo curUti = MagicInfoConfig.GetAttInfo(uti.MagicItemID, uti.Level);
        MagicDescribeInfo troops = MagicInfoConfig.GetDesInfo(uti.MagicItemID);
        
        mUIReference.ResearchCur_Lv.text = uti.Level.ToString();
        // The next level is always shown as current + 1, for example 3 then 4.
        mUIReference.ResearchNext_Lv.text = (uti.Level + 1).ToString();
        mUIReference.ResearchCur_Icon.spriteName = troops.Icon;
        mUIReference.ResearchCur_Icon.MakePixelPerfect();
        mUIReference.ResearchNext_Icon.spriteName = troops.Icon;
        mUIReference.ResearchNext_Icon.MakePixelPerfect();
        mUIReference.ResearchNeedTimeLabel.text = HelperTool.IntSecondsToDHString(seconds);

        // The cash button is grayed when the cost from EC_TIME_NEED_CASH is above Cash, or when no
        // time is left (seconds 0), whatever the cost.
        if (SceneMain.EC_TIME_NEED_CASH(seconds) > mGameData.Cash || seconds == 0)
        {
            mUIReference.ResearchNeedCashBtnGray.ShowGrayScale();
        }
        else
        {
            mUIReference.ResearchNeedCashBtnGray.ShowNormal();
        }
        mUIReference.ResearchNeedCashLabel.text = SceneMain.EC_TIME_NEED_CASH(seconds).ToString();
        curResearchShowSec = seconds;
    }
    
    
    /// <summary>
    /// The troop version of SetResearchMagic(CntUserMagicInfo, int), with the icon taken from
    /// TroopDescribeConfig; it follows the same steps in the same order.
    /// </summary>
    public void OpenResearchShop(CntUserTroopInfo uti, int seconds)
    {
        // 打开升级界面时候需要初始化
        ShowHideResearchInfo(true);
        OpenResearchShop();
        
        TroopBattleInfo curUti = TroopBattleAttributeConfig.GetInfo(uti.TroopItemID, uti.Level);
        TroopDescribeInfo troops = TroopDescribeConfig.GetInfo(uti.TroopItemID);
        
        mUIReference.ResearchCur_Lv.text = uti.Level.ToString();
        mUIReference.ResearchNext_Lv.text = (uti.Level + 1).ToString();
        mUIReference.ResearchCur_Icon.spriteName = troops.Icon;
        mUIReference.ResearchCur_Icon.MakePixelPerfect();
        mUIReference.ResearchNext_Icon.spriteName = troops.Icon;
        mUIReference.ResearchNext_Icon.MakePixelPerfect();
        mUIReference.ResearchNeedTimeLabel.text = HelperTool.IntSecondsToDHString(seconds);

        if (SceneMain.EC_TIME_NEED_CASH(seconds) > mGameData.Cash || seconds == 0)
        {
            mUIReference.ResearchNeedCashBtnGray.ShowGrayScale();
        }
        else
        {
            mUIReference.ResearchNeedCashBtnGray.ShowNormal();
        }
        mUIReference.ResearchNeedCashLabel.text = SceneMain.EC_TIME_NEED_CASH(seconds).ToString();
        curResearchShowSec = seconds;
    }

    /// <summary>
    /// Switches the UI into the research state, hides the main UI, shows the research panel, and
    /// refreshes the magic grid and the 10 soldier entries. It ends by resetting the cash display.
    /// </summary>
    public void OpenResearchShop()
	{
		ChangeUIState(UI_State.Research_State);
        ChangeResearchState(RESEARCH_STATE.Research_State);
        ShowHideMainUIPanel(false);
		OpenCloseResearchPanel(true);
        
        // 获取科研所的等级
        int level = mGameData.GetResearchBuildInfo().Level;
        SetResearchMagic(level);
        
        // Troop ids 1 to 10 are read with BuildTroopInfoDict[i + 1], which throws
        // KeyNotFoundException if any id is missing.
        for (int i = 0; i < 10; i++)
        {
            CntUserTroopInfo tempInfo = mGameData.BuildTroopInfoDict[i + 1];
            RESEARCH_INFO temp = ResearchInfoList[i];
            byte lvText;
			// As with magic, a level of 0 is shown and priced as level 1.
			if (tempInfo.Level <= 0)
			{
				lvText = 1;
			}
			else
			{
				lvText = tempInfo.Level;
			}
			temp.lv.text = lvText.ToString();
            
			TroopBattleInfo tempInfo11 = TroopBattleAttributeConfig.GetInfo(tempInfo.TroopItemID, lvText);
			temp.cost.text = tempInfo11.UPPrice.ToString();

            byte tempByte = BuildingManager.instance.isSoilderForUpgrade(tempInfo.TroopItemID);
            // Uses the same five style codes as SetResearchMagic, here from isSoilderForUpgrade.
            switch (tempByte)
            {
                case 0:
                    temp.backgroundspr.spriteName = "soldier_frame_BG";
                    temp.gray.ShowNormal();
                    temp.cost.color = new Color(1, 1, 1);
                    break;
                case 1:
                    temp.backgroundspr.spriteName = "soldier_frame_BG";
                    temp.gray.ShowGrayScale();
                    temp.cost.color = new Color(1, 1, 1);
                    break;
                case 2:
                    temp.backgroundspr.spriteName = "soldier_frame_BG_3";
                    temp.gray.ShowGrayScale();
                    temp.cost.color = new Color(1, 1, 1);
                    break;
                case 3:
                    temp.backgroundspr.spriteName = "soldier_frame_BG";
                    temp.gray.ShowGrayScale();
                    temp.cost.color = new Color(1, 1, 1);
                    break;
                case 4:
                    temp.backgroundspr.spriteName = "soldier_frame_BG";
                    temp.gray.ShowGrayScale();
                    temp.cost.color = new Color(1, 0, 0);
                    break;
            }
        }
        // With no upgrade selected, the cash label reads "0" and its button is grayed.
        mUIReference.ResearchNeedCashLabel.text = "0";
        mUIReference.ResearchNeedCashBtnGray.ShowGrayScale();
        
        // -1 differs from any later refresh value, including 0, so the next ResearchSoilderReflash
        // or ResearchMagicReflash always redraws.
        curResearchShowSec = -1;
    }

	/// <summary>
	/// Clears research_state, brings back the main UI, hides the upgrade info unless RUI_Flag is
	/// set, and hides the research panel.
	/// </summary>
	public void CloseReserachShop()
	{
        ChangeResearchState(RESEARCH_STATE.Empty_State);
        ShowHideMainUIPanel(true);
        ShowHideResearchInfo(false);
		OpenCloseResearchPanel(false);
	}

    /// <summary>
    /// Closes whichever research view research_state names; in Empty_State it does nothing.
    /// </summary>
    public void CloseReserachStatePanel()
    {
        switch (research_state)
        {
            case RESEARCH_STATE.Research_State:
                CloseReserachShop();
                break;
            case RESEARCH_STATE.SoldierInfo_State:
                ChangeResearchState(RESEARCH_STATE.Empty_State);
                CloseSoilderInfoPanel();
                ShowHideMainUIPanel(true);
                break;
            case RESEARCH_STATE.MagicInfo_State:
                ChangeResearchState(RESEARCH_STATE.Empty_State);
                CloseMagicInfoPanel();
                ShowHideMainUIPanel(true);
                break;
        }
    }

	/// <summary>
	/// Only when BuildingManager accepts the research does it go back from the info panel to the
	/// grid and show the upgrade info for that troop.
	/// </summary>
	private void ResearchOneSoilder(int id)
	{
        if (BuildingManager.instance.ResearchOneSoilder(id))
        {
            CloseSoilderInfoPanelForUpgrade();
            AddOneResearchSoilder(id);
        }
	}
    
    /// <summary>
    /// The magic version of ResearchOneSoilder, gated the same way by BuildingManager.
    /// </summary>
    private void ResearchOneMagic(int id)
	{
        if (BuildingManager.instance.ResearchOneMagic(id))
        {
            CloseMagicInfoPanelForUpgrade();
            AddOneResearchMagic(id);
        }
	}

    /// <summary>
    /// Fills the upgrade info with the troop's level, next level, icon and the UPTime from config
    /// at the current level. The cash label and curResearchShowSec are left for the refresh calls
    /// to update.
    /// </summary>
    private void AddOneResearchSoilder(int id)
    {
        ShowHideResearchInfo(true);
        CntUserTroopInfo tempMr = mGameData.BuildTroopInfoDict[id];
        TroopBattleInfo tempAttrInfo = TroopBattleAttributeConfig.GetInfo(id, tempMr.Level);
		TroopDescribeInfo troopDescribeInfo =  TroopDescribeConfig.GetInfo(id);
        
        mUIReference.ResearchCur_Lv.text = tempMr.Level.ToString();
        mUIReference.ResearchNext_Lv.text = (tempMr.Level + 1).ToString();
        mUIReference.ResearchCur_Icon.spriteName = troopDescribeInfo.Icon;
        mUIReference.ResearchCur_Icon.MakePixelPerfect();
        mUIReference.ResearchNext_Icon.spriteName = troopDescribeInfo.Icon;
        mUIReference.ResearchNext_Icon.MakePixelPerfect();
        mUIReference.ResearchNeedTimeLabel.text = HelperTool.IntSecondsToDHString(tempAttrInfo.UPTime);
    }

    /// <summary>
    /// The magic version of AddOneResearchSoilder, using MagicInfoConfig for the time and icon.
    /// </summary>
    private void AddOneResearchMagic(int id)
    {
        ShowHideResearchInfo(true);
        CntUserMagicInfo tempMr = mGameData.BuildMagicInfoDict[id];
        MagicAttributeInfo tempAttrInfo = MagicInfoConfig.GetAttInfo(id, tempMr.Level);
        MagicDescribeInfo magicDescribeInfo = MagicInfoConfig.GetDesInfo(id);

        mUIReference.ResearchCur_Lv.text = tempMr.Level.ToString();
        mUIReference.ResearchNext_Lv.text = (tempMr.Level + 1).ToString();
        mUIReference.ResearchCur_Icon.spriteName = magicDescribeInfo.Icon;
        mUIReference.ResearchCur_Icon.MakePixelPerfect();
        mUIReference.ResearchNext_Icon.spriteName = magicDescribeInfo.Icon;
        mUIReference.ResearchNext_Icon.MakePixelPerfect();
        mUIReference.ResearchNeedTimeLabel.text = HelperTool.IntSecondsToDHString(tempAttrInfo.UPTime);
    }
    
    /// <summary>
    /// Acts only while the research grid is showing. It draws zero remaining time, hides the
    /// upgrade info, and rewrites the finished troop's entry with its new level, price and style.
    /// </summary>
    public void FinishOneResearchSoilder(int id)
    {
        if (mCurState == UI_State.Research_State && research_state == RESEARCH_STATE.Research_State)
        {
            ResearchSoilderReflash(0);
            ShowHideResearchInfo(false);
            CntUserTroopInfo tempMr = mGameData.BuildTroopInfoDict[id];
            TroopBattleInfo tempAttrInfo = TroopBattleAttributeConfig.GetInfo(id, tempMr.Level);
            // id - 1 because list index 0 holds troop id 1; unlike OpenResearchShop, the level
            // here is shown without raising 0 to 1.
            ResearchInfoList[id - 1].lv.text = tempMr.Level.ToString();
            ResearchInfoList[id -1].cost.text = tempAttrInfo.UPPrice.ToString();
            byte tempByte = BuildingManager.instance.isSoilderForUpgrade(tempMr.TroopItemID);
            RESEARCH_INFO temp = ResearchInfoList[id - 1];
            switch (tempByte)
            {
                case 0:
                    temp.backgroundspr.spriteName = "soldier_frame_BG";
                    temp.gray.ShowNormal();
                    temp.cost.color = new Color(1, 1, 1);
                    break;
                case 1:
                    temp.backgroundspr.spriteName = "soldier_frame_BG";
                    temp.gray.ShowGrayScale();
                    temp.cost.color = new Color(1, 1, 1);
                    break;
                case 2:
                    temp.backgroundspr.spriteName = "soldier_frame_BG_3";
                    temp.gray.ShowGrayScale();
                    temp.cost.color = new Color(1, 1, 1);
                    break;
                case 3:
                    temp.backgroundspr.spriteName = "soldier_frame_BG";
                    temp.gray.ShowGrayScale();
                    temp.cost.color = new Color(1, 1, 1);
                    break;
                case 4:
                    temp.backgroundspr.spriteName = "soldier_frame_BG";
                    temp.gray.ShowGrayScale();
                    temp.cost.color = new Color(1, 0, 0);
                    break;
            }
        }
    }

    /// <summary>
    /// The magic version of FinishOneResearchSoilder, with the same state check and the same id - 1
    /// indexing.
    /// </summary>
    public void FinishOneResearchMagic(int id)
    {
        if (mCurState == UI_State.Research_State && research_state == RESEARCH_STATE.Research_State)
        {
            ResearchMagicReflash(0);
            ShowHideResearchInfo(false);
            CntUserMagicInfo tempMr = mGameData.BuildMagicInfoDict[id];
            MagicAttributeInfo tempAttrInfo = MagicInfoConfig.GetAttInfo(id, tempMr.Level);
            ResearchMagicInfoList[id - 1].lv.text = tempMr.Level.ToString();
            ResearchMagicInfoList[id -1].cost.text = tempAttrInfo.UPPrice.ToString();
            MAGIC_INFO temp = ResearchMagicInfoList[id - 1];
            byte tempByte = BuildingManager.instance.isMagicForUpgrade(tempMr.MagicItemID);
            switch (tempByte)
            {
                case 0:
                    temp.backgroundspr.spriteName = "soldier_frame_BG";
                    temp.gray.ShowNormal();
                    temp.cost.color = new Color(1, 1, 1);
                    break;
                case 1:
                    temp.backgroundspr.spriteName = "soldier_frame_BG";
                    temp.gray.ShowGrayScale();
                    temp.cost.color = new Color(1, 1, 1);
                    break;
                case 2:
                    temp.backgroundspr.spriteName = "soldier_frame_BG_3";
                    temp.gray.ShowGrayScale();
                    temp.cost.color = new Color(1, 1, 1);
                    break;
                case 3:
                    temp.backgroundspr.spriteName = "soldier_frame_BG";
                    temp.gray.ShowGrayScale();
                    temp.cost.color = new Color(1, 1, 1);
                    break;
                case 4:
                    temp.backgroundspr.spriteName = "soldier_frame_BG";
                    temp.gray.ShowGrayScale();
                    temp.cost.color = new Color(1, 0, 0);
                    break;
            }
        }
    }

    /// <summary>
    /// Updates the remaining time, the cash cost and the cash button only when sec differs from the
    /// last value drawn; a second call with 120 after 120 changes nothing.
    /// </summary>
    public void ResearchSoilderReflash(int sec)
    {
        if (curResearchShowSec != sec)
        {
            curResearchShowSec = sec;
            mUIReference.ResearchNeedTimeLabel.text = HelperTool.IntSecondsToDHString(sec);
            mUIReference.ResearchNeedCashLabel.text = SceneMain.EC_TIME_NEED_CASH(sec).ToString();

            // The same gray-out rule as the open methods: cost above Cash, or zero seconds left.
            if (SceneMain.EC_TIME_NEED_CASH(sec) > mGameData.Cash || sec == 0)
            {
                mUIReference.ResearchNeedCashBtnGray.ShowGrayScale();
            }
            else
            {
                mUIReference.ResearchNeedCashBtnGray.ShowNormal();
            }
        }
    }
    
    /// <summary>
    /// The magic version of ResearchSoilderReflash; it shares curResearchShowSec, so either one can
    /// skip a redraw the other already did.
    /// </summary>
    public void ResearchMagicReflash(int sec)
    {
        if (curResearchShowSec != sec)
        {
            curResearchShowSec = sec;
            mUIReference.ResearchNeedTimeLabel.text = HelperTool.IntSecondsToDHString(sec);
            mUIReference.ResearchNeedCashLabel.text = SceneMain.EC_TIME_NEED_CASH(sec).ToString();

            if (SceneMain.EC_TIME_NEED_CASH(sec) > mGameData.Cash || sec == 0)
            {
                mUIReference.ResearchNeedCashBtnGray.ShowGrayScale();
            }
            else
            {
                mUIReference.ResearchNeedCashBtnGray.ShowNormal();
            }
        }
    }
    
    /// <summary>
    /// Showing always activates every upgrade info transform, but hiding happens only while
    /// RUI_Flag is false.
    /// </summary>
    private void ShowHideResearchInfo(bool flag)
    {
        if (flag)
        {
            foreach (var item in ResearchUpgradeInfo)
            {
                item.active = true;
            }

        }
        else
        {
            if (!RUI_Flag)
            {
                foreach (var item in ResearchUpgradeInfo)
                {
                    item.active = false;
                }
            }
        }
    }
    
    /// <summary>
    /// Opens the confirmation box for cancelling the current soldier upgrade.
    /// </summary>
    private void CancelCurSoilderFunc()
    {
        TitleCancelCurSoilder();
    }

    private void TitleCancelCurSoilder()
    {
        // Confirming calls BuildingManager.CancelSoilderUpgrade; the second callback is null.
        OpenBuildCancelBoxPanel(LanguageConfig.GetText(140208),
                                LanguageConfig.GetText(131004),
                                new OnBoxFunc(BuildingManager.instance.CancelSoilderUpgrade),
                                null);
    }

    /// <summary>
    /// Opens the confirmation box for cancelling the current magic upgrade.
    /// </summary>
    private void CancelCurMagicFunc()
    {
        TitleCancelCurMagic();
    }

    private void TitleCancelCurMagic()
    {
        // Confirming calls BuildingManager.CancelMagicUpgrade; only the body text differs from the
        // soldier box.
        OpenBuildCancelBoxPanel(LanguageConfig.GetText(140208),
                                LanguageConfig.GetText(131005),
                                new OnBoxFunc(BuildingManager.instance.CancelMagicUpgrade),
                                null);
    }
    
    /// <summary>
    /// Resets the display to zero seconds and hides the upgrade info, subject to RUI_Flag.
    /// </summary>
    public void CancelCurSoilderUpgrade()
    {
        ResearchSoilderReflash(0);
        ShowHideResearchInfo(false);
    }

    /// <summary>
    /// The magic version of CancelCurSoilderUpgrade, with the same two steps.
    /// </summary>
    public void CancelCurMagicUpgrade()
    {
        ResearchMagicReflash(0);
        ShowHideResearchInfo(false);
    }

	/// <summary>
	/// Stops if BuildingManager rejects the troop. A troop at level 0 gets a prompt message; any
	/// other level switches to the soldier info state and opens its panel.
	/// </summary>
	private void OpenSoilderInfoPanelForUpgrade(int id)
	{
        if (!BuildingManager.instance.SoilderForUpgrade(id))
        {
            return;
        }
        byte tempLevel = mGameData.BuildTroopInfoDict[id].Level;
        if (tempLevel > 0)
        {
            ChangeResearchState(RESEARCH_STATE.SoldierInfo_State);
            OpenSoilderInfoPanel(true, id);
            // The research panel is closed one frame later through a coroutine, not in this call.
            StartCoroutine(SlowCloseResearchPanel());
        }
        else
        {
            PopPromptMessage(140224);
        }
	}
    /// <summary>
    /// The magic version of OpenSoilderInfoPanelForUpgrade, with its own prompt for level 0.
    /// </summary>
    private void OpenMagicInfoPanelForUpgrade(int id)
	{
        if (!BuildingManager.instance.MagicForUpgrade(id))
        {
            return;
        }
        byte tempLevel = mGameData.BuildMagicInfoDict[id].Level;
        if (tempLevel > 0)
        {
            ChangeResearchState(RESEARCH_STATE.MagicInfo_State);
            OpenMagicInfoPanel(true, id);
            StartCoroutine(SlowCloseResearchPanel());
        }
        else
        {
            PopPromptMessage(150033);
        }
	}
    /// <summary>
    /// yield return 0 waits one frame, so the research panel stays up during the frame in which the
    /// info panel opens.
    /// </summary>
    private IEnumerator SlowCloseResearchPanel()
    {
        yield return 0;
        OpenCloseResearchPanel(false);
    }

    /// <summary>
    /// Returns from the soldier info panel to the grid: it resets the state, closes the info panel
    /// and reopens the research panel.
    /// </summary>
    private void CloseSoilderInfoPanelForUpgrade()
    {
        ChangeResearchState(RESEARCH_STATE.Research_State);
        CloseSoilderInfoPanel();
        OpenCloseResearchPanel(true);
    }

    /// <summary>
    /// The magic version of CloseSoilderInfoPanelForUpgrade.
    /// </summary>
    private void CloseMagicInfoPanelForUpgrade()
    {
        ChangeResearchState(RESEARCH_STATE.Research_State);
        CloseMagicInfoPanel();
        OpenCloseResearchPanel(true);
    }
    
    /// <summary>
    /// Forwards the cash-speedup request to BuildingManager.
    /// </summary>
    private void ResearchUseCashFunc()
    {
        BuildingManager.instance.ResearchUseCashAcc();
    }

    /// <summary>
    /// In the grid state it closes the consume panels; in either info state it first closes the
    /// info panel through its button handler. research_state is not changed here, and Empty_State
    /// does nothing.
    /// </summary>
    private void CloseResearchState()
    {
        switch(research_state)
        {
            case RESEARCH_STATE.Research_State:
                AllConsumeClose();
                break;
            case RESEARCH_STATE.SoldierInfo_State:
            case RESEARCH_STATE.MagicInfo_State:
                OnCloseInfoPanelBtnFunc();
                AllConsumeClose();
                break;
        }
    }
}
