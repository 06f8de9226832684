/*
 * Builds outgoing chat messages. Each static method writes a short message code into a new
 * VirtualWorld.InStream, then its arguments in parameter order, and returns the bytes. Unlike the
 * building and fight builders, no protoOrd is written.
 */
namespace protocol
{
	namespace ChatProto
	{
		namespace ClientCallback
		{
			public class SendCallback
			{
				public SendCallback()
				{
				}
				
				public static byte[] C2RS_WorldChat(string langType,string chatmsg)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1617);
					oo.WriteString(langType);
					oo.WriteString(chatmsg);
					return oo.GetByteStream();
				}
				
				/// <summary>
				/// Private chat has two forms under separate codes: this one addresses the target
				/// by an int ID, and C2RS_PrivateChatByRoleName addresses it by a name string.
				/// </summary>
				public static byte[] C2RS_PrivateChat(int targetuserid,string chatmsg)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1621);
					oo.WriteInt(targetuserid);
					oo.WriteString(chatmsg);
					return oo.GetByteStream();
				}
				
				public static byte[] C2RS_PrivateChatByRoleName(string targetrolename,string chatmsg)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1625);
					oo.WriteString(targetrolename);
					oo.WriteString(chatmsg);
					return oo.GetByteStream();
				}
				
				public static byte[] C2RS_GuildChat(int guildID,string chatmsg)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1538);
					oo.WriteInt(guildID);
					oo.WriteString(chatmsg);
					return oo.GetByteStream();
				}
				
				public static byte[] C2RS_GetLastChatRecord(string langtype)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1862);
					oo.WriteString(langtype);
					return oo.GetByteStream();
				}

			}
		}
	}
}
