/*
 * Decodes troop training and upgrade replies from raw bytes and forwards their fields to an
 * IReceiveRequest. Parse reads the leading short code and switches to one __parse_ method per
 * reply. Each method reads its fields with OutStream in a fixed order and calls the matching On_
 * method with them and the sessionID passed in. Every Fail reply begins with a PtKeyValueInfo read
 * by METHODS and then echoes some request fields, while OK replies carry extra result fields
 * instead. Field widths differ between replies, so each read must match what the sender wrote, and
 * unlisted codes return false.
 */
using VirtualWorld;
using protocol.Common.ClientRequest;

namespace protocol.TroopProto.ClientRequest
{
    public sealed class ReceiveRequest
    {
        // Begin protocol handlers_ definations ...
        
        public static void __parse_LS2C_TroopTrainAddFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            
                // The error record comes first. The three ints after it echo the add request's
                // protoOrd, troop item and count, but not its building ID or time.
                PtKeyValueInfo errInfo;
                METHODS.PtKeyValueInfo_Read(os, out errInfo);
                 int protoOrd= os.ReadInt();
                
                 int troopItemID= os.ReadInt();
                
                 int addNum= os.ReadInt();
                
                
            
            receiver.On_LS2C_TroopTrainAddFail(errInfo,protoOrd,troopItemID,addNum, sessionID);
        }
        
        public static void __parse_LS2C_TroopTrainAddOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
             // The OK layout is three ints, then a byte, a string, a byte and two more ints.
             // rescID is read as a string here.
             int protoOrd= os.ReadInt();
            
             int troopItemID= os.ReadInt();
            
             int addNum= os.ReadInt();
            
             byte rescType= os.ReadByte();
            
             string rescID= os.ReadString();
            
             byte recStatus= os.ReadByte();
            
             // ResidueRes and chockNum are the last two ints, and both are passed on as read.
             int ResidueRes= os.ReadInt();
            
             int chockNum= os.ReadInt();
            
            
            // Eight decoded values go to the receiver, in the order they were read, ahead of
            // sessionID.
            receiver.On_LS2C_TroopTrainAddOK(protoOrd,troopItemID,addNum,rescType,rescID,recStatus,ResidueRes,chockNum, sessionID);
        }
        
        public static void __parse_LS2C_TroopTrainFinishFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            
                PtKeyValueInfo errInfo;
                METHODS.PtKeyValueInfo_Read(os, out errInfo);
                 // The ints after the error record echo protoOrd, troop item ID and finishNum. The
                 // building ID and finish time from the request are not echoed.
                 int protoOrd= os.ReadInt();
                
                 int troopItemID= os.ReadInt();
                
                 int finishNum= os.ReadInt();
                
                
            
            receiver.On_LS2C_TroopTrainFinishFail(errInfo,protoOrd,troopItemID,finishNum, sessionID);
        }
        
        public static void __parse_LS2C_TroopTrainFinishOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
             int protoOrd= os.ReadInt();
            
             int troopItemID= os.ReadInt();
            
             // excValue sits between the troop item ID and finishNum, so reading finishNum first
             // would swap the two ints.
             int excValue= os.ReadInt();
            
             int finishNum= os.ReadInt();
            
             // The finish time comes back as the last field, as a string.
             string trnFinishTime= os.ReadString();
            
            
            receiver.On_LS2C_TroopTrainFinishOK(protoOrd,troopItemID,excValue,finishNum,trnFinishTime, sessionID);
        }
        
        public static void __parse_LS2C_TroopTrainCancelFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            
                PtKeyValueInfo errInfo;
                METHODS.PtKeyValueInfo_Read(os, out errInfo);
                 // After the error record come protoOrd, troop item ID and cancel count, then the
                 // refund type byte and amount int. The request's time string is not echoed.
                 int protoOrd= os.ReadInt();
                
                 int troopItemID= os.ReadInt();
                
                 int cancelNum= os.ReadInt();
                
                 byte backRescType= os.ReadByte();
                
                 int backRescNum= os.ReadInt();
                
                
            
            receiver.On_LS2C_TroopTrainCancelFail(errInfo,protoOrd,troopItemID,cancelNum,backRescType,backRescNum, sessionID);
        }
        
        public static void __parse_LS2C_TroopTrainCancelOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
             int protoOrd= os.ReadInt();
            
             int troopItemID= os.ReadInt();
            
             // As in the finish OK reply, excValue is an int placed right after the troop item ID.
             int excValue= os.ReadInt();
            
             int cancelNum= os.ReadInt();
            
             // The trailing string is handed on under the name updStartTime.
             string updStartTime= os.ReadString();
            
            
            receiver.On_LS2C_TroopTrainCancelOK(protoOrd,troopItemID,excValue,cancelNum,updStartTime, sessionID);
        }
        
        public static void __parse_LS2C_TroopTrainAccelerateFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            
                PtKeyValueInfo errInfo;
                METHODS.PtKeyValueInfo_Read(os, out errInfo);
                 // Training accelerate replies carry no troop item ID. After protoOrd come the
                 // time string and the cash int.
                 int protoOrd= os.ReadInt();
                
                 string accelerateTime= os.ReadString();
                
                 // The cash int comes after the time string, the order the training accelerate
                 // builder writes.
                 int consumeCashNum= os.ReadInt();
                
                
            
            receiver.On_LS2C_TroopTrainAccelerateFail(errInfo,protoOrd,accelerateTime,consumeCashNum, sessionID);
        }
        
        public static void __parse_LS2C_TroopTrainAccelerateOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
             // Success returns protoOrd and a single cash int, curConsumeCash.
             int protoOrd= os.ReadInt();
            
             int curConsumeCash= os.ReadInt();
            
            
            receiver.On_LS2C_TroopTrainAccelerateOK(protoOrd,curConsumeCash, sessionID);
        }
        
        public static void __parse_LS2C_TroopUpgradeLaunchFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            
                PtKeyValueInfo errInfo;
                METHODS.PtKeyValueInfo_Read(os, out errInfo);
                 // The launch Fail reply echoes only protoOrd and the troop item ID.
                 int protoOrd= os.ReadInt();
                
                 int troopItemID= os.ReadInt();
                
                
            
            receiver.On_LS2C_TroopUpgradeLaunchFail(errInfo,protoOrd,troopItemID, sessionID);
        }
        
        public static void __parse_LS2C_TroopUpgradeLaunchOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
             // Same field run as the training add OK reply, minus addNum.
             int protoOrd= os.ReadInt();
            
             int troopItemID= os.ReadInt();
            
             byte rescType= os.ReadByte();
            
             // rescID is a string here, as in the training add OK reply.
             string rescID= os.ReadString();
            
             byte recStatus= os.ReadByte();
            
             int ResidueRes= os.ReadInt();
            
             int chockNum= os.ReadInt();
            
            
            receiver.On_LS2C_TroopUpgradeLaunchOK(protoOrd,troopItemID,rescType,rescID,recStatus,ResidueRes,chockNum, sessionID);
        }
        
        public static void __parse_LS2C_TroopUpgradeFinishFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            
                PtKeyValueInfo errInfo;
                METHODS.PtKeyValueInfo_Read(os, out errInfo);
                 // From here on, the upgrade replies start with the troop item ID, and none of
                 // them reads protoOrd.
                 int troopItemID= os.ReadInt();
                
                
            
            receiver.On_LS2C_TroopUpgradeFinishFail(errInfo,troopItemID, sessionID);
        }

        public static void __parse_LS2C_TroopUpgradeFinishOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
             int troopItemID= os.ReadInt();
            
             byte rescType= os.ReadByte();
            
             // excValue is a byte here, whereas the training finish and cancel replies read it as
             // an int.
             byte excValue= os.ReadByte();
            
             int recID= os.ReadInt();
            
             byte recType= os.ReadByte();
            
             int recNum= os.ReadInt();
            
            
            receiver.On_LS2C_TroopUpgradeFinishOK(troopItemID,rescType,excValue,recID,recType,recNum, sessionID);
        }
        
        public static void __parse_LS2C_TroopUpgradeCancelFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            
                PtKeyValueInfo errInfo;
                METHODS.PtKeyValueInfo_Read(os, out errInfo);
                 int troopItemID= os.ReadInt();
                
                 // The refund byte and int follow the troop item ID directly. The request's
                 // protoOrd and time string are not echoed.
                 byte backRescType= os.ReadByte();
                
                 int backRescNum= os.ReadInt();
                
                
            
            receiver.On_LS2C_TroopUpgradeCancelFail(errInfo,troopItemID,backRescType,backRescNum, sessionID);
        }
        
        public static void __parse_LS2C_TroopUpgradeCancelOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
             int troopItemID= os.ReadInt();
            
             // The cancel OK reply is just the troop item ID and a one-byte excValue.
             byte excValue= os.ReadByte();
            
            
            receiver.On_LS2C_TroopUpgradeCancelOK(troopItemID,excValue, sessionID);
        }
        
        public static void __parse_LS2C_TroopUpgradeAccelerateFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            
                PtKeyValueInfo errInfo;
                METHODS.PtKeyValueInfo_Read(os, out errInfo);
                 int troopItemID= os.ReadInt();
                
                 // The accelerate Fail reply echoes the time string and cash int in request order,
                 // after the troop item ID.
                 string accelerateTime= os.ReadString();
                
                 int consumeCashNum= os.ReadInt();
                
                
            
            receiver.On_LS2C_TroopUpgradeAccelerateFail(errInfo,troopItemID,accelerateTime,consumeCashNum, sessionID);
        }
        
        public static void __parse_LS2C_TroopUpgradeAccelerateOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
             int troopItemID= os.ReadInt();
            
             byte rescType= os.ReadByte();
            
             byte excValue= os.ReadByte();
            
             // rescID is read as an int here, unlike the string rescID of the add and launch
             // replies.
             int rescID= os.ReadInt();
            
             // curConsumeCash sits between rescID and recType, and all seven fields must be read
             // in this order.
             int curConsumeCash= os.ReadInt();
            
             byte recType= os.ReadByte();
            
             int recNum= os.ReadInt();
            
            
            receiver.On_LS2C_TroopUpgradeAccelerateOK(troopItemID,rescType,excValue,rescID,curConsumeCash,recType,recNum, sessionID);
        }
        
        // End   protocol handlers_ defination .
        
        public static bool Parse(IReceiveRequest receiver, byte[] stream, int sessionID)
        {
            // A fresh reader is created per call, so nothing persists between messages.
            OutStream OS = new OutStream(stream);
            
            short TypeOffset = 0;
            // The code short is consumed here, so each handler's first read is its first payload
            // field.
            TypeOffset = OS.ReadShort();
            // For example, 1148 selects the training finish Fail handler, which reads an error
            // record, then protoOrd, troop item ID and finishNum.
            switch (TypeOffset)
            {
            case 1141:
               __parse_LS2C_TroopTrainAddFail( receiver,OS, sessionID );
               return true;

            case 1142:
               __parse_LS2C_TroopTrainAddOK( receiver,OS, sessionID );
               return true;

            case 1148:
               __parse_LS2C_TroopTrainFinishFail( receiver,OS, sessionID );
               return true;

            // Each case calls exactly one handler and returns true. The order of the cases does
            // not affect which handler a code reaches.
            case 1153:
               __parse_LS2C_TroopTrainFinishOK( receiver,OS, sessionID );
               return true;

            case 1160:
               __parse_LS2C_TroopTrainCancelFail( receiver,OS, sessionID );
               return true;

            case 1165:
               __parse_LS2C_TroopTrainCancelOK( receiver,OS, sessionID );
               return true;

            case 1170:
               __parse_LS2C_TroopTrainAccelerateFail( receiver,OS, sessionID );
               return true;

            case 1178:
               __parse_LS2C_TroopTrainAccelerateOK( receiver,OS, sessionID );
               return true;

            case 1185:
               __parse_LS2C_TroopUpgradeLaunchFail( receiver,OS, sessionID );
               return true;

            case 1186:
               __parse_LS2C_TroopUpgradeLaunchOK( receiver,OS, sessionID );
               return true;

            case 1191:
               __parse_LS2C_TroopUpgradeFinishFail( receiver,OS, sessionID );
               return true;

            case 1192:
               __parse_LS2C_TroopUpgradeFinishOK( receiver,OS, sessionID );
               return true;

            case 1197:
               __parse_LS2C_TroopUpgradeCancelFail( receiver,OS, sessionID );
               return true;

            case 1198:
               __parse_LS2C_TroopUpgradeCancelOK( receiver,OS, sessionID );
               return true;

            case 1200:
               __parse_LS2C_TroopUpgradeAccelerateFail( receiver,OS, sessionID );
               return true;

            case 1201:
               __parse_LS2C_TroopUpgradeAccelerateOK( receiver,OS, sessionID );
               return true;

            // Any other code returns false after consuming only the code.
            default: return false;
            }
        }
    }
}
