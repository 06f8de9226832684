/*
 * Decodes incoming chat messages and hands them to an IReceiveRequest. Parse wraps the byte array
 * in a VirtualWorld.OutStream, reads the leading short code and picks one __parse_ method. That
 * method reads the remaining fields in a fixed order into locals and calls the matching On_ method
 * on the receiver with those values plus the caller's sessionID. The stream is consumed strictly
 * forwards, so each read order must match the sender's write order exactly. The class keeps no
 * state, and everything arrives through arguments.
 */
namespace protocol
{
	namespace ChatProto
	{
		namespace ClientRequest
		{
			public sealed class ReceiveRequest
			{				
				public ReceiveRequest()
				{
				}
				
				public static void __parse_RS2C_WorldChatOK(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					string userRoleName;
					userRoleName=os.ReadString();
					string chatmsg;
					chatmsg=os.ReadString();
					receiver.On_RS2C_WorldChatOK(userRoleName,chatmsg,sessionID);
				}
				
				/// <summary>
				/// Every Fail parser here first reads a PtKeyValueInfo through
				/// METHODS.PtKeyValueInfo_Read, before any other field. That structure must be
				/// fully consumed before the strings that follow it can be read at the right
				/// position.
				/// </summary>
				public static void __parse_RS2C_WorldChatFail(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					PtKeyValueInfo retInfo;
					METHODS.PtKeyValueInfo_Read(os,out retInfo);
					string userRoleName;
					userRoleName=os.ReadString();
					string chatmsg;
					chatmsg=os.ReadString();
					receiver.On_RS2C_WorldChatFail(retInfo,userRoleName,chatmsg,sessionID);
				}
				
				/// <summary>
				/// Reads role ID, role name, time string and message, in that order. The guild
				/// variant further down reads a guild ID and a role ID but no role name.
				/// </summary>
				public static void __parse_RS2C_HaveOneWorldChat(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					int roleID;
					roleID=os.ReadInt();
					string roleName;
					roleName=os.ReadString();
					string time;
					time=os.ReadString();
					string chatmsg;
					chatmsg=os.ReadString();
					receiver.On_RS2C_HaveOneWorldChat(roleID,roleName,time,chatmsg,sessionID);
				}
				
				/// <summary>
				/// __parse_RS2C_PrivateChatOK and __parse_RS2C_PrivateChatByRoleNameOK read an
				/// identical layout (int, string, string). They differ only in which receiver
				/// method they call, and the code switched on in Parse decides between them.
				/// </summary>
				public static void __parse_RS2C_PrivateChatOK(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					int targetuserid;
					targetuserid=os.ReadInt();
					string targetrolename;
					targetrolename=os.ReadString();
					string chatmsg;
					chatmsg=os.ReadString();
					receiver.On_RS2C_PrivateChatOK(targetuserid,targetrolename,chatmsg,sessionID);
				}
				
				public static void __parse_RS2C_PrivateChatFail(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					PtKeyValueInfo retInfo;
					METHODS.PtKeyValueInfo_Read(os,out retInfo);
					int targetuserid;
					targetuserid=os.ReadInt();
					string chatmsg;
					chatmsg=os.ReadString();
					receiver.On_RS2C_PrivateChatFail(retInfo,targetuserid,chatmsg,sessionID);
				}
				
				/// <summary>
				/// Like its by-role-name counterpart below, this reads the sender's int ID and then
				/// two strings, the name and the message.
				/// </summary>
				public static void __parse_RS2C_HaveOnePrivateChat(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					int fromuserid;
					fromuserid=os.ReadInt();
					string fromrolename;
					fromrolename=os.ReadString();
					string chatmsg;
					chatmsg=os.ReadString();
					receiver.On_RS2C_HaveOnePrivateChat(fromuserid,fromrolename,chatmsg,sessionID);
				}
				
				public static void __parse_RS2C_PrivateChatByRoleNameOK(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					int targetuserid;
					targetuserid=os.ReadInt();
					string targetrolename;
					targetrolename=os.ReadString();
					string chatmsg;
					chatmsg=os.ReadString();
					receiver.On_RS2C_PrivateChatByRoleNameOK(targetuserid,targetrolename,chatmsg,sessionID);
				}
				
				public static void __parse_RS2C_PrivateChatByRoleNameFail(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					PtKeyValueInfo retInfo;
					METHODS.PtKeyValueInfo_Read(os,out retInfo);
					string targetrolename;
					targetrolename=os.ReadString();
					string chatmsg;
					chatmsg=os.ReadString();
					receiver.On_RS2C_PrivateChatByRoleNameFail(retInfo,targetrolename,chatmsg,sessionID);
				}
				
				public static void __parse_RS2C_HaveOnePrivateChatByRoleName(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					int fromroleId;
					fromroleId=os.ReadInt();
					string fromrolename;
					fromrolename=os.ReadString();
					string chatmsg;
					chatmsg=os.ReadString();
					receiver.On_RS2C_HaveOnePrivateChatByRoleName(fromroleId,fromrolename,chatmsg,sessionID);
				}
				
				public static void __parse_RS2C_GuildChatFail(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					PtKeyValueInfo retInfo;
					METHODS.PtKeyValueInfo_Read(os,out retInfo);
					int guildID;
					guildID=os.ReadInt();
					string chatmsg;
					chatmsg=os.ReadString();
					receiver.On_RS2C_GuildChatFail(retInfo,guildID,chatmsg,sessionID);
				}
				
				public static void __parse_RS2C_GuildChatOK(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					int guildID;
					guildID=os.ReadInt();
					string chatmsg;
					chatmsg=os.ReadString();
					receiver.On_RS2C_GuildChatOK(guildID,chatmsg,sessionID);
				}
				
				public static void __parse_RS2C_HaveOneGuildChat(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					int guildID;
					guildID=os.ReadInt();
					int roleID;
					roleID=os.ReadInt();
					string time;
					time=os.ReadString();
					string chatmsg;
					chatmsg=os.ReadString();
					receiver.On_RS2C_HaveOneGuildChat(guildID,roleID,time,chatmsg,sessionID);
				}
				
				/// <summary>
				/// num is read as a separate int ahead of the list and handed to the receiver as
				/// is. How many records the list holds is decided inside
				/// METHODS.PtChatRecordList_Read.
				/// </summary>
				public static void __parse_RS2C_GetLastChatRecordResult(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					string langtype;
					langtype=os.ReadString();
					int num;
					num=os.ReadInt();
					PtChatRecordList recordList;
					METHODS.PtChatRecordList_Read(os,out recordList);
					receiver.On_RS2C_GetLastChatRecordResult(langtype,num,recordList,sessionID);
				}
				
				/// <summary>
				/// Returns true once a known code has been dispatched and the receiver called. For
				/// any other code it returns false after reading only the code, and the receiver is
				/// not called. Example: a stream starting with 1540 goes to
				/// __parse_RS2C_GuildChatOK, which reads an int guild ID and a string message.
				/// </summary>
				public static bool Parse(IReceiveRequest receiver,byte[] stream,int sessionID)
				{
					VirtualWorld.OutStream os=new VirtualWorld.OutStream(stream);
					short ord=0;
					ord=os.ReadShort();
					switch(ord)
					{
						 case 1618:
						__parse_RS2C_WorldChatOK(receiver,os,sessionID);
						return true;
						case 1619:
						__parse_RS2C_WorldChatFail(receiver,os,sessionID);
						return true;
						case 1620:
						__parse_RS2C_HaveOneWorldChat(receiver,os,sessionID);
						return true;
						case 1622:
						__parse_RS2C_PrivateChatOK(receiver,os,sessionID);
						return true;
						case 1623:
						__parse_RS2C_PrivateChatFail(receiver,os,sessionID);
						return true;
						case 1624:
						__parse_RS2C_HaveOnePrivateChat(receiver,os,sessionID);
						return true;
						case 1626:
						__parse_RS2C_PrivateChatByRoleNameOK(receiver,os,sessionID);
						return true;
						case 1627:
						__parse_RS2C_PrivateChatByRoleNameFail(receiver,os,sessionID);
						return true;
						case 1628:
						__parse_RS2C_HaveOnePrivateChatByRoleName(receiver,os,sessionID);
						return true;
						// The guild codes 1539 to 1541 lie apart from the other chat codes, so the
						// cases are not in numeric order. The order of cases in a switch has no
						// effect on which one matches.
						case 1539:
						__parse_RS2C_GuildChatFail(receiver,os,sessionID);
						return true;
						case 1540:
						__parse_RS2C_GuildChatOK(receiver,os,sessionID);
						return true;
						case 1541:
						__parse_RS2C_HaveOneGuildChat(receiver,os,sessionID);
						return true;
						case 1868:
						__parse_RS2C_GetLastChatRecordResult(receiver,os,sessionID);
						return true;
						default:break;
					}
					return false;
				}
			}
		}
	}
}
