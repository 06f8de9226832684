/*
 * Decodes task and guide replies from raw bytes and hands each one to an IReceiveRequest. Parse
 * wraps the array in an OutStream, reads the leading short code and switches to the matching
 * __parse_ method. That method reads the remaining fields in a fixed order and calls the
 * receiver's On_ method with them plus the caller's sessionID. No state is kept between calls, and
 * a code not listed here makes Parse return false without calling the receiver.
 */
using VirtualWorld;
using protocol.Common.ClientRequest;

namespace protocol.TaskProto.ClientRequest
{
    public sealed class ReceiveRequest
    {
        // Begin protocol handlers_ definations ...
        
        public static void __parse_LS2C_HasOneTaskFinished( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            
                // The whole payload is one PtCntUserTaskInfo, filled by the shared METHODS reader
                // through an out parameter. The appear reply below has the same layout.
                PtCntUserTaskInfo TaskInfo;
                METHODS.PtCntUserTaskInfo_Read(os, out TaskInfo);
                
            
            receiver.On_LS2C_HasOneTaskFinished(TaskInfo, sessionID);
        }
        
        public static void __parse_LS2C_HasOneTaskAppear( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            
                PtCntUserTaskInfo TaskInfo;
                METHODS.PtCntUserTaskInfo_Read(os, out TaskInfo);
                
            
            receiver.On_LS2C_HasOneTaskAppear(TaskInfo, sessionID);
        }
        
        public static void __parse_LS2C_GetTaskListFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            
                // Fail replies start with a PtKeyValueInfo error record and then echo the request
                // field. These reads must stay in this order, or both values come out wrong.
                PtKeyValueInfo errInfo;
                METHODS.PtKeyValueInfo_Read(os, out errInfo);
                 byte tasktype= os.ReadByte();
                
            
            receiver.On_LS2C_GetTaskListFail(errInfo,tasktype, sessionID);
        }
        
        public static void __parse_LS2C_GetTaskListOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
             // Unlike the Fail reply, the OK reply puts the task-type byte before its data, which
             // here is a PtCntUserTaskList.
             byte tasktype= os.ReadByte();
            
                PtCntUserTaskList TaskList;
                METHODS.PtCntUserTaskList_Read(os, out TaskList);
                
            
            receiver.On_LS2C_GetTaskListOK(tasktype,TaskList, sessionID);
        }
        
        public static void __parse_LS2C_DirectFinishTaskFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            
                PtKeyValueInfo errInfo;
                METHODS.PtKeyValueInfo_Read(os, out errInfo);
                 int taskid= os.ReadInt();
                
            
            receiver.On_LS2C_DirectFinishTaskFail(errInfo,taskid, sessionID);
        }
        
        public static void __parse_LS2C_DirectFinishTaskOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
             // Success carries only the task ID, with no error record to read first.
             int taskid= os.ReadInt();
            
            
            receiver.On_LS2C_DirectFinishTaskOK(taskid, sessionID);
        }
        
        public static void __parse_LS2C_TakeTaskAwardFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            
                PtKeyValueInfo ptErr;
                METHODS.PtKeyValueInfo_Read(os, out ptErr);
                 // The award Fail reply echoes the task ID as an int after the error record,
                 // matching the int the award builder wrote.
                 int taskId= os.ReadInt();
                
            
            receiver.On_LS2C_TakeTaskAwardFail(ptErr,taskId, sessionID);
        }
        
        public static void __parse_LS2C_TakeTaskAwardOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
             int taskId= os.ReadInt();
            
            
            receiver.On_LS2C_TakeTaskAwardOK(taskId, sessionID);
        }
        
        public static void __parse_LS2C_RecNewGuidePosFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            
                PtKeyValueInfo ptErr;
                METHODS.PtKeyValueInfo_Read(os, out ptErr);
                 // The guide position comes back as a short, the same width the guide builder
                 // wrote.
                 short newGuidePos= os.ReadShort();
                
            
            receiver.On_LS2C_RecNewGuidePosFail(ptErr,newGuidePos, sessionID);
        }
        
        public static void __parse_LS2C_RecNewGuidePosOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
             short newGuidePos= os.ReadShort();
            
            
            receiver.On_LS2C_RecNewGuidePosOK(newGuidePos, sessionID);
        }
        
        public static void __parse_LS2C_PresentTroop4NewGuideFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            
                PtKeyValueInfo ptErr;
                METHODS.PtKeyValueInfo_Read(os, out ptErr);
                 // The two ints come in the builder's order: troop item ID, then count.
                 int troopItemID= os.ReadInt();
                
                 int presentNum= os.ReadInt();
                
                
            
            receiver.On_LS2C_PresentTroop4NewGuideFail(ptErr,troopItemID,presentNum, sessionID);
        }
        
        public static void __parse_LS2C_PresentTroop4NewGuideOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
             int troopItemID= os.ReadInt();
            
             int presentNum= os.ReadInt();
            
             // Only the OK reply carries this third int, which is passed on as resLeft.
             int resLeft= os.ReadInt();
            
            
            receiver.On_LS2C_PresentTroop4NewGuideOK(troopItemID,presentNum,resLeft, sessionID);
        }
        
        // End   protocol handlers_ defination .
        
        public static bool Parse(IReceiveRequest receiver, byte[] stream, int sessionID)
        {
            // Each call gets its own reader over the given array, so nothing carries over from an
            // earlier message.
            OutStream OS = new OutStream(stream);
            
            short TypeOffset = 0;
            // This short is the message code, and every handler below starts reading at the field
            // after it.
            TypeOffset = OS.ReadShort();
            // For example, a stream starting with 2162 goes to the task list OK handler. That
            // handler reads a byte and then a PtCntUserTaskList, calls the receiver, and Parse
            // returns true.
            switch (TypeOffset)
            {
            case 2159:
               __parse_LS2C_HasOneTaskFinished( receiver,OS, sessionID );
               return true;

            case 2225:
               __parse_LS2C_HasOneTaskAppear( receiver,OS, sessionID );
               return true;

            case 2161:
               __parse_LS2C_GetTaskListFail( receiver,OS, sessionID );
               return true;

            case 2162:
               __parse_LS2C_GetTaskListOK( receiver,OS, sessionID );
               return true;

            case 2164:
               __parse_LS2C_DirectFinishTaskFail( receiver,OS, sessionID );
               return true;

            case 2165:
               __parse_LS2C_DirectFinishTaskOK( receiver,OS, sessionID );
               return true;

            case 2249:
               __parse_LS2C_TakeTaskAwardFail( receiver,OS, sessionID );
               return true;

            case 2250:
               __parse_LS2C_TakeTaskAwardOK( receiver,OS, sessionID );
               return true;

            case 1611:
               __parse_LS2C_RecNewGuidePosFail( receiver,OS, sessionID );
               return true;

            case 1612:
               __parse_LS2C_RecNewGuidePosOK( receiver,OS, sessionID );
               return true;

            case 1302:
               __parse_LS2C_PresentTroop4NewGuideFail( receiver,OS, sessionID );
               return true;

            case 1303:
               __parse_LS2C_PresentTroop4NewGuideOK( receiver,OS, sessionID );
               return true;

            // An unknown code returns false with only the code consumed and no receiver call.
            default: return false;
            }
        }
    }
}
