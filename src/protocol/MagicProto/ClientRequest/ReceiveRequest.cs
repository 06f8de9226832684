/*
 * Decodes the server's magic practice and upgrade replies and delivers each one to an
 * IReceiveRequest. Parse reads a short tag from the front of the buffer and picks one of sixteen
 * parsers. Each parser reads its fields in a fixed order, then makes a single receiver call that
 * also carries sessionID unchanged. Every Fail message starts with a PtKeyValueInfo read through
 * METHODS followed by an int retCode. OK messages start with protoOrd, except
 * MagicPracticeAccelerateOK. Every tag written by MagicProto SendCallback is absent from the
 * switch, so passing an outgoing message to Parse returns false.
 */
using VirtualWorld;
namespace protocol.MagicProto.ClientRequest
{
	/// <summary>
	/// 法术地下室功能：消息请求解析器;
	/// </summary>
	public sealed class ReceiveRequest
	{
		public ReceiveRequest()
		{
		}
		static public void __parse_LS2C_MagicPracticeAddFail(IReceiveRequest receiver,OutStream os,int sessionID)
		{
			//default implements;
			PtKeyValueInfo keyvalue;
			METHODS.PtKeyValueInfo_Read(os,out keyvalue);
			// retCode is read right after keyvalue. The practice add, finish and cancel failures
			// then carry protoOrd and the building ID.
			int retCode=os.ReadInt();
			int protoOrd=os.ReadInt();
			int curbuildID=os.ReadInt();
			receiver.On_LS2C_MagicPracticeAddFail(keyvalue,retCode,protoOrd,curbuildID,sessionID);
		}
		
		static public void __parse_LS2C_MagicPracticeAddOK(IReceiveRequest receiver,OutStream os,int sessionID)
		{
			//default implements;
			int protoOrd=os.ReadInt();
			int curbuildID=os.ReadInt();
			int curuserID=os.ReadInt();
			// curPfRecordID and maxPracticeNum are single bytes, and consumeResType is read as an
			// int, whereas the cancel messages carry their resource type as a byte.
			byte curPfRecordID=os.ReadByte();
			string endPracticeTime=os.ReadString();
			byte maxPracticeNum=os.ReadByte();
			int consumeResType=os.ReadInt();
			int consumeResNum=os.ReadInt();
			// The receiver runs only after the last field is read. If a read throws, nothing is
			// delivered and the exception reaches Parse's caller, since no code here catches it.
			receiver.On_LS2C_MagicPracticeAddOK(protoOrd,curbuildID,curuserID,curPfRecordID,endPracticeTime,maxPracticeNum,consumeResType,consumeResNum,sessionID);
		}
		
		static public void __parse_LS2C_MagicPracticeFinishFail(IReceiveRequest receiver,OutStream os,int sessionID)
		{
			//default implements;
			PtKeyValueInfo keyvalue;
			METHODS.PtKeyValueInfo_Read(os,out keyvalue);
			int retCode=os.ReadInt();
			int protoOrd=os.ReadInt();
			int curbuildID=os.ReadInt();
			receiver.On_LS2C_MagicPracticeFinishFail(keyvalue,retCode,protoOrd,curbuildID,sessionID);
		}
		
		static public void __parse_LS2C_MagicPracticeFinishOK(IReceiveRequest receiver,OutStream os,int sessionID)
		{
			//default implements;
			int protoOrd=os.ReadInt();
			int curbuildID=os.ReadInt();
			int finishMagicItemID=os.ReadInt();
			int finishMagicNum=os.ReadInt();
			string finishPracticeTime=os.ReadString();
			receiver.On_LS2C_MagicPracticeFinishOK(protoOrd,curbuildID,finishMagicItemID,finishMagicNum,finishPracticeTime,sessionID);
		}
		
		static public void __parse_LS2C_MagicPracticeCancelFail(IReceiveRequest receiver,OutStream os,int sessionID)
		{
			//default implements;
			PtKeyValueInfo keyvalue;
			METHODS.PtKeyValueInfo_Read(os,out keyvalue);
			int retCode=os.ReadInt();
			int protoOrd=os.ReadInt();
			int curbuildID=os.ReadInt();
			// A cancel failure still carries the backRescType byte and backRescNum int after the
			// building ID.
			byte backRescType=os.ReadByte();
			int backRescNum=os.ReadInt();
			receiver.On_LS2C_MagicPracticeCancelFail(keyvalue,retCode,protoOrd,curbuildID,backRescType,backRescNum,sessionID);
		}
		
		static public void __parse_LS2C_MagicPracticeCancelOK(IReceiveRequest receiver,OutStream os,int sessionID)
		{
			//default implements;
			int protoOrd=os.ReadInt();
			int curbuildID=os.ReadInt();
			int cancelMagicItemID=os.ReadInt();
			int cancelMagicNum=os.ReadInt();
			string cancelPracticeTime=os.ReadString();
			receiver.On_LS2C_MagicPracticeCancelOK(protoOrd,curbuildID,cancelMagicItemID,cancelMagicNum,cancelPracticeTime,sessionID);
		}
		
		static public void __parse_LS2C_MagicPracticeAccelerateFail(IReceiveRequest receiver,OutStream os,int sessionID)
		{
			//default implements;
			PtKeyValueInfo keyvalue;
			METHODS.PtKeyValueInfo_Read(os,out keyvalue);
			int retCode=os.ReadInt();
			// Accelerate failures send the end time string and a cash int in place of protoOrd and
			// building; the upgrade accelerate failure uses the same layout.
			string endPracticeTime=os.ReadString();
			int accelerateCash=os.ReadInt();
			receiver.On_LS2C_MagicPracticeAccelerateFail(keyvalue,retCode,endPracticeTime,accelerateCash,sessionID);
		}
		
		/// <summary>
		/// This reply has no protoOrd: it is just two ints, addUseTime then realUseTime.
		/// </summary>
		static public void __parse_LS2C_MagicPracticeAccelerateOK(IReceiveRequest receiver,OutStream os,int sessionID)
		{
			//default implements;
			int addUseTime=os.ReadInt();
			int realUseTime=os.ReadInt();
			receiver.On_LS2C_MagicPracticeAccelerateOK(addUseTime,realUseTime,sessionID);
		}
		
		static public void __parse_LS2C_MagicUpgradeLaunchFail(IReceiveRequest receiver,OutStream os,int sessionID)
		{
			//default implements;
			PtKeyValueInfo keyvalue;
			METHODS.PtKeyValueInfo_Read(os,out keyvalue);
			int retCode=os.ReadInt();
			int protoOrd=os.ReadInt();
			receiver.On_LS2C_MagicUpgradeLaunchFail(keyvalue,retCode,protoOrd,sessionID);
		}
		
		static public void __parse_LS2C_MagicUpgradeLaunchOK(IReceiveRequest receiver,OutStream os,int sessionID)
		{
			//default implements;
			int protoOrd=os.ReadInt();
			int magicItemID=os.ReadInt();
			byte curUpgradingFlag=os.ReadByte();
			string endUpgradeTime=os.ReadString();
			// The string endUpgradeTime sits between two bytes, curUpgradingFlag and maxUpdateNum,
			// so mixing up a byte read and a string read here misaligns everything after it.
			byte maxUpdateNum=os.ReadByte();
			int consumeResType=os.ReadInt();
			int consumeResNum=os.ReadInt();
			receiver.On_LS2C_MagicUpgradeLaunchOK(protoOrd,magicItemID,curUpgradingFlag,endUpgradeTime,maxUpdateNum,consumeResType,consumeResNum,sessionID);
		}
		
		static public void __parse_LS2C_MagicUpgradeFinishFail(IReceiveRequest receiver,OutStream os,int sessionID)
		{
			//default implements;
			PtKeyValueInfo keyvalue;
			METHODS.PtKeyValueInfo_Read(os,out keyvalue);
			int retCode=os.ReadInt();
			// This is the shortest failure layout: keyvalue and retCode only, with no protoOrd.
			receiver.On_LS2C_MagicUpgradeFinishFail(keyvalue,retCode,sessionID);
		}
		
		static public void __parse_LS2C_MagicUpgradeFinishOK(IReceiveRequest receiver,OutStream os,int sessionID)
		{
			//default implements;
			int protoOrd=os.ReadInt();
			byte curProLv=os.ReadByte();
			// Here curProLv is read before maxPorLv, but MagicUpgradeAccelerateOK reads maxProLv
			// before curProLv, so the two layouts cannot share reading code as they stand.
			byte maxPorLv=os.ReadByte();
			int curMagicAttPoint=os.ReadInt();
			byte bowInfoFlag=os.ReadByte();
			int muBowNum=os.ReadInt();
			receiver.On_LS2C_MagicUpgradeFinishOK(protoOrd,curProLv,maxPorLv,curMagicAttPoint,bowInfoFlag,muBowNum,sessionID);
		}
		
		static public void __parse_LS2C_MagicUpgradeCancelFail(IReceiveRequest receiver,OutStream os,int sessionID)
		{
			//default implements;
			PtKeyValueInfo keyvalue;
			METHODS.PtKeyValueInfo_Read(os,out keyvalue);
			int retCode=os.ReadInt();
			byte backRescType=os.ReadByte();
			int backRescNum=os.ReadInt();
			receiver.On_LS2C_MagicUpgradeCancelFail(keyvalue,retCode,backRescType,backRescNum,sessionID);
		}
		
		static public void __parse_LS2C_MagicUpgradeCancelOK(IReceiveRequest receiver,OutStream os,int sessionID)
		{
			//default implements;
			int protoOrd=os.ReadInt();
			byte cancelMagicProLv=os.ReadByte();
			// A successful cancel returns only protoOrd and a single-byte level.
			receiver.On_LS2C_MagicUpgradeCancelOK(protoOrd,cancelMagicProLv,sessionID);
		}
		
		static public void __parse_LS2C_MagicUpgradeAccelerateFail(IReceiveRequest receiver,OutStream os,int sessionID)
		{
			//default implements;
			PtKeyValueInfo keyvalue;
			METHODS.PtKeyValueInfo_Read(os,out keyvalue);
			int retCode=os.ReadInt();
			string endUpgradeTime=os.ReadString();
			int accelerateCash=os.ReadInt();
			receiver.On_LS2C_MagicUpgradeAccelerateFail(keyvalue,retCode,endUpgradeTime,accelerateCash,sessionID);
		}
		
		static public void __parse_LS2C_MagicUpgradeAccelerateOK(IReceiveRequest receiver,OutStream os,int sessionID)
		{
			//default implements;
			int protoOrd=os.ReadInt();
			byte maxProLv=os.ReadByte();
			byte curProLv=os.ReadByte();
			int curMagicAttPoint=os.ReadInt();
			int realUseTime=os.ReadInt();
			byte magicBowInfoFlag=os.ReadByte();
			// magicItemID arrives last in this reply, after realUseTime and a flag byte, but
			// second in MagicUpgradeLaunchOK.
			int magicItemID=os.ReadInt();
			receiver.On_LS2C_MagicUpgradeAccelerateOK(protoOrd,maxProLv,curProLv,curMagicAttPoint,realUseTime,magicBowInfoFlag,magicItemID,sessionID);
		}
		
		/// <summary>
		/// Worked example: a buffer starting with tag 1437 goes to
		/// __parse_LS2C_MagicUpgradeLaunchOK, which reads int, int, byte, string, byte, int, int
		/// and calls On_LS2C_MagicUpgradeLaunchOK. A buffer starting with 1421 matches no case and
		/// returns false without touching the receiver. Nothing checks for bytes left after the
		/// last field, so trailing data is ignored.
		/// </summary>
		static public bool Parse(IReceiveRequest receiver,byte[] stream,int sessionID)
		{
			OutStream os=new OutStream(stream);
			short tag=0;
			  tag=os.ReadShort();
			  switch(tag)
			  {
			  case 1422:
			  	__parse_LS2C_MagicPracticeAddFail(receiver,os,sessionID);
			  	return true;
			  case 1423:
			  	__parse_LS2C_MagicPracticeAddOK(receiver,os,sessionID);
			  	return true;
			  case 1426:
			  	__parse_LS2C_MagicPracticeFinishFail(receiver,os,sessionID);
			  	return true;
			  case 1427:
			  	__parse_LS2C_MagicPracticeFinishOK(receiver,os,sessionID);
			  	return true;
			  case 1429:
			  	__parse_LS2C_MagicPracticeCancelFail(receiver,os,sessionID);
			  	return true;
			  case 1430:
			  	__parse_LS2C_MagicPracticeCancelOK(receiver,os,sessionID);
			  	return true;
			  case 1432:
			  	__parse_LS2C_MagicPracticeAccelerateFail(receiver,os,sessionID);
			  	return true;
			  case 1433:
			  	__parse_LS2C_MagicPracticeAccelerateOK(receiver,os,sessionID);
			  	return true;
			  case 1436:
			  	__parse_LS2C_MagicUpgradeLaunchFail(receiver,os,sessionID);
			  	return true;
			  case 1437:
			  	__parse_LS2C_MagicUpgradeLaunchOK(receiver,os,sessionID);
			  	return true;
			  case 1439:
			  	__parse_LS2C_MagicUpgradeFinishFail(receiver,os,sessionID);
			  	return true;
			  case 1440:
			  	__parse_LS2C_MagicUpgradeFinishOK(receiver,os,sessionID);
			  	return true;
			  case 1442:
			  	__parse_LS2C_MagicUpgradeCancelFail(receiver,os,sessionID);
			  	return true;
			  case 1443:
			  	__parse_LS2C_MagicUpgradeCancelOK(receiver,os,sessionID);
			  	return true;
			  case 1445:
			  	__parse_LS2C_MagicUpgradeAccelerateFail(receiver,os,sessionID);
			  	return true;
			  case 1446:
			  	__parse_LS2C_MagicUpgradeAccelerateOK(receiver,os,sessionID);
			  	return true;
			  default:
			  	return false;
			  }
		}
	}
}
