/*
 * Decodes battle replies, covering ranked fights, one-to-one requests and Tuitu fights, into
 * IReceiveRequest callbacks. Parse reads a short message number from a new VirtualWorld.OutStream
 * and switches on it. The selected __parse_ method then reads its fields in wire order, using
 * METHODS readers for nested records, before calling the receiver's On_ method with the caller's
 * sessionID. Nothing is kept between calls; within one call the stream position is the only shared
 * state.
 */
namespace protocol
{
	namespace FightProto
	{
		namespace ClientRequest
		{
			/// <summary>
			/// Decodes battle replies and passes each one to the receiver.
			/// </summary>
			public sealed class ReceiveRequest
			{				
				/// <summary>
				/// The constructor does nothing. Every other member is static, so Parse is called
				/// on the type itself.
				/// </summary>
				public ReceiveRequest()
				{
				}
				
				/// <summary>
				/// The string notifyTime is read before the int userID, and the callback gets them
				/// in that order.
				/// </summary>
				public static void __parse_LS2C_ProtectCanceled(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					string notifyTime;
					notifyTime=os.ReadString();
					int userID;
					userID=os.ReadInt();
					receiver.On_LS2C_ProtectCanceled(notifyTime,userID,sessionID);
				}
				
				/// <summary>
				/// A fixed-width int header comes before the nested role-info record, and that
				/// record is read last.
				/// </summary>
				public static void __parse_LS2C_FightRequestOK(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					int protoOrd;
					protoOrd=os.ReadInt();
					int matchedUserID;
					matchedUserID=os.ReadInt();
					int forFightTime;
					forFightTime=os.ReadInt();
					PtCntUserRoleInfo matchedUserRoleInfo;
					METHODS.PtCntUserRoleInfo_Read(os,out matchedUserRoleInfo);
					receiver.On_LS2C_FightRequestOK(protoOrd,matchedUserID,forFightTime,matchedUserRoleInfo,sessionID);
				}
				
				/// <summary>
				/// The error record comes first, then protoOrd. FightOneRequestFail below reads the
				/// same layout.
				/// </summary>
				public static void __parse_LS2C_FightRequestFail(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					PtKeyValueInfo retInfo;
					METHODS.PtKeyValueInfo_Read(os,out retInfo);
					int protoOrd;
					protoOrd=os.ReadInt();
					receiver.On_LS2C_FightRequestFail(retInfo,protoOrd,sessionID);
				}
				
				/// <summary>
				/// After the error record come matchedUserID as an int and videoName as a string.
				/// </summary>
				public static void __parse_LS2C_FightOverFail(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					PtKeyValueInfo retInfo;
					METHODS.PtKeyValueInfo_Read(os,out retInfo);
					int matchedUserID;
					matchedUserID=os.ReadInt();
					string videoName;
					videoName=os.ReadString();
					receiver.On_LS2C_FightOverFail(retInfo,matchedUserID,videoName,sessionID);
				}
				
				/// <summary>
				/// The win flag is a byte. Both score changes are ints and can be negative.
				/// </summary>
				public static void __parse_LS2C_FightOverOK(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					int fightUserID;
					fightUserID=os.ReadInt();
					string fightUserRoleName;
					fightUserRoleName=os.ReadString();
					byte fightUserIsWin;
					fightUserIsWin=os.ReadByte();
					int fightUserScoreChange;
					fightUserScoreChange=os.ReadInt();
					int matchedUserID;
					matchedUserID=os.ReadInt();
					int matchedUserScoreChange;
					matchedUserScoreChange=os.ReadInt();
					byte videoLevel;
					videoLevel=os.ReadByte();
					int videoID;
					videoID=os.ReadInt();
					receiver.On_LS2C_FightOverOK(fightUserID,fightUserRoleName,fightUserIsWin,fightUserScoreChange,matchedUserID,matchedUserScoreChange,videoLevel,videoID,sessionID);
				}
				
				/// <summary>
				/// Same as FightOverOK except that the role name is missing. The two parsers are
				/// not interchangeable.
				/// </summary>
				public static void __parse_LS2C_NotifyFightTimeOutOver(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					int fightUserID;
					fightUserID=os.ReadInt();
					byte fightUserIsWin;
					fightUserIsWin=os.ReadByte();
					int fightUserScoreChange;
					fightUserScoreChange=os.ReadInt();
					int matchedUserID;
					matchedUserID=os.ReadInt();
					int matchedUserScoreChange;
					matchedUserScoreChange=os.ReadInt();
					byte videoLevel;
					videoLevel=os.ReadByte();
					int videoID;
					videoID=os.ReadInt();
					receiver.On_LS2C_NotifyFightTimeOutOver(fightUserID,fightUserIsWin,fightUserScoreChange,matchedUserID,matchedUserScoreChange,videoLevel,videoID,sessionID);
				}
				
				/// <summary>
				/// The body is only the target's role-info record, read by
				/// METHODS.PtCntUserRoleInfo_Read.
				/// </summary>
				public static void __parse_LS2C_FightOneRequestOK(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					PtCntUserRoleInfo targetUserRoleInfo;
					METHODS.PtCntUserRoleInfo_Read(os,out targetUserRoleInfo);
					receiver.On_LS2C_FightOneRequestOK(targetUserRoleInfo,sessionID);
				}
				
				/// <summary>
				/// Error record, then protoOrd as an int.
				/// </summary>
				public static void __parse_LS2C_FightOneRequestFail(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					PtKeyValueInfo retInfo;
					METHODS.PtKeyValueInfo_Read(os,out retInfo);
					int protoOrd;
					protoOrd=os.ReadInt();
					receiver.On_LS2C_FightOneRequestFail(retInfo,protoOrd,sessionID);
				}
				
				/// <summary>
				/// canUseCash is a single byte read after the two int ids.
				/// </summary>
				public static void __parse_LS2C_TuituFightRequestFail(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					PtKeyValueInfo retInfo;
					METHODS.PtKeyValueInfo_Read(os,out retInfo);
					int tuituID;
					tuituID=os.ReadInt();
					int pointID;
					pointID=os.ReadInt();
					byte canUseCash;
					canUseCash=os.ReadByte();
					receiver.On_LS2C_TuituFightRequestFail(retInfo,tuituID,pointID,canUseCash,sessionID);
				}
				
				/// <summary>
				/// isForeign is a byte read between the two ids. The beast info record comes last.
				/// </summary>
				public static void __parse_LS2C_TuituFightRequestOK(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					int userID;
					userID=os.ReadInt();
					int tuituID;
					tuituID=os.ReadInt();
					byte isForeign;
					isForeign=os.ReadByte();
					int pointID;
					pointID=os.ReadInt();
					int forceCommandPointID;
					forceCommandPointID=os.ReadInt();
					int forFightTime;
					forFightTime=os.ReadInt();
					int tuituScore;
					tuituScore=os.ReadInt();
					PtCntUserBeastInfo tuituRandBeastInfo;
					METHODS.PtCntUserBeastInfo_Read(os,out tuituRandBeastInfo);
					receiver.On_LS2C_TuituFightRequestOK(userID,tuituID,isForeign,pointID,forceCommandPointID,forFightTime,tuituScore,tuituRandBeastInfo,sessionID);
				}
				
				/// <summary>
				/// The point id is named pointId here and is passed as the callback's third
				/// argument.
				/// </summary>
				public static void __parse_LS2C_TuituFightOverFail(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					PtKeyValueInfo retInfo;
					METHODS.PtKeyValueInfo_Read(os,out retInfo);
					int tuituID;
					tuituID=os.ReadInt();
					int pointId;
					pointId=os.ReadInt();
					receiver.On_LS2C_TuituFightOverFail(retInfo,tuituID,pointId,sessionID);
				}
				
				/// <summary>
				/// The time-out variant below reads exactly this field sequence under a different
				/// message number.
				/// </summary>
				public static void __parse_LS2C_TuituFightOverOK(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					int tuituID;
					tuituID=os.ReadInt();
					int pointID;
					pointID=os.ReadInt();
					byte fightResult;
					fightResult=os.ReadByte();
					int getRoleExp;
					getRoleExp=os.ReadInt();
					byte afterRoleLevel;
					afterRoleLevel=os.ReadByte();
					int afterRoleExp;
					afterRoleExp=os.ReadInt();
					int tuituSilverCup;
					tuituSilverCup=os.ReadInt();
					int tuituGoldCup;
					tuituGoldCup=os.ReadInt();
					PtCntUserBeastInfo catchBeast;
					METHODS.PtCntUserBeastInfo_Read(os,out catchBeast);
					receiver.On_LS2C_TuituFightOverOK(tuituID,pointID,fightResult,getRoleExp,afterRoleLevel,afterRoleExp,tuituSilverCup,tuituGoldCup,catchBeast,sessionID);
				}
				
				/// <summary>
				/// Any change to this field list must be made to TuituFightOverOK as well, or one
				/// of the two numbers will be decoded with the wrong layout.
				/// </summary>
				public static void __parse_LS2C_NotifyTuituFightTimeOutOver(IReceiveRequest receiver,VirtualWorld.OutStream os,int sessionID)
				{
					int tuituID;
					tuituID=os.ReadInt();
					int pointID;
					pointID=os.ReadInt();
					byte fightResult;
					fightResult=os.ReadByte();
					int getRoleExp;
					getRoleExp=os.ReadInt();
					byte afterRoleLevel;
					afterRoleLevel=os.ReadByte();
					int afterRoleExp;
					afterRoleExp=os.ReadInt();
					int tuituSilverCup;
					tuituSilverCup=os.ReadInt();
					int tuituGoldCup;
					tuituGoldCup=os.ReadInt();
					PtCntUserBeastInfo catchBeast;
					METHODS.PtCntUserBeastInfo_Read(os,out catchBeast);
					receiver.On_LS2C_NotifyTuituFightTimeOutOver(tuituID,pointID,fightResult,getRoleExp,afterRoleLevel,afterRoleExp,tuituSilverCup,tuituGoldCup,catchBeast,sessionID);
				}
				
				/// <summary>
				/// Dispatches on the leading short and returns false for numbers outside this set.
				/// </summary>
				public static bool Parse(IReceiveRequest receiver,byte[] stream,int sessionID)
				{
					// A new stream is created per call, so no earlier message's position is
					// reused.
					VirtualWorld.OutStream os=new VirtualWorld.OutStream(stream);
					// The initial 0 is always overwritten by the header read before the switch
					// runs.
					short ord=0;
					ord=os.ReadShort();
					// Case values are not in numeric order (1225 comes first, 1270 sits between
					// 1224 and 1248). Since every value is distinct, the order has no effect on
					// matching.
					switch(ord)
					{
						 case 1225:
						__parse_LS2C_ProtectCanceled(receiver,os,sessionID);
						return true;
						case 1210:
						__parse_LS2C_FightRequestOK(receiver,os,sessionID);
						return true;
						case 1211:
						__parse_LS2C_FightRequestFail(receiver,os,sessionID);
						return true;
						case 1223:
						__parse_LS2C_FightOverFail(receiver,os,sessionID);
						return true;
						case 1224:
						__parse_LS2C_FightOverOK(receiver,os,sessionID);
						return true;
						case 1270:
						__parse_LS2C_NotifyFightTimeOutOver(receiver,os,sessionID);
						return true;
						case 1248:
						__parse_LS2C_FightOneRequestOK(receiver,os,sessionID);
						return true;
						case 1250:
						__parse_LS2C_FightOneRequestFail(receiver,os,sessionID);
						return true;
						case 1252:
						__parse_LS2C_TuituFightRequestFail(receiver,os,sessionID);
						return true;
						case 1253:
						__parse_LS2C_TuituFightRequestOK(receiver,os,sessionID);
						return true;
						case 1265:
						__parse_LS2C_TuituFightOverFail(receiver,os,sessionID);
						return true;
						case 1266:
						__parse_LS2C_TuituFightOverOK(receiver,os,sessionID);
						return true;
						// Pairs with the Tuitu fight-over reply above. It has the same body and a
						// separate callback.
						case 1271:
						__parse_LS2C_NotifyTuituFightTimeOutOver(receiver,os,sessionID);
						return true;
						// Breaking out of the switch reaches return false without calling the
						// receiver.
						default:break;
					}
					return false;
				}
			}
		}
	}
}
