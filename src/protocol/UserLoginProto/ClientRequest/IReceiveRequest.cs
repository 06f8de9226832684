/*
 * Declares one callback per server reply that ReceiveRequest.Parse can dispatch. Each parse method
 * reads a reply's fields and passes them, with the sessionID given to Parse, to the matching
 * method here. Large results arrive as several replies: a Send1 part with role and self info,
 * numbered list parts that each carry loadguid and orderid, and then a SendOver part. An
 * implementer must provide every method, including those for replies it ignores. Adding a reply
 * means adding a method here, a parse method and a case in Parse.
 */
namespace protocol.UserLoginProto.ClientRequest
{
	/// <summary>
	/// Replies the server sends; implemented by Netbase (login and enter-game replies).
	/// </summary>
	public interface IReceiveRequest
	{
		void On_AS2C_UserRegAccountFail(PtKeyValueInfo errinfo, string loginName, string password, string email, byte devicetype, int sessionID);
		void On_AS2C_UserRegAccountOK(int userid, string loginName, int sessionID);
		void On_AS2C_UserChangePassFail(PtKeyValueInfo errinfo, string oldpassword, string newpassword, int sessionID);
		void On_AS2C_UserChangePassOK(string oldpassword, string newpassword, int sessionID);
		/// <summary>
		/// The register, change-password and login failure callbacks get a PtKeyValueInfo error
		/// first and then the request's fields, as read from the reply.
		/// </summary>
		void On_AS2C_UserLoginFail(PtKeyValueInfo errinfo, string loginName, string password, string currMacCode, string platKey, byte loginMode, byte devicetype, int sessionID);
		void On_AS2C_UserLoginOK(PtCntUserInfo userinfo, string svrtime, int sessionID);
		void On_AS2C_UserLoginWithMacCodeFail(PtKeyValueInfo errinfo, string macCode, byte devicetype, int sessionID);
		void On_AS2C_UserLoginWithMacCodeOK(PtCntUserInfo userinfo, string svrtime, int sessionID);
		void On_AS2C_UserNeedCreateRole(int sessionID);
		void On_AS2C_AllowUserEnterGame(byte isAllow, int waitSeconds, int sessionID);
		void On_LS2C_UserEnterGameFail(PtKeyValueInfo errinfo, int sessionID);
		/// <summary>
		/// Enter-game parts are numbered 1 to 7 and 10. The number is fixed by the method name,
		/// while orderid is a separate byte read from each list part.
		/// </summary>
		void On_LS2C_UserEnterGameOK_Send1(int loadguid, PtCntUserRoleInfo userrole, PtCntUserSelfInfo userself, int sessionID);
		void On_LS2C_UserEnterGameOK_Send2(int loadguid, byte orderid, PtCntUserGoodsList goodsbag, int sessionID);
		void On_LS2C_UserEnterGameOK_Send3(int loadguid, byte orderid, PtCntUserBuildList buildlist, int sessionID);
		void On_LS2C_UserEnterGameOK_Send4(int loadguid, byte orderid, PtCntUserTroopList trooplist, int sessionID);
		void On_LS2C_UserEnterGameOK_Send5(int loadguid, byte orderid, PtCntUserDebrisList debrislist, int sessionID);
		void On_LS2C_UserEnterGameOK_Send6(int loadguid, byte orderid, PtCntUserMagicList magiclist, int sessionID);
		void On_LS2C_UserEnterGameOK_Send7(int loadguid, byte orderid, PtCntUserTuituList tuitulist, int sessionID);
		void On_LS2C_UserEnterGameOK_Send10(int loadguid, byte orderid, PtCntUserBeastList beastlist, int sessionID);
		/// <summary>
		/// The SendOver arguments differ by flow: enter-game gives two int counters, create-role
		/// gives the current cash, and the reload flow gives only loadguid.
		/// </summary>
		void On_LS2C_UserEnterGameOK_SendOver(int loadguid, int cashbuygoldtimes, int cashbuycrystaltimes, int sessionID);
		/// <summary>
		/// reason is the raw byte from the reply; ReceiveRequest does not translate it.
		/// </summary>
		void On_S2C_WillDisconnect(byte reason, string remark, int sessionID);
		void On_LS2C_UserCreateRoleFail(PtKeyValueInfo errinfo, PtUserRoleCreateInfo rolecreate, int sessionID);
		void On_LS2C_UserCreateRoleOK_Send1(int loadguid, PtCntUserRoleInfo userrole, PtCntUserSelfInfo userself, int sessionID);
		void On_LS2C_UserCreateRoleOK_Send2(int loadguid, byte orderid, PtCntUserGoodsList goodsbag, int sessionID);
		void On_LS2C_UserCreateRoleOK_Send3(int loadguid, byte orderid, PtCntUserBuildList buildlist, int sessionID);
		void On_LS2C_UserCreateRoleOK_Send5(int loadguid, byte orderid, PtCntUserDebrisList debrislist, int sessionID);
		void On_LS2C_UserCreateRoleOK_SendOver(int loadguid, int currCash, int sessionID);
		/// <summary>
		/// UserHasExpiredGoods carries nothing beyond sessionID, while UserGoodsExpired carries one
		/// PtCntUserGoodsInfo rather than a list.
		/// </summary>
		void On_LS2C_UserHasExpiredGoods(int sessionID);
		void On_LS2C_UserGoodsExpired(PtCntUserGoodsInfo expiredusergoods, int sessionID);
		void On_LS2C_UserRoleLevelUp(byte addlevel, byte currlevel, int currexp, int upgradeexp, int sessionID);
		void On_LS2C_HasContinousLoginAward(int continuedays, int awardcash, int awardgold, int awardcrystal, int awardgoodsid, int sessionID);
		/// <summary>
		/// C_Vip is a single byte, so any value received is between 0 and 255.
		/// </summary>
		void On_LS2C_VipChanged(byte C_Vip, int sessionID);
		/// <summary>
		/// The reload-with-Xcode flow uses the same part types as enter-game (Send1 to 7 and 10)
		/// under its own callbacks.
		/// </summary>
		void On_LS2C_Reload4ReconnUseXcodeFail(PtKeyValueInfo errinfo, int sessionID);
		void On_LS2C_Reload4ReconnUseXcodeOK_Send1(int loadguid, PtCntUserRoleInfo userrole, PtCntUserSelfInfo userself, int sessionID);
		void On_LS2C_Reload4ReconnUseXcodeOK_Send2(int loadguid, byte orderid, PtCntUserGoodsList goodsbag, int sessionID);
		void On_LS2C_Reload4ReconnUseXcodeOK_Send3(int loadguid, byte orderid, PtCntUserBuildList buildlist, int sessionID);
		void On_LS2C_Reload4ReconnUseXcodeOK_Send4(int loadguid, byte orderid, PtCntUserTroopList trooplist, int sessionID);
		void On_LS2C_Reload4ReconnUseXcodeOK_Send5(int loadguid, byte orderid, PtCntUserDebrisList debrislist, int sessionID);
		void On_LS2C_Reload4ReconnUseXcodeOK_Send6(int loadguid, byte orderid, PtCntUserMagicList magiclist, int sessionID);
		void On_LS2C_Reload4ReconnUseXcodeOK_Send7(int loadguid, byte orderid, PtCntUserTuituList tuitulist, int sessionID);
		void On_LS2C_Reload4ReconnUseXcodeOK_Send10(int loadguid, byte orderid, PtCntUserBeastList beastlist, int sessionID);
		void On_LS2C_Reload4ReconnUseXcodeOK_SendOver(int loadguid, int sessionID);
	}
}
