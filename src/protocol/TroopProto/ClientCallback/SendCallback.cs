/*
 * Builds outgoing troop training and upgrade requests as byte arrays. Each static builder writes a
 * short message code into a new InStream, then writes its arguments exactly in parameter order,
 * and returns GetByteStream's result. Every builder writes protoOrd right after the code. The
 * training and launch replies decoded in TroopProto's ReceiveRequest read an int first as
 * protoOrd, while the other upgrade replies do not. Times travel as strings, written exactly as
 * the caller passes them.
 */
using VirtualWorld;
using protocol.Common.ClientCallback;

namespace protocol.TroopProto.ClientCallback
{
    public class SendCallback
    {
        public SendCallback()
        {
        }

        // Begin protocol builders_ defination ...
        static public byte[] C2LS_TroopTrainAdd(int protoOrd,int buildID,int troopItemID,int addNum,string trnStartTime)
        {
            // The ints are written before the start time string. The add reply echoes protoOrd,
            // troop item ID and count, but not buildID or the time.
            InStream IS = new InStream();
            IS.WriteShort(1140);
            IS.WriteInt(protoOrd);
            IS.WriteInt(buildID);
            IS.WriteInt(troopItemID);
            IS.WriteInt(addNum);
            IS.WriteString(trnStartTime);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_TroopTrainUpdate(int protoOrd,int buildID,int troopItemID,string trnStartTime)
        {
            InStream IS = new InStream();
            // Same layout as the add request, minus the count int.
            IS.WriteShort(1386);
            IS.WriteInt(protoOrd);
            IS.WriteInt(buildID);
            IS.WriteInt(troopItemID);
            IS.WriteString(trnStartTime);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_TroopTrainFinish(int protoOrd,int buildID,int troopItemID,int finishNum,string trnFinishTime)
        {
            InStream IS = new InStream();
            IS.WriteShort(1143);
            IS.WriteInt(protoOrd);
            IS.WriteInt(buildID);
            IS.WriteInt(troopItemID);
            IS.WriteInt(finishNum);
            IS.WriteString(trnFinishTime);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_TroopTrainCancel(int protoOrd,int buildID,int troopItemID,int cancelNum,string cancelTime,byte backRescType,int backRescNum)
        {
            InStream IS = new InStream();
            IS.WriteShort(1154);
            IS.WriteInt(protoOrd);
            IS.WriteInt(buildID);
            IS.WriteInt(troopItemID);
            IS.WriteInt(cancelNum);
            IS.WriteString(cancelTime);
            // The refund type byte and amount int follow the cancel time string. The cancel Fail
            // reply echoes the same pair right after cancelNum.
            IS.WriteByte(backRescType);
            IS.WriteInt(backRescNum);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_TroopTrainAccelerate(int protoOrd,int buildID,string accelerateTime,int consumeCashNum)
        {
            InStream IS = new InStream();
            // This builder carries buildID but no troop item ID, and its cash int comes after the
            // time string.
            IS.WriteShort(1167);
            IS.WriteInt(protoOrd);
            IS.WriteInt(buildID);
            IS.WriteString(accelerateTime);
            IS.WriteInt(consumeCashNum);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_TroopNumUpdate(int protoOrd,int troopItemID,int num)
        {
            InStream IS = new InStream();
            // No building ID and no time here: just protoOrd, troop item ID and the new count.
            IS.WriteShort(1179);
            IS.WriteInt(protoOrd);
            IS.WriteInt(troopItemID);
            IS.WriteInt(num);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_TroopUpgradeLaunch(int protoOrd,int buildID,int troopItemID,string updStartTime)
        {
            InStream IS = new InStream();
            IS.WriteShort(1183);
            IS.WriteInt(protoOrd);
            IS.WriteInt(buildID);
            IS.WriteInt(troopItemID);
            IS.WriteString(updStartTime);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_TroopUpgradeFinish(int protoOrd,int troopItemID,string updFinshTime)
        {
            InStream IS = new InStream();
            // The upgrade finish, cancel and accelerate requests omit buildID; only the launch
            // request writes it.
            IS.WriteShort(1188);
            IS.WriteInt(protoOrd);
            IS.WriteInt(troopItemID);
            IS.WriteString(updFinshTime);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_TroopUpgradeCancel(int protoOrd,int troopItemID,string cancelTime,byte backRescType,int backRescNum)
        {
            InStream IS = new InStream();
            IS.WriteShort(1196);
            IS.WriteInt(protoOrd);
            IS.WriteInt(troopItemID);
            IS.WriteString(cancelTime);
            // Same refund pair as the training cancel request: a byte type, then an int amount,
            // placed after the time string.
            IS.WriteByte(backRescType);
            IS.WriteInt(backRescNum);
            return IS.GetByteStream();
        }
        static public byte[] C2LS_TroopUpgradeAccelerate(int protoOrd,int troopItemID,string accelerateTime,int consumeCashNum)
        {
            InStream IS = new InStream();
            IS.WriteShort(1199);
            IS.WriteInt(protoOrd);
            IS.WriteInt(troopItemID);
            // As in the training accelerate request, the time string comes before the cash int.
            IS.WriteString(accelerateTime);
            IS.WriteInt(consumeCashNum);
            return IS.GetByteStream();
        }
        // End protocol builders_ defination ...
    }
}
