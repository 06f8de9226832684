/*
 * Decodes guild-related server messages from a byte array. Parse reads a leading short type id and
 * picks the matching __parse_ method. That method reads the message's fields from the shared
 * OutStream in a fixed order, then hands them all, plus the session id, to the matching On_
 * callback of the IReceiveRequest. The stream's read position is the only state these methods
 * share, and every read advances it, so the field order here must match the order the sender wrote
 * them. Parse returns false for an id it does not know and then calls no callback.
 */
using VirtualWorld;

namespace protocol.GuildProto.ClientRequest
{
    /// <summary>
    /// Reads each reply (id short, then its fields in order) and passes it to the receiver.
    /// </summary>
    public sealed class ReceiveRequest
    {
        /// <summary>
        /// Reads errinfo first and then the guild name. The callback runs only after both reads, so
        /// a handler never sees half a message.
        /// </summary>
        public static void __parse_RS2C_CreateGuildFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            // METHODS.PtKeyValueInfo_Read advances os past errinfo, so the string read next starts
            // right where it ends; swapping these two reads would misread both values.
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            string guildName= os.ReadString();
            // The sessionID given to Parse is passed through unchanged as the last argument, the
            // same as in every handler in this class.
            receiver.On_RS2C_CreateGuildFail(errinfo,guildName, sessionID);
        }

        /// <summary>
        /// There is no errinfo on the success path; the type id that Parse matched is the only
        /// thing that tells success from failure.
        /// </summary>
        public static void __parse_RS2C_CreateGuildOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtGuildInfo guild;
            METHODS.PtGuildInfo_Read(os, out guild);
            // consumedGold is read after the whole PtGuildInfo, so it is correct only if
            // PtGuildInfo_Read consumed exactly that value's bytes.
            int consumedGold= os.ReadInt();
            receiver.On_RS2C_CreateGuildOK(guild,consumedGold, sessionID);
        }

        /// <summary>
        /// Uses the same errinfo-first pattern as CreateGuildFail, but the second field is an int
        /// guildID rather than a string, so the two readers cannot be swapped.
        /// </summary>
        public static void __parse_RS2C_ModifyGuildInfoFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int guildID= os.ReadInt();
            receiver.On_RS2C_ModifyGuildInfoFail(errinfo,guildID, sessionID);
        }

        /// <summary>
        /// Same byte shape as CreateGuildOK (a PtGuildInfo, then an int); only the case id in Parse
        /// decides whether the int reaches the receiver as consumedGold or consumedCash.
        /// </summary>
        public static void __parse_RS2C_ModifyGuildInfoOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtGuildInfo guild;
            METHODS.PtGuildInfo_Read(os, out guild);
            int consumedCash= os.ReadInt();
            receiver.On_RS2C_ModifyGuildInfoOK(guild,consumedCash, sessionID);
        }

        /// <summary>
        /// Three paging ints come before the list, and PtGuildList_Read must run last because it
        /// starts where the third int ends.
        /// </summary>
        public static void __parse_RS2C_GetGuildListResult( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            // Example: ints 2, 10, 35 followed by the list give pageno 2, numperpage 10 and
            // pagetotal 35. These values are passed on as read and are not compared with the
            // list's size.
            int pageno= os.ReadInt();
            int numperpage= os.ReadInt();
            int pagetotal= os.ReadInt();
            PtGuildList guildlist;
            METHODS.PtGuildList_Read(os, out guildlist);
            receiver.On_RS2C_GetGuildListResult(pageno,numperpage,pagetotal,guildlist, sessionID);
        }

        /// <summary>
        /// Reached from case 1574 in Parse, the id just before ViewGuildOK's 1575.
        /// </summary>
        public static void __parse_RS2C_ViewGuildFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int guildID= os.ReadInt();
            receiver.On_RS2C_ViewGuildFail(errinfo,guildID, sessionID);
        }

        /// <summary>
        /// The whole payload is one PtGuildInfo, with no field after it.
        /// </summary>
        public static void __parse_RS2C_ViewGuildOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtGuildInfo guild;
            METHODS.PtGuildInfo_Read(os, out guild);
            receiver.On_RS2C_ViewGuildOK(guild, sessionID);
        }

        /// <summary>
        /// Byte layout is identical to CreateGuildFail (errinfo, then a string); only the id in
        /// Parse decides which callback fires.
        /// </summary>
        public static void __parse_RS2C_SearchGuildFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            string guildName= os.ReadString();
            receiver.On_RS2C_SearchGuildFail(errinfo,guildName, sessionID);
        }

        /// <summary>
        /// The string comes before the list here, the reverse of the errinfo-first order in the
        /// Fail reply, so guildName must be read first.
        /// </summary>
        public static void __parse_RS2C_SearchGuildOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            string guildName= os.ReadString();
            PtGuildList guildlist;
            METHODS.PtGuildList_Read(os, out guildlist);
            receiver.On_RS2C_SearchGuildOK(guildName,guildlist, sessionID);
        }

        /// <summary>
        /// Carries an LS2C prefix, unlike most of its neighbours, but is read the same way:
        /// errinfo, then an int guildID. It is dispatched from case 1560.
        /// </summary>
        public static void __parse_LS2C_ApplyJoinGuildFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int guildID= os.ReadInt();
            receiver.On_LS2C_ApplyJoinGuildFail(errinfo,guildID, sessionID);
        }

        /// <summary>
        /// The callback gets guildID followed by the single byte joined.
        /// </summary>
        public static void __parse_LS2C_ApplyJoinGuildOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int guildID= os.ReadInt();
            byte joined= os.ReadByte();
            // joined is handed on as a raw byte. It is not turned into a bool here, so any value,
            // including values other than 0 and 1, reaches the receiver as read.
            receiver.On_LS2C_ApplyJoinGuildOK(guildID,joined, sessionID);
        }

        /// <summary>
        /// The whole payload is one PtGuildJoinApplyInfo.
        /// </summary>
        public static void __parse_RS2C_NotifyHasOneApplyJoinGuild( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtGuildJoinApplyInfo joinapply;
            METHODS.PtGuildJoinApplyInfo_Read(os, out joinapply);
            receiver.On_RS2C_NotifyHasOneApplyJoinGuild(joinapply, sessionID);
        }

        /// <summary>
        /// Same layout as NotifyGuildJoinApplyPassed (member info, name string, int flag); only
        /// case ids 1494 and 1495 separate them, so a field change to one should be checked against
        /// the other.
        /// </summary>
        public static void __parse_RS2C_NotifyHasOneJoinGuild( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtGuildMemberInfo guildmember;
            METHODS.PtGuildMemberInfo_Read(os, out guildmember);
            string guildName= os.ReadString();
            int guildFlag= os.ReadInt();
            receiver.On_RS2C_NotifyHasOneJoinGuild(guildmember,guildName,guildFlag, sessionID);
        }

        /// <summary>
        /// Uses the same paging trio as GetGuildListResult, but guildID is read ahead of it, so
        /// four ints precede the list.
        /// </summary>
        public static void __parse_RS2C_GetGuildJoinApplyListResult( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int guildID= os.ReadInt();
            int pageno= os.ReadInt();
            int numperpage= os.ReadInt();
            int pagetotal= os.ReadInt();
            PtGuildJoinApplyList joinapplylist;
            METHODS.PtGuildJoinApplyList_Read(os, out joinapplylist);
            receiver.On_RS2C_GetGuildJoinApplyListResult(guildID,pageno,numperpage,pagetotal,joinapplylist, sessionID);
        }

        /// <summary>
        /// Reads errinfo, then two ints and a byte.
        /// </summary>
        public static void __parse_RS2C_AuditGuildJoinApplyFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int guildID= os.ReadInt();
            int applyUserID= os.ReadInt();
            // auditResult is one byte, passed on unchanged; its values are not checked here.
            byte auditResult= os.ReadByte();
            receiver.On_RS2C_AuditGuildJoinApplyFail(errinfo,guildID,applyUserID,auditResult, sessionID);
        }

        /// <summary>
        /// Reads the same three fields as the Fail reply, minus errinfo, in the same order:
        /// guildID, applyUserID, auditResult.
        /// </summary>
        public static void __parse_RS2C_AuditGuildJoinApplyOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int guildID= os.ReadInt();
            int applyUserID= os.ReadInt();
            byte auditResult= os.ReadByte();
            receiver.On_RS2C_AuditGuildJoinApplyOK(guildID,applyUserID,auditResult, sessionID);
        }

        /// <summary>
        /// Reached from case 1495. Its read sequence is the same as NotifyHasOneJoinGuild's, which
        /// is reached from 1494.
        /// </summary>
        public static void __parse_RS2C_NotifyGuildJoinApplyPassed( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtGuildMemberInfo guildmember;
            METHODS.PtGuildMemberInfo_Read(os, out guildmember);
            string guildName= os.ReadString();
            int guildFlag= os.ReadInt();
            receiver.On_RS2C_NotifyGuildJoinApplyPassed(guildmember,guildName,guildFlag, sessionID);
        }

        /// <summary>
        /// The payload is a single int guildID, the same shape as QuitGuildOK and DisbandGuildOK.
        /// </summary>
        public static void __parse_RS2C_NotifyGuildJoinApplyRejected( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int guildID= os.ReadInt();
            receiver.On_RS2C_NotifyGuildJoinApplyRejected(guildID, sessionID);
        }

        /// <summary>
        /// Four ints (guildID plus the paging trio) precede PtGuildMemberList, matching the header
        /// of GetGuildJoinApplyListResult.
        /// </summary>
        public static void __parse_RS2C_GetGuildMemberListResult( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int guildID= os.ReadInt();
            int pageno= os.ReadInt();
            int numperpage= os.ReadInt();
            int pagetotal= os.ReadInt();
            PtGuildMemberList memberlist;
            METHODS.PtGuildMemberList_Read(os, out memberlist);
            receiver.On_RS2C_GetGuildMemberListResult(guildID,pageno,numperpage,pagetotal,memberlist, sessionID);
        }

        /// <summary>
        /// Reads errinfo, the int guildid, then the title string.
        /// </summary>
        public static void __parse_RS2C_GuildBroadMailFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int guildid= os.ReadInt();
            string title= os.ReadString();
            receiver.On_RS2C_GuildBroadMailFail(errinfo,guildid,title, sessionID);
        }

        /// <summary>
        /// recvNum is read after the title string, so its value depends on ReadString having
        /// consumed exactly the string's bytes.
        /// </summary>
        public static void __parse_RS2C_GuildBroadMailOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int guildid= os.ReadInt();
            string title= os.ReadString();
            // recvNum is the last field of this message and is passed on as read.
            int recvNum= os.ReadInt();
            receiver.On_RS2C_GuildBroadMailOK(guildid,title,recvNum, sessionID);
        }

        /// <summary>
        /// Follows the common failure shape: errinfo, then the guildID the reply concerns.
        /// </summary>
        public static void __parse_RS2C_QuitGuildFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int guildID= os.ReadInt();
            receiver.On_RS2C_QuitGuildFail(errinfo,guildID, sessionID);
        }

        /// <summary>
        /// The payload is the single int guildID.
        /// </summary>
        public static void __parse_RS2C_QuitGuildOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int guildID= os.ReadInt();
            receiver.On_RS2C_QuitGuildOK(guildID, sessionID);
        }

        /// <summary>
        /// Two ints and then a string, the same shape as NotifyHasOneKickedOffGuild, though that
        /// message names its second int kickedUserID.
        /// </summary>
        public static void __parse_RS2C_NotifyHasOneQuitGuild( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int guildID= os.ReadInt();
            int userID= os.ReadInt();
            string roleName= os.ReadString();
            receiver.On_RS2C_NotifyHasOneQuitGuild(guildID,userID,roleName, sessionID);
        }

        /// <summary>
        /// Reads errinfo, then guildID and kickedUserID as two ints in that order.
        /// </summary>
        public static void __parse_RS2C_KickOffGuildFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int guildID= os.ReadInt();
            int kickedUserID= os.ReadInt();
            receiver.On_RS2C_KickOffGuildFail(errinfo,guildID,kickedUserID, sessionID);
        }

        /// <summary>
        /// Reads the same two ints as the Fail reply, without errinfo.
        /// </summary>
        public static void __parse_RS2C_KickOffGuildOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int guildID= os.ReadInt();
            int kickedUserID= os.ReadInt();
            receiver.On_RS2C_KickOffGuildOK(guildID,kickedUserID, sessionID);
        }

        /// <summary>
        /// Two ints and a roleName string; dispatched from case 1506, right after KickOffGuildOK's
        /// 1505.
        /// </summary>
        public static void __parse_RS2C_NotifyHasOneKickedOffGuild( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int guildID= os.ReadInt();
            int kickedUserID= os.ReadInt();
            string roleName= os.ReadString();
            receiver.On_RS2C_NotifyHasOneKickedOffGuild(guildID,kickedUserID,roleName, sessionID);
        }

        /// <summary>
        /// Reads errinfo, then guildID and newChairmanUserID.
        /// </summary>
        public static void __parse_RS2C_ChangeGuildChairmanFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int guildID= os.ReadInt();
            int newChairmanUserID= os.ReadInt();
            receiver.On_RS2C_ChangeGuildChairmanFail(errinfo,guildID,newChairmanUserID, sessionID);
        }

        /// <summary>
        /// guildID is read before the PtGuildMemberInfo. NotifyGuildChairmanChanged also puts an
        /// int ahead of the member info, but that int is oldChairmanUserID.
        /// </summary>
        public static void __parse_RS2C_ChangeGuildChairmanOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int guildID= os.ReadInt();
            PtGuildMemberInfo newChairman;
            METHODS.PtGuildMemberInfo_Read(os, out newChairman);
            receiver.On_RS2C_ChangeGuildChairmanOK(guildID,newChairman, sessionID);
        }

        /// <summary>
        /// The first int is handed on as oldChairmanUserID; the PtGuildMemberInfo that follows is
        /// handed on as newChairman.
        /// </summary>
        public static void __parse_RS2C_NotifyGuildChairmanChanged( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int oldChairmanUserID= os.ReadInt();
            PtGuildMemberInfo newChairman;
            METHODS.PtGuildMemberInfo_Read(os, out newChairman);
            receiver.On_RS2C_NotifyGuildChairmanChanged(oldChairmanUserID,newChairman, sessionID);
        }

        /// <summary>
        /// Reads errinfo, then guildID; dispatched from case 1535.
        /// </summary>
        public static void __parse_RS2C_DisbandGuildFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int guildID= os.ReadInt();
            receiver.On_RS2C_DisbandGuildFail(errinfo,guildID, sessionID);
        }

        /// <summary>
        /// The payload is the single int guildID; dispatched from case 1536.
        /// </summary>
        public static void __parse_RS2C_DisbandGuildOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int guildID= os.ReadInt();
            receiver.On_RS2C_DisbandGuildOK(guildID, sessionID);
        }

        /// <summary>
        /// Reads ints and strings in alternation (guildID, guildName, userid, roleName), so each
        /// read depends on the previous string's length having been consumed correctly.
        /// </summary>
        public static void __parse_RS2C_NotifyGuildDisbanded( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int guildID= os.ReadInt();
            string guildName= os.ReadString();
            int userid= os.ReadInt();
            string roleName= os.ReadString();
            receiver.On_RS2C_NotifyGuildDisbanded(guildID,guildName,userid,roleName, sessionID);
        }

        /// <summary>
        /// Reads errinfo, then guildID; dispatched from case 1675.
        /// </summary>
        public static void __parse_LS2C_QuyContributeGuildRescFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int guildID= os.ReadInt();
            receiver.On_LS2C_QuyContributeGuildRescFail(errinfo,guildID, sessionID);
        }

        /// <summary>
        /// After guildID come two parallel blocks, one for gold and one for crystal. Each block
        /// holds a times byte, a last-time string, then four ints. Missing or adding one field
        /// would shift every later value, including the whole crystal block.
        /// </summary>
        public static void __parse_LS2C_QuyContributeGuildRescOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int guildID= os.ReadInt();
            // The day's contribution count is one byte, while the need and award values that
            // follow are ints.
            byte todayContributeGoldTimes= os.ReadByte();
            // The last-time value is kept as the raw string from the stream; no date parsing
            // happens here.
            string lastContributeGoldTime= os.ReadString();
            int nextContributeGoldNeedRescNum= os.ReadInt();
            int nextContributeGoldAwardMarrow= os.ReadInt();
            int nextContributeGoldAwardGuildExp= os.ReadInt();
            int nextContributeGoldAwardGuildScore= os.ReadInt();
            // The crystal block starts here and repeats the gold block's byte, string, int, int,
            // int, int shape.
            byte todayContributeCrystalTimes= os.ReadByte();
            string lastContributeCrystalTime= os.ReadString();
            int nextContributeCrystalNeedRescNum= os.ReadInt();
            int nextContributeCrystalAwardMarrow= os.ReadInt();
            int nextContributeCrystalAwardGuildExp= os.ReadInt();
            int nextContributeCrystalAwardGuildScore= os.ReadInt();
            receiver.On_LS2C_QuyContributeGuildRescOK(guildID,todayContributeGoldTimes,lastContributeGoldTime,nextContributeGoldNeedRescNum,nextContributeGoldAwardMarrow,nextContributeGoldAwardGuildExp,nextContributeGoldAwardGuildScore,todayContributeCrystalTimes,lastContributeCrystalTime,nextContributeCrystalNeedRescNum,nextContributeCrystalAwardMarrow,nextContributeCrystalAwardGuildExp,nextContributeCrystalAwardGuildScore, sessionID);
        }

        /// <summary>
        /// Reads errinfo, guildID, a byte rescType, then an int rescNum.
        /// </summary>
        public static void __parse_RS2C_ContributeGuildRescFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int guildID= os.ReadInt();
            byte rescType= os.ReadByte();
            int rescNum= os.ReadInt();
            receiver.On_RS2C_ContributeGuildRescFail(errinfo,guildID,rescType,rescNum, sessionID);
        }

        /// <summary>
        /// The longest read sequence in this class: guildID, the rescType byte, rescNum, the
        /// todayContributeTimes byte, the lastContributeTime string, three award ints, four
        /// next-contribute ints, and finally a full PtGuildInfo.
        /// </summary>
        public static void __parse_RS2C_ContributeGuildRescOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int guildID= os.ReadInt();
            byte rescType= os.ReadByte();
            int rescNum= os.ReadInt();
            byte todayContributeTimes= os.ReadByte();
            string lastContributeTime= os.ReadString();
            int awardMarrow= os.ReadInt();
            int awardGuildExp= os.ReadInt();
            int awardGuildScore= os.ReadInt();
            // The next-contribute group leads with the needed amount; the remaining ints follow
            // the award group's order of Marrow, GuildExp, GuildScore.
            int nextContributeNeedRescNum= os.ReadInt();
            int nextContributeAwardMarrow= os.ReadInt();
            int nextContributeAwardGuildExp= os.ReadInt();
            int nextContributeAwardGuildScore= os.ReadInt();
            // PtGuildInfo is read last, so its reader relies on all twelve earlier fields having
            // been consumed correctly.
            PtGuildInfo guild;
            METHODS.PtGuildInfo_Read(os, out guild);
            receiver.On_RS2C_ContributeGuildRescOK(guildID,rescType,rescNum,todayContributeTimes,lastContributeTime,awardMarrow,awardGuildExp,awardGuildScore,nextContributeNeedRescNum,nextContributeAwardMarrow,nextContributeAwardGuildExp,nextContributeAwardGuildScore,guild, sessionID);
        }

        /// <summary>
        /// level is one byte, while exp and the two c_ values are ints; all are given to the
        /// receiver unchanged.
        /// </summary>
        public static void __parse_RS2C_NotifyGuildLevelUp( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int guildID= os.ReadInt();
            byte level= os.ReadByte();
            int exp= os.ReadInt();
            int c_UpdNeedExp= os.ReadInt();
            int c_MaxMemberLimit= os.ReadInt();
            receiver.On_RS2C_NotifyGuildLevelUp(guildID,level,exp,c_UpdNeedExp,c_MaxMemberLimit, sessionID);
        }

        /// <summary>
        /// The whole payload is one PtSpointOccupyList.
        /// </summary>
        public static void __parse_RS2C_GetSpointOccupyListResult( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtSpointOccupyList spointOccupyList;
            METHODS.PtSpointOccupyList_Read(os, out spointOccupyList);
            receiver.On_RS2C_GetSpointOccupyListResult(spointOccupyList, sessionID);
        }

        /// <summary>
        /// Reads errinfo, then guildID; dispatched from case 1714.
        /// </summary>
        public static void __parse_RS2C_GetGuildSpointOccupyFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int guildID= os.ReadInt();
            receiver.On_RS2C_GetGuildSpointOccupyFail(errinfo,guildID, sessionID);
        }

        /// <summary>
        /// The whole payload is one PtSpointOccupyInfo.
        /// </summary>
        public static void __parse_RS2C_GetGuildSpointOccupyOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtSpointOccupyInfo spointOccupy;
            METHODS.PtSpointOccupyInfo_Read(os, out spointOccupy);
            receiver.On_RS2C_GetGuildSpointOccupyOK(spointOccupy, sessionID);
        }

        /// <summary>
        /// Reads two ints, then a list, then one more PtSpointVieInfo for mySpointVie; the two
        /// structured reads must stay in this order.
        /// </summary>
        public static void __parse_RS2C_GetSpointVieListResult( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int spointID= os.ReadInt();
            int guildID= os.ReadInt();
            PtSpointVieList spointVieList;
            METHODS.PtSpointVieList_Read(os, out spointVieList);
            PtSpointVieInfo mySpointVie;
            // mySpointVie is read after the whole list, so its bytes start where
            // PtSpointVieList_Read leaves off.
            METHODS.PtSpointVieInfo_Read(os, out mySpointVie);
            receiver.On_RS2C_GetSpointVieListResult(spointID,guildID,spointVieList,mySpointVie, sessionID);
        }

        /// <summary>
        /// Reads errinfo, then guildID; dispatched from case 1717.
        /// </summary>
        public static void __parse_RS2C_GetGuildSpointVieFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int guildID= os.ReadInt();
            receiver.On_RS2C_GetGuildSpointVieFail(errinfo,guildID, sessionID);
        }

        /// <summary>
        /// Reads guildID, then one PtSpointVieInfo.
        /// </summary>
        public static void __parse_RS2C_GetGuildSpointVieOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int guildID= os.ReadInt();
            PtSpointVieInfo spointVie;
            METHODS.PtSpointVieInfo_Read(os, out spointVie);
            receiver.On_RS2C_GetGuildSpointVieOK(guildID,spointVie, sessionID);
        }

        /// <summary>
        /// Same shape as GetSpointVieListResult (two ints, a list, one single value), using the
        /// contribute list and info types.
        /// </summary>
        public static void __parse_RS2C_GetSpointContributeListResult( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int spointID= os.ReadInt();
            int guildID= os.ReadInt();
            PtSpointContributeList spointContributeList;
            METHODS.PtSpointContributeList_Read(os, out spointContributeList);
            PtSpointContributeInfo mySpointContribute;
            // mySpointContribute follows the list directly, just as mySpointVie does in the vie
            // result.
            METHODS.PtSpointContributeInfo_Read(os, out mySpointContribute);
            receiver.On_RS2C_GetSpointContributeListResult(spointID,guildID,spointContributeList,mySpointContribute, sessionID);
        }

        /// <summary>
        /// After errinfo, spointID is read before guildID. GuildJoinSpointVieFail uses the opposite
        /// order, so these two readers are not interchangeable.
        /// </summary>
        public static void __parse_RS2C_GetMySpointContributeFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int spointID= os.ReadInt();
            int guildID= os.ReadInt();
            receiver.On_RS2C_GetMySpointContributeFail(errinfo,spointID,guildID, sessionID);
        }

        /// <summary>
        /// Reads spointID, guildID, then one PtSpointContributeInfo.
        /// </summary>
        public static void __parse_RS2C_GetMySpointContributeOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int spointID= os.ReadInt();
            int guildID= os.ReadInt();
            PtSpointContributeInfo spointContribute;
            METHODS.PtSpointContributeInfo_Read(os, out spointContribute);
            receiver.On_RS2C_GetMySpointContributeOK(spointID,guildID,spointContribute, sessionID);
        }

        /// <summary>
        /// Reads guildID before spointID, then a raw confirmOver byte that is passed on unchanged.
        /// </summary>
        public static void __parse_RS2C_GuildJoinSpointVieFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int guildID= os.ReadInt();
            int spointID= os.ReadInt();
            byte confirmOver= os.ReadByte();
            receiver.On_RS2C_GuildJoinSpointVieFail(errinfo,guildID,spointID,confirmOver, sessionID);
        }

        /// <summary>
        /// Identical layout to NotifyGuildJoinSpointVie (a PtSpointVieInfo, then an int); only
        /// cases 1703 and 1719 tell them apart.
        /// </summary>
        public static void __parse_RS2C_GuildJoinSpointVieOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtSpointVieInfo spointVie;
            METHODS.PtSpointVieInfo_Read(os, out spointVie);
            int lastJoinSpointID= os.ReadInt();
            receiver.On_RS2C_GuildJoinSpointVieOK(spointVie,lastJoinSpointID, sessionID);
        }

        /// <summary>
        /// Reached from case 1719; its read sequence matches GuildJoinSpointVieOK's.
        /// </summary>
        public static void __parse_RS2C_NotifyGuildJoinSpointVie( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtSpointVieInfo spointVie;
            METHODS.PtSpointVieInfo_Read(os, out spointVie);
            int lastJoinSpointID= os.ReadInt();
            receiver.On_RS2C_NotifyGuildJoinSpointVie(spointVie,lastJoinSpointID, sessionID);
        }

        /// <summary>
        /// Reads numlimit, then a PtIntKeyValueList, then queryTime.
        /// </summary>
        public static void __parse_LS2C_QuyGuildSpointContributeResult( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int numlimit= os.ReadInt();
            PtIntKeyValueList resultlist;
            METHODS.PtIntKeyValueList_Read(os, out resultlist);
            // queryTime is read after the list and kept as the raw string.
            string queryTime= os.ReadString();
            receiver.On_LS2C_QuyGuildSpointContributeResult(numlimit,resultlist,queryTime, sessionID);
        }

        /// <summary>
        /// Reads errinfo, then four ints: guildID, spointID, troopItemID, num.
        /// </summary>
        public static void __parse_RS2C_GuildSpointContributeFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int guildID= os.ReadInt();
            int spointID= os.ReadInt();
            int troopItemID= os.ReadInt();
            int num= os.ReadInt();
            receiver.On_RS2C_GuildSpointContributeFail(errinfo,guildID,spointID,troopItemID,num, sessionID);
        }

        /// <summary>
        /// The first four ints repeat the Fail reply's fields. After them come the day's total, a
        /// time string, three more ints, and two structured values read as contribute info first,
        /// then vie info.
        /// </summary>
        public static void __parse_RS2C_GuildSpointContributeOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int guildID= os.ReadInt();
            int spointID= os.ReadInt();
            int troopItemID= os.ReadInt();
            int num= os.ReadInt();
            // todayContributeNum is an int here, while the guild resource contribution messages
            // carry their day counts as single bytes.
            int todayContributeNum= os.ReadInt();
            string lastContributeTime= os.ReadString();
            int contributeTroops= os.ReadInt();
            int awardContribution= os.ReadInt();
            int awardGuildScore= os.ReadInt();
            PtSpointContributeInfo spointContribute;
            // Both structured values come after every scalar field, so an error in any earlier
            // field shifts them both.
            METHODS.PtSpointContributeInfo_Read(os, out spointContribute);
            PtSpointVieInfo spointVie;
            METHODS.PtSpointVieInfo_Read(os, out spointVie);
            receiver.On_RS2C_GuildSpointContributeOK(guildID,spointID,troopItemID,num,todayContributeNum,lastContributeTime,contributeTroops,awardContribution,awardGuildScore,spointContribute,spointVie, sessionID);
        }

        /// <summary>
        /// Reads errinfo, then guildID; dispatched from case 1737.
        /// </summary>
        public static void __parse_RS2C_QuyTakeSpointAwardFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int guildID= os.ReadInt();
            receiver.On_RS2C_QuyTakeSpointAwardFail(errinfo,guildID, sessionID);
        }

        /// <summary>
        /// Reads the same four leading ints as TakeSpointAwardOK, plus a trailing lastTakeTime
        /// string.
        /// </summary>
        public static void __parse_RS2C_QuyTakeSpointAwardOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int guildID= os.ReadInt();
            int spointID= os.ReadInt();
            int awardResc= os.ReadInt();
            int awardCash= os.ReadInt();
            // lastTakeTime is the final field and has no counterpart in the TakeSpointAwardOK
            // reply.
            string lastTakeTime= os.ReadString();
            receiver.On_RS2C_QuyTakeSpointAwardOK(guildID,spointID,awardResc,awardCash,lastTakeTime, sessionID);
        }

        /// <summary>
        /// Reads errinfo, then guildID; dispatched from case 1728.
        /// </summary>
        public static void __parse_RS2C_TakeSpointAwardFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int guildID= os.ReadInt();
            receiver.On_RS2C_TakeSpointAwardFail(errinfo,guildID, sessionID);
        }

        /// <summary>
        /// Reads four ints and no string, unlike the Quy variant.
        /// </summary>
        public static void __parse_RS2C_TakeSpointAwardOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int guildID= os.ReadInt();
            int spointID= os.ReadInt();
            int awardResc= os.ReadInt();
            int awardCash= os.ReadInt();
            receiver.On_RS2C_TakeSpointAwardOK(guildID,spointID,awardResc,awardCash, sessionID);
        }

        /// <summary>
        /// Wraps the bytes in a new OutStream, reads the short id, and dispatches. Returns true
        /// once the chosen handler returns, and false only when the id matches no case. With no
        /// try/catch here, any exception from a read or a receiver callback reaches the caller.
        /// </summary>
        public static bool Parse(IReceiveRequest receiver, byte[] stream, int sessionID)
        {
            // A new OutStream is made for each call, so no read position carries over between
            // messages.
            OutStream OS = new OutStream(stream);
            // The id must be read before any field, because every __parse_ method assumes the read
            // position sits just past it.
            short TypeOffset = OS.ReadShort();
            // Cases run in ascending id order, which differs from the order the __parse_ methods
            // are declared. Adding a message needs both a new method and a new case here.
            switch (TypeOffset)
            {
            // Example: a stream whose first short is 1457 goes to CreateGuildFail, which reads
            // errinfo and a name, calls the receiver, and then Parse returns true.
            case 1457:
               __parse_RS2C_CreateGuildFail( receiver,OS, sessionID );
               return true;
            case 1458:
               __parse_RS2C_CreateGuildOK( receiver,OS, sessionID );
               return true;
            case 1460:
               __parse_RS2C_ModifyGuildInfoFail( receiver,OS, sessionID );
               return true;
            case 1461:
               __parse_RS2C_ModifyGuildInfoOK( receiver,OS, sessionID );
               return true;
            case 1463:
               __parse_RS2C_GetGuildListResult( receiver,OS, sessionID );
               return true;
            case 1483:
               __parse_RS2C_SearchGuildFail( receiver,OS, sessionID );
               return true;
            case 1484:
               __parse_RS2C_SearchGuildOK( receiver,OS, sessionID );
               return true;
            case 1488:
               __parse_RS2C_NotifyHasOneApplyJoinGuild( receiver,OS, sessionID );
               return true;
            case 1490:
               __parse_RS2C_GetGuildJoinApplyListResult( receiver,OS, sessionID );
               return true;
            case 1492:
               __parse_RS2C_AuditGuildJoinApplyFail( receiver,OS, sessionID );
               return true;
            case 1493:
               __parse_RS2C_AuditGuildJoinApplyOK( receiver,OS, sessionID );
               return true;
            case 1494:
               __parse_RS2C_NotifyHasOneJoinGuild( receiver,OS, sessionID );
               return true;
            case 1495:
               __parse_RS2C_NotifyGuildJoinApplyPassed( receiver,OS, sessionID );
               return true;
            case 1496:
               __parse_RS2C_NotifyGuildJoinApplyRejected( receiver,OS, sessionID );
               return true;
            case 1498:
               __parse_RS2C_GetGuildMemberListResult( receiver,OS, sessionID );
               return true;
            case 1500:
               __parse_RS2C_QuitGuildFail( receiver,OS, sessionID );
               return true;
            // For id 1501 only one int follows; On_RS2C_QuitGuildOK is called with it and the
            // sessionID.
            case 1501:
               __parse_RS2C_QuitGuildOK( receiver,OS, sessionID );
               return true;
            case 1502:
               __parse_RS2C_NotifyHasOneQuitGuild( receiver,OS, sessionID );
               return true;
            case 1504:
               __parse_RS2C_KickOffGuildFail( receiver,OS, sessionID );
               return true;
            case 1505:
               __parse_RS2C_KickOffGuildOK( receiver,OS, sessionID );
               return true;
            case 1506:
               __parse_RS2C_NotifyHasOneKickedOffGuild( receiver,OS, sessionID );
               return true;
            case 1508:
               __parse_RS2C_ChangeGuildChairmanFail( receiver,OS, sessionID );
               return true;
            case 1509:
               __parse_RS2C_ChangeGuildChairmanOK( receiver,OS, sessionID );
               return true;
            case 1532:
               __parse_RS2C_NotifyGuildChairmanChanged( receiver,OS, sessionID );
               return true;
            case 1535:
               __parse_RS2C_DisbandGuildFail( receiver,OS, sessionID );
               return true;
            case 1536:
               __parse_RS2C_DisbandGuildOK( receiver,OS, sessionID );
               return true;
            case 1537:
               __parse_RS2C_NotifyGuildDisbanded( receiver,OS, sessionID );
               return true;
            case 1560:
               __parse_LS2C_ApplyJoinGuildFail( receiver,OS, sessionID );
               return true;
            case 1561:
               __parse_LS2C_ApplyJoinGuildOK( receiver,OS, sessionID );
               return true;
            case 1574:
               __parse_RS2C_ViewGuildFail( receiver,OS, sessionID );
               return true;
            case 1575:
               __parse_RS2C_ViewGuildOK( receiver,OS, sessionID );
               return true;
            case 1642:
               __parse_RS2C_GuildBroadMailFail( receiver,OS, sessionID );
               return true;
            case 1643:
               __parse_RS2C_GuildBroadMailOK( receiver,OS, sessionID );
               return true;
            case 1667:
               __parse_RS2C_NotifyGuildLevelUp( receiver,OS, sessionID );
               return true;
            case 1669:
               __parse_RS2C_ContributeGuildRescFail( receiver,OS, sessionID );
               return true;
            case 1670:
               __parse_RS2C_ContributeGuildRescOK( receiver,OS, sessionID );
               return true;
            case 1675:
               __parse_LS2C_QuyContributeGuildRescFail( receiver,OS, sessionID );
               return true;
            case 1676:
               __parse_LS2C_QuyContributeGuildRescOK( receiver,OS, sessionID );
               return true;
            case 1678:
               __parse_RS2C_GetSpointOccupyListResult( receiver,OS, sessionID );
               return true;
            case 1692:
               __parse_RS2C_GetSpointVieListResult( receiver,OS, sessionID );
               return true;
            case 1697:
               __parse_RS2C_GetSpointContributeListResult( receiver,OS, sessionID );
               return true;
            case 1699:
               __parse_RS2C_GetMySpointContributeFail( receiver,OS, sessionID );
               return true;
            case 1700:
               __parse_RS2C_GetMySpointContributeOK( receiver,OS, sessionID );
               return true;
            case 1702:
               __parse_RS2C_GuildJoinSpointVieFail( receiver,OS, sessionID );
               return true;
            case 1703:
               __parse_RS2C_GuildJoinSpointVieOK( receiver,OS, sessionID );
               return true;
            case 1711:
               __parse_RS2C_GuildSpointContributeFail( receiver,OS, sessionID );
               return true;
            case 1712:
               __parse_RS2C_GuildSpointContributeOK( receiver,OS, sessionID );
               return true;
            case 1714:
               __parse_RS2C_GetGuildSpointOccupyFail( receiver,OS, sessionID );
               return true;
            case 1715:
               __parse_RS2C_GetGuildSpointOccupyOK( receiver,OS, sessionID );
               return true;
            case 1717:
               __parse_RS2C_GetGuildSpointVieFail( receiver,OS, sessionID );
               return true;
            case 1718:
               __parse_RS2C_GetGuildSpointVieOK( receiver,OS, sessionID );
               return true;
            case 1719:
               __parse_RS2C_NotifyGuildJoinSpointVie( receiver,OS, sessionID );
               return true;
            case 1721:
               __parse_LS2C_QuyGuildSpointContributeResult( receiver,OS, sessionID );
               return true;
            case 1728:
               __parse_RS2C_TakeSpointAwardFail( receiver,OS, sessionID );
               return true;
            case 1729:
               __parse_RS2C_TakeSpointAwardOK( receiver,OS, sessionID );
               return true;
            case 1737:
               __parse_RS2C_QuyTakeSpointAwardFail( receiver,OS, sessionID );
               return true;
            // 1749 pairs with 1737 above; the Quy take-award replies are the only Fail/OK pair
            // here whose ids are not next to each other.
            case 1749:
               __parse_RS2C_QuyTakeSpointAwardOK( receiver,OS, sessionID );
               return true;
            // An unknown id returns false without reading further, and the receiver is never
            // called.
            default: return false;
            }
        }
    }
}
