/*
 * Decodes mail replies from the server into calls on IReceiveRequest. Parse is the only entry that
 * starts from raw bytes: it reads the id and routes the stream to one __parse_ method. That method
 * reads the message's fields into locals in wire order, then makes a single receiver call with
 * them and the untouched sessionID. The __parse_ methods are public but expect a stream already
 * past the id; given a fresh stream they would read the id as data.
 */
using VirtualWorld;

namespace protocol.MailProto.ClientRequest
{
    /// <summary>
    /// Reads each reply (id short, then its fields in order) and passes it to the receiver.
    /// </summary>
    public sealed class ReceiveRequest
    {
        /// <summary>
        /// Nothing follows the id for this message, so the stream is not read further. The receiver
        /// is still called, and a null receiver throws here.
        /// </summary>
        public static void __parse_BS2C_HasUnreadMail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            receiver.On_BS2C_HasUnreadMail( sessionID);
        }

        /// <summary>
        /// Read order is wire order: pageno, then totalpage, then the list. Swapping the two byte
        /// reads would silently exchange their values.
        /// </summary>
        public static void __parse_BS2C_GetMyMailListOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            byte pageno= os.ReadByte();
            byte totalpage= os.ReadByte();
            PtCntUserMailList maillist;
            METHODS.PtCntUserMailList_Read(os, out maillist);
            receiver.On_BS2C_GetMyMailListOK(pageno,totalpage,maillist, sessionID);
        }

        /// <summary>
        /// Every Fail parser reads the PtKeyValueInfo before anything else, so the error record
        /// always sits right after the id, with the echoed fields behind it.
        /// </summary>
        public static void __parse_BS2C_GetMyMailListFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            byte pageno= os.ReadByte();
            receiver.On_BS2C_GetMyMailListFail(errinfo,pageno, sessionID);
        }

        /// <summary>
        /// Same layout as HasReceiveOneMail, a single PtCntUserMailInfo; only the id that Parse
        /// matched tells the two apart.
        /// </summary>
        public static void __parse_BS2C_GetMyMailOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtCntUserMailInfo mail;
            METHODS.PtCntUserMailInfo_Read(os, out mail);
            receiver.On_BS2C_GetMyMailOK(mail, sessionID);
        }

        public static void __parse_BS2C_GetMyMailFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            long mailid= os.ReadLong();
            receiver.On_BS2C_GetMyMailFail(errinfo,mailid, sessionID);
        }

        public static void __parse_BS2C_DelMailFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            long mailid= os.ReadLong();
            receiver.On_BS2C_DelMailFail(errinfo,mailid, sessionID);
        }

        public static void __parse_BS2C_DelMailOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            long mailid= os.ReadLong();
            receiver.On_BS2C_DelMailOK(mailid, sessionID);
        }

        public static void __parse_BS2C_CleanMailFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            receiver.On_BS2C_CleanMailFail(errinfo, sessionID);
        }

        public static void __parse_BS2C_CleanMailOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            receiver.On_BS2C_CleanMailOK( sessionID);
        }

        /// <summary>
        /// The longest mail reply: the error record, targetuserid, title, context, then the
        /// attachment list, all echoing the attempted send.
        /// </summary>
        public static void __parse_BS2C_SendMailFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int targetuserid= os.ReadInt();
            string title= os.ReadString();
            string context= os.ReadString();
            PtCntMailAttachSendList attachsendlist;
            METHODS.PtCntMailAttachSendList_Read(os, out attachsendlist);
            receiver.On_BS2C_SendMailFail(errinfo,targetuserid,title,context,attachsendlist, sessionID);
        }

        public static void __parse_BS2C_SendMailOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int targetuserid= os.ReadInt();
            receiver.On_BS2C_SendMailOK(targetuserid, sessionID);
        }

        public static void __parse_BS2C_HasReceiveOneMail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtCntUserMailInfo mail;
            METHODS.PtCntUserMailInfo_Read(os, out mail);
            receiver.On_BS2C_HasReceiveOneMail(mail, sessionID);
        }

        public static void __parse_BS2C_RecvMailAttachFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            long mailid= os.ReadLong();
            byte attachid= os.ReadByte();
            receiver.On_BS2C_RecvMailAttachFail(errinfo,mailid,attachid, sessionID);
        }

        /// <summary>
        /// Differs from RecvMailAllAttachOK only by the attachid byte after mailid. The three
        /// currency ints come in cash, gold, crystal order before the goods list.
        /// </summary>
        public static void __parse_BS2C_RecvMailAttachOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            long mailid= os.ReadLong();
            byte attachid= os.ReadByte();
            int recvedcash= os.ReadInt();
            int recvedgold= os.ReadInt();
            int recvedcrystal= os.ReadInt();
            PtCntUserGoodsList recvedgoodslist;
            METHODS.PtCntUserGoodsList_Read(os, out recvedgoodslist);
            receiver.On_BS2C_RecvMailAttachOK(mailid,attachid,recvedcash,recvedgold,recvedcrystal,recvedgoodslist, sessionID);
        }

        public static void __parse_BS2C_RecvMailAllAttachFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            long mailid= os.ReadLong();
            receiver.On_BS2C_RecvMailAllAttachFail(errinfo,mailid, sessionID);
        }

        public static void __parse_BS2C_RecvMailAllAttachOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            long mailid= os.ReadLong();
            int recvedcash= os.ReadInt();
            int recvedgold= os.ReadInt();
            int recvedcrystal= os.ReadInt();
            PtCntUserGoodsList recvedgoodslist;
            METHODS.PtCntUserGoodsList_Read(os, out recvedgoodslist);
            receiver.On_BS2C_RecvMailAllAttachOK(mailid,recvedcash,recvedgold,recvedcrystal,recvedgoodslist, sessionID);
        }

        /// <summary>
        /// Wraps the bytes in a fresh OutStream, reads the leading short id and hands the
        /// positioned stream to the matching parser, which finishes the read. Returns true once a
        /// parser has run, whether or not bytes remain unread. Returns false for any other id, and
        /// then the receiver is never called. Nothing catches exceptions, so a read or receiver
        /// failure reaches the caller. Example: a stream starting with 1596 goes to
        /// __parse_BS2C_DelMailOK, which reads one long and calls On_BS2C_DelMailOK(mailid,
        /// sessionID).
        /// </summary>
        public static bool Parse(IReceiveRequest receiver, byte[] stream, int sessionID)
        {
            OutStream OS = new OutStream(stream);
            short TypeOffset = OS.ReadShort();
            switch (TypeOffset)
            {
            case 1581:
               __parse_BS2C_HasUnreadMail( receiver,OS, sessionID );
               return true;
            case 1583:
               __parse_BS2C_GetMyMailListOK( receiver,OS, sessionID );
               return true;
            case 1584:
               __parse_BS2C_GetMyMailListFail( receiver,OS, sessionID );
               return true;
            case 1586:
               __parse_BS2C_SendMailFail( receiver,OS, sessionID );
               return true;
            case 1590:
               __parse_BS2C_SendMailOK( receiver,OS, sessionID );
               return true;
            case 1591:
               __parse_BS2C_HasReceiveOneMail( receiver,OS, sessionID );
               return true;
            case 1594:
               __parse_BS2C_DelMailFail( receiver,OS, sessionID );
               return true;
            case 1596:
               __parse_BS2C_DelMailOK( receiver,OS, sessionID );
               return true;
            case 1650:
               __parse_BS2C_GetMyMailOK( receiver,OS, sessionID );
               return true;
            case 1651:
               __parse_BS2C_GetMyMailFail( receiver,OS, sessionID );
               return true;
            case 1653:
               __parse_BS2C_CleanMailFail( receiver,OS, sessionID );
               return true;
            case 1655:
               __parse_BS2C_CleanMailOK( receiver,OS, sessionID );
               return true;
            case 2113:
               __parse_BS2C_RecvMailAttachFail( receiver,OS, sessionID );
               return true;
            case 2118:
               __parse_BS2C_RecvMailAttachOK( receiver,OS, sessionID );
               return true;
            case 2120:
               __parse_BS2C_RecvMailAllAttachFail( receiver,OS, sessionID );
               return true;
            case 2125:
               __parse_BS2C_RecvMailAllAttachOK( receiver,OS, sessionID );
               return true;
            // Ids not listed fall here, including the request ids that SendCallback writes.
            default: return false;
            }
        }
    }
}
