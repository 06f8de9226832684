/*
 * Declares the list types that protocol messages carry. Every class here derives from
 * System.Collections.ArrayList and adds no members, so each one is an untyped list of objects
 * whose only role is to give a field or parameter a distinct type name. Elements must be cast when
 * read, because ArrayList accepts any object. What goes into each list is set by the METHODS read
 * and write helpers that fill and consume them.
 */
using System.Collections;

namespace protocol
{
	/// <summary>
	/// Like the rest, these general-purpose lists inherit all of ArrayList's constructors and
	/// methods unchanged.
	/// </summary>
	public class PtByteList : ArrayList {
	

	}
	
	public class PtIntList : ArrayList {
	

	}
	
	public class PtStringList : ArrayList {
	

	}
	
	public class PtKeyValueList : ArrayList {
	

	}
	
	/// <summary>
	/// The fight builders pass this type to METHODS.PtIntKeyValueList_Write. An empty list is a
	/// valid argument, and a null one is passed straight through to that writer.
	/// </summary>
	public class PtIntKeyValueList : ArrayList {
	

	}
	
	public class PtActivityList : ArrayList {
	}
	
	public class PtCashLogList : ArrayList {
	}
	
	/// <summary>
	/// PtChatRecordList and PtCntUserFightReportList are filled by METHODS read helpers through an
	/// out parameter, so the parsers get whatever list the helper assigns.
	/// </summary>
	public class PtChatRecordList : ArrayList {
	}
	
	public class PtCntActivityList : ArrayList {
	}
	
	public class PtCntGoodsMallList : ArrayList {
	}
	
	public class PtCntMailAttachSendList : ArrayList {
	}
	
	public class PtCntUserBeastList : ArrayList {
	}
	
	public class PtCntUserBroadCommentList : ArrayList {
	}
	
	public class PtCntUserBroadList : ArrayList {
	}
	
	public class PtCntUserBuildList : ArrayList {
	}
	
	public class PtCntUserDebrisList : ArrayList {
	}
	
	public class PtCntUserFightReportList : ArrayList {
	}
	
	public class PtCntUserFriendList : ArrayList {
	}
	
	public class PtCntUserGameLogList : ArrayList {
	}
	
	public class PtCntUserGoodsList : ArrayList {
	}
	
	public class PtCntUserMagicList : ArrayList {
	}
	
	public class PtCntUserMailAttachList : ArrayList {
	}
	
	public class PtCntUserMailList : ArrayList {
	}
	
	public class PtCntUserMessageList : ArrayList {
	}
	
	public class PtCntUserPracticeList : ArrayList {
	}
	
	public class PtCntUserTaskCondList : ArrayList {
	}
	
	public class PtCntUserTaskList : ArrayList {
	}
	
	public class PtCntUserTrainList : ArrayList {
	}
	
	public class PtCntUserTroopList : ArrayList {
	}
	
	public class PtCntUserTuituList : ArrayList {
	}
	
	/// <summary>
	/// The PtGm and PtCnt families also declare nothing beyond ArrayList; only their names set them
	/// apart from the PtUser lists.
	/// </summary>
	public class PtGmUserBeastList : ArrayList {
	}
	
	public class PtGmUserBuildList : ArrayList {
	}
	
	public class PtGmUserDebrisList : ArrayList {
	}
	
	public class PtGmUserGoodsList : ArrayList {
	}
	
	public class PtGmUserMagicList : ArrayList {
	}
	
	public class PtGmUserPracticeList : ArrayList {
	}
	
	public class PtGmUserTaskCondList : ArrayList {
	}
	
	public class PtGmUserTaskList : ArrayList {
	}
	
	public class PtGmUserTrainList : ArrayList {
	}
	
	public class PtGmUserTroopList : ArrayList {
	}
	
	public class PtGmUserTuituList : ArrayList {
	}
	
	public class PtGuildJoinApplyList : ArrayList {
	}
	
	public class PtGuildList : ArrayList {
	}
	
	public class PtGuildMemberList : ArrayList {
	}
	
	public class PtOnlineUserList : ArrayList {
	}
	
	public class PtPushNotifyList : ArrayList {
	}
	
	public class PtRolePropChangeList : ArrayList {
	}
	
	public class PtSearchedUserList : ArrayList {
	}
	
	public class PtServerInfoList : ArrayList {
	}
	
	public class PtSpointContributeList : ArrayList {
	}
	
	public class PtSpointOccupyList : ArrayList {
	}
	
	public class PtSpointVieList : ArrayList {
	}
	
	public class PtUserBeastList : ArrayList {
	}
	
	public class PtUserBroadCommentList : ArrayList {
	}
	
	public class PtUserBroadList : ArrayList {
	}
	
	public class PtUserBuildList : ArrayList {
	}
	
	public class PtUserDebrisList : ArrayList {
	}
	
	public class PtUserFightReportList : ArrayList {
	}
	
	public class PtUserFriendList : ArrayList {
	}
	
	public class PtUserGameLogList : ArrayList {
	}
	
	public class PtUserGoodsList : ArrayList {
	}
	
	public class PtUserMagicList : ArrayList {
	}
	
	public class PtUserMailList : ArrayList {
	}
	
	public class PtUserMessageList : ArrayList {
	}
	
	public class PtUserOperActList : ArrayList {
	}
	
	public class PtUserPracticeList : ArrayList {
	}
	
	public class PtUserRankList : ArrayList {
	}
	
	public class PtUserTaskCondList : ArrayList {
	}
	
	public class PtUserTaskList : ArrayList {
	}
	
	public class PtUserTrainList : ArrayList {
	}
	
	public class PtUserTroopList : ArrayList {
	}
	
	/// <summary>
	/// As with every class in this namespace, Equals is inherited from ArrayList, which does not
	/// override it, so two lists with the same items still compare unequal.
	/// </summary>
	public class PtUserTuituList : ArrayList {
	}
}
