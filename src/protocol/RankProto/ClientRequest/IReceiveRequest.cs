/*
 * Declares the callbacks that ReceiveRequest.Parse calls once it has decoded a rank reply. Each
 * method gets the fields in the order they sit on the wire, followed by the sessionID passed to
 * Parse.
 */
namespace protocol.RankProto.ClientRequest
{
	/// <summary>
	/// Replies the server sends; implemented by NetRank (rank list replies).
	/// </summary>
	public interface IReceiveRequest
	{
		void On_RS2C_GetUserRankOK(EnumUserRankType ranktype, int pageno, int pagetotal, PtUserRankList ranklist, int sessionID);
		/// <summary>
		/// Fail callbacks take errinfo first and then repeat the parameters of the failed request,
		/// such as ranktype and pageno.
		/// </summary>
		void On_RS2C_GetUserRankFail(PtKeyValueInfo errinfo, EnumUserRankType ranktype, int pageno, int sessionID);
		void On_RS2C_GetMyUserRankNoOK(EnumUserRankType ranktype, int myRankNo, PtUserRankInfo myRank, int sessionID);
		void On_RS2C_GetMyUserRankNoFail(PtKeyValueInfo errinfo, EnumUserRankType ranktype, int sessionID);
		void On_RS2C_GetMyPeripheryUserRankNoOK(EnumUserRankType ranktype, byte radius, int myRankNo, PtUserRankInfo myRank, PtUserRankList myFrontRankList, PtUserRankList myBehindRankList, int sessionID);
		void On_RS2C_GetMyPeripheryUserRankNoFail(PtKeyValueInfo errinfo, EnumUserRankType ranktype, byte radius, int sessionID);
		void On_RS2C_GetGameRankOK(EnumUserRankType ranktype, PtUserRankList topranklist, PtUserRankList nearranklist, int sessionID);
		void On_RS2C_GetGameRankFail(PtKeyValueInfo errinfo, EnumUserRankType ranktype, int sessionID);
	}
}
