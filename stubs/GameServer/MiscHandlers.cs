// Stand-in for the game's servers: the handlers of the tasks and the newbie guide (TaskProto), the
// daily reward, the shields and the App Store receipts (MallProto) and the role's name (BehaviorProto).
using System;
using protocol;
using VirtualWorld;

public partial class GameServer
{
	// Keys the client tells apart when a new name is refused (UIMain.ChangeRoleNameFail).
	public const string ERR_NAME_TAKEN = "101";
	public const string ERR_NAME_REFUSED = "6";
	
	/// <summary>
	/// Gold and crystal of the daily reward for each VIP level from 0.
	/// </summary>
	public const int DAILY_AWARD = 100;
	
	private void RegisterMiscHandlers()
	{
		LoadTables();
		mHandlers[METHODS.ID_C2LS_TakeTaskAward] = OnTakeTaskAward;
		mHandlers[METHODS.ID_C2LS_RecNewGuidePos] = OnRecNewGuidePos;
		mHandlers[METHODS.ID_C2LS_PresentTroop4NewGuide] = OnPresentTroop4NewGuide;
		mHandlers[METHODS.ID_C2LS_BuyFightProtect] = OnBuyFightProtect;
		mHandlers[METHODS.ID_C2LS_QueryVipRescAward] = OnQueryVipRescAward;
		mHandlers[METHODS.ID_C2LS_VipRescAward] = OnVipRescAward;
		mHandlers[METHODS.ID_C2LS_BuyCashOnApple] = OnBuyCashOnApple;
		mHandlers[METHODS.ID_C2LS_ChangeRoleName] = OnChangeRoleName;
	}
	
	/// <summary>
	/// The game's tables the handlers read, loaded as the client's StartLoad does, unless the client
	/// in this process has loaded them already.
	/// </summary>
	private static void LoadTables()
	{
		if(TaskConfig.TaskDict != null)
		{
			return;
		}
		LanguageConfig.LoadXML(GameData.LanguageType);
		RoleLevelConfig.LoadXML("Xml/RoleLevel");
		WarProtectConfig.LoadXML("Xml/WarProtectInfo");
		TutorialConfig.LoadXML("Xml/TutorialInfo");
		TaskConfig.LoadXML("Xml/PtTaskInfo", "Xml/PtTaskCondInfo", "Xml/PtTaskAwardInfo");
	}
	
	private static PtCntUserTaskCondInfo Cond(PtCntUserTaskInfo task)
	{
		return (PtCntUserTaskCondInfo)task.CondList[0];
	}
	
	private static PtCntUserTaskInfo NewTask(int taskID, int current)
	{
		PtCntUserTaskCondInfo c = new PtCntUserTaskCondInfo();
		c.CondID = 1;
		c.DataWhenCreate = current.ToString();
		c.C_DataCurrent = current.ToString();
		c.C_IsReach = (byte)(current >= TaskConfig.GetTaskInfo(taskID).Param3 ? 1 : 0);
		PtCntUserTaskInfo task = new PtCntUserTaskInfo();
		task.TaskID = taskID;
		task.CondList = new PtCntUserTaskCondList();
		task.CondList.Add(c);
		return task;
	}
	
	/// <summary>
	/// Counts what the player did towards the tasks with that goal, by the rules of the client's
	/// TaskManager: a level goal keeps the highest level, honour the latest total, a win or a cup
	/// counts one, the rest add up; param1 names the building, resource or troop (0 in a goal: any).
	/// </summary>
	private static void TaskProgress(Account a, EnumTaskCondType type, int param1, int param3)
	{
		for(int i = 0; i < a.Tasks.Count; i++)
		{
			PtCntUserTaskInfo task = (PtCntUserTaskInfo)a.Tasks[i];
			TaskConfig.TaskInfo ti = TaskConfig.GetTaskInfo(task.TaskID);
			if(ti.CondType != type || (ti.Param1 != param1 && ti.Param1 != 0))
			{
				continue;
			}
			PtCntUserTaskCondInfo c = Cond(task);
			int current = int.Parse("0" + c.C_DataCurrent);
			switch(type)
			{
			case EnumTaskCondType.ETCT_RoleLevel:
			case EnumTaskCondType.ETCT_BuildLevel:
				current = Math.Max(current, param3);
				break;
			case EnumTaskCondType.ETCT_GetHonorInMatchFight:
				current = param3;
				break;
			case EnumTaskCondType.ETCT_WinTimesInMatchFight:
			case EnumTaskCondType.ETCT_GetCupInTuituFight:
				current++;
				break;
			default:
				current += param3;
				break;
			}
			c.C_DataCurrent = current.ToString();
			if(current >= ti.Param3)
			{
				c.C_IsReach = 1;
			}
			task.CondList[0] = c;
			a.Tasks[i] = task;
		}
	}
	
	/// <summary>
	/// Brings the goals that the role's state decides, its level and its buildings' levels, up to
	/// date before the tasks are sent or an award is taken.
	/// </summary>
	private static void RefreshTasks(Account a)
	{
		TaskProgress(a, EnumTaskCondType.ETCT_RoleLevel, 0, a.Role.Level);
		foreach(PtCntUserBuildInfo b in a.Role.BuildList)
		{
			TaskProgress(a, EnumTaskCondType.ETCT_BuildLevel, b.BuildItemID, b.Level);
		}
	}
	
	/// <summary>
	/// Experience with the client's level rule (SceneMain.AddPlayerExp): what a level needs moves it
	/// up, and at the top level the bar stops full.
	/// </summary>
	private static void AddExp(Account a, int exp)
	{
		if(a.Role.Level >= RoleLevelConfig.MaxLevel)
		{
			return;
		}
		a.Role.Exp += exp;
		int need;
		while(a.Role.Exp >= (need = RoleLevelConfig.Get_RoleLevelExpInfoByLevel(a.Role.Level)))
		{
			if(a.Role.Level >= RoleLevelConfig.MaxLevel)
			{
				a.Role.Exp = need;
				break;
			}
			a.Role.Exp -= need;
			a.Role.Level++;
		}
	}
	
	/// <summary>
	/// The award of a reached task: its cash and experience; the task goes and those that follow it
	/// open in its place, a building goal counted from the highest level of that building, any
	/// other from the finished task's count.
	/// </summary>
	private void OnTakeTaskAward(Session s, OutStream os)
	{
		int taskid = os.ReadInt();
		Account a = s.Account;
		int index = -1;
		if(a != null && a.HasRole)
		{
			RefreshTasks(a);
			index = a.Tasks.Count - 1;
			while(index >= 0 && ((PtCntUserTaskInfo)a.Tasks[index]).TaskID != taskid)
			{
				index--;
			}
		}
		if(index < 0 || Cond((PtCntUserTaskInfo)a.Tasks[index]).C_IsReach != 1)
		{
			InStream f = Msg(METHODS.ID_LS2C_TakeTaskAwardFail);
			WriteError(f, ERR_CANNOT_NOW);
			f.WriteInt(taskid);
			Reply(s, f);
			return;
		}
		
		int current = int.Parse("0" + Cond((PtCntUserTaskInfo)a.Tasks[index]).C_DataCurrent);
		foreach(TaskConfig.TaskAwardInfo award in TaskConfig.GetTaskInfo(taskid).TaskAwardList)
		{
			if(award.GoodsID == 1)
			{
				a.Cash += award.Num;
			}
			else if(award.GoodsID == 9)
			{
				AddExp(a, award.Num);
			}
		}
		a.Tasks.RemoveAt(index);
		foreach(TaskConfig.TaskInfo next in TaskConfig.TaskDict.Values)
		{
			if(next.PreTaskID == taskid)
			{
				int count = current;
				if(next.CondType == EnumTaskCondType.ETCT_BuildLevel)
				{
					count = 0;
					foreach(PtCntUserBuildInfo b in a.Role.BuildList)
					{
						if(b.BuildItemID == next.Param1)
						{
							count = Math.Max(count, b.Level);
						}
					}
				}
				a.Tasks.Insert(index, NewTask(next.TaskID, count));
			}
		}
		SaveAccount(a);
		
		InStream m = Msg(METHODS.ID_LS2C_TakeTaskAwardOK);
		m.WriteInt(taskid);
		Reply(s, m);
	}
	
	/// <summary>
	/// The guide task the player has reached, where the next login resumes (past the last task:
	/// the guide is done).
	/// </summary>
	private void OnRecNewGuidePos(Session s, OutStream os)
	{
		short pos = os.ReadShort();
		Account a = s.Account;
		if(a == null || !a.HasRole || pos < 1)
		{
			InStream f = Msg(METHODS.ID_LS2C_RecNewGuidePosFail);
			WriteError(f, ERR_CANNOT_NOW);
			f.WriteShort(pos);
			Reply(s, f);
			return;
		}
		a.Self.NewGuidePos = pos;
		SaveAccount(a);
		InStream m = Msg(METHODS.ID_LS2C_RecNewGuidePosOK);
		m.WriteShort(pos);
		Reply(s, m);
	}
	
	/// <summary>
	/// The troops the guide gives for its first battle, while the guide is not done.
	/// </summary>
	private void OnPresentTroop4NewGuide(Session s, OutStream os)
	{
		int troopItemID = os.ReadInt();
		int presentNum = os.ReadInt();
		Account a = s.Account;
		int index = -1;
		if(a != null && a.HasRole && a.Self.NewGuidePos <= TutorialConfig.maxTaskID && presentNum > 0)
		{
			index = a.Role.TroopList.Count - 1;
			while(index >= 0 && ((PtCntUserTroopInfo)a.Role.TroopList[index]).TroopItemID != troopItemID)
			{
				index--;
			}
		}
		if(index < 0)
		{
			InStream f = Msg(METHODS.ID_LS2C_PresentTroop4NewGuideFail);
			WriteError(f, ERR_CANNOT_NOW);
			f.WriteInt(troopItemID);
			f.WriteInt(presentNum);
			Reply(s, f);
			return;
		}
		PtCntUserTroopInfo t = (PtCntUserTroopInfo)a.Role.TroopList[index];
		t.Num += presentNum;
		a.Role.TroopList[index] = t;
		SaveAccount(a);
		InStream m = Msg(METHODS.ID_LS2C_PresentTroop4NewGuideOK);
		m.WriteInt(troopItemID);
		m.WriteInt(presentNum);
		m.WriteInt(t.Num);
		Reply(s, m);
	}
	
	/// <summary>
	/// A shield for cash (10% off for each VIP level), once its cool-down since the last one of its
	/// kind has passed: it adds its hours to a shield still up, or starts a new one.
	/// </summary>
	private void OnBuyFightProtect(Session s, OutStream os)
	{
		os.ReadInt();
		byte id = os.ReadByte();
		Account a = s.Account;
		WarProtectConfig.WarProtectInfo p = null;
		DateTime now = DateTime.Now;
		int cost = 0;
		if(a != null && a.HasRole && id >= 1 && id <= 3)
		{
			p = WarProtectConfig.GetWarProtectInfo(id);
			cost = p.Price * (10 - a.Role.C_IsVip) / 10;
		}
		if(p == null || DateTime.Parse(LastProtect(a, id)).AddHours(p.CD) > now || a.Cash < cost)
		{
			InStream f = Msg(METHODS.ID_LS2C_BuyFightProtectFail);
			WriteError(f, p != null && a.Cash < cost ? ERR_NO_CASH : ERR_CANNOT_NOW);
			f.WriteByte(id);
			Reply(s, f);
			return;
		}
		
		a.Cash -= cost;
		if(DateTime.Parse(a.Self.ProtectStartTime).AddSeconds(a.Self.ProtectHoldSeconds) > now)
		{
			a.Self.ProtectHoldSeconds += p.Time * 3600;
		}
		else
		{
			a.Self.ProtectStartTime = Time(now);
			a.Self.ProtectHoldSeconds = p.Time * 3600;
		}
		switch(id)
		{
		case 1: a.Self.C_LastBuyTime4Protect1 = Time(now); break;
		case 2: a.Self.C_LastBuyTime4Protect2 = Time(now); break;
		case 3: a.Self.C_LastBuyTime4Protect3 = Time(now); break;
		}
		SaveAccount(a);
		
		InStream m = Msg(METHODS.ID_LS2C_BuyFightProtectOK);
		m.WriteByte(id);
		m.WriteInt(cost);
		m.WriteInt(a.Cash);
		m.WriteInt(p.Time * 60);
		m.WriteString(a.Self.ProtectStartTime);
		m.WriteInt(a.Self.ProtectHoldSeconds);
		m.WriteInt((int)(p.CD * 60));
		Reply(s, m);
	}
	
	private static string LastProtect(Account a, byte id)
	{
		switch(id)
		{
		case 1: return a.Self.C_LastBuyTime4Protect1;
		case 2: return a.Self.C_LastBuyTime4Protect2;
		default: return a.Self.C_LastBuyTime4Protect3;
		}
	}
	
	private static int DailyAward(Account a)
	{
		return DAILY_AWARD * (1 + a.Role.C_IsVip);
	}
	
	private void OnQueryVipRescAward(Session s, OutStream os)
	{
		Account a = s.Account;
		if(a == null || !a.HasRole)
		{
			return;
		}
		InStream m = Msg(METHODS.ID_LS2C_QueryVipRescAwardResult);
		m.WriteByte((byte)(a.LastDailyAward == DateTime.Today.ToString("yyyy-MM-dd") ? 1 : 0));
		m.WriteInt(DailyAward(a));
		m.WriteInt(DailyAward(a));
		Reply(s, m);
	}
	
	/// <summary>
	/// The daily reward, once a day: gold and crystal, as much as the stores hold.
	/// </summary>
	private void OnVipRescAward(Session s, OutStream os)
	{
		Account a = s.Account;
		string today = DateTime.Today.ToString("yyyy-MM-dd");
		if(a == null || !a.HasRole || a.LastDailyAward == today)
		{
			InStream f = Msg(METHODS.ID_LS2C_VipRescAwardFail);
			WriteError(f, ERR_CANNOT_NOW);
			Reply(s, f);
			return;
		}
		int award = DailyAward(a);
		Gain(a, 1, award);
		Gain(a, 2, award);
		a.LastDailyAward = today;
		SaveAccount(a);
		InStream m = Msg(METHODS.ID_LS2C_VipRescAwardOK);
		m.WriteInt(award);
		m.WriteInt(award);
		Reply(s, m);
	}
	
	/// <summary>
	/// A receipt of an App Store purchase: the App Store's check can't be had here, so none is
	/// taken as paid and no cash is credited.
	/// </summary>
	private void OnBuyCashOnApple(Session s, OutStream os)
	{
		string productID = os.ReadString();
		string receiptdata = os.ReadString();
		InStream f = Msg(METHODS.ID_LS2C_BuyCashOnAppleFail);
		WriteError(f, ERR_CANNOT_NOW);
		f.WriteString(productID);
		f.WriteString(receiptdata);
		Reply(s, f);
	}
	
	/// <summary>
	/// A new name for the role, at GameDefine.ChangeNameCost cash, by the client's rule (1 to 12
	/// letters, no digits) and not another role's.
	/// </summary>
	private void OnChangeRoleName(Session s, OutStream os)
	{
		string name = os.ReadString();
		Account a = s.Account;
		string err = null;
		if(a == null || !a.HasRole)
		{
			err = ERR_CANNOT_NOW;
		}
		else if(a.Cash < GameDefine.ChangeNameCost)
		{
			err = ERR_NO_CASH;
		}
		else if(name.Length == 0 || name.Length > 12 || name.IndexOfAny("0123456789".ToCharArray()) >= 0)
		{
			err = ERR_NAME_REFUSED;
		}
		else if(mAccounts.Exists(x => x != a && x.HasRole && x.Role.RoleName == name))
		{
			err = ERR_NAME_TAKEN;
		}
		if(err != null)
		{
			InStream f = Msg(METHODS.ID_LS2C_ChangeRoleNameFail);
			WriteError(f, err);
			f.WriteString(name);
			Reply(s, f);
			return;
		}
		a.Cash -= GameDefine.ChangeNameCost;
		a.Role.RoleName = name;
		SaveAccount(a);
		InStream m = Msg(METHODS.ID_LS2C_ChangeRoleNameOK);
		m.WriteString(name);
		Reply(s, m);
	}
}
