/*
 * Encodes the client's magic practice and upgrade requests as byte arrays, one static method per
 * message. Each method builds a new InStream, writes a short tag, then protoOrd, then the
 * remaining arguments in parameter order, and returns the bytes; nothing is shared between calls.
 * Time values arrive as strings and are written as the caller formatted them, so this code neither
 * produces nor checks them.
 */
using VirtualWorld;
namespace protocol.MagicProto.ClientCallback
{
	/// <summary>
	/// 法术地下室功能：消息发送回调类;
	/// </summary>
	public class SendCallback
	{
		public SendCallback()
		{
			//default construct;
		}
		/// <summary>
		/// Lobby2Server_MagicPracticeAdd;
		/// </summary>
		public static byte[] C2LS_MagicPracticeAdd(int protoOrd,int buildID,int magicItemID,int addNum,string trnStartTime)
		{
			InStream os=new InStream();
			os.WriteShort(1421);
			os.WriteInt(protoOrd);
			os.WriteInt(buildID);
			os.WriteInt(magicItemID);
			os.WriteInt(addNum);
			// The time string follows the four ints; any reader of tag 1421 must expect that
			// order.
			os.WriteString(trnStartTime);
			return os.GetByteStream();
		}

		/// <summary>
		/// Lobby2Server_MagicPracticeUpdate;
		/// </summary>
		public static byte[] C2LS_MagicPracticeUpdate(int protoOrd,int buildID,int magicItemID,string trnStartTime)
		{
			InStream os=new InStream();
			os.WriteShort(1424);
			os.WriteInt(protoOrd);
			os.WriteInt(buildID);
			os.WriteInt(magicItemID);
			os.WriteString(trnStartTime);
			return os.GetByteStream();
		}

		/// <summary>
		/// Lobby2Server_MagicPracticeFinish;
		/// </summary>
		public static byte[] C2LS_MagicPracticeFinish(int protoOrd,int buildID,int magicItemID,int finishNum,string trnFinishTime)
		{
			InStream os=new InStream();
			os.WriteShort(1425);
			os.WriteInt(protoOrd);
			os.WriteInt(buildID);
			os.WriteInt(magicItemID);
			os.WriteInt(finishNum);
			os.WriteString(trnFinishTime);
			return os.GetByteStream();
		}

		/// <summary>
		/// Lobby2Server_MagicPracticeCancel;
		/// </summary>
		public static byte[] C2LS_MagicPracticeCancel(int protoOrd,int buildID,int magicItemID,int cancelNum,string cancelTime,byte backRescType,int backRescNum)
		{
			InStream os=new InStream();
			os.WriteShort(1428);
			os.WriteInt(protoOrd);
			os.WriteInt(buildID);
			os.WriteInt(magicItemID);
			os.WriteInt(cancelNum);
			os.WriteString(cancelTime);
			// Cancel messages end with a byte resource type followed by an int amount, the same
			// tail that C2LS_MagicUpgradeCancel uses.
			os.WriteByte(backRescType);
			os.WriteInt(backRescNum);
			return os.GetByteStream();
		}

		/// <summary>
		/// Lobby2Server_MagicPracticeAccelerate;
		/// </summary>
		public static byte[] C2LS_MagicPracticeAccelerate(int protoOrd,int buildID,string accelerateTime,int consumeCashNum)
		{
			InStream os=new InStream();
			os.WriteShort(1431);
			os.WriteInt(protoOrd);
			os.WriteInt(buildID);
			// Practice acceleration identifies the building but not the magic item, and writes the
			// time string before the cash amount.
			os.WriteString(accelerateTime);
			os.WriteInt(consumeCashNum);
			return os.GetByteStream();
		}

		/// <summary>
		/// Lobby2Server_MagicNumUpdate;
		/// </summary>
		public static byte[] C2LS_MagicNumUpdate(int protoOrd,int magicItemID,int num)
		{
			InStream os=new InStream();
			// Unlike the practice and upgrade messages, this one carries no building ID or time:
			// just protoOrd, item ID and count.
			os.WriteShort(1434);
			os.WriteInt(protoOrd);
			os.WriteInt(magicItemID);
			os.WriteInt(num);
			return os.GetByteStream();
		}
		
		/// <summary>
		/// Lobby2Server_MagicUpgradeLaunch;
		/// </summary>
		public static byte[] C2LS_MagicUpgradeLaunch(int protoOrd,int buildID,int magicItemID,string updStartTime)
		{
			InStream os=new InStream();
			os.WriteShort(1435);
			os.WriteInt(protoOrd);
			os.WriteInt(buildID);
			os.WriteInt(magicItemID);
			os.WriteString(updStartTime);
			return os.GetByteStream();
		}
		
		/// <summary>
		/// Lobby2Server_MagicUpgradeFinish;
		/// </summary>
		public static byte[] C2LS_MagicUpgradeFinish(int protoOrd,int magicItemID,string updFinshTime)
		{
			InStream os=new InStream();
			os.WriteShort(1438);
			os.WriteInt(protoOrd);
			// The upgrade finish, cancel and accelerate messages carry no buildID, only the magic
			// item after protoOrd; launch is the only upgrade message that includes a building.
			os.WriteInt(magicItemID);
			os.WriteString(updFinshTime);
			return os.GetByteStream();
		}

		/// <summary>
		/// Lobby2Server_MagicUpgradeCancel;
		/// </summary>
		public static byte[] C2LS_MagicUpgradeCancel(int protoOrd,int magicItemID,string cancelTime,byte backRescType,int backRescNum)
		{
			InStream os=new InStream();
			os.WriteShort(1441);
			os.WriteInt(protoOrd);
			os.WriteInt(magicItemID);
			os.WriteString(cancelTime);
			os.WriteByte(backRescType);
			os.WriteInt(backRescNum);
			return os.GetByteStream();
		}

		/// <summary>
		/// Lobby2Server_MagicUpgradeAccelerate;
		/// </summary>
		public static byte[] C2LS_MagicUpgradeAccelerate(int protoOrd,int magicItemID,string accelerateTime,int consumeCashNum)
		{
			InStream os=new InStream();
			os.WriteShort(1444);
			os.WriteInt(protoOrd);
			os.WriteInt(magicItemID);
			os.WriteString(accelerateTime);
			os.WriteInt(consumeCashNum);
			return os.GetByteStream();
		}
	}
}
