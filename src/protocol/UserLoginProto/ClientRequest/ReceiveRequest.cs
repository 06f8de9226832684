/*
 * Decodes server replies for the login, role-creation and enter-game flows and hands their fields
 * to an IReceiveRequest. Parse wraps the bytes in an OutStream, reads the leading short and
 * switches to one __parse_ method. That method reads the reply's fields from the same stream in a
 * fixed order and calls the matching On_ callback with them and the caller's sessionID, which
 * never comes from the stream. The stream is the only state passed between Parse and the parse
 * method, so each read consumes bytes that the next read depends on. Parse returns false for an
 * unrecognised id without touching the receiver, so a caller can tell this class did not handle
 * it.
 */
using VirtualWorld;

namespace protocol.UserLoginProto.ClientRequest
{
    /// <summary>
    /// Reads each reply (id short, then its fields in order) and passes it to the receiver.
    /// </summary>
    public sealed class ReceiveRequest
    {
        /// <summary>
        /// METHODS.PtKeyValueInfo_Read consumes the error record first and must leave the stream at
        /// loginName. The three strings and the devicetype byte then follow in the same order the
        /// callback takes them.
        /// </summary>
        public static void __parse_AS2C_UserRegAccountFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            string loginName= os.ReadString();
            string password= os.ReadString();
            string email= os.ReadString();
            byte devicetype= os.ReadByte();
            receiver.On_AS2C_UserRegAccountFail(errinfo,loginName,password,email,devicetype, sessionID);
        }

        /// <summary>
        /// A success reply holds only an int userid and the login name. Reading the string before
        /// the int would misplace every later byte.
        /// </summary>
        public static void __parse_AS2C_UserRegAccountOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int userid= os.ReadInt();
            string loginName= os.ReadString();
            receiver.On_AS2C_UserRegAccountOK(userid,loginName, sessionID);
        }

        /// <summary>
        /// After the error record come the old password and then the new one. Swapping the reads
        /// would hand the receiver the two passwords reversed.
        /// </summary>
        public static void __parse_AS2C_UserChangePassFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            string oldpassword= os.ReadString();
            string newpassword= os.ReadString();
            receiver.On_AS2C_UserChangePassFail(errinfo,oldpassword,newpassword, sessionID);
        }

        /// <summary>
        /// This has the same two strings as the failure reply but no leading error record, so the
        /// two layouts differ only by that PtKeyValueInfo.
        /// </summary>
        public static void __parse_AS2C_UserChangePassOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            string oldpassword= os.ReadString();
            string newpassword= os.ReadString();
            receiver.On_AS2C_UserChangePassOK(oldpassword,newpassword, sessionID);
        }

        /// <summary>
        /// Six fields follow the error record: four strings, then loginMode and devicetype as
        /// bytes. This matches the order in which SendCallback.C2AS_UserLogin writes them.
        /// </summary>
        public static void __parse_AS2C_UserLoginFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            string loginName= os.ReadString();
            string password= os.ReadString();
            string currMacCode= os.ReadString();
            string platKey= os.ReadString();
            byte loginMode= os.ReadByte();
            byte devicetype= os.ReadByte();
            receiver.On_AS2C_UserLoginFail(errinfo,loginName,password,currMacCode,platKey,loginMode,devicetype, sessionID);
        }

        /// <summary>
        /// A PtCntUserInfo record is followed by the server time as a string, which is passed on
        /// without being parsed. The mac-code success reply has the same layout, and only the id in
        /// Parse tells the two apart.
        /// </summary>
        public static void __parse_AS2C_UserLoginOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtCntUserInfo userinfo;
            METHODS.PtCntUserInfo_Read(os, out userinfo);
            string svrtime= os.ReadString();
            receiver.On_AS2C_UserLoginOK(userinfo,svrtime, sessionID);
        }

        /// <summary>
        /// After the error record come the two fields that SendCallback.C2AS_UserLoginWithMacCode
        /// writes: the mac code string, then the devicetype byte.
        /// </summary>
        public static void __parse_AS2C_UserLoginWithMacCodeFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            string macCode= os.ReadString();
            byte devicetype= os.ReadByte();
            receiver.On_AS2C_UserLoginWithMacCodeFail(errinfo,macCode,devicetype, sessionID);
        }

        /// <summary>
        /// The reads are identical to __parse_AS2C_UserLoginOK. A layout change to one reply must
        /// be made in both methods if both change.
        /// </summary>
        public static void __parse_AS2C_UserLoginWithMacCodeOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtCntUserInfo userinfo;
            METHODS.PtCntUserInfo_Read(os, out userinfo);
            string svrtime= os.ReadString();
            receiver.On_AS2C_UserLoginWithMacCodeOK(userinfo,svrtime, sessionID);
        }

        /// <summary>
        /// This reply has no body. os is never read, so any bytes after the id are ignored.
        /// </summary>
        public static void __parse_AS2C_UserNeedCreateRole( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            receiver.On_AS2C_UserNeedCreateRole( sessionID);
        }

        /// <summary>
        /// isAllow is passed on as a byte rather than a bool, so the receiver decides what each
        /// value means. waitSeconds follows it as an int.
        /// </summary>
        public static void __parse_AS2C_AllowUserEnterGame( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            byte isAllow= os.ReadByte();
            int waitSeconds= os.ReadInt();
            receiver.On_AS2C_AllowUserEnterGame(isAllow,waitSeconds, sessionID);
        }

        /// <summary>
        /// The enter-game failure holds only the error record.
        /// </summary>
        public static void __parse_LS2C_UserEnterGameFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            receiver.On_LS2C_UserEnterGameFail(errinfo, sessionID);
        }

        /// <summary>
        /// Part 1 reads an int loadguid, then the role record and the self record. Unlike the list
        /// parts, it has no orderid byte.
        /// </summary>
        public static void __parse_LS2C_UserEnterGameOK_Send1( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int loadguid= os.ReadInt();
            PtCntUserRoleInfo userrole;
            METHODS.PtCntUserRoleInfo_Read(os, out userrole);
            PtCntUserSelfInfo userself;
            METHODS.PtCntUserSelfInfo_Read(os, out userself);
            receiver.On_LS2C_UserEnterGameOK_Send1(loadguid,userrole,userself, sessionID);
        }

        /// <summary>
        /// Every list part (Send2 to Send10 in all three flows) has the layout int loadguid, byte
        /// orderid, then one list record. Only the list reader and the callback change between
        /// them.
        /// </summary>
        public static void __parse_LS2C_UserEnterGameOK_Send2( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int loadguid= os.ReadInt();
            byte orderid= os.ReadByte();
            PtCntUserGoodsList goodsbag;
            METHODS.PtCntUserGoodsList_Read(os, out goodsbag);
            receiver.On_LS2C_UserEnterGameOK_Send2(loadguid,orderid,goodsbag, sessionID);
        }

        /// <summary>
        /// This part has the Send2 layout with a PtCntUserBuildList. Parse reaches it through id
        /// 1047, far from the ids of Send1 and Send2.
        /// </summary>
        public static void __parse_LS2C_UserEnterGameOK_Send3( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int loadguid= os.ReadInt();
            byte orderid= os.ReadByte();
            PtCntUserBuildList buildlist;
            METHODS.PtCntUserBuildList_Read(os, out buildlist);
            receiver.On_LS2C_UserEnterGameOK_Send3(loadguid,orderid,buildlist, sessionID);
        }

        public static void __parse_LS2C_UserEnterGameOK_Send4( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int loadguid= os.ReadInt();
            byte orderid= os.ReadByte();
            PtCntUserTroopList trooplist;
            METHODS.PtCntUserTroopList_Read(os, out trooplist);
            receiver.On_LS2C_UserEnterGameOK_Send4(loadguid,orderid,trooplist, sessionID);
        }

        public static void __parse_LS2C_UserEnterGameOK_Send5( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int loadguid= os.ReadInt();
            byte orderid= os.ReadByte();
            PtCntUserDebrisList debrislist;
            METHODS.PtCntUserDebrisList_Read(os, out debrislist);
            receiver.On_LS2C_UserEnterGameOK_Send5(loadguid,orderid,debrislist, sessionID);
        }

        public static void __parse_LS2C_UserEnterGameOK_Send6( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int loadguid= os.ReadInt();
            byte orderid= os.ReadByte();
            PtCntUserMagicList magiclist;
            METHODS.PtCntUserMagicList_Read(os, out magiclist);
            receiver.On_LS2C_UserEnterGameOK_Send6(loadguid,orderid,magiclist, sessionID);
        }

        public static void __parse_LS2C_UserEnterGameOK_Send7( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int loadguid= os.ReadInt();
            byte orderid= os.ReadByte();
            PtCntUserTuituList tuitulist;
            METHODS.PtCntUserTuituList_Read(os, out tuitulist);
            receiver.On_LS2C_UserEnterGameOK_Send7(loadguid,orderid,tuitulist, sessionID);
        }

        /// <summary>
        /// Part 10 follows the same int, byte, list pattern with a PtCntUserBeastList.
        /// </summary>
        public static void __parse_LS2C_UserEnterGameOK_Send10( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int loadguid= os.ReadInt();
            byte orderid= os.ReadByte();
            PtCntUserBeastList beastlist;
            METHODS.PtCntUserBeastList_Read(os, out beastlist);
            receiver.On_LS2C_UserEnterGameOK_Send10(loadguid,orderid,beastlist, sessionID);
        }

        /// <summary>
        /// SendOver has no list. After loadguid come two int counters, cashbuygoldtimes and then
        /// cashbuycrystaltimes; swapping the reads would swap the two values the receiver sees.
        /// </summary>
        public static void __parse_LS2C_UserEnterGameOK_SendOver( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int loadguid= os.ReadInt();
            int cashbuygoldtimes= os.ReadInt();
            int cashbuycrystaltimes= os.ReadInt();
            receiver.On_LS2C_UserEnterGameOK_SendOver(loadguid,cashbuygoldtimes,cashbuycrystaltimes, sessionID);
        }

        /// <summary>
        /// A reason byte is followed by a remark string, and both are forwarded unchanged.
        /// </summary>
        public static void __parse_S2C_WillDisconnect( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            byte reason= os.ReadByte();
            string remark= os.ReadString();
            receiver.On_S2C_WillDisconnect(reason,remark, sessionID);
        }

        /// <summary>
        /// Two records are read back to back: the error record, then a PtUserRoleCreateInfo. The
        /// second is the same record type that SendCallback.C2LS_UserCreateRole writes.
        /// </summary>
        public static void __parse_LS2C_UserCreateRoleFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            PtUserRoleCreateInfo rolecreate;
            METHODS.PtUserRoleCreateInfo_Read(os, out rolecreate);
            receiver.On_LS2C_UserCreateRoleFail(errinfo,rolecreate, sessionID);
        }

        /// <summary>
        /// Create-role success uses the enter-game part layouts but has only parts 1, 2, 3 and 5.
        /// In Parse their ids are 1168, 1169, 1055 and 1336.
        /// </summary>
        public static void __parse_LS2C_UserCreateRoleOK_Send1( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int loadguid= os.ReadInt();
            PtCntUserRoleInfo userrole;
            METHODS.PtCntUserRoleInfo_Read(os, out userrole);
            PtCntUserSelfInfo userself;
            METHODS.PtCntUserSelfInfo_Read(os, out userself);
            receiver.On_LS2C_UserCreateRoleOK_Send1(loadguid,userrole,userself, sessionID);
        }

        public static void __parse_LS2C_UserCreateRoleOK_Send2( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int loadguid= os.ReadInt();
            byte orderid= os.ReadByte();
            PtCntUserGoodsList goodsbag;
            METHODS.PtCntUserGoodsList_Read(os, out goodsbag);
            receiver.On_LS2C_UserCreateRoleOK_Send2(loadguid,orderid,goodsbag, sessionID);
        }

        public static void __parse_LS2C_UserCreateRoleOK_Send3( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int loadguid= os.ReadInt();
            byte orderid= os.ReadByte();
            PtCntUserBuildList buildlist;
            METHODS.PtCntUserBuildList_Read(os, out buildlist);
            receiver.On_LS2C_UserCreateRoleOK_Send3(loadguid,orderid,buildlist, sessionID);
        }

        public static void __parse_LS2C_UserCreateRoleOK_Send5( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int loadguid= os.ReadInt();
            byte orderid= os.ReadByte();
            PtCntUserDebrisList debrislist;
            METHODS.PtCntUserDebrisList_Read(os, out debrislist);
            receiver.On_LS2C_UserCreateRoleOK_Send5(loadguid,orderid,debrislist, sessionID);
        }

        /// <summary>
        /// This SendOver carries loadguid and the current cash as two ints, a different layout from
        /// the enter-game SendOver.
        /// </summary>
        public static void __parse_LS2C_UserCreateRoleOK_SendOver( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int loadguid= os.ReadInt();
            int currCash= os.ReadInt();
            receiver.On_LS2C_UserCreateRoleOK_SendOver(loadguid,currCash, sessionID);
        }

        /// <summary>
        /// No body is read. The callback only learns that this reply arrived.
        /// </summary>
        public static void __parse_LS2C_UserHasExpiredGoods( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            receiver.On_LS2C_UserHasExpiredGoods( sessionID);
        }

        /// <summary>
        /// Reads one goods record, not a list, so there is one callback per expired item.
        /// </summary>
        public static void __parse_LS2C_UserGoodsExpired( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtCntUserGoodsInfo expiredusergoods;
            METHODS.PtCntUserGoodsInfo_Read(os, out expiredusergoods);
            receiver.On_LS2C_UserGoodsExpired(expiredusergoods, sessionID);
        }

        /// <summary>
        /// The layout is two bytes and then two ints, in the order addlevel, currlevel, currexp,
        /// upgradeexp. For example, the values 1, 12, 40, 900 arrive as addlevel 1, currlevel 12,
        /// currexp 40, upgradeexp 900.
        /// </summary>
        public static void __parse_LS2C_UserRoleLevelUp( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            byte addlevel= os.ReadByte();
            byte currlevel= os.ReadByte();
            int currexp= os.ReadInt();
            int upgradeexp= os.ReadInt();
            receiver.On_LS2C_UserRoleLevelUp(addlevel,currlevel,currexp,upgradeexp, sessionID);
        }

        /// <summary>
        /// Five ints are read in a fixed order. The award amounts are positional, so reading gold
        /// before cash would give each amount to the other.
        /// </summary>
        public static void __parse_LS2C_HasContinousLoginAward( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int continuedays= os.ReadInt();
            int awardcash= os.ReadInt();
            int awardgold= os.ReadInt();
            int awardcrystal= os.ReadInt();
            int awardgoodsid= os.ReadInt();
            receiver.On_LS2C_HasContinousLoginAward(continuedays,awardcash,awardgold,awardcrystal,awardgoodsid, sessionID);
        }

        /// <summary>
        /// The single byte is passed to the receiver unchanged.
        /// </summary>
        public static void __parse_LS2C_VipChanged( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            byte C_Vip= os.ReadByte();
            receiver.On_LS2C_VipChanged(C_Vip, sessionID);
        }

        /// <summary>
        /// The reload failure holds only the error record, like the enter-game failure.
        /// </summary>
        public static void __parse_LS2C_Reload4ReconnUseXcodeFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            receiver.On_LS2C_Reload4ReconnUseXcodeFail(errinfo, sessionID);
        }

        /// <summary>
        /// The reload parts reuse the enter-game layouts under their own ids. The receiver can tell
        /// the flows apart only by which callback fires.
        /// </summary>
        public static void __parse_LS2C_Reload4ReconnUseXcodeOK_Send1( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int loadguid= os.ReadInt();
            PtCntUserRoleInfo userrole;
            METHODS.PtCntUserRoleInfo_Read(os, out userrole);
            PtCntUserSelfInfo userself;
            METHODS.PtCntUserSelfInfo_Read(os, out userself);
            receiver.On_LS2C_Reload4ReconnUseXcodeOK_Send1(loadguid,userrole,userself, sessionID);
        }

        public static void __parse_LS2C_Reload4ReconnUseXcodeOK_Send2( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int loadguid= os.ReadInt();
            byte orderid= os.ReadByte();
            PtCntUserGoodsList goodsbag;
            METHODS.PtCntUserGoodsList_Read(os, out goodsbag);
            receiver.On_LS2C_Reload4ReconnUseXcodeOK_Send2(loadguid,orderid,goodsbag, sessionID);
        }

        public static void __parse_LS2C_Reload4ReconnUseXcodeOK_Send3( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int loadguid= os.ReadInt();
            byte orderid= os.ReadByte();
            PtCntUserBuildList buildlist;
            METHODS.PtCntUserBuildList_Read(os, out buildlist);
            receiver.On_LS2C_Reload4ReconnUseXcodeOK_Send3(loadguid,orderid,buildlist, sessionID);
        }

        public static void __parse_LS2C_Reload4ReconnUseXcodeOK_Send4( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int loadguid= os.ReadInt();
            byte orderid= os.ReadByte();
            PtCntUserTroopList trooplist;
            METHODS.PtCntUserTroopList_Read(os, out trooplist);
            receiver.On_LS2C_Reload4ReconnUseXcodeOK_Send4(loadguid,orderid,trooplist, sessionID);
        }

        public static void __parse_LS2C_Reload4ReconnUseXcodeOK_Send5( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int loadguid= os.ReadInt();
            byte orderid= os.ReadByte();
            PtCntUserDebrisList debrislist;
            METHODS.PtCntUserDebrisList_Read(os, out debrislist);
            receiver.On_LS2C_Reload4ReconnUseXcodeOK_Send5(loadguid,orderid,debrislist, sessionID);
        }

        public static void __parse_LS2C_Reload4ReconnUseXcodeOK_Send6( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int loadguid= os.ReadInt();
            byte orderid= os.ReadByte();
            PtCntUserMagicList magiclist;
            METHODS.PtCntUserMagicList_Read(os, out magiclist);
            receiver.On_LS2C_Reload4ReconnUseXcodeOK_Send6(loadguid,orderid,magiclist, sessionID);
        }

        public static void __parse_LS2C_Reload4ReconnUseXcodeOK_Send7( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int loadguid= os.ReadInt();
            byte orderid= os.ReadByte();
            PtCntUserTuituList tuitulist;
            METHODS.PtCntUserTuituList_Read(os, out tuitulist);
            receiver.On_LS2C_Reload4ReconnUseXcodeOK_Send7(loadguid,orderid,tuitulist, sessionID);
        }

        public static void __parse_LS2C_Reload4ReconnUseXcodeOK_Send10( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int loadguid= os.ReadInt();
            byte orderid= os.ReadByte();
            PtCntUserBeastList beastlist;
            METHODS.PtCntUserBeastList_Read(os, out beastlist);
            receiver.On_LS2C_Reload4ReconnUseXcodeOK_Send10(loadguid,orderid,beastlist, sessionID);
        }

        /// <summary>
        /// This SendOver carries only loadguid, unlike the enter-game and create-role ones.
        /// </summary>
        public static void __parse_LS2C_Reload4ReconnUseXcodeOK_SendOver( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int loadguid= os.ReadInt();
            receiver.On_LS2C_Reload4ReconnUseXcodeOK_SendOver(loadguid, sessionID);
        }

        /// <summary>
        /// Returns true once a handler has run and false for any id without a case. Each of the 42
        /// parse methods above is reached by exactly one case.
        /// </summary>
        public static bool Parse(IReceiveRequest receiver, byte[] stream, int sessionID)
        {
            // The handler receives this same OutStream, so its reads continue right after the id.
            // Bytes a handler leaves unread are not checked.
            OutStream OS = new OutStream(stream);
            short TypeOffset = OS.ReadShort();
            // There is no try/catch, so an exception from a reader or from the receiver's callback
            // propagates to Parse's caller.
            switch (TypeOffset)
            {
            // Cases are sorted by id, not grouped by flow, so the parts of one sequence are
            // scattered. A new reply needs a case here that calls its parse method and returns
            // true.
            case 1047:
               __parse_LS2C_UserEnterGameOK_Send3( receiver,OS, sessionID );
               return true;
            case 1048:
               __parse_LS2C_UserEnterGameOK_Send4( receiver,OS, sessionID );
               return true;
            case 1049:
               __parse_LS2C_UserEnterGameOK_Send7( receiver,OS, sessionID );
               return true;
            case 1055:
               __parse_LS2C_UserCreateRoleOK_Send3( receiver,OS, sessionID );
               return true;
            case 1056:
               __parse_LS2C_Reload4ReconnUseXcodeOK_Send3( receiver,OS, sessionID );
               return true;
            case 1057:
               __parse_LS2C_Reload4ReconnUseXcodeOK_Send4( receiver,OS, sessionID );
               return true;
            case 1058:
               __parse_LS2C_Reload4ReconnUseXcodeOK_Send7( receiver,OS, sessionID );
               return true;
            // For example, a stream that starts with the short 1108 lands here.
            // __parse_AS2C_UserLoginFail reads the error record, four strings and two bytes and
            // calls On_AS2C_UserLoginFail, and then true is returned.
            case 1108:
               __parse_AS2C_UserLoginFail( receiver,OS, sessionID );
               return true;
            case 1112:
               __parse_AS2C_UserLoginOK( receiver,OS, sessionID );
               return true;
            case 1115:
               __parse_LS2C_UserEnterGameFail( receiver,OS, sessionID );
               return true;
            case 1133:
               __parse_AS2C_UserLoginWithMacCodeFail( receiver,OS, sessionID );
               return true;
            case 1137:
               __parse_AS2C_UserLoginWithMacCodeOK( receiver,OS, sessionID );
               return true;
            case 1145:
               __parse_AS2C_UserNeedCreateRole( receiver,OS, sessionID );
               return true;
            case 1151:
               __parse_LS2C_UserEnterGameOK_Send1( receiver,OS, sessionID );
               return true;
            case 1152:
               __parse_LS2C_UserEnterGameOK_Send2( receiver,OS, sessionID );
               return true;
            case 1155:
               __parse_LS2C_UserEnterGameOK_SendOver( receiver,OS, sessionID );
               return true;
            case 1157:
               __parse_LS2C_UserCreateRoleFail( receiver,OS, sessionID );
               return true;
            case 1168:
               __parse_LS2C_UserCreateRoleOK_Send1( receiver,OS, sessionID );
               return true;
            case 1169:
               __parse_LS2C_UserCreateRoleOK_Send2( receiver,OS, sessionID );
               return true;
            case 1171:
               __parse_LS2C_UserCreateRoleOK_SendOver( receiver,OS, sessionID );
               return true;
            case 1173:
               __parse_AS2C_UserRegAccountFail( receiver,OS, sessionID );
               return true;
            case 1177:
               __parse_AS2C_UserRegAccountOK( receiver,OS, sessionID );
               return true;
            case 1217:
               __parse_AS2C_AllowUserEnterGame( receiver,OS, sessionID );
               return true;
            case 1296:
               __parse_LS2C_UserHasExpiredGoods( receiver,OS, sessionID );
               return true;
            case 1297:
               __parse_LS2C_UserGoodsExpired( receiver,OS, sessionID );
               return true;
            case 1316:
               __parse_LS2C_UserRoleLevelUp( receiver,OS, sessionID );
               return true;
            case 1332:
               __parse_LS2C_UserEnterGameOK_Send5( receiver,OS, sessionID );
               return true;
            case 1336:
               __parse_LS2C_UserCreateRoleOK_Send5( receiver,OS, sessionID );
               return true;
            case 1337:
               __parse_LS2C_Reload4ReconnUseXcodeOK_Send5( receiver,OS, sessionID );
               return true;
            case 1418:
               __parse_LS2C_UserEnterGameOK_Send6( receiver,OS, sessionID );
               return true;
            case 1420:
               __parse_LS2C_Reload4ReconnUseXcodeOK_Send6( receiver,OS, sessionID );
               return true;
            case 1790:
               __parse_S2C_WillDisconnect( receiver,OS, sessionID );
               return true;
            case 1807:
               __parse_LS2C_UserEnterGameOK_Send10( receiver,OS, sessionID );
               return true;
            case 1815:
               __parse_LS2C_Reload4ReconnUseXcodeOK_Send10( receiver,OS, sessionID );
               return true;
            case 1842:
               __parse_LS2C_HasContinousLoginAward( receiver,OS, sessionID );
               return true;
            case 2094:
               __parse_LS2C_Reload4ReconnUseXcodeOK_Send1( receiver,OS, sessionID );
               return true;
            case 2095:
               __parse_LS2C_Reload4ReconnUseXcodeOK_Send2( receiver,OS, sessionID );
               return true;
            case 2098:
               __parse_LS2C_Reload4ReconnUseXcodeOK_SendOver( receiver,OS, sessionID );
               return true;
            case 2099:
               __parse_LS2C_Reload4ReconnUseXcodeFail( receiver,OS, sessionID );
               return true;
            case 2502:
               __parse_LS2C_VipChanged( receiver,OS, sessionID );
               return true;
            case 2584:
               __parse_AS2C_UserChangePassFail( receiver,OS, sessionID );
               return true;
            case 2588:
               __parse_AS2C_UserChangePassOK( receiver,OS, sessionID );
               return true;
            // An unknown id consumes only the id short and calls no receiver method.
            default: return false;
            }
        }
    }
}
