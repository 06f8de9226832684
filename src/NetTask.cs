/*
 * Sends task and new-guide requests on the netbase session m_asSid and receives the replies
 * through the On_LS2C callbacks. A successful task-list reply first stores the list in GameData
 * and then signals LoadingManager, so the loading flow runs after the data is stored. Failures of
 * the task list, task award and troop present requests call NetControl's DataExceptionForReStart;
 * the other callbacks do nothing or only log.
 */
using UnityEngine;
using dataprotocol;
using protocol;

public class NetTask : protocol.TaskProto.ClientRequest.IReceiveRequest
{			
	private static NetTask sInstance = null;
	
	private Netbase netbase;
	
	/// <summary>
	/// NetControl.netbase is read once, here, on the first read of instance.
	/// </summary>
	private NetTask()
	{
		netbase = NetControl.netbase;
	}
	
	public static NetTask instance
	{
		get
		{
			if(sInstance == null)
			{
				sInstance = new NetTask();
			}
			return sInstance;
		}
	}
	
	public void On_LS2C_HasOneTaskFinished(protocol.PtCntUserTaskInfo usertask, int sessionID)
	{
		
	}
	
	public void On_LS2C_HasOneTaskAppear(protocol.PtCntUserTaskInfo usertask, int sessionID)
	{
		
	}
	
	public void On_LS2C_GetTaskListFail(protocol.PtKeyValueInfo errinfo, byte tasktype, int sessionID)
	{
		Debug.Log("On_LS2C_GetTaskListFail");
		// 这个接口不应该失败 是请求数据时触发的。
		NetControl.instance.DataExceptionForReStart();
	}
	
	public void On_LS2C_GetTaskListOK(byte tasktype, protocol.PtCntUserTaskList taskList, int sessionID)
	{
		Debug.Log("On_LS2C_GetTaskListOK");
		
		// GameData receives the list by ref, so it can reassign the reference this callback holds.
		GameData.instance.Receive_MyPtCntUserTaskInfo(ref taskList);
		
		LoadingManager.instance.Receive_TaskInfo();
	}
	
	public void On_LS2C_DirectFinishTaskFail(protocol.PtKeyValueInfo errinfo, int taskid, int sessionID)
	{
		
	}
	
	public void On_LS2C_DirectFinishTaskOK(int taskid, int sessionID)
	{
		
	}
	
	public void On_LS2C_TakeTaskAwardFail(protocol.PtKeyValueInfo errinfo, int taskid, int sessionID)
	{
		// The error text is looked up through ErrorInfoConfig from errinfo.Value, and then the
		// client is restarted.
		Debug.Log("On_LS2C_TakeTaskAwardFail=" + ErrorInfoConfig.GetError(errinfo.Value));
		NetControl.instance.DataExceptionForReStart();
	}
	
	public void On_LS2C_TakeTaskAwardOK(int taskid, int sessionID)
	{
		Debug.Log("On_LS2C_TakeTaskAwardOK");
	}
	
	public void On_LS2C_RecNewGuidePosFail(protocol.PtKeyValueInfo errinfo, short newGuidePos, int sessionID)
	{
		
	}
	
	public void On_LS2C_RecNewGuidePosOK(short newGuidePos, int sessionID)
	{
		
	}
	
	public void On_LS2C_PresentTroop4NewGuideFail(protocol.PtKeyValueInfo errinfo, int troopItemID, int presentNum, int sessionID)
	{
		Debug.Log("On_LS2C_PresentTroop4NewGuideFail  " + errinfo.Value);
		NetControl.instance.DataExceptionForReStart();
	}
	
	public void On_LS2C_PresentTroop4NewGuideOK(int troopItemID, int presentNum, int currNum, int sessionID)
	{
		Debug.Log("On_LS2C_PresentTroop4NewGuideOK");
	}
	
	/// <summary>
	/// The reply arrives through On_LS2C_GetTaskListOK, or through On_LS2C_GetTaskListFail, which
	/// restarts the client.
	/// </summary>
	public void GetTaskList(byte tasktype)
	{
		Debug.Log("GetTaskList");
		
		byte[] sendData = protocol.TaskProto.ClientCallback.SendCallback.C2LS_GetTaskList(tasktype);
		if(netbase == null)
		{
			Debug.LogError("netbase==null");
		}
		netbase.SendMsg(netbase.m_asSid, sendData);
	}
	
	public void CheckTaskFinishable()
	{
		byte[] sendData = protocol.TaskProto.ClientCallback.SendCallback.C2LS_CheckTaskFinishable();
		netbase.SendMsg(netbase.m_asSid, sendData);
	}
	
	public void TakeTaskAward(int taskid)
	{
		byte[] sendData = protocol.TaskProto.ClientCallback.SendCallback.C2LS_TakeTaskAward(taskid);
		netbase.SendMsg(netbase.m_asSid, sendData);
	}
	
	public void RecNewGuidePos(short newGuidePos)
	{
		byte[] sendData = protocol.TaskProto.ClientCallback.SendCallback.C2LS_RecNewGuidePos(newGuidePos);
		netbase.SendMsg(netbase.m_asSid, sendData);
	}
	
	
	/// <summary>
	/// A failure reply restarts the client; a successful one is only logged.
	/// </summary>
	public void PresentTroop4NewGuide(int troopItemID, int presentNum)
	{
		Debug.Log("PresentTroop4NewGuide " + troopItemID + "  " + presentNum);
		byte[] sendData = protocol.TaskProto.ClientCallback.SendCallback.C2LS_PresentTroop4NewGuide(troopItemID, presentNum);
		netbase.SendMsg(netbase.m_asSid, sendData);
	}
	
}
