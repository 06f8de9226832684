/*
 * Decodes replies about other users' data and hands each one to an IReceiveRequest. Parse wraps
 * the bytes in an OutStream, reads a short tag and routes to the matching parser. That parser
 * reads its fields in a fixed order, then calls one receiver method with them and the unchanged
 * sessionID. Send1, Send3 and Send5 each carry onesendorder and curuserOrder ahead of their
 * payload, and SendOver carries OK and fail counts plus requestfor; pairing the parts up is left
 * to the receiver.
 */
using VirtualWorld;
namespace protocol.InteractionProto.ClientRequest
{
	/// <summary>
	/// 其他用户相关信息功能：消息请求解析器;
	/// </summary>
	public sealed class ReceiveRequest
	{
		public ReceiveRequest()
		{
		}
		static public void __parse_LS2C_RequestSomeUserDataFail(IReceiveRequest receiver,OutStream os,int sessionID)
		{
			//default implements;
			PtKeyValueInfo keyvalue;
			METHODS.PtKeyValueInfo_Read(os,out keyvalue);
			string requestfor=os.ReadString();
			PtIntList failuserlist;
			METHODS.PtIntList_Read(os,out failuserlist);
			// The receiver is called only after every field is read, so if a read throws it never
			// sees a partial message.
			receiver.On_LS2C_RequestSomeUserDataFail(keyvalue,requestfor,failuserlist,sessionID);
		}
		
		static public void __parse_LS2C_RequestSomeUserDataOK_Send1(IReceiveRequest receiver,OutStream os,int sessionID)
		{
			//default implements;
			int onesendorder=os.ReadInt();
			int curuserOrder=os.ReadInt();
			PtCntUserRoleInfo curuserRoleInfo;
			METHODS.PtCntUserRoleInfo_Read(os,out curuserRoleInfo);
			receiver.On_LS2C_RequestSomeUserDataOK_Send1(onesendorder,curuserOrder,curuserRoleInfo,sessionID);
		}
		
		static public void __parse_LS2C_RequestSomeUserDataOK_Send3(IReceiveRequest receiver,OutStream os,int sessionID)
		{
			//default implements;
			int onesendorder=os.ReadInt();
			int curuserOrder=os.ReadInt();
			// Send3 and Send5 read a wanttocontinue byte before their list, while Send1 has none,
			// so the three layouts differ after the two order ints.
			byte wanttocontinue=os.ReadByte();
			PtCntUserBuildList curuserBuildList;
			METHODS.PtCntUserBuildList_Read(os,out curuserBuildList);
			receiver.On_LS2C_RequestSomeUserDataOK_Send3(onesendorder,curuserOrder,wanttocontinue,curuserBuildList,sessionID);
		}
		
		static public void __parse_LS2C_RequestSomeUserDataOK_Send5(IReceiveRequest receiver,OutStream os,int sessionID)
		{
			//default implements;
			int onesendorder=os.ReadInt();
			int curuserOrder=os.ReadInt();
			byte wanttocontinue=os.ReadByte();
			PtCntUserDebrisList curuserDebrisList;
			METHODS.PtCntUserDebrisList_Read(os,out curuserDebrisList);
			receiver.On_LS2C_RequestSomeUserDataOK_Send5(onesendorder,curuserOrder,wanttocontinue,curuserDebrisList,sessionID);
		}
		
		static public void __parse_LS2C_RequestSomeUserDataOK_SendOver(IReceiveRequest receiver,OutStream os,int sessionID)
		{
			//default implements;
			int okusernum=os.ReadInt();
			int failusernum=os.ReadInt();
			string requestfor=os.ReadString();
			receiver.On_LS2C_RequestSomeUserDataOK_SendOver(okusernum,failusernum,requestfor,sessionID);
		}
		
		/// <summary>
		/// When the tag is not one of the five handled, Parse returns false without calling the
		/// receiver; otherwise it runs the parser and returns true. The tags are not consecutive
		/// (1046 and 1328 sit among the 122x values), so each reply needs its own explicit case.
		/// </summary>
		static public bool Parse(IReceiveRequest receiver,byte[] stream,int sessionID)
		{
			OutStream os=new OutStream(stream);
			short tag=0;
			  tag=os.ReadShort();
			  switch(tag)
			  {
			  case 1227:
			  	__parse_LS2C_RequestSomeUserDataFail(receiver,os,sessionID);
			  	return true;
			  case 1228:
			  	__parse_LS2C_RequestSomeUserDataOK_Send1(receiver,os,sessionID);
			  	return true;
			  case 1046:
			  	__parse_LS2C_RequestSomeUserDataOK_Send3(receiver,os,sessionID);
			  	return true;
			  case 1328:
			  	__parse_LS2C_RequestSomeUserDataOK_Send5(receiver,os,sessionID);
			  	return true;
			  case 1231:
			  	__parse_LS2C_RequestSomeUserDataOK_SendOver(receiver,os,sessionID);
			  	return true;
			  default:
			  	return false;
			  }
		}
	}
}
