/*
 * Turns each beast action into a byte array ready to send. Every static method creates a fresh
 * InStream, writes a fixed short message id, then writes its arguments in exactly the order of its
 * parameter list and returns the bytes. Nothing is shared between calls, so the methods can be
 * called in any order. The write order here must match the reads in the reply parser for the same
 * message, so adding, removing or reordering a write changes the wire format.
 */
using VirtualWorld;

namespace protocol.BeastProto.ClientCallback
{
    /// <summary>
    /// Builds the requests: id short, then the parameters in order.
    /// </summary>
    public class SendCallback
    {
        /// <summary>
        /// Id 1816 is what the receiving side switches on. In the reply parser in this document,
        /// its answers come back as 1817 (Fail) and 1818 (OK), both of which echo beastID and
        /// bindCages but not protoOrd.
        /// </summary>
        static public byte[] C2LS_UntieBeast(int protoOrd,int beastID,int bindCages)
        {
            InStream IS = new InStream();
            IS.WriteShort(1816);
            IS.WriteInt(protoOrd);
            IS.WriteInt(beastID);
            IS.WriteInt(bindCages);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_TieBeast(int protoOrd,int beastID)
        {
            InStream IS = new InStream();
            IS.WriteShort(1819);
            IS.WriteInt(protoOrd);
            IS.WriteInt(beastID);
            return IS.GetByteStream();
        }
        /// <summary>
        /// lastHPCalcTime goes out as a string rather than a number, so whatever text the caller
        /// passes is sent unchanged. The HP replies read it back with ReadString in the same place,
        /// right after currHP.
        /// </summary>
        static public byte[] C2LS_UpdateBeastHP(int protoOrd,int beastID,int currHP,string lastHPCalcTime)
        {
            InStream IS = new InStream();
            IS.WriteShort(1822);
            IS.WriteInt(protoOrd);
            IS.WriteInt(beastID);
            IS.WriteInt(currHP);
            IS.WriteString(lastHPCalcTime);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_RestoreBeastHP(int protoOrd,int beastID,int currHP,string lastHPCalcTime,int consumedCash)
        {
            InStream IS = new InStream();
            IS.WriteShort(1827);
            IS.WriteInt(protoOrd);
            IS.WriteInt(beastID);
            IS.WriteInt(currHP);
            IS.WriteString(lastHPCalcTime);
            IS.WriteInt(consumedCash);
            return IS.GetByteStream();
        }
        /// <summary>
        /// targetLevel is written with WriteByte, so the byte parameter limits it to 0 through 255,
        /// and it occupies one byte between beastID and consumedMarrow rather than four.
        /// </summary>
        static public byte[] C2LS_BeastLevelup(int protoOrd,int beastID,byte targetLevel,int consumedMarrow,int consumedCash)
        {
            InStream IS = new InStream();
            IS.WriteShort(1830);
            IS.WriteInt(protoOrd);
            IS.WriteInt(beastID);
            IS.WriteByte(targetLevel);
            IS.WriteInt(consumedMarrow);
            IS.WriteInt(consumedCash);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_BeastDecompose(int protoOrd,int beastID,int backMarrow)
        {
            InStream IS = new InStream();
            IS.WriteShort(1843);
            IS.WriteInt(protoOrd);
            IS.WriteInt(beastID);
            IS.WriteInt(backMarrow);
            return IS.GetByteStream();
        }
        /// <summary>
        /// The consumed beast list is encoded by METHODS.PtIntList_Write between the quality byte
        /// and the crystal count. Its layout is decided there, and the evolution Fail reply reads
        /// these same three fields back in this order.
        /// </summary>
        static public byte[] C2LS_BeastEvolution(int protoOrd,int beastID,byte targetQuality,PtIntList consumedBeastList,int consumedCrystal)
        {
            InStream IS = new InStream();
            IS.WriteShort(1846);
            IS.WriteInt(protoOrd);
            IS.WriteInt(beastID);
            IS.WriteByte(targetQuality);
            METHODS.PtIntList_Write(IS, consumedBeastList);
            IS.WriteInt(consumedCrystal);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_BeastBallotByCash(int protoOrd,int consumedCash)
        {
            InStream IS = new InStream();
            IS.WriteShort(1849);
            IS.WriteInt(protoOrd);
            IS.WriteInt(consumedCash);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_BeastBallotByGuildScore(int protoOrd,int consumedGuildScore)
        {
            InStream IS = new InStream();
            IS.WriteShort(1852);
            IS.WriteInt(protoOrd);
            IS.WriteInt(consumedGuildScore);
            return IS.GetByteStream();
        }
        /// <summary>
        /// Has the same parameter layout as C2LS_BeastBallotByCash and differs only in id 1855. Its
        /// OK reply (1857) carries a PtCntUserBeastList instead of a single PtCntUserBeastInfo.
        /// </summary>
        static public byte[] C2LS_BeastBallotByCashTenEven(int protoOrd,int consumedCash)
        {
            InStream IS = new InStream();
            IS.WriteShort(1855);
            IS.WriteInt(protoOrd);
            IS.WriteInt(consumedCash);
            return IS.GetByteStream();
        }
    }
}
