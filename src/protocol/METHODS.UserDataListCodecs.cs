/*
 * Converts player-related records and lists of records to and from a binary stream, one write/read
 * method pair per type. A writer emits each field in a fixed order through InStream, and its
 * matching reader pulls the same fields back, in the same order, from OutStream. The two sides
 * share no state; they stay compatible only because both follow that order field for field. Record
 * codecs hand nested lists to list codecs. List codecs write an element count and then call the
 * record codec once per element.
 */
using System;
using System.Runtime.CompilerServices;
using VirtualWorld;

namespace protocol
{
    public partial class METHODS
    {
		/// <summary>
		/// Writes the ten fields back to back with no tags or lengths between them.
		/// PtGmUserTuituInfo_Read can only restore them if it reads the same types in exactly this
		/// order.
		/// </summary>
		public static void PtGmUserTuituInfo_Write(InStream ins, PtGmUserTuituInfo v)
		{
			// Nothing on the wire marks where one field ends and the next begins. Moving, adding
			// or removing a line here without the same change in the reader shifts every later
			// field.
			ins.WriteInt(v.UserID);
			ins.WriteInt(v.TuituID);
			ins.WriteInt(v.PointID);
			ins.WriteByte(v.BreakState);
			// Time values are sent as strings, not numeric timestamps. Whatever text the field
			// holds is passed through unchanged, and the reader gets back the same string.
			ins.WriteString(v.LastBreakTime);
			ins.WriteInt(v.PlunderGoldSum);
			ins.WriteInt(v.PlunderCrystalSum);
			ins.WriteInt(v.PlunderMarrowSum);
			ins.WriteInt(v.C_BreakTimes);
			ins.WriteString(v.C_BreakStatTime);
		}

		/// <summary>
		/// Fills an out parameter instead of returning a value, so every path assigns v. The object
		/// exists before the first read, so if a read throws partway through, the caller is left
		/// with no usable value.
		/// </summary>
		public static void PtGmUserTuituInfo_Read(OutStream os, out PtGmUserTuituInfo v)
		{
			// Each call builds a new record. The decoded object shares no instance with earlier
			// reads.
			v = new PtGmUserTuituInfo();
			v.UserID = os.ReadInt();
			v.TuituID = os.ReadInt();
			v.PointID = os.ReadInt();
			v.BreakState = os.ReadByte();
			// Must stay in step with the WriteString for LastBreakTime. Reading an int here
			// instead would consume string bytes and misalign every later field.
			v.LastBreakTime = os.ReadString();
			v.PlunderGoldSum = os.ReadInt();
			v.PlunderCrystalSum = os.ReadInt();
			v.PlunderMarrowSum = os.ReadInt();
			v.C_BreakTimes = os.ReadInt();
			v.C_BreakStatTime = os.ReadString();
		}

		/// <summary>
		/// Same ordered layout as the other records, but the condition type is written through its
		/// own enum codec rather than as a raw integer. The enum's wire form is decided by
		/// EnumTaskCondType_Write.
		/// </summary>
		public static void PtGmUserTaskCondInfo_Write(InStream ins, PtGmUserTaskCondInfo v)
		{
			ins.WriteInt(v.UserID);
			ins.WriteInt(v.TaskID);
			ins.WriteByte(v.CondID);
			// Placed between CondID and Param1. The reader calls EnumTaskCondType_Read at the
			// matching point, so both enum codecs must agree on how many bytes the value takes.
			EnumTaskCondType_Write(ins, v.CondType);
			ins.WriteString(v.Param1);
			ins.WriteString(v.Param2);
			ins.WriteString(v.Param3);
			ins.WriteString(v.CondDesc);
			ins.WriteString(v.DataWhenCreate);
			ins.WriteString(v.C_DataCurrent);
			// Last field of the record. When this record is an element of a list, the next
			// element's first field starts right after it.
			ins.WriteByte(v.C_IsReach);
		}

		/// <summary>
		/// Mirrors PtGmUserTaskCondInfo_Write field for field. The enum value is decoded straight
		/// into the CondType field through its out parameter.
		/// </summary>
		public static void PtGmUserTaskCondInfo_Read(OutStream os, out PtGmUserTaskCondInfo v)
		{
			v = new PtGmUserTaskCondInfo();
			v.UserID = os.ReadInt();
			v.TaskID = os.ReadInt();
			v.CondID = os.ReadByte();
			// Passing v.CondType as an out argument works only because CondType is a field on the
			// new object; C# does not allow a property to be passed this way.
			EnumTaskCondType_Read(os, out v.CondType);
			v.Param1 = os.ReadString();
			v.Param2 = os.ReadString();
			v.Param3 = os.ReadString();
			v.CondDesc = os.ReadString();
			v.DataWhenCreate = os.ReadString();
			v.C_DataCurrent = os.ReadString();
			v.C_IsReach = os.ReadByte();
		}

		/// <summary>
		/// Writes eight scalar fields and then the whole condition list inline. A task with three
		/// conditions is encoded as its scalars, the list's count of 3, then three condition
		/// records one after another.
		/// </summary>
		public static void PtGmUserTaskInfo_Write(InStream ins, PtGmUserTaskInfo v)
		{
			ins.WriteInt(v.UserID);
			ins.WriteInt(v.TaskID);
			ins.WriteString(v.TaskName);
			ins.WriteByte(v.TaskType);
			ins.WriteByte(v.State);
			ins.WriteString(v.AcceptTime);
			ins.WriteString(v.FinishTime);
			ins.WriteInt(v.FinishNum);
			// The nested list comes last, so every scalar of this task is on the wire before any
			// condition. PtGmUserTaskInfo_Read depends on that order.
			PtGmUserTaskCondList_Write(ins, v.CondList);
		}

		/// <summary>
		/// Reads the scalars, then delegates to PtGmUserTaskCondList_Read, which consumes the count
		/// and all conditions before returning.
		/// </summary>
		public static void PtGmUserTaskInfo_Read(OutStream os, out PtGmUserTaskInfo v)
		{
			v = new PtGmUserTaskInfo();
			v.UserID = os.ReadInt();
			v.TaskID = os.ReadInt();
			v.TaskName = os.ReadString();
			v.TaskType = os.ReadByte();
			v.State = os.ReadByte();
			v.AcceptTime = os.ReadString();
			v.FinishTime = os.ReadString();
			v.FinishNum = os.ReadInt();
			// When this returns, the stream sits just past the last condition, ready for whatever
			// the caller reads next, such as the next task in a task list.
			PtGmUserTaskCondList_Read(os, out v.CondList);
		}

		/// <summary>
		/// The largest record here: a long run of scalar fields followed by nine nested lists, all
		/// written in a single pass. The reader below must repeat every step in the same order.
		/// </summary>
		public static void PtGmUserRoleInfo_Write(InStream ins, PtGmUserRoleInfo v)
		{
			ins.WriteInt(v.UserID);
			ins.WriteString(v.RoleName);
			ins.WriteString(v.CreateTime);
			ins.WriteByte(v.Gender);
			ins.WriteString(v.Icon);
			ins.WriteString(v.C_MyInviteCode);
			ins.WriteString(v.UsedInviteCode);
			ins.WriteString(v.MemberExpireTime);
			ins.WriteByte(v.C_IsVip);
			ins.WriteInt(v.Gold);
			ins.WriteInt(v.C_GoldMaxLimit);
			ins.WriteInt(v.Crystal);
			ins.WriteInt(v.C_CrystalMaxLimit);
			ins.WriteInt(v.Marrow);
			ins.WriteInt(v.C_MarrowMaxLimit);
			ins.WriteInt(v.C_PopulateCurr);
			ins.WriteInt(v.C_PopulateMaxLimit);
			ins.WriteByte(v.Level);
			ins.WriteInt(v.Exp);
			ins.WriteInt(v.C_UpgradeExp);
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
			// The only field in this record written as a short. The reader uses ReadShort at the
			// same position; any other width would misplace every later field.
			ins.WriteShort(v.NewGuidePos);
			ins.WriteInt(v.GuildScore);
			ins.WriteInt(v.InGuildID);
			ins.WriteString(v.InGuildName);
			ins.WriteInt(v.InGuildFlag);
			ins.WriteByte(v.InGuildPost);
			ins.WriteInt(v.FriendNum);
			ins.WriteInt(v.ChargedCash);
			ins.WriteByte(v.C_FightState);
			ins.WriteByte(v.C_IsAllowLogin);
			ins.WriteInt(v.C_LoginWaitSeconds);
			// From here on the record is a sequence of lists. Each list is self-delimiting through
			// its count prefix, so the next list begins right after the previous list's last
			// element.
			PtGmUserGoodsList_Write(ins, v.GoodsBag);
			PtGmUserBuildList_Write(ins, v.BuildList);
			PtGmUserDebrisList_Write(ins, v.DebrisList);
			PtGmUserTroopList_Write(ins, v.TroopList);
			PtGmUserMagicList_Write(ins, v.MagicList);
			PtGmUserBeastList_Write(ins, v.BeastList);
			PtGmUserTuituList_Write(ins, v.TuituList);
			PtUserOperActList_Write(ins, v.OperActList);
			PtGmUserTaskList_Write(ins, v.TaskList);
		}

		/// <summary>
		/// Mirrors PtGmUserRoleInfo_Write exactly, including the short NewGuidePos and the order of
		/// the nine lists. A mismatch in any one field corrupts everything after it.
		/// </summary>
		public static void PtGmUserRoleInfo_Read(OutStream os, out PtGmUserRoleInfo v)
		{
			v = new PtGmUserRoleInfo();
			v.UserID = os.ReadInt();
			v.RoleName = os.ReadString();
			v.CreateTime = os.ReadString();
			v.Gender = os.ReadByte();
			v.Icon = os.ReadString();
			v.C_MyInviteCode = os.ReadString();
			v.UsedInviteCode = os.ReadString();
			v.MemberExpireTime = os.ReadString();
			v.C_IsVip = os.ReadByte();
			v.Gold = os.ReadInt();
			v.C_GoldMaxLimit = os.ReadInt();
			v.Crystal = os.ReadInt();
			v.C_CrystalMaxLimit = os.ReadInt();
			v.Marrow = os.ReadInt();
			v.C_MarrowMaxLimit = os.ReadInt();
			v.C_PopulateCurr = os.ReadInt();
			v.C_PopulateMaxLimit = os.ReadInt();
			v.Level = os.ReadByte();
			v.Exp = os.ReadInt();
			v.C_UpgradeExp = os.ReadInt();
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
			// Read as a short to match the WriteShort on the writing side.
			v.NewGuidePos = os.ReadShort();
			v.GuildScore = os.ReadInt();
			v.InGuildID = os.ReadInt();
			v.InGuildName = os.ReadString();
			v.InGuildFlag = os.ReadInt();
			v.InGuildPost = os.ReadByte();
			v.FriendNum = os.ReadInt();
			v.ChargedCash = os.ReadInt();
			v.C_FightState = os.ReadByte();
			v.C_IsAllowLogin = os.ReadByte();
			v.C_LoginWaitSeconds = os.ReadInt();
			// Each list reader allocates its own list and assigns it to the record's field through
			// the out parameter, so the record never keeps a list from an earlier call.
			PtGmUserGoodsList_Read(os, out v.GoodsBag);
			PtGmUserBuildList_Read(os, out v.BuildList);
			PtGmUserDebrisList_Read(os, out v.DebrisList);
			PtGmUserTroopList_Read(os, out v.TroopList);
			PtGmUserMagicList_Read(os, out v.MagicList);
			PtGmUserBeastList_Read(os, out v.BeastList);
			PtGmUserTuituList_Read(os, out v.TuituList);
			PtUserOperActList_Read(os, out v.OperActList);
			// The last list read for this record. It uses the same method order as the writer,
			// ending with the task list.
			PtGmUserTaskList_Read(os, out v.TaskList);
		}

		/// <summary>
		/// Layout for this and every list below: a short count, then that many element encodings
		/// with no separators. A list of 2 items becomes the count 2 followed by two
		/// PtCntGoodsMallInfo records. An empty list becomes just the count 0.
		/// </summary>
		public static void PtCntGoodsMallList_Write(InStream ins, PtCntGoodsMallList v)
		{
			// Count is an int, but the wire carries a short, so the encoded range is that of a C#
			// short, up to 32767 entries.
			ins.WriteShort((short)v.Count);
			// Elements are written in the list's enumeration order, and the reader appends them in
			// that same order, so positions survive the round trip.
			foreach (PtCntGoodsMallInfo i_v in v)
			{
				PtCntGoodsMallInfo_Write(ins, i_v);
			}
		}

		/// <summary>
		/// Builds a new list, reads the count, then decodes exactly that many elements. A count of
		/// 0, or any value at or below 0, leaves the list empty rather than null.
		/// </summary>
		public static void PtCntGoodsMallList_Read(OutStream os, out PtCntGoodsMallList v)
		{
			v = new PtCntGoodsMallList();
			// The count must be read before any element, since it is the only thing telling the
			// loop where the list ends in the stream.
			short v_count = os.ReadShort();
			// The loop variable is a short to match the type of the count, so it covers the full
			// range of values the writer can produce.
			for (short i = 0; i < v_count; ++i)
			{
				PtCntGoodsMallInfo i_v;
				PtCntGoodsMallInfo_Read(os, out i_v);
				// Each element is decoded fully, including any nested lists, before it is added.
				// The next iteration starts reading at the following element.
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Same count-prefixed layout, applied to guild member records.
		/// </summary>
		public static void PtGuildMemberList_Write(InStream ins, PtGuildMemberList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtGuildMemberInfo i_v in v)
			{
				PtGuildMemberInfo_Write(ins, i_v);
			}
		}

		/// <summary>
		/// Reads the short count and then that many guild member records, appending each one in
		/// stream order.
		/// </summary>
		public static void PtGuildMemberList_Read(OutStream os, out PtGuildMemberList v)
		{
			v = new PtGuildMemberList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtGuildMemberInfo i_v;
				PtGuildMemberInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Guild records use the same layout: a short count followed by each PtGuildInfo in
		/// enumeration order.
		/// </summary>
		public static void PtGuildList_Write(InStream ins, PtGuildList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtGuildInfo i_v in v)
			{
				PtGuildInfo_Write(ins, i_v);
			}
		}

		public static void PtGuildList_Read(OutStream os, out PtGuildList v)
		{
			v = new PtGuildList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtGuildInfo i_v;
				PtGuildInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Join requests are encoded as a short count plus consecutive PtGuildJoinApplyInfo
		/// records.
		/// </summary>
		public static void PtGuildJoinApplyList_Write(InStream ins, PtGuildJoinApplyList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtGuildJoinApplyInfo i_v in v)
			{
				PtGuildJoinApplyInfo_Write(ins, i_v);
			}
		}

		public static void PtGuildJoinApplyList_Read(OutStream os, out PtGuildJoinApplyList v)
		{
			v = new PtGuildJoinApplyList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtGuildJoinApplyInfo i_v;
				PtGuildJoinApplyInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Writes occupy records with the shared count-then-elements layout.
		/// </summary>
		public static void PtSpointOccupyList_Write(InStream ins, PtSpointOccupyList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtSpointOccupyInfo i_v in v)
			{
				PtSpointOccupyInfo_Write(ins, i_v);
			}
		}

		public static void PtSpointOccupyList_Read(OutStream os, out PtSpointOccupyList v)
		{
			v = new PtSpointOccupyList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtSpointOccupyInfo i_v;
				PtSpointOccupyInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Same layout. Writer and reader must use the matching PtSpointVieInfo codecs.
		/// </summary>
		public static void PtSpointVieList_Write(InStream ins, PtSpointVieList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtSpointVieInfo i_v in v)
			{
				PtSpointVieInfo_Write(ins, i_v);
			}
		}

		public static void PtSpointVieList_Read(OutStream os, out PtSpointVieList v)
		{
			v = new PtSpointVieList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtSpointVieInfo i_v;
				PtSpointVieInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Contribution records follow the same short-count prefix used throughout this file.
		/// </summary>
		public static void PtSpointContributeList_Write(InStream ins, PtSpointContributeList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtSpointContributeInfo i_v in v)
			{
				PtSpointContributeInfo_Write(ins, i_v);
			}
		}

		public static void PtSpointContributeList_Read(OutStream os, out PtSpointContributeList v)
		{
			v = new PtSpointContributeList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtSpointContributeInfo i_v;
				PtSpointContributeInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Count-prefixed list of goods records. Five goods are written as the count 5 followed by
		/// five PtCntUserGoodsInfo encodings.
		/// </summary>
		public static void PtCntUserGoodsList_Write(InStream ins, PtCntUserGoodsList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtCntUserGoodsInfo i_v in v)
			{
				PtCntUserGoodsInfo_Write(ins, i_v);
			}
		}

		public static void PtCntUserGoodsList_Read(OutStream os, out PtCntUserGoodsList v)
		{
			v = new PtCntUserGoodsList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtCntUserGoodsInfo i_v;
				PtCntUserGoodsInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Same layout for train records. An empty list takes only the count on the wire.
		/// </summary>
		public static void PtCntUserTrainList_Write(InStream ins, PtCntUserTrainList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtCntUserTrainInfo i_v in v)
			{
				PtCntUserTrainInfo_Write(ins, i_v);
			}
		}

		public static void PtCntUserTrainList_Read(OutStream os, out PtCntUserTrainList v)
		{
			v = new PtCntUserTrainList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtCntUserTrainInfo i_v;
				PtCntUserTrainInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Practice records, encoded with the same short count and ordered elements.
		/// </summary>
		public static void PtCntUserPracticeList_Write(InStream ins, PtCntUserPracticeList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtCntUserPracticeInfo i_v in v)
			{
				PtCntUserPracticeInfo_Write(ins, i_v);
			}
		}

		public static void PtCntUserPracticeList_Read(OutStream os, out PtCntUserPracticeList v)
		{
			v = new PtCntUserPracticeList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtCntUserPracticeInfo i_v;
				PtCntUserPracticeInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Build records, encoded with the same short count and ordered elements.
		/// </summary>
		public static void PtCntUserBuildList_Write(InStream ins, PtCntUserBuildList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtCntUserBuildInfo i_v in v)
			{
				PtCntUserBuildInfo_Write(ins, i_v);
			}
		}

		public static void PtCntUserBuildList_Read(OutStream os, out PtCntUserBuildList v)
		{
			v = new PtCntUserBuildList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtCntUserBuildInfo i_v;
				PtCntUserBuildInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Debris records use the same layout. The reader rebuilds them in the order written.
		/// </summary>
		public static void PtCntUserDebrisList_Write(InStream ins, PtCntUserDebrisList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtCntUserDebrisInfo i_v in v)
			{
				PtCntUserDebrisInfo_Write(ins, i_v);
			}
		}

		public static void PtCntUserDebrisList_Read(OutStream os, out PtCntUserDebrisList v)
		{
			v = new PtCntUserDebrisList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtCntUserDebrisInfo i_v;
				PtCntUserDebrisInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Troop records: a short count, then each PtCntUserTroopInfo.
		/// </summary>
		public static void PtCntUserTroopList_Write(InStream ins, PtCntUserTroopList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtCntUserTroopInfo i_v in v)
			{
				PtCntUserTroopInfo_Write(ins, i_v);
			}
		}

		public static void PtCntUserTroopList_Read(OutStream os, out PtCntUserTroopList v)
		{
			v = new PtCntUserTroopList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtCntUserTroopInfo i_v;
				PtCntUserTroopInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Magic records, in the count-prefixed layout shared by every list here.
		/// </summary>
		public static void PtCntUserMagicList_Write(InStream ins, PtCntUserMagicList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtCntUserMagicInfo i_v in v)
			{
				PtCntUserMagicInfo_Write(ins, i_v);
			}
		}

		public static void PtCntUserMagicList_Read(OutStream os, out PtCntUserMagicList v)
		{
			v = new PtCntUserMagicList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtCntUserMagicInfo i_v;
				PtCntUserMagicInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Beast records, written with the same count-then-elements pattern.
		/// </summary>
		public static void PtCntUserBeastList_Write(InStream ins, PtCntUserBeastList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtCntUserBeastInfo i_v in v)
			{
				PtCntUserBeastInfo_Write(ins, i_v);
			}
		}

		public static void PtCntUserBeastList_Read(OutStream os, out PtCntUserBeastList v)
		{
			v = new PtCntUserBeastList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtCntUserBeastInfo i_v;
				PtCntUserBeastInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Tuitu records, using the same count-then-elements pattern as the other lists.
		/// </summary>
		public static void PtCntUserTuituList_Write(InStream ins, PtCntUserTuituList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtCntUserTuituInfo i_v in v)
			{
				PtCntUserTuituInfo_Write(ins, i_v);
			}
		}

		public static void PtCntUserTuituList_Read(OutStream os, out PtCntUserTuituList v)
		{
			v = new PtCntUserTuituList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtCntUserTuituInfo i_v;
				PtCntUserTuituInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Condition records in the same layout. Elements are encoded by
		/// PtCntUserTaskCondInfo_Write, not by the PtGmUserTaskCondInfo codec above.
		/// </summary>
		public static void PtCntUserTaskCondList_Write(InStream ins, PtCntUserTaskCondList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtCntUserTaskCondInfo i_v in v)
			{
				PtCntUserTaskCondInfo_Write(ins, i_v);
			}
		}

		public static void PtCntUserTaskCondList_Read(OutStream os, out PtCntUserTaskCondList v)
		{
			v = new PtCntUserTaskCondList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtCntUserTaskCondInfo i_v;
				PtCntUserTaskCondInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Task records, written as a short count followed by each element.
		/// </summary>
		public static void PtCntUserTaskList_Write(InStream ins, PtCntUserTaskList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtCntUserTaskInfo i_v in v)
			{
				PtCntUserTaskInfo_Write(ins, i_v);
			}
		}

		public static void PtCntUserTaskList_Read(OutStream os, out PtCntUserTaskList v)
		{
			v = new PtCntUserTaskList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtCntUserTaskInfo i_v;
				PtCntUserTaskInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Fight report records use the same short count prefix.
		/// </summary>
		public static void PtCntUserFightReportList_Write(InStream ins, PtCntUserFightReportList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtCntUserFightReportInfo i_v in v)
			{
				PtCntUserFightReportInfo_Write(ins, i_v);
			}
		}

		public static void PtCntUserFightReportList_Read(OutStream os, out PtCntUserFightReportList v)
		{
			v = new PtCntUserFightReportList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtCntUserFightReportInfo i_v;
				PtCntUserFightReportInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Game log records, written in enumeration order after the count.
		/// </summary>
		public static void PtCntUserGameLogList_Write(InStream ins, PtCntUserGameLogList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtCntUserGameLogInfo i_v in v)
			{
				PtCntUserGameLogInfo_Write(ins, i_v);
			}
		}

		public static void PtCntUserGameLogList_Read(OutStream os, out PtCntUserGameLogList v)
		{
			v = new PtCntUserGameLogList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtCntUserGameLogInfo i_v;
				PtCntUserGameLogInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Friend records: a short count, then each PtCntUserFriendInfo in turn.
		/// </summary>
		public static void PtCntUserFriendList_Write(InStream ins, PtCntUserFriendList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtCntUserFriendInfo i_v in v)
			{
				PtCntUserFriendInfo_Write(ins, i_v);
			}
		}

		public static void PtCntUserFriendList_Read(OutStream os, out PtCntUserFriendList v)
		{
			v = new PtCntUserFriendList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtCntUserFriendInfo i_v;
				PtCntUserFriendInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Message records, in the same count-prefixed layout.
		/// </summary>
		public static void PtCntUserMessageList_Write(InStream ins, PtCntUserMessageList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtCntUserMessageInfo i_v in v)
			{
				PtCntUserMessageInfo_Write(ins, i_v);
			}
		}

		public static void PtCntUserMessageList_Read(OutStream os, out PtCntUserMessageList v)
		{
			v = new PtCntUserMessageList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtCntUserMessageInfo i_v;
				PtCntUserMessageInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Mail attachment records. The reader must use the matching attachment reader, because the
		/// element codecs define each record's length.
		/// </summary>
		public static void PtCntUserMailAttachList_Write(InStream ins, PtCntUserMailAttachList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtCntUserMailAttachInfo i_v in v)
			{
				PtCntUserMailAttachInfo_Write(ins, i_v);
			}
		}

		public static void PtCntUserMailAttachList_Read(OutStream os, out PtCntUserMailAttachList v)
		{
			v = new PtCntUserMailAttachList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtCntUserMailAttachInfo i_v;
				PtCntUserMailAttachInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Mail records: a short count, then each PtCntUserMailInfo.
		/// </summary>
		public static void PtCntUserMailList_Write(InStream ins, PtCntUserMailList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtCntUserMailInfo i_v in v)
			{
				PtCntUserMailInfo_Write(ins, i_v);
			}
		}

		public static void PtCntUserMailList_Read(OutStream os, out PtCntUserMailList v)
		{
			v = new PtCntUserMailList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtCntUserMailInfo i_v;
				PtCntUserMailInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Attachment-send records use the same layout as the other lists here.
		/// </summary>
		public static void PtCntMailAttachSendList_Write(InStream ins, PtCntMailAttachSendList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtCntMailAttachSendInfo i_v in v)
			{
				PtCntMailAttachSendInfo_Write(ins, i_v);
			}
		}

		public static void PtCntMailAttachSendList_Read(OutStream os, out PtCntMailAttachSendList v)
		{
			v = new PtCntMailAttachSendList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtCntMailAttachSendInfo i_v;
				PtCntMailAttachSendInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Comment records, in the same count-prefixed layout.
		/// </summary>
		public static void PtCntUserBroadCommentList_Write(InStream ins, PtCntUserBroadCommentList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtCntUserBroadCommentInfo i_v in v)
			{
				PtCntUserBroadCommentInfo_Write(ins, i_v);
			}
		}

		public static void PtCntUserBroadCommentList_Read(OutStream os, out PtCntUserBroadCommentList v)
		{
			v = new PtCntUserBroadCommentList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtCntUserBroadCommentInfo i_v;
				PtCntUserBroadCommentInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Broad records, written as a short count followed by each PtCntUserBroadInfo.
		/// </summary>
		public static void PtCntUserBroadList_Write(InStream ins, PtCntUserBroadList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtCntUserBroadInfo i_v in v)
			{
				PtCntUserBroadInfo_Write(ins, i_v);
			}
		}

		public static void PtCntUserBroadList_Read(OutStream os, out PtCntUserBroadList v)
		{
			v = new PtCntUserBroadList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtCntUserBroadInfo i_v;
				PtCntUserBroadInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Searched-user records use the shared count-then-elements pattern.
		/// </summary>
		public static void PtSearchedUserList_Write(InStream ins, PtSearchedUserList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtSearchedUserInfo i_v in v)
			{
				PtSearchedUserInfo_Write(ins, i_v);
			}
		}

		public static void PtSearchedUserList_Read(OutStream os, out PtSearchedUserList v)
		{
			v = new PtSearchedUserList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtSearchedUserInfo i_v;
				PtSearchedUserInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Online-user records, written in enumeration order after a short count.
		/// </summary>
		public static void PtOnlineUserList_Write(InStream ins, PtOnlineUserList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtOnlineUserInfo i_v in v)
			{
				PtOnlineUserInfo_Write(ins, i_v);
			}
		}

		public static void PtOnlineUserList_Read(OutStream os, out PtOnlineUserList v)
		{
			v = new PtOnlineUserList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtOnlineUserInfo i_v;
				PtOnlineUserInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Rank records keep their list order across the round trip, because the reader appends
		/// them in the order they arrive.
		/// </summary>
		public static void PtUserRankList_Write(InStream ins, PtUserRankList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtUserRankInfo i_v in v)
			{
				PtUserRankInfo_Write(ins, i_v);
			}
		}

		public static void PtUserRankList_Read(OutStream os, out PtUserRankList v)
		{
			v = new PtUserRankList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtUserRankInfo i_v;
				PtUserRankInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Property-change records, in the same count-prefixed layout.
		/// </summary>
		public static void PtRolePropChangeList_Write(InStream ins, PtRolePropChangeList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtRolePropChangeInfo i_v in v)
			{
				PtRolePropChangeInfo_Write(ins, i_v);
			}
		}

		public static void PtRolePropChangeList_Read(OutStream os, out PtRolePropChangeList v)
		{
			v = new PtRolePropChangeList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtRolePropChangeInfo i_v;
				PtRolePropChangeInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Activity records: a short count, then each PtCntActivityInfo.
		/// </summary>
		public static void PtCntActivityList_Write(InStream ins, PtCntActivityList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtCntActivityInfo i_v in v)
			{
				PtCntActivityInfo_Write(ins, i_v);
			}
		}

		public static void PtCntActivityList_Read(OutStream os, out PtCntActivityList v)
		{
			v = new PtCntActivityList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtCntActivityInfo i_v;
				PtCntActivityInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Chat records are written in list order, and that order is kept when they are read back.
		/// </summary>
		public static void PtChatRecordList_Write(InStream ins, PtChatRecordList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtChatRecordInfo i_v in v)
			{
				PtChatRecordInfo_Write(ins, i_v);
			}
		}

		public static void PtChatRecordList_Read(OutStream os, out PtChatRecordList v)
		{
			v = new PtChatRecordList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtChatRecordInfo i_v;
				PtChatRecordInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Push-notify records, using the same count-prefixed layout.
		/// </summary>
		public static void PtPushNotifyList_Write(InStream ins, PtPushNotifyList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtPushNotifyInfo i_v in v)
			{
				PtPushNotifyInfo_Write(ins, i_v);
			}
		}

		public static void PtPushNotifyList_Read(OutStream os, out PtPushNotifyList v)
		{
			v = new PtPushNotifyList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtPushNotifyInfo i_v;
				PtPushNotifyInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// Cash log records, written as a short count followed by each element.
		/// </summary>
		public static void PtCashLogList_Write(InStream ins, PtCashLogList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtCashLogInfo i_v in v)
			{
				PtCashLogInfo_Write(ins, i_v);
			}
		}

		public static void PtCashLogList_Read(OutStream os, out PtCashLogList v)
		{
			v = new PtCashLogList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtCashLogInfo i_v;
				PtCashLogInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}

		/// <summary>
		/// The goods list that PtGmUserRoleInfo_Write emits first among its nested lists, written
		/// as a short count and then each PtGmUserGoodsInfo.
		/// </summary>
		public static void PtGmUserGoodsList_Write(InStream ins, PtGmUserGoodsList v)
		{
			ins.WriteShort((short)v.Count);
			foreach (PtGmUserGoodsInfo i_v in v)
			{
				PtGmUserGoodsInfo_Write(ins, i_v);
			}
		}

		/// <summary>
		/// Called from PtGmUserRoleInfo_Read for the GoodsBag field. It consumes the count and
		/// every goods record so that the next nested list begins at the right position.
		/// </summary>
		public static void PtGmUserGoodsList_Read(OutStream os, out PtGmUserGoodsList v)
		{
			v = new PtGmUserGoodsList();
			short v_count = os.ReadShort();
			for (short i = 0; i < v_count; ++i)
			{
				PtGmUserGoodsInfo i_v;
				PtGmUserGoodsInfo_Read(os, out i_v);
				v.Add(i_v);
			}
		}
	}
}
