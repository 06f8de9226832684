/*
 * Decodes PS2C and PAS2C replies and passes each one to a single IReceiveRequest callback. Parse
 * reads the id short, and the matching __parse_ method then reads the fields in wire order from
 * the same OutStream and forwards them with the sessionID. An unknown id makes Parse return false
 * without calling the receiver.
 */
using VirtualWorld;

namespace protocol.ServerCommunit_PS6C.ClientRequest
{
    /// <summary>
    /// Reads each reply (id short, then its fields in order) and passes it to the receiver.
    /// </summary>
    public sealed class ReceiveRequest
    {
        /// <summary>
        /// svrmsgno is a long read between svrtype and the byte payload. ReconnUseXcode later
        /// carries a lastsvrmsgno of the same long type.
        /// </summary>
        public static void __parse_PS2C_CommunitToClient( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            short svrtype= os.ReadShort();
            long svrmsgno= os.ReadLong();
            PtByteList msgdata;
            METHODS.PtByteList_Read(os, out msgdata);
            receiver.On_PS2C_CommunitToClient(svrtype,svrmsgno,msgdata, sessionID);
        }

        /// <summary>
        /// Reads nothing after the id, so any further bytes in the stream are ignored.
        /// </summary>
        public static void __parse_PS2C_ActivePingCntTimeOut( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            receiver.On_PS2C_ActivePingCntTimeOut( sessionID);
        }

        public static void __parse_PS2C_SendReconnXcode( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            string xcode= os.ReadString();
            receiver.On_PS2C_SendReconnXcode(xcode, sessionID);
        }

        /// <summary>
        /// The OK reply carries two message numbers, lastsvrmsgno then lastcntmsgno, both longs;
        /// the Fail reply carries only the first.
        /// </summary>
        public static void __parse_PS2C_ReconnUseXcodeOK( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            int userid= os.ReadInt();
            string xcode= os.ReadString();
            long lastsvrmsgno= os.ReadLong();
            long lastcntmsgno= os.ReadLong();
            receiver.On_PS2C_ReconnUseXcodeOK(userid,xcode,lastsvrmsgno,lastcntmsgno, sessionID);
        }

        /// <summary>
        /// errinfo comes first, followed by the userid, xcode and lastsvrmsgno that
        /// C2PS_ReconnUseXcode sends, in the same order.
        /// </summary>
        public static void __parse_PS2C_ReconnUseXcodeFail( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            PtKeyValueInfo errinfo;
            METHODS.PtKeyValueInfo_Read(os, out errinfo);
            int userid= os.ReadInt();
            string xcode= os.ReadString();
            long lastsvrmsgno= os.ReadLong();
            receiver.On_PS2C_ReconnUseXcodeFail(errinfo,userid,xcode,lastsvrmsgno, sessionID);
        }

        /// <summary>
        /// The fields arrive as name, address, port, then currver. port is read as a signed short,
        /// so its range is -32768 to 32767.
        /// </summary>
        public static void __parse_PAS2C_AllocEntryPSResult( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            string psName= os.ReadString();
            string addr= os.ReadString();
            short port= os.ReadShort();
            string currver= os.ReadString();
            receiver.On_PAS2C_AllocEntryPSResult(psName,addr,port,currver, sessionID);
        }

        public static void __parse_PAS2C_NotifyGameZoneInfo( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            string gameID= os.ReadString();
            string zoneID= os.ReadString();
            receiver.On_PAS2C_NotifyGameZoneInfo(gameID,zoneID, sessionID);
        }

        /// <summary>
        /// svrtime is read as a string, not as a number, and it comes before the server list.
        /// </summary>
        public static void __parse_PAS2C_GetMonitorInfoResult( IReceiveRequest receiver,OutStream os, int sessionID )
        {
            string svrtime= os.ReadString();
            PtServerInfoList svrlist;
            METHODS.PtServerInfoList_Read(os, out svrlist);
            receiver.On_PAS2C_GetMonitorInfoResult(svrtime,svrlist, sessionID);
        }

        /// <summary>
        /// The handled ids are not contiguous: 1005, 1007, 1604, 1950, 1954, 1955, 2503 and 3001.
        /// For example, 1950 goes to __parse_PS2C_SendReconnXcode, which reads a single string.
        /// </summary>
        public static bool Parse(IReceiveRequest receiver, byte[] stream, int sessionID)
        {
            OutStream OS = new OutStream(stream);
            short TypeOffset = OS.ReadShort();
            switch (TypeOffset)
            {
            case 1005:
               __parse_PS2C_CommunitToClient( receiver,OS, sessionID );
               return true;
            case 1007:
               __parse_PS2C_ActivePingCntTimeOut( receiver,OS, sessionID );
               return true;
            case 1604:
               __parse_PAS2C_AllocEntryPSResult( receiver,OS, sessionID );
               return true;
            case 1950:
               __parse_PS2C_SendReconnXcode( receiver,OS, sessionID );
               return true;
            case 1954:
               __parse_PS2C_ReconnUseXcodeOK( receiver,OS, sessionID );
               return true;
            case 1955:
               __parse_PS2C_ReconnUseXcodeFail( receiver,OS, sessionID );
               return true;
            case 2503:
               __parse_PAS2C_NotifyGameZoneInfo( receiver,OS, sessionID );
               return true;
            case 3001:
               __parse_PAS2C_GetMonitorInfoResult( receiver,OS, sessionID );
               return true;
            default: return false;
            }
        }
    }
}
