/*
 * Handles rank-list buttons. The two tab buttons switch RankListManager to the matching state and
 * then ask UIMain to show that list. An item button passes its transform to UIMain, and the close
 * button closes the panel.
 */
using UnityEngine;

public class OnRankListBtnScript : MonoBehaviour {

	public enum BtnState{
		PlayerRankBtn = 0,
		GuildRankBtn = 1,
		RankCloseBtn = 2,
		GuildItemClick = 3
	}

	public BtnState 		BtnType;
	public RankListManager 	Rm;
	
	// Use this for initialization
	void Start () {
		if(Rm == null){
			Rm = RankListManager.instance;
		}
	}
	
	void OnClick()
	{
		// Repeated here in case the instance was still null when Start ran.
		if(Rm == null){
			Rm = RankListManager.instance;
		}
		switch(BtnType)
		{
			case BtnState.GuildRankBtn:
				Debug.Log("curUIState ="+UIMain.instance.curUIState);
				
				Rm.SwitchUI(RankListManager.RankUIState.GuildRank);
				UIMain.instance.ShowGuildRankList();
				break;
			case BtnState.PlayerRankBtn:
				Debug.Log("curUIState ="+UIMain.instance.curUIState);
			
				Rm.SwitchUI(RankListManager.RankUIState.PlayerRank);
				UIMain.instance.ShowRankList();
				break;
				
			case BtnState.GuildItemClick:
				UIMain.instance.RankGuildListItemBtnFunc(transform);
				break;
			
			case BtnState.RankCloseBtn:
				UIMain.instance.RankListPanelCloseBtnFnc();
				break;
		}
	}
}
