/*
 * Encodes mail requests into byte arrays. Each method makes a fresh InStream, writes its message
 * id as a short, then its arguments in parameter order, and returns the stream's bytes. No state
 * is shared between calls, and sending the bytes is left to the caller.
 */
using VirtualWorld;

namespace protocol.MailProto.ClientCallback
{
    /// <summary>
    /// Builds the requests: id short, then the parameters in order.
    /// </summary>
    public class SendCallback
    {
        static public byte[] C2BS_GetMyMailList(byte pageno)
        {
            InStream IS = new InStream();
            IS.WriteShort(1582);
            IS.WriteByte(pageno);
            return IS.GetByteStream();
        }
        static public byte[] C2BS_DelMail(long mailid)
        {
            InStream IS = new InStream();
            IS.WriteShort(1593);
            IS.WriteLong(mailid);
            return IS.GetByteStream();
        }
        /// <summary>
        /// Id only: the clean request carries no arguments.
        /// </summary>
        static public byte[] C2BS_CleanMail()
        {
            InStream IS = new InStream();
            IS.WriteShort(1652);
            return IS.GetByteStream();
        }
        /// <summary>
        /// Same shape as C2BS_DelMail, one long mailid after the id; only the id differs.
        /// </summary>
        static public byte[] C2BS_ReadMail(long mailid)
        {
            InStream IS = new InStream();
            IS.WriteShort(1597);
            IS.WriteLong(mailid);
            return IS.GetByteStream();
        }
    }
}
