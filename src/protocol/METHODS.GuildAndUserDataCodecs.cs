using System;
using VirtualWorld;

namespace protocol
{
	public partial class METHODS
	{
		/// <summary>
		/// * short交互掉落信息表 *
		/// </summary>
		/// <summary>
		/// 将PtInteractDropGoodsInfo的成员依次写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的数据
		/// </param>
		public static void PtInteractDropGoodsInfo_Write ( InStream ins, PtInteractDropGoodsInfo v)
		{
			// The field order here is the wire format. PtInteractDropGoodsInfo_Read reads the same
			// sequence, so a field may only be added or moved if both methods change together.
			ins.WriteInt ( v.InteractDropID);
			ins.WriteString ( v.FixDropGoodsList);
			// DropGoodsTimes is a single byte placed between the fixed list and the ten numbered
			// lists. All ten lists are always sent, whatever its value.
			ins.WriteByte( v.DropGoodsTimes );
			ins.WriteString ( v.DropGoodsList1);
			ins.WriteString ( v.DropGoodsList2);
			ins.WriteString ( v.DropGoodsList3);
			ins.WriteString ( v.DropGoodsList4);
			ins.WriteString ( v.DropGoodsList5);
			ins.WriteString ( v.DropGoodsList6);
			ins.WriteString ( v.DropGoodsList7);
			ins.WriteString ( v.DropGoodsList8);
			ins.WriteString ( v.DropGoodsList9);
			ins.WriteString ( v.DropGoodsList10);
		}
		
		/// <summary>
		/// 从输入流中依次读取PtInteractDropGoodsInfo的成员
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的数据
		/// </param>
		public static void PtInteractDropGoodsInfo_Read ( OutStream os, out PtInteractDropGoodsInfo v)
		{
			// A fresh record is built on every read, so v never shares state with an earlier call.
			v = new PtInteractDropGoodsInfo();
			v.InteractDropID = os.ReadInt();
			v.FixDropGoodsList = os.ReadString();
			v.DropGoodsTimes = os.ReadByte();
			v.DropGoodsList1 = os.ReadString();
			v.DropGoodsList2 = os.ReadString();
			v.DropGoodsList3 = os.ReadString();
			v.DropGoodsList4 = os.ReadString();
			v.DropGoodsList5 = os.ReadString();
			v.DropGoodsList6 = os.ReadString();
			v.DropGoodsList7 = os.ReadString();
			v.DropGoodsList8 = os.ReadString();
			v.DropGoodsList9 = os.ReadString();
			v.DropGoodsList10 = os.ReadString();
		}

		/// <summary>
		/// * short物品兑换信息表 *
		/// </summary>
		/// <summary>
		/// 将PtGoodsExchangeInfo的成员依次写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的数据
		/// </param>
		public static void PtGoodsExchangeInfo_Write ( InStream ins, PtGoodsExchangeInfo v)
		{
			// The order is the target first, then two flag bytes, then four ID and amount pairs.
			// All four pairs are always present, even when a slot is unused.
			ins.WriteInt ( v.TargetGoodsID);
			ins.WriteByte( v.ExchangeWay );
			ins.WriteByte( v.CanUseCash );
			// IDs and amounts alternate, ID then amount, for each of the four slots. This is not
			// all IDs followed by all amounts.
			ins.WriteInt ( v.UseGoodsID1);
			ins.WriteInt ( v.UseGoodsNum1);
			ins.WriteInt ( v.UseGoodsID2);
			ins.WriteInt ( v.UseGoodsNum2);
			ins.WriteInt ( v.UseGoodsID3);
			ins.WriteInt ( v.UseGoodsNum3);
			ins.WriteInt ( v.UseGoodsID4);
			ins.WriteInt ( v.UseGoodsNum4);
		}
		
		/// <summary>
		/// 从输入流中依次读取PtGoodsExchangeInfo的成员
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的数据
		/// </param>
		public static void PtGoodsExchangeInfo_Read ( OutStream os, out PtGoodsExchangeInfo v)
		{
			v = new PtGoodsExchangeInfo();
			v.TargetGoodsID = os.ReadInt();
			v.ExchangeWay = os.ReadByte();
			v.CanUseCash = os.ReadByte();
			v.UseGoodsID1 = os.ReadInt();
			v.UseGoodsNum1 = os.ReadInt();
			v.UseGoodsID2 = os.ReadInt();
			v.UseGoodsNum2 = os.ReadInt();
			v.UseGoodsID3 = os.ReadInt();
			v.UseGoodsNum3 = os.ReadInt();
			v.UseGoodsID4 = os.ReadInt();
			v.UseGoodsNum4 = os.ReadInt();
		}

		/// <summary>
		/// * short活动信息表 *
		/// </summary>
		/// <summary>
		/// 将PtActivityInfo的成员依次写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的数据
		/// </param>
		public static void PtActivityInfo_Write ( InStream ins, PtActivityInfo v)
		{
			// The activity type comes first, written through its own enum method ahead of the ID.
			// Both sides depend on that position.
			EnumActivityType_Write(ins, v.ActivityType );
			ins.WriteInt ( v.ActivityID);
			ins.WriteString ( v.ActivityName);
			ins.WriteString ( v.ActivityDescribe);
			// DayLimitInGame is one byte, while the day-limit base time and the start and end
			// times are strings, so their format is set by the producer.
			ins.WriteByte( v.DayLimitInGame );
			ins.WriteString ( v.DayLimitBaseTime);
			ins.WriteString ( v.StartTime);
			ins.WriteString ( v.EndTime);
			ins.WriteByte( v.NeedVip );
			ins.WriteByte( v.NeedMember );
			ins.WriteString ( v.CondDescribe);
			// Exactly three condition values are always sent.
			ins.WriteInt ( v.CondValue1);
			ins.WriteInt ( v.CondValue2);
			ins.WriteInt ( v.CondValue3);
			ins.WriteString ( v.AwardDescribe);
			ins.WriteInt ( v.AwardCash);
			ins.WriteInt ( v.AwardGold);
			ins.WriteString ( v.AwardGoods);
		}
		
		/// <summary>
		/// 从输入流中依次读取PtActivityInfo的成员
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的数据
		/// </param>
		public static void PtActivityInfo_Read ( OutStream os, out PtActivityInfo v)
		{
			v = new PtActivityInfo();
			// The type is read straight into the field through out, mirroring the first write in
			// PtActivityInfo_Write.
			EnumActivityType_Read(os, out v.ActivityType );
			v.ActivityID = os.ReadInt();
			v.ActivityName = os.ReadString();
			v.ActivityDescribe = os.ReadString();
			v.DayLimitInGame = os.ReadByte();
			v.DayLimitBaseTime = os.ReadString();
			v.StartTime = os.ReadString();
			v.EndTime = os.ReadString();
			v.NeedVip = os.ReadByte();
			v.NeedMember = os.ReadByte();
			v.CondDescribe = os.ReadString();
			v.CondValue1 = os.ReadInt();
			v.CondValue2 = os.ReadInt();
			v.CondValue3 = os.ReadInt();
			v.AwardDescribe = os.ReadString();
			v.AwardCash = os.ReadInt();
			v.AwardGold = os.ReadInt();
			v.AwardGoods = os.ReadString();
		}

		/// <summary>
		/// 将PtActivityList写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的数据
		/// </param>
		public static void PtActivityList_Write ( InStream ins, PtActivityList v)
		{
			// The list is framed as a 16-bit count followed by each record back to back. There are
			// no per-record lengths, so the reader can only find where each element starts by
			// decoding the one before it.
			ins.WriteShort((short)v.Count);
			// Elements go out in enumeration order. PtActivityList_Read appends them in the order
			// it reads them, so the list comes back in the same order.
			foreach (PtActivityInfo val in v)
			{
				PtActivityInfo_Write(ins, val);
			}
		}

		/// <summary>
		/// 从输入流中读取PtActivityList
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的数据
		/// </param>
		public static void PtActivityList_Read ( OutStream os, out PtActivityList v)
		{
			v = new PtActivityList();
			// The count is a signed 16-bit prefix, and exactly that many records are read after
			// it. A count of zero leaves an empty list. A negative count also reads nothing,
			// because s starts at 0 and the loop never runs. The 16-bit counter matches the prefix
			// width, so s never wraps before it reaches i.
			for(short i = os.ReadShort(), s = 0; s < i; s++)
			{  
				PtActivityInfo element;
				// Each element is fully decoded before the next starts. A failure inside one
				// record, such as an unknown enum code, aborts the whole list, and v holds only
				// the elements added so far.
				PtActivityInfo_Read(os, out element);
				v.Add(element);
			}
		}

		/// <summary>
		/// 角色功勋职位类型。
		/// </summary>
		/// <summary>
		/// 将EnumGuildPostType的值写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的值
		/// </param>
		public static void EnumGuildPostType_Write ( InStream ins, EnumGuildPostType v)
		{
			// Each case writes exactly four bytes. The codes must stay in step with
			// EnumGuildPostType_Read below.
			switch (v)
			{
				case EnumGuildPostType.EGPT_Unknown:
					ins.WriteInt (0);
					break;
				case EnumGuildPostType.EGPT_Chairman:
					ins.WriteInt (1);
					break;
				case EnumGuildPostType.EGPT_OrdMember:
					// Members are written as 9, not 2. Both sides have to keep this same table, or
					// the reader throws on a value the writer sent.
					ins.WriteInt (9);
					break;
			}
		}

		/// <summary>
		/// 从输入流中读取EnumGuildPostType的值
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的值
		/// </param>
		public static void EnumGuildPostType_Read ( OutStream os, out EnumGuildPostType v)
		{
			// Enum values travel as a full 32-bit int, not a byte. The wire codes are fixed
			// numbers, not the enum's ordinal. Here 0, 1 and 9 are valid, and 2 to 8 are not used.
			int x = os.ReadInt();
			switch (x)
			{
				case 0:
					v = EnumGuildPostType.EGPT_Unknown;
					break;
				case 1:
					v = EnumGuildPostType.EGPT_Chairman;
					break;
				case 9:
					v = EnumGuildPostType.EGPT_OrdMember;
					break;
				// Any code outside 0, 1 and 9 throws instead of mapping to EGPT_Unknown. The
				// stream is then left just past the bad int, so the rest of the message cannot be
				// decoded in step.
				default:
					throw (new Exception ("unknown enumeration member!"));
			}
		}

		/// <summary>
		/// 英雄榜角色排序类型。
		/// </summary>
		/// <summary>
		/// 将EnumUserRankType的值写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的值
		/// </param>
		public static void EnumUserRankType_Write ( InStream ins, EnumUserRankType v)
		{
			// Codes 0 to 4 follow declaration order here. EURT_Count is still a real value on the
			// wire, written as 4, so the reader accepts it too.
			switch (v)
			{
				case EnumUserRankType.EURT_Unknown:
					ins.WriteInt (0);
					break;
				case EnumUserRankType.EURT_Honor:
					ins.WriteInt (1);
					break;
				case EnumUserRankType.EURT_UserLevel:
					ins.WriteInt (2);
					break;
				case EnumUserRankType.EURT_GuildHonor:
					ins.WriteInt (3);
					break;
				case EnumUserRankType.EURT_Count:
					ins.WriteInt (4);
					break;
			}
		}

		/// <summary>
		/// 从输入流中读取EnumUserRankType的值
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的值
		/// </param>
		public static void EnumUserRankType_Read ( OutStream os, out EnumUserRankType v)
		{
			// Reads four bytes. Only 0 to 4 are accepted; anything else throws and ends decoding
			// of the enclosing record.
			int x = os.ReadInt();
			switch (x)
			{
				case 0:
					v = EnumUserRankType.EURT_Unknown;
					break;
				case 1:
					v = EnumUserRankType.EURT_Honor;
					break;
				case 2:
					v = EnumUserRankType.EURT_UserLevel;
					break;
				case 3:
					v = EnumUserRankType.EURT_GuildHonor;
					break;
				case 4:
					v = EnumUserRankType.EURT_Count;
					break;
				// An unrecognised code throws rather than falling back to EURT_Unknown. Adding a
				// new member therefore needs matching cases in both the write and the read method.
				default :
					throw (new Exception ("unknown enumeration member!"));
			}
		}

		/// <summary>
		/// 角色创建信息
		/// </summary>
		/// <summary>
		/// 将PtUserRoleCreateInfo的成员依次写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的数据
		/// </param>
		public static void PtUserRoleCreateInfo_Write ( InStream ins, PtUserRoleCreateInfo v)
		{
			// Creating a role sends only name, gender and icon, in this order.
			ins.WriteString ( v.RoleName);
			ins.WriteByte( v.Gender );
			ins.WriteString ( v.Icon);
		}
		
		/// <summary>
		/// 从输入流中依次读取PtUserRoleCreateInfo的成员
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的数据
		/// </param>
		public static void PtUserRoleCreateInfo_Read ( OutStream os, out PtUserRoleCreateInfo v)
		{
			v = new PtUserRoleCreateInfo();
			v.RoleName = os.ReadString();
			v.Gender = os.ReadByte();
			v.Icon = os.ReadString();
		}

		/// <summary>
		/// 角色修改信息
		/// </summary>
		/// <summary>
		/// 将PtUserRoleModifyInfo的成员依次写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的数据
		/// </param>
		public static void PtUserRoleModifyInfo_Write ( InStream ins, PtUserRoleModifyInfo v)
		{
			// A modify record carries only Gender, one byte.
			ins.WriteByte( v.Gender );
		}
		
		/// <summary>
		/// 从输入流中依次读取PtUserRoleModifyInfo的成员
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的数据
		/// </param>
		public static void PtUserRoleModifyInfo_Read ( OutStream os, out PtUserRoleModifyInfo v)
		{
			v = new PtUserRoleModifyInfo();
			v.Gender = os.ReadByte();
		}

		/// <summary>
		/// 客户物品交易中心信息。
		/// </summary>
		/// <summary>
		/// 将PtCntGoodsMallInfo的成员依次写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的数据
		/// </param>
		public static void PtCntGoodsMallInfo_Write ( InStream ins, PtCntGoodsMallInfo v)
		{
			// ViewClass leads the record as a string, before the goods ID.
			ins.WriteString ( v.ViewClass);
			ins.WriteInt ( v.GoodsID);
			ins.WriteByte( v.NeedMallLevel );
			// Prices come in current and old pairs for cash, gold and crystal, in that order.
			ins.WriteInt ( v.CurrCashPrice);
			ins.WriteInt ( v.OldCashPrice);
			ins.WriteInt ( v.CurrGoldPrice);
			ins.WriteInt ( v.OldGoldPrice);
			ins.WriteInt ( v.CurrCrystalPrice);
			ins.WriteInt ( v.OldCrystalPrice);
			// The three flags at the end are single bytes.
			ins.WriteByte( v.IsDiscount );
			ins.WriteByte( v.IsHotSell );
			ins.WriteByte( v.IsNewSell );
		}
		
		/// <summary>
		/// 从输入流中依次读取PtCntGoodsMallInfo的成员
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的数据
		/// </param>
		public static void PtCntGoodsMallInfo_Read ( OutStream os, out PtCntGoodsMallInfo v)
		{
			v = new PtCntGoodsMallInfo();
			v.ViewClass = os.ReadString();
			v.GoodsID = os.ReadInt();
			v.NeedMallLevel = os.ReadByte();
			v.CurrCashPrice = os.ReadInt();
			v.OldCashPrice = os.ReadInt();
			v.CurrGoldPrice = os.ReadInt();
			v.OldGoldPrice = os.ReadInt();
			v.CurrCrystalPrice = os.ReadInt();
			v.OldCrystalPrice = os.ReadInt();
			v.IsDiscount = os.ReadByte();
			v.IsHotSell = os.ReadByte();
			v.IsNewSell = os.ReadByte();
		}

		/// <summary>
		/// 客户战盟成员信息
		/// </summary>
		/// <summary>
		/// 将PtGuildMemberInfo的成员依次写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的数据
		/// </param>
		public static void PtGuildMemberInfo_Write ( InStream ins, PtGuildMemberInfo v)
		{
			// The member record starts with the guild ID and the user ID, both ints, before any
			// strings.
			ins.WriteInt ( v.GuildID);
			ins.WriteInt ( v.UserID);
			ins.WriteString ( v.C_RoleName);
			ins.WriteString ( v.C_MemberExpireTime);
			ins.WriteByte( v.C_IsVip );
			ins.WriteByte( v.C_Level );
			ins.WriteInt ( v.C_Honor);
			ins.WriteInt ( v.C_Contribution);
			ins.WriteString ( v.JoinTime);
			// The guild post is written as a four-byte enum code, not a byte. The members around
			// it are bytes and strings, so any change to its width shifts every later field.
			METHODS.EnumGuildPostType_Write(ins, v.GuildPost );
			ins.WriteByte( v.C_IsOnline );
			ins.WriteByte( v.C_IsLocked );
			// C_LockTime is the last field of a member record. The reader expects exactly this
			// string next.
			ins.WriteString (v.C_LockTime);			
		}
		
		/// <summary>
		/// 从输入流中依次读取PtGuildMemberInfo的成员
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的数据
		/// </param>
		public static void PtGuildMemberInfo_Read ( OutStream os, out PtGuildMemberInfo v)
		{
			v = new PtGuildMemberInfo();
			v.GuildID = os.ReadInt();
			v.UserID = os.ReadInt();
			v.C_RoleName = os.ReadString();
			v.C_MemberExpireTime = os.ReadString();
			v.C_IsVip = os.ReadByte();
			v.C_Level = os.ReadByte();
			v.C_Honor = os.ReadInt();
			v.C_Contribution = os.ReadInt();
			v.JoinTime = os.ReadString();
			// This throws if the post code is not 0, 1 or 9. In that case C_IsOnline, C_IsLocked
			// and C_LockTime are never read.
			METHODS.EnumGuildPostType_Read(os, out v.GuildPost );
			v.C_IsOnline = os.ReadByte();
			v.C_IsLocked = os.ReadByte();
			v.C_LockTime = os.ReadString();
		}

		/// <summary>
		/// 客戶战盟结构信息
		/// </summary>
		/// <summary>
		/// 将PtGuildInfo的成员依次写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的数据
		/// </param>
		public static void PtGuildInfo_Write ( InStream ins, PtGuildInfo v)
		{
			// The field order must match PtGuildInfo_Read exactly.
			ins.WriteInt ( v.GuildID);
			ins.WriteString ( v.GuildName);
			ins.WriteByte( v.Level );
			ins.WriteInt ( v.Exp);
			ins.WriteInt ( v.C_UpdNeedExp);
			ins.WriteInt ( v.CreateUserID);
			ins.WriteString ( v.C_CreateRoleName);
			ins.WriteString ( v.CreateTime);
			ins.WriteInt ( v.C_ChairUserID);
			ins.WriteString ( v.C_ChairRoleName);
			ins.WriteInt ( v.GuildFlag);
			ins.WriteString ( v.GuildPurpose);
			ins.WriteString ( v.GuildBroad);
			ins.WriteInt ( v.C_MemberCount);
			ins.WriteInt ( v.C_MaxMemberLimit);
			// C_HonorTotal is the only 64-bit field in a guild record, so it takes eight bytes
			// where the counts around it take four.
			ins.WriteLong ( v.C_HonorTotal);
			ins.WriteByte( v.JoinAuditType );
			ins.WriteInt ( v.JoinHonorRestrict);
			ins.WriteByte( v.C_State );
		}
		
		/// <summary>
		/// 从输入流中依次读取PtGuildInfo的成员
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的数据
		/// </param>
		public static void PtGuildInfo_Read ( OutStream os, out PtGuildInfo v)
		{
			v = new PtGuildInfo();
			v.GuildID = os.ReadInt();
			v.GuildName = os.ReadString();
			v.Level = os.ReadByte();
			v.Exp = os.ReadInt();
			v.C_UpdNeedExp = os.ReadInt();
			v.CreateUserID = os.ReadInt();
			v.C_CreateRoleName = os.ReadString();
			v.CreateTime = os.ReadString();
			v.C_ChairUserID = os.ReadInt();
			v.C_ChairRoleName = os.ReadString();
			v.GuildFlag = os.ReadInt();
			v.GuildPurpose = os.ReadString();
			v.GuildBroad = os.ReadString();
			v.C_MemberCount = os.ReadInt();
			v.C_MaxMemberLimit = os.ReadInt();
			// Must be ReadLong to match WriteLong. Reading an int here would misalign every field
			// after it.
			v.C_HonorTotal = os.ReadLong();
			v.JoinAuditType = os.ReadByte();
			v.JoinHonorRestrict = os.ReadInt();
			v.C_State = os.ReadByte();
		}

		/// <summary>
		/// 客户战盟加入申请信息
		/// </summary>
		/// <summary>
		/// 将PtGuildJoinApplyInfo的成员依次写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的数据
		/// </param>
		public static void PtGuildJoinApplyInfo_Write ( InStream ins, PtGuildJoinApplyInfo v)
		{
			// An application record shares its first seven fields, in the same order, with a
			// member record, and then ends with ApplyTime.
			ins.WriteInt ( v.GuildID);
			ins.WriteInt ( v.UserID);
			ins.WriteString ( v.C_RoleName);
			ins.WriteString ( v.C_MemberExpireTime);
			ins.WriteByte( v.C_IsVip );
			ins.WriteByte( v.C_Level );
			ins.WriteInt ( v.C_Honor);
			ins.WriteString ( v.ApplyTime);
		}
		
		/// <summary>
		/// 从输入流中依次读取PtGuildJoinApplyInfo的成员
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的数据
		/// </param>
		public static void PtGuildJoinApplyInfo_Read ( OutStream os, out PtGuildJoinApplyInfo v)
		{
			v = new PtGuildJoinApplyInfo();
			v.GuildID = os.ReadInt();
			v.UserID = os.ReadInt();
			v.C_RoleName = os.ReadString();
			v.C_MemberExpireTime = os.ReadString();
			v.C_IsVip = os.ReadByte();
			v.C_Level = os.ReadByte();
			v.C_Honor = os.ReadInt();
			v.ApplyTime = os.ReadString();
		}

		/// <summary>
		/// 客户关卡占领信息
		/// </summary>
		/// <summary>
		/// 将PtSpointOccupyInfo的成员依次写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的数据
		/// </param>
		public static void PtSpointOccupyInfo_Write ( InStream ins, PtSpointOccupyInfo v)
		{
			// The three ranking slots each repeat the pattern user ID, role name, contribution,
			// award cash.
			ins.WriteInt ( v.SpointID);
			ins.WriteInt ( v.GuildID);
			ins.WriteString ( v.GuildName);
			ins.WriteString ( v.OccupyPeriod);
			ins.WriteString ( v.OccupyTime);
			ins.WriteInt ( v.OccupyTroops);
			ins.WriteInt ( v.FirstUserID);
			ins.WriteString ( v.FirstRoleName);
			ins.WriteInt ( v.FirstContribution);
			ins.WriteInt ( v.C_AwardCash1);
			ins.WriteInt ( v.SecondUserID);
			ins.WriteString ( v.SecondRoleName);
			ins.WriteInt ( v.SecondContribution);
			ins.WriteInt ( v.C_AwardCash2);
			ins.WriteInt ( v.ThirdUserID);
			ins.WriteString ( v.ThirdRoleName);
			ins.WriteInt ( v.ThirdContribution);
			ins.WriteInt ( v.C_AwardCash3);
			// IsOpen and C_AwardResc come after the third slot, not with the point header.
			ins.WriteByte( v.IsOpen );
			ins.WriteInt ( v.C_AwardResc);
		}
		
		/// <summary>
		/// 从输入流中依次读取PtSpointOccupyInfo的成员
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的数据
		/// </param>
		public static void PtSpointOccupyInfo_Read ( OutStream os, out PtSpointOccupyInfo v)
		{
			v = new PtSpointOccupyInfo();
			v.SpointID = os.ReadInt();
			v.GuildID = os.ReadInt();
			v.GuildName = os.ReadString();
			v.OccupyPeriod = os.ReadString();
			v.OccupyTime = os.ReadString();
			v.OccupyTroops = os.ReadInt();
			v.FirstUserID = os.ReadInt();
			v.FirstRoleName = os.ReadString();
			v.FirstContribution = os.ReadInt();
			v.C_AwardCash1 = os.ReadInt();
			v.SecondUserID = os.ReadInt();
			v.SecondRoleName = os.ReadString();
			v.SecondContribution = os.ReadInt();
			v.C_AwardCash2 = os.ReadInt();
			v.ThirdUserID = os.ReadInt();
			v.ThirdRoleName = os.ReadString();
			v.ThirdContribution = os.ReadInt();
			v.C_AwardCash3 = os.ReadInt();
			v.IsOpen = os.ReadByte();
			v.C_AwardResc = os.ReadInt();
		}

		/// <summary>
		/// 客户关卡角逐信息
		/// </summary>
		/// <summary>
		/// 将PtSpointVieInfo的成员依次写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的数据
		/// </param>
		public static void PtSpointVieInfo_Write ( InStream ins, PtSpointVieInfo v)
		{
			// Each of the three ranking slots here is user ID, role name, contribution, with no
			// award field. This differs from the occupy record.
			ins.WriteInt ( v.SpointID);
			ins.WriteString ( v.ViePeriod);
			ins.WriteInt ( v.GuildID);
			ins.WriteString ( v.C_GuildName);
			ins.WriteString ( v.JoinTime);
			ins.WriteInt ( v.ContributeTroops);
			ins.WriteString ( v.LastContributeTime);
			ins.WriteInt ( v.C_FirstUserID);
			ins.WriteString ( v.C_FirstRoleName);
			ins.WriteInt ( v.C_FirstContribution);
			ins.WriteInt ( v.C_SecondUserID);
			ins.WriteString ( v.C_SecondRoleName);
			ins.WriteInt ( v.C_SecondContribution);
			ins.WriteInt ( v.C_ThirdUserID);
			ins.WriteString ( v.C_ThirdRoleName);
			ins.WriteInt ( v.C_ThirdContribution);
		}
		
		/// <summary>
		/// 从输入流中依次读取PtSpointVieInfo的成员
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的数据
		/// </param>
		public static void PtSpointVieInfo_Read ( OutStream os, out PtSpointVieInfo v)
		{
			v = new PtSpointVieInfo();
			v.SpointID = os.ReadInt();
			v.ViePeriod = os.ReadString();
			v.GuildID = os.ReadInt();
			v.C_GuildName = os.ReadString();
			v.JoinTime = os.ReadString();
			v.ContributeTroops = os.ReadInt();
			v.LastContributeTime = os.ReadString();
			v.C_FirstUserID = os.ReadInt();
			v.C_FirstRoleName = os.ReadString();
			v.C_FirstContribution = os.ReadInt();
			v.C_SecondUserID = os.ReadInt();
			v.C_SecondRoleName = os.ReadString();
			v.C_SecondContribution = os.ReadInt();
			v.C_ThirdUserID = os.ReadInt();
			v.C_ThirdRoleName = os.ReadString();
			v.C_ThirdContribution = os.ReadInt();
		}

		/// <summary>
		/// 客户关卡占领时间之后对战盟的个人战功信息
		/// </summary>
		/// <summary>
		/// 将PtSpointContributeInfo的成员依次写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的数据
		/// </param>
		public static void PtSpointContributeInfo_Write ( InStream ins, PtSpointContributeInfo v)
		{
			// Field order must match PtSpointContributeInfo_Read.
			ins.WriteInt ( v.SpointID);
			ins.WriteString ( v.ViePeriod);
			ins.WriteInt ( v.GuildID);
			ins.WriteInt ( v.UserID);
			ins.WriteString ( v.C_RoleName);
			ins.WriteInt ( v.Contribution);
			ins.WriteString ( v.LastContributeTime);
		}
		
		/// <summary>
		/// 从输入流中依次读取PtSpointContributeInfo的成员
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的数据
		/// </param>
		public static void PtSpointContributeInfo_Read ( OutStream os, out PtSpointContributeInfo v)
		{
			v = new PtSpointContributeInfo();
			v.SpointID = os.ReadInt();
			v.ViePeriod = os.ReadString();
			v.GuildID = os.ReadInt();
			v.UserID = os.ReadInt();
			v.C_RoleName = os.ReadString();
			v.Contribution = os.ReadInt();
			v.LastContributeTime = os.ReadString();
		}

		/// <summary>
		/// 客户物品背包信息
		/// </summary>
		/// <summary>
		/// 将PtCntUserGoodsInfo的成员依次写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的数据
		/// </param>
		public static void PtCntUserGoodsInfo_Write ( InStream ins, PtCntUserGoodsInfo v)
		{
			// UniqueID is a string, sent between the int goods ID and the int count.
			ins.WriteInt ( v.GoodsID);
			ins.WriteString ( v.UniqueID);
			ins.WriteInt ( v.Num);
			ins.WriteString ( v.ExpireTime);
			ins.WriteByte( v.C_HasExpired );
		}
		
		/// <summary>
		/// 从输入流中依次读取PtCntUserGoodsInfo的成员
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的数据
		/// </param>
		public static void PtCntUserGoodsInfo_Read ( OutStream os, out PtCntUserGoodsInfo v)
		{
			v = new PtCntUserGoodsInfo();
			v.GoodsID = os.ReadInt();
			v.UniqueID = os.ReadString();
			v.Num = os.ReadInt();
			v.ExpireTime = os.ReadString();
			v.C_HasExpired = os.ReadByte();
		}

		/// <summary>
		/// 客户训练训练军信息
		/// </summary>
		/// <summary>
		/// 将PtCntUserTrainInfo的成员依次写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的数据
		/// </param>
		public static void PtCntUserTrainInfo_Write ( InStream ins, PtCntUserTrainInfo v)
		{
			// A train record and a practice record have the same layout and differ only in the
			// second ID. Each must still be read with its own method.
			ins.WriteInt ( v.BuildID);
			ins.WriteInt ( v.TroopItemID);
			ins.WriteInt ( v.Num);
			ins.WriteString ( v.TrnAddTime);
			ins.WriteByte( v.State );
			ins.WriteString ( v.TrnStartTime);
		}
		
		/// <summary>
		/// 从输入流中依次读取PtCntUserTrainInfo的成员
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的数据
		/// </param>
		public static void PtCntUserTrainInfo_Read ( OutStream os, out PtCntUserTrainInfo v)
		{
			v = new PtCntUserTrainInfo();
			v.BuildID = os.ReadInt();
			v.TroopItemID = os.ReadInt();
			v.Num = os.ReadInt();
			v.TrnAddTime = os.ReadString();
			v.State = os.ReadByte();
			v.TrnStartTime = os.ReadString();
		}

		/// <summary>
		/// 客户到道术教习训练信息
		/// </summary>
		/// <summary>
		/// 将PtCntUserPracticeInfo的成员依次写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的数据
		/// </param>
		public static void PtCntUserPracticeInfo_Write ( InStream ins, PtCntUserPracticeInfo v)
		{
			// This matches the train layout, with MagicItemID in place of TroopItemID.
			ins.WriteInt ( v.BuildID);
			ins.WriteInt ( v.MagicItemID);
			ins.WriteInt ( v.Num);
			ins.WriteString ( v.TrnAddTime);
			ins.WriteByte( v.State );
			ins.WriteString ( v.TrnStartTime);
		}
		
		/// <summary>
		/// 从输入流中依次读取PtCntUserPracticeInfo的成员
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的数据
		/// </param>
		public static void PtCntUserPracticeInfo_Read ( OutStream os, out PtCntUserPracticeInfo v)
		{
			v = new PtCntUserPracticeInfo();
			v.BuildID = os.ReadInt();
			v.MagicItemID = os.ReadInt();
			v.Num = os.ReadInt();
			v.TrnAddTime = os.ReadString();
			v.State = os.ReadByte();
			v.TrnStartTime = os.ReadString();
		}

		/// <summary>
		/// 客户建筑信息
		/// </summary>
		/// <summary>
		/// 将PtCntUserBuildInfo的成员依次写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的数据
		/// </param>
		public static void PtCntUserBuildInfo_Write ( InStream ins, PtCntUserBuildInfo v)
		{
			// BuildID and BuildItemID are both ints and sit next to each other. Swapping them
			// would go unnoticed by the format but change the meaning.
			ins.WriteInt ( v.BuildID);
			ins.WriteInt ( v.BuildItemID);
			// Positions are 16-bit, so each coordinate must fit in a short on both sides.
			ins.WriteShort( v.PosX );
			ins.WriteShort( v.PosY );
			ins.WriteByte( v.Level );
			ins.WriteByte( v.State );
			ins.WriteString ( v.UpdStartTime);
			ins.WriteByte( v.IsWreck );
			ins.WriteInt ( v.RescStoreNum);
			ins.WriteString ( v.LastRescOutTime);
			// The nested lists follow the flat fields directly. Each carries its own count prefix,
			// so a building record has no fixed length.
			PtCntUserTrainList_Write(ins, v.TrainList );
			// The practice list must come after the train list. The reader takes them in that same
			// order, and swapping them would make it decode one list as the other.
			PtCntUserPracticeList_Write(ins, v.PracticeList );
		}
		
		/// <summary>
		/// 从输入流中依次读取PtCntUserBuildInfo的成员
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的数据
		/// </param>
		public static void PtCntUserBuildInfo_Read ( OutStream os, out PtCntUserBuildInfo v)
		{
			v = new PtCntUserBuildInfo();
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
			// The nested reads use out on the fields of v, so a fresh list replaces whatever the
			// constructor set.
			PtCntUserTrainList_Read(os, out v.TrainList );
			PtCntUserPracticeList_Read(os, out v.PracticeList );
		}

		/// <summary>
		/// 客户残骸信息
		/// </summary>
		/// <summary>
		/// 将PtCntUserDebrisInfo的成员依次写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的数据
		/// </param>
		public static void PtCntUserDebrisInfo_Write ( InStream ins, PtCntUserDebrisInfo v)
		{
			ins.WriteInt ( v.DebrisID);
			ins.WriteInt ( v.DebrisItemID);
			// Debris positions use the same 16-bit width as building positions.
			ins.WriteShort( v.PosX );
			ins.WriteShort( v.PosY );
			ins.WriteByte( v.State );
			ins.WriteString ( v.GenerateTime);
			ins.WriteString ( v.CleanStartTime);
		}
		
		/// <summary>
		/// 从输入流中依次读取PtCntUserDebrisInfo的成员
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的数据
		/// </param>
		public static void PtCntUserDebrisInfo_Read ( OutStream os, out PtCntUserDebrisInfo v)
		{
			v = new PtCntUserDebrisInfo();
			v.DebrisID = os.ReadInt();
			v.DebrisItemID = os.ReadInt();
			v.PosX = os.ReadShort();
			v.PosY = os.ReadShort();
			v.State = os.ReadByte();
			v.GenerateTime = os.ReadString();
			v.CleanStartTime = os.ReadString();
		}

		/// <summary>
		/// 客户兵团信息
		/// </summary>
		/// <summary>
		/// 将PtCntUserTroopInfo的成员依次写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的数据
		/// </param>
		public static void PtCntUserTroopInfo_Write ( InStream ins, PtCntUserTroopInfo v)
		{
			// Troop and magic records share the layout ID, count, level, state, upgrade start
			// time.
			ins.WriteInt ( v.TroopItemID);
			ins.WriteInt ( v.Num);
			ins.WriteByte( v.Level );
			ins.WriteByte( v.State );
			ins.WriteString ( v.UpdStartTime);
		}
		
		/// <summary>
		/// 从输入流中依次读取PtCntUserTroopInfo的成员
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的数据
		/// </param>
		public static void PtCntUserTroopInfo_Read ( OutStream os, out PtCntUserTroopInfo v)
		{
			v = new PtCntUserTroopInfo();
			v.TroopItemID = os.ReadInt();
			v.Num = os.ReadInt();
			v.Level = os.ReadByte();
			v.State = os.ReadByte();
			v.UpdStartTime = os.ReadString();
		}

		/// <summary>
		/// 客户道术信息
		/// </summary>
		/// <summary>
		/// 将PtCntUserMagicInfo的成员依次写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的数据
		/// </param>
		public static void PtCntUserMagicInfo_Write ( InStream ins, PtCntUserMagicInfo v)
		{
			ins.WriteInt ( v.MagicItemID);
			ins.WriteInt ( v.Num);
			ins.WriteByte( v.Level );
			ins.WriteByte( v.State );
			ins.WriteString ( v.UpdStartTime);
		}
		
		/// <summary>
		/// 从输入流中依次读取PtCntUserMagicInfo的成员
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的数据
		/// </param>
		public static void PtCntUserMagicInfo_Read ( OutStream os, out PtCntUserMagicInfo v)
		{
			v = new PtCntUserMagicInfo();
			v.MagicItemID = os.ReadInt();
			v.Num = os.ReadInt();
			v.Level = os.ReadByte();
			v.State = os.ReadByte();
			v.UpdStartTime = os.ReadString();
		}

		/// <summary>
		/// 客户异兽信息
		/// </summary>
		/// <summary>
		/// 将PtCntUserBeastInfo的成员依次写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的数据
		/// </param>
		public static void PtCntUserBeastInfo_Write ( InStream ins, PtCntUserBeastInfo v)
		{
			// The beast record interleaves byte, int and string fields. Every width must match
			// PtCntUserBeastInfo_Read.
			ins.WriteInt ( v.BeastID);
			ins.WriteInt ( v.BeastItemID);
			ins.WriteByte( v.C_BeastType );
			ins.WriteByte( v.Quality );
			ins.WriteByte( v.Rarity );
			ins.WriteByte( v.Level );
			ins.WriteByte( v.C_MaxLevel );
			ins.WriteInt ( v.C_UpgradeMarrow);
			ins.WriteInt ( v.InitHP);
			ins.WriteInt ( v.C_BaseMaxHP);
			ins.WriteInt ( v.C_MaxHP);
			ins.WriteInt ( v.CurrHP);
			// LastHPCalcTime sits between CurrHP and InitAK, so the HP and attack groups are split
			// by a string.
			ins.WriteString ( v.LastHPCalcTime);
			ins.WriteInt ( v.InitAK);
			ins.WriteInt ( v.C_BaseAK);
			ins.WriteInt ( v.C_AK);
			ins.WriteString ( v.GetTime);
			ins.WriteByte( v.State );
			ins.WriteString ( v.StateChangeTime);
			ins.WriteInt ( v.BindCages);
		}
		
		/// <summary>
		/// 从输入流中依次读取PtCntUserBeastInfo的成员
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的数据
		/// </param>
		public static void PtCntUserBeastInfo_Read ( OutStream os, out PtCntUserBeastInfo v)
		{
			v = new PtCntUserBeastInfo();
			v.BeastID = os.ReadInt();
			v.BeastItemID = os.ReadInt();
			v.C_BeastType = os.ReadByte();
			v.Quality = os.ReadByte();
			v.Rarity = os.ReadByte();
			v.Level = os.ReadByte();
			v.C_MaxLevel = os.ReadByte();
			v.C_UpgradeMarrow = os.ReadInt();
			v.InitHP = os.ReadInt();
			v.C_BaseMaxHP = os.ReadInt();
			v.C_MaxHP = os.ReadInt();
			v.CurrHP = os.ReadInt();
			v.LastHPCalcTime = os.ReadString();
			v.InitAK = os.ReadInt();
			v.C_BaseAK = os.ReadInt();
			v.C_AK = os.ReadInt();
			v.GetTime = os.ReadString();
			v.State = os.ReadByte();
			v.StateChangeTime = os.ReadString();
			v.BindCages = os.ReadInt();
		}

		/// <summary>
		/// 客户退兔信息
		/// </summary>
		/// <summary>
		/// 将PtCntUserTuituInfo的成员依次写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的数据
		/// </param>
		public static void PtCntUserTuituInfo_Write ( InStream ins, PtCntUserTuituInfo v)
		{
			// The three plunder sums are consecutive ints, in the order gold, crystal, marrow.
			ins.WriteInt ( v.TuituID);
			ins.WriteInt ( v.PointID);
			ins.WriteByte( v.BreakState );
			ins.WriteString ( v.LastBreakTime);
			ins.WriteInt ( v.PlunderGoldSum);
			ins.WriteInt ( v.PlunderCrystalSum);
			ins.WriteInt ( v.PlunderMarrowSum);
			ins.WriteInt ( v.C_BreakTimes);
			ins.WriteString ( v.C_BreakStatTime);
		}
		
		/// <summary>
		/// 从输入流中依次读取PtCntUserTuituInfo的成员
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的数据
		/// </param>
		public static void PtCntUserTuituInfo_Read ( OutStream os, out PtCntUserTuituInfo v)
		{
			v = new PtCntUserTuituInfo();
			v.TuituID = os.ReadInt();
			v.PointID = os.ReadInt();
			v.BreakState = os.ReadByte();
			v.LastBreakTime = os.ReadString();
			v.PlunderGoldSum = os.ReadInt();
			v.PlunderCrystalSum = os.ReadInt();
			v.PlunderMarrowSum = os.ReadInt();
			v.C_BreakTimes = os.ReadInt();
			v.C_BreakStatTime = os.ReadString();
		}

		/// <summary>
		/// 客户任务条件信息
		/// </summary>
		/// <summary>
		/// 将PtCntUserTaskCondInfo的成员依次写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的数据
		/// </param>
		public static void PtCntUserTaskCondInfo_Write ( InStream ins, PtCntUserTaskCondInfo v)
		{
			// CondID is one byte, so condition IDs fit in 0 to 255 as written by WriteByte.
			ins.WriteByte( v.CondID );
			ins.WriteString ( v.DataWhenCreate);
			ins.WriteString ( v.C_DataCurrent);
			ins.WriteByte( v.C_IsReach );
		}
		
		/// <summary>
		/// 从输入流中依次读取PtCntUserTaskCondInfo的成员
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的数据
		/// </param>
		public static void PtCntUserTaskCondInfo_Read ( OutStream os, out PtCntUserTaskCondInfo v)
		{
			v = new PtCntUserTaskCondInfo();
			v.CondID = os.ReadByte();
			v.DataWhenCreate = os.ReadString();
			v.C_DataCurrent = os.ReadString();
			v.C_IsReach = os.ReadByte();
		}

		/// <summary>
		/// 客户任务信息
		/// </summary>
		/// <summary>
		/// 将PtCntUserTaskInfo的成员依次写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的数据
		/// </param>
		public static void PtCntUserTaskInfo_Write ( InStream ins, PtCntUserTaskInfo v)
		{
			// A task is its ID, its state, and then its condition list.
			ins.WriteInt ( v.TaskID);
			ins.WriteByte( v.State );
			// The condition list is the last field of a task. Any field added after it has to go
			// after this call on both sides.
			PtCntUserTaskCondList_Write(ins, v.CondList );
		}
		
		/// <summary>
		/// 从输入流中依次读取PtCntUserTaskInfo的成员
		/// </summary>
		/// <param name='os'>
		/// 输入流
		/// </param>
		/// <param name='v'>
		/// 读取的数据
		/// </param>
		public static void PtCntUserTaskInfo_Read ( OutStream os, out PtCntUserTaskInfo v)
		{
			v = new PtCntUserTaskInfo();
			v.TaskID = os.ReadInt();
			v.State = os.ReadByte();
			// Reading the nested list here consumes all of its condition records. Whatever follows
			// the task in the stream begins only after them.
			PtCntUserTaskCondList_Read(os, out v.CondList );
		}

		/// <summary>
		/// 客户角色信息。
		/// </summary>
		/// <summary>
		/// 将PtCntUserRoleInfo的成员依次写入输出流
		/// </summary>
		/// <param name='ins'>
		/// 输出流
		/// </param>
		/// <param name='v'>
		/// 要写入的数据
		/// </param>
		public static void PtCntUserRoleInfo_Write ( InStream ins, PtCntUserRoleInfo v)
		{
			// The role record starts with scalar fields and must keep their order for the reader.
			ins.WriteInt ( v.UserID);
			ins.WriteString ( v.RoleName);
			ins.WriteString ( v.CreateTime);
			ins.WriteByte( v.Gender );
			ins.WriteString ( v.Icon);
			ins.WriteString ( v.C_MyInviteCode);
			ins.WriteString ( v.MemberExpireTime);
			ins.WriteByte( v.C_IsVip );
			ins.WriteInt ( v.Gold);
			ins.WriteInt ( v.Crystal);
			ins.WriteInt ( v.Marrow);
			ins.WriteByte( v.Level );
			ins.WriteInt ( v.Exp);
			ins.WriteInt ( v.C_UpgradeExp);
			ins.WriteInt ( v.Honor);
			ins.WriteInt ( v.TuituSilverCup);
			ins.WriteInt ( v.TuituGoldCup);
			ins.WriteInt ( v.InGuildID);
			ins.WriteString ( v.InGuildName);
			ins.WriteInt ( v.InGuildFlag);
			// InGuildPost is a single byte here. PtGuildMemberInfo instead sends the guild post as
			// a four-byte EnumGuildPostType code, so the two fields are not interchangeable on the
			// wire.
			ins.WriteByte( v.InGuildPost );
			// The seven bag and building lists are written in a fixed order after the scalar
			// fields. Their read counterpart has to consume them in the same order, because
			// nothing in the stream labels which list is which.
			PtCntUserGoodsList_Write(ins, v.GoodsBag );
			PtCntUserBuildList_Write(ins, v.BuildList );
			PtCntUserDebrisList_Write(ins, v.DebrisList );
			PtCntUserTroopList_Write(ins, v.TroopList );
			PtCntUserMagicList_Write(ins, v.MagicList );
			PtCntUserBeastList_Write(ins, v.BeastList );
			PtCntUserTuituList_Write(ins, v.TuituList );
		}
	}
}
