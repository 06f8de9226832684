/*
 * Client side of the guild protocol. Each public method sends one request to the server session
 * netbase.m_asSid, and the On_ methods, called through IReceiveRequest, apply the replies. The
 * player's own guild, post, contribution counters and stronghold entry live in GameData. The lists
 * and panels live in GuildManager, and a handler touches a panel only when GuildManager is in the
 * state that shows it. Several handlers send further requests, so one reply can start a chain:
 * joining asks for the guild and its four data sets, and paged lists ask for their next page.
 */
using UnityEngine;
using System.Collections.Generic;
using dataprotocol;
using protocol;
using protocol.GuildProto.ClientCallback;

/// <summary>
/// Sends the guild requests on netbase.m_asSid and hands the guild server's replies to GameData
/// and GuildManager.
/// </summary>
public class NetGuild : protocol.GuildProto.ClientRequest.IReceiveRequest
{
	/// <summary>
	/// Made on first use of instance and kept from then on; nothing resets it.
	/// </summary>
	private static NetGuild sInstance = null;
	
	private Netbase netbase;
	
	/// <summary>
	/// Set when a modify request renames the guild, whose cost is paid before the request; a
	/// failed request gives it back.
	/// </summary>
	private bool mModifyRenamed = false;
	
	private NetGuild()
	{
		// The session holder is read only once, here. NotifyControl.netbase must therefore be set
		// before instance is first used, and a later reassignment of it is not picked up.
		netbase = NetControl.netbase;
	}
	
	public static NetGuild instance
	{
		get
		{
			if(sInstance == null)
			{
				sInstance = new NetGuild();
			}
			return sInstance;
		}
	}
	
#region 请求
	
	public void CreateGuild(string guildName, int guildFlag, string guildPurpose, string guildBroad, byte joinAuditType, int joinHonorRestrict)
	{
		netbase.SendMsg(netbase.m_asSid, SendCallback.C2RS_CreateGuild(guildName, guildFlag, guildPurpose, guildBroad, joinAuditType, joinHonorRestrict));
	}
	
	public void ModifyGuildInfo(int guildID, string guildName, int guildFlag, string guildPurpose, string guildBroad, byte joinAuditType, int joinHonorRestrict)
	{
		// Compared against the name in GameData before sending. Each modify request overwrites the
		// flag and nothing clears it, so it always describes the latest request.
		mModifyRenamed = (guildName != GameData.instance.GuildName);
		netbase.SendMsg(netbase.m_asSid, SendCallback.C2RS_ModifyGuildInfo(guildID, guildName, guildFlag, guildPurpose, guildBroad, joinAuditType, joinHonorRestrict));
	}
	
	public void ViewGuild(int guildID)
	{
		netbase.SendMsg(netbase.m_asSid, SendCallback.C2RS_ViewGuild(guildID));
	}
	
	public void SearchGuild(string guildName)
	{
		netbase.SendMsg(netbase.m_asSid, SendCallback.C2RS_SearchGuild(guildName));
	}
	
	public void ApplyJoinGuild(int guildID)
	{
		// Goes to the same session as the other requests despite its different prefix.
		netbase.SendMsg(netbase.m_asSid, SendCallback.C2LS_ApplyJoinGuild(guildID));
	}
	
	public void GetGuildJoinApplyList(int guildID, int pageno, int numperpage)
	{
		// Its result handler asks for the following pages itself, so a caller starts the chain
		// with page 1.
		netbase.SendMsg(netbase.m_asSid, SendCallback.C2RS_GetGuildJoinApplyList(guildID, pageno, numperpage));
	}
	
	public void AuditGuildJoinApply(int guildID, int applyUserID, byte auditResult)
	{
		netbase.SendMsg(netbase.m_asSid, SendCallback.C2RS_AuditGuildJoinApply(guildID, applyUserID, auditResult));
	}
	
	public void GetGuildMemberList(int guildID, int pageno, int numperpage)
	{
		// Uses the same paging as the join apply list: page 1 starts a chain that ends with the
		// last page.
		netbase.SendMsg(netbase.m_asSid, SendCallback.C2RS_GetGuildMemberList(guildID, pageno, numperpage));
	}
	
	public void GuildBroadMail(int guildid, string title, string context)
	{
		netbase.SendMsg(netbase.m_asSid, SendCallback.C2RS_GuildBroadMail(guildid, title, context));
	}
	
	public void QuitGuild(int guildID)
	{
		netbase.SendMsg(netbase.m_asSid, SendCallback.C2RS_QuitGuild(guildID));
	}
	
	public void KickOffGuild(int guildID, int kickedUserID)
	{
		netbase.SendMsg(netbase.m_asSid, SendCallback.C2RS_KickOffGuild(guildID, kickedUserID));
	}
	
	public void ChangeGuildChairman(int guildID, int newChairmanUserID)
	{
		netbase.SendMsg(netbase.m_asSid, SendCallback.C2RS_ChangeGuildChairman(guildID, newChairmanUserID));
	}
	
	public void DisbandGuild(int guildID)
	{
		netbase.SendMsg(netbase.m_asSid, SendCallback.C2RS_DisbandGuild(guildID));
	}
	
	public void QuyContributeGuildResc(int guildID)
	{
		netbase.SendMsg(netbase.m_asSid, SendCallback.C2LS_QuyContributeGuildResc(guildID));
	}
	
	public void ContributeGuildResc(int guildID, byte rescType, int rescNum)
	{
		netbase.SendMsg(netbase.m_asSid, SendCallback.C2RS_ContributeGuildResc(guildID, rescType, rescNum));
	}
	
	public void GetSpointOccupyList()
	{
		netbase.SendMsg(netbase.m_asSid, SendCallback.C2RS_GetSpointOccupyList());
	}
	
	public void GetSpointVieList(int spointID, int guildID)
	{
		netbase.SendMsg(netbase.m_asSid, SendCallback.C2RS_GetSpointVieList(spointID, guildID));
	}
	
	public void GetGuildSpointVie(int guildID)
	{
		netbase.SendMsg(netbase.m_asSid, SendCallback.C2RS_GetGuildSpointVie(guildID));
	}
	
	public void GuildJoinSpointVie(int guildID, int spointID, byte confirmOver)
	{
		netbase.SendMsg(netbase.m_asSid, SendCallback.C2RS_GuildJoinSpointVie(guildID, spointID, confirmOver));
	}
	
	public void QuyGuildSpointContribute()
	{
		netbase.SendMsg(netbase.m_asSid, SendCallback.C2LS_QuyGuildSpointContribute());
	}
	
	public void GuildSpointContribute(int guildID, int spointID, int troopItemID, int num)
	{
		netbase.SendMsg(netbase.m_asSid, SendCallback.C2RS_GuildSpointContribute(guildID, spointID, troopItemID, num));
	}
	
	public void QuyTakeSpointAward(int guildID)
	{
		netbase.SendMsg(netbase.m_asSid, SendCallback.C2RS_QuyTakeSpointAward(guildID));
	}
	
	private void TakeSpointAward(int guildID)
	{
		// Private: sent only from On_RS2C_QuyTakeSpointAwardOK, when an award is waiting.
		netbase.SendMsg(netbase.m_asSid, SendCallback.C2RS_TakeSpointAward(guildID));
	}
	
#endregion
	
#region 本人公会变化
	
	private void PopError(PtKeyValueInfo errinfo)
	{
		// The text for the error code comes from ErrorInfoConfig and is shown through UIMain's
		// prompt.
		UIMain.instance.PopPromptMessage(100000, ErrorInfoConfig.GetError(errinfo.Value));
	}
	
	/// <summary>
	/// What the login asks for a member's guild (GameData.Receive_MyPtCntUserRoleInfo), asked again
	/// once the player is in a new guild.
	/// </summary>
	private void GetMyGuildData(int guildID)
	{
		// Each reply lands in its handler below. QuyContributeGuildResc sets the next gold and
		// crystal contribution values, GetGuildSpointVie sets the guild's stronghold entry,
		// GetSpointOccupyList sets the occupied strongholds, and QuyGuildSpointContribute sets the
		// troop donation counts.
		QuyContributeGuildResc(guildID);
		GetGuildSpointVie(guildID);
		GetSpointOccupyList();
		QuyGuildSpointContribute();
	}
	
	/// <summary>
	/// The guild screen is built from the player's guild state, so an open one is built again.
	/// </summary>
	private void RefreshGuildUI()
	{
		GuildManager gm = GuildManager.instance;
		// Close, Upgrade and War are left alone. In every other state the screen is closed and
		// opened again, so it is built from the new post and guild.
		if(gm.CurUIstate != GuildManager.GuildUIState.Close && gm.CurUIstate != GuildManager.GuildUIState.Upgrade
			&& gm.CurUIstate != GuildManager.GuildUIState.War)
		{
			gm.CloseGuildUI();
			gm.OpenGuildUI();
		}
	}
	
	private void JoinedGuild(int guildID, string guildName, int guildFlag)
	{
		GameData gd = GameData.instance;
		// GuildID is set before ViewGuild is sent, so its reply passes IsMyGuild and fills
		// GameData instead of opening the look-guild screen.
		gd.GuildID = guildID;
		gd.GuildName = guildName;
		gd.GuildFlag = guildFlag;
		// A joined player always starts as an ordinary member. ViewGuild then fetches the guild
		// record, which its handler passes to GameData.Receive_MyNewGuildInfo.
		gd.GuildPost = GuildPostType.OrdMember;
		ViewGuild(guildID);
		GetMyGuildData(guildID);
		RefreshGuildUI();
	}
	
	private void LeftGuild()
	{
		GameData gd = GameData.instance;
		// Every guild field in GameData goes back to its no-guild value: id 0, which IsMyGuild
		// never matches, an empty name, no post, no guild record and an empty stronghold entry.
		gd.GuildID = 0;
		gd.GuildName = string.Empty;
		gd.GuildFlag = 0;
		gd.GuildPost = GuildPostType.Unknown;
		gd.UserGuildInfo = null;
		gd.UserGuildVieSpoint = new CntSpointVieInfo();
		// The guild building may not exist. When it does, its flag is set back to 0.
		BuildingInfo build = BuildingManager.instance.GetGuildBuilding();
		if(build != null)
		{
			build.BuildingControl.ReflashGuildFlag(0);
		}
		RefreshGuildUI();
	}
	
	private static bool IsMyGuild(int guildID)
	{
		// Zero is never a match. With no guild (GuildID 0), a message carrying guild id 0 is still
		// treated as another guild's.
		return guildID != 0 && guildID == GameData.instance.GuildID;
	}
	
#endregion
	
#region 创建、修改、查看、搜索
	
	public void On_RS2C_CreateGuildFail(PtKeyValueInfo errinfo, string guildName, int sessionID)
	{
		Debug.Log("On_RS2C_CreateGuildFail " + errinfo.Value);
		// GuildManager paid the cost before asking.
		SceneMain.instance.AddPlayerGold(GameDefine.CreateGuildCost);
		PopError(errinfo);
	}
	
	public void On_RS2C_CreateGuildOK(PtGuildInfo guild, int consumedGold, int sessionID)
	{
		Debug.Log("On_RS2C_CreateGuildOK " + guild.GuildID);
		// The post is set before the guild record is stored and before RefreshGuildUI runs, so the
		// rebuilt screen shows the player as chairman. consumedGold is not used, because the cost
		// was taken when the request was made.
		GameData.instance.GuildPost = GuildPostType.Chairman;
		GameData.instance.Receive_MyNewGuildInfo(ref guild);
		GetMyGuildData(guild.GuildID);
		RefreshGuildUI();
	}
	
	public void On_RS2C_ModifyGuildInfoFail(PtKeyValueInfo errinfo, int guildID, int sessionID)
	{
		Debug.Log("On_RS2C_ModifyGuildInfoFail " + errinfo.Value);
		// GuildManager.ModifyGuildNameFail runs only when the latest request renamed the guild.
		// The error is shown either way.
		if(mModifyRenamed)
		{
			GuildManager.instance.ModifyGuildNameFail();
		}
		PopError(errinfo);
	}
	
	public void On_RS2C_ModifyGuildInfoOK(PtGuildInfo guild, int consumedCash, int sessionID)
	{
		Debug.Log("On_RS2C_ModifyGuildInfoOK");
		// consumedCash is not applied here. If the modify panel is still open, it gives way to the
		// guild info panel; any other state is left as it is.
		GameData.instance.Receive_MyNewGuildInfo(ref guild);
		if(GuildManager.instance.CurUIstate == GuildManager.GuildUIState.Modify)
		{
			GuildManager.instance.SwitchGuildUI(GuildManager.GuildUIState.MyGuildInfo);
		}
	}
	
	public void On_RS2C_GetGuildListResult(int pageno, int numperpage, int pagetotal, PtGuildList guildlist, int sessionID)
	{
		// The result is only logged; nothing is stored.
		Debug.Log("On_RS2C_GetGuildListResult " + pageno + "/" + pagetotal);
	}
	
	public void On_RS2C_ViewGuildFail(PtKeyValueInfo errinfo, int guildID, int sessionID)
	{
		Debug.Log("On_RS2C_ViewGuildFail " + errinfo.Value);
		// The text display goes back to its normal state on both outcomes of a view request.
		TextManager.instance.SetShowTextState(ShowTextState.eShowText_Normal, true);
		PopError(errinfo);
	}
	
	/// <summary>
	/// The player's own guild refreshes GameData; another guild opens for viewing when it was asked
	/// from the guild rank list.
	/// </summary>
	public void On_RS2C_ViewGuildOK(PtGuildInfo guild, int sessionID)
	{
		Debug.Log("On_RS2C_ViewGuildOK " + guild.GuildID);
		TextManager.instance.SetShowTextState(ShowTextState.eShowText_Normal, true);
		GuildManager gm = GuildManager.instance;
		if(IsMyGuild(guild.GuildID))
		{
			GameData.instance.Receive_MyNewGuildInfo(ref guild);
			// The info panel is refreshed only while it is shown. RefreshGuildUpUI is called
			// whatever the state.
			if(gm.CurUIstate == GuildManager.GuildUIState.MyGuildInfo)
			{
				gm.SetGuildInfo(GameData.instance.UserGuildInfo);
			}
			gm.RefreshGuildUpUI();
		}
		else
		{
			// Any guild id other than the player's opens the look-guild screen with the converted
			// record. This includes every id when the player has no guild.
			UIMain.instance.OpenGuildUIForLookGuild(DataConvert.PtCntGuildInfo2C(ref guild));
		}
	}
	
	public void On_RS2C_SearchGuildFail(PtKeyValueInfo errinfo, string guildName, int sessionID)
	{
		Debug.Log("On_RS2C_SearchGuildFail " + errinfo.Value);
		PopError(errinfo);
	}
	
	public void On_RS2C_SearchGuildOK(string guildName, PtGuildList guildlist, int sessionID)
	{
		Debug.Log("On_RS2C_SearchGuildOK " + guildlist.Count);
		GuildManager gm = GuildManager.instance;
		// The previous results are cleared before the new list replaces them and is shown.
		if(gm.isHaveGuildSearchList)
		{
			gm.ClearGuildSearchList();
		}
		gm.GuildInfoList = DataConvert.PtCntGuildInfoList2C(ref guildlist);
		gm.ShowGuildSearchList();
	}
	
#endregion
	
#region 加入、审批、成员
	
	public void On_LS2C_ApplyJoinGuildFail(PtKeyValueInfo errinfo, int guildID, int sessionID)
	{
		Debug.Log("On_LS2C_ApplyJoinGuildFail " + errinfo.Value);
		PopError(errinfo);
	}
	
	/// <summary>
	/// joined is 1 when the guild takes the player at once; otherwise the chairman decides later.
	/// </summary>
	public void On_LS2C_ApplyJoinGuildOK(int guildID, byte joined, int sessionID)
	{
		Debug.Log("On_LS2C_ApplyJoinGuildOK " + guildID + " " + joined);
		// Any other value changes nothing now. On_RS2C_NotifyGuildJoinApplyPassed or
		// On_RS2C_NotifyGuildJoinApplyRejected brings the decision later.
		if(joined == 1)
		{
			// The name and flag come from GameData.UserGuildInfo and are read before JoinedGuild
			// changes any guild field.
			CntGuildInfo info = GameData.instance.UserGuildInfo;
			JoinedGuild(guildID, info.GuildName, info.GuildFlag);
		}
	}
	
	public void On_RS2C_NotifyHasOneApplyJoinGuild(PtGuildJoinApplyInfo joinapply, int sessionID)
	{
		Debug.Log("On_RS2C_NotifyHasOneApplyJoinGuild");
		// The flag is set and the one new application is appended to GuildManager's list, without
		// asking for the whole list again.
		GuildManager.instance.isHaveJoinApply = true;
		GuildManager.instance.AddApplyItem(DataConvert.PtCntGuildJoinApplyInfo2C(ref joinapply));
	}
	
	public void On_RS2C_NotifyHasOneJoinGuild(PtGuildMemberInfo guildmember, string guildName, int guildFlag, int sessionID)
	{
		Debug.Log("On_RS2C_NotifyHasOneJoinGuild " + guildmember.C_RoleName);
		// Acts only on the player's own entry, and only when GameData does not already hold that
		// guild. If ApplyJoinGuildOK with joined 1 has already run JoinedGuild, this notice does
		// not run it a second time.
		if(guildmember.UserID == GameData.instance.UserID && !IsMyGuild(guildmember.GuildID))
		{
			JoinedGuild(guildmember.GuildID, guildName, guildFlag);
		}
	}
	
	public void On_RS2C_GetGuildJoinApplyListResult(int guildID, int pageno, int numperpage, int pagetotal, PtGuildJoinApplyList joinapplylist, int sessionID)
	{
		Debug.Log("On_RS2C_GetGuildJoinApplyListResult " + pageno + "/" + pagetotal);
		GuildManager gm = GuildManager.instance;
		List<CntGuildJoinApplyInfo> list = DataConvert.PtCntGuildJoinApplyInfoList2C(ref joinapplylist);
		// Page 1, or no list yet, starts a new list; later pages are appended to it.
		if(pageno <= 1 || gm.CurJoinApplylist == null)
		{
			gm.CurJoinApplylist = list;
		}
		else
		{
			gm.CurJoinApplylist.AddRange(list);
		}
		// The flag follows the gathered count, so it turns false when the list is empty.
		gm.isHaveJoinApply = gm.CurJoinApplylist.Count > 0;
		// Each reply asks for the next page, with the same page size, until pageno reaches
		// pagetotal. With pagetotal 3, pages 1, 2 and 3 arrive in turn, and only the third shows
		// the list, and only while the apply panel is open. A pagetotal of 0 shows the first page
		// at once.
		if(pageno < pagetotal)
		{
			GetGuildJoinApplyList(guildID, pageno + 1, numperpage);
		}
		else if(gm.CurUIstate == GuildManager.GuildUIState.ApplyJoin)
		{
			gm.ShowMemberApplyList();
		}
	}
	
	public void On_RS2C_AuditGuildJoinApplyFail(PtKeyValueInfo errinfo, int guildID, int applyUserID, byte auditResult, int sessionID)
	{
		Debug.Log("On_RS2C_AuditGuildJoinApplyFail " + errinfo.Value);
		PopError(errinfo);
	}
	
	public void On_RS2C_AuditGuildJoinApplyOK(int guildID, int applyUserID, byte auditResult, int sessionID)
	{
		// The result is only logged; the apply list is not changed here.
		Debug.Log("On_RS2C_AuditGuildJoinApplyOK " + applyUserID + " " + auditResult);
	}
	
	public void On_RS2C_NotifyGuildJoinApplyPassed(PtGuildMemberInfo guildmember, string guildName, int guildFlag, int sessionID)
	{
		Debug.Log("On_RS2C_NotifyGuildJoinApplyPassed " + guildName);
		// The guild id comes from the member record sent with the notice.
		JoinedGuild(guildmember.GuildID, guildName, guildFlag);
	}
	
	public void On_RS2C_NotifyGuildJoinApplyRejected(int guildID, int sessionID)
	{
		Debug.Log("On_RS2C_NotifyGuildJoinApplyRejected " + guildID);
	}
	
	/// <summary>
	/// Pages are asked one after another; the list is shown once the last one is in.
	/// </summary>
	public void On_RS2C_GetGuildMemberListResult(int guildID, int pageno, int numperpage, int pagetotal, PtGuildMemberList memberlist, int sessionID)
	{
		Debug.Log("On_RS2C_GetGuildMemberListResult " + pageno + "/" + pagetotal);
		GuildManager gm = GuildManager.instance;
		List<CntGuildMemberInfo> list = DataConvert.PtCntGuildMemberInfoList2C(ref memberlist);
		// Gathers pages the same way as the join apply list: page 1, or no list yet, starts
		// afresh, and later pages are appended.
		if(pageno <= 1 || gm.GuildMemberInfoList == null)
		{
			gm.GuildMemberInfoList = list;
		}
		else
		{
			gm.GuildMemberInfoList.AddRange(list);
		}
		// The early return leaves the text state and the member panel untouched until the last
		// page is in.
		if(pageno < pagetotal)
		{
			GetGuildMemberList(guildID, pageno + 1, numperpage);
			return;
		}
		TextManager.instance.SetShowTextState(ShowTextState.eShowText_Normal, true);
		if(gm.CurUIstate == GuildManager.GuildUIState.Member)
		{
			gm.ShowMemberList();
		}
	}
	
	public void On_RS2C_GuildBroadMailFail(PtKeyValueInfo errinfo, int guildid, string title, int sessionID)
	{
		Debug.Log("On_RS2C_GuildBroadMailFail " + errinfo.Value);
		PopError(errinfo);
	}
	
	public void On_RS2C_GuildBroadMailOK(int guildid, string title, int recvNum, int sessionID)
	{
		Debug.Log("On_RS2C_GuildBroadMailOK " + recvNum);
	}
	
#endregion
	
#region 退出、踢出、会长、解散
	
	public void On_RS2C_QuitGuildFail(PtKeyValueInfo errinfo, int guildID, int sessionID)
	{
		Debug.Log("On_RS2C_QuitGuildFail " + errinfo.Value);
		PopError(errinfo);
	}
	
	public void On_RS2C_QuitGuildOK(int guildID, int sessionID)
	{
		Debug.Log("On_RS2C_QuitGuildOK " + guildID);
		LeftGuild();
	}
	
	public void On_RS2C_NotifyHasOneQuitGuild(int guildID, int userID, string roleName, int sessionID)
	{
		// The notice is only logged; the member list is not changed here.
		Debug.Log("On_RS2C_NotifyHasOneQuitGuild " + roleName);
	}
	
	public void On_RS2C_KickOffGuildFail(PtKeyValueInfo errinfo, int guildID, int kickedUserID, int sessionID)
	{
		Debug.Log("On_RS2C_KickOffGuildFail " + errinfo.Value);
		PopError(errinfo);
	}
	
	public void On_RS2C_KickOffGuildOK(int guildID, int kickedUserID, int sessionID)
	{
		Debug.Log("On_RS2C_KickOffGuildOK " + kickedUserID);
		// While the member panel is open, it is switched to Member again, the state it is already
		// in. In any other state nothing happens.
		if(GuildManager.instance.CurUIstate == GuildManager.GuildUIState.Member)
		{
			GuildManager.instance.SwitchGuildUI(GuildManager.GuildUIState.Member);
		}
	}
	
	public void On_RS2C_NotifyHasOneKickedOffGuild(int guildID, int kickedUserID, string roleName, int sessionID)
	{
		Debug.Log("On_RS2C_NotifyHasOneKickedOffGuild " + roleName);
		// Only the player's own kick, from the guild GameData holds, leads to LeftGuild. Kicks of
		// others are only logged.
		if(kickedUserID == GameData.instance.UserID && IsMyGuild(guildID))
		{
			LeftGuild();
		}
	}
	
	/// <summary>
	/// GuildManager made the player an ordinary member when it asked; a refusal makes them
	/// chairman again.
	/// </summary>
	public void On_RS2C_ChangeGuildChairmanFail(PtKeyValueInfo errinfo, int guildID, int newChairmanUserID, int sessionID)
	{
		Debug.Log("On_RS2C_ChangeGuildChairmanFail " + errinfo.Value);
		GameData.instance.GuildPost = GuildPostType.Chairman;
		// The screen is rebuilt after the post is restored and before the error is shown.
		RefreshGuildUI();
		PopError(errinfo);
	}
	
	public void On_RS2C_ChangeGuildChairmanOK(int guildID, PtGuildMemberInfo newChairman, int sessionID)
	{
		Debug.Log("On_RS2C_ChangeGuildChairmanOK " + newChairman.C_RoleName);
		// GuildPost is not touched here, because GuildManager set it when it asked.
		SetChairman(newChairman);
	}
	
	public void On_RS2C_NotifyGuildChairmanChanged(int oldChairmanUserID, PtGuildMemberInfo newChairman, int sessionID)
	{
		Debug.Log("On_RS2C_NotifyGuildChairmanChanged " + newChairman.C_RoleName);
		SetChairman(newChairman);
		// When the player becomes chairman, the post is set, the apply flag is cleared and the
		// apply list is asked for from page 1 with 10 per page. The list's result handler then
		// sets the flag again from the real count and follows the pages.
		if(newChairman.UserID == GameData.instance.UserID)
		{
			GameData.instance.GuildPost = GuildPostType.Chairman;
			GuildManager.instance.isHaveJoinApply = false;
			GetGuildJoinApplyList(GameData.instance.GuildID, 1, 10);
			RefreshGuildUI();
		}
	}
	
	private void SetChairman(PtGuildMemberInfo chairman)
	{
		CntGuildInfo info = GameData.instance.UserGuildInfo;
		// Does nothing when no guild record is loaded or when the chairman belongs to another
		// guild.
		if(info != null && IsMyGuild(chairman.GuildID))
		{
			info.C_ChairUserID = chairman.UserID;
			info.C_ChairRoleName = chairman.C_RoleName;
		}
	}
	
	public void On_RS2C_DisbandGuildFail(PtKeyValueInfo errinfo, int guildID, int sessionID)
	{
		Debug.Log("On_RS2C_DisbandGuildFail " + errinfo.Value);
		PopError(errinfo);
	}
	
	public void On_RS2C_DisbandGuildOK(int guildID, int sessionID)
	{
		Debug.Log("On_RS2C_DisbandGuildOK " + guildID);
		LeftGuild();
	}
	
	public void On_RS2C_NotifyGuildDisbanded(int guildID, string guildName, int userid, string roleName, int sessionID)
	{
		Debug.Log("On_RS2C_NotifyGuildDisbanded " + guildName);
		// Ignored when the disbanded guild is not the one GameData holds.
		if(IsMyGuild(guildID))
		{
			LeftGuild();
		}
	}
	
#endregion
	
#region 捐献资财、升级
	
	public void On_LS2C_QuyContributeGuildRescFail(PtKeyValueInfo errinfo, int guildID, int sessionID)
	{
		// The failure is only logged; the previous contribution values stay in GameData.
		Debug.Log("On_LS2C_QuyContributeGuildRescFail " + errinfo.Value);
	}
	
	public void On_LS2C_QuyContributeGuildRescOK(int guildID, byte todayContributeGoldTimes, string lastContributeGoldTime,
		int nextContributeGoldNeedRescNum, int nextContributeGoldAwardMarrow, int nextContributeGoldAwardGuildExp, int nextContributeGoldAwardGuildScore,
		byte todayContributeCrystalTimes, string lastContributeCrystalTime,
		int nextContributeCrystalNeedRescNum, int nextContributeCrystalAwardMarrow, int nextContributeCrystalAwardGuildExp, int nextContributeCrystalAwardGuildScore, int sessionID)
	{
		Debug.Log("On_LS2C_QuyContributeGuildRescOK");
		// Gold is rescType 2 and crystal is 3. The last contribution times are not stored.
		SetNextContribute(2, todayContributeGoldTimes, nextContributeGoldNeedRescNum, nextContributeGoldAwardMarrow,
			nextContributeGoldAwardGuildExp, nextContributeGoldAwardGuildScore);
		SetNextContribute(3, todayContributeCrystalTimes, nextContributeCrystalNeedRescNum, nextContributeCrystalAwardMarrow,
			nextContributeCrystalAwardGuildExp, nextContributeCrystalAwardGuildScore);
		GuildManager.instance.RefreshGuildUpUI();
	}
	
	/// <summary>
	/// rescType 2 is gold, 3 crystal, as GuildManager.ContributeRes sends them.
	/// </summary>
	private void SetNextContribute(byte rescType, byte todayTimes, int needRescNum, int awardMarrow, int awardGuildExp, int awardGuildScore)
	{
		GameData gd = GameData.instance;
		// Any rescType other than 2 or 3 changes nothing. The matching isCanC flag is set to true
		// along with the new values.
		if(rescType == 2)
		{
			gd.TCGoldTimes = todayTimes;
			gd.NCGoldNeedRescNum = needRescNum;
			gd.NCGoldAwardMarrow = awardMarrow;
			gd.NCGoldAwardGuildExp = awardGuildExp;
			gd.NCGoldAwardGuildScore = awardGuildScore;
			GuildManager.instance.isCanCGold = true;
		}
		else if(rescType == 3)
		{
			gd.TCCrystalTimes = todayTimes;
			gd.NCCrystalNeedRescNum = needRescNum;
			gd.NCCrystalAwardMarrow = awardMarrow;
			gd.NCCrystalAwardGuildExp = awardGuildExp;
			gd.NCCrystalAwardGuildScore = awardGuildScore;
			GuildManager.instance.isCanCCrystal = true;
		}
	}
	
	/// <summary>
	/// GuildManager paid the resource before asking; a refusal gives it back.
	/// </summary>
	public void On_RS2C_ContributeGuildRescFail(PtKeyValueInfo errinfo, int guildID, byte rescType, int rescNum, int sessionID)
	{
		Debug.Log("On_RS2C_ContributeGuildRescFail " + errinfo.Value);
		// A rescType other than 2 or 3 gives nothing back and leaves both flags as they were. The
		// error is shown in every case.
		if(rescType == 2)
		{
			SceneMain.instance.AddPlayerGold(rescNum);
			GuildManager.instance.isCanCGold = true;
		}
		else if(rescType == 3)
		{
			SceneMain.instance.AddPlayerCrystal(rescNum);
			GuildManager.instance.isCanCCrystal = true;
		}
		PopError(errinfo);
	}
	
	public void On_RS2C_ContributeGuildRescOK(int guildID, byte rescType, int rescNum,
		byte todayContributeTimes, string lastContributeTime,
		int awardMarrow, int awardGuildExp, int awardGuildScore,
		int nextContributeNeedRescNum, int nextContributeAwardMarrow, int nextContributeAwardGuildExp, int nextContributeAwardGuildScore,
		PtGuildInfo guild, int sessionID)
	{
		Debug.Log("On_RS2C_ContributeGuildRescOK " + rescType + " " + rescNum);
		// The next contribution values are stored before RefreshGuildUpUI, so the refreshed view
		// reads them. rescNum itself was already paid when the request went out.
		SetNextContribute(rescType, todayContributeTimes, nextContributeNeedRescNum, nextContributeAwardMarrow,
			nextContributeAwardGuildExp, nextContributeAwardGuildScore);
		SceneMain.instance.AddPlayerMarrow(awardMarrow);
		// The score is added locally, while the guild record comes whole from the reply.
		GameData.instance.GuildScore += awardGuildScore;
		GameData.instance.Receive_MyNewGuildInfo(ref guild);
		GuildManager.instance.RefreshGuildUpUI();
	}
	
	public void On_RS2C_NotifyGuildLevelUp(int guildID, byte level, int exp, int c_UpdNeedExp, int c_MaxMemberLimit, int sessionID)
	{
		Debug.Log("On_RS2C_NotifyGuildLevelUp " + level);
		// Needs both the player's guild id and a loaded guild record; otherwise the notice is
		// ignored.
		if(IsMyGuild(guildID) && GameData.instance.UserGuildInfo != null)
		{
			GameData.instance.GuildLevel = level;
			GameData.instance.Notify_GuildLevelUp(level, exp, c_UpdNeedExp, c_MaxMemberLimit);
			GuildManager.instance.RefreshGuildUpUI();
		}
	}
	
#endregion
	
#region 据点争夺
	
	public void On_RS2C_GetSpointOccupyListResult(PtSpointOccupyList spointOccupyList, int sessionID)
	{
		Debug.Log("On_RS2C_GetSpointOccupyListResult " + spointOccupyList.Count);
		// The whole list is replaced. The stronghold view is refreshed only while the War panel is
		// open.
		GameData.instance.CurSpointInfoList = DataConvert.PtSpointOccupyInfoList2C(ref spointOccupyList);
		if(GuildManager.instance.CurUIstate == GuildManager.GuildUIState.War)
		{
			GuildManager.instance.RefreshSpoints();
		}
	}
	
	public void On_RS2C_GetGuildSpointOccupyFail(PtKeyValueInfo errinfo, int guildID, int sessionID)
	{
		Debug.Log("On_RS2C_GetGuildSpointOccupyFail " + errinfo.Value);
	}
	
	public void On_RS2C_GetGuildSpointOccupyOK(PtSpointOccupyInfo spointOccupy, int sessionID)
	{
		Debug.Log("On_RS2C_GetGuildSpointOccupyOK " + spointOccupy.SpointID);
	}
	
	public void On_RS2C_GetSpointVieListResult(int spointID, int guildID,
		PtSpointVieList spointVieList, PtSpointVieInfo mySpointVie, int sessionID)
	{
		Debug.Log("On_RS2C_GetSpointVieListResult " + spointID);
		GuildManager gm = GuildManager.instance;
		gm.CurSpointVieInfoList = DataConvert.PtSpointVieInfoList2C(ref spointVieList);
		// The vie list always replaces the current one. The player's own entry is stored only when
		// it is for this stronghold and for the player's guild.
		if(mySpointVie.SpointID == spointID && IsMyGuild(mySpointVie.GuildID))
		{
			GameData.instance.GetMyGuildVieInfo(ref mySpointVie);
		}
		if(gm.CurUIstate == GuildManager.GuildUIState.War)
		{
			gm.ShowCurSpointVieGuildList();
		}
	}
	
	/// <summary>
	/// A guild that has not joined a stronghold this week has no entry: an empty one stands for it.
	/// </summary>
	public void On_RS2C_GetGuildSpointVieFail(PtKeyValueInfo errinfo, int guildID, int sessionID)
	{
		Debug.Log("On_RS2C_GetGuildSpointVieFail " + errinfo.Value);
		GameData.instance.UserGuildVieSpoint = new CntSpointVieInfo();
	}
	
	public void On_RS2C_GetGuildSpointVieOK(int guildID, PtSpointVieInfo spointVie, int sessionID)
	{
		Debug.Log("On_RS2C_GetGuildSpointVieOK " + spointVie.SpointID);
		// Overwrites the stored entry; the Fail handler above puts an empty entry in its place
		// instead.
		GameData.instance.GetMyGuildVieInfo(ref spointVie);
	}
	
	public void On_RS2C_GetSpointContributeListResult(int spointID, int guildID,
		PtSpointContributeList spointContributeList, PtSpointContributeInfo mySpointContribute, int sessionID)
	{
		// The result is only logged; contribution lists are not stored.
		Debug.Log("On_RS2C_GetSpointContributeListResult " + spointID);
	}
	
	public void On_RS2C_GetMySpointContributeFail(PtKeyValueInfo errinfo, int spointID, int guildID, int sessionID)
	{
		Debug.Log("On_RS2C_GetMySpointContributeFail " + errinfo.Value);
	}
	
	public void On_RS2C_GetMySpointContributeOK(int spointID, int guildID, PtSpointContributeInfo spointContribute, int sessionID)
	{
		Debug.Log("On_RS2C_GetMySpointContributeOK " + spointID);
	}
	
	public void On_RS2C_GuildJoinSpointVieFail(PtKeyValueInfo errinfo, int guildID, int spointID, byte confirmOver, int sessionID)
	{
		Debug.Log("On_RS2C_GuildJoinSpointVieFail " + errinfo.Value);
		PopError(errinfo);
	}
	
	public void On_RS2C_GuildJoinSpointVieOK(PtSpointVieInfo spointVie, int lastJoinSpointID, int sessionID)
	{
		Debug.Log("On_RS2C_GuildJoinSpointVieOK " + spointVie.SpointID);
		// The entry is stored before VieSpointOk runs.
		GameData.instance.GetMyGuildVieInfo(ref spointVie);
		GuildManager.instance.VieSpointOk();
	}
	
	public void On_RS2C_NotifyGuildJoinSpointVie(PtSpointVieInfo spointVie, int lastJoinSpointID, int sessionID)
	{
		Debug.Log("On_RS2C_NotifyGuildJoinSpointVie " + spointVie.SpointID);
		// Entries of other guilds are ignored.
		if(IsMyGuild(spointVie.GuildID))
		{
			GameData.instance.GetMyGuildVieInfo(ref spointVie);
		}
	}
	
	/// <summary>
	/// The troops the player gave this week, by troop id, and how many of each may be given:
	/// GuildManager's donation panel reads every troop id from CurDonateSoldier.
	/// </summary>
	public void On_LS2C_QuyGuildSpointContributeResult(int numlimit, PtIntKeyValueList resultlist, string queryTime, int sessionID)
	{
		Debug.Log("On_LS2C_QuyGuildSpointContributeResult " + numlimit + " " + resultlist.Count);
		GuildManager gm = GuildManager.instance;
		Dictionary<int, int> donated = new Dictionary<int, int>();
		// Every troop id known to TroopDescribeConfig starts at 0, and the server's counts then
		// overwrite those zeros. An id the server sends that is not among them is added by the
		// indexer. Troops {1, 2, 3} with result {(2, 5)} give {1: 0, 2: 5, 3: 0}.
		foreach(int troopID in TroopDescribeConfig.TroopBattleInfoDict.Keys)
		{
			donated[troopID] = 0;
		}
		foreach(PtIntKeyValueInfo kv in resultlist)
		{
			donated[kv.Key] = kv.Value;
		}
		// The dictionary is replaced whole, so counts from an earlier query do not linger.
		gm.CurDonateSoldier = donated;
		gm.SoldierLimit = numlimit;
	}
	
	public void On_RS2C_GuildSpointContributeFail(PtKeyValueInfo errinfo, int guildID, int spointID, int troopItemID, int num, int sessionID)
	{
		Debug.Log("On_RS2C_GuildSpointContributeFail " + errinfo.Value);
		// The troop id and count are handed back to GuildManager before the error is shown.
		GuildManager.instance.GuildSpointContributeFail(troopItemID, num);
		PopError(errinfo);
	}
	
	public void On_RS2C_GuildSpointContributeOK(int guildID, int spointID, int troopItemID, int num,
		int todayContributeNum, string lastContributeTime, int contributeTroops, int awardContribution, int awardGuildScore,
		PtSpointContributeInfo spointContribute, PtSpointVieInfo spointVie, int sessionID)
	{
		Debug.Log("On_RS2C_GuildSpointContributeOK " + troopItemID + " " + num);
		// The score and the stronghold entry are updated whatever screen is open, and only the War
		// panel is redrawn. The award contribution and the day's counts are not stored.
		GameData.instance.GuildScore += awardGuildScore;
		GameData.instance.GetMyGuildVieInfo(ref spointVie);
		if(GuildManager.instance.CurUIstate == GuildManager.GuildUIState.War)
		{
			GuildManager.instance.RefreshGuildWarUI();
		}
	}
	
	public void On_RS2C_QuyTakeSpointAwardFail(PtKeyValueInfo errinfo, int guildID, int sessionID)
	{
		Debug.Log("On_RS2C_QuyTakeSpointAwardFail " + errinfo.Value);
	}
	
	/// <summary>
	/// An award waiting from last week's stronghold is taken at once.
	/// </summary>
	public void On_RS2C_QuyTakeSpointAwardOK(int guildID, int spointID, int awardResc, int awardCash, string lastTakeTime, int sessionID)
	{
		Debug.Log("On_RS2C_QuyTakeSpointAwardOK " + spointID + " " + awardResc + " " + awardCash);
		// Nothing is sent when both amounts are 0.
		if(awardResc > 0 || awardCash > 0)
		{
			TakeSpointAward(guildID);
		}
	}
	
	public void On_RS2C_TakeSpointAwardFail(PtKeyValueInfo errinfo, int guildID, int sessionID)
	{
		Debug.Log("On_RS2C_TakeSpointAwardFail " + errinfo.Value);
	}
	
	/// <summary>
	/// The stronghold award is cash and the same amount of gold and of crystal, as the war screen
	/// lists it.
	/// </summary>
	public void On_RS2C_TakeSpointAwardOK(int guildID, int spointID, int awardResc, int awardCash, int sessionID)
	{
		Debug.Log("On_RS2C_TakeSpointAwardOK " + spointID + " " + awardResc + " " + awardCash);
		// Cash goes through AddPlayerCashWithReason, tagged TakeSpointAward. awardResc is added
		// twice, once as gold and once as crystal, so 300 gives 300 of each.
		SceneMain.instance.AddPlayerCashWithReason(awardCash, "TakeSpointAward");
		SceneMain.instance.AddPlayerGold(awardResc);
		SceneMain.instance.AddPlayerCrystal(awardResc);
	}
	
#endregion
}
