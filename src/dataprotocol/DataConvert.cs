/*
 * Converts server protocol records into the client's Cnt* data objects, one static method per
 * record type, mostly copying fields one by one and parsing time strings with DateTime.Parse.
 * Single-record methods build one object; list methods walk the protocol list in order and return
 * a new List with one converted entry per element. The train and practice list converters also
 * sort their queue by add time and take the queue's start time and state from the protocol entry
 * matching the earliest item. Beast converters look up the icon in BeastConfig, and the task
 * converter reads only the first progress condition. No state is kept between calls.
 */
using System;

namespace dataprotocol
{
	/// <summary>
	/// 数据结构转换类。
	/// </summary>
	public class DataConvert
	{
		/// <summary>
		/// 协议建筑信息转内部建筑信息。
		/// </summary>
		/// <param name="bi">协议建筑信息（pt_cnt_user_build_info.cs）</param>
		/// <returns>内部建筑信息（CntUserBuildInfo.cs）</returns>
		public static CntUserBuildInfo PtCntUserBuildInfo2C(ref protocol.PtCntUserBuildInfo bi)
		{
			// Both time strings go through DateTime.Parse, which throws FormatException on text it
			// cannot read, so one bad field fails the whole conversion. IsWreck is true only when
			// the protocol value is exactly 1; any other number gives false. bi is taken by ref
			// but never reassigned.
			return new CntUserBuildInfo
			{
				BuildID = bi.BuildID,
				BuildItemID = bi.BuildItemID,
				PosX = bi.PosX, 
				PosY = bi.PosY, 
				Level = bi.Level, 
				State = bi.State,
				UpdStartTime = DateTime.Parse(bi.UpdStartTime),
				IsWreck = (bi.IsWreck==1)?true:false,
				RescStoreNum = bi.RescStoreNum,
				LastRescOutTime = DateTime.Parse(bi.LastRescOutTime)
			};
		}
		/// <summary>
		/// 协议训练信息表转内部训练信息表。
		/// </summary>
		/// <param name="list">协议训练信息表（pt_cnt_user_train_list.cs）</param>
		/// <returns>内部训练信息表（CntUserTrainBuildInfo.cs)</returns>
		public static CntUserTrainBuildInfo PtCntUserTrainList2C(ref protocol.PtCntUserTrainList list)
		{
			// Builds a queue object whose list holds one entry per protocol item, then derives the
			// queue-level start time and state from the item that was added first.
			CntUserTrainBuildInfo culs = new CntUserTrainBuildInfo();
			// The list is created before the loop, so an empty protocol list still yields a
			// non-null, empty TrainInfoList.
			culs.TrainInfoList = new System.Collections.Generic.List<CntUserTrainInfo>();

			// Each entry keeps only the troop id, add time and count; start time and state belong
			// to the queue, not to the entry.
			for (int i = 0; i < list.Count; i++)
			{
				protocol.PtCntUserTrainInfo oi = (protocol.PtCntUserTrainInfo)list[i];
				CntUserTrainInfo info = new CntUserTrainInfo();
				info.TroopItemID = oi.TroopItemID;
				info.TrnAddTime = DateTime.Parse(oi.TrnAddTime);
				info.Num = oi.Num;
				culs.TrainInfoList.Add(info);
			}
			// Orders the entries by TrnAddTime ascending with CompareTrainList, so index 0 is the
			// earliest-added troop; for add times 10:00, 09:30 and 09:45 the sorted order is
			// 09:30, 09:45, 10:00.
			culs.TrainInfoList.Sort(CompareTrainList);
			// Matches protocol items by TroopItemID against the earliest entry, not by add time.
			// If the same troop id appears more than once, each match overwrites the previous one
			// and the last in protocol order wins. On an empty list the body never runs, and
			// TrnStartTime and State keep their defaults.
			foreach (protocol.PtCntUserTrainInfo oi in list)	//这种方法，修改变量是无法修改的。遍历时变量为只读
			{
				if (oi.TroopItemID == culs.TrainInfoList[0].TroopItemID)
				{
					culs.TrnStartTime = DateTime.Parse(oi.TrnStartTime);
					culs.State = oi.State;
				}
			}

			return culs;
		}
		/// <summary>
		/// 协议瑞兽信息转内部瑞兽信息。
		/// </summary>
		/// <param name="pbi">协议瑞兽信息（pt_cnt_user_beast_info.cs）</param>
		/// <returns>内部瑞兽信息（CntUserBeastInfo.cs）</returns>
		public static CntUserBeastInfo PtCntBeastInfo2C(ref protocol.PtCntUserBeastInfo pbi)
		{
            // Quality goes into Ququality, CurrHP into HPValue and C_AK into AKValue; every other
            // field keeps its name.
            CntUserBeastInfo cbi = new CntUserBeastInfo();
			cbi.BeastID = pbi.BeastID;
			cbi.BeastItemID = pbi.BeastItemID;
			cbi.C_BeastType = pbi.C_BeastType;
			cbi.Ququality = pbi.Quality;
			cbi.Rarity = pbi.Rarity;
			cbi.Level = pbi.Level;
			cbi.C_MaxLevel = pbi.C_MaxLevel;
			cbi.C_UpgradeMarrow = pbi.C_UpgradeMarrow;
			cbi.InitHP = pbi.InitHP;
			cbi.C_BaseMaxHP = pbi.C_BaseMaxHP;
			cbi.C_MaxHP = pbi.C_MaxHP;
			cbi.HPValue = pbi.CurrHP;
			// LastHPCalcTime, GetTime and StateChangeTime are each parsed with DateTime.Parse, and
			// any of them throws FormatException if unreadable.
			cbi.LastHPCalcTime = DateTime.Parse(pbi.LastHPCalcTime);
			cbi.InitAK = pbi.InitAK;
			cbi.C_BaseAK = pbi.C_BaseAK;
			cbi.AKValue = pbi.C_AK;
			cbi.GetTime = DateTime.Parse(pbi.GetTime);
			cbi.StateChangeTime = DateTime.Parse(pbi.StateChangeTime);
            // The icon comes from the BeastConfig attribute entry chosen by item id, quality and
            // rarity together, so two beasts with the same item id but different quality or rarity
            // can get different icons.
            cbi.Icon = BeastConfig.GetAttrInfo(pbi.BeastItemID, pbi.Quality, pbi.Rarity).Icon;
            cbi.BindCages = pbi.BindCages;

			// Protocol state 0 maps to false, and any other value, including negatives, maps to
			// true.
			if (pbi.State == 0)
			{
				cbi.State = false;
			}
			else
			{
				cbi.State = true;
			}

			return cbi;
		}
		/// <summary>
		/// 协议瑞兽信息表转内部瑞兽信息表。
		/// </summary>
		/// <param name="list">协议瑞兽信息表（pt_cnt_user_beast_list.cs）</param>
		/// <returns>内部瑞兽信息表（CntUserBeastInfo.cs）</returns>
		public static System.Collections.Generic.List<CntUserBeastInfo> PtCntBeastInfoList2C(ref protocol.PtCntUserBeastList list)
		{
			// Applies the same mapping as PtCntBeastInfo2C to each element in protocol order. The
			// mapping is written out inline rather than calling that method, so a field added to
			// one converter has to be added to the other as well.
			System.Collections.Generic.List<CntUserBeastInfo> clst = new System.Collections.Generic.List<CntUserBeastInfo>();

            foreach (protocol.PtCntUserBeastInfo pbi in list)
            {
                    CntUserBeastInfo cbi = new CntUserBeastInfo();
                    cbi.BeastID = pbi.BeastID;
                    cbi.BeastItemID = pbi.BeastItemID;
                    cbi.C_BeastType = pbi.C_BeastType;
                    cbi.Ququality = pbi.Quality;
                    cbi.Rarity = pbi.Rarity;
                    cbi.Level = pbi.Level;
                    cbi.C_MaxLevel = pbi.C_MaxLevel;
                    cbi.C_UpgradeMarrow = pbi.C_UpgradeMarrow;
                    cbi.InitHP = pbi.InitHP;
                    cbi.C_BaseMaxHP = pbi.C_BaseMaxHP;
                    cbi.C_MaxHP = pbi.C_MaxHP;
                    cbi.HPValue = pbi.CurrHP;
                    cbi.LastHPCalcTime = DateTime.Parse(pbi.LastHPCalcTime);
                    cbi.InitAK = pbi.InitAK;
                    cbi.C_BaseAK = pbi.C_BaseAK;
                    cbi.AKValue = pbi.C_AK;
                    cbi.GetTime = DateTime.Parse(pbi.GetTime);
                    cbi.StateChangeTime = DateTime.Parse(pbi.StateChangeTime);
                    cbi.BindCages = pbi.BindCages;
                    cbi.Icon = BeastConfig.GetAttrInfo(pbi.BeastItemID, pbi.Quality, pbi.Rarity).Icon;
                    
                    // State 0 gives false and anything else gives true, as in the single-beast
                    // converter.
                    if (pbi.State == 0)
                    {
                        cbi.State = false;
                    }
                    else
                    {
                        cbi.State = true;
                    }
                    clst.Add(cbi);
            }

			return clst;
		}
		/// <summary>
		/// 协议公会信息转内部公会信息。
		/// </summary>
		/// <param name="pgi">协议公会信息（pt_guild_info.cs）</param>
		/// <returns>内部公会信息（CntGuildInfo.cs）</returns>
		public static CntGuildInfo PtCntGuildInfo2C(ref protocol.PtGuildInfo pgi)
		{
			// Copies each guild field one to one, including Exp and C_UpdNeedExp. Nothing here is
			// parsed, so no field can raise a format error.
			return new CntGuildInfo
			{
				GuildID = pgi.GuildID, 
				GuildName = pgi.GuildName, 
				Level = pgi.Level, 
				Exp = pgi.Exp, 
				C_UpdNeedExp = pgi.C_UpdNeedExp,
				CreateUserID = pgi.CreateUserID, 
				C_CreateRoleName = pgi.C_CreateRoleName, 
				CreateTime = pgi.CreateTime,
				C_ChairUserID = pgi.C_ChairUserID, 
				C_ChairRoleName = pgi.C_ChairRoleName, 
				GuildFlag = pgi.GuildFlag, 
				GuildPurpose = pgi.GuildPurpose, 
				GuildBroad = pgi.GuildBroad,
				C_MemberCount = pgi.C_MemberCount, 
				C_MaxMemberLimit = pgi.C_MaxMemberLimit, 
				C_HonorTotal = pgi.C_HonorTotal,
				JoinAuditType = pgi.JoinAuditType, 
				JoinHonorRestrict = pgi.JoinHonorRestrict,
				C_State = pgi.C_State
			};
		}
		/// <summary>
		/// 协议公会信息表转内部公会信息表。
		/// </summary>
		/// <param name="list">协议公会信息表（pt_guild_list.cs）</param>
		/// <returns>内部公会信息表（CntGuildInfo.cs）</returns>
		public static System.Collections.Generic.List<CntGuildInfo> PtCntGuildInfoList2C(ref protocol.PtGuildList list)
		{
			// Each element is copied like PtCntGuildInfo2C, except that Exp and C_UpdNeedExp are
			// not set, so entries built here keep those fields at their defaults.
			System.Collections.Generic.List<CntGuildInfo> ret = new System.Collections.Generic.List<CntGuildInfo>();
			foreach (protocol.PtGuildInfo gi in list)
			{
				CntGuildInfo info = new CntGuildInfo();
				info.GuildID = gi.GuildID;
				info.GuildName = gi.GuildName;
				info.Level = gi.Level;
				info.CreateUserID = gi.CreateUserID;
				info.C_CreateRoleName = gi.C_CreateRoleName;
				info.CreateTime = gi.CreateTime;
				info.C_ChairUserID = gi.C_ChairUserID;
				info.C_ChairRoleName = gi.C_ChairRoleName;
				info.GuildFlag = gi.GuildFlag;
				info.GuildPurpose = gi.GuildPurpose;
				info.GuildBroad = gi.GuildBroad;
				info.C_MemberCount = gi.C_MemberCount;
				info.C_MaxMemberLimit = gi.C_MaxMemberLimit;
				info.C_HonorTotal = gi.C_HonorTotal;
				info.JoinAuditType = gi.JoinAuditType;
				info.JoinHonorRestrict = gi.JoinHonorRestrict;
				info.C_State = gi.C_State;

				ret.Add(info);
			}

			return ret;
		}
		/// <summary>
		/// 协议工会成员信息转内部工会成员信息。
		/// </summary>
		/// <param name="pmi">协议工会成员信息（pt_guild_member_info.cs）</param>
		/// <returns>内部工会成员信息（CntGuildMemberInfo.cs）</returns>
		public static CntGuildMemberInfo PtCntGuildMemberInfo2C(ref protocol.PtGuildMemberInfo pmi)
		{
			// GuildPost is cast from its protocol number to GuildPostType. The cast does not check
			// the value, so a number with no named member still becomes that numeric enum value.
			return new CntGuildMemberInfo
			{
				GuildID = pmi.GuildID,
				UserID = pmi.UserID,
				C_RoleName = pmi.C_RoleName,
				C_MemberExpireTime = pmi.C_MemberExpireTime,
				C_IsVip = pmi.C_IsVip,
				C_Level = pmi.C_Level,
				C_Honor = pmi.C_Honor,
				C_Contribution = pmi.C_Contribution,
				JoinTime = pmi.JoinTime,
				GuildPost = (GuildPostType)pmi.GuildPost,
				C_IsOnline = pmi.C_IsOnline,
				C_IsLocked = pmi.C_IsLocked,
				C_LockTime = pmi.C_LockTime
			};
		}
		/// <summary>
		/// 协议工会信息表转内部公会成员信息表。
		/// </summary>
		/// <param name="list">协议公会成员表（pt_guild_member_list.cs）</param>
		/// <returns>内部公会成员表（CntGuildMemberInfo.cs）</returns>
		public static System.Collections.Generic.List<CntGuildMemberInfo> PtCntGuildMemberInfoList2C(ref protocol.PtGuildMemberList list)
		{
			System.Collections.Generic.List<CntGuildMemberInfo> ret = new System.Collections.Generic.List<CntGuildMemberInfo>();
			// Per element, this does the same copy and GuildPostType cast as
			// PtCntGuildMemberInfo2C, in protocol order.
			foreach (protocol.PtGuildMemberInfo gi in list)
			{
				CntGuildMemberInfo info = new CntGuildMemberInfo();
				info.GuildID = gi.GuildID;
				info.UserID = gi.UserID;
				info.C_RoleName = gi.C_RoleName;
				info.C_MemberExpireTime = gi.C_MemberExpireTime;
				info.C_IsVip = gi.C_IsVip;
				info.C_Level = gi.C_Level;
				info.C_Honor = gi.C_Honor;
				info.C_Contribution = gi.C_Contribution;
				info.JoinTime = gi.JoinTime;
				info.GuildPost = (GuildPostType) gi.GuildPost;
				info.C_IsOnline = gi.C_IsOnline;
				info.C_IsLocked = gi.C_IsLocked;
				info.C_LockTime = gi.C_LockTime;

				ret.Add(info);
			}

			return ret;
		}
		/// <summary>
		/// 协议工会申请成员信息转内部工会申请成员信息。
		/// </summary>
		/// <param name="pai">协议工会申请成员信息（pt_guild_join_apply_info.cs）</param>
		/// <returns>内部工会申请成员信息（CntGuildJoinApplyInfo.cs）</returns>
		public static CntGuildJoinApplyInfo PtCntGuildJoinApplyInfo2C(ref protocol.PtGuildJoinApplyInfo pai)
		{
			// Copies the applicant record one to one; PtGuildJoinApplyInfo further down does the
			// same from a by-value argument.
			return new CntGuildJoinApplyInfo
			{
				GuildID = pai.GuildID,
				UserID = pai.UserID,
				C_RoleName = pai.C_RoleName,
				C_MemberExpireTime = pai.C_MemberExpireTime,
				C_IsVip = pai.C_IsVip,
				C_Level = pai.C_Level,
				C_Honor = pai.C_Honor,
				ApplyTime = pai.ApplyTime
			};
		}
		/// <summary>
		/// 协议工会申请成员表转内部工会申请成员表。
		/// </summary>
		/// <param name="list">协议工会申请成员表（pt_guild_join_apply_list.cs）</param>
		/// <returns>内部工会申请成员表（CntGuildJoinApplyInfo.cs）</returns>
		public static System.Collections.Generic.List<CntGuildJoinApplyInfo> PtCntGuildJoinApplyInfoList2C(ref protocol.PtGuildJoinApplyList list)
		{
			System.Collections.Generic.List<CntGuildJoinApplyInfo> ret = new System.Collections.Generic.List<CntGuildJoinApplyInfo>();
			// Builds one applicant object per protocol element and keeps their order; an empty
			// protocol list gives an empty result list.
			foreach (protocol.PtGuildJoinApplyInfo ai in list)
			{
				CntGuildJoinApplyInfo info = new CntGuildJoinApplyInfo();
				info.GuildID = ai.GuildID;
				info.UserID = ai.UserID;
				info.C_RoleName = ai.C_RoleName;
				info.C_MemberExpireTime = ai.C_MemberExpireTime;
				info.C_IsVip = ai.C_IsVip;
				info.C_Level = ai.C_Level;
				info.C_Honor = ai.C_Honor;
				info.ApplyTime = ai.ApplyTime;

				ret.Add(info);
			}

			return ret;
		}
		/// <summary>
		/// 协议圣域占领信息转内部圣域占领信息。
		/// </summary>
		/// <param name="si">协议圣域占领信息（pt_spoint_occupy_info.cs）</param>
		/// <returns>内部圣域占领信息（CntSpointOccupyInfo.cs）</returns>
		public static CntSpointOccupyInfo PtSpointOccupyInfo2C(ref protocol.PtSpointOccupyInfo si)
		{
			// Holds a point's occupying guild and its top three contributors, each as a user id,
			// role name, contribution and award cash field (C_AwardCash1 to C_AwardCash3), all
			// copied one to one without parsing.
			return new CntSpointOccupyInfo
			{
				SpointID = si.SpointID,
				GuildID = si.GuildID, 
				GuildName = si.GuildName, 
				OccupyPeriod = si.OccupyPeriod, 
				OccupyTime = si.OccupyTime,
				OccupyTroops = si.OccupyTroops, 
				FirstUserID = si.FirstUserID, 
				FirstRoleName = si.FirstRoleName, 
				FirstContribution = si.FirstContribution, 
				C_AwardCash1 = si.C_AwardCash1,
				SecondUserID = si.SecondUserID, 
				SecondRoleName = si.SecondRoleName, 
				SecondContribution = si.SecondContribution, 
				C_AwardCash2 = si.C_AwardCash2,
				ThirdUserID = si.ThirdUserID, 
				ThirdRoleName = si.ThirdRoleName, 
				ThirdContribution = si.ThirdContribution, 
				C_AwardCash3 = si.C_AwardCash3,
				IsOpen = si.IsOpen,
				C_AwardResc = si.C_AwardResc
			};
		}
		/// <summary>
		/// 协议占领信息表转内部圣域占领信息表。
		/// </summary>
		/// <param name="list">协议占领信息表（pt_spoint_occupy_list.cs）</param>
		/// <returns>内部圣域占领信息表（CntSpointOccupyInfo.cs）</returns>
		public static System.Collections.Generic.List<CntSpointOccupyInfo> PtSpointOccupyInfoList2C(ref protocol.PtSpointOccupyList list)
		{
			System.Collections.Generic.List<CntSpointOccupyInfo> slst = new System.Collections.Generic.List<CntSpointOccupyInfo>();
			
			// Per element, this does the same copy as PtSpointOccupyInfo2C, in protocol order.
			foreach (protocol.PtSpointOccupyInfo so in list)
			{
				CntSpointOccupyInfo info = new CntSpointOccupyInfo();
				info.SpointID = so.SpointID;
				info.GuildID = so.GuildID;
				info.GuildName = so.GuildName;
				info.OccupyPeriod = so.OccupyPeriod;
				info.OccupyTime = so.OccupyTime;
				info.OccupyTroops = so.OccupyTroops;
				info.FirstUserID = so.FirstUserID;
				info.FirstRoleName = so.FirstRoleName;
				info.FirstContribution = so.FirstContribution;
				info.C_AwardCash1 = so.C_AwardCash1;
				info.SecondUserID = so.SecondUserID;
				info.SecondRoleName = so.SecondRoleName;
				info.SecondContribution = so.SecondContribution;
				info.C_AwardCash2 = so.C_AwardCash2;
				info.ThirdUserID = so.ThirdUserID;
				info.ThirdRoleName = so.ThirdRoleName;
				info.ThirdContribution = so.ThirdContribution;
				info.C_AwardCash3 = so.C_AwardCash3;
				info.IsOpen = so.IsOpen;
				info.C_AwardResc = so.C_AwardResc;
				slst.Add(info);
			}

			return slst;
		}
		/// <summary>
		/// 协议圣域挑战信息转内部圣域挑战信息。
		/// </summary>
		/// <param name="pvi">协议圣域挑战信息（pt_spoint_vie_info.cs）</param>
		/// <returns>内部圣域挑战信息（CntSpointVieInfo.cs）</returns>
		public static CntSpointVieInfo PtSpointVieInfo2C(ref protocol.PtSpointVieInfo pvi)
		{
			// Copies the challenging guild's entry for one point and period, with its top three
			// contributors held in the C_First, C_Second and C_Third fields.
			return new CntSpointVieInfo
			{
				SpointID = pvi.SpointID,
				ViePeriod = pvi.ViePeriod,
				GuildID = pvi.GuildID, 
				C_GuildName = pvi.C_GuildName, 
				JoinTime = pvi.JoinTime,
				ContributeTroops = pvi.ContributeTroops, 
				LastContributeTime = pvi.LastContributeTime, 
				C_FirstContribution = pvi.C_FirstContribution, 
				C_FirstRoleName = pvi.C_FirstRoleName, 
				C_FirstUserID = pvi.C_FirstUserID,
				C_SecondContribution = pvi.C_SecondContribution,
				C_SecondRoleName = pvi.C_SecondRoleName,
				C_SecondUserID = pvi.C_SecondUserID,
				C_ThirdContribution = pvi.C_ThirdContribution,
				C_ThirdRoleName = pvi.C_ThirdRoleName, 
				C_ThirdUserID = pvi.C_ThirdUserID
			};
		}
		/// <summary>
		/// 协议圣域挑战信息表转内部圣域挑战信息表。
		/// </summary>
		/// <param name="list">协议圣域挑战信息表（pt_spoint_vie_list.cs）</param>
		/// <returns>内部圣域挑战信息表（CntSpointVieInfo.cs）</returns>
		public static System.Collections.Generic.List<CntSpointVieInfo> PtSpointVieInfoList2C(ref protocol.PtSpointVieList List)
		{
			System.Collections.Generic.List<CntSpointVieInfo> slst = new System.Collections.Generic.List<CntSpointVieInfo>();
			// Each element of List becomes one CntSpointVieInfo, copied as in PtSpointVieInfo2C,
			// in protocol order.
			foreach (protocol.PtSpointVieInfo so in List)
			{
				CntSpointVieInfo info = new CntSpointVieInfo();
				info.SpointID = so.SpointID;
				info.ViePeriod = so.ViePeriod;
				info.GuildID = so.GuildID;
				info.C_GuildName = so.C_GuildName;
				info.JoinTime = so.JoinTime;
				info.ContributeTroops = so.ContributeTroops;
				info.LastContributeTime = so.LastContributeTime;
				info.C_FirstContribution = so.C_FirstContribution;
				info.C_FirstRoleName = so.C_FirstRoleName;
				info.C_FirstUserID = so.C_FirstUserID;
				info.C_SecondContribution = so.C_SecondContribution;
				info.C_SecondRoleName = so.C_SecondRoleName;
				info.C_SecondUserID = so.C_SecondUserID;
				info.C_ThirdContribution = so.C_ThirdContribution;
				info.C_ThirdRoleName = so.C_ThirdRoleName;
				info.C_ThirdUserID = so.C_ThirdUserID;
				
				slst.Add(info);
			}

			return slst;
		}
		/// <summary>
		/// 协议圣域贡献信息转内部圣域贡献信息。
		/// </summary>
		/// <param name="pci">协议圣域贡献信息（pt_spoint_contribute_info.cs）</param>
		/// <returns>内部圣域贡献信息（CntSpointContributeInfo.cs）</returns>
		public static CntSpointContributeInfo PtSpointContributeInfo2C(ref protocol.PtSpointContributeInfo pci)
		{
			// Copies one user's contribution to a point for a given vie period; nothing is parsed.
			return new CntSpointContributeInfo 
			{
				SpointID = pci.SpointID, 
				ViePeriod = pci.ViePeriod, 
				GuildID = pci.GuildID, 
				UserID = pci.UserID, 
				C_RoleName = pci.C_RoleName, 
				Contribution = pci.Contribution, 
				LastContributeTime = pci.LastContributeTime
			};
		}
		/// <summary>
		/// 协议圣域贡献信息表转内部圣域贡献信息表。
		/// </summary>
		/// <param name="list">协议圣域贡献信息表（pt_spoint_contribute_list.cs）</param>
		/// <returns>内部圣域贡献信息表（CntSpointContributeInfo.cs）</returns>
		public static System.Collections.Generic.List<CntSpointContributeInfo> PtSpointContributeInfoList2C(ref protocol.PtSpointContributeList List)
		{
			System.Collections.Generic.List<CntSpointContributeInfo> slst = new System.Collections.Generic.List<CntSpointContributeInfo>();
			// Builds one contribution object per element of List and keeps their order.
			foreach (protocol.PtSpointContributeInfo so in List)
			{
				CntSpointContributeInfo info = new CntSpointContributeInfo();
				info.SpointID = so.SpointID;
				info.ViePeriod = so.ViePeriod;
				info.GuildID = so.GuildID;
				info.UserID = so.UserID;
				info.C_RoleName = so.C_RoleName;
				info.Contribution = so.Contribution;
				info.LastContributeTime = so.LastContributeTime;

				slst.Add(info);
			}

			return slst;
		}
		/// <summary>
		/// 协议修炼信息表转内部修炼信息表。
		/// </summary>
		/// <param name="list">协议修炼信息表（pt_cnt_user_practice_list.cs）</param>
		/// <returns>内部修炼信息表（CntUserPracticeBuildInfo.cs)</returns>
		public static CntUserPracticeBuildInfo PtCntUserPracticeList2C(ref protocol.PtCntUserPracticeList list)
		{
			// Follows the same steps as PtCntUserTrainList2C, but keyed by MagicItemID and sorted
			// with ComparePracticeList, so the queue start time and state come from the
			// earliest-added practice item.
			CntUserPracticeBuildInfo culs = new CntUserPracticeBuildInfo();
			// Created before the loop, so an empty protocol list still yields a non-null, empty
			// PracticeInfoList.
			culs.PracticeInfoList = new System.Collections.Generic.List<CntUserPracticeInfo>();

			for (int i = 0; i < list.Count; i++)
			{
				protocol.PtCntUserPracticeInfo oi = (protocol.PtCntUserPracticeInfo)list[i];
				CntUserPracticeInfo info = new CntUserPracticeInfo();
				info.MagicItemID = oi.MagicItemID;
				info.TrnAddTime = DateTime.Parse(oi.TrnAddTime);
				info.Num = oi.Num;
				culs.PracticeInfoList.Add(info);
			}
			// After sorting, index 0 holds the entry with the smallest TrnAddTime.
			culs.PracticeInfoList.Sort(ComparePracticeList);
			// Every protocol item whose MagicItemID equals the earliest entry's overwrites
			// TrnStartTime and State, so the last match wins. An empty list leaves both at their
			// defaults.
			foreach (protocol.PtCntUserPracticeInfo oi in list)	//这种方法，修改变量是无法修改的。遍历时变量为只读
			{
				if (oi.MagicItemID == culs.PracticeInfoList[0].MagicItemID)
				{
					culs.TrnStartTime = DateTime.Parse(oi.TrnStartTime);
					culs.State = oi.State;
				}
			}

			return culs;
		}
		/// <summary>
		/// 兵种训练信息按加入时间排序的比较函数
		/// </summary>
		private static int CompareTrainList(CntUserTrainInfo ta, CntUserTrainInfo tb)
		{
			// Returns 1 when ta was added at or after tb and -1 otherwise, which gives List.Sort
			// an ascending add-time order; it never returns 0.
			if (ta.TrnAddTime >= tb.TrnAddTime)
			{
				return 1;
			}
			else
			{
				return -1;
			}
		}
		/// <summary>
		/// 法术修炼信息按加入时间排序的比较函数
		/// </summary>
		private static int ComparePracticeList(CntUserPracticeInfo pa, CntUserPracticeInfo pb)
		{
			// Uses the same rule as CompareTrainList: 1 when pa's add time is not earlier than
			// pb's, otherwise -1.
			if (pa.TrnAddTime >= pb.TrnAddTime)
			{
				return 1;
			}
			else
			{
				return -1;
			}
		}
		/// <summary>
		/// 协议兵种信息转内部兵种信息。
		/// </summary>
		/// <param name="uti">协议兵种信息（pt_cnt_user_troop_info.cs）</param>
		/// <returns>内部兵种信息（CntUserTroopInfo.cs）</returns>
		public static CntUserTroopInfo PtCntUserTroopInfo2C(ref protocol.PtCntUserTroopInfo uti)
		{
			// Copies the troop count, level and state, and parses UpdStartTime, which throws
			// FormatException if the string is unreadable.
			return new CntUserTroopInfo 
			{
				TroopItemID = uti.TroopItemID, 
				Num = uti.Num, 
				Level = uti.Level, 
				State = uti.State, 
				UpdStartTime = DateTime.Parse(uti.UpdStartTime)
			};
		}
		/// <summary>
		/// 协议魔法信息转内部魔法信息。
		/// </summary>
		/// <param name="umi">协议魔法信息（pt_cnt_user_magic_info.cs）</param>
		/// <returns>内部魔法信息（CntUserMagicInfo.cs）</returns>
		public static CntUserMagicInfo PtCntUserMagicInfo2C(ref protocol.PtCntUserMagicInfo umi)
		{
			// Mirrors the troop converter for magic items and parses UpdStartTime the same way.
			return new CntUserMagicInfo
			{
				MagicItemID = umi.MagicItemID, 
				Num = umi.Num, 
				Level = umi.Level, 
				State = umi.State, 
				UpdStartTime = DateTime.Parse(umi.UpdStartTime)
			};
		}
		/// <summary>
		/// 协议吞噬兽信息转内部吞噬兽信息。
		/// </summary>
		/// <param name="uti">协议吞噬兽信息（pt_cnt_user_tuitu_info.cs）</param>
		/// <returns>内部吞噬兽信息（CntUserTuituInfo.cs）</returns>
		public static CntUserTuituInfo PtCntUserTuituInfo2C(ref protocol.PtCntUserTuituInfo uti)
		{
			// LastBreakTime and C_BreakStatTime are both parsed, so either one being unreadable
			// fails the call; the plunder sums and break count are copied as they are.
			return new CntUserTuituInfo
			{
				TuituID = uti.TuituID, 
				PointID = uti.PointID, 
				BreakState = uti.BreakState, 
				LastBreakTime = DateTime.Parse(uti.LastBreakTime), 
				PlunderGoldSum = uti.PlunderGoldSum, 
				PlunderCrystalSum = uti.PlunderCrystalSum, 
				PlunderMarrowSum = uti.PlunderMarrowSum, 
				C_BreakTimes = uti.C_BreakTimes,
				C_BreakStatTime = DateTime.Parse(uti.C_BreakStatTime)
			};
		}
		/// <summary>
		/// 协议战报信息转内部战报信息。
		/// </summary>
		/// <param name="pi">协议战报信息（pt_cnt_user_fight_report_info.cs）</param>
		/// <returns>内部战报信息（CntUserFightReportInfo.cs）</returns>
		public static CntUserFightReportInfo PtCntUserFightReportInfo2C(ref protocol.PtCntUserFightReportInfo pi)
		{
			// FightTime and LastFightBackTime are parsed with DateTime.Parse; the resource losses,
			// consumption counts and video name are copied unchanged.
			return new CntUserFightReportInfo
			{
				FightTime = DateTime.Parse(pi.FightTime), 
				RelatedUserID = pi.RelatedUserID, 
				RelatedRoleName = pi.RelatedRoleName, 
				RelatedGender = pi.RelatedGender, 
				RelatedIcon = pi.RelatedIcon, 
				RelatedLevel = pi.RelatedLevel, 
				FightResult = pi.FightResult, 
				GainHonor = pi.GainHonor, 
				TroopConsume = pi.TroopConsume, 
				MagicConsume = pi.MagicConsume, 
				AttachBeastConsume = pi.AttachBeastConsume, 
				VideoName = pi.VideoName, 
				GoldLoss = pi.GoldLoss, 
				CrystalLoss = pi.CrystalLoss, 
				MarrowLoss = pi.MarrowLoss, 
				FightBackState = pi.FightBackState, 
				LastFightBackTime = DateTime.Parse(pi.LastFightBackTime)
			};
		}
		/// <summary>
		/// 协议消息信息转内部消息信息。
		/// </summary>
		/// <param name="pi">协议消息信息（pt_cnt_user_mail_info.cs）</param>
		/// <returns>内部消息信息（CntUserMailInfo.cs）</returns>
		public static CntUserMailInfo PtCntUserMailInfo2C(protocol.PtCntUserMailInfo pi)
		{
			// Unlike most converters here, this one takes its argument by value; only SendTime is
			// parsed.
			return new CntUserMailInfo
			{
				MailID = pi.MailID,
				SendUserID = pi.SendUserID,
				SendRoleName = pi.SendRoleName,
				SendGender = pi.SendGender,
				SendIcon = pi.SendIcon,
				Title = pi.Title,
				Context = pi.Context,
				HasAttach = pi.HasAttach,
				SendTime = DateTime.Parse(pi.SendTime),
				IsReaded = pi.IsReaded,
				IsHolded = pi.IsHolded
			};
		}
		/// <summary>
		/// 协议任务信息转内部任务信息。
		/// </summary>
		/// <param name="uti">协议任务信息（pt_cnt_user_task_info.cs）</param>
		/// <returns>内部任务信息（CntUserTaskInfo.cs）</returns>
		public static CntUserTaskInfo PtCntUserTaskInfo2C(ref protocol.PtCntUserTaskInfo uti)
		{
			// Sets the task id and state, and always creates CondInfo so callers get a non-null
			// condition object. When CondList has no elements, the condition's fields keep their
			// defaults.
			CntUserTaskInfo uci = new CntUserTaskInfo(); 
			
			uci.TaskID = uti.TaskID;
			uci.State = uti.State;

			uci.CondInfo = new CntUserTaskCondInfo();
			foreach (protocol.PtCntUserTaskCondInfo oi in uti.CondList)
			{	//读任务进度
				// Prefixing "0" does not change a digit string's value: "15" becomes "015" and
				// parses as 15, and a null C_DataCurrent becomes "0" and parses as 0. Non-numeric
				// text makes int.Parse throw FormatException.
				uci.CondInfo.DataCurrent = int.Parse("0" + oi.C_DataCurrent);
				uci.CondInfo.IsReach = oi.C_IsReach;
				// Stops after the first condition, so any later conditions in CondList are
				// ignored.
				break;
			}
			
			return uci;
		}
		/// <summary>
		/// 协议建筑信息转内部建筑信息。
		/// </summary>
		/// <param name="udi">协议建筑信息（pt_cnt_user_debris_info.cs）</param>
		/// <returns>内部建筑信息（CntUserBuildInfo.cs）</returns>
		public static CntUserBuildInfo PtCntUserBuildInfo2C(protocol.PtCntUserDebrisInfo udi)
		{
			// This overload turns a debris record into a building object. DebrisID and
			// DebrisItemID go into BuildID and BuildItemID, position and state are copied, and
			// Level, the times and the other building fields keep their defaults. No time is
			// parsed here.
			return new CntUserBuildInfo
			{
				BuildID = udi.DebrisID,
				BuildItemID = udi.DebrisItemID,
				PosX = udi.PosX,
				PosY = udi.PosY,
				State = udi.State,
			};
		}
		/// <summary>
		/// 协议残局信息转内部残局信息。
		/// </summary>
		/// <param name="udi">协议残局信息（pt_cnt_user_debris_info.cs）</param>
		/// <returns>内部残局信息（CntUserDebrisInfo.cs）</returns>
		public static CntUserDebrisInfo PtCntUserDebrisInfo2C(protocol.PtCntUserDebrisInfo udi)
		{
			// Keeps the debris identity and position, and parses GenerateTime and CleanStartTime,
			// either of which throws FormatException if unreadable.
			return new CntUserDebrisInfo
			{
				DebrisID = udi.DebrisID,
				DebrisItemID = udi.DebrisItemID,
				PosX = udi.PosX,
				PosY = udi.PosY,
				State = udi.State,
				GenerateTime = DateTime.Parse(udi.GenerateTime),
				CleanStartTime = DateTime.Parse(udi.CleanStartTime),
			};
		}
		/// <summary>
		/// 协议将排名信息转内部排名信息。
		/// </summary>
		/// <param name="uri">协议将排名信息（pt_user_rank_info.cs）</param>
		/// <returns>内部将排名信息（CntUserRankInfo.cs）</returns>
		public static CntUserRankInfo PtCntUserRankInfo2C(protocol.PtUserRankInfo uri)
		{
			// Copies the current and previous rank numbers along with the player's display fields;
			// nothing is parsed.
			return new CntUserRankInfo
			{
				RankNo = uri.RankNo,
				UserID = uri.UserID,
				RoleName = uri.RoleName,
				Gender = uri.Gender,
				Icon = uri.Icon,
				Level = uri.Level,
				RankInt = uri.RankInt,
				LastRankNo = uri.LastRankNo
			};
		}
		/// <summary>
		/// 协议公会信息转内部公会信息。
		/// </summary>
		/// <param name="gdi">协议公会信息（pt_guild_info.cs）</param>
		/// <returns>内部公会信息（CntGuildInfo.cs）</returns>
		public static CntGuildInfo PtGuildInfo2C(protocol.PtGuildInfo gdi)
		{
			// A by-value guild converter that sets fewer fields than PtCntGuildInfo2C. Exp,
			// C_UpdNeedExp, GuildFlag, C_MemberCount and C_MaxMemberLimit are not assigned and
			// keep their defaults.
			return new CntGuildInfo
			{
				GuildID = gdi.GuildID, 
				GuildName = gdi.GuildName, 
				Level = gdi.Level, 
				CreateUserID = gdi.CreateUserID, 
				C_CreateRoleName = gdi.C_CreateRoleName, 
				CreateTime = gdi.CreateTime, 
				C_ChairUserID = gdi.C_ChairUserID, 
				C_ChairRoleName = gdi.C_ChairRoleName, 
				GuildPurpose = gdi.GuildPurpose, 
				GuildBroad = gdi.GuildBroad,
				C_HonorTotal = gdi.C_HonorTotal, 
				JoinAuditType = gdi.JoinAuditType, 
				JoinHonorRestrict = gdi.JoinHonorRestrict,
				C_State = gdi.C_State
			};
		}
		/// <summary>
		/// 协议公会申请成员信息转内部公会申请成员信息。
		/// </summary>
		/// <param name="pai">协议公会申请成员信息（pt_guild_join_apply_info.cs）</param>
		/// <returns>内部公会申请成员信息（CntGuildJoinApplyInfo.cs）</returns>
		public static CntGuildJoinApplyInfo PtGuildJoinApplyInfo(protocol.PtGuildJoinApplyInfo pai)
		{
			// Does the same field copy as PtCntGuildJoinApplyInfo2C, but the argument is passed by
			// value.
			return new CntGuildJoinApplyInfo
			{
				GuildID = pai.GuildID,
				UserID = pai.UserID,
				C_RoleName = pai.C_RoleName,
				C_MemberExpireTime = pai.C_MemberExpireTime,
				C_IsVip = pai.C_IsVip,
				C_Level = pai.C_Level,
				C_Honor = pai.C_Honor,
				ApplyTime = pai.ApplyTime
			};
		}
	}
}
