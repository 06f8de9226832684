/*
 * Declares the callbacks that the mall ReceiveRequest.Parse calls, one per recognised shop,
 * currency, protection or activity reply, each with its decoded fields and the sessionID. Most
 * come as Fail/OK pairs. Fail starts with a PtKeyValueInfo error record and repeats request data.
 * OK carries the outcome, such as amounts added, cash consumed or left, and goods received as a
 * PtCntUserGoodsList.
 */
namespace protocol.MallProto.ClientRequest
{
	/// <summary>
	/// Replies the server sends; implemented by NetMall (shop, cash and activity replies).
	/// </summary>
	public interface IReceiveRequest
	{
		/// <summary>
		/// Single-result replies such as OpenGoodsMallResult, BuyCashOnWebOK and the two
		/// Query...Result callbacks have no Fail partner.
		/// </summary>
		void On_LS2C_OpenGoodsMallResult(int mallid, string viewclass, PtCntGoodsMallList mallgoodslist, int sessionID);
		/// <summary>
		/// usemoneytpye arrives already decoded as an EnumMoneyType by METHODS, not as a raw
		/// number.
		/// </summary>
		void On_LS2C_BuyGoodsFail(PtKeyValueInfo errinfo, int mallid, int goodsid, int buynum, EnumMoneyType usemoneytpye, int sessionID);
		void On_LS2C_BuyGoodsOK(int mallid, PtCntUserGoodsList recvedusergoodslist, int sessionID);
		void On_LS2C_OpenChestFail(PtKeyValueInfo errinfo, int chestid, string uniqueid, int sessionID);
		void On_LS2C_OpenChestOK(int addcash, int addgold, int addcrystal, PtCntUserGoodsList recvedusergoodslist, int sessionID);
		void On_LS2C_OpenGoodsSetFail(PtKeyValueInfo errinfo, int goodssetid, string uniqueid, int sessionID);
		void On_LS2C_OpenGoodsSetOK(PtCntUserGoodsList recvedusergoodslist, int sessionID);
		void On_LS2C_GoodsExchangeFail(PtKeyValueInfo errinfo, int targetgoodsid, byte exchangeway, int usedcash, int sessionID);
		void On_LS2C_GoodsExchangeOK(int targetgoodsid, byte exchangeway, int usedcash, int sessionID);
		void On_LS2C_GetGoodsExpiredLogListOK(byte pageno, byte totalpage, PtCntUserGameLogList goodsexpiredloglist, int sessionID);
		void On_LS2C_GetGoodsExpiredLogListFail(PtKeyValueInfo errinfo, byte pageno, int sessionID);
		void On_LS2C_RecoveryGoodsFail(PtKeyValueInfo errinfo, int goodsid, string uniqueid, int backnum, int sessionID);
		void On_LS2C_RecoveryGoodsOK(int goodsid, string uniqueid, int backnum, int sessionID);
		void On_LS2C_RenewGoodsFail(PtKeyValueInfo errinfo, int goodsid, string uniqueid, int sessionID);
		void On_LS2C_RenewGoodsOK(int goodsid, string uniqueid, int sessionID);
		void On_LS2C_ExchangeActiveCardFail(PtKeyValueInfo errinfo, string cardcode, int sessionID);
		void On_LS2C_ExchangeActiveCardOK(string cardcode, int presentgoodsid, int presentnum, PtCntUserGoodsList recvedusergoodslist, int sessionID);
		/// <summary>
		/// The BuyCashOnApple replies echo productID and receiptdata from the request; only OK adds
		/// cashnum and a transactionid.
		/// </summary>
		void On_LS2C_BuyCashOnAppleFail(PtKeyValueInfo errinfo, string productID, string receiptdata, int sessionID);
		void On_LS2C_BuyCashOnAppleOK(string productID, int cashnum, string receiptdata, string transactionid, int sessionID);
		void On_LS2C_BuyCashOnWebOK(int buyInCash, int sessionID);
		void On_LS2C_UnlockGoodsFail(PtKeyValueInfo errinfo, int goodsid, int sessionID);
		void On_LS2C_UnlockGoodsOK(int goodsid, int consumedCash, string unlockGoods, int sessionID);
		void On_LS2C_ActiveMemberFail(PtKeyValueInfo errinfo, int goodsid, string uniqueid, int sessionID);
		void On_LS2C_ActiveMemberOK(int goodsid, string uniqueid, string memberExpireTime, int sessionID);
		void On_LS2C_CashBuyGoldFail(PtKeyValueInfo errinfo, int buygoldnum, string callfor, int sessionID);
		/// <summary>
		/// Both currency purchases report addgold or addcrystal, buytimes, an addpowernum byte and
		/// consumedcash, alongside the echoed amount and callfor.
		/// </summary>
		void On_LS2C_CashBuyGoldOK(int buygoldnum, string callfor, int addgold, int buytimes, byte addpowernum, int consumedcash, int sessionID);
		void On_LS2C_CashBuyCrystalFail(PtKeyValueInfo errinfo, int buycrystalnum, string callfor, int sessionID);
		void On_LS2C_CashBuyCrystalOK(int buycrystalnum, string callfor, int addcrystal, int buytimes, byte addpowernum, int consumedcash, int sessionID);
		/// <summary>
		/// BuyBuildQueueFail echoes consumedCash but not the protoOrd the request also sent.
		/// </summary>
		void On_LS2C_BuyBuildQueueFail(PtKeyValueInfo errinfo, int consumedCash, int sessionID);
		void On_LS2C_BuyBuildQueueOK(int consumedCash, int leftCash, byte addQueues, int sessionID);
		void On_LS2C_BuyFightProtectFail(PtKeyValueInfo errinfo, byte fightProtectID, int sessionID);
		/// <summary>
		/// Besides cost and balance, this callback carries protection timing: added minutes, a
		/// start time string, hold seconds and a cooldown in minutes, each in its own unit.
		/// </summary>
		void On_LS2C_BuyFightProtectOK(byte fightProtectID, int consumedCash, int leftCash, int addProtectMinutes, string protectStartTime, int protectHoldSeconds, int buyProtectCoolMinutes, int sessionID);
		void On_LS2C_GetActivityListFail(PtKeyValueInfo errinfo, byte activityType, int sessionID);
		void On_LS2C_GetActivityListOK(byte activityType, PtCntActivityList activityList, int sessionID);
		void On_LS2C_TakeGodOfWealthAwardFail(PtKeyValueInfo errinfo, int activityID, int inputCash, int sessionID);
		void On_LS2C_TakeGodOfWealthAwardOK(int activityID, int inputCash, int awardcash, int sessionID);
		void On_LS2C_TakeActivityAwardFail(PtKeyValueInfo errinfo, byte activityType, int activityID, int sessionID);
		void On_LS2C_TakeActivityAwardOK(byte activityType, int activityID, int awardcash, int awardgold, PtCntUserGoodsList awardgoodslist, int sessionID);
		void On_LS2C_TakeDayPresent4ChargeAwardFail(PtKeyValueInfo errinfo, int activityID, int sessionID);
		/// <summary>
		/// Unlike the other award replies, this one returns a whole PtCntActivityInfo along with
		/// awardcash.
		/// </summary>
		void On_LS2C_TakeDayPresent4ChargeAwardOK(int activityID, PtCntActivityInfo activityinfo, int awardcash, int sessionID);
		/// <summary>
		/// cntGiveCashClose here, and isTaked in QueryVipRescAwardResult, arrive as bytes rather
		/// than bools, so implementers compare them as numbers.
		/// </summary>
		void On_LS2C_QueryCntGiveCashCloseResult(byte cntGiveCashClose, int sessionID);
		void On_LS2C_CntGiveCashFail(PtKeyValueInfo errinfo, int cashnum, string givefor, int sessionID);
		void On_LS2C_CntGiveCashOK(int cashnum, string givefor, int addcash, int sessionID);
		void On_LS2C_QueryVipRescAwardResult(byte isTaked, int awardGold, int awardCrystal, int sessionID);
		void On_LS2C_VipRescAwardFail(PtKeyValueInfo errinfo, int sessionID);
		/// <summary>
		/// VipRescAwardOK repeats the gold and crystal figures that the query result also reports,
		/// in the same order.
		/// </summary>
		void On_LS2C_VipRescAwardOK(int awardGold, int awardCrystal, int sessionID);
	}
}
