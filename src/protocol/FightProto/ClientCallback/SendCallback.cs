/*
 * Builds outgoing fight messages. Each static method writes a short message code and then protoOrd
 * into a new VirtualWorld.InStream, followed by its remaining arguments in parameter order, and
 * returns the bytes. Scalar fields go through the stream's own Write methods. List arguments are
 * handed to METHODS writers on the same stream, so their encoded content lands at exactly that
 * position in the message.
 */
namespace protocol
{
	namespace FightProto
	{
		namespace ClientCallback
		{
			public class SendCallback
			{
				public SendCallback()
				{
				}
				
				/// <summary>
				/// The user ID list travels as a single string; this builder does not split or
				/// check it.
				/// </summary>
				public static byte[] C2LS_FightRequest(int protoOrd,string unselUseridListStr)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1203);
					oo.WriteInt(protoOrd);
					oo.WriteString(unselUseridListStr);
					return oo.GetByteStream();
				}
				
				/// <summary>
				/// Writes matchedUserID and updateTime, then eight lists in a fixed order, then
				/// three depot ints. The lists are three consume lists, destroyBuildList as a
				/// PtIntList, and four more key-value lists. Seven of them share the
				/// PtIntKeyValueList type, so swapping two arguments still compiles and yields a
				/// well-formed message that the reader assigns to the wrong fields.
				/// </summary>
				public static byte[] C2LS_FightConsumeAndGain(int protoOrd,int matchedUserID,string updateTime,PtIntKeyValueList troopConsumeList,PtIntKeyValueList magicConsumeList,PtIntKeyValueList attachBeastConsumeList,PtIntList destroyBuildList,PtIntKeyValueList energyConsumeList,PtIntKeyValueList defenseBeastConsumeList,PtIntKeyValueList buildGoldGainList,PtIntKeyValueList buildCrystalGainList,int depotGoldGainNum,int depotCrystalGainNum,int depotMarrowGainNum)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1212);
					oo.WriteInt(protoOrd);
					oo.WriteInt(matchedUserID);
					oo.WriteString(updateTime);
					METHODS.PtIntKeyValueList_Write(oo,troopConsumeList);
					METHODS.PtIntKeyValueList_Write(oo,magicConsumeList);
					METHODS.PtIntKeyValueList_Write(oo,attachBeastConsumeList);
					METHODS.PtIntList_Write(oo,destroyBuildList);
					METHODS.PtIntKeyValueList_Write(oo,energyConsumeList);
					METHODS.PtIntKeyValueList_Write(oo,defenseBeastConsumeList);
					METHODS.PtIntKeyValueList_Write(oo,buildGoldGainList);
					METHODS.PtIntKeyValueList_Write(oo,buildCrystalGainList);
					oo.WriteInt(depotGoldGainNum);
					oo.WriteInt(depotCrystalGainNum);
					oo.WriteInt(depotMarrowGainNum);
					return oo.GetByteStream();
				}
				
				public static byte[] C2LS_FightOver(int protoOrd,int matchedUserID,string videoName)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1214);
					oo.WriteInt(protoOrd);
					oo.WriteInt(matchedUserID);
					oo.WriteString(videoName);
					return oo.GetByteStream();
				}
				
				public static byte[] C2LS_FightOneRequest(int protoOrd,int targetUserID,string forFightTime)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1241);
					oo.WriteInt(protoOrd);
					oo.WriteInt(targetUserID);
					oo.WriteString(forFightTime);
					return oo.GetByteStream();
				}
				
				/// <summary>
				/// canUseCash is a single byte, and whatever value the caller passes is written as
				/// is.
				/// </summary>
				public static byte[] C2LS_TuituFightRequest(int protoOrd,int tuituID,int pointID,byte canUseCash)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1251);
					oo.WriteInt(protoOrd);
					oo.WriteInt(tuituID);
					oo.WriteInt(pointID);
					oo.WriteByte(canUseCash);
					return oo.GetByteStream();
				}
				
				/// <summary>
				/// Shares its first three consume lists with C2LS_FightConsumeAndGain. It then
				/// writes two single bytes, castleDestroyed and destroyedBuildRate, so each can
				/// only hold 0 to 255, followed by three gain ints.
				/// </summary>
				public static byte[] C2LS_TuituFightConsumeAndGain(int protoOrd,int tuituID,int pointID,string updateTime,PtIntKeyValueList troopConsumeList,PtIntKeyValueList magicConsumeList,PtIntKeyValueList attachBeastConsumeList,byte castleDestroyed,byte destroyedBuildRate,int goldGainNum,int crystalGainNum,int marrowGainNum)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1263);
					oo.WriteInt(protoOrd);
					oo.WriteInt(tuituID);
					oo.WriteInt(pointID);
					oo.WriteString(updateTime);
					METHODS.PtIntKeyValueList_Write(oo,troopConsumeList);
					METHODS.PtIntKeyValueList_Write(oo,magicConsumeList);
					METHODS.PtIntKeyValueList_Write(oo,attachBeastConsumeList);
					oo.WriteByte(castleDestroyed);
					oo.WriteByte(destroyedBuildRate);
					oo.WriteInt(goldGainNum);
					oo.WriteInt(crystalGainNum);
					oo.WriteInt(marrowGainNum);
					return oo.GetByteStream();
				}
				
				/// <summary>
				/// Carries no time string; only the two IDs follow protoOrd.
				/// </summary>
				public static byte[] C2LS_TuituFightOver(int protoOrd,int tuituID,int pointID)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1264);
					oo.WriteInt(protoOrd);
					oo.WriteInt(tuituID);
					oo.WriteInt(pointID);
					return oo.GetByteStream();
				}

			}
		}
	}
}
