/*
 * Declares one callback per magic practice or upgrade reply, each taking the decoded fields and
 * the sessionID. Every Fail callback starts with a PtKeyValueInfo error record and then repeats
 * identifiers of the attempted action. OK callbacks carry the resulting counts, states, times and
 * balances. Start times arrive as strings, so any parsing of them is up to the implementer.
 */
namespace protocol.MagicProto.ClientRequest
{
	/// <summary>
	/// Replies the server sends; implemented by NetMagic (magic practice and upgrade replies).
	/// </summary>
	public interface IReceiveRequest
	{
		void On_LS2C_MagicPracticeAddFail(PtKeyValueInfo errinfo, int buildID, int magicItemID, int addNum, int sessionID);
		void On_LS2C_MagicPracticeAddOK(int buildID, int magicItemID, int totalNum, byte state, string trnStartTime, byte consumeRescType, int consumeRescNum, int leftRescNum, int sessionID);
		void On_LS2C_MagicPracticeFinishFail(PtKeyValueInfo errinfo, int buildID, int magicItemID, int finishNum, int sessionID);
		void On_LS2C_MagicPracticeFinishOK(int buildID, int magicItemID, int leftNum, int nextmagicItemID, string nextTrnStartTime, int sessionID);
		/// <summary>
		/// This Fail callback also carries backRescType and backRescNum next to the error, and so
		/// does the upgrade cancel failure.
		/// </summary>
		void On_LS2C_MagicPracticeCancelFail(PtKeyValueInfo errinfo, int buildID, int magicItemID, int cancelNum, byte backRescType, int backRescNum, int sessionID);
		void On_LS2C_MagicPracticeCancelOK(int buildID, int magicItemID, int leftNum, int changedmagicItemID, string changedTrnStartTime, int sessionID);
		/// <summary>
		/// Accelerate failures carry the accelerateTime string and consumeCashNum rather than item
		/// counts.
		/// </summary>
		void On_LS2C_MagicPracticeAccelerateFail(PtKeyValueInfo errinfo, int buildID, string accelerateTime, int consumeCashNum, int sessionID);
		void On_LS2C_MagicPracticeAccelerateOK(int buildID, int leftCashNum, int sessionID);
		void On_LS2C_MagicUpgradeLaunchFail(PtKeyValueInfo errinfo, int buildID, int magicItemID, int sessionID);
		void On_LS2C_MagicUpgradeLaunchOK(int buildID, int magicItemID, byte state, string updStartTime, byte consumeRescType, int consumeRescNum, int leftRescNum, int sessionID);
		void On_LS2C_MagicUpgradeFinishFail(PtKeyValueInfo errinfo, int magicItemID, int sessionID);
		/// <summary>
		/// UpgradeFinishOK and UpgradeAccelerateOK both report level, state, getExp, roleLevel and
		/// roleExp, so both can share the code that applies level and role experience changes.
		/// </summary>
		void On_LS2C_MagicUpgradeFinishOK(int magicItemID, byte level, byte state, int getExp, byte roleLevel, int roleExp, int sessionID);
		void On_LS2C_MagicUpgradeCancelFail(PtKeyValueInfo errinfo, int magicItemID, byte backRescType, int backRescNum, int sessionID);
		void On_LS2C_MagicUpgradeCancelOK(int magicItemID, byte state, int sessionID);
		void On_LS2C_MagicUpgradeAccelerateFail(PtKeyValueInfo errinfo, int magicItemID, string accelerateTime, int consumeCashNum, int sessionID);
		void On_LS2C_MagicUpgradeAccelerateOK(int magicItemID, byte level, byte state, int leftCashNum, int getExp, byte roleLevel, int roleExp, int sessionID);
	}
}
