/*
 * Switches background music among home, detection and chase tracks by a stored state, and runs a
 * separate sea track beside them. ChangeToMusicState stops and deactivates the current state's
 * source, then activates and plays the new one. The on/off methods act on the stored state without
 * changing it. Start sets the singleton and Normal state but only turns the sea track on or off,
 * per GameData.IsSoundON.
 */
using UnityEngine;

/**
 *  音乐管理器
 *  设计思路：包含多个状态，根据游戏的变化，设置相应的音效播放 
 **/ 
public class MusicManager : MonoBehaviour {
	//单例对象
	private static MusicManager sInstance;
	
    public AudioSource home_music;  //平时的主页背景音乐
    public AudioSource detect_music; //发现巡警时的背景音乐
    public AudioSource attack_music; //追捕时的背景音乐
    public AudioSource sea_music;    //海洋背景音乐
    public enum MUSIC_STATE
    {
        Normal_State,  //平时的背景音效
        Detect_State, //警车发现了目标时的背景音效
        Attack_State, // 警车追赶时的背景音效
        Quiet_State  //关闭背景音效
    };
    private MUSIC_STATE music_state;
    public  AudioSource  m_winAudio,m_loseAudio; //游戏结束时的音效

	public static MusicManager instance
	{
		get
		{
			if(sInstance == null)
			{
				// Needs a scene object named "MusicManager"; Start later overwrites this reference
				// with itself.
				sInstance  = GameObject.Find("MusicManager").GetComponent<MusicManager>();
			}
			return sInstance;
		}
	}
    void Start()
    {
		sInstance = this;
        music_state = MUSIC_STATE.Normal_State;
        if(GameData.IsSoundON)
			OpenSeaMusic();
		else
			CloseSeaMusic();
    }
    //关闭当前的背景音
    void CloseMusic()
    {
        switch (music_state)
        {
            case MUSIC_STATE.Normal_State:
                home_music.Stop();
                home_music.gameObject.active = false;
                break;
            case MUSIC_STATE.Detect_State:
                detect_music.Stop();
                detect_music.gameObject.active = false;
                break;
            case MUSIC_STATE.Attack_State:
                attack_music.Stop();
                attack_music.gameObject.active = false;
                break;
            // Quiet_State owns no source, so entering it from another state only silences the old
            // track.
            case MUSIC_STATE.Quiet_State:
                break;
        }
    }

    //打开音效
    void OpenMusic(MUSIC_STATE state)
    {
        switch (state)
        {
            case MUSIC_STATE.Normal_State:
                home_music.gameObject.active = true;
				HelperTool.PlayMusic(home_music);
                break;
            case MUSIC_STATE.Detect_State:
                detect_music.gameObject.active = true;
				HelperTool.PlayMusic(detect_music);
                break;
            case MUSIC_STATE.Attack_State:
                attack_music.gameObject.active = true;
				HelperTool.PlayMusic(attack_music);
                break;
            case MUSIC_STATE.Quiet_State:
                break;
        }
    }
    //设置游戏当前的背景音效
    public void ChangeToMusicState(MUSIC_STATE state)
    {
        CloseMusic();
        OpenMusic(state);
        // The state is stored after CloseMusic, so the previous state's source is the one stopped.
        music_state = state;
    }
	//设置关闭背景音乐
	public void Set_MusicOFF()
	{
		// music_state is kept, so Set_MusicON resumes the same state's track, or nothing for
		// Quiet_State.
		CloseMusic();
	}
	//设置打开背景音乐
	public void Set_MusicON()
	{
		OpenMusic(music_state);
	}
    //重置背景音乐
    public void  ResetMusicState()
    {
        ChangeToMusicState(MUSIC_STATE.Normal_State);
    }

	//打开海洋背景音乐
	public void OpenSeaMusic()
	{
		sea_music.gameObject.active = true;
		sea_music.Play();
	}
	
	//关闭海洋背景音乐
	public void CloseSeaMusic()
	{
		sea_music.Stop();
		sea_music.gameObject.active = false;
	}
}
