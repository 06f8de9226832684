/*
 * Acts as the hub of the running game: it holds the current scene state, performs every change to
 * the player's gold, crystal, marrow, cash, experience and builder queues, and forwards battle
 * events to the war, pass or defense manager that matches that state. A resource change always
 * takes the same path: update GameData, tell the buildings the old and new totals (only in the
 * normal scene), then refresh the main UI and the storage buildings. Static helpers turn gold,
 * crystal or time into a cash price and create or cancel local push notifications by id. Diamond
 * purchases branch by build version, and on the iOS builds a pending flag allows only one store
 * request at a time; iOS receipts stay in PlayerPrefs until the server confirms them. Start must
 * run before the resource methods, because it binds the singleton and caches GameData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Datas;

/// <summary>
/// 游戏剧情主流程逻辑控制器（MonoBehaviour）
/// </summary>
public class SceneMain : MonoBehaviour
{
    /// <summary>
    /// Cached singleton, assigned in Start or by the name lookup in instance when something asks
    /// for it earlier.
    /// </summary>
    private static SceneMain sInstance = null;
    #region 数据定义

    /// <summary>
    /// Main_Scene and NormalMap_State share Normal_State's underlying value, so any comparison
    /// against one of the three matches all of them, and a switch cannot list them as separate
    /// cases. Room, Desgin, Construct, Save and Transition have no branch anywhere in this class.
    /// </summary>
    public enum SCENE_STATE
    {
        Normal_State,
        War_State,
        Replay_State,
        Visit_State,
        Pass_State,
        Defense_State,
        Room_State,
        Desgin_State,
        Construct_State,
        Save_State,
        Transition_State,
        Main_Scene = Normal_State,          // the home scene, as the villagers and stealth buildings name it
        NormalMap_State = Normal_State,
    }
    /// <summary>
    /// Every dispatcher in this class switches on this value; inside the class only
    /// ChangeSceneState assigns it.
    /// </summary>
    public SCENE_STATE SceneState;

    /// <summary>
    /// 玩家数据
    /// </summary>
    GameData mGameData;

    /// <summary>
    /// True while no store request is pending. It is cleared when an iOS or IOS_91 purchase starts
    /// and set again by the web reply, the transaction callbacks or ResumeForRelogin; each change
    /// is passed to the shop UI through NotGrayCashShopItem.
    /// </summary>
    bool ApplyBuyDiamondFlag = true;

    /// <summary>
    /// Describes the purchase in progress. The per-platform apply methods set these fields, and the
    /// payment call and the callbacks read them later, so a second purchase started before the
    /// first ends replaces them.
    /// </summary>
    string BuyDiamondGoodID;
    int BuyDiamondPrice;
    int BuyDiamondCount;

    /// <summary>
    /// Counter appended to product ids so that each stored receipt key is distinct; IOSRecordInit
    /// loads it and IOSAddBillRecord increments it per receipt.
    /// </summary>
    int AppStoreCode;
    /// <summary>
    /// Keys of receipts the server has not yet confirmed, in the form productid:code, and the
    /// receipt text stored under each key. IOSRecordInit is the only place that creates these
    /// collections, so the other iOS bill methods depend on it having run.
    /// </summary>
    List<string> AppStoreKeyList;
    Dictionary<string, string> AppStoreDict;

    /// <summary>
    /// Receipts resent at startup; when the server confirms one of these, the purchase-success
    /// popup is not shown.
    /// </summary>
    List<string> LeakBillList;

    /// <summary>
    /// Lets LaunchAppScore act only once during the life of this component.
    /// </summary>
    bool mLaunchAppScoreFlag = true;

    /// <summary>
    /// Public flag; within this class it is only ever cleared, in ResumeForRelogin.
    /// </summary>
    public bool PT_FightRequestFlag = false;

    #endregion


    #region 实例与事件

    /// <summary>
    /// Falls back to finding the GameObject named SceneLogic when accessed before Start; Unity's
    /// Find returns null when no such active object exists, and the access then fails with a null
    /// reference.
    /// </summary>
    public static SceneMain instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = GameObject.Find("SceneLogic").GetComponent<SceneMain>();
            }
            return sInstance;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Binding here lets later accesses skip the name lookup. mGameData must be cached before
        // any resource method runs, because those methods read it without a null check.
        sInstance = this;
        // 获取游戏数据
        mGameData = GameData.instance;

        // Applies the saved music choice now that GameData is available.
        PlayerSetingInit();
    }

    // Update is called once per frame
    void Update()
    {

        switch (SceneState)
        {
            case SCENE_STATE.Normal_State:

                break;

            case SCENE_STATE.War_State:

                break;

            case SCENE_STATE.Visit_State:

                break;

            case SCENE_STATE.Pass_State:

                break;

            case SCENE_STATE.Defense_State:

                break;

            case SCENE_STATE.Replay_State:

                break;
        }
    }

    #endregion

    #region 流程控制逻辑

    /// <summary>
    /// The per-state cases do no work, so a switch only records the new state and then calls Clear
    /// on the MagicManager singleton. That happens on every call, even when the state does not
    /// change. This method does not check the current state; the Start methods further down add
    /// that check.
    /// </summary>
    public void ChangeSceneState(SCENE_STATE state)
    {
        switch (state)
        {
            case SCENE_STATE.Normal_State:

                break;

            case SCENE_STATE.War_State:

                break;


            case SCENE_STATE.Pass_State:

                break;


            case SCENE_STATE.Defense_State:


                break;

            case SCENE_STATE.Replay_State:

                break;

            case SCENE_STATE.Visit_State:

                break;
        }

        SceneState = state;

        MonoSingleton<MagicManager>.Instance.Clear();
    }

    /// <summary>
    /// Derived data is recomputed before the UI is rebuilt, so the UI reads values that have
    /// already been processed.
    /// </summary>
    public void DataProcessReflash()
    {
        // 数据处理
        GameData.instance.DataProcessing();

        // 更新界面显示
        UIMain.instance.PlayerGameInfoInit();
    }
    #endregion

    #region 玩家金币相关操作

    /// <summary>
    /// 玩家金币消耗
    /// </summary>
    /// <param name="goldnum">消耗金币数量</param>
    public bool ConsumePlayerGold(int goldnum)
    {
        // All or nothing: when gold is short, nothing changes and false is returned, so a caller
        // can test and spend in one call. A cost of 0 always succeeds and still refreshes the UI
        // and the buildings.
        if (mGameData.Gold >= goldnum)
        {
            int oldgold = mGameData.Gold;

            mGameData.Gold -= goldnum;

            // The buildings receive the old and new totals before the UI refresh; GoldDataChange
            // acts only in the normal scene.
            GoldDataChange(oldgold, mGameData.Gold);

            // 对界面信息作更新
            UIMain.instance.SetMainGoldNum();

            // 刷新资源建筑
            BuildingManager.instance.PlayerGoldSourceStorageChange();

            return true;
        }

        return false;
    }

    /// <summary>
    /// 玩家获取金币,返回溢出的部分
    /// </summary>
    public int AddPlayerGold(int goldnum)
    {
        // Adds first and clamps afterwards, returning the part that did not fit. Example: Gold
        // 900, Max_Gold 1000 and goldnum 250 give 1150, so Gold becomes 1000 and 150 is returned.
        int overGold = 0;
        int oldgold = mGameData.Gold;

        mGameData.Gold += goldnum;

        if (mGameData.Gold > mGameData.Max_Gold)
        {
            overGold = mGameData.Gold - mGameData.Max_Gold;
            mGameData.Gold = mGameData.Max_Gold;
        }

        GoldDataChange(oldgold, mGameData.Gold);

        // 对界面信息作更新
        UIMain.instance.SetMainGoldNum();

        // 刷新资源建筑
        BuildingManager.instance.PlayerGoldSourceStorageChange();

        return overGold;
    }

    /// <summary>
    /// Shortfall against a cost, never negative: a need of 500 with 320 held returns 180, and a
    /// cost already covered returns 0.
    /// </summary>
    public int GetPlayerGoldBalance(int needgold)
    {
        if (mGameData.Gold < needgold)
            return needgold - mGameData.Gold;

        return 0;
    }

    #endregion

    #region 玩家水晶相关操作

    /// <summary>
    /// 玩家水晶消耗
    /// </summary>
    /// <param name="crystalnum">消耗水晶数量</param>
    public bool ConsumePlayerCrystal(int crystalnum)
    {
        // Same all-or-nothing rule as ConsumePlayerGold, applied to crystal and its own display
        // and storage refresh.
        if (mGameData.Crystal >= crystalnum)
        {
            int oldcrystal = mGameData.Crystal;

            mGameData.Crystal -= crystalnum;

			CrystalDataChange(oldcrystal, mGameData.Crystal);
			
            // 对界面信息作更新
            UIMain.instance.SetMainCrystalNum();

            // 刷新资源建筑
            BuildingManager.instance.PlayerCrystalSourceStorageChange();

            return true;
        }

        return false;
    }

    /// <summary>
    /// 玩家获取水晶,返回溢出的部分
    /// </summary>
    public int AddPlayerCrystal(int crystalnum)
    {
        // Example: Crystal 2800, Max_Crystal 3000 and crystalnum 500 give 3300, so Crystal is set
        // to 3000 and 300 is returned as overflow.
        int overCrystal = 0;

        int oldcrystal = mGameData.Crystal;

        mGameData.Crystal += crystalnum;

        if (mGameData.Crystal > mGameData.Max_Crystal)
        {
            overCrystal = mGameData.Crystal - mGameData.Max_Crystal;
            mGameData.Crystal = mGameData.Max_Crystal;
        }

        CrystalDataChange(oldcrystal, mGameData.Crystal);
		
        // 对界面信息作更新
        UIMain.instance.SetMainCrystalNum();

        // 刷新资源建筑
        BuildingManager.instance.PlayerCrystalSourceStorageChange();

        return overCrystal;
    }

    /// <summary>
    /// Need 1200 with 1000 held returns 200; enough crystal returns 0.
    /// </summary>
    public int GetPlayerCrystalBalance(int needcrystal)
    {
        if (mGameData.Crystal < needcrystal)
            return needcrystal - mGameData.Crystal;

        return 0;
    }

    #endregion

    #region 玩家骨髓相关操作

    /// <summary>
    /// 玩家骨髓消耗
    /// </summary>
    /// <param name="Marrownum">消耗骨髓数量</param>
    public bool ConsumePlayerMarrow(int Marrownum)
    {
        // Marrow follows the same check, subtract, notify and refresh order as gold and crystal.
        if (mGameData.Marrow >= Marrownum)
        {
            int oldMarrow = mGameData.Marrow;

            mGameData.Marrow -= Marrownum;

			MarrowDataChange(oldMarrow, mGameData.Marrow);
			
            // 对界面信息作更新
            UIMain.instance.SetMainMarrowNum();

            // 刷新资源建筑
            BuildingManager.instance.PlayerMarrowSourceStorageChange();

            return true;
        }

        return false;
    }

    /// <summary>
    /// 玩家获取骨髓,返回溢出的部分
    /// </summary>
    public int AddPlayerMarrow(int Marrownum)
    {
        // Clamped to Max_Marrow like the other resources: Marrow 50, Max_Marrow 100 and 70 added
        // leave 100 and return 20.
        int overMarrow = 0;

        int oldMarrow = mGameData.Marrow;

        mGameData.Marrow += Marrownum;

        if (mGameData.Marrow > mGameData.Max_Marrow)
        {
            overMarrow = mGameData.Marrow - mGameData.Max_Marrow;
            mGameData.Marrow = mGameData.Max_Marrow;
        }

        MarrowDataChange(oldMarrow, mGameData.Marrow);
		
        // 对界面信息作更新
        UIMain.instance.SetMainMarrowNum();

        // 刷新资源建筑
        BuildingManager.instance.PlayerMarrowSourceStorageChange();

        return overMarrow;
    }

    /// <summary>
    /// Returns how much marrow is still missing for a cost, or 0 when the player already holds
    /// enough.
    /// </summary>
    public int GetPlayerMarrowBalance(int needMarrow)
    {
        if (mGameData.Marrow < needMarrow)
            return needMarrow - mGameData.Marrow;

        return 0;
    }

    #endregion

    #region 玩家经验操作

    /// <summary>
    /// isUplevel reports whether at least one level was gained. The return value is the expnum
    /// after isUpLevel has run: the whole amount normally, only the part consumed when the level
    /// cap is reached, and 0 when the player was already at the cap.
    /// </summary>
    public int AddPlayerExp(int expnum, ref bool isUplevel)
    {
        isUplevel = false;

        int overExp = expnum;

        int uplevelnum = isUpLevel(ref overExp);
        if (uplevelnum > 0)
        {
            isUplevel = true;
        }

        // 对界面信息作更新
        UIMain.instance.SetMainPlayerExp();

        return overExp;
    }

    /// <summary>
    /// Walks level by level, paying each level's requirement out of the stored plus new experience
    /// until the remainder no longer fills a bar. Example with requirements of 100 at level 1, 200
    /// at level 2 and 300 at level 3: level 1, PlayerExp 80 and expNum 250 make 330, which leaves
    /// 230 and level 2; 230 leaves 30 and level 3; 30 falls short of 300, so PlayerExp becomes 30,
    /// the level rises by 2 and 2 is returned.
    /// </summary>
    int isUpLevel(ref int expNum)
    {
        // The player is already at the cap: no experience is taken, and expNum is zeroed so the
        // caller sees that nothing was applied.
        if (mGameData.PlayerLevel >= RoleLevelConfig.MaxLevel)
        {
            expNum = 0;
            return 0;
        }

        int oldLevel = mGameData.PlayerLevel;

        int needexp = 0;
        int addlevel = 0;
        int oldexp = mGameData.PlayerExp;
        int newexp = expNum;
        bool isMaxLevel = false;

        while (true)
        {
            needexp = RoleLevelConfig.Get_RoleLevelExpInfoByLevel(oldLevel + addlevel);

            // oldexp counts only on the first pass; it is zeroed once spent, so later levels draw
            // only on the carried remainder.
            if (oldexp + newexp >= needexp)
            {
                newexp = oldexp + newexp - needexp;
                oldexp = 0;

                // The bar of level MaxLevel has just been filled. addlevel is not raised here, so
                // the level stops at MaxLevel, and expNum is cut down to the part actually
                // consumed.
                if (oldLevel + addlevel + 1 > RoleLevelConfig.MaxLevel)
                {
                    Debug.Log("满级了" + newexp);

                    expNum = expNum - newexp;
                    isMaxLevel = true;
                    break;
                }

                addlevel++;
            }
            else
            {
                break;
            }
        }

        // After a level gain the stored experience is replaced by the carry; without one, the new
        // experience is added to what was already there.
        if (addlevel > 0)
        {
            mGameData.PlayerExp = newexp;
        }
        else
        {
            mGameData.PlayerExp += newexp;
        }

        // At the cap the bar is left full: PlayerExp is set to the requirement of the last level.
        if (isMaxLevel)
        {
            mGameData.PlayerExp = needexp;
        }

        // The level is raised only at the end; the requirement lookups above used the old level
        // plus the offset.
        mGameData.PlayerLevel += (byte)addlevel;

        return addlevel;
    }
    #endregion

    #region 玩家现金相关操作

    /// <summary>
    /// 玩家现金消耗
    /// </summary>
    /// <param name="cashnum">消耗现金数量</param>
    public bool ConsumePlayerCash(int cashnum)
    {
        // Cash has no cap and no link to buildings, so only the cash display is refreshed.
        if (mGameData.Cash >= cashnum)
        {
            mGameData.Cash -= cashnum;

            // 对界面信息作更新
            UIMain.instance.SetMainCashNum();

            return true;
        }

        return false;
    }

    /// <summary>
    /// 刷新现金信息
    /// </summary>
    public void ReflashPlayerCash()
    {
        // 对界面信息作更新
        UIMain.instance.SetMainCashNum();
    }

    /// <summary>
    /// Same shortfall rule as the other balances: a need of 300 with 120 held returns 180.
    /// </summary>
    public int GetPlayerCashBalance(int needcash)
    {
        if (mGameData.Cash < needcash)
            return needcash - mGameData.Cash;

        return 0;
    }
    /// <summary>
    /// 玩家获取现金
    /// </summary>
    public void AddPlayerCashWithReason(int cashnum, string reason)
    {
        // The reason is only written to the Unity log; the amount is added with no cap and no
        // check on its sign.
        Debug.Log(reason);

        mGameData.Cash += cashnum;

        // 对界面信息作更新
        UIMain.instance.SetMainCashNum();
    }

    /// <summary>
    /// 花现金买金币
    /// </summary>
    /// <returns></returns>
    public bool PayGoldUseCash(int goldnum, ref int usecash)
    {
        // usecash is written before the attempt, so the caller learns the price even when payment
        // fails. On success, gold is added without clamping to Max_Gold and without refreshing the
        // gold display or the storage buildings; the FillGold methods keep within the cap by
        // sizing the amount to the free room, and they do the refresh afterwards.
        usecash = EC_GOLD_NEED_CASH(goldnum);

        if (ConsumePlayerCash(usecash))
        {
            int oldgold = mGameData.Gold;
            mGameData.Gold += goldnum;
            GoldDataChange(oldgold, mGameData.Gold);

            // 美卡购买操作统计
            // 服务器端记录
            NetMall.instance.CashBuyGold(goldnum, string.Empty);

            // 客户端告知玩家
            List<int> intParamList = new List<int>() { usecash, goldnum};
            // The prompt receives the cash spent and then the gold bought, in that order.
            UIMain.instance.PopPromptMessage(150209,intParamList);

            return true;
        }

        return false;
    }

    /// <summary>
    /// 花现金买水晶
    /// </summary>
    /// <returns></returns>
    public bool PayCrystalUseCash(int crystalnum, ref int usecash)
    {
        // Crystal counterpart of PayGoldUseCash: the same price tiers, the same unclamped add and
        // no display refresh; the prompt receives the cash spent and then the crystal bought.
        usecash = EC_CRYSTAL_NEED_CASH(crystalnum);

        if (ConsumePlayerCash(usecash))
        {
            int oldcrystal = mGameData.Crystal;
            mGameData.Crystal += crystalnum;
			CrystalDataChange(oldcrystal, mGameData.Crystal);

            // 美卡购买操作统计
            // 服务器端记录
            NetMall.instance.CashBuyCrystal(crystalnum, string.Empty);

            // 客户端告知玩家
            List<int> intParamList = new List<int>() { usecash, crystalnum };
            UIMain.instance.PopPromptMessage(150208, intParamList);

            return true;
        }

        return false;
    }

    /// <summary>
    /// 自动花现金，如果没有足够的现金，那么弹出选框提示玩家去兑换。
    /// </summary>
    public bool ConsumePlayerCashAuto(int cashnum)
    {
        // On a shortfall no cash is taken and the shop prompt appears, so callers only need to
        // check the returned flag.
        if (!ConsumePlayerCash(cashnum))
        {
            UIMain.instance.ShowUCForGoToShop();
            return false;
        }

        return true;
    }

    public bool ConsumeCashAuto(int cashnum)
    {
        if (!ConsumePlayerCash(cashnum))
        {
            // Unlike ConsumePlayerCashAuto, a shortfall opens a message box built from localized
            // texts 400011 and 400012, passing GoToShopBuyCash as its handler.
            UIMain.instance.OpenBoxPanel(LanguageConfig.GetText(400011), LanguageConfig.GetText(400012), null, UIMain.instance.GoToShopBuyCash, UIMain.MessageBoxType.eMBT_None);
            return false;
        }
        return true;
    }

    /// <summary>
    /// 自动花现金买金币
    /// </summary>
    /// <returns></returns>
    public bool PayGoldUseCashAuto(int goldnum, ref int usecash)
    {
        // A cash shortfall is the only path on which PayGoldUseCash returns false, so the shop
        // prompt always follows a failed payment here.
        if (!PayGoldUseCash(goldnum, ref usecash))
        {
            UIMain.instance.ShowUCForGoToShop();
            return false;
        }

        return true;
    }

    /// <summary>
    /// 自动花现金买水晶
    /// </summary>
    /// <returns></returns>
    public bool PayCrystalUseCashAuto(int crystalnum, ref int usecash)
    {
        // Same pattern as PayGoldUseCashAuto, with crystal as the purchased resource.
        if (!PayCrystalUseCash(crystalnum, ref usecash))
        {
            UIMain.instance.ShowUCForGoToShop();
            return false;
        }

        return true;
    }

    #endregion

    #region 补充金币

    /// <summary>
    /// Buys a tenth of the gold capacity, or less when less room is left, then refreshes the gold
    /// display and storage buildings that PayGoldUseCash leaves untouched.
    /// </summary>
    public bool FillGold10()
    {
        int a = 0;
        bool b = this.PayGoldUseCashAuto(GetFillGold10(), ref a);
        if (b)
        {
            UIMain.instance.SetMainGoldNum();
            BuildingManager.instance.PlayerGoldSourceStorageChange();
        }
        return b;
    }

    public bool FillGold50()
    {
        int a = 0;
        bool b = this.PayGoldUseCashAuto(GetFillGold50(), ref a);
        if (b)
        {
            UIMain.instance.SetMainGoldNum();
            BuildingManager.instance.PlayerGoldSourceStorageChange();
        }
        return b;
    }

    public bool FillGold100()
    {
        int a = 0;
        bool b = this.PayGoldUseCashAuto(GetFillGold100(), ref a);
        if (b)
        {
           UIMain.instance.SetMainGoldNum();
            BuildingManager.instance.PlayerGoldSourceStorageChange();
        }
        return b;
    }

    /// <summary>
    /// Example: Max_Gold 5000 and Gold 4800 ask for 500, but only 200 fits, so 200 is returned.
    /// Integer division rounds down, so a Max_Gold of 9 gives 0.
    /// </summary>
    public int GetFillGold10()
    {
        int gold = mGameData.Max_Gold / 10;
        int span = mGameData.Max_Gold - mGameData.Gold;
        if (gold <= span)
        {
            return gold;
        }
        return span;
    }

    /// <summary>
    /// Despite the 50 in the name, the chunk is half the capacity, again capped by the free room:
    /// Max_Gold 5000 with Gold 1000 returns 2500.
    /// </summary>
    public int GetFillGold50()
    {
        int gold = mGameData.Max_Gold / 2;

        int span = mGameData.Max_Gold - mGameData.Gold;
        if (gold <= span)
        {
            return gold;
        }
        return span;
    }
    /// <summary>
    /// Returns whatever is missing to reach the cap, which is 0 when full; 0 gold is priced at 0
    /// cash by EC_GOLD_NEED_CASH.
    /// </summary>
    public int GetFillGold100()
    {
        return mGameData.Max_Gold - mGameData.Gold;
    }
    #endregion

    #region 补充建筑素材

    /// <summary>
    /// Same sizing and refresh pattern as FillGold10, for crystal.
    /// </summary>
    public bool FillCrystal10()
    {
        int a = 0;
        bool b = this.PayCrystalUseCashAuto(GetFillCrystal10(), ref a);
        if (b)
        {
            UIMain.instance.SetMainCrystalNum();
            BuildingManager.instance.PlayerCrystalSourceStorageChange();
        }
        return b;
    }

    public bool FillCrystal50()
    {
        int a = 0;
        bool b = this.PayCrystalUseCashAuto(GetFillCrystal50(), ref a);
        if (b)
        {
            UIMain.instance.SetMainCrystalNum();
            BuildingManager.instance.PlayerCrystalSourceStorageChange();
        }
        return b;
    }

    public bool FillCrystal100()
    {
        int a = 0;
        bool b = this.PayCrystalUseCashAuto(GetFillCrystal100(), ref a);
        if (b)
        {
            UIMain.instance.SetMainCrystalNum();
            BuildingManager.instance.PlayerCrystalSourceStorageChange();
        }
        return b;
    }

    /// <summary>
    /// Max_Crystal 3000 with Crystal 2950: a tenth would be 300, but only 50 fits, so 50 is
    /// returned.
    /// </summary>
    public int GetFillCrystal10()
    {
        int crystal = mGameData.Max_Crystal / 10;
        int span = mGameData.Max_Crystal - mGameData.Crystal;
        if (crystal <= span)
        {
            return crystal;
        }
        return span;
    }

    /// <summary>
    /// Half the crystal capacity, capped by the free room, just like GetFillGold50.
    /// </summary>
    public int GetFillCrystal50()
    {
        int crystal = mGameData.Max_Crystal / 2;

        int span = mGameData.Max_Crystal - mGameData.Crystal;
        if (crystal <= span)
        {
            return crystal;
        }
        return span;
    }
    public int GetFillCrystal100()
    {
        return mGameData.Max_Crystal - mGameData.Crystal;
    }

    #endregion

    #region 建筑物创建分配控制函数

    /// <summary>
    /// Increments the counter of used build ids; callers read the new value from GameData after the
    /// call.
    /// </summary>
    public void AddUsedMaxBuildID()
    {
        mGameData.UsedMaxBuildID++;
    }

    /// <summary>
    /// Returns one builder to the free count and refreshes the builder display; this method does
    /// not compare the count with TotalQueues.
    /// </summary>
    public void LiberateOneBuilder()
    {
        mGameData.RemainQueues++;

        Debug.Log("RemainQueues++=" + mGameData.RemainQueues);

        UIMain.instance.SetMainBuilderQueues();
    }

    /// <summary>
    /// Takes a builder only when one is free; otherwise the count is left alone and false is
    /// returned.
    /// </summary>
    public bool ConsumeOneBuildier()
    {
        if (mGameData.RemainQueues > 0)
        {
            mGameData.RemainQueues--;
            Debug.Log("RemainQueues--=" + mGameData.RemainQueues);
            UIMain.instance.SetMainBuilderQueues();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same test as ConsumeOneBuildier but without taking the builder, for callers that must check
    /// before they commit.
    /// </summary>
    public bool ConsumeOneBuildierCheck()
    {
        if (mGameData.RemainQueues > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The price comes from the current TotalQueues before payment, so each purchase costs the tier
    /// of the count it starts from. A bought builder raises both the total and the free count
    /// before the server is informed.
    /// </summary>
    public bool BuyOneBuildier()
    {
        int buycash = BuyBuildQueueNeedCash();

        if (ConsumePlayerCashAuto(buycash))
        {
            mGameData.TotalQueues++;
            mGameData.RemainQueues++;

            // 让服务器记录
            NetMall.instance.BuyBuildQueue(buycash);

            UIMain.instance.SetMainBuilderQueues();

            UIMain.instance.ChangeBuildQueueResult();
            UIMain.instance.PopPromptMessage(500502);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Both crystal tower ids are counted under CRYSTAL_TOWER_DOWN, so the two forms of that tower
    /// share one owned count.
    /// </summary>
    public void AddBuildItem(int itemid)
    {
        if (itemid == BuildingDefense.CRYSTAL_TOWER_UP)
        {
            itemid = BuildingDefense.CRYSTAL_TOWER_DOWN;
        }
        mGameData.PlayerOwnBuildNum[itemid] = mGameData.PlayerOwnBuildNum[itemid] + 1;
    }

    /// <summary>
    /// Mirrors AddBuildItem, including the crystal tower mapping, so that adds and destroys balance
    /// out.
    /// </summary>
    public void DestroyBuildItem(int itemid)
    {
        if (itemid == BuildingDefense.CRYSTAL_TOWER_UP)
        {
            itemid = BuildingDefense.CRYSTAL_TOWER_DOWN;
        }
        mGameData.PlayerOwnBuildNum[itemid] = mGameData.PlayerOwnBuildNum[itemid] - 1;
    }

    /// <summary>
    /// Returns true when another copy may be built at the current house level. Otherwise it
    /// searches upward for the first house level whose limit exceeds the owned count and names that
    /// level in a prompt, with a different message when none are owned yet. If no level allows
    /// more, it shows a limit message instead; in both cases it returns false.
    /// </summary>
    public bool CheckOwnBuildNumFull(int itemid)
    {
        // 获取已有的数量
        if (mGameData.PlayerOwnBuildNum[itemid] < BuildingLimitConfig.GetLimitLevelInfo(itemid, mGameData.GetHouseBuildInfo().Level).Count)
        {
            return true;
        }

        // 玩家金库下一等级
        byte houseLevel = (byte)(mGameData.GetHouseBuildInfo().Level + 1);

        // Example: owning 3 copies with limits of 3 at house levels 4 and 5 and 4 at level 6, the
        // loop skips level 5 and asks for level 6.
        while (true)
        {
            // Above the highest house level no larger limit can exist, so the search ends with the
            // generic limit message.
            if (houseLevel > BuildingConfig.GetHouseBuildInfo().MaxLevel)
            {
                UIMain.instance.PopPromptMessage(140201);
                break;
            }

            if (mGameData.PlayerOwnBuildNum[itemid] < BuildingLimitConfig.GetLimitLevelInfo(itemid, houseLevel).Count)
            {
                //提示需要提升某等级的金库
                List<int> intlist = new List<int>();

                intlist.Add(houseLevel);

                if (mGameData.PlayerOwnBuildNum[itemid] <= 0)
                {
                    UIMain.instance.PopPromptMessage(150207, intlist);
                }
                else
                {
                    UIMain.instance.PopPromptMessage(150002, intlist);
                }
                
                break;
            }
            else
            {
                houseLevel++;
            }
        }

        return false;
    }

    #endregion

    #region 护盾购买

    public bool BuyProtectTime(int index)
    {
        WarProtectConfig.WarProtectInfo protect = WarProtectConfig.GetWarProtectInfo(index);
        // Multiplying before dividing keeps small discounts from being lost to integer division:
        // price 250 at Vip 3 gives 250 * 7 / 10 = 175, a 10 percent cut per VIP level.
        int consumecash = protect.Price * (10 - mGameData.Vip) / 10;

        if (ConsumePlayerCashAuto(consumecash))
        {
            DateTime newStartTime = GameTimeManager.instance.Local_Time;

            // A shield that is still running is extended by the bought hours; an expired one
            // restarts from now. Example: with 2 hours left and 24 bought, the end moves to 26
            // hours after the current time.
            if (mGameData.ProtectStartTime.AddSeconds(mGameData.ProtectHoldSeconds) > newStartTime)
            {
                mGameData.ProtectHoldSeconds += protect.Time * 3600;
            }
            else
            {
                mGameData.ProtectStartTime = newStartTime;
                mGameData.ProtectHoldSeconds = protect.Time * 3600;
            }

            // Purchase times are stored per shield option, and index counts from 1.
            mGameData.LastBuyTime4ProtectList[index - 1] = GameTimeManager.instance.Local_Time;

            // 记录到服务器
            NetMall.instance.BuyFightProtect(index);

            // The old protection reminder is cancelled and scheduled again for the new expiry, in
            // whole seconds from the current game time.
            CancelPush(PUSH_TYPE.ProtectTime_Type);
            int newSec = (int)(mGameData.ProtectStartTime.AddSeconds(mGameData.ProtectHoldSeconds) - GameTimeManager.instance.Local_Time).TotalSeconds;
            CreatePush(PUSH_TYPE.ProtectTime_Type, newSec);

            #region 刷新护盾判定

            UIMain.instance.SetProtectTimeFT();

            #endregion

            #region 系统log

            int msgId = 500501;

            // Options 1 to 3 each have their own prompt; any other id keeps the first message.
            switch (protect.ID)
            {
                case 1:
                    msgId = 500501;
                    break;
                case 2:
                    msgId = 500506;
                    break;
                case 3:
                    msgId = 500507;
                    break;
            }

            UIMain.instance.PopPromptMessage(msgId);

            #endregion

            return true;
        }

        return false;
    }

    /// <summary>
    /// With DateTime.MinValue as the start, the expiry test in BuyProtectTime fails, so the next
    /// purchase begins a fresh shield.
    /// </summary>
    public void CancelProtectTime()
    {
        mGameData.ProtectStartTime = DateTime.MinValue;

        mGameData.ProtectHoldSeconds = 0;
    }

    #endregion

    #region 玩家资源数据改变后向建筑物分发动作

    /// <summary>
    /// 变更所有的金库容量
    /// </summary>
    /// <param name="oldgold"></param>
    /// <param name="newgold"></param>
    private void GoldDataChange(int oldgold, int newgold)
    {
        // Buildings learn about capacity changes only in the normal scene; in every other state
        // this call does nothing. The first argument to SourceCapcityChange is 1 here, 2 for
        // crystal and 4 for marrow.
        switch (SceneState)
        {
            case SCENE_STATE.Normal_State:

                // 刷新资源建筑
                BuildingManager.instance.SourceCapcityChange(1, oldgold, newgold);

                break;

            case SCENE_STATE.War_State:

                break;

            case SCENE_STATE.Visit_State:

                break;
        }
    }

    private void CrystalDataChange(int oldcrystal, int newcrystal)
    {
        // Crystal version of GoldDataChange; only the normal scene reaches the buildings.
        switch (SceneState)
        {
            case SCENE_STATE.Normal_State:

                // 刷新资源建筑
                BuildingManager.instance.SourceCapcityChange(2, oldcrystal, newcrystal);

                break;

            case SCENE_STATE.War_State:

                break;

            case SCENE_STATE.Visit_State:

                break;
        }
    }

    private void MarrowDataChange(int oldMarrow, int newMarrow)
    {
        // Marrow version of GoldDataChange; only the normal scene reaches the buildings.
        switch (SceneState)
        {
            case SCENE_STATE.Normal_State:

                // 刷新资源建筑
                BuildingManager.instance.SourceCapcityChange(4, oldMarrow, newMarrow);

                break;

            case SCENE_STATE.War_State:

                break;

            case SCENE_STATE.Visit_State:

                break;
        }
    }

    #endregion

    #region 进入不同场景的请求

    public void StartWar()
    {
        // Battles, passes, defenses, visits and replays can only start from the normal scene; a
        // call from any other state is ignored without feedback.
        if (SceneState == SCENE_STATE.Normal_State)
        {
            ChangeSceneState(SCENE_STATE.War_State);
        }
    }

    public void StartPassWar()
    {
        if (SceneState == SCENE_STATE.Normal_State)
        {
            ChangeSceneState(SCENE_STATE.Pass_State);
        }
    }

    public void StartDefenseWar()
    {
        if (SceneState == SCENE_STATE.Normal_State)
        {
            ChangeSceneState(SCENE_STATE.Defense_State);
        }
    }

    public void StartVisit()
    {
        if (SceneState == SCENE_STATE.Normal_State)
        {
            ChangeSceneState(SCENE_STATE.Visit_State);
        }
    }

    public void StartReplay()
    {
        if (SceneState == SCENE_STATE.Normal_State)
        {
            ChangeSceneState(SCENE_STATE.Replay_State);
        }
    }

    #endregion

    #region 不同场景的控制操作

    public void SceneStateRobSource(int buildid, byte sourcetype, int sourcenum, bool isStore)
    {
        // Sends a resource theft to the manager of the current battle type; outside war and pass
        // scenes the event is dropped.
        switch (SceneState)
        {
            case SCENE_STATE.War_State:
                WarManager.instance.RobSourceDispose(buildid, sourcetype, sourcenum, isStore);
                break;


            case SCENE_STATE.Pass_State:
                PassManager.instance.RobSourceDispose(buildid, sourcetype, sourcenum, isStore);
                break;
        }
        
    }

    public void AddDestroyBuild(int Unique)
    {
        // Defense scenes accept the call but record nothing.
        switch (SceneState)
        {
            case SCENE_STATE.War_State:
                WarManager.instance.AddDestroyList(Unique);
                break;


            case SCENE_STATE.Pass_State:
                PassManager.instance.AddDestroyList(Unique);
                break;


            case SCENE_STATE.Defense_State:
                break;
        }
    }

    public void AddTroopConsume(int id, int num)
    {
        // In defense scenes troop use goes to the defense manager's troop list rather than to a
        // consumption record.
        switch (SceneState)
        {
            case SCENE_STATE.War_State:
                WarManager.instance.AddTroopConsume(id, num);
                break;


            case SCENE_STATE.Pass_State:
                PassManager.instance.AddTroopConsume(id, num);
                break;


            case SCENE_STATE.Defense_State:
                DefenseWarManager.instance.AddDefenseWarTroop(id, num);
                break;
        }
    }

    public void AddMagicConsume(int id, int num)
    {
        // Magic use is recorded only in war and pass scenes.
        switch (SceneState)
        {
            case SCENE_STATE.War_State:
                WarManager.instance.AddMagicConsume(id, num);
                break;


            case SCENE_STATE.Pass_State:
                PassManager.instance.AddMagicConsume(id,num);
                break;


            case SCENE_STATE.Defense_State:
                break;
        }
    }

    public void AddInvaderMonsterHurt(int id, int hp)
    {
        // Damage to invading monsters is recorded in war and pass scenes; defender damage below is
        // recorded only in war.
        switch (SceneState)
        {
            case SCENE_STATE.War_State:
                WarManager.instance.AddInvaderMonsterHurt(id, hp);
                break;
               

            case SCENE_STATE.Pass_State:
                PassManager.instance.AddInvaderMonsterHurt(id, hp);
                break;
        }
    }

    public void AddDefenderMonsterHurt(int id, int hp)
    {
        switch (SceneState)
        {
            case SCENE_STATE.War_State:
                WarManager.instance.AddDefenderMonsterHurt(id, hp);
                break;
        }
    }

    //怪物培养系统新增
    public void OnDefenderMonsterDie(int id)
    {
        // Defender deaths are reported only to the pass manager.
        switch (SceneState)
        {
            case SCENE_STATE.Pass_State:
                PassManager.instance.NotifyDefenderMonsterDead(id);
                break;
        }
    }

    public void CheckWarOver()
    {
        // Each battle type ends through its own manager; in other states the call does nothing.
        switch (SceneState)
        {
            case SCENE_STATE.War_State:
                WarManager.instance.WarOver();
                break;


            case SCENE_STATE.Pass_State:
                PassManager.instance.PassWarOver();
                break;


            case SCENE_STATE.Defense_State:
                DefenseWarManager.instance.OverDefenseWar();
                break;
        }
    }

    public void BuildingDestroyCheckWarOver(int Unique)
    {
        // Replay is the only state besides the three battle types that reacts to a destroyed
        // building, by asking the replay manager to check for the end.
        switch (SceneState)
        {
            case SCENE_STATE.War_State:
                WarManager.instance.HonorBuildDestroyCheckWarOver(Unique);
                break;


            case SCENE_STATE.Pass_State:
                PassManager.instance.BuildDestroyCheckWarOver(Unique);
                break;


            case SCENE_STATE.Defense_State:
                DefenseWarManager.instance.BuildDestroyCheckWarOver(Unique);
                break;
            case SCENE_STATE.Replay_State:
                ReplayManager.Instance.CheckWarOver();
                break;
                
        }
    }

    public bool CreateSoilderCheckWarOver()
    {
        // Returns false in every state except war and pass, so outside those scenes the answer is
        // always that the battle is not over.
        switch (SceneState)
        {
            case SCENE_STATE.War_State:
                return WarManager.instance.CheckIsWarOver();


            case SCENE_STATE.Pass_State:
                return PassManager.instance.CheckIsWarOver();
        }

        return false;
    }

    public void CreateSoilderFirstTimeAction()
    {
        // Only war and pass scenes react to the first soldier being created.
        switch (SceneState)
        {
            case SCENE_STATE.War_State:
                WarManager.instance.CreateSoilderFirstTimeAction();
                break;


            case SCENE_STATE.Pass_State:
                PassManager.instance.CreateSoilderFirstTimeAction();
                break;
        }
    }

    public void StartFight()
    {
        // Starting the fight sends the queued soldiers and magic only in war and pass scenes.
        switch (SceneState)
        {
            case SCENE_STATE.War_State:
                WarManager.instance.StartWarForSendSoilderAndMagic();
                break;


            case SCENE_STATE.Pass_State:
                PassManager.instance.StartPassForSendSoilderAndMagic();
                break;
        }
    }

    #endregion

    #region 普通功能api

    /// <summary>
    /// 1000金币以内
    /// 200金币=1现金，向上取整；
    /// 1001--10000金币
    /// 5现金+500金币=1现金，向上取整；
    /// 10001--100000金币
    /// 23现金+1000金币=1现金，向上取整；
    /// 100001--1000000金币
    /// 113现金+2000金币=1现金，向上取整；
    /// 1000001--10000000金币
    /// 563现金+3000金币=1现金，向上取整；
    /// 10000001以上
    /// 3563现金+5000金币=1现金，向上取整；
    /// </summary>
    /// <param name="goldnum"></param>
    /// <returns></returns>
    public static int EC_GOLD_NEED_CASH(int goldnum)
    {
        // Each tier charges a base equal to the price at its lower bound plus one cash per started
        // block. Example: 2500 gold is 5 plus 1500 / 500 = 3, so 8 cash; 2501 gold leaves a
        // remainder of 1 and costs 9. The bases connect the tiers, so 10000 gold costs 5 + 18 =
        // 23, which is the next tier's base.
        int needCash = 0;

        if (goldnum <= 1000)
        {
            needCash = goldnum / 200;
            // Any remainder adds one more cash, so 201 gold costs 2.
            if ((goldnum % 200) != 0) needCash++;
        }
        else if (goldnum <= 10000)
        {
            needCash = 5;
            goldnum -= 1000;
            needCash += goldnum / 500;
            if ((goldnum % 500) != 0) needCash++;
        }
        else if (goldnum <= 100000)
        {
            needCash = 23;
            goldnum -= 10000;
            needCash += goldnum / 1000;
            if ((goldnum % 1000) != 0) needCash++;
        }
        else if (goldnum <= 1000000)
        {
            needCash = 113;
            goldnum -= 100000;
            needCash += goldnum / 2000;
            if ((goldnum % 2000) != 0) needCash++;
        }
        else if (goldnum <= 10000000)
        {
            needCash = 563;
            goldnum -= 1000000;
            needCash += goldnum / 3000;
            if ((goldnum % 3000) != 0) needCash++;
        }
        else
        {
            needCash = 3563;
            goldnum -= 10000000;
            needCash += goldnum / 5000;
            if ((goldnum % 5000) != 0) needCash++;
        }

        return needCash;
    }

    /// <summary>
    /// 1000水晶以内
    /// 200水晶=1现金，向上取整；
    /// 1001--10000水晶
    /// 5现金+500水晶=1现金，向上取整；
    /// 10001--100000水晶
    /// 23现金+1000水晶=1现金，向上取整；
    /// 100001--1000000水晶
    /// 113现金+2000水晶=1现金，向上取整；
    /// 1000001--10000000水晶
    /// 563现金+3000水晶=1现金，向上取整；
    /// 10000001以上
    /// 3563现金+5000水晶=1现金，向上取整；
    /// </summary>
    /// <param name="crystalnum"></param>
    /// <returns></returns>
    public static int EC_CRYSTAL_NEED_CASH(int crystalnum)
    {
        // Same tiers as EC_GOLD_NEED_CASH: 1000000 crystal costs 113 + 900000 / 2000 = 563, which
        // is the base of the next tier.
        int needCash = 0;

        if (crystalnum <= 1000)
        {
            needCash = crystalnum / 200;
            if ((crystalnum % 200) != 0) needCash++;
        }
        else if (crystalnum <= 10000)
        {
            needCash = 5;
            crystalnum -= 1000;
            needCash += crystalnum / 500;
            if ((crystalnum % 500) != 0) needCash++;
        }
        else if (crystalnum <= 100000)
        {
            needCash = 23;
            crystalnum -= 10000;
            needCash += crystalnum / 1000;
            if ((crystalnum % 1000) != 0) needCash++;
        }
        else if (crystalnum <= 1000000)
        {
            needCash = 113;
            crystalnum -= 100000;
            needCash += crystalnum / 2000;
            if ((crystalnum % 2000) != 0) needCash++;
        }
        else if (crystalnum <= 10000000)
        {
            needCash = 563;
            crystalnum -= 1000000;
            needCash += crystalnum / 3000;
            if ((crystalnum % 3000) != 0) needCash++;
        }
        else
        {
            needCash = 3563;
            crystalnum -= 10000000;
            needCash += crystalnum / 5000;
            if ((crystalnum % 5000) != 0) needCash++;
        }

        return needCash;
    }

    /// <summary>
    /// 秒数向上取整后按整数秒计算所需现金
    /// </summary>
    /// <param name="seconds"></param>
    /// <returns></returns>
    public static int EC_TIME_NEED_CASH(float seconds)
    {
        // Rounds up before pricing, so 180.2 seconds counts as 181 and costs 2 cash rather than 1.
        int intsec = HelperTool.Ceil(seconds);
        return EC_TIME_NEED_CASH(intsec);
    }
    public static int EC_TIME_NEED_CASH(double seconds)
    {
        // Double overload with the same rounding up before the integer pricing.
        int intsec = HelperTool.Ceil(seconds);
        return EC_TIME_NEED_CASH(intsec);
    }

    /// <summary>
    /// 1小时以内
    /// 3分钟=1现金，向上取整；
    /// 1--24小时
    /// 20现金+6分钟=1现金，向上取整；
    /// 24--120小时
    /// 250现金+12分钟=1现金，向上取整；
    /// 120小时以上
    /// 730现金+24分钟=1现金，向上取整；
    /// </summary>
    /// <param name="seconds"></param>
    /// <returns></returns>
    public static int EC_TIME_NEED_CASH(int seconds)
    {
        // The tier bounds are one hour, one day and five days in seconds, and each base is the
        // price at its bound. Example: 3601 seconds is 20 plus one started 360-second block, so
        // 21; 86400 seconds costs 20 + 82800 / 360 = 250.
        int needCash = 0;

        if (seconds <= 3600)
        {
            needCash = seconds / 180;
            if ((seconds % 180) != 0) needCash++;
        }
        else if (seconds <= 86400)
        {
            needCash = 20;
            seconds -= 3600;
            needCash += seconds / 360;
            if ((seconds % 360) != 0) needCash++;
        }
        else if (seconds <= 86400 + 345600)
        {
            // 86400 + 345600 is 432000 seconds, five days; 250 + 345600 / 720 = 730, the base of
            // the last tier, where one cash buys 1440 seconds.
            needCash = 250;
            seconds -= 86400;
            needCash += seconds / 720;
            if ((seconds % 720) != 0) needCash++;
        }
        else
        {
            needCash = 730;
            seconds -= (86400 + 345600);
            needCash += seconds / 1440;
            if ((seconds % 1440) != 0) needCash++;
        }

        return needCash;
    }

    /// <summary>
    /// 购买建造队列需要的现金
    /// </summary>
    /// <returns></returns>
    public static int BuyBuildQueueNeedCash()
    {
        // Price by the number of builders already owned: 1 owned costs 250 for the next, 2 costs
        // 500, 3 costs 1000, and 4 or any other count, 0 included, costs 2000.
        switch (GameData.instance.TotalQueues)
        {
            case 1:
                return 250;


            case 2:
                return 500;


            case 3:
                return 1000;


            case 4:
                return 2000;


            default:
                return 2000;
        }
    }

    #endregion

    #region 玩家游戏设置

    /// <summary>
    /// 玩家设置初始化
    /// </summary>
    void PlayerSetingInit()
    {
        // Only the music choice is applied at startup; the sound choice is not applied here.
        if (GameData.IsMusicON == true)
            MusicManager.instance.Set_MusicON();
        else
            MusicManager.instance.Set_MusicOFF();
    }

    /// <summary>
    /// 开启音乐
    /// </summary>
    public void OpenMusic()
    {
        GameData.IsMusicON = true;
        // Saved as 1 for on and 2 for off, so both differ from the 0 that PlayerPrefs.GetInt
        // returns for a missing key.
        PlayerPrefs.SetInt(GameDefine.LastOpenMusic, 1);
        MusicManager.instance.Set_MusicON();
    }

    /// <summary>
    /// 关闭音乐
    /// </summary>
    public void CloseMusic()
    {
        GameData.IsMusicON = false;
        PlayerPrefs.SetInt(GameDefine.LastOpenMusic, 2);
        MusicManager.instance.Set_MusicOFF();
    }

    /// <summary>
    /// 开启音效
    /// </summary>
    public void OpenSound()
    {
        // Turning sound on also calls OpenSeaMusic, and turning it off calls CloseSeaMusic; the
        // choice is saved as 1 or 2 like the music setting.
        GameData.IsSoundON = true;
        MusicManager.instance.OpenSeaMusic();
        PlayerPrefs.SetInt(GameDefine.LastOpenSound, 1);
    }

    /// <summary>
    /// 关闭音效
    /// </summary>
    public void CloseSound()
    {
        GameData.IsSoundON = false;
        MusicManager.instance.CloseSeaMusic();
        PlayerPrefs.SetInt(GameDefine.LastOpenSound, 2);
    }

    /// <summary>
    /// 设置语言
    /// </summary>
    /// <param name="type">语言类型</param>
    public void SetLanguageType(LanguageConfig.ELanguage type)
    {
        // The language is stored and saved before the UI switch, so the UI reloads using the new
        // value.
        GameData.LanguageType = type;
        PlayerPrefs.SetInt(GameDefine.LastLanguageType, (int)type);

        UIMain.instance.LanguageSwitch();
    }

    #endregion

    #region Send_IOS_Local_Push

    /// <summary>
    /// 创建推送
    /// </summary>
    /// <param name="type">推送类型</param>
    /// <param name="unique">唯一Id</param>
    public static void CreatePush(PUSH_TYPE type, int unique, int sec, int level, string name)
    {
        // For construction and upgrade finishes the notification id includes the building's unique
        // id, so several buildings can each have one pending; every other type uses one fixed id.
        // Messages fill the localized template with level and name through DealWithString.
        // CancelPush builds the same ids so it can remove these notifications.
        string id = string.Empty;
        string message = string.Empty;
        switch (type)
        {
            case PUSH_TYPE.ConstructFinish_Type:
                id = "1_" + unique;
                message = DealWithString(LanguageConfig.GetText(500001), level, name);
                break;
            case PUSH_TYPE.BuildUpgradeFinish_Type:
                id = "2_" + unique;
                message = DealWithString(LanguageConfig.GetText(500002), level, name);
                break;
            case PUSH_TYPE.SoilderUpgradeFinish_Type:
                id = "3_0";
                message = DealWithString(LanguageConfig.GetText(500003), level, name);
                break;
            case PUSH_TYPE.ProtectTime_Type:
                id = "4_0";
                message = LanguageConfig.GetText(500004);
                break;
            case PUSH_TYPE.PopulationFull_Type:
                id = "5_0";
                message = LanguageConfig.GetText(500005);
                break;
            case PUSH_TYPE.MagicUpgradeFinish_Type:
                id = "6_0";
                message = DealWithString(LanguageConfig.GetText(500006), level, name);
                break;
        }
        // sec is passed through unchanged; BuyProtectTime passes the seconds left until the shield
        // ends.
        IOSAPI.Local_Push(id, message, sec);
    }

    /// <summary>
    /// 创建推送
    /// </summary>
    /// <param name="type">推送类型</param>
    public static void CreatePush(PUSH_TYPE type, int sec)
    {
        // This overload handles only the protect and population reminders, which need no level,
        // name or unique id.
        string id = string.Empty;
        string message = string.Empty;
        switch (type)
        {
            case PUSH_TYPE.ProtectTime_Type:
                id = "4_0";
                message = LanguageConfig.GetText(500004);
                break;
            case PUSH_TYPE.PopulationFull_Type:
                id = "5_0";
                message = LanguageConfig.GetText(500005);
                break;
        }
        IOSAPI.Local_Push(id, message, sec);
    }

    /// <summary>
    /// 取消推送根据推送类型
    /// </summary>
    /// <param name="type"></param>
    public static void CancelPush(PUSH_TYPE type, int unique)
    {
        // Builds the same ids as the five-argument CreatePush, so a pending construction or
        // upgrade notice can be cancelled per building.
        string id = string.Empty;
        switch (type)
        {
            case PUSH_TYPE.ConstructFinish_Type:
                id = "1_" + unique;
                break;
            case PUSH_TYPE.BuildUpgradeFinish_Type:
                id = "2_" + unique;
                break;
            case PUSH_TYPE.SoilderUpgradeFinish_Type:
                id = "3_0";
                break;
            case PUSH_TYPE.ProtectTime_Type:
                id = "4_0";
                break;
            case PUSH_TYPE.PopulationFull_Type:
                id = "5_0";
                break;
            case PUSH_TYPE.MagicUpgradeFinish_Type:
                id = "6_0";
                break;
        }
        IOSAPI.Cancel_Push(id);
    }

    /// <summary>
    /// Handles only the types with fixed ids; per-building notices need the overload that takes a
    /// unique id.
    /// </summary>
    public static void CancelPush(PUSH_TYPE type)
    {
        string id = string.Empty;
        switch (type)
        {
            case PUSH_TYPE.SoilderUpgradeFinish_Type:
                id = "3_0";
                break;
            case PUSH_TYPE.ProtectTime_Type:
                id = "4_0";
                break;
            case PUSH_TYPE.PopulationFull_Type:
                id = "5_0";
                break;
            case PUSH_TYPE.MagicUpgradeFinish_Type:
                id = "6_0";
                break;
        }
        IOSAPI.Cancel_Push(id);
    }

    /// <summary>
    /// 取消当前下的所有推送
    /// </summary>
    public static void CancelAllPush()
    {
        // Removes every pending local notification at once, whatever its type.
        IOSAPI.Cancel_All_Push();
    }

    private static string DealWithString(string srcStr, int num, string str)
    {
        // Every (0) becomes the number and every [0] the text: the template "(0):[0]" with 3 and
        // "Farm" gives "3:Farm".
        string tmp = srcStr.Replace("(0)", num.ToString());
        return tmp.Replace("[0]", str);
    }

    private static string DealWithString(string srcStr, int num)
    {
        // Single-placeholder forms of the helper above, each replacing only its own marker.
        return srcStr.Replace("(0)", num.ToString());
    }

    private static string DealWithString(string srcStr, string str)
    {
        return srcStr.Replace("[0]", str);
    }

    #endregion

    #region Feedback Email
    public void FeedbackEmail()
    {
        // Only the two iOS builds open a feedback mail; the editor and Android builds do nothing.
        switch (GameDefine.VERSION)
        {
            case VERSION_TYPE.EDITOR:
                break;
            case VERSION_TYPE.IOS:
                IOSAPI.FeedbackEmail(GameDefine.ContactUs_Email);
                break;

            case VERSION_TYPE.IOS_91:
                IOSAPI.FeedbackEmail(GameDefine.ContactUs_Email);
                break;

            case VERSION_TYPE.ANDROID:
                break;
        }
    }
    #endregion

    #region 购买钻石
    public void ApplyBuyDiamond(int id)
    {
        // Sends a shop item id from 1001 to 1005 into the purchase flow of the current build;
        // other build versions do nothing.
        switch (GameDefine.VERSION)
        {
            case VERSION_TYPE.IOS_91:

                ApplyBuyDiamondFor91(id);

                break;
            case VERSION_TYPE.IOS:

                ApplyBuyDiamondForIOS(id);

                break;
            case VERSION_TYPE.ANDROID:

                ApplyBuyDiamondForAndroid(id);

                break;
        }
    }

    #region 91 购买钻石
    void ApplyBuyDiamondFor91(int id)
    {
        // Ignored while another request is pending. An unknown id returns before the flag is
        // cleared, so the shop stays usable.
        if (ApplyBuyDiamondFlag)
        {
            List<JSONDATA> jlist = new List<JSONDATA>();

            jlist.Add(new JSONDATA("GameID", GameData.instance.GameID));
            jlist.Add(new JSONDATA("ZoneID", GameData.instance.ZoneID));
            jlist.Add(new JSONDATA("GameAccount", GameData.instance.Account));
            jlist.Add(new JSONDATA("BuyerIdForFinance", string.Empty));

            string goodsid = string.Empty;
            string price = string.Empty;
            // The goods id and price are kept in fields because SendBuyDiamond needs them after
            // the web reply comes back.
            switch (id)
            {
                case 1001:
                    {
                        BuyDiamondGoodID = "500王国钻石";
                        BuyDiamondPrice = 30;
                        break;
                    }

                case 1002:
                    {
                        BuyDiamondGoodID = "1200王国钻石";
                        BuyDiamondPrice = 68;
                        break;
                    }

                case 1003:
                    {
                        BuyDiamondGoodID = "2500王国钻石";
                        BuyDiamondPrice = 128;
                        break;
                    }
                case 1004:
                    {
                        BuyDiamondGoodID = "6500王国钻石";
                        BuyDiamondPrice = 328;
                        break;
                    }
                case 1005:
                    {
                        BuyDiamondGoodID = "14000王国钻石";
                        BuyDiamondPrice = 648;
                        break;
                    }

                default:

                    return;
            }

            ApplyBuyDiamondFlag = false;
            UIMain.instance.NotGrayCashShopItem(ApplyBuyDiamondFlag);

            goodsid = BuyDiamondGoodID;
            price = BuyDiamondPrice.ToString();

            jlist.Add(new JSONDATA("GoodsID", goodsid));
            jlist.Add(new JSONDATA("BuyNum", "1"));
            // The unit price is sent as 0 and the whole amount as TotalFee, with a quantity of 1.
            jlist.Add(new JSONDATA("Price", "0"));
            jlist.Add(new JSONDATA("TotalFee", price));

            StartCoroutine(WaitBuyDiamond(jlist));
        }
    }

    //for 91 Interface
    IEnumerator WaitBuyDiamond(List<JSONDATA> jsonlist)
    {
        // The field list becomes JSON, is URL-encoded and is posted as ASCII bytes; yielding the
        // WWW object resumes the coroutine once the response arrives.
        string param = HelperTool.UrlEncode(HelperTool.GetJsonString(jsonlist));

        byte[] postData = System.Text.Encoding.ASCII.GetBytes(param);

        WWW www = new WWW(GameDefine.RENBENOR_ADDRESS, postData);
        yield return www; //等待响应

        // The pending flag is restored before the outcome is checked, so the shop works again
        // after both success and failure.
        ApplyBuyDiamondFlag = true;
        UIMain.instance.NotGrayCashShopItem(ApplyBuyDiamondFlag);

        if (www.error == null)
        {
            Debug.Log(WWW.UnEscapeURL(www.text, System.Text.Encoding.UTF8));

            // The reply is unescaped as UTF-8 and parsed, and its orderid is used to start the
            // payment.
            Dictionary<string, string> dict = HelperTool.GetJsonData(WWW.UnEscapeURL(www.text, System.Text.Encoding.UTF8));

            SendBuyDiamond(dict["orderid"]);     
        }
        else
        {
            Debug.Log(www.error);
        }
    }

    void SendBuyDiamond(string cooOrderSerial)
    {
        Debug.Log(cooOrderSerial);

        // The goods id fills both name arguments and the price both amount arguments, with a
        // quantity of 1 and an empty final string.
        Bonjour.payForCoinAsyn(cooOrderSerial, BuyDiamondGoodID, BuyDiamondGoodID, BuyDiamondPrice, BuyDiamondPrice, 1, string.Empty);
    }

    /// <summary>
    /// 购买钻石成功
    /// </summary>
    public void BuyDiamondResult(string result)
    {
        // Adds cash only when the parsed result field equals 1 and the product id is one of the
        // five known packs; an empty string, any other result or an unknown product adds nothing.
        if (result.Length > 0)
        {
            Dictionary<string, string> dict = HelperTool.Get91DictInfoByString(result);
            if (dict.ContainsKey("result") && dict["result"] == "1")
            {
                string tmpStr = "for 91pay";

                int addCash = 0;
                switch (dict["ProductId"])
                {
                    case "500王国钻石":
                        addCash = 500;
                        break;
                    case "1200王国钻石":
                        addCash = 1200;
                        break;
                    case "2500王国钻石":
                        addCash = 2500;
                        break;
                    case "6500王国钻石":
                        addCash = 6500;
                        break;
                    case "14000王国钻石":
                        addCash = 14000;
                        break;

                    default:

                        return;
                }

                AddPlayerCashWithReason(addCash, tmpStr);
            }
        }
    }
    /// <summary>
    /// 购买钻石成功 网站充值
    /// </summary>
    public void BuyCashOnWeb(int buyInCash)
    {
        // Web top-ups add the server-given amount directly, with a fixed reason written to the
        // log.
        this.AddPlayerCashWithReason(buyInCash, "[Buy Cash On Web]");
    }

    #endregion

    #region IOS 购买钻石

    //for IOS Buy Diamond
    void ApplyBuyDiamondForIOS(int id)
    {
        if (ApplyBuyDiamondFlag)
        {
            ApplyBuyDiamondFlag = false;
            UIMain.instance.NotGrayCashShopItem(ApplyBuyDiamondFlag);

            // Shop items 1001 to 1005 map to store product ids; the outcome arrives later through
            // CompleteTransaction or FailTransaction.
            switch (id)
            {
                case 1001:
                    {
                        BuyDiamondGoodID = "com.cok.tier5";
                        break;
                    }

                case 1002:
                    {
                        BuyDiamondGoodID = "com.cok.tier10";
                        break;
                    }

                case 1003:
                    {
                        BuyDiamondGoodID = "com.cok.tier20";
                        break;
                    }
                case 1004:
                    {
                        BuyDiamondGoodID = "com.cok.tier50";
                        break;
                    }
                case 1005:
                    {
                        BuyDiamondGoodID = "com.cok.tier100";
                        break;
                    }

                default:

                    return;
            }

            IOSIAP.PayForDiamond(BuyDiamondGoodID);
        }
    }

    // IOS 消息回调
    public void CompleteTransaction(string msg)
    {
        // The receipt is saved locally before the server is asked to credit it, so IOSLeakBillSend
        // can resend it on a later start if the confirmation never arrives.
        ApplyBuyDiamondFlag = true;
        UIMain.instance.NotGrayCashShopItem(ApplyBuyDiamondFlag);

        IOSAddBillRecord(BuyDiamondGoodID, msg);

        // 让服务器记录
        NetMall.instance.BuyCashOnApple(BuyDiamondGoodID, msg);
    }

    public void FailTransaction()
    {
        // A failed transaction only reopens the shop; no receipt is stored.
        ApplyBuyDiamondFlag = true;
        UIMain.instance.NotGrayCashShopItem(ApplyBuyDiamondFlag);

        Debug.Log("FailTransaction!!!!");
    }

    #endregion

    #region IOS 补单机制接口

    public void IOSRecordInit()
    {
        // Restores the current user's unconfirmed receipts and resends them. The user id is the
        // PlayerPrefs key of the ';'-joined key list, and each key in that list holds its own
        // receipt.
        if (GameDefine.VERSION != VERSION_TYPE.IOS)
        {
            return;
        }

        AppStoreKeyList = new List<string>();
        AppStoreDict = new Dictionary<string, string>();

        if (PlayerPrefs.HasKey(GameDefine.AppStoreCode_Key))
        {
            AppStoreCode = PlayerPrefs.GetInt(GameDefine.AppStoreCode_Key);
        }
        else
        {
            // On first use the counter starts at 1 and is saved.
            AppStoreCode = 1;
            PlayerPrefs.SetInt(GameDefine.AppStoreCode_Key, AppStoreCode);
        }

        string dicKey = mGameData.UserID.ToString();

        if (PlayerPrefs.HasKey(dicKey))
        {
            string getString = PlayerPrefs.GetString(dicKey);

            if (getString.Length > 0)
            {
                AppStoreKeyList.AddRange(getString.Split(';'));
            }
        }

        // Keys whose receipt entry no longer exists are dropped. They are collected first and
        // removed after the loop, because a List cannot change while foreach is walking it.
        List<string> removeKey = new List<string>();

        foreach (string s in AppStoreKeyList)
        {
            if (PlayerPrefs.HasKey(s))
            {
                AppStoreDict.Add(s, PlayerPrefs.GetString(s));
            }
            else
            {
                removeKey.Add(s);
            }
        }

        foreach (string rkey in removeKey)
        {
            AppStoreKeyList.Remove(rkey);
        }

        // Runs only after the list and dictionary are filled, since the resend reads both.
        IOSLeakBillSend();
    }

    void IOSLeakBillSend()
    {
        if (GameDefine.VERSION == VERSION_TYPE.IOS)
        {
            // Rebuilt on each call and holding every resent receipt, so that IOSBuyCashOnAppleOK
            // can skip the popup for these.
            LeakBillList = new List<string>();
           
            foreach (string s in AppStoreKeyList)
            {
                // The part before ':' is the product id: a key "prod:3" yields "prod".
                string[] products = s.Split(':');

                // 服务器补单
                NetMall.instance.BuyCashOnApple(products[0], AppStoreDict[s]);

                LeakBillList.Add(AppStoreDict[s]);
            }
        }
    }

    

    public void IOSAddBillRecord(string productid, string json)
    {
        // Each receipt gets a new key made of the product id and the counter: product p with
        // counter 4 gives p:4, and the counter moves to 5. The receipt and the updated key list
        // are both written to PlayerPrefs.
        string key = productid + ":" + AppStoreCode;
        AppStoreCode++;
        PlayerPrefs.SetInt(GameDefine.AppStoreProductID_Key, AppStoreCode);

        AppStoreKeyList.Add(key);
        AppStoreDict.Add(key, json);
        PlayerPrefs.SetString(key, json);

        IOSSaveAppStoreKeyList();
    }

    public void IOSDelectBillRecord(string productid, string json)
    {
        string tmpKey = string.Empty;

        // Matches by receipt text, not by product id. A match is removed from the dictionary and
        // PlayerPrefs inside the loop, but removal from the list waits until after the loop,
        // because changing the list during foreach would throw.
        foreach (string key in AppStoreKeyList)
        {
            if (AppStoreDict.ContainsKey(key) && AppStoreDict[key] == json)
            {
                AppStoreDict.Remove(key);
                PlayerPrefs.DeleteKey(key);

                tmpKey = key;
            }
        }

        // The key list is saved again only when something was removed.
        if (tmpKey != string.Empty)
        {
            AppStoreKeyList.Remove(tmpKey);
            IOSSaveAppStoreKeyList();
        }
    }


    void IOSSaveAppStoreKeyList()
    {
        // Joins keys with ';' and leaves no trailing separator: a:1 and b:2 give a:1;b:2, which
        // IOSRecordInit splits back apart.
        string str = string.Empty;

        foreach (string s in AppStoreKeyList)
        {
            if (str.Length > 0)
                str += ";";
            str += s;
        }

        PlayerPrefs.SetString(mGameData.UserID.ToString(), str);
    }

    /// <summary>
    /// 购买钻石成功 服务器返回
    /// </summary>
    public void IOSBuyCashOnAppleOK(string productID, int cashnum, string receiptdata)
    {
        // Cash is added first, then the matching receipt record is deleted so it is not resent at
        // the next start. Receipts resent from LeakBillList stop here without the success popup;
        // only a fresh purchase shows it.
        this.AddPlayerCashWithReason(cashnum, "On_LS2C_BuyCashOnAppleOK");

        this.IOSDelectBillRecord(productID, receiptdata);

        foreach (string s in LeakBillList)
        {
            if (s == receiptdata)
            {
                return;
            }
        }

        IOSIAP.PayForDiamondOK(LanguageConfig.GetText(140230));
    }
    #endregion

    #region Android

    void ApplyBuyDiamondForAndroid(int id)
    {
        // Sets the product id, price and diamond count, then passes them to AndroidAPI together
        // with the account, user, game and zone ids, the language and three trade page paths under
        // TRADE_WEB_ADDRESS. No pending flag guards this path, and an unknown id does nothing.
        switch (id)
        {
            case 1001:
                {
                    BuyDiamondGoodID = "com.cok.tier5";
                    BuyDiamondPrice = 30;
                    BuyDiamondCount = 500;
                    break;
                }

            case 1002:
                {
                    BuyDiamondGoodID = "com.cok.tier10";
                    BuyDiamondPrice = 68;
                    BuyDiamondCount = 1200;
                    break;
                }

            case 1003:
                {
                    BuyDiamondGoodID = "com.cok.tier20";
                    BuyDiamondPrice = 128;
                    BuyDiamondCount = 2500;
                    break;
                }
            case 1004:
                {
                    BuyDiamondGoodID = "com.cok.tier50";
                    BuyDiamondPrice = 328;
                    BuyDiamondCount = 6500;
                    break;
                }
            case 1005:
                {
                    BuyDiamondGoodID = "com.cok.tier100";
                    BuyDiamondPrice = 648;
                    BuyDiamondCount = 14000;
                    break;
                }

            default:

                return;
        }

        AndroidAPI.PayForDiamondForAndroid(BuyDiamondGoodID, mGameData.Account, mGameData.UserID.ToString(), 
            mGameData.GameID, mGameData.ZoneID, BuyDiamondPrice.ToString(),
         GameDefine.TRADE_WEB_ADDRESS + "AlipayTrade.aspx",GameDefine.TRADE_WEB_ADDRESS + "GoogleTrade.aspx",
         GameDefine.TRADE_WEB_ADDRESS + "GoogleCallback.aspx",GameData.LanguageType.ToString(),BuyDiamondCount.ToString());
    }
    #endregion
    #endregion

    #region AppScore
    public void LaunchAppScore()
    {
        // Acts only on iOS builds and only once per component lifetime; the rating prompt is
        // scheduled only while appScoreType is below 2.
        if (GameDefine.VERSION == VERSION_TYPE.IOS && mLaunchAppScoreFlag)
        {
            mLaunchAppScoreFlag = false;
            if (mGameData.appScoreType < 2)
            {
                StartCoroutine(WaiteAppScore());
            }
        }
    }

    IEnumerator WaiteAppScore()
    {
        // Waits five seconds before showing the rating prompt.
        yield return new WaitForSeconds(5);
        IOSAPI.ScoreAtAPPStore(GameDefine.IOS_APPSTORE_SCORE_URL, LanguageConfig.GetText(130186));
    }

    public void ReturnAppScoreType(int type)
    {
        // The answer is kept in GameData and saved in PlayerPrefs so that later sessions can read
        // it.
        mGameData.appScoreType = type;
        PlayerPrefs.SetInt(GameDefine.AppStoreScore, type);
    }
    #endregion

    #region 断线重连后IOS_HTTP 相关数据重置
    public void ResumeForRelogin()
    {
        // After a reconnect, any pending request state is reset: the fight request flag is cleared
        // and the shop is enabled again, whatever happened to the earlier request.
        this.PT_FightRequestFlag = false;

        this.ApplyBuyDiamondFlag = true;

        UIMain.instance.NotGrayCashShopItem(ApplyBuyDiamondFlag);

    }
    #endregion
}
