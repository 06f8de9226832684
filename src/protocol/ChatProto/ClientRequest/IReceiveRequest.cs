using System;
using protocol.TypeDefine;
using protocol.Commons;

namespace protocol
{
    namespace ChatProto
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
        	///********* 成功通知客户端世界聊天 *******/
        	void On_RS2C_WorldChatOK(string langType, string chatmsg, int sessionID);
        	///********* 通知客户端世界聊天失败 *******/
        	void On_RS2C_WorldChatFail(PtKeyValueInfo errinfo, string langType, string chatmsg, int sessionID);
        	///********* 有世界聊天消息到达 *******/
        	void On_RS2C_HaveOneWorldChat(int senduserid, string sendrolename, string langType, string chatmsg, int sessionID);
        	///********* 私聊OK *******/
        	void On_RS2C_PrivateChatOK(int targetuserid, string targetrolename, string chatmsg, int sessionID);
        	///********* 私聊Fail *******/
        	void On_RS2C_PrivateChatFail(PtKeyValueInfo errinfo, int targetuserid, string chatmsg, int sessionID);
        	///********* 有人找我私聊 *******/
        	void On_RS2C_HaveOnePrivateChat(int senduserid, string sendrolename, string chatmsg, int sessionID);
        	///********* 私聊OK （目标角色名）*******/
        	void On_RS2C_PrivateChatByRoleNameOK(int targetuserid, string targetrolename, string chatmsg, int sessionID);
        	///********* 私聊Fail（目标角色名）*******/
        	void On_RS2C_PrivateChatByRoleNameFail(PtKeyValueInfo errinfo, string targetrolename, string chatmsg, int sessionID);
        	///********* 有人找我私聊（目标角色名）*******/
        	void On_RS2C_HaveOnePrivateChatByRoleName(int senduserid, string sendrolename, string chatmsg, int sessionID);
        	///********* 公会聊天Fail *******/
        	void On_RS2C_GuildChatFail(PtKeyValueInfo errinfo, int guildID, string chatmsg, int sessionID);
        	///********* 公会聊天OK *******/
        	void On_RS2C_GuildChatOK(int guildID, string chatmsg, int sessionID);
        	///********* 有一条公会聊天 *******/
        	void On_RS2C_HaveOneGuildChat(int guildID, int senduserid, string sendrolename, string chatmsg, int sessionID);
        	///********* 取上几条聊天记录 *******/
        	void On_RS2C_GetLastChatRecordResult(string langtype, int countRecord, PtChatRecordList chatrecordlist, int sessionID);
          }
        }
    }
    
}
