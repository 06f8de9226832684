/*
 * Turns building and debris actions into outgoing byte messages. Each static method creates a
 * fresh VirtualWorld.InStream, writes a fixed short message code, then protoOrd, then the building
 * or debris ID, then its remaining arguments in parameter order, and returns the buffer from
 * GetByteStream. Nothing is sent here, and calls share no state, so they can be made in any order.
 * The receiving side must read the same types in the same order, so reordering or retyping any
 * write changes the wire format for every reader of that message.
 */
namespace protocol
{
	namespace BuildProto
	{
		namespace ClientCallback
		{
			public class SendCallback
			{
				/// <summary>
				/// Every member is static, so an instance made with this empty constructor carries
				/// no state and is not needed to build messages.
				/// </summary>
				public SendCallback()
				{
				}
				
				/// <summary>
				/// Example: C2LS_BuildingConstruct(p, 7, 30, 12, 5, t) writes short 1074, int p,
				/// int 7, int 30, short 12, short 5, then string t. The coordinates go out as
				/// shorts, so callers must already have them within the short range.
				/// </summary>
				public static byte[] C2LS_BuildingConstruct(int protoOrd,int buildID,int buildItemID,short posX,short posY,string updStartTime)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1074);
					oo.WriteInt(protoOrd);
					oo.WriteInt(buildID);
					oo.WriteInt(buildItemID);
					oo.WriteShort(posX);
					oo.WriteShort(posY);
					// The time arrives as a string and is written unchanged, with no formatting or
					// parsing here.
					oo.WriteString(updStartTime);
					return oo.GetByteStream();
				}
				
				public static byte[] C2LS_BuildingUpgrade(int protoOrd,int buildID,string updStartTime)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1078);
					oo.WriteInt(protoOrd);
					oo.WriteInt(buildID);
					oo.WriteString(updStartTime);
					return oo.GetByteStream();
				}
				
				public static byte[] C2LS_BuildingFinish(int protoOrd,int buildID,string updFinshTime)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1087);
					oo.WriteInt(protoOrd);
					oo.WriteInt(buildID);
					oo.WriteString(updFinshTime);
					return oo.GetByteStream();
				}
				
				/// <summary>
				/// C2LS_BuildingRescUpdate, C2LS_BuildingGather and C2LS_BuildingFillEnergy all end
				/// with rescStoreNum followed by lastRescOutTime. Gather inserts gatherRescNum
				/// before them, and FillEnergy inserts consumeCrystal.
				/// </summary>
				public static byte[] C2LS_BuildingRescUpdate(int protoOrd,int buildID,int rescStoreNum,string lastRescOutTime)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1090);
					oo.WriteInt(protoOrd);
					oo.WriteInt(buildID);
					oo.WriteInt(rescStoreNum);
					oo.WriteString(lastRescOutTime);
					return oo.GetByteStream();
				}
				
				public static byte[] C2LS_BuildingGather(int protoOrd,int buildID,int gatherRescNum,int rescStoreNum,string lastRescOutTime)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1091);
					oo.WriteInt(protoOrd);
					oo.WriteInt(buildID);
					oo.WriteInt(gatherRescNum);
					oo.WriteInt(rescStoreNum);
					oo.WriteString(lastRescOutTime);
					return oo.GetByteStream();
				}
				
				/// <summary>
				/// After the code the layout is protoOrd, building ID, time string, one byte for
				/// the resource type, then the int amount. C2LS_BuildingSell and
				/// C2LS_DebrisClearCancel write the same sequence of types, so only the message
				/// code tells these three apart on the wire.
				/// </summary>
				public static byte[] C2LS_BuildingCancel(int protoOrd,int buildID,string cancelTime,byte backRescType,int backRescNum)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1094);
					oo.WriteInt(protoOrd);
					oo.WriteInt(buildID);
					oo.WriteString(cancelTime);
					oo.WriteByte(backRescType);
					oo.WriteInt(backRescNum);
					return oo.GetByteStream();
				}
				
				/// <summary>
				/// C2LS_DebrisClearAccelerate writes the same type sequence (int, int, string, int)
				/// under its own code.
				/// </summary>
				public static byte[] C2LS_BuildingAccelerate(int protoOrd,int buildID,string accelerateTime,int consumeCashNum)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1101);
					oo.WriteInt(protoOrd);
					oo.WriteInt(buildID);
					oo.WriteString(accelerateTime);
					oo.WriteInt(consumeCashNum);
					return oo.GetByteStream();
				}
				
				/// <summary>
				/// Both positions are sent, old first and then new, each as X followed by Y.
				/// Swapping the pairs would make the reader see the move in the opposite direction.
				/// </summary>
				public static byte[] C2LS_BuildingMove(int protoOrd,int buildID,short oldPosX,short oldPosY,short newPosX,short newPosY)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1104);
					oo.WriteInt(protoOrd);
					oo.WriteInt(buildID);
					oo.WriteShort(oldPosX);
					oo.WriteShort(oldPosY);
					oo.WriteShort(newPosX);
					oo.WriteShort(newPosY);
					return oo.GetByteStream();
				}
				
				/// <summary>
				/// C2LS_BuildingUpgrade, C2LS_BuildingFinish, C2LS_BuildingDestroy,
				/// C2LS_DebrisClear and C2LS_DebrisClearFinish share the shape int, int, string and
				/// differ only in their code.
				/// </summary>
				public static byte[] C2LS_BuildingDestroy(int protoOrd,int buildID,string destroyTime)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1116);
					oo.WriteInt(protoOrd);
					oo.WriteInt(buildID);
					oo.WriteString(destroyTime);
					return oo.GetByteStream();
				}
				
				public static byte[] C2LS_BuildingSell(int protoOrd,int buildID,string sellTime,byte getRescType,int getRescNum)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1375);
					oo.WriteInt(protoOrd);
					oo.WriteInt(buildID);
					oo.WriteString(sellTime);
					oo.WriteByte(getRescType);
					oo.WriteInt(getRescNum);
					return oo.GetByteStream();
				}
				
				/// <summary>
				/// Debris messages write debrisID where building messages write buildID. The
				/// position is a single X,Y pair of shorts, as in C2LS_BuildingConstruct.
				/// </summary>
				public static byte[] C2LS_SetDebrisPos(int protoOrd,int debrisID,short posX,short posY)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1338);
					oo.WriteInt(protoOrd);
					oo.WriteInt(debrisID);
					oo.WriteShort(posX);
					oo.WriteShort(posY);
					return oo.GetByteStream();
				}
				
				public static byte[] C2LS_DebrisClear(int protoOrd,int debrisID,string cleanStartTime)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1341);
					oo.WriteInt(protoOrd);
					oo.WriteInt(debrisID);
					oo.WriteString(cleanStartTime);
					return oo.GetByteStream();
				}
				
				public static byte[] C2LS_DebrisClearFinish(int protoOrd,int debrisID,string cleanFinshTime)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1344);
					oo.WriteInt(protoOrd);
					oo.WriteInt(debrisID);
					oo.WriteString(cleanFinshTime);
					return oo.GetByteStream();
				}
				
				public static byte[] C2LS_DebrisClearCancel(int protoOrd,int debrisID,string cancelTime,byte backRescType,int backRescNum)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1347);
					oo.WriteInt(protoOrd);
					oo.WriteInt(debrisID);
					oo.WriteString(cancelTime);
					oo.WriteByte(backRescType);
					oo.WriteInt(backRescNum);
					return oo.GetByteStream();
				}
				
				public static byte[] C2LS_DebrisClearAccelerate(int protoOrd,int debrisID,string accelerateTime,int consumeCashNum)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1350);
					oo.WriteInt(protoOrd);
					oo.WriteInt(debrisID);
					oo.WriteString(accelerateTime);
					oo.WriteInt(consumeCashNum);
					return oo.GetByteStream();
				}
				
				/// <summary>
				/// No time string is written here; only the new item ID follows the building ID.
				/// </summary>
				public static byte[] C2LS_BuildingModeSwitch(int protoOrd,int buildID,int newBuildItemID)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1771);
					oo.WriteInt(protoOrd);
					oo.WriteInt(buildID);
					oo.WriteInt(newBuildItemID);
					return oo.GetByteStream();
				}
				
				public static byte[] C2LS_BuildingFillEnergy(int protoOrd,int buildID,int consumeCrystal,int rescStoreNum,string lastRescOutTime)
				{
					VirtualWorld.InStream oo = new VirtualWorld.InStream();
					oo.WriteShort(1774);
					oo.WriteInt(protoOrd);
					oo.WriteInt(buildID);
					oo.WriteInt(consumeCrystal);
					oo.WriteInt(rescStoreNum);
					oo.WriteString(lastRescOutTime);
					return oo.GetByteStream();
				}

			}
		}
	}
}
