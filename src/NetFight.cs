/*
 * Handles the fight protocol as a single shared instance: it sends fight messages from the client
 * to the server through the shared Netbase, and it receives the server's replies through the
 * IReceiveRequest callbacks. Every outgoing message takes a fresh order id by pre-incrementing
 * netbase.UsedOrderId and goes to netbase.m_asSid. For random matching, FightRequest stores its
 * order id in mFightRequestOrder and sends the list of recent opponents; the OK and Fail replies
 * are checked against that id, so answers to older requests are dropped. Depending on UI and scene
 * state, the replies go on to WarManager, UIMain, PassManager or SceneMain, and a failed
 * fight-over reply triggers NetControl's restart path.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using protocol.FightProto.ClientCallback;
using protocol;
using dataprotocol;

public class NetFight : protocol.FightProto.ClientRequest.IReceiveRequest 
{
    /// <summary>
    /// Created lazily on the first read of instance; the constructor is private, so that getter is
    /// the only way to get an object.
    /// </summary>
    private static NetFight sInstance = null;

    private Netbase netbase;        /// 网络底层

    /// <summary>
    /// Order id of the latest FightRequest, 0 until the first call; the random-match replies
    /// compare their requestProtoOrd against it.
    /// </summary>
    private int mFightRequestOrder;

    /// <summary>
    /// Opponent user ids, oldest first, as decimal strings. It is capped at ENEMY_LIST_LIMIT
    /// entries and sent comma-joined with every FightRequest.
    /// </summary>
    Queue<string> EnemyList = new Queue<string>();
    static int ENEMY_LIST_LIMIT = 30;

    private NetFight()
    {
        // NetControl.netbase is read once, when the singleton is first built, and this reference
        // is kept for every later send.
        netbase = NetControl.netbase;
    }
    
    public static NetFight instance
    {                   
        get {
            if (sInstance == null) {
                sInstance = new NetFight();               
            }
            
            return sInstance;
        }
    }

    string GetEnemyListString()
    {
        // An empty queue joins to an empty string; three entries give "a,b,c" in arrival order.
        string[] list = EnemyList.ToArray();
        return string.Join(",", list);
    }

    /// <summary>
    /// Keeps the queue bounded: with 30 entries already stored, adding a 31st first drops the
    /// oldest. Duplicates are not filtered, so a repeat opponent can appear twice.
    /// </summary>
    void AddEnemyList(string enemy)
    {
        if (EnemyList.Count >= ENEMY_LIST_LIMIT)
        {
            EnemyList.Dequeue();
        }

        EnemyList.Enqueue(enemy);
    }

    public void On_LS2C_ProtectCanceled(System.String protectStartTime, System.Int32 protectHoldSeconds, int sessionID)
    {
        Debug.Log("On_LS2C_ProtectCanceled");
    }

    /// <summary>
    /// Handles the server's match result for FightRequest: stale replies are closed out, guildmates
    /// are skipped with an automatic new request, and otherwise the match is handed to WarManager
    /// if the player is still on a war screen.
    /// </summary>
    public void On_LS2C_FightRequestOK(int requestProtoOrd, int consumeGold, int leftGold, PtCntUserRoleInfo matchedUser, int sessionID)
    {
        Debug.Log("On_LS2C_FightRequestOK " + requestProtoOrd + " " + matchedUser.UserID);

        // A reply whose order differs from the latest request belongs to an abandoned request. The
        // match it created is closed on the server with an empty video name and then ignored.
        if (requestProtoOrd != mFightRequestOrder)
        {
            FightOver(matchedUser.UserID, string.Empty);
            return;
        }

        // Recorded before the guild check so that a skipped guildmate is also sent as an enemy in
        // the follow-up request.
        AddEnemyList(matchedUser.UserID.ToString());

        // Guild id 0 is treated as having no guild, so two guildless players are not taken for
        // guildmates.
        if (matchedUser.InGuildID != 0 && matchedUser.InGuildID == GameData.instance.GuildID)
        {
            FightOver(matchedUser.UserID, string.Empty);
            // This re-request gives mFightRequestOrder a new id, so any late reply to the skipped
            // match will count as stale.
            FightRequest();
            return ;
        }

        SceneMain.instance.CancelProtectTime();

        // Outside the war-wait and war screens the player has left matching, so the match is ended
        // at once and the pending-request flag is cleared.
        if (UIMain.instance.curUIState == UIMain.UI_State.WarWait_State
            || UIMain.instance.curUIState == UIMain.UI_State.War_State)
        {
            WarManager.instance.ReceiveFightRequestOK(matchedUser,false);
        }
        else
        {
            FightOver(matchedUser.UserID, string.Empty);
            SceneMain.instance.PT_FightRequestFlag = false;
        }
    }

    public void On_LS2C_FightRequestFail(PtKeyValueInfo errinfo, int requestProtoOrd, int sessionID)
    {
        Debug.Log("On_LS2C_FightRequestFail" + errinfo.Value);

        // Stale failures are dropped silently, without cancelling protection time.
        if (requestProtoOrd != mFightRequestOrder)
        {
            return ;
        }

        SceneMain.instance.CancelProtectTime();

        // In any UI state other than these three, only the protection cancel happens.
        if (UIMain.instance.curUIState == UIMain.UI_State.WarWait_State
            || UIMain.instance.curUIState == UIMain.UI_State.War_State)
        {
            WarManager.instance.ReceiveFightRequestFail();
        }else if(UIMain.instance.curUIState == UIMain.UI_State.Main_State){
            WarManager.instance.ReceiveFightRequestCancel();
        }
    }

    public void On_LS2C_FightOverFail(PtKeyValueInfo errinfo,System.Int32 matchedUserID, System.String videoName, int sessionID)
    {
        Debug.Log("On_LS2C_FightOverFail");
        // A rejected fight-over is handled by NetControl's data-exception restart instead of
        // retrying.
        NetControl.instance.DataExceptionForReStart();
    }

    public void On_LS2C_FightOverOK(System.Int32 matchedUserID, System.String videoName, System.Byte fightResult, System.Int32 gainHonor, System.Int32 afterHonor, System.Int32 getRoleExp, System.Byte afterRoleLevel, System.Int32 afterRoleExp,int sessionID)
    {
        Debug.Log("On_LS2C_FightOverOK  fightResult: " + fightResult + ", gainHonor: "+ gainHonor + ", afterHonor: " + afterHonor);

        // The result is forwarded only while the scene is in war state and fightResult is above
        // zero; a zero result is ignored.
        if (SceneMain.instance.SceneState == SceneMain.SCENE_STATE.War_State
            && fightResult > 0)
        {
            WarManager.instance.ReceiveWarResult(fightResult, gainHonor, afterHonor);
        }
    }

    public void On_LS2C_NotifyFightTimeOutOver(System.Int32 matchedUserID, System.Byte fightResult, System.Int32 gainHonor, System.Int32 afterHonor, System.Int32 getRoleExp, System.Byte afterRoleLevel, System.Int32 afterRoleExp, int sessionID)
    {
        Debug.Log("On_LS2C_NotifyFightTimeOutOver");
    }

    public void On_LS2C_FightOneRequestOK(PtCntUserRoleInfo targetUser, int sessionID)
    {
        Debug.Log("On_LS2C_FightOneRequestOK");
        SceneMain.instance.CancelProtectTime();
        UIMain.instance.FightOneRequestOK(targetUser);
    }

    public void On_LS2C_FightOneRequestFail(PtKeyValueInfo errinfo,System.Int32 targetUserID, int sessionID)
    {
        Debug.Log("On_LS2C_FightOneRequestFail");
        SceneMain.instance.CancelProtectTime();
        UIMain.instance.FightOneRequestFail(errinfo.Value);
    }

    public void On_LS2C_TuituFightRequestFail(PtKeyValueInfo errinfo, System.Int32 tuituID, System.Int32 pointID, System.Byte canUseCash, int sessionID)
    {
        Debug.Log("On_LS2C_TuituFightRequestFail=" + ErrorInfoConfig.GetError(errinfo.Value) + "&&errinfo.key=" + errinfo.Value);
        // Only when cash use was allowed and the stage is marked special does the player see the
        // error and get cash credited back. VipUseCash is indexed by Vip - 1, so VIP level 1 reads
        // element 0.
        if (canUseCash == 1 && MapConfig.GetStageInfo(tuituID, pointID).IsSpecial == 1)
        {
            UIMain.instance.PopPromptMessage(100000,ErrorInfoConfig.GetError(errinfo.Value));
            SceneMain.instance.AddPlayerCashWithReason(MapConfig.GetStageInfo(tuituID, pointID).VipUseCash[GameData.instance.Vip - 1], "ErrorInfoConfig.GetError(errinfo.Value)");
        }
        // Runs on every failure, whether or not cash was credited.
        UIMain.instance.TuituFightReturnHome();
    }

    public void On_LS2C_TuituFightRequestOK(System.Int32 tuituID, System.Int32 pointID, System.Byte canUseCash, System.Int32 consumedCash, System.Int32 leftGold, System.Int32 leftCrystal, System.Int32 leftMarrow, PtCntUserBeastInfo appearBeast, int sessionID)
    {
        Debug.Log("On_LS2C_TuituFightRequestOK");
        CntUserBeastInfo ptcnt;
        // BeastItemID 0 means no beast appeared. A placeholder with id 0 is passed instead, so the
        // UI always receives an object.
        if (appearBeast.BeastItemID != 0)
        {
            ptcnt = DataConvert.PtCntBeastInfo2C(ref appearBeast);
        }
        else
        {
            ptcnt = new CntUserBeastInfo();
            ptcnt.BeastItemID = 0;
        }
        UIMain.instance.TuituFightRequestOK(tuituID, pointID, leftGold, leftCrystal, leftMarrow,ptcnt);

        Debug.Log(string.Format("appearBeast:{0} Level:{1} Quality:{2} Rarity:{3}",appearBeast.BeastItemID,appearBeast.Level, appearBeast.Quality, appearBeast.Rarity));
        // A monster is spawned, as a defender at the wild monster point, only when a beast
        // actually appeared.
        if (appearBeast.BeastItemID != 0)
        {
            ArmyManager.instance.CreateMonster(ArmyManager.instance.WildMonsterPoint, appearBeast.BeastItemID, appearBeast.Level, appearBeast.Quality, appearBeast.Rarity, BattleBhv.ECamps.Defender,0);
        }
    }

    public void On_LS2C_TuituFightOverFail(PtKeyValueInfo errinfo, System.Int32 tuituID, System.Int32 pointID, int sessionID)
    {
        Debug.Log("On_LS2C_TuituFightOverFail"+errinfo.Value);
        NetControl.instance.DataExceptionForReStart();
    }

    public void On_LS2C_TuituFightOverOK(System.Int32 tuituID, System.Int32 pointID, System.Byte fightResult, System.Int32 getRoleExp, System.Byte afterRoleLevel, System.Int32 afterRoleExp, System.Int32 tuituSilverCup, System.Int32 tuituGoldCup, PtCntUserBeastInfo catchBeast, int sessionID)
    {
        Debug.Log("On_LS2C_TuituFightOverOK");

        // The outcome is applied only while in the Pass scene; in other scenes the reply is
        // dropped.
        if (SceneMain.instance.SceneState == SceneMain.SCENE_STATE.Pass_State)
        {
            // A caught beast is stored as the appear-beast and also added to the player's beast
            // data, wrapped in a one-element list for the list receiver.
            if (catchBeast.BeastItemID != 0)
            {
                GameData.instance.TuituAppearBeast = DataConvert.PtCntBeastInfo2C(ref catchBeast);
                PtCntUserBeastList bsl = new PtCntUserBeastList();
                bsl.Add(catchBeast);
                GameData.instance.Receive_MyPtCntUserBeastList(ref bsl);
            }
            else
            {
                GameData.instance.TuituAppearBeast = new CntUserBeastInfo();
                GameData.instance.TuituAppearBeast.BeastItemID = 0;
            }
            PassManager.instance.ReceiveTuituFightOver(tuituID, pointID, fightResult, getRoleExp, afterRoleLevel, afterRoleExp, tuituSilverCup, tuituGoldCup);
        }
    }

    public void On_LS2C_NotifyTuituFightTimeOutOver(System.Int32 tuituID, System.Int32 pointID, System.Byte fightResult, System.Int32 getRoleExp, System.Byte afterRoleLevel, System.Int32 afterRoleExp, System.Int32 tuituSilverCup, System.Int32 tuituGoldCup, PtCntUserBeastInfo catchBeast, int sessionID)
    {
        Debug.Log("On_LS2C_NotifyTuituFightTimeOutOver");
    }

    public void FightRequest()
    {
        Debug.Log("FightRequest");
        // Pre-increment: if UsedOrderId is 41, it becomes 42, and 42 is both stored and sent.
        mFightRequestOrder = ++netbase.UsedOrderId;
        byte[] msgBuff = SendCallback.C2LS_FightRequest(mFightRequestOrder, GetEnemyListString());
        netbase.SendMsg(netbase.m_asSid,msgBuff);
    }

    public void FightConsumeAndGain(int matchedUserID, DateTime updateTime, PtIntKeyValueList troopConsumeList, PtIntKeyValueList magicConsumeList, PtIntKeyValueList attachBeastConsumeList, PtIntList destroyBuildList, PtIntKeyValueList energyConsumeList, PtIntKeyValueList defenseBeastConsumeList, PtIntKeyValueList buildGoldGainList, PtIntKeyValueList buildCrystalGainList, int depotGoldGainNum, int depotCrystalGainNum, int depotMarrowGainNum)
    {
        // Times are sent with millisecond precision; the invariant culture keeps the separators
        // fixed whatever the device locale.
        byte[] msgBuff = SendCallback.C2LS_FightConsumeAndGain(++netbase.UsedOrderId, matchedUserID, updateTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture), troopConsumeList, magicConsumeList, attachBeastConsumeList, destroyBuildList, energyConsumeList, defenseBeastConsumeList, buildGoldGainList, buildCrystalGainList, depotGoldGainNum, depotCrystalGainNum, depotMarrowGainNum);
        netbase.SendMsg(netbase.m_asSid, msgBuff);
    }

    public void FightOver(int matchedUserID, string videoName)
    {
        Debug.Log("FightOver");
        // Does not change mFightRequestOrder, so closing a match leaves the stale-reply check as
        // it was.
        byte[] msgBuff = SendCallback.C2LS_FightOver(++netbase.UsedOrderId, matchedUserID, videoName);
        netbase.SendMsg(netbase.m_asSid, msgBuff);
    }

    public void FightOneRequest(int targetUserID, DateTime forFightTime)
    {
        Debug.Log("FightOneRequest");
        byte[] msgBuff = SendCallback.C2LS_FightOneRequest(++netbase.UsedOrderId, targetUserID, forFightTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
        netbase.SendMsg(netbase.m_asSid, msgBuff);
    }

    /// <summary>
    /// Same message as the overload above, sent with an empty time string.
    /// </summary>
    public void FightOneRequest(int targetUserID)
    {
        Debug.Log("FightOneRequest");
        byte[] msgBuff = SendCallback.C2LS_FightOneRequest(++netbase.UsedOrderId, targetUserID, string.Empty);
        netbase.SendMsg(netbase.m_asSid, msgBuff);
    }

    public void TuituFightRequest(int tuituID,int pointID, byte canUseCash)
    {
        Debug.Log("TuituFightRequest");
        byte[] msgBuff = SendCallback.C2LS_TuituFightRequest(++netbase.UsedOrderId, tuituID, pointID, canUseCash);
        netbase.SendMsg(netbase.m_asSid, msgBuff);
    }

    public void TuituFightConsumeAndGain(int tuituID, int pointID, DateTime updateTime, PtIntKeyValueList troopConsumeList, PtIntKeyValueList magicConsumeList, PtIntKeyValueList attachBeastConsumeList, byte castleDestroyed, byte destroyedBuildRate, int goldGainNum, int crystalGainNum, int marrowGainNum)
    {
        byte[] msgBuff = SendCallback.C2LS_TuituFightConsumeAndGain(++netbase.UsedOrderId, tuituID, pointID, updateTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture), troopConsumeList, magicConsumeList, attachBeastConsumeList, castleDestroyed, destroyedBuildRate, goldGainNum, crystalGainNum, marrowGainNum);
        netbase.SendMsg(netbase.m_asSid, msgBuff);
    }

    public void TuituFightOver(int tuituID, int pointID)
    {
        Debug.Log("TuituFightOver");
        byte[] msgBuff = SendCallback.C2LS_TuituFightOver(++netbase.UsedOrderId, tuituID, pointID);
        netbase.SendMsg(netbase.m_asSid, msgBuff);
    }
}
