// Stand-in for the game's servers: the battles (FightProto), the battle reports (FightReportProto)
// and the visits (InteractionProto). The enemies are the other players it keeps; it starts some of
// its own, made from newrole.xml. The battles run on the client, which reports its losses, loot and
// destroyed buildings; the result, the honour and the report are worked out here from those. The
// reports are kept one file a player (Reports/<UserID>.dat).
using System;
using System.Collections.Generic;
using System.IO;
using protocol;
using VirtualWorld;

public partial class GameServer
{
	/// <summary>
	/// The players the server keeps of its own (no device, no e-mail), to be found as enemies.
	/// </summary>
	public const int KEPT_PLAYERS = 3;
	/// <summary>
	/// How many reports a player keeps; they all go in one page.
	/// </summary>
	public const int REPORT_COUNT = 20;
	// Keys that UIMain.FightOneRequestFail tells apart: the target is under a shield.
	public const string ERR_PROTECTED = "10246";
	
	/// <summary>
	/// A battle of one link: the enemy (or the stage) and what the client has reported so far.
	/// </summary>
	private class Fight
	{
		public Account	Attacker;
		public Account	Enemy;
		public int		TuituID;
		public int		PointID;
		public bool		Started;
		public List<int>	Destroyed = new List<int>();
		public Dictionary<int, int>	Troops = new Dictionary<int, int>();
		public Dictionary<int, int>	Magics = new Dictionary<int, int>();
		public int[]	Loot = new int[4];
		public bool		CastleDestroyed;
		public int		Rate;
		public bool		Revenge;
	}
	
	private readonly Dictionary<Session, Fight>	mFights = new Dictionary<Session, Fight>();
	private readonly Dictionary<int, List<PtCntUserFightReportInfo>>	mReports = new Dictionary<int, List<PtCntUserFightReportInfo>>();
	/// <summary>
	/// Gold, crystal, marrow and experience of each stage (world * 1000 + stage), as the table
	/// gives them: the client changes its copy of the table as it plays.
	/// </summary>
	private readonly Dictionary<int, int[]>	mStages = new Dictionary<int, int[]>();
	
	private void RegisterFightHandlers()
	{
		if(BuildingConfig.BuildingInfoDict == null)
		{
			BuildingConfig.LoadXML("Xml/BuildingInfo", "Xml/DebrisInfo");
			BuildingLevelConfig.LoadXML("Xml/BuildingLevelInfo");
		}
		MapConfig.LoadXML("Xml/MapInfo");
		foreach(MapInfo map in MapConfig.MapInfoDict.Values)
		{
			foreach(StageInfo st in map.DictStages.Values)
			{
				mStages[map.ID * 1000 + st.StageID] = new int[] { st.Golden, st.Crystal, st.Marrow, st.Exp };
			}
		}
		mHandlers[METHODS.ID_C2LS_FightRequest] = OnFightRequest;
		mHandlers[METHODS.ID_C2LS_FightOneRequest] = OnFightOneRequest;
		mHandlers[METHODS.ID_C2LS_FightConsumeAndGain] = OnFightConsumeAndGain;
		mHandlers[METHODS.ID_C2LS_FightOver] = OnFightOver;
		mHandlers[METHODS.ID_C2LS_TuituFightRequest] = OnTuituFightRequest;
		mHandlers[METHODS.ID_C2LS_TuituFightConsumeAndGain] = OnTuituFightConsumeAndGain;
		mHandlers[METHODS.ID_C2LS_TuituFightOver] = OnTuituFightOver;
		mHandlers[METHODS.ID_C2BS_GetMyFightReportList] = OnGetMyFightReportList;
		mHandlers[METHODS.ID_C2LS_RequestSomeUserData] = OnRequestSomeUserData;
	}
	
	/// <summary>
	/// Makes the kept players that are missing, without a shield.
	/// </summary>
	private void KeepPlayers()
	{
		for(int n = mAccounts.FindAll(x => x.MacCode.Length == 0 && x.EMail.Length == 0).Count; n < KEPT_PLAYERS; n++)
		{
			Account a = NewAccount(string.Empty);
			PtUserRoleCreateInfo create = new PtUserRoleCreateInfo();
			create.Icon = string.Empty;
			CreateRole(a, "Player" + a.UserID, create);
			a.Self.ProtectHoldSeconds = 0;
			SaveAccount(a);
		}
	}
	
	private static bool Protected(Account a)
	{
		return DateTime.Parse(a.Self.ProtectStartTime).AddSeconds(a.Self.ProtectHoldSeconds) > DateTime.Now;
	}
	
	/// <summary>
	/// The attacker's shield ends with an attack on a player (no enemy: a stage), as the client's
	/// CancelProtectTime ends it.
	/// </summary>
	private Fight StartFight(Session s, Account enemy)
	{
		if(enemy != null)
		{
			s.Account.Self.ProtectStartTime = NEVER;
			s.Account.Self.ProtectHoldSeconds = 0;
		}
		Fight f = new Fight();
		f.Attacker = s.Account;
		f.Enemy = enemy;
		mFights[s] = f;
		return f;
	}
	
	private static PtCntUserBuildInfo Castle(Account a)
	{
		foreach(PtCntUserBuildInfo b in a.Role.BuildList)
		{
			if(b.BuildItemID == 1)
			{
				return b;
			}
		}
		return new PtCntUserBuildInfo();
	}
	
	/// <summary>
	/// The most of a resource (1 gold, 2 crystal, 3 marrow) the role's finished stores hold, as the
	/// client's GameData counts it: the castle holds gold and crystal, each store its own.
	/// </summary>
	private static int Capacity(Account a, int resource)
	{
		int max = 0;
		foreach(PtCntUserBuildInfo b in a.Role.BuildList)
		{
			BuildingConfig.BuildingInfo info = BuildingConfig.GetBuildingInfo(b.BuildItemID);
			int type = info.BuildingType;
			if(info.BuildingClass == BUILDING_TYPE.Source && b.Level > 0 && ((type == resource + 1 || type == 4) && resource < 3 || (type == 6 && resource == 3)))
			{
				max += BuildingLevelConfig.Source_GetDictInfo(b.BuildItemID, b.Level).Capacity;
			}
		}
		return max;
	}
	
	/// <summary>
	/// Adds loot to the role's resource, up to what its stores hold, as the client's AddPlayerGold does.
	/// </summary>
	private static void Gain(Account a, int resource, int num)
	{
		int have = resource == 1 ? a.Role.Gold : resource == 2 ? a.Role.Crystal : a.Role.Marrow;
		have = Math.Max(have, Math.Min(have + num, Capacity(a, resource)));
		if(resource == 1)
		{
			a.Role.Gold = have;
		}
		else if(resource == 2)
		{
			a.Role.Crystal = have;
		}
		else
		{
			a.Role.Marrow = have;
		}
	}
	
	/// <summary>
	/// Troops and magic used in a battle leave the attacker; the battle has started with the first.
	/// </summary>
	private static void Consume(Fight f, PtIntKeyValueList troops, PtIntKeyValueList magics)
	{
		Account a = f.Attacker;
		foreach(PtIntKeyValueInfo kv in troops)
		{
			for(int i = 0; i < a.Role.TroopList.Count; i++)
			{
				PtCntUserTroopInfo t = (PtCntUserTroopInfo)a.Role.TroopList[i];
				if(t.TroopItemID == kv.Key)
				{
					t.Num = Math.Max(0, t.Num - kv.Value);
					a.Role.TroopList[i] = t;
					f.Troops[kv.Key] = (f.Troops.ContainsKey(kv.Key) ? f.Troops[kv.Key] : 0) + kv.Value;
				}
			}
		}
		foreach(PtIntKeyValueInfo kv in magics)
		{
			for(int i = 0; i < a.Role.MagicList.Count; i++)
			{
				PtCntUserMagicInfo m = (PtCntUserMagicInfo)a.Role.MagicList[i];
				if(m.MagicItemID == kv.Key)
				{
					m.Num = Math.Max(0, m.Num - kv.Value);
					a.Role.MagicList[i] = m;
					f.Magics[kv.Key] = (f.Magics.ContainsKey(kv.Key) ? f.Magics[kv.Key] : 0) + kv.Value;
				}
			}
		}
		f.Started |= f.Troops.Count > 0 || f.Magics.Count > 0;
	}
	
#region Battles
	
	/// <summary>
	/// Finding an enemy costs the gold the client takes (30 + 50 a castle level), found or not. The
	/// enemy is a player with a role, not this one, not logged in and not under a shield: the first
	/// one the client has not met lately (its list of ids), else one it has.
	/// </summary>
	private void OnFightRequest(Session s, OutStream os)
	{
		int protoOrd = os.ReadInt();
		List<string> met = new List<string>(os.ReadString().Split(','));
		Account a = s.Account;
		int cost = a == null || !a.HasRole ? 0 : 30 + 50 * Castle(a).Level;
		List<Account> enemies = a == null || !a.HasRole || a.Role.Gold < cost ? new List<Account>()
			: mAccounts.FindAll(x => x != a && x.HasRole && x.Session == null && !Protected(x));
		if(a != null && a.HasRole)
		{
			a.Role.Gold -= Math.Min(cost, a.Role.Gold);
		}
		if(enemies.Count == 0)
		{
			InStream f = Fail(METHODS.ID_LS2C_FightRequestFail, ERR_CANNOT_NOW);
			f.WriteInt(protoOrd);
			Reply(s, f);
			return;
		}
		
		Account enemy = enemies.Find(x => !met.Contains(x.UserID.ToString())) ?? enemies[0];
		StartFight(s, enemy);
		InStream m = Msg(METHODS.ID_LS2C_FightRequestOK);
		m.WriteInt(protoOrd);
		m.WriteInt(cost);
		m.WriteInt(a.Role.Gold);
		METHODS.PtCntUserRoleInfo_Write(m, enemy.Role);
		Reply(s, m);
	}
	
	/// <summary>
	/// An attack on a player by id, or a revenge from a report: any other player with a role who is
	/// not under a shield.
	/// </summary>
	private void OnFightOneRequest(Session s, OutStream os)
	{
		int protoOrd = os.ReadInt();
		int targetUserID = os.ReadInt();
		string forFightTime = os.ReadString();
		Account a = s.Account;
		Account target = a == null ? null : FindAccount(targetUserID);
		if(target == null || target == a || Protected(target))
		{
			InStream f = Fail(METHODS.ID_LS2C_FightOneRequestFail, target == null || target == a ? ERR_USER_NOT_EXIST : ERR_PROTECTED);
			f.WriteInt(protoOrd);
			Reply(s, f);
			return;
		}
		
		StartFight(s, target).Revenge = forFightTime.Length > 0;
		InStream m = Msg(METHODS.ID_LS2C_FightOneRequestOK);
		METHODS.PtCntUserRoleInfo_Write(m, target.Role);
		Reply(s, m);
	}
	
	/// <summary>
	/// What the client reports every few seconds of a battle: the troops and magic used, the
	/// buildings destroyed, and the loot, from the stores in sums and from the mines by id. The enemy
	/// loses what it holds of that, the attacker gains it up to what its stores hold.
	/// </summary>
	private void OnFightConsumeAndGain(Session s, OutStream os)
	{
		os.ReadInt();
		int matchedUserID = os.ReadInt();
		os.ReadString();
		PtIntKeyValueList troops, magics, beasts, energy, defenseBeasts, golds, crystals;
		PtIntList destroyed;
		METHODS.PtIntKeyValueList_Read(os, out troops);
		METHODS.PtIntKeyValueList_Read(os, out magics);
		METHODS.PtIntKeyValueList_Read(os, out beasts);
		METHODS.PtIntList_Read(os, out destroyed);
		METHODS.PtIntKeyValueList_Read(os, out energy);
		METHODS.PtIntKeyValueList_Read(os, out defenseBeasts);
		METHODS.PtIntKeyValueList_Read(os, out golds);
		METHODS.PtIntKeyValueList_Read(os, out crystals);
		int[] depot = { 0, os.ReadInt(), os.ReadInt(), os.ReadInt() };
		Fight f;
		if(!mFights.TryGetValue(s, out f) || f.Enemy == null || f.Enemy.UserID != matchedUserID)
		{
			return;
		}
		
		Consume(f, troops, magics);
		HurtBeasts(f.Attacker, beasts);
		HurtBeasts(f.Enemy, defenseBeasts);
		if(f.Revenge && f.Started)
		{
			// The reports of the enemy's attacks are taken revenge for, as the client marks them.
			f.Revenge = false;
			List<PtCntUserFightReportInfo> reports = Reports(s.Account.UserID);
			for(int i = 0; i < reports.Count; i++)
			{
				PtCntUserFightReportInfo r = reports[i];
				if(r.RelatedUserID == matchedUserID)
				{
					r.FightBackState = (byte)EnumFightReportReviewState.FightReportReviewState_Looked;
					r.LastFightBackTime = Now();
					reports[i] = r;
				}
			}
			SaveReports(s.Account.UserID);
		}
		foreach(int id in destroyed)
		{
			f.Destroyed.Add(id);
		}
		Account e = f.Enemy;
		int[] have = { 0, e.Role.Gold, e.Role.Crystal, e.Role.Marrow };
		for(int r = 1; r <= 3; r++)
		{
			int taken = Math.Min(depot[r], have[r]);
			have[r] -= taken;
			for(int i = 0; r < 3 && i < e.Role.BuildList.Count; i++)
			{
				PtCntUserBuildInfo b = (PtCntUserBuildInfo)e.Role.BuildList[i];
				foreach(PtIntKeyValueInfo kv in r == 1 ? golds : crystals)
				{
					if(kv.Key == b.BuildID)
					{
						int take = Math.Min(kv.Value, b.RescStoreNum);
						b.RescStoreNum -= take;
						taken += take;
					}
				}
				e.Role.BuildList[i] = b;
			}
			f.Loot[r] += taken;
			Gain(f.Attacker, r, taken);
		}
		e.Role.Gold = have[1];
		e.Role.Crystal = have[2];
		e.Role.Marrow = have[3];
	}
	
	/// <summary>
	/// The end of a battle. One that never started (the enemy only looked at, or passed over for the
	/// next) ends with result 0 and leaves nothing. Else the result is the client's cup; the honour
	/// the client showed for a win or a loss moves from one player to the other, the enemy gets the
	/// client's shield for the destruction, and the report with the replay's name.
	/// </summary>
	private void OnFightOver(Session s, OutStream os)
	{
		os.ReadInt();
		int matchedUserID = os.ReadInt();
		string videoName = os.ReadString();
		Account a = s.Account;
		if(a == null || !a.HasRole)
		{
			InStream fail = Fail(METHODS.ID_LS2C_FightOverFail, ERR_CANNOT_NOW);
			fail.WriteInt(matchedUserID);
			fail.WriteString(videoName);
			Reply(s, fail);
			return;
		}
		
		Fight f;
		byte result = 0;
		int gain = 0, exp = 0;
		if(mFights.TryGetValue(s, out f) && f.Enemy != null && f.Enemy.UserID == matchedUserID)
		{
			mFights.Remove(s);
			if(f.Started || videoName.Length > 0)
			{
				result = FightResult(f, out gain);
				Account e = f.Enemy;
				e.Role.Honor = Math.Max(0, e.Role.Honor - gain);
				a.Role.Honor = Math.Max(0, a.Role.Honor + gain);
				int hours = f.CastleDestroyed ? GameDefine.DestroyMajorCityRule : 0;
				for(int i = 0; i < GameDefine.FightProTimeRule.GetLength(0); i++)
				{
					if(f.Rate > GameDefine.FightProTimeRule[i, 0])
					{
						hours = Math.Max(hours, GameDefine.FightProTimeRule[i, 1]);
					}
				}
				if(hours > 0)
				{
					e.Self.ProtectStartTime = Now();
					e.Self.ProtectHoldSeconds = hours * 3600;
				}
				if(f.CastleDestroyed)
				{
					exp = BuildingLevelConfig.Build_GetDictInfo(1, Castle(e).Level).Exp;
					AddExp(a, exp);
				}
				AddReport(f, result, -gain, videoName);
				TaskProgress(a, EnumTaskCondType.ETCT_PlunderRescInMatchFight, 2, f.Loot[1]);
				TaskProgress(a, EnumTaskCondType.ETCT_PlunderRescInMatchFight, 3, f.Loot[2]);
				TaskProgress(a, EnumTaskCondType.ETCT_GetHonorInMatchFight, 0, a.Role.Honor);
				if(result != 4)
				{
					TaskProgress(a, EnumTaskCondType.ETCT_WinTimesInMatchFight, 0, 0);
				}
				foreach(PtCntUserBuildInfo b in e.Role.BuildList)
				{
					if(f.Destroyed.Contains(b.BuildID))
					{
						TaskProgress(a, EnumTaskCondType.ETCT_DestroyBuildInMatchFight, b.BuildItemID, 1);
					}
				}
				SaveAccount(e);
				SaveAccount(a);
			}
		}
		
		InStream m = Msg(METHODS.ID_LS2C_FightOverOK);
		m.WriteInt(matchedUserID);
		m.WriteString(videoName);
		m.WriteByte(result);
		m.WriteInt(gain);
		m.WriteInt(a.Role.Honor);
		m.WriteInt(exp);
		m.WriteByte(a.Role.Level);
		m.WriteInt(a.Role.Exp);
		Reply(s, m);
	}
	
	/// <summary>
	/// The cup of a battle, as the client shows it, from the share of the enemy's buildings that
	/// count (all but walls, debris, decorations and mines) destroyed: 3 (gold) with all of them, 2
	/// (silver) with the castle and half, 1 (copper) with the castle or half, else 4 (lost). The
	/// honour of a win or a loss is the client's (GameData.EnemyDataProcessing), a loss below 0.
	/// </summary>
	private static byte FightResult(Fight f, out int gain)
	{
		Account e = f.Enemy;
		int total = 0, destroyed = 0;
		foreach(PtCntUserBuildInfo b in e.Role.BuildList)
		{
			BUILDING_TYPE type = BuildingConfig.GetBuildingInfo(b.BuildItemID).BuildingClass;
			if(type != BUILDING_TYPE.Wall && type != BUILDING_TYPE.Debris && type != BUILDING_TYPE.Decorate && type != BUILDING_TYPE.Mine)
			{
				total++;
				if(f.Destroyed.Contains(b.BuildID))
				{
					destroyed++;
					f.CastleDestroyed |= b.BuildItemID == 1;
				}
			}
		}
		f.Rate = total == 0 ? 100 : destroyed * 100 / total;
		byte result = f.Rate == 100 ? (byte)3 : f.CastleDestroyed && f.Rate >= 50 ? (byte)2 : f.CastleDestroyed || f.Rate >= 50 ? (byte)1 : (byte)4;
		int castles = Castle(f.Attacker).Level - Castle(e).Level;
		int levels = f.Attacker.Role.Level - e.Role.Level;
		gain = result != 4 ? 30 - (castles * 10 + levels * 2) / 10 : (-levels * 10 - castles) / 10 - 20;
		return result;
	}
#endregion
	
#region Stages
	
	/// <summary>
	/// The role's record of a stage, new (not yet broken) if it has none.
	/// </summary>
	private static int FindStage(Account a, int tuituID, int pointID)
	{
		for(int i = 0; i < a.Role.TuituList.Count; i++)
		{
			PtCntUserTuituInfo t = (PtCntUserTuituInfo)a.Role.TuituList[i];
			if(t.TuituID == tuituID && t.PointID == pointID)
			{
				return i;
			}
		}
		PtCntUserTuituInfo n = new PtCntUserTuituInfo();
		n.TuituID = tuituID;
		n.PointID = pointID;
		n.LastBreakTime = NEVER;
		n.C_BreakStatTime = NEVER;
		a.Role.TuituList.Add(n);
		return a.Role.TuituList.Count - 1;
	}
	
	/// <summary>
	/// A stage is open when it is the first one, when it was fought before, or when the stage before
	/// it was broken. A special stage is broken once a day.
	/// </summary>
	private void OnTuituFightRequest(Session s, OutStream os)
	{
		os.ReadInt();
		int tuituID = os.ReadInt();
		int pointID = os.ReadInt();
		byte canUseCash = os.ReadByte();
		Account a = s.Account;
		StageInfo st = a == null || !a.HasRole || !MapConfig.MapInfoDict.ContainsKey(tuituID) ? null : MapConfig.GetStageInfo(tuituID, pointID);
		bool open = st != null && (st == MapConfig.MapFirstStage(MapConfig.FirstWorld().ID) && tuituID == MapConfig.FirstWorld().ID);
		PtCntUserTuituInfo stage = new PtCntUserTuituInfo();
		foreach(PtCntUserTuituInfo t in st == null ? new PtCntUserTuituList() : a.Role.TuituList)
		{
			StageInfo before = MapConfig.GetStageInfo(t.TuituID, t.PointID);
			open |= t.TuituID == tuituID && (t.PointID == pointID || (t.BreakState > 0 && before != null && before.Nextstage == pointID));
			if(t.TuituID == tuituID && t.PointID == pointID)
			{
				stage = t;
			}
		}
		if(!open || (st.IsSpecial == 1 && stage.C_BreakTimes > 0 && DateTime.Parse(stage.LastBreakTime).Date == DateTime.Today))
		{
			InStream f = Fail(METHODS.ID_LS2C_TuituFightRequestFail, ERR_CANNOT_NOW);
			f.WriteInt(tuituID);
			f.WriteInt(pointID);
			f.WriteByte(canUseCash);
			Reply(s, f);
			return;
		}
		
		Fight fight = StartFight(s, null);
		fight.TuituID = tuituID;
		fight.PointID = pointID;
		stage = (PtCntUserTuituInfo)a.Role.TuituList[FindStage(a, tuituID, pointID)];
		int[] full = mStages[tuituID * 1000 + pointID];
		PtCntUserBeastInfo none = new PtCntUserBeastInfo();
		none.LastHPCalcTime = NEVER;
		InStream m = Msg(METHODS.ID_LS2C_TuituFightRequestOK);
		m.WriteInt(tuituID);
		m.WriteInt(pointID);
		m.WriteByte(canUseCash);
		m.WriteInt(0);
		m.WriteInt(Math.Max(0, full[0] - stage.PlunderGoldSum));
		m.WriteInt(Math.Max(0, full[1] - stage.PlunderCrystalSum));
		m.WriteInt(Math.Max(0, full[2] - stage.PlunderMarrowSum));
		METHODS.PtCntUserBeastInfo_Write(m, none);
		Reply(s, m);
	}
	
	/// <summary>
	/// A stage's report: as a battle's, but the loot is the stage's, which it holds up to the table's
	/// amounts, and the client tells how much of it is destroyed and whether its castle is.
	/// </summary>
	private void OnTuituFightConsumeAndGain(Session s, OutStream os)
	{
		os.ReadInt();
		int tuituID = os.ReadInt();
		int pointID = os.ReadInt();
		os.ReadString();
		PtIntKeyValueList troops, magics, beasts;
		METHODS.PtIntKeyValueList_Read(os, out troops);
		METHODS.PtIntKeyValueList_Read(os, out magics);
		METHODS.PtIntKeyValueList_Read(os, out beasts);
		byte castleDestroyed = os.ReadByte();
		byte rate = os.ReadByte();
		int[] gains = { 0, os.ReadInt(), os.ReadInt(), os.ReadInt() };
		Fight f;
		if(!mFights.TryGetValue(s, out f) || f.TuituID != tuituID || f.PointID != pointID)
		{
			return;
		}
		
		Consume(f, troops, magics);
		HurtBeasts(s.Account, beasts);
		f.CastleDestroyed |= castleDestroyed != 0;
		f.Rate = Math.Max(f.Rate, rate);
		int index = FindStage(s.Account, tuituID, pointID);
		PtCntUserTuituInfo t = (PtCntUserTuituInfo)s.Account.Role.TuituList[index];
		int[] full = mStages[tuituID * 1000 + pointID];
		int[] sums = { 0, t.PlunderGoldSum, t.PlunderCrystalSum, t.PlunderMarrowSum };
		for(int r = 1; r <= 3; r++)
		{
			int taken = Math.Max(0, Math.Min(gains[r], full[r - 1] - sums[r]));
			sums[r] += taken;
			Gain(s.Account, r, taken);
		}
		t.PlunderGoldSum = sums[1];
		t.PlunderCrystalSum = sums[2];
		t.PlunderMarrowSum = sums[3];
		s.Account.Role.TuituList[index] = t;
	}
	
	/// <summary>
	/// The end of a stage: the client's cup (3 all destroyed, 2 the castle and half, 1 the castle or
	/// half, 0 lost), kept on the stage if it is better; the first gold cup of a stage counts a
	/// trophy, and its castle destroyed gives the stage's experience, as the client counts them.
	/// </summary>
	private void OnTuituFightOver(Session s, OutStream os)
	{
		os.ReadInt();
		int tuituID = os.ReadInt();
		int pointID = os.ReadInt();
		Account a = s.Account;
		Fight f;
		if(a == null || !mFights.TryGetValue(s, out f) || f.TuituID != tuituID || f.PointID != pointID)
		{
			InStream fail = Fail(METHODS.ID_LS2C_TuituFightOverFail, ERR_CANNOT_NOW);
			fail.WriteInt(tuituID);
			fail.WriteInt(pointID);
			Reply(s, fail);
			return;
		}
		
		mFights.Remove(s);
		byte result = f.Rate >= 100 ? (byte)3 : f.CastleDestroyed && f.Rate >= 50 ? (byte)2 : f.CastleDestroyed || f.Rate >= 50 ? (byte)1 : (byte)0;
		int exp = 0;
		int index = FindStage(a, tuituID, pointID);
		PtCntUserTuituInfo t = (PtCntUserTuituInfo)a.Role.TuituList[index];
		if(result > 0)
		{
			if(result == 3 && t.BreakState != 3)
			{
				a.Role.TuituGoldCup++;
				TaskProgress(a, EnumTaskCondType.ETCT_GetCupInTuituFight, 0, 0);
			}
			if(f.CastleDestroyed)
			{
				exp = mStages[tuituID * 1000 + pointID][3];
				AddExp(a, exp);
			}
			t.BreakState = Math.Max(t.BreakState, result);
			t.C_BreakTimes++;
			t.LastBreakTime = Now();
			a.Role.TuituList[index] = t;
		}
		SaveAccount(a);
		
		PtCntUserBeastInfo none = new PtCntUserBeastInfo();
		none.LastHPCalcTime = NEVER;
		InStream m = Msg(METHODS.ID_LS2C_TuituFightOverOK);
		m.WriteInt(tuituID);
		m.WriteInt(pointID);
		m.WriteByte(result);
		m.WriteInt(exp);
		m.WriteByte(a.Role.Level);
		m.WriteInt(a.Role.Exp);
		m.WriteInt(a.Role.TuituSilverCup);
		m.WriteInt(a.Role.TuituGoldCup);
		METHODS.PtCntUserBeastInfo_Write(m, none);
		Reply(s, m);
	}
#endregion
	
#region Reports and visits
	
	private List<PtCntUserFightReportInfo> Reports(int userID)
	{
		List<PtCntUserFightReportInfo> list;
		if(!mReports.TryGetValue(userID, out list))
		{
			string file = Path.Combine(DataFolder, "Reports", userID + ".dat");
			PtCntUserFightReportList read = new PtCntUserFightReportList();
			if(File.Exists(file))
			{
				METHODS.PtCntUserFightReportList_Read(new OutStream(File.ReadAllBytes(file)), out read);
			}
			list = Items<PtCntUserFightReportInfo>(read);
			mReports[userID] = list;
		}
		return list;
	}
	
	/// <summary>
	/// The enemy's report of a battle, newest first: who attacked, the cup, the honour the enemy got
	/// (below 0 for a loss), the troops and magic used ("id=num|level;..."), the loot and the replay.
	/// </summary>
	private void AddReport(Fight f, byte result, int honor, string videoName)
	{
		Account a = f.Attacker;
		PtCntUserFightReportInfo r = new PtCntUserFightReportInfo();
		r.FightTime = Now();
		r.RelatedUserID = a.UserID;
		r.RelatedRoleName = a.Role.RoleName;
		r.RelatedGender = a.Role.Gender;
		r.RelatedIcon = a.Role.Icon;
		r.RelatedLevel = a.Role.Level;
		r.FightResult = result;
		r.GainHonor = honor;
		r.TroopConsume = string.Empty;
		foreach(PtCntUserTroopInfo t in a.Role.TroopList)
		{
			if(f.Troops.ContainsKey(t.TroopItemID))
			{
				r.TroopConsume += (r.TroopConsume.Length > 0 ? ";" : "") + t.TroopItemID + "=" + f.Troops[t.TroopItemID] + "|" + t.Level;
			}
		}
		r.MagicConsume = string.Empty;
		foreach(PtCntUserMagicInfo m in a.Role.MagicList)
		{
			if(f.Magics.ContainsKey(m.MagicItemID))
			{
				r.MagicConsume += (r.MagicConsume.Length > 0 ? ";" : "") + m.MagicItemID + "=" + f.Magics[m.MagicItemID] + "|" + m.Level;
			}
		}
		r.AttachBeastConsume = string.Empty;
		r.VideoName = videoName;
		r.GoldLoss = f.Loot[1];
		r.CrystalLoss = f.Loot[2];
		r.MarrowLoss = f.Loot[3];
		r.LastFightBackTime = NEVER;
		
		List<PtCntUserFightReportInfo> list = Reports(f.Enemy.UserID);
		list.Insert(0, r);
		if(list.Count > REPORT_COUNT)
		{
			list.RemoveAt(REPORT_COUNT);
		}
		SaveReports(f.Enemy.UserID);
	}
	
	private void SaveReports(int userID)
	{
		Directory.CreateDirectory(Path.Combine(DataFolder, "Reports"));
		InStream w = new InStream();
		METHODS.PtCntUserFightReportList_Write(w, Pt<PtCntUserFightReportList>(Reports(userID)));
		File.WriteAllBytes(Path.Combine(DataFolder, "Reports", userID + ".dat"), w.GetByteStream());
	}
	
	/// <summary>
	/// All the player's reports in one page, of one.
	/// </summary>
	private void OnGetMyFightReportList(Session s, OutStream os)
	{
		byte pageno = os.ReadByte();
		if(s.Account == null || !s.Account.HasRole)
		{
			InStream f = Fail(METHODS.ID_BS2C_GetMyFightReportListFail, ERR_CANNOT_NOW);
			f.WriteByte(pageno);
			Reply(s, f);
			return;
		}
		InStream m = Msg(METHODS.ID_BS2C_GetMyFightReportListOK);
		m.WriteByte(pageno);
		m.WriteByte(1);
		METHODS.PtCntUserFightReportList_Write(m, Pt<PtCntUserFightReportList>(Reports(s.Account.UserID)));
		Reply(s, m);
	}
	
	/// <summary>
	/// Other players' bases, for a visit: each one's role, buildings and debris in parts, then the
	/// end; none of them found is a failure.
	/// </summary>
	private void OnRequestSomeUserData(Session s, OutStream os)
	{
		string requestfor = os.ReadString();
		PtIntList ids;
		METHODS.PtIntList_Read(os, out ids);
		List<Account> found = new List<Account>();
		foreach(int id in ids)
		{
			Account t = s.Account == null ? null : FindAccount(id);
			if(t != null)
			{
				found.Add(t);
			}
		}
		if(found.Count == 0)
		{
			InStream f = Fail(METHODS.ID_LS2C_RequestSomeUserDataFail, ERR_USER_NOT_EXIST);
			f.WriteString(requestfor);
			METHODS.PtIntList_Write(f, ids);
			Reply(s, f);
			return;
		}
		
		int guid = ++mLoadGuid;
		foreach(Account t in found)
		{
			InStream m = Msg(METHODS.ID_LS2C_RequestSomeUserDataOK_Send1);
			m.WriteInt(t.UserID);
			m.WriteInt(guid);
			METHODS.PtCntUserRoleInfo_Write(m, t.Role);
			Reply(s, m);
			m = Msg(METHODS.ID_LS2C_RequestSomeUserDataOK_Send3);
			m.WriteInt(t.UserID);
			m.WriteInt(guid);
			m.WriteByte(0);
			METHODS.PtCntUserBuildList_Write(m, t.Role.BuildList);
			Reply(s, m);
			m = Msg(METHODS.ID_LS2C_RequestSomeUserDataOK_Send5);
			m.WriteInt(t.UserID);
			m.WriteInt(guid);
			m.WriteByte(0);
			METHODS.PtCntUserDebrisList_Write(m, t.Role.DebrisList);
			Reply(s, m);
		}
		InStream over = Msg(METHODS.ID_LS2C_RequestSomeUserDataOK_SendOver);
		over.WriteInt(found.Count);
		over.WriteInt(ids.Count - found.Count);
		over.WriteString(requestfor);
		Reply(s, over);
	}
#endregion
}
