/*
 * Fetches leaderboards from the rank server and passes them to GameData and the main UI. Each
 * outgoing call encodes a request and sends it on the netbase session m_asSid, and the On_RS2C
 * callbacks receive the replies. For honor ranks, the reply to page 1 asks for the remaining
 * pages, up to ten in total. The reply for the last of those pages asks for the player's
 * neighbourhood with radius 2, and that reply appends the player's entry and neighbours before the
 * UI refreshes. Failures are only logged.
 */
using UnityEngine;
using System;
using dataprotocol;
using protocol;

public class NetRank : protocol.RankProto.ClientRequest.IReceiveRequest
{		
	private static NetRank ms_NetRank = null;
	
	private Netbase netbase;
	
	/// <summary>
	/// Reads NetControl.netbase once, on the first read of instance, so it must already be set by
	/// then; later changes to NetControl.netbase are not seen here.
	/// </summary>
	private NetRank()
	{
		netbase = NetControl.netbase;
	}
	
	public static NetRank instance
	{
		get
		{
			if(ms_NetRank == null)
			{
				ms_NetRank = new NetRank();
			}
			return ms_NetRank;
		}
	}
	
	/// <summary>
	/// Handles one page of a ranking. pagecount caps pagetotal at 10, so at most ten pages are
	/// requested: with pagetotal 25, the reply to page 1 asks for pages 2 to 10, and with pagetotal
	/// 0 nothing more is requested.
	/// </summary>
	public void On_RS2C_GetUserRankOK(protocol.EnumUserRankType ranktype, int pageno, int pagetotal, protocol.PtUserRankList ranklist, int sessionID)
	{
		Debug.Log("On_RS2C_GetUserRankOK" + pageno + "  " + pagetotal + "  " + ranklist.Count);
		int pagecount = Mathf.Min(10, pagetotal);
		switch (ranktype)
		{
		case EnumUserRankType.EURT_Unknown:
			break;
		case EnumUserRankType.EURT_Honor:
			GameData.instance.Receive_RankInfo(ranklist);
			// The reply whose page number equals pagecount triggers the neighbourhood request;
			// with pagetotal 1 that is page 1 itself.
			if(pageno == pagecount)
			{
				GetMyPeripheryUserRankNo(EnumUserRankType.EURT_Honor, 2);
			}
			break;
		case EnumUserRankType.EURT_UserLevel:
			break;
		case EnumUserRankType.EURT_GuildHonor:
			GameData.instance.Receive_GuildRankInfo(ranklist);
			UIMain.instance.ReceiveGuildRankInfo((int)pageno, (int)pagetotal);
			break;
		case EnumUserRankType.EURT_Count:
			break;
		default:
			break;
		}
		
		// Only page 1 fans out, and it does so for every rank type, including those the switch
		// ignores.
		if(pageno == 1)
		{
			for(int i = 2;i <= pagecount; ++i)
			{
				GetUserRank(ranktype,i);
			}
		}
	}
	
	public void On_RS2C_GetUserRankFail(protocol.PtKeyValueInfo errinfo, protocol.EnumUserRankType ranktype, int pageno, int sessionID)
	{
		Debug.Log("On_RS2C_GetUserRankFail" + errinfo.Value);
	}
	
	public void On_RS2C_GetMyUserRankNoOK(protocol.EnumUserRankType ranktype, int myRankNo, protocol.PtUserRankInfo myRank, int sessionID)
	{
		switch (ranktype)
		{
		case EnumUserRankType.EURT_Unknown:
			break;
		case EnumUserRankType.EURT_Honor:
			break;
		case EnumUserRankType.EURT_UserLevel:
			break;
		case EnumUserRankType.EURT_GuildHonor:
			break;
		case EnumUserRankType.EURT_Count:
			break;
		default:
			break;
		}
	}
	
	public void On_RS2C_GetMyUserRankNoFail(protocol.PtKeyValueInfo errinfo, protocol.EnumUserRankType ranktype, int sessionID)
	{
		
	}
	
	public void On_RS2C_GetMyPeripheryUserRankNoOK(protocol.EnumUserRankType ranktype, byte radius, int myRankNo, protocol.PtUserRankInfo myRank, protocol.PtUserRankList myFrontRankList, protocol.PtUserRankList myBehindRankList, int sessionID)
	{
		switch (ranktype)
		{
		case EnumUserRankType.EURT_Unknown:
			break;
		// Only ranks 101 to 10000 add anything. Entries are appended after the pages already in
		// GameData, in the order front list, own entry, behind list.
		case EnumUserRankType.EURT_Honor:
			// 先把本人从获取数据中分离出来
			if(myRankNo <= 10000 && myRankNo > 100)
			{
				// At rank 101 the front list is skipped and only the own entry and the behind list
				// are added.
				if(myRankNo == 101)
				{
					GameData.instance.rankList.Add(DataConvert.PtCntUserRankInfo2C(myRank));
					GameData.instance.Receive_RankInfo(myBehindRankList);
				}
				else if(myRankNo == 102)
				{
					// At rank 102 only the front entry at index 1 is kept before the own entry.
					GameData.instance.rankList.Add(DataConvert.PtCntUserRankInfo2C((PtUserRankInfo)myFrontRankList[1]));
					GameData.instance.rankList.Add(DataConvert.PtCntUserRankInfo2C(myRank));
					GameData.instance.Receive_RankInfo(myBehindRankList);
				}
				else
				{
					GameData.instance.Receive_RankInfo(myFrontRankList);
					GameData.instance.rankList.Add(DataConvert.PtCntUserRankInfo2C(myRank));
					// At 9999 only the first behind entry is added, and at 10000 none; for
					// example, rank 500 adds the full front list, itself and the full behind list.
					if(myRankNo == 9999)
					{
						GameData.instance.rankList.Add(DataConvert.PtCntUserRankInfo2C((PtUserRankInfo)myBehindRankList[0]));
					}
					else if(myRankNo == 10000)
					{
						
					}
					else
					{
						GameData.instance.Receive_RankInfo(myBehindRankList);
					}
				}
			}
			// Runs for every honor reply, even when the rank is outside 101 to 10000.
			UIMain.instance.ReceiveRankInfo();
			break;
		case EnumUserRankType.EURT_UserLevel:
			break;
		case EnumUserRankType.EURT_GuildHonor:
			break;
		case EnumUserRankType.EURT_Count:
			break;
		default:
			break;
		}
	}
	
	public void On_RS2C_GetMyPeripheryUserRankNoFail(protocol.PtKeyValueInfo errinfo, protocol.EnumUserRankType ranktype, byte radius, int sessionID)
	{
		Debug.Log("On_RS2C_GetMyPeripheryUserRankNoFail");
	}
	
	public void On_RS2C_GetGameRankOK(protocol.EnumUserRankType ranktype, protocol.PtUserRankList topranklist, protocol.PtUserRankList nearranklist, int sessionID)
	{
		Debug.Log("On_RS2C_GetGameRankOK");
	}
	
	public void On_RS2C_GetGameRankFail(protocol.PtKeyValueInfo errinfo, protocol.EnumUserRankType ranktype, int sessionID)
	{
		Debug.Log("On_RS2C_GetGameRankFail");
	}
	
	public void GetUserRank(protocol.EnumUserRankType ranktype,int pageno)
	{
		byte[] buffer = protocol.RankProto.ClientCallback.SendCallback.C2RS_GetUserRank(ranktype,pageno);
		netbase.SendMsg(netbase.m_asSid, buffer);
	}
	
	public void GetMyUserRankNo(protocol.EnumUserRankType ranktype)
	{
		byte[] buffer = protocol.RankProto.ClientCallback.SendCallback.C2RS_GetMyUserRankNo(ranktype);
		netbase.SendMsg(netbase.m_asSid, buffer);
	}
	
	public void GetGameRank(protocol.EnumUserRankType ranktype)
	{
		byte[] buffer = protocol.RankProto.ClientCallback.SendCallback.C2RS_GetGameRank(ranktype);
		netbase.SendMsg(netbase.m_asSid, buffer);
	}
	
	public void GetMyPeripheryUserRankNo(protocol.EnumUserRankType ranktype, byte radius)
	{
		byte[] buffer = protocol.RankProto.ClientCallback.SendCallback.C2RS_GetMyPeripheryUserRankNo(ranktype,radius);
		netbase.SendMsg(netbase.m_asSid, buffer);
	}
}
