/*
 * Serializes protocol records, lists and enums into a VirtualWorld.InStream and reads them back
 * from a VirtualWorld.OutStream as matched _Write/_Read pairs. The stream carries no field names
 * or tags, so each reader must read the same fields, with the same widths, in the same order as
 * its writer, and any change must be made to both methods together. Records nest by calling other
 * pairs: PtAdInfo uses the string-list codec, and PtGoodsInfo, PtTaskCondInfo and
 * PtInteractDropInfo embed enum codecs. Lists are written as a 16-bit count followed by their
 * items. Enums are written as explicit int codes, and reading an unlisted code throws.
 */
using System;

namespace protocol
{
	public partial class METHODS
	{
		// 广告信息
		public static void PtAdInfo_Write( VirtualWorld.InStream ins, PtAdInfo v )
		{
			// Writes eight strings, then price as a string, then two ints, then three
			// length-prefixed string lists, in the exact order that PtAdInfo_Read consumes them.
			ins.WriteString( v.adid );
			ins.WriteString( v.adname );
			ins.WriteString( v.ad_copy );
			
			ins.WriteString( v.incentive_action );
			ins.WriteString( v.detail_incentive_action );
			
			ins.WriteString( v.logo_url );
			ins.WriteString( v.app_store_url );
			ins.WriteString( v.click_url );
			
			// Price travels as a string while point and pkg_size are ints, so the reader must call
			// ReadString here and ReadInt for the next two fields or every later field shifts.
			ins.WriteString( v.price );
			ins.WriteInt( v.point );
			
			ins.WriteInt( v.pkg_size );
			
			// Each targeting list goes through PtStringList_Write, which writes a short count and
			// then each string, so a list of two strings becomes a count of 2 followed by two
			// string writes.
			PtStringList_Write( ins, v.device_targeting );
			PtStringList_Write( ins, v.network_targeting );
			PtStringList_Write( ins, v.matching_requirements );
		}
		
		/// <summary>
		/// Allocates a new PtAdInfo and fills it field by field in the writer's order; swapping any
		/// two reads here misreads every field after them.
		/// </summary>
		public static void PtAdInfo_Read( VirtualWorld.OutStream os, out PtAdInfo v )
		{
			v = new PtAdInfo();
			
			v.adid = os.ReadString();
			v.adname = os.ReadString();
			v.ad_copy = os.ReadString();
			
			v.incentive_action = os.ReadString();
			v.detail_incentive_action = os.ReadString();
			
			v.logo_url = os.ReadString();
			v.app_store_url = os.ReadString();
			v.click_url = os.ReadString();
			
			v.price = os.ReadString();
			v.point = os.ReadInt();
			
			v.pkg_size = os.ReadInt();
			
			// PtStringList_Read always assigns a newly built list through the out parameter, so
			// each of these fields ends up holding a fresh list even when the stream holds a count
			// of zero.
			PtStringList_Read( os, out v.device_targeting );
			PtStringList_Read( os, out v.network_targeting );
			PtStringList_Read( os, out v.matching_requirements );
		}
		
		// 广告列表
		public static void PtAdList_Write( VirtualWorld.InStream ins, PtAdList v )
		{
			// The item count is cast to short before it is written, so a list must hold at most
			// 32767 entries for the reader's loop to see the same count.
			ins.WriteShort( (short)v.Count );
			foreach ( PtAdInfo item in v )
			{
				// Items are written back to back with no per-item length, so the reader can only
				// find where one ad ends by fully decoding it.
				PtAdInfo_Write( ins, item );
			}
		}
		
		public static void PtAdList_Read( VirtualWorld.OutStream os, out PtAdList v )
		{
			v = new PtAdList();
			// The signed short count drives the loop, and a count of zero or less yields an empty
			// list; each pass consumes one complete PtAdInfo.
			short vCount = os.ReadShort();
			for ( short i = 0; i < vCount; ++i )
			{
				PtAdInfo item;
				PtAdInfo_Read( os, out item );
				v.Add( item );
			}
		}
		

		// 键值对
		public static void PtKeyValueInfo_Write( VirtualWorld.InStream ins, PtKeyValueInfo v )
		{
			// Key and then Value are written as two strings, with nothing marking the pair as a
			// unit.
			ins.WriteString( v.Key );
			ins.WriteString( v.Value );
		}

		public static void PtKeyValueInfo_Read( VirtualWorld.OutStream os, out PtKeyValueInfo v )
		{
			// Reads the two strings in writer order into a new object.
			v = new PtKeyValueInfo();
			v.Key = os.ReadString();
			v.Value = os.ReadString();
		}

		// 整型键值对
		public static void PtIntKeyValueInfo_Write( VirtualWorld.InStream ins, PtIntKeyValueInfo v )
		{
			// Key and then Value are written as two ints; PtIntKeyValueInfo_Read reads them back
			// in the same order.
			ins.WriteInt( v.Key );
			ins.WriteInt( v.Value );
		}

		public static void PtIntKeyValueInfo_Read( VirtualWorld.OutStream os, out PtIntKeyValueInfo v )
		{
			v = new PtIntKeyValueInfo();
			v.Key = os.ReadInt();
			v.Value = os.ReadInt();
		}

		// 字节列表
		public static void PtByteList_Write( VirtualWorld.InStream ins, PtByteList v )
		{
			// A byte list is a short count followed by one WriteByte per element, so three bytes
			// become a count of 3 and three single bytes.
			ins.WriteShort( (short)v.Count );
			foreach ( byte item in v )
			{
				ins.WriteByte( item );
			}
		}
		
		public static void PtByteList_Read( VirtualWorld.OutStream os, out PtByteList v )
		{
			v = new PtByteList();
			// Reads the count first and then exactly that many single bytes; the count must fit in
			// a short, as with the other list codecs.
			short vCount = os.ReadShort();
			for ( short i = 0; i < vCount; ++i )
			{
				byte item = os.ReadByte();
				v.Add( item );
			}
		}
		
		// 整型列表
		public static void PtIntList_Write( VirtualWorld.InStream ins, PtIntList v )
		{
			// Each element is written with WriteInt after the short count, so the reader must use
			// ReadInt per item.
			ins.WriteShort( (short)v.Count );
			foreach ( int item in v )
			{
				ins.WriteInt( item );
			}
		}
		
		public static void PtIntList_Read( VirtualWorld.OutStream os, out PtIntList v )
		{
			v = new PtIntList();
			// Rebuilds the list by reading vCount ints in stream order, which keeps element order.
			short vCount = os.ReadShort();
			for ( short i = 0; i < vCount; ++i )
			{
				int item = os.ReadInt();
				v.Add( item );
			}
		}
		
		// 字符串列表
		public static void PtStringList_Write( VirtualWorld.InStream ins, PtStringList v )
		{
			// This codec also handles the three targeting lists inside PtAdInfo.
			ins.WriteShort( (short)v.Count );
			foreach ( string item in v )
			{
				ins.WriteString( item );
			}
		}
		
		public static void PtStringList_Read( VirtualWorld.OutStream os, out PtStringList v )
		{
			v = new PtStringList();
			// Each loop pass consumes one string; a stream ending before vCount strings are read
			// fails inside ReadString.
			short vCount = os.ReadShort();
			for ( short i = 0; i < vCount; ++i )
			{
				string item = os.ReadString();
				v.Add( item );
			}
		}
		// 键值对列表
		public static void PtKeyValueList_Write( VirtualWorld.InStream ins, PtKeyValueList v )
		{
			// Each pair is written inline through PtKeyValueInfo_Write, which gives two strings
			// per element after the count.
			ins.WriteShort( (short)v.Count );
			foreach ( PtKeyValueInfo item in v )
			{
				PtKeyValueInfo_Write( ins, item );
			}
		}
		
		public static void PtKeyValueList_Read( VirtualWorld.OutStream os, out PtKeyValueList v )
		{
			v = new PtKeyValueList();
			// Reads the count and then one key/value pair per pass, appending the pairs in stream
			// order.
			short vCount = os.ReadShort();
			for ( short i = 0; i < vCount; ++i )
			{
				PtKeyValueInfo item;
				PtKeyValueInfo_Read( os, out item );
				v.Add( item );
			}
		}
		
		// 整型键值对列表
		public static void PtIntKeyValueList_Write( VirtualWorld.InStream ins, PtIntKeyValueList v )
		{
			// Same layout as the string pair list, except each element is two ints.
			ins.WriteShort( (short)v.Count );
			foreach ( PtIntKeyValueInfo item in v )
			{
				PtIntKeyValueInfo_Write( ins, item );
			}
		}
		
		public static void PtIntKeyValueList_Read( VirtualWorld.OutStream os, out PtIntKeyValueList v )
		{
			v = new PtIntKeyValueList();
			// Each pass reads one int pair through PtIntKeyValueInfo_Read.
			short vCount = os.ReadShort();
			for ( short i = 0; i < vCount; ++i )
			{
				PtIntKeyValueInfo item;
				PtIntKeyValueInfo_Read( os, out item );
				v.Add( item );
			}
		}
		// 类型实现
		public static void EnumMoneyType_Write( VirtualWorld.InStream ins, EnumMoneyType v )
		{
			// The int written for each member is set by this switch and not by the enum's own
			// numeric value, so the wire codes stay as listed even if the enum declaration is
			// reordered.
			switch ( v )
			{
				case EnumMoneyType.EMT_Unknown:
					ins.WriteInt(0);
					break;
				case EnumMoneyType.EMT_Cash:
					ins.WriteInt(1);
					break;
				case EnumMoneyType.EMT_Gold:
					ins.WriteInt(2);
					break;
				case EnumMoneyType.EMT_Crystal:
					ins.WriteInt(3);
					break;
				case EnumMoneyType.EMT_Marrow:
					ins.WriteInt(4);
					break;
			}
		}

		public static void EnumMoneyType_Read( VirtualWorld.OutStream os, out EnumMoneyType v )
		{
			// Decodes the int written by EnumMoneyType_Write; any value outside 0 to 4, for
			// example 5, throws an Exception with the stream already past the int.
			int t = os.ReadInt();
			switch ( t )
			{
				case 0:
					v = EnumMoneyType.EMT_Unknown;
					break;
				case 1:
					v = EnumMoneyType.EMT_Cash;
					break;
				case 2:
					v = EnumMoneyType.EMT_Gold;
					break;
				case 3:
					v = EnumMoneyType.EMT_Crystal;
					break;
				case 4:
					v = EnumMoneyType.EMT_Marrow;
					break;
				default:
					throw new Exception( "unknown enumeration member!" );
			}
		}

		// 类型实现
		public static void EnumUserGoodsInOutMode_Write( VirtualWorld.InStream ins, EnumUserGoodsInOutMode v )
		{
			// The codes are not contiguous: 0 to 16, then 61 to 65, 67 to 69, 73, 74 and 101. The
			// reader's switch must list exactly the same numbers.
			switch ( v )
			{
				case EnumUserGoodsInOutMode.EUGIOM_Unknown:
					ins.WriteInt(0);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_MallBuy:
					ins.WriteInt(1);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_TradeGet:
					ins.WriteInt(2);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_SysPresent:
					ins.WriteInt(3);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_PlayerPresent:
					ins.WriteInt(4);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_TaskGet:
					ins.WriteInt(5);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_DropDown:
					ins.WriteInt(6);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_EquipDown:
					ins.WriteInt(7);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_RoomUnset:
					ins.WriteInt(8);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_ChestOpen:
					ins.WriteInt(9);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_SysBack:
					ins.WriteInt(10);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_ActiveCard:
					ins.WriteInt(11);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_EventGet:
					ins.WriteInt(12);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_ExchangeIn:
					ins.WriteInt(13);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_MailAttachRecv:
					ins.WriteInt(14);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_LuckyDraw:
					ins.WriteInt(15);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_Activity:
					ins.WriteInt(16);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_GoodsUse:
					ins.WriteInt(61);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_TradeOut:
					ins.WriteInt(62);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_GoodsBack:
					ins.WriteInt(63);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_PresentPlayer:
					ins.WriteInt(64);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_TaskOut:
					ins.WriteInt(65);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_EquipUp:
					ins.WriteInt(67);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_RoomSet:
					ins.WriteInt(68);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_SysAdjust:
					ins.WriteInt(69);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_ExchangeOut:
					ins.WriteInt(73);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_MailAttachSend:
					ins.WriteInt(74);
					break;
				case EnumUserGoodsInOutMode.EUGIOM_Renew:
					ins.WriteInt(101);
					break;
			}
		}

		public static void EnumUserGoodsInOutMode_Read( VirtualWorld.OutStream os, out EnumUserGoodsInOutMode v )
		{
			// Accepts only the codes emitted by the writer above; gaps such as 66 or 70 throw as
			// unknown members.
			int t = os.ReadInt();
			switch ( t )
			{
				case 0:
					v = EnumUserGoodsInOutMode.EUGIOM_Unknown;
					break;
				case 1:
					v = EnumUserGoodsInOutMode.EUGIOM_MallBuy;
					break;
				case 2:
					v = EnumUserGoodsInOutMode.EUGIOM_TradeGet;
					break;
				case 3:
					v = EnumUserGoodsInOutMode.EUGIOM_SysPresent;
					break;
				case 4:
					v = EnumUserGoodsInOutMode.EUGIOM_PlayerPresent;
					break;
				case 5:
					v = EnumUserGoodsInOutMode.EUGIOM_TaskGet;
					break;
				case 6:
					v = EnumUserGoodsInOutMode.EUGIOM_DropDown;
					break;
				case 7:
					v = EnumUserGoodsInOutMode.EUGIOM_EquipDown;
					break;
				case 8:
					v = EnumUserGoodsInOutMode.EUGIOM_RoomUnset;
					break;
				case 9:
					v = EnumUserGoodsInOutMode.EUGIOM_ChestOpen;
					break;
				case 10:
					v = EnumUserGoodsInOutMode.EUGIOM_SysBack;
					break;
				case 11:
					v = EnumUserGoodsInOutMode.EUGIOM_ActiveCard;
					break;
				case 12:
					v = EnumUserGoodsInOutMode.EUGIOM_EventGet;
					break;
				case 13:
					v = EnumUserGoodsInOutMode.EUGIOM_ExchangeIn;
					break;
				case 14:
					v = EnumUserGoodsInOutMode.EUGIOM_MailAttachRecv;
					break;
				case 15:
					v = EnumUserGoodsInOutMode.EUGIOM_LuckyDraw;
					break;
				case 16:
					v = EnumUserGoodsInOutMode.EUGIOM_Activity;
					break;
				case 61:
					v = EnumUserGoodsInOutMode.EUGIOM_GoodsUse;
					break;
				case 62:
					v = EnumUserGoodsInOutMode.EUGIOM_TradeOut;
					break;
				case 63:
					v = EnumUserGoodsInOutMode.EUGIOM_GoodsBack;
					break;
				case 64:
					v = EnumUserGoodsInOutMode.EUGIOM_PresentPlayer;
					break;
				case 65:
					v = EnumUserGoodsInOutMode.EUGIOM_TaskOut;
					break;
				case 67:
					v = EnumUserGoodsInOutMode.EUGIOM_EquipUp;
					break;
				case 68:
					v = EnumUserGoodsInOutMode.EUGIOM_RoomSet;
					break;
				case 69:
					v = EnumUserGoodsInOutMode.EUGIOM_SysAdjust;
					break;
				case 73:
					v = EnumUserGoodsInOutMode.EUGIOM_ExchangeOut;
					break;
				case 74:
					v = EnumUserGoodsInOutMode.EUGIOM_MailAttachSend;
					break;
				case 101:
					v = EnumUserGoodsInOutMode.EUGIOM_Renew;
					break;
				default:
					throw new Exception( "unknown enumeration member!" );
			}
		}

		// 类型实现
		public static void EnumGoodsClass_Write( VirtualWorld.InStream ins, EnumGoodsClass v )
		{
			// This enum uses sparse codes 0, 8, 60, 91, 98 and 99, which the reader must match one
			// for one.
			switch ( v )
			{
				case EnumGoodsClass.EGC_Unknown:
					ins.WriteInt(0);
					break;
				case EnumGoodsClass.EGC_RoleUpgrade:
					ins.WriteInt(8);
					break;
				case EnumGoodsClass.EGC_MemberCard:
					ins.WriteInt(60);
					break;
				case EnumGoodsClass.EGC_Chest:
					ins.WriteInt(91);
					break;
				case EnumGoodsClass.EGC_GoodsSet:
					ins.WriteInt(98);
					break;
				case EnumGoodsClass.EGC_Others:
					ins.WriteInt(99);
					break;
			}
		}

		public static void EnumGoodsClass_Read( VirtualWorld.OutStream os, out EnumGoodsClass v )
		{
			// Any int not in the writer's code set, such as 1, throws, and that aborts the
			// enclosing PtGoodsInfo_Read.
			int t = os.ReadInt();
			switch ( t )
			{
				case 0:
					v = EnumGoodsClass.EGC_Unknown;
					break;
				case 8:
					v = EnumGoodsClass.EGC_RoleUpgrade;
					break;
				case 60:
					v = EnumGoodsClass.EGC_MemberCard;
					break;
				case 91:
					v = EnumGoodsClass.EGC_Chest;
					break;
				case 98:
					v = EnumGoodsClass.EGC_GoodsSet;
					break;
				case 99:
					v = EnumGoodsClass.EGC_Others;
					break;
				default:
					throw new Exception( "unknown enumeration member!" );
			}
		}

		// 类型实现
		public static void EnumRoleProp_Write( VirtualWorld.InStream ins, EnumRoleProp v )
		{
			// Three members map to 0, 1 and 2.
			switch ( v )
			{
				case EnumRoleProp.ERP_Unknown:
					ins.WriteInt(0);
					break;
				case EnumRoleProp.ERP_RoleLevel:
					ins.WriteInt(1);
					break;
				case EnumRoleProp.ERP_RoleExp:
					ins.WriteInt(2);
					break;
			}
		}

		public static void EnumRoleProp_Read( VirtualWorld.OutStream os, out EnumRoleProp v )
		{
			// Reads one int; values other than 0, 1 or 2 throw.
			int t = os.ReadInt();
			switch ( t )
			{
				case 0:
					v = EnumRoleProp.ERP_Unknown;
					break;
				case 1:
					v = EnumRoleProp.ERP_RoleLevel;
					break;
				case 2:
					v = EnumRoleProp.ERP_RoleExp;
					break;
				default:
					throw new Exception( "unknown enumeration member!" );
			}
		}

		// 类型实现
		public static void EnumGameLogType_Write( VirtualWorld.InStream ins, EnumGameLogType v )
		{
			// Code 1 is not used by any member. EGLT_Count is written as 6 like any ordinary
			// member.
			switch ( v )
			{
				case EnumGameLogType.EGLT_Unknown:
					ins.WriteInt(0);
					break;
				case EnumGameLogType.EGLT_Event:
					ins.WriteInt(2);
					break;
				case EnumGameLogType.EGLT_SelfRec:
					ins.WriteInt(3);
					break;
				case EnumGameLogType.EGLT_Expense:
					ins.WriteInt(4);
					break;
				case EnumGameLogType.EGLT_FriendApply:
					ins.WriteInt(5);
					break;
				case EnumGameLogType.EGLT_Count:
					ins.WriteInt(6);
					break;
			}
		}

		public static void EnumGameLogType_Read( VirtualWorld.OutStream os, out EnumGameLogType v )
		{
			// A stream value of 1 falls to the default branch and throws, because no member is
			// written with that code.
			int t = os.ReadInt();
			switch ( t )
			{
				case 0:
					v = EnumGameLogType.EGLT_Unknown;
					break;
				case 2:
					v = EnumGameLogType.EGLT_Event;
					break;
				case 3:
					v = EnumGameLogType.EGLT_SelfRec;
					break;
				case 4:
					v = EnumGameLogType.EGLT_Expense;
					break;
				case 5:
					v = EnumGameLogType.EGLT_FriendApply;
					break;
				case 6:
					v = EnumGameLogType.EGLT_Count;
					break;
				default:
					throw new Exception( "unknown enumeration member!" );
			}
		}

		// 类型实现
		public static void EnumGameLogContext_Write( VirtualWorld.InStream ins, EnumGameLogContext v )
		{
			// Codes fall in two groups, 401 to 406 without 402 and 403, and 501, plus 0 for the
			// unknown member.
			switch ( v )
			{
				case EnumGameLogContext.EGLC_Unknown:
					ins.WriteInt(0);
					break;
				case EnumGameLogContext.EGLC_GoodsExpired:
					ins.WriteInt(401);
					break;
				case EnumGameLogContext.EGLC_BuyGoods:
					ins.WriteInt(404);
					break;
				case EnumGameLogContext.EGLC_RepaireGoods:
					ins.WriteInt(405);
					break;
				case EnumGameLogContext.EGLC_Recharge:
					ins.WriteInt(406);
					break;
				case EnumGameLogContext.EGLC_FriendApply:
					ins.WriteInt(501);
					break;
			}
		}

		public static void EnumGameLogContext_Read( VirtualWorld.OutStream os, out EnumGameLogContext v )
		{
			// Reads one int and maps it back; 402, 403 or any other unlisted value throws.
			int t = os.ReadInt();
			switch ( t )
			{
				case 0:
					v = EnumGameLogContext.EGLC_Unknown;
					break;
				case 401:
					v = EnumGameLogContext.EGLC_GoodsExpired;
					break;
				case 404:
					v = EnumGameLogContext.EGLC_BuyGoods;
					break;
				case 405:
					v = EnumGameLogContext.EGLC_RepaireGoods;
					break;
				case 406:
					v = EnumGameLogContext.EGLC_Recharge;
					break;
				case 501:
					v = EnumGameLogContext.EGLC_FriendApply;
					break;
				default:
					throw new Exception( "unknown enumeration member!" );
			}
		}

		// 类型实现
		public static void EnumTaskCondType_Write( VirtualWorld.InStream ins, EnumTaskCondType v )
		{
			// Codes run 0 to 4, 10 to 17, and then 32, 34, 35, 38 and 40, and
			// EnumTaskCondType_Read must list the same numbers.
			switch ( v )
			{
				case EnumTaskCondType.ETCT_Unknown:
					ins.WriteInt(0);
				break;
				case EnumTaskCondType.ETCT_RoleLevel:
					ins.WriteInt(1);
				break;
				case EnumTaskCondType.ETCT_BuildLevel:
					ins.WriteInt(2);
				break;
				case EnumTaskCondType.ETCT_RescOutput:
					ins.WriteInt(3);
				break;
				case EnumTaskCondType.ETCT_TroopOutput:
					ins.WriteInt(4);
				break;
				case EnumTaskCondType.ETCT_PlunderRescInMatchFight:
					ins.WriteInt(10);
				break;
				case EnumTaskCondType.ETCT_WinTimesInMatchFight:
					ins.WriteInt(11);
				break;
				case EnumTaskCondType.ETCT_GetHonorInMatchFight:
					ins.WriteInt(12);
				break;
				case EnumTaskCondType.ETCT_GetCupInTuituFight:
					ins.WriteInt(13);
				break;
				case EnumTaskCondType.ETCT_DestroyBuildInMatchFight:
					ins.WriteInt(14);
				break;
				case EnumTaskCondType.ETCT_DestroyInBuildInMatchFight:
					ins.WriteInt(15);
				break;
				case EnumTaskCondType.ETCT_WinTimesInMatchDefense:
					ins.WriteInt(16);
				break;
				case EnumTaskCondType.ETCT_KillTroopInMatchDefense:
					ins.WriteInt(17);
				break;
				case EnumTaskCondType.ETCT_CollectGoods:
					ins.WriteInt(32);
				break;
				case EnumTaskCondType.ETCT_SharePhoto:
					ins.WriteInt(34);
				break;
				case EnumTaskCondType.ETCT_GiveAppScore:
					ins.WriteInt(35);
				break;
				case EnumTaskCondType.ETCT_MessageInvite:
					ins.WriteInt(38);
				break;
				case EnumTaskCondType.ETCT_BindAccount:
					ins.WriteInt(40);
				break;
			}
		}

		public static void EnumTaskCondType_Read( VirtualWorld.OutStream os, out EnumTaskCondType v )
		{
			// Invoked from PtTaskCondInfo_Read; an unlisted code throws there and stops that
			// record's read.
			int t = os.ReadInt();
			switch ( t )
			{
				case 0:
					v = EnumTaskCondType.ETCT_Unknown;
					break;
				case 1:
					v = EnumTaskCondType.ETCT_RoleLevel;
					break;
				case 2:
					v = EnumTaskCondType.ETCT_BuildLevel;
					break;
				case 3:
					v = EnumTaskCondType.ETCT_RescOutput;
					break;
				case 4:
					v = EnumTaskCondType.ETCT_TroopOutput;
					break;
				case 10:
					v = EnumTaskCondType.ETCT_PlunderRescInMatchFight;
					break;
				case 11:
					v = EnumTaskCondType.ETCT_WinTimesInMatchFight;
					break;
				case 12:
					v = EnumTaskCondType.ETCT_GetHonorInMatchFight;
					break;
				case 13:
					v = EnumTaskCondType.ETCT_GetCupInTuituFight;
					break;
				case 14:
					v = EnumTaskCondType.ETCT_DestroyBuildInMatchFight;
					break;
				case 15:
					v = EnumTaskCondType.ETCT_DestroyInBuildInMatchFight;
					break;
				case 16:
					v = EnumTaskCondType.ETCT_WinTimesInMatchDefense;
					break;
				case 17:
					v = EnumTaskCondType.ETCT_KillTroopInMatchDefense;
					break;
				case 32:
					v = EnumTaskCondType.ETCT_CollectGoods;
					break;
				case 34:
					v = EnumTaskCondType.ETCT_SharePhoto;
					break;
				case 35:
					v = EnumTaskCondType.ETCT_GiveAppScore;
					break;
				case 38:
					v = EnumTaskCondType.ETCT_MessageInvite;
					break;
				case 40:
					v = EnumTaskCondType.ETCT_BindAccount;
					break;
				default:
					throw new Exception( "unknown enumeration member!" );
			}
		}

		// 类型实现
		public static void EnumDropInteractType_Write( VirtualWorld.InStream ins, EnumDropInteractType v )
		{
			// Only one member is mapped, and it is written as 0.
			switch ( v )
			{
				case EnumDropInteractType.EDIT_Unknown:
					ins.WriteInt(0);
				break;
			}
		}

		public static void EnumDropInteractType_Read( VirtualWorld.OutStream os, out EnumDropInteractType v )
		{
			// The only accepted value is 0; every other int throws.
			int t = os.ReadInt();
			switch ( t )
			{
				case 0:
					v = EnumDropInteractType.EDIT_Unknown;
					break;
				default:
					throw new Exception( "unknown enumeration member!" );
			}
		}

		// 类型实现
		public static void EnumActivityType_Write( VirtualWorld.InStream ins, EnumActivityType v )
		{
			// Four members map to the contiguous codes 0 to 3.
			switch ( v )
			{
				case EnumActivityType.EAT_Unknown:
					ins.WriteInt(0);
					break;
				case EnumActivityType.EAT_GodOfWealth:
					ins.WriteInt(1);
					break;
				case EnumActivityType.EAT_LevelUp:
					ins.WriteInt(2);
					break;
				case EnumActivityType.EAT_DayPresent4Charge:
					ins.WriteInt(3);
					break;
			}
		}

		public static void EnumActivityType_Read( VirtualWorld.OutStream os, out EnumActivityType v )
		{
			// Reads one int; anything outside 0 to 3 throws.
			int t = os.ReadInt();
			switch ( t )
			{
				case 0:
					v = EnumActivityType.EAT_Unknown;
					break;
				case 1:
					v = EnumActivityType.EAT_GodOfWealth;
					break;
				case 2:
					v = EnumActivityType.EAT_LevelUp;
					break;
				case 3:
					v = EnumActivityType.EAT_DayPresent4Charge;
					break;
				default:
					throw new Exception( "unknown enumeration member!" );
			}
		}

		// 商品信息
		public static void PtGoodsInfo_Write( VirtualWorld.InStream ins, PtGoodsInfo v )
		{
			// Writes 26 fields in a fixed sequence that mixes ints, strings, single bytes and one
			// enum, and PtGoodsInfo_Read must mirror each width.
			ins.WriteInt( v.GoodsID );
			ins.WriteString( v.GoodsName );
			// GoodsClass is written as its int code through EnumGoodsClass_Write and not as a raw
			// value.
			EnumGoodsClass_Write( ins, v.GoodsClass );
			ins.WriteInt( v.SortOrder );
			ins.WriteString( v.BagClass );
			ins.WriteString( v.Icon );
			ins.WriteInt( v.CumulateLimit );
			ins.WriteInt( v.CashPrice );
			ins.WriteInt( v.GoldPrice );
			ins.WriteInt( v.CrystalPrice );
			// RepairPriceRate, RecOperAct, NeedRoleLevel and UseNeedRoleLevel each take one byte,
			// so changing any of them to WriteInt would shift every later field by three bytes for
			// the reader.
			ins.WriteByte( v.RepairPriceRate );
			ins.WriteInt( v.SellPrice );
			ins.WriteString( v.Describe );
			ins.WriteByte( v.RecOperAct );
			ins.WriteByte( v.NeedRoleLevel );
			ins.WriteInt( v.UnlockNeedCash );
			ins.WriteByte( v.UseNeedRoleLevel );
			// Data01 to Data10 are ten strings written in numeric order, and the reader consumes
			// them in that same order.
			ins.WriteString( v.Data01 );
			ins.WriteString( v.Data02 );
			ins.WriteString( v.Data03 );
			ins.WriteString( v.Data04 );
			ins.WriteString( v.Data05 );
			ins.WriteString( v.Data06 );
			ins.WriteString( v.Data07 );
			ins.WriteString( v.Data08 );
			ins.WriteString( v.Data09 );
			ins.WriteString( v.Data10 );
		}

		public static void PtGoodsInfo_Read( VirtualWorld.OutStream os, out PtGoodsInfo v )
		{
			// Allocates a new record and reads fields in the writer's sequence, using ReadByte
			// exactly where the writer used WriteByte.
			v = new PtGoodsInfo();
			v.GoodsID = os.ReadInt();
			v.GoodsName = os.ReadString();
			// The enum is read straight into the field through an out argument; an unknown code
			// throws and leaves the fields after it unread.
			EnumGoodsClass_Read( os, out v.GoodsClass );
			v.SortOrder = os.ReadInt();
			v.BagClass = os.ReadString();
			v.Icon = os.ReadString();
			v.CumulateLimit = os.ReadInt();
			v.CashPrice = os.ReadInt();
			v.GoldPrice = os.ReadInt();
			v.CrystalPrice = os.ReadInt();
			v.RepairPriceRate = os.ReadByte();
			v.SellPrice = os.ReadInt();
			v.Describe = os.ReadString();
			v.RecOperAct = os.ReadByte();
			v.NeedRoleLevel = os.ReadByte();
			v.UnlockNeedCash = os.ReadInt();
			v.UseNeedRoleLevel = os.ReadByte();
			v.Data01 = os.ReadString();
			v.Data02 = os.ReadString();
			v.Data03 = os.ReadString();
			v.Data04 = os.ReadString();
			v.Data05 = os.ReadString();
			v.Data06 = os.ReadString();
			v.Data07 = os.ReadString();
			v.Data08 = os.ReadString();
			v.Data09 = os.ReadString();
			v.Data10 = os.ReadString();
		}

		// 商城商品信息
		public static void PtGoodsMallInfo_Write( VirtualWorld.InStream ins, PtGoodsMallInfo v )
		{
			// Writes nine fields: ints, one string and three bytes, with the two sell flags last
			// as single bytes.
			ins.WriteInt( v.MallID );
			ins.WriteString( v.ViewClass );
			ins.WriteInt( v.GoodsID );
			ins.WriteByte( v.NeedMallLevel );
			ins.WriteInt( v.CurrCashPrice );
			ins.WriteInt( v.CurrGoldPrice );
			ins.WriteInt( v.CurrCrystalPrice );
			// IsHotSell and IsNewSell are written as bytes, so PtGoodsMallInfo_Read reads them
			// with ReadByte.
			ins.WriteByte( v.IsHotSell );
			ins.WriteByte( v.IsNewSell );
		}

		public static void PtGoodsMallInfo_Read( VirtualWorld.OutStream os, out PtGoodsMallInfo v )
		{
			// Mirrors PtGoodsMallInfo_Write field for field, starting from a new object.
			v = new PtGoodsMallInfo();
			v.MallID = os.ReadInt();
			v.ViewClass = os.ReadString();
			v.GoodsID = os.ReadInt();
			v.NeedMallLevel = os.ReadByte();
			v.CurrCashPrice = os.ReadInt();
			v.CurrGoldPrice = os.ReadInt();
			v.CurrCrystalPrice = os.ReadInt();
			v.IsHotSell = os.ReadByte();
			v.IsNewSell = os.ReadByte();
		}

		// 任务条件信息
		public static void PtTaskCondInfo_Write( VirtualWorld.InStream ins, PtTaskCondInfo v )
		{
			// CondID is a single byte between the int TaskID and the enum code; the three Param
			// strings follow in order, then CondDesc.
			ins.WriteInt( v.TaskID );
			ins.WriteByte( v.CondID );
			// Writes the condition type as an int code through EnumTaskCondType_Write.
			EnumTaskCondType_Write( ins, v.CondType );
			ins.WriteString( v.Param1 );
			ins.WriteString( v.Param2 );
			ins.WriteString( v.Param3 );
			ins.WriteString( v.CondDesc );
		}

		public static void PtTaskCondInfo_Read( VirtualWorld.OutStream os, out PtTaskCondInfo v )
		{
			// Reads in writer order, and the embedded enum read throws on a code that
			// EnumTaskCondType_Read does not list.
			v = new PtTaskCondInfo();
			v.TaskID = os.ReadInt();
			v.CondID = os.ReadByte();
			EnumTaskCondType_Read( os, out v.CondType );
			v.Param1 = os.ReadString();
			v.Param2 = os.ReadString();
			v.Param3 = os.ReadString();
			v.CondDesc = os.ReadString();
		}

		// 任务奖励信息
		public static void PtTaskAwardInfo_Write( VirtualWorld.InStream ins, PtTaskAwardInfo v )
		{
			// Three ints followed by one string describe a single award entry.
			ins.WriteInt( v.TaskID );
			ins.WriteInt( v.GoodsID );
			ins.WriteInt( v.Num );
			ins.WriteString( v.AwardDesc );
		}

		public static void PtTaskAwardInfo_Read( VirtualWorld.OutStream os, out PtTaskAwardInfo v )
		{
			// Reads the three ints and the description in writer order.
			v = new PtTaskAwardInfo();
			v.TaskID = os.ReadInt();
			v.GoodsID = os.ReadInt();
			v.Num = os.ReadInt();
			v.AwardDesc = os.ReadString();
		}

		// 任务信息
		public static void PtTaskInfo_Write( VirtualWorld.InStream ins, PtTaskInfo v )
		{
			// TaskType and NeedRoleLevel are single bytes placed between ints and strings, so
			// their widths must match in PtTaskInfo_Read.
			ins.WriteInt( v.TaskID );
			ins.WriteString( v.TaskName );
			ins.WriteByte( v.TaskType );
			ins.WriteInt( v.PreTaskID );
			ins.WriteByte( v.NeedRoleLevel );
			ins.WriteInt( v.FinishableCash );
			ins.WriteString( v.TaskDesc );
		}

		public static void PtTaskInfo_Read( VirtualWorld.OutStream os, out PtTaskInfo v )
		{
			// Fills a new record in exactly the writer's order and widths.
			v = new PtTaskInfo();
			v.TaskID = os.ReadInt();
			v.TaskName = os.ReadString();
			v.TaskType = os.ReadByte();
			v.PreTaskID = os.ReadInt();
			v.NeedRoleLevel = os.ReadByte();
			v.FinishableCash = os.ReadInt();
			v.TaskDesc = os.ReadString();
		}

		// 连续登录奖励信息
		public static void PtContinuousLoginAwardInfo_Write( VirtualWorld.InStream ins, PtContinuousLoginAwardInfo v )
		{
			// ContinuousDay is one byte, followed by three int amounts and AwardGoodsID as a
			// string rather than an int.
			ins.WriteByte( v.ContinuousDay );
			ins.WriteInt( v.AwardCash );
			ins.WriteInt( v.AwardGold );
			ins.WriteInt( v.AwardCrystal );
			ins.WriteString( v.AwardGoodsID );
		}

		public static void PtContinuousLoginAwardInfo_Read( VirtualWorld.OutStream os, out PtContinuousLoginAwardInfo v )
		{
			// Reads the byte, the three ints and then the string, matching the writer.
			v = new PtContinuousLoginAwardInfo();
			v.ContinuousDay = os.ReadByte();
			v.AwardCash = os.ReadInt();
			v.AwardGold = os.ReadInt();
			v.AwardCrystal = os.ReadInt();
			v.AwardGoodsID = os.ReadString();
		}

		// 可交互掉落信息
		public static void PtInteractDropInfo_Write( VirtualWorld.InStream ins, PtInteractDropInfo v )
		{
			// The enum code comes first, followed by the three ints, so the reader must decode the
			// enum before any int.
			EnumDropInteractType_Write( ins, v.DropInteractType );
			ins.WriteInt( v.InteractDropID );
			ins.WriteInt( v.OccupyRateBase );
			ins.WriteInt( v.OccupyRate );
		}

		public static void PtInteractDropInfo_Read( VirtualWorld.OutStream os, out PtInteractDropInfo v )
		{
			v = new PtInteractDropInfo();
			// If the enum read throws on a code other than 0, the three int fields are never read.
			EnumDropInteractType_Read( os, out v.DropInteractType );
			v.InteractDropID = os.ReadInt();
			v.OccupyRateBase = os.ReadInt();
			v.OccupyRate = os.ReadInt();
		}
		
	};
};
