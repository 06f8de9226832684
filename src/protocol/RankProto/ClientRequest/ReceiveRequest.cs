/*
 * Decodes rank replies from raw bytes and hands each one to an IReceiveRequest. Parse reads the
 * leading id short and picks the matching __parse_ method. That method reads its message's fields
 * from the same OutStream in wire order, then calls one receiver method with them and the
 * sessionID. Each reply has an OK form and a Fail form. The Fail forms start with a PtKeyValueInfo
 * error and then repeat the request's parameters.
 */
using VirtualWorld;

namespace protocol.RankProto.ClientRequest
{
    /// <summary>
    /// Reads each reply (id short, then its fields in order) and passes it to the receiver.
    /// </summary>
    public sealed class ReceiveRequest
    {
        /// <summary>
        /// The reads follow the sender's order: ranktype, pageno, pagetotal, then the list. Because
        /// the reads advance through os in turn, swapping the two int reads would swap pageno and
        /// pagetotal.
        /// </summary>
        public static void __parse_RS2C_GetUserRankOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            EnumUserRankType ranktype;
            METHODS.EnumUserRankType_Read(os, out ranktype);
            int pageno= os.ReadInt();
            int pagetotal= os.ReadInt();
            PtUserRankList ranklist;
            METHODS.PtUserRankList_Read(os, out ranklist);
            receiver.On_RS2C_GetUserRankOK(ranktype,pageno,pagetotal,ranklist, sessionID);
        }

        /// <summary>
        /// In the Fail form the error info comes before ranktype, unlike the OK form, so the two
        /// forms cannot share a reader.
        /// </summary>
        public static void __parse_RS2C_GetUserRankFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            EnumUserRankType ranktype;
            METHODS.EnumUserRankType_Read(os, out ranktype);
            int pageno= os.ReadInt();
            receiver.On_RS2C_GetUserRankFail(errinfo,ranktype,pageno, sessionID);
        }

        public static void __parse_RS2C_GetMyUserRankNoOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            EnumUserRankType ranktype;
            METHODS.EnumUserRankType_Read(os, out ranktype);
            int myRankNo= os.ReadInt();
            PtUserRankInfo myRank;
            METHODS.PtUserRankInfo_Read(os, out myRank);
            receiver.On_RS2C_GetMyUserRankNoOK(ranktype,myRankNo,myRank, sessionID);
        }

        public static void __parse_RS2C_GetMyUserRankNoFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            EnumUserRankType ranktype;
            METHODS.EnumUserRankType_Read(os, out ranktype);
            receiver.On_RS2C_GetMyUserRankNoFail(errinfo,ranktype, sessionID);
        }

        /// <summary>
        /// Reads ranktype, the one-byte radius, myRankNo and the player's own record, then two
        /// lists, the front list before the behind list. The receiver gets them in the same order.
        /// </summary>
        public static void __parse_RS2C_GetMyPeripheryUserRankNoOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            EnumUserRankType ranktype;
            METHODS.EnumUserRankType_Read(os, out ranktype);
            byte radius= os.ReadByte();
            int myRankNo= os.ReadInt();
            PtUserRankInfo myRank;
            METHODS.PtUserRankInfo_Read(os, out myRank);
            PtUserRankList myFrontRankList;
            METHODS.PtUserRankList_Read(os, out myFrontRankList);
            PtUserRankList myBehindRankList;
            METHODS.PtUserRankList_Read(os, out myBehindRankList);
            receiver.On_RS2C_GetMyPeripheryUserRankNoOK(ranktype,radius,myRankNo,myRank,myFrontRankList,myBehindRankList, sessionID);
        }

        public static void __parse_RS2C_GetMyPeripheryUserRankNoFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            EnumUserRankType ranktype;
            METHODS.EnumUserRankType_Read(os, out ranktype);
            byte radius= os.ReadByte();
            receiver.On_RS2C_GetMyPeripheryUserRankNoFail(errinfo,ranktype,radius, sessionID);
        }

        /// <summary>
        /// topranklist is read before nearranklist. Both have the same type, so reading them in the
        /// wrong order would still parse but would hand the receiver the lists swapped.
        /// </summary>
        public static void __parse_RS2C_GetGameRankOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            EnumUserRankType ranktype;
            METHODS.EnumUserRankType_Read(os, out ranktype);
            PtUserRankList topranklist;
            METHODS.PtUserRankList_Read(os, out topranklist);
            PtUserRankList nearranklist;
            METHODS.PtUserRankList_Read(os, out nearranklist);
            receiver.On_RS2C_GetGameRankOK(ranktype,topranklist,nearranklist, sessionID);
        }

        /// <summary>
        /// This has the same layout as GetMyUserRankNoFail: errinfo, then ranktype.
        /// </summary>
        public static void __parse_RS2C_GetGameRankFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            EnumUserRankType ranktype;
            METHODS.EnumUserRankType_Read(os, out ranktype);
            receiver.On_RS2C_GetGameRankFail(errinfo,ranktype, sessionID);
        }

        /// <summary>
        /// Returns true once a known id has been dispatched, and false for any other id; in the
        /// false case only the id has been read and the receiver is not called. For example, a
        /// stream that starts with 1288 goes to __parse_RS2C_GetMyUserRankNoOK.
        /// </summary>
        public static bool Parse(IReceiveRequest receiver, byte[] stream, int sessionID)
        {
            OutStream OS = new OutStream(stream);
            // The id is consumed here, so each __parse_ method starts reading at its first field.
            short TypeOffset = OS.ReadShort();
            switch (TypeOffset)
            {
            case 1285:
               __parse_RS2C_GetUserRankOK( receiver,OS, sessionID );
               return true;
            case 1286:
               __parse_RS2C_GetUserRankFail( receiver,OS, sessionID );
               return true;
            case 1288:
               __parse_RS2C_GetMyUserRankNoOK( receiver,OS, sessionID );
               return true;
            case 1289:
               __parse_RS2C_GetMyUserRankNoFail( receiver,OS, sessionID );
               return true;
            case 1298:
               __parse_RS2C_GetGameRankOK( receiver,OS, sessionID );
               return true;
            case 1299:
               __parse_RS2C_GetGameRankFail( receiver,OS, sessionID );
               return true;
            case 1588:
               __parse_RS2C_GetMyPeripheryUserRankNoOK( receiver,OS, sessionID );
               return true;
            case 1589:
               __parse_RS2C_GetMyPeripheryUserRankNoFail( receiver,OS, sessionID );
               return true;
            default: return false;
            }
        }
    }
}
