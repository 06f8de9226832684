/*
 * Decodes role and account replies. Parse reads the leading short id and picks the matching
 * __parse_ method, which reads its fields in wire order and calls the matching On_ method of the
 * IReceiveRequest with them and the sessionID. Fail replies begin with a PtKeyValueInfo error
 * record and echo the request fields; OK replies carry results or changed state. Nothing is stored
 * between calls, and each Parse builds its own OutStream over the given bytes.
 */
using VirtualWorld;

namespace protocol.BehaviorProto.ClientRequest
{
    /// <summary>
    /// Reads each reply (id short, then its fields in order) and passes it to the receiver.
    /// </summary>
    public sealed class ReceiveRequest
    {
        public static void __parse_LS2C_SetInviteCodeFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            string invitecode= os.ReadString();
            receiver.On_LS2C_SetInviteCodeFail(errinfo,invitecode, sessionID);
        }

        /// <summary>
        /// Reads the echoed invite code, then three award ints in the order cash, gold, crystal,
        /// then a goods list through METHODS. The list comes last, and its byte length is known
        /// only to its reader.
        /// </summary>
        public static void __parse_LS2C_SetInviteCodeOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            string invitecode= os.ReadString();
            int awardcash= os.ReadInt();
            int awardgold= os.ReadInt();
            int awardcrystal= os.ReadInt();
            PtCntUserGoodsList awardgoodslist;
            METHODS.PtCntUserGoodsList_Read(os, out awardgoodslist);
            receiver.On_LS2C_SetInviteCodeOK(invitecode,awardcash,awardgold,awardcrystal,awardgoodslist, sessionID);
        }

        /// <summary>
        /// Uses the same award layout as the SetInviteCode OK reply but starts with the invited
        /// user's id and role name, so the five award fields begin two fields later.
        /// </summary>
        public static void __parse_LS2C_NotifyRecvInviteAward( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int inviteduserid= os.ReadInt();
            string invitedrolename= os.ReadString();
            int awardcash= os.ReadInt();
            int awardgold= os.ReadInt();
            int awardcrystal= os.ReadInt();
            PtCntUserGoodsList awardgoodslist;
            METHODS.PtCntUserGoodsList_Read(os, out awardgoodslist);
            receiver.On_LS2C_NotifyRecvInviteAward(inviteduserid,invitedrolename,awardcash,awardgold,awardcrystal,awardgoodslist, sessionID);
        }

        public static void __parse_LS2C_ChangeRoleNameFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            string newrolename= os.ReadString();
            receiver.On_LS2C_ChangeRoleNameFail(errinfo,newrolename, sessionID);
        }

        public static void __parse_LS2C_ChangeRoleNameOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            string newrolename= os.ReadString();
            receiver.On_LS2C_ChangeRoleNameOK(newrolename, sessionID);
        }

        public static void __parse_LS2C_ModifyRoleInfoFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            PtUserRoleModifyInfo rolemodify;
            METHODS.PtUserRoleModifyInfo_Read(os, out rolemodify);
            receiver.On_LS2C_ModifyRoleInfoFail(errinfo,rolemodify, sessionID);
        }

        /// <summary>
        /// On success the reply carries a full PtCntUserRoleInfo rather than the
        /// PtUserRoleModifyInfo that was sent.
        /// </summary>
        public static void __parse_LS2C_ModifyRoleInfoOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtCntUserRoleInfo userrole;
            METHODS.PtCntUserRoleInfo_Read(os, out userrole);
            receiver.On_LS2C_ModifyRoleInfoOK(userrole, sessionID);
        }

        /// <summary>
        /// After the error record, reads the two strings in the order C2LS_BindGameAccount wrote
        /// them: account first, then password.
        /// </summary>
        public static void __parse_LS2C_BindGameAccountFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            string bindaccount= os.ReadString();
            string bindpass= os.ReadString();
            receiver.On_LS2C_BindGameAccountFail(errinfo,bindaccount,bindpass, sessionID);
        }

        public static void __parse_LS2C_BindGameAccountOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            string bindaccount= os.ReadString();
            string bindpass= os.ReadString();
            receiver.On_LS2C_BindGameAccountOK(bindaccount,bindpass, sessionID);
        }

        public static void __parse_LS2C_UseRoleUpgradeGoodsFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int roleupgradegoodsid= os.ReadInt();
            string roleupgradegoodsuniqueid= os.ReadString();
            receiver.On_LS2C_UseRoleUpgradeGoodsFail(errinfo,roleupgradegoodsid,roleupgradegoodsuniqueid, sessionID);
        }

        /// <summary>
        /// The OK reply holds only a PtRolePropChangeList read by METHODS; the goods id and unique
        /// id are not echoed, unlike the Fail reply.
        /// </summary>
        public static void __parse_LS2C_UseRoleUpgradeGoodsOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtRolePropChangeList rolepropchanglist;
            METHODS.PtRolePropChangeList_Read(os, out rolepropchanglist);
            receiver.On_LS2C_UseRoleUpgradeGoodsOK(rolepropchanglist, sessionID);
        }

        public static void __parse_LS2C_SetIosNotifyPushFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            byte openit= os.ReadByte();
            string deviceToken= os.ReadString();
            string lang= os.ReadString();
            receiver.On_LS2C_SetIosNotifyPushFail(errinfo,openit,deviceToken,lang, sessionID);
        }

        /// <summary>
        /// Mirrors the request layout with no error record: one byte, then deviceToken, then lang.
        /// </summary>
        public static void __parse_LS2C_SetIosNotifyPushOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            byte openit= os.ReadByte();
            string deviceToken= os.ReadString();
            string lang= os.ReadString();
            receiver.On_LS2C_SetIosNotifyPushOK(openit,deviceToken,lang, sessionID);
        }

        /// <summary>
        /// Cases are listed by ascending id, and each reply id follows the request it answers;
        /// request 1307 gets 1308 (Fail) or 1309 (OK). Returns false for any id not listed, such as
        /// the beast reply ids, without calling the receiver.
        /// </summary>
        public static bool Parse(IReceiveRequest receiver, byte[] stream, int sessionID)
        {
            OutStream OS = new OutStream(stream);
            short TypeOffset = OS.ReadShort();
            switch (TypeOffset)
            {
            case 1124:
               __parse_LS2C_BindGameAccountFail( receiver,OS, sessionID );
               return true;
            case 1131:
               __parse_LS2C_BindGameAccountOK( receiver,OS, sessionID );
               return true;
            case 1308:
               __parse_LS2C_ChangeRoleNameFail( receiver,OS, sessionID );
               return true;
            case 1309:
               __parse_LS2C_ChangeRoleNameOK( receiver,OS, sessionID );
               return true;
            case 1390:
               __parse_LS2C_ModifyRoleInfoFail( receiver,OS, sessionID );
               return true;
            case 1391:
               __parse_LS2C_ModifyRoleInfoOK( receiver,OS, sessionID );
               return true;
            case 2090:
               __parse_LS2C_UseRoleUpgradeGoodsFail( receiver,OS, sessionID );
               return true;
            case 2091:
               __parse_LS2C_UseRoleUpgradeGoodsOK( receiver,OS, sessionID );
               return true;
            case 2267:
               __parse_LS2C_SetInviteCodeFail( receiver,OS, sessionID );
               return true;
            case 2268:
               __parse_LS2C_SetInviteCodeOK( receiver,OS, sessionID );
               return true;
            // Id 2269 is dispatched like the replies, but no request built by the sender in this
            // document uses id 2268 or lower to pair with it; it follows the SetInviteCode replies
            // numerically.
            case 2269:
               __parse_LS2C_NotifyRecvInviteAward( receiver,OS, sessionID );
               return true;
            case 2481:
               __parse_LS2C_SetIosNotifyPushFail( receiver,OS, sessionID );
               return true;
            case 2482:
               __parse_LS2C_SetIosNotifyPushOK( receiver,OS, sessionID );
               return true;
            // An unlisted id reads nothing beyond the id short and reports false.
            default: return false;
            }
        }
    }
}
