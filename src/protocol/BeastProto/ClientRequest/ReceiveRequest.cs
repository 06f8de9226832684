/*
 * Decodes beast replies from a byte array and hands them to an IReceiveRequest. Parse wraps the
 * bytes in an OutStream, reads a leading short id and switches to the matching __parse_ method.
 * That method reads the message's fields in wire order and calls the receiver's On_ method with
 * them plus the sessionID. Each OutStream is created per call and read strictly front to back, so
 * the order of reads inside every __parse_ method is the wire format. Fail replies start with a
 * PtKeyValueInfo error record and then echo request fields; OK replies carry the resulting state.
 */
using VirtualWorld;

namespace protocol.BeastProto.ClientRequest
{
    /// <summary>
    /// Reads each reply (id short, then its fields in order) and passes it to the receiver.
    /// </summary>
    public sealed class ReceiveRequest
    {
        /// <summary>
        /// Reads the error record first, then beastID and bindCages as sent by C2LS_UntieBeast;
        /// protoOrd is not part of the reply. The receiver gets all three values plus the
        /// sessionID.
        /// </summary>
        public static void __parse_LS2C_UntieBeastFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int beastID= os.ReadInt();
            int bindCages= os.ReadInt();
            receiver.On_LS2C_UntieBeastFail(errinfo,beastID,bindCages, sessionID);
        }

        /// <summary>
        /// A state byte and a state change time string sit between beastID and bindCages. Swapping
        /// any two reads would misalign every field after them.
        /// </summary>
        public static void __parse_LS2C_UntieBeastOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int beastID= os.ReadInt();
            byte state= os.ReadByte();
            string stateChangeTime= os.ReadString();
            int bindCages= os.ReadInt();
            receiver.On_LS2C_UntieBeastOK(beastID,state,stateChangeTime,bindCages, sessionID);
        }

        public static void __parse_LS2C_TieBeastFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int beastID= os.ReadInt();
            receiver.On_LS2C_TieBeastFail(errinfo,beastID, sessionID);
        }

        /// <summary>
        /// C2LS_TieBeast sends no bindCages, yet this reply still reads one after the state change
        /// time, with the same four-field layout as the untie OK reply.
        /// </summary>
        public static void __parse_LS2C_TieBeastOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int beastID= os.ReadInt();
            byte state= os.ReadByte();
            string stateChangeTime= os.ReadString();
            int bindCages= os.ReadInt();
            receiver.On_LS2C_TieBeastOK(beastID,state,stateChangeTime,bindCages, sessionID);
        }

        public static void __parse_LS2C_UpdateBeastHPFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int beastID= os.ReadInt();
            int currHP= os.ReadInt();
            string lastHPCalcTime= os.ReadString();
            receiver.On_LS2C_UpdateBeastHPFail(errinfo,beastID,currHP,lastHPCalcTime, sessionID);
        }

        /// <summary>
        /// Reads currHP and lastHPCalcTime in the same order the update request wrote them, with no
        /// error record in front.
        /// </summary>
        public static void __parse_LS2C_UpdateBeastHPOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int beastID= os.ReadInt();
            int currHP= os.ReadInt();
            string lastHPCalcTime= os.ReadString();
            receiver.On_LS2C_UpdateBeastHPOK(beastID,currHP,lastHPCalcTime, sessionID);
        }

        /// <summary>
        /// After the error record, the field order mirrors C2LS_RestoreBeastHP exactly: beastID,
        /// currHP, lastHPCalcTime, consumedCash.
        /// </summary>
        public static void __parse_LS2C_RestoreBeastHPFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int beastID= os.ReadInt();
            int currHP= os.ReadInt();
            string lastHPCalcTime= os.ReadString();
            int consumedCash= os.ReadInt();
            receiver.On_LS2C_RestoreBeastHPFail(errinfo,beastID,currHP,lastHPCalcTime,consumedCash, sessionID);
        }

        public static void __parse_LS2C_RestoreBeastHPOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int beastID= os.ReadInt();
            int currHP= os.ReadInt();
            string lastHPCalcTime= os.ReadString();
            int consumedCash= os.ReadInt();
            receiver.On_LS2C_RestoreBeastHPOK(beastID,currHP,lastHPCalcTime,consumedCash, sessionID);
        }

        public static void __parse_LS2C_BeastLevelupFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int beastID= os.ReadInt();
            byte targetLevel= os.ReadByte();
            int consumedMarrow= os.ReadInt();
            int consumedCash= os.ReadInt();
            receiver.On_LS2C_BeastLevelupFail(errinfo,beastID,targetLevel,consumedMarrow,consumedCash, sessionID);
        }

        /// <summary>
        /// Instead of echoing beastID and targetLevel, the OK reply reads a whole
        /// PtCntUserBeastInfo through METHODS, followed by the marrow and cash amounts. Those two
        /// ints land correctly only if that reader consumes exactly the record's own bytes.
        /// </summary>
        public static void __parse_LS2C_BeastLevelupOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtCntUserBeastInfo usebeast;
            METHODS.PtCntUserBeastInfo_Read(os, out usebeast);
            int consumedMarrow= os.ReadInt();
            int consumedCash= os.ReadInt();
            receiver.On_LS2C_BeastLevelupOK(usebeast,consumedMarrow,consumedCash, sessionID);
        }

        public static void __parse_LS2C_BeastDecomposeFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int beastID= os.ReadInt();
            int backMarrow= os.ReadInt();
            receiver.On_LS2C_BeastDecomposeFail(errinfo,beastID,backMarrow, sessionID);
        }

        /// <summary>
        /// The success reply has no error record, so beastID is the first field after the id short.
        /// </summary>
        public static void __parse_LS2C_BeastDecomposeOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int beastID= os.ReadInt();
            int backMarrow= os.ReadInt();
            receiver.On_LS2C_BeastDecomposeOK(beastID,backMarrow, sessionID);
        }

        /// <summary>
        /// After the error record, the layout repeats the evolution request: beastID, a quality
        /// byte, an int list read by METHODS.PtIntList_Read, then the crystal count.
        /// </summary>
        public static void __parse_LS2C_BeastEvolutionFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int beastID= os.ReadInt();
            byte targetQuality= os.ReadByte();
            PtIntList consumedBeastList;
            METHODS.PtIntList_Read(os, out consumedBeastList);
            int consumedCrystal= os.ReadInt();
            receiver.On_LS2C_BeastEvolutionFail(errinfo,beastID,targetQuality,consumedBeastList,consumedCrystal, sessionID);
        }

        /// <summary>
        /// Like the level-up OK reply, this puts a full beast record first in place of beastID and
        /// targetQuality, then the consumed list and crystal count.
        /// </summary>
        public static void __parse_LS2C_BeastEvolutionOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtCntUserBeastInfo usebeast;
            METHODS.PtCntUserBeastInfo_Read(os, out usebeast);
            PtIntList consumedBeastList;
            METHODS.PtIntList_Read(os, out consumedBeastList);
            int consumedCrystal= os.ReadInt();
            receiver.On_LS2C_BeastEvolutionOK(usebeast,consumedBeastList,consumedCrystal, sessionID);
        }

        /// <summary>
        /// Only the spent amount follows the error record, because the ballot requests carry no
        /// beast id.
        /// </summary>
        public static void __parse_LS2C_BeastBallotByCashFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int consumedCash= os.ReadInt();
            receiver.On_LS2C_BeastBallotByCashFail(errinfo,consumedCash, sessionID);
        }

        public static void __parse_LS2C_BeastBallotByCashOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtCntUserBeastInfo usebeast;
            METHODS.PtCntUserBeastInfo_Read(os, out usebeast);
            int consumedCash= os.ReadInt();
            receiver.On_LS2C_BeastBallotByCashOK(usebeast,consumedCash, sessionID);
        }

        public static void __parse_LS2C_BeastBallotByGuildScoreFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int consumedGuildScore= os.ReadInt();
            receiver.On_LS2C_BeastBallotByGuildScoreFail(errinfo,consumedGuildScore, sessionID);
        }

        public static void __parse_LS2C_BeastBallotByGuildScoreOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtCntUserBeastInfo usebeast;
            METHODS.PtCntUserBeastInfo_Read(os, out usebeast);
            int consumedGuildScore= os.ReadInt();
            receiver.On_LS2C_BeastBallotByGuildScoreOK(usebeast,consumedGuildScore, sessionID);
        }

        public static void __parse_LS2C_BeastBallotByCashTenEvenFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int consumedCash= os.ReadInt();
            receiver.On_LS2C_BeastBallotByCashTenEvenFail(errinfo,consumedCash, sessionID);
        }

        /// <summary>
        /// Unlike the single ballot replies, this reads a PtCntUserBeastList rather than one
        /// PtCntUserBeastInfo, so the receiver gets the whole list in one call together with
        /// consumedCash.
        /// </summary>
        public static void __parse_LS2C_BeastBallotByCashTenEvenOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtCntUserBeastList usebeastlist;
            METHODS.PtCntUserBeastList_Read(os, out usebeastlist);
            int consumedCash= os.ReadInt();
            receiver.On_LS2C_BeastBallotByCashTenEvenOK(usebeastlist,consumedCash, sessionID);
        }

        /// <summary>
        /// Returns true once a listed id has been handled. Any other id returns false after reading
        /// only the id short and calls no receiver method, so a caller holding several parsers can
        /// tell whether this one claimed the bytes. For example, bytes starting with the short 1818
        /// reach __parse_LS2C_UntieBeastOK and return true.
        /// </summary>
        public static bool Parse(IReceiveRequest receiver, byte[] stream, int sessionID)
        {
            OutStream OS = new OutStream(stream);
            // TypeOffset is the short written first by the sender. The cases are reply ids, each
            // just above the request it answers: tie request 1819 gets 1820 (Fail) or 1821 (OK).
            short TypeOffset = OS.ReadShort();
            switch (TypeOffset)
            {
            case 1817:
               __parse_LS2C_UntieBeastFail( receiver,OS, sessionID );
               return true;
            case 1818:
               __parse_LS2C_UntieBeastOK( receiver,OS, sessionID );
               return true;
            case 1820:
               __parse_LS2C_TieBeastFail( receiver,OS, sessionID );
               return true;
            case 1821:
               __parse_LS2C_TieBeastOK( receiver,OS, sessionID );
               return true;
            case 1823:
               __parse_LS2C_UpdateBeastHPFail( receiver,OS, sessionID );
               return true;
            // The HP update Fail id is 1823 and its OK id is 1826. Cases match exact values, so
            // the ids need not be consecutive.
            case 1826:
               __parse_LS2C_UpdateBeastHPOK( receiver,OS, sessionID );
               return true;
            case 1828:
               __parse_LS2C_RestoreBeastHPFail( receiver,OS, sessionID );
               return true;
            case 1829:
               __parse_LS2C_RestoreBeastHPOK( receiver,OS, sessionID );
               return true;
            case 1837:
               __parse_LS2C_BeastLevelupFail( receiver,OS, sessionID );
               return true;
            case 1838:
               __parse_LS2C_BeastLevelupOK( receiver,OS, sessionID );
               return true;
            case 1844:
               __parse_LS2C_BeastDecomposeFail( receiver,OS, sessionID );
               return true;
            case 1845:
               __parse_LS2C_BeastDecomposeOK( receiver,OS, sessionID );
               return true;
            case 1847:
               __parse_LS2C_BeastEvolutionFail( receiver,OS, sessionID );
               return true;
            case 1848:
               __parse_LS2C_BeastEvolutionOK( receiver,OS, sessionID );
               return true;
            case 1850:
               __parse_LS2C_BeastBallotByCashFail( receiver,OS, sessionID );
               return true;
            case 1851:
               __parse_LS2C_BeastBallotByCashOK( receiver,OS, sessionID );
               return true;
            case 1853:
               __parse_LS2C_BeastBallotByGuildScoreFail( receiver,OS, sessionID );
               return true;
            case 1854:
               __parse_LS2C_BeastBallotByGuildScoreOK( receiver,OS, sessionID );
               return true;
            case 1856:
               __parse_LS2C_BeastBallotByCashTenEvenFail( receiver,OS, sessionID );
               return true;
            case 1857:
               __parse_LS2C_BeastBallotByCashTenEvenOK( receiver,OS, sessionID );
               return true;
            // Unlisted ids, including ids from other protocols, end here.
            default: return false;
            }
        }
    }
}
