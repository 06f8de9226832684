// !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! 注意，本代码为自动生成代码，请不要更改 ！！！！！！！！！！！！！！！！！！！！！！！！！！
using System;

using ICSharpCode.SharpZipLib.GZip;
using VirtualWorld;

namespace protocol.AdProto.ClientRequest
{
    public sealed class ReceiveRequest
    {
        public ReceiveRequest() { }
        /// <summary>
        /// Reads the payload that follows the ID in wire order: string, byte, byte, then the ad
        /// list. It hands the decoded values and the caller's session ID to the receiver.
        /// Reordering these reads would misalign every later field.
        /// </summary>
        public static void __parse_ADS2C_GetAdListResult(IReceiveRequest receiver, OutStream os, int sessionID) {
            string adProvider;
            adProvider = os.ReadString();
            byte adType;
            adType = os.ReadByte();
            byte isBreak;
            isBreak = os.ReadByte();
            PtAdList adList;
            METHODS.PtAdList_Read(os, out adList);
            receiver.On_ADS2C_GetAdListResult(adProvider, adType, isBreak, adList, sessionID);
        }
        /// <summary>
        /// Consumes the leading short as the message ID. Only 1785 is dispatched and returns true;
        /// any other ID returns false and leaves the rest of the buffer unread.
        /// </summary>
        public static bool Parse(IReceiveRequest receiver, Byte[] stream, int sessionID) {
            OutStream os = new OutStream(stream);
            short requestID = 0;
            requestID = os.ReadShort();
            switch(requestID) {
            case 1785:
                __parse_ADS2C_GetAdListResult(receiver, os, sessionID);
                return true;
            }
            return false;
        }
    }
}
