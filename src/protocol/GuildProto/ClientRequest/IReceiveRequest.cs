using System;
using protocol;
using protocol.TypeDefine;
using protocol.Commons;

namespace protocol
{
    namespace GuildProto
    {
        using DataSet = System.Collections.Generic.Dictionary<string, object>;
        using qFloat = System.Double;
        using qByte = System.Byte;
        using qWord = System.Int16;
        using qDWord = System.Int32;
        using qQWord = System.Int64;
        namespace ClientRequest
        {
          /// <summary>
          /// 接收服务端请求方法委托
          /// </summary>
          public interface IReceiveRequest
          {
            //********** 创建公会失败 *******/
            void On_RS2C_CreateGuildFail(PtKeyValueInfo errinfo, string guildName, int sessionID);
            //********** 创建公会成功 *******/
            void On_RS2C_CreateGuildOK(PtGuildInfo guild, int consumedGold, int sessionID);
            //********** 修改公会信息失败 *******/
            void On_RS2C_ModifyGuildInfoFail(PtKeyValueInfo errinfo, int guildID, int sessionID);
            //********** 修改公会信息成功 *******/
            void On_RS2C_ModifyGuildInfoOK(PtGuildInfo guild, int consumedCash, int sessionID);
            //********** 获取公会列表成功 *******/
            void On_RS2C_GetGuildListResult(int pageno, int numperpage, int pagetotal, PtGuildList guildlist, int sessionID);
            //********** 查看公会信息失败 *******/
            void On_RS2C_ViewGuildFail(PtKeyValueInfo errinfo, int guildID, int sessionID);
            //********** 查看公会信息成功 *******/
            void On_RS2C_ViewGuildOK(PtGuildInfo guild, int sessionID);
            //********** 按关键字模糊搜索公会失败 *******/
            void On_RS2C_SearchGuildFail(PtKeyValueInfo errinfo, string guildName, int sessionID);
            //********** 按关键字模糊搜索公会成功 *******/
            void On_RS2C_SearchGuildOK(string guildName, PtGuildList guildlist, int sessionID);
            //********** 申请加入公会失败 *******/
            void On_LS2C_ApplyJoinGuildFail(PtKeyValueInfo errinfo, int guildID, int sessionID);
            //********** 申请加入公会成功 *******/
            void On_LS2C_ApplyJoinGuildOK(int guildID, byte joined, int sessionID);
            //********** 有公会收到一条加入申请请求 *******/
            void On_RS2C_NotifyHasOneApplyJoinGuild(PtGuildJoinApplyInfo joinapply, int sessionID);
            //********** 某人加入工会的通知 *******/
            void On_RS2C_NotifyHasOneJoinGuild(PtGuildMemberInfo guildmember, string guildName, int guildFlag, int sessionID);
            //********** 获取公会加入申请列表成功 *******/
            void On_RS2C_GetGuildJoinApplyListResult(int guildID, int pageno, int numperpage, int pagetotal, PtGuildJoinApplyList joinapplylist, int sessionID);
            //********** 审批公会加入申请失败 *******/
            void On_RS2C_AuditGuildJoinApplyFail(PtKeyValueInfo errinfo, int guildID, int applyUserID, byte auditResult, int sessionID);
            //********** 审批公会加入申请成功 *******/
            void On_RS2C_AuditGuildJoinApplyOK(int guildID, int applyUserID, byte auditResult, int sessionID);
            //********** 通知用户的公会加入申请通过了 *******/
            void On_RS2C_NotifyGuildJoinApplyPassed(PtGuildMemberInfo guildmember, string guildName, int guildFlag, int sessionID);
            //********** 通知用户的公会加入申请被拒绝了 *******/
            void On_RS2C_NotifyGuildJoinApplyRejected(int guildID, int sessionID);
            //********** 获取公会成员列表成功 *******/
            void On_RS2C_GetGuildMemberListResult(int guildID, int pageno, int numperpage, int pagetotal, PtGuildMemberList memberlist, int sessionID);
            // 发送公会信件失败
            void On_RS2C_GuildBroadMailFail(PtKeyValueInfo errinfo, int guildid, string title, int sessionID);
            // 发送公会信件OK
            void On_RS2C_GuildBroadMailOK(int guildid, string title, int recvNum, int sessionID);
            //********** 退出公会失败 *******/
            void On_RS2C_QuitGuildFail(PtKeyValueInfo errinfo, int guildID, int sessionID);
            //********** 退出公会成功 *******/
            void On_RS2C_QuitGuildOK(int guildID, int sessionID);
            //********** 有成员退出公会 *******/
            void On_RS2C_NotifyHasOneQuitGuild(int guildID, int userID, string roleName, int sessionID);
            //********** 将成员踢出公会请求失败 *******/
            void On_RS2C_KickOffGuildFail(PtKeyValueInfo errinfo, int guildID, int kickedUserID, int sessionID);
            //********** 将成员踢出公会请求成功 *******/
            void On_RS2C_KickOffGuildOK(int guildID, int kickedUserID, int sessionID);
            //********** 有成员被踢出公会 *******/
            void On_RS2C_NotifyHasOneKickedOffGuild(int guildID, int kickedUserID, string roleName, int sessionID);
            //********** 更换公会会长请求失败 *******/
            void On_RS2C_ChangeGuildChairmanFail(PtKeyValueInfo errinfo, int guildID, int newChairmanUserID, int sessionID);
            //********** 更换公会会长请求成功 *******/
            void On_RS2C_ChangeGuildChairmanOK(int guildID, PtGuildMemberInfo newChairman, int sessionID);
            //********** 公会会长已更换 *******/
            void On_RS2C_NotifyGuildChairmanChanged(int oldChairmanUserID, PtGuildMemberInfo newChairman, int sessionID);
            //********** 解散公会请求失败 *******/
            void On_RS2C_DisbandGuildFail(PtKeyValueInfo errinfo, int guildID, int sessionID);
            //********** 解散公会请求成功 *******/
            void On_RS2C_DisbandGuildOK(int guildID, int sessionID);
            //********** 公会被解散了 *******/
            void On_RS2C_NotifyGuildDisbanded(int guildID, string guildName, int userid, string roleName, int sessionID);
            //********** 查询捐献公会资财失败 *******/
            void On_LS2C_QuyContributeGuildRescFail(PtKeyValueInfo errinfo, int guildID, int sessionID);
            //********** 查询捐献公会资财成功 *******/
            void On_LS2C_QuyContributeGuildRescOK(int guildID,byte todayContributeGoldTimes,string lastContributeGoldTime,
                int nextContributeGoldNeedRescNum,int nextContributeGoldAwardMarrow,int nextContributeGoldAwardGuildExp,int nextContributeGoldAwardGuildScore,
                byte todayContributeCrystalTimes,string lastContributeCrystalTime,
                int nextContributeCrystalNeedRescNum,int nextContributeCrystalAwardMarrow,int nextContributeCrystalAwardGuildExp,int nextContributeCrystalAwardGuildScore, int sessionID);
            //********** 捐献公会资财失败 *******/
            void On_RS2C_ContributeGuildRescFail(PtKeyValueInfo errinfo, int guildID,byte rescType,int rescNum, int sessionID);
            //********** 捐献公会资财成功 *******/
            void On_RS2C_ContributeGuildRescOK(int guildID,byte rescType,int rescNum,
                byte todayContributeTimes, string lastContributeTime, 
                int awardMarrow, int awardGuildExp, int awardGuildScore,
                int nextContributeNeedRescNum, int nextContributeAwardMarrow, int nextContributeAwardGuildExp, int nextContributeAwardGuildScore, 
                PtGuildInfo guild, int sessionID);
            //********** 通知工会升级了 *******/
            void On_RS2C_NotifyGuildLevelUp(int guildID,byte level,int exp,
                int c_UpdNeedExp,int c_MaxMemberLimit, int sessionID);
            //********** 取公会占领据点列表成功 *******/
            void On_RS2C_GetSpointOccupyListResult(PtSpointOccupyList spointOccupyList, int sessionID);
            //********** 取公会据点占领情况失败 *******/
            void On_RS2C_GetGuildSpointOccupyFail(PtKeyValueInfo errinfo, int guildID, int sessionID);
            //********** 取公会据点占领情况成功 *******/
            void On_RS2C_GetGuildSpointOccupyOK(PtSpointOccupyInfo spointOccupy, int sessionID);
            //********** 取据点驻扎列表成功 *******/
            void On_RS2C_GetSpointVieListResult(int spointID, int guildID,
                PtSpointVieList spointVieList, PtSpointVieInfo mySpointVie, int sessionID);
            //********** 取公会据点驻扎情况失败 *******/
            void On_RS2C_GetGuildSpointVieFail(PtKeyValueInfo errinfo, int guildID, int sessionID);
            //********** 取公会据点驻扎情况成功 *******/
            void On_RS2C_GetGuildSpointVieOK(int guildID, PtSpointVieInfo spointVie, int sessionID);
            //********** 取据点贡献情况列表成功 *******/
            void On_RS2C_GetSpointContributeListResult(int spointID,int guildID,
                PtSpointContributeList spointContributeList, PtSpointContributeInfo mySpointContribute, int sessionID);
            //********** 取我的据点贡献失败 *******/
            void On_RS2C_GetMySpointContributeFail(PtKeyValueInfo errinfo, int spointID, int guildID, int sessionID);
            //********** 取我的据点贡献成功 *******/
            void On_RS2C_GetMySpointContributeOK(int spointID, int guildID, PtSpointContributeInfo spointContribute, int sessionID);
            //********** 公会加入，或协议战斗失败 *******/
            void On_RS2C_GuildJoinSpointVieFail(PtKeyValueInfo errinfo, int guildID,int spointID, byte confirmOver, int sessionID);
            //********** 公会加入，或协议战斗成功 *******/
            void On_RS2C_GuildJoinSpointVieOK(PtSpointVieInfo spointVie,int lastJoinSpointID,  int sessionID);            
            //********** 有公会成员占领了据点 *******/
            void On_RS2C_NotifyGuildJoinSpointVie(PtSpointVieInfo spointVie, int lastJoinSpointID, int sessionID);
            //********** 取会员自已的公会攻占战贡献情况列表-退出/取消资源占领时调用，自动将奖励发放到个人帐户 *******/
            void On_LS2C_QuyGuildSpointContributeResult(int numlimit,
                PtIntKeyValueList resultlist, string queryTime, int sessionID);
            //********** 公会攻占战贡献失败 *******/
            void On_RS2C_GuildSpointContributeFail(PtKeyValueInfo errinfo, int guildID,int spointID, int troopItemID, int num, int sessionID);
            //********** 公会攻占战贡献成功 *******/
            void On_RS2C_GuildSpointContributeOK(int guildID, int spointID, int troopItemID, int num,
                int todayContributeNum, string lastContributeTime, int contributeTroops, int awardContribution, int awardGuildScore,
                PtSpointContributeInfo spointContribute, PtSpointVieInfo spointVie, int sessionID);
            //********** 我的公会攻占战回报查询失败 *******/
            void On_RS2C_QuyTakeSpointAwardFail(PtKeyValueInfo errinfo, int guildID, int sessionID);
            //********** 我的公会攻占战回报查询成功 *******/
            void On_RS2C_QuyTakeSpointAwardOK(int guildID, int spointID, int awardResc, int awardCash, string lastTakeTime, int sessionID);
            //********** 我的公会攻占战回报领取失败 *******/
            void On_RS2C_TakeSpointAwardFail(PtKeyValueInfo errinfo, int guildID, int sessionID);
            //********** 我的公会攻占战回报领取成功 *******/
            void On_RS2C_TakeSpointAwardOK(int guildID, int spointID, int awardResc, int awardCash, int sessionID);
          }
        }
    }
    
}
