/*
 * Decodes the mall, currency, protection and activity replies into calls on the mall
 * IReceiveRequest. Parse reads the leading id from a fresh OutStream and routes the stream to one
 * __parse_ method. That method pulls its fields in wire order into locals, using OutStream for
 * plain values and METHODS readers for records, lists and EnumMoneyType. It then makes exactly one
 * receiver call with them and the sessionID passed through. No state survives between calls, so
 * parsing one message never affects the next.
 */
using VirtualWorld;

namespace protocol.MallProto.ClientRequest
{
    /// <summary>
    /// Reads each reply (id short, then its fields in order) and passes it to the receiver.
    /// </summary>
    public sealed class ReceiveRequest
    {
        /// <summary>
        /// Reads mallid, then the viewclass string, then the goods list. The list reader starts
        /// only after the string has been fully consumed, so a wrong string read would corrupt the
        /// list.
        /// </summary>
        public static void __parse_LS2C_OpenGoodsMallResult( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int mallid= os.ReadInt();
            string viewclass= os.ReadString();
            PtCntGoodsMallList mallgoodslist;
            METHODS.PtCntGoodsMallList_Read(os, out mallgoodslist);
            receiver.On_LS2C_OpenGoodsMallResult(mallid,viewclass,mallgoodslist, sessionID);
        }

        /// <summary>
        /// Error record, three ints, then the money type through METHODS.EnumMoneyType_Read. That
        /// reader decides how many bytes the enum takes, so it must match the sender's encoding.
        /// </summary>
        public static void __parse_LS2C_BuyGoodsFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int mallid= os.ReadInt();
            int goodsid= os.ReadInt();
            int buynum= os.ReadInt();
            EnumMoneyType usemoneytpye;
            METHODS.EnumMoneyType_Read(os, out usemoneytpye);
            receiver.On_LS2C_BuyGoodsFail(errinfo,mallid,goodsid,buynum,usemoneytpye, sessionID);
        }

        /// <summary>
        /// Only mallid precedes the list of goods received; the list is the last field.
        /// </summary>
        public static void __parse_LS2C_BuyGoodsOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int mallid= os.ReadInt();
            PtCntUserGoodsList recvedusergoodslist;
            METHODS.PtCntUserGoodsList_Read(os, out recvedusergoodslist);
            receiver.On_LS2C_BuyGoodsOK(mallid,recvedusergoodslist, sessionID);
        }

        /// <summary>
        /// Echoes the chest as an int chestid followed by the uniqueid string.
        /// </summary>
        public static void __parse_LS2C_OpenChestFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int chestid= os.ReadInt();
            string uniqueid= os.ReadString();
            receiver.On_LS2C_OpenChestFail(errinfo,chestid,uniqueid, sessionID);
        }

        /// <summary>
        /// Three currency ints in cash, gold, crystal order, then the goods list; swapping any two
        /// int reads would misassign the amounts without any error.
        /// </summary>
        public static void __parse_LS2C_OpenChestOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int addcash= os.ReadInt();
            int addgold= os.ReadInt();
            int addcrystal= os.ReadInt();
            PtCntUserGoodsList recvedusergoodslist;
            METHODS.PtCntUserGoodsList_Read(os, out recvedusergoodslist);
            receiver.On_LS2C_OpenChestOK(addcash,addgold,addcrystal,recvedusergoodslist, sessionID);
        }

        /// <summary>
        /// Same layout as OpenChestFail with goodssetid in place of chestid; only the id Parse
        /// matched tells them apart.
        /// </summary>
        public static void __parse_LS2C_OpenGoodsSetFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int goodssetid= os.ReadInt();
            string uniqueid= os.ReadString();
            receiver.On_LS2C_OpenGoodsSetFail(errinfo,goodssetid,uniqueid, sessionID);
        }

        /// <summary>
        /// The whole payload is one PtCntUserGoodsList, with no echoed id.
        /// </summary>
        public static void __parse_LS2C_OpenGoodsSetOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtCntUserGoodsList recvedusergoodslist;
            METHODS.PtCntUserGoodsList_Read(os, out recvedusergoodslist);
            receiver.On_LS2C_OpenGoodsSetOK(recvedusergoodslist, sessionID);
        }

        /// <summary>
        /// exchangeway is a single byte between two ints; reading it with ReadInt would shift
        /// usedcash and everything after it.
        /// </summary>
        public static void __parse_LS2C_GoodsExchangeFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int targetgoodsid= os.ReadInt();
            byte exchangeway= os.ReadByte();
            int usedcash= os.ReadInt();
            receiver.On_LS2C_GoodsExchangeFail(errinfo,targetgoodsid,exchangeway,usedcash, sessionID);
        }

        /// <summary>
        /// Same three fields as the Fail variant, minus the leading error record.
        /// </summary>
        public static void __parse_LS2C_GoodsExchangeOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int targetgoodsid= os.ReadInt();
            byte exchangeway= os.ReadByte();
            int usedcash= os.ReadInt();
            receiver.On_LS2C_GoodsExchangeOK(targetgoodsid,exchangeway,usedcash, sessionID);
        }

        /// <summary>
        /// pageno and totalpage are bytes, so paging values range from 0 to 255 on the wire.
        /// </summary>
        public static void __parse_LS2C_GetGoodsExpiredLogListOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            byte pageno= os.ReadByte();
            byte totalpage= os.ReadByte();
            PtCntUserGameLogList goodsexpiredloglist;
            METHODS.PtCntUserGameLogList_Read(os, out goodsexpiredloglist);
            receiver.On_LS2C_GetGoodsExpiredLogListOK(pageno,totalpage,goodsexpiredloglist, sessionID);
        }

        /// <summary>
        /// Echoes only the requested pageno after the error record.
        /// </summary>
        public static void __parse_LS2C_GetGoodsExpiredLogListFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            byte pageno= os.ReadByte();
            receiver.On_LS2C_GetGoodsExpiredLogListFail(errinfo,pageno, sessionID);
        }

        /// <summary>
        /// Field order is goodsid, uniqueid, backnum; the OK parser below reads the same three
        /// without the error record.
        /// </summary>
        public static void __parse_LS2C_RecoveryGoodsFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int goodsid= os.ReadInt();
            string uniqueid= os.ReadString();
            int backnum= os.ReadInt();
            receiver.On_LS2C_RecoveryGoodsFail(errinfo,goodsid,uniqueid,backnum, sessionID);
        }

        public static void __parse_LS2C_RecoveryGoodsOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int goodsid= os.ReadInt();
            string uniqueid= os.ReadString();
            int backnum= os.ReadInt();
            receiver.On_LS2C_RecoveryGoodsOK(goodsid,uniqueid,backnum, sessionID);
        }

        /// <summary>
        /// The RenewGoods replies identify the item by goodsid and uniqueid, with nothing else
        /// echoed.
        /// </summary>
        public static void __parse_LS2C_RenewGoodsFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int goodsid= os.ReadInt();
            string uniqueid= os.ReadString();
            receiver.On_LS2C_RenewGoodsFail(errinfo,goodsid,uniqueid, sessionID);
        }

        public static void __parse_LS2C_RenewGoodsOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int goodsid= os.ReadInt();
            string uniqueid= os.ReadString();
            receiver.On_LS2C_RenewGoodsOK(goodsid,uniqueid, sessionID);
        }

        /// <summary>
        /// Only the card code is echoed after the error record.
        /// </summary>
        public static void __parse_LS2C_ExchangeActiveCardFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            string cardcode= os.ReadString();
            receiver.On_LS2C_ExchangeActiveCardFail(errinfo,cardcode, sessionID);
        }

        /// <summary>
        /// cardcode comes first here, then the present id and count as ints, then the goods
        /// actually received.
        /// </summary>
        public static void __parse_LS2C_ExchangeActiveCardOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            string cardcode= os.ReadString();
            int presentgoodsid= os.ReadInt();
            int presentnum= os.ReadInt();
            PtCntUserGoodsList recvedusergoodslist;
            METHODS.PtCntUserGoodsList_Read(os, out recvedusergoodslist);
            receiver.On_LS2C_ExchangeActiveCardOK(cardcode,presentgoodsid,presentnum,recvedusergoodslist, sessionID);
        }

        /// <summary>
        /// productID then receiptdata, the same order C2LS_BuyCashOnApple writes them.
        /// </summary>
        public static void __parse_LS2C_BuyCashOnAppleFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            string productID= os.ReadString();
            string receiptdata= os.ReadString();
            receiver.On_LS2C_BuyCashOnAppleFail(errinfo,productID,receiptdata, sessionID);
        }

        /// <summary>
        /// cashnum sits between productID and receiptdata, not after them; transactionid is the
        /// last field.
        /// </summary>
        public static void __parse_LS2C_BuyCashOnAppleOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            string productID= os.ReadString();
            int cashnum= os.ReadInt();
            string receiptdata= os.ReadString();
            string transactionid= os.ReadString();
            receiver.On_LS2C_BuyCashOnAppleOK(productID,cashnum,receiptdata,transactionid, sessionID);
        }

        /// <summary>
        /// A single int, and the only BuyCashOnWeb message this dispatcher handles.
        /// </summary>
        public static void __parse_LS2C_BuyCashOnWebOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int buyInCash= os.ReadInt();
            receiver.On_LS2C_BuyCashOnWebOK(buyInCash, sessionID);
        }

        /// <summary>
        /// Only goodsid follows the error record; consumedCash and unlockGoods appear only in the
        /// OK reply.
        /// </summary>
        public static void __parse_LS2C_UnlockGoodsFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int goodsid= os.ReadInt();
            receiver.On_LS2C_UnlockGoodsFail(errinfo,goodsid, sessionID);
        }

        /// <summary>
        /// unlockGoods is a string read after the two ints and passed on unparsed.
        /// </summary>
        public static void __parse_LS2C_UnlockGoodsOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int goodsid= os.ReadInt();
            int consumedCash= os.ReadInt();
            string unlockGoods= os.ReadString();
            receiver.On_LS2C_UnlockGoodsOK(goodsid,consumedCash,unlockGoods, sessionID);
        }

        /// <summary>
        /// Same layout as RenewGoodsFail: error record, goodsid, uniqueid.
        /// </summary>
        public static void __parse_LS2C_ActiveMemberFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int goodsid= os.ReadInt();
            string uniqueid= os.ReadString();
            receiver.On_LS2C_ActiveMemberFail(errinfo,goodsid,uniqueid, sessionID);
        }

        /// <summary>
        /// memberExpireTime is passed on as a raw string; this parser does not interpret it.
        /// </summary>
        public static void __parse_LS2C_ActiveMemberOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int goodsid= os.ReadInt();
            string uniqueid= os.ReadString();
            string memberExpireTime= os.ReadString();
            receiver.On_LS2C_ActiveMemberOK(goodsid,uniqueid,memberExpireTime, sessionID);
        }

        /// <summary>
        /// callfor follows the amount, matching the order C2LS_CashBuyGold writes them.
        /// </summary>
        public static void __parse_LS2C_CashBuyGoldFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int buygoldnum= os.ReadInt();
            string callfor= os.ReadString();
            receiver.On_LS2C_CashBuyGoldFail(errinfo,buygoldnum,callfor, sessionID);
        }

        /// <summary>
        /// Six fields, with a byte, addpowernum, between buytimes and consumedcash.
        /// CashBuyCrystalOK below has the same shape with crystal in place of gold.
        /// </summary>
        public static void __parse_LS2C_CashBuyGoldOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int buygoldnum= os.ReadInt();
            string callfor= os.ReadString();
            int addgold= os.ReadInt();
            int buytimes= os.ReadInt();
            byte addpowernum= os.ReadByte();
            int consumedcash= os.ReadInt();
            receiver.On_LS2C_CashBuyGoldOK(buygoldnum,callfor,addgold,buytimes,addpowernum,consumedcash, sessionID);
        }

        /// <summary>
        /// Mirrors CashBuyGoldFail with buycrystalnum; the two are told apart only by id 1038
        /// versus 1035.
        /// </summary>
        public static void __parse_LS2C_CashBuyCrystalFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int buycrystalnum= os.ReadInt();
            string callfor= os.ReadString();
            receiver.On_LS2C_CashBuyCrystalFail(errinfo,buycrystalnum,callfor, sessionID);
        }

        public static void __parse_LS2C_CashBuyCrystalOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int buycrystalnum= os.ReadInt();
            string callfor= os.ReadString();
            int addcrystal= os.ReadInt();
            int buytimes= os.ReadInt();
            byte addpowernum= os.ReadByte();
            int consumedcash= os.ReadInt();
            receiver.On_LS2C_CashBuyCrystalOK(buycrystalnum,callfor,addcrystal,buytimes,addpowernum,consumedcash, sessionID);
        }

        /// <summary>
        /// Only consumedCash follows the error record.
        /// </summary>
        public static void __parse_LS2C_BuyBuildQueueFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int consumedCash= os.ReadInt();
            receiver.On_LS2C_BuyBuildQueueFail(errinfo,consumedCash, sessionID);
        }

        /// <summary>
        /// addQueues is read as a byte after the two ints, so it is last and narrowest.
        /// </summary>
        public static void __parse_LS2C_BuyBuildQueueOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int consumedCash= os.ReadInt();
            int leftCash= os.ReadInt();
            byte addQueues= os.ReadByte();
            receiver.On_LS2C_BuyBuildQueueOK(consumedCash,leftCash,addQueues, sessionID);
        }

        /// <summary>
        /// fightProtectID is the sole echoed field, one byte as the request wrote it.
        /// </summary>
        public static void __parse_LS2C_BuyFightProtectFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            byte fightProtectID= os.ReadByte();
            receiver.On_LS2C_BuyFightProtectFail(errinfo,fightProtectID, sessionID);
        }

        /// <summary>
        /// Seven fields; protectStartTime is the only string and sits between two ints, so its
        /// reader must consume exactly its own bytes for protectHoldSeconds to line up.
        /// </summary>
        public static void __parse_LS2C_BuyFightProtectOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            byte fightProtectID= os.ReadByte();
            int consumedCash= os.ReadInt();
            int leftCash= os.ReadInt();
            int addProtectMinutes= os.ReadInt();
            string protectStartTime= os.ReadString();
            int protectHoldSeconds= os.ReadInt();
            int buyProtectCoolMinutes= os.ReadInt();
            receiver.On_LS2C_BuyFightProtectOK(fightProtectID,consumedCash,leftCash,addProtectMinutes,protectStartTime,protectHoldSeconds,buyProtectCoolMinutes, sessionID);
        }

        /// <summary>
        /// activityType is a byte in both activity list replies and the TakeActivityAward replies.
        /// </summary>
        public static void __parse_LS2C_GetActivityListFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            byte activityType= os.ReadByte();
            receiver.On_LS2C_GetActivityListFail(errinfo,activityType, sessionID);
        }

        /// <summary>
        /// The type byte comes before the PtCntActivityList, and the list is the last field.
        /// </summary>
        public static void __parse_LS2C_GetActivityListOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            byte activityType= os.ReadByte();
            PtCntActivityList activityList;
            METHODS.PtCntActivityList_Read(os, out activityList);
            receiver.On_LS2C_GetActivityListOK(activityType,activityList, sessionID);
        }

        /// <summary>
        /// Echoes activityID and inputCash as two ints after the error record.
        /// </summary>
        public static void __parse_LS2C_TakeGodOfWealthAwardFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int activityID= os.ReadInt();
            int inputCash= os.ReadInt();
            receiver.On_LS2C_TakeGodOfWealthAwardFail(errinfo,activityID,inputCash, sessionID);
        }

        /// <summary>
        /// Adds awardcash after the same two echoed ints.
        /// </summary>
        public static void __parse_LS2C_TakeGodOfWealthAwardOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int activityID= os.ReadInt();
            int inputCash= os.ReadInt();
            int awardcash= os.ReadInt();
            receiver.On_LS2C_TakeGodOfWealthAwardOK(activityID,inputCash,awardcash, sessionID);
        }

        /// <summary>
        /// A byte then an int: activityType must be read with ReadByte or activityID comes out
        /// wrong.
        /// </summary>
        public static void __parse_LS2C_TakeActivityAwardFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            byte activityType= os.ReadByte();
            int activityID= os.ReadInt();
            receiver.On_LS2C_TakeActivityAwardFail(errinfo,activityType,activityID, sessionID);
        }

        /// <summary>
        /// activityType byte, activityID, awardcash, awardgold, then the goods list; unlike
        /// OpenChestOK there is no crystal field here.
        /// </summary>
        public static void __parse_LS2C_TakeActivityAwardOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            byte activityType= os.ReadByte();
            int activityID= os.ReadInt();
            int awardcash= os.ReadInt();
            int awardgold= os.ReadInt();
            PtCntUserGoodsList awardgoodslist;
            METHODS.PtCntUserGoodsList_Read(os, out awardgoodslist);
            receiver.On_LS2C_TakeActivityAwardOK(activityType,activityID,awardcash,awardgold,awardgoodslist, sessionID);
        }

        /// <summary>
        /// Only activityID follows the error record.
        /// </summary>
        public static void __parse_LS2C_TakeDayPresent4ChargeAwardFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int activityID= os.ReadInt();
            receiver.On_LS2C_TakeDayPresent4ChargeAwardFail(errinfo,activityID, sessionID);
        }

        /// <summary>
        /// awardcash is read after the PtCntActivityInfo record. It lines up only if the record
        /// reader stops exactly at the record's end, as the error record reader must in every Fail
        /// parser.
        /// </summary>
        public static void __parse_LS2C_TakeDayPresent4ChargeAwardOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int activityID= os.ReadInt();
            PtCntActivityInfo activityinfo;
            METHODS.PtCntActivityInfo_Read(os, out activityinfo);
            int awardcash= os.ReadInt();
            receiver.On_LS2C_TakeDayPresent4ChargeAwardOK(activityID,activityinfo,awardcash, sessionID);
        }

        /// <summary>
        /// A single byte and nothing else.
        /// </summary>
        public static void __parse_LS2C_QueryCntGiveCashCloseResult( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            byte cntGiveCashClose= os.ReadByte();
            receiver.On_LS2C_QueryCntGiveCashCloseResult(cntGiveCashClose, sessionID);
        }

        /// <summary>
        /// cashnum then the givefor string after the error record; the OK reply adds addcash after
        /// those two.
        /// </summary>
        public static void __parse_LS2C_CntGiveCashFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int cashnum= os.ReadInt();
            string givefor= os.ReadString();
            receiver.On_LS2C_CntGiveCashFail(errinfo,cashnum,givefor, sessionID);
        }

        /// <summary>
        /// Same leading pair as the Fail variant, with addcash as a third field.
        /// </summary>
        public static void __parse_LS2C_CntGiveCashOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int cashnum= os.ReadInt();
            string givefor= os.ReadString();
            int addcash= os.ReadInt();
            receiver.On_LS2C_CntGiveCashOK(cashnum,givefor,addcash, sessionID);
        }

        /// <summary>
        /// isTaked byte, then gold and crystal as ints.
        /// </summary>
        public static void __parse_LS2C_QueryVipRescAwardResult( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            byte isTaked= os.ReadByte();
            int awardGold= os.ReadInt();
            int awardCrystal= os.ReadInt();
            receiver.On_LS2C_QueryVipRescAwardResult(isTaked,awardGold,awardCrystal, sessionID);
        }

        /// <summary>
        /// Nothing but the error record follows the id.
        /// </summary>
        public static void __parse_LS2C_VipRescAwardFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            receiver.On_LS2C_VipRescAwardFail(errinfo, sessionID);
        }

        /// <summary>
        /// Gold then crystal, the same order as the query result.
        /// </summary>
        public static void __parse_LS2C_VipRescAwardOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int awardGold= os.ReadInt();
            int awardCrystal= os.ReadInt();
            receiver.On_LS2C_VipRescAwardOK(awardGold,awardCrystal, sessionID);
        }

        /// <summary>
        /// Each call builds a new OutStream over the given array and reads the id from its start,
        /// so the array must hold one whole message beginning with the id. A matched id runs its
        /// parser and returns true, even if bytes are left over. Any other id returns false before
        /// any field is read, and the receiver is not called. Exceptions from reading or from the
        /// receiver are not caught here. Example: a leading short of 1277 selects
        /// __parse_LS2C_BuyFightProtectOK, which reads a byte, three ints, a string and two ints
        /// before one receiver call.
        /// </summary>
        public static bool Parse(IReceiveRequest receiver, byte[] stream, int sessionID)
        {
            OutStream OS = new OutStream(stream);
            short TypeOffset = OS.ReadShort();
            switch (TypeOffset)
            {
            // Cases are listed by ascending id rather than in parser order. A Fail id and its OK
            // id are not always adjacent, for example 1547 and 1556 for CntGiveCash.
            case 1035:
               __parse_LS2C_CashBuyGoldFail( receiver,OS, sessionID );
               return true;
            case 1036:
               __parse_LS2C_CashBuyGoldOK( receiver,OS, sessionID );
               return true;
            case 1038:
               __parse_LS2C_CashBuyCrystalFail( receiver,OS, sessionID );
               return true;
            case 1039:
               __parse_LS2C_CashBuyCrystalOK( receiver,OS, sessionID );
               return true;
            case 1256:
               __parse_LS2C_OpenGoodsMallResult( receiver,OS, sessionID );
               return true;
            case 1258:
               __parse_LS2C_BuyGoodsFail( receiver,OS, sessionID );
               return true;
            case 1259:
               __parse_LS2C_BuyGoodsOK( receiver,OS, sessionID );
               return true;
            case 1261:
               __parse_LS2C_OpenChestFail( receiver,OS, sessionID );
               return true;
            case 1262:
               __parse_LS2C_OpenChestOK( receiver,OS, sessionID );
               return true;
            case 1273:
               __parse_LS2C_BuyBuildQueueFail( receiver,OS, sessionID );
               return true;
            case 1274:
               __parse_LS2C_BuyBuildQueueOK( receiver,OS, sessionID );
               return true;
            case 1276:
               __parse_LS2C_BuyFightProtectFail( receiver,OS, sessionID );
               return true;
            case 1277:
               __parse_LS2C_BuyFightProtectOK( receiver,OS, sessionID );
               return true;
            case 1359:
               __parse_LS2C_BuyCashOnWebOK( receiver,OS, sessionID );
               return true;
            case 1362:
               __parse_LS2C_GetActivityListFail( receiver,OS, sessionID );
               return true;
            case 1363:
               __parse_LS2C_GetActivityListOK( receiver,OS, sessionID );
               return true;
            case 1365:
               __parse_LS2C_TakeGodOfWealthAwardFail( receiver,OS, sessionID );
               return true;
            case 1366:
               __parse_LS2C_TakeGodOfWealthAwardOK( receiver,OS, sessionID );
               return true;
            case 1368:
               __parse_LS2C_TakeActivityAwardFail( receiver,OS, sessionID );
               return true;
            case 1369:
               __parse_LS2C_TakeActivityAwardOK( receiver,OS, sessionID );
               return true;
            case 1373:
               __parse_LS2C_TakeDayPresent4ChargeAwardFail( receiver,OS, sessionID );
               return true;
            case 1374:
               __parse_LS2C_TakeDayPresent4ChargeAwardOK( receiver,OS, sessionID );
               return true;
            case 1547:
               __parse_LS2C_CntGiveCashFail( receiver,OS, sessionID );
               return true;
            case 1556:
               __parse_LS2C_CntGiveCashOK( receiver,OS, sessionID );
               return true;
            case 1572:
               __parse_LS2C_QueryCntGiveCashCloseResult( receiver,OS, sessionID );
               return true;
            case 1630:
               __parse_LS2C_VipRescAwardFail( receiver,OS, sessionID );
               return true;
            case 1631:
               __parse_LS2C_VipRescAwardOK( receiver,OS, sessionID );
               return true;
            case 1657:
               __parse_LS2C_QueryVipRescAwardResult( receiver,OS, sessionID );
               return true;
            case 1705:
               __parse_LS2C_GetGoodsExpiredLogListOK( receiver,OS, sessionID );
               return true;
            case 1706:
               __parse_LS2C_GetGoodsExpiredLogListFail( receiver,OS, sessionID );
               return true;
            case 1753:
               __parse_LS2C_RenewGoodsFail( receiver,OS, sessionID );
               return true;
            case 1754:
               __parse_LS2C_RenewGoodsOK( receiver,OS, sessionID );
               return true;
            case 1756:
               __parse_LS2C_RecoveryGoodsFail( receiver,OS, sessionID );
               return true;
            case 1757:
               __parse_LS2C_RecoveryGoodsOK( receiver,OS, sessionID );
               return true;
            case 1832:
               __parse_LS2C_ExchangeActiveCardFail( receiver,OS, sessionID );
               return true;
            case 1833:
               __parse_LS2C_ExchangeActiveCardOK( receiver,OS, sessionID );
               return true;
            case 1904:
               __parse_LS2C_BuyCashOnAppleFail( receiver,OS, sessionID );
               return true;
            case 1908:
               __parse_LS2C_BuyCashOnAppleOK( receiver,OS, sessionID );
               return true;
            case 1961:
               __parse_LS2C_GoodsExchangeFail( receiver,OS, sessionID );
               return true;
            case 1962:
               __parse_LS2C_GoodsExchangeOK( receiver,OS, sessionID );
               return true;
            case 2176:
               __parse_LS2C_OpenGoodsSetFail( receiver,OS, sessionID );
               return true;
            case 2177:
               __parse_LS2C_OpenGoodsSetOK( receiver,OS, sessionID );
               return true;
            case 2227:
               __parse_LS2C_UnlockGoodsFail( receiver,OS, sessionID );
               return true;
            case 2228:
               __parse_LS2C_UnlockGoodsOK( receiver,OS, sessionID );
               return true;
            case 2511:
               __parse_LS2C_ActiveMemberFail( receiver,OS, sessionID );
               return true;
            case 2512:
               __parse_LS2C_ActiveMemberOK( receiver,OS, sessionID );
               return true;
            // Ids not listed end up here, including the request ids that SendCallback writes.
            default: return false;
            }
        }
    }
}
