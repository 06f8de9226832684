/*
 * Turns rank requests into byte arrays for sending. Each method builds a fresh InStream, writes a
 * fixed request id short, then writes its arguments, and returns the bytes. The calls share no
 * state, so they may come in any order.
 */
using VirtualWorld;

namespace protocol.RankProto.ClientCallback
{
    /// <summary>
    /// Builds the requests: id short, then the parameters in order.
    /// </summary>
    public class SendCallback
    {
        /// <summary>
        /// ranktype is written through METHODS.EnumUserRankType_Write, then pageno as an int, and
        /// the receiving side must read them in that order.
        /// </summary>
        static public byte[] C2RS_GetUserRank(EnumUserRankType ranktype,int pageno)
        {
            InStream IS = new InStream();
            IS.WriteShort(1284);
            METHODS.EnumUserRankType_Write(IS, ranktype);
            IS.WriteInt(pageno);
            return IS.GetByteStream();
        }
        static public byte[] C2RS_GetMyUserRankNo(EnumUserRankType ranktype)
        {
            InStream IS = new InStream();
            IS.WriteShort(1287);
            METHODS.EnumUserRankType_Write(IS, ranktype);
            return IS.GetByteStream();
        }
        static public byte[] C2RS_GetGameRank(EnumUserRankType ranktype)
        {
            InStream IS = new InStream();
            IS.WriteShort(1295);
            METHODS.EnumUserRankType_Write(IS, ranktype);
            return IS.GetByteStream();
        }
        /// <summary>
        /// radius is written as one byte, so it can only carry 0 to 255.
        /// </summary>
        static public byte[] C2RS_GetMyPeripheryUserRankNo(EnumUserRankType ranktype,byte radius)
        {
            InStream IS = new InStream();
            IS.WriteShort(1587);
            METHODS.EnumUserRankType_Write(IS, ranktype);
            IS.WriteByte(radius);
            return IS.GetByteStream();
        }
    }
}
