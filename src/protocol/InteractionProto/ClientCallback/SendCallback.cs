/*
 * Builds the request for data on several users: a short tag, the requestfor string, then the ID
 * list written by METHODS.PtIntList_Write.
 */
using VirtualWorld;
namespace protocol.InteractionProto.ClientCallback
{
	/// <summary>
	/// 其他用户相关信息功能：消息发送回调类;
	/// </summary>
	public class SendCallback
	{
		public SendCallback()
		{
			//default construct;
		}
		/// <summary>
		/// Lobby2Server_RequestSomeUserData;
		/// </summary>
		public static byte[] C2LS_RequestSomeUserData(string requestfor,PtIntList targetuserlist)
		{
			InStream os=new InStream();
			os.WriteShort(1226);
			os.WriteString(requestfor);
			METHODS.PtIntList_Write(os,targetuserlist);
			return os.GetByteStream();
		}
	}
}
