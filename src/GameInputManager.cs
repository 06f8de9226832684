using UnityEngine;

/// <summary>
/// Turns the pointer into the world's actions once a frame (it sits on the GameLogic object). At
/// home a tap on a building selects it and a tap elsewhere drops the selection; a long press on a
/// building picks it up, and a drag that starts on the selected (or newly placed) building moves it:
/// BuildingManager then follows the ground until the button is up. Any other drag moves the camera,
/// which CameraControl follows until the button is up. In a battle a tap on the ground deploys the
/// chosen troop or casts the chosen magic, and a long press keeps deploying troops until the button
/// is up (ArmyManager). A press on a widget of the UI camera, or while a panel covers the world, is
/// left to the UI.
/// </summary>
public class GameInputManager : MonoBehaviour
{
	private static GameInputManager sInstance = null;
	public static GameInputManager instance
	{
		get
		{
			if (sInstance == null)
			{
				sInstance = GameObject.Find("GameLogic").GetComponent<GameInputManager>();
			}
			return sInstance;
		}
	}

	private enum INPUT_STATE
	{
		Idle_State,         //没有按下
		Press_State,        //按下，还不是拖动或长按
		Hold_State,         //拖动或长按已交给建筑、相机或部队，等待抬起
	}

	/// <summary>
	/// A press that moves further than DRAG_DISTANCE pixels is a drag, one held longer than
	/// LONG_PRESS_TIME seconds a long press.
	/// </summary>
	private const float DRAG_DISTANCE = 10f;
	private const float LONG_PRESS_TIME = 0.5f;

	private INPUT_STATE mState = INPUT_STATE.Idle_State;
	private Vector3 mPressPosi;
	private float mPressTime;
	private bool mPressOnBuilding;      //按下时点中建筑（BuildingManager.mHitBuilding）

	void Start()
	{
		sInstance = this;
	}

	void Update()
	{
		switch (mState)
		{
			case INPUT_STATE.Idle_State:
				if (GameInput.GetMouseButtonDown() && IsWorldInput())
				{
					mPressPosi = GameInput.mousePosition;
					mPressTime = Time.time;
					mPressOnBuilding = !IsWar() && BuildingManager.instance.isRayColBuilding();
					mState = INPUT_STATE.Press_State;
				}
				break;
			case INPUT_STATE.Press_State:
				if (!GameInput.GetMouseButton())
				{
					Tap();
					mState = INPUT_STATE.Idle_State;
				}
				else if (Vector3.Distance(GameInput.mousePosition, mPressPosi) > DRAG_DISTANCE)
				{
					Drag();
					mState = INPUT_STATE.Hold_State;
				}
				else if (Time.time - mPressTime > LONG_PRESS_TIME && LongPress())
				{
					mState = INPUT_STATE.Hold_State;
				}
				break;
			case INPUT_STATE.Hold_State:
				if (!GameInput.GetMouseButton())
				{
					mState = INPUT_STATE.Idle_State;
				}
				break;
		}
	}

	public void GameInputResumeForRelogin()
	{
		mState = INPUT_STATE.Idle_State;
	}

	/// <summary>
	/// The world takes the pointer only on the screens that show it, and not where the UI camera
	/// sees a widget.
	/// </summary>
	private bool IsWorldInput()
	{
		UIMain ui = UIMain.instance;
		switch (ui.mCurState)
		{
			case UIMain.UI_State.Main_State:
			case UIMain.UI_State.PlayerAction_State:
			case UIMain.UI_State.War_State:
			case UIMain.UI_State.TuituWar_State:
			case UIMain.UI_State.Visit_State:
			case UIMain.UI_State.DefWar_State:
				break;
			default:
				// The map editor works on the world from the login screen.
				if (!GameData.instance.isEditor)
				{
					return false;
				}
				break;
		}
		Camera uiCamera = ui.transform.parent.camera;
		RaycastHit hit;
		return !Physics.Raycast(uiCamera.ScreenPointToRay(GameInput.mousePosition), out hit, uiCamera.farClipPlane, uiCamera.cullingMask);
	}

	private bool IsWar()
	{
		SceneMain.SCENE_STATE state = SceneMain.instance.SceneState;
		return (state == SceneMain.SCENE_STATE.War_State || state == SceneMain.SCENE_STATE.Pass_State) && ArmyManager.instance != null;
	}

	private bool IsHome()
	{
		SceneMain.SCENE_STATE state = SceneMain.instance.SceneState;
		return state == SceneMain.SCENE_STATE.Normal_State || state == SceneMain.SCENE_STATE.Visit_State;
	}

	private void Tap()
	{
		if (IsWar())
		{
			Deploy();
			return;
		}
		if (!IsHome())
		{
			return;
		}
		BuildingManager bm = BuildingManager.instance;
		if (mPressOnBuilding)
		{
			switch (bm.BuildingState)
			{
				case BuildingManager.BUILDING_STATE.Normal_State:
					bm.SetCurClickBuildingSelected();
					break;
				case BuildingManager.BUILDING_STATE.BuildingSelected_State:
					// The old selection is closed first; a tap on the selected building selects it
					// again, which is how a ready mine is gathered.
					bm.CancelCurBuildingSelected();
					bm.SetCurClickBuildingSelected();
					break;
			}
		}
		else if (bm.BuildingState == BuildingManager.BUILDING_STATE.BuildingSelected_State)
		{
			bm.CancelCurBuildingSelectedToNormal();
		}
	}

	private void Drag()
	{
		BuildingManager bm = BuildingManager.instance;
		if (mPressOnBuilding && bm.CheckHitBuildingIsCur()
			&& (bm.BuildingState == BuildingManager.BUILDING_STATE.BuildingSelected_State || bm.BuildingState == BuildingManager.BUILDING_STATE.BuildingDesgin_State))
		{
			bm.SetCurBuildingMove();
			if (bm.BuildingState == BuildingManager.BUILDING_STATE.BuildingMove_State)
			{
				return;
			}
		}
		if (CameraControl.instance != null)
		{
			CameraControl.instance.ChangeCamreaMoveState(CameraControl.CAMERA_MOVE_STATE.Move_State);
		}
	}

	/// <summary>
	/// True when the long press was taken; otherwise the press can still become a tap or a drag.
	/// </summary>
	private bool LongPress()
	{
		if (IsWar())
		{
			if (!ArmyManager.instance.isSoldierSelect())
			{
				return false;
			}
			Deploy();
			ArmyManager.instance.KeepCreateTroop();
			return true;
		}
		BuildingManager bm = BuildingManager.instance;
		if (!mPressOnBuilding || SceneMain.instance.SceneState != SceneMain.SCENE_STATE.Normal_State)
		{
			return false;
		}
		if (bm.BuildingState == BuildingManager.BUILDING_STATE.Normal_State)
		{
			bm.SetCurClickBuildStateForLongPass();
		}
		else if (bm.CheckHitBuildingIsCur())
		{
			bm.SetCurBuildingMove();
		}
		else if (bm.BuildingState == BuildingManager.BUILDING_STATE.BuildingSelected_State)
		{
			bm.CancelCurBuildingSelected();
			bm.SetCurClickBuildStateForLongPass();
		}
		else
		{
			// A new building waits for its OK or Cancel; the press may still drag the camera.
			return false;
		}
		return true;
	}

	/// <summary>
	/// Troops (and beasts) go only where soldiers may stand, else the blocked cells are shown;
	/// magic goes anywhere on the ground.
	/// </summary>
	private void Deploy()
	{
		BuildingManager bm = BuildingManager.instance;
		ArmyManager am = ArmyManager.instance;
		if (!bm.isRayColGround())
		{
			return;
		}
		if (!am.isSoldierSelect())
		{
			am.CreateMagicAtPos(bm.mHitGround.point);
		}
		else if (bm.CheckSoilderCreatePosi())
		{
			am.CreateTroopAtPos(bm.mHitGround.point);
		}
		else
		{
			bm.PromotBuildingLine();
		}
	}
}
