/*
 * Builds and drives the war-time UI of UIMain: entering a war lays out a row of dispatchable unit
 * buttons, tracks which one is selected, and counts units down as they are used. It also shows a
 * cup that only ever steps up (copper, silver, gold), queueing cups that arrive mid-animation and
 * ending the war when gold lands. It fills the enemy info panel and the countdown digits, handles
 * going back home, and opens the world and stage select panels and the paid retry of a stage
 * fight. Unit buttons are cached in WarSoilderItemDict and shown through WarSoilderItemUseList.
 * Cup playback is gated by isLockAnim, nowWarCup and the AttackWarCupAnimations queue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using dataprotocol;

public partial class UIMain : MonoBehaviour
{
    public void StartWar()
    {
        // Shrinks the cup's click collider to nothing, so a gold cup left over from an earlier war
        // cannot catch taps; it is enlarged again only when a gold cup finishes.
        mUIReference.AttakCupColider.size = Vector3.zero;

        OnStartWar();

        TextManager.instance.SetShowTextState(ShowTextState.eShowText_Stay, false);

        PopPromptMessage(130205);
        ArmyManager.CreateInstance();

        mUIReference.ScrollUICamera.localPosition = Vector3.zero;

        OpenCloseScrollUI(true);

        WarInit();

        OpenCloseWarUIPanel(true);

        // The layout cursor goes back to the row start before any button is added, because
        // AddWarSoilderItem places each button at the cursor and then moves it right.
        curWarCurraheePosi = WarCurraheeStartPosi;
        Dictionary<int, CntUserTroopInfo>.Enumerator troop_enum = mGameData.BuildTroopInfoDict.GetEnumerator();
        while (troop_enum.MoveNext())
        {
            CntUserTroopInfo item = troop_enum.Current.Value;
            if (item.Num > 0)
            {
                AddWarSoilderItem(item.TroopItemID, item.Num);
            }
        }
        Dictionary<int, dataprotocol.CntUserMagicInfo>.Enumerator magic_enum = mGameData.BuildMagicInfoDict.GetEnumerator();
        while (magic_enum.MoveNext())
        {
            CntUserMagicInfo item = magic_enum.Current.Value;
            if (item.Num > 0)
            {
                // Magic ids are offset by 20 and beasts by 30 so that all three kinds share one
                // dictionary key space. AddWarSoilderItem reads keys up to 20 as troops, 21–30 as
                // magic and higher ones as beasts, so magic item 3 becomes key 23.
                AddWarSoilderItem(item.MagicItemID + 20, item.Num);
            }
        }
        Dictionary<int, dataprotocol.CntUserBeastInfo>.Enumerator beast_enum = mGameData.BeastOutInfoDict.GetEnumerator();
        while (beast_enum.MoveNext())
        {
            dataprotocol.CntUserBeastInfo bi = beast_enum.Current.Value;
			UnityEngine.Debug.Log( "bi.BeastID=" + bi.BeastID );
			// Each beast sent out gets one button with a count of 1.
			AddWarSoilderItem(bi.BeastID + 30, 1);
        }

        // The find-enemy cost grows with the house level: level 4 gives 4 * 50 + 30 = 230.
        SetFindEnemyCost(mGameData.GetHouseBuildInfo().Level * 50 + 30);

        ReflashWarProportion(GameData.instance.GetWarPercentage());

        ChangeScorllStage(UIMain.ScorllState.eSS_Shop);
        OpenCloseScrollCamera(true);
        ChangeUIState(UIMain.UI_State.War_State);
        OpenCloseOpenAccountBindBtn(false);
    }

    /// <summary>
    /// Shows one unit button for soilder_id with count uses. The button's object is built once,
    /// from the template WarSoilderItemList[31], and then cached in WarSoilderItemDict, so later
    /// wars reuse it. It is placed at curWarCurraheePosi and added to WarSoilderItemUseList, and
    /// the first button added to an empty list becomes the selection.
    /// </summary>
    void AddWarSoilderItem(int soilder_id, int count)
    {
        WarSoilderItem item;
        if (WarSoilderItemDict.ContainsKey(soilder_id))
        {
            item = WarSoilderItemDict[soilder_id];
        }
        else
        {
            // Building a new button needs the template's children named "1", "Select", "Level" and
            // "Sprite", since the results are used with no null check.
            GameObject obj = HelperTool.InstanceObject(mUIReference.WarSoilderItemList[31].gameObject);
            obj.name = soilder_id.ToString();
            item = new WarSoilderItem();
            item.soilder_id = soilder_id;
            item.item = obj.transform;
            item.ItemElement = new List<Transform>();

            List<Transform> child_list = HelperTool.GetChildrenTransform(item.item, true);
            item.count_label = HelperTool.FindChildTransform(child_list, "1").GetComponent<UILabel>();
            item.select = HelperTool.FindChildTransform(child_list, "Select");
            item.level = HelperTool.FindChildTransform(child_list, "Level").GetComponent<UILabel>();
            item.icon = HelperTool.FindChildTransform(child_list, "Sprite").GetComponent<UISprite>();

            // All children are kept so the loop below can switch each one back on when a cached
            // button is reused.
            item.ItemElement.AddRange(child_list);

            WarSoilderItemDict.Add(item.soilder_id, item);
        }

        foreach (var obj in item.ItemElement)
        {
            obj.active = true;
        }

        // Clears the grey look a button got when its count reached zero in an earlier war.
        item.item.GetComponent<UIGrayscale>().ShowNormal();

        item.soilder_count = count;
        item.count_label.text = "x" + count.ToString();

        item.item.parent = mUIReference.ShopListPanel;
        item.item.localPosition = curWarCurraheePosi;
        item.select.gameObject.active = false;

        // Decodes the key offset applied in StartWar: key 23 reads level from
        // BuildMagicInfoDict[3], and key 31 reads level and icon from BeastOutInfoDict[1]. The
        // matching GameData entry must exist or the lookup throws.
        if (soilder_id <= 20)
        {
            item.level.text = GameData.instance.BuildTroopInfoDict[soilder_id].Level.ToString();
        }
        else if (soilder_id <= 30)
        {
            item.level.text = GameData.instance.BuildMagicInfoDict[soilder_id - 20].Level.ToString();
        }
        else
        {
            item.level.text = GameData.instance.BeastOutInfoDict[soilder_id - 30].Level.ToString();
            item.icon.spriteName = GameData.instance.BeastOutInfoDict[soilder_id - 30].Icon ;
        }

        // Buttons are spaced 110 units apart along x.
        curWarCurraheePosi.x += 110f;

		// Only the first button of each war is auto-selected. ArmyManager is told which unit to
		// create, which needs ArmyManager.CreateInstance to have run, as StartWar does first.
		if (WarSoilderItemUseList.Count == 0)
		{
			curSelectSoilderItem = item;
			item.select.gameObject.active = true;

			ArmyManager.instance.ChangeCreateID(soilder_id);

			NewbieGuideResponse(OperationEnum.eOpe_ClickSelectDispatchTroops);
		}

        WarSoilderItemUseList.Add(item);
    }

    /// <summary>
    /// Hands every shown button back to the hidden container and empties the use list.
    /// WarSoilderItemDict keeps the buttons, so AddWarSoilderItem can reuse them next war.
    /// </summary>
    void CloseWarSoilderItem()
    {
        foreach (var item in WarSoilderItemUseList)
        {
            item.item.parent = mUIReference.WarSoilderItemContainer;
            item.item.localPosition = Vector3.zero;
        }

        WarSoilderItemUseList.Clear();

    }

    void HideWarSoilderUIPanel()
    {
        if (null != WarSoilderItemUseList)
        {
            CloseWarSoilderItem();
        }

        OpenCloseWarUIPanel(false);

        OpenCloseScrollCamera(false);

    }

    /// <summary>
    /// A closed panel is moved 2500 units off to the side as well as deactivated.
    /// </summary>
    void OpenCloseWarUIPanel(bool isOpen)
    {
        mUIReference.WarUIPanel.gameObject.SetActiveRecursively(isOpen);

        mUIReference.WarUIPanel.localPosition = new Vector3(isOpen ? 0 : 2500, 0, 0);
    }

    /// <summary>
    /// Moves the selection to the cached button with key id, which must already be in
    /// WarSoilderItemDict. Picking the current unit again does nothing. The newbie guide can block
    /// the change; if it doesn't, it is told the click happened before the change is made.
    /// </summary>
    void ChangeWarSoilderItem(int id)
    {
        if (curSelectSoilderItem.soilder_id == id)
        {
            return;
        }

        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickSelectDispatchTroops))
        {
            return;
        }
        NewbieGuideResponse(OperationEnum.eOpe_ClickSelectDispatchTroops);


        // The old selection's scale is reset to 1 because something else may have enlarged it.
        curSelectSoilderItem.item.localScale = new Vector3(1f, 1f, 1f);
        curSelectSoilderItem.select.gameObject.active = false;

        curSelectSoilderItem = WarSoilderItemDict[id];
        curSelectSoilderItem.select.gameObject.active = true;

        ArmyManager.instance.ChangeCreateID(id);
    }

    /// <summary>
    /// Uses one of the selected unit only if the server's soildernum equals the local count times
    /// key. With 5 left and key 2 the server must report 10. Any other value restarts the session
    /// through DataExceptionForReStart, and nothing happens at all when the local count is already
    /// zero.
    /// </summary>
    public void UseWarSoilderItem(int soildernum, int key)
    {
        if (curSelectSoilderItem.soilder_count > 0) //存活大于0 则客户端自动使用 修改本地数据
        {
            if (soildernum == curSelectSoilderItem.soilder_count * key) //如果服务器给的数量和本地客户端自动使用的部队数量一致
            {
                curSelectSoilderItem.soilder_count--;
                curSelectSoilderItem.count_label.text = "x" + curSelectSoilderItem.soilder_count;

                // A button that reaches zero is greyed and stays greyed until AddWarSoilderItem
                // reuses it.
                if (curSelectSoilderItem.soilder_count <= 0)
                {
                    curSelectSoilderItem.item.GetComponent<UIGrayscale>().ShowGrayScale();
                }
            }
            else
            {
                NetControl.instance.DataExceptionForReStart();
            }
        }
    }

    /// <summary>
    /// Same countdown as the overload above, with no server check.
    /// </summary>
    public void UseWarSoilderItem()
    {
        if (curSelectSoilderItem.soilder_count > 0) //存活大于0 则客户端自动使用 修改本地数据
        {
            curSelectSoilderItem.soilder_count--;
            curSelectSoilderItem.count_label.text = "x" + curSelectSoilderItem.soilder_count;

            if (curSelectSoilderItem.soilder_count <= 0)
            {
                curSelectSoilderItem.item.GetComponent<UIGrayscale>().ShowGrayScale();
            }
        }
    }

    /// <summary>
    /// Takes a whole percentage: 75 sets the bar to 0.75 and the label to "75%". Dividing by 100f
    /// keeps the result from being truncated by integer division.
    /// </summary>
    public void ReflashWarProportion(int vaule)
    {
        mUIReference.AttackProportionBar.sliderValue = vaule / 100f;
        mUIReference.ProportionNum.text = vaule + "%";
    }
    /// <summary>
    /// Shows a cup only when it is an upgrade over nowWarCup (0 none, 1 copper, 2 silver, 3 gold);
    /// any other call returns. While a cup animation holds isLockAnim, the new cup is queued with
    /// the current nowWarCup instead. Playing a cup moves it from the centre to the corner and
    /// shrinks it after 0.5 s. At 0.8 s LockWarCupAnimal unlocks and plays the next queued cup, and
    /// for gold the war-over handler runs at 1 s. warType 2 uses the pass cup object and pass
    /// handlers.
    /// </summary>
    public void ShowAttackWarCup(WarReportCupType cupType,int warType,WarManager warManager,PassManager passManager)
    {
        AttackWarCup = mUIReference.AttackWarCup;
        if (warType == 2) //伐魏
        {
            AttackWarCup = mUIReference.AttackWarCupPass;
        }
        UISprite cupSprite = AttackWarCup.GetComponent<UISprite>();
        cupSprite.atlas = cupSprite.atlas;  // 让它重新刷新
        Debug.Log("ShowAttackWarCup befor=="+isLockAnim);
        // Gold clears the soldiers on the field before the lock check, so this also happens when
        // the gold cup is only queued.
        if(cupType == WarReportCupType.GOLD && nowWarCup <3){
            ArmyManager.instance.WarOverClearSoilder();
            if(isLockAnim){
                addWarCupAnimalList(cupType, warType,warManager, passManager, "gold",this.nowWarCup);
                return;
            }
            cupSprite.spriteName = "gold";
            nowWarCup = 3;
            isLockAnim = true;
        }else if(cupType == WarReportCupType.SILVER && nowWarCup <2){
            if(isLockAnim){
                addWarCupAnimalList(cupType, warType,warManager, passManager , "silver",this.nowWarCup);
                return;
            }
            cupSprite.spriteName = "silver";
            nowWarCup = 2;
            isLockAnim = true;
        }else if(cupType == WarReportCupType.COPPER && nowWarCup <1){
            if(isLockAnim){
                addWarCupAnimalList(cupType, warType,warManager, passManager ,"copper",this.nowWarCup);
                return;
            }
            cupSprite.spriteName = "copper";
            nowWarCup = 1;
            isLockAnim = true;
        }else{
            return;
        }
        Debug.Log("ShowAttackWarCup after=="+isLockAnim);
        this.warManager = warManager;
        this.passManager = passManager;
        //奖杯UI出现位置归位
        AttackWarCup.transform.localPosition = new Vector3(0,0,0);
        playAttackWarCupAnim(warType);
        // New tween components are added on every call and pile up on the cup object;
        // DestroyAttackWarCupTweenAnimations removes them all when the state is reset.
        TweenPosition attackWarCupTween = AttackWarCup.AddComponent<TweenPosition>();
        attackWarCupTween.delay = 0.5f;
        attackWarCupTween.duration = 0.5f;
        attackWarCupTween.from = new Vector3(0,0,0);
        attackWarCupTween.to = new Vector3(-500 * mfScreenXScale + 180 , -14*mfScreenYScale,0);
        TweenScale attackWarCupTweenScale = AttackWarCup.AddComponent<TweenScale>();
        attackWarCupTweenScale.delay = 0.5f;
        attackWarCupTweenScale.duration = 0.5f;
        attackWarCupTweenScale.from = new Vector3(226,201,1);
        attackWarCupTweenScale.to = new Vector3(56,65,1);
        // An alpha tween from 1 to 1 with no duration changes nothing visible and only serves as a
        // 1 s timer that sends callWhenFinished to eventReceiver.
        TweenAlpha attackWarCupTweenCanvas = AttackWarCup.AddComponent<TweenAlpha>();
        attackWarCupTweenCanvas.delay = 1f;
        attackWarCupTweenCanvas.duration = 0f;
        attackWarCupTweenCanvas.from = 1;
        attackWarCupTweenCanvas.to = 1;

        // Only gold ends the war. The 1500-unit collider lets a tap anywhere hit the cup. Lower
        // cups clear the callback so a reused timer does not end the war.
        if (cupType == WarReportCupType.GOLD && nowWarCup == 3)
        {
            if (warType == 1) //攻城
            {
                attackWarCupTweenCanvas.callWhenFinished = "AttakWarOver";
                mUIReference.AttakCupColider.size = new Vector3(1500,1500,0);
            }
            else //伐魏
            {
                attackWarCupTweenCanvas.callWhenFinished = "AttakPassWarOver";
                mUIReference.AttakCupPassColider.size = new Vector3(1500, 1500, 0);
            }
            attackWarCupTweenCanvas.eventReceiver =this.gameObject;
        }
        else
        {
            attackWarCupTweenCanvas.callWhenFinished = null;
            attackWarCupTweenCanvas.eventReceiver = null;
        }
        //动画全部完成设置解锁状态
        TweenAlpha attackWarCupTweenCanvasLOCK = AttackWarCup.AddComponent<TweenAlpha>();
        attackWarCupTweenCanvasLOCK.delay = 0.8f;
        attackWarCupTweenCanvasLOCK.duration = 0f;
        attackWarCupTweenCanvasLOCK.from = 1;
        attackWarCupTweenCanvasLOCK.to = 1;
        attackWarCupTweenCanvasLOCK.callWhenFinished = "LockWarCupAnimal";
        attackWarCupTweenCanvasLOCK.eventReceiver = this.gameObject;
    }
    //新增显示 后面动画播放事件列表
    public void addWarCupAnimalList(WarReportCupType cupType,int warType,WarManager warManager,PassManager passManager,string spriteName,int nowWarCup){
        Debug.Log("ShowAttackWarCup center=="+isLockAnim);
        if(isLockAnim){
            AttackWarCupAnimation attackWarCupAnimation = new AttackWarCupAnimation();
            attackWarCupAnimation.cupType = cupType;
            attackWarCupAnimation.warType = warType;
            attackWarCupAnimation.passManager = passManager;
            attackWarCupAnimation.warManager = warManager;
            attackWarCupAnimation.spriteName = spriteName;
            attackWarCupAnimation.nowWarCup = nowWarCup;
            AttackWarCupAnimations.Add(attackWarCupAnimation);
        }else{
            isLockAnim =true;
        }
    }
    /// <summary>
    /// Unlocks and replays the oldest queued cup. nowWarCup is restored first so the upgrade test
    /// in ShowAttackWarCup sees the level the cup was queued against: a silver queued at 1 passes 1
    /// &lt; 2 and plays. The entry is removed only after the replay, which has locked again and so
    /// cannot push onto the queue.
    /// </summary>
    public void LockWarCupAnimal(){
        isLockAnim = false;
        Debug.Log("LockWarCupAnimal=="+isLockAnim+"len="+AttackWarCupAnimations.Count);
        
        if(AttackWarCupAnimations.Count>0){
            AttackWarCupAnimation attackWarCupAnimation = AttackWarCupAnimations[0];
            nowWarCup = attackWarCupAnimation.nowWarCup;
            ShowAttackWarCup(attackWarCupAnimation.cupType, attackWarCupAnimation.warType,attackWarCupAnimation.warManager, attackWarCupAnimation.passManager);
            AttackWarCupAnimations.RemoveAt(0);
        }
    }
    /// <summary>
    /// Runs from the gold cup timer of a city attack. It only does anything once ShowAttackWarCup
    /// has stored a WarManager. It shows a win report, ends the war and resets the cup.
    /// </summary>
    public void AttakWarOver()
    {
        Debug.Log("AttakWarOver");
        if (warManager != null)
        {
            ShowWarReport((byte)WarResult.ATTACK_WIN, 0,null,true);
            warManager.WarOver();
            ResetAttackWarCupState(1);
        }
    }

    /// <summary>
    /// Pass-war counterpart of AttakWarOver; it reports the win through TuituWarFinish and needs a
    /// stored PassManager.
    /// </summary>
    public void AttakPassWarOver()
    {
        Debug.Log("AttakPassWarOver");
        if (passManager != null)
        {
            TuituWarFinish(0, 0, (byte)WarResult.ATTACK_WIN, 0, 0, 0,true);
            passManager.PassWarOver();
            ResetAttackWarCupState(2);
        }
    }

    /// <summary>
    /// Removes every position, scale and alpha tween on the cup picked by warType, including the
    /// timers whose callbacks would still be pending.
    /// </summary>
    public void DestroyAttackWarCupTweenAnimations(int warType)
    {
        GameObject AttackWarCup1 = mUIReference.AttackWarCup;
        if (warType == 2) //伐魏
        {
            AttackWarCup1 = mUIReference.AttackWarCupPass;
        }
        TweenPosition[] tweenPositions = AttackWarCup1.GetComponents<TweenPosition>();
        for (int i = 0; i < tweenPositions.Length; i++)
        {
            GameObject.Destroy(tweenPositions[i]);
        }
        TweenScale[] tweenScales = AttackWarCup1.GetComponents<TweenScale>();
        for (int i = 0; i < tweenScales.Length; i++)
        {
            GameObject.Destroy(tweenScales[i]);
        }
        TweenAlpha[] tweenAlphas = AttackWarCup1.GetComponents<TweenAlpha>();
        for (int i = 0; i < tweenAlphas.Length; i++)
        {
            GameObject.Destroy(tweenAlphas[i]);
        }
    }

    /// <summary>
    /// Puts the cup back in its start state: no cup shown, parked 1500 units up out of view, full
    /// 226 by 201 size, unlocked and with an empty queue. It also strips the tweens that
    /// ShowAttackWarCup added.
    /// </summary>
    public void ResetAttackWarCupState(int warType)
    {
        Debug.Log ("+++++++++++++++++===ResumeAttackWarCupState++++++++++++++++++++++++=");
        GameObject AttackWarCup1 = mUIReference.AttackWarCup;
        if (warType == 2) //伐魏
        {
            AttackWarCup1 = mUIReference.AttackWarCupPass;
        }
        nowWarCup =0;
        AttackWarCup1.transform.localPosition = new Vector3(0, 1500, 0);
        AttackWarCup1.transform.localScale = new Vector3(226, 201, 1);
        isLockAnim = false;
        AttackWarCupAnimations.Clear();
        DestroyAttackWarCupTweenAnimations(warType);
    }

    // 播放动画
    private void playAttackWarCupAnim ( int warType ){
        GameObject AttackWarCup1 = mUIReference.AttackWarCup;
        if (warType == 2) //伐魏
        {
            AttackWarCup1 = mUIReference.AttackWarCupPass;
        }
        // The cup must carry an Animation component. A call during playback does not restart it.
        Animation anim = AttackWarCup1.GetComponent<Animation> ();
        if ( !anim.isPlaying )
            anim.Play ();
    }

    /// <summary>
    /// The box has no cancel button; closing it returns to the main UI state, and OK goes home
    /// through BackHomeFunc.
    /// </summary>
    public void OnFindEnemyFail()
    {
        Debug.Log("OnFindEnemyFail");
        OpenBoxPanel(LanguageConfig.GetText(140208), LanguageConfig.GetText(140207), OnWarBoxCloseFunc, OnWarBoxOkFunc, MessageBoxType.eMBT_NoCancel);
    }

    public void OnWarBoxCloseFunc()
    {
        Debug.Log("OnWarBoxCloseFunc");

        SHMainUIForWar(true, 55);
        OpenCloseWarUIPanel(false);
        ChangeUIState(UI_State.Main_State);
    }

    public void OnWarBoxOkFunc()
    {
        Debug.Log("OnWarBoxOkFunc");
        BackHomeFunc();
    }

    /// <summary>
    /// Leaves the war UI and calls ReLogin. Unlike CloseWarWaitState, it assumes
    /// WarManager.instance exists.
    /// </summary>
    void CloseWarState()
    {
        SHWarInfoPanel(false);
        HideWarSoilderUIPanel();
        CloseWarSoilderReport();
        SHMainUIForWar(true, 55);
        WarManager.instance.ReLogin();
    }

    void CloseWarWaitState()
    {
        SHWarInfoPanel(false);
        HideWarSoilderUIPanel();
        CloseWarSoilderReport();
        SHMainUIForWar(true, 55);
        if (WarManager.instance != null)
        {
            WarManager.instance.ReLogin();
        }
    }

    /// <summary>
    /// Hides the shop, consume, task and currahee panels for the war; OnOverWar turns the same four
    /// panels back on.
    /// </summary>
    void OnStartWar()
    {
        mUIReference.ShopUIPanel.SetActiveRecursively(false);
        mUIReference.ConsumeUIPanel.gameObject.SetActiveRecursively(false);
        mUIReference.TaskInfoPanel.gameObject.SetActiveRecursively(false);
        mUIReference.CurraheeUIPanel.SetActiveRecursively(false);


    }
    void OnOverWar()
    {
        mUIReference.ShopUIPanel.SetActiveRecursively(true);
        mUIReference.ConsumeUIPanel.gameObject.SetActiveRecursively(true);
        mUIReference.TaskInfoPanel.gameObject.SetActiveRecursively(true);
        mUIReference.CurraheeUIPanel.SetActiveRecursively(true);
    }

    #region EnemySoilderInfo
    /// <summary>
    /// Caches the child lists that SHWarInfoPanel and SHEnemyNextPanel toggle, and anchors the
    /// enemy panel to the top-left corner. A W_width of 960 puts it at x = -480 and the next-enemy
    /// panel at -380. Until this runs, both toggles do nothing.
    /// </summary>
    void EnemySoilderInfoInit()
    {
        EnemyNextPanelList = HelperTool.GetChildrenTransform(mUIReference.EnemyNextPanel.transform, true);
        WarInfoPanelList = HelperTool.GetChildrenTransform(mUIReference.WarInfoPanel.transform, true);

        mUIReference.EnemyInfoPanel.transform.localPosition = new Vector3(-(W_width >> 1), (W_hight >> 1), 0);

        Vector3 tempPosi = mUIReference.EnemyBottomLeft.transform.localPosition;
        tempPosi.x = 0;
        mUIReference.EnemyBottomLeft.transform.localPosition = tempPosi;

        tempPosi = mUIReference.EnemyNextPanel.transform.localPosition;
        tempPosi.x = -(W_width >> 1) + 100;
        mUIReference.EnemyNextPanel.transform.localPosition = tempPosi;
    }

    void SHWarInfoPanel(bool isshow)
    {
        if (null != WarInfoPanelList)
        {
            foreach (var item in WarInfoPanelList)
            {
                item.gameObject.active = isshow;
            }
        }
    }
	
    void SHEnemyNextPanel(bool isshow)
    {
        if (null != EnemyNextPanelList)
        {
            foreach (var item in EnemyNextPanelList)
            {
                item.gameObject.active = isshow;
            }
        }
    }

    /// <summary>
    /// Switches the info panel on and fills it from the enemy data already held in mGameData.
    /// </summary>
    public void StartWarSetEnemyInfo()
    {
        SHWarInfoPanel(true);


        SetEnemyName();
        SetEnemyLevel();
        SetEnemyWinHonor();
        SetEnemyDefeatHonor();
        SetEnemyGold();
        SetEnemyCrystal();
        SetEnemyMarrow();

    }

    void SetEnemyName()
    {
        mUIReference.EnemyName.text = mGameData.EnemyUserRoleInfo.RoleName;
    }

    void SetEnemyLevel()
    {
        mUIReference.EnemyLevel.text = mGameData.EnemyUserRoleInfo.Level.ToString();
    }

    void SetEnemyWinHonor()
    {
        mUIReference.WinHonor.text = mGameData.EnemyWinHonor.ToString();
    }

    void SetEnemyDefeatHonor()
    {
        mUIReference.DefeatHonor.text = mGameData.EnemyDefeatHonor.ToString();
    }

    public void SetEnemyGold()
    {
        mUIReference.EnemyGold.text = UIRollerNumber.NumBlank(mGameData.TotalEnemyGold);
    }

    public void SetEnemyCrystal()
    {
        mUIReference.EnemyCrystal.text = UIRollerNumber.NumBlank(mGameData.TotalEnemyCrystal);
    }

    public void SetEnemyMarrow()
    {
        mUIReference.EnemyMarrow.text = UIRollerNumber.NumBlank(mGameData.TotalEnemyMarrow);
    }

    public void SetFindEnemyCost(int cost)
    {
        mUIReference.FindEnemyCost.text = UIRollerNumber.NumBlank(cost);
    }
    #endregion

    #region WarInfo
    /// <summary>
    /// Only stores the flag; the colour change happens on the next SetWarStateTime call.
    /// </summary>
    public void SetWarStateTimeTwinkle(bool isTwinkle)
    {
        m_isTwinkle = isTwinkle;
    }

    /// <summary>
    /// Meant to be called once per tick with the seconds left. While twinkling, each call swaps the
    /// label between red and white, so the label flashes at the call rate. Between 1 and the
    /// threshold (3 in Ready_State, 9 otherwise) a digit sprite named after the number is shown, so
    /// 5 seconds shows sprite "5". Its animation restarts only when the digit changes.
    /// </summary>
    public void SetWarStateTime(int seconds)
    {
        if (m_isTwinkle)
        {
            m_isRed = !m_isRed;

            if(m_isRed)
            {
                mUIReference.WarStartTime.color = new Color(1, 0, 0, 1);
            }
            else
            {
                mUIReference.WarStartTime.color = new Color(1, 1, 1, 1);
            }
        }
        else
        {
            mUIReference.WarStartTime.color = new Color(1, 1, 1, 1);
        }
        mUIReference.WarStartTime.text = HelperTool.IntSecondsToString(seconds);
        // The child "warnumber" is looked up on every call and must exist.
        Transform WarNumber = mUIReference.WarInfoPanel.transform.FindChild("warnumber");

        int start_war_seconds = WarManager.instance.State == WarManager.WAR_STATE.Ready_State ? 3 : 9;
		
        if (seconds > start_war_seconds || seconds <= 0)
        {
            if (WarNumber.gameObject.active)
            {
                WarNumber.gameObject.SetActiveRecursively(false);
            }
        }
        else
        {
            if (!WarNumber.gameObject.active)
            {
                WarNumber.gameObject.SetActiveRecursively(true);
            }
            UISprite number_sprite = WarNumber.GetComponentInChildren<UISprite>();
            if (number_sprite.spriteName != seconds.ToString())
            {
                number_sprite.spriteName = seconds.ToString();
                
                number_sprite.MakePixelPerfect();

                Animation number_anim = WarNumber.GetComponentInChildren<Animation>();
                if (number_anim.isPlaying)
                {
                    number_anim.Stop();
                }
                number_anim.Play();
            }
        }
    }



    public void WarFightStart()
    {
        SHEnemyNextPanel(false);
    }
    /// <summary>
    /// Ignored while a cup animation holds the lock, so the war cannot be quit halfway through a
    /// cup.
    /// </summary>
    void WarBackFunc()
    {
        if (isLockAnim)
        {
            return;
        }
        WarManager.instance.BtnOverTheWar();
    }

    /// <summary>
    /// Does nothing unless LoadingShadeScript allows going home. It resets music, text, scene and
    /// buildings to normal and clears the flags. canGoHome is set back to false, so a second press
    /// does nothing until the flag is set again.
    /// </summary>
    void BackHomeFunc()
    {
        Debug.Log("PressBackHomeBtn");
		if (LoadingShadeScript.instance.canGoHome == true)
        {
			SearchWarReturnForReady();
            SceneMain.instance.DataProcessReflash();
            MusicManager.instance.ChangeToMusicState(MusicManager.MUSIC_STATE.Normal_State);
            TextManager.instance.SetShowTextState(ShowTextState.eShowText_Normal, true);
            SceneMain.instance.ChangeSceneState(SceneMain.SCENE_STATE.Normal_State);
            BuildingManager.instance.WarOverGoToMyCounty();
            SceneMain.instance.PT_FightRequestFlag = false;
			LoadingShadeScript.instance.canGoHome  = false;
            LoadingShadeScript.instance.isShowReturnHomeBtn = false;
            LoadingShadeScript.instance.ShowReturnHomeBtn(false);
            LoadingShadeScript.instance.EndLoadingShade();

			//清理如果玩家在跳搜索魔魏出现进度条返回主界面 服务器下发命令重开魔魏不显示进度条和关闭中断进度条后 部队显示的问题
            if (ArmyManager.instance != null)
            {
                WarManager.instance.ReceiveFightRequestCancel();
            }
			LoginPopPrompt();
        }
       
    }

    void FindNextEnemy()
    {
        WarManager.instance.FindNextEnemy();
    }
    #endregion

    #region SelectTuitu

    public void OpenCloseMainUIPanel(bool isOpen)
    {
        // Hidden by moving 2500 units off to the side; z stays at 100 either way.
        mUIReference.MainUIPanel.transform.localPosition = new Vector3(isOpen ? 0 : 2500, 0, 100);
    }

    /// <summary>
    /// Opens every world listed in GameData.mWorldStageDict and each stage recorded under it,
    /// copying the stage's BreakState and marking it passed. Each world and stage id must already
    /// have an entry in mWorldItemInfoDict and its PointItemDict, or the lookup throws. When no
    /// world is recorded, only the first world and its first stage are opened.
    /// </summary>
    void InitTuituPanel()
    {
        Dictionary<int, Dictionary<int, CntUserTuituInfo>>.Enumerator enumerator = GameData.instance.mWorldStageDict.GetEnumerator();
        while (enumerator.MoveNext())
        {
            int worldID = enumerator.Current.Key;
            MapInfo mapinfo = MapConfig.GetMapInfo(worldID);
            WorldItemInfo worlditemInfo = mWorldItemInfoDict[worldID];
            worlditemInfo.isOpen = true;
            Dictionary<int, CntUserTuituInfo> pointList = enumerator.Current.Value;
            Dictionary<int, CntUserTuituInfo>.Enumerator pointenum = pointList.GetEnumerator();
            while (pointenum.MoveNext())
            {
                CntUserTuituInfo tempInfo = pointenum.Current.Value;
                StageInfo stageinfo = MapConfig.GetStageInfo(worldID, tempInfo.PointID);
                PointItemInfo itemInfo = worlditemInfo.PointItemDict[tempInfo.PointID];
                itemInfo.FightReturn = tempInfo.BreakState;
                PassStage(worldID, tempInfo.PointID, itemInfo.FightReturn, 100);
                itemInfo.isOpen = true;
            }
        }

        //进度用
        if (GameData.instance.WorldStageDict.Count <= 0)
        {
            //开启第一关
            int firstworldid = MapConfig.FirstWorld().ID;
            WorldItemInfo worlditemInfo = mWorldItemInfoDict[firstworldid];
            PointItemInfo itemInfo = worlditemInfo.PointItemDict[MapConfig.MapFirstStage(firstworldid).StageID];
            //世界id设置为开始状态
            worlditemInfo.isOpen = true;
            //世界关卡设置为开始状态
            itemInfo.isOpen = true;
        }
    }

    public Dictionary<int, WorldItemInfo> WorldItemInfoDict
    {
        get { return mWorldItemInfoDict; }
    }

    /// <summary>
    /// The guide-gated buttons below share one pattern: return if the newbie guide blocks the
    /// operation, otherwise report it to the guide and then act.
    /// </summary>
    public void CloseWorldBtnFunc()
    {
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickCloseWorldBtn))
        {
            return;
        }
        NewbieGuideResponse(OperationEnum.eOpe_ClickCloseWorldBtn);

        CloseWorldSelectPanel();
        OpenCloseMainUIPanel(true);
        ExitUIState();
    }

    public void OnPointBtnFunc(string name)
    {
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickSelectStageBtn))
        {
            return;
        }
        NewbieGuideResponse(OperationEnum.eOpe_ClickSelectStageBtn);

        Debug.Log(name);
    }
    public void OnPointCanelBtnFunc()
    {
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickCancelSelectStageBtn))
        {
            return;
        }
        NewbieGuideResponse(OperationEnum.eOpe_ClickCancelSelectStageBtn);

        // A second guide check, made after the response, can still stop the cancel.
        if (NewbieGuideIsShielPointCancle())
        {
            return;
        }

        StageButton.SetAllBtnDisClick();
    }

    public void ReturnStageMenuBtnFunc()
    {
        if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickTuituReturnBtn))
        {
            return;
        }

        NewbieGuideResponse(OperationEnum.eOpe_ClickTuituReturnBtn);


        CloseStageSelectPanel();
        OpenWorldSelectPanel();
    }

    
    void CloseWorldSelectPanel()
    {
        OpenCloseScrollCamera(false);
        OpenCloseMilitaryExploitsPanel(false);
        // Setting Transform.parent keeps the world position, so localPosition is saved first and
        // written back to keep each button's place inside WorldBtnList.
        Dictionary<int, WorldItemInfo>.Enumerator enumer = mWorldItemInfoDict.GetEnumerator();
        while(enumer.MoveNext())
        {
            WorldItemInfo worditeminfo = enumer.Current.Value;
            Vector3 localPosi = worditeminfo.WorldBtn.transform.localPosition;
            worditeminfo.WorldBtn.transform.parent = mUIReference.WorldBtnList.transform;
            worditeminfo.WorldBtn.transform.localPosition = localPosi;
        }
        mUIReference.WorldBtnList.SetActiveRecursively(false);
        OpenCloseMapBackPanel(false);

    }

    /// <summary>
    /// Opens world selection only if at least one troop type has a count above zero or an
    /// expeditionary beast is available; otherwise it shows prompt 140204.
    /// </summary>
    public void OpenStageMenuBtnFunc()
    {

        mIsHasTroop = false;
        Dictionary<int, dataprotocol.CntUserTroopInfo>.Enumerator troop_enum = mGameData.BuildTroopInfoDict.GetEnumerator();
        while (troop_enum.MoveNext())
        {
            if (troop_enum.Current.Value.Num > 0)
            {
                this.mIsHasTroop = true;
                break;
            }
        }
        if (mIsHasTroop == false)
        {
            List<dataprotocol.CntUserBeastInfo> calllist =  SummonedBeastManager.instance.GetExpeditionaryBeastList();
            if (calllist.Count > 0)
                mIsHasTroop = true;

        }
        if (mIsHasTroop == false)
        {
            PopPromptMessage(140204);
            return;
        }
        TextManager.instance.ClearAllText();
        OpenCloseMainUIPanel(false);
        OpenWorldSelectPanel();
    }

    void SetSearchPlayerCost(int cost)
    {
        m_SearchPlayerGoldNum.text = cost.ToString();
    }

    void OpenWorldSelectPanel()
    {        
        OpenCloseMapBackPanel(true);
        // Same level-based cost as the find-enemy cost in StartWar: level 4 gives 230.
        SetSearchPlayerCost(mGameData.GetHouseBuildInfo().Level * 50 + 30);
        OpenCloseMilitaryExploitsPanel(true);
        ChangeScorllStage(UIMain.ScorllState.eSS_WorldSelect);
        ChangeUIState(UIMain.UI_State.Tuitu_State);
        OpenCloseScrollPanel(true);
        SetHonorValue(mGameData.Honor);
        SetTrophyValue(mGameData.Trophy);
        OpenWorld();
    }

    void CloseStageSelectPanel()
    {
        OpenCloseTuituInfoBackPanel(false);
        OpenCloseStageSelectPanel(false);
        mUIReference.MapList.SetActiveRecursively(false);
        mUIReference.TuituInfoBackPanelReturnBtn.active = false;
        OpenCloseMapBackPanel(false);
    }

    #endregion

    #region Passwar
    /// <summary>
    /// Saves the stage ids so TuituFightUseCash can retry the same stage. The price comes from
    /// VipUseCash[Vip - 1], so VIP 1 reads index 0, and Vip must be between 1 and the array length.
    /// OK in the box goes to AttackSpecialStage.
    /// </summary>
    public void TuituFightRequestFail(int tuituid, int pointid)
    {
        mTuituUseCashTuituID = tuituid;
        mTuituUseCashPointID = pointid;
        this.mTuituCashNum = MapConfig.GetStageInfo(tuituid, pointid).VipUseCash[mGameData.Vip - 1];
        OpenBoxPanel(LanguageConfig.GetText(150017), ConvertReplaceString(LanguageConfig.GetText(130512), mTuituCashNum), null, AttackSpecialStage, MessageBoxType.eMBT_None);
    }

    /// <summary>
    /// Retries the stored stage with a last argument of 1 once the cash is taken. If
    /// ConsumeCashAuto fails, it shows prompt 400011 and goes home.
    /// </summary>
    void TuituFightUseCash()
    {
        OpenCloseMainUIPanel(true);
        ChangeUIState(UIMain.UI_State.TuituWarWait_State);
        if (SceneMain.instance.ConsumeCashAuto(mTuituCashNum))
        {
            NetFight.instance.TuituFightRequest(mTuituUseCashTuituID, mTuituUseCashPointID, 1);
        }
        else
        {
            PopPromptMessage(400011);
            TuituFightReturnHome();
        }
    }

    public void TuituFightReturnHome()
    {
        WarRetunForReady();
        SceneMain.instance.DataProcessReflash();
        MusicManager.instance.ChangeToMusicState(MusicManager.MUSIC_STATE.Normal_State);
        SceneMain.instance.ChangeSceneState(SceneMain.SCENE_STATE.Normal_State);
        BuildingManager.instance.WarOverGoToMyCounty();
        LoadingShadeScript.instance.EndLoadingShade();
    }

    /// <summary>
    /// A new PassManager object is created for each accepted request before the request data is
    /// passed to PassManager.instance.
    /// </summary>
    public void TuituFightRequestOK(int tuituID, int pointID, int leftGold, int leftCrystal, int leftMarrow, dataprotocol.CntUserBeastInfo cbi)
    {
        new GameObject("PassManager").AddComponent<PassManager>();
        PassManager.instance.ReceiveTuituFightRequest(tuituID, pointID, leftGold, leftCrystal, leftMarrow, cbi);
    }
    #endregion
}
