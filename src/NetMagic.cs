using UnityEngine;
using protocol.MagicProto.ClientRequest;
using protocol;
using protocol.MagicProto.ClientCallback;
using System;
using System.Globalization;

internal class NetMagic : IReceiveRequest
{
    /// <summary>
    /// Lazily created singleton. Creation is unlocked, so it is meant for use from a single thread.
    /// </summary>
    static NetMagic sInstance;
    Netbase netbase;

    NetMagic()
    {
        // Captures NetControl.netbase once, so NetControl must have set it before the first access
        // to instance.
        netbase = NetControl.netbase;
    }

    public static NetMagic instance
    {
        get
        {
            if (sInstance == null) { sInstance = new NetMagic(); }
            return sInstance;
        }
    }

    #region 创建单位
    /// <summary>
    /// 发送给玩家创建单位返回错误信息
    /// </summary>
    /// <param name="errinfo">错误特征码、错误Message</param>
    /// <param name="buildID">建造者ID</param>
    /// <param name="magicItemID">魔法道具ID</param>
    /// <param name="addNum">训练市场单位数量</param>
    public void On_LS2C_MagicPracticeAddFail(PtKeyValueInfo errinfo, int buildID, int magicItemID, int addNum, int sessionID)
    {
        Debug.Log("On_LS2C_MagicPracticeAddFail" + errinfo.Value);
        // A rejected training request means client and server state have diverged. Every failure
        // handler in this class therefore asks NetControl to restart rather than roll back
        // locally.
        NetControl.instance.DataExceptionForReStart();
    }

    /// <summary>
    /// 发送给玩家创建单位成功
    /// </summary>
    /// <param name="buildID">建造者ID</param>
    /// <param name="magicItemID">魔法道具ID</param>
    /// <param name="totalNum">总共训练成果数量</param>
    /// <param name="state">建造者状态</param>
    /// <param name="trnStartTime">开始训练时间</param>
    /// <param name="consumeRescType">消耗资源类型</param>
    /// <param name="consumeRescNum">训练消耗资源</param>
    /// <param name="leftRescNum">可用资源</param>     
    public void On_LS2C_MagicPracticeAddOK(int buildID, int magicItemID, int totalNum, byte state, string trnStartTime, byte consumeRescType, int consumeRescNum, int leftRescNum, int sessionID)
    {
        // The success reply is only logged. The client is expected to have already applied the
        // training locally before sending the request.
        Debug.Log("On_LS2C_MagicPracticeAddOK");
    }
    #endregion

    #region 创建魔法 (训练)
    /// <summary>
    /// 发送给玩家魔法训练返回错误信息消息
    /// </summary>
    /// <param name="errinfo">错误特征码、错误Message</param>
    /// <param name="buildID">建造者ID</param>
    /// <param name="magicItemID">魔法道具ID</param>
    /// <param name="finishNum">训练完成数量</param>     
    public void On_LS2C_MagicPracticeFinishFail(PtKeyValueInfo errinfo, int buildID, int magicItemID, int finishNum, int sessionID)
    {
        Debug.Log("On_LS2C_MagicPracticeFinishFail" + errinfo.Value);
        // A failed finish is treated as a state mismatch and triggers a restart.
        NetControl.instance.DataExceptionForReStart();
    }

    /// <summary>
    /// 发送给玩家魔法训练成功消息
    /// </summary>
    /// <param name="buildID">建造者ID</param>
    /// <param name="magicItemID">魔法道具ID</param>
    /// <param name="leftNum">建造者剩余队列</param>
    /// <param name="nextmagicItemID">下一个训练的魔法</param>
    /// <param name="nextTrnStartTime">下一个训练的魔法的训练开始时间</param>     
    public void On_LS2C_MagicPracticeFinishOK(int buildID, int magicItemID, int leftNum, int nextmagicItemID, string nextTrnStartTime, int sessionID)
    {
        Debug.Log("On_LS2C_MagicPracticeFinishOK");
    }
    #endregion

    #region 魔法训练取消
    /// <summary>
    /// 发送给玩家魔法取消训练返回错误信息消息
    /// </summary>
    /// <param name="errinfo">错误特征码、错误Message</param>
    /// <param name="buildID">建造者ID</param>
    /// <param name="magicItemID">魔法道具ID</param>
    /// <param name="cancelNum">取消魔法数量</param>
    /// <param name="backRescType">返还资源类型</param>
    /// <param name="backRescNum">返还资源数量</param>     
    public void On_LS2C_MagicPracticeCancelFail(PtKeyValueInfo errinfo, int buildID, int magicItemID, int cancelNum, byte backRescType, int backRescNum, int sessionID)
    {
        Debug.Log("On_LS2C_MagicPracticeCancelFail" + errinfo.Value);
        // A failed cancel triggers a restart, so the resources refunded locally are not reverted
        // here.
        NetControl.instance.DataExceptionForReStart();
    }


    /// <summary>
    /// 发送给玩家魔法取消训练成功消息
    /// </summary>
    /// <param name="buildID">建造者ID</param>
    /// <param name="magicItemID">魔法道具ID</param>
    /// <param name="leftNum">建造者剩余队列</param>
    /// <param name="changedmagicItemID">发生变化的魔法ID</param>
    /// <param name="changedTrnStartTime">发生变化的魔法训练开始时间</param>    
    public void On_LS2C_MagicPracticeCancelOK(int buildID, int magicItemID, int leftNum, int changedmagicItemID, string changedTrnStartTime, int sessionID)
    {
        Debug.Log("On_LS2C_MagicPracticeCancelOK");
    }
    #endregion

    #region 魔法训练加速
    /// <summary>
    /// 发送给玩家魔法加速训练返回错误信息消息
    /// </summary>
    /// <param name="errinfo">错误特征码、错误Message</param>
    /// <param name="buildID">建造者ID</param>
    /// <param name="accelerateTime">加速以后的训练开始时间</param>
    /// <param name="consumeCashNum">消耗的礼金数量</param>    
    public void On_LS2C_MagicPracticeAccelerateFail(PtKeyValueInfo errinfo, int buildID, string accelerateTime, int consumeCashNum, int sessionID)
    {
        Debug.Log("On_LS2C_MagicPracticeAccelerateFail" + errinfo.Value);
        // A failed speed-up triggers a restart, which discards the cash already deducted locally.
        NetControl.instance.DataExceptionForReStart();
    }

    /// <summary>
    /// 发送给玩家魔法加速训练成功消息
    /// </summary>
    /// <param name="buildID">建造者ID</param>
    /// <param name="leftCashNum">剩余礼金数量</param>     
    public void On_LS2C_MagicPracticeAccelerateOK(int buildID, int leftCashNum, int sessionID)
    {
        Debug.Log("On_LS2C_MagicPracticeAccelerateOK");
    }
    #endregion

    #region 魔法升级
    #region 魔法升级 - 创建
    /// <summary>
    /// 发送给玩家魔法升级创建或者继续升级返回错误信息
    /// </summary>
    /// <param name="errinfo">错误特征码、错误Message</param>
    /// <param name="buildID">建造者ID</param>
    /// <param name="magicItemID">魔法道具ID</param>
    public void On_LS2C_MagicUpgradeLaunchFail(PtKeyValueInfo errinfo, int buildID, int magicItemID, int sessionID)
    {
        Debug.Log("On_LS2C_MagicUpgradeLaunchFail" + errinfo.Value);
        // A failed upgrade launch triggers a restart instead of undoing the local launch.
        NetControl.instance.DataExceptionForReStart();
    }

    /// <summary>
    /// 发送给玩家魔法升级创建或者继续升级成功消息
    /// </summary>
    /// <param name="buildID">建造者ID</param>
    /// <param name="magicItemID">魔法道具ID</param>
    /// <param name="state">魔法状态</param>
    /// <param name="updStartTime">开始升级时间</param>
    /// <param name="consumeRescType">消耗资源类型</param>
    /// <param name="consumeRescNum">消耗资源数量</param>
    /// <param name="leftRescNum">剩余资源数量</param>
    public void On_LS2C_MagicUpgradeLaunchOK(int buildID, int magicItemID, byte state, string updStartTime, byte consumeRescType, int consumeRescNum, int leftRescNum, int sessionID)
    {
        Debug.Log("On_LS2C_MagicUpgradeLaunchOK");
    }
    #endregion

    #region 魔法升级 - 完成
    /// <summary>
    /// 魔法完成返回错误
    /// </summary>
    /// <param name="errinfo">错误特征码、错误Message</param>
    /// <param name="magicItemID">魔法道具ID</param>
    public void On_LS2C_MagicUpgradeFinishFail(PtKeyValueInfo errinfo, int magicItemID, int sessionID)
    {
        Debug.Log("On_LS2C_MagicUpgradeFinishFail");
        // A failed upgrade finish triggers a restart.
        NetControl.instance.DataExceptionForReStart();
    }

    /// <summary>
    /// 魔法完成成功
    /// </summary>
    /// <param name="magicItemID">魔法道具ID</param> 
    /// <param name="level">升级后的魔法等级</param>
    /// <param name="state">魔法状态，2为不可用，3可用</param> 
    /// <param name="getExp">魔法升级获得的的经验</param>
    /// <param name="roleLevel">玩家等级</param>
    /// <param name="roleExp">玩家 经验</param> 
    public void On_LS2C_MagicUpgradeFinishOK(int magicItemID, byte level, byte state, int getExp, byte roleLevel, int roleExp, int sessionID)
    {
        Debug.Log("On_LS2C_MagicUpgradeFinishOK");
    }
    #endregion

    #region 魔法升级 - 取消升级
    /// <summary>
    /// 魔法取消返回错误
    /// </summary>
    /// <param name="errinfo">错误</param>
    /// <param name="magicItemID">魔法道具ID</param>
    /// <param name="backRescType">魔法类型</param>
    /// <param name="backRescNum">魔法数量</param>
    public void On_LS2C_MagicUpgradeCancelFail(PtKeyValueInfo errinfo, int magicItemID, byte backRescType, int backRescNum, int sessionID)
    {
        Debug.Log("On_LS2C_MagicUpgradeCancelFail");
        // A failed upgrade cancel triggers a restart.
        NetControl.instance.DataExceptionForReStart();
    }

    /// <summary>
    /// 魔法取消成功
    /// </summary>
    /// <param name="magicItemID">魔法道具ID</param>
    /// <param name="state">魔法状态</param>
    public void On_LS2C_MagicUpgradeCancelOK(int magicItemID, byte state, int sessionID)
    {
        Debug.Log("On_LS2C_MagicUpgradeCancelOK");
    }
    #endregion

    #region 魔法升级 - 加速
    /// <summary>
    /// 魔法升级加速返回错误消息
    /// </summary>
    /// <param name="errinfo">错误特征码、错误Message</param>
    /// <param name="magicItemID">魔法道具ID</param>
    /// <param name="accelerateTime">魔法升级加速以后的训练开始时间</param>
    /// <param name="consumeCashNum">消耗的礼金数量</param>
    public void On_LS2C_MagicUpgradeAccelerateFail(PtKeyValueInfo errinfo, int magicItemID, string accelerateTime, int consumeCashNum, int sessionID)
    {
        Debug.Log("On_LS2C_MagicUpgradeAccelerateFail");
        // A failed upgrade speed-up triggers a restart.
        NetControl.instance.DataExceptionForReStart();
    }

    /// <summary>
    /// 魔法升级加速成功消息
    /// </summary>
    /// <param name="magicItemID">魔法道具ID</param>
    /// <param name="level">魔法等级</param>
    /// <param name="state">魔法状态 2：升级状态，可继续升级，3：可用状态</param>
    /// <param name="leftCashNum">魔法恢复礼金数量</param>
    /// <param name="getExp">获得经验数量</param>
    /// <param name="roleLevel">角色等级</param>
    /// <param name="roleExp">角色经验</param>
    public void On_LS2C_MagicUpgradeAccelerateOK(int magicItemID, byte level, byte state, int leftCashNum, int getExp, byte roleLevel, int roleExp, int sessionID)
    {
        Debug.Log("On_LS2C_MagicUpgradeAccelerateOK");
    }
    #endregion
    #endregion

    #region 创建魔法单位 - 魔法训练
    /// <summary>
    /// 玩家向服务器创建魔法单位
    /// 通过训练市场建造者进行魔法单位的创建
    /// </summary>
    /// <param name="buildID">建造者ID</param>
    /// <param name="magicItemID">魔法道具ID</param>
    /// <param name="addNum">训练市场单位数量</param>
    /// <param name="trnStartTime">开始训练时间</param>
    public void MagicPracticeAdd(int buildID, int magicItemID, int addNum, System.DateTime trnStartTime)
    {
        Debug.Log("MagicPracticeAdd ");
        // Each stateful request pre-increments the shared UsedOrderId, so every message gets a
        // fresh, increasing order number across all Net* classes. Times use the format "yyyy-MM-dd
        // HH:mm:ss.fff", for example "2000-01-02 03:04:05.678". ToString uses the invariant
        // culture, and the DateTime is sent as given, with no conversion to UTC.
        byte[] data = SendCallback.C2LS_MagicPracticeAdd(++netbase.UsedOrderId, buildID, magicItemID, addNum, trnStartTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
        netbase.SendMsg(netbase.m_asSid, data);
    }

    public void MagicPracticeUpdate(int buildID, int magicItemID, System.DateTime trnStartTime)
    {
        // Sends a new start time for a training item and consumes one order id like the other
        // requests. No reply handler for it exists in this class.
        byte[] data = SendCallback.C2LS_MagicPracticeUpdate(++netbase.UsedOrderId, buildID, magicItemID, trnStartTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
        netbase.SendMsg(netbase.m_asSid, data);
    }

    /// <summary>
    /// 魔法训练完成
    /// 通过创建魔法单位建造者对魔法单位的创建
    /// </summary>
    /// <param name="buildID">建造者ID</param>
    /// <param name="magicItemID">训练完成魔法道具ID</param>
    /// <param name="finishNum">训练使用个数</param>
    /// <param name="trnFinishTime">训练结束时间</param>
    public void MagicPracticeFinish(int buildID, int magicItemID, int finishNum, System.DateTime trnFinishTime)
    {
        Debug.Log("MagicPracticeFinish");

        // The finish time is client-side and in the same millisecond format. The server checks it
        // against its own timeline and answers with FinishFail if it disagrees.
        byte[] data = SendCallback.C2LS_MagicPracticeFinish(++netbase.UsedOrderId, buildID, magicItemID, finishNum, trnFinishTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
        netbase.SendMsg(netbase.m_asSid, data);
    }

    /// <summary>
    /// 魔法训练取消
    /// 通过创建魔法单位建造者对魔法单位创建的取消
    /// </summary>
    /// <param name="buildID">建造者ID</param>
    /// <param name="magicItemID">魔法道具ID</param>
    /// <param name="cancelNum">训练取消个数</param>
    /// <param name="cancelTime">取消时间</param>
    /// <param name="backRescType">返还资源类型</param>
    /// <param name="backRescNum">返还资源数量</param>
    public void MagicPracticeCancel(int buildID, int magicItemID, int cancelNum, System.DateTime cancelTime, byte backRescType, int backRescNum)
    {
        // The client states the refund type and amount itself. The server may reject it, and
        // CancelFail then restarts the game.
        byte[] data = SendCallback.C2LS_MagicPracticeCancel(++netbase.UsedOrderId, buildID, magicItemID, cancelNum, cancelTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture), backRescType, backRescNum);
        netbase.SendMsg(netbase.m_asSid, data);
    }

    /// <summary>
    /// 魔法训练加速
    /// 创建魔法单位训练队列中最前面魔法的加速，需要消耗礼金来兑换
    /// </summary>
    /// <param name="buildID">建造者ID</param>
    /// <param name="accelerateTime">加速以后的训练开始时间</param>
    /// <param name="consumeCashNum">消耗礼金数量</param>
    public void MagicPracticeAccelerate(int buildID, System.DateTime accelerateTime, int consumeCashNum)
    {
        // Speeds up only the front item of the builder's queue. The new start time and the cash
        // cost are both computed on the client.
        byte[] data = SendCallback.C2LS_MagicPracticeAccelerate(++netbase.UsedOrderId, buildID, accelerateTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture), consumeCashNum);
        netbase.SendMsg(netbase.m_asSid, data);
    }

    /// <summary>
    /// 同步魔法数量
    /// </summary>
    public void MagicNumUpdate(int magicItemID, int num)
    {
        // Synchronises the client's magic count with the server. It uses an order id but has no
        // reply handler in this class.
        byte[] data = SendCallback.C2LS_MagicNumUpdate(++netbase.UsedOrderId, magicItemID, num);
        netbase.SendMsg(netbase.m_asSid, data);
    }
    #endregion

    #region 创建魔法单位 - 魔法升级
    /// <summary>
    /// 魔法升级开始
    /// </summary>
    /// <param name="buildID">建筑id</param>
    /// <param name="magicItemID">魔法id</param>
    /// <param name="updStartTime">开始升级时间</param>
    public void MagicUpgradeLaunch(int buildID, int magicItemID, System.DateTime updStartTime)
    {
        // The upgrade start time uses the same format and culture as the training requests.
        byte[] data = SendCallback.C2LS_MagicUpgradeLaunch(++netbase.UsedOrderId, buildID, magicItemID, updStartTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
        netbase.SendMsg(netbase.m_asSid, data);
    }

    /// <summary>
    /// 魔法升级完成
    /// </summary>
    /// <param name="magicItemID">魔法id</param>
    /// <param name="updFinshTime">魔法升级完成时时间</param>
    public void MagicUpgradeFinish(int magicItemID, System.DateTime updFinshTime)
    {
        // Finish is keyed by magic id alone, with no builder id.
        byte[] data = SendCallback.C2LS_MagicUpgradeFinish(++netbase.UsedOrderId, magicItemID, updFinshTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
        netbase.SendMsg(netbase.m_asSid, data);
    }

    /// <summary>
    /// 魔法升级取消
    /// </summary>
    /// <param name="magicItemID">魔法id</param>
    /// <param name="cancelTime">取消时间</param>
    /// <param name="backRescType">返回资源类型</param>
    /// <param name="backRescNum">返回资源数量</param>
    public void MagicUpgradeCancel(int magicItemID, System.DateTime cancelTime, byte backRescType, int backRescNum)
    {
        // The refund figures come from the caller, as with training cancel.
        byte[] data = SendCallback.C2LS_MagicUpgradeCancel(++netbase.UsedOrderId, magicItemID, cancelTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture), backRescType, backRescNum);
        netbase.SendMsg(netbase.m_asSid, data);
    }

    /// <summary>
    /// 魔法升级加速
    /// </summary>
    /// <param name="magicItemID">魔法id</param>
    /// <param name="accelerateTime">加速后魔法升级开始时间</param>
    /// <param name="consumeCashNum">消耗礼品数量</param>
    public void MagicUpgradeAccelerate(int magicItemID, System.DateTime accelerateTime, int consumeCashNum)
    {
        // consumeCashNum is the client-computed cash cost of the speed-up.
        byte[] data = SendCallback.C2LS_MagicUpgradeAccelerate(++netbase.UsedOrderId, magicItemID, accelerateTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture), consumeCashNum);
        netbase.SendMsg(netbase.m_asSid, data);
    }
    #endregion
}
