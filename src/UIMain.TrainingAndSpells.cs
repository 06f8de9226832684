/*
 * Drives two parallel queue screens in the main UI: a troop-training queue and a magic-casting
 * queue, each built from five fixed on-screen slots. The init methods cache the slot widgets and
 * the choice cards once. At run time a list of queue entries is kept, and each entry is bound to
 * the slot at its list position by copying that slot's widget references into it. Open and close
 * paths set the UI state and the per-screen state machine, fill or clear the list, and show or
 * hide panels. Add, reduce and finish handlers edit the list and rebind slots so the display
 * follows the queue order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ProtocolData;
using dataprotocol;


public partial class UIMain : MonoBehaviour
{
    /// <summary>
    /// Binds a queue entry to a slot by copying the slot's widget references into it, so later
    /// writes through the entry change that slot's widgets. The entry's Magic_id must already be
    /// set, because the reduce button and the icon sprite are configured from it. After the copy,
    /// every element of the slot is turned on, which is what makes a bound slot visible.
    /// </summary>
    private void ProcPracticeItem(ref PracticeItem dest, PracticeItem src)
    {
        dest.item = src.item;
        dest.item_element = src.item_element;
        dest.time_label = src.time_label;
        dest.time_slider = src.time_slider;
        dest.count_label = src.count_label;
        dest.reduceBtn = src.reduceBtn;
		dest.IconSpr = src.IconSpr;
        // The reduce button carries the magic id, so pressing "-" on this slot acts on the entry
        // now bound here, even after the queue has shifted.
        PracticeReduceMagicBtnScript script = dest.reduceBtn.GetComponent<PracticeReduceMagicBtnScript>();
        script.SetID(dest.Magic_id);

        dest.IconSpr.spriteName= GetMagicIconName(dest.Magic_id);
        dest.IconSpr.MakePixelPerfect();
      
        // Slots start with all elements deactivated, so binding is the only step that shows a
        // slot.
        foreach (Transform trans in dest.item_element)
        {
            trans.gameObject.active = true;
        }
    }

    //创建军队界面所有的BaseGameObject
    private void CurraheeInit()
    {
        //创建新的
        mCurraheeItem = new CurraheeItem[5];
        // mCurraheeItem holds the five fixed slots built once here. mCurraheeItemList holds the
        // live queue entries, which can outnumber the slots.
        mCurraheeItemList = new List<CurraheeItem>();        
        //要保存ngui所有的UIWidget depth 方便后面 点击其他地方关闭 或者 强制重置
        CurraheeUIElement = new List<Transform>();
        // Every transform gathered under the panel is kept so that ShowHideCurraheeUIPanel can
        // switch them all on or off together.
        CurraheeUIElement.AddRange(HelperTool.GetChildrenTransform(mUIReference.CurraheeUIPanel.transform, true));

        // Only the panel's direct children are searched for the stopped label, the target object
        // and the time panel.
        List<Transform> list = HelperTool.GetChildrenTransform(mUIReference.CurraheeUIPanel.transform, false);
        mTrainStopedLabel = HelperTool.FindChildTransform(list, "TrainSotpedLabel");
        // The stopped hint starts hidden; OpenCloseTrainStoped later toggles it against the target
        // and time panel.
        mTrainStopedLabel.gameObject.SetActiveRecursively(false);
        
        mTargetGo = HelperTool.FindChildTransform(list, "TargetGo");
        mCurraheeTimePanel = HelperTool.FindChildTransform(list, "CurraheeTime Panel");

        //初始化 训练队列
        for (int i = 0; i < mCurraheeItem.Length; ++i)
        {
            // Each slot is built from the matching entry of the UI reference list, so that list
            // must hold at least five items.
            CurraheeItem item = new CurraheeItem();
            item.item = mUIReference.CurraheeItemList[i];
            List<Transform> trans = HelperTool.GetChildrenTransform(item.item, true);
            item.item_element.AddRange(trans);
            // Only slot 0 gets a time slider and time label. The head of the queue is always bound
            // to slot 0, so only it shows progress, and the other slots leave these fields unset.
            if (i == 0)//第一个是用来算时间的
            {
                item.time_slider = HelperTool.FindChildTransform(trans, "bar").GetComponent<UISlider>();
                item.time_label=HelperTool.FindChildTransform(trans, "time").GetComponent<UILabel>();
            }
            item.count_label = HelperTool.FindChildTransform(trans, "count").GetComponent<UILabel>();
			item.IconSpr=HelperTool.FindChildTransform(trans, "IconSpr").GetComponent<UISprite>();
            item.reduceBtn=HelperTool.FindChildTransform(trans, "reduce").gameObject;
            //父对象贡献点击故这边先搞成不可见 就不响应点击了
            foreach (Transform tran in trans)
            {
                // Hiding the slot's children keeps empty slots from taking clicks until an entry
                // is bound to them.
                tran.gameObject.active = false;
            }
           
            mCurraheeItem[i] = item;
        }

        //初始化 训练可选项
        CurraheeChoseDict=new Dictionary<int,CurraheeChoseItem>();
        // Builds ten troop choice cards. Card i gets soldier id i + 1, so the dictionary keys run
        // from 1 to 10, and the four UI reference lists must each hold at least ten items.
        for (int i = 0; i < 10; ++i)
        {
            CurraheeChoseItem chose = new CurraheeChoseItem();
            chose.cost = mUIReference.CurraheeChooseCostList[i];
            chose.gray = mUIReference.CurraheeChooseGrayList[i];
            chose.buildneed = mUIReference.CurraheeChooseBuildNeedList[i];
            List<Transform> children = HelperTool.GetChildrenTransform(mUIReference.CurraheeChooseItemList[i], false);
            chose.Level = HelperTool.FindChildTransform(children, "Level").GetComponent<UILabel>();
            chose.backgroundspr = HelperTool.FindChildTransform(children, "Backgroundspr").GetComponent<UISprite>();
            // These ids are compared against armytype in CurraheeChooseReflash. Cards with a
            // higher id than the allowed type are shown as locked.
            chose.soilder_id = i + 1;
            CurraheeChoseDict.Add(chose.soilder_id, chose);
        }


        //初始化状态机
        currahee_state = CURRAHEE_STATE.Empty_State;
    }

    //创建施法队列界面所有的BaseGameObject
    private void PracticeInit()
    {
        //创建新的
        mPracticeItem = new PracticeItem[5];
        // Unlike the troop screen, no element list is kept here; ShowHideMagicWishUIPanel toggles
        // the whole panel recursively instead.
        mPracticeItemList = new List<PracticeItem>();
        //要保存ngui所有的UIWidget depth 方便后面 点击其他地方关闭 或者 强制重置
        List<Transform> list = HelperTool.GetChildrenTransform(mUIReference.MagicWishUIPanel, false);
        // Both lookups search only the direct children of the magic panel.
        mPracticeTimePanel = HelperTool.FindChildTransform(list, "MagicTime Panel");
        mPracticeStopedLabel = HelperTool.FindChildTransform(list, "StopWishLabel");
        mPracticeStopedLabel.gameObject.SetActiveRecursively(false);
        
        //初始化 施法队列
        for (int i = 0; i < mPracticeItem.Length; ++i)
        {
            PracticeItem item = new PracticeItem();
            item.item = mUIReference.PracticeItemList[i];
            List<Transform> trans = HelperTool.GetChildrenTransform(item.item, true);
            item.item_element.AddRange(trans);
            // As on the troop screen, only slot 0 carries the progress slider and time label for
            // the head of the queue.
            if (i == 0)//第一个是用来算时间的
            {
                item.time_slider = HelperTool.FindChildTransform(trans, "bar").GetComponent<UISlider>();
                item.time_label = HelperTool.FindChildTransform(trans, "time").GetComponent<UILabel>();
            }
            item.count_label = HelperTool.FindChildTransform(trans, "count").GetComponent<UILabel>();
			item.IconSpr=HelperTool.FindChildTransform(trans, "IconSpr").GetComponent<UISprite>();
            item.reduceBtn = HelperTool.FindChildTransform(trans, "reduce").gameObject;
            //父对象贡献点击故这边先搞成不可见 就不响应点击了
            foreach (Transform tran in trans)
            {
                tran.gameObject.active = false;
            }

            mPracticeItem[i] = item;
        }

        //初始化 施法可选项
        MagicChoseDict = new Dictionary<int, MagicChoseItem>();
        // Builds five magic choice cards with Magic_id 1 to 5, used as dictionary keys and
        // compared against armytype when refreshing.
        for (int i = 0; i < 5; ++i)
        {
            MagicChoseItem chose = new MagicChoseItem();
            chose.cost = mUIReference.MagicChooseCostList[i];
            chose.gray = mUIReference.MagicChooseGrayList[i];
            chose.buildneed = mUIReference.MagicChooseBuildNeedList[i];
            List<Transform> children = HelperTool.GetChildrenTransform(mUIReference.MagicChooseItemList[i], false);
            chose.Level = HelperTool.FindChildTransform(children, "Level").GetComponent<UILabel>();
            chose.backgroundspr = HelperTool.FindChildTransform(children, "Backgroundspr").GetComponent<UISprite>();
            chose.Magic_id = i + 1;
            MagicChoseDict.Add(chose.Magic_id, chose);
        }


        //初始化状态机
        practice_state = PRACTICE_STATE.Empty_State;
    }

    //切换军队状态机
    private void ChangeCurraheeState(CURRAHEE_STATE state)
    {
        // The state value is read by CurraheeFinishUseCashReflash, so the button there only
        // refreshes while the state is Currahee_State.
        currahee_state = state;
    }

    //切换施法状态机
    private void ChangePracticeState(PRACTICE_STATE state)
    {
        practice_state = state;
    }

    //训练暂停提示 显示隐藏
    public void OpenCloseTrainStoped(bool isShow)
    {
        // The stopped hint and the countdown parts are mutually exclusive: showing the hint hides
        // the target object and the time panel, and hiding it shows them again.
        mTrainStopedLabel.gameObject.SetActiveRecursively(isShow);
        mTargetGo.gameObject.SetActiveRecursively(!isShow);
        mCurraheeTimePanel.gameObject.SetActiveRecursively(!isShow);
    }

    //施法暂停提示 显示隐藏
    public void OpenCloseMagicStoped(bool isShow)
    {
        // Same toggle for the magic screen, without a separate target object.
        mPracticeStopedLabel.gameObject.SetActiveRecursively(isShow);
        mPracticeTimePanel.gameObject.SetActiveRecursively(!isShow);
    }

    //打开军队界面
    public void OpenTheCurrahee(List<CntUserTrainInfo> scilist, System.DateTime scst, byte state, int totaltime)
    {
        // The order matters. The UI state and the troop state are both set before the queue is
        // filled, because later refreshes check both values.
        SetCurraheeTargetPopulationLabel(GameData.instance.PredictPeople, GameData.instance.Max_People);
        ChangeUIState(UI_State.Currahee_State);
        ChangeCurraheeState(CURRAHEE_STATE.Currahee_State);
        OpenCurrahee(scilist, scst, state, totaltime);
        ShowHideMainUIPanel(false);
    }

    //打开施法界面
    public void OpenTheAdvanceSkill(List<CntUserPracticeInfo> scilist, System.DateTime scst, byte state, int totaltime)
    {
        // The magic version sets the magic-count label, the AdvanceSkill UI state and
        // Practice_State before filling the queue from the server list.
        SetPracticeTargetPopulationLabel(GameData.instance.Magics, GameData.instance.Max_Magics);
        ChangeUIState(UI_State.AdvanceSkill_State);
        ChangePracticeState(PRACTICE_STATE.Practice_State);
        OpenPractice(scilist, scst, state, totaltime);
        ShowHideMainUIPanel(false);
    }

        //把结果数据显示到UI界面来
    private void OpenCurrahee(List<CntUserTrainInfo> scilist, System.DateTime scst, byte state, int totaltime)
    {
        // Shows the consume panel and the troop panel, then rebuilds the queue display from the
        // given list.
        OpenCloseConsumePanel(true);//closeforupdate
        ShowHideCurraheeUIPanel(true);
        OpenCurraheeAction(scilist, scst, state, totaltime);
    }

    //把结果数据显示到UI界面来
    private void OpenPractice(List<CntUserPracticeInfo> scilist, System.DateTime scst, byte state, int totaltime)
    {
        OpenCloseConsumePanel(true);//closeforupdate
        ShowHideMagicWishUIPanel(true);
        OpenPracticeAction(scilist, scst, state, totaltime);
    }

    //清除UI+状态机
    private void CloseCurrahee()
    {
        // Unlike CloseCurraheeStatePanel, this also resets the state machine to Empty_State, so
        // refreshes that check the state stop acting.
        ChangeCurraheeState(CURRAHEE_STATE.Empty_State);
        CloseCurraheeAction();
        OpenCloseConsumePanel(false);//closeforupdate
        ShowHideCurraheeUIPanel(false);  
        
        ShowHideMainUIPanel(true);
    }

    //清除UI+状态机
    private void ClosePractice()
    {
        ChangePracticeState(PRACTICE_STATE.Empty_State);
        ClosePracticeAction();
        OpenCloseConsumePanel(false);//closeforupdate
        ShowHideMagicWishUIPanel(false);
       
        ShowHideMainUIPanel(true);
    }


    //清除UI+状态机
    private void CloseCurraheeStatePanel()
    {
        // Hides the screen and clears its entries but leaves currahee_state as it was.
        CloseCurraheeAction();
        OpenCloseConsumePanel(false);//closeforupdate
        ShowHideCurraheeUIPanel(false);
        ShowHideMainUIPanel(true);        
    }

    //清除UI+状态机
    private void ClosePracticeStatePanel()
    {
        ClosePracticeAction();
        OpenCloseConsumePanel(false);//closeforupdate
        ShowHideMagicWishUIPanel(false);
        ShowHideMainUIPanel(true);
    }

     //打开军队信息界面
    private void OpenSoilderInfoPanelForTrainInfo(int id)
    {
        // Setting Info_State first stops CurraheeFinishUseCashReflash from touching the button
        // while the info panel is open.
        ChangeCurraheeState(CURRAHEE_STATE.Info_State);
       
        OpenSoilderInfoPanel(false, id);
        //隐藏时光倒流
        StartCoroutine(DelayHideCurraheeForInfo());//因为默认spring要前一帧存在才播动画....所有这边要把默认方式给屏蔽 延时1帧进行隐藏
    }

    //打开施法信息界面
    private void OpenMagicInfoPanelForPracticeInfo(int id)
    {
        // Setting Info_State first blocks MagicFinishUseCashReflash while the magic info panel is
        // open.
        ChangePracticeState(PRACTICE_STATE.Info_State);

        OpenMagicInfoPanel(false, id);
        //隐藏时光倒流
        StartCoroutine(DelayHidePracticeForInfo());//因为默认spring要前一帧存在才播动画....所有这边要把默认方式给屏蔽 延时1帧进行隐藏
    }

    //延时隐藏
    IEnumerator DelayHideCurraheeForInfo()
    {
        //详情可以打开了 把会打开 未打开中间这个 过渡 给隐藏了
        yield return 0;
        // Yielding 0 waits one frame in a Unity coroutine, so the info panel has opened before the
        // troop panel is moved away.
        ShowHideCurraheeForInfo(false);
    }

    //延时隐藏
    IEnumerator DelayHidePracticeForInfo()
    {
        //详情可以打开了 把会打开 未打开中间这个 过渡 给隐藏了
        yield return 0;
        // Runs one frame after the magic info panel opens, then moves the magic panel off screen.
        ShowHidePracticeForInfo(false);
    }


    //关闭军队信息界面
    private void HideSoilderInfoPanelForTrainInfo()
    {
        // Restores Currahee_State so button refreshes work again, closes the info panel and moves
        // the troop panel back on screen.
        ChangeCurraheeState(CURRAHEE_STATE.Currahee_State);      
        CloseSoilderInfoPanel();
        ShowHideCurraheeForInfo(true);

    }
    //关闭施法信息界面
    private void HideMagicInfoPanelForPracticeInfo()
    {
        // Restores Practice_State, closes the magic info panel and moves the magic panel back on
        // screen.
        ChangePracticeState(PRACTICE_STATE.Practice_State);
        CloseMagicInfoPanel();
        ShowHidePracticeForInfo(true);
    }

    //切换 军队界面 
    private void ShowHideCurraheeForInfo(bool isShow)
    {

        OpenCloseConsumePanel(isShow);//closeforupdate

        // The panel is moved to x = 2500 rather than deactivated, so its objects stay alive while
        // out of view; x = 0 brings it back.
        mUIReference.CurraheeUIPanel.transform.localPosition = new Vector3(isShow ? 0 : 2500, 0, -10);
    }
    //切换 军队界面 
    private void ShowHidePracticeForInfo(bool isShow)
    {
        OpenCloseConsumePanel(isShow); //closeforupdate

        mUIReference.MagicWishUIPanel.transform.localPosition = new Vector3(isShow ? 0 : 2500, 0, -10);
    }

    //打开军队训练界面
    private void OpenCurraheeAction(List<CntUserTrainInfo> scilist, System.DateTime scst, byte state, int totaltime)
    {
        //每次打开都情况所有item元素  不管加不加
        for (int i = 0; i < mCurraheeItem.Length; ++i)
        {
            // Hides every slot first, so slots left over from an earlier, longer queue don't stay
            // visible when the new list is shorter.
            foreach (Transform trans in mCurraheeItem[i].item_element)
            {
                trans.gameObject.active = false;
            }
        }
  
        // Resets the stopped hint; the head entry below may turn it on again.
        OpenCloseTrainStoped(false); 

        // Stays 0 when scilist is empty, which makes the total time and the cash cost zero.
        float residuetime = 0;
        //填充每个训练进度提示 3个 或者 5个
        for (int i = 0; i < scilist.Count; ++i)
        {
            // Each server record becomes a new entry holding its troop id and count, so repeated
            // ids in the list become separate entries here.
            CntUserTrainInfo citem = scilist[i];
            CurraheeItem cur_item = new CurraheeItem();
            // [from runtime-data] -[from scilist]
            cur_item.soilder_id = citem.TroopItemID;
            cur_item.soilder_count = citem.Num;

            // Only the first five entries get widgets. Later entries keep no slot, and the null
            // check on count_label below skips them.
            if (i < mCurraheeItem.Length)
            {
                // The slot index is the number of entries already in the list. When the list
                // starts empty this equals i, binding entry 0 to slot 0 and so on.
                ProcCurrheeItem(ref cur_item, mCurraheeItem[mCurraheeItemList.Count]);
            }

            if (cur_item.count_label != null)
            {
                cur_item.count_label.text = cur_item.soilder_count.ToString();
            }            
            
            //处理 计时框
            if (i == 0)
            {
                // The head entry is remembered as the unit in training; it is always bound to slot
                // 0, which has the time widgets.
                curTrainCurrahee = cur_item;

                // onecost is the build time of one unit of this troop at the level stored for its
                // building info.
                int onecost = TroopBattleAttributeConfig.TroopLevelDict[citem.TroopItemID][mGameData.BuildTroopInfoDict[citem.TroopItemID].Level].CreateTime;
                
                // Time elapsed since the head unit started, measured from the local game clock.
                System.TimeSpan scsttime = GameTimeManager.instance.Local_Time - scst;
                // When training is not stopped but more than one unit's build time has passed, the
                // head is drawn as finished and the stopped hint is shown. A stopped state always
                // takes the else branch.
                if (state != (byte)BUILD_STATE.Stop_State && (scsttime.TotalSeconds > onecost) )
                {
                    cur_item.time_label.text = HelperTool.IntSecondsToDHString(0);
                    cur_item.time_slider.sliderValue = 1;
                    
                    // In the finished case only the server total counts, with no extra time for
                    // the head unit.
                    residuetime = totaltime;                    
                    OpenCloseTrainStoped(true);
                }
                else
                {                    
                    // The label shows the elapsed seconds rounded up, and the slider fills by
                    // elapsed time over one unit's cost. For example, t = 15 and onecost = 60 give
                    // 0.25.
                    float t = (float)scsttime.TotalSeconds;                   
                    cur_item.time_label.text = HelperTool.IntSecondsToDHString(HelperTool.Ceil(t));
                    cur_item.time_slider.sliderValue = t / onecost;

                    // For example totaltime = 120, onecost = 60 and t = 30.5 give 149.5, which Ceil
                    // turns into a displayed total of 150.
                    residuetime = totaltime + onecost - t;                        
                }
            }
            // Every record is appended, including those beyond the five slots, so the list keeps
            // the whole queue.
            mCurraheeItemList.Add(cur_item);
        }
        
        


        //全部截止执行时间 和 总共需要支付的费用
        TrainCurraheeTotalTime = HelperTool.Ceil(residuetime);
        // Both the total-time label and the instant-finish cost come from the same remaining time.
        // The label gets the rounded-up integer, while the cash setter gets the float.
        SetCurraheeTotalTime(TrainCurraheeTotalTime);
        SetCurraheeNeedCash(residuetime);
    }

    //打开施法训练界面
    private void OpenPracticeAction(List<CntUserPracticeInfo> scilist, System.DateTime scst, byte state, int totaltime)
    {
        //每次打开都情况所有item元素  不管加不加
        for (int i = 0; i < mPracticeItem.Length; ++i)
        {
            // Clears all five magic slots before refilling, for the same reason as on the troop
            // screen.
            foreach (Transform trans in mPracticeItem[i].item_element)
            {
                trans.gameObject.active = false;
            }
        }

        // Resets the magic stopped hint before the head entry can turn it on again.
        OpenCloseMagicStoped(false);

        // Stays 0 for an empty list, so the time label and cost show zero.
        float residuetime = 0;
        //填充每个训练进度提示 3个 或者 5个
        for (int i = 0; i < scilist.Count; ++i)
        {
            CntUserPracticeInfo cur_info = scilist[i];
            PracticeItem cur_item = new PracticeItem();
            // [from runtime-data] -[from scilist]
            cur_item.Magic_id = cur_info.MagicItemID;
            cur_item.Magic_count = cur_info.Num;

            // Binding here uses index i directly. Entries past the fifth keep no widgets and skip
            // the count label below.
            if (i < mPracticeItem.Length)
            {
                ProcPracticeItem(ref cur_item, mPracticeItem[i]);
            }

            if (cur_item.count_label != null)
            {
                cur_item.count_label.text = cur_item.Magic_count.ToString();
            }
            
            //处理 计时框
            if (i == 0)
            {
                curPracticeMagic = cur_item;
                
                // One cast's creation time comes from the magic config at the level stored for
                // this magic's building info.
                int onecost = MagicInfoConfig.GetAttInfo(cur_info.MagicItemID, mGameData.BuildMagicInfoDict[cur_info.MagicItemID].Level).CreateTime;

                System.TimeSpan scsttime = GameTimeManager.instance.Local_Time - scst;
                // When not stopped and more than one cast's time has elapsed, the head is drawn
                // complete and the stopped hint appears.
                if (state != (byte)BUILD_STATE.Stop_State && (scsttime.TotalSeconds > onecost) )
                {
                    cur_item.time_label.text = HelperTool.IntSecondsToDHString(0);
                    cur_item.time_slider.sliderValue = 1;

                    // In the finished case the remaining time is just the server total.
                    residuetime = totaltime;
                    OpenCloseMagicStoped(true);
                }
                else
                {
                    // The label shows elapsed seconds rounded up, and the slider shows the
                    // fraction of one cast done.
                    float t = (float)scsttime.TotalSeconds;
                    cur_item.time_label.text = HelperTool.IntSecondsToDHString(HelperTool.Ceil(t));
                    cur_item.time_slider.sliderValue = t / onecost;

                    // For example totaltime = 90, onecost = 30 and t = 10 give 110 seconds, which
                    // sets both the total-time label and the instant-finish cost.
                    residuetime = totaltime + onecost - t;
                }
            }
            // All records are kept in the list, bound or not.
            mPracticeItemList.Add(cur_item);
        }
        
        


        //全部截止执行时间 和 总共需要支付的费用
        PracticeMagicTotalTime = HelperTool.Ceil(residuetime);
        // The rounded-up seconds go to the label, while the cash setter receives the unrounded
        // float.
        SetPracticeTotalTime(PracticeMagicTotalTime);
        SetPracticeNeedCash(residuetime);
    }

    
    //选择军队界面 刷新 {1,2,3,4(,5)}
    public void CurraheeChooseReflash(int curtrain, int trainqueuelength, int armytype)
    {
        //只有 当前训练的人数+选择人数 <= 总共训练人数 和 当前权限允许的 和 
        //  钱 和  当前占用人口数 和 

        int alltrainvalue = trainqueuelength - curtrain;

        // Walks every troop card. Each card is updated in place: price, level text, gray state and
        // lock text.
        var item = CurraheeChoseDict.GetEnumerator();
        while (item.MoveNext())
        {
            CurraheeChoseItem cache_item = item.Current.Value;
            // A level of 0 is raised to 1, so price and level text are taken from level 1.
            byte level = mGameData.BuildTroopInfoDict[cache_item.soilder_id].Level;
            if (level <= 0)
            {
                level = 1;
            }
            // The price is cached on the card and shown as its cost text.
            cache_item.price = TroopBattleAttributeConfig.GetInfo(cache_item.soilder_id, level).Price;
            cache_item.cost.text = cache_item.price.ToString();
            
            cache_item.Level.text=level.ToString();

            // A card is grayed when its id is above armytype, when its population is above the
            // free queue room, or when its price is above the crystal balance. For example, a
            // queue length of 20 with 17 in training leaves 3, so a troop of population 5 is
            // grayed.
            if ((cache_item.soilder_id > armytype) 
                || (alltrainvalue < TroopDescribeConfig.GetInfo(cache_item.soilder_id).Population) 
                || (cache_item.price > mGameData.Crystal))
            {
                cache_item.gray.ShowGrayScale();
            }
            else
            {
                cache_item.gray.ShowNormal();
            }

            
            // The lock is based on armytype alone. A locked card gets the alternate background and
            // a requirement text, with the card's id put into language text 150025. Unlocked cards
            // hide that text.
            if (cache_item.soilder_id > armytype)//base2.1
            {
                cache_item.backgroundspr.spriteName = "soldier_frame_BG_3";
                List<int> lockparams=new List<int>();
                lockparams.Add(cache_item.soilder_id);
                cache_item.buildneed.text = ConvertReplaceString(LanguageConfig.GetText(150025),lockparams);
                cache_item.buildneed.gameObject.SetActiveRecursively(true);
            }
            else
            {
                cache_item.backgroundspr.spriteName = "soldier_frame_BG";
                cache_item.buildneed.gameObject.SetActiveRecursively(false);
            }
        }
    }
    
    //选择施法界面 刷新 {1,2,3,4}
    public void MagicChooseReflash(int curtrain, int trainqueuelength, int armytype)
    {
        //只有 当前训练的人数+选择人数 <= 总共训练人数 和 当前权限允许的 和 
        //  钱 和  当前占用人口数 和 

        int alltrainvalue = trainqueuelength - curtrain;

        // Walks every magic card and refreshes price, level, gray state and lock text.
        var item = MagicChoseDict.GetEnumerator();
        while (item.MoveNext())
        {
            MagicChoseItem cache_item = item.Current.Value;
            // A level of 0 is treated as 1 for price lookup and display.
            byte level = mGameData.BuildMagicInfoDict[cache_item.Magic_id].Level;
            if (level <= 0)
            {
                level = 1;
            }
            cache_item.price = MagicInfoConfig.GetAttInfo(cache_item.Magic_id, level).Price;
            cache_item.cost.text = cache_item.price.ToString();

            cache_item.Level.text = level.ToString();

            // Same three conditions as for troops, except the price is checked against Gold
            // instead of Crystal.
            if ((cache_item.Magic_id > armytype)
                || (alltrainvalue < MagicInfoConfig.GetDesInfo(cache_item.Magic_id).Population)
                || (cache_item.price > mGameData.Gold))
            {
                cache_item.gray.ShowGrayScale();
            }
            else
            {
                cache_item.gray.ShowNormal();
            }



            // Cards above armytype show the locked background and language text 150030 with the
            // magic id put in.
            if (cache_item.Magic_id > armytype)//base2.1
            {
                cache_item.backgroundspr.spriteName = "soldier_frame_BG_3";
                List<int> lockparams = new List<int>();
                lockparams.Add(cache_item.Magic_id);
                cache_item.buildneed.text = ConvertReplaceString(LanguageConfig.GetText(150030), lockparams);
                cache_item.buildneed.gameObject.SetActiveRecursively(true);
            }
            else
            {
                cache_item.backgroundspr.spriteName = "soldier_frame_BG";
                cache_item.buildneed.gameObject.SetActiveRecursively(false);
            }
        }
    }

    //军队界面立即完成的钻石消耗按钮 状态发生变化 的处理 参数只有当前的 队列训练人数
    public void CurraheeFinishUseCashReflash(int train_count)
    {
        //养成界面 +  训练界面
        if (mCurState == UI_State.Currahee_State&&currahee_state==CURRAHEE_STATE.Currahee_State)
        {
            //当前的人口数 + 队列训练人数 <= 总共应该拥有的人口数 &&  当前训练队列人数不为0
            if ((mGameData.People + train_count > mGameData.Max_People) || train_count == 0)
            {
                // The instant-finish button is grayed when the queue would push people past the
                // maximum, or when nothing is queued. For example, People 48 + 3 queued >
                // Max_People 50 grays it.
                mUIReference.CurraheeUseCashBtn.ShowGrayScale();
            }
            else
            {
                mUIReference.CurraheeUseCashBtn.ShowNormal();
            }
        }
    }

    //军队界面立即完成的钻石消耗按钮 状态发生变化 的处理 参数只有当前的 队列训练人数
    public void MagicFinishUseCashReflash(int practice_count)
    {
        //养成界面 +  训练界面
        if (mCurState == UI_State.AdvanceSkill_State && practice_state == PRACTICE_STATE.Practice_State)
        {
            //当前的人口数 + 队列训练人数 <= 总共应该拥有的人口数 &&  当前训练队列人数不为0
            if ((mGameData.Magics + practice_count > mGameData.Max_Magics) || practice_count == 0)
            {
                // Grayed when current magics plus those queued exceed Max_Magics, or when the
                // queue is empty.
                mUIReference.MagicUseCashBtn.ShowGrayScale();
            }
            else
            {
                mUIReference.MagicUseCashBtn.ShowNormal();
            }
        }
    }    
    
    //立即完成  价格刷新 参数是 执行时间 
    public void FinishTotalTimeCash(int totaltime)
    {
        //全部截止执行时间 和 总共需要支付的费用
        SetCurraheeTotalTime(totaltime);
        // The same integer seconds drive both the time label and the cash cost.
        SetCurraheeNeedCash(totaltime);
    }

    //立即完成  价格刷新 参数是 执行时间 
    public void FinishMagicTotalTimeCash(int totaltime)
    {
        //全部截止执行时间 和 总共需要支付的费用
        SetPracticeTotalTime(totaltime);
        // Updates the magic total time and the instant-finish cost from one seconds value.
        SetPracticeNeedCash(totaltime);
    }

    //军队界面 item 面板清0
    private void CloseCurraheeAction()
    {               
        //mCurraheeItem  肯定存在 
        for (int i = 0; i < mCurraheeItemList.Count; ++i)
        {
            // Only entries in the live list are hidden. Their item_element refers to the bound
            // slot's elements, so this hides the used slots.
            CurraheeItem item = mCurraheeItemList[i];
            if (item.item_element != null)//元素肯定存在啦
            {
                foreach (Transform trans in item.item_element)
                {
                    trans.gameObject.active = false;
                }
            }
        }
        // Clearing the list means the next open or add starts binding from slot 0 again.
        mCurraheeItemList.Clear();        
    }

    //施法界面 item 面板清0
    private void ClosePracticeAction()
    {
        //mCurraheeItem  肯定存在 
        for (int i = 0; i < mPracticeItemList.Count; ++i)
        {
            PracticeItem item = mPracticeItemList[i];
            if (item.item_element != null)//元素肯定存在啦
            {
                foreach (Transform trans in item.item_element)
                {
                    trans.gameObject.active = false;
                }
            }
        }
        // Empties the magic queue list after hiding the slots it used.
        mPracticeItemList.Clear();
    }

    //显示隐藏 军队界面&& 状态机
    private void ShowHideCurraheeUIPanel(bool isShow)
    {
        //Currahee act控制 不打开ngui 那种=以前的 +市场界面
        foreach (Transform trans in CurraheeUIElement)
        {
            // Toggles every transform saved in CurraheeUIElement at init, which includes the slot
            // elements.
            trans.gameObject.active = isShow;
        }

        // The panel is also moved off screen to x = 2500 when hidden.
        mUIReference.CurraheeUIPanel.transform.localPosition = new Vector3(isShow ? 0 : 2500, 0, -10);
    }

    //显示隐藏 施法界面&& 状态机
    private void ShowHideMagicWishUIPanel(bool isShow)
    {
        // The magic panel is toggled recursively as a whole and moved to 0 or 2500.
        mUIReference.MagicWishUIPanel.gameObject.SetActiveRecursively(isShow);

        mUIReference.MagicWishUIPanel.transform.localPosition = new Vector3(isShow ? 0 : 2500, 0, -10);
    }

    //UI界面直接通过Train按钮 点击该动作 切换界面元素
    private void TrainOneCurraheeSoilder(int id)
    {
        //base2.0...新手引导 军队界面屏蔽所有训练界面的按钮 除了点击add这一个弹出选择界面
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickTrainSoldiersBtn)) return;

        //外面还是需要发送点击1次 训练界面相关数据 的命令
        NewbieGuideResponse(OperationEnum.eOpe_ClickTrainSoldiersBtn);

        //先去页面元素进行修改 再发送消息(方便设计)
        if (BuildingManager.instance.TrainOneCurraheeSoilder(id))
        {
            // The UI entry is added only when BuildingManager accepts the training. The newbie
            // guide step and the population label below still run either way.
            AddCurraheeSoilder(id);
        }

        //确定 操作流程 里面如果有变化的军队 添加自动完成军队 将  mNewbie_Guide2_State 设置成下一个流程状态
        NewbieGuideTrainOneCurraheeSoilder(id);

        // Refreshes the predicted-population label after the possible add.
        SetCurraheeTargetPopulationLabel(GameData.instance.PredictPeople, GameData.instance.Max_People);//closeforupdate
    }

    /// <summary>
    /// Adds a magic to the displayed queue only if BuildingManager accepts the cast.
    /// </summary>
    private void PracticeOneMagic(int id)
    {
        // Unlike troop training, no newbie guide checks or label refresh happen here.
        if (BuildingManager.instance.PracticeOneMagic(id))
        {
            AddPracticeMagic(id);
        }
    }

    //UI界面直接通过reduce按钮 点击该动作 切换界面元素
    private void ReduceOneCurraheeSoilder(int id)
    {
        //先进行数据的整理 ... 再进行画面的变礼
        ReduceCurraheeSoilderData(id);
        // ReduceCurraheeSoilderData must run first: it looks the id up in mCurraheeItemList, and
        // this call may remove that entry, after which the data-side reduce would not be sent.
        ReduceCurraheeSoilder(id);
        SetCurraheeTargetPopulationLabel(GameData.instance.PredictPeople, GameData.instance.Max_People);//closeforupdate
    }

    //UI界面直接通过减少 按钮 点击该动作 切换界面元素
    private void ReduceOnePracticeMagic(int id)
    {
        // Data first, then display, for the same reason as with troops: the data lookup needs the
        // entry still in the list.
        ReducePracticeMagicData(id);
        ReducePracticeMagic(id);
    }

    //UI界面直接通过Train按钮 添加队列
    private void AddCurraheeSoilder(int id)
    {
        // Any entry with the same id absorbs the new unit, not only the last one, so the queue
        // never holds two entries for one troop id.
        foreach (CurraheeItem value in mCurraheeItemList)
        {
            if (value.soilder_id == id)
            {
                value.soilder_count++;
                if (value.count_label != null)
                {
                    value.count_label.text = value.soilder_count.ToString();
                }

                return;
            }
        }

        //如果没找到相同情况的item 则新建一个新的
        CurraheeItem item = null;
        // No existing entry was found, so a new one starts with a count of 1.
        item = new CurraheeItem();
        item.soilder_id = id;
        item.soilder_count = 1;

        // The new entry is bound to the next free slot only while fewer than five entries exist.
        // Later entries stay unbound until removals shift them up.
        if (mCurraheeItemList.Count < mCurraheeItem.Length)
        {
            ProcCurrheeItem(ref item, mCurraheeItem[mCurraheeItemList.Count]);
        }

        if (item.count_label != null)
        {
            item.count_label.text = item.soilder_count.ToString();
        }

        //这边是要特殊处理  当前第一的进度条是否要归0 和 设置当前第一个进度条实际上是当前的训练时间
        if (mCurraheeItemList.Count == 0)
        {//当前的训练队列数量为0

            // The first entry in an empty queue becomes the unit in training.
            curTrainCurrahee = item;
        }

        mCurraheeItemList.Add(item);
    }
     
    //UI界面直接通过Train按钮 添加队列
    private void AddPracticeMagic(int id)
    {
        // A magic already in the queue has its count raised in place, and its label is updated if
        // it holds a slot.
        foreach (PracticeItem value in mPracticeItemList)
        {
            if (value.Magic_id == id)
            {
                value.Magic_count++;
                if (value.count_label != null)
                {
                    value.count_label.text = value.Magic_count.ToString();
                }

                return;
            }
        }

        //如果没找到相同情况的item 则新建一个新的
        PracticeItem item = null;
        item = new PracticeItem();
        item.Magic_id = id;
        item.Magic_count = 1;

        // Binds to the slot matching the new entry's position, but only while a slot is free.
        if (mPracticeItemList.Count < mPracticeItem.Length)
        {
            ProcPracticeItem(ref item, mPracticeItem[mPracticeItemList.Count]);
        }

        if (item.count_label != null)
        {
            item.count_label.text = item.Magic_count.ToString();
        }

        //这边是要特殊处理  当前第一的进度条是否要归0 和 设置当前第一个进度条实际上是当前的训练时间
        if (mPracticeItemList.Count == 0)
        {//当前的训练队列数量为0

            // An entry added to an empty queue becomes the current cast.
            curPracticeMagic = item;
        }

        mPracticeItemList.Add(item);
    }     

    //UI界面直接通过reduce按钮移出队列
     private void ReduceCurraheeSoilder(int id)
    {
        // Stays -1 when the id is not found or its count is still positive.
        int removeindex = -1;
        for (int i = 0; i < mCurraheeItemList.Count; ++i)
        {
            CurraheeItem item = mCurraheeItemList[i];
            if (item.soilder_id == id)
            {
                item.soilder_count--;
                // Only when the count reaches 0 is the entry removed. Otherwise the label shows
                // the new count and the method returns without rebinding.
                if (item.soilder_count <= 0)
                {
                    removeindex = i;
                }
                else
                {
                    // Assumes the entry has a slot; an entry past the fifth has no count label
                    // here.
                    item.count_label.text = item.soilder_count.ToString();
                    return;
                }

                break;
            }
        }

        if (removeindex >= 0)
        {
            mCurraheeItemList.RemoveAt(removeindex);
        }

        // After a removal, every entry is rebound to the slot at its new index, shifting later
        // entries up and binding one that had no slot before.
        for (int i = 0; i < mCurraheeItemList.Count; ++i)
        {
            CurraheeItem item = mCurraheeItemList[i];
            if (i < mCurraheeItem.Length)
            {
                ProcCurrheeItem(ref item, mCurraheeItem[i]);
            }
        }

        if (mCurraheeItemList.Count < mCurraheeItem.Length)
        {
            // Hides the slots past the end of the list. For example, 3 entries leave count = 2, so
            // slots 3 and 4 are hidden.
            int count = mCurraheeItem.Length - mCurraheeItemList.Count;
            for (int i = mCurraheeItemList.Count; i < (mCurraheeItemList.Count + count); ++i)
            {
                foreach (Transform trans in mCurraheeItem[i].item_element)
                {
                    trans.gameObject.active = false;
                }
            }
        }

        if (mCurraheeItemList.Count > 0)
        {
            // The new head is bound to slot 0. Its count and its stored lefttime are redrawn in
            // the time label.
            curTrainCurrahee = mCurraheeItemList[0];
            curTrainCurrahee.count_label.text = curTrainCurrahee.soilder_count.ToString();
            curTrainCurrahee.time_label.text = HelperTool.IntSecondsToDHString(curTrainCurrahee.lefttime);

        }
        else
        {
            // An empty queue hides the stopped hint and shows the countdown parts again.
            UIMain.instance.OpenCloseTrainStoped(false);
        }
    }

    //UI界面直接通过reduce按钮移出队列
    private void ReducePracticeMagic(int id)
    {
        // Finds the first entry with the id and lowers its count. At 0 the entry is removed, and
        // the queue is rebound below.
        int removeindex = -1;
        for (int i = 0; i < mPracticeItemList.Count; ++i)
        {
            PracticeItem item = mPracticeItemList[i];
            if (item.Magic_id == id)
            {
                item.Magic_count--;
                if (item.Magic_count <= 0)
                {
                    removeindex = i;
                }
                else
                {
                    item.count_label.text = item.Magic_count.ToString();
                    return;
                }

                break;
            }
        }

        if (removeindex >= 0)
        {
            mPracticeItemList.RemoveAt(removeindex);
        }

        // Rebinds every remaining entry to the slot at its index, moving later magics up.
        for (int i = 0; i < mPracticeItemList.Count; ++i)
        {
            PracticeItem item = mPracticeItemList[i];
            if (i < mPracticeItem.Length)
            {
                ProcPracticeItem(ref item, mPracticeItem[i]);
            }
        }

        if (mPracticeItemList.Count < mPracticeItem.Length)
        {
            // Hides the trailing slots no longer covered by the list.
            int count = mPracticeItem.Length - mPracticeItemList.Count;
            for (int i = mPracticeItemList.Count; i < (mPracticeItemList.Count + count); ++i)
            {
                foreach (Transform trans in mPracticeItem[i].item_element)
                {
                    trans.gameObject.active = false;
                }
            }
        }

        if (mPracticeItemList.Count > 0)
        {
            // The new head takes slot 0 and shows its count and lefttime.
            curPracticeMagic = mPracticeItemList[0];
            curPracticeMagic.count_label.text = curPracticeMagic.Magic_count.ToString();
            curPracticeMagic.time_label.text = HelperTool.IntSecondsToDHString(curPracticeMagic.lefttime);

        }
        else
        {
            // With nothing queued, the magic stopped hint is hidden.
            UIMain.instance.OpenCloseMagicStoped(false);
        }
    }

    //UI界面直接通过reduce按钮移出队列
    private void ReduceCurraheeSoilderData(int id)
    {
        // The data-side reduce is sent only if the id is present in the displayed queue.
        foreach (CurraheeItem value in mCurraheeItemList)
        {
            if (value.soilder_id == id)
            {
                BuildingManager.instance.ReduceOneCurraheeSoilder(value.soilder_id);
                return;
            }
        }
    }

    //UI界面直接通过对应id的"-按钮" 移出数据队列
    private void ReducePracticeMagicData(int id)
    {
        // Sends the magic reduce to BuildingManager only for an id present in the displayed list.
        foreach (PracticeItem value in mPracticeItemList)
        {
            if (value.Magic_id== id)
            {
                BuildingManager.instance.ReduceOneMagic(value.Magic_id);
                return;
            }
        }
    }

    //UI界面直接训练完完成一个
    public void FinishOneCurraheeSoilder(int needtime)
    {
        // Ignored unless the troop screen is the current UI state, so the list is only edited
        // while it is on show.
        if (mCurState != UI_State.Currahee_State)
        {
            return;
        }
        
        //消除第一个之后就相当于 减1个 在进行来一遍
        mCurraheeItemList.RemoveAt(0);

        // The entry at the front is dropped as a whole, whatever its count, so the list must hold
        // at least one entry. Then every remaining entry is rebound to the slot at its new index.
        CurraheeItem item = null;
        //重绘
        for (int i = 0; i < mCurraheeItemList.Count; ++i)
        {
            item = mCurraheeItemList[i];
            if (i < mCurraheeItem.Length)
            {
                ProcCurrheeItem(ref item, mCurraheeItem[i]);
            }
        }

        // Slots beyond the shortened list are hidden.
        if (mCurraheeItemList.Count < mCurraheeItem.Length)
        {
            int count = mCurraheeItem.Length - mCurraheeItemList.Count;
            for (int i = mCurraheeItemList.Count; i < (mCurraheeItemList.Count + count); ++i)
            {
                foreach (Transform trans in mCurraheeItem[i].item_element)
                {
                    trans.gameObject.active = false;
                }
            }
        }
        // The next entry, if any, becomes the unit in training. When the list is empty,
        // curTrainCurrahee keeps its old value.
        if (mCurraheeItemList.Count > 0)
        {
            curTrainCurrahee = mCurraheeItemList[0];
        }
    }

    //UI界面直接施法完完成一个
    public void FinishOneMagic(int needtime)
    {
        // Only acts while the magic screen is the current UI state.
        if (mCurState != UI_State.AdvanceSkill_State)
        {
            return;
        }

        //消除第一个之后就相当于 减1个 在进行来一遍
        mPracticeItemList.RemoveAt(0);

        // Drops the front entry and rebinds the rest from slot 0, in the same way as the troop
        // version.
        PracticeItem item = null;
        //重绘
        for (int i = 0; i < mPracticeItemList.Count; ++i)
        {
            item = mPracticeItemList[i];
            if (i < mPracticeItem.Length)
            {
                ProcPracticeItem(ref item, mPracticeItem[i]);
            }
        }

        // Hides slots left uncovered after the shift.
        if (mPracticeItemList.Count < mPracticeItem.Length)
        {
            int count = mPracticeItem.Length - mPracticeItemList.Count;
            for (int i = mPracticeItemList.Count; i < (mPracticeItemList.Count + count); ++i)
            {
                foreach (Transform trans in mPracticeItem[i].item_element)
                {
                    trans.gameObject.active = false;
                }
            }
        }
        if (mPracticeItemList.Count > 0)
        {
            // The new head becomes the current cast. An empty list leaves curPracticeMagic
            // unchanged.
            curPracticeMagic = mPracticeItemList[0];
        }
    }
}
