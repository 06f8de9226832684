/*
 * Builds outgoing task and guide requests as byte arrays. Each static builder creates a fresh
 * InStream, writes a short message code first and then its arguments in parameter order, and
 * returns the finished bytes for the caller to send.
 */
using VirtualWorld;
using protocol.Common.ClientCallback;

namespace protocol.TaskProto.ClientCallback
{
    public class SendCallback
    {
        public SendCallback()
        {
        }

        // Begin protocol builders_ defination ...
        static public byte[] C2LS_GetTaskList(byte tasktype)
        {
            InStream IS = new InStream();
            // The task type is written as one byte, and the task list replies read it back with
            // ReadByte.
            IS.WriteShort(2160);
            IS.WriteByte(tasktype);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_CheckTaskFinishable()
        {
            InStream IS = new InStream();
            // This request carries no payload: the message code alone is the whole request.
            IS.WriteShort(1300);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_DirectFinishTask(int taskid)
        {
            InStream IS = new InStream();
            IS.WriteShort(2163);
            IS.WriteInt(taskid);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_TakeTaskAward(int taskid)
        {
            InStream IS = new InStream();
            IS.WriteShort(2248);
            IS.WriteInt(taskid);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_RecNewGuidePos(short newGuidePos)
        {
            InStream IS = new InStream();
            IS.WriteShort(1278);
            IS.WriteShort(newGuidePos);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_PresentTroop4NewGuide(int troopItemID,int presentNum)
        {
            InStream IS = new InStream();
            // Two ints follow the code, troop item ID and then count, and the replies read them
            // back in that same order.
            IS.WriteShort(1301);
            IS.WriteInt(troopItemID);
            IS.WriteInt(presentNum);
            return IS.GetByteStream();
        }
        // End protocol builders_ defination ...
    }
}
