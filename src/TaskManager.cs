/*
 * Tracks the player's task list received from the server, advances task progress as game events
 * arrive, and handles claiming rewards and unlocking follow-up tasks. SetInit must run first: it
 * stores and sorts the list, counts reached tasks, and builds a map from condition type to pairs
 * of config entry and progress record. The list and the map share the same progress objects, so an
 * update made through the map is visible in the list. ReflashTask sends each event to a per-type
 * handler, which raises progress by maximum, by accumulation or by counting, flags tasks whose
 * Param3 target is met, bumps the finished count and shows a prompt. FinishTaskAndTakeAward grants
 * rewards, tells the server, removes the task from both collections and inserts any successor at
 * the same list position.
 */
using UnityEngine;
using protocol;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections.Generic;

public class TaskManager : MonoBehaviour
{
	private static TaskManager sInstance;
	/// <summary>
	/// Resolved lazily from the GameObject named GameLogic, so callers get the component even
	/// before Start has assigned sInstance.
	/// </summary>
	public static TaskManager instance {
		get {
			if (sInstance == null) {
				sInstance = GameObject.Find("GameLogic").GetComponent<TaskManager>();
			}
			return sInstance;
		}
	}

	//自己的任务
	private List<dataprotocol.CntUserTaskInfo> m12TaskList;
	//自己的不同任务类型字典
	private Dictionary<EnumTaskCondType, List<UserTaskInfo>> mTaskTypeDict;
	/// <summary>
	/// Number of listed tasks whose IsReach is 1 and that have not been claimed yet. For example,
	/// two reached tasks give 2, and claiming one that has no successor leaves 1.
	/// </summary>
	private int mTaskFinishNum;

	/// <summary>
	/// Pairs the static config of a task with its server progress record; the cti here is the same
	/// object held in m12TaskList.
	/// </summary>
	private class UserTaskInfo
	{
		public TaskConfig.TaskInfo ti;
		public dataprotocol.CntUserTaskInfo cti;
	}

	void Start()
	{
		sInstance = this;
		// Empty collections let a handler called before SetInit find no key and return.
		mTaskTypeDict = new Dictionary<EnumTaskCondType, List<UserTaskInfo>>();
		m12TaskList = new List<dataprotocol.CntUserTaskInfo>();
	}

	public int TaskFinishNum
	{
		get { return mTaskFinishNum; }
	}

	/// <summary>
	//2015.02.09 返回任务列表
	/// </summary>
	/// <param name="list"></param>
	public void SetInit(List<dataprotocol.CntUserTaskInfo> list)
	{
		// Rebuilds all state, so entries from an earlier SetInit call are dropped.
		mTaskFinishNum = 0;
		mTaskTypeDict = new Dictionary<EnumTaskCondType, List<UserTaskInfo>>();
		// The caller's list is kept by reference and sorted in place, so the caller sees the new
		// order.
		m12TaskList = list;
		TaskListSort(m12TaskList);

		foreach (var cti in list)
		{
			UserTaskInfo uti = new UserTaskInfo();
			// Every task ID needs a config entry, because ti.CondType is read right below.
			uti.ti = TaskConfig.GetTaskInfo(cti.TaskID);
			uti.cti = cti;

			if (cti.CondInfo.IsReach == 1)
			{
				mTaskFinishNum++;
			}

			if (!mTaskTypeDict.ContainsKey(uti.ti.CondType))
			{
				mTaskTypeDict.Add(uti.ti.CondType, new List<UserTaskInfo>());
			}
			mTaskTypeDict[uti.ti.CondType].Add(uti);
		}
	}

	/// <summary>
	/// Param1 selects a target such as a building or resource, and Param3 carries the amount or
	/// level; some handlers ignore one or both.
	/// </summary>
	public void ReflashTask(EnumTaskCondType type, int Param1, int Param3)
	{
		switch (type)
		{
			case EnumTaskCondType.ETCT_RoleLevel:
				ETCT_RoleLevel(Param3);
				break;
			case EnumTaskCondType.ETCT_BuildLevel:
				ETCT_BuildLevel(Param1, Param3);
				break;
			case EnumTaskCondType.ETCT_RescOutput:
				ETCT_RescOutput(Param1, Param3);
				break;
			case EnumTaskCondType.ETCT_TroopOutput:
				ETCT_TroopOutput(Param1, Param3);
				break;
			case EnumTaskCondType.ETCT_PlunderRescInMatchFight:
				ETCT_PlunderRescInMatchFight(Param1, Param3);
				break;
			case EnumTaskCondType.ETCT_WinTimesInMatchFight:
				ETCT_WinTimesInMatchFight();
				break;
			case EnumTaskCondType.ETCT_GetHonorInMatchFight:
				ETCT_GetHonorInMatchFight(Param3);
				break;
			case EnumTaskCondType.ETCT_GetCupInTuituFight:
				ETCT_GetCupInTuituFight();
				break;
			case EnumTaskCondType.ETCT_DestroyBuildInMatchFight:
				ETCT_DestroyBuildInMatchFight(Param1, Param3);
				break;
			case EnumTaskCondType.ETCT_DestroyInBuildInMatchFight:
				ETCT_DestroyInBuildInMatchFight(Param1, Param3);
				break;
			// These two types have no handler, so the event changes no progress.
			case EnumTaskCondType.ETCT_WinTimesInMatchDefense:
				break;
			case EnumTaskCondType.ETCT_KillTroopInMatchDefense:
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Treats Param3 as an absolute level and only ever raises DataCurrent: with DataCurrent 4,
	/// Param3 6 and a target of 5, progress becomes 6 and the task is reached. A lower or equal
	/// level does nothing.
	/// </summary>
	private void ETCT_RoleLevel(int Param3)
	{
		if (!mTaskTypeDict.ContainsKey(EnumTaskCondType.ETCT_RoleLevel))
		{
			return;
		}

		List<UserTaskInfo> list = mTaskTypeDict[EnumTaskCondType.ETCT_RoleLevel];
		for (int i = 0; i < list.Count; i++)
		{
			UserTaskInfo uti = list[i];
			if (uti.cti.CondInfo.DataCurrent < Param3)
			{
				uti.cti.CondInfo.DataCurrent = Param3;
				if (uti.cti.CondInfo.IsReach != 1 && uti.ti.Param3 <= Param3)
				{
					uti.cti.CondInfo.IsReach = 1;
					SetTaskFinishNum(++mTaskFinishNum);
					PopPromptMessage(uti.ti.TaskName);
				}
			}
		}
	}

	/// <summary>
	/// Same raise-only logic as role level, but only for tasks whose Param1 matches the building
	/// given.
	/// </summary>
	private void ETCT_BuildLevel(int Param1, int Param3)
	{
		if (!mTaskTypeDict.ContainsKey(EnumTaskCondType.ETCT_BuildLevel))
		{
			return;
		}

		List<UserTaskInfo> list = mTaskTypeDict[EnumTaskCondType.ETCT_BuildLevel];
		for (int i = 0; i < list.Count; i++)
		{
			UserTaskInfo uti = list[i];
			if (uti.ti.Param1 == Param1 && uti.cti.CondInfo.DataCurrent < Param3)
			{
				uti.cti.CondInfo.DataCurrent = Param3;
				if (uti.cti.CondInfo.IsReach != 1 && uti.ti.Param3 <= Param3)
				{
					uti.cti.CondInfo.IsReach = 1;
					SetTaskFinishNum(++mTaskFinishNum);
					PopPromptMessage(uti.ti.TaskName);
				}
			}
		}
	}

	/// <summary>
	/// Accumulates amounts: with DataCurrent 300, Param3 250 and a target of 500, progress becomes
	/// 550 and the task is reached. Progress keeps growing after that, but the IsReach check stops
	/// it from being counted twice.
	/// </summary>
	private void ETCT_RescOutput(int Param1, int Param3)
	{
		if (!mTaskTypeDict.ContainsKey(EnumTaskCondType.ETCT_RescOutput))
		{
			return;
		}
		
		List<UserTaskInfo> list = mTaskTypeDict[EnumTaskCondType.ETCT_RescOutput];
		for (int i = 0; i < list.Count; i++)
		{
			UserTaskInfo uti = list[i];
			if (uti.ti.Param1 == Param1)
			{
				uti.cti.CondInfo.DataCurrent += Param3;

				if (uti.cti.CondInfo.IsReach != 1 && uti.ti.Param3 <= uti.cti.CondInfo.DataCurrent)
				{
					uti.cti.CondInfo.IsReach = 1;
					SetTaskFinishNum(++mTaskFinishNum);
					PopPromptMessage(uti.ti.TaskName);
				}
			}
		}
	}

	/// <summary>
	/// A config Param1 of 0 matches any troop, so such tasks accumulate every output event.
	/// </summary>
	private void ETCT_TroopOutput(int Param1, int Param3)
	{
		if (!mTaskTypeDict.ContainsKey(EnumTaskCondType.ETCT_TroopOutput))
		{
			return;
		}

		List<UserTaskInfo> list = mTaskTypeDict[EnumTaskCondType.ETCT_TroopOutput];
		for (int i = 0; i < list.Count; i++)
		{
			UserTaskInfo uti = list[i];
			if (uti.ti.Param1 == Param1 || uti.ti.Param1 == 0)
			{
				uti.cti.CondInfo.DataCurrent += Param3;
				if (uti.cti.CondInfo.IsReach != 1 && uti.ti.Param3 <= uti.cti.CondInfo.DataCurrent)
				{
					uti.cti.CondInfo.IsReach = 1;
					SetTaskFinishNum(++mTaskFinishNum);
					PopPromptMessage(uti.ti.TaskName);
				}
			}
		}
	}

	/// <summary>
	/// Only an exact Param1 match counts here; there is no 0 wildcard.
	/// </summary>
	private void ETCT_PlunderRescInMatchFight(int Param1, int Param3)
	{
		if (!mTaskTypeDict.ContainsKey(EnumTaskCondType.ETCT_PlunderRescInMatchFight))
		{
			return;
		}

		List<UserTaskInfo> list = mTaskTypeDict[EnumTaskCondType.ETCT_PlunderRescInMatchFight];
		for (int i = 0; i < list.Count; i++)
		{
			UserTaskInfo uti = list[i];
			if (uti.ti.Param1 == Param1)
			{
				uti.cti.CondInfo.DataCurrent += Param3;
				if (uti.cti.CondInfo.IsReach != 1 && uti.ti.Param3 <= uti.cti.CondInfo.DataCurrent)
				{
					uti.cti.CondInfo.IsReach = 1;
					SetTaskFinishNum(++mTaskFinishNum);
					PopPromptMessage(uti.ti.TaskName);
				}
			}
		}
	}

	/// <summary>
	/// Each call adds one win to every task of this type.
	/// </summary>
	private void ETCT_WinTimesInMatchFight()
	{
		if (!mTaskTypeDict.ContainsKey(EnumTaskCondType.ETCT_WinTimesInMatchFight))
		{
			return;
		}

		List<UserTaskInfo> list = mTaskTypeDict[EnumTaskCondType.ETCT_WinTimesInMatchFight];
		for (int i = 0; i < list.Count; i++)
		{
			UserTaskInfo uti = list[i];
			uti.cti.CondInfo.DataCurrent++;
			if (uti.cti.CondInfo.IsReach != 1 && uti.ti.Param3 <= uti.cti.CondInfo.DataCurrent)
			{
				uti.cti.CondInfo.IsReach = 1;
				SetTaskFinishNum(++mTaskFinishNum);
				PopPromptMessage(uti.ti.TaskName);
			}
		}
	}

	/// <summary>
	/// Overwrites progress, so it can go down, but a task already flagged as reached stays reached.
	/// </summary>
	private void ETCT_GetHonorInMatchFight(int Param3)
	{
		if (!mTaskTypeDict.ContainsKey(EnumTaskCondType.ETCT_GetHonorInMatchFight))
		{
			return;
		}

		List<UserTaskInfo> list = mTaskTypeDict[EnumTaskCondType.ETCT_GetHonorInMatchFight];
		for (int i = 0; i < list.Count; i++)
		{
			UserTaskInfo uti = list[i];
			uti.cti.CondInfo.DataCurrent = Param3;
			if (uti.cti.CondInfo.IsReach != 1 && uti.ti.Param3 <= uti.cti.CondInfo.DataCurrent)
			{
				uti.cti.CondInfo.IsReach = 1;
				SetTaskFinishNum(++mTaskFinishNum);
				PopPromptMessage(uti.ti.TaskName);
			}
		}
	}

	/// <summary>
	/// Each call adds one to every task of this type.
	/// </summary>
	private void ETCT_GetCupInTuituFight()
	{
		if (!mTaskTypeDict.ContainsKey(EnumTaskCondType.ETCT_GetCupInTuituFight))
		{
			return;
		}

		List<UserTaskInfo> list = mTaskTypeDict[EnumTaskCondType.ETCT_GetCupInTuituFight];
		for (int i = 0; i < list.Count; i++)
		{
			UserTaskInfo uti = list[i];
			uti.cti.CondInfo.DataCurrent++;
			if (uti.cti.CondInfo.IsReach != 1 && uti.ti.Param3 <= uti.cti.CondInfo.DataCurrent)
			{
				uti.cti.CondInfo.IsReach = 1;
				SetTaskFinishNum(++mTaskFinishNum);
				PopPromptMessage(uti.ti.TaskName);
			}
		}
	}

	/// <summary>
	/// A config Param1 of 0 matches any building, as with troop output.
	/// </summary>
	private void ETCT_DestroyBuildInMatchFight(int Param1, int Param3)
	{
		if (!mTaskTypeDict.ContainsKey(EnumTaskCondType.ETCT_DestroyBuildInMatchFight))
		{
			return;
		}

		List<UserTaskInfo> list = mTaskTypeDict[EnumTaskCondType.ETCT_DestroyBuildInMatchFight];
		for (int i = 0; i < list.Count; i++)
		{
			UserTaskInfo uti = list[i];
			if (uti.ti.Param1 == Param1 || uti.ti.Param1 == 0)
			{
				uti.cti.CondInfo.DataCurrent += Param3;
				if (uti.cti.CondInfo.IsReach != 1 && uti.ti.Param3 <= uti.cti.CondInfo.DataCurrent)
				{
					uti.cti.CondInfo.IsReach = 1;
					SetTaskFinishNum(++mTaskFinishNum);
					PopPromptMessage(uti.ti.TaskName);
				}
			}
		}
	}

	private void ETCT_DestroyInBuildInMatchFight(int Param1, int Param3)
	{
		if (!mTaskTypeDict.ContainsKey(EnumTaskCondType.ETCT_DestroyInBuildInMatchFight))
		{
			return;
		}

		List<UserTaskInfo> list = mTaskTypeDict[EnumTaskCondType.ETCT_DestroyInBuildInMatchFight];
		for (int i = 0; i < list.Count; i++)
		{
			UserTaskInfo uti = list[i];
			if (uti.ti.Param1 == Param1 || uti.ti.Param1 == 0)
			{
				uti.cti.CondInfo.DataCurrent += Param3;
				if (uti.cti.CondInfo.IsReach != 1 && uti.ti.Param3 <= uti.cti.CondInfo.DataCurrent)
				{
					uti.cti.CondInfo.IsReach = 1;
					SetTaskFinishNum(++mTaskFinishNum);
					PopPromptMessage(uti.ti.TaskName);
				}
			}
		}
	}

	/// <summary>
	/// 2015.02.09 完成，调用领取奖励
	/// </summary>
	/// <param name="id"></param>
	public void FinishTaskAndTakeAward(int id)
	{
		// Searches by ID; an unknown ID returns before any reward is granted or the server is
		// told.
		dataprotocol.CntUserTaskInfo cuti = null;
		foreach (var info in m12TaskList)
		{
			if (info.TaskID == id)
			{
				cuti = info;
				break;
			}
		}
		if (cuti == null)
		{
			return;
		}

		TaskConfig.TaskInfo ti = TaskConfig.GetTaskInfo(cuti.TaskID);
		foreach (var awardinfo in ti.TaskAwardList)
		{
			// Only goods IDs 1 and 9 are applied locally; other award entries are skipped by this
			// switch.
			switch (awardinfo.GoodsID)
			{
				case 1:
					SceneMain.instance.AddPlayerCashWithReason(awardinfo.Num, "任务" + id + "赠送" + awardinfo.Num);
					break;
				case 9:
					bool m = false;//level up
					SceneMain.instance.AddPlayerExp(awardinfo.Num, ref m);
					break;
			}
		}

		// The server is told after the local rewards are applied.
		NetTask.instance.TakeTaskAward(id);

		// The task is removed first, and its former index lets the successor take the same place
		// in the sorted list.
		int index = FinishTask(cuti);
		dataprotocol.CntUserTaskInfo next_cuti;
		if (OpenNextTask(cuti, out next_cuti, index))
		{
			UIMain.instance.FinishTaskForHaveNext(cuti.TaskID, next_cuti);
		}
		else
		{
			UIMain.instance.FinishTaskForHaventNext(cuti.TaskID);
		}
	}

	/// <summary>
	/// 2015.02.09解锁新任务
	/// </summary>
	/// <param name="cuti"></param>
	/// <param name="next_ti"></param>
	/// <returns></returns>
	private bool OpenNextTask(dataprotocol.CntUserTaskInfo cuti, out dataprotocol.CntUserTaskInfo next_ti, int index)
	{
		// Scans every config entry. Each one whose PreTaskID equals the claimed task becomes a new
		// running task inserted at index, so several successors all land at that position.
		bool haveNextTask = false;
		next_ti = null;

		foreach (var info in TaskConfig.TaskDict)
		{
			TaskConfig.TaskInfo ti = info.Value;
			if (ti.PreTaskID == cuti.TaskID) //has next task
			{
				next_ti = new dataprotocol.CntUserTaskInfo();

				UserTaskInfo uti = new UserTaskInfo();
				uti.cti = next_ti;
				uti.ti = TaskConfig.GetTaskInfo(ti.TaskID);

				next_ti.TaskID = ti.TaskID;
				next_ti.State = EnumTaskState.ETS_Running;
				next_ti.CondInfo = new dataprotocol.CntUserTaskCondInfo();

				// Building-level successors take the current highest level of that building. Other
				// successors inherit the predecessor's progress: with a predecessor at 550 and a
				// target of 1000, the successor starts unreached.
				if (uti.ti.CondType == EnumTaskCondType.ETCT_BuildLevel)
				{
					next_ti.CondInfo.DataCurrent = GameData.instance.GetBuildingMaxLevelByItemID(uti.ti.Param1);
				}
				else
				{
					next_ti.CondInfo.DataCurrent = cuti.CondInfo.DataCurrent;
				}


				if (next_ti.CondInfo.DataCurrent >= uti.ti.Param3)
				{
					next_ti.CondInfo.IsReach = 1;
				}
				else
				{
					next_ti.CondInfo.IsReach = 0;
					// The claimed task leaves the reached set and this successor is not reached,
					// so the count drops. A successor that is already reached takes the claimed
					// task's place in the count instead.
					SetTaskFinishNum(--mTaskFinishNum);
				}

				m12TaskList.Insert(index, next_ti);

				if (!mTaskTypeDict.ContainsKey(uti.ti.CondType))
				{
					mTaskTypeDict.Add(uti.ti.CondType, new List<UserTaskInfo>());
				}
				mTaskTypeDict[uti.ti.CondType].Add(uti);

				haveNextTask = true;
			}
		}

		// With no successor, the claimed task simply leaves the reached count.
		if (!haveNextTask)
		{
			SetTaskFinishNum(--mTaskFinishNum);
		}
		return haveNextTask;
	}

	/// <summary>
	/// 2015.02.09 完成任务，从两种列表中删除数据
	/// </summary>
	/// <param name="cuti"></param>
	private int FinishTask(dataprotocol.CntUserTaskInfo cuti)
	{
		// Stays 0 if the task is not in the list, so a successor would then go to the front.
		int index = 0;
		for (int i = 0; i < m12TaskList.Count; i++)
		{
			if (m12TaskList[i].TaskID == cuti.TaskID)
			{
				index = i;
				m12TaskList.RemoveAt(i);
				break;
			}
		}

		TaskConfig.TaskInfo ti = TaskConfig.GetTaskInfo(cuti.TaskID);
		// The indexer needs this condition type to be present in the map.
		List<UserTaskInfo> list = mTaskTypeDict[ti.CondType];
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].cti.TaskID == cuti.TaskID)
			{
				list.RemoveAt(i);
				break;
			}
		}
		return index;
	}

	/// <summary>
	/// Only asks the main UI to refresh its finished-task display; callers change mTaskFinishNum
	/// with ++ or -- before calling.
	/// </summary>
	private void SetTaskFinishNum(int num)
	{
		UIMain.instance.SetMainTaskFinishNum();
	}

	private void TaskListSort(List<dataprotocol.CntUserTaskInfo> list)
	{
		//List序列排序
		list.Sort(TaskListSortBySortID);
	}
	
	/// <summary>
	/// Orders tasks by ascending config Sort value; both task IDs need config entries.
	/// </summary>
	private static int TaskListSortBySortID(dataprotocol.CntUserTaskInfo ta, dataprotocol.CntUserTaskInfo tb)
	{
		return TaskConfig.GetTaskInfo(ta.TaskID).Sort - TaskConfig.GetTaskInfo(tb.TaskID).Sort;
	}

	private void PopPromptMessage(string taskName)
    {
		// Shows the UI prompt with the task name as its only argument.
		UIMain.instance.PopPromptMessage(500500, new List<string>() { taskName });
    }
}
