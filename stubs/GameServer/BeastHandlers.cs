// Stand-in for the game's servers: the beast handlers (BeastProto). A summon draws a beast from the
// game's beast tables; beasts are put in a beast pen's cage and taken back, levelled with marrow,
// evolved with crystal and copies of themselves, hurt in battles, healed with cash and decomposed
// into marrow.
using System;
using System.Collections.Generic;
using protocol;
using VirtualWorld;

public partial class GameServer
{
	public const int BEAST_PEN = 47;

	private readonly Random mBeastRandom = new Random();

	private void RegisterBeastHandlers()
	{
		mHandlers[METHODS.ID_C2LS_BeastBallotByCash] = OnBeastBallotByCash;
		mHandlers[METHODS.ID_C2LS_BeastBallotByGuildScore] = OnBeastBallotByGuildScore;
		mHandlers[METHODS.ID_C2LS_BeastBallotByCashTenEven] = OnBeastBallotByCashTenEven;
		mHandlers[METHODS.ID_C2LS_UntieBeast] = OnUntieBeast;
		mHandlers[METHODS.ID_C2LS_TieBeast] = OnTieBeast;
		mHandlers[METHODS.ID_C2LS_UpdateBeastHP] = OnUpdateBeastHP;
		mHandlers[METHODS.ID_C2LS_RestoreBeastHP] = OnRestoreBeastHP;
		mHandlers[METHODS.ID_C2LS_BeastLevelup] = OnBeastLevelup;
		mHandlers[METHODS.ID_C2LS_BeastEvolution] = OnBeastEvolution;
		mHandlers[METHODS.ID_C2LS_BeastDecompose] = OnBeastDecompose;
	}

	/// <summary>
	/// One beast for cash.
	/// </summary>
	private void OnBeastBallotByCash(Session s, OutStream os)
	{
		os.ReadInt();
		int cash = os.ReadInt();
		Account a = s.Account;
		if(a == null || !a.HasRole || cash <= 0 || a.Cash < cash)
		{
			Fail(s, METHODS.ID_LS2C_BeastBallotByCashFail, ERR_NO_CASH, cash);
			return;
		}
		a.Cash -= cash;
		InStream m = Msg(METHODS.ID_LS2C_BeastBallotByCashOK);
		METHODS.PtCntUserBeastInfo_Write(m, NewBeast(a));
		m.WriteInt(cash);
		Reply(s, m);
	}

	/// <summary>
	/// One beast for guild score.
	/// </summary>
	private void OnBeastBallotByGuildScore(Session s, OutStream os)
	{
		os.ReadInt();
		int score = os.ReadInt();
		Account a = s.Account;
		if(a == null || !a.HasRole || score <= 0 || a.Self.GuildScore < score)
		{
			Fail(s, METHODS.ID_LS2C_BeastBallotByGuildScoreFail, ERR_NO_RESOURCES, score);
			return;
		}
		a.Self.GuildScore -= score;
		InStream m = Msg(METHODS.ID_LS2C_BeastBallotByGuildScoreOK);
		METHODS.PtCntUserBeastInfo_Write(m, NewBeast(a));
		m.WriteInt(score);
		Reply(s, m);
	}

	/// <summary>
	/// Ten beasts for cash.
	/// </summary>
	private void OnBeastBallotByCashTenEven(Session s, OutStream os)
	{
		os.ReadInt();
		int cash = os.ReadInt();
		Account a = s.Account;
		if(a == null || !a.HasRole || cash <= 0 || a.Cash < cash)
		{
			Fail(s, METHODS.ID_LS2C_BeastBallotByCashTenEvenFail, ERR_NO_CASH, cash);
			return;
		}
		a.Cash -= cash;
		PtCntUserBeastList list = new PtCntUserBeastList();
		for(int i = 0; i < 10; i++)
		{
			list.Add(NewBeast(a));
		}
		InStream m = Msg(METHODS.ID_LS2C_BeastBallotByCashTenEvenOK);
		METHODS.PtCntUserBeastList_Write(m, list);
		m.WriteInt(cash);
		Reply(s, m);
	}

	/// <summary>
	/// Puts a beast in the cage of one of the player's beast pens, which holds one beast.
	/// </summary>
	private void OnUntieBeast(Session s, OutStream os)
	{
		os.ReadInt();
		int beastID = os.ReadInt();
		int bindCages = os.ReadInt();
		Account a = s.Account;
		int i = BeastIndex(a, beastID);
		bool free = i >= 0 && Building(a, bindCages, BEAST_PEN) >= 0;
		foreach(PtCntUserBeastInfo other in free ? a.Role.BeastList : new PtCntUserBeastList())
		{
			free &= other.State == 0 || other.BindCages != bindCages;
		}
		if(!free || ((PtCntUserBeastInfo)a.Role.BeastList[i]).State != 0)
		{
			Fail(s, METHODS.ID_LS2C_UntieBeastFail, ERR_CANNOT_NOW, beastID, bindCages);
			return;
		}
		PtCntUserBeastInfo b = BeastState(a, i, 1, bindCages);
		InStream m = Msg(METHODS.ID_LS2C_UntieBeastOK);
		m.WriteInt(beastID);
		m.WriteByte(b.State);
		m.WriteString(b.StateChangeTime);
		m.WriteInt(b.BindCages);
		Reply(s, m);
	}

	/// <summary>
	/// Takes a beast back from its cage.
	/// </summary>
	private void OnTieBeast(Session s, OutStream os)
	{
		os.ReadInt();
		int beastID = os.ReadInt();
		Account a = s.Account;
		int i = BeastIndex(a, beastID);
		if(i < 0 || ((PtCntUserBeastInfo)a.Role.BeastList[i]).State == 0)
		{
			Fail(s, METHODS.ID_LS2C_TieBeastFail, ERR_CANNOT_NOW, beastID);
			return;
		}
		PtCntUserBeastInfo b = BeastState(a, i, 0, 0);
		InStream m = Msg(METHODS.ID_LS2C_TieBeastOK);
		m.WriteInt(beastID);
		m.WriteByte(b.State);
		m.WriteString(b.StateChangeTime);
		m.WriteInt(b.BindCages);
		Reply(s, m);
	}

	/// <summary>
	/// Keeps the HP the client worked out as the beast rests, up to its maximum.
	/// </summary>
	private void OnUpdateBeastHP(Session s, OutStream os)
	{
		os.ReadInt();
		int beastID = os.ReadInt();
		int currHP = os.ReadInt();
		string time = os.ReadString();
		Account a = s.Account;
		int i = BeastIndex(a, beastID);
		if(i < 0 || currHP < 0 || currHP > ((PtCntUserBeastInfo)a.Role.BeastList[i]).C_MaxHP)
		{
			Fail(s, METHODS.ID_LS2C_UpdateBeastHPFail, ERR_CANNOT_NOW, beastID, currHP, time);
			return;
		}
		PtCntUserBeastInfo b = (PtCntUserBeastInfo)a.Role.BeastList[i];
		b.CurrHP = currHP;
		b.LastHPCalcTime = time;
		a.Role.BeastList[i] = b;
		InStream m = Msg(METHODS.ID_LS2C_UpdateBeastHPOK);
		m.WriteInt(beastID);
		m.WriteInt(currHP);
		m.WriteString(time);
		Reply(s, m);
	}

	/// <summary>
	/// Heals a hurt beast at once for the cash the client worked out.
	/// </summary>
	private void OnRestoreBeastHP(Session s, OutStream os)
	{
		os.ReadInt();
		int beastID = os.ReadInt();
		int currHP = os.ReadInt();
		string time = os.ReadString();
		int cash = os.ReadInt();
		Account a = s.Account;
		int i = BeastIndex(a, beastID);
		if(i < 0 || cash < 0 || a.Cash < cash || ((PtCntUserBeastInfo)a.Role.BeastList[i]).CurrHP >= ((PtCntUserBeastInfo)a.Role.BeastList[i]).C_MaxHP)
		{
			Fail(s, METHODS.ID_LS2C_RestoreBeastHPFail, i < 0 || a.Cash >= cash ? ERR_CANNOT_NOW : ERR_NO_CASH, beastID, currHP, time, cash);
			return;
		}
		a.Cash -= cash;
		PtCntUserBeastInfo b = (PtCntUserBeastInfo)a.Role.BeastList[i];
		b.CurrHP = b.C_MaxHP;
		b.LastHPCalcTime = Now();
		a.Role.BeastList[i] = b;
		InStream m = Msg(METHODS.ID_LS2C_RestoreBeastHPOK);
		m.WriteInt(beastID);
		m.WriteInt(b.CurrHP);
		m.WriteString(b.LastHPCalcTime);
		m.WriteInt(cash);
		Reply(s, m);
	}

	/// <summary>
	/// Raises a beast one level below its top for the marrow the level asks.
	/// </summary>
	private void OnBeastLevelup(Session s, OutStream os)
	{
		os.ReadInt();
		int beastID = os.ReadInt();
		byte targetLevel = os.ReadByte();
		int marrow = os.ReadInt();
		int cash = os.ReadInt();
		Account a = s.Account;
		int i = BeastIndex(a, beastID);
		PtCntUserBeastInfo b = i < 0 ? new PtCntUserBeastInfo() : (PtCntUserBeastInfo)a.Role.BeastList[i];
		if(i < 0 || targetLevel != b.Level + 1 || b.Level >= b.C_MaxLevel || a.Role.Marrow < b.C_UpgradeMarrow)
		{
			Fail(s, METHODS.ID_LS2C_BeastLevelupFail, i < 0 ? ERR_CANNOT_NOW : b.Level >= b.C_MaxLevel ? ERR_MAX_LEVEL : ERR_NO_RESOURCES, beastID, targetLevel, marrow, cash);
			return;
		}
		int cost = b.C_UpgradeMarrow;
		a.Role.Marrow -= cost;
		b.Level = targetLevel;
		BeastStats(ref b);
		a.Role.BeastList[i] = b;
		InStream m = Msg(METHODS.ID_LS2C_BeastLevelupOK);
		METHODS.PtCntUserBeastInfo_Write(m, b);
		m.WriteInt(cost);
		m.WriteInt(0);
		Reply(s, m);
	}

	/// <summary>
	/// Raises a beast at its top level one star, giving up as many copies of it (same kind, stars and
	/// rarity, at their top level, not in a cage) as it has stars, and the crystal the client worked
	/// out.
	/// </summary>
	private void OnBeastEvolution(Session s, OutStream os)
	{
		os.ReadInt();
		int beastID = os.ReadInt();
		byte targetQuality = os.ReadByte();
		PtIntList consumed;
		METHODS.PtIntList_Read(os, out consumed);
		int crystal = os.ReadInt();
		Account a = s.Account;
		int i = BeastIndex(a, beastID);
		PtCntUserBeastInfo b = i < 0 ? new PtCntUserBeastInfo() : (PtCntUserBeastInfo)a.Role.BeastList[i];
		bool ok = i >= 0 && targetQuality == b.Quality + 1 && targetQuality <= BeastConfig.GetInfo(b.BeastItemID).MaxQuality
			&& b.Level >= b.C_MaxLevel && consumed.Count == b.Quality && crystal >= 0 && a.Role.Crystal >= crystal;
		List<PtCntUserBeastInfo> copies = new List<PtCntUserBeastInfo>();
		foreach(int id in ok ? consumed : new PtIntList())
		{
			int j = BeastIndex(a, id);
			PtCntUserBeastInfo c = j < 0 ? b : (PtCntUserBeastInfo)a.Role.BeastList[j];
			ok &= j >= 0 && j != i && !copies.Exists(x => x.BeastID == id) && c.BeastItemID == b.BeastItemID
				&& c.Quality == b.Quality && c.Rarity == b.Rarity && c.Level >= c.C_MaxLevel && c.State == 0;
			copies.Add(c);
		}
		if(!ok)
		{
			InStream f = Msg(METHODS.ID_LS2C_BeastEvolutionFail);
			WriteError(f, ERR_CANNOT_NOW);
			f.WriteInt(beastID);
			f.WriteByte(targetQuality);
			METHODS.PtIntList_Write(f, consumed);
			f.WriteInt(crystal);
			Reply(s, f);
			return;
		}
		a.Role.Crystal -= crystal;
		b.Quality = targetQuality;
		BeastStats(ref b);
		a.Role.BeastList[i] = b;
		foreach(PtCntUserBeastInfo c in copies)
		{
			a.Role.BeastList.RemoveAt(BeastIndex(a, c.BeastID));
		}
		InStream m = Msg(METHODS.ID_LS2C_BeastEvolutionOK);
		METHODS.PtCntUserBeastInfo_Write(m, b);
		METHODS.PtIntList_Write(m, consumed);
		m.WriteInt(crystal);
		Reply(s, m);
	}

	/// <summary>
	/// Breaks a beast that isn't in a cage into the marrow its next level would cost.
	/// </summary>
	private void OnBeastDecompose(Session s, OutStream os)
	{
		os.ReadInt();
		int beastID = os.ReadInt();
		int backMarrow = os.ReadInt();
		Account a = s.Account;
		int i = BeastIndex(a, beastID);
		if(i < 0 || ((PtCntUserBeastInfo)a.Role.BeastList[i]).State != 0)
		{
			Fail(s, METHODS.ID_LS2C_BeastDecomposeFail, ERR_CANNOT_NOW, beastID, backMarrow);
			return;
		}
		int back = ((PtCntUserBeastInfo)a.Role.BeastList[i]).C_UpgradeMarrow;
		a.Role.BeastList.RemoveAt(i);
		a.Role.Marrow += back;
		InStream m = Msg(METHODS.ID_LS2C_BeastDecomposeOK);
		m.WriteInt(beastID);
		m.WriteInt(back);
		Reply(s, m);
	}

	/// <summary>
	/// The HP a player's beasts lost in a battle, as the client counts it (beast id: HP lost).
	/// </summary>
	private static void HurtBeasts(Account a, PtIntKeyValueList hurts)
	{
		foreach(PtIntKeyValueInfo kv in hurts)
		{
			int i = BeastIndex(a, kv.Key);
			if(i >= 0)
			{
				PtCntUserBeastInfo b = (PtCntUserBeastInfo)a.Role.BeastList[i];
				b.CurrHP = Math.Max(0, b.CurrHP - kv.Value);
				b.LastHPCalcTime = Now();
				a.Role.BeastList[i] = b;
			}
		}
	}
	
	/// <summary>
	/// The index of a beast of a logged-in role, or -1.
	/// </summary>
	private static int BeastIndex(Account a, int beastID)
	{
		for(int i = 0; a != null && a.HasRole && i < a.Role.BeastList.Count; i++)
		{
			if(((PtCntUserBeastInfo)a.Role.BeastList[i]).BeastID == beastID)
			{
				return i;
			}
		}
		return -1;
	}

	private static PtCntUserBeastInfo BeastState(Account a, int i, byte state, int bindCages)
	{
		PtCntUserBeastInfo b = (PtCntUserBeastInfo)a.Role.BeastList[i];
		b.State = state;
		b.BindCages = bindCages;
		b.StateChangeTime = Now();
		a.Role.BeastList[i] = b;
		return b;
	}

	/// <summary>
	/// A new beast for the role: a one-star beast of a kind the beast table holds, drawn at random, at
	/// level 1 and full HP, out of any cage.
	/// </summary>
	private PtCntUserBeastInfo NewBeast(Account a)
	{
		if(BeastConfig.BeastBattleInfoDict == null)
		{
			BeastConfig.LoadXML("Xml/BeastDescribeInfo", "Xml/BeastBattleAttributeInfo");
		}
		List<int> kinds = new List<int>(BeastConfig.BeastBattleInfoDict.Keys);
		PtCntUserBeastInfo b = new PtCntUserBeastInfo();
		foreach(PtCntUserBeastInfo other in a.Role.BeastList)
		{
			b.BeastID = Math.Max(b.BeastID, other.BeastID);
		}
		b.BeastID++;
		b.BeastItemID = kinds[mBeastRandom.Next(kinds.Count)];
		b.Quality = 1;
		b.Rarity = 1;
		b.Level = 1;
		b.GetTime = b.StateChangeTime = b.LastHPCalcTime = Now();
		BeastStats(ref b);
		a.Role.BeastList.Add(b);
		return b;
	}

	/// <summary>
	/// Works out the fields the server keeps for the client (the C_ ones) from the beast table, for
	/// the beast's kind, stars, rarity and level: its top level, the marrow of its next level, its HP
	/// and attack. A beast at full HP stays at full HP.
	/// </summary>
	private static void BeastStats(ref PtCntUserBeastInfo b)
	{
		BeastBattleInfo row = BeastConfig.GetAttrInfo(b.BeastItemID, b.Quality, b.Rarity);
		bool full = b.CurrHP >= b.C_MaxHP;
		b.C_MaxLevel = (byte)row.MaxLevel;
		b.C_UpgradeMarrow = row.UPEXP * (b.Level + 1);
		b.InitHP = row.HP;
		b.C_BaseMaxHP = b.C_MaxHP = BeastConfig.GetInfoHP(b.BeastItemID, b.Quality, b.Level, b.Rarity);
		b.InitAK = (int)row.AKValue;
		b.C_BaseAK = b.C_AK = (int)BeastConfig.GetInfoAK(b.BeastItemID, b.Quality, b.Level, b.Rarity);
		if(full)
		{
			b.CurrHP = b.C_MaxHP;
		}
	}
}
