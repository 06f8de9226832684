using System;

namespace protocol.BehaviorProto.ClientRequest
{
	/// <summary>
	/// 跟客户端链接相关的请求方法
	/// </summary>
	public interface IReceiveRequest
	{
		/// <summary>
		/// 设置邀请码失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="invitecode">邀请码</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_SetInviteCodeFail(PtKeyValueInfo errinfo, System.String invitecode, System.Int32 sessionID);

		/// <summary>
		/// 设置邀请码OK
		/// </summary>
		/// <param name="invitecode">被邀请的码</param>
		/// <param name="awardcash">奖励的宝石数量</param>
		/// <param name="awardgold">奖励的水晶数量</param>
		/// <param name="awardcrystal">奖励的骨头数量</param>
		/// <param name="awardgoodslist">奖励的物品</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_SetInviteCodeOK(System.String invitecode, System.Int32 awardcash, System.Int32 awardgold, System.Int32 awardcrystal, PtCntUserGoodsList awardgoodslist, System.Int32 sessionID);

		/// <summary>
		/// 通知接收邀请奖励
		/// </summary>
		/// <param name="inviteduserid">被邀请的账号ID</param>
		/// <param name="invitedrolename">被邀请的角色名</param>
		/// <param name="awardcash">奖励的宝石数量</param>
		/// <param name="awardgold">奖励的水晶数量</param>
		/// <param name="awardcrystal">奖励的骨头数量</param>
		/// <param name="awardgoodslist">奖励的物品</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_NotifyRecvInviteAward(System.Int32 inviteduserid, System.String invitedrolename, System.Int32 awardcash, System.Int32 awardgold, System.Int32 awardcrystal, PtCntUserGoodsList awardgoodslist, System.Int32 sessionID);

		/// <summary>
		/// 改名失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="newrolename">新名字</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_ChangeRoleNameFail(PtKeyValueInfo errinfo, System.String newrolename, System.Int32 sessionID);

		/// <summary>
		/// 改名OK
		/// </summary>
		/// <param name="newrolename">新名字</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_ChangeRoleNameOK(System.String newrolename, System.Int32 sessionID);

		/// <summary>
		/// 修改角色信息失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="rolemodify">角色修改实体</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_ModifyRoleInfoFail(PtKeyValueInfo errinfo, PtUserRoleModifyInfo rolemodify, System.Int32 sessionID);

		/// <summary>
		/// 修改角色信息OK
		/// </summary>
		/// <param name="userrole">新角色信息</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_ModifyRoleInfoOK(PtCntUserRoleInfo userrole, System.Int32 sessionID);

		/// <summary>
		/// 绑定网页游戏账号失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="bindaccount">绑定的游戏账号（手机号或邮箱）</param>
		/// <param name="bindpass">绑定的游戏密码</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BindGameAccountFail(PtKeyValueInfo errinfo, System.String bindaccount, System.String bindpass, System.Int32 sessionID);

		/// <summary>
		/// 绑定网页游戏账号OK
		/// </summary>
		/// <param name="bindaccount">绑定的游戏账号（手机号或邮箱）</param>
		/// <param name="bindpass">绑定的游戏密码</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_BindGameAccountOK(System.String bindaccount, System.String bindpass, System.Int32 sessionID);

		/// <summary>
		/// 使用角色升级道具失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="roleupgradegoodsid">道具的物品编码</param>
		/// <param name="roleupgradegoodsuniqueid">道具的唯一码</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_UseRoleUpgradeGoodsFail(PtKeyValueInfo errinfo, System.Int32 roleupgradegoodsid, System.String roleupgradegoodsuniqueid, System.Int32 sessionID);

		/// <summary>
		/// 使用角色升级道具OK
		/// </summary>
		/// <param name="rolepropchanglist">角色属性变化列表</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_UseRoleUpgradeGoodsOK(PtRolePropChangeList rolepropchanglist, System.Int32 sessionID);

		/// <summary>
		/// 设置IOS推送失败
		/// </summary>
		/// <param name="errinfo">错误信息</param>
		/// <param name="openit">是否打开</param>
		/// <param name="deviceToken">打开标识</param>
		/// <param name="lang">语言</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_SetIosNotifyPushFail(PtKeyValueInfo errinfo, System.Byte openit, System.String deviceToken, System.String lang, System.Int32 sessionID);

		/// <summary>
		/// 设置IOS推送OK
		/// </summary>
		/// <param name="openit">是否打开</param>
		/// <param name="deviceToken">打开标识</param>
		/// <param name="lang">语言</param>
		/// <param name="sessionID">[out]会话编码</param>
		void On_LS2C_SetIosNotifyPushOK(System.Byte openit, System.String deviceToken, System.String lang, System.Int32 sessionID);

	}
}
