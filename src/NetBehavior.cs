using System;
using TNetSdk;
using UnityEngine;
using protocol;
using protocol.BehaviorProto;
using ClientRequest = protocol.BehaviorProto.ClientRequest;
using ClientCallback = protocol.BehaviorProto.ClientCallback;
/// <summary>
/// Lazily created singleton for account and social requests to the LS session; several reply
/// handlers are empty, so those results have no effect on the client.
/// </summary>
public class NetBehavior : ClientRequest.IReceiveRequest
{
    Netbase netbase;

    private NetBehavior()
    {
        // Takes NetControl.netbase once; it must be set before instance is first read.
        netbase = NetControl.netbase;
    }

    static NetBehavior sInstance;
    public static NetBehavior instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new NetBehavior();
            }
            return sInstance;
        }
    }

    /// <summary>
    /// 自己输邀请码
    /// </summary>
    /// <param name="invitecode"></param>
    public void SetInviteCode(string invitecode)
    {
        // Unlike the creature requests, these calls pass no order id and leave UsedOrderId
        // unchanged.
        Byte[] buf = (ClientCallback.SendCallback.C2LS_SetInviteCode(invitecode));
        netbase.SendMsg(netbase.m_asSid, buf);
    }
    /// <summary>
    /// 自己输邀请码(错误的接受接口)
    /// </summary>
    /// <param name="errinfo"></param>
    /// <param name="invitecode"></param>
    /// <param name="sessionID"></param>
    public void On_LS2C_SetInviteCodeFail(PtKeyValueInfo errinfo, string invitecode, int sessionID)
    {
        // Both Key and Value are logged raw here rather than looked up in ErrorInfoConfig.
        Debug.Log("On_LS2C_SetInviteCodeFail " + errinfo.Value + "  " + errinfo.Key);

    }

    /// <summary>
    /// 自己输邀请码(使用者的接受接口)
    /// </summary>
    /// <param name="invitecode"></param>
    /// <param name="awardcash"></param>
    /// <param name="awardgold"></param>
    /// <param name="awardcrystal"></param>
    /// <param name="awardgoodslist"></param>
    /// <param name="sessionID"></param>
    public void On_LS2C_SetInviteCodeOK(string invitecode, int awardcash, int awardgold, int awardcrystal, PtCntUserGoodsList awardgoodslist, int sessionID)
    {
        // Rewards in the reply are not applied here; the client only logs them.
        Debug.Log("On_LS2C_SetInviteCodeOK ");
    }
    /// <summary>
    /// 别人输邀请码，邀请者的通知接受函数
    /// </summary>
    /// <param name="inviteduserid"></param>
    /// <param name="invitedrolename"></param>
    /// <param name="awardcash"></param>
    /// <param name="awardgold"></param>
    /// <param name="awardcrystal"></param>
    /// <param name="awardgoodslist"></param>
    /// <param name="sessionID"></param>
    public void On_LS2C_NotifyRecvInviteAward(int inviteduserid, string invitedrolename, int awardcash, int awardgold, int awardcrystal, PtCntUserGoodsList awardgoodslist, int sessionID)
    {
        
    }
    /// <summary>
    /// 修改角色名称 --使用物品
    /// st_roleinfo.state 
    /// 9 = 改名状态
    /// T30.unipropsguid  10117
 	/// T30.propsguid  60002 
    /// </summary>
    /// <param name="newrolename"></param>
    public void ChangeRoleName(string newrolename)
    {
        // Per the summary, renaming consumes an item and the role enters state 9 on the server
        // while the rename is pending.
        Byte[] buf = (ClientCallback.SendCallback.C2LS_ChangeRoleName(newrolename));   
        netbase.SendMsg(netbase.m_asSid, buf);
        // Logs the session, packet size and requested name after sending, to match against the
        // reply.
        Debug.Log(netbase.m_asSid + "  " + buf.Length+"  "+newrolename);
    }


    /// <summary>
    /// 修改角色名称 --使用物品
    /// st_roleinfo.state 
    /// 9 = 改名状态
    /// T30.unipropsguid  10117
 	/// T30.propsguid  60002 
    /// </summary>
    /// <param name="errinfo"></param>
    /// <param name="newrolename"></param>
    /// <param name="sessionID"></param>
    public void On_LS2C_ChangeRoleNameFail(PtKeyValueInfo errinfo, string newrolename, int sessionID)
    {
        Debug.Log("On_LS2C_ChangeRoleNameFail " + errinfo.Value + "  " + errinfo.Key);
        // The UI gets errinfo.Key, not Value, as the error code, along with the rejected name so
        // it can show it again.
        UIMain.instance.ChangeRoleNameFail(errinfo.Key, newrolename);
    }
    /// <summary>
    /// 修改角色名称--使用物品
    /// st_roleinfo.state 
    /// 9 = 改名状态
    /// T30.unipropsguid  10117
 	/// T30.propsguid  60002 
    /// </summary>
    /// <param name="newrolename"></param>
    /// <param name="sessionID"></param>
    public void On_LS2C_ChangeRoleNameOK(string newrolename, int sessionID)
    {
        Debug.Log("On_LS2C_ChangeRoleNameOK "+ newrolename);
        // Both UI callbacks are called on every success, so each must cope with a rename that went
        // through the other path.
        UIMain.instance.ChangeRoleNameOK(newrolename);
        UIMain.instance.UseCashChangeNameOK(newrolename);
            
    }
    /// <summary>
    /// 修改角色资料
    /// 新旧密码如果传是空  则不需要输入密码
    /// </summary>
    /// <param name="rolemodify"></param>
    public void ModifyRoleInfo(PtUserRoleModifyInfo rolemodify)
    {
        Byte[] buf = (ClientCallback.SendCallback.C2LS_ModifyRoleInfo(rolemodify));
        netbase.SendMsg(netbase.m_asSid, buf);

    }
    /// <summary>
    /// 修改角色资料
    /// 失败
    /// </summary>
    /// <param name="errinfo"></param>
    /// <param name="rolemodify"></param>
    /// <param name="sessionID"></param>
    public void On_LS2C_ModifyRoleInfoFail(PtKeyValueInfo errinfo, PtUserRoleModifyInfo rolemodify, int sessionID)
    {

    }
    /// <summary>
    /// 修改角色资料成功返回值
    /// </summary>
    /// <param name="userrole">当前角色信息</param>
    /// <param name="sessionID"></param>
    public void On_LS2C_ModifyRoleInfoOK(PtCntUserRoleInfo userrole, int sessionID)
    {

    }

    /// <summary>
    /// 绑定游戏账号
    /// errorinfo
    ///  ERRINFO_MOBILE_NUMBER_IS_INVALID：token验证未通过/*手机号非法*/
	///	= 0,
	///	ERRINFO_PASSWORD_IS_INVALID：例检未通过/*密码非法*/
	///	= 1,
	///	ERRINFO_ALREADY_BINDED：账号已经被绑定/*已经被绑定过了*/
	///	= 2,
    /// </summary>
    /// <param name="bindaccount"></param>
    /// <param name="bindpass"></param>
    public void BindGameAccount(string bindaccount, string bindpass)
    {
        // The account and password are sent as given, and the server replies with bindaccount and
        // bindpass echoed back.
        Byte[] buf = (ClientCallback.SendCallback.C2LS_BindGameAccount(bindaccount, bindpass));
        netbase.SendMsg(netbase.m_asSid, buf);
    }
    /// <summary>
    /// 绑定游戏账号返回
    /// error_code
    /// ERRINFO_ALREADY_BINDED 已绑定
    /// ERRINFO_MOBILE_NUMBER_IS_INVALID=0,//手机号非法
    /// ERRINFO_PASSWORD_IS_INVALID =1,//密码非法
    /// </summary>
    /// <param name="errinfo"></param>
    /// <param name="bindaccount"></param>
    /// <param name="bindpass"></param>
    /// <param name="sessionID"></param>
    public void On_LS2C_BindGameAccountFail(PtKeyValueInfo errinfo, string bindaccount, string bindpass, int sessionID)
    {
        // Logs the account but not the password.
        Debug.Log("On_LS2C_BindGameAccountFail "+ bindaccount+"  " + errinfo.Value + "  " + errinfo.Key);
        // Codes per the summary: 0 invalid mobile number, 1 invalid password, 2 already bound; the
        // UI receives errinfo.Key.
        UIMain.instance.BindGameAccountFail(errinfo.Key);
    }
    /// <summary>
    /// 绑定游戏账号返回
    /// </summary>
    /// <param name="bindaccount"></param>
    /// <param name="bindpass"></param>
    /// <param name="sessionID"></param>
    public void On_LS2C_BindGameAccountOK(string bindaccount, string bindpass, int sessionID)
    {
        Debug.Log("On_LS2C_BindGameAccountOK " + bindaccount);
        // The echoed password is passed on so the UI can keep it with the newly bound account.
        UIMain.instance.BindGameAccountOK(bindaccount, bindpass);

    }
    /// <summary>
    /// 使用角色升级UE物品
    /// 临时接口
    /// </summary>
    /// <param name="roleupgradegoodsid"></param>
    /// <param name="roleupgradegoodsuniqueid"></param>
    public void UseRoleUpgradeGoods(int roleupgradegoodsid, string roleupgradegoodsuniqueid)
    {
        Byte[] buf = (ClientCallback.SendCallback.C2LS_UseRoleUpgradeGoods(roleupgradegoodsid, roleupgradegoodsuniqueid));
        netbase.SendMsg(netbase.m_asSid, buf);

    }
    /// <summary>
    /// 使用角色升级UE物品
    /// 临时错误接口
    /// error_code 错误码
    /// </summary>
    /// <param name="errinfo"></param>
    /// <param name="roleupgradegoodsid"></param>
    /// <param name="roleupgradegoodsuniqueid"></param>
    /// <param name="sessionID"></param>
    public void On_LS2C_UseRoleUpgradeGoodsFail(PtKeyValueInfo errinfo, int roleupgradegoodsid, string roleupgradegoodsuniqueid, int sessionID)
    {

    }
    /// <summary>
    /// 使用角色升级UE物品
    /// 临时成功接口
    /// </summary>
    /// <param name="rolepropchanglist"></param>
    /// <param name="sessionID"></param>
    public void On_LS2C_UseRoleUpgradeGoodsOK(PtRolePropChangeList rolepropchanglist, int sessionID)
    {

    }
    /// <summary>
    /// 玩家截图分享到微信或者微博朋友圈
    /// </summary>
    public void SharePhoto()
    {
        // Sharing, rating and SMS invite send no arguments and have no reply handler here.
        Byte[] buf = (ClientCallback.SendCallback.C2LS_SharePhoto());
        netbase.SendMsg(netbase.m_asSid, buf);
    }
    /// <summary>
    /// 玩家给游戏点赞
    /// </summary>
    public void GiveAppScore()
    {
        Byte[] buf = (ClientCallback.SendCallback.C2LS_GiveAppScore());
        netbase.SendMsg(netbase.m_asSid, buf);
    }
    /// <summary>
    /// 玩家短信邀请朋友
    /// </summary>
    public void MessageInvite()
    {
        Byte[] buf = (ClientCallback.SendCallback.C2LS_MessageInvite());
        netbase.SendMsg(netbase.m_asSid, buf);
    }
    /// <summary>
    /// 客户端向LS提交IOS的DeviceToken及开关推送设置
    /// </summary>
    /// <param name="openit">0:不开启 1:开启</param>
    /// <param name="deviceToken">32位</param>
    /// <param name="lang">语言标识：1:CHS; 2:CN</param>
    public void SetIosNotifyPush(byte openit, String deviceToken, String lang)
    {
        Byte[] buf = (ClientCallback.SendCallback.C2LS_SetIosNotifyPush(openit, deviceToken, lang));
        netbase.SendMsg(netbase.m_asSid, buf);

    }
    /// <summary>
    /// 客户端向LS提交IOS的DeviceToken及开关推送设置
    /// </summary>
    /// <param name="errinfo"></param>
    /// <param name="openit"></param>
    /// <param name="deviceToken"></param>
    /// <param name="lang"></param>
    /// <param name="sessionID"></param>
    public void On_LS2C_SetIosNotifyPushFail(PtKeyValueInfo errinfo, byte openit, String deviceToken, String lang, int sessionID)
    {

    }
    /// <summary>
    /// 客户端向LS提交IOS的DeviceToken及开关推送设置
    /// </summary>
    /// <param name="openit">0:不开启 1:开启</param>
    /// <param name="deviceToken">32位</param>
    /// <param name="lang">语言标识：1:CHS; 2:CN</param>
    /// <param name="sessionID"></param>
    public void On_LS2C_SetIosNotifyPushOK(byte openit, String deviceToken, String lang, int sessionID)
    {

    }

}
