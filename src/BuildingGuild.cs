/*
 * Runs one guild hall building on top of BuildingBase. Start calls Init, which picks a setup and
 * state for the scene, replaces a stored level of 0 with 1, and then loads the level row that
 * gives full HP. FixedUpdate runs the base updates and then StateUpdate, which advances the
 * construction timer and, in war, handles the health bar that BuildingBeAttacked borrows from
 * ArmyManager's pool. The action list and PA_ handlers open guild panels according to construction
 * state and guild membership, and BuildingEndUpgrade lifts the stored level to the guild level
 * held in game data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BuildingGuild : BuildingBase
{
    public enum GUILD_STATE
    {
        Empty_State,
		Normal_State,
        Desgin_State,
        Construct_State,
        Repair_State,
        War_State,
        Relic_State,
        Visit_State,
        Defense_State,       
    };

    /// <summary>
    /// Level written into the build record when it arrives as 0, so the level lookup in Init has a
    /// row to read.
    /// </summary>
    private static readonly byte DEFAULT_LEVEL = 1;
    private GUILD_STATE mState = GUILD_STATE.Normal_State;
    private Color bloodColor = new Color(1, 1, 1, 1);
    public Material GuildFlag;
    public Texture[] FlagId;

    /// <summary>
    /// Row for the current id and level, read once in Init; its HP is both the starting HP and the
    /// divisor for the bar fill.
    /// </summary>
    private BuildingLevelConfig.GuildLevelInfo mLevelInfo;

    public BuildingLevelConfig.GuildLevelInfo LevelInfo
    {
        get { return mLevelInfo; }
    }

    /// <summary>
    /// True while this building holds a bar from ArmyManager's pool; each path that sets it false
    /// also returns the bar.
    /// </summary>
    private bool isBloodShow = false;
    private ArmyManager.WARBLOOD warBlood;
    /// <summary>
    /// False during the 2-second hold after a hit and true during the 1-second fade that follows;
    /// bloodTime restarts at 0 at each change of phase.
    /// </summary>
    private bool startGradient = false;
    private float bloodTime = 0;
    private Quaternion bloodRota;

	void Start() 
    {
        Init();        
	}

    /// <summary>
    /// SceneBuildInit runs before the zero-level default, so in the normal scene BuildingEndUpgrade
    /// sees the level as stored: a stored 0 with guild level 3 becomes 3 there and the default is
    /// skipped, while with guild level 0 it stays 0 and then becomes 1.
    /// </summary>
    void Init()
    {
        base.Init();

        SceneBuildInit();

        if (mBuildInfo.Level == 0)
        {
            mBuildInfo.Level = DEFAULT_LEVEL;
        }

        // The cast requires the entry for this id to be a GuildLevelInfo; any other row type
        // throws InvalidCastException.
        mLevelInfo = (BuildingLevelConfig.GuildLevelInfo)BuildingLevelConfig.Build_GetDictInfo(mID, mBuildInfo.Level);

        HP = mLevelInfo.HP;
    }
    
    void SceneBuildInit()
    {
        switch (mSceneMain.SceneState)
        {
            case SceneMain.SCENE_STATE.Normal_State:
                NormalBuildInit();
                mGameData.isHaveGuildBuild = true;//已有公会
                mState = GUILD_STATE.Normal_State;

                // State 2 keeps the hall under construction: the timer shows, the finish time is
                // the start time plus the item's build seconds, and the guild flag in game data is
                // cleared again.
                if (mBuildInfo.State == 2)
                {
                    mState = GUILD_STATE.Construct_State;
                    ShowHideBuildingSlider(true);
                    ConstructFinishTime = mBuildInfo.UpdStartTime.AddSeconds(mBuildItemInfo.Time);
                    mGameData.isHaveGuildBuild = false;//无公会
                }
                else
                {
                    NormalInit();
                }
                
                break;
            case SceneMain.SCENE_STATE.War_State:
                WarBuildInit();
                mState = GUILD_STATE.War_State;
                ReflashGuildFlag(mGameData.EnemyUserRoleInfo.InGuildFlag);
                break;
            case SceneMain.SCENE_STATE.Visit_State:
                VisitBuildInit();
                mState = GUILD_STATE.Visit_State;
                ReflashGuildFlag(mGameData.VisitUserRoleInfo.InGuildFlag);
                break;
            // Replay sets up like war but leaves the flag texture as it is; Defense sets no flag
            // either.
            case SceneMain.SCENE_STATE.Replay_State:
                WarBuildInit();
                mState = GUILD_STATE.War_State;
                break;
            case SceneMain.SCENE_STATE.Defense_State:
                DefenseBuildInit();
                mState = GUILD_STATE.Defense_State;
                break;
        }

        BuildingBehaviourInit();
    }
	
	/// <summary>
	/// Syncs the level to the guild level first, then applies the player's own flag from game data.
	/// </summary>
	void NormalInit()
    {
        BuildingEndUpgrade(true);

       
        ReflashGuildFlag(mGameData.GuildFlag);
    }

    void FixedUpdate()
	{
        BaseUpdate();
        WarBaseUpdate();
        StateUpdate();
    }

    void StateUpdate()
    {
        switch (mState)
        {
            case GUILD_STATE.Construct_State:
                if (mGameTimeManager.Local_Time > ConstructFinishTime)
                {
                    BuildingEndConstruct(false);
                }
                else
                {
                    TimeSpan remainTime = ConstructFinishTime - mGameTimeManager.Local_Time;
                    float remainTimeF = (float)remainTime.TotalSeconds;
                    // The slider shows the elapsed share: build time 600 s with 150 s left gives
                    // (600 - 150) / 600 = 0.75, and the label gets 150 rounded up and formatted by
                    // HelperTool.
                    mTimeSlider.sliderValue = (mBuildItemInfo.Time - remainTimeF) / mBuildItemInfo.Time;
                    mTimeLable.text = HelperTool.IntSecondsToDHString(HelperTool.Ceil(remainTimeF));
                }
                break;
            case GUILD_STATE.War_State:
                if (isBloodShow)
                {
                    // The bar stays fully visible for 2 s, then alpha falls as 1 - bloodTime, so
                    // 0.75 at 0.25 s; after 1 s the bar goes back to the pool and the blood fields
                    // reset.
                    bloodTime += Time.deltaTime;
                    if (startGradient)
                    {
                        if (bloodTime < 1)
                        {
                            bloodColor.a = 1-bloodTime;
                            warBlood.fw_sprite.color = bloodColor;
                            warBlood.bg_sprite.color = bloodColor;
                        }
                        else
                        {
                            isBloodShow = false;
                            startGradient = false;
                            bloodTime = 0;
                            ArmyManager.instance.ReturnWarBlood(warBlood);
                        }
                    }
                    else
                    {
                        if (bloodTime > 2)
                        {
                            startGradient = true;
                            bloodTime = 0;
                        }
                    }
                    if (bloodRota != ck.rotation)
                    {
                        bloodRota = ck.rotation;
                        warBlood.tf.rotation = bloodRota;
                    }                    
                }
                break;
        }
    }

    /// <summary>
    /// Damage is scaled by the attribute-table factor for this attack type against the building's
    /// defence type and truncated: 100 at factor 1.5 removes 150, at 0.333 removes 33. Hits after
    /// death are ignored through isAlive.
    /// </summary>
    public override void BuildingBeAttacked(int damage,int akType)
    {       
        if (isAlive)
        {
            HP -= (int)(damage * AttributeTableConfig.GetParameter(akType, mBuildItemInfo.DSType));
            if (HP <= 0)
            {
                if (isBloodShow)
                {
                    ArmyManager.instance.ReturnWarBlood(warBlood);
                    isBloodShow = false;
                }
                isAlive = false;
                HP = 0;
                mState = GUILD_STATE.Relic_State;
                ShowRelic();
            }
            else
            {
                // A hit while the bar is up cancels any fade and restarts the 2-second hold at
                // full alpha.
                if (isBloodShow)
                {
                    startGradient = false;
                    bloodTime = 0;
                    bloodColor.a = 1;
                    warBlood.fw_sprite.color = bloodColor;
                    warBlood.bg_sprite.color = bloodColor;
                }
                else
                {
                    // The first hit borrows a bar, parents it at HPHeight and sizes it from
                    // HPLength: with 120 the background is 120 wide, the fill 110, and the fill
                    // starts at 120 / -200 = -0.6.
                    isBloodShow = true;
                    warBlood = ArmyManager.instance.GetWarBlood();
                    warBlood.tf.parent = SelfTF;
                    warBlood.tf.localPosition = new Vector3(0, mBuildItemInfo.HPHeight, 0);
                    warBlood.blood_silder.fullSize = new Vector2(mBuildItemInfo.HPLength - 10, warBlood.blood_silder.fullSize.y);
                    Vector3 v = warBlood.bg_tf.localScale;
                    v.x = mBuildItemInfo.HPLength;
                    warBlood.bg_tf.localScale = v;
                    v = warBlood.fw_tf.localScale;
                    v.x = mBuildItemInfo.HPLength-10;
                    warBlood.fw_tf.localScale = v;
                    bloodRota = ck.rotation;
                    warBlood.tf.rotation = bloodRota;
                    warBlood.blood_tf.localPosition = new Vector3(mBuildItemInfo.HPLength / -200f, 0, 0);
                }
                warBlood.blood_silder.sliderValue = (float)HP/mLevelInfo.HP;
            }
        }
    }    

    /// <summary>
    /// The base runs first, then the start sound, then the finish time is read from the record's
    /// start time plus the item's build seconds.
    /// </summary>
    public override void BuildingStartConstruct()
    {
        base.BuildingStartConstruct();

        mBuildingManager.GetPlayBuildAudioSource(SelfTF.position, "building_start");

        mState = GUILD_STATE.Construct_State;
        ConstructFinishTime = mBuildInfo.UpdStartTime.AddSeconds(mBuildItemInfo.Time);
    }
   
    public override bool BuildingAccelerate()
    {
        if (base.BuildingAccelerate())
        {
            if (mState == GUILD_STATE.Construct_State)
            {
                BuildingEndConstruct(true);
            }

            return true;
        }

        return false;
    }

    public override void BuildingEndConstruct(bool isAcc)
    {
        // Marked 1 before the base call, so the base already sees State 1.
        mBuildInfo.State = 1;
        base.BuildingEndConstruct(isAcc);

        mState = GUILD_STATE.Normal_State;
    }

    /// <summary>
    /// Info always comes first. Under construction Cancel and FinishNow follow, the latter priced
    /// from the seconds still left; in the normal state Guild follows, GuildUpdate only with a
    /// guild id above 0, and GuildWar only when the current point list also has entries. Any other
    /// state offers Info alone.
    /// </summary>
    public override List<PlayerActionInfo> GetBuildingPlayerActions()
    {
        List<PlayerActionInfo> actionInfoList = new List<PlayerActionInfo>();

        actionInfoList.Add(new PlayerActionInfo(PlayerAction.Info));

        if (mState == GUILD_STATE.Construct_State)
        {
            actionInfoList.Add(new PlayerActionInfo(PlayerAction.Cancel));
            actionInfoList.Add(new PlayerActionInfo(PlayerAction.FinishNow, SceneMain.EC_TIME_NEED_CASH((ConstructFinishTime - GameTimeManager.instance.Local_Time).TotalSeconds), 3));
        }
        else if (mState == GUILD_STATE.Normal_State)
        {
            actionInfoList.Add(new PlayerActionInfo(PlayerAction.Guild));
            if (mGameData.GuildID > 0)
            {
                actionInfoList.Add(new PlayerActionInfo(PlayerAction.GuildUpdate));
                if (mGameData.CurSpointInfoList != null && mGameData.CurSpointInfoList.Count > 0)
                {
                    actionInfoList.Add(new PlayerActionInfo(PlayerAction.GuildWar));
                }
            }
        }
        return actionInfoList;
	}

    public override void PA_Cancel()
    {
        base.PA_Cancel();
        if (mState == GUILD_STATE.Construct_State) //取消建造
        {
            // The confirm callback is BuildingManager.ExecuteCancel, which acts only while the
            // manager is in its selected state.
            mUIMain.OpenBuildCancelBoxPanel(LanguageConfig.GetText(140208), LanguageConfig.GetText(131001), BuildingManager.instance.ExecuteCancel, null);
        }
    }

    public override void PA_Info()
    {
        mUIMain.OpenGuildInfoPanel(mBuildInfo, mBuildItemInfo, LevelInfo);
    }

    public override void PA_Guild()
    {        
        mUIMain.OpenGuildUIPanel();
    }

    public override void PA_Upgrade()
    {        
        mUIMain.OpenGuildUpgradeUIPanel();
    }

    public override void PA_GuildWar()
    {
        mUIMain.OpenGuildWarUIPanel();
    }
	
    /// <summary>
    /// Keeps the current texture when there is no material, the id is negative, or the id is past
    /// the end of FlagId; with 8 textures, id 8 changes nothing.
    /// </summary>
    public override void ReflashGuildFlag(int id)
    {
        Debug.Log("ReflashGuildFlag=="+id);
        if (GuildFlag == null)
        {
            return;
        }
        
        if (id < 0)
        {
            return;
        }

        if (FlagId.Length > id)
        {
            GuildFlag.mainTexture = FlagId[id];
        }
    }

    /// <summary>
    /// Each accepted raise also reports the new level to the task manager and sets State 1 before
    /// the base GuildEndUpgrade.
    /// </summary>
    public override void BuildingEndUpgrade(bool isAcc)
    {
        // The level only moves up to the guild level in game data and is never lowered. An equal
        // or higher level does nothing. A hall not started yet (the login's guild can come first)
        // does it in its Init.
        if (mBuildInfo != null && mBuildInfo.Level < mGameData.GuildLevel)
        {
            mBuildInfo.Level = (byte)mGameData.GuildLevel;

            mTaskManager.ReflashTask(protocol.EnumTaskCondType.ETCT_BuildLevel, mBuildInfo.BuildItemID, mBuildInfo.Level);

            mBuildInfo.State = 1;

            base.GuildEndUpgrade();
        }
    }

    /// <summary>
    /// Unlike BuildingEndUpgrade this writes any level, lower or higher, and swaps the model;
    /// mLevelInfo and HP keep the values Init loaded.
    /// </summary>
    public void SetGuildLevel(byte level)
    {
        mBuildInfo.Level = level;
        ReflashLevelModel();
    }
}
