/*
 * Routes the main UI's button callbacks and builds and drives the in-game shop. Most handlers
 * forward to a worker method, and many first ask the newbie guide whether the operation is
 * blocked: if it is, they return, and if not, they report the operation to the guide before
 * acting. ShopInit fills ShopItemList and InShopElementList with seven lists indexed by shop type.
 * It then groups every shop item into generated pages of two (top slot at y 150, bottom slot at y
 * -150) and leaves those pages inactive. OpenInShop uses the INSHOP_STATE value as that same index
 * to lay out the pages and refresh prices, colours and grey states; inshop_state records which
 * type is on screen.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public partial class UIMain : MonoBehaviour {

	#region btnFunc
	/// <summary>
	/// The building id is mapped into OperationEnum by adding 100 (id 5 gives operation 105). A
	/// blocked operation ends the click; otherwise the guide is notified before the building is
	/// handled.
	/// </summary>
	public void ShopBuildingItemBtnFunc(int id)
	{
		if(NewbieGuideIsShielOperation((OperationEnum)(100+id)))
			return;

		NewbieGuideResponse((OperationEnum)(100 + id));

		ShopBuildingItemClick(id);
	}
	/// <summary>
	/// The item id is mapped into OperationEnum as 8 + id - 1, so id 1 gives 8 and id 2 gives 9.
	/// Unlike the building handler, the guide check uses this different offset.
	/// </summary>
	public void ShopProtectItemBtnFunc(int id)
	{
		if(NewbieGuideIsShielOperation((OperationEnum)(8+id-1)))
			return;

		NewbieGuideResponse((OperationEnum)(8 + id - 1));

		WarProtectTimeAddFunc(id);
	}
	/// <summary>
	/// Resource items skip the newbie guide check entirely.
	/// </summary>
	public void ShopResourceItemBtnFunc(int id)
	{
		ShopResourceAddFunc(id);
	}
	public void InShopReturnBtnFunc()
	{
		if(NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickReturnShopBtn))
			return;

		NewbieGuideResponse(OperationEnum.eOpe_ClickReturnShopBtn);
		ReturnInShop();
	}

	/// <summary>
	/// Only writes the id to the log; no shop action follows.
	/// </summary>
	public void ShopInfoBtnFunc(int id)
	{
		Debug.Log(id);
	}
    public void ShopBuyDiamondBtnFunc(int id)
    {
        ShopBuyDiamondFunc(id);
    }
	/// <summary>
	/// Ignored unless the UI is in Main_State or PlayerAction_State. The guide check runs only
	/// inside that state gate.
	/// </summary>
	public void ProtectTimeAddBtnFunc()
	{
		if(mCurState == UI_State.Main_State || mCurState == UI_State.PlayerAction_State)
		{
			if(NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickProtectTimeAddBtn))
				return;

            NewbieGuideResponse(OperationEnum.eOpe_ClickProtectTimeAddBtn);
			OpenProtectShopImmediately();  
		}
	}
	/// <summary>
	/// Same state gate as ProtectTimeAddBtnFunc: outside Main_State and PlayerAction_State the
	/// click does nothing, and no guide operation is reported.
	/// </summary>
	public void BuildQueueAddBtnFunc()
	{
		if(mCurState == UI_State.Main_State || mCurState == UI_State.PlayerAction_State)
		{
            if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickBuildQueueAddBtn))
                return;

            NewbieGuideResponse(OperationEnum.eOpe_ClickBuildQueueAddBtn);
			BuildQueueAddFunc();
		}
	}
	/// <summary>
	/// Gated on the same two states but with no newbie guide check.
	/// </summary>
	public void OpenTaskBtnFunc()
	{
		if(mCurState == UI_State.Main_State ||  mCurState == UI_State.PlayerAction_State)
			OpenTaskFunc();
	}
	//聊天
	public void SendmsgInChatBtnFunc()
	{
		SendmsgInChat();
	}

	public void CloseChatPanlBtnFunc()
	{
		CloseChatPanl();
	}
	public void OpenChatPanlBtnFunc()
	{
		OpenChatPanl();
	}

    public void SendInWorldChannelBtnFunc()
    {
        SendInWorldChannel();
    }
	public void SendInAllianceChannelBtnFunc()
	{
		SendInAllianceChannel();
	}

	public void ChangeToWorldChannelBtnFunc()
	{
		ChangeToWorldChannel();
	}
	public void ChangeToAllianceChannelBtnFunc()
	{
		ChangeToAllianceChannel();
	}
	public void CurraheeChooseSoilderBtnFunc(int id)
	{
		TrainOneCurraheeSoilder(id);
	}
	/// <summary>
	/// While isNewbieGuide is set, removing a soldier from the queue is refused outright instead of
	/// going through the operation check.
	/// </summary>
	public void CurraheeReduceSoilderBtnFunc(int id)
	{
		if(isNewbieGuide)
			return;

		ReduceOneCurraheeSoilder(id);
	}
	public void CurraheeSoilderInfoBtnFunc(int id)
	{
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickSoilderInfoBtn))
            return;

        NewbieGuideResponse(OperationEnum.eOpe_ClickSoilderInfoBtn);

		OpenSoilderInfoPanelForTrainInfo(id);
	}
	public void CurraheeUseCashBtnFunc()
	{
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickTrainSoldiersUseCashBtn))
            return;

        NewbieGuideResponse(OperationEnum.eOpe_ClickTrainSoldiersUseCashBtn);

        CurraheeUseCashFunc();

	}

	public void PracticeChooseMagicBtnFunc(int id)
	{
		PracticeOneMagic(id);
	}
	/// <summary>
	/// The message box callback takes no arguments, so the id is parked in mCurMagicId for
	/// mReduceOnePracticeMagic to read on confirmation. If a second reduce click arrives before the
	/// first box is confirmed, the later id is the one reduced.
	/// </summary>
	public void PracticeReduceMagicBtnFunc(int id)
	{
		if(isNewbieGuide)
			return;

		mCurMagicId = id;
		OpenBoxPanel(LanguageConfig.GetText(150017),
			LanguageConfig.GetText(131006),null,mReduceOnePracticeMagic,UIMain.MessageBoxType.eMBT_None);

	}

	/// <summary>
	/// Confirm callback for the box opened above; it reduces whichever magic id was stored last.
	/// </summary>
	void mReduceOnePracticeMagic()
	{
		ReduceOnePracticeMagic(mCurMagicId);
	}
	public void PracticeMagicInfoBtnFunc(int id)
	{
		OpenMagicInfoPanelForPracticeInfo(id);
	}
	public void PracticeUseCashBtnFunc()
	{
		PracticeUseCashFunc();
	}

	public void WarSoilderBtnFunc(int id)
	{
		ChangeWarSoilderItem(id);
	}
	public void FindEnemyBtnFunc()
	{
		FindNextEnemy();
	}
	public void WarBackBtnFunc()
	{
		WarBackFunc();
	}
	public void BackHomeBtnFunc()
	{
		BackHomeFunc();
	}
	public void OnSearchPlayerBtnFunc()
	{
		if(NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickFindPlayerBtn))
			return;

		NewbieGuideResponse(OperationEnum.eOpe_ClickFindPlayerBtn);

		StartToFightRequest();
	}

	public void WarReturnBtnFunc()
	{
		WarReportReturnFunc();

    }
	public void ResearchSoilderBtnFunc(int id)
	{
		OpenSoilderInfoPanelForUpgrade(id);
	}
	public void CancelCurSoilderBtnFunc()
	{
		CancelCurSoilderFunc();
	}
	public void ResearchUseCashBtnFunc()
	{
		ResearchUseCashFunc();
	}
	/// <summary>
	/// BuildingManager reports what is being researched: 1 cancels the current soldier and 2
	/// cancels the current magic. Any other value, for example when nothing is being researched,
	/// falls through and does nothing.
	/// </summary>
	public void CancelResearchCurItemBtnFunc()
	{
		int type = BuildingManager.instance.GetResearchItemInfo();
		switch(type)
		{
		case 1:
			CancelCurSoilderBtnFunc();break;
		case 2:
			CancelCurMagicBtnFunc();break;
		}
	}
	public void EnsureResearchSoilderBtnFunc()
	{
		EnsureResearchSoilder();
	}
	public void ResearchMagicBtnFunc(int id)
	{
		OpenMagicInfoPanelForUpgrade(id);
	}
	public void CancelCurMagicBtnFunc()
	{
		CancelCurMagicFunc();
	}
	
	public void EnsureResearchMagicBtnFunc()
	{
		EnsureResearchMagic();
	}
	public void UseCashCloseBtnFunc()
	{
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickUseCashCloseBtn))
            return;

        NewbieGuideResponse(OperationEnum.eOpe_ClickUseCashCloseBtn);
		UseCashCloseFunc();
	}
	public void UseCashBtnFunc()
	{
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickUseCashOKBtn))
            return;

        NewbieGuideResponse(OperationEnum.eOpe_ClickUseCashOKBtn);
		UseCashFunc();
	}

	public void TaskTakeAwardBtnFunc(int id)
	{
		TakeTaskAward(id);
	}
	#endregion
	#region function
	/// <summary>
	/// The open position is x = 0 and the closed position is x = 2500. The scroll camera is toggled
	/// together with the panel so that both stay in the same state.
	/// </summary>
	void OpenCloseScrollUI(bool isOpen)
	{
		mUIReference.ScrollUIPanel.localPosition = new Vector3(isOpen?0:2500,0f,0f);
		OpenCloseScrollCamera(isOpen);
	}
    //初始化商店栏位
	void ShopInit()
	{
		// Must run before the three item inits, because they index these lists by shop type
		// (building types 1 to 6, shields at 5, cash and resource at 1). Seven entries cover
		// indices 0 to 6.
		ShopItemList = new List<List<Transform>>();
		InShopElementList = new List<List<Transform>>();
		for(int i=0;i<7;i++)
		{
			ShopItemList.Add(new List<Transform>());
			InShopElementList.Add(new List<Transform>());
		}


		ShopBuildItemInit();
		ShopProtectItemInit();
		ShopSourceItemInit();
	}
	void ShopBuildItemInit()
	{
		ShopBuildItemDict = new Dictionary<int,ShopItem>();
		// Each prefab's name is its id. A non-numeric name makes int.Parse throw, and two prefabs
		// with the same name make Dictionary.Add throw.
		foreach(GameObject item_go in mUIReference.ShopItemList)
		{
			ShopItem si = new ShopItem();
			si.item = item_go.transform;
			List<Transform> trans_list = si.item.GetChildrenTransform(false);

			int id = int.Parse(item_go.name);
			si.Gray = item_go.GetComponent<UIGrayscale2>();
			si.SiLogic = item_go.GetComponent<ShopItemLogic>();
			si.Own = trans_list.FindChildTransform("Own").GetComponent<UILabel>();
			si.Cost = trans_list.FindChildTransform("Cost").GetComponent<UILabel>();
			si.SourceType = trans_list.FindChildTransform("CostSprite").GetComponent<UISprite>();
			si.Time = trans_list.FindChildTransform("Time").GetComponent<UILabel>();
			si.Name = trans_list.FindChildTransform("Name").GetComponent<UILabel>();
			si.InfoText = trans_list.FindChildTransform("InfoText").GetComponent<UILabel>();
			
			ShopBuildItemDict.Add(id,si);
		}

		// Holds one half-filled page per shop type, indexed by ShopType. A slot is null when no
		// page of that type is waiting for its second item.
		Transform[] mTemp_tra_list = new Transform[7];
		// Starts at index 1, so entry 0 of BuildingSortList never reaches the shop.
		for(int i=1;i<BuildingConfig.BuildingSortList.Count;i++)
		{
			int id = BuildingConfig.BuildingSortList[i].x;
			BuildingConfig.BuildingInfo binfo = BuildingConfig.GetBuildingInfo(id);
			// Buildings with ShopType 0 are not sold in the shop and get no page or price.
			if(binfo.ShopType == 0)continue;
			// Pairing: the first building of a type opens a page and takes the top slot. The next
			// building of that type takes the bottom slot, and the page is then committed, its
			// descendants are recorded for show/hide, it is deactivated and the slot is cleared.
			// For three buildings of type 2, the first two share page "0" and the third waits
			// alone on page "1" until the flush loop below.
			if(mTemp_tra_list[(int)binfo.ShopType] == null)
			{
				// The page is named by how many pages that type already has, so each type's pages
				// are named "0", "1", "2" and so on in sort order.
				mTemp_tra_list[(int)binfo.ShopType] = new GameObject(ShopItemList[(int)binfo.ShopType].Count.ToString()).transform;
				UIPanel mt = mTemp_tra_list[(int)binfo.ShopType].gameObject.AddComponent<UIPanel>();
                mt.debugInfo = UIPanel.DebugInfo.None;
                mt.clipping = UIDrawCall.Clipping.None;
				mTemp_tra_list[(int)binfo.ShopType].gameObject.layer = 8;
				mTemp_tra_list[(int)binfo.ShopType].parent = mUIReference.ShopItemListContainer;
				mTemp_tra_list[(int)binfo.ShopType].localPosition = Vector3.zero;
				
				// Indexing ShopBuildItemDict throws KeyNotFoundException if a configured shop
				// building has no matching prefab.
				ShopBuildItemDict[id].item.parent = mTemp_tra_list[(int)binfo.ShopType];
				ShopBuildItemDict[id].item.localPosition = new Vector3(0f,150f,0f);
			}
			else
			{
				ShopBuildItemDict[id].item.parent = mTemp_tra_list[(int)binfo.ShopType];
				ShopBuildItemDict[id].item.localPosition = new Vector3(0f,-150f,0f);
				
				ShopItemList[(int)binfo.ShopType].Add(mTemp_tra_list[(int)binfo.ShopType]);
				InShopElementList[(int)binfo.ShopType].AddRange(mTemp_tra_list[(int)binfo.ShopType].GetChildrenTransform(true));
				mTemp_tra_list[(int)binfo.ShopType].active = false;
				
				mTemp_tra_list[(int)binfo.ShopType] = null;;
			}

			// The first positive price wins, in the order gold, crystal, cash. If all three are
			// zero, the Cost label and icon keep their prefab values. ShopBuildItemInfoReflash
			// checks affordability in the same order.
			if(binfo.Gold > 0)
			{
				ShopBuildItemDict[id].Cost.text = binfo.Gold.ToString();
				ShopBuildItemDict[id].SourceType.spriteName = "main_gold";
			}
			else if(binfo.Crystal > 0)
			{
				ShopBuildItemDict[id].Cost.text = binfo.Crystal.ToString();
				ShopBuildItemDict[id].SourceType.spriteName = "main_crystal";
			}
			else if(binfo.Cash > 0)
			{
				ShopBuildItemDict[id].Cost.text = binfo.Cash.ToString();
				ShopBuildItemDict[id].SourceType.spriteName = "main_diamond";
			}
			ShopBuildItemDict[id].InfoText.text = LanguageConfig.GetText(binfo.TextID);
			ShopBuildItemDict[id].Name.text = LanguageConfig.GetText(binfo.Name);
			ShopBuildItemDict[id].SourceType.MakePixelPerfect();
			// The build time is stored in seconds and formatted by HelperTool.
			ShopBuildItemDict[id].Time.text = HelperTool.IntSecondsToDHString(binfo.Time);
		}
		
		// Flushes pages that received only one item, so a type with an odd number of buildings
		// still gets its last page.
		for(int i=0;i<7;i++)
		{
			if(mTemp_tra_list[i] != null)
			{
				ShopItemList[i].Add(mTemp_tra_list[i]);
				InShopElementList[i].AddRange(mTemp_tra_list[i].GetChildrenTransform(true));
				mTemp_tra_list[i].active = false;
			}
		}


	}

	/// <summary>
	/// 刷新文字
	/// 
	/// 在更换语言时使用，用来刷新商店内描述文字
	/// </summary>
	void RefreshBuildInfoText()
	{
		// Unlike ShopBuildItemInit, this uses TryGetValue, so buildings without a prefab are
		// skipped instead of throwing. Prices and page layout are left as they are.
		ShopItem shopitem;

		for(int i=1;i<BuildingConfig.BuildingSortList.Count;i++)
		{
			int building_id = BuildingConfig.BuildingSortList[i].x;
			BuildingConfig.BuildingInfo binfo = BuildingConfig.GetBuildingInfo(building_id);
			
			if(ShopBuildItemDict.TryGetValue(building_id,out shopitem))
			{
				shopitem.InfoText.text = LanguageConfig.GetText(binfo.TextID);
				shopitem.Name.text = LanguageConfig.GetText(binfo.Name);
				shopitem.SourceType.MakePixelPerfect();
				shopitem.Time.text = HelperTool.IntSecondsToDHString(binfo.Time);
			}
		}
	}

	/// <summary>
	/// 初始化护盾商店
	/// 
	/// 添加具体操作数据
	/// </summary>
	void ShopProtectItemInit()
	{
		// Uses the same two-per-page pairing as the building shop. Because every shield goes to
		// list 5, a single pending page is enough. Pages follow the enumeration order of
		// WarProtectInfoDict and are named after their first shield's id.
		ShopProtectItemDict = new Dictionary<int, ProtectItem>();
		
		foreach(GameObject item_go in mUIReference.ProtectShopItemList)
		{
			ProtectItem pi = new ProtectItem();
			pi.item = item_go.transform;
			List<Transform> trans_list = pi.item.GetChildrenTransform(false);
		
			int id = int.Parse(item_go.name);
			pi.Gray = item_go.GetComponent<UIGrayscale2>();
			pi.SiLogic = item_go.GetComponent<ShopItemLogic>();
			pi.Name = trans_list.FindChildTransform("Name").GetComponent<UILabel>();
			pi.Cost = trans_list.FindChildTransform("Cost").GetComponent<UILabel>();
			pi.CD = trans_list.FindChildTransform("CD").GetComponent<UILabel>();
			pi.InfoText = trans_list.FindChildTransform("InfoText").GetComponent<UILabel>();

			ShopProtectItemDict.Add(id,pi);
		}

		
		Transform mTemp_tra = null;
		foreach(var pair in WarProtectConfig.WarProtectInfoDict)
		{
			WarProtectConfig.WarProtectInfo wpinfo = pair.Value;
			int id = wpinfo.ID;
			if(mTemp_tra == null)
			{
				mTemp_tra = new GameObject(id.ToString()).transform;
				UIPanel mt = mTemp_tra.gameObject.AddComponent<UIPanel>();
                mt.debugInfo = UIPanel.DebugInfo.None;
                mt.clipping = UIDrawCall.Clipping.None;
				mTemp_tra.gameObject.layer = 8;
				mTemp_tra.parent = mUIReference.ShopItemListContainer;
				mTemp_tra.localPosition = Vector3.zero;
				
				ShopProtectItemDict[id].item.parent = mTemp_tra;
				ShopProtectItemDict[id].item.localPosition = new Vector3(0f,150f,0f);
			}
			else
			{
				ShopProtectItemDict[id].item.parent = mTemp_tra;
				ShopProtectItemDict[id].item.localPosition = new Vector3(0f,-150f,0f);
				
				ShopItemList[5].Add(mTemp_tra);
				InShopElementList[5].AddRange(mTemp_tra.GetChildrenTransform(true));
				mTemp_tra.active = false;

				mTemp_tra = null;
			}
			
			ShopProtectItemDict[id].Cost.text = wpinfo.Price.ToString();
			// The undiscounted price is kept in CostNum because ShopShieldItemInfoReflash
			// overwrites the Cost text with a VIP-adjusted value each time the shop opens.
			ShopProtectItemDict[id].CostNum = wpinfo.Price;
			// The config Name field holds a numeric text id; a non-numeric value makes int.Parse
			// throw.
			ShopProtectItemDict[id].Name.text = LanguageConfig.GetText(int.Parse(wpinfo.Name));
		}

		// Flushes the last page when the number of shields is odd.
		if(mTemp_tra != null)
		{
			ShopItemList[5].Add(mTemp_tra);
			InShopElementList[5].AddRange(mTemp_tra.GetChildrenTransform(true));
			mTemp_tra.active = false;
		}
	}

	/// <summary>
	/// 初始化钻石商店
	/// </summary>
	void ShopSourceItemInit()
	{
        ShopcashItemDict = new Dictionary<int, CashItem>();
		// Cash items are added first and resource items after them into one list, so they share
		// the pages of list 1 and the cash items fill the leading pages.
		List<Transform> cashShopItem = new List<Transform>();
        foreach (GameObject item_go in mUIReference.CashShopItemList)
		{
            CashItem ci = new CashItem();
            ci.item = item_go.transform;
			List<Transform> trans_list = ci.item.GetChildrenTransform(false);
			
			int id = int.Parse(item_go.name);
            ci.Gray = item_go.GetComponent<UIGrayscale2>();
            ci.CashNum = trans_list.FindChildTransform("Num").GetComponent<UILabel>();
            ci.Cost = trans_list.FindChildTransform("Cost").GetComponent<UILabel>();
			
            ShopcashItemDict.Add(id, ci);
            cashShopItem.Add(ci.item);
		}

		ShopResourceItemDict = new Dictionary<int, ResourceItem>();
		foreach(GameObject item_go in mUIReference.ResourceItemList)
		{
			ResourceItem ri = new ResourceItem();
			ri.item = item_go.transform;
			List<Transform> trans_list = ri.item.GetChildrenTransform(false);
			
			int id = int.Parse(item_go.name);
			ri.Gray = item_go.GetComponent<UIGrayscale2>();
			ri.Name = trans_list.FindChildTransform("Name").GetComponent<UILabel>();
			ri.Cost = trans_list.FindChildTransform("Cost").GetComponent<UILabel>();
			
			ShopResourceItemDict.Add(id,ri);
            cashShopItem.Add(ri.item);
		}



		Transform mTemp_tra = null;

        for (int i = 0; i < cashShopItem.Count; i++)
		{
            Transform t = cashShopItem[i];
			if(mTemp_tra == null)
			{
				// Pages are named by the index of their first item, so they are named "0", "2",
				// "4" and so on.
				mTemp_tra = new GameObject(i.ToString()).transform;
				UIPanel mt = mTemp_tra.gameObject.AddComponent<UIPanel>();
                mt.debugInfo = UIPanel.DebugInfo.None;
                mt.clipping = UIDrawCall.Clipping.None;
				mTemp_tra.gameObject.layer = 8;
				mTemp_tra.parent = mUIReference.ShopItemListContainer;
				mTemp_tra.localPosition = Vector3.zero;
				
				t.parent = mTemp_tra;
				t.localPosition = new Vector3(0f,150f,0f);
			}
			else
			{
				t.parent = mTemp_tra;
				t.localPosition = new Vector3(0f,-150f,0f);
				
				ShopItemList[1].Add(mTemp_tra);
				InShopElementList[1].AddRange(mTemp_tra.GetChildrenTransform(true));
				mTemp_tra.active = false;

				mTemp_tra = null;
			}
		}

		// Flushes a trailing single-item page, as in the other inits.
		if(mTemp_tra != null)
		{
			ShopItemList[1].Add(mTemp_tra);
			InShopElementList[1].AddRange(mTemp_tra.GetChildrenTransform(true));
			mTemp_tra.active = false;
		}

        // Runs after all cash labels are bound, because it writes their Cost text.
        SetShopCashInfo();
	}

    public void SetShopCashInfo()
    {
        // EDITOR and ANDROID keep the prefab cost text. The two iOS branches rewrite the labels
        // for ids 1001 to 1005; any other id reaches the default case, whose continue moves on to
        // the next dictionary entry.
        switch (GameDefine.VERSION)
        {
            case VERSION_TYPE.EDITOR:
            case VERSION_TYPE.ANDROID:
                break;
            case VERSION_TYPE.IOS_91:
                foreach (var pair in ShopcashItemDict)
                {
                    CashItem ci = pair.Value;
                    string strCost = string.Empty;
                    int id = pair.Key;
                    switch (id)
                    {
                        case 1001:
                            // Fixed prices for the IOS_91 build; each one is turned into a string
                            // and given the suffix below.
                            strCost = 30.ToString();
                            break;
                        case 1002:
                            strCost = 68.ToString();
                            break;
                        case 1003:
                            strCost = 128.ToString();
                            break;
                        case 1004:
                            strCost = 328.ToString();
                            break;
                        case 1005:
                            strCost = 648.ToString();
                            break;
                        default:
                            continue;
                    }

                    ci.Cost.text = strCost + "个91豆";
                }

                break;
            case VERSION_TYPE.IOS:

                // The flag skips exactly one refresh: a call made while it is set only clears it
                // and returns, and the next call updates the labels.
                if (setShopCashFlag)
                {
                    setShopCashFlag = false;
                    return;
                }

                foreach (var pair in ShopcashItemDict)
                {
                    CashItem ci = pair.Value;
                    // The label is the currency text from GameData followed by the matching price
                    // string, so each price is shown with the currency text in front of it.
                    string strCost = GameData.instance.LocalCurrency;
                    int id = pair.Key;


                    switch (id)
                    {
                        case 1001:
                            strCost += GameData.instance.IOS_Cost_500;
                            break;
                        case 1002:
                            strCost += GameData.instance.IOS_Cost_1200;
                            break;
                        case 1003:
                            strCost += GameData.instance.IOS_Cost_2500;
                            break;
                        case 1004:
                            strCost += GameData.instance.IOS_Cost_6500;
                            break;
                        case 1005:
                            strCost += GameData.instance.IOS_Cost_14000;
                            break;
                        default:
                            continue;
                    }

                    ci.Cost.text = strCost;
                }

                break;
        }
    }

	/// <summary>
	/// Shows the consume panel and the shop category panel; the main UI panel is left as it is.
	/// </summary>
	void OpenShop()
	{
		OpenCloseConsumePanel(true);
		OpenCloseShopPanel(true);
	}
	/// <summary>
	/// Closing also brings the main UI panel back, which OpenShop does not hide.
	/// </summary>
	void CloseShop()
	{
		OpenCloseConsumePanel(false);
		OpenCloseShopPanel(false);
		
		ShowHideMainUIPanel(true);
	}
	/// <summary>
	/// 打开关闭商店
	/// </summary>
	/// <param name="isOpen">打开 / 关闭</param>
	void OpenCloseShopPanel(bool isOpen)
	{
		// Same on/off scheme as the scroll UI, with x = 0 for open and x = 2500 for closed, plus a
		// z of -10.
		mUIReference.ShopUIPanel.transform.localPosition = new Vector3(isOpen?0:2500,0f,-10f);
	}

	void ChangeInShopState(INSHOP_STATE state)
	{
		inshop_state = state;
	}
	/// <summary>
	/// 打开商店
	/// </summary>
	/// <param name="state">商店状态</param>
	void OpenInShop(INSHOP_STATE state)
	{
		// The order matters here. The category panel is hidden and the UI and scroll states are
		// switched before the pages are shown, the scroll camera is reset to the origin so the
		// list starts at its first page, and prices are refreshed last. The state's integer value
		// is used both as the ShopItemList index and as the ShopType being matched.
		OpenCloseShopPanel(false);
		ChangeUIState(UI_State.InShop_State);
		ChangeScorllStage(ScorllState.eSS_Shop);
		ChangeInShopState(state);
		
		mUIReference.ScrollUICamera.localPosition = Vector3.zero;
		ShowHideInShopItem((int)state,true);
		OpenCloseInShopPanel(true);

		ShopItemInfoReflash((int)state);
	}
	void CloseInShop()
	{
		// The pages of the current inshop_state are hidden before ExitUIState runs. inshop_state
		// is not cleared here, unlike in ReturnInShop.
		OpenCloseInShopPanel(false);
		OpenCloseConsumePanel(false);
		ShowHideMainUIPanel(true);

		ShowHideInShopItem((int)inshop_state,false);
		ExitUIState();
	}

	/// <summary>
	/// 从商店场景内 返回主界面
	/// </summary>
	void ReturnInShop()
	{
		// Steps back from the item list to the category panel: the current pages are hidden, the
		// state is set to Empty_State and Shop_State is restored.
		ShowHideInShopItem((int)inshop_state,false);
		OpenCloseInShopPanel(false);
		
		
		ChangeInShopState(INSHOP_STATE.Empty_State);

		OpenCloseShopPanel(true);
		ChangeUIState(UI_State.Shop_State);
	}

	/// <summary>
	/// 打开商店内建筑选择面板
	/// </summary>
	/// <param name="isOpen">打开 / 关闭</param>
	void OpenCloseInShopPanel(bool isOpen)
	{
		// The scroll UI and its camera follow the item panel.
		mUIReference.InShopUIPanel.transform.localPosition = new Vector3(isOpen?0:2500,0f,-10f);
		OpenCloseScrollUI(isOpen);
	}

	void ShowHideInShopItem(int shoptype,bool isshow)
	{
		List<Transform>  list_Tran = ShopItemList[shoptype];
		// Shown pages move under ShopListPanel starting at inshop_startposi. Hidden pages go back
		// under ShopItemListContainer starting at the origin.
		Transform trans = isshow?mUIReference.ShopListPanel:mUIReference.ShopItemListContainer;  
		Vector3     startposi = isshow?inshop_startposi:Vector3.zero;

		foreach(var t in list_Tran)
		{
			t.parent = trans;
			t.localPosition = startposi;
			// Pages sit 345 apart along x. With three pages shown from x0, they land at x0, x0 +
			// 345 and x0 + 690. Hidden pages are spaced the same way from 0.
			startposi.x += 345f;
		}

		List<Transform>  element_list = InShopElementList[shoptype];
		foreach(var t in element_list)
		{
			// The recorded descendants of every page of this type are switched on or off together.
			t.gameObject.active = isshow;
		}

		// Opening any building shop re-initialises the logic of every building item, not only
		// those of this type. The shield shop re-initialises shield items, and the cash shop
		// re-initialises nothing.
		switch((INSHOP_STATE)shoptype)
		{
		case INSHOP_STATE.SourceShop_State:
        case INSHOP_STATE.Defense_State:
        case INSHOP_STATE.MilitaryShop_State:
        case INSHOP_STATE.DecorateShop_State:
			foreach(var pair in ShopBuildItemDict)
			{
				pair.Value.SiLogic.ShopItemLogicInit();
			}
			break;
		case INSHOP_STATE.ShieldShop_State:
			foreach(var pair in ShopProtectItemDict)
			{
				pair.Value.SiLogic.ShopItemLogicInit();
			}
			break;
		}
		
	}

	void ShopBuildingItemClick(int id)
	{
		// Both checks must return true: a new building is placed and the shop closes. If either
		// check fails, the shop stays open and nothing is built.
		if(mSceneMain.CheckOwnBuildNumFull(id)
			&& BuildingManager.instance.ConstructBuildCapcityEnough(id))
		{
			BuildingManager.instance.NewBuilding(id);
			CloseInShop();
		}
	}

	/// <summary>
	/// Passing true shows the cash items normally and passing false greys them. Resource items are
	/// never affected.
	/// </summary>
	public void NotGrayCashShopItem(bool notGray)
	{
        foreach (var pair in ShopcashItemDict)
		{
			if(!notGray)
			{
                pair.Value.Gray.ShowGrayScale();
			}
			else
			{
                pair.Value.Gray.ShowNormal();
			}
		}
	}

	/// <summary>
	/// Building shop types refresh costs and ownership, the cash shop refreshes resource fill
	/// prices and the shield shop applies the VIP discount. Other states refresh nothing.
	/// </summary>
	void ShopItemInfoReflash(int shoptype)
	{
		INSHOP_STATE shop = (INSHOP_STATE)shoptype;
		switch(shop)
		{
		case INSHOP_STATE.SourceShop_State:
		case INSHOP_STATE.Defense_State:
		case INSHOP_STATE.MilitaryShop_State:
        case INSHOP_STATE.DecorateShop_State:
			ShopBuildItemInfoReflash(shoptype);break;
        case INSHOP_STATE.CashShop_State:
            ShopResourceItemInfoReflash(); break;
		case INSHOP_STATE.ShieldShop_State:
			ShopShieldItemInfoReflash();break;
		}
	}
	void ShopBuildItemInfoReflash(int shoptype)
	{
		// Ownership limits depend on the level of the house building, which is read once for the
		// whole pass.
		byte level = mGameData.GetHouseBuildInfo().Level;
		ShopItem shopitem;
		BuildingLimitConfig.LimitLevelInfo llinfo;
		BuildingConfig.BuildingInfo binfo;
		bool isShow;
		foreach(var pair in ShopBuildItemDict)
		{
			shopitem = pair.Value;
			int id = pair.Key;
			
			binfo = BuildingConfig.GetBuildingInfo(id);
			
			if(binfo.ShopType != shoptype)continue;
			
			llinfo = BuildingLimitConfig.GetLimitLevelInfo(id,level);
			// Shown as owned/limit, for example "2/3" when the player owns 2 of a building whose
			// limit at this house level is 3.
			shopitem.Own.text = mGameData.PlayerOwnBuildNum[id] + "/" + llinfo.Count;
			
			isShow = false;
			// Currency is checked in the same gold, crystal, cash order as ShopBuildItemInit. A
			// building priced at 500 gold makes the cost text red while the player has 300 gold.
			if(binfo.Gold > 0 )
			{
				if(mGameData.Gold < binfo.Gold)
					isShow = true;
			}
			else if(binfo.Crystal > 0)
			{
				if(mGameData.Crystal < binfo.Crystal)
					isShow = true;
			}
			else if(binfo.Cash > 0)
			{
				if(mGameData.Cash < binfo.Cash)
					isShow = true;
			}
			
			if(isShow)
			{
				shopitem.Cost.color = new Color(1f,0f,0f);
			}
			else
			{
				shopitem.Cost.color = new Color(1f,1f,1f);
			}
			
			// An item turns grey once the owned count reaches the limit and returns to normal
			// below it.
			if(mGameData.PlayerOwnBuildNum[id] >= llinfo.Count )
			{
				shopitem.Gray.ShowGrayScale();
			}
			else
			{
				shopitem.Gray.ShowNormal();
			}
		}
	}

	void ShopShieldItemInfoReflash()
	{
		int vipOffSet = 10;

		foreach(var pair in ShopProtectItemDict)
		{
			int cost = pair.Value.CostNum;
			// Integer arithmetic discounts the price by 10% for each VIP level, so a price of 100
			// at Vip 2 becomes 100 * 8 / 10 = 80. The result truncates: 25 at Vip 3 gives 175 / 10
			// = 17. At Vip 10 the price is 0.
			cost = cost * (vipOffSet - mGameData.Vip) / vipOffSet;
			pair.Value.Cost.text = cost.ToString();
		}
	}

	void ShopResourceItemInfoReflash()
	{
		// Cash items are always un-greyed first whenever the cash shop opens.
		NotGrayCashShopItem(true);

        // Ids 2001 to 2006 are looked up directly, so a missing resource prefab throws
        // KeyNotFoundException. Each fill amount from SceneMain is converted to a cash price
        // through SceneMain.EC_GOLD_NEED_CASH.
        ResourceItem ri = ShopResourceItemDict[2001];
		int fillneed = mSceneMain.GetFillGold10();
        ri.Cost.text = SceneMain.EC_GOLD_NEED_CASH(fillneed).ToString();
        ri = ShopResourceItemDict[2002];
		fillneed = mSceneMain.GetFillGold50();
        ri.Cost.text = SceneMain.EC_GOLD_NEED_CASH(fillneed).ToString();
        ri = ShopResourceItemDict[2003];
		fillneed = mSceneMain.GetFillGold100();
        ri.Cost.text = SceneMain.EC_GOLD_NEED_CASH(fillneed).ToString();
        ri = ShopResourceItemDict[2004];
		fillneed = mSceneMain.GetFillCrystal10();
        ri.Cost.text = SceneMain.EC_GOLD_NEED_CASH(fillneed).ToString();
        ri = ShopResourceItemDict[2005];
		fillneed = mSceneMain.GetFillCrystal50();
        ri.Cost.text = SceneMain.EC_GOLD_NEED_CASH(fillneed).ToString();
        ri = ShopResourceItemDict[2006];
		fillneed = mSceneMain.GetFillCrystal100();
        ri.Cost.text = SceneMain.EC_GOLD_NEED_CASH(fillneed).ToString();
	}

	/// <summary>
	/// Refreshes the resource prices and always returns true.
	/// </summary>
	bool CashShopReflash()
	{
		ShopResourceItemInfoReflash ();
		return true;
	}
	/// <summary>
	/// Skips the category panel and goes straight to the shield list. The UI state is set to
	/// Shop_State here and then to InShop_State inside OpenInShop.
	/// </summary>
	void OpenProtectShopImmediately()
	{
		OpenCloseConsumePanel(true);
		ShowHideMainUIPanel(false);
		ChangeScorllStage(ScorllState.eSS_Shop);
		ChangeUIState(UI_State.Shop_State);
		
		OpenInShop(INSHOP_STATE.ShieldShop_State);
	}

	/// <summary>
	/// Same as OpenProtectShopImmediately but opens the cash list, and it sets InShop_State
	/// directly before OpenInShop sets it again.
	/// </summary>
	void OpenCashShopImmediately()
	{
		OpenCloseConsumePanel(true);
		ShowHideMainUIPanel(false);
		ChangeScorllStage(ScorllState.eSS_Shop);
		ChangeUIState(UI_State.InShop_State);

		OpenInShop( INSHOP_STATE.CashShop_State);

	}

	void ShopBuyDiamondFunc(int id)
	{
		SceneMain.instance.ApplyBuyDiamond(id);
	}
	#region Currhee
	/// <summary>
	/// dest keeps its own soilder_id and takes every UI reference from src, because dest is passed
	/// by ref and the assignments land in the caller's variable. The reduce button script and the
	/// icon are then bound to dest's soldier, and all of its elements are activated.
	/// </summary>
	void ProcCurrheeItem(ref CurraheeItem dest,CurraheeItem src)
	{
		
		dest.item = src.item;
		dest.item_element = src.item_element;
		dest.time_label = src.time_label;
		dest.time_slider = src.time_slider;
		dest.count_label = src.count_label;
		dest.reduceBtn = src.reduceBtn;
		dest.IconSpr = src.IconSpr;
		
		CurraheeReduceSoilderBtnScript cr_script = dest.reduceBtn.GetComponent<CurraheeReduceSoilderBtnScript>();
		cr_script.SetID(dest.soilder_id);
		dest.IconSpr.spriteName = GetSoilderIconName(dest.soilder_id);
		dest.IconSpr.MakePixelPerfect();
		foreach(var t in dest.item_element)
		{
			t.gameObject.active = true;
		}
	}
	
	
	#endregion
	#endregion
}
