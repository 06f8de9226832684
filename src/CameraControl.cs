/*
 * Drives a top-down strategy camera: a focus point (this object) moves over the ground, and the
 * camera's parent is placed each frame a set distance behind it along the camera's view. Update
 * runs the current move state (finger drag, inertia after release, or a smooth move to a target),
 * then applies timed yaw rotation and scroll zoom. It then recomputes pitch from distance, clamps
 * the focus point to a disc, and repositions the parent. Public methods switch states, zoom, reset
 * the view, start or stop rotation and play shake animations.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    static CameraControl sInstance = null;
    /// <summary>
    /// Null until Init runs from Start, which assigns it.
    /// </summary>
    public static CameraControl instance
    {
        get
        {
            if (sInstance == null)
            {
            }
            return sInstance;
        }
    }
	private GameObject  SelfGO;
	private Transform 	SelfTF;
	private Camera 		Main_Camera;
	
	private Transform mCameraTF;		//将相机跳转操作封装 避免代码中多次查找相机
	/// <summary>
	/// Reads Camera.main on first access, so a main camera must exist by then.
	/// </summary>
	private Transform CameraTF
	{
		get
		{
			if (mCameraTF == null)
			{
				mCameraTF = Camera.main.transform;
			}
			return mCameraTF;
		}
	}
	private Transform mCameraParentTF;		 //相机的旋转具有一个相对调用的父类，此处是指向父类的引用
	/// <summary>
	/// The parent carries yaw from mCameraEaRota, while the camera's local x angle carries pitch.
	/// </summary>
	private Transform CameraParentTF
	{
		get
		{
			if (mCameraParentTF == null)
			{
				mCameraParentTF = CameraTF.parent;
			}
			return mCameraParentTF;
		}
	}
	
	public CAMERA_MOVE_STATE CameraMoveState;
	
	/// <summary>
	/// Zoom range is 12 to 50, starting at 31.
	/// </summary>
	private float mMaxCameraDis = 50.0f;
	private float mMidCameraDis = 31.0f;
	private float mMinCameraDis = 12.0f;
	public float MaxCameraDis //防止直接改变
	{
		get{ return mMaxCameraDis; }
	}
	public float MidCameraDis //防止直接改变
	{
		get{ return mMidCameraDis; }
	}
	public float CurCameraDis
	{
		get{ return mCameraDis; }
	}
	
	private float mCameraY;
	/// <summary>
	/// Units per second, derived from the last drag frame and decayed during inertia.
	/// </summary>
	private Vector3 CameraMoveSpeed;
	private Quaternion mCameraRota;
	
	private float mCameraDis;
	
	//相机自动转向运算
	private float mCameraEaX ;
	private float mCameraEaY ;
	private Quaternion mCameraEaRota;
	private float mCameraEaStartX ;
	private float mCameraEaChange = 45 ;
	private float mCameraEaAcc = 60;
	private float mCameraEaNeedTime ;   //达到目标角度需要的时间
	private bool mCameraEaRotaFlag;
	
	private float mDragXK; //拖动摄像机左右转换系数(屏幕划分的k值)
	
	private float mSpeedKey = 1600;		//滑动系数K值
	private float mSpeedK;

	private Vector3 LT_POINT;
	private Vector3 RT_POINT;
	private Vector3 LB_POINT;
	private Vector3 RB_POINT;

	//距离与angleX转换映射
	private float mRotaKey1;
	private float mRotaKey2;
	private float mMaxWorldSide = 38f; //世界地形中有物品的最大边长
	private float mMaxDisWorldSide  = 30f; //距离系数 摄像机与y的距离和的最大值
	private float mWordDisKey1;
	private float mWordDisKey2;
	private float mMaxCameraRota = 49f;
	private float mMinCameraRota  = 24.0f;
	
	private Vector3 at_endPosi;
	private Vector3 at_speed=Vector3.zero;
	
	private Vector3 TargetPosi;
	private Vector3 SourcePosi;
	private Vector3 SourceCaPosi;
	
	private float ratio ;
	
	private float LaccX;
	private float LaccY;
	public float RotaSpeedx = 8f;
    public float RotaSpeedy = 8f;
    public float RotaSpeedz = 8f;
	
	private float SW = 90f; //滚轮系数
	
	public enum CAMERA_MOVE_STATE
	{
		Stop_State = 0,
		Normal_State = 1,
		Move_State = 2,
		Inertia_State = 3,
		AutoMove_State = 4,
	}
	
    void Start()
	{
		Init();
	}
	
	private void Init()
	{
		SelfGO = gameObject;
		SelfTF = transform;
		Main_Camera = Camera.main;
		
		sInstance = SelfGO.GetComponent<CameraControl>();
		mCameraY = SelfTF.position.y;
		
		//初始化参数
		mCameraEaX = CameraParentTF.eulerAngles.y;
		mCameraEaY = CameraParentTF.eulerAngles.x;
		mCameraEaRota = CameraParentTF.rotation;
		
		mCameraDis = mMidCameraDis;
		
		mWordDisKey1 = mMaxWorldSide/(mMaxCameraDis+mMaxDisWorldSide-mMinCameraDis);
		mWordDisKey2 = mWordDisKey1*(mMaxCameraDis+mMaxDisWorldSide);
		// Pitch is linear in distance: key1 = 25/38 ≈ 0.658 and key2 ≈ 16.1, so distance 12 gives
		// 24°, 31 gives about 36.5° and 50 gives 49°.
		mRotaKey1 = (mMaxCameraRota-mMinCameraRota)/(mMaxCameraDis-mMinCameraDis);
		mRotaKey2 = mMinCameraRota -mRotaKey1*mMinCameraDis ;
		
		CameraTF.localEulerAngles = new Vector3(getCurCameraRota(mCameraDis),0,0);
		mCameraRota = CameraTF.rotation;
		
		// Moves the parent mCameraDis units back from the focus point, along the camera's own
		// forward axis.
		CameraParentTF.position = mCameraRota* new Vector3(0,0,-mCameraDis)+SelfTF.position;
		
		
		//初始化相机转动参数
		mCameraEaNeedTime = Mathf.Sqrt(mCameraEaChange/mCameraEaAcc);
		mCameraEaRotaFlag = false;
		
		
		// With a 1536-pixel-high screen, ratio is 2, which halves drag offsets so world movement
		// matches a 768 reference height.
		ratio = GameSystemInfo.ScreenHeight/768f;
		mDragXK = 0.303225f/GameSystemInfo.ScreenHeight;
		// 1600/31 ≈ 51.6 at start, so pixel drags move less when zoomed in and more when zoomed
		// out.
		mSpeedK = GetNewSpeedK(mCameraDis);
		ChangeCamreaMoveState(CAMERA_MOVE_STATE.Normal_State);
	}
	
	void Update ()
	{
		TargetMove2();
	}

	/// <summary>
	/// The order matters: the state update moves the focus point first, and the clamp and parent
	/// placement at the end then act on that new position.
	/// </summary>
	private void TargetMove2()
	{
		switch( CameraMoveState )
		{
		case CAMERA_MOVE_STATE.Stop_State:
			break;
		case CAMERA_MOVE_STATE.Normal_State:
			break;
		case CAMERA_MOVE_STATE.Move_State:
				mSpeedK = GetNewSpeedK(mCameraDis);
				MoveStateUpdate();
			break;
		case CAMERA_MOVE_STATE.Inertia_State:
				InertiaStateUpdate();
			break;
		case CAMERA_MOVE_STATE.AutoMove_State:
				AutoMoveUpdate();
			break;
		}
		CameraEaRota();
		
		float SWDt = GameInput.GetAxis("SW");
		if(SWDt!=0)
		{
			// An axis value of 0.1 brings the camera 9 units closer, kept within 12..50.
			mCameraDis = Mathf.Clamp(mCameraDis-SWDt*SW,mMinCameraDis,mMaxCameraDis);
		}
		
		CameraTF.localEulerAngles = new Vector3(getCurCameraRota(mCameraDis),0,0);
		mCameraRota = CameraTF.rotation;
		// Also forces the focus height to 2 every frame.
		SelfTF.position = positionLimit(SelfTF.position);
		CameraParentTF.position = mCameraRota* new Vector3(0,0,-mCameraDis)+SelfTF.position;
		
	}
	
	private float getCurCameraRota(float dis)
	{
		float Rota;
		
		Rota = mRotaKey1*dis+mRotaKey2;
		return Rota;
	}

	/// <summary>
	/// Maps device tilt to a target camera angle: x = 90 + accX·70, and y or z takes accY·18
	/// depending on whether accZ &gt; 0.2. The public RotaSpeed fields serve as SmoothDampAngle
	/// velocity state, and platforms other than Android or iPhone get a fixed (45,0,0).
	/// </summary>
	private Vector3 getCurCameraRotaByAcc()
	{
		Vector3 CRota = CameraTF.localEulerAngles;
		Vector3 ToRota;
		ToRota = new Vector3();
		
		float accY = Input.acceleration.y;
		float accX = Input.acceleration.x;
		float accZ = Input.acceleration.z;
		
		if(accZ>0.2f)
		{
			ToRota.y = accY*18;
			CRota.z = 0;
		}
		else
		{
			ToRota.y = 0;
			CRota.z = accY*18;
		}
		
		ToRota.x = 90+accX*70;
		
		
		CRota.x = Mathf.SmoothDampAngle(CRota.x,ToRota.x, ref(RotaSpeedx), 4f,100f, Time.deltaTime);
        CRota.y = Mathf.SmoothDampAngle(CRota.y,ToRota.y, ref(RotaSpeedy), 3f,25f, Time.deltaTime);
        CRota.z = Mathf.SmoothDampAngle(CRota.z,ToRota.z, ref(RotaSpeedz), 3f,25f, Time.deltaTime);
		
		if(Application.platform != RuntimePlatform.Android  &&  Application.platform != RuntimePlatform.IPhonePlayer )
		{
			CRota.x = 45;
			CRota.y = 0;
			CRota.z = 0;
		}
			
			
		return CRota;			
	}
	
	private void MoveStateUpdate()
	{
		// On release, the last drag velocity, flattened to the ground plane, starts the inertia
		// glide in the same frame.
		if(GameInput.GetMouseButtonUp())
		{

			ChangeCamreaMoveState(CAMERA_MOVE_STATE.Inertia_State);
			CameraMoveSpeed.y = 0f;
			InertiaMove2();
			return ;
		}
		
		// Any axis input ends the drag without inertia.
		if(GameInput.isGetAxis())
		{
			ChangeCamreaMoveState(CAMERA_MOVE_STATE.Normal_State);
			return ;
		}
		
		TargetPosi = GameInput.mousePosition;
		
		// The offset is measured from the press point and applied to the position the focus point
		// had at the press, so drift does not build up. Screen y maps to world z at 1.6×, and x
		// grows with screen height, up to about 1.3× at the top.
		Vector3 offsetPosi = SourcePosi - TargetPosi;
		offsetPosi.z = offsetPosi.y*1.6f;
		offsetPosi.y = 0;
		offsetPosi.x *= (TargetPosi.y*mDragXK+1);
		
		// For example, a 100-pixel upward drag on a 768-high screen at distance 31 gives z =
		// -160/51.6 ≈ -3.1 units, rotated by the current yaw.
		offsetPosi = mCameraEaRota*(offsetPosi/ratio/mSpeedK);
			
		CameraMoveSpeedReset(SourceCaPosi+offsetPosi-SelfTF.position);
		SelfTF.position = SourceCaPosi+offsetPosi;
		
	}
	
	private Vector3 positionLimit(Vector3 pos)
	{
		pos.y = 0;
		// For example, (30,_,40) is 50 from the origin, above 38, so it becomes (22.8, 2, 30.4).
		float standardDis = Vector3.Distance(pos,Vector3.zero);
		if(standardDis>mMaxWorldSide)
		{
			pos.Normalize();
			pos *= mMaxWorldSide;
		}
		pos.y = 2;
		return pos;
	}
	
	private void InertiaStateUpdate()
	{
		InertiaMove2();
	}
	
		
	/// <summary>
	/// Speed shrinks by a factor of 0.89 each frame. Once it falls below 0.004, the state returns
	/// to Normal and that frame's step is skipped.
	/// </summary>
	private void 	InertiaMove2()
	{
		
		CameraMoveSpeed *=0.89f;
		Vector3 newPosi = SelfTF.position + CameraMoveSpeed*Time.deltaTime;

		
		if(CameraMoveSpeed.magnitude < 4E-03f )
		{
			ChangeCamreaMoveState(CAMERA_MOVE_STATE.Normal_State);
		}
		else
		{
			SelfTF.position = newPosi;
		}

	}
	
	private void AutoMoveUpdate()
	{
		// Eases toward the target over about 0.3 s, ending once within 0.05 units.
		SelfTF.position = Vector3.SmoothDamp(SelfTF.position, at_endPosi, ref(at_speed), 0.3f);
		if(Vector3.Distance(SelfTF.position,at_endPosi)<0.05f)
		{	
			ChangeCamreaMoveState(CAMERA_MOVE_STATE.Normal_State);
		}
	}
	
	private void CameraEaRota()
	{
		if(mCameraEaRotaFlag)
		{
			// Yaw grows by 60° per second while the flag is set, keeping the pitch stored in
			// mCameraEaY.
			mCameraEaX +=mCameraEaAcc*Time.deltaTime;
			mCameraEaRota = Quaternion.Euler(mCameraEaY,mCameraEaX,0);
			CameraParentTF.rotation = mCameraEaRota;
			mCameraRota = CameraTF.rotation;
		}
	}
	
	
	private float GetNewSpeedK(float dis)
	{
		return mSpeedKey/dis;
		
	}
	
	private void CameraMoveSpeedReset(Vector3 delta)
	{
		// Divides by this frame's deltaTime, turning one frame's displacement into a velocity.
		CameraMoveSpeed = delta/Time.deltaTime;
	}
	
	
	public void ChangeCamreaMoveState(CAMERA_MOVE_STATE state)
	{
		switch( state )
		{
		case CAMERA_MOVE_STATE.Stop_State:
			break;
		case CAMERA_MOVE_STATE.Normal_State:
			break;
		case CAMERA_MOVE_STATE.Move_State:
				// A drag cannot interrupt an automatic move. Otherwise the press screen point and
				// the focus position are recorded as the drag origin.
				if(CameraMoveState == CAMERA_MOVE_STATE.AutoMove_State) return;
				TargetPosi = SourcePosi = GameInput.mousePosition;
				SourceCaPosi = SelfTF.position;
				break;
		case CAMERA_MOVE_STATE.AutoMove_State:
				break;
		}
		
		CameraMoveState = state;
	}

	//开火大抖动
	public void PlayBigShake()
	{
		// Plays only when no clip is already running, so an ongoing shake is never cut off or
		// restarted.
		Animation ani = Camera.main.animation;
        if (!ani.isPlaying)
            ani.Play("camera_cannon");
	}

	
	//子弹小抖动
	public void PlaySmallShake()
	{
		Animation ani = Camera.main.animation;
        if (!ani.isPlaying)
            ani.Play("camera_turret");
	}

	//雷击
	public void PlayThunderShake()
	{
		Animation ani = Camera.main.animation;
        if (!ani.isPlaying)
            ani.Play("camera_lighting");
	}

	//陨石
	public void PlayMeteorolityShake()
	{
		Animation ani = Camera.main.animation;
        if (!ani.isPlaying)
            ani.Play("camera_meteorite");
	}
	
	public void FollowBuildCreat(Vector3 delta_offset)
	{
		// Shifts the focus point directly, and the clamp in the next Update still applies.
		SelfTF.transform.position+=delta_offset;	
	}
	
	public void StartAutoMove(Vector3 targetPosi)
	{
		// Keeps the current height so only the horizontal position is animated.
		targetPosi.y = SelfTF.position.y;
		at_endPosi =  targetPosi;
		at_speed = Vector3.zero;
		ChangeCamreaMoveState(CAMERA_MOVE_STATE.AutoMove_State);
	}
	
	public void ResetCamera(Vector3 targetPosi,byte rotaType,float dis)
	{
		targetPosi.y = SelfTF.position.y;
		SelfTF.position = targetPosi;
		mCameraDis = Mathf.Clamp(dis,mMinCameraDis,mMaxCameraDis);
		CameraTF.localEulerAngles = new Vector3(getCurCameraRota(mCameraDis),0,0);
		// Yaw snaps to 45° steps, so rotaType 2 gives 90°.
		mCameraEaX = rotaType*mCameraEaChange ;
		mCameraEaRota = Quaternion.Euler(mCameraEaY,mCameraEaX,0);
		CameraParentTF.rotation = mCameraEaRota;
		mCameraRota = CameraTF.rotation;
		CameraParentTF.position = mCameraRota* new Vector3(0,0,-mCameraDis)+SelfTF.position;
	}
	
	public void ReduceCameraDis(float dis)
	{
		// The result stays between 37 (mid + 6) and 100 (max + 50), so this can also increase the
		// distance if it is below 37.
		dis = Mathf.Clamp(mCameraDis-dis,mMidCameraDis+ 6f,mMaxCameraDis+50);
		mCameraDis = dis;	
	}

	public void AddCameraDis(float dis)
	{
		// Can zoom past the scroll maximum of 50, up to 100. Pitch then follows the same linear
		// formula beyond 49°.
		dis = Mathf.Clamp(mCameraDis+dis,mMinCameraDis,mMaxCameraDis+50);
		mCameraDis = dis;	
	}
	
	
	public void StartCameraRota()
	{
		if(!mCameraEaRotaFlag)
		{
			mCameraEaRotaFlag = true;
		}
		{
			// Re-reads the parent's current yaw so rotation continues from where the view is now.
			mCameraEaX  = CameraParentTF.eulerAngles.y;
		}
		
	}
	
	public void EndCameraRota()
	{
		mCameraEaRotaFlag = false;
	}
	
}
