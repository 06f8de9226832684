/*
 * Drives a loading shade as a state machine that Update steps once per frame. StartLoadingShade is
 * accepted only from Empty. It slides the right and left halves in from x 1300 and -1300 toward
 * the centre while pushing the camera out. Once the halves are within 15 units, Wait restores the
 * camera and runs the stored action once, and Appear fades the fog. EndLoadingShade is accepted
 * only in Appear: DisAppear fades the fog back and hides the home button, then Close slides the
 * halves out toward ±1100 while pulling the camera in, hides the whole shade and returns to Empty.
 */
using UnityEngine;

public class LoadingShadeScript : MonoBehaviour {
	private static LoadingShadeScript sInstance;
	public Transform LeftPart;
	public Transform RightPart;
	public Transform ColliderPart;
	public Transform ReturnHomeBtn;
    public UISlicedSprite ReturnHomeBtnBG;
	public Transform UISearchSprite;
	public Transform AppearFog;		
	private UISprite AppearFogSprite;				// 岛雾								
		
	public enum SHADE_STATE {
		Empty_State,
		Prepare_State,	
		Open_State,
		Appear_State,
		DisAppear_State,
		Wait_State,
		Close_State,
	}
	
	/// <summary>
	/// Looks up the component on the object named LoadingShade Panel when it is not set yet; Start
	/// also sets it, so later reads return that instance.
	/// </summary>
	public static LoadingShadeScript instance {
		get {
			if(sInstance == null) 
				sInstance = GameObject.Find("LoadingShade Panel").GetComponent<LoadingShadeScript>();
			
			return sInstance;
		}
	}
	
	private Transform Self_TF;
	private GameObject Self_GO;

	/// <summary>
	/// Current step of the shade; only ChangeShadeState and ResumeForReLogin change it, and
	/// ShadeUpdate reads it every frame.
	/// </summary>
	private SHADE_STATE shade_state;

	float openSmoothTime = 0.5f;
	float closeSmoothTime = 0.23f;
	
	Vector3 currentVelocity;
	Vector3 targetPosi;
	Vector3 curPosi;
	/// <summary>
	/// Action stored by StartLoadingShade and run in Wait_State; the flag below is cleared before
	/// the call so the action runs only once per start.
	/// </summary>
	private TNRN_DELEGATE mExecuteAction;
	private bool ExcuteAction = false;
	
	public bool isShowReturnHomeBtn;
	public bool canGoHome;

	/// <summary>
	/// Each frame the camera moves by cameraDisReduce * deltaTime, and cameraDisReduce grows by
	/// cameraAccelerate every frame; ResetCameraInfo sets them to 27.5 and 0.25 at each start and
	/// again in Wait.
	/// </summary>
	float cameraDisReduce = 30;
	float cameraAccelerate = 0.23f;
	
	// 现在是否显示左右两边滚动相机
	private bool mShowForScrollCamera;
	
	public LoadingShadeScript() {
	}
	
	// Use this for initialization
	void Start () {
		sInstance = this;
		
		Self_GO = gameObject;
		Self_TF = transform;
		
		shade_state = SHADE_STATE.Empty_State;
		
		isShowReturnHomeBtn = false;
		canGoHome = false;
		
		AppearFogSprite = AppearFog.GetComponent<UISprite>();
		AppearFogSprite.alpha = 1.0f;
		
		// Starts hidden and with the home button off, so nothing shows until StartLoadingShade.
		ActiveSelf(false);
		ShowReturnHomeBtn(isShowReturnHomeBtn);		
		ReturnHomeBtnInit();
        RefreshButtonBG();
	}
	
	
	/// <summary>
	/// Puts the home button 100 units inside the bottom-left corner, taking (0,0) as the screen
	/// centre; a 960x640 screen gives (-380, -220).
	/// </summary>
	private void ReturnHomeBtnInit()
	{
		int x = (-(UIMain.instance.ScreenWidth >> 1) + 100);
		int y = (-(UIMain.instance.ScreenHeigth >> 1) + 100);
		
		ReturnHomeBtn.localPosition = new Vector3(x, y, -10.0f); 
	}
	
	void ResetCameraInfo()
	{
		cameraDisReduce = 27.5f;
		cameraAccelerate = 0.25f;
	}
	// Update is called once per frame
	void Update () {
		ShadeUpdate();
	}
	
	private void ShadeUpdate()
	{
		switch( shade_state )
		{
			case SHADE_STATE.Open_State:
				{
					// SmoothDamp eases curPosi from 1300 toward 0 with a smooth time of 0.5; the
					// left half mirrors the right, so both close on the middle.
					curPosi = Vector3.SmoothDamp(curPosi, targetPosi, ref currentVelocity, openSmoothTime); 
					
					RightPart.localPosition = curPosi; 
					LeftPart.localPosition = curPosi * (-1); 
					
					// With the reset values the first frame adds 27.75*deltaTime to the camera
					// distance, the next 28*deltaTime, and so on.
					cameraDisReduce += cameraAccelerate; 
					CameraControl.instance.AddCameraDis( cameraDisReduce * Time.deltaTime ); 
					
					// Moves on at 15 units instead of waiting for SmoothDamp to reach zero
					// exactly.
					if( Vector3.Distance(curPosi, targetPosi) < 15.0f )
					{
						ChangeShadeState(SHADE_STATE.Wait_State); 
					}
				}
				break; 
			case SHADE_STATE.Wait_State:
				{
					// Both overloads of StartLoadingShade store the action and set ExcuteAction,
					// so the Wait state passes on after either overload.
					if( ExcuteAction && mExecuteAction != null )
					{
						ExcuteAction = false;
						
						ShowReturnHomeBtn(isShowReturnHomeBtn);
						
						ResetCameraInfo();
						CameraControl.instance.ResetCamera( Vector3.zero, GameDefine.LoginCameraRotaType, CameraControl.instance.CurCameraDis );
						
						// The state becomes Appear before the action runs, so an EndLoadingShade
						// called from inside the action is accepted.
						ChangeShadeState(SHADE_STATE.Appear_State); 
						mExecuteAction();
					}
				}
				break; 
			case SHADE_STATE.Appear_State:
				{
					// Fog fades from 1 to 0 at one unit per second, only while the home button is
					// shown; the shade stays in Appear until EndLoadingShade.
					if(  isShowReturnHomeBtn && AppearFogSprite.alpha > 0 )
					{
						AppearFogSprite.alpha -= Time.deltaTime;
						
						if( AppearFogSprite.alpha < 0 )
						{
							AppearFogSprite.alpha = 0;
						}
						
					}
				}
				break;
			case SHADE_STATE.DisAppear_State:
				{
					// With the home button shown, the fog fades back to 1, then the button is
					// hidden and the flag cleared, so the next frame takes the else branch into
					// Close.
					if(  isShowReturnHomeBtn )
					{	
						if( AppearFogSprite.alpha < 1.0f )
						{
							AppearFogSprite.alpha += Time.deltaTime;
							
							if( AppearFogSprite.alpha > 1.0f )
							{
								AppearFogSprite.alpha = 1.0f;
							}
						}
						else
						{
							isShowReturnHomeBtn = false;
							
							ShowReturnHomeBtn(isShowReturnHomeBtn);
						}
					}
					else
					{
						ChangeShadeState(SHADE_STATE.Close_State); 
					}
				}
				break;
			case SHADE_STATE.Close_State:
				{
					// The target here is the 1100 set by EndLoadingShade, so the halves slide
					// apart; the shade is hidden once they are within 40 units of it.
					curPosi = Vector3.SmoothDamp(curPosi, targetPosi, ref currentVelocity, openSmoothTime); 
						
					RightPart.localPosition = curPosi; 
					LeftPart.localPosition = curPosi * (-1); 
					
					cameraDisReduce += cameraAccelerate; 
					CameraControl.instance.ReduceCameraDis( cameraDisReduce * Time.deltaTime ); 
					
					if( Vector3.Distance(curPosi, targetPosi) < 40.0f )
					{
						ResumeShade(); 
						ChangeShadeState(SHADE_STATE.Empty_State); 
					}
				}
				break;
		}
	}
	
	private void ChangeShadeState( SHADE_STATE state )
	{
		shade_state = state;
	}
	
	public SHADE_STATE GetShadeState()
	{
		return shade_state;
	}
	
	
	/// <summary>
	/// Turns the shade object and its left, right and collider parts on or off together.
	/// </summary>
	private void ActiveSelf(bool isShow)
	{
		Self_GO.active = isShow;
				
		LeftPart.gameObject.active = isShow;
		RightPart.gameObject.active = isShow;
		ColliderPart.gameObject.active = isShow;
	}
	
	public void ShowReturnHomeBtn(bool isShow)
	{
		ReturnHomeBtn.gameObject.SetActiveRecursively( isShow );
		UISearchSprite.gameObject.SetActiveRecursively( isShow );
		AppearFog.gameObject.active = isShow;
	}
	
	/// <summary>
	/// Places the shade at the origin or moves it to x 2500. When UIMain's scroll camera flag is
	/// set, it is also reparented under the scroll UI camera while shown and back under UIMain when
	/// hidden.
	/// </summary>
	private void ShowHideSelf(bool isShow)
	{
		if (UIMain.instance.ScrollCameraOpenFlag)
		{
			if (isShow)
			{
				ShowForScrollCamera(true);
				Self_TF.localPosition = new Vector3(0, 0, 0);
			}
			else
			{
				ShowForScrollCamera(false);
				Self_TF.localPosition = new Vector3(2500, 0, -100);
			}
		}
		else
		{
			Self_TF.localPosition = new Vector3((isShow ? 0 : 2500), 0, -100); 
		}
	}
	// 显示左右两边滚动相机
	private void ShowHideSelf(bool isShow, bool ScrollCameraOpenFlag)
	{
		// Same as the one-argument form, but the scroll flag comes from the caller and z is always
		// -30 instead of -100.
		if (ScrollCameraOpenFlag)
		{			
			if (isShow)
			{			
				ShowForScrollCamera(true);
				Self_TF.localPosition = new Vector3(0, 0, -30);
			}
			else
			{				
				ShowForScrollCamera(false);
				Self_TF.localPosition = new Vector3(2500, 0, -30);
			}
		}
		else
		{
			Self_TF.localPosition = new Vector3((isShow ? 0 : 2500), 0, -30); 
		}
	}
	
	// 左右两边摄像机的挂接
	private void ShowForScrollCamera(bool isshow)
	{		
		// Reparents only when the requested mode differs from the last one, so repeated calls
		// leave the parent as it is.
		if(mShowForScrollCamera != isshow)
		{
			mShowForScrollCamera = isshow;
			if (isshow)
				Self_TF.parent = UIReference.instance.ScrollUICamera;
			else
				Self_TF.parent = UIMain.instance.transform;
		}		
	}
	
	private void ResumeShade()
	{
		ActiveSelf(false); 
		ShowHideSelf(false); 		
	}
	
	/// <summary>
	/// Ignored unless the shade is Empty, so a second call during a running shade neither replaces
	/// the action nor restarts the slide.
	/// </summary>
	public void StartLoadingShade( TNRN_DELEGATE action )
	{
		
		if( shade_state != SHADE_STATE.Empty_State )
		{
			return;
		}
		
		mExecuteAction = action;
		ExcuteAction = true;
		
		ActiveSelf(true); 
		ShowHideSelf(true); 
			
		AppearFogSprite.alpha = 1.0f;
			
		currentVelocity = Vector3.zero; 
		targetPosi = new Vector3( 0, 0, 0 ); 
		// The halves start 1300 units either side of centre, and the velocity is cleared so
		// SmoothDamp starts from rest.
		curPosi = new Vector3( 1300, 0, 0 ); 
		
		RightPart.localPosition = curPosi; 
		LeftPart.localPosition = curPosi * (-1); 
			
		ChangeShadeState(SHADE_STATE.Open_State); 
		
		ResetCameraInfo();
	}
	// 开启左右两边滚屏相机
	public void StartLoadingShade( TNRN_DELEGATE action, bool isOpenScrollCamera )
	{
		// Same as the overload above, except that placement and scroll-camera parenting follow
		// isOpenScrollCamera instead of UIMain's flag.
		if( shade_state != SHADE_STATE.Empty_State )
		{
			return;
		}
		
		mExecuteAction = action;
		
		ExcuteAction = true;
		ActiveSelf(true); 
		ShowHideSelf(true, isOpenScrollCamera); 
			
		AppearFogSprite.alpha = 1.0f;
			
		currentVelocity = Vector3.zero; 
		targetPosi = new Vector3( 0, 0, 0 ); 
		curPosi = new Vector3( 1300, 0, 0 ); 
		
		RightPart.localPosition = curPosi; 
		LeftPart.localPosition = curPosi * (-1); 
			
		ChangeShadeState(SHADE_STATE.Open_State);
		
		ResetCameraInfo();
	}
	
	public void EndLoadingShade()
	{			
		
		// Only accepted in Appear, which is reached after the stored action has been started;
		// otherwise the call is dropped.
		if( shade_state != SHADE_STATE.Appear_State )
		{
			return;
		}
			
		currentVelocity = Vector3.zero; 
		curPosi = new Vector3( 0, 0, 0 );  
		// Close then slides the halves from 0 out toward 1100.
		targetPosi = new Vector3( 1100, 0, 0 ); 
		
		canGoHome = false;
		ChangeShadeState(SHADE_STATE.DisAppear_State); 
	}
	
	public void ScrollCameraChange(bool isOpen)
	{
		// Ignored when Empty; otherwise reparents for the scroll camera and puts the shade at the
		// centre with z -30.
		if( shade_state == SHADE_STATE.Empty_State )
		{
			return;
		}
		
		ShowForScrollCamera(isOpen);
		Self_TF.localPosition = new Vector3(0, 0, -30);
	}
	
	public void ResumeForReLogin()
	{
		// Jumps straight to Empty and hides the shade, skipping the fade and slide and never
		// running a pending action.
		if ( shade_state != SHADE_STATE.Empty_State )
		{
			shade_state = SHADE_STATE.Empty_State;
			ResumeShade();
		}
	}
	
	public void RefreshButtonBG()
	{
		// English and any unlisted language use home_en; only China uses home_cn.
		switch ( GameData.LanguageType )
		{
		case LanguageConfig.ELanguage.English:
			ReturnHomeBtnBG.spriteName = "home_en";
			break;
		case LanguageConfig.ELanguage.China:
			ReturnHomeBtnBG.spriteName = "home_cn";
			break;
		default:
			ReturnHomeBtnBG.spriteName = "home_en";
			break;
		}
	}
}
