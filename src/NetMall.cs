using UnityEngine;
using protocol.MallProto.ClientRequest;
using protocol;
using protocol.MallProto.ClientCallback;

public class NetMall : IReceiveRequest
{
    /// <summary>
    /// Lazily created singleton, unlocked, for use on the message thread.
    /// </summary>
    static NetMall sInstance;
    Netbase netbase;

    NetMall()
    {
        // netbase is captured at first access and must be set before then.
        netbase = NetControl.netbase;
    }

    public static NetMall instance
    {
        get
        {
            if (sInstance == null) { sInstance = new NetMall(); }
            return sInstance;
        }
    }

    #region 打开商城的回应
    /// <summary>
    /// 发送给玩家打开商城成功消息
    /// </summary>
    /// <param name="mallid"></param>
    /// <param name="viewclass"></param>
    /// <param name="mallgoodslist"></param>
    /// <param name="sessionID"></param>
    public void On_LS2C_OpenGoodsMallResult(int mallid, string viewclass, PtCntGoodsMallList mallgoodslist, int sessionID)
    {

    }
    #endregion

    #region 购买商城物品的回应
    public void On_LS2C_BuyGoodsFail(PtKeyValueInfo errinfo, int mallid, int goodsid, int buynum, EnumMoneyType usemoneytpye, int sessionID)
    {

    }

    public void On_LS2C_BuyGoodsOK(int mallid, PtCntUserGoodsList recvedusergoodslist, int sessionID)
    {

    }
    #endregion

    #region 打开宝箱的回应
    public void On_LS2C_OpenChestFail(PtKeyValueInfo errinfo, int chestid, string uniqueid, int sessionID)
    {

    }
    public void On_LS2C_OpenChestOK(int addcash, int addgold, int addcrystal, PtCntUserGoodsList recvedusergoodslist, int sessionID)
    {


    }
    #endregion

    #region 打开礼包的回应
    public void On_LS2C_OpenGoodsSetFail(PtKeyValueInfo errinfo, int goodssetid, string uniqueid, int sessionID)
    {

    }
    public void On_LS2C_OpenGoodsSetOK(PtCntUserGoodsList recvedusergoodslist, int sessionID)
    {


    }
    #endregion

    #region 物品置换的回应
    public void On_LS2C_GoodsExchangeFail(PtKeyValueInfo errinfo, int targetgoodsid, byte exchangeway, int usedcash, int sessionID)
    {

    }

    public void On_LS2C_GoodsExchangeOK(int targetgoodsid, byte exchangeway, int usedcash, int sessionID)
    {

    }
    #endregion

    #region 使用时长到期的回应
    public void On_LS2C_GetGoodsExpiredLogListOK(byte pageno, byte totalpage, PtCntUserGameLogList goodsexpiredloglist, int sessionID)
    {


    }

    public void On_LS2C_GetGoodsExpiredLogListFail(PtKeyValueInfo errinfo, byte pageno, int sessionID)
    {

    }
    #endregion

    #region 自动补给的回应
    public void On_LS2C_RecoveryGoodsFail(PtKeyValueInfo errinfo, int goodsid, string uniqueid, int backnum, int sessionID)
    {


    }
    public void On_LS2C_RecoveryGoodsOK(int goodsid, string uniqueid, int backnum, int sessionID)
    {

    }
    #endregion

    #region 续费的回应
    public void On_LS2C_RenewGoodsFail(PtKeyValueInfo errinfo, int goodsid, string uniqueid, int sessionID)
    {


    }
    public void On_LS2C_RenewGoodsOK(int goodsid, string uniqueid, int sessionID)
    {


    }
    #endregion

    #region 兑换激活卡的回应
    public void On_LS2C_ExchangeActiveCardFail(PtKeyValueInfo errinfo, string cardcode, int sessionID)
    {

    }
    public void On_LS2C_ExchangeActiveCardOK(string cardcode, int presentgoodsid, int presentnum, PtCntUserGoodsList recvedusergoodslist, int sessionID)
    {

    }
    #endregion

    #region 苹果水果礼金返回

    /// <summary>
    /// 发送给玩家购买苹果礼金错误信息
    /// </summary>
    /// <param name="errinfo">错误特征码、错误Message</param>
    /// <param name="productID">礼金的包的ID，iPhone：1.1={25=500;24=6},2.6={25=3000;24=30}</param>
    /// <param name="receiptdata">The receipt data</param> 
    public void On_LS2C_BuyCashOnAppleFail(PtKeyValueInfo errinfo, string productID, string receiptdata, int sessionID)
    {
        Debug.Log("On_LS2C_BuyCashOnAppleFail" + errinfo.Value);
        // On failure the stored purchase record for this product and receipt is removed on the
        // device. The server reply is what decides whether a retry happens.
        SceneMain.instance.IOSDelectBillRecord(productID, receiptdata);
    }

    /// <summary>
    /// 发送给玩家购买苹果礼金OK消息
    /// </summary>
    /// <param name="productID">礼金的包的ID，iPhone：1.1={25=500;24=6},2.6={25=3000;24=30}</param>
    /// <param name="cashnum">购买到的igold的数量</param>
    /// <param name="receiptdata">The receipt data</param>
    /// <param name="transactionid">交易ID</param>
    public void On_LS2C_BuyCashOnAppleOK(string productID, int cashnum, string receiptdata, string transactionid, int sessionID)
    {
        Debug.Log("On_LS2C_BuyCashOnAppleOK");
        // Only a server-confirmed receipt credits cash. transactionid is not passed on.
        SceneMain.instance.IOSBuyCashOnAppleOK(productID, cashnum, receiptdata);
    }
    /// <summary>
    /// 在社区OK
    /// </summary>
    /// <param name="buyInCash"></param>
    /// <param name="sessionID"></param>
    public void On_LS2C_BuyCashOnWebOK(int buyInCash, int sessionID)
    {
        // Handles cash bought outside the app by forwarding the amount to SceneMain.
        SceneMain.instance.BuyCashOnWeb(buyInCash);
    }
    #endregion

    #region 解锁物品
    /// <summary>
    /// 解锁物品失败
    /// </summary>
    /// <param name="errinfo">错误特征码、错误Message</param>
    /// <param name="goodsid">物品GoodsID</param>
    public void On_LS2C_UnlockGoodsFail(PtKeyValueInfo errinfo, int goodsid, int sessionID)
    {

    }

    /// <summary>
    /// 解锁物品成功
    /// </summary>
    /// <param name="goodsid">物品GoodsID</param>
    /// <param name="consumedCash">支出礼品数</param>
    /// <param name="unlockGoods">解锁的资源名称</param>
    public void On_LS2C_UnlockGoodsOK(int goodsid, int consumedCash, string unlockGoods, int sessionID)
    {

    }
    #endregion

    #region vip激活
    /// <summary>
    /// 激活会员失败
    /// </summary>
    /// <param name="errinfo">错误特征吗、错误Message</param>
    /// <param name="goodsid">激活会员-》 物品Goods即1是间歇性会员 2是一星会员 3是二星会员 4是三星会员</param>
    /// <param name="uniqueid">激活码</param>
    public void On_LS2C_ActiveMemberFail(PtKeyValueInfo errinfo, int goodsid, string uniqueid, int sessionID)
    {

    }

    /// <summary>
    /// 激活会员成功
    /// </summary>
    /// <param name="goodsid">物品GoodsID</param>
    /// <param name="uniqueid">激活码</param>
    /// <param name="memberExpireTime">会员到期时间</param>
    public void On_LS2C_ActiveMemberOK(int goodsid, string uniqueid, string memberExpireTime, int sessionID)
    {
    }
    #endregion

    #region 用礼金买资源
    public void On_LS2C_CashBuyGoldFail(PtKeyValueInfo errinfo, int buygoldnum, string callfor, int sessionID)
    {
        Debug.Log("On_LS2C_CashBuyGoldFail");
        // A failed gold purchase triggers a restart, as with the magic failures.
        NetControl.instance.DataExceptionForReStart();
    }

    public void On_LS2C_CashBuyGoldOK(int buygoldnum, string callfor, int addgold, int buytimes, byte addpowernum, int consumedcash, int sessionID)
    {
        Debug.Log("On_LS2C_CashBuyGoldOK " + consumedcash);
    }

    public void On_LS2C_CashBuyCrystalFail(PtKeyValueInfo errinfo, int buycrystalnum, string callfor, int sessionID)
    {
        Debug.Log("On_LS2C_CashBuyCrystalFail");
        // A failed crystal purchase triggers a restart.
        NetControl.instance.DataExceptionForReStart();
    }

    public void On_LS2C_CashBuyCrystalOK(int buycrystalnum, string callfor, int addcrystal, int buytimes, byte addpowernum, int consumedcash, int sessionID)
    {
        Debug.Log("On_LS2C_CashBuyCrystalOK " + consumedcash);
    }
    #endregion

    #region 扩充生产队列
    /// <summary>
    /// 生产队列扩充失败
    /// </summary>
    /// <param name="errinfo">错误特征码、错误Message</param>
    /// <param name="consumedCash">消耗礼包</param>
    public void On_LS2C_BuyBuildQueueFail(PtKeyValueInfo errinfo, int consumedCash, int sessionID)
    {
        Debug.Log("On_LS2C_BuyBuildQueueFail" + errinfo.Value);
        // A failed queue purchase triggers a restart, which discards the cash already spent
        // locally.
        NetControl.instance.DataExceptionForReStart();
    }

    /// <summary>
    /// 生产队列扩充成功
    /// </summary>
    /// <param name="consumedCash">消耗礼包</param>
    /// <param name="leftCash">扩充以后剩余的礼包</param>
    /// <param name="addQueues">扩充以后新增加的队列</param>
    public void On_LS2C_BuyBuildQueueOK(int consumedCash, int leftCash, byte addQueues, int sessionID)
    {
        Debug.Log("On_LS2C_BuyBuildQueueOK");
    }
    #endregion

    #region 免战保护
    /// <summary>
    /// 免战保护失败
    /// </summary>
    /// <param name="errinfo">错误特征码、错误Message</param>
    /// <param name="fightProtectID">免战保护的ID</param>
    public void On_LS2C_BuyFightProtectFail(PtKeyValueInfo errinfo, byte fightProtectID, int sessionID)
    {
        Debug.Log("On_LS2C_BuyFightProtectFail" + errinfo.Value);
        // A failed protection purchase triggers a restart.
        NetControl.instance.DataExceptionForReStart();
    }

    /// <summary>
    /// 免战保护设置成功
    /// </summary>
    /// <param name="fightProtectID">免战保护的ID</param>
    /// <param name="consumedCash">消耗礼品的数量</param>
    /// <param name="leftCash">剩余礼品的数量</param>
    /// <param name="addProtectMinutes">合计增加免战保护的时间分钟</param>
    /// <param name="protectStartTime">免战保护起始时间</param>
    /// <param name="protectHoldSeconds">免战保护秒数（免战保护纯开始时间到计算时刻的秒数）</param>
    /// <param name="buyProtectCoolMinutes">不能再购买分钟数</param>
    public void On_LS2C_BuyFightProtectOK(byte fightProtectID, int consumedCash, int leftCash, int addProtectMinutes, string protectStartTime, int protectHoldSeconds, int buyProtectCoolMinutes, int sessionID)
    {
        Debug.Log("On_LS2C_BuyFightProtectOK");
    }
    #endregion

    #region 活动列表
    /// <summary>
    /// 获取活动列表失败
    /// </summary>
    /// <param name="errinfo">错误特征码、错误Message</param>
    /// <param name="activityType">活动类型</param>
    public void On_LS2C_GetActivityListFail(PtKeyValueInfo errinfo, byte activityType, int sessionID)
    {

    }

    /// <summary>
    /// 获取活动列表成功
    /// </summary>
    /// <param name="activityType">活动类型</param>
    /// <param name="activityList">领取活动奖励内容中的活动列表</param> 
    public void On_LS2C_GetActivityListOK(byte activityType, PtCntActivityList activityList, int sessionID)
    {

    }
    #endregion

    #region 财神活动奖励
    /// <summary>
    /// 财神奖励失败
    /// </summary>
    /// <param name="errinfo">错误特征码、错误Message</param>
    /// <param name="activityID">活动ID</param>
    /// <param name="inputCash">充值活动获得的礼品</param>
    public void On_LS2C_TakeGodOfWealthAwardFail(PtKeyValueInfo errinfo, int activityID, int inputCash, int sessionID)
    {

    }

    /// <summary>
    /// 财神奖励成功
    /// </summary>
    /// <param name="activityID">活动ID</param>
    /// <param name="inputCash">领充值活动获得的元宝</param>
    /// <param name="awardcash">财神获得的礼品</param>
    public void On_LS2C_TakeGodOfWealthAwardOK(int activityID, int inputCash, int awardcash, int sessionID)
    {

    }
    #endregion

    #region 领取活动奖励
    /// <summary>
    /// 领取活动奖励失败
    /// </summary>
    /// <param name="errinfo">错误特征码、错误Message</param>
    /// <param name="activityType">活动类型</param>
    /// <param name="activityID">活动ID</param> 
    public void On_LS2C_TakeActivityAwardFail(PtKeyValueInfo errinfo, byte activityType, int activityID, int sessionID)
    {

    }

    /// <summary>
    /// 领取活动奖励成功
    /// </summary>
    /// <param name="activityType">活动类型</param>
    /// <param name="activityID">活动ID</param>
    /// <param name="awardcash">发放的礼品 </param>
    /// <param name="awardgold">发放的资源</param>
    /// <param name="awardgoodslist">发放的物品列表</param> 
    public void On_LS2C_TakeActivityAwardOK(byte activityType, int activityID, int awardcash, int awardgold, PtCntUserGoodsList awardgoodslist, int sessionID)
    {

    }
    #endregion

    #region 领取四日返现活动奖励
    /// <summary>
    /// 领取四日返现活动奖励失败
    /// </summary>
    /// <param name="errinfo">错误特征码、错误Message</param>
    /// <param name="activityID">活动ID</param>   
    public void On_LS2C_TakeDayPresent4ChargeAwardFail(PtKeyValueInfo errinfo, int activityID, int sessionID)
    {

    }

    /// <summary>
    /// 领取四日返现活动奖励成功
    /// </summary>
    /// <param name="activityID">活动ID</param>
    /// <param name="activityinfo">领取活动奖励的活动</param>
    /// <param name="awardcash">返现发放的礼品数</param> 
    public void On_LS2C_TakeDayPresent4ChargeAwardOK(int activityID, PtCntActivityInfo activityinfo, int awardcash, int sessionID)
    {

    }
    #endregion

    #region 查询用户是否关闭周礼金赠送
    /// <summary>
    /// 发送给玩家的回复请求
    /// </summary>
    /// <param name="cntGiveCashClose">是否关闭周礼金赠送，0否，1是</param>
    public void On_LS2C_QueryCntGiveCashCloseResult(byte cntGiveCashClose, int sessionID)
    {

    }
    #endregion

    #region 周赠送礼品
    /// <summary>
    /// 周赠送礼金失败
    /// </summary>
    /// <param name="errinfo">错误特征码、错误Message</param>
    /// <param name="cashnum">领取了从开始游戏到现在登录的天数，计数为每天的连续登录天数的计算值（不是绝对数）</param>
    /// <param name="givefor">领取种类{Cash，VIPCash}</param> 
    public void On_LS2C_CntGiveCashFail(PtKeyValueInfo errinfo, int cashnum, string givefor, int sessionID)
    {
        // The failure is only logged, with no restart, unlike the purchase failures.
        Debug.Log("On_LS2C_CntGiveCashFail" + errinfo.Value);
    }

    /// <summary>
    /// 周赠送礼金成功
    /// </summary>
    /// <param name="cashnum">领取了从开始游戏到现在登录的天数，计数为每天的连续登录天数的计算值（不是绝对数）</param>
    /// <param name="givefor">领取种类{Cash，VIPCash}</param>
    /// <param name="addcash">本次领取礼品数量</param>
    public void On_LS2C_CntGiveCashOK(int cashnum, string givefor, int addcash, int sessionID)
    {

    }
    #endregion

    #region VIP每日领资源
    /// <summary>
    /// Vip 领取查询
    /// </summary>
    /// <param name="isTaked">1是0否</param>
    /// <param name="awardGold">Vip领取 资源消息</param>
    /// <param name="awardCrystal">Vip领取晶体消息</param>
    public void On_LS2C_QueryVipRescAwardResult(byte isTaked, int awardGold, int awardCrystal, int sessionID)
    {
        Debug.Log("On_LS2C_QueryVipRescAwardResult " + isTaked);
        // isTaked is 1 when taken and 0 when not. Any value other than 0 marks the personal reward
        // as unavailable.
        DailyRewardManager.Instance.CanGetPersonReward = isTaked == 0;
    }
    /// <summary>
    /// 领取Vip资源失败
    /// </summary>
    /// <param name="errinfo">错误特征码、错误Message</param>
    public void On_LS2C_VipRescAwardFail(PtKeyValueInfo errinfo, int sessionID)
    {
        Debug.Log("On_LS2C_VipRescAwardFail"+errinfo.Value);
    }
    /// <summary>
    /// Vip领取资源成功
    /// </summary>
    /// <param name="awardGold">Vip领取 资源消息</param>
    /// <param name="awardCrystal">Vip领取晶体消息</param>
    public void On_LS2C_VipRescAwardOK(int awardGold, int awardCrystal, int sessionID)
    {
        Debug.Log("On_LS2C_VipRescAwardOK");
        // Gold is credited and its prompt shown before crystal. Each prompt is keyed by its own
        // text id with the amount added.
        SceneMain.instance.AddPlayerGold(awardGold);
        UIMain.instance.PopPromptMessage(700609, awardGold);
        SceneMain.instance.AddPlayerCrystal(awardCrystal);
        UIMain.instance.PopPromptMessage(700610, awardCrystal);
        // Called last so the entry red dot refreshes after both resources have been added.
        DailyRewardManager.Instance.GetNormalRewardOK();//刷新入口红点
    }
    #endregion

    #region ClientCallback 客户端调用
    /// <summary>
    /// 玩家发送购买苹果礼金充值请求
    /// string【礼金的包的ID】 StoreKit's receipt data such as： productID：1.1={25=500;24=6},2.6={25=3000;24=30}
    /// string【The receipt data】 The receipt data
    /// </summary>
    /// <param name="productID">礼金的包的ID，iPhone：1.1={25=500;24=6},2.6={25=3000;24=30}</param>
    /// <param name="receiptdata"></param>
    public void BuyCashOnApple(string productID, string receiptdata)
    {
        // The raw receipt goes to the server for checking. Cash is credited only in
        // BuyCashOnAppleOK.
        byte[] data = SendCallback.C2LS_BuyCashOnApple(productID, receiptdata);
        netbase.SendMsg(netbase.m_asSid, data);
    }

    /// <summary>
    /// 玩家用礼品购买资源请求
    /// byte 买入数量套
    /// string 买入是为了用于
    /// </summary>
    /// <param name="buygoldnum"></param>
    public void CashBuyGold(int buygoldnum, string callfor)
    {
        // No order id is sent, so resource purchases do not advance UsedOrderId.
        byte[] data = SendCallback.C2LS_CashBuyGold(buygoldnum, callfor);
        netbase.SendMsg(netbase.m_asSid, data);
    }

    /// <summary>
    /// 玩家用礼品购买晶体请求
    /// byte 买入数量套
    /// string 买入是为了用于
    /// </summary>
    /// <param name="buycrystalnum"></param>
    public void CashBuyCrystal(int buycrystalnum, string callfor)
    {
        byte[] data = SendCallback.C2LS_CashBuyCrystal(buycrystalnum, callfor);
        netbase.SendMsg(netbase.m_asSid, data);
    }

    /// <summary>
    /// 生产队列扩充请求
    /// int 消耗礼品
    /// </summary>
    /// <param name="consumedCash">消耗礼品</param>
    public void BuyBuildQueue(int consumedCash)
    {
        Debug.Log("BuyBuildQueue");
        // Consumes an order id like the other stateful requests.
        byte[] data = SendCallback.C2LS_BuyBuildQueue(++netbase.UsedOrderId, consumedCash);
        netbase.SendMsg(netbase.m_asSid, data);
    }

    /// <summary>
    /// 用礼品购买免战保护请求
    /// byte （1小时=1.2。1天=5.4。2天=9.6。4天=14.4。一周=21。2星期=30）
    /// </summary>
    /// <param name="fightProtectID"></param>
    public void BuyFightProtect(int fightProtectID)
    {
        // Narrowed to a byte. An id outside 0 to 255 wraps, for example 256 becomes 0.
        byte[] data = SendCallback.C2LS_BuyFightProtect(++netbase.UsedOrderId, (byte)fightProtectID);
        netbase.SendMsg(netbase.m_asSid, data);
    }

    /// <summary>
    /// VIP每日领资源
    /// </summary>
    public void QueryVipRescAward()
    {
        // The reply sets CanGetPersonReward through QueryVipRescAwardResult.
        byte[] data = SendCallback.C2LS_QueryVipRescAward();
        netbase.SendMsg(netbase.m_asSid, data);
    }

    /// <summary>
    /// VIP领取资源
    /// </summary>
    public void VipRescAward()
    {
        byte[] data = SendCallback.C2LS_VipRescAward();
        // On success the reward amounts come from the server reply, not from the earlier query.
        netbase.SendMsg(netbase.m_asSid, data);
    }
    #endregion
}
