/*
 * Converts game records to and from a sequential stream: each _Write method emits fields with an
 * InStream, and its _Read twin pulls the same fields back from an OutStream in the same order.
 * Lists go out as a short count followed by one record per entry, and each record's fields are
 * handed to the matching per-record codec. Two enum codecs map members to fixed integer codes, and
 * an unknown code read back throws. Records that contain lists or enums call into those codecs, so
 * writers and readers must change together to keep the layout aligned.
 */
using System;
using VirtualWorld;

namespace protocol
{
	public partial class METHODS
    {
		/// <summary>
		/// Writes a count prefix, then each entry through PtGmUserTrainInfo_Write;
		/// PtGmUserTrainList_Read undoes this.
		/// </summary>
		public static void PtGmUserTrainList_Write(InStream ins, PtGmUserTrainList v)
		{
			// The count is cast to short, so the 16-bit prefix only matches the entries that
			// follow when the list holds at most 32767 of them.
			ins.WriteShort((short)v.Count);
			// Entries go out in the list's own enumeration order, and the reader's Add calls
			// rebuild them in that same order.
			foreach (PtGmUserTrainInfo i in v)
			{
				METHODS.PtGmUserTrainInfo_Write(ins, i);
			}
		}
		/// <summary>
		/// Always allocates a fresh list, so v is assigned even when the count is zero.
		/// </summary>
		public static void PtGmUserTrainList_Read(OutStream os, out PtGmUserTrainList v)
		{
			v = new PtGmUserTrainList();
			// A negative count makes the loop below run zero times and yields an empty list, not
			// an error.
			short s = os.ReadShort();
			// Example: a prefix of 3 runs the loop for i = 0, 1, 2, reading three records back to
			// back.
			for (short i = 0; i < s; i++)
			{
				PtGmUserTrainInfo tmp;
				// Each record read moves the stream forward, so the next iteration starts at the
				// following record.
				METHODS.PtGmUserTrainInfo_Read(os, out tmp);
				v.Add(tmp);
			}
		}
		/// <summary>
		/// Follows the same count-then-entries layout as the train list, with each entry written
		/// through PtGmUserPracticeInfo_Write.
		/// </summary>
		public static void PtGmUserPracticeList_Write(InStream ins, PtGmUserPracticeList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtGmUserPracticeInfo i in v)
			{
				METHODS.PtGmUserPracticeInfo_Write(ins, i);
			}
		}
		/// <summary>
		/// Mirror of PtGmUserPracticeList_Write; a count of 0 leaves an empty, non-null list.
		/// </summary>
		public static void PtGmUserPracticeList_Read(OutStream os, out PtGmUserPracticeList v)
		{
			v = new PtGmUserPracticeList();
			short s = os.ReadShort();
			for (short i = 0; i < s; i++)
			{
				PtGmUserPracticeInfo tmp;
				METHODS.PtGmUserPracticeInfo_Read(os, out tmp);
				v.Add(tmp);
			}
		}
		/// <summary>
		/// Build entries use the same short-prefixed layout; the per-entry fields are defined by
		/// PtGmUserBuildInfo_Write.
		/// </summary>
		public static void PtGmUserBuildList_Write(InStream ins, PtGmUserBuildList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtGmUserBuildInfo i in v)
			{
				METHODS.PtGmUserBuildInfo_Write(ins, i);
			}
		}
		/// <summary>
		/// Reads the short count and then that many build records; the stream must be positioned at
		/// the prefix.
		/// </summary>
		public static void PtGmUserBuildList_Read(OutStream os, out PtGmUserBuildList v)
		{
			v = new PtGmUserBuildList();
			short s = os.ReadShort();
			for (short i = 0; i < s; i++)
			{
				PtGmUserBuildInfo tmp;
				METHODS.PtGmUserBuildInfo_Read(os, out tmp);
				v.Add(tmp);
			}
		}
		/// <summary>
		/// Debris list encoder; the prefix is the list's Count cast to short.
		/// </summary>
		public static void PtGmUserDebrisList_Write(InStream ins, PtGmUserDebrisList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtGmUserDebrisInfo i in v)
			{
				METHODS.PtGmUserDebrisInfo_Write(ins, i);
			}
		}
		/// <summary>
		/// Reads debris records until the prefixed count is reached, appending each to the new
		/// list.
		/// </summary>
		public static void PtGmUserDebrisList_Read(OutStream os, out PtGmUserDebrisList v)
		{
			v = new PtGmUserDebrisList();
			short s = os.ReadShort();
			for (short i = 0; i < s; i++)
			{
				PtGmUserDebrisInfo tmp;
				METHODS.PtGmUserDebrisInfo_Read(os, out tmp);
				v.Add(tmp);
			}
		}
		/// <summary>
		/// Troop list encoder in the shared count-then-entries form.
		/// </summary>
		public static void PtGmUserTroopList_Write(InStream ins, PtGmUserTroopList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtGmUserTroopInfo i in v)
			{
				METHODS.PtGmUserTroopInfo_Write(ins, i);
			}
		}
		/// <summary>
		/// Rebuilds the troop list in stream order; each record comes from PtGmUserTroopInfo_Read.
		/// </summary>
		public static void PtGmUserTroopList_Read(OutStream os, out PtGmUserTroopList v)
		{
			v = new PtGmUserTroopList();
			short s = os.ReadShort();
			for (short i = 0; i < s; i++)
			{
				PtGmUserTroopInfo tmp;
				METHODS.PtGmUserTroopInfo_Read(os, out tmp);
				v.Add(tmp);
			}
		}
		/// <summary>
		/// Magic list encoder; entries are written through PtGmUserMagicInfo_Write.
		/// </summary>
		public static void PtGmUserMagicList_Write(InStream ins, PtGmUserMagicList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtGmUserMagicInfo i in v)
			{
				METHODS.PtGmUserMagicInfo_Write(ins, i);
			}
		}
		/// <summary>
		/// Mirror of the magic list writer; a negative or zero prefix produces an empty list.
		/// </summary>
		public static void PtGmUserMagicList_Read(OutStream os, out PtGmUserMagicList v)
		{
			v = new PtGmUserMagicList();
			short s = os.ReadShort();
			for (short i = 0; i < s; i++)
			{
				PtGmUserMagicInfo tmp;
				METHODS.PtGmUserMagicInfo_Read(os, out tmp);
				v.Add(tmp);
			}
		}
		/// <summary>
		/// Beast list encoder with the shared short count prefix.
		/// </summary>
		public static void PtGmUserBeastList_Write(InStream ins, PtGmUserBeastList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtGmUserBeastInfo i in v)
			{
				METHODS.PtGmUserBeastInfo_Write(ins, i);
			}
		}
		/// <summary>
		/// Reads the beast count, then that many beast records in order.
		/// </summary>
		public static void PtGmUserBeastList_Read(OutStream os, out PtGmUserBeastList v)
		{
			v = new PtGmUserBeastList();
			short s = os.ReadShort();
			for (short i = 0; i < s; i++)
			{
				PtGmUserBeastInfo tmp;
				METHODS.PtGmUserBeastInfo_Read(os, out tmp);
				v.Add(tmp);
			}
		}
		/// <summary>
		/// Tuitu list encoder; each entry is written through PtGmUserTuituInfo_Write.
		/// </summary>
		public static void PtGmUserTuituList_Write(InStream ins, PtGmUserTuituList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtGmUserTuituInfo i in v)
			{
				METHODS.PtGmUserTuituInfo_Write(ins, i);
			}
		}
		/// <summary>
		/// Reads the prefixed number of tuitu records into a new list.
		/// </summary>
		public static void PtGmUserTuituList_Read(OutStream os, out PtGmUserTuituList v)
		{
			v = new PtGmUserTuituList();
			short s = os.ReadShort();
			for (short i = 0; i < s; i++)
			{
				PtGmUserTuituInfo tmp;
				METHODS.PtGmUserTuituInfo_Read(os, out tmp);
				v.Add(tmp);
			}
		}
		/// <summary>
		/// Task condition list encoder, count first.
		/// </summary>
		public static void PtGmUserTaskCondList_Write(InStream ins, PtGmUserTaskCondList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtGmUserTaskCondInfo i in v)
			{
				METHODS.PtGmUserTaskCondInfo_Write(ins, i);
			}
		}
		/// <summary>
		/// Reads task condition records in stream order into a new list.
		/// </summary>
		public static void PtGmUserTaskCondList_Read(OutStream os, out PtGmUserTaskCondList v)
		{
			v = new PtGmUserTaskCondList();
			short s = os.ReadShort();
			for (short i = 0; i < s; i++)
			{
				PtGmUserTaskCondInfo tmp;
				METHODS.PtGmUserTaskCondInfo_Read(os, out tmp);
				v.Add(tmp);
			}
		}
		/// <summary>
		/// Task list encoder; each entry goes through PtGmUserTaskInfo_Write.
		/// </summary>
		public static void PtGmUserTaskList_Write(InStream ins, PtGmUserTaskList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtGmUserTaskInfo i in v)
			{
				METHODS.PtGmUserTaskInfo_Write(ins, i);
			}
		}
		/// <summary>
		/// Reads the task count and then that many task records.
		/// </summary>
		public static void PtGmUserTaskList_Read(OutStream os, out PtGmUserTaskList v)
		{
			v = new PtGmUserTaskList();
			short s = os.ReadShort();
			for (short i = 0; i < s; i++)
			{
				PtGmUserTaskInfo tmp;
				METHODS.PtGmUserTaskInfo_Read(os, out tmp);
				v.Add(tmp);
			}
		}

		/// <summary>
		/// Sends the enum as an explicit integer code chosen by the switch, so the codes on the
		/// wire are fixed by these cases and not by the enum's own numeric values.
		/// </summary>
		public static void EnumUserInfoUpdType_Write(InStream ins, EnumUserInfoUpdType v)
		{
			// Only the six listed members write anything; for any other value no bytes are
			// emitted, so callers must pass one of them.
			switch(v)
			{
			case EnumUserInfoUpdType.EUIUT_All:
				// Example: EUIUT_All goes out as 0, and EUIUT_GagState as 5.
				ins.WriteInt(0);
				break;
			case EnumUserInfoUpdType.EUIUT_LoginInfo:
				ins.WriteInt(1);
				break;
			case EnumUserInfoUpdType.EUIUT_AccountInfo:
				ins.WriteInt(2);
				break;
			case EnumUserInfoUpdType.EUIUT_OnlineInfo:
				ins.WriteInt(3);
				break;
			case EnumUserInfoUpdType.EUIUT_State:
				ins.WriteInt(4);
				break;
			case EnumUserInfoUpdType.EUIUT_GagState:
				ins.WriteInt(5);
				break;
	    	}
		}
		/// <summary>
		/// Inverse of EnumUserInfoUpdType_Write; codes 0 to 5 map back to the same members.
		/// </summary>
		public static void EnumUserInfoUpdType_Read(OutStream os, out EnumUserInfoUpdType v)
		{
			// The code is read as a full int, matching the WriteInt in the writer.
			Int32 x = os.ReadInt();
			switch(x)
			{
			case 0:
				v = EnumUserInfoUpdType.EUIUT_All;
				break;
			case 1:
				v = EnumUserInfoUpdType.EUIUT_LoginInfo;
				break;
			case 2:
				v = EnumUserInfoUpdType.EUIUT_AccountInfo;
				break;
			case 3:
				v = EnumUserInfoUpdType.EUIUT_OnlineInfo;
				break;
			case 4:
				v = EnumUserInfoUpdType.EUIUT_State;
				break;
			case 5:
				v = EnumUserInfoUpdType.EUIUT_GagState;
				break;
			// Any code outside 0 to 5 throws, so v is never left unassigned; a reader meeting a
			// newer code fails here.
			default:
				throw new System.Exception("unknown enumeration member!");
			}
		}
		/// <summary>
		/// Maps the eleven role update members to codes 0 to 10 in declaration order within the
		/// switch.
		/// </summary>
		public static void EnumUserRoleUpdType_Write(InStream ins, EnumUserRoleUpdType v)
		{
			switch(v)
			{
			case EnumUserRoleUpdType.EURUT_All:
				ins.WriteInt(0);
				break;
			case EnumUserRoleUpdType.EURUT_AllIns:
				ins.WriteInt(1);
				break;
			case EnumUserRoleUpdType.EURUT_RoleBase:
				ins.WriteInt(2);
				break;
			case EnumUserRoleUpdType.EURUT_Member:
				ins.WriteInt(3);
				break;
			// Example: EURUT_Money is sent as 4 and read back as EURUT_Money by the case for 4.
			case EnumUserRoleUpdType.EURUT_Money:
				ins.WriteInt(4);
				break;
			case EnumUserRoleUpdType.EURUT_LevelInfo:
				ins.WriteInt(5);
				break;
			case EnumUserRoleUpdType.EURUT_Protect:
				ins.WriteInt(6);
				break;
			case EnumUserRoleUpdType.EURUT_UnlockInfo:
				ins.WriteInt(7);
				break;
			case EnumUserRoleUpdType.EURUT_ValueData:
				ins.WriteInt(8);
				break;
			case EnumUserRoleUpdType.EURUT_GuildInfo:
				ins.WriteInt(9);
				break;
			case EnumUserRoleUpdType.EURUT_StaticNum:
				ins.WriteInt(10);
				break;
	    	}
		}
		/// <summary>
		/// Inverse of EnumUserRoleUpdType_Write; a code of 11, or any other value outside 0 to 10,
		/// reaches the default and throws.
		/// </summary>
		public static void EnumUserRoleUpdType_Read(OutStream os, out EnumUserRoleUpdType v)
		{
			Int32 x = os.ReadInt();
			switch(x)
			{
			case 0:
				v = EnumUserRoleUpdType.EURUT_All;
				break;
			case 1:
				v = EnumUserRoleUpdType.EURUT_AllIns;
				break;
			case 2:
				v = EnumUserRoleUpdType.EURUT_RoleBase;
				break;
			case 3:
				v = EnumUserRoleUpdType.EURUT_Member;
				break;
			case 4:
				v = EnumUserRoleUpdType.EURUT_Money;
				break;
			case 5:
				v = EnumUserRoleUpdType.EURUT_LevelInfo;
				break;
			case 6:
				v = EnumUserRoleUpdType.EURUT_Protect;
				break;
			case 7:
				v = EnumUserRoleUpdType.EURUT_UnlockInfo;
				break;
			case 8:
				v = EnumUserRoleUpdType.EURUT_ValueData;
				break;
			case 9:
				v = EnumUserRoleUpdType.EURUT_GuildInfo;
				break;
			case 10:
				v = EnumUserRoleUpdType.EURUT_StaticNum;
				break;
			default:
				throw new System.Exception("unknown enumeration member!");
			}
		}

		/// <summary>
		/// Writes a goods record as scalar fields only, in the order UserID, GoodsID, UniqueID,
		/// Num, ExpireTime.
		/// </summary>
		public static void PtUserGoodsInfo_Write(InStream ins, PtUserGoodsInfo v)
		{
			ins.WriteInt(v.UserID);
			ins.WriteInt(v.GoodsID);
			ins.WriteString(v.UniqueID);
			ins.WriteInt(v.Num);
			// ExpireTime travels as a string; its format is whatever the caller stored.
			ins.WriteString(v.ExpireTime);
		}
		/// <summary>
		/// Reads fields in exactly the writer's order; swapping any two lines would misread
		/// everything after them.
		/// </summary>
		public static void PtUserGoodsInfo_Read(OutStream os, out PtUserGoodsInfo v)
		{
			v = new PtUserGoodsInfo();
			v.UserID = os.ReadInt();
			v.GoodsID = os.ReadInt();
			v.UniqueID = os.ReadString();
			v.Num = os.ReadInt();
			v.ExpireTime = os.ReadString();
		}
		/// <summary>
		/// Train record encoder; State is written as a single byte between the two time strings.
		/// </summary>
		public static void PtUserTrainInfo_Write(InStream ins, PtUserTrainInfo v)
		{
			ins.WriteInt(v.UserID);
			ins.WriteInt(v.BuildID);
			ins.WriteInt(v.TroopItemID);
			ins.WriteInt(v.Num);
			ins.WriteString(v.TrnAddTime);
			ins.WriteByte(v.State);
			ins.WriteString(v.TrnStartTime);
		}
		/// <summary>
		/// Mirror of PtUserTrainInfo_Write, reading the same seven fields in the same order.
		/// </summary>
		public static void PtUserTrainInfo_Read(OutStream os, out PtUserTrainInfo v)
		{
			v = new PtUserTrainInfo();
			v.UserID = os.ReadInt();
			v.BuildID = os.ReadInt();
			v.TroopItemID = os.ReadInt();
			v.Num = os.ReadInt();
			v.TrnAddTime = os.ReadString();
			v.State = os.ReadByte();
			v.TrnStartTime = os.ReadString();
		}
		/// <summary>
		/// Same layout as the train record except that the third int is MagicItemID rather than
		/// TroopItemID.
		/// </summary>
		public static void PtUserPracticeInfo_Write(InStream ins, PtUserPracticeInfo v)
		{
			ins.WriteInt(v.UserID);
			ins.WriteInt(v.BuildID);
			ins.WriteInt(v.MagicItemID);
			ins.WriteInt(v.Num);
			ins.WriteString(v.TrnAddTime);
			ins.WriteByte(v.State);
			ins.WriteString(v.TrnStartTime);
		}
		/// <summary>
		/// Reads the seven practice fields in writer order.
		/// </summary>
		public static void PtUserPracticeInfo_Read(OutStream os, out PtUserPracticeInfo v)
		{
			v = new PtUserPracticeInfo();
			v.UserID = os.ReadInt();
			v.BuildID = os.ReadInt();
			v.MagicItemID = os.ReadInt();
			v.Num = os.ReadInt();
			v.TrnAddTime = os.ReadString();
			v.State = os.ReadByte();
			v.TrnStartTime = os.ReadString();
		}
		/// <summary>
		/// Writes the build's scalar fields first, then its nested train and practice lists, so the
		/// record's length depends on those lists.
		/// </summary>
		public static void PtUserBuildInfo_Write(InStream ins, PtUserBuildInfo v)
		{
			ins.WriteInt(v.UserID);
			ins.WriteInt(v.BuildID);
			ins.WriteInt(v.BuildItemID);
			// Positions are written as shorts, so they must fit in the short range.
			ins.WriteShort(v.PosX);
			ins.WriteShort(v.PosY);
			ins.WriteByte(v.Level);
			ins.WriteByte(v.State);
			ins.WriteString(v.UpdStartTime);
			ins.WriteByte(v.IsWreck);
			ins.WriteInt(v.RescStoreNum);
			ins.WriteString(v.LastRescOutTime);
			// The train list must come before the practice list; the reader expects this order.
			METHODS.PtUserTrainList_Write(ins, v.TrainList);
			METHODS.PtUserPracticeList_Write(ins, v.PracticeList);
		}
		/// <summary>
		/// Mirror of PtUserBuildInfo_Write; the nested lists are read last, after every scalar
		/// field.
		/// </summary>
		public static void PtUserBuildInfo_Read(OutStream os, out PtUserBuildInfo v)
		{
			v = new PtUserBuildInfo();
			v.UserID = os.ReadInt();
			v.BuildID = os.ReadInt();
			v.BuildItemID = os.ReadInt();
			v.PosX = os.ReadShort();
			v.PosY = os.ReadShort();
			v.Level = os.ReadByte();
			v.State = os.ReadByte();
			v.UpdStartTime = os.ReadString();
			v.IsWreck = os.ReadByte();
			v.RescStoreNum = os.ReadInt();
			v.LastRescOutTime = os.ReadString();
			// Passing v.TrainList as an out argument means TrainList is a field, and the list
			// reader assigns it directly.
			METHODS.PtUserTrainList_Read(os, out v.TrainList);
			METHODS.PtUserPracticeList_Read(os, out v.PracticeList);
		}
		/// <summary>
		/// Debris record: three ints, two short positions, a State byte and two time strings.
		/// </summary>
		public static void PtUserDebrisInfo_Write(InStream ins, PtUserDebrisInfo v)
		{
			ins.WriteInt(v.UserID);
			ins.WriteInt(v.DebrisID);
			ins.WriteInt(v.DebrisItemID);
			ins.WriteShort(v.PosX);
			ins.WriteShort(v.PosY);
			ins.WriteByte(v.State);
			ins.WriteString(v.GenerateTime);
			ins.WriteString(v.CleanStartTime);
		}
		/// <summary>
		/// Reads the debris fields in the writer's order.
		/// </summary>
		public static void PtUserDebrisInfo_Read(OutStream os, out PtUserDebrisInfo v)
		{
			v = new PtUserDebrisInfo();
			v.UserID = os.ReadInt();
			v.DebrisID = os.ReadInt();
			v.DebrisItemID = os.ReadInt();
			v.PosX = os.ReadShort();
			v.PosY = os.ReadShort();
			v.State = os.ReadByte();
			v.GenerateTime = os.ReadString();
			v.CleanStartTime = os.ReadString();
		}
		/// <summary>
		/// Troop record encoder; Level and State are single bytes.
		/// </summary>
		public static void PtUserTroopInfo_Write(InStream ins, PtUserTroopInfo v)
		{
			ins.WriteInt(v.UserID);
			ins.WriteInt(v.TroopItemID);
			ins.WriteInt(v.Num);
			ins.WriteByte(v.Level);
			ins.WriteByte(v.State);
			ins.WriteString(v.UpdStartTime);
		}
		/// <summary>
		/// Mirror of PtUserTroopInfo_Write.
		/// </summary>
		public static void PtUserTroopInfo_Read(OutStream os, out PtUserTroopInfo v)
		{
			v = new PtUserTroopInfo();
			v.UserID = os.ReadInt();
			v.TroopItemID = os.ReadInt();
			v.Num = os.ReadInt();
			v.Level = os.ReadByte();
			v.State = os.ReadByte();
			v.UpdStartTime = os.ReadString();
		}
		/// <summary>
		/// Magic record layout matches the troop record, with MagicItemID in place of TroopItemID.
		/// </summary>
		public static void PtUserMagicInfo_Write(InStream ins, PtUserMagicInfo v)
		{
			ins.WriteInt(v.UserID);
			ins.WriteInt(v.MagicItemID);
			ins.WriteInt(v.Num);
			ins.WriteByte(v.Level);
			ins.WriteByte(v.State);
			ins.WriteString(v.UpdStartTime);
		}
		/// <summary>
		/// Reads the six magic fields in writer order.
		/// </summary>
		public static void PtUserMagicInfo_Read(OutStream os, out PtUserMagicInfo v)
		{
			v = new PtUserMagicInfo();
			v.UserID = os.ReadInt();
			v.MagicItemID = os.ReadInt();
			v.Num = os.ReadInt();
			v.Level = os.ReadByte();
			v.State = os.ReadByte();
			v.UpdStartTime = os.ReadString();
		}
		/// <summary>
		/// Beast record: ids, three byte attributes, HP values with their calculation time, attack,
		/// timestamps, state and BindCages.
		/// </summary>
		public static void PtUserBeastInfo_Write(InStream ins, PtUserBeastInfo v)
		{
			ins.WriteInt(v.UserID);
			ins.WriteInt(v.BeastID);
			ins.WriteInt(v.BeastItemID);
			ins.WriteByte(v.Quality);
			ins.WriteByte(v.Rarity);
			ins.WriteByte(v.Level);
			ins.WriteInt(v.InitHP);
			ins.WriteInt(v.CurrHP);
			ins.WriteString(v.LastHPCalcTime);
			ins.WriteInt(v.InitAK);
			ins.WriteString(v.GetTime);
			ins.WriteByte(v.State);
			ins.WriteString(v.StateChangeTime);
			ins.WriteInt(v.BindCages);
		}
		/// <summary>
		/// Reads the fourteen beast fields in the same order as the writer.
		/// </summary>
		public static void PtUserBeastInfo_Read(OutStream os, out PtUserBeastInfo v)
		{
			v = new PtUserBeastInfo();
			v.UserID = os.ReadInt();
			v.BeastID = os.ReadInt();
			v.BeastItemID = os.ReadInt();
			v.Quality = os.ReadByte();
			v.Rarity = os.ReadByte();
			v.Level = os.ReadByte();
			v.InitHP = os.ReadInt();
			v.CurrHP = os.ReadInt();
			v.LastHPCalcTime = os.ReadString();
			v.InitAK = os.ReadInt();
			v.GetTime = os.ReadString();
			v.State = os.ReadByte();
			v.StateChangeTime = os.ReadString();
			v.BindCages = os.ReadInt();
		}
		/// <summary>
		/// Tuitu record; the three plunder sums are written as ints after the break state and time.
		/// </summary>
		public static void PtUserTuituInfo_Write(InStream ins, PtUserTuituInfo v)
		{
			ins.WriteInt(v.UserID);
			ins.WriteInt(v.TuituID);
			ins.WriteInt(v.PointID);
			ins.WriteByte(v.BreakState);
			ins.WriteString(v.LastBreakTime);
			ins.WriteInt(v.PlunderGoldSum);
			ins.WriteInt(v.PlunderCrystalSum);
			ins.WriteInt(v.PlunderMarrowSum);
		}
		/// <summary>
		/// Mirror of PtUserTuituInfo_Write.
		/// </summary>
		public static void PtUserTuituInfo_Read(OutStream os, out PtUserTuituInfo v)
		{
			v = new PtUserTuituInfo();
			v.UserID = os.ReadInt();
			v.TuituID = os.ReadInt();
			v.PointID = os.ReadInt();
			v.BreakState = os.ReadByte();
			v.LastBreakTime = os.ReadString();
			v.PlunderGoldSum = os.ReadInt();
			v.PlunderCrystalSum = os.ReadInt();
			v.PlunderMarrowSum = os.ReadInt();
		}
		/// <summary>
		/// Operation record: three strings describing the operation, two time strings, then six int
		/// counters in a fixed order from LastStatNum to TotalStatNum.
		/// </summary>
		public static void PtUserOperActInfo_Write(InStream ins, PtUserOperActInfo v)
		{
			ins.WriteInt(v.UserID);
			ins.WriteString(v.OperClass);
			ins.WriteString(v.OperAct);
			ins.WriteString(v.OperData);
			ins.WriteString(v.FirstTime);
			ins.WriteString(v.LastTime);
			ins.WriteInt(v.LastStatNum);
			ins.WriteInt(v.DayStatNum);
			ins.WriteInt(v.WeekStatNum);
			ins.WriteInt(v.MonthStatNum);
			ins.WriteInt(v.YearStatNum);
			ins.WriteInt(v.TotalStatNum);
		}
		/// <summary>
		/// Reads the operation fields in writer order; the six counters must stay in the same
		/// sequence on both sides.
		/// </summary>
		public static void PtUserOperActInfo_Read(OutStream os, out PtUserOperActInfo v)
		{
			v = new PtUserOperActInfo();
			v.UserID = os.ReadInt();
			v.OperClass = os.ReadString();
			v.OperAct = os.ReadString();
			v.OperData = os.ReadString();
			v.FirstTime = os.ReadString();
			v.LastTime = os.ReadString();
			v.LastStatNum = os.ReadInt();
			v.DayStatNum = os.ReadInt();
			v.WeekStatNum = os.ReadInt();
			v.MonthStatNum = os.ReadInt();
			v.YearStatNum = os.ReadInt();
			v.TotalStatNum = os.ReadInt();
		}
		/// <summary>
		/// Task condition record; CondID is a single byte.
		/// </summary>
		public static void PtUserTaskCondInfo_Write(InStream ins, PtUserTaskCondInfo v)
		{
			ins.WriteInt(v.UserID);
			ins.WriteInt(v.TaskID);
			ins.WriteByte(v.CondID);
			ins.WriteString(v.DataWhenCreate);
		}
		/// <summary>
		/// Mirror of PtUserTaskCondInfo_Write.
		/// </summary>
		public static void PtUserTaskCondInfo_Read(OutStream os, out PtUserTaskCondInfo v)
		{
			v = new PtUserTaskCondInfo();
			v.UserID = os.ReadInt();
			v.TaskID = os.ReadInt();
			v.CondID = os.ReadByte();
			v.DataWhenCreate = os.ReadString();
		}
		/// <summary>
		/// Writes the task's scalar fields, then its condition list last.
		/// </summary>
		public static void PtUserTaskInfo_Write(InStream ins, PtUserTaskInfo v)
		{
			ins.WriteInt(v.UserID);
			ins.WriteInt(v.TaskID);
			ins.WriteByte(v.State);
			ins.WriteString(v.AcceptTime);
			ins.WriteString(v.FinishTime);
			ins.WriteInt(v.FinishNum);
			// The nested condition list makes the task record variable in length, so the reader
			// has to consume it before the next task starts.
			METHODS.PtUserTaskCondList_Write(ins, v.CondList);
		}
		/// <summary>
		/// Reads the task fields and then its condition list, matching the writer.
		/// </summary>
		public static void PtUserTaskInfo_Read(OutStream os, out PtUserTaskInfo v)
		{
			v = new PtUserTaskInfo();
			v.UserID = os.ReadInt();
			v.TaskID = os.ReadInt();
			v.State = os.ReadByte();
			v.AcceptTime = os.ReadString();
			v.FinishTime = os.ReadString();
			v.FinishNum = os.ReadInt();
			METHODS.PtUserTaskCondList_Read(os, out v.CondList);
		}
		/// <summary>
		/// Writes the role's scalar fields, then nine nested lists in a fixed order from goods bag
		/// to task list.
		/// </summary>
		public static void PtUserRoleInfo_Write(InStream ins, PtUserRoleInfo v)
		{
			ins.WriteInt(v.UserID);
			ins.WriteString(v.RoleName);
			ins.WriteString(v.CreateTime);
			ins.WriteByte(v.Gender);
			ins.WriteString(v.Icon);
			ins.WriteString(v.UsedInviteCode);
			ins.WriteString(v.MemberExpireTime);
			ins.WriteInt(v.Gold);
			ins.WriteInt(v.Crystal);
			ins.WriteInt(v.Marrow);
			ins.WriteByte(v.Level);
			ins.WriteInt(v.Exp);
			ins.WriteString(v.ProtectStartTime);
			ins.WriteInt(v.ProtectHoldSeconds);
			ins.WriteString(v.UnlockGoods);
			ins.WriteByte(v.AddQueues);
			ins.WriteString(v.LastNotifyTime);
			ins.WriteString(v.LastDebrisGenTime);
			ins.WriteInt(v.Honor);
			ins.WriteInt(v.TuituSilverCup);
			ins.WriteInt(v.TuituGoldCup);
			ins.WriteInt(v.UsedMaxBuildID);
			// NewGuidePos is the only short among the role's scalar fields.
			ins.WriteShort(v.NewGuidePos);
			ins.WriteInt(v.GuildScore);
			ins.WriteInt(v.InGuildID);
			ins.WriteString(v.InGuildName);
			ins.WriteInt(v.InGuildFlag);
			ins.WriteByte(v.InGuildPost);
			ins.WriteInt(v.FriendNum);
			ins.WriteInt(v.ChargedCash);
			// From here on the order of the nine lists is part of the format; each is prefixed
			// with its own count by its list codec.
			METHODS.PtUserGoodsList_Write(ins, v.GoodsBag);
			METHODS.PtUserBuildList_Write(ins, v.BuildList);
			METHODS.PtUserDebrisList_Write(ins, v.DebrisList);
			METHODS.PtUserTroopList_Write(ins, v.TroopList);
			METHODS.PtUserMagicList_Write(ins, v.MagicList);
			METHODS.PtUserBeastList_Write(ins, v.BeastList);
			METHODS.PtUserTuituList_Write(ins, v.TuituList);
			METHODS.PtUserOperActList_Write(ins, v.OperActList);
			METHODS.PtUserTaskList_Write(ins, v.TaskList);
		}
		/// <summary>
		/// Mirror of PtUserRoleInfo_Write; every scalar is read before any list, and the lists are
		/// read in the writer's order.
		/// </summary>
		public static void PtUserRoleInfo_Read(OutStream os, out PtUserRoleInfo v)
		{
			v = new PtUserRoleInfo();
			v.UserID = os.ReadInt();
			v.RoleName = os.ReadString();
			v.CreateTime = os.ReadString();
			v.Gender = os.ReadByte();
			v.Icon = os.ReadString();
			v.UsedInviteCode = os.ReadString();
			v.MemberExpireTime = os.ReadString();
			v.Gold = os.ReadInt();
			v.Crystal = os.ReadInt();
			v.Marrow = os.ReadInt();
			v.Level = os.ReadByte();
			v.Exp = os.ReadInt();
			v.ProtectStartTime = os.ReadString();
			v.ProtectHoldSeconds = os.ReadInt();
			v.UnlockGoods = os.ReadString();
			v.AddQueues = os.ReadByte();
			v.LastNotifyTime = os.ReadString();
			v.LastDebrisGenTime = os.ReadString();
			v.Honor = os.ReadInt();
			v.TuituSilverCup = os.ReadInt();
			v.TuituGoldCup = os.ReadInt();
			v.UsedMaxBuildID = os.ReadInt();
			v.NewGuidePos = os.ReadShort();
			v.GuildScore = os.ReadInt();
			v.InGuildID = os.ReadInt();
			v.InGuildName = os.ReadString();
			v.InGuildFlag = os.ReadInt();
			v.InGuildPost = os.ReadByte();
			v.FriendNum = os.ReadInt();
			v.ChargedCash = os.ReadInt();
			// Each list reader assigns its field through out, so a list with a zero count still
			// ends up non-null.
			METHODS.PtUserGoodsList_Read(os, out v.GoodsBag);
			METHODS.PtUserBuildList_Read(os, out v.BuildList);
			METHODS.PtUserDebrisList_Read(os, out v.DebrisList);
			METHODS.PtUserTroopList_Read(os, out v.TroopList);
			METHODS.PtUserMagicList_Read(os, out v.MagicList);
			METHODS.PtUserBeastList_Read(os, out v.BeastList);
			METHODS.PtUserTuituList_Read(os, out v.TuituList);
			METHODS.PtUserOperActList_Read(os, out v.OperActList);
			METHODS.PtUserTaskList_Read(os, out v.TaskList);
		}
		/// <summary>
		/// Account record encoder made of scalar fields only, with no nested lists or enums.
		/// </summary>
		public static void PtUserInfo_Write(InStream ins, PtUserInfo v)
		{
			ins.WriteInt(v.UserID);
			ins.WriteString(v.LoginName);
			ins.WriteString(v.Password);
			ins.WriteString(v.MacCode);
			ins.WriteString(v.PlatKey);
			ins.WriteByte(v.RegFrom);
			ins.WriteString(v.RegTime);
			ins.WriteString(v.EMail);
			ins.WriteString(v.IdentityCard);
			ins.WriteInt(v.Cash);
			// OnlineSeconds is the only field in this file written with WriteLong; the reader must
			// use ReadLong to stay aligned.
			ins.WriteLong(v.OnlineSeconds);
			ins.WriteInt(v.OnlineSecondsToday);
			ins.WriteString(v.LastOstRecTime);
			ins.WriteByte(v.State);
			ins.WriteString(v.StateSetTime);
			// StateHoldDays is a short, while GagHoldMinutes below is a single byte.
			ins.WriteShort(v.StateHoldDays);
			ins.WriteByte(v.GagState);
			ins.WriteString(v.GagSetTime);
			ins.WriteByte(v.GagHoldMinutes);
			ins.WriteByte(v.IsGM);
			ins.WriteString(v.LoginTime);
			ins.WriteString(v.LogoutTime);
			ins.WriteString(v.LoginIP);
		}
		/// <summary>
		/// Mirror of PtUserInfo_Write, reading the twenty-three fields in writer order.
		/// </summary>
		public static void PtUserInfo_Read(OutStream os, out PtUserInfo v)
		{
			v = new PtUserInfo();
			v.UserID = os.ReadInt();
			v.LoginName = os.ReadString();
			v.Password = os.ReadString();
			v.MacCode = os.ReadString();
			v.PlatKey = os.ReadString();
			v.RegFrom = os.ReadByte();
			v.RegTime = os.ReadString();
			v.EMail = os.ReadString();
			v.IdentityCard = os.ReadString();
			v.Cash = os.ReadInt();
			v.OnlineSeconds = os.ReadLong();
			v.OnlineSecondsToday = os.ReadInt();
			v.LastOstRecTime = os.ReadString();
			v.State = os.ReadByte();
			v.StateSetTime = os.ReadString();
			v.StateHoldDays = os.ReadShort();
			v.GagState = os.ReadByte();
			v.GagSetTime = os.ReadString();
			v.GagHoldMinutes = os.ReadByte();
			v.IsGM = os.ReadByte();
			v.LoginTime = os.ReadString();
			v.LogoutTime = os.ReadString();
			v.LoginIP = os.ReadString();
		}
		/// <summary>
		/// Fight report record: the related player's identity fields, the result, consumption
		/// strings, resource losses and fight-back state.
		/// </summary>
		public static void PtUserFightReportInfo_Write(InStream ins, PtUserFightReportInfo v)
		{
			ins.WriteInt(v.UserID);
			ins.WriteString(v.FightTime);
			ins.WriteInt(v.RelatedUserID);
			ins.WriteString(v.RelatedRoleName);
			ins.WriteByte(v.RelatedGender);
			ins.WriteString(v.RelatedIcon);
			ins.WriteByte(v.RelatedLevel);
			ins.WriteByte(v.FightResult);
			ins.WriteInt(v.GainHonor);
			ins.WriteString(v.TroopConsume);
			ins.WriteString(v.MagicConsume);
			ins.WriteString(v.AttachBeastConsume);
			ins.WriteString(v.VideoName);
			ins.WriteInt(v.GoldLoss);
			ins.WriteInt(v.CrystalLoss);
			ins.WriteInt(v.MarrowLoss);
			ins.WriteByte(v.FightBackState);
			ins.WriteString(v.LastFightBackTime);
		}
		/// <summary>
		/// Reads the fight report fields in the writer's order.
		/// </summary>
		public static void PtUserFightReportInfo_Read(OutStream os, out PtUserFightReportInfo v)
		{
			v = new PtUserFightReportInfo();
			v.UserID = os.ReadInt();
			v.FightTime = os.ReadString();
			v.RelatedUserID = os.ReadInt();
			v.RelatedRoleName = os.ReadString();
			v.RelatedGender = os.ReadByte();
			v.RelatedIcon = os.ReadString();
			v.RelatedLevel = os.ReadByte();
			v.FightResult = os.ReadByte();
			v.GainHonor = os.ReadInt();
			v.TroopConsume = os.ReadString();
			v.MagicConsume = os.ReadString();
			v.AttachBeastConsume = os.ReadString();
			v.VideoName = os.ReadString();
			v.GoldLoss = os.ReadInt();
			v.CrystalLoss = os.ReadInt();
			v.MarrowLoss = os.ReadInt();
			v.FightBackState = os.ReadByte();
			v.LastFightBackTime = os.ReadString();
		}
		/// <summary>
		/// Game log record that embeds two enum codecs among its scalar fields.
		/// </summary>
		public static void PtUserGameLogInfo_Write(InStream ins, PtUserGameLogInfo v)
		{
			ins.WriteInt(v.UserID);
			// LogType is encoded through EnumGameLogType_Write rather than a plain int, so its
			// wire code comes from that codec.
			EnumGameLogType_Write(ins, v.LogType);
			ins.WriteInt(v.RelatedUserID);
			ins.WriteString(v.RelatedRoleName);
			ins.WriteByte(v.RelatedGender);
			ins.WriteString(v.RelatedIcon);
			ins.WriteByte(v.RelatedLevel);
			ins.WriteString(v.LogTime);
			// LogContext sits between LogTime and LogParam; its encoding comes from
			// EnumGameLogContext_Write.
			EnumGameLogContext_Write(ins, v.LogContext);
			ins.WriteString(v.LogParam);
			ins.WriteByte(v.Audited);
		}
		/// <summary>
		/// Mirror of PtUserGameLogInfo_Write; an unrecognised enum code read here can stop the read
		/// partway through.
		/// </summary>
		public static void PtUserGameLogInfo_Read(OutStream os, out PtUserGameLogInfo v)
		{
			v = new PtUserGameLogInfo();
			v.UserID = os.ReadInt();
			// The enum reader assigns the LogType field directly through out.
			EnumGameLogType_Read(os, out v.LogType);
			v.RelatedUserID = os.ReadInt();
			v.RelatedRoleName = os.ReadString();
			v.RelatedGender = os.ReadByte();
			v.RelatedIcon = os.ReadString();
			v.RelatedLevel = os.ReadByte();
			v.LogTime = os.ReadString();
			EnumGameLogContext_Read(os, out v.LogContext);
			v.LogParam = os.ReadString();
			v.Audited = os.ReadByte();
		}
	}
}
