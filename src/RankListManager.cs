/*
 * Rank list panel with a player tab and a guild tab. Start records the tabs' initial sprite names
 * and lays the buttons out for the screen width. SwitchUI then swaps the two sprite names to mark
 * the chosen tab.
 */
using UnityEngine;

public class RankListManager : MonoBehaviour {
	private static RankListManager sInstance;
	public enum RankUIState{
		Close = 0, PlayerRank = 1, GuildRank = 2
	}
	private string TabBtnOnSprite;
	private string TabBtnDownSprite;
	public UISprite PlayerRankBtnSprite;
	public UISprite GuildRankBtnSprite;
	public Transform GuildRankBtn;
	public Transform PlayerRankBtn;
	public Transform CloesBtn;
	public Transform RankCenter;
	public RankUIState UIState;
	
	/// <summary>
	/// Looks up the component on RankListPanel when Start has not set it yet, and logs an error if
	/// the object lacks it.
	/// </summary>
	public static RankListManager instance {
		get {
			if(sInstance == null) {
				GameObject parent = GameObject.Find("RankListPanel");
				sInstance = parent.GetComponent<RankListManager>();
				
				if(sInstance == null) {
					Debug.LogError("RankListManager " + parent + sInstance);
				}
			}
			
			return sInstance;
		}
	}
	
	// Use this for initialization
	void Start () {
		sInstance = this;
		init();
		UIAdaption();
	}
	
	/// <summary>
	/// The player tab's starting sprite is taken as the selected look and the guild tab's as the
	/// unselected one, so both buttons must show their defaults when Start runs.
	/// </summary>
	private void init() {
		TabBtnDownSprite = PlayerRankBtnSprite.spriteName;
		TabBtnOnSprite = GuildRankBtnSprite.spriteName;
		UIState = RankUIState.PlayerRank;
	}
	
	/// <summary>
	/// Shifts each button so its x sits a fixed distance from the left edge. For width 960, guild
	/// goes to -192.5, player to -378.5 and close to 435, and the centre strip is stretched to 931.
	/// </summary>
	public void UIAdaption() {
		int m_ScreenWidth = UIMain.instance.ScreenWidth ;
		float tempx = GuildRankBtn.localPosition.x ;
		Vector3 GuildBtn = new Vector3(-(m_ScreenWidth>>1)+200+87.5f-tempx, 0,0);
		GuildRankBtn.localPosition += GuildBtn;
		
		tempx = PlayerRankBtn.localPosition.x ;
		Vector3 PlayerBtn = new Vector3(-(m_ScreenWidth>>1)+87.5f+14-tempx, 0,0);
		PlayerRankBtn.localPosition += PlayerBtn;
		
		Vector3 pos = CloesBtn.localPosition;
		pos.x = (m_ScreenWidth>>1)-45;
		CloesBtn.localPosition = pos;
		
		Vector3 scale = RankCenter.localScale;
		scale.x = m_ScreenWidth-29;
		RankCenter.localScale = scale;
	}
	
	#region 改变列表显示界面
	public void reset()
	{
		PlayerRankBtnSprite.spriteName = TabBtnDownSprite;
		GuildRankBtnSprite.spriteName = TabBtnOnSprite;
		UIState = RankUIState.PlayerRank;
	}
	
	/// <summary>
	/// Close or any other value leaves the sprites and UIState unchanged.
	/// </summary>
	public void SwitchUI( RankUIState rs )
	{
		if (rs == RankUIState.PlayerRank)
		{
			PlayerRankBtnSprite.spriteName = TabBtnDownSprite;
			GuildRankBtnSprite.spriteName = TabBtnOnSprite;
			UIState = RankUIState.PlayerRank;
		}
		else if(rs == RankUIState.GuildRank)
		{
			PlayerRankBtnSprite.spriteName = TabBtnOnSprite;
			GuildRankBtnSprite.spriteName = TabBtnDownSprite;
			UIState = RankUIState.GuildRank;
		}
	}
	#endregion
}
