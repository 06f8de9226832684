/*
 * Decodes fight-video replies and passes their fields to an IReceiveRequest. Parse reads the
 * leading short code and dispatches to one __parse_ method per reply. Each method reads its fields
 * in order with OutStream and the METHODS list readers, then calls the matching On_ method with
 * the sessionID. Upload and download replies echo the user ID and video name, while check replies
 * return lists.
 */
using VirtualWorld;
using protocol.Common.ClientRequest;

namespace protocol.UpDownProto.ClientRequest
{
    public sealed class ReceiveRequest
    {
        // Begin protocol handlers_ definations ...
        
        public static void __parse_UDS2C_UploadFightVideoOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
             // The upload OK reply has no error record, only the echoed user ID and name.
             int matchedUserID= os.ReadInt();
            
             string videoName= os.ReadString();
            
            
            receiver.On_UDS2C_UploadFightVideoOK(matchedUserID,videoName, sessionID);
        }
        
        public static void __parse_UDS2C_UploadFightVideoFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            
                PtKeyValueInfo errInfo;
                METHODS.PtKeyValueInfo_Read(os, out errInfo);
                 // After the error record come the same user ID and name the upload request sent.
                 int matchedUserID= os.ReadInt();
                
                 string videoName= os.ReadString();
                
                
            
            receiver.On_UDS2C_UploadFightVideoFail(errInfo,matchedUserID,videoName, sessionID);
        }
        
        public static void __parse_UDS2C_CheckFightVideoOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            
                PtKeyValueList checkResults;
                // The entire payload is one PtKeyValueList of check results.
                METHODS.PtKeyValueList_Read(os, out checkResults);
                
            
            receiver.On_UDS2C_CheckFightVideoOK(checkResults, sessionID);
        }
        
        public static void __parse_UDS2C_CheckFightVideoFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            
                PtKeyValueInfo errInfo;
                METHODS.PtKeyValueInfo_Read(os, out errInfo);
                
                // After the error record comes a PtStringList, which is handed on as failVidLst.
                PtStringList failVidLst;
                METHODS.PtStringList_Read(os, out failVidLst);
                
            
            receiver.On_UDS2C_CheckFightVideoFail(errInfo,failVidLst, sessionID);
        }
        
        public static void __parse_UDS2C_DownloadFightVideoOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
             int launchUserID= os.ReadInt();
            
             string videoName= os.ReadString();
            
                // The video bytes are read last, after the user ID and name. This is the same int,
                // string, byte-list layout the upload request writes.
                PtByteList videoContext;
                METHODS.PtByteList_Read(os, out videoContext);
                
            
            receiver.On_UDS2C_DownloadFightVideoOK(launchUserID,videoName,videoContext, sessionID);
        }
        
        public static void __parse_UDS2C_DownloadFightVideoFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            
                PtKeyValueInfo errInfo;
                METHODS.PtKeyValueInfo_Read(os, out errInfo);
                 int launchUserID= os.ReadInt();
                
                 string videoName= os.ReadString();
                
                
            
            receiver.On_UDS2C_DownloadFightVideoFail(errInfo,launchUserID,videoName, sessionID);
        }
        
        // End   protocol handlers_ defination .
        
        public static bool Parse(IReceiveRequest receiver, byte[] stream, int sessionID)
        {
            // Each call creates its own reader over the array.
            OutStream OS = new OutStream(stream);
            
            short TypeOffset = 0;
            TypeOffset = OS.ReadShort();
            // Case order has no effect here. 1396 and 1397 are listed after 1398 and 1399, yet
            // each code still reaches its own handler.
            switch (TypeOffset)
            {
            case 1388:
               __parse_UDS2C_UploadFightVideoOK( receiver,OS, sessionID );
               return true;

            case 1392:
               __parse_UDS2C_UploadFightVideoFail( receiver,OS, sessionID );
               return true;

            case 1398:
               __parse_UDS2C_CheckFightVideoOK( receiver,OS, sessionID );
               return true;

            case 1399:
               __parse_UDS2C_CheckFightVideoFail( receiver,OS, sessionID );
               return true;

            case 1396:
               __parse_UDS2C_DownloadFightVideoOK( receiver,OS, sessionID );
               return true;

            case 1397:
               __parse_UDS2C_DownloadFightVideoFail( receiver,OS, sessionID );
               return true;

            // Unknown codes return false, with no receiver call.
            default: return false;
            }
        }
    }

}
