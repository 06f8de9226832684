/*
 * Refreshes the main UI for one partial of UIMain: the troop-training and magic-practice queue
 * panels, the magic store list, the main HUD resource, level, protection and task readouts, the
 * contextual player-action buttons for a selected building, the new-building confirm overlay, and
 * the start of a battle. Values flow from mGameData or GameData.instance, and from callers such as
 * BuildingManager, into widgets held by mUIReference. mCurState gates most refreshes, so a panel's
 * numbers are only rewritten while that panel is the active UI state. PlayerActionUseList holds
 * the buttons currently shown, from ShowPlayerActions until RecoverPlayerActions clears it.
 * Starting a fight runs StartToFightRequest, then an optional confirm box, then FightRequest, and
 * the loading shade then calls WaiteFightRequest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using dataprotocol;

public partial class UIMain : MonoBehaviour
{
    #region 自动训练，自动修炼
    /// <summary>
    /// Returns early unless the training panel is open. The queue total is totaltime plus the
    /// current unit's lefttime. For example, totaltime 120 and lefttime 4.0 give alltime 124. The
    /// total-time and cash labels are rewritten only when this rounded value differs from the
    /// cached TrainCurraheeTotalTime.
    /// </summary>
    public void CreateSoilderReflash(int count, TimeSpan lefttime, int needtime, int totaltime)
    {
        if (mCurState != UI_State.Currahee_State)
        {
            return;
        }
        // The cash cost is computed from the unrounded float, while the cache comparison uses the
        // rounded integer.
        float alltime = totaltime + (float)lefttime.TotalSeconds;
        int ceilalltime = HelperTool.Ceil(alltime);
        if (TrainCurraheeTotalTime != ceilalltime)
        {
            TrainCurraheeTotalTime = ceilalltime;
            SetCurraheeTotalTime(ceilalltime);
            SetCurraheeNeedCash(alltime);
        }
        if (curTrainCurrahee != null)
        {
            //更新总数
            if (count != curTrainCurrahee.soilder_count)
            {
                curTrainCurrahee.soilder_count = count;
                curTrainCurrahee.count_label.text = count.ToString();
            }
            // The progress slider is recomputed only if the remaining seconds or the unit's full
            // duration changed since the last call.
            bool need_reset = false;
            int ceildoubles = HelperTool.Ceil(lefttime.TotalSeconds);
            //更新时间
            if (curTrainCurrahee.lefttime != ceildoubles)
            {
                need_reset = true;
                curTrainCurrahee.lefttime = ceildoubles;
                curTrainCurrahee.time_label.text = HelperTool.IntSecondsToDHString(ceildoubles);
            }
            //更新训练时间
            if (needtime != curTrainCurrahee.needtime)
            {
                need_reset = true;
                curTrainCurrahee.needtime = needtime;
            }
            //更新进度条
            if (need_reset)
            {
                // Progress is the elapsed fraction of the current unit. For example, needtime 20
                // and lefttime 5 give 1 - 5/20 = 0.75.
                curTrainCurrahee.time_slider.sliderValue = 1 - (float)(lefttime.TotalSeconds / needtime);
            }
        }
    }

    /// <summary>
    /// Same flow as CreateSoilderReflash, but it runs for the practice panel (AdvanceSkill_State).
    /// It caches into PracticeMagicTotalTime and updates curPracticeMagic.
    /// </summary>
    public void CreateMagicReflash(int count, TimeSpan lefttime, int needtime, int totaltime)
    {
        if (mCurState != UI_State.AdvanceSkill_State)
        {
            return;
        }
        float alltime = totaltime + (float)lefttime.TotalSeconds;
        int ceilalltime = HelperTool.Ceil(alltime);
        if (PracticeMagicTotalTime != ceilalltime)
        {
            PracticeMagicTotalTime = ceilalltime;
            SetPracticeTotalTime(ceilalltime);
            SetPracticeNeedCash(alltime);
        }
        if (curPracticeMagic != null)
        {
            //更新总数
            if (count != curPracticeMagic.Magic_count)
            {
                curPracticeMagic.Magic_count = count;
                curPracticeMagic.count_label.text = count.ToString();
            }
            bool need_reset = false;
            int ceildoubles = HelperTool.Ceil(lefttime.TotalSeconds);
            //更新时间
            if (curPracticeMagic.lefttime != ceildoubles)
            {
                need_reset = true;
                curPracticeMagic.lefttime = ceildoubles;
                curPracticeMagic.time_label.text = HelperTool.IntSecondsToDHString(ceildoubles);
            }
            //更新训练时间
            if (needtime != curPracticeMagic.needtime)
            {
                need_reset = true;
                curPracticeMagic.needtime = needtime;
            }
            //更新进度条
            if (need_reset)
            {
                curPracticeMagic.time_slider.sliderValue = 1 - (float)(lefttime.TotalSeconds / needtime);
            }
        }
    }
    /// <summary>
    /// Updates both the training queue count label and the population label. The practice variant
    /// below only updates its count label.
    /// </summary>
    public void CurraheeTrainNumReflash(int count,int total)
    {
        SetCurraheeTrainMax(count, total);
        SetCurraheePopulationMax();
    }
    public void PracticeNumReflash(int count,int total)
    {
        SetPracticeMagicMax(count, total);
    }
    /// <summary>
    /// The config lookup result is dereferenced directly, so the id must exist in
    /// TroopDescribeConfig.
    /// </summary>
    private string GetSoilderIconName(int id)
    {
        return TroopDescribeConfig.GetInfo(id).Icon;
    }
    private string GetMagicIconName(int id)
    {
        return MagicInfoConfig.GetDesInfo(id).Icon;
    }
    //产兵页面自动训练
    public void SetCurraheeTotalTime(int seconds)
    {
        mUIReference.CurraheeTotalTime.text = HelperTool.IntSecondsToDHString(seconds);
    }
    public void SetPracticeTotalTime(int seconds)
    {
        mUIReference.MagicTotalTime.text = HelperTool.IntSecondsToDHString(seconds);
    }
    /// <summary>
    /// The label shows the cash price SceneMain.EC_TIME_NEED_CASH gives for the remaining seconds.
    /// Passing 0 shows the price for no time left.
    /// </summary>
    public void SetCurraheeNeedCash(float seconds)
    {
        mUIReference.CurraheeNeedCashLabel.text = SceneMain.EC_TIME_NEED_CASH(seconds).ToString();
    }
    public void SetPracticeNeedCash(float seconds)
    {
        mUIReference.MagicNeedCashLabel.text = SceneMain.EC_TIME_NEED_CASH(seconds).ToString();
    }
    /// <summary>
    /// Shown as "People/Max_People", for example "35/120".
    /// </summary>
    public void SetCurraheePopulationMax()
    {
        mUIReference.CurraheePopulationMaxLabel.text = mGameData.People + "/" + mGameData.Max_People;
    }
    public void SetPracticePopulationMax()
    {
        // The first number is predicted minus current magics. For example, PredictMagics 8, Magics
        // 5 and Max_Magics 20 show "3/20" in MagicPopulationMaxLabel.
        SetPracticeMagicMax(GameData.instance.PredictMagics - GameData.instance.Magics, GameData.instance.Max_Magics);
    }
    public void SetCurraheeTrainMax(int num, int total)
    {
        mUIReference.CurraheeTrainMaxLabel.text = num + "/" + total;
    }
    public void SetPracticeMagicMax(int num, int total)
    {
        mUIReference.MagicPopulationMaxLabel.text = num + "/" + total;
    }
    public void SetCurraheeTargetPopulationLabel(int num, int total)
    {
        mUIReference.TargetPopulationLabel.text = num + "/" + total;
    }
    public void SetPracticeTargetPopulationLabel(int num, int total)
    {
        mUIReference.TargetMagicLabel.text = num + "/" + total;
    }

    /// <summary>
    /// Called after the queue is paid off with cash. It closes the training action and zeroes the
    /// total-time and cash labels.
    /// </summary>
    public void FinishAllSoilderForUseCash()
    {
        CloseCurraheeAction();
        SetCurraheeTotalTime(0);
        SetCurraheeNeedCash(0);
    }

    public void FinishAllMagicForUseCash()
    {
        ClosePracticeAction();
        SetPracticeTotalTime(0);
        SetPracticeNeedCash(0);
    }

    /// <summary>
    /// Only forwards the request. Any resulting UI update comes back through the callbacks in this
    /// class.
    /// </summary>
    private void CurraheeUseCashFunc()
    {
        BuildingManager.instance.CurraheeUseCashAcc();
    }
    private void PracticeUseCashFunc()
    {
        BuildingManager.instance.MagicUseCashAcc();
    }
    /// <summary>
    /// In the info sub-state the info panel is closed before the whole consume panel. Any other
    /// sub-state leaves the UI untouched.
    /// </summary>
    private void CloseCurraheeState()
    {
        switch (currahee_state)
        {
            case CURRAHEE_STATE.Currahee_State:
                AllConsumeClose();
                break;
            case CURRAHEE_STATE.Info_State:
                OnCloseInfoPanelBtnFunc();
                AllConsumeClose();
                break;
            default:break;
        }
    }
    private void ClosePracticeState()
    {
        switch (practice_state)
        {
            case PRACTICE_STATE.Practice_State:
                AllConsumeClose();
                break;
            case PRACTICE_STATE.Info_State:
                OnCloseInfoPanelBtnFunc();
                AllConsumeClose();
                break;
            default: break;
        }
    }
    #endregion
    #region 商店兵库服务器命令
    /// <summary>
    /// Hides every store slot, then fills slots in dictionary enumeration order, packing only
    /// entries with Num &gt; 0 into consecutive slots. For example, entries with Num 2, 0 and 5
    /// fill slots 0 and 1 with "x2" and "x5". StoreMagicList and its Count, Level and Icon lists
    /// must have at least as many slots as stocked entries.
    /// </summary>
    public void ReflashMagicStore()
    {
        // The post-decrement walks indexes from Count - 1 down to 0.
        int count = mUIReference.StoreMagicList.Count;
        while (count-- > 0)
        {
            mUIReference.StoreMagicList[count].gameObject.SetActiveRecursively(false);
        }

        var uiter = mGameData.BuildMagicInfoDict.GetEnumerator();
        int item_i = 0;
        while (uiter.MoveNext())
        {
            int num = uiter.Current.Value.Num;
            if (num > 0)
            {
                mUIReference.StoreMagicList[item_i].gameObject.SetActiveRecursively(true);
                mUIReference.StoreMagicCountList[item_i].text = "x" + num.ToString();
                mUIReference.StoreMagicLevelList[item_i].text = uiter.Current.Value.Level.ToString();
                mUIReference.StoreMagicIconList[item_i].spriteName = MagicInfoConfig.GetDesInfo(uiter.Current.Value.MagicItemID).Icon;

                item_i++;
            }
        }
        // After the list is rebuilt, the target label shows current magics against their maximum.
        SetPracticeTargetPopulationLabel(GameData.instance.Magics, GameData.instance.Max_Magics);
    }
    /// <summary>
    /// Closes whichever panel matches mCurState. ExitUIState runs afterwards in every case,
    /// including states with no matching close call.
    /// </summary>
    public void AllConsumeClose()
    {
        switch (mCurState)
        {
            case UI_State.Shop_State:
                CloseShop();
                break;
            case UI_State.InShop_State:
                CloseInShop();
                break;
            case UI_State.Currahee_State:
                CloseCurrahee();
                break;
            case UI_State.Research_State:
                CloseReserachShop();
                break;
            case UI_State.AdvanceSkill_State:
                ClosePractice();
                break;
            case UI_State.GuildUpgrade_State:
                CloseGuildUpgradeUIPanel();
                break;
            case UI_State.DailyReward_State:
                CloseDailyRewardPanel();
                break;
            default:break;
        }
        ExitUIState();
    }
    #endregion

    #region 主界面管理
    /// <summary>
    /// Copies the four resource values into the consume panel.
    /// </summary>
    private void UpdateConsumePanel()
    {
        mUIReference.SetConsumeCashNum(mGameData.Cash);
        mUIReference.SetConsumeCrystalNum(mGameData.Crystal);
        mUIReference.SetConsumeGoldNum(mGameData.Gold);
        mUIReference.SetConsumeMarrowNum(mGameData.Marrow);
    }
    /// <summary>
    /// The panel is shown by moving it to its local origin and hidden by shifting it 2500 units
    /// along x. mOpenConsumePlnel tells the SetMain*Num methods whether to mirror values into it.
    /// </summary>
    private void OpenCloseConsumePanel(bool isOpen)
    {
        if (isOpen)
        {
            mOpenConsumePlnel = true;
            mUIReference.ConsumeUIPanel.transform.localPosition = Vector3.zero;
            // While the panel is closed the SetMain*Num methods skip it, so its numbers are
            // refreshed here on open.
            UpdateConsumePanel();
        }
        else
        {
            mOpenConsumePlnel = false;
            mUIReference.ConsumeUIPanel.transform.localPosition = new Vector3(2500f, 0f, 0f);
        }
    }

    /// <summary>
    /// Level and the three resource maxima use the FT variants, which set only the labels. Current
    /// resources use the rolling variants. The protection timer is armed by SetProtectTimeFT, and
    /// the queue add button is synced by ChangeBuildQueueResult.
    /// </summary>
    public void PlayerGameInfoInit()
    {
        SetMainPlayerName();
        SetMainVipLevel();
        SetMainPlayerLevelFT();
        SetMainPlayerExp();
        SetMainCashNum();
        SetMainCrystalNum();
        SetMainGoldNum();
        SetMainMarrowNum();
        SetMainMaxGoldNumFT();
        SetMainMaxCrystalNumFT();
        SetMainMaxMarrowNumFT();
        SetMainUIHonour();
        SetProtectTimeFT();
        SetMainBuilderQueues();
        ChangeBuildQueueResult();

        SetMainTaskFinishNum();
    }
    public void SetMainCashNum2()//将主界面现金变为目标值
    {
        // The consume panel is updated as well, but only while mOpenConsumePlnel is set.
        mUIReference.Set_MainCashNum(mGameData.Cash);
        if (mOpenConsumePlnel)
        {
            mUIReference.SetConsumeCashNum(mGameData.Cash);
        }
    }
    public void SetMainCashNum()//让主界面现金滚动到目标值
    {
        mUIReference.Set_MainCashForRoll(mGameData.Cash);
        if (mOpenConsumePlnel)
        {
            mUIReference.SetConsumeCashNum(mGameData.Cash);
        }
    }
    /// <summary>
    /// The non-rolling variant sets the number and the fill bar as two separate calls. The rolling
    /// variant below takes the current value and the maximum in one call.
    /// </summary>
    public void SetMainCrystalNum2()
    {
        mUIReference.Set_MainCrystalNum(mGameData.Crystal);
        mUIReference.Set_MainCrystalBar(mGameData.Crystal, mGameData.Max_Crystal);
        if (mOpenConsumePlnel)
        {
            mUIReference.SetConsumeCrystalNum(mGameData.Crystal);
        }
    }
    public void SetMainCrystalNum()
    {
        mUIReference.Set_MainCrystalForRoll(mGameData.Crystal,mGameData.Max_Crystal);
        if (mOpenConsumePlnel)
        {
            mUIReference.SetConsumeCrystalNum(mGameData.Crystal);
        }
    }
    public void SetMainMarrowNum2()
    {
        mUIReference.Set_MainMarrowNum(mGameData.Marrow);
        mUIReference.Set_MainMarrowBar(mGameData.Marrow, mGameData.Max_Marrow);
        if (mOpenConsumePlnel)
        {
            mUIReference.SetConsumeMarrowNum(mGameData.Marrow);
        }
    }
    public void SetMainMarrowNum()
    {
        mUIReference.Set_MainMarrowForRoll(mGameData.Marrow, mGameData.Max_Marrow);
        if (mOpenConsumePlnel)
        {
            mUIReference.SetConsumeMarrowNum(mGameData.Marrow);
        }
    }
    public void SetMainGoldNum2()
    {
        mUIReference.Set_MainGoldNum(mGameData.Gold);
        mUIReference.Set_MainGoldBar(mGameData.Gold, mGameData.Max_Gold);
        if (mOpenConsumePlnel)
        {
            mUIReference.SetConsumeGoldNum(mGameData.Gold);
        }
    }
    public void SetMainGoldNum()
    {
        mUIReference.Set_MainGoldForRoll(mGameData.Gold, mGameData.Max_Gold);
        if (mOpenConsumePlnel)
        {
            mUIReference.SetConsumeGoldNum(mGameData.Gold);
        }
    }
    /// <summary>
    /// The bar ratio depends on the maximum, so a new cap also redraws the bar. SetMainMaxGoldNumFT
    /// sets only the label.
    /// </summary>
    public void SetMainMaxGoldNum()
    {
        mUIReference.Set_MainMaxGoldNum(mGameData.Max_Gold);
        mUIReference.Set_MainGoldBar(mGameData.Gold,mGameData.Max_Gold);
    }
    public void SetMainMaxCrystalNum()
    {
        mUIReference.Set_MainMaxCrystalNum(mGameData.Max_Crystal);
        mUIReference.Set_MainCrystalBar(mGameData.Crystal, mGameData.Max_Crystal);
    }
    public void SetMainMaxMarrowNum()
    {
        mUIReference.Set_MainMaxMarrowNum(mGameData.Max_Marrow);
        mUIReference.Set_MainMarrowBar(mGameData.Marrow, mGameData.Max_Marrow);
    }
    public void SetMainPlayerLevel()
    {
        mUIReference.Set_MainPlayerLevel(mGameData.PlayerLevel);
    }
    public void SetMainPlayerExp()
    {
        // The experience needed is looked up for the player's current level and used as the bar's
        // maximum.
        int max_exp = RoleLevelConfig.Get_RoleLevelExpInfoByLevel(mGameData.PlayerLevel);
        mUIReference.Set_MainPlayerExp(mGameData.PlayerExp, max_exp);
        mUIReference.Set_MainEXPBar(mGameData.PlayerExp, max_exp);
    }
    private void SetMainUIHonour()
    {
        mUIReference.SetMainUIHonour(mGameData.Honor);
    }
    public void SetMainBuilderQueues()
    {
        mUIReference.Set_MainBuilderQueues(mGameData.RemainQueues, mGameData.TotalQueues);
    }
    /// <summary>
    /// The task badge and its sprite are shown only when the finished-task count is above 0.
    /// Otherwise both are hidden and the label is emptied.
    /// </summary>
    public void SetMainTaskFinishNum()
    {
        if (TaskManager.instance.TaskFinishNum > 0)
        {
            mUIReference.TaskFinishLabel.gameObject.SetActiveRecursively(true);
            mUIReference.TaskFinishSprite.gameObject.SetActiveRecursively(true);
            mUIReference.TaskFinishLabel.text = TaskManager.instance.TaskFinishNum.ToString();
        }
        else
        {
            mUIReference.TaskFinishLabel.gameObject.SetActiveRecursively(false);
            mUIReference.TaskFinishSprite.gameObject.SetActiveRecursively(false);
            mUIReference.TaskFinishLabel.text = string.Empty;
        }
    }
    public void SetMainMaxGoldNumFT()
    {
        mUIReference.Set_MainMaxGoldNum(mGameData.Max_Gold);
    }
    public void SetMainMaxCrystalNumFT()
    {
        mUIReference.Set_MainMaxCrystalNum(mGameData.Max_Crystal);
    }
    public void SetMainMaxMarrowNumFT()
    {
        mUIReference.Set_MainMaxMarrowNum(mGameData.Max_Marrow);
    }
    public void SetMainPlayerLevelFT()
    {
        mUIReference.Set_MainPlayerLevel(mGameData.PlayerLevel);
    }
    public void SetMainPlayerName()
    {
        mUIReference.Set_MainPlayerName(mGameData.PlayerName);
    }
    public void SetMainVipLevel()
    {
        mUIReference.Set_MainVipLevel(mGameData.Vip);
    }
    /// <summary>
    /// Throttled countdown: the real work runs when timing exceeds 1, then timing resets to 0.
    /// Starting from 0, the first call makes it 1 and the second call does the work, so the label
    /// updates on every second call. Once the end time has passed, the label shows "none" and
    /// refreshing stops until SetProtectTimeFT rearms it.
    /// </summary>
    private void UpdateProtectTime()
    {
        if (NeedReflashTime)
        {
            timing++;
            if (timing > 1)
            {
                if (ProtectEndTime < GameTimeManager.instance.Local_Time)
                {
                    mUIReference.Set_MianProtectTime("none");
                    NeedReflashTime = false;
                }
                else
                {
                    int seconds = HelperTool.Ceil((ProtectEndTime - GameTimeManager.instance.Local_Time).TotalSeconds);
                    // The label is rewritten only when the rounded remaining seconds change.
                    if (seconds != show_protecttime)
                    {
                        mUIReference.Set_MianProtectTime(HelperTool.IntSecondsToDHString(seconds));
                        show_protecttime = seconds;
                    }
                }
                timing = 0;
            }
        }
    }
    /// <summary>
    /// Timing starts at 5, above the threshold of 1, so the very next UpdateProtectTime call
    /// refreshes the label immediately.
    /// </summary>
    public void SetProtectTimeFT()
    {
        NeedReflashTime = true;
        ProtectEndTime = mGameData.ProtectStartTime.AddSeconds(mGameData.ProtectHoldSeconds);
        timing = 5;
    }

    /// <summary>
    /// The add-queue button is hidden once TotalQueues reaches 5 and shown below that.
    /// </summary>
    public void ChangeBuildQueueResult()
    {
        if (mGameData.TotalQueues >= 5)
        {
            ShowHideBuildQueueAddBtn(false);
        }
        else
        {
            ShowHideBuildQueueAddBtn(true);
        }
    }
    /// <summary>
    /// The isBuildQueueAddBtnShow cache skips the child walk when visibility is unchanged. When it
    /// does change, every child transform returned for the button is toggled.
    /// </summary>
    private void ShowHideBuildQueueAddBtn(bool isshow)
    {
        if (isBuildQueueAddBtnShow != isshow)
        {
            isBuildQueueAddBtnShow = isshow;
            List<Transform> list = HelperTool.GetChildrenTransform(mUIReference.BuildQueueAddBtn, true);
            foreach (Transform one in list)
            {
                one.active = isshow;
            }
        }
    }
    #endregion

    #region 玩家信息操作
    /// <summary>
    /// Builds the action-to-button map. The i-th entry of PlayerActionList is registered as
    /// PlayerAction value i, so the list order must match the enum order. Source sprites and labels
    /// are then wired only for Upgrade, FinishNow, Remove, Sell, ChangeType and Resupply, by child
    /// names. Other actions keep these fields unset, so ShowPlayerActions only reads them for the
    /// wired actions.
    /// </summary>
    private void PlayerActionInit()
    {
        PlayerActionItemDict = new Dictionary<PlayerAction, PlayerActionItem>();
        for (int i = 0; i < mUIReference.PlayerActionList.Count; i++)
        {
            PlayerActionItem one = new PlayerActionItem();
            one.item = mUIReference.PlayerActionList[i];
            one.Gray = one.item.GetComponent<UIDisable>();
            one.action = (PlayerAction)i;
            one.animation = mUIReference.PlayerActionList[i].GetComponent<Animation>();
            PlayerActionItemDict.Add(one.action, one);
        }
        PlayerActionItemDict[PlayerAction.Upgrade].source_type = mUIReference.PA1_SourceType;
        PlayerActionItemDict[PlayerAction.Upgrade].source_num = mUIReference.PA1_SourceNum;
        PlayerActionItemDict[PlayerAction.FinishNow].source_num = mUIReference.PA3_SourceNum;

        // Remove's children are searched across all descendants, including inactive ones, by name.
        // Sell and Resupply instead expect SourceType under a child named GameObject and SourceNum
        // as a direct child.
        Transform[] trans = PlayerActionItemDict[PlayerAction.Remove].item.GetComponentsInChildren<Transform>(true);
        PlayerActionItemDict[PlayerAction.Remove].source_type = HelperTool.FindChildTransform(trans, "SourceType").GetComponent<UISprite>();
        PlayerActionItemDict[PlayerAction.Remove].source_num = HelperTool.FindChildTransform(trans, "SourceNum").GetComponent<UILabel>();

        PlayerActionItem pai6 = PlayerActionItemDict[PlayerAction.Sell];
        pai6.source_type = pai6.item.FindChild("GameObject").FindChild("SourceType").GetComponent<UISprite>();
        pai6.source_num = pai6.item.FindChild("SourceNum").GetComponent<UILabel>();

        PlayerActionItem pai7 = PlayerActionItemDict[PlayerAction.ChangeType];
        pai7.source_type = pai7.item.FindChild("Sprite").GetComponent<UISprite>();

        PlayerActionItem pai8 = PlayerActionItemDict[PlayerAction.Resupply];
        pai8.source_type = pai8.item.FindChild("GameObject").FindChild("SourceType").GetComponent<UISprite>();
        pai8.source_num = pai8.item.FindChild("SourceNum").GetComponent<UILabel>();

        PlayerActionUseList = new List<PlayerActionItem>();
    }
    public void ChangeShowPlayerActions(List<PlayerActionInfo> pa)
    {
        // An empty list leaves the UI state unchanged and shows nothing.
        if (pa.Count > 0)
        {
            ChangeUIState(UI_State.PlayerAction_State);
            ShowPlayerActions(pa);
        }
    }
    /// <summary>
    /// Lays the buttons out in a row centred on PlayerActionPosi with 124 units between neighbours.
    /// It fills each one from its PlayerActionInfo and queues a staggered open animation for it.
    /// Buttons are appended to PlayerActionUseList in the order of pa.
    /// </summary>
    public void ShowPlayerActions(List<PlayerActionInfo> pa)
    {
        int total = pa.Count, i = 0;
        while( i < total)
        {
            PlayerActionItem one = PlayerActionItemDict[pa[i].action];
            one.action = pa[i].action;
            Vector3 one_posi = mUIReference.PlayerActionPosi.position;
            // Even count: the offset is (2i - total + 1)*62. With 4 buttons this gives -186, -62,
            // 62 and 186. Odd count: the offset is (i - total/2)*124. With 3 buttons this gives
            // -124, 0 and 124.
            if ((total & 1) == 0)
            {
                one_posi.x += ((i * 2 - total + 1) * 62);
            }
            else
            {
                one_posi.x += ((i - total / 2) * 2 * 62);               
            }
            one.item.position = one_posi;
            switch (one.action)
            {
                case PlayerAction.FinishNow:
                    one.source_num.text = pa[i].source_num.ToString();
                    break;
                // Picks the resource icon and compares the cost with what the player holds. With
                // an unknown source type player_source_num stays 0, so any positive cost is drawn
                // red.
                case PlayerAction.Upgrade:
                    int player_source_num = 0;
                    one.source_num.color = new Color(1f, 1f, 1f);
                    switch (pa[i].source_type)
                    {
                        case BuildingConfig.SourceType.Gold:
                            one.source_type.spriteName = "main_gold";
                            one.source_type.MakePixelPerfect();
                            player_source_num = GameData.instance.Gold;
                            break;
                        case BuildingConfig.SourceType.Crystal:
                            one.source_type.spriteName = "main_crystal";
                            one.source_type.MakePixelPerfect();
                            player_source_num = GameData.instance.Crystal;
                            break;
                        case BuildingConfig.SourceType.Cash:
                            one.source_type.spriteName = "main_diamond";
                            one.source_type.MakePixelPerfect();
                            player_source_num = GameData.instance.Cash;
                            break;
                        default: break;
                    }
                    if (pa[i].source_num > player_source_num)
                    {
                        one.source_num.color = new Color(1f, 0f, 0f);
                    }
                    one.source_num.text = pa[i].source_num.ToString();
                    break;
                // Collect buttons are greyed when there is nothing to collect.
                case PlayerAction.CollectGold:
                case PlayerAction.CollectCrystal:
                    if (pa[i].source_num > 0)
                    {
                        one.Gray.ShowNormal();
                    }
                    else
                    {
                        one.Gray.ShowGrayScale();
                    }
                    break;
                case PlayerAction.Remove:
                    one.source_num.color = new Color(1f, 1f, 1f, 1f);
                    int has_source_num = 0;
                    switch (pa[i].source_type)
                    {
                        case BuildingConfig.SourceType.Gold:
                            one.source_type.spriteName = "main_gold";
                            one.source_type.MakePixelPerfect();
                            has_source_num = GameData.instance.Gold;
                            break;
                        case BuildingConfig.SourceType.Crystal:
                            one.source_type.spriteName = "main_crystal";
                            one.source_type.MakePixelPerfect();
                            has_source_num = GameData.instance.Crystal;
                            break;
                        case BuildingConfig.SourceType.Cash:
                            one.source_type.spriteName = "main_diamond";
                            one.source_type.MakePixelPerfect();
                            has_source_num = GameData.instance.Cash;
                            break;
                        default: break;
                    }
                    if (pa[i].source_num > has_source_num)
                    {
                        one.source_num.color = new Color(1f, 0f, 0f);
                    }
                    one.source_num.text = pa[i].source_num.ToString();
                    break;
                case PlayerAction.Sell:
                    one.source_num.color = new Color(1f, 1f, 1f, 1f);
                    switch (pa[i].source_type)
                    {
                        case BuildingConfig.SourceType.Gold:
                            one.source_type.spriteName = "main_gold";
                            one.source_type.MakePixelPerfect();
                            break;
                        case BuildingConfig.SourceType.Crystal:
                            one.source_type.spriteName = "main_crystal";
                            one.source_type.MakePixelPerfect();
                            break;
                        case BuildingConfig.SourceType.Cash:
                            one.source_type.spriteName = "main_diamond";
                            one.source_type.MakePixelPerfect();
                            break;
                        default: break;
                    }
                    one.source_num.text = pa[i].source_num.ToString();
                    break;
                // For this action source_num is reused as an EPlayerActionChangeType value that
                // selects the up or down arrow sprite.
                case PlayerAction.ChangeType:
                    switch ((EPlayerActionChangeType)pa[i].source_num)
                    {
                        case EPlayerActionChangeType.Up:
                            one.source_type.spriteName = "main_crystaltower_up";
                            break;
                        case EPlayerActionChangeType.Down:
                            one.source_type.spriteName = "main_crystaltower_down";
                            break;
                        default: break;
                    }
                    break;
                // The Resupply cost is always checked against crystal. It turns red when the
                // player holds too little, and the button greys out when the cost is 0.
                case PlayerAction.Resupply:
                    one.source_num.color = new Color(1f,1f,1f,1f);
                    if (pa[i].source_num > GameData.instance.Crystal)
                    {
                        one.source_num.color = new Color(1f,0f,0f);
                    }
                    if (pa[i].source_num > 0)
                    {
                        one.Gray.ShowNormal();
                    }
                    else
                    {
                        one.Gray.ShowGrayScale();
                    }
                    one.source_num.text = pa[i].source_num.ToString();
                    break;
                default: break;
            }

            // The list index equals i, and mPlayPlayerActionAnim relies on that. Each button is
            // flattened to zero height before its delayed animation starts.
            PlayerActionUseList.Add(one);
            Vector3 scale = one.item.localScale;
            scale.y = 0f;
            one.item.localScale = scale;

            // Each button starts 0.07 s after the previous one. For example, the fourth button (i
            // = 3) starts after 0.21 s.
            StartCoroutine(mPlayPlayerActionAnim(i));
            i++;
        }
    }
    private IEnumerator mPlayPlayerActionAnim(int i)
    {
        yield return new WaitForSeconds(i * 0.07f);
        // The list may have been cleared by RecoverPlayerActions during the wait. In that case
        // nothing is played.
        if (PlayerActionUseList.Count > i)
        {
            PlayerActionUseList[i].animation.Play();
        }
    }
    public void ExitPlayerActions()
    {
        ChangeUIState(UI_State.Main_State);
    }

    /// <summary>
    /// 用户点击屏幕时，关闭操作信息
    /// </summary>
    public void RecoverPlayerActions()
    {
        // Returns every shown button to its local origin, stops any running animation, and empties
        // the list so the next ShowPlayerActions starts fresh.
        foreach (PlayerActionItem one in PlayerActionUseList)
        {
            one.item.localPosition = Vector3.zero;
            if (one.animation.isPlaying)
            {
                one.animation.Stop();
            }
        }
        PlayerActionUseList.Clear();
    }
    /// <summary>
    /// Matches the clicked button by GameObject name. Only the first match is executed, and the
    /// buttons are then rebuilt.
    /// </summary>
    private void ExecutePlayerActions(string name)
    {
        foreach (PlayerActionItem one in PlayerActionUseList)
        {
            if (one.item.name == name)
            {
                BuildingManager.instance.ExecutePlayerActions(one.action);
                PlayerActionReflash();
                return;
            }
        }
    }
    public void PlayerActionReflash()
    {
        // Only while the action buttons are up: they are cleared first, then BuildingManager is
        // asked to supply the data again.
        if (mCurState == UI_State.PlayerAction_State)
        {
            RecoverPlayerActions();
            //重新填充数据 
            BuildingManager.instance.PlayerActionReflash();
        }
    }
    /// <summary>
    /// Updates one shown button in place, without rebuilding the row. Only the grey state of
    /// collect actions is changed, and an action that isn't currently shown is ignored.
    /// </summary>
    public void ReflashPlayerAction(PlayerActionInfo pa)
    {
        //找到该条目
        int i = 0;
        PlayerActionItem item = null;
        for (; i < PlayerActionUseList.Count; i++)
        {
            if (PlayerActionUseList[i].action == pa.action)
            {
                item = PlayerActionUseList[i];
                break;
            }
        }
        // i reaches Count only when no shown button matched, which is also when item is still
        // null.
        if (i >= PlayerActionUseList.Count)
        {
            return;
        }
        switch(pa.action)
        {
            case PlayerAction.CollectGold:
            case PlayerAction.CollectCrystal:
                if (pa.source_num > 0)
                {
                    item.Gray.ShowNormal();
                }
                else
                {
                    item.Gray.ShowGrayScale();
                }
                break;
        }
    }
    /// <summary>
    /// While something is being moved, the buttons are pushed down to local y -100 and keep their
    /// x.
    /// </summary>
    public void HidePlayerActionForMoveStart()
    {
        if (mCurState == UI_State.PlayerAction_State)
        {
            if (PlayerActionUseList != null)
            {
                foreach (PlayerActionItem one in PlayerActionUseList)
                {
                    Vector3 one_position = one.item.localPosition;
                    one_position.y = -100f;
                    one.item.localPosition = one_position;
                }
            }
        }
    }
    public void ResumePlayerActionForMoveOver()
    {
        if (mCurState == UI_State.PlayerAction_State)
        {
            if (PlayerActionUseList != null)
            {
                // Restores y from PlayerActionPosi's world position while keeping each button's
                // current world x, so the row layout set by ShowPlayerActions survives.
                Vector3 one_position = mUIReference.PlayerActionPosi.position;
                foreach (PlayerActionItem one in PlayerActionUseList)
                {
                    one_position.x = one.item.position.x;
                    one.item.position = one_position;
                }
            }
        }
    }
    #endregion

    #region 创建建筑操作
    /// <summary>
    /// On show, both validity flags start true, and the OK sprite is then assumed to be
    /// "building_ok". On hide the panel is shifted 2500 units along x. If the last placement was
    /// invalid, the sprite is reset to "building_ok" so that assumption holds the next time it is
    /// shown.
    /// </summary>
    public void StartEndShowCBOperate(bool isShow,Transform building)
    {
        mTargetBuilding = building;
        mCBOperateShow = isShow;
        if (isShow)
        {
            mCurCorrdRight = true;
            mShowCorrdRight = true;
            ShowCBOperateUpdate();
        }
        else
        {
            mUIReference.CreateBuildingUIPanel.localPosition = new Vector3(2500f, 0f, 0f);
            if(!mShowCorrdRight)
            {
                mUIReference.CBOKBtnSprite.spriteName = "building_ok";
            }
        }
    }
    /// <summary>
    /// Each call follows the building: its world position becomes a screen point through
    /// Main_Camera, then a GUI-camera world point at depth 650. The OK sprite is swapped only when
    /// the requested validity differs from the one shown.
    /// </summary>
    public void ShowCBOperateUpdate()
    {
        if (mCBOperateShow)
        {
            Vector3 screen_position = Main_Camera.WorldToScreenPoint(mTargetBuilding.position);
            screen_position.z = 650f;
            screen_position = GUI_Camera.ScreenToWorldPoint(screen_position);
            mUIReference.CreateBuildingUIPanel.position = screen_position;
            if (mShowCorrdRight != mCurCorrdRight)
            {
                mShowCorrdRight = mCurCorrdRight;
                if (mShowCorrdRight)
                {
                    mUIReference.CBOKBtnSprite.spriteName = "building_ok";
                }
                else
                {
                    mUIReference.CBOKBtnSprite.spriteName = "building_ok_2";
                }
            }
        }
    }
    /// <summary>
    /// The sprite change is deferred to the next ShowCBOperateUpdate call.
    /// </summary>
    public void SetCBCurCorrdRight(bool ccr)
    {
       mCurCorrdRight = ccr;
    }
    public bool OKNewBuilding()
    {
        return BuildingManager.instance.OKNewBuilding();
    }
    public void CancelNewBuilding()
    {
        BuildingManager.instance.CancelNewBuilding();
    }
    #endregion

    #region 战斗初始化
    /// <summary>
    /// Runs once, guarded by WarInitFlag. Soldier ids are the list index plus 1, so
    /// WarSoilderItemList[0] is soldier 1. WarSoilderCountLabelList must be parallel to it and at
    /// least as long. Each item needs children named Select, Level and Sprite.
    /// </summary>
    private void WarInit()
    {
        if (WarInitFlag == false)
        {
            WarInitFlag = true;
        }
        else
        {
            return;
        }
        //战前准备信息初始化
        WarSoilderItemDict = new Dictionary<int, WarSoilderItem>();
        Debug.Log("mUIReference.WarSoilderItemList.Count=" + mUIReference.WarSoilderItemList.Count);
        for (int i = 0; i < mUIReference.WarSoilderItemList.Count; i++)
        {
            WarSoilderItem wsi = new WarSoilderItem();
            wsi.soilder_id = i + 1;
            wsi.item = mUIReference.WarSoilderItemList[i];
            wsi.count_label = mUIReference.WarSoilderCountLabelList[i];
            wsi.ItemElement = new List<Transform>();
            List<Transform> Elements = HelperTool.GetChildrenTransform(wsi.item, true);
            wsi.select = HelperTool.FindChildTransform(Elements, "Select");
            wsi.level = HelperTool.FindChildTransform(Elements, "Level").GetComponent<UILabel>();  
            wsi.icon = HelperTool.FindChildTransform(Elements, "Sprite").GetComponent<UISprite>();  
            wsi.ItemElement.AddRange(Elements);
            WarSoilderItemDict.Add(wsi.soilder_id, wsi);
        }
        WarSoilderItemUseList = new List<WarSoilderItem>();
        EnemySoilderInfoInit();
    }
    private void StartToFightRequest()
    {
        // PT_FightRequestFlag is set in WaiteFightRequest, so a second request is ignored while
        // one is pending.
        if (SceneMain.instance.PT_FightRequestFlag)
        {
            return;
        }
        // While the protection period (start plus hold seconds) has not ended, a message box is
        // opened with FightRequest passed as a callback. Otherwise the request proceeds directly.
        if (mGameData.ProtectStartTime.AddSeconds(mGameData.ProtectHoldSeconds) > GameTimeManager.instance.Local_Time)
        {
            OpenBoxPanel(LanguageConfig.GetText(140208),
            LanguageConfig.GetText(140202),
           null, FightRequest, UIMain.MessageBoxType.eMBT_None);
        }
        else
        {
            FightRequest();
        }       
    }
    private void FightRequest()
    {
        // 检测战斗兵数量
        if (!mIsHasTroop)
        {
            PopPromptMessage(140204);
            return;
        }
        //快速进攻消耗金币
        int gold = 30 + 50 * mGameData.GetHouseBuildInfo().Level;
        // Gold is deducted only on success. On failure, prompt 140213 is shown and the UI state is
        // left as it was.
        if (SceneMain.instance.ConsumePlayerGold(gold))
        {
            CloseWorldSelectPanel();
            ChangeUIState(UI_State.WarWait_State);
            LoadingShadeScript.instance.canGoHome = true;
            LoadingShadeScript.instance.isShowReturnHomeBtn = true;
            // WaiteFightRequest runs as the loading shade's callback, after both return-home flags
            // have been set to true.
            LoadingShadeScript.instance.StartLoadingShade(WaiteFightRequest);
        }
        else
        {
            PopPromptMessage(140213);
        }
    }
    public void WaiteFightRequest()
    {
        // Returns without fighting if isShowReturnHomeBtn has been cleared since FightRequest set
        // it.
        if (!LoadingShadeScript.instance.isShowReturnHomeBtn)
        {
            return;
        }
        // The flag is set before the network call so StartToFightRequest rejects duplicates. A new
        // WarManager object is created, and the main UI is switched to war mode.
        SceneMain.instance.PT_FightRequestFlag = true;
        NetFight.instance.FightRequest();
        new GameObject("WarManager").AddComponent<WarManager>();
        OpenCloseMainUIPanel(true);
        SHMainUIForWar(false, 55);
        ChangeUIState(UI_State.War_State);
    }
    #endregion
}
