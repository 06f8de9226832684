/*
 * Handles building and debris messages in both directions. Server replies arrive through the On_
 * callbacks of the generated receive interface. Requests are encoded with the generated
 * SendCallback functions and the bytes are handed to the shared Netbase. Each request takes the
 * next value of Netbase.UsedOrderId as its order number, and every DateTime is sent as
 * invariant-culture text with millisecond precision. Most failure replies log the server's error
 * and call NetControl.DataExceptionForReStart, which prompts for a re-login. Success replies
 * mostly only log; the two debris-clearing completions also notify UIMain.
 */
using System;
using System.Globalization;
using UnityEngine;

using protocol.BuildProto;
using protocol;
using SendCallback = protocol.BuildProto.ClientCallback.SendCallback;

public class NetBuild : protocol.BuildProto.ClientRequest.IReceiveRequest
{
    /// <summary>
    /// Single lazily created instance; the constructor is private, so the instance property is the
    /// only way to get one.
    /// </summary>
    private static NetBuild sInstance;

    /// <summary>
    /// Copied from NetControl.netbase once, when the singleton is built. The instance must
    /// therefore first be read after NetControl.Start has created its Netbase; otherwise this field
    /// stays null and every send fails.
    /// </summary>
    private Netbase netbase;
    private NetBuild()
    {
        netbase = NetControl.netbase;
    }
    public static NetBuild instance
    {
        get
        {
            // There is no locking, so the first read is expected to come from one thread, such as
            // Unity's main thread.
            if (sInstance == null)
            {
                sInstance = new NetBuild();
            }
            return sInstance;
        }
    }

    public void On_LS2C_NotifyRescProducePause(int buildID, int rescStoreNum, string lastRescOutTime, int sessionID)
    {
    }
    public void On_LS2C_NotifyRescProduceResume(int buildID, int rescStoreNum, string lastRescOutTime, int sessionID)
    {
    }
    public void On_LS2C_NotifyTroopTrainPause(int buildID, int troopItemID, byte state, string trnStartTime, int sessionID)
    {
    }
    public void On_LS2C_NotifyTroopTrainResume(int buildID, int troopItemID, byte state, string trnStartTime, int sessionID)
    {
    }
    public void On_LS2C_NotifyTroopUpgradePause(int troopItemID, byte state, string updStartTime, int sessionID)
    {
    }
    public void On_LS2C_NotifyTroopUpgradeResume(int troopItemID, byte state, string updStartTime, int sessionID)
    {
    }
    public void On_LS2C_NotifyMagicPracticePause(int buildID, int magicItemID, byte state, string trnStartTime, int sessionID)
    {
    }
    public void On_LS2C_NotifyMagicPracticeResume(int buildID, int magicItemID, byte state, string trnStartTime, int sessionID)
    {
    }
    public void On_LS2C_NotifyMagicUpgradePause(int magicItemID, byte state, string updStartTime, int sessionID)
    {
    }
    public void On_LS2C_NotifyMagicUpgradeResume(int magicItemID, byte state, string updStartTime, int sessionID)
    {
    }
    //建造建筑物
    public void On_LS2C_BuildingConstructFail(PtKeyValueInfo errinfo, int buildID, int sessionID)
    { 
        Debug.Log("On_LS2C_BuildingConstructFail" + errinfo.Value);
        // Failure replies change no local state. They log the server's error value and defer to
        // DataExceptionForReStart, which sets NetControl's SureToReLogin flag, so only the first
        // failure in a session raises a prompt and later ones return at once.
        NetControl.instance.DataExceptionForReStart();
    }
    public void On_LS2C_BuildingConstructOK(int buildID, byte level, byte state, string updStartTime, int rescStoreNum, string lastRescOutTime, byte consumeRescType, int consumeRescNum, int leftRescNum, int sessionID)
    {
        // The level, state, resource and timing values in this reply only reach the log; nothing
        // here stores them.
        Debug.Log("On_LS2C_BuildingConstructOK  " + buildID + "  " + level);
    }
    //升级建筑物
    public void On_LS2C_BuildingUpgradeFail(PtKeyValueInfo errinfo, int buildID, int sessionID)
    {
        Debug.Log("On_LS2C_BuildingUpgradeFail" + errinfo.Value);
        // Same handling as the construct failure: one re-login prompt per session, whatever the
        // error value.
        NetControl.instance.DataExceptionForReStart();
    }
    public void On_LS2C_BuildingUpgradeOK(int buildID, byte state, string updStartTime, int rescStoreNum, string lastRescOutTime, byte consumeRescType, int consumeRescNum, int leftRescNum, int sessionID)
    {
        Debug.Log("On_LS2C_BuildingUpgradeOK  " + buildID + "  " + state);
    }
    //完成建筑物
    public void On_LS2C_BuildingFinishFail(PtKeyValueInfo errinfo, int buildID, int sessionID)
    {
        Debug.Log("On_LS2C_BuildingFinishFail" + errinfo.Value);
        NetControl.instance.DataExceptionForReStart();
    }
    public void On_LS2C_BuildingFinishOK(int buildID, byte level, byte state, int rescStoreNum, string lastRescOutTime, int getExp, byte roleLevel, int roleExp, int sessionID)
    {
        // The experience and role-level values returned with a finished building are not applied
        // here, only the id and level are logged.
        Debug.Log("On_LS2C_BuildingFinishOK  " + buildID + "  " + level);
    }
    //建筑物采集
    public void On_LS2C_BuildingGatherFail(PtKeyValueInfo errinfo, int buildID, int gatherRescNum, int sessionID)
    {
        Debug.Log("On_LS2C_BuildingGatherFail" + errinfo.Value);
        // Gather failures also carry the amount the client asked for, but only the error value is
        // logged before the re-login prompt.
        NetControl.instance.DataExceptionForReStart();
    }
    public void On_LS2C_BuildingGatherOK(int buildID, int gatherRescNum, int rescStoreNum, string lastRescOutTime, int currRescNum, int sessionID)
    {
        Debug.Log("On_LS2C_BuildingGatherOK");
    }
    //取消建造/升级
    public void On_LS2C_BuildingCancelFail(PtKeyValueInfo errinfo, int buildID, byte backRescType, int backRescNum, int sessionID)
    {
        // Unlike most other failure handlers, this one does not put errinfo.Value in the log.
        Debug.Log("On_LS2C_BuildingCancelFail");
        NetControl.instance.DataExceptionForReStart();
    }
    public void On_LS2C_BuildingCancelOK(int buildID, byte state, int rescStoreNum, string lastRescOutTime, int sessionID)
    { 
    }
    //加快建造/升级
    public void On_LS2C_BuildingAccelerateFail(PtKeyValueInfo errinfo, int buildID, string accelerateTime, int consumeCashNum, int sessionID)
    {
        Debug.Log("On_LS2C_BuildingAccelerateFail" + errinfo.Value);
        // The accelerate time and cash amount sent back with the failure are not used; the prompt
        // follows as for other failures.
        NetControl.instance.DataExceptionForReStart();
    }
    public void On_LS2C_BuildingAccelerateOK(int buildID, byte level, byte state, int rescStoreNum, string lastRescOutTime, int leftCashNum, int getExp, byte roleLevel, int roleExp, int sessionID)
    {
        Debug.Log("On_LS2C_BuildingAccelerateOK");
    }
    //建筑物移动
    public void On_LS2C_BuildingMoveFail(PtKeyValueInfo errinfo, int buildID, short oldPosX, short oldPosY, int sessionID)
    {
        Debug.Log("On_LS2C_BuildingMoveFail" + errinfo.Value);
        // The failure carries the building's old position, but nothing here moves the building
        // back.
        NetControl.instance.DataExceptionForReStart();
    }
    public void On_LS2C_BuildingMoveOK(int buildID, int sessionID)
    {
        Debug.Log("On_LS2C_BuildingMoveOK");
    }
    //建筑物销毁
    public void On_LS2C_BuildingDestroyFail(PtKeyValueInfo errinfo, int buildID, int sessionID)
    {
    }
    public void On_LS2C_BuildingDestroyOK(int buildID, int sessionID)
    {
    }
    //建筑物出售
    public void On_LS2C_BuildingSellFail(PtKeyValueInfo errinfo, int buildID, byte getRescType, int getRescNum, int sessionID)
    {
        Debug.Log("On_LS2C_BuildingSellFail" + errinfo.Value);
        NetControl.instance.DataExceptionForReStart();
    }
    public void On_LS2C_BuildingSellOK(int buildID, int sessionID)
    {
        Debug.Log("On_LS2C_BuildingSellOK");
    }
    //设置残骸位置                                                                                     
    public void On_LS2C_SetDebrisPosFail(PtKeyValueInfo errinfo, int debrisID, int sessionID)
    {
        Debug.Log("On_LS2C_SetDebrisPosFail" + errinfo.Value);
        // Debris failures follow the same route as building failures, through
        // DataExceptionForReStart.
        NetControl.instance.DataExceptionForReStart();
    }
    public void On_LS2C_SetDebrisPosOK(int debrisID, short posX, short posY, int sessionID)
    {
        Debug.Log("On_LS2C_SetDebrisPosOK");
    }
    //清理残骸
    public void On_LS2C_DebrisClearFail(PtKeyValueInfo errinfo, int debrisID, int sessionID)
    {
        Debug.Log("On_LS2C_DebrisClearFail" + errinfo.Value);
        NetControl.instance.DataExceptionForReStart();
    }
    public void On_LS2C_DebrisClearOK(int debrisID, byte state, string cleanStartTime, byte consumeRescType, int consumeRescNum, int leftRescNum, int sessionID)
    {
        Debug.Log("On_LS2C_DebrisClearOK");//开始清理
    }
    //清理残骸完成
    public void On_LS2C_DebrisClearFinishFail(PtKeyValueInfo errinfo, int debrisID, int sessionID)
    {
        Debug.Log("On_LS2C_DebrisClearFinishFail" + errinfo.Value);//清理失败
        NetControl.instance.DataExceptionForReStart();
    }
    public void On_LS2C_DebrisClearFinishOK(int debrisID, int getCash, int leftCashNum, int getExp, byte roleLevel, int roleExp, int sessionID)
    {
        Debug.Log("On_LS2C_DebrisClearFinishOK");
        // UIMain is told which debris finished and how much cash the server granted. The
        // accelerate reply below makes the same call, so a normal finish and an accelerated finish
        // end the same way in the UI.
        UIMain.instance.DebrisClearFinish(debrisID, getCash);
    }
    //清理残骸取消
    public void On_LS2C_DebrisClearCancelFail(PtKeyValueInfo errinfo, int debrisID, byte backRescType, int backRescNum, int sessionID)
    {
        Debug.Log("On_LS2C_DebrisClearCancelFail");
        NetControl.instance.DataExceptionForReStart();
    }
    public void On_LS2C_DebrisClearCancelOK(int debrisID, byte state, int sessionID)
    { 
        Debug.Log("On_LS2C_DebrisClearCancelOK");
    }
    //清理残骸加速
    public void On_LS2C_DebrisClearAccelerateFail(PtKeyValueInfo errinfo, int debrisID, string accelerateTime, int consumeCashNum, int sessionID)
    {
        Debug.Log("On_LS2C_DebrisClearAccelerateFail");
        NetControl.instance.DataExceptionForReStart();
    }
    public void On_LS2C_DebrisClearAccelerateOK(int debrisID, int consumeCashNum, int getCash, int leftCashNum, int getExp, byte roleLevel, int roleExp, int sessionID)
    {
        Debug.Log("On_LS2C_DebrisClearAccelerateOK " + getCash + "  " + leftCashNum);
        // An accelerate reply is handled like a finish and passes getCash to the same UIMain call;
        // leftCashNum only reaches the log.
        UIMain.instance.DebrisClearFinish(debrisID, getCash);
    }
    //建筑物转换为其它建筑物
    public void On_LS2C_BuildingModeSwitchFail(PtKeyValueInfo errinfo, int buildID, int newBuildItemID, int sessionID)
    {
        Debug.Log("On_LS2C_BuildingModeSwitchFail" + errinfo.Value);
        // Both building-id values in the failure are ignored; the prompt is raised as for other
        // failures.
        NetControl.instance.DataExceptionForReStart();
    }
    public void On_LS2C_BuildingModeSwitchOK(int buildID, int oldBuildItemID, int newBuildItemID, int sessionID)
    {
        Debug.Log("On_LS2C_BuildingModeSwitchOK");
    }
    //建筑物充能
    public void On_LS2C_BuildingFillEnergyFail(PtKeyValueInfo errinfo, int buildID, int consumeCrystal, int rescStoreNum, string lastRescOutTime, int sessionID)
    {
        Debug.Log("On_LS2C_BuildingFillEnergyFail" + errinfo.Value);
        NetControl.instance.DataExceptionForReStart();
    }
    public void On_LS2C_BuildingFillEnergyOK(int buildID, int consumeCrystal, int rescStoreNum, string lastRescOutTime, int leftCrystalNum, int sessionID)
    {
        Debug.Log("On_LS2C_BuildingFillEnergyOK");
    }

    public void BuildingConstruct(int buildID, int buildItemID, short posX, short posY, DateTime updStartTime)
    {
        // The pre-increment writes the next order number back into the shared Netbase before the
        // message is encoded. If UsedOrderId is 41, this message carries 42 and the counter stays
        // at 42, so the next request carries 43. The invariant culture matters because ':' in a
        // custom .NET format is replaced by the culture's time separator.
        byte[] data = SendCallback.C2LS_BuildingConstruct(++netbase.UsedOrderId,buildID, buildItemID, posX, posY, updStartTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
        // All requests in this class go out on the connection identified by netbase.m_asSid.
        netbase.SendMsg(netbase.m_asSid, data);
    }
    /// <summary>
    /// DateTime.ToString writes the value's own clock reading with no time-zone conversion or
    /// offset, so the caller decides whether to pass local or UTC time.
    /// </summary>
    public void BuildingUpgrade(int buildID, DateTime updStartTime)
    {
        byte[] data = SendCallback.C2LS_BuildingUpgrade(++netbase.UsedOrderId, buildID, updStartTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
        netbase.SendMsg(netbase.m_asSid, data);
    }


    public void BuildingFinish(int buildID, DateTime updFinshTime)
    {
        // The finish time is encoded with the same millisecond pattern as the start time given to
        // BuildingConstruct or BuildingUpgrade.
        Debug.Log("BuildingFinish" + buildID);
        byte[] data = SendCallback.C2LS_BuildingFinish(++netbase.UsedOrderId,buildID, updFinshTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
        netbase.SendMsg(netbase.m_asSid, data);
    }

    public void BuildingRescUpdate(int buildID, int rescStoreNum, DateTime lastRescOutTime)
    {
        // Sends the client's stored resource count and last output time for the building, so the
        // server receives the client's own figures.
        byte[] data = SendCallback.C2LS_BuildingRescUpdate(++netbase.UsedOrderId, buildID, rescStoreNum, lastRescOutTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
        netbase.SendMsg(netbase.m_asSid, data);
    }
    public void BuildingGather(int buildID, int gatherRescNum, int rescStoreNum, string lastRescOutTime)
    {
        // lastRescOutTime is forwarded as a string without formatting, unlike the DateTime
        // parameters of the other senders, so the text the server receives is exactly what the
        // caller passed.
        byte[] data = SendCallback.C2LS_BuildingGather(++netbase.UsedOrderId, buildID, gatherRescNum, rescStoreNum, lastRescOutTime);
        netbase.SendMsg(netbase.m_asSid, data);
    }

    public void BuildingCancel(int buildID, DateTime cancelTime, byte backRescType, int backRescNum)
    {
        // backRescType and backRescNum are the client's own figures for the returned resources,
        // sent together with the cancel time.
        byte[] data = SendCallback.C2LS_BuildingCancel(++netbase.UsedOrderId,buildID, cancelTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture), backRescType, backRescNum);
        netbase.SendMsg(netbase.m_asSid, data);
    }
    /// <summary>
    /// Same parameters and encoding as BuildingCancel; the time parameter keeps the name cancelTime
    /// even though it stamps a sale.
    /// </summary>
    public void BuildingSell(int buildID, DateTime cancelTime, byte backRescType, int backRescNum)
    {
        Debug.LogWarning("BuildingSell");
        byte[] data = SendCallback.C2LS_BuildingSell(++netbase.UsedOrderId, buildID, cancelTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture), backRescType, backRescNum);
        netbase.SendMsg(netbase.m_asSid, data);
    }
    public void BuildingAccelerate(int buildID, DateTime accelerateTime, int consumeCashNum)
    {
        Debug.Log("BuildingAccelerate");
        // consumeCashNum is the cost the client computed, sent together with the accelerate time.
        byte[] data = SendCallback.C2LS_BuildingAccelerate(++netbase.UsedOrderId, buildID, accelerateTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture), consumeCashNum);
        netbase.SendMsg(netbase.m_asSid, data);
    }
    public void BuildingMove(int buildID, short oldPosX, short oldPosY, short newPosX, short newPosY)
    {
        // The old position is sent next to the new one; the move-failure reply carries an old
        // position back as well.
        byte[] data = SendCallback.C2LS_BuildingMove(++netbase.UsedOrderId, buildID, oldPosX, oldPosY, newPosX, newPosY);
        netbase.SendMsg(netbase.m_asSid, data);
    }
    public void BuildingDestroy(int buildID, DateTime destroyTime)
    {
        // The destroy time uses the same invariant millisecond pattern as the other timestamps.
        byte[] data = SendCallback.C2LS_BuildingDestroy(++netbase.UsedOrderId, buildID, destroyTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
        netbase.SendMsg(netbase.m_asSid, data);
    }
    public void SetDebrisPos(int debrisID, short posX, short posY)
    {
        // Only the debris id and coordinates are sent; no timestamp is involved.
        byte[] data = SendCallback.C2LS_SetDebrisPos(++netbase.UsedOrderId, debrisID, posX, posY);
        netbase.SendMsg(netbase.m_asSid, data);
    }
    public void DebrisClear(int debrisID, DateTime cleanStartTime)
    {
        // This log line formats cleanStartTime with the device's current culture, so it can read
        // differently from the invariant text actually sent on the next line.
        Debug.Log("DebrisClear  " + debrisID + "  " + cleanStartTime.ToString());
        byte[] data = SendCallback.C2LS_DebrisClear(++netbase.UsedOrderId,debrisID, cleanStartTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
        netbase.SendMsg(netbase.m_asSid, data);
    }
    public void DebrisClearFinish(int debrisID, DateTime cleanFinshTime)
    {
        Debug.Log("DebrisClearFinish");
        // Same timestamp handling as DebrisClear.
        byte[] data = SendCallback.C2LS_DebrisClearFinish(++netbase.UsedOrderId,debrisID, cleanFinshTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
        netbase.SendMsg(netbase.m_asSid, data);
    }
    public void DebrisClearCancel(int debrisID, DateTime cancelTime, byte backRescType, int backRescNum)
    {
        Debug.Log("DebrisClearCancel");
        // The returned resource type and amount are client-side figures, as in BuildingCancel.
        byte[] data = SendCallback.C2LS_DebrisClearCancel(++netbase.UsedOrderId, debrisID, cancelTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture), backRescType, backRescNum);

        netbase.SendMsg(netbase.m_asSid, data);
    }
    public void DebrisClearAccelerate(int debrisID, DateTime accelerateTime, int consumeCashNum)
    {
        Debug.Log("DebrisClearAccelerate");
        // The cash cost is sent with the accelerate time.
        byte[] data = SendCallback.C2LS_DebrisClearAccelerate(++netbase.UsedOrderId, debrisID, accelerateTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture), consumeCashNum);
        netbase.SendMsg(netbase.m_asSid, data);
    }
    public void BuildingModeSwitch(int buildID, int newBuildItemID)
    {
        Debug.Log("BuildingModeSwitch " + buildID + "->" + newBuildItemID);

        // Switching a building sends only the id and the target item id, with no timestamp.
        byte[] data = SendCallback.C2LS_BuildingModeSwitch(++netbase.UsedOrderId, buildID, newBuildItemID);
        netbase.SendMsg(netbase.m_asSid, data);
    }
    public void BuildingFillEnergy(int buildID, int consumeCrystal, int rescStoreNum, DateTime lastRescOutTime)
    {
        Debug.Log("BuildingFillEnergy");
        // The crystal cost, the stored resource count and the formatted last output time go out
        // together.
        byte[] data = SendCallback.C2LS_BuildingFillEnergy(++netbase.UsedOrderId, buildID, consumeCrystal, rescStoreNum, lastRescOutTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
        netbase.SendMsg(netbase.m_asSid, data);
    }
}
