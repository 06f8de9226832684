/*
 * Sets the textures of shared materials and the UI fonts to suit the texture quality. Awake stores
 * the singleton and resolves mIsRetina from initType. Start then gives each material the texture
 * at the same index in Texs, or in the low-resolution Texs_s, keeps the object across scene loads
 * and drops both arrays. SetFont later uses the same flag to pick the font texture.
 */
using UnityEngine;

public class TextureInit : MonoBehaviour {
	public Material[] Mats;
	public Texture[] Texs;
	public Texture[] Texs_s;
	
	public enum InitType
	{
		Device,		//根据设备配置设置视频，
		Retina,		//高清，视频专用
		Low			//低清视频机型 
	}
	public InitType initType = InitType.Device;
	
	static TextureInit sInstance;
	
	public LanguageConfig.ELanguage testLanguage;
	public UIFont topFont;
	public UIFont normalFont;

	/// <summary>
	/// The Device option leaves this at its default of true, so only Low switches to the _s
	/// textures.
	/// </summary>
	bool mIsRetina = true;

	void CheckRetina()
	{
		switch(initType)
		{
		case InitType.Device:
			break;
		case InitType.Retina:
			mIsRetina = true;
			break;
		case InitType.Low:
			mIsRetina = false;
			break;
		}
	}
	
	void SetTexture()
	{
		if(mIsRetina)
		{
			for(int i=0; i<Mats.Length; i++)
			{
				// Texs and Texs_s need at least as many entries as Mats, since they are indexed by
				// the material's position.
				Mats[i].mainTexture = Texs[i];
			}
		}
		else {

			for(int i=0; i<Mats.Length; i++)
			{
				Mats[i].mainTexture = Texs_s[i];
			}
		}
		DontDestroyOnLoad(gameObject);
		Texs = null;
		Texs_s = null;
	}
	
	public static TextureInit Instance{ 
		
		get{ return sInstance; }
	}

	void Awake() 
	{
		sInstance = this;
		
		CheckRetina();
	}
	
	void Start () {
		SetTexture();
	}
	
	public void SetFont(LanguageConfig.ELanguage lang)
	{
		// English uses the China font assets.
		if(lang == LanguageConfig.ELanguage.English)
			lang = LanguageConfig.ELanguage.China;
		
		var font = Resources.Load(string.Format("UI/Font/TopFont_{0}", lang.ToString()), typeof(UIFont)) as UIFont;
		if(font == null){
			Debug.LogError("Not found font:" + lang);
		}
		topFont.replacement = font;
		font = Resources.Load(string.Format("UI/Font/NormalFont_{0}", lang.ToString()), typeof(UIFont)) as UIFont;
		if(font == null){
			Debug.LogError("Not found font:" + lang);
		}
		normalFont.replacement = font;
		
		Texture texture = Resources.Load(
			string.Format(
				mIsRetina ? "UI/Font/TopFont_{0}" : "UI/Font/TopFont_{0}_s", 
				lang.ToString()), 
			typeof(Texture)) as Texture;
		if(texture == null){
			Debug.LogError("Not found tex:" + lang);
		}
		topFont.replacement.material.mainTexture = texture;
		normalFont.replacement.material.mainTexture = texture;
	}
}
