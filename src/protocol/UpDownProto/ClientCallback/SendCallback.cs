/*
 * Builds outgoing fight-video requests as byte arrays, writing a short message code and then the
 * arguments in order into a new InStream. List arguments are serialized by the shared METHODS
 * writers rather than field by field.
 */
using VirtualWorld;
using protocol.Common.ClientCallback;

namespace protocol.UpDownProto.ClientCallback
{
    public class SendCallback
    {
        public SendCallback()
        {
        }

        // Begin protocol builders_ defination ...
        static public byte[] C2UDS_UploadFightVideo(int matchedUserID,string videoName,PtByteList videoContext)
        {
            InStream IS = new InStream();
            IS.WriteShort(1387);
            IS.WriteInt(matchedUserID);
            IS.WriteString(videoName);
            // The video bytes go last, written by METHODS.PtByteList_Write after the name string.
            METHODS.PtByteList_Write(IS, videoContext);
            return IS.GetByteStream();
        }
        static public byte[] C2UDS_CheckFightVideo(PtStringList videolist)
        {
            InStream IS = new InStream();
            IS.WriteShort(1393);
            METHODS.PtStringList_Write(IS, videolist);
            return IS.GetByteStream();
        }
        static public byte[] C2UDS_DownloadFightVideo(int launchUserID,string videoName)
        {
            InStream IS = new InStream();
            IS.WriteShort(1395);
            IS.WriteInt(launchUserID);
            IS.WriteString(videoName);
            return IS.GetByteStream();
        }
        // End protocol builders_ defination ...
    }
}
