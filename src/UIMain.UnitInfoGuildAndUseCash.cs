/*
 * Fills and toggles several UIMain panels. A unit info panel and a magic info panel each show
 * either the stats at a level or a preview of the next upgrade. There are also the guild main,
 * upgrade and war screens, the summoned-beast entry points, and a set of confirm dialogs for
 * spending cash. The Init methods build each info panel once into lists of transforms;
 * SetSoilderInfo or SetMagicInfo then fills the panel, and it is shown or hidden as a group. Guild
 * and cash dialogs switch state through ChangeUIState and ExitUIState and hand work to
 * GuildManager or to callbacks stored in shared fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using dataprotocol;

public partial class UIMain : MonoBehaviour
{

    #region SoilderPanel

    /// <summary>
    /// Builds the lists that ShowHideSoilderInfoPanel toggles: the panel root plus what
    /// HelperTool.GetChildrenTransform returns for each direct child. The upgrade button and
    /// upgrade time subtrees are skipped here and get their own lists, so they can stay hidden in
    /// plain info mode. This must run before any open or close call touches these lists.
    /// </summary>
    private void SoilderInfoPanelInit()
    {
        SI_UpgradeSoilderBtnList = HelperTool.GetChildrenTransform(mUIReference.SI_UpgradeSoilderBtn, true);
        SI_UpgradeTimePartList = HelperTool.GetChildrenTransform(mUIReference.SI_UpgradeTimePart, true);
        SoilderInfoPanelList = new List<Transform>();
        SoilderInfoPanelList.Add(mUIReference.SoilderInfoPanel);
        int ChildrenCount = mUIReference.SoilderInfoPanel.GetChildCount();
        Transform child;
        for (int i = 0; i < ChildrenCount; ++i)
        {
            child = mUIReference.SoilderInfoPanel.GetChild(i);
            if (child !=mUIReference.SI_UpgradeSoilderBtn && child != mUIReference.SI_UpgradeTimePart)
            {
                SoilderInfoPanelList.AddRange(HelperTool.GetChildrenTransform(child, true));
            }
        }
    }

    /// <summary>
    ///打开兵种信息界面
    /// </summary>
    private void OpenSoilderInfoPanel(bool type, int id)
    {
        // Both fields are read later: CloseSoilderInfoPanel reads the mode and
        // EnsureResearchSoilder reads the ID. The mode stored is the caller's, even when
        // SetSoilderInfo drops to info mode at max level.
        CurShowSoilderInfoID = id;
        SoilderInfoType = type;
        // The level comes from the player's troop data for this ID; SetSoilderInfo then caps it
        // into the configured range.
        SetSoilderInfo(type, id, mGameData.BuildTroopInfoDict[id].Level);
        ShowHideSoilderInfoPanel(true);
        OpenCloseInfoBackPanel(true);
    }
    /// <summary>
    /// 关闭兵种详细界面
    /// </summary>
    private void CloseSoilderInfoPanel()
    {
        ShowHideSoilderInfoPanel(false);
        OpenCloseInfoBackPanel(false);
        // Only upgrade mode turns the upgrade button and time lists on, and the panel list leaves
        // them out. So they are switched off separately here, or they would stay visible after the
        // panel closes.
        if (SoilderInfoType == true)
        {
            foreach (Transform item in SI_UpgradeSoilderBtnList)
            {
                item.active = false;
            }
            foreach (Transform item in SI_UpgradeTimePartList)
            {
                item.active = false;
            }
        }

    }
    private void ShowHideSoilderInfoPanel(bool isshow)
    {
        foreach (Transform item in SoilderInfoPanelList)
        {
            item.active = isshow;
        }
        // Besides toggling every listed transform, the panel root is moved to x = 2500 when hidden
        // and back to x = 0 when shown.
        mUIReference.SoilderInfoPanel.localPosition = new Vector3(isshow?0:2500, 0, 0);

    }

    /// <summary>
    /// Fills the unit panel for one ID at one level. type true is the upgrade preview: values show
    /// as current plus the gain to level + 1, with upgrade cost and time. type false shows plain
    /// stats at the given level.
    /// </summary>
    private void SetSoilderInfo(bool type,int id, byte level)
    {

        // At or above the configured max level, the prompt always shows, the level is capped to
        // the max, and upgrade mode is turned off. The level + 1 lookup further down is therefore
        // only made below the max. Example: max 10 and level 12 gives level 10 in info mode.
        if (level >= TroopBattleAttributeConfig.GetTroopMaxAttributeInfoByID(id).Max_Level)
        {
            PopPromptMessage(140225);
            level = (byte)TroopBattleAttributeConfig.GetTroopMaxAttributeInfoByID(id).Max_Level;
            if (type == true)
                type = false;
        }
        // level is a byte, so 0 is the only value caught here; it is raised to 1 before the config
        // lookups.
        if (level <= 0)
        {
            level = 1;
        }

        TroopBattleInfo info = TroopBattleAttributeConfig.GetInfo(id, level);
        TroopDescribeInfo DesInfo = TroopDescribeConfig.GetInfo(id);
        TroopBattleAttributeConfig.TroopMaxAttributeInfo MaxInfo = TroopBattleAttributeConfig.GetTroopMaxAttributeInfoByID(id);

        mUIReference.SI_AttackCD.text               =   info.AKInterval+ info.AKSpeed + "s";
        mUIReference.SI_MoveSpeed.text              =   (info.MoveSpeed).ToString();
        mUIReference.SI_PracticeCost.text           =   (info.Price).ToString();
        mUIReference.SI_PracticeTime.text           =   HelperTool.IntSecondsToDHString(info.CreateTime);
        // Each bar is the value over the unit's configured max, in float division: attack 120 with
        // a max of 300 gives 0.4.
        mUIReference.SI_CurAttackValueBar.sliderValue =   info.AKValue *1.0f / MaxInfo.Max_AKValue;
        mUIReference.SI_CurHPValueBar.sliderValue     =   info.HP *1.0f / MaxInfo.Max_HP;
        mUIReference.SI_AttackHobby.text            =   ConvertAKTargetToString(DesInfo.AKTarget);
        mUIReference.SI_DefenseType.text            =   LanguageConfig.GetText(190200+DesInfo.DSType);
        mUIReference.SI_Population.text             =   DesInfo.Population.ToString();
        // After the sprite is swapped, MakePixelPerfect resizes the icon to the new sprite.
        mUIReference.SI_SoilderIcon.spriteName      =   DesInfo.Icon;
        mUIReference.SI_SoilderIcon.MakePixelPerfect();
        mUIReference.SI_AttackAttribute.text        =   LanguageConfig.GetText(190300+DesInfo.AKType);
        mUIReference.SI_AttackTarget.text           =   LanguageConfig.GetText(190100 + DesInfo.AttackMode);
        mUIReference.SI_AttackMode.text             =   LanguageConfig.GetText(190400 + (DesInfo.RangeRadious > 0?1:2));
        if (type == true)
        {
            // When the current building reports research flag 3 for this same ID, the upgrade
            // buttons are hidden, while the upgrade time part is still shown.
            if (BuildingManager.instance.CurBuilding.BuildingControl.GetResearchFlag() == 3 && BuildingManager.instance.CurBuilding.BuildingControl.GetResearChSoilderID() == id)
            {
                foreach (Transform item in SI_UpgradeSoilderBtnList)
                {
                    item.gameObject.active = false;
                }
            }
            else
            {
                foreach (Transform item in SI_UpgradeSoilderBtnList)
                {
                    item.gameObject.active = true;
                }
            }
            foreach (Transform item in SI_UpgradeTimePartList)
            {
                item.gameObject.active = true;
            }


            // Next-level stats; only reached with level below the max because of the cap above.
            TroopBattleInfo GemMax = TroopBattleAttributeConfig.GetInfo(id, (byte)(level+1));
            mUIReference.SI_UpgradeTime.text                          = HelperTool.IntSecondsToDHString(info.UPTime);
            mUIReference.SI_UpgradeCost.text                          = (info.UPPrice).ToString();
            // The cost shows white when the player's crystal covers the upgrade price and red when
            // it does not.
            if(GameData.instance.Crystal >= info.UPPrice)
            {
                mUIReference.SI_UpgradeCost.color =  new Color(1, 1, 1);
            }
            else
            {
                mUIReference.SI_UpgradeCost.color =  new Color(1, 0, 0);
            }

            mUIReference.SI_NextAttackValueBar.sliderValue            = GemMax.AKValue *1.0f / MaxInfo.Max_AKValue; 
            mUIReference.SI_NextHPValueBar.sliderValue                = GemMax.HP *1.0f / MaxInfo.Max_HP;
            // Shown as current plus gain: attack 100 with 120 at the next level gives "100 + 20".
            mUIReference.SI_AttackValue.text                          = info.AKValue + " + " +(GemMax.AKValue - info.AKValue);
            mUIReference.SI_HPValue.text                              = info.HP + " + " +(GemMax.HP- info.HP);
            // In upgrade mode the name line shows text 130007 instead of the unit's name, and
            // level template 150200 is filled with the next level rather than the current one.
            mUIReference.SI_SoilderName.text                          = LanguageConfig.GetText(130007);
            List<int> param = new List<int>();
            param.Add(level + 1);
            mUIReference.SI_SoilderLevel.text                         = ConvertReplaceString(LanguageConfig.GetText(150200),param);
        }
        else
        {
            // Info mode zeroes the next-level bars, so a previous upgrade preview does not linger
            // on the reused widgets.
            mUIReference.SI_NextAttackValueBar.sliderValue            = 0;
            mUIReference.SI_NextHPValueBar.sliderValue                = 0;
            mUIReference.SI_AttackValue.text                          = (info.AKValue).ToString();
            mUIReference.SI_HPValue.text                              = (info.HP).ToString();
            mUIReference.SI_SoilderName.text                          = LanguageConfig.GetText(DesInfo.Name);
            List<int> param = new List<int>();
            param.Add(level);
            mUIReference.SI_SoilderLevel.text                         = ConvertReplaceString(LanguageConfig.GetText(150200),param);
        }

    }

    //确认研究兵种
    private void EnsureResearchSoilder()
    {
        // Acts on the ID stored by OpenSoilderInfoPanel, so the panel must have been opened for
        // the unit being confirmed.
        ResearchOneSoilder(CurShowSoilderInfoID);
    }

    /// <summary>
    /// Only codes -2, 0, 1 and 3 map to text; any other code logs a message and returns an empty
    /// string.
    /// </summary>
    public string ConvertAKTargetToString(int type)
    {
        switch (type)
        {
            case -2:       
                return LanguageConfig.GetText(190501);

            case 0:
                return LanguageConfig.GetText(190502);

            case 1:
                return LanguageConfig.GetText(190503);

            case 3:
                return LanguageConfig.GetText(190504);
        }

        Debug.Log("AKTarget 错误");
        return string.Empty;
    }
    private string ConvertAKModeToString(int type)
    {
        // Any code outside 1 to 6 falls back to the same text as code 1.
        switch (type)
        {
            case 1:
                return "普通";
            case 2:
                return "魔法（无甲×2）";
            case 3:
                return "攻城（城墙×40）";
            case 4:
                return "远程（重甲×0.5）";
            case 5:
                return "防空（机械×5）";
            case 6:
                return "窃贼（资源×2）";
        }
        return "普通";
    }
    private string ConvertDefenseTypeToString(int type)
    {
        // Codes outside 1 to 6 return a separate fallback text, not one of the six.
        switch (type)
        {
            case 1:
                return "城墙";
            case 2:
                return "无甲";
            case 3:
                return "重甲";
            case 4:
                return "机械";
            case 5:
                return "资源";
            case 6:
                return "建筑";
        }
        return "无";
    }
    //AttackTarget  玩家属性栏--攻击目标
    private string ConvertAttackTargetToString(int type)
    {
        // Codes outside 1 to 3 fall back to the same text as code 1.
        switch (type)
        {
            case 1:
                return "对地";
            case 2:
                return "对地对空";
            case 3:
                return "对空";
        }
        return "对地";
    }
    //攻击模式     【群体，单体】
    private string ConvertAttackModeToString(float range)
    {
        // Any positive range gives the first text; zero or a negative range gives the second.
        if (range > 0)
        {
            return "范围攻击";
        }
        else
        {
            return "单体攻击";
        }
    }

    /// <summary>
    /// 将攻击速度转为秒单位显示
    /// </summary>
    private string CoverAttackIntervalToString(float Interval)
    {
        // Appends a capital S to the number's text, e.g. 1.5 becomes "1.5S".
        string str = Interval.ToString();
        str += "S";
        return str;
    }

    #endregion

    #region MagicPanel

    /// <summary>
    /// Saves the three bar positions as laid out in the scene, because SetMagicInfo moves bars for
    /// some effect kinds and restores them from these slots each time. The rest mirrors
    /// SoilderInfoPanelInit, with the magic upgrade subtrees kept in separate lists.
    /// </summary>
    private void MagicInfoPanelInit()
    {
        mlocalposition = new Vector3[3];
        mlocalposition[0] = mUIReference.MI_OneDamageBar.localPosition;
        mlocalposition[1] = mUIReference.MI_AllDamageBar.localPosition;
        mlocalposition[2] = mUIReference.MI_ProduceCostBar.localPosition;
        MI_UpgradeMagicBtnList = HelperTool.GetChildrenTransform(mUIReference.MI_UpgradeMagicBtn, true);
        MI_UpgradeTimePartList = HelperTool.GetChildrenTransform(mUIReference.MI_UpgradeTimePart, true);
        MagicInfoPanelList = new List<Transform>();
        MagicInfoPanelList.Add(mUIReference.MagicInfoPanel);
        int ChildrenCount = mUIReference.MagicInfoPanel.GetChildCount();
        Transform child;
        for (int i = 0; i < ChildrenCount; ++i)
        {
            child = mUIReference.MagicInfoPanel.GetChild(i);
            if (child != mUIReference.MI_UpgradeMagicBtn && child != mUIReference.MI_UpgradeTimePart)
            {
                MagicInfoPanelList.AddRange(HelperTool.GetChildrenTransform(child, true));
            }
        }
    }

    /// <summary>
    ///打开魔法信息界面
    /// </summary>
    private void OpenMagicInfoPanel(bool type, int id)
    {
        // As with units, the caller's mode and ID are kept for CloseMagicInfoPanel and
        // EnsureResearchMagic.
        CurShowMagicInfoID = id;
        MagicInfoType = type;
        SetMagicInfo(type, id, mGameData.BuildMagicInfoDict[id].Level);
        ShowHideMagicInfoPanel(true);
        OpenCloseInfoBackPanel(true);

    }
    /// <summary>
    /// 关闭魔法详细界面
    /// </summary>
    private void CloseMagicInfoPanel()
    {
        ShowHideMagicInfoPanel(false);
        OpenCloseInfoBackPanel(false);
        // The upgrade lists are kept out of the panel list and turned on only in upgrade mode, so
        // closing switches them off here.
        if (MagicInfoType == true)
        {
            foreach (Transform item in MI_UpgradeMagicBtnList)
            {
                item.gameObject.active = false;
            }
            foreach (Transform item in MI_UpgradeTimePartList)
            {
                item.gameObject.active = false;
            }
        }
    }
    private void ShowHideMagicInfoPanel(bool isshow)
    {
        foreach (Transform item in MagicInfoPanelList)
        {
            item.gameObject.active = isshow;
        }
        // Hidden panels are also moved to x = 2500, and shown ones back to x = 0.
        mUIReference.MagicInfoPanel.localPosition = new Vector3(isshow ? 0 : 2500, 0, 0);
    }

    private void SetMagicInfo(bool type, int id, byte level)
    {

        // The level is capped to the max in both modes, but unlike the unit panel, the prompt
        // appears only when upgrade mode was asked for.
        if (level >= MagicInfoConfig.GetDesInfo(id).MaxLevel)
        {
            level = (byte)MagicInfoConfig.GetDesInfo(id).MaxLevel;
            if (type == true)
            {
                type = false;
                PopPromptMessage(150034);
            }

        }
        if (level <= 0)
        {
            level = 1;
        }

        MagicAttributeInfo     AttInfo  = MagicInfoConfig.GetAttInfo(id, level);
        MagicDescribeInfo      DesInfo  = MagicInfoConfig.GetDesInfo(id);
        // The stats at max level are the scale for every bar below.
        MagicAttributeInfo     Max      = MagicInfoConfig.GetAttInfo(id, MagicInfoConfig.GetDesInfo(id).MaxLevel);

        // Layout, cost icon and labels are reset to their defaults before the switch. Cases 3, 4
        // and 5 move bars, swap sprites or relabel them, and without this reset the previous
        // magic's layout would carry over.
        mUIReference.MI_OneDamageBar.localPosition = mlocalposition[0];
        mUIReference.MI_AllDamageBar.localPosition = mlocalposition[1];
        mUIReference.MI_ProduceCostBar.localPosition = mlocalposition[2];
        mUIReference.MI_SpriteProduceCostBar.spriteName = "main_gold";
        mUIReference.MI_MagicIcon.spriteName                              =   DesInfo.Icon;
        mUIReference.MI_MagicName.text                                    =   LanguageConfig.GetText(DesInfo.Name);
        // The tiny addend keeps a max of 0 from producing a zero divisor; when both values are 0
        // the bar reads 0.
        mUIReference.MI_CurOneDamageValueBar.sliderValue                  =   AttInfo.AffectB / (Max.AffectB + 0.00001f);
        mUIReference.MI_CurAllDamageValueBar.sliderValue                  =   AttInfo.AffectA / (Max.AffectA + 0.00001f);
        mUIReference.MI_CurProduceCostValueBar.sliderValue                =   AttInfo.Price/ (Max.Price * 1.0f);
        mUIReference.MI_MagicInfoText.text                                = LanguageConfig.GetText(DesInfo.Des);
        mUIReference.MI_AllDamageLable.text                               = LanguageConfig.GetText(600002);
        mUIReference.MI_OneDamageLable.text                               = LanguageConfig.GetText(600001);
        //Desc
        mUIReference.MI_AllDamageNum.text                                 = AttInfo.AffectA.ToString();
        mUIReference.MI_OneDamageNum.text                                 = AttInfo.AffectB.ToString();
        mUIReference.MI_ProduceCostNum.text                               = AttInfo.Price.ToString();
        mUIReference.MI_ProduceTime.text                                  = HelperTool.IntSecondsToDHString(AttInfo.CreateTime);
        mUIReference.MI_PutRadius.text                                    = AttInfo.PutRadius.ToString();
        mUIReference.MI_PutTime.text                                      = AttInfo.PutTime.ToString()+"s";
        // Attribute codes other than 1 to 3 leave the text from the previous magic in place.
        switch (DesInfo.Attribute)
        {
            case 1:
                mUIReference.MI_MagicAttribute.text = LanguageConfig.GetText(600018);//"水";
                break;
            case 2:
                mUIReference.MI_MagicAttribute.text                           = LanguageConfig.GetText(600019);//"光";
                break;
            case 3:
                mUIReference.MI_MagicAttribute.text = LanguageConfig.GetText(600020);//"火";
                break;                
        }
        if (DesInfo.AffectAirUnit == true)
        {
            mUIReference.MI_AttakTarget.text                              = LanguageConfig.GetText(190102);//"空中";
        }
        else
        {
            mUIReference.MI_AttakTarget.text                              = LanguageConfig.GetText(190101); //"地面";
        }
        // The effect kind rearranges the panel. Kinds 1 and 2 set the attack and time icons. Kind
        // 3 moves both damage bars out to 10000,10000 and puts the cost bar in the first slot.
        // Kind 4 relabels both bars with HP icons. Kind 5 swaps the two damage bars' slots and
        // shows AffectA as a percent.
        switch (DesInfo.AKWays)
        {
            case 1:
                mUIReference.MI_AttackWay.text                            = LanguageConfig.GetText(600023);//"移动减速";
                mUIReference.MI_SpriteOneDamageBar.spriteName = "UI_attack";//伤害图标attack
                mUIReference.MI_SpriteAllDamageBar.spriteName = "main_train";//时间图标time
                break;
            case 2:
                mUIReference.MI_AttackWay.text                            = LanguageConfig.GetText(600024);//"基地减速";
                mUIReference.MI_SpriteOneDamageBar.spriteName = "UI_attack";
                mUIReference.MI_SpriteAllDamageBar.spriteName = "main_train";
                break;
            case 3:
                mUIReference.MI_AttackWay.text                            = LanguageConfig.GetText(600025);//"崩绝",2
                mUIReference.MI_OneDamageBar.localPosition = new Vector3(10000, 10000);
                mUIReference.MI_AllDamageBar.localPosition = new Vector3(10000, 10000);
                mUIReference.MI_ProduceCostBar.localPosition = mlocalposition[0];
                break;
            case 4:
                mUIReference.MI_AttackWay.text                            = LanguageConfig.GetText(190307); // "依附提升";
                mUIReference.MI_AllDamageLable.text                         = LanguageConfig.GetText(600004);
                mUIReference.MI_OneDamageLable.text                         = LanguageConfig.GetText(600003);
                mUIReference.MI_SpriteOneDamageBar.spriteName = "UI_HP";
                mUIReference.MI_SpriteAllDamageBar.spriteName = "UI_HP";
                break;
            case 5:
                mUIReference.MI_AttackWay.text                            = LanguageConfig.GetText(600026);//"攻速攻击";

                mUIReference.MI_AllDamageLable.text                         = LanguageConfig.GetText(600005);
                mUIReference.MI_OneDamageLable.text                         = LanguageConfig.GetText(600006);
                mUIReference.MI_SpriteOneDamageBar.spriteName = "main_train";
                mUIReference.MI_SpriteAllDamageBar.spriteName = "UI_attack";
                mUIReference.MI_OneDamageBar.localPosition             = mlocalposition[1];
                mUIReference.MI_AllDamageBar.localPosition              = mlocalposition[0];
                // A fraction is shown as a percent: AffectA 0.25 becomes "25%".
                mUIReference.MI_AllDamageNum.text                   = (AttInfo.AffectA * 100 ).ToString() + "%";
                mUIReference.MI_OneDamageNum.text                   = AttInfo.AffectB.ToString();
                break;
        }



        // In upgrade mode the lines below overwrite both damage numbers, the cost number and the
        // name, so the case 5 percent text only survives in info mode.
        if (type == true)
        {

            // Same rule as for units: if this building reports magic research flag 3 for this same
            // ID, the upgrade buttons are hidden.
            if (BuildingManager.instance.CurBuilding.BuildingControl.GetResearchMagicFlag() == 3 && BuildingManager.instance.CurBuilding.BuildingControl.GetResearChMagicID() == id)
            {
                foreach (Transform item in MI_UpgradeMagicBtnList)
                {
                    item.gameObject.active = false;
                }
            }
            else
            {
                foreach (Transform item in MI_UpgradeMagicBtnList)
                {
                    item.gameObject.active = true;
                }
            }
            foreach (Transform item in MI_UpgradeTimePartList)
            {
                item.gameObject.active = true;
            }
            // Only reached with level below the max, because of the cap at the top.
            MagicAttributeInfo GemMax = MagicInfoConfig.GetAttInfo(id, level + 1);
            mUIReference.MI_UpgradeTime.text                                  = HelperTool.IntSecondsToDHString(AttInfo.UPTime);
            mUIReference.MI_UpgradeCost.text                                  = AttInfo.UPPrice.ToString();

            if (GameData.instance.Crystal >= AttInfo.UPPrice)
            {
                mUIReference.MI_UpgradeCost.color = new Color(1, 1, 1);
            }
            else
            {
                mUIReference.MI_UpgradeCost.color = new Color(1, 0, 0);
            }



            mUIReference.MI_NextAllDamageValueBar.sliderValue                 = GemMax.AffectA / (Max.AffectA + 0.00001f);
            mUIReference.MI_NextOneDamageValueBar.sliderValue                 = GemMax.AffectB / (Max.AffectB + 0.00001f);
            mUIReference.MI_NextProduceCostValueBar.sliderValue               = GemMax.Price / (Max.Price * 1.0f) ;
            // The size of the AffectB gain picks the format. A gain over 1 shows plain current
            // plus gain; otherwise AffectA is shown as a percent. Example: AffectA 0.25 to 0.5 and
            // AffectB 4 to 4.5 give "25%+25%" and "4+0.5".
            float becompare = GemMax.AffectB-AttInfo.AffectB;
            if (becompare > 1)
            {
                mUIReference.MI_AllDamageNum.text                             =           AttInfo.AffectA + "+" + (GemMax.AffectA - AttInfo.AffectA);
                mUIReference.MI_OneDamageNum.text                             =           AttInfo.AffectB +  "+"+(GemMax.AffectB - AttInfo.AffectB);
            }
            else
            {
                float AA =  AttInfo.AffectA * 100, AB = AttInfo.AffectB, BA = GemMax.AffectA * 100, BB = GemMax.AffectB;
                mUIReference.MI_AllDamageNum.text = AA.ToString() + "%+" + (BA - AA).ToString()+"%";
                mUIReference.MI_OneDamageNum.text = AB.ToString() + "+" + (BB - AB).ToString();
            }
                // Cost as current plus increase, e.g. 50 rising to 60 gives "50+10".
                mUIReference.MI_ProduceCostNum.text                               =           AttInfo.Price+"+"+(GemMax.Price -AttInfo.Price);
            mUIReference.MI_MagicName.text                                    =           LanguageConfig.GetText(130007);
            List<int> param = new List<int>();
            param.Add(level + 1);
            mUIReference.MI_MagicLevel.text                                   =           ConvertReplaceString(LanguageConfig.GetText(150200), param);
        }
        else
        {
            // Info mode zeroes all three next-level bars so no earlier preview stays visible.
            mUIReference.MI_NextAllDamageValueBar.sliderValue = 0;
            mUIReference.MI_NextOneDamageValueBar.sliderValue = 0;
            mUIReference.MI_NextProduceCostValueBar.sliderValue =0 ;
            List<int> param = new List<int>();
            param.Add(level);
            mUIReference.MI_MagicLevel.text                                   = ConvertReplaceString(LanguageConfig.GetText(150200), param);
        }
    }

    //确认研究魔法
    private void EnsureResearchMagic()
    {
        // Acts on the ID stored by OpenMagicInfoPanel.
        ResearchOneMagic(CurShowMagicInfoID);
    }

    #endregion

    #region GuildPanel
    /// <summary>
    /// 打开公会主界面
    /// </summary>
    public void OpenGuildUIPanel()
    {
        // The state changes first, then the main UI is hidden, and then GuildManager opens its
        // screen.
        ChangeUIState(UI_State.GuildUI_State);
        ShowHideMainUIPanel(false);
        GuildManager.instance.OpenGuildUI();
    }

    /// <summary>
    /// Allowed only from the rank list state; otherwise it returns false and changes nothing. On
    /// success the guild UI opens for the given guild and the rank list closes one frame later.
    /// isLookGuildForRank makes CloseGuildUIPanel return to the rank list. If the user is visiting,
    /// the visit panel is also closed.
    /// </summary>
    public bool OpenGuildUIForLookGuild(dataprotocol.CntGuildInfo info)
    {
        if (curUIState != UI_State.RankList_State)
        {
            return false;
        }
        GuildManager.instance.OpenGuildUIForLookGuild(info);
        StartCoroutine(CloseGuildRankforLookGuild());
        isLookGuildForRank = true;
        ChangeUIState(UI_State.GuildUI_State);
        if (m_isVisitUser)
        {
            CloseCheckLookPanel();
        }
        return true;    
    }

    IEnumerator CloseGuildRankforLookGuild()
    {
        // yield return 0 resumes on the next frame, so the rank list stays up for one more frame
        // while the guild UI opens.
        yield return 0;
        OpenCloseRankListPanel(false);
    }

    /// <summary>
    /// 关闭公会主界面
    /// </summary>
    public void CloseGuildUIPanel()
    {
        // When the guild was opened from the rank list, the list is reopened, refreshed and its
        // state restored, and GuildManager closes the guild UI a frame later. Otherwise the main
        // UI returns, and the state becomes the visit state when visiting, or is left through
        // ExitUIState.
        if (isLookGuildForRank)
        {
            OpenCloseRankListPanel(true);
            ShowGuildRankList();
            isLookGuildForRank = false;
            ChangeUIState(UI_State.RankList_State);
            StartCoroutine(IECloseGuildForRank());
        }
        else
        {
            ShowHideMainUIPanel(true);
            if (m_isVisitUser)
            {
                OpenCheckLookPanel();
                ChangeUIState(UI_State.Visit_State);
            }
            else
            {
                ExitUIState();
            }
            GuildManager.instance.CloseGuildUI();
        }
    }

    IEnumerator IECloseGuildForRank()
    {
        yield return 0;
        GuildManager.instance.CloseGuildUI();
    }

    /// <summary>
    /// 打开公会升级界面
    /// </summary>
    public void OpenGuildUpgradeUIPanel()
    {
        // The consume panel opens with the upgrade screen and is closed again by
        // CloseGuildUpgradeUIPanel.
        ChangeUIState(UI_State.GuildUpgrade_State);
        OpenCloseConsumePanel(true);
        ShowHideMainUIPanel(false);
        
        GuildManager.instance.OpenGuildUpgradeUI();
    }

    /// <summary>
    /// 关闭公会升级界面
    /// </summary>
    public void CloseGuildUpgradeUIPanel()
    {
        // Closing runs in reverse: GuildManager closes first, then the state is exited and the
        // main UI shown.
        GuildManager.instance.CloseGuildUpgradeUI();
        OpenCloseConsumePanel(false);
        ExitUIState();
        ShowHideMainUIPanel(true);
    }

    /// <summary>
    /// 打开联盟战界面 
    /// </summary>
    public void OpenGuildWarUIPanel()
    {
        ChangeUIState(UI_State.GuildWar_State);
        ShowHideMainUIPanel(false);
        GuildManager.instance.OpenGuildWarUI();
    }

    /// <summary>
    /// 关闭联盟战界面
    /// </summary>
    public void CloseGuildWarUIPanel()
    {
        // Same reverse order as the upgrade close: GuildManager first, then state exit and main
        // UI.
        GuildManager.instance.CloseGuildWarUI();
        ExitUIState();
        ShowHideMainUIPanel(true);
    }
    #endregion

    #region SummoneBeast

    //BindCages为召唤兽绑定建筑物的索引
    public void OpenBeastManagementPanel(int BindCages, BuildingBeast b)
    {
        // Acts only in PlayerAction_State. If the newbie guide blocks this operation, nothing
        // opens. Otherwise the guide is told about the click before the manager opens the screen
        // for the given cage index and building.
        if (mCurState == UIMain.UI_State.PlayerAction_State)
        {
            if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickBeastManagerBtn))
            {
                return;
            }
            NewbieGuideResponse(OperationEnum.eOpe_ClickBeastManagerBtn);
            SummonedBeastManager.instance.OpendBeastManagement(BindCages, b);
        }
    }

    public void OpenBeastSummonePanel(int BindCages, BuildingBeast b)
    {
        // Same guard and guide handling as OpenBeastManagementPanel, for the summon button.
        if (mCurState == UIMain.UI_State.PlayerAction_State)
        {
            if (NewbieGuideIsShielOperation(OperationEnum.eOpe_ClickBeastSummoneBtn))
            {
                return;
            }
            NewbieGuideResponse(OperationEnum.eOpe_ClickBeastSummoneBtn);
            SummonedBeastManager.instance.OpenBeastSummone(BindCages, b);
        }  
    }
    #endregion

    #region UseCash

    private void UseCashPanelInit()
    {
        // The empty list made here is replaced at once by the helper's list of the cash panel's
        // descendants.
        UseCashUIList = new List<Transform>();
        UseCashUIList = HelperTool.GetChildrenTransform(mUIReference.UseCashUIPanel, true);
    }

    /// <summary>
    /// Most ShowUC methods follow one pattern: close the current panel, enter UseCash_State, set
    /// curUseCashFlag, and fill title, text and cost. They then store the confirm list in
    /// UseCashToDo and the decline callback in UseCahsNotToDo. Here the needed crystal amount fills
    /// template 400002, e.g. 500 passes [500].
    /// </summary>
    public void ShowUCForCrystalNotEnough(int NeedCrystalNum, int UseCashNum, List<TNRB_DELEGATE>UseCashToDoList, TNRN_DELEGATE useCashNotToDo)
    {
        CloseCurPanelForUseCash();
        ChangeUIState(UI_State.UseCash_State);
        curUseCashFlag = true;
        mUIReference.UseCashTitle.text = LanguageConfig.GetText(400001);
        List<int> param = new List<int>();
        param.Add(NeedCrystalNum);
        mUIReference.UseCashContext.text = ConvertReplaceString(LanguageConfig.GetText(400002), param);
        mUIReference.UseCashNeedCash.text = UseCashNum.ToString();
        UseCashToDo = UseCashToDoList;
        UseCahsNotToDo = useCashNotToDo;
        ShowHideUseCashPanel(true);
    }
    /// <summary>
    /// Same pattern with the gold texts, and the needed gold amount filling template 400004.
    /// </summary>
    public void ShowUCForGoldNotEnough(int NeedGoldNum, int UseCashNum, List<TNRB_DELEGATE> UseCashToDoList, TNRN_DELEGATE useCashNotToDo)
    {
        CloseCurPanelForUseCash();
        ChangeUIState(UI_State.UseCash_State);
        curUseCashFlag = true;
        mUIReference.UseCashTitle.text = LanguageConfig.GetText(400003);
        List<int> param = new List<int>();
        param.Add(NeedGoldNum);
        mUIReference.UseCashContext.text = ConvertReplaceString(LanguageConfig.GetText(400004),param);
        mUIReference.UseCashNeedCash.text = UseCashNum.ToString();
        UseCashToDo = UseCashToDoList;
        UseCahsNotToDo = useCashNotToDo;
        ShowHideUseCashPanel(true);
    }
    /// <summary>
    /// Same pattern with fixed texts; no amount is filled into the text, only the cash cost.
    /// </summary>
    public void ShowUCForSoilderResearchNotFinish(int UseCashNum, List<TNRB_DELEGATE> UseCashToDoList, TNRN_DELEGATE useCashNotToDo)
    {
        CloseCurPanelForUseCash();
        ChangeUIState(UI_State.UseCash_State);
        curUseCashFlag = true;
        mUIReference.UseCashTitle.text = LanguageConfig.GetText(400005);
        mUIReference.UseCashContext.text = LanguageConfig.GetText(400006);
        mUIReference.UseCashNeedCash.text = UseCashNum.ToString();
        UseCashToDo = UseCashToDoList;
        UseCahsNotToDo = useCashNotToDo;
        ShowHideUseCashPanel(true);
    }
    public void ShowUCForMagicResearchNotFinish(int UseCashNum, List<TNRB_DELEGATE> UseCashToDoList, TNRN_DELEGATE useCashNotToDo)
    {
        CloseCurPanelForUseCash();
        ChangeUIState(UI_State.UseCash_State);
        curUseCashFlag = true;
        mUIReference.UseCashTitle.text = LanguageConfig.GetText(150035);
        mUIReference.UseCashContext.text = LanguageConfig.GetText(150036);
        mUIReference.UseCashNeedCash.text = UseCashNum.ToString();
        UseCashToDo = UseCashToDoList;
        UseCahsNotToDo = useCashNotToDo;
        ShowHideUseCashPanel(true);
    }
    public void ShowUCForBuildQueueNotEnough(int UseCashNum, List<TNRB_DELEGATE> UseCashToDoList, TNRN_DELEGATE useCashNotToDo)
    {
        CloseCurPanelForUseCash();
        ChangeUIState(UI_State.UseCash_State);
        curUseCashFlag = true;
        mUIReference.UseCashTitle.text = LanguageConfig.GetText(400007);
        mUIReference.UseCashContext.text = LanguageConfig.GetText(400008);
        mUIReference.UseCashNeedCash.text = UseCashNum.ToString();
        UseCashToDo = UseCashToDoList;
        UseCahsNotToDo = useCashNotToDo;
        ShowHideUseCashPanel(true);
    }
    /// <summary>
    /// There is no decline action, so the callback is set to null; a later ShowUCForGoToShop will
    /// then not run one left from an earlier dialog.
    /// </summary>
    public void ShowUCForBuildAcc(int UseCashNum, List<TNRB_DELEGATE> UseCashToDoList)
    {
        CloseCurPanelForUseCash();
        ChangeUIState(UI_State.UseCash_State);
        curUseCashFlag = true;
        mUIReference.UseCashTitle.text = LanguageConfig.GetText(400009);
        mUIReference.UseCashContext.text = LanguageConfig.GetText(400010);
        mUIReference.UseCashNeedCash.text = UseCashNum.ToString();
        UseCashToDo = UseCashToDoList;
        UseCahsNotToDo = null;
        ShowHideUseCashPanel(true);
    }
    public void ShowUCForGoToShop()
    {
        // Runs the decline callback of the dialog being replaced before switching to the shop
        // prompt. The flag is set false, and neither callback field is changed here.
        if (UseCahsNotToDo != null)
        {
            UseCahsNotToDo();
        }
        CloseCurPanelForUseCash();
        ChangeUIState(UI_State.UseCash_State);
        curUseCashFlag = false;
        mUIReference.UseCashTitle.text = LanguageConfig.GetText(400011);
        mUIReference.UseCashContext.text = LanguageConfig.GetText(400012);
        mUIReference.UseCashGoToShop.text = LanguageConfig.GetText(400013);
        ShowHideUseCashPanel(true);
    }

    /// <summary>
    /// The same cash amount is shown both in the template text and as the cost.
    /// </summary>
    public void ShowUCForQueues(int UseCashNum, List<TNRB_DELEGATE> UseCashToDoList)
    {
        CloseCurPanelForUseCash();
        ChangeUIState(UI_State.UseCash_State);
        curUseCashFlag = true;
        mUIReference.UseCashTitle.text = LanguageConfig.GetText(400014);
        List<int> param = new List<int>();
        param.Add(UseCashNum);
        mUIReference.UseCashContext.text = ConvertReplaceString(LanguageConfig.GetText(400015),param);
        mUIReference.UseCashNeedCash.text = UseCashNum.ToString();
        UseCashToDo = UseCashToDoList;
        UseCahsNotToDo = null;
        ShowHideUseCashPanel(true);
    }
    public void ShowUCForProtectTime(int UseCashNum,string str, List<TNRB_DELEGATE> UseCashToDoList)
    {
        // The cost is cut by VIP level in tenths with integer division: 15 cash at VIP 3 gives 15
        // * 7 / 10 = 10.
        UseCashNum = UseCashNum * (10 - mGameData.Vip)/10;
        // Instead of closing the current panel, this saves the current state in LastUIState and
        // sets ShowReturnLastState, so the earlier state can be returned to.
        ShowReturnLastState = true;
        LastUIState = mCurState;
        ChangeUIState(UI_State.UseCash_State);
        curUseCashFlag = true;
        mUIReference.UseCashTitle.text = LanguageConfig.GetText(400016);
        List<string> param = new List<string>();
        // str must hold a text key as digits; int.Parse throws on anything else. The looked-up
        // text fills template 400017.
        param.Add(LanguageConfig.GetText(int.Parse(str)));
        mUIReference.UseCashContext.text = ConvertReplaceString(LanguageConfig.GetText(400017), param);
        mUIReference.UseCashNeedCash.text = UseCashNum.ToString();
        UseCashToDo = UseCashToDoList;
        UseCahsNotToDo = null;
        ShowHideUseCashPanel(true);
    }
    public void ShowUCForExchangeResource(int UseCashNum, int Type, int SourceNum, List<TNRB_DELEGATE> UseCashToDoList)
    {
        // Uses the same return-to-last-state setup as ShowUCForProtectTime. Type 1 and 2 each pick
        // their own title, plus a template filled with SourceNum. Any other Type leaves the
        // previous title and text while the cost and callbacks are replaced.
        ShowReturnLastState = true;
        LastUIState = mCurState;
        ChangeUIState(UI_State.UseCash_State);
        curUseCashFlag = true;
        if (Type == 1)
        {
            mUIReference.UseCashTitle.text = LanguageConfig.GetText(400018);
            List<int> param = new List<int>();
            param.Add(SourceNum);
            mUIReference.UseCashContext.text = ConvertReplaceString(LanguageConfig.GetText(400019), param);
        }
        else if (Type == 2)
        {
            mUIReference.UseCashTitle.text = LanguageConfig.GetText(400020);
            List<int> param = new List<int>();
            param.Add(SourceNum);
            mUIReference.UseCashContext.text = ConvertReplaceString(LanguageConfig.GetText(400021), param);
        }
        mUIReference.UseCashNeedCash.text = UseCashNum.ToString();
        UseCashToDo = UseCashToDoList;
        UseCahsNotToDo = null;
        ShowHideUseCashPanel(true);
    }
    public void ShowUseCashForNotEnough()
    {
        // Shows the panel again with the flag false; all texts and callbacks from the last dialog
        // are kept.
        curUseCashFlag = false;
        ShowHideUseCashPanel(true);
    }
    #endregion
}
