// Stand-in for the game's servers: the handlers of the base (BuildProto: buildings and debris) and of
// the cash bought for it (MallProto: gold, crystal, a builder queue). Prices, times and experience are
// the game's tables' (BuildingInfo, BuildingLevelInfo, DebrisInfo); the times are the client's own, as
// its requests carry them.
using System;
using protocol;
using VirtualWorld;

public partial class GameServer
{
	/// <summary>
	/// The cash a cleared debris gives, which the game's tables don't hold.
	/// </summary>
	public const int DEBRIS_CASH = 5;
	
	private void RegisterBuildHandlers()
	{
		if(BuildingConfig.BuildingInfoDict == null)
		{
			BuildingConfig.LoadXML("Xml/BuildingInfo", "Xml/DebrisInfo");
			BuildingLevelConfig.LoadXML("Xml/BuildingLevelInfo");
		}
		mHandlers[METHODS.ID_C2LS_BuildingConstruct] = OnBuildingConstruct;
		mHandlers[METHODS.ID_C2LS_BuildingUpgrade] = OnBuildingUpgrade;
		mHandlers[METHODS.ID_C2LS_BuildingFinish] = OnBuildingFinish;
		mHandlers[METHODS.ID_C2LS_BuildingRescUpdate] = OnBuildingRescUpdate;
		mHandlers[METHODS.ID_C2LS_BuildingGather] = OnBuildingGather;
		mHandlers[METHODS.ID_C2LS_BuildingCancel] = OnBuildingCancel;
		mHandlers[METHODS.ID_C2LS_BuildingAccelerate] = OnBuildingAccelerate;
		mHandlers[METHODS.ID_C2LS_BuildingMove] = OnBuildingMove;
		mHandlers[METHODS.ID_C2LS_BuildingDestroy] = (s, os) => OnBuildingRemove(s, os, false);
		mHandlers[METHODS.ID_C2LS_BuildingSell] = (s, os) => OnBuildingRemove(s, os, true);
		mHandlers[METHODS.ID_C2LS_SetDebrisPos] = OnSetDebrisPos;
		mHandlers[METHODS.ID_C2LS_DebrisClear] = OnDebrisClear;
		mHandlers[METHODS.ID_C2LS_DebrisClearFinish] = (s, os) => OnDebrisDone(s, os, false);
		mHandlers[METHODS.ID_C2LS_DebrisClearAccelerate] = (s, os) => OnDebrisDone(s, os, true);
		mHandlers[METHODS.ID_C2LS_DebrisClearCancel] = OnDebrisClearCancel;
		mHandlers[METHODS.ID_C2LS_BuildingModeSwitch] = OnBuildingModeSwitch;
		mHandlers[METHODS.ID_C2LS_BuildingFillEnergy] = OnBuildingFillEnergy;
		mHandlers[METHODS.ID_C2LS_CashBuyGold] = (s, os) => OnCashBuy(s, os, false);
		mHandlers[METHODS.ID_C2LS_CashBuyCrystal] = (s, os) => OnCashBuy(s, os, true);
		mHandlers[METHODS.ID_C2LS_BuyBuildQueue] = OnBuyBuildQueue;
	}
	
	#region The role's buildings
	/// <summary>
	/// The index in the role's buildings (or debris) of the one with this id, or -1; also when no
	/// role is logged in.
	/// </summary>
	private static int FindBuild(Account a, int buildID)
	{
		if(a != null && a.HasRole)
		{
			for(int i = 0; i < a.Role.BuildList.Count; i++)
			{
				if(((PtCntUserBuildInfo)a.Role.BuildList[i]).BuildID == buildID)
				{
					return i;
				}
			}
		}
		return -1;
	}
	
	private static int FindDebris(Account a, int debrisID)
	{
		if(a != null && a.HasRole)
		{
			for(int i = 0; i < a.Role.DebrisList.Count; i++)
			{
				if(((PtCntUserDebrisInfo)a.Role.DebrisList[i]).DebrisID == debrisID)
				{
					return i;
				}
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Gold, crystal, cash and seconds of a building's running work: a construction is priced in the
	/// building table, an upgrade in the level table's row of the level it starts from (as the client's
	/// buildings read them).
	/// </summary>
	private static int[] Work(PtCntUserBuildInfo b)
	{
		if(b.State == BuildingState.CONSTRUCTION)
		{
			BuildingConfig.BuildingInfo i = BuildingConfig.GetBuildingInfo(b.BuildItemID);
			return new int[] { i.Gold, i.Crystal, i.Cash, i.Time };
		}
		BuildingLevelConfig.BuildingLevelInfo l = BuildingLevelConfig.Build_GetDictInfo(b.BuildItemID, b.Level);
		return new int[] { l.Gold, l.Crystal, l.Cash, l.Time };
	}
	
	/// <summary>
	/// The price the client pays, the first of gold, crystal and cash that is set
	/// (BuildingBase.CalculationConsumeSourceData), and its money type; 0 for free.
	/// </summary>
	private static int Price(int[] work, out byte type)
	{
		type = (byte)(work[0] > 0 ? EnumMoneyType.EMT_Gold : work[1] > 0 ? EnumMoneyType.EMT_Crystal : EnumMoneyType.EMT_Cash);
		return work[0] > 0 ? work[0] : work[1] > 0 ? work[1] : work[2];
	}
	
	/// <summary>
	/// Takes money of a type from the role (a negative amount gives it); false, and nothing taken,
	/// when it has too little.
	/// </summary>
	private static bool Pay(Account a, byte type, int num)
	{
		switch((EnumMoneyType)type)
		{
		case EnumMoneyType.EMT_Gold:
			if(a.Role.Gold < num) return false;
			a.Role.Gold -= num;
			return true;
		case EnumMoneyType.EMT_Crystal:
			if(a.Role.Crystal < num) return false;
			a.Role.Crystal -= num;
			return true;
		case EnumMoneyType.EMT_Cash:
			if(a.Cash < num) return false;
			a.Cash -= num;
			return true;
		}
		return num <= 0;
	}
	
	private static int Money(Account a, byte type)
	{
		return type == (byte)EnumMoneyType.EMT_Gold ? a.Role.Gold : type == (byte)EnumMoneyType.EMT_Crystal ? a.Role.Crystal : a.Cash;
	}
	
	/// <summary>
	/// Builders not at work at this time: one and those bought, less the constructions, upgrades and
	/// debris clearings that haven't run their time.
	/// </summary>
	private static int FreeBuilders(Account a, string time)
	{
		int free = a.Self.AddQueues + 1;
		foreach(PtCntUserBuildInfo b in a.Role.BuildList)
		{
			if(b.State != BuildingState.NORMAL && !Due(b.UpdStartTime, Work(b)[3], time))
			{
				free--;
			}
		}
		foreach(PtCntUserDebrisInfo d in a.Role.DebrisList)
		{
			if(d.State == BuildingState.CONSTRUCTION && !Due(d.CleanStartTime, BuildingConfig.GetBuildingInfo(d.DebrisItemID).Time, time))
			{
				free--;
			}
		}
		return free;
	}
	
	/// <summary>
	/// Whether an item fits at a map corrd: on the cells 80 to 119 that BuildingBase.BuildingMapCheck
	/// allows and clear of the role's other buildings and placed debris. A corrd counts two per cell,
	/// and an item of size w covers the cells from (corrd - w) / 2 on.
	/// </summary>
	private static bool Fits(Account a, int itemID, int x, int y, int skipID)
	{
		BuildingConfig.BuildingInfo info = BuildingConfig.GetBuildingInfo(itemID);
		int minx = (x - info.Scale.x) >> 1, miny = (y - info.Scale.y) >> 1;
		if(minx < 80 || miny < 80 || minx + info.Scale.x > 120 || miny + info.Scale.y > 120)
		{
			return false;
		}
		foreach(PtCntUserBuildInfo b in a.Role.BuildList)
		{
			if(b.BuildID != skipID && Overlap(minx, miny, info, b.BuildItemID, b.PosX, b.PosY))
			{
				return false;
			}
		}
		foreach(PtCntUserDebrisInfo d in a.Role.DebrisList)
		{
			if(d.DebrisID != skipID && d.PosX != 0 && Overlap(minx, miny, info, d.DebrisItemID, d.PosX, d.PosY))
			{
				return false;
			}
		}
		return true;
	}
	
	private static bool Overlap(int minx, int miny, BuildingConfig.BuildingInfo info, int itemID, int x, int y)
	{
		BuildingConfig.BuildingInfo other = BuildingConfig.GetBuildingInfo(itemID);
		int ox = (x - other.Scale.x) >> 1, oy = (y - other.Scale.y) >> 1;
		return minx < ox + other.Scale.x && ox < minx + info.Scale.x && miny < oy + other.Scale.y && oy < miny + info.Scale.y;
	}
	
	private static PtCntUserBuildInfo Build(Account a, int index)
	{
		return (PtCntUserBuildInfo)a.Role.BuildList[index];
	}
	
	/// <summary>
	/// A fail reply: the error, then the fields the request named.
	/// </summary>
	private void Fail(Session s, short id, string err, params object[] fields)
	{
		InStream f = Msg(id);
		WriteError(f, err);
		foreach(object o in fields)
		{
			if(o is int) f.WriteInt((int)o);
			else if(o is short) f.WriteShort((short)o);
			else if(o is byte) f.WriteByte((byte)o);
			else f.WriteString((string)o);
		}
		Reply(s, f);
	}
	#endregion
	
	#region Buildings
	/// <summary>
	/// A new building from the shop: the next building id (the client's count starts past 1000), on a
	/// free spot, with a free builder and the price paid; it stands at level 0 in construction from the
	/// client's start time.
	/// </summary>
	private void OnBuildingConstruct(Session s, OutStream os)
	{
		os.ReadInt();
		int buildID = os.ReadInt();
		int itemID = os.ReadInt();
		short posX = os.ReadShort();
		short posY = os.ReadShort();
		string time = os.ReadString();
		Account a = s.Account;
		PtCntUserBuildInfo b = new PtCntUserBuildInfo();
		b.BuildID = buildID;
		b.BuildItemID = itemID;
		b.State = BuildingState.CONSTRUCTION;
		byte type = 0;
		string err = a == null || !a.HasRole || buildID != Math.Max(a.Self.UsedMaxBuildID, 1000) + 1 || !BuildingConfig.BuildingInfoDict.ContainsKey(itemID)
			|| !Fits(a, itemID, posX, posY, 0) || FreeBuilders(a, time) <= 0 ? ERR_CANNOT_NOW : null;
		int price = err == null ? Price(Work(b), out type) : 0;
		if(err == null && !Pay(a, type, price))
		{
			err = ERR_NO_RESOURCES;
		}
		if(err != null)
		{
			Fail(s, METHODS.ID_LS2C_BuildingConstructFail, err, buildID);
			return;
		}
		
		b.PosX = posX;
		b.PosY = posY;
		b.UpdStartTime = time;
		b.LastRescOutTime = time;
		b.TrainList = new PtCntUserTrainList();
		b.PracticeList = new PtCntUserPracticeList();
		a.Role.BuildList.Add(b);
		a.Self.UsedMaxBuildID = buildID;
		
		InStream m = Msg(METHODS.ID_LS2C_BuildingConstructOK);
		m.WriteInt(buildID);
		m.WriteByte(b.Level);
		m.WriteByte(b.State);
		m.WriteString(time);
		m.WriteInt(0);
		m.WriteString(time);
		m.WriteByte(type);
		m.WriteInt(price);
		m.WriteInt(Money(a, type));
		Reply(s, m);
	}
	
	/// <summary>
	/// An upgrade of a finished building below its top level, with a free builder, the castle level
	/// its level row asks for and the row's price paid.
	/// </summary>
	private void OnBuildingUpgrade(Session s, OutStream os)
	{
		os.ReadInt();
		int buildID = os.ReadInt();
		string time = os.ReadString();
		Account a = s.Account;
		int index = FindBuild(a, buildID);
		string err = index < 0 || Build(a, index).State != BuildingState.NORMAL || FreeBuilders(a, time) <= 0 ? ERR_CANNOT_NOW : null;
		PtCntUserBuildInfo b = index < 0 ? new PtCntUserBuildInfo() : Build(a, index);
		if(err == null && (b.Level >= BuildingConfig.GetBuildingInfo(b.BuildItemID).MaxLevel
			|| BuildingLevelConfig.Build_GetDictInfo(b.BuildItemID, b.Level).DependCastleLevel > CastleLevel(a)))
		{
			err = ERR_MAX_LEVEL;
		}
		byte type = 0;
		int price = err == null ? Price(Work(b), out type) : 0;
		if(err == null && !Pay(a, type, price))
		{
			err = ERR_NO_RESOURCES;
		}
		if(err != null)
		{
			Fail(s, METHODS.ID_LS2C_BuildingUpgradeFail, err, buildID);
			return;
		}
		
		if(b.BuildItemID == LABORATORY)
		{
			HoldResearch(a, -1);
		}
		b.State = BuildingState.UPGRADING;
		b.UpdStartTime = time;
		a.Role.BuildList[index] = b;
		InStream m = Msg(METHODS.ID_LS2C_BuildingUpgradeOK);
		m.WriteInt(buildID);
		m.WriteByte(b.State);
		m.WriteString(time);
		m.WriteInt(b.RescStoreNum);
		m.WriteString(b.LastRescOutTime);
		m.WriteByte(type);
		m.WriteInt(price);
		m.WriteInt(Money(a, type));
		Reply(s, m);
	}
	
	private static int CastleLevel(Account a)
	{
		foreach(PtCntUserBuildInfo b in a.Role.BuildList)
		{
			if(b.BuildItemID == BuildingConfig.GetHouseBuildInfo().ID)
			{
				return b.Level;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// The end of a construction or upgrade once its time has run: one level up and the experience
	/// of the level reached; a mine starts producing from the end.
	/// </summary>
	private void OnBuildingFinish(Session s, OutStream os)
	{
		os.ReadInt();
		int buildID = os.ReadInt();
		string time = os.ReadString();
		Account a = s.Account;
		int index = FindBuild(a, buildID);
		if(index < 0 || Build(a, index).State == BuildingState.NORMAL || !Due(Build(a, index).UpdStartTime, Work(Build(a, index))[3], time))
		{
			Fail(s, METHODS.ID_LS2C_BuildingFinishFail, ERR_CANNOT_NOW, buildID);
			return;
		}
		int exp = Finish(a, index, time);
		PtCntUserBuildInfo b = Build(a, index);
		InStream m = Msg(METHODS.ID_LS2C_BuildingFinishOK);
		m.WriteInt(buildID);
		m.WriteByte(b.Level);
		m.WriteByte(b.State);
		m.WriteInt(b.RescStoreNum);
		m.WriteString(b.LastRescOutTime);
		m.WriteInt(exp);
		m.WriteByte(a.Role.Level);
		m.WriteInt(a.Role.Exp);
		Reply(s, m);
	}
	
	/// <summary>
	/// Ends the work of a building at this time, as the client's BuildingEndConstruct and
	/// BuildingEndUpgrade do; the experience given.
	/// </summary>
	private static int Finish(Account a, int index, string time)
	{
		PtCntUserBuildInfo b = Build(a, index);
		int exp;
		if(b.State == BuildingState.CONSTRUCTION)
		{
			exp = BuildingConfig.GetBuildingInfo(b.BuildItemID).Exp;
			b.RescStoreNum = 0;
		}
		else
		{
			exp = BuildingLevelConfig.Build_GetDictInfo(b.BuildItemID, b.Level + 1).Exp;
		}
		b.Level++;
		b.State = BuildingState.NORMAL;
		b.LastRescOutTime = time;
		a.Role.BuildList[index] = b;
		AddExp(a, exp);
		return exp;
	}
	
	/// <summary>
	/// A mine's store when its upgrade starts; it has no reply.
	/// </summary>
	private void OnBuildingRescUpdate(Session s, OutStream os)
	{
		os.ReadInt();
		int buildID = os.ReadInt();
		int rescStoreNum = os.ReadInt();
		string time = os.ReadString();
		int index = FindBuild(s.Account, buildID);
		if(index >= 0)
		{
			PtCntUserBuildInfo b = Build(s.Account, index);
			b.RescStoreNum = rescStoreNum;
			b.LastRescOutTime = time;
			s.Account.Role.BuildList[index] = b;
		}
	}
	
	/// <summary>
	/// Gold or crystal taken from a producing mine into the stores: no more than the mine's store and
	/// its hourly production since the last take make, up to the level's most.
	/// </summary>
	private void OnBuildingGather(Session s, OutStream os)
	{
		os.ReadInt();
		int buildID = os.ReadInt();
		int gather = os.ReadInt();
		int rescStoreNum = os.ReadInt();
		string time = os.ReadString();
		Account a = s.Account;
		int index = FindBuild(a, buildID);
		PtCntUserBuildInfo b = index < 0 ? new PtCntUserBuildInfo() : Build(a, index);
		BuildingConfig.BuildingInfo info = BuildingConfig.GetBuildingInfo(index < 0 ? 1 : b.BuildItemID);
		bool ok = index >= 0 && b.State == BuildingState.NORMAL && info.BuildingClass == BUILDING_TYPE.Source && info.BuildingType <= 1 && gather > 0;
		if(ok)
		{
			BuildingLevelConfig.SourceLevelInfo l = BuildingLevelConfig.Source_GetDictInfo(b.BuildItemID, b.Level);
			int made = b.RescStoreNum + (int)(l.Production * (DateTime.Parse(time) - DateTime.Parse(b.LastRescOutTime)).TotalHours);
			ok = gather + rescStoreNum <= Math.Min(made, l.MaxProduction) + 1;
		}
		if(!ok)
		{
			Fail(s, METHODS.ID_LS2C_BuildingGatherFail, ERR_CANNOT_NOW, buildID, gather);
			return;
		}
		
		b.RescStoreNum = rescStoreNum;
		b.LastRescOutTime = time;
		a.Role.BuildList[index] = b;
		int now = info.BuildingType == 0 ? (a.Role.Gold += gather) : (a.Role.Crystal += gather);
		InStream m = Msg(METHODS.ID_LS2C_BuildingGatherOK);
		m.WriteInt(buildID);
		m.WriteInt(gather);
		m.WriteInt(rescStoreNum);
		m.WriteString(time);
		m.WriteInt(now);
		Reply(s, m);
	}
	
	/// <summary>
	/// Stops a construction (the building goes) or an upgrade (it stays at its level); half the price
	/// comes back, as the client's cancel gives it.
	/// </summary>
	private void OnBuildingCancel(Session s, OutStream os)
	{
		os.ReadInt();
		int buildID = os.ReadInt();
		string time = os.ReadString();
		byte backType = os.ReadByte();
		int backNum = os.ReadInt();
		Account a = s.Account;
		int index = FindBuild(a, buildID);
		byte type = 0;
		int back = index < 0 || Build(a, index).State == BuildingState.NORMAL ? -1 : Price(Work(Build(a, index)), out type) / 2;
		if(back < 0 || type == (byte)EnumMoneyType.EMT_Cash)
		{
			Fail(s, METHODS.ID_LS2C_BuildingCancelFail, ERR_CANNOT_NOW, buildID, backType, backNum);
			return;
		}
		
		Pay(a, type, -back);
		PtCntUserBuildInfo b = Build(a, index);
		if(b.State == BuildingState.CONSTRUCTION)
		{
			a.Role.BuildList.RemoveAt(index);
		}
		else
		{
			if(b.BuildItemID == LABORATORY)
			{
				HoldResearch(a, Ran(b, time));
			}
			b.State = BuildingState.NORMAL;
			a.Role.BuildList[index] = b;
		}
		InStream m = Msg(METHODS.ID_LS2C_BuildingCancelOK);
		m.WriteInt(buildID);
		m.WriteByte(BuildingState.NORMAL);
		m.WriteInt(b.RescStoreNum);
		m.WriteString(b.LastRescOutTime);
		Reply(s, m);
	}
	
	/// <summary>
	/// The whole seconds a building's work has run at this time, as the client counts them.
	/// </summary>
	private static int Ran(PtCntUserBuildInfo b, string time)
	{
		return HelperTool.Ceil((DateTime.Parse(time) - DateTime.Parse(b.UpdStartTime)).TotalSeconds);
	}
	
	/// <summary>
	/// Finishes a construction or upgrade at once for the cash its time left costs
	/// (SceneMain.EC_TIME_NEED_CASH).
	/// </summary>
	private void OnBuildingAccelerate(Session s, OutStream os)
	{
		os.ReadInt();
		int buildID = os.ReadInt();
		string time = os.ReadString();
		int cash = os.ReadInt();
		Account a = s.Account;
		int index = FindBuild(a, buildID);
		if(index < 0 || Build(a, index).State == BuildingState.NORMAL || cash < TimeCash(Build(a, index).UpdStartTime, Work(Build(a, index))[3], time)
			|| !Pay(a, (byte)EnumMoneyType.EMT_Cash, cash))
		{
			Fail(s, METHODS.ID_LS2C_BuildingAccelerateFail, index < 0 ? ERR_CANNOT_NOW : ERR_NO_CASH, buildID, time, cash);
			return;
		}
		if(Build(a, index).BuildItemID == LABORATORY && Build(a, index).State == BuildingState.UPGRADING)
		{
			HoldResearch(a, Ran(Build(a, index), time));
		}
		int exp = Finish(a, index, time);
		PtCntUserBuildInfo b = Build(a, index);
		InStream m = Msg(METHODS.ID_LS2C_BuildingAccelerateOK);
		m.WriteInt(buildID);
		m.WriteByte(b.Level);
		m.WriteByte(b.State);
		m.WriteInt(b.RescStoreNum);
		m.WriteString(b.LastRescOutTime);
		m.WriteInt(a.Cash);
		m.WriteInt(exp);
		m.WriteByte(a.Role.Level);
		m.WriteInt(a.Role.Exp);
		Reply(s, m);
	}
	
	/// <summary>
	/// What the rest of a work's time costs at this time, a second's grace given for the client's
	/// rounding.
	/// </summary>
	private static int TimeCash(string start, int seconds, string time)
	{
		double left = (DateTime.Parse(start).AddSeconds(seconds) - DateTime.Parse(time)).TotalSeconds - 1;
		return left <= 0 ? 0 : SceneMain.EC_TIME_NEED_CASH(left);
	}
	
	/// <summary>
	/// A building (or a debris, in the map editor) moved from where it stands to a free spot.
	/// </summary>
	private void OnBuildingMove(Session s, OutStream os)
	{
		os.ReadInt();
		int buildID = os.ReadInt();
		short oldX = os.ReadShort();
		short oldY = os.ReadShort();
		short newX = os.ReadShort();
		short newY = os.ReadShort();
		Account a = s.Account;
		int index = FindBuild(a, buildID);
		PtCntUserBuildInfo b = index < 0 ? new PtCntUserBuildInfo() : Build(a, index);
		if(index < 0 || b.PosX != oldX || b.PosY != oldY || !Fits(a, b.BuildItemID, newX, newY, buildID))
		{
			Fail(s, METHODS.ID_LS2C_BuildingMoveFail, ERR_CANNOT_NOW, buildID, oldX, oldY);
			return;
		}
		b.PosX = newX;
		b.PosY = newY;
		a.Role.BuildList[index] = b;
		InStream m = Msg(METHODS.ID_LS2C_BuildingMoveOK);
		m.WriteInt(buildID);
		Reply(s, m);
	}
	
	/// <summary>
	/// A building that goes: destroyed for nothing, or sold for no more than half its price in that
	/// money; the castle stays.
	/// </summary>
	private void OnBuildingRemove(Session s, OutStream os, bool sell)
	{
		os.ReadInt();
		int buildID = os.ReadInt();
		os.ReadString();
		byte type = 0, getType = sell ? os.ReadByte() : (byte)0;
		int getNum = sell ? os.ReadInt() : 0;
		Account a = s.Account;
		int index = FindBuild(a, buildID);
		BuildingConfig.BuildingInfo info = BuildingConfig.GetBuildingInfo(index < 0 ? 1 : Build(a, index).BuildItemID);
		int half = Price(new int[] { info.Gold, info.Crystal, info.Cash }, out type) / 2;
		if(index < 0 || info.ID == BuildingConfig.GetHouseBuildInfo().ID || (sell && (getType != type || getNum > half)))
		{
			if(sell)
			{
				Fail(s, METHODS.ID_LS2C_BuildingSellFail, ERR_CANNOT_NOW, buildID, getType, getNum);
			}
			else
			{
				Fail(s, METHODS.ID_LS2C_BuildingDestroyFail, ERR_CANNOT_NOW, buildID);
			}
			return;
		}
		a.Role.BuildList.RemoveAt(index);
		Pay(a, getType, -getNum);
		InStream m = Msg(sell ? METHODS.ID_LS2C_BuildingSellOK : METHODS.ID_LS2C_BuildingDestroyOK);
		m.WriteInt(buildID);
		Reply(s, m);
	}
	
	/// <summary>
	/// A crystal tower turned between its two modes (BuildingDefense's CRYSTAL_TOWER_DOWN and
	/// CRYSTAL_TOWER_UP), one building id for the other.
	/// </summary>
	private void OnBuildingModeSwitch(Session s, OutStream os)
	{
		os.ReadInt();
		int buildID = os.ReadInt();
		int newItemID = os.ReadInt();
		Account a = s.Account;
		int index = FindBuild(a, buildID);
		PtCntUserBuildInfo b = index < 0 ? new PtCntUserBuildInfo() : Build(a, index);
		int down = BuildingDefense.CRYSTAL_TOWER_DOWN, up = BuildingDefense.CRYSTAL_TOWER_UP;
		if(index < 0 || !(b.BuildItemID == down && newItemID == up || b.BuildItemID == up && newItemID == down))
		{
			Fail(s, METHODS.ID_LS2C_BuildingModeSwitchFail, ERR_CANNOT_NOW, buildID, newItemID);
			return;
		}
		int old = b.BuildItemID;
		b.BuildItemID = newItemID;
		a.Role.BuildList[index] = b;
		InStream m = Msg(METHODS.ID_LS2C_BuildingModeSwitchOK);
		m.WriteInt(buildID);
		m.WriteInt(old);
		m.WriteInt(newItemID);
		Reply(s, m);
	}
	
	/// <summary>
	/// A defence's energy refilled with crystal, up to the storage of its level.
	/// </summary>
	private void OnBuildingFillEnergy(Session s, OutStream os)
	{
		os.ReadInt();
		int buildID = os.ReadInt();
		int crystal = os.ReadInt();
		int rescStoreNum = os.ReadInt();
		string time = os.ReadString();
		Account a = s.Account;
		int index = FindBuild(a, buildID);
		PtCntUserBuildInfo b = index < 0 ? new PtCntUserBuildInfo() : Build(a, index);
		if(index < 0 || BuildingConfig.GetBuildingInfo(b.BuildItemID).BuildingClass != BUILDING_TYPE.Defense || b.Level == 0 || crystal < 0
			|| rescStoreNum > BuildingLevelConfig.Defense_GetDictInfo(b.BuildItemID, b.Level).Storage || !Pay(a, (byte)EnumMoneyType.EMT_Crystal, crystal))
		{
			Fail(s, METHODS.ID_LS2C_BuildingFillEnergyFail, index < 0 ? ERR_CANNOT_NOW : ERR_NO_RESOURCES, buildID, crystal, rescStoreNum, time);
			return;
		}
		b.RescStoreNum = rescStoreNum;
		b.LastRescOutTime = time;
		a.Role.BuildList[index] = b;
		InStream m = Msg(METHODS.ID_LS2C_BuildingFillEnergyOK);
		m.WriteInt(buildID);
		m.WriteInt(crystal);
		m.WriteInt(rescStoreNum);
		m.WriteString(time);
		m.WriteInt(a.Role.Crystal);
		Reply(s, m);
	}
	#endregion
	
	#region Debris
	/// <summary>
	/// Places a debris that has no spot yet (the client picks a free one).
	/// </summary>
	private void OnSetDebrisPos(Session s, OutStream os)
	{
		os.ReadInt();
		int debrisID = os.ReadInt();
		short posX = os.ReadShort();
		short posY = os.ReadShort();
		Account a = s.Account;
		int index = FindDebris(a, debrisID);
		if(index < 0 || !Fits(a, ((PtCntUserDebrisInfo)a.Role.DebrisList[index]).DebrisItemID, posX, posY, debrisID))
		{
			Fail(s, METHODS.ID_LS2C_SetDebrisPosFail, ERR_CANNOT_NOW, debrisID);
			return;
		}
		PtCntUserDebrisInfo d = (PtCntUserDebrisInfo)a.Role.DebrisList[index];
		d.PosX = posX;
		d.PosY = posY;
		a.Role.DebrisList[index] = d;
		InStream m = Msg(METHODS.ID_LS2C_SetDebrisPosOK);
		m.WriteInt(debrisID);
		m.WriteShort(posX);
		m.WriteShort(posY);
		Reply(s, m);
	}
	
	/// <summary>
	/// Starts clearing a debris: a free builder and its price in the building table.
	/// </summary>
	private void OnDebrisClear(Session s, OutStream os)
	{
		os.ReadInt();
		int debrisID = os.ReadInt();
		string time = os.ReadString();
		Account a = s.Account;
		int index = FindDebris(a, debrisID);
		byte type = 0;
		int price = 0;
		string err = index < 0 || ((PtCntUserDebrisInfo)a.Role.DebrisList[index]).State != BuildingState.NORMAL || FreeBuilders(a, time) <= 0 ? ERR_CANNOT_NOW : null;
		if(err == null)
		{
			BuildingConfig.BuildingInfo info = BuildingConfig.GetBuildingInfo(((PtCntUserDebrisInfo)a.Role.DebrisList[index]).DebrisItemID);
			price = Price(new int[] { info.Gold, info.Crystal, 0 }, out type);
			if(!Pay(a, type, price))
			{
				err = ERR_NO_RESOURCES;
			}
		}
		if(err != null)
		{
			Fail(s, METHODS.ID_LS2C_DebrisClearFail, err, debrisID);
			return;
		}
		PtCntUserDebrisInfo d = (PtCntUserDebrisInfo)a.Role.DebrisList[index];
		d.State = BuildingState.CONSTRUCTION;
		d.CleanStartTime = time;
		a.Role.DebrisList[index] = d;
		InStream m = Msg(METHODS.ID_LS2C_DebrisClearOK);
		m.WriteInt(debrisID);
		m.WriteByte(d.State);
		m.WriteString(time);
		m.WriteByte(type);
		m.WriteInt(price);
		m.WriteInt(Money(a, type));
		Reply(s, m);
	}
	
	/// <summary>
	/// A cleared debris goes, once its time has run or paid with cash for the time left: it gives its
	/// experience and DEBRIS_CASH.
	/// </summary>
	private void OnDebrisDone(Session s, OutStream os, bool accelerate)
	{
		os.ReadInt();
		int debrisID = os.ReadInt();
		string time = os.ReadString();
		int cash = accelerate ? os.ReadInt() : 0;
		Account a = s.Account;
		int index = FindDebris(a, debrisID);
		PtCntUserDebrisInfo d = index < 0 ? new PtCntUserDebrisInfo() : (PtCntUserDebrisInfo)a.Role.DebrisList[index];
		int seconds = index < 0 ? 0 : BuildingConfig.GetBuildingInfo(d.DebrisItemID).Time;
		if(index < 0 || d.State != BuildingState.CONSTRUCTION || (accelerate ? cash < TimeCash(d.CleanStartTime, seconds, time) || !Pay(a, (byte)EnumMoneyType.EMT_Cash, cash) : !Due(d.CleanStartTime, seconds, time)))
		{
			if(accelerate)
			{
				Fail(s, METHODS.ID_LS2C_DebrisClearAccelerateFail, ERR_NO_CASH, debrisID, time, cash);
			}
			else
			{
				Fail(s, METHODS.ID_LS2C_DebrisClearFinishFail, ERR_CANNOT_NOW, debrisID);
			}
			return;
		}
		a.Role.DebrisList.RemoveAt(index);
		int exp = DebrisConfig.GetDebrisInfo(d.DebrisItemID).AwardExp;
		AddExp(a, exp);
		a.Cash += DEBRIS_CASH;
		InStream m = Msg(accelerate ? METHODS.ID_LS2C_DebrisClearAccelerateOK : METHODS.ID_LS2C_DebrisClearFinishOK);
		m.WriteInt(debrisID);
		if(accelerate)
		{
			m.WriteInt(cash);
		}
		m.WriteInt(DEBRIS_CASH);
		m.WriteInt(a.Cash);
		m.WriteInt(exp);
		m.WriteByte(a.Role.Level);
		m.WriteInt(a.Role.Exp);
		Reply(s, m);
	}
	
	/// <summary>
	/// Stops clearing a debris; half its price comes back.
	/// </summary>
	private void OnDebrisClearCancel(Session s, OutStream os)
	{
		os.ReadInt();
		int debrisID = os.ReadInt();
		os.ReadString();
		byte backType = os.ReadByte();
		int backNum = os.ReadInt();
		Account a = s.Account;
		int index = FindDebris(a, debrisID);
		if(index < 0 || ((PtCntUserDebrisInfo)a.Role.DebrisList[index]).State != BuildingState.CONSTRUCTION)
		{
			Fail(s, METHODS.ID_LS2C_DebrisClearCancelFail, ERR_CANNOT_NOW, debrisID, backType, backNum);
			return;
		}
		PtCntUserDebrisInfo d = (PtCntUserDebrisInfo)a.Role.DebrisList[index];
		BuildingConfig.BuildingInfo info = BuildingConfig.GetBuildingInfo(d.DebrisItemID);
		byte type;
		int back = Price(new int[] { info.Gold, info.Crystal, 0 }, out type) / 2;
		Pay(a, type, -back);
		d.State = BuildingState.NORMAL;
		a.Role.DebrisList[index] = d;
		InStream m = Msg(METHODS.ID_LS2C_DebrisClearCancelOK);
		m.WriteInt(debrisID);
		m.WriteByte(d.State);
		Reply(s, m);
	}
	#endregion
	
	#region Cash
	/// <summary>
	/// Gold or crystal bought with cash at the client's rate (SceneMain.EC_GOLD_NEED_CASH,
	/// EC_CRYSTAL_NEED_CASH).
	/// </summary>
	private void OnCashBuy(Session s, OutStream os, bool crystal)
	{
		int num = os.ReadInt();
		string callfor = os.ReadString();
		Account a = s.Account;
		int cash = crystal ? SceneMain.EC_CRYSTAL_NEED_CASH(num) : SceneMain.EC_GOLD_NEED_CASH(num);
		if(a == null || !a.HasRole || num <= 0 || !Pay(a, (byte)EnumMoneyType.EMT_Cash, cash))
		{
			Fail(s, crystal ? METHODS.ID_LS2C_CashBuyCrystalFail : METHODS.ID_LS2C_CashBuyGoldFail, ERR_NO_CASH, num, callfor);
			return;
		}
		int times = crystal ? ++a.CashBuyCrystalTimes : ++a.CashBuyGoldTimes;
		if(crystal)
		{
			a.Role.Crystal += num;
		}
		else
		{
			a.Role.Gold += num;
		}
		InStream m = Msg(crystal ? METHODS.ID_LS2C_CashBuyCrystalOK : METHODS.ID_LS2C_CashBuyGoldOK);
		m.WriteInt(num);
		m.WriteString(callfor);
		m.WriteInt(num);
		m.WriteInt(times);
		m.WriteByte(0);
		m.WriteInt(cash);
		Reply(s, m);
	}
	
	/// <summary>
	/// One more builder, at the client's price for the builders it has (SceneMain.BuyBuildQueueNeedCash).
	/// </summary>
	private void OnBuyBuildQueue(Session s, OutStream os)
	{
		os.ReadInt();
		int cash = os.ReadInt();
		Account a = s.Account;
		int total = a == null || !a.HasRole ? 0 : a.Self.AddQueues + 1;
		int price = total == 1 ? 250 : total == 2 ? 500 : total == 3 ? 1000 : 2000;
		if(total == 0 || cash != price || !Pay(a, (byte)EnumMoneyType.EMT_Cash, cash))
		{
			Fail(s, METHODS.ID_LS2C_BuyBuildQueueFail, ERR_NO_CASH, cash);
			return;
		}
		a.Self.AddQueues++;
		InStream m = Msg(METHODS.ID_LS2C_BuyBuildQueueOK);
		m.WriteInt(cash);
		m.WriteInt(a.Cash);
		m.WriteByte(a.Self.AddQueues);
		Reply(s, m);
	}
	#endregion
}
