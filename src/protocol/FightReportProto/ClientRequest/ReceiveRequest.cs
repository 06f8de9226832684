/*
 * Decodes incoming fight report messages for an IReceiveRequest. Parse reads the leading short
 * code from a new VirtualWorld.OutStream and passes that same stream to one __parse_ method. That
 * method reads the remaining fields in order and calls the receiver's matching On_ method, with
 * the caller's sessionID appended. Codes outside the switch make Parse return false without
 * calling the receiver.
 */
namespace protocol
{
	namespace FightReportProto
	{
		namespace ClientRequest
		{
			public sealed class ReceiveRequest
			{				
				public ReceiveRequest()
				{
				}
				
				public static void __parse_BS2C_HasOfflineFightOccupy(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					string notifyTime;
					notifyTime=os.ReadString();
					PtCntUserFightReportList fightReportList;
					METHODS.PtCntUserFightReportList_Read(os,out fightReportList);
					receiver.On_BS2C_HasOfflineFightOccupy(notifyTime,fightReportList,sessionID);
				}
				
				/// <summary>
				/// pageno and pagenum are each one byte, so both range from 0 to 255. They are read
				/// before the list, which METHODS.PtCntUserFightReportList_Read then consumes.
				/// </summary>
				public static void __parse_BS2C_GetMyFightReportListOK(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					byte pageno;
					pageno=os.ReadByte();
					byte pagenum;
					pagenum=os.ReadByte();
					PtCntUserFightReportList reportlist;
					METHODS.PtCntUserFightReportList_Read(os,out reportlist);
					receiver.On_BS2C_GetMyFightReportListOK(pageno,pagenum,reportlist,sessionID);
				}
				
				public static void __parse_BS2C_GetMyFightReportListFail(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					PtKeyValueInfo retinfo;
					METHODS.PtKeyValueInfo_Read(os,out retinfo);
					byte pageno;
					pageno=os.ReadByte();
					receiver.On_BS2C_GetMyFightReportListFail(retinfo,pageno,sessionID);
				}
				
				/// <summary>
				/// The whole message is one report structure, and its layout is defined by
				/// METHODS.PtCntUserFightReportInfo_Read.
				/// </summary>
				public static void __parse_BS2C_HasAddOneFightReport(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					PtCntUserFightReportInfo newreport;
					METHODS.PtCntUserFightReportInfo_Read(os,out newreport);
					receiver.On_BS2C_HasAddOneFightReport(newreport,sessionID);
				}
				
				/// <summary>
				/// Reads notifyTime, fightLogID, backState and forFightTime, in that order. Reading
				/// forFightTime before the byte backState would misalign every later field.
				/// </summary>
				public static void __parse_LS2C_NotifyModFightBackState(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					string notifyTime;
					notifyTime=os.ReadString();
					int fightLogID;
					fightLogID=os.ReadInt();
					byte backState;
					backState=os.ReadByte();
					string forFightTime;
					forFightTime=os.ReadString();
					receiver.On_LS2C_NotifyModFightBackState(notifyTime,fightLogID,backState,forFightTime,sessionID);
				}
				
				/// <summary>
				/// Returns true only when one of the five listed codes matched and the receiver was
				/// called.
				/// </summary>
				public static bool Parse(IReceiveRequest receiver,byte[] stream,int sessionID)
				{
					VirtualWorld.OutStream os=new VirtualWorld.OutStream(stream);
					short ord=0;
					ord=os.ReadShort();
					switch(ord)
					{
						 case 1269:
						__parse_BS2C_HasOfflineFightOccupy(receiver,os,sessionID);
						return true;
						case 1236:
						__parse_BS2C_GetMyFightReportListOK(receiver,os,sessionID);
						return true;
						case 1237:
						__parse_BS2C_GetMyFightReportListFail(receiver,os,sessionID);
						return true;
						case 1240:
						__parse_BS2C_HasAddOneFightReport(receiver,os,sessionID);
						return true;
						case 1358:
						__parse_LS2C_NotifyModFightBackState(receiver,os,sessionID);
						return true;
						default:break;
					}
					return false;
				}
			}
		}
	}
}
