/*
 * Handles the chat messages. Received replies and broadcasts are passed to ChatManager for
 * display, and outgoing chat requests are encoded with the generated SendCallback functions and
 * sent through the shared Netbase. Unlike the building requests, chat requests carry no order
 * number, and chat failures are only logged; none of them leads to a re-login.
 */
using UnityEngine;
using protocol.ChatProto;
using SendCallback = protocol.ChatProto.ClientCallback.SendCallback;

public class NetChat : protocol.ChatProto.ClientRequest.IReceiveRequest
{
    private static NetChat sInstance;

    /// <summary>
    /// Copied from NetControl.netbase when the singleton is created, so NetControl must have
    /// created its Netbase before instance is first read.
    /// </summary>
    private Netbase netbase;
    private NetChat()
    {
        netbase = NetControl.netbase;
    }
    public static NetChat instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new NetChat();
            }
            return sInstance;
        }
    }

    //接收世界消息
    public void On_RS2C_WorldChatOK(string langType, string chatmsg, int sessionID)
    {
        Debug.Log("On_RS2C_WorldChatOK=" + chatmsg);
        // The sender's own message is shown under ChatManager.Info.PlayerName, because this
        // confirmation carries no sender name.
        ChatManager.instance.MsgDisplayInWorldChat(ChatManager.instance.Info.PlayerName, langType, chatmsg);
    }
    public void On_RS2C_WorldChatFail(protocol.PtKeyValueInfo errinfo, string langType, string chatmsg, int sessionID)
    {
        Debug.Log("On_RS2C_WorldChatFail"+errinfo.Value);
    }
    public void On_RS2C_HaveOneWorldChat(int senduserid, string sendrolename, string langType, string chatmsg, int sessionID)
    {
        Debug.Log("On_RS2C_HaveOneWorldChat=" + chatmsg);
        // Messages from other players use the role name that the broadcast carries.
        ChatManager.instance.MsgDisplayInWorldChat(sendrolename, langType, chatmsg);
    }
    //接收个人消息
    public void On_RS2C_PrivateChatOK(int targetuserid, string targetrolename, string chatmsg, int sessionID)
    {
        Debug.Log("On_RS2C_PrivateChatOK");
    }
    public void On_RS2C_PrivateChatFail(protocol.PtKeyValueInfo errinfo, int targetuserid, string chatmsg, int sessionID)
    {
        Debug.Log("On_RS2C_PrivateChatFail"+errinfo.Value);
    }
    public void On_RS2C_HaveOnePrivateChat(int senduserid, string sendrolename, string chatmsg, int sessionID)
    {
        Debug.Log("On_RS2C_HaveOnePrivateChat");
    }
    //接收昵称个人消息
    public void On_RS2C_PrivateChatByRoleNameOK(int targetuserid, string targetrolename, string chatmsg, int sessionID)
    {
        Debug.Log("On_RS2C_PrivateChatByRoleNameOK");
    }
    public void On_RS2C_PrivateChatByRoleNameFail(protocol.PtKeyValueInfo errinfo, string targetrolename, string chatmsg, int sessionID)
    {
        Debug.Log("On_RS2C_PrivateChatByRoleNameFail"+errinfo.Value);
    }
    public void On_RS2C_HaveOnePrivateChatByRoleName(int senduserid, string sendrolename, string chatmsg, int sessionID)
    {
        Debug.Log("On_RS2C_HaveOnePrivateChatByRoleName");
    }
    //接收联盟消息
    public void On_RS2C_GuildChatFail(protocol.PtKeyValueInfo errinfo, int guildID, string chatmsg, int sessionID)
    {//failed
        // errinfo.Value is parsed as an integer error id for ErrorInfoConfig. int.Parse throws a
        // FormatException if the value is not numeric, whereas the other chat failure handlers log
        // the raw text.
        Debug.Log("On_RS2C_GuildChatFail=" + ErrorInfoConfig.GetError(int.Parse(errinfo.Value)));
    }
    public void On_RS2C_GuildChatOK(int guildID, string chatmsg, int sessionID)
    {
        Debug.Log("On_RS2C_GuildChatOK" + chatmsg);
        // As with world chat, the sender's own guild message is shown under the local player name.
        ChatManager.instance.MsgDisplayInAllianceChat(ChatManager.instance.Info.PlayerName, chatmsg);
    }
    public void On_RS2C_HaveOneGuildChat(int guildID, int senduserid, string sendrolename, string chatmsg, int sessionID)
    {
        Debug.Log("On_RS2C_HaveOneGuildChat" + chatmsg);
        ChatManager.instance.MsgDisplayInAllianceChat(sendrolename, chatmsg);
    }
    public void On_RS2C_GetLastChatRecordResult(string langtype, int countRecord, protocol.PtChatRecordList chatrecordlist, int sessionID)
    {
        // Walks the records from the last list entry back to the first. With three records they
        // are shown in the order index 2, 1, 0; an empty list shows nothing. Each record appears
        // in world chat under its stored user name and the requested language type.
        for (int j = chatrecordlist.Count - 1; j >= 0; j--)
        {
            protocol.PtChatRecordInfo pt = (protocol.PtChatRecordInfo)chatrecordlist[j];
            ChatManager.instance.MsgDisplayInWorldChat(pt.UserName, langtype, pt.RecordMsg);
        }
    }


    public void WorldChat(string langType, string chatmsg)
    {
        byte[] data = SendCallback.C2RS_WorldChat(langType, chatmsg);
        netbase.SendMsg(netbase.m_asSid, data);
    }

    public void PrivateChat(int targetuserid, string chatmsg)
    {
        byte[] data = SendCallback.C2RS_PrivateChat(targetuserid, chatmsg);
        netbase.SendMsg(netbase.m_asSid, data);
    }

    public void PrivateChatByRoleName(string targetrolename, string chatmsg)
    {
        byte[] data = SendCallback.C2RS_PrivateChatByRoleName(targetrolename, chatmsg);
        netbase.SendMsg(netbase.m_asSid, data);
    }

    public void AllianceChat(int guildID, string chatmsg)
    {
        // Alliance chat is sent with the protocol's guild chat message.
        byte[] data = SendCallback.C2RS_GuildChat(guildID, chatmsg);
        netbase.SendMsg(netbase.m_asSid, data);
    }

    public void GetLastChatRecord(string langtype)
    {
        byte[] data = SendCallback.C2RS_GetLastChatRecord(langtype);
        netbase.SendMsg(netbase.m_asSid, data);
    }
}
