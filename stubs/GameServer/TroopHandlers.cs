// Stand-in for the game's servers: the troop and magic handlers (TroopProto, MagicProto). Troops are
// trained in a barracks and spells brewed in a spell factory, each building with its own queue, and a
// laboratory researches one troop or spell level at a time. Prices and times are the game's tables'.
using System;
using System.Collections;
using System.Collections.Generic;
using protocol;
using VirtualWorld;

public partial class GameServer
{
	// The buildings that do the work (BuildingInfo ids).
	public const int BARRACKS = 7;
	public const int LABORATORY = 13;
	public const int SPELL_FACTORY = 17;

	/// <summary>
	/// One entry of a building's queue (PtCntUserTrainInfo or PtCntUserPracticeInfo): the queue is in
	/// the order the entries were added, one entry per kind, and its head is the one in the making.
	/// </summary>
	private class QueueEntry
	{
		public int		ItemID;
		public int		Num;
		public string	AddTime;
	}

	/// <summary>
	/// A troop or spell of the role (PtCntUserTroopInfo or PtCntUserMagicInfo); State 1 while its next
	/// level is researched since UpdStartTime, UpgradingState.RESEARCH while the laboratory's upgrade holds it.
	/// </summary>
	private class UnitEntry
	{
		public int		ID;
		public int		Num;
		public byte		Level;
		public byte		State;
		public string	UpdStartTime;
	}

	/// <summary>
	/// What a level of a troop or spell costs: a unit (crystal for a troop, gold for a spell) and its
	/// making seconds, the research of the next level (crystal) and its seconds, and whether that
	/// research is open (below the top level and within what the laboratory's level allows).
	/// </summary>
	private class UnitLevel
	{
		public int		Price;
		public int		CreateTime;
		public int		UPPrice;
		public int		UPTime;
		public bool		CanResearch;
	}

	private void RegisterTroopHandlers()
	{
		RegisterTwin(METHODS.ID_C2LS_TroopTrainAdd, METHODS.ID_C2LS_MagicPracticeAdd, OnQueueAdd);
		RegisterTwin(METHODS.ID_C2LS_TroopTrainUpdate, METHODS.ID_C2LS_MagicPracticeUpdate, OnQueueUpdate);
		RegisterTwin(METHODS.ID_C2LS_TroopTrainFinish, METHODS.ID_C2LS_MagicPracticeFinish, OnQueueFinish);
		RegisterTwin(METHODS.ID_C2LS_TroopTrainCancel, METHODS.ID_C2LS_MagicPracticeCancel, OnQueueCancel);
		RegisterTwin(METHODS.ID_C2LS_TroopTrainAccelerate, METHODS.ID_C2LS_MagicPracticeAccelerate, OnQueueAccelerate);
		RegisterTwin(METHODS.ID_C2LS_TroopUpgradeLaunch, METHODS.ID_C2LS_MagicUpgradeLaunch, OnResearchLaunch);
		RegisterTwin(METHODS.ID_C2LS_TroopUpgradeFinish, METHODS.ID_C2LS_MagicUpgradeFinish, OnResearchFinish);
		RegisterTwin(METHODS.ID_C2LS_TroopUpgradeCancel, METHODS.ID_C2LS_MagicUpgradeCancel, OnResearchCancel);
		RegisterTwin(METHODS.ID_C2LS_TroopUpgradeAccelerate, METHODS.ID_C2LS_MagicUpgradeAccelerate, OnResearchAccelerate);
	}

	/// <summary>
	/// A troop request and its magic twin have the same layout, and so have their replies: one
	/// handler serves both, told which it is.
	/// </summary>
	private void RegisterTwin(short troopId, short magicId, Action<Session, OutStream, bool> handler)
	{
		mHandlers[troopId] = delegate(Session s, OutStream os) { handler(s, os, false); };
		mHandlers[magicId] = delegate(Session s, OutStream os) { handler(s, os, true); };
	}

	/// <summary>
	/// Adds units to a queue of a barracks or spell factory, paid at once.
	/// </summary>
	private void OnQueueAdd(Session s, OutStream os, bool magic)
	{
		os.ReadInt();
		int buildID = os.ReadInt();
		int itemID = os.ReadInt();
		int addNum = os.ReadInt();
		string time = os.ReadString();
		Account a = s.Account;
		int index = QueueBuilding(a, buildID, magic);
		int cost = index < 0 || addNum <= 0 || ReadUnit(a, magic, itemID).Level == 0 ? -1 : LevelOf(magic, itemID, ReadUnit(a, magic, itemID).Level, 0).Price * addNum;
		if(cost < 0 || (magic ? a.Role.Gold : a.Role.Crystal) < cost)
		{
			Fail(s, magic ? METHODS.ID_LS2C_MagicPracticeAddFail : METHODS.ID_LS2C_TroopTrainAddFail, cost < 0 ? ERR_CANNOT_NOW : ERR_NO_RESOURCES, buildID, itemID, addNum);
			return;
		}
		
		int left = magic ? (a.Role.Gold -= cost) : (a.Role.Crystal -= cost);
		string start;
		List<QueueEntry> q = ReadQueue(a, index, magic, out start);
		if(q.Count == 0)
		{
			start = time;
		}
		QueueEntry e = q.Find(x => x.ItemID == itemID);
		if(e == null)
		{
			e = new QueueEntry();
			e.ItemID = itemID;
			e.AddTime = time;
			q.Add(e);
		}
		e.Num += addNum;
		WriteQueue(a, index, q, start, magic);
		
		InStream m = Msg(magic ? METHODS.ID_LS2C_MagicPracticeAddOK : METHODS.ID_LS2C_TroopTrainAddOK);
		m.WriteInt(buildID);
		m.WriteInt(itemID);
		m.WriteInt(e.Num);
		m.WriteByte(Build(a, index).State);
		m.WriteString(start);
		m.WriteByte((byte)(magic ? EnumMoneyType.EMT_Gold : EnumMoneyType.EMT_Crystal));
		m.WriteInt(cost);
		m.WriteInt(left);
		Reply(s, m);
	}

	/// <summary>
	/// Moves the start of the unit in the making, as the client does while the camp is full; it has
	/// no reply.
	/// </summary>
	private void OnQueueUpdate(Session s, OutStream os, bool magic)
	{
		os.ReadInt();
		int buildID = os.ReadInt();
		int itemID = os.ReadInt();
		string time = os.ReadString();
		int index = QueueBuilding(s.Account, buildID, magic);
		string start;
		List<QueueEntry> q = index < 0 ? null : ReadQueue(s.Account, index, magic, out start);
		if(q != null && q.Count > 0 && q[0].ItemID == itemID)
		{
			WriteQueue(s.Account, index, q, time, magic);
		}
	}

	/// <summary>
	/// Units of the head of a queue come out, once their making time has passed since the start of
	/// the first of them; the next one starts when they are done. Troops count towards the tasks.
	/// </summary>
	private void OnQueueFinish(Session s, OutStream os, bool magic)
	{
		os.ReadInt();
		int buildID = os.ReadInt();
		int itemID = os.ReadInt();
		int finishNum = os.ReadInt();
		string time = os.ReadString();
		Account a = s.Account;
		int index = QueueBuilding(a, buildID, magic);
		string start = null;
		List<QueueEntry> q = index < 0 ? new List<QueueEntry>() : ReadQueue(a, index, magic, out start);
		UnitEntry u = q.Count == 0 ? null : ReadUnit(a, magic, itemID);
		if(u == null || q[0].ItemID != itemID || finishNum <= 0 || finishNum > q[0].Num
			|| !Due(start, LevelOf(magic, itemID, u.Level, 0).CreateTime * finishNum, time))
		{
			Fail(s, magic ? METHODS.ID_LS2C_MagicPracticeFinishFail : METHODS.ID_LS2C_TroopTrainFinishFail, ERR_CANNOT_NOW, buildID, itemID, finishNum);
			return;
		}
		
		u.Num += finishNum;
		WriteUnit(a, magic, u);
		if(!magic)
		{
			TaskProgress(a, EnumTaskCondType.ETCT_TroopOutput, itemID, finishNum);
		}
		int left = q[0].Num -= finishNum;
		if(left == 0)
		{
			q.RemoveAt(0);
		}
		WriteQueue(a, index, q, time, magic);
		
		InStream m = Msg(magic ? METHODS.ID_LS2C_MagicPracticeFinishOK : METHODS.ID_LS2C_TroopTrainFinishOK);
		m.WriteInt(buildID);
		m.WriteInt(itemID);
		m.WriteInt(left);
		m.WriteInt(q.Count > 0 ? q[0].ItemID : 0);
		m.WriteString(q.Count > 0 ? time : string.Empty);
		Reply(s, m);
	}

	/// <summary>
	/// Takes units out of a queue and gives back their price: all of it for troops, half for spells.
	/// When the head goes, the next entry starts at the cancel time.
	/// </summary>
	private void OnQueueCancel(Session s, OutStream os, bool magic)
	{
		os.ReadInt();
		int buildID = os.ReadInt();
		int itemID = os.ReadInt();
		int cancelNum = os.ReadInt();
		string time = os.ReadString();
		byte backRescType = os.ReadByte();
		int backRescNum = os.ReadInt();
		Account a = s.Account;
		int index = QueueBuilding(a, buildID, magic);
		string start = null;
		List<QueueEntry> q = index < 0 ? new List<QueueEntry>() : ReadQueue(a, index, magic, out start);
		QueueEntry e = q.Find(x => x.ItemID == itemID);
		if(e == null || cancelNum <= 0 || cancelNum > e.Num)
		{
			Fail(s, magic ? METHODS.ID_LS2C_MagicPracticeCancelFail : METHODS.ID_LS2C_TroopTrainCancelFail, ERR_CANNOT_NOW, buildID, itemID, cancelNum, backRescType, backRescNum);
			return;
		}
		
		int price = LevelOf(magic, itemID, ReadUnit(a, magic, itemID).Level, 0).Price;
		if(magic)
		{
			a.Role.Gold += (int)(price * 0.5f) * cancelNum;
		}
		else
		{
			a.Role.Crystal += price * cancelNum;
		}
		e.Num -= cancelNum;
		if(e.Num == 0)
		{
			if(q[0] == e)
			{
				start = time;
			}
			q.Remove(e);
		}
		WriteQueue(a, index, q, start, magic);
		
		InStream m = Msg(magic ? METHODS.ID_LS2C_MagicPracticeCancelOK : METHODS.ID_LS2C_TroopTrainCancelOK);
		m.WriteInt(buildID);
		m.WriteInt(itemID);
		m.WriteInt(e.Num);
		m.WriteInt(q.Count > 0 ? q[0].ItemID : 0);
		m.WriteString(q.Count > 0 ? start : string.Empty);
		Reply(s, m);
	}

	/// <summary>
	/// Finishes a whole queue at once for the cash the client worked out.
	/// </summary>
	private void OnQueueAccelerate(Session s, OutStream os, bool magic)
	{
		os.ReadInt();
		int buildID = os.ReadInt();
		string time = os.ReadString();
		int cash = os.ReadInt();
		Account a = s.Account;
		int index = QueueBuilding(a, buildID, magic);
		string start;
		List<QueueEntry> q = index < 0 ? new List<QueueEntry>() : ReadQueue(a, index, magic, out start);
		if(q.Count == 0 || cash < 0 || a.Cash < cash)
		{
			Fail(s, magic ? METHODS.ID_LS2C_MagicPracticeAccelerateFail : METHODS.ID_LS2C_TroopTrainAccelerateFail, q.Count == 0 ? ERR_CANNOT_NOW : ERR_NO_CASH, buildID, time, cash);
			return;
		}
		
		foreach(QueueEntry e in q)
		{
			UnitEntry u = ReadUnit(a, magic, e.ItemID);
			u.Num += e.Num;
			WriteUnit(a, magic, u);
		}
		q.Clear();
		WriteQueue(a, index, q, null, magic);
		a.Cash -= cash;
		
		InStream m = Msg(magic ? METHODS.ID_LS2C_MagicPracticeAccelerateOK : METHODS.ID_LS2C_TroopTrainAccelerateOK);
		m.WriteInt(buildID);
		m.WriteInt(a.Cash);
		Reply(s, m);
	}

	/// <summary>
	/// Starts the research of a troop's or spell's next level in a laboratory, paid in crystal; one
	/// research runs at a time.
	/// </summary>
	private void OnResearchLaunch(Session s, OutStream os, bool magic)
	{
		os.ReadInt();
		int buildID = os.ReadInt();
		int itemID = os.ReadInt();
		string time = os.ReadString();
		Account a = s.Account;
		int index = Building(a, buildID, LABORATORY);
		UnitEntry u = index < 0 || Researching(a) ? null : ReadUnit(a, magic, itemID);
		UnitLevel lv = u == null || u.Level == 0 ? null : LevelOf(magic, itemID, u.Level, Build(a, index).Level);
		if(lv == null || !lv.CanResearch || a.Role.Crystal < lv.UPPrice)
		{
			Fail(s, magic ? METHODS.ID_LS2C_MagicUpgradeLaunchFail : METHODS.ID_LS2C_TroopUpgradeLaunchFail, lv == null ? ERR_CANNOT_NOW : !lv.CanResearch ? ERR_MAX_LEVEL : ERR_NO_RESOURCES, buildID, itemID);
			return;
		}
		
		a.Role.Crystal -= lv.UPPrice;
		u.State = 1;
		u.UpdStartTime = time;
		WriteUnit(a, magic, u);
		
		InStream m = Msg(magic ? METHODS.ID_LS2C_MagicUpgradeLaunchOK : METHODS.ID_LS2C_TroopUpgradeLaunchOK);
		m.WriteInt(buildID);
		m.WriteInt(itemID);
		m.WriteByte(u.State);
		m.WriteString(time);
		m.WriteByte((byte)EnumMoneyType.EMT_Crystal);
		m.WriteInt(lv.UPPrice);
		m.WriteInt(a.Role.Crystal);
		Reply(s, m);
	}

	/// <summary>
	/// The level rises once the research time has passed since its start.
	/// </summary>
	private void OnResearchFinish(Session s, OutStream os, bool magic)
	{
		os.ReadInt();
		int itemID = os.ReadInt();
		string time = os.ReadString();
		UnitEntry u = Researched(s.Account, magic, itemID);
		if(u == null || !Due(u.UpdStartTime, LevelOf(magic, itemID, u.Level, 0).UPTime + (u.State == UpgradingState.RESEARCH ? HeldFor(s.Account) : 0), time))
		{
			Fail(s, magic ? METHODS.ID_LS2C_MagicUpgradeFinishFail : METHODS.ID_LS2C_TroopUpgradeFinishFail, ERR_CANNOT_NOW, itemID);
			return;
		}
		
		ResearchDone(s.Account, magic, u);
		InStream m = Msg(magic ? METHODS.ID_LS2C_MagicUpgradeFinishOK : METHODS.ID_LS2C_TroopUpgradeFinishOK);
		m.WriteInt(itemID);
		m.WriteByte(u.Level);
		m.WriteByte(u.State);
		m.WriteInt(0);
		m.WriteByte(s.Account.Role.Level);
		m.WriteInt(s.Account.Role.Exp);
		Reply(s, m);
	}

	/// <summary>
	/// Stops a research and gives back half its price.
	/// </summary>
	private void OnResearchCancel(Session s, OutStream os, bool magic)
	{
		os.ReadInt();
		int itemID = os.ReadInt();
		os.ReadString();
		byte backRescType = os.ReadByte();
		int backRescNum = os.ReadInt();
		UnitEntry u = Researched(s.Account, magic, itemID);
		if(u == null)
		{
			Fail(s, magic ? METHODS.ID_LS2C_MagicUpgradeCancelFail : METHODS.ID_LS2C_TroopUpgradeCancelFail, ERR_CANNOT_NOW, itemID, backRescType, backRescNum);
			return;
		}
		
		s.Account.Role.Crystal += LevelOf(magic, itemID, u.Level, 0).UPPrice / 2;
		u.State = 0;
		WriteUnit(s.Account, magic, u);
		InStream m = Msg(magic ? METHODS.ID_LS2C_MagicUpgradeCancelOK : METHODS.ID_LS2C_TroopUpgradeCancelOK);
		m.WriteInt(itemID);
		m.WriteByte(u.State);
		Reply(s, m);
	}

	/// <summary>
	/// Ends a research at once for the cash the client worked out.
	/// </summary>
	private void OnResearchAccelerate(Session s, OutStream os, bool magic)
	{
		os.ReadInt();
		int itemID = os.ReadInt();
		string time = os.ReadString();
		int cash = os.ReadInt();
		Account a = s.Account;
		UnitEntry u = Researched(a, magic, itemID);
		if(u == null || cash < 0 || a.Cash < cash)
		{
			Fail(s, magic ? METHODS.ID_LS2C_MagicUpgradeAccelerateFail : METHODS.ID_LS2C_TroopUpgradeAccelerateFail, u == null ? ERR_CANNOT_NOW : ERR_NO_CASH, itemID, time, cash);
			return;
		}
		
		a.Cash -= cash;
		ResearchDone(a, magic, u);
		InStream m = Msg(magic ? METHODS.ID_LS2C_MagicUpgradeAccelerateOK : METHODS.ID_LS2C_TroopUpgradeAccelerateOK);
		m.WriteInt(itemID);
		m.WriteByte(u.Level);
		m.WriteByte(u.State);
		m.WriteInt(a.Cash);
		m.WriteInt(0);
		m.WriteByte(a.Role.Level);
		m.WriteInt(a.Role.Exp);
		Reply(s, m);
	}

	private static bool Due(string start, int seconds, string time)
	{
		return DateTime.Parse(time) >= DateTime.Parse(start).AddSeconds(seconds);
	}

	/// <summary>
	/// The index in the role's buildings of the player's built building with this id and kind, or -1.
	/// </summary>
	private static int Building(Account a, int buildID, int itemID)
	{
		int i = FindBuild(a, buildID);
		return i >= 0 && Build(a, i).BuildItemID == itemID && Build(a, i).State != BuildingState.CONSTRUCTION ? i : -1;
	}

	/// <summary>
	/// The barracks (troops) or spell factory (magic), as Building.
	/// </summary>
	private static int QueueBuilding(Account a, int buildID, bool magic)
	{
		return Building(a, buildID, magic ? SPELL_FACTORY : BARRACKS);
	}

	/// <summary>
	/// A building's queue and the start of its head.
	/// </summary>
	private static List<QueueEntry> ReadQueue(Account a, int index, bool magic, out string start)
	{
		PtCntUserBuildInfo b = Build(a, index);
		List<QueueEntry> q = new List<QueueEntry>();
		start = null;
		foreach(object o in magic ? (ArrayList)b.PracticeList : b.TrainList)
		{
			QueueEntry e = new QueueEntry();
			if(magic)
			{
				PtCntUserPracticeInfo p = (PtCntUserPracticeInfo)o;
				e.ItemID = p.MagicItemID;
				e.Num = p.Num;
				e.AddTime = p.TrnAddTime;
				start = p.TrnStartTime;
			}
			else
			{
				PtCntUserTrainInfo t = (PtCntUserTrainInfo)o;
				e.ItemID = t.TroopItemID;
				e.Num = t.Num;
				e.AddTime = t.TrnAddTime;
				start = t.TrnStartTime;
			}
			q.Add(e);
		}
		return q;
	}

	/// <summary>
	/// Stores a building's queue; every entry carries the start of the head, which the client reads.
	/// </summary>
	private static void WriteQueue(Account a, int index, List<QueueEntry> q, string start, bool magic)
	{
		PtCntUserBuildInfo b = Build(a, index);
		ArrayList list = magic ? (ArrayList)b.PracticeList : b.TrainList;
		list.Clear();
		foreach(QueueEntry e in q)
		{
			if(magic)
			{
				PtCntUserPracticeInfo p = new PtCntUserPracticeInfo();
				p.BuildID = b.BuildID;
				p.MagicItemID = e.ItemID;
				p.Num = e.Num;
				p.TrnAddTime = e.AddTime;
				p.State = b.State;
				p.TrnStartTime = start;
				list.Add(p);
			}
			else
			{
				PtCntUserTrainInfo t = new PtCntUserTrainInfo();
				t.BuildID = b.BuildID;
				t.TroopItemID = e.ItemID;
				t.Num = e.Num;
				t.TrnAddTime = e.AddTime;
				t.State = b.State;
				t.TrnStartTime = start;
				list.Add(t);
			}
		}
	}

	/// <summary>
	/// The role's troop or spell of this id; one it hasn't had yet is at level 1 once a built barracks
	/// or spell factory opens it (the ids up to its level's ArmsType, as the client opens them), else 0.
	/// </summary>
	private static UnitEntry ReadUnit(Account a, bool magic, int id)
	{
		UnitEntry u = new UnitEntry();
		u.ID = id;
		foreach(PtCntUserBuildInfo b in a.Role.BuildList)
		{
			if(b.BuildItemID == (magic ? SPELL_FACTORY : BARRACKS) && b.Level > 0 && BuildingLevelConfig.Military_GetDictInfo(b.BuildItemID, b.Level).ArmsType >= id)
			{
				u.Level = 1;
			}
		}
		u.UpdStartTime = Now();
		foreach(object o in magic ? (ArrayList)a.Role.MagicList : a.Role.TroopList)
		{
			if(magic && ((PtCntUserMagicInfo)o).MagicItemID == id)
			{
				PtCntUserMagicInfo m = (PtCntUserMagicInfo)o;
				u.Num = m.Num;
				u.Level = m.Level;
				u.State = m.State;
				u.UpdStartTime = m.UpdStartTime;
			}
			else if(!magic && ((PtCntUserTroopInfo)o).TroopItemID == id)
			{
				PtCntUserTroopInfo t = (PtCntUserTroopInfo)o;
				u.Num = t.Num;
				u.Level = t.Level;
				u.State = t.State;
				u.UpdStartTime = t.UpdStartTime;
			}
		}
		return u;
	}

	private static void WriteUnit(Account a, bool magic, UnitEntry u)
	{
		ArrayList list = magic ? (ArrayList)a.Role.MagicList : a.Role.TroopList;
		object entry;
		if(magic)
		{
			PtCntUserMagicInfo m = new PtCntUserMagicInfo();
			m.MagicItemID = u.ID;
			m.Num = u.Num;
			m.Level = u.Level;
			m.State = u.State;
			m.UpdStartTime = u.UpdStartTime;
			entry = m;
		}
		else
		{
			PtCntUserTroopInfo t = new PtCntUserTroopInfo();
			t.TroopItemID = u.ID;
			t.Num = u.Num;
			t.Level = u.Level;
			t.State = u.State;
			t.UpdStartTime = u.UpdStartTime;
			entry = t;
		}
		for(int i = 0; i < list.Count; i++)
		{
			if((magic ? ((PtCntUserMagicInfo)list[i]).MagicItemID : ((PtCntUserTroopInfo)list[i]).TroopItemID) == u.ID)
			{
				list[i] = entry;
				return;
			}
		}
		list.Add(entry);
	}

	/// <summary>
	/// Whether a troop or spell level is being researched.
	/// </summary>
	private static bool Researching(Account a)
	{
		foreach(PtCntUserTroopInfo t in a.Role.TroopList)
		{
			if(t.State > 0)
			{
				return true;
			}
		}
		foreach(PtCntUserMagicInfo m in a.Role.MagicList)
		{
			if(m.State > 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The troop or spell of a logged-in role whose next level is being researched, or null.
	/// </summary>
	private static UnitEntry Researched(Account a, bool magic, int id)
	{
		UnitEntry u = a == null || !a.HasRole ? null : ReadUnit(a, magic, id);
		return u != null && u.State > 0 ? u : null;
	}

	/// <summary>
	/// The laboratory's upgrade holds its research, as the client's research flag 2 does: when it starts
	/// (ran < 0) a running research is held (UpgradingState.RESEARCH), one still held by an earlier
	/// upgrade, which ran out, taking that upgrade's time into its start first; when it ends early (cash
	/// or a cancel) after ran seconds, the held research's start moves by them and it runs again
	/// (BuidingMilitary's BuildingEndUpgrade, CancelBuildingUpgrade). One that runs out leaves it held.
	/// </summary>
	private static void HoldResearch(Account a, int ran)
	{
		foreach(bool magic in new bool[] { false, true })
		{
			ArrayList list = magic ? (ArrayList)a.Role.MagicList : a.Role.TroopList;
			for(int i = 0; i < list.Count; i++)
			{
				UnitEntry u = ReadUnit(a, magic, magic ? ((PtCntUserMagicInfo)list[i]).MagicItemID : ((PtCntUserTroopInfo)list[i]).TroopItemID);
				if(u.State == UpgradingState.RESEARCH || (u.State > 0 && ran < 0))
				{
					u.UpdStartTime = DateTime.Parse(u.UpdStartTime).AddSeconds(ran >= 0 ? ran : u.State == UpgradingState.RESEARCH ? HeldFor(a) : 0).ToString("yyyy-MM-dd HH:mm:ss.fff");
					u.State = ran >= 0 ? (byte)1 : UpgradingState.RESEARCH;
					WriteUnit(a, magic, u);
				}
			}
		}
	}

	/// <summary>
	/// The seconds the laboratory's upgrade holds a research: the whole of the one running, or of the
	/// one from the level below once it ran out, as the login adds it (GameData.TroopDataProcessing).
	/// </summary>
	private static int HeldFor(Account a)
	{
		foreach(PtCntUserBuildInfo b in a.Role.BuildList)
		{
			if(b.BuildItemID == LABORATORY)
			{
				return BuildingLevelConfig.Military_GetDictInfo(LABORATORY, b.State == BuildingState.NORMAL ? b.Level - 1 : b.Level).Time;
			}
		}
		return 0;
	}

	private static void ResearchDone(Account a, bool magic, UnitEntry u)
	{
		u.Level++;
		u.State = 0;
		WriteUnit(a, magic, u);
	}

	/// <summary>
	/// The costs of a troop's or spell's level, from the game's tables (loaded here when the server
	/// runs on its own). A laboratory level of 0 leaves CanResearch false.
	/// </summary>
	private static UnitLevel LevelOf(bool magic, int id, int level, int labLevel)
	{
		if(TroopBattleAttributeConfig.TroopLevelDict == null)
		{
			TroopBattleAttributeConfig.LoadXML("Xml/TroopBattleAttributeInfo");
			MagicInfoConfig.LoadXML("Xml/MagicDescribeInfo", "Xml/MagicBattleAttributeInfo");
		}
		UnitLevel lv = new UnitLevel();
		if(magic)
		{
			MagicAttributeInfo m = MagicInfoConfig.GetAttInfo(id, level);
			lv.Price = m.Price;
			lv.CreateTime = m.CreateTime;
			lv.UPPrice = m.UPPrice;
			lv.UPTime = m.UPTime;
			lv.CanResearch = labLevel > 0 && level < MagicInfoConfig.GetDesInfo(id).MaxLevel && level <= MagicInfoConfig.GetMagicUpgradeInfo(labLevel)[id];
		}
		else
		{
			TroopBattleInfo t = TroopBattleAttributeConfig.GetInfo(id, level);
			lv.Price = t.Price;
			lv.CreateTime = t.CreateTime;
			lv.UPPrice = t.UPPrice;
			lv.UPTime = t.UPTime;
			lv.CanResearch = labLevel > 0 && level < TroopBattleAttributeConfig.GetTroopMaxAttributeInfoByID(id).Max_Level && level <= TroopBattleAttributeConfig.GetSoilderUpgradeInfo(labLevel)[id];
		}
		return lv;
	}
}
