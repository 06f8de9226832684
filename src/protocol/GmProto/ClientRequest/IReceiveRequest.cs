using System;
using protocol;
using protocol.TypeDefine;
using protocol.Commons;

namespace protocol
{
    namespace GmProto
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
            /************** 字符串加密成功 ***********/
            void On_GS2C_GmStrEncryptOK(string srcstr, string dststr, int sessionID);
            /************** 字符串加密失败 ***********/
            void On_GS2C_GmStrEncryptFail(PtKeyValueInfo errinfo, string srcstr, int sessionID);
            /************** 指定登录名查UserID成功 ***********/
            void On_GS2C_GmGetUseridByLoginNameOK(string loginname, int userid, int sessionID);
            /************** 指定登录名查UserID失败 ***********/
            void On_GS2C_GmGetUseridByLoginNameFail(PtKeyValueInfo errinfo, string loginname, int sessionID);
            /************** 指定角色名查UserID成功 ***********/
            void On_GS2C_GmGetUseridByRoleNameOK(string rolename, PtKeyValueList resultlist, int sessionID);
            /************** 指定角色名查UserID失败 ***********/
            void On_GS2C_GmGetUseridByRoleNameFail(PtKeyValueInfo errinfo, string rolename, int sessionID);
            /************** 查指定玩家账号信息成功 ***********/
            void On_GS2C_GmGetUserInfoOK(PtUserInfo userinfo, int sessionID);
            /************** 查指定玩家账号信息失败 ***********/
            void On_GS2C_GmGetUserInfoFail(PtKeyValueInfo errinfo, int targetuserid, int sessionID);
            /************** 查指定玩家角色信息成功 ***********/
            void On_GS2C_GmGetUserRoleInfoOK(PtGmUserRoleInfo userrole, int sessionID);
            /************** 查指定玩家角色信息失败 ***********/
            void On_GS2C_GmGetUserRoleInfoFail(PtKeyValueInfo errinfo, int targetuserid, int sessionID);
            /************** 查指定玩家角色背包道具列表成功 ***********/
            void On_GS2C_GmGetUserGoodsListOK(int targetuserid, PtGmUserGoodsList goodslist, qByte orderid, qByte transover, int sessionID);
            /************** 查指定玩家角色背包道具列表失败 ***********/
            void On_GS2C_GmGetUserGoodsListFail(PtKeyValueInfo errinfo, int targetuserid, int sessionID);
            /************** 查指定玩家角色建筑物列表成功 ***********/
            void On_GS2C_GmGetUserBuildListOK(int targetuserid, PtGmUserBuildList buildlist, qByte orderid, qByte transover, int sessionID);
            /************** 查指定玩家角色建筑物列表失败 ***********/
            void On_GS2C_GmGetUserBuildListFail(PtKeyValueInfo errinfo, int targetuserid, int sessionID);
            /************** 查指定玩家角色碎片容器列表成功 ***********/
            void On_GS2C_GmGetUserDebrisListOK(int targetuserid, PtGmUserDebrisList debrislist, qByte orderid, qByte transover, int sessionID);
            /************** 查指定玩家角色碎片容器列表失败 ***********/
            void On_GS2C_GmGetUserDebrisListFail(PtKeyValueInfo errinfo, int targetuserid, int sessionID);
            /************** 查指定玩家角色部队列表成功 ***********/
            void On_GS2C_GmGetUserTroopListOK(int targetuserid, PtGmUserTroopList trooplist, qByte orderid, qByte transover, int sessionID);
            /************** 查指定玩家角色部队列表失败 ***********/
            void On_GS2C_GmGetUserTroopListFail(PtKeyValueInfo errinfo, int targetuserid, int sessionID);
            /************** 查指定玩家角色技能列表成功 ***********/
            void On_GS2C_GmGetUserMagicListOK(int targetuserid, PtGmUserMagicList magiclist, qByte orderid, qByte transover, int sessionID);
            /************** 查指定玩家角色技能列表失败 ***********/
            void On_GS2C_GmGetUserMagicListFail(PtKeyValueInfo errinfo, int targetuserid, int sessionID);
            /************** 查指定玩家角色魔兽背囊列表成功 ***********/
            void On_GS2C_GmGetUserBeastListOK(int targetuserid, PtGmUserBeastList beastlist, qByte orderid, qByte transover, int sessionID);
            /************** 查指定玩家角色魔兽背囊列表失败 ***********/
            void On_GS2C_GmGetUserBeastListFail(PtKeyValueInfo errinfo, int targetuserid, int sessionID);
            /************** 查指定玩家角色推图列表成功 ***********/
            void On_GS2C_GmGetUserTuituListOK(int targetuserid, PtGmUserTuituList tuitulist, qByte orderid, qByte transover, int sessionID);
            /************** 查指定玩家角色推图列表失败 ***********/
            void On_GS2C_GmGetUserTuituListFail(PtKeyValueInfo errinfo, int targetuserid, int sessionID);
            /************** 查指定玩家角色节日活动状态列表成功 ***********/
            void On_GS2C_GmGetUserOperActListOK(int targetuserid, PtUserOperActList operactlist, qByte orderid, qByte transover, int sessionID);
            /************** 查指定玩家角色节日活动状态列表失败 ***********/
            void On_GS2C_GmGetUserOperActListFail(PtKeyValueInfo errinfo, int targetuserid, int sessionID);
            /************** 查指定玩家角色任务列表成功 ***********/
            void On_GS2C_GmGetUserTaskListOK(int targetuserid, PtGmUserTaskList tasklist, qByte orderid, qByte transover, int sessionID);
            /************** 查指定玩家角色任务列表失败 ***********/            
            void On_GS2C_GmGetUserTaskListFail(PtKeyValueInfo errinfo, int targetuserid, int sessionID);
            /************** 踢指定玩家下线成功 ***********/
            void On_GS2C_GmKickOffPlayerOK(int targetuserid, int sessionID);
            /************** 踢指定玩家下线失败 ***********/
            void On_GS2C_GmKickOffPlayerFail(PtKeyValueInfo errinfo, int targetuserid, int sessionID);
            /************** 清除玩家缓存成功 ***********/
            void On_GS2C_GmCleanPlayerCacheOK(int targetuserid, int sessionID);
            /************** 清除玩家缓存失败 ***********/
            void On_GS2C_GmCleanPlayerCacheFail(PtKeyValueInfo errinfo, int targetuserid, int sessionID);
            /************** 清除所有当月下线用户在数据层的缓存OK ***********/
            void On_GS2C_GmCleanAllOffCacheOK(int notifyToLsNum, int sessionID);
            /************** 清除所有当月下线用户在数据层的缓存Fail ***********/
            void On_GS2C_GmCleanAllOffCacheFail(PtKeyValueInfo errinfo, int sessionID);
            /************** 封停玩家账号成功 ***********/
            void On_GS2C_GmBlockUserOK(int targetuserid, System.Int16 blockholddays, int sessionID);
            /************** 封停玩家账号失败 ***********/
            void On_GS2C_GmBlockUserFail(PtKeyValueInfo errinfo, int targetuserid, System.Int16 blockholddays, int sessionID);
            /************** 禁止玩家说话成功 ***********/
            void On_GS2C_GmGagUserOK(int targetuserid, qByte gagholdminutes, int sessionID);
            /************** 禁止玩家说话失败 ***********/
            void On_GS2C_GmGagUserFail(PtKeyValueInfo errinfo, int targetuserid, qByte gagholdminutes, int sessionID);
            /************** 临时账号绑定帐号密码成功 ***********/
            void On_GS2C_GmBindAccountOK(int targetuserid, string account, string password, int sessionID);
            /************** 临时账号绑定帐号密码失败 ***********/
            void On_GS2C_GmBindAccountFail(PtKeyValueInfo errinfo, int targetuserid, string account, string password, int sessionID);
            /************* 增减玩家礼金成功 ***********/
            void On_GS2C_GmAddUserCashOK(int targetuserid, int cashadded, int currcash, int sessionID);
            /************* 增减玩家礼金失败 ***********/
            void On_GS2C_GmAddUserCashFail(PtKeyValueInfo errinfo, int targetuserid, int cashadded, int sessionID);
            /************* 调整玩家VIP状态成功 ***********/
            void On_GS2C_GmModifyUserVipOK(int targetuserid, qByte asVip, int chargedCash, int sessionID);
            /************* 调整玩家VIP状态失败 ***********/
            void On_GS2C_GmModifyUserVipFail(PtKeyValueInfo errinfo, int targetuserid, qByte asVip, int sessionID);
            /************* 重置每日登录或充值领奖开关状态成功 ***********/
            void On_GS2C_GmActiveDayPresent4ChargeAwardOK(int targetuserid, int chargedCash, string firstTakeTime, int sessionID);
            /************* 重置每日登录或充值领奖开关状态失败 ***********/
            void On_GS2C_GmActiveDayPresent4ChargeAwardFail(PtKeyValueInfo errinfo, int targetuserid, int chargedCash, string firstTakeTime, int sessionID);
            /************* 增减玩家金银成功 ***********/
            void On_GS2C_GmAddUserGoldOK(int targetuserid, int goldadded, int currgold, int crystaladded, int currcrystal, int sessionID);
            /************* 增减玩家金银失败 ***********/
            void On_GS2C_GmAddUserGoldFail(PtKeyValueInfo errinfo, int targetuserid, int goldadded, int crystaladded, int sessionID);
            /************* 赠送道具成功 ***********/
            void On_GS2C_GmPresentGoodsOK(int targetuserid, int goodsid, int num, PtGmUserGoodsList goodslist, int sessionID);
            /************* 赠送道具失败 ***********/
            void On_GS2C_GmPresentGoodsFail(PtKeyValueInfo errinfo, int targetuserid, int goodsid, int num, int sessionID);
            /************* 发送站内邮件成功 ***********/
            void On_GS2C_GmSendMailOK(int targetuserid, string title, string context, int attachid, int attachnum, System.Int64 mailid, int sessionID);
            /************* 发送站内邮件失败 ***********/
            void On_GS2C_GmSendMailFail(PtKeyValueInfo errinfo, int targetuserid, string title, string context, int attachid, int attachnum, int sessionID);
            /************* 查询用户广播列表成功 ***********/
            void On_GS2C_GmGetUserBroadListOK(string langType, PtUserBroadList userbroadlist, int sessionID);
            /************* 查询用户广播列表失败 ***********/
            void On_GS2C_GmGetUserBroadListFail(PtKeyValueInfo errinfo, string langType, int sessionID);
            /************* 查询用户广播评论失败 ***********/
            void On_GS2C_GmGetUserBroadCommentFail(PtKeyValueInfo errinfo, System.Int64 broadid, int sessionID);
            /************* 查询用户广播评论成功 ***********/
            void On_GS2C_GmGetUserBroadCommentOK(System.Int64 broadid, PtUserBroadCommentList broadcommentlist, int sessionID);
            /************* 发广播失败 ***********/
            void On_GS2C_GmSendUserBroadFail(PtKeyValueInfo errinfo, string langType, string broadContext, qByte setTop, int sessionID);
            /************* 发广播成功 ***********/
            void On_GS2C_GmSendUserBroadOK(PtUserBroadInfo userbroad, int sessionID);
            /************* 删除广播失败 ***********/
            void On_GS2C_GmDelUserBroadFail(PtKeyValueInfo errinfo, System.Int64 broadid, string delremark, int sessionID);
            /************* 删除广播成功 ***********/
            void On_GS2C_GmDelUserBroadOK(System.Int64 broadid, string delremark, string deltime, int sessionID);
            /************* 屏蔽广播失败 ***********/
            void On_GS2C_GmShieldUserBroadFail(PtKeyValueInfo errinfo, System.Int64 broadid, string shieldremark, int sessionID);
            /************* 屏蔽广播成功 ***********/
            void On_GS2C_GmShieldUserBroadOK(System.Int64 broadid, string shieldremark, string shieldtime, int sessionID);
            /************* 取消屏蔽广播失败 ***********/
            void On_GS2C_GmUnShieldUserBroadFail(PtKeyValueInfo errinfo, System.Int64 broadid, int sessionID);
            /************* 取消屏蔽广播成功 ***********/
            void On_GS2C_GmUnShieldUserBroadOK(System.Int64 broadid, string shieldtime, int sessionID);
            /************* 删除广播评论失败 ***********/
            void On_GS2C_GmDelUserBroadCommentFail(PtKeyValueInfo errinfo, System.Int64 broadid, qDWord commentid, string delremark, int sessionID);
            /************* 删除广播评论成功 ***********/
            void On_GS2C_GmDelUserBroadCommentOK(System.Int64 broadid, qDWord commentid, string delremark, string deltime, int sessionID);
            /************* 屏蔽广播评论失败 ***********/
            void On_GS2C_GmShieldUserBroadCommentFail(PtKeyValueInfo errinfo, System.Int64 broadid, qDWord commentid, string shieldremark, int sessionID);
            /************* 屏蔽广播评论成功 ***********/
            void On_GS2C_GmShieldUserBroadCommentOK(System.Int64 broadid, qDWord commentid, string shieldremark, string shieldtime, int sessionID);
            /************* 取消屏蔽广播评论失败 ***********/
            void On_GS2C_GmUnShieldUserBroadCommentFail(PtKeyValueInfo errinfo, System.Int64 broadid, qDWord commentid, int sessionID);
            /************* 取消屏蔽广播评论成功 ***********/
            void On_GS2C_GmUnShieldUserBroadCommentOK(System.Int64 broadid, qDWord commentid, string shieldtime, int sessionID);
            /************* 置顶广播失败 ***********/
            void On_GS2C_GmSetTopUserBroadFail(PtKeyValueInfo errinfo, System.Int64 broadid, int sessionID);
            /************* 置顶广播成功 ***********/
            void On_GS2C_GmSetTopUserBroadOK(System.Int64 broadid, string settoptime, int sessionID);
            /************* 取消置顶广播失败 ***********/
            void On_GS2C_GmUnsetTopUserBroadFail(PtKeyValueInfo errinfo, System.Int64 broadid, int sessionID);
            /************* 取消置顶广播成功 ***********/
            void On_GS2C_GmUnsetTopUserBroadOK(System.Int64 broadid, string settoptime, int sessionID);
            /************* 发送系统聊天消息失败 ***********/
            void On_GS2C_GmSendSysChatFail(PtKeyValueInfo errinfo, string langType, string chatmsg, int sessionID);
            /************* 发送系统聊天消息成功 ***********/
            void On_GS2C_GmSendSysChatOK(string langType, string chatmsg, int sessionID);
            /************* 查询推送通知成功 ***********/
            void On_GS2C_GmLoadPushNotifyOK(string startPushTime, string endPushTime, string clientType, string langType, string notifyMsgInc, PtPushNotifyList pushedNotifyList, int sessionID);
            /************* 查询推送通知失败 ***********/
            void On_GS2C_GmLoadPushNotifyFail(PtKeyValueInfo errinfo, string startPushTime, string endPushTime, string clientType, string langType, string notifyMsgInc, int sessionID);
            /************* 发布推送通知成功 ***********/
            void On_GS2C_GmSendPushNotifyOK(PtPushNotifyInfo pushedNotify, int sessionID);
            /************* 发布推送通知失败 ***********/
            void On_GS2C_GmSendPushNotifyFail(PtKeyValueInfo errinfo, byte clientType, string langType, string filterCond, string notifyMsg, string cmdOper, string expireTime, int sessionID);
            /************* 查询账号资产修改日志成功 ***********/
            void On_GS2C_GmLoadCashLogOK(int targetuserid, byte operType, string startTime, string endTime, int fromCash, int toCash, string remark, byte sendord, byte sendover, PtCashLogList cashLogList, int sessionID);
            /************* 查询账号资产修改日志失败 ***********/
            void On_GS2C_GmLoadCashLogFail(PtKeyValueInfo errinfo, int targetuserid, byte operType, string startTime, string endTime, int fromCash, int toCash, string remark, int sessionID);
            /************ 统计每天新增账户数OK ***********/
            void On_GS2C_GmDataStat_RegNumOK(string startdate, string enddate, qByte stattype, PtKeyValueList datalist, int sessionID);
            /************ 统计每天新增账户数Fail ***********/
            void On_GS2C_GmDataStat_RegNumFail(PtKeyValueInfo errinfo, string startdate, string enddate, qByte stattype, int sessionID);
            /************ 统计多天内累计新增账户数OK ***********/
            void On_GS2C_GmDataStat_TotalRegNumOK(string startdate, string enddate, qByte stattype, PtKeyValueList datalist, int sessionID);
            /************ 统计多天内累计新增账户数Fail ***********/
            void On_GS2C_GmDataStat_TotalRegNumFail(PtKeyValueInfo errinfo, string startdate, string enddate, qByte stattype, int sessionID);
            /************ 统计每天活跃账户数OK ***********/
            void On_GS2C_GmDataStat_ActiveNumOK(string startdate, string enddate, qByte stattype, PtKeyValueList datalist, int sessionID);
            /************ 统计每天活跃账户数Fail ***********/
            void On_GS2C_GmDataStat_ActiveNumFail(PtKeyValueInfo errinfo, string startdate, string enddate, qByte stattype, int sessionID);
            /************ 统计多天内累计登录账户数OK ***********/
            void On_GS2C_GmDataStat_TotalActiveNumOK(string startdate, string enddate, qByte stattype, PtKeyValueList datalist, int sessionID);
            /************ 统计多天内累计登录账户数Fail ***********/
            void On_GS2C_GmDataStat_TotalActiveNumFail(PtKeyValueInfo errinfo, string startdate, string enddate, qByte stattype, int sessionID);
            /************ 统计各用户的好友数OK ***********/
            void On_GS2C_GmDataStat_OwnFriendUserNumOK(PtKeyValueList datalist, int sessionID);
            /************ 统计各用户的好友数Fail ***********/
            void On_GS2C_GmDataStat_OwnFriendUserNumFail(PtKeyValueInfo errinfo, int sessionID);
            /************ 统计选定日期24小时各时间点在线账户数OK ***********/
            void On_GS2C_GmDataStat_OnlinePerHourOK(string seldate, PtKeyValueList datalist, int sessionID);
            /************ 统计选定日期24小时各时间点在线账户数Fail ***********/
            void On_GS2C_GmDataStat_OnlinePerHourFail(PtKeyValueInfo errinfo, string seldate, int sessionID);
            /************ 统计选定日期区间组每天的在线时长成功 ***********/
            void On_GS2C_GmDataStat_OnlineTimesPerDayOK(string startdate, string enddate, PtKeyValueList datalist, int sessionID);
            /************ 统计选定日期区间组每天的在线时长失败 ***********/
            void On_GS2C_GmDataStat_OnlineTimesPerDayFail(PtKeyValueInfo errinfo, string startdate, string enddate, int sessionID);
            /************ 统计选定日期区间组每天的总在线人次成功 ***********/
            void On_GS2C_GmDataStat_TOnlineTimesNumPerDayOK(string startdate, string enddate, PtKeyValueList datalist, int sessionID);
            /************ 统计选定日期区间组每天的总在线人次失败 ***********/
            void On_GS2C_GmDataStat_TOnlineTimesNumPerDayFail(PtKeyValueInfo errinfo, string startdate, string enddate, int sessionID);
            /************ 统计选定日期区间组每天的登陆总人次成功 ***********/
            void On_GS2C_GmDataStat_LoginTimesNumPerDayOK(string startdate, string enddate, PtKeyValueList datalist, int sessionID);
            /************ 统计选定日期区间组每天的登陆总人次失败 ***********/
            void On_GS2C_GmDataStat_LoginTimesNumPerDayFail(PtKeyValueInfo errinfo, string startdate, string enddate, int sessionID);
            /************ 统计每天每IP活跃账户数OK ***********/
            void On_GS2C_GmDataStat_IpLoginNumOK(string startdate, string enddate, qByte stattype, PtKeyValueList datalist, int sessionID);
            /************ 统计每天每IP活跃账户数Fail ***********/
            void On_GS2C_GmDataStat_IpLoginNumFail(PtKeyValueInfo errinfo, string startdate, string enddate, qByte stattype, int sessionID);
            /************ 统计每天处在每个登录时间点上的用户数OK ***********/
            void On_GS2C_GmDataStat_LoginTimePointUserNumOK(string startdate, string enddate, PtKeyValueList datalist, int sessionID);
            /************ 统计每天处在每个登录时间点上的用户数Fail ***********/
            void On_GS2C_GmDataStat_LoginTimePointUserNumFail(PtKeyValueInfo errinfo, string startdate, string enddate, int sessionID);
            /************ 统计留存账户数OK ***********/
            void On_GS2C_GmDataStat_ActiveUserNumOK(string startdate, string enddate, qByte stattype, PtKeyValueList datalist, int sessionID);
            /************ 统计留存账户数Fail ***********/
            void On_GS2C_GmDataStat_ActiveUserNumFail(PtKeyValueInfo errinfo, string startdate, string enddate, qByte stattype, int sessionID);
            /************ 负责统计当月首次下线起的每周下线用户数OK ***********/
            void On_GS2C_GmDataStat_OfflineWeekNumOK(string seldate, PtKeyValueList datalist, int sessionID);
            /************ 负责统计当月首次下线起的每周下线用户数Fail ***********/
            void On_GS2C_GmDataStat_OfflineWeekNumFail(PtKeyValueInfo errinfo, string seldate, int sessionID);
            /************ 统计商品在商城的销量排行OK ***********/
            void On_GS2C_GmDataStat_GoodsBuyRankOK(string startdate, string enddate, qByte contexttype, int ranklimit, PtKeyValueList datalist, int sessionID);
            /************ 统计商品在商城的销量排行Fail ***********/
            void On_GS2C_GmDataStat_GoodsBuyRankFail(PtKeyValueInfo errinfo, string startdate, string enddate, qByte contexttype, int ranklimit, int sessionID);
            /************ 统计商品在商城的销量走势OK ***********/
            void On_GS2C_GmDataStat_GoodsBuyTrendOK(string startdate, string enddate, int goodsid, PtKeyValueList datalist, int sessionID);
            /************ 统计商品在商城的销量走势Fail ***********/
            void On_GS2C_GmDataStat_GoodsBuyTrendFail(PtKeyValueInfo errinfo, string startdate, string enddate, int goodsid, int sessionID);
            /************ 统计商品在游戏中被使用的排行OK ***********/
            void On_GS2C_GmDataStat_GoodsUseRankOK(string startdate, string enddate, int ranklimit, PtKeyValueList datalist, int sessionID);
            /************ 统计商品在游戏中被使用的排行Fail ***********/
            void On_GS2C_GmDataStat_GoodsUseRankFail(PtKeyValueInfo errinfo, string startdate, string enddate, int ranklimit, int sessionID);
            /************ 统计商品在游戏中被使用的走势OK ***********/
            void On_GS2C_GmDataStat_GoodsUseTrendOK(string startdate, string enddate, int goodsid, PtKeyValueList datalist, int sessionID);
            /************ 统计商品在游戏中被使用的走势Fail ***********/
            void On_GS2C_GmDataStat_GoodsUseTrendFail(PtKeyValueInfo errinfo, string startdate, string enddate, int goodsid, int sessionID);
            /************ 统计玩家当局在某个级别区间内的分布情况OK ***********/
            void On_GS2C_GmDataStat_UserLevelDistributeOK(qByte fromlevel, qByte tolevel, PtKeyValueList datalist, int sessionID);
            /************ 统计玩家当局在某个级别区间内的分布情况Fail ***********/
            void On_GS2C_GmDataStat_UserLevelDistributeFail(PtKeyValueInfo errinfo, qByte fromlevel, qByte tolevel, int sessionID);
            /************ 统计玩家银币产出消耗OK ***********/
            void On_GS2C_GmDataStat_GoldDayChangeOK(string startdate, string enddate, PtKeyValueList datalist, int sessionID);
            /************ 统计玩家银币产出消耗Fail ***********/
            void On_GS2C_GmDataStat_GoldDayChangeFail(PtKeyValueInfo errinfo, string startdate, string enddate, int sessionID);
            /************ 统计玩家礼金充值统计数量OK ***********/
            void On_GS2C_GmDataStat_CashChargeDayChangeOK(string startdate, string enddate, PtKeyValueList datalist, int sessionID);
            /************ 统计玩家礼金充值统计数量Fail ***********/
            void On_GS2C_GmDataStat_CashChargeDayChangeFail(PtKeyValueInfo errinfo, string startdate, string enddate, int sessionID);
            /************ 统计玩家礼金充值统计排名OK ***********/
            void On_GS2C_GmDataStat_CashChargeUserRankOK(string startdate, string enddate, PtKeyValueList datalist, int sessionID);
            /************ 统计玩家礼金充值统计排名Fail ***********/
            void On_GS2C_GmDataStat_CashChargeUserRankFail(PtKeyValueInfo errinfo, string startdate, string enddate, int sessionID);
            /************ 统计任务完成情况OK ***********/
            void On_GS2C_GmDataStat_TaskFinishInfoOK(PtKeyValueList datalist, int sessionID);
            /************ 统计任务完成情况Fail ***********/
            void On_GS2C_GmDataStat_TaskFinishInfoFail(PtKeyValueInfo errinfo, int sessionID);            
          }
        }
    }
    
}
