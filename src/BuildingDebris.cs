/*
 * A Unity component for a debris object on the base map. It sets up the debris's grid position,
 * footprint maps and attack points for the current scene mode, and in the normal scene it can run
 * a timed removal. Start calls Init, which loads the config entry and dispatches to one setup
 * method per scene mode; FixedUpdate then advances the removal countdown on every physics step.
 * Player actions (remove, cancel, finish now) charge or refund gold, crystal or cash, report to
 * the building manager and switch the local state. CleanStartTime must be set before
 * ChangeDebrisState(Remove_State), because that call derives the finish time from it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using dataprotocol;
using protocol;

public class BuildingDebris : BuildingBase
{
	/// <summary>
	/// Only Normal_State and Remove_State are acted on in this class: Remove_State makes
	/// DebrisStateUpdate run the countdown and changes which player actions are offered.
	/// </summary>
	public enum Debris_STATE
	{
		Empty_State = 0,
		Normal_State = 1,
		Remove_State = 2,
		War_State = 3,
	}
	
	/// <summary>
	/// Per-instance record taken from PlayerDebrisInfoDict by mUnique. This class reads and writes
	/// its PosX/PosY, its CleanStartTime and its State, where State 1 means idle and 2 means being
	/// cleared.
	/// </summary>
	private CntUserDebrisInfo m_debrisInfo;
	/// <summary>
	/// Defaults to Empty_State. Only NormalDebrisInit, the removal actions and the countdown change
	/// it, so in the other scene modes no actions are offered and no countdown runs.
	/// </summary>
	private Debris_STATE m_debrisState;
	
	/// <summary>
	/// Config entry for mID that supplies the display name and the experience awarded when clearing
	/// ends.
	/// </summary>
	private DebrisConfig.DebrisInfo m_debrisItemInfo;
	
	private void Start()
	{
		Init();
	}
	
	/// <summary>
	/// The base updates run before the debris countdown on each step.
	/// </summary>
	private void FixedUpdate()
	{
		BaseUpdate();
		WarBaseUpdate();
		DebrisStateUpdate();
	}
	
	private void DebrisStateUpdate()
	{
		switch (m_debrisState)
		{
		case Debris_STATE.Remove_State:
			// When the time has passed, the state returns to Normal before DebrisRemoveEnd(false)
			// runs; false marks the end as not accelerated.
			if (mGameTimeManager.Local_Time > DebrisRemoveFinishTime)
			{
				ChangeDebrisState(Debris_STATE.Normal_State);
				DebrisRemoveEnd(false);
			}
			else
			{
				// Progress example: with mBuildItemInfo.Time = 60 and 15 s left, the slider gets
				// (60 - 15) / 60 = 0.75, and the label shows the remaining seconds rounded up.
				System.TimeSpan tts = DebrisRemoveFinishTime - mGameTimeManager.Local_Time;
				float remainTime = (float)tts.TotalSeconds;
				mTimeSlider.sliderValue = (mBuildItemInfo.Time - remainTime) / mBuildItemInfo.Time;
				mTimeLable.text = HelperTool.IntSecondsToDHString( HelperTool.Ceil(remainTime) );
			}
			break;
		}
	}
	
	private void Init()
	{
		// The camera transform is stored before base.Init runs.
		ck = Camera.main.transform;
		base.Init();
		m_debrisItemInfo = DebrisConfig.GetDebrisInfo(mID);
		SceneBuildInit();
	}
	
	private void SceneBuildInit()
	{
		// Replay reuses the war setup; any other scene state leaves the debris unset up.
		switch (mSceneMain.SceneState)
		{
		case SceneMain.SCENE_STATE.Normal_State:
			NormalDebrisInit();
			break;
		case SceneMain.SCENE_STATE.War_State:
			WarDebrisInit();
			break;
		case SceneMain.SCENE_STATE.Visit_State:
			VisitDebrisInit();
			break;
		case SceneMain.SCENE_STATE.Replay_State:
			WarDebrisInit();
			break;
		case SceneMain.SCENE_STATE.Pass_State:
			PassDebrisInit();
			break;
		case SceneMain.SCENE_STATE.Defense_State:
			DefenseDebrisInit();
			break;
		}
	}
	
	private void NormalDebrisInit()
	{
		// Starts as Normal; the server state read at the end of the method may switch it to
		// Remove_State.
		ChangeDebrisState(Debris_STATE.Normal_State);
		mCollider = SelfGO.collider;
		LevelModel = SelfTF.Find("model");
		Model = LevelModel.Find("building").gameObject;
		RenderList = Model.GetComponentsInChildren<Renderer>();
		// Shared materials are cached at the same index as their renderer in RenderList.
		MaterialList = new Material[RenderList.Length];
		for (int i = 0; i < RenderList.Length; ++i)
		{
			MaterialList[i] = RenderList[i].sharedMaterial;
		}
		// The dictionary indexer throws if mUnique has no entry, so the manager must hold this
		// debris before Init runs.
		m_debrisInfo = BuildingManager.instance.PlayerDebrisInfoDict[mUnique];
		mBuildingCorrd.x = m_debrisInfo.PosX;
		mBuildingCorrd.y = m_debrisInfo.PosY;
		mLastRightCorrd = mBuildingCorrd;
		SelfTF.position = GetWorldPosi(mBuildingCorrd);
		
		Transform PublicPointTF = LevelModel.Find("pos");
		List<Transform> PointList = HelperTool.GetChildrenTransform(PublicPointTF, false);
		// Both maps are width by width, while the outer loop runs over mBuildingLenght rows, so
		// the length must not exceed the width or the [j, i] writes go out of range.
		mSFS_Map = new byte[mBuildingWidth,mBuildingWidth];
		mSM_Map = new Vector3[mBuildingWidth, mBuildingWidth];
		AttackPointList = new List<Transform>();
		
		Transform point;
		// fixed_x_list holds each cell's centre offset from the building centre, on both axes.
		// Width 3 (odd, half 1) gives -1, 0, 1; width 4 (even, half 2) gives -1.5, -0.5, 0.5, 1.5.
		bool even = (mBuildingWidth & 1) == 0;
		int half_num = mBuildingWidth >> 1;
		float[] fixed_x_list = new float[mBuildingWidth];
		for (int i = 0; i < mBuildingWidth; ++i)
		{
			fixed_x_list[i] = even ? (i - half_num) + 0.5f : i - half_num;
		} 
		for (int i = 0; i < mBuildingLenght; ++i)
		{
			int num_index = i * mBuildingWidth;
			for (int j = 0; j < mBuildingWidth; ++j)
			{
				// The children under "pos" are looked up by their row-major cell index i * width +
				// j; with width 3, cell j = 1, i = 2 looks for a child named "7".
				point = HelperTool.FindChildTransform(PointList, (num_index + j).ToString() );
				// A cell with no point gets flag 0 and stores its centre offset. A cell with a
				// point gets flag 2, adds the point to AttackPointList, and stores the point's
				// position relative to that cell's centre.
				if (null == point)
				{
					mSFS_Map[j, i] = 0;
					mSM_Map[j, i] = new Vector3(fixed_x_list[j], 0, fixed_x_list[i]);
				}
				else
				{
					AttackPointList.Add(point);
					mSFS_Map[j, i] = 2;
					mSM_Map[j, i] = new Vector3(point.localPosition.x - fixed_x_list[j], 0, point.localPosition.z - fixed_x_list[i]);
				}
			}
		}
		
		// The map cells are marked only when the debris sits within ±20 units of the parent origin
		// on x and z.
		if (SelfTF.localPosition.x <= 20f
		&& SelfTF.localPosition.x >= -20f
		&& SelfTF.localPosition.z <= 20f
		&& SelfTF.localPosition.z >= -20f
		)
		{
			MarkMap(mBuildingCorrd, true);
			Mark_SFS_SM_Map(mBuildingCorrd, true);
		}
		
		// Server state 2 resumes an interrupted clearing: the slider is shown and the finish time
		// is start plus the configured duration. ChangeDebrisState recomputes the same value.
		switch (m_debrisInfo.State)
		{
		case 1:
			break;
		case 2:
			ShowHideBuildingSlider(true);
			DebrisRemoveFinishTime = m_debrisInfo.CleanStartTime.AddSeconds((double)mBuildItemInfo.Time);
			ChangeDebrisState(Debris_STATE.Remove_State);
			break;
		}
	}
	
	/// <summary>
	/// Unlike the normal setup, the collider and materials are not cached here, and the maps are
	/// built before the position is read.
	/// </summary>
	private void WarDebrisInit()
	{
		LevelModel = SelfTF.Find("model");
		Model = LevelModel.Find("building").gameObject;
		RenderList = Model.GetComponentsInChildren<Renderer>();
		
		Transform PublicPointTF = LevelModel.Find("pos");
		List<Transform> PointList = HelperTool.GetChildrenTransform(PublicPointTF, false);
		mSFS_Map = new byte[mBuildingWidth,mBuildingWidth];
		mSM_Map = new Vector3[mBuildingWidth, mBuildingWidth];
		AttackPointList = new List<Transform>();
		
		Transform point;
		bool even = (mBuildingWidth & 1) == 0;
		int half_num = mBuildingWidth >> 1;
		float[] fixed_x_list = new float[mBuildingWidth];
		for (int i = 0; i < mBuildingWidth; ++i)
		{
			fixed_x_list[i] = even ? (i - half_num) + 0.5f : i - half_num;
		} 
		for (int i = 0; i < mBuildingLenght; ++i)
		{
			int num_index = i * mBuildingWidth;
			for (int j = 0; j < mBuildingWidth; ++j)
			{
				point = HelperTool.FindChildTransform(PointList, (num_index + j).ToString() );
				if (null == point)
				{
					mSFS_Map[j, i] = 0;
					mSM_Map[j, i] = new Vector3(fixed_x_list[j], 0, fixed_x_list[i]);
				}
				else
				{
					AttackPointList.Add(point);
					mSFS_Map[j, i] = 2;
					mSM_Map[j, i] = new Vector3(point.localPosition.x - fixed_x_list[j], 0, point.localPosition.z - fixed_x_list[i]);
				}
			}
		}
		
		m_debrisInfo = mBuildingManager.PlayerDebrisInfoDict[mUnique];
		mBuildingCorrd.x = m_debrisInfo.PosX;
		mBuildingCorrd.y = m_debrisInfo.PosY;
		mLastRightCorrd = mBuildingCorrd;
		SelfTF.position = GetWorldPosi(mBuildingCorrd);
		
		if (SelfTF.localPosition.x <= 20f
		&& SelfTF.localPosition.x >= -20f
		&& SelfTF.localPosition.z <= 20f
		&& SelfTF.localPosition.z >= -20f
		)
		{
			MarkMap(mBuildingCorrd, true);
			Mark_SFS_SM_Map(mBuildingCorrd, true);
		}
	}
	
	/// <summary>
	/// Same steps as the normal setup, except that the debris state is left unchanged and the
	/// server clearing state is not resumed.
	/// </summary>
	private void VisitDebrisInit()
	{
		mCollider = SelfGO.collider;
		LevelModel = SelfTF.Find("model");
		Model = LevelModel.Find("building").gameObject;
		RenderList = Model.GetComponentsInChildren<Renderer>();
		MaterialList = new Material[RenderList.Length];
		for (int i = 0; i < RenderList.Length; ++i)
		{
			MaterialList[i] = RenderList[i].sharedMaterial;
		}
		m_debrisInfo = mBuildingManager.PlayerDebrisInfoDict[mUnique];
		mBuildingCorrd.x = m_debrisInfo.PosX;
		mBuildingCorrd.y = m_debrisInfo.PosY;
		mLastRightCorrd = mBuildingCorrd;
		SelfTF.position = GetWorldPosi(mBuildingCorrd);
		
		Transform PublicPointTF = LevelModel.Find("pos");
		List<Transform> PointList = HelperTool.GetChildrenTransform(PublicPointTF, false);
		mSFS_Map = new byte[mBuildingWidth,mBuildingWidth];
		mSM_Map = new Vector3[mBuildingWidth, mBuildingWidth];
		AttackPointList = new List<Transform>();
		
		Transform point;
		bool even = (mBuildingWidth & 1) == 0;
		int half_num = mBuildingWidth >> 1;
		float[] fixed_x_list = new float[mBuildingWidth];
		for (int i = 0; i < mBuildingWidth; ++i)
		{
			fixed_x_list[i] = even ? (i - half_num) + 0.5f : i - half_num;
		} 
		for (int i = 0; i < mBuildingLenght; ++i)
		{
			int num_index = i * mBuildingWidth;
			for (int j = 0; j < mBuildingWidth; ++j)
			{
				point = HelperTool.FindChildTransform(PointList, (num_index + j).ToString() );
				if (null == point)
				{
					mSFS_Map[j, i] = 0;
					mSM_Map[j, i] = new Vector3(fixed_x_list[j], 0, fixed_x_list[i]);
				}
				else
				{
					AttackPointList.Add(point);
					mSFS_Map[j, i] = 2;
					mSM_Map[j, i] = new Vector3(point.localPosition.x - fixed_x_list[j], 0, point.localPosition.z - fixed_x_list[i]);
				}
			}
		}
		
		if (SelfTF.localPosition.x <= 20f
		&& SelfTF.localPosition.x >= -20f
		&& SelfTF.localPosition.z <= 20f
		&& SelfTF.localPosition.z >= -20f
		)
		{
			MarkMap(mBuildingCorrd, true);
			Mark_SFS_SM_Map(mBuildingCorrd, true);
		}
	}
	
	private void PassDebrisInit()
	{
		LevelModel = SelfTF.Find("model");
		Model = LevelModel.Find("building").gameObject;
		RenderList = Model.GetComponentsInChildren<Renderer>();
		
		Transform PublicPointTF = LevelModel.Find("pos");
		List<Transform> PointList = HelperTool.GetChildrenTransform(PublicPointTF, false);
		mSFS_Map = new byte[mBuildingWidth,mBuildingWidth];
		mSM_Map = new Vector3[mBuildingWidth, mBuildingWidth];
		AttackPointList = new List<Transform>();
		
		Transform point;
		bool even = (mBuildingWidth & 1) == 0;
		int half_num = mBuildingWidth >> 1;
		float[] fixed_x_list = new float[mBuildingWidth];
		for (int i = 0; i < mBuildingWidth; ++i)
		{
			fixed_x_list[i] = even ? (i - half_num) + 0.5f : i - half_num;
		} 
		for (int i = 0; i < mBuildingLenght; ++i)
		{
			int num_index = i * mBuildingWidth;
			for (int j = 0; j < mBuildingWidth; ++j)
			{
				point = HelperTool.FindChildTransform(PointList, (num_index + j).ToString() );
				if (null == point)
				{
					mSFS_Map[j, i] = 0;
					mSM_Map[j, i] = new Vector3(fixed_x_list[j], 0, fixed_x_list[i]);
				}
				else
				{
					AttackPointList.Add(point);
					mSFS_Map[j, i] = 2;
					mSM_Map[j, i] = new Vector3(point.localPosition.x - fixed_x_list[j], 0, point.localPosition.z - fixed_x_list[i]);
				}
			}
		}
		
		m_debrisInfo = mBuildingManager.PlayerDebrisInfoDict[mUnique];
		mBuildingCorrd.x = m_debrisInfo.PosX;
		mBuildingCorrd.y = m_debrisInfo.PosY;
		mLastRightCorrd = mBuildingCorrd;
		SelfTF.position = GetWorldPosi(mBuildingCorrd);
		
		if (SelfTF.localPosition.x <= 20f
		&& SelfTF.localPosition.x >= -20f
		&& SelfTF.localPosition.z <= 20f
		&& SelfTF.localPosition.z >= -20f
		)
		{
			MarkMap(mBuildingCorrd, true);
			Mark_SFS_SM_Map(mBuildingCorrd, true);
		}
	}
	
	private void DefenseDebrisInit()
	{
		LevelModel = SelfTF.Find("model");
		Model = LevelModel.Find("building").gameObject;
		RenderList = Model.GetComponentsInChildren<Renderer>();
		
		Transform PublicPointTF = LevelModel.Find("pos");
		List<Transform> PointList = HelperTool.GetChildrenTransform(PublicPointTF, false);
		mSFS_Map = new byte[mBuildingWidth,mBuildingWidth];
		mSM_Map = new Vector3[mBuildingWidth, mBuildingWidth];
		AttackPointList = new List<Transform>();
		
		Transform point;
		bool even = (mBuildingWidth & 1) == 0;
		int half_num = mBuildingWidth >> 1;
		float[] fixed_x_list = new float[mBuildingWidth];
		for (int i = 0; i < mBuildingWidth; ++i)
		{
			fixed_x_list[i] = even ? (i - half_num) + 0.5f : i - half_num;
		} 
		for (int i = 0; i < mBuildingLenght; ++i)
		{
			int num_index = i * mBuildingWidth;
			for (int j = 0; j < mBuildingWidth; ++j)
			{
				point = HelperTool.FindChildTransform(PointList, (num_index + j).ToString() );
				if (null == point)
				{
					mSFS_Map[j, i] = 0;
					mSM_Map[j, i] = new Vector3(fixed_x_list[j], 0, fixed_x_list[i]);
				}
				else
				{
					AttackPointList.Add(point);
					mSFS_Map[j, i] = 2;
					mSM_Map[j, i] = new Vector3(point.localPosition.x - fixed_x_list[j], 0, point.localPosition.z - fixed_x_list[i]);
				}
			}
		}
		
		m_debrisInfo = mBuildingManager.PlayerDebrisInfoDict[mUnique];
		mBuildingCorrd.x = m_debrisInfo.PosX;
		mBuildingCorrd.y = m_debrisInfo.PosY;
		mLastRightCorrd = mBuildingCorrd;
		SelfTF.position = GetWorldPosi(mBuildingCorrd);
		
		if (SelfTF.localPosition.x <= 20f
		&& SelfTF.localPosition.x >= -20f
		&& SelfTF.localPosition.z <= 20f
		&& SelfTF.localPosition.z >= -20f
		)
		{
			MarkMap(mBuildingCorrd, true);
			Mark_SFS_SM_Map(mBuildingCorrd, true);
		}
	}
	
	/// <summary>
	/// Normal offers Remove, priced from the config's gold, crystal and cash. Remove_State offers
	/// Cancel, and FinishNow priced from the seconds still left. Any other state returns an empty
	/// list.
	/// </summary>
	public override List<PlayerActionInfo> GetBuildingPlayerActions()
	{
		List<PlayerActionInfo> actions = new List<PlayerActionInfo>();
		switch (m_debrisState)
		{
		case Debris_STATE.Normal_State:
			actions.Add(new PlayerActionInfo(PlayerAction.Remove, mBuildItemInfo.Gold, mBuildItemInfo.Crystal, mBuildItemInfo.Cash));
			break;
		case Debris_STATE.Remove_State:
			actions.Add(new PlayerActionInfo(PlayerAction.Cancel));
			actions.Add(new PlayerActionInfo(PlayerAction.FinishNow, SceneMain.EC_TIME_NEED_CASH((DebrisRemoveFinishTime - GameTimeManager.instance.Local_Time).TotalSeconds), 3));
			break;
		}
		return actions;
	}
	
	public override void PA_Cancel()
	{
		base.PA_Cancel();
		mUIMain.OpenBuildCancelBoxPanel(LanguageConfig.GetText(140208), LanguageConfig.GetText(131003), mBuildingManager.ExecuteCancel, null);
	}

	/// <summary>
	/// Refunds half the cost using integer division (Gold 75 refunds 37). Gold takes precedence
	/// over crystal. The prompt appears only when the add call returns a positive value. The method
	/// returns true in every case, including when nothing was being removed.
	/// </summary>
	public override bool PE_Cancel()
	{
		if (m_debrisState == Debris_STATE.Remove_State)
		{
			if (mBuildItemInfo.Gold > 0)
			{
				int total_money = mBuildItemInfo.Gold / 2;
				if (mSceneMain.AddPlayerGold(total_money) > 0)
				{
					mUIMain.PopPromptMessage(150022);
				}
				mBuildingManager.CancelDebrisClear(mUnique, mGameTimeManager.Local_Time, EnumMoneyType.EMT_Gold, total_money);
			}
			else if (mBuildItemInfo.Crystal > 0)
			{
				int total_money = mBuildItemInfo.Crystal / 2;
				if (mSceneMain.AddPlayerCrystal(total_money) > 0)
				{
					mUIMain.PopPromptMessage(150020);
				}
				mBuildingManager.CancelDebrisClear(mUnique, mGameTimeManager.Local_Time, EnumMoneyType.EMT_Crystal, total_money);
			}
			ChangeDebrisState(Debris_STATE.Normal_State);
			CancelDebrisClear();
		}
		return true;
	}

	/// <summary>
	/// Outside Remove_State, finish_time stays at DateTime's default value. A positive result from
	/// GetPlayerCashBalance opens the shop; otherwise a confirmation is shown with
	/// BuildingAccelerate as its callback.
	/// </summary>
	public override void PA_FinishNow()
	{
		DateTime finish_time = new DateTime();
		if (m_debrisState == Debris_STATE.Remove_State)
		{
			finish_time = DebrisRemoveFinishTime;
		}
		int cash = SceneMain.EC_TIME_NEED_CASH( (finish_time - mGameTimeManager.Local_Time).TotalSeconds );
		if (mSceneMain.GetPlayerCashBalance(cash) > 0)
		{
			mUIMain.ShowUCForGoToShop();
		}
		else
		{
			List<TNRB_DELEGATE> del = new List<TNRB_DELEGATE>();
			del.Add(BuildingAccelerate);
			mBuildingManager.ShowUseCash(USECASH_TYPE.BuildUCAcc, cash, new DateTime(), del, null);
		}
	}
	
	public override void PA_Remove()
	{
		PE_Remove();
	}

	/// <summary>
	/// Requires a free builder first. Gold is charged before crystal. If both costs are zero,
	/// enough stays false and removal never starts.
	/// </summary>
	public override bool PE_Remove()
	{
		if (mSceneMain.ConsumeOneBuildierCheck())
		{
			bool enough = false;
			if (mBuildItemInfo.Gold > 0)
			{
				enough = mSceneMain.ConsumePlayerGold(mBuildItemInfo.Gold);
				if (!enough)
				{
					// The shortfall dialog's callbacks first cover the missing amount with cash,
					// then retry PE_Remove.
					List<TNRB_DELEGATE> del = new List<TNRB_DELEGATE>();
					del.Add(UseCashForDebrisRemoveSourceNotEnough);
					del.Add(PE_Remove);
					mBuildingManager.ShowUseCash(USECASH_TYPE.GoldNotEnough, 
						mSceneMain.GetPlayerGoldBalance(mBuildItemInfo.Gold),
						new DateTime(), del, null);
				}
			}
			else if (mBuildItemInfo.Crystal > 0)
			{
				enough = mSceneMain.ConsumePlayerCrystal(mBuildItemInfo.Crystal);
				if (!enough)
				{
					List<TNRB_DELEGATE> del = new List<TNRB_DELEGATE>();
					del.Add(UseCashForDebrisRemoveSourceNotEnough);
					del.Add(PE_Remove);
					mBuildingManager.ShowUseCash(USECASH_TYPE.CrystalNotEnough, 
						mSceneMain.GetPlayerCrystalBalance(mBuildItemInfo.Crystal),
						new DateTime(), del, null);
				}
			}
			if (enough)
			{
				DebrisRemoveStart();
			}
			return enough;
		}
		else
		{
			// With no builder free, the dialog's only callback retries PE_Remove.
			List<TNRB_DELEGATE> del = new List<TNRB_DELEGATE>();
			del.Add(PE_Remove);
			mBuildingManager.ShowUseCash(USECASH_TYPE.BuildQueueNotEnough, 0,
						new DateTime(), del, null);
			return false;
		}
	}
	
	/// <summary>
	/// CleanStartTime and State 2 are written before the record goes to DebrisClear.
	/// ChangeDebrisState comes last because it reads CleanStartTime to compute the finish time.
	/// </summary>
	public override void DebrisRemoveStart()
	{
		base.DebrisRemoveStart();
		m_debrisInfo.CleanStartTime = mGameTimeManager.Local_Time;
		m_debrisInfo.State = 2;
		ShowHideBuildingSlider(true);
		mBuildingManager.DebrisClear(m_debrisInfo);
		ChangeDebrisState(Debris_STATE.Remove_State);
	}
	
	/// <summary>
	/// Awards experience and shows the end message before the base handling, then marks the record
	/// idle. Only the SFS/SM footprint is cleared here; MarkMap is not undone.
	/// </summary>
	public override void DebrisRemoveEnd(bool isAcc)
	{
		DebrisClearAwardExp();
		mUIMain.DebrisClearEnd(LanguageConfig.GetText(m_debrisItemInfo.Name));
		base.DebrisRemoveEnd(isAcc);
		m_debrisInfo.State = 1;
		Mark_SFS_SM_Map(mBuildingCorrd, false);
	}
	
	/// <summary>
	/// Moving only updates the stored coordinates, narrowing them to short.
	/// </summary>
	protected override void UpdateBuildMove(MAP_CORRD oldcorrd, MAP_CORRD newcorrd)
	{
		m_debrisInfo.PosX = (short)newcorrd.x;
		m_debrisInfo.PosY = (short)newcorrd.y;
	}
	
	
	/// <summary>
	/// Pays only the missing gold or crystal with cash. It returns true when nothing is missing or
	/// both costs are zero, and false only when the cash payment fails.
	/// </summary>
	public bool UseCashForDebrisRemoveSourceNotEnough()
	{
		if (mBuildItemInfo.Gold > 0)
		{
			int goldBalance = mSceneMain.GetPlayerGoldBalance(mBuildItemInfo.Gold);
			if (goldBalance > 0)
			{
				int cashUsed = 0;
				if (!mSceneMain.PayGoldUseCashAuto(goldBalance, ref cashUsed))
                {
					return false;
				}
			}
		}
		else if (mBuildItemInfo.Crystal > 0)
		{
			int crystalBalance = mSceneMain.GetPlayerCrystalBalance(mBuildItemInfo.Crystal);
			if (crystalBalance > 0)
			{
				int cashUsed = 0;
				if (!mSceneMain.PayCrystalUseCashAuto(crystalBalance, ref cashUsed))
                {
					return false;
				}
			}
		}
		return true;
	}
	
	/// <summary>
	/// With record State 1 nothing is charged, yet the method still counts as accelerated.
	/// Otherwise cash for the remaining seconds is consumed and reported to NetBuild before the
	/// local removal ends.
	/// </summary>
	public override bool BuildingAccelerate()
	{
		bool accelerated = true;
		if (m_debrisInfo.State != 1)
		{
			DateTime localTime = mGameTimeManager.Local_Time;
			DateTime finishTime = new DateTime();
			switch(m_debrisInfo.State)
			{
			case 2:
				finishTime = DebrisRemoveFinishTime;
				break;
			}
			int cash = SceneMain.EC_TIME_NEED_CASH( (finishTime - localTime).TotalSeconds );
			if (mSceneMain.ConsumePlayerCashAuto(cash))
			{
				NetBuild.instance.DebrisClearAccelerate(mUnique, localTime, cash);
			}
			else
			{
				accelerated = false;
			}
		}
		if (accelerated)
		{
			// The removal ends only when the local state is Remove_State, passing true so the end
			// is marked as accelerated.
			switch(m_debrisState)
			{
			case Debris_STATE.Remove_State:
				ChangeDebrisState(Debris_STATE.Normal_State);
				DebrisRemoveEnd(true);
				break;
			}
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Frees the builder, hides the progress slider and refreshes the offered actions after a
	/// cancelled removal.
	/// </summary>
	private void CancelDebrisClear()
	{
		mSceneMain.LiberateOneBuilder();
		ShowHideBuildingSlider(false);
		mBuildingManager.PlayerActionReflash(mUnique);
	}
	
	private void DebrisClearAwardExp()
	{
		// A level-up is handled even when the returned experience is not positive; only the
		// floating number is skipped in that case.
		bool leveled = false;
		int addExp = mSceneMain.AddPlayerExp(m_debrisItemInfo.AwardExp, ref leveled);
		if (leveled)
		{
			mBuildingManager.PlayerLevelUp();
		}
		if (addExp <= 0)
		{
			return;
		}
		Vector3 pos = SelfTF.position;
		// The popup's height is the building's HP height plus a fixed offset, and the popup is
		// parented under the scene reference's transform.
		pos.y = mBuildItemInfo.HPHeight + GameDefine.PRODUCESOURCENUM_HEIGHT;
		GameObject sourceNum = HelperTool.InstanceObject(mSceneReference.SourceNum, pos); 
		sourceNum.transform.parent = mSceneReference.Self_TF;
		sourceNum.GetComponent<UIPopNum>().SetInfo(3, addExp);
	}
	
	/// <summary>
	/// Only Remove_State has a side effect: the finish time is CleanStartTime plus the configured
	/// seconds, so a start time plus Time = 90 gives a finish 90 s later. Callers must set
	/// CleanStartTime first.
	/// </summary>
	public void ChangeDebrisState(Debris_STATE state)
	{
		switch (state)
		{
		case Debris_STATE.Normal_State:
			break;
		case Debris_STATE.Remove_State:
			DebrisRemoveFinishTime = m_debrisInfo.CleanStartTime.AddSeconds( (double)mBuildItemInfo.Time );
			break;
		case Debris_STATE.War_State:
			break;
		}
		m_debrisState = state;
	}
}
