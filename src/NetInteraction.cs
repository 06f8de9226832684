using UnityEngine;
using protocol.InteractionProto.ClientRequest;
using protocol;
using protocol.InteractionProto.ClientCallback;
using System.Collections.Generic;

/// <summary>
/// 角色交互协议处理类
/// </summary>
public class NetInteraction : IReceiveRequest
{
    /// <summary>
    /// Lazily created single shared instance. Creation is not locked, so first use is expected from
    /// one thread, the one that dispatches network messages.
    /// </summary>
    static NetInteraction ms_NetInteraction;
    Netbase netbase;

    NetInteraction()
    {
        // Caches NetControl.netbase when the instance is first built. If NetControl later replaces
        // netbase, this class still sends through the old one.
        netbase = NetControl.netbase;
    }

    public static NetInteraction instance
    {
        get
        {
            // The first access builds the instance. Touching this before NetControl.netbase is set
            // leaves netbase null for the whole lifetime of the singleton.
            if (ms_NetInteraction == null) { ms_NetInteraction = new NetInteraction(); }
            return ms_NetInteraction;
        }
    }

    #region 访问家园信息回调
    /// <summary>
    /// 发送给请求玩家出错信息
    /// </summary>
    public void On_LS2C_RequestSomeUserDataFail(PtKeyValueInfo errinfo, string requestfor, PtIntList targetuserlist, int sessionID)
    {
        Debug.Log("On_LS2C_RequestSomeUserDataFail");
        // Any failure ends the visit flow as a whole. The error info and the list of requested
        // users are not inspected.
        UIMain.instance.RequestVisitOverFail();
    }

    /// <summary>
    /// 发送给请求玩家角色基本属性
    /// </summary>
    /// <param name="targetuserid">对方玩家ID</param>
    /// <param name="loadguid">平台用户ID</param>
    /// <param name="targetuserrole">好友角色信息</param>
    public void On_LS2C_RequestSomeUserDataOK_Send1(int targetuserid, int loadguid, PtCntUserRoleInfo targetuserrole, int sessionID)
    {
        Debug.Log("On_LS2C_RequestSomeUserDataOK_Send1");
        // The role info reply arrives first. GameData receives it before the build and debris
        // parts that follow.
        GameData.instance.Receive_VisitUserRoleInfo(targetuserrole);
    }

    /// <summary>
    /// 发送给请求玩家建筑信息
    /// </summary>
    /// <param name="targetuserid">对方玩家ID</param>
    /// <param name="loadguid">平台用户ID</param>
    /// <param name="orderid">顺序号</param>
    /// <param name="buildlist">建筑列表</param>
    public void On_LS2C_RequestSomeUserDataOK_Send3(int targetuserid, int loadguid, byte orderid, PtCntUserBuildList buildlist, int sessionID)
    {
        // The order id is ignored here. Build lists are handed to GameData in whatever order the
        // server sends them.
        Debug.Log("On_LS2C_RequestSomeUserDataOK_Send3" + targetuserid);
        GameData.instance.Receive_VisitUserBuildInfo(buildlist);
    }

    /// <summary>
    /// 发送给请求玩家残骸信息
    /// </summary>
    /// <param name="targetuserid">对方玩家ID</param>
    /// <param name="loadguid">平台用户ID</param>
    /// <param name="orderid">顺序号</param>
    /// <param name="debrislist">残骸列表</param>
    public void On_LS2C_RequestSomeUserDataOK_Send5(int targetuserid, int loadguid, byte orderid, PtCntUserDebrisList debrislist, int sessionID)
    {
        Debug.Log("On_LS2C_RequestSomeUserDataOK_Send5");
        // Debris lists are likewise forwarded without checking the order id or the target user.
        GameData.instance.Receive_VisitUserDebrisInfo(debrislist);
    }

    /// <summary>
    /// 发送给请求玩家发送结束信息
    /// </summary>
    /// <param name="targetuserid">对方玩家ID</param>
    /// <param name="loadguid">平台用户ID</param>
    public void On_LS2C_RequestSomeUserDataOK_SendOver(int targetuserid, int loadguid, string requestfor, int sessionID)
    {
        Debug.Log("On_LS2C_RequestSomeUserDataOK_SendOver");
        // The end marker is the only signal that every part of the visit data has arrived. The UI
        // must not treat the visit as loaded before this call.
        UIMain.instance.RequestVisitOverOK();
    }
    #endregion

    #region ClientCallback 客户端调用
    /// <summary>
    /// 请求玩家的部分数据
    /// int【玩家ID】
    /// 返回[主]
    /// int 玩家的请求玩家ID
    /// int 玩家的平台用户ID
    /// string 对方玩家角色名
    /// byte 对方玩家角色等级
    /// int 对方玩家角色地图等级
    /// string 对方玩家角色世界地图ID
    /// int 对方玩家角色攻击值
    /// int 对方玩家角色防御值
    /// int 对方玩家角色金币
    /// int 对方玩家角色水晶
    /// string 对方玩家角色所属自由军团名
    /// string 对方玩家角色盟军名
    /// int 对方玩家角色战力
    /// int 对方玩家角色开采机Lv
    /// int 对方玩家角色发射塔Lv
    /// int 对方玩家角色粘合质
    /// byte 对方玩家角色信息被修改
    ///[次_1]
    /// int 玩家的请求玩家ID
    /// int 玩家的平台用户ID
    /// int 建筑ID
    /// byte 建筑当前Lv
    /// byte 建筑类型
    /// int 建筑在地图的Index位置
    /// byte 建筑的可属性升级阶段
    /// int 建筑当前累计经验
    /// byte 建筑使用的建造机数量
    /// string 建筑操作完成时刻
    /// byte 建筑战斗被破坏状态
    /// string 建筑被破坏解除时间
    /// int 建筑收购价格
    /// string 升级说明（\r\n方式分割）
    /// int 建造使用主机
    /// byte 主机状态
    ///[次_3] 
    /// int 请求玩家的玩家ID
    /// int 请求玩家的平台用户ID
    /// int 角色拥有残骸ID 
    /// int 角色残骸Lv
    /// int 角色残骸Num
    ///[终]【玩家ID】 玩家的平台用户ID 请求玩家数据类型（AttackMsg Visit）
    /// </summary>
    /// <param name="targetuserlist"></param>
    public void RequestSomeUserData(string requestfor, List<int> targetuserlist)
    {
        // Copies the caller's list into the protocol list type. An empty list is sent as is, with
        // no local check.
        PtIntList mlist = new PtIntList();
        mlist.AddRange(targetuserlist);

        byte[] data = SendCallback.C2LS_RequestSomeUserData(requestfor, mlist);
        // Unlike the magic requests, this message carries no order id, so it does not advance
        // UsedOrderId.
        netbase.SendMsg(netbase.m_asSid, data);
    }
    #endregion
}
