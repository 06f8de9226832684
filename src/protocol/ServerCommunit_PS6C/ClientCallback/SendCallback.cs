/*
 * Builds the C2PS and C2PAS messages as byte arrays. Each call uses a fresh InStream, writes a
 * request id short, then writes the arguments in order.
 */
using VirtualWorld;

namespace protocol.ServerCommunit_PS6C.ClientCallback
{
    /// <summary>
    /// Builds the requests: id short, then the parameters in order.
    /// </summary>
    public class SendCallback
    {
        /// <summary>
        /// msgdata is written as a PtByteList after the svrtype short.
        /// </summary>
        static public byte[] C2PS_CommunitToServer(short svrtype,PtByteList msgdata)
        {
            InStream IS = new InStream();
            IS.WriteShort(1004);
            IS.WriteShort(svrtype);
            METHODS.PtByteList_Write(IS, msgdata);
            return IS.GetByteStream();
        }
        /// <summary>
        /// Carries only the id, because this message has no body; the same holds for
        /// C2PAS_AllocEntryPS.
        /// </summary>
        static public byte[] C2PS_ActivePingCnt()
        {
            InStream IS = new InStream();
            IS.WriteShort(1006);
            return IS.GetByteStream();
        }
        static public byte[] C2PAS_AllocEntryPS()
        {
            InStream IS = new InStream();
            IS.WriteShort(1603);
            return IS.GetByteStream();
        }
        /// <summary>
        /// xcode is written as a string, the same type that the PS2C_SendReconnXcode reply
        /// delivers.
        /// </summary>
        static public byte[] C2PS_ReconnUseXcode(int userid,string xcode,long lastsvrmsgno)
        {
            InStream IS = new InStream();
            IS.WriteShort(1951);
            IS.WriteInt(userid);
            IS.WriteString(xcode);
            IS.WriteLong(lastsvrmsgno);
            return IS.GetByteStream();
        }
    }
}
