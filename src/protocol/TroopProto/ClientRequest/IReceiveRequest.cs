/*
 * Each training or upgrade action (add, finish, cancel, accelerate, launch) has a Fail callback
 * and an OK callback. The Fail callback starts with a PtKeyValueInfo error, and the OK callback
 * reports the resulting state. Both end with the sessionID.
 */
namespace protocol.TroopProto.ClientRequest
{
	/// <summary>
	/// Replies the server sends; implemented by NetTroop (troop training and upgrade replies).
	/// </summary>
	public interface IReceiveRequest
	{
		void On_LS2C_TroopTrainAddFail(PtKeyValueInfo errinfo, int buildID, int troopItemID, int addNum, int sessionID);
		/// <summary>
		/// Start times such as trnStartTime arrive as strings. Resource costs arrive as a byte
		/// resource type plus int amounts for the resources consumed and those left over.
		/// </summary>
		void On_LS2C_TroopTrainAddOK(int buildID, int troopItemID, int totalNum, byte state, string trnStartTime, byte consumeRescType, int consumeRescNum, int leftRescNum, int sessionID);
		void On_LS2C_TroopTrainFinishFail(PtKeyValueInfo errinfo, int buildID, int troopItemID, int finishNum, int sessionID);
		void On_LS2C_TroopTrainFinishOK(int buildID, int troopItemID, int leftNum, int nextTroopItemID, string nextTrnStartTime, int sessionID);
		/// <summary>
		/// The cancel Fail callback carries backRescType and backRescNum. The OK form carries
		/// neither and instead names the changed troop item and its start time.
		/// </summary>
		void On_LS2C_TroopTrainCancelFail(PtKeyValueInfo errinfo, int buildID, int troopItemID, int cancelNum, byte backRescType, int backRescNum, int sessionID);
		void On_LS2C_TroopTrainCancelOK(int buildID, int troopItemID, int leftNum, int changedTroopItemID, string changedTrnStartTime, int sessionID);
		void On_LS2C_TroopTrainAccelerateFail(PtKeyValueInfo errinfo, int buildID, string accelerateTime, int consumeCashNum, int sessionID);
		void On_LS2C_TroopTrainAccelerateOK(int buildID, int leftCashNum, int sessionID);
		void On_LS2C_TroopUpgradeLaunchFail(PtKeyValueInfo errinfo, int buildID, int troopItemID, int sessionID);
		void On_LS2C_TroopUpgradeLaunchOK(int buildID, int troopItemID, byte state, string updStartTime, byte consumeRescType, int consumeRescNum, int leftRescNum, int sessionID);
		void On_LS2C_TroopUpgradeFinishFail(PtKeyValueInfo errinfo, int troopItemID, int sessionID);
		/// <summary>
		/// Finishing an upgrade reports the new level and state together with getExp, roleLevel and
		/// roleExp. The accelerate OK form carries the same fields plus leftCashNum.
		/// </summary>
		void On_LS2C_TroopUpgradeFinishOK(int troopItemID, byte level, byte state, int getExp, byte roleLevel, int roleExp, int sessionID);
		void On_LS2C_TroopUpgradeCancelFail(PtKeyValueInfo errinfo, int troopItemID, byte backRescType, int backRescNum, int sessionID);
		void On_LS2C_TroopUpgradeCancelOK(int troopItemID, byte state, int sessionID);
		void On_LS2C_TroopUpgradeAccelerateFail(PtKeyValueInfo errinfo, int troopItemID, string accelerateTime, int consumeCashNum, int sessionID);
		void On_LS2C_TroopUpgradeAccelerateOK(int troopItemID, byte level, byte state, int leftCashNum, int getExp, byte roleLevel, int roleExp, int sessionID);
	}
}
