/*
 * Each request has an OK and a Fail callback. Fail callbacks take a PtKeyValueInfo error first and
 * then repeat the request's values, and every callback ends with the sessionID.
 */
namespace protocol.TaskProto.ClientRequest
{
	/// <summary>
	/// Replies the server sends; implemented by NetTask (task and newbie guide replies).
	/// </summary>
	public interface IReceiveRequest
	{
		/// <summary>
		/// These two callbacks have no OK/Fail pair; each one passes a single PtCntUserTaskInfo.
		/// </summary>
		void On_LS2C_HasOneTaskFinished(PtCntUserTaskInfo usertask, int sessionID);
		void On_LS2C_HasOneTaskAppear(PtCntUserTaskInfo usertask, int sessionID);
		void On_LS2C_GetTaskListFail(PtKeyValueInfo errinfo, byte tasktype, int sessionID);
		void On_LS2C_GetTaskListOK(byte tasktype, PtCntUserTaskList taskList, int sessionID);
		void On_LS2C_DirectFinishTaskFail(PtKeyValueInfo errinfo, int taskid, int sessionID);
		void On_LS2C_DirectFinishTaskOK(int taskid, int sessionID);
		void On_LS2C_TakeTaskAwardFail(PtKeyValueInfo errinfo, int taskid, int sessionID);
		void On_LS2C_TakeTaskAwardOK(int taskid, int sessionID);
		void On_LS2C_RecNewGuidePosFail(PtKeyValueInfo errinfo, short newGuidePos, int sessionID);
		void On_LS2C_RecNewGuidePosOK(short newGuidePos, int sessionID);
		void On_LS2C_PresentTroop4NewGuideFail(PtKeyValueInfo errinfo, int troopItemID, int presentNum, int sessionID);
		/// <summary>
		/// The OK form adds currNum after presentNum, which the Fail form lacks.
		/// </summary>
		void On_LS2C_PresentTroop4NewGuideOK(int troopItemID, int presentNum, int currNum, int sessionID);
	}
}
