/*
 * Declares the callbacks for replies to a request for another user's data, each taking the decoded
 * fields plus the sessionID. A failure brings an error record and the echoed request. Success
 * arrives as separate Send1, Send3, Send5 and SendOver callbacks, each tagged with targetuserid
 * and loadguid.
 */
namespace protocol.InteractionProto.ClientRequest
{
	/// <summary>
	/// Replies the server sends; implemented by NetInteraction (other player data replies).
	/// </summary>
	public interface IReceiveRequest
	{
		void On_LS2C_RequestSomeUserDataFail(PtKeyValueInfo errinfo, string requestfor, PtIntList targetuserlist, int sessionID);
		void On_LS2C_RequestSomeUserDataOK_Send1(int targetuserid, int loadguid, PtCntUserRoleInfo targetuserrole, int sessionID);
		/// <summary>
		/// Send3 and Send5 add an orderid byte next to their list; Send1 and SendOver carry none.
		/// </summary>
		void On_LS2C_RequestSomeUserDataOK_Send3(int targetuserid, int loadguid, byte orderid, PtCntUserBuildList buildlist, int sessionID);
		void On_LS2C_RequestSomeUserDataOK_Send5(int targetuserid, int loadguid, byte orderid, PtCntUserDebrisList debrislist, int sessionID);
		void On_LS2C_RequestSomeUserDataOK_SendOver(int targetuserid, int loadguid, string requestfor, int sessionID);
	}
}
