/*
 * Drives a defense battle: once a troop count is set, Update finds a spawn point at the building
 * matching buildItemID, moves the camera there and spawns one troop every two seconds until the
 * count runs out. DefenseWarMgrInit must run before AddDefenseWarTroop, since it creates the
 * dictionary, and it also re-arms the one-time spawn-point lookup. The battle ends when the last
 * defensive building is removed from GameData, or on relogin; both paths return the scene to
 * normal and destroy this object.
 */
using UnityEngine;
using System.Collections.Generic;
public class DefenseWarManager : MonoBehaviour 
{
	private static DefenseWarManager ms_DefenseWarManager;

	/// <summary>
	/// Start also stores this component here, so later reads skip the scene search.
	/// </summary>
	public static DefenseWarManager instance 
	{
		get
		{
			if(ms_DefenseWarManager == null)
			{
				ms_DefenseWarManager = GameObject.Find("DefenseWarManager").GetComponent<DefenseWarManager>();
			}
			return ms_DefenseWarManager;
		}
	}
		
	public void DefenseWarMgrInit()
	{
		DefenseWarTroopDict = new Dictionary<int, int>();
		m_WarTroopNum = 0;
		m_isGetPos = false;
	}

	void Start () 
	{
		ms_DefenseWarManager = this;
	}

	Vector3 m_TroopPos = Vector3.zero;
	void Update () 
	{
		// Example: a count of 3 spawns troops about 2, 4 and 6 seconds after the first frame, all
		// at the same cached position.
		if(m_WarTroopNum > 0)
		{
			if(!m_isGetPos)
			{
				m_TroopPos = GetTroopPos();
				
				CameraControl.instance.StartAutoMove(m_TroopPos);
                
				m_isGetPos = true;
			}
			m_Timer += Time.deltaTime;
						
			if(m_Timer >= 2.0f)
			{
				ArmyManager.instance.DefCreateTroopAtPos(m_TroopPos);
                
				m_Timer = 0;
				
				m_WarTroopNum --;
			}

		}
	}
		
	private int m_WarTroopNum;
	public int WarTroopNum
	{
		get
		{
			return m_WarTroopNum;
		}
		set
		{
			m_WarTroopNum = value;
		}
	}

	private Dictionary<int,int> DefenseWarTroopDict;
	private float m_Timer = 0;

	private int m_buildItemID;
	public int buildItemID
	{
		set
		{
			m_buildItemID = value; 
		}
		get
		{
			return m_buildItemID; 
		}
	}
	
	private bool m_isGetPos;

	/// <summary>
	/// Takes the first building whose Building_ID equals buildItemID in dictionary order; returns
	/// Vector3.zero when none matches.
	/// </summary>
	private Vector3 GetTroopPos()
	{
		Vector3 pos = Vector3.zero;

		foreach(BuildingInfo info in BuildingManager.instance.BuildingInfoDict.Values)
		{
			if(info.Building_ID == m_buildItemID)
			{
				pos = BuildingManager.instance.OutHomeToCreateSoldier(info.Building_Unique);	
				break;
			}
		}
		return pos;
	}

	public void AddDefenseWarTroop(int id, int num)
	{
		// A new id stores num; a repeated id adds one to its count.
		if(DefenseWarTroopDict.ContainsKey(id))
		{
			DefenseWarTroopDict[id]++;
		}
		else
		{
			DefenseWarTroopDict.Add(id, num);
		}
	}

	public void OverDefenseWar()
	{
		Debug.Log("OverDefensWar");
		SceneMain.instance.ChangeSceneState(SceneMain.SCENE_STATE.Normal_State);
		ArmyManager.instance.WarOverClearSoilder();
		ArmyManager.instance.Exist();
		BuildingManager.instance.WarOverGoToMyCounty();
        UIMain.instance.NewbieGuideFilishOneDefense();
		Destroy(gameObject);
	}

	public void BuildDestroyCheckWarOver(int Unique)
	{
		// Removing a key that is not present leaves the dictionary unchanged, and the count check
		// still runs.
		GameData.instance.PlayerDefBuildInfoDict.Remove(Unique);
		if(GameData.instance.PlayerDefBuildInfoDict.Count <= 0)
		{
			instance.OverDefenseWar();
		}
	}

	/// <summary>
	/// Same cleanup as OverDefenseWar, without returning to the player's county or notifying the
	/// newbie guide.
	/// </summary>
	public void ReLogin()
	{
		SceneMain.instance.ChangeSceneState(SceneMain.SCENE_STATE.Normal_State);
		ArmyManager.instance.WarOverClearSoilder();
		ArmyManager.instance.Exist();
		Destroy(gameObject);
	}
}
