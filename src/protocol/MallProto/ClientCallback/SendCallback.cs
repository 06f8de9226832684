/*
 * Encodes shop, currency and VIP requests into byte arrays, the same way as the mail requests: a
 * fresh InStream per call, the message id as a short, then each argument with the writer for its
 * type, in parameter order. Changing the order or type of a write changes the bytes that are sent.
 */
using VirtualWorld;

namespace protocol.MallProto.ClientCallback
{
    /// <summary>
    /// Builds the requests: id short, then the parameters in order.
    /// </summary>
    public class SendCallback
    {
        /// <summary>
        /// callfor is written after the amount and is read back in both CashBuyGold replies that
        /// the mall ReceiveRequest decodes; C2LS_CashBuyCrystal follows the same pattern.
        /// </summary>
        static public byte[] C2LS_CashBuyGold(int buygoldnum,string callfor)
        {
            InStream IS = new InStream();
            IS.WriteShort(1034);
            IS.WriteInt(buygoldnum);
            IS.WriteString(callfor);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_CashBuyCrystal(int buycrystalnum,string callfor)
        {
            InStream IS = new InStream();
            IS.WriteShort(1037);
            IS.WriteInt(buycrystalnum);
            IS.WriteString(callfor);
            return IS.GetByteStream();
        }
        /// <summary>
        /// Both ints are written in order, protoOrd first; the BuyBuildQueue replies echo only
        /// consumedCash.
        /// </summary>
        static public byte[] C2LS_BuyBuildQueue(int protoOrd,int consumedCash)
        {
            InStream IS = new InStream();
            IS.WriteShort(1272);
            IS.WriteInt(protoOrd);
            IS.WriteInt(consumedCash);
            return IS.GetByteStream();
        }
        /// <summary>
        /// fightProtectID is written as one byte, the same width the BuyFightProtect replies read
        /// it back with.
        /// </summary>
        static public byte[] C2LS_BuyFightProtect(int protoOrd,byte fightProtectID)
        {
            InStream IS = new InStream();
            IS.WriteShort(1275);
            IS.WriteInt(protoOrd);
            IS.WriteByte(fightProtectID);
            return IS.GetByteStream();
        }
        /// <summary>
        /// Both VIP award requests are id only; the query and the award request differ just in the
        /// id.
        /// </summary>
        static public byte[] C2LS_QueryVipRescAward()
        {
            InStream IS = new InStream();
            IS.WriteShort(1656);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_VipRescAward()
        {
            InStream IS = new InStream();
            IS.WriteShort(1629);
            return IS.GetByteStream();
        }
        /// <summary>
        /// productID then receiptdata, the same order the BuyCashOnApple Fail reply reads them back
        /// in.
        /// </summary>
        static public byte[] C2LS_BuyCashOnApple(string productID,string receiptdata)
        {
            InStream IS = new InStream();
            IS.WriteShort(1903);
            IS.WriteString(productID);
            IS.WriteString(receiptdata);
            return IS.GetByteStream();
        }
    }
}
