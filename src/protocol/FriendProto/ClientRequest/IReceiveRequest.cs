using System;
using protocol;
using protocol.TypeDefine;
using protocol.Commons;

namespace protocol
{
    namespace FriendProto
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
        	//********** 获取我的好友成功 *******/
        	void On_BS2C_GetMyFriendListOK(qByte orderid, qByte sendover, PtCntUserFriendList friendlist, int sessionID);
        	//********** 获取我的好友失败 *******/
        	void On_BS2C_GetMyFriendListFail(PtKeyValueInfo errinfo, int sessionID);
        	//********** 申请好友失败 *******/
        	void On_BS2C_ApplyFriendFail(PtKeyValueInfo errinfo, int frienduserid, int sessionID);
        	//********** 申请好友成功 *******/
        	void On_BS2C_ApplyFriendOK(int frienduserid, int sessionID);
        	//********** 审批好友请求失败 *******/
        	void On_BS2C_AuditFriendApplyFail(PtKeyValueInfo errinfo, int applyuserid, qByte auditresult, int sessionID);
        	//********** 审批好友请求成功 *******/
        	void On_BS2C_AuditFriendApplyOK(int applyuserid, qByte auditresult, int sessionID);
        	//********** 通知客户端有新增好友 *******/
        	void On_BS2C_NotifyAddFriend(PtCntUserFriendInfo friendinfo, int sessionID);
        	//********** 添加好友失败 *******/
        	void On_BS2C_AddFriendFail(PtKeyValueInfo errinfo, int frienduserid, int sessionID);
        	//********** 添加好友成功 *******/
        	void On_BS2C_AddFriendOK(PtCntUserFriendInfo friendinfo, int sessionID);
        	//********** 删除好友（主动方向）失败 *******/
        	void On_BS2C_DelFriendFail(PtKeyValueInfo errinfo, int frienduserid, int sessionID);
        	//********** 删除好友（主动方向）成功 *******/
        	void On_BS2C_DelFriendOK(int frienduserid, int sessionID);
        	//********** 通知客户端删除好友（被动方向）*******/
        	void On_BS2C_NotifyPassiveDelFriend(int frienduserid, int sessionID);
        	//********** 收到有好友上线通知 *******/
        	void On_BS2C_HaveFriendLogin(int frienduserid, int sessionID);
        	//********** 收到有好友下线通知 *******/
        	void On_BS2C_HaveFriendLogout(int frienduserid, int sessionID);
          }
        }
    }
    
}
