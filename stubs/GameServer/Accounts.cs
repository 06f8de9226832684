// Stand-in for the game's servers: the players' state, kept in memory and in one file per player
// under the server's data folder (Players/<UserID>.dat, written with the game's own codecs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using protocol;
using VirtualWorld;

public partial class GameServer
{
	/// <summary>
	/// One player: the account, and the role with all it owns (resources, buildings, debris, troops,
	/// magic, beasts, stages in Role's lists) and its tasks.
	/// </summary>
	public class Account
	{
		public int		UserID;
		/// <summary>
		/// The device id the account was made for; it logs in with it until and after an e-mail is bound.
		/// </summary>
		public string	MacCode = string.Empty;
		public string	EMail = string.Empty;
		public string	Password = string.Empty;
		public string	RegTime = string.Empty;
		public int		Cash;
		public int		CashBuyGoldTimes;
		public int		CashBuyCrystalTimes;
		public bool		HasRole;
		public PtCntUserRoleInfo	Role;
		public PtCntUserSelfInfo	Self;
		public PtCntUserTaskList	Tasks = new PtCntUserTaskList();
		/// <summary>
		/// The day (yyyy-MM-dd) the daily reward was last taken.
		/// </summary>
		public string	LastDailyAward = string.Empty;
		/// <summary>
		/// When the account last logged out or dropped its link (empty: never).
		/// </summary>
		public string	LastLogout = string.Empty;
	
		/// <summary>
		/// The link the account is logged in on, if any.
		/// </summary>
		public Session		Session;
		/// <summary>
		/// The session code of the login, with which a dropped link comes back, and the game messages
		/// received since the login.
		/// </summary>
		public string		XCode = string.Empty;
		public long			CntMsgNo;
	}
	
	/// <summary>
	/// Times the client reads as "never", such as a protection never bought.
	/// </summary>
	private static readonly string NEVER = Time(DateTime.MinValue);
	
	private readonly List<Account>	mAccounts = new List<Account>();
	
	private string PlayerFolder
	{
		get { return Path.Combine(DataFolder, "Players"); }
	}
	
	private void LoadAccounts()
	{
		mAccounts.Clear();
		Directory.CreateDirectory(PlayerFolder);
		foreach(string file in Directory.GetFiles(PlayerFolder, "*.dat"))
		{
			OutStream os = new OutStream(File.ReadAllBytes(file));
			Account a = new Account();
			a.UserID = os.ReadInt();
			a.MacCode = os.ReadString();
			a.EMail = os.ReadString();
			a.Password = os.ReadString();
			a.RegTime = os.ReadString();
			a.Cash = os.ReadInt();
			a.CashBuyGoldTimes = os.ReadInt();
			a.CashBuyCrystalTimes = os.ReadInt();
			a.HasRole = os.ReadBool();
			if(a.HasRole)
			{
				METHODS.PtCntUserRoleInfo_Read(os, out a.Role);
				METHODS.PtCntUserSelfInfo_Read(os, out a.Self);
				METHODS.PtCntUserTaskList_Read(os, out a.Tasks);
				a.LastDailyAward = os.ReadString();
				a.LastLogout = os.ReadString();
			}
			mAccounts.Add(a);
		}
		KeepPlayers();
	}
	
	private void SaveAccount(Account a)
	{
		InStream w = new InStream();
		w.WriteInt(a.UserID);
		w.WriteString(a.MacCode);
		w.WriteString(a.EMail);
		w.WriteString(a.Password);
		w.WriteString(a.RegTime);
		w.WriteInt(a.Cash);
		w.WriteInt(a.CashBuyGoldTimes);
		w.WriteInt(a.CashBuyCrystalTimes);
		w.WriteBool(a.HasRole);
		if(a.HasRole)
		{
			METHODS.PtCntUserRoleInfo_Write(w, a.Role);
			METHODS.PtCntUserSelfInfo_Write(w, a.Self);
			METHODS.PtCntUserTaskList_Write(w, a.Tasks);
			w.WriteString(a.LastDailyAward);
			w.WriteString(a.LastLogout);
		}
		File.WriteAllBytes(Path.Combine(PlayerFolder, a.UserID + ".dat"), w.GetByteStream());
	}
	
	private Account NewAccount(string macCode)
	{
		Account a = new Account();
		foreach(Account other in mAccounts)
		{
			a.UserID = Math.Max(a.UserID, other.UserID);
		}
		a.UserID++;
		a.MacCode = macCode;
		a.RegTime = Now();
		mAccounts.Add(a);
		SaveAccount(a);
		return a;
	}
	
	/// <summary>
	/// Gives the account its role, from the stand-in's data file newrole.xml: the starting
	/// resources and cash, the protection hours, and the buildings, debris, troops and tasks. The
	/// buildings and debris are numbered 1, 2, … in file order.
	/// </summary>
	private void CreateRole(Account a, string roleName, PtUserRoleCreateInfo create)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(AppContext.BaseDirectory, "newrole.xml"));
		XmlElement root = doc.DocumentElement;
		string now = Now();
		
		PtCntUserRoleInfo r = new PtCntUserRoleInfo();
		r.UserID = a.UserID;
		r.RoleName = roleName;
		r.CreateTime = now;
		r.Gender = create.Gender;
		r.Icon = create.Icon;
		r.C_MyInviteCode = a.UserID.ToString();
		r.MemberExpireTime = NEVER;
		r.Gold = Int(root, "Gold");
		r.Crystal = Int(root, "Crystal");
		r.Marrow = Int(root, "Marrow");
		r.Level = (byte)Int(root, "Level");
		r.InGuildName = string.Empty;
		r.GoodsBag = new PtCntUserGoodsList();
		r.BuildList = new PtCntUserBuildList();
		r.DebrisList = new PtCntUserDebrisList();
		r.TroopList = new PtCntUserTroopList();
		r.MagicList = new PtCntUserMagicList();
		r.BeastList = new PtCntUserBeastList();
		r.TuituList = new PtCntUserTuituList();
		a.Tasks = new PtCntUserTaskList();
		
		int lastID = 0;
		foreach(XmlNode node in root.ChildNodes)
		{
			XmlElement e = node as XmlElement;
			if(e == null)
			{
				continue;
			}
			switch(e.Name)
			{
			case "Build":
				PtCntUserBuildInfo b = new PtCntUserBuildInfo();
				b.BuildID = ++lastID;
				b.BuildItemID = Int(e, "ItemID");
				b.PosX = (short)Int(e, "PosX");
				b.PosY = (short)Int(e, "PosY");
				b.Level = (byte)Int(e, "Level");
				b.State = BuildingState.NORMAL;
				b.UpdStartTime = now;
				b.LastRescOutTime = now;
				b.TrainList = new PtCntUserTrainList();
				b.PracticeList = new PtCntUserPracticeList();
				r.BuildList.Add(b);
				break;
			case "Debris":
				PtCntUserDebrisInfo d = new PtCntUserDebrisInfo();
				d.DebrisID = ++lastID;
				d.DebrisItemID = Int(e, "ItemID");
				d.PosX = (short)Int(e, "PosX");
				d.PosY = (short)Int(e, "PosY");
				d.State = BuildingState.NORMAL;
				d.GenerateTime = now;
				d.CleanStartTime = now;
				r.DebrisList.Add(d);
				break;
			case "Troop":
				PtCntUserTroopInfo t = new PtCntUserTroopInfo();
				t.TroopItemID = Int(e, "ItemID");
				t.Num = Int(e, "Num");
				t.Level = (byte)Int(e, "Level");
				t.UpdStartTime = now;
				r.TroopList.Add(t);
				break;
			case "Task":
				PtCntUserTaskCondInfo c = new PtCntUserTaskCondInfo();
				c.CondID = 1;
				c.DataWhenCreate = "0";
				c.C_DataCurrent = "0";
				PtCntUserTaskInfo task = new PtCntUserTaskInfo();
				task.TaskID = Int(e, "ID");
				task.CondList = new PtCntUserTaskCondList();
				task.CondList.Add(c);
				a.Tasks.Add(task);
				break;
			}
		}
		
		PtCntUserSelfInfo s = new PtCntUserSelfInfo();
		s.UserID = a.UserID;
		s.ProtectStartTime = now;
		s.ProtectHoldSeconds = Int(root, "ProtectHours") * 3600;
		s.C_LastBuyTime4Protect1 = NEVER;
		s.C_LastBuyTime4Protect2 = NEVER;
		s.C_LastBuyTime4Protect3 = NEVER;
		s.UsedMaxBuildID = lastID;
		
		a.Role = r;
		a.Self = s;
		a.Cash += Int(root, "Cash");
		a.HasRole = true;
	}
	
	private static int Int(XmlElement e, string name)
	{
		return e.HasAttribute(name) ? int.Parse(e.GetAttribute(name)) : 0;
	}
}
