/*
 * Stage point button on the push map. A static field holds the one selected button. A click
 * deselects the previous button, selects this one and notifies UIMain. It then finds the stage
 * whose Name matches the parent object's name, makes sure GameData holds a zeroed progress record
 * for it, and shows the attack button and resource panel beside the point. AttackButton later
 * reads the selection through GetClickButton.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageButton : MonoBehaviour {
	
	/// <summary>
	/// When true the point is locked: the NoOpen child is shown and clicks do nothing.
	/// </summary>
	public bool mDisEnable;
	
	bool mIsClick;
	
	private Transform m_tfLock;
	
	private Transform[] m_tChilds;
	
	private Transform m_tfSelect;
	
	private GameData mGameData;

	/// <summary>
	/// Shared by all instances: the button currently selected, or null.
	/// </summary>
	private static StageButton ms_curClickBtn = null;

	void Start()
	{
		// 初始化两个子节点
		if(m_tChilds == null)
		{	
			// Searches all descendants, inactive ones included, only once; later Starts reuse the
			// cache.
			m_tChilds = gameObject.GetComponentsInChildren<Transform>(true);
			m_tfLock = HelperTool.FindChildTransform(m_tChilds, "NoOpen");
			m_tfSelect = HelperTool.FindChildTransform(m_tChilds, "Select");
		}	

		if(m_tfLock != null )
		{
			m_tfLock.gameObject.active = mDisEnable;
		}
		
		if( m_tfSelect != null )
		{
			m_tfSelect.gameObject.active = false;
		}
		
		mGameData = GameData.instance;
	}
	
	// Use this for initialization
	void OnClick()
	{		
		if( !mDisEnable )
		{
			if(UIMain.instance.NewbieGuideIsShieldPoint(transform.parent.name))
			{
				return;
			}
			
			// A button that is already selected ignores further clicks until ResetBtn clears it.
			if( ! mIsClick )
			{
				if (ms_curClickBtn != null)
				{
					ms_curClickBtn.ResetBtn();
				}
				ms_curClickBtn = this;
				ms_curClickBtn.SetClickButton(); 
				
				UIMain.instance.OnPointBtnFunc( transform.parent.name );
							
				// 将ID存在数据结构中
				MapInfo info =  MapConfig.GetMapInfo(mGameData.TuituID);
	            // Linear search for the first stage whose Name equals the parent name. With no
	            // match the method returns after the selection and the UIMain call, so no record
	            // is made and the attack button is not shown.
	            var dict = info.DictStages.GetEnumerator();
	            StageInfo info2 = null;
	            while(dict.MoveNext())
	            {  
		            StageInfo stageInfo = dict.Current.Value;
                    if(stageInfo.Name == transform.parent.name)
                    {
                        info2 = stageInfo;
                        break;
                    }
				}
				if(info2 != null)
					mGameData.PointID = info2.StageID;
				else
					return;

				// 如果不存在这个推图点的字典，那么新建一个
				if( !mGameData.WorldStageDict.ContainsKey(mGameData.TuituID) )
				{
					Dictionary<int, dataprotocol.CntUserTuituInfo>info1 = new Dictionary<int, dataprotocol.CntUserTuituInfo>(); 
					mGameData.WorldStageDict.Add( mGameData.TuituID, info1);
				}
				
				// A new record starts with every break and plunder count at zero; an existing
				// record is kept as it is.
				if( !mGameData.WorldStageDict[mGameData.TuituID].ContainsKey(mGameData.PointID) )
				{
					dataprotocol.CntUserTuituInfo tuituInfo = new dataprotocol.CntUserTuituInfo();
					
					tuituInfo.TuituID = mGameData.TuituID;
					tuituInfo.PointID = mGameData.PointID;
					tuituInfo.C_BreakTimes = 0;
					tuituInfo.BreakState = 0;
					tuituInfo.PlunderGoldSum = 0;
					tuituInfo.PlunderCrystalSum = 0;
					tuituInfo.PlunderMarrowSum = 0;
					
					
					mGameData.WorldStageDict[mGameData.TuituID].Add( mGameData.PointID, tuituInfo );
				}

				OpenAttackBtn(true);
				OpenStageInfo(true);
			}
		}
	}
	
	/// <summary>
	/// Deselects and forgets the current button; does nothing when none is selected.
	/// </summary>
	public static void SetAllBtnDisClick()
	{
		if( ms_curClickBtn != null)
		{
			ms_curClickBtn.ResetBtn();
			ms_curClickBtn = null;
		}
	}

	void ResetBtn()
	{
		mIsClick = false;
		if( m_tfSelect != null )
		{
			m_tfSelect.gameObject.active = false;
		}
		
		OpenAttackBtn(false);
		OpenStageInfo(false);
	}
	
	void OpenAttackBtn(bool isOpen)
	{
		UIReference.instance.mAttckBtn.transform.parent.gameObject.SetActiveRecursively(isOpen);
		
		if (isOpen)
		{
			Vector3 pos = transform.parent.localPosition;
			// Places the attack button 50 units below the point, so a point at (100, 200) gives
			// (100, 150); hiding moves it to x 2500.
			Vector3 pos2 = new Vector3(pos.x, pos.y - 50, pos.z);
			UIReference.instance.mAttckBtn.transform.localPosition = pos2;
		}
		else
		{
			UIReference.instance.mAttckBtn.transform.localPosition = new Vector3(2500, 0,0);
		}
	}
	
	void OpenStageInfo(bool isOpen)
	{
		if (isOpen)
		{
			UIReference.instance.mStageRes.transform.localPosition = transform.parent.localPosition;
			// Tests where the first resource item lands, not the panel origin.
			CheckStageResPosion(UIReference.instance.mStageRes.transform.localPosition + UIReference.instance.mStageResList[0].localPosition);
			
			StageInfo info = MapConfig.GetStageInfo(mGameData.TuituID, mGameData.PointID);
			
			UIReference.instance.mStageGold.text = info.Golden.ToString();
			UIReference.instance.mStageCrystal.text = info.Crystal.ToString();
			UIReference.instance.mStageMarrow.text = info.Marrow.ToString();
			// Stages with IsSpecial equal to 1 show text 400102; all others get an empty
			// description.
			if(  MapConfig.GetStageInfo(mGameData.TuituID,mGameData.PointID).IsSpecial==1)
				UIReference.instance.mStageDes.text =  LanguageConfig.GetText(400102);
			else 
				UIReference.instance.mStageDes.text = string.Empty;
		}
		else
		{
			UIReference.instance.mStageRes.transform.localPosition = new Vector3(2500, 0,0);
		}
	}

	/// <summary>
	/// If the position lies beyond either half-width, every resource item is mirrored in x and its
	/// rotation negated. For example, width 960 with panel x 400 plus item x 120 gives 520 &gt;
	/// 480. Each call flips the current values, so two flips restore them.
	/// </summary>
	void CheckStageResPosion(Vector3 pos)
	{
		if (pos.x > UIMain.instance.ScreenWidth / 2 || 
			pos.x < -UIMain.instance.ScreenWidth / 2)
		{
			foreach(Transform tran in UIReference.instance.mStageResList)
			{
				Vector3 pos2 = tran.localPosition;
				pos2.x = - pos2.x;
				tran.localPosition = pos2;

				tran.localEulerAngles = - tran.localEulerAngles;
			}
		}
	}

	public void SetClickButton()
	{
		if( m_tfSelect != null )
		{
			m_tfSelect.gameObject.active = true;
		}
		
		mIsClick = true;
	}	

	public bool DisEnable          
	{
		set
		{
			mDisEnable = value;
			if(m_tfLock != null )
			{
				m_tfLock.gameObject.active = mDisEnable;
			}
			
			if( m_tfSelect != null )
			{
				m_tfSelect.gameObject.active = false;
			}
		}
		
		get
		{
			return mDisEnable;
		}
	}
	
	public bool isClick
	{
		get
		{
			return mIsClick;
		}
	}
		
	public static StageButton GetClickButton()
	{
		return ms_curClickBtn;
	}
}
