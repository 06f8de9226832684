/*
 * Dispatches clicks on guild-panel buttons to GuildManager or UIMain according to BtnType, and
 * turns a held ContributeOneSoldier button into repeated contributions. Start caches the
 * GuildManager singleton used by both paths. For that one button, OnPress sets a state machine
 * that Update advances each frame: one contribution on press, a half-second pause, then repeats
 * whose interval shrinks from 0.1 to 0.01 seconds until release. List-item buttons read their id
 * from their own name or, for apply-join answers, from their grandparent's name.
 */
using UnityEngine;

public class GuildUIBthLogicScript : MonoBehaviour {
	/// <summary>
	/// Values are fixed integers so that enum choices saved on existing scene objects keep their
	/// meaning.
	/// </summary>
	public enum BottonType
	{
		CreatModifyTab = 0,
		GuildFlagBtn = 1,
		InfoTab = 2,
		MemberTab = 3,
		SearchGuildTab = 4,
		CloseBtn = 5,
		CloseUpgradeBtn = 6,
		CloseWar = 7,
		CheckBox1 = 8,
		CheckBox2 = 9,
		CheckBox3 = 10,
		CreatModifyBtn = 11,
		JoinLeaveBtn = 12,
		ModifyBtn = 13,
		DisBandBtn = 14,
		SearchBtn = 15,
		LookMemberBtn = 16,
		KickOffBtn = 17,
		LookGuildBtn = 18,
		MemberItem = 19,
		GuildItem = 20,
		PlayerRankBtn = 21,
		GuildRankBtn = 22,
		ApplyJoinTab = 23,
		JoinPassedBtn = 24,
		JoinRejectedBtn = 25,
		NextFlagBtn = 26,
		PreFlagBtn = 27,
		ApplyJoinItem = 28,
		AcceptApplyJoin = 29,
		RefuseApplyJoin = 30,
		GuidPostTab = 31,
		PostBtn = 32,
		ContributeGoldBtn = 33,
		ContrubuteCrystalBtn = 34,
		ContributeOneSoldier = 35,
		SpointClick = 36,
		VieSpointBtn = 37,
		MapBackBtn = 38,
		GiveLeaderBtn = 39


	}
	public BottonType BtnType;

	private GuildManager mGm;

	/// <summary>
	/// 0 idle, 1 just pressed, 2 waiting out the initial delay, 3 repeating; only the contribute
	/// button leaves 0.
	/// </summary>
	private int state = 0;
	/// <summary>
	/// Reset to 1 on the first contribution of a hold and raised by one per repeat, so it equals
	/// the calls made during the current hold.
	/// </summary>
	private int Count;
	
	private float time;

	private int id;

	float mintime = 0.01f;
	float inittime = 0.1f;

	float acc = 0.008f;
	// Use this for initialization
	void Start () {
		mGm = GuildManager.instance;
	}

	void OnClick()
	{
		switch(BtnType)
		{
			case BottonType.CreatModifyTab : mGm.CreatModifyTabbtn(); break;
			// GuildFlagBtn and ContributeOneSoldier do nothing on click; the latter acts through
			// OnPress and Update instead.
			case BottonType.GuildFlagBtn :break;
			case BottonType.InfoTab : mGm.InfoTabbtn();break;
			case BottonType.MemberTab : mGm.MemberTabbtn();break;
			case BottonType.SearchGuildTab :mGm.SearchGuildTabbtn();break;
			case BottonType.ApplyJoinTab : mGm.ApplyJoinTabbtn();break;
			case BottonType.GuidPostTab : mGm.GuidPostTabbtn();break;
			case BottonType.CloseBtn :  UIMain.instance.CloseGuildUIPanel();break;
			case BottonType.CloseUpgradeBtn :  UIMain.instance.CloseGuildUpgradeUIPanel();break;
			case BottonType.CloseWar :UIMain.instance.CloseGuildWarUIPanel();break;
			case BottonType.CheckBox1 : mGm.CheckBoxbtn(1);break;
			case BottonType.CheckBox2 : mGm.CheckBoxbtn(2);break;
			case BottonType.CheckBox3 :mGm.CheckBoxbtn(3);break;
			case BottonType.CreatModifyBtn :mGm.CreatModifybtn();break;
			case BottonType.JoinLeaveBtn :mGm.JoinLeavebtn();break;
			case BottonType.ModifyBtn : mGm.Modifybtn();break;
			case BottonType.DisBandBtn : mGm.DisBandbtn();break;
			case BottonType.SearchBtn : mGm.Searchbtn();break;
			case BottonType.LookMemberBtn : mGm.LookMemberbtn();break;
			case BottonType.KickOffBtn : mGm.KickOffbtn();break;
			case BottonType.LookGuildBtn : mGm.LookGuildbtn();break;
			case BottonType.MemberItem : id =int.Parse(name); mGm.MemberItemBtn(id);break;
			case BottonType.GuildItem : id =int.Parse(name); mGm.GuildItemBtn(id);break;
			// The next and previous flag buttons differ only in passing 1 or -1 to SwitchFlag.
			case BottonType.NextFlagBtn :mGm.SwitchFlag(1);break;
			case BottonType.PreFlagBtn :mGm.SwitchFlag(-1);break;
			case BottonType.ApplyJoinItem :id =int.Parse(name); mGm.ApplyJoinItemBtn(id);break;
			// The id comes from the grandparent object's name, so this button must sit two levels
			// below an object whose name is an integer.
			case BottonType.AcceptApplyJoin : int tagetID1 =int.Parse(transform.parent.parent.gameObject.name);mGm.AcceptApplyJoinGuild(tagetID1);break;
			case BottonType.RefuseApplyJoin : int tagetID2 =int.Parse(transform.parent.parent.gameObject.name);mGm.RefuseApplyJoinGuild(tagetID2);break;
			case BottonType.PostBtn :mGm.PostMail();break;
			case BottonType.ContributeGoldBtn : mGm.ContributeRes(2);break;
			case BottonType.ContrubuteCrystalBtn :mGm.ContributeRes(3);break;
			case BottonType.ContributeOneSoldier :break;
			case BottonType.SpointClick :id =int.Parse(name); mGm.SpointClick(id);break;
			case BottonType.VieSpointBtn :mGm.VieSpoint();break;
			case BottonType.MapBackBtn : mGm.MapBackClick();break;
			case BottonType.GiveLeaderBtn : mGm.GiveLeaderBtn();break;
		}
	}
	void OnPress(bool isPressed)
	{
		if(BtnType == BottonType.ContributeOneSoldier)
		{
			// The id is re-parsed on release too, so the object name must be numeric even for a
			// press that ends immediately.
			id = int.Parse(name);
			if(isPressed)
				state = 1;
			else
				state = 0;
		}
	}
	void ContrubuteSoldierUpdate()
	{
		if(BtnType == BottonType.ContributeOneSoldier)
		{				
			switch(state)
			{
			case 1 : Count = 1;mGm.ContributeOneSoldier(id); state = 2; time = 0f;break;
			case 2:
			{
				time += Time.deltaTime;
				if(time > 0.5f)
				{
					time =0f ;
					inittime = 0.1f;
					state =3;
				}
				break;
			}
			case 3: 
			{
				time += Time.deltaTime;
				if(time > inittime)
				{
					time=0f;
					Count += 1;
					mGm.ContributeOneSoldier(id);
					// Example: repeats come after 0.1, 0.092, 0.084 seconds and so on; after the
					// twelfth repeat the interval would drop below 0.01 and is clamped there.
					inittime -= acc;
					if(inittime < mintime)
					{
						inittime = mintime;
					}
				}
				break;
			}
			}
		}
	}
	void Update()
	{
		// Returns at once while idle; a release sets state back to 0, which ends the repeats.
		if(state == 0)
			return;
		ContrubuteSoldierUpdate();
	}
}
