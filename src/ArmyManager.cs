/*
 * Runs the army side of a battle: it spawns player troops, spells and beasts where the player
 * presses on the ground, tracks each spawned unit by camp, pools spawn effects, health bars and
 * sound sources, and decides when the invading side has nothing left to play. Awake sets the
 * singleton, parks the object below the scene and calls Init, which loads prefabs and copies troop
 * and spell counts from GameData into local bags scaled by a random key. Presses reach
 * CreateTroopAtPos or CreateMagicAtPos (from FixedUpdate or the UI), which route by mCreateID to
 * CreateTroop, CreateMagic or CreateBeast. Those spend one item and then call CreateSoldier,
 * CreateMonster or MagicManager, and every spawned unit is registered through CommonBattleBhvInit.
 * Dying units report back through OnBattleBhvDead, which drives CheckWarOver.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using dataprotocol;

public class ArmyManager : MonoBehaviour
{
	/// <summary>
	/// Cached references into one instantiated health-bar object, so a pooled bar can be reused
	/// without searching its hierarchy again; GetWarBlood fills them in once when the bar is first
	/// created.
	/// </summary>
	public class WARBLOOD
	{
        public Transform tf = null;
        
        public Transform fw_tf = null;
        public Transform bg_tf = null;
        public Transform blood_tf = null;
        public UISlider blood_silder = null;
        public UISprite fw_sprite = null;
        public UISprite bg_sprite = null;
        /// <summary>
        /// Every child transform of tf, gathered once at creation; ReturnWarBlood deactivates them
        /// to hide the pooled bar and GetWarBlood reactivates them to show it again.
        /// </summary>
        public List<Transform> children = null;
	}

    /// <summary>
    /// Pairs a pooled AudioSource with the soldier id whose queue owns it, because StartCoroutine
    /// by name passes a single argument and the return coroutine needs both values to put the
    /// source back in the right queue.
    /// </summary>
    class SA_Audio
    {
        public int soilder_id;
        public AudioSource audio;

        public SA_Audio(int id, AudioSource ad)
        {
            soilder_id = id;
            audio = ad;
        }
    }

    public Transform Self_TF;

    /// <summary>
    /// Pools of projectile and effect behaviours, created empty in Init.
    /// </summary>
    Queue<BowArrowBhv> BowList;
    Queue<BowArrowBhv> MagicBallList;
    Queue<BowArrowBhv> DragonBallList;
    Queue<DeadBhv> deadParticle;
    Queue<ParticleBhv > SuicideList;
    Queue<DropBombBhv > DropBombList;
    Queue<TowerArrowBhv > TowerArrowList;
    Queue<CannonBhv> CannonBallList;
    Queue<AirDefenseBhv> AirDefenseList;
    Queue<TurrentBallBhv> TurrentBallList;
    Queue<MagicTowerBallBhv> MagicTowerBallList;
    Queue<ArmyManager.WARBLOOD> WarBloodQueue;
    
    /// <summary>
    /// Per-soldier-id pools of attack, spawn and death sound sources; the matching QLength
    /// dictionaries count how many sources were ever created for each id, which caps each id at 5
    /// sources whether they are idle or playing.
    /// </summary>
    Dictionary<int, Queue<AudioSource> > AttackAudioSource = new Dictionary<int, Queue<AudioSource>>();
    Dictionary<int, Queue<AudioSource> > CreateAudioSource = new Dictionary<int, Queue<AudioSource>>();
    Dictionary<int, Queue<AudioSource> > DeadAudioSource = new Dictionary<int, Queue<AudioSource>>();
    Queue<AudioSource> TowerShotAS;
    Dictionary<int, int> AttackAudioQLength;
    Dictionary<int, int> CreateAudioQLength;
    Dictionary<int, int> DeadAudioQLength;
    /// <summary>
    /// Filter used by MakeAoe: Air keeps only units whose IsAirUnit is true, Ground only those
    /// where it is false, and All keeps both.
    /// </summary>
    public enum EAoeType
    {
        All,
        Air,
        Ground,
    }


	public GameObject arrow;
	public GameObject magicBall;
	public GameObject deathParticle;
	public GameObject cannon;
	public GameObject suicideParticle;
	public GameObject WarBlood;
	public GameObject airDefense;
    public GameObject dropBomb;
    public GameObject turrentBall;
	public GameObject dragonBall;
    public GameObject magicTowerBall;
	
	public GameObject Electric;
	public GameObject CrystalLight;
	public GameObject BreakerEffect;
	public GameObject StoneObject;
	public GameObject StoneEffect;
	public GameObject PhoenixObject;
	public GameObject PhoenixEffect;
	

    public GameObject bloodPanel;

	#region particles

	public GameObject ShootParticle;
	public GameObject GroundParticle;
    public GameObject HealerParticle;
    public GameObject HealTargetParticle;

	#endregion add 

    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened ArmyManager; Exist clears it.
    /// </summary>
    private static ArmyManager sInstance = null;
    public static ArmyManager instance
    {
        get
        {
            return sInstance;
        }
    }

    /// <summary>
    /// Local copies of troop and spell records whose Num is stored multiplied by EncryptionKey;
    /// LossTroop and LossMagic compare them with GameData before spending.
    /// </summary>
    Dictionary<int, CntUserTroopInfo> SoilderBagDict;
    Dictionary<int, CntUserMagicInfo> MagicBagDict;
    /// <summary>
    /// Ids of beasts already deployed this battle; the value is always 1 and only the key matters.
    /// </summary>
    Dictionary<int, int> BeastLoseDict;

    #region 将领管理
    private List<BattleBhv> mInvaderBhvs = new List<BattleBhv>();
    private List<BattleBhv> mDefenderBhvs = new List<BattleBhv>();
    public List<BattleBhv> InvaderBhvs { get { return mInvaderBhvs; } }
    public List<BattleBhv> DefenderBhvs { get { return mDefenderBhvs; } }
    #endregion
    #region 战斗中的士兵记录，用于回放
    /// <summary>
    /// Every unit spawned in this battle in spawn order; a unit's UniqueId equals its index here.
    /// </summary>
    public List<BattleBhv> SoldierUniqueList = new List<BattleBhv>();
    #endregion
    /// <summary>
    /// An existing instance is logged and torn down through Exist before the new object is made;
    /// AddComponent runs Awake on the new component, which assigns sInstance again.
    /// </summary>
    public static void CreateInstance()
    {
        if (sInstance != null)
        {
            Debug.LogError("instance already exist");
            sInstance.Exist();
        }
        GameObject obj = new GameObject("ArmyManager");
        sInstance = obj.AddComponent<ArmyManager>();
    }

	/// <summary>
	/// Clears the singleton, switches BuildingManager's first camera back off (Init switched it on)
	/// and destroys this object.
	/// </summary>
	public void Exist()
	{
        sInstance = null;
        BuildingManager.instance.SetFirstCamera(false);
        GameObject.Destroy(gameObject);
	}
    void Awake()
	{
        sInstance = this;
        Self_TF = transform;
        // initPos is far below the scene; pooled health bars are parked at the same point.
        Self_TF.position = initPos;
        Init();
	}

	private void Init()
	{
        //get blood ui
        bloodPanel = GameObject.Find("BloodPanel");

		//particle prefab init
		ShootParticle = Resources.Load ("Particles/building_cannon_launch") as GameObject ;
		GroundParticle = Resources.Load ("Particles/building_cannon_explode") as GameObject ;
        HealerParticle = Resources.Load("Particles/soldier_healer") as GameObject;
        HealTargetParticle = Resources.Load("Particles/attack_healer") as GameObject;

        MagicBagDict = new Dictionary<int, CntUserMagicInfo>();
        SoilderBagDict = new Dictionary<int, CntUserTroopInfo>();
        BeastLoseDict = new Dictionary<int, int>();

        // The int overload of Random.Range excludes its upper bound, so the key is between 3 and
        // 9998. It must be set before DataEncryption, which multiplies every count by it: a count
        // of 4 with key 17 is stored as 68.
        EncryptionKey = UnityEngine.Random.Range(3, 9999);

        DataEncryption();

        BowList = new Queue<BowArrowBhv>();
        MagicBallList = new Queue<BowArrowBhv>();
        DragonBallList = new Queue<BowArrowBhv>();
        TowerArrowList = new Queue<TowerArrowBhv>();
        deadParticle = new Queue<DeadBhv>();
        CannonBallList = new Queue<CannonBhv>();
        SuicideList = new Queue<ParticleBhv>();
        AirDefenseList = new Queue<AirDefenseBhv>();
        DropBombList = new Queue<DropBombBhv>();
        TurrentBallList = new Queue<TurrentBallBhv>();
        MagicTowerBallList = new Queue<MagicTowerBallBhv>();
        WarBloodQueue = new Queue<ArmyManager.WARBLOOD>();

        AttackAudioSource = new Dictionary<int, Queue<AudioSource>>();
        CreateAudioSource = new Dictionary<int, Queue<AudioSource>>();
        DeadAudioSource = new Dictionary<int, Queue<AudioSource>>();
        TowerShotAS = new Queue<AudioSource>();
        AttackAudioQLength = new Dictionary<int, int>();
        CreateAudioQLength = new Dictionary<int, int>();
        DeadAudioQLength = new Dictionary<int, int>();

        turrentBall = Resources.Load("GameObject/attack/turretParent") as GameObject;
        dropBomb = Resources.Load("GameObject/attack/airshipattackParent") as GameObject;
        airDefense = Resources.Load("GameObject/attack/airdefenseParent") as GameObject;
        deathParticle = Resources.Load("Particles/soldier_dead") as GameObject;
        suicideParticle = Resources.Load("Particles/soldier_suicide") as GameObject;
        WarBlood = Resources.Load("GameObject/UI/Other/WarBlood") as GameObject;

        //兵种
        foreach (int soldierID in TroopDescribeConfig.TroopBattleInfoDict.Keys)
        {
            // One prefab per configured soldier, keyed by the config's ID; CreateSoldier indexes
            // this dictionary, so a soldier id not configured here throws a KeyNotFoundException
            // there.
            string prefabName = TroopDescribeConfig.TroopBattleInfoDict[soldierID].Prefab;
            GameObject go = Resources.Load("GameObject/soldier/" + prefabName) as GameObject;
            mTroopPrefabs.Add(TroopDescribeConfig.TroopBattleInfoDict[soldierID].ID, go);
        }

        //兵种的子弹
        dragonBall = Resources.Load("GameObject/attack/dragonattackParent") as GameObject;
        arrow = Resources.Load("GameObject/attack/arrowParent") as GameObject;
        magicBall = Resources.Load("GameObject/attack/fireParent") as GameObject;
        cannon = Resources.Load("GameObject/attack/cannonParent") as GameObject;

        //插旗教塔的子弹
        magicTowerBall = Resources.Load("Particles/building_magictower_lauch") as GameObject;
        //英雄技能
        Electric = Resources.Load("GameObject/attack/electricParent") as GameObject;
        CrystalLight = Resources.Load("GameObject/attack/CrystalLightParent") as GameObject;
        BreakerEffect = Resources.Load("GameObject/attack/myth_breaker_beattack") as GameObject;
        StoneObject = Resources.Load("GameObject/attack/myth_stone_attack") as GameObject;
        StoneEffect = Resources.Load("GameObject/attack/myth_stone_beattack") as GameObject;
        PhoenixObject = Resources.Load("GameObject/attack/myth_phoenixred_attack") as GameObject;
        PhoenixEffect = Resources.Load("GameObject/attack/myth_phoenixred_beattack") as GameObject;

        // Paired with SetFirstCamera(false) in Exist.
        BuildingManager.instance.SetFirstCamera(true);
	}

    /// <summary>
    /// Init replaces this default with a random value before any count is scaled.
    /// </summary>
    private int EncryptionKey = 3;

    //数据加密,从开始战斗读取数据开始就一直使用Encyption的数据,直到战斗结束
    void DataEncryption()
    {
        // Builds new record objects instead of referencing GameData's, so the local Num can hold
        // count times key while GameData keeps the real count; the two are checked against each
        // other on every spend.
        foreach (int id in GameData.instance.BuildTroopInfoDict.Keys)
        {
            CntUserTroopInfo cntTroopInfo = new CntUserTroopInfo();
            cntTroopInfo.Level = GameData.instance.BuildTroopInfoDict[id].Level;
            cntTroopInfo.Num = GameData.instance.BuildTroopInfoDict[id].Num * EncryptionKey;
            cntTroopInfo.State = GameData.instance.BuildTroopInfoDict[id].State;
            cntTroopInfo.TroopItemID = GameData.instance.BuildTroopInfoDict[id].TroopItemID;
            cntTroopInfo.UpdStartTime = GameData.instance.BuildTroopInfoDict[id].UpdStartTime;
            SoilderBagDict.Add(id, cntTroopInfo);
        }
        foreach (int id in GameData.instance.BuildMagicInfoDict.Keys)
        {
            CntUserMagicInfo cntMagicInfo = new CntUserMagicInfo();
            cntMagicInfo.Level = GameData.instance.BuildMagicInfoDict[id].Level;
            cntMagicInfo.Num = GameData.instance.BuildMagicInfoDict[id].Num * EncryptionKey;
            cntMagicInfo.State = GameData.instance.BuildMagicInfoDict[id].State;
            cntMagicInfo.MagicItemID = GameData.instance.BuildMagicInfoDict[id].MagicItemID;
            cntMagicInfo.UpdStartTime = GameData.instance.BuildMagicInfoDict[id].UpdStartTime;
            MagicBagDict.Add(id, cntMagicInfo);
        }
    }

	public float mCreateTime = 0.0f;

	/// <summary>
	/// Set by KeepCreateTroop when the player starts holding; FixedUpdate clears it on mouse-up.
	/// </summary>
	public bool IsCreateSolider = false;

    public int CurrentTargetIndex = 0;

	/// <summary>
	/// While the press is held, tries one spawn roughly every 0.3 s at the ground point under the
	/// pointer. In FixedUpdate, Time.deltaTime returns the fixed step, so with a 0.02 s step an
	/// attempt happens about every 15 to 16 steps, depending on float rounding.
	/// </summary>
	void FixedUpdate()
	{
        // Checked before the timer so the release step itself never spawns.
        if (IsCreateSolider && GameInput.GetMouseButtonUp())
        {
            IsCreateSolider = false;
        }
		if (IsCreateSolider == true)
		{
			// The timer resets on every attempt, even when the raycast misses or the cell is
			// blocked.
			mCreateTime += Time.deltaTime;  
			if (mCreateTime > 0.3f)
			{
				mCreateTime = 0;

                RaycastHit hit;
                if (GameInput.GetHitGroundByRaycast(out hit))
                {
                    // x and z are clamped to a 48 by 48 square around the origin before conversion
                    // to a grid cell; a hit at x = 30 becomes x = 24.
                    Vector3 pos = hit.point;

                    //check pref is in city area.
                    pos.x = Mathf.Clamp(pos.x, -24f, 24f);
                    pos.z = Mathf.Clamp(pos.z, -24f, 24f);

                    MAP_CORRD corrd = HelperTool.WorldPosiToMap200Corrd(pos);
                    // SC_Map marks the cells where spawning is allowed; on any other cell nothing
                    // spawns and BuildingManager.PromotBuildingLine is called instead.
                    if (BuildingManager.instance.SC_Map[corrd.x, corrd.y])
                    {
                        CreateTroopAtPos(pos);
                    }
                    else
                    {
                        BuildingManager.instance.PromotBuildingLine();
                    }
                }
			}
		}
	}

    #region 野怪管理

    /// <summary>
    /// Sphere marking the wild monster point, only created when GameData.isEditor is true; made
    /// lazily in SetWildMonsterPoint and destroyed in Clear.
    /// </summary>
    private GameObject mWildMonsterPointObj = null;

    public Vector3 WildMonsterPoint { get { return mWildMonsterPoint; } }
    /// <summary>
    /// The point is stored in every case; the marker sphere is only created or moved in editor
    /// mode.
    /// </summary>
    public void SetWildMonsterPoint(Vector3 pos)
    {
        mWildMonsterPoint = pos;
        if (GameData.instance.isEditor)
        {
            if (mWildMonsterPointObj == null)
            {
                mWildMonsterPointObj = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                mWildMonsterPointObj.name = "WildMonsterPoint";
                mWildMonsterPointObj.transform.parent = transform;
            }
            mWildMonsterPointObj.transform.position = mWildMonsterPoint;
        }

    }

    #endregion
    /// <summary>
    /// Destroys the GameObject of every unit in either camp, then empties the camp lists and the
    /// replay list. Destroy takes effect at the end of the frame, so the objects stay valid while
    /// the loops run.
    /// </summary>
    public void Clear()
    {
        foreach (BattleBhv bhv in InvaderBhvs)
        {
            GameObject.Destroy(bhv.gameObject);
        }
        foreach (BattleBhv bhv in DefenderBhvs)
        {
            GameObject.Destroy(bhv.gameObject);
        }
        InvaderBhvs.Clear();
        DefenderBhvs.Clear();
        SoldierUniqueList.Clear();

        #region 野怪管理
        if (mWildMonsterPointObj != null)
        {
            GameObject.Destroy(mWildMonsterPointObj);
        }
        #endregion
    }

	#region Create army
    #region 野怪管理
    Vector3 mWildMonsterPoint = Vector3.zero;

    #endregion

	/// <summary>
	/// Selected deployable: values up to 20 are troop ids, 21 to 29 are spells (their key is the
	/// value minus 20), and values above 30 are beasts (their BeastOutInfoDict key is the value
	/// minus 30).
	/// </summary>
	public int mCreateID = 1;

    public void ChangeCreateID(int id)
    {
        mCreateID = id;
        Debug.Log("mCreateID=" + mCreateID);
    }
    /// <summary>
    /// False only for 21 to 29, the spell range; 30 and beast values count as soldier selections.
    /// </summary>
    public bool isSoldierSelect()
    {
        if (mCreateID > 20 && mCreateID < 30)
        {
            return false;
        }
        return true;
    }
   
    #region 兵种管理
    private Vector3 initPos = new Vector3(0,-1000,0);
    /// <summary>
    /// Filled in Init, one entry per configured soldier.
    /// </summary>
    Dictionary<int, UnityEngine.Object> mTroopPrefabs = new Dictionary<int, UnityEngine.Object>();
    /// <summary>
    /// Records the spawn for replay before doing anything else, so a replay can rebuild the unit
    /// from id, level, position and camp. The unit is parented under this manager, given a
    /// BattleBhv built from the description and level-specific battle configs, registered by camp,
    /// and then shown with the appear animation, the pooled particle and the pooled spawn sound.
    /// </summary>
    public void CreateSoldier(Vector3 pos, int id, byte level, BattleBhv.ECamps camps = BattleBhv.ECamps.Invader)
    {
        //record replay
        if(ReplayManager.Instance.IsRecord())
        {
            ReplayManager.Action_CreateSoldier act = new ReplayManager.Action_CreateSoldier();
            act.Id = id;
            act.Level = level;
            act.Pos = pos;
            act.Camps = camps;
            ReplayManager.Instance.AddAction(act);
        }
        
        GameObject go = GameObject.Instantiate(mTroopPrefabs[id], pos, Quaternion.identity) as GameObject;
        go.transform.parent = transform;
        BattleBhv bhv = go.AddComponent<BattleBhv>();
        TroopDescribeInfo descInfo = TroopDescribeConfig.GetInfo(id);
        TroopBattleInfo battleInfo = TroopBattleAttributeConfig.GetInfo(id, level);

        bhv.Init(descInfo, battleInfo, camps, BattleBhv.ESoldierType.Normal);
        CommonBattleBhvInit(bhv);
        go.animation.Play("soldier_appear");
        PlaySoldierAppear(pos);

        GetPlaySoilderCreateAudio(id, pos);
    }

    /// <summary>
    /// Same flow as CreateSoldier for beasts, except that stats also depend on quality and rarity,
    /// the prefab is loaded from the monster folder on each call, MonsterUniqueId is set before
    /// Init, and the sound is played by the unit itself.
    /// </summary>
    public void CreateMonster(Vector3 pos, int id, byte level,byte quality,byte rarity, BattleBhv.ECamps camps, int monsterUniqueId = 0)
    {
        //record replay
        if(ReplayManager.Instance.IsRecord())
        {
            ReplayManager.Action_CreateMonster action = new ReplayManager.Action_CreateMonster();
            action.Id = id;
            action.Level = level;
            action.Pos = pos;
            action.Camps = camps;
            action.Quality = quality;
            action.Rarity = rarity;
            ReplayManager.Instance.AddAction(action);
        }
        
        TroopDescribeInfo descInfo = BeastConfig.GetTroopDescInfo(id);
        TroopBattleInfo battleInfo = BeastConfig.GetTroopBattleInfo(id, level,quality,rarity);
        GameObject go = GameObject.Instantiate(Resources.Load("GameObject/monster/" + descInfo.Prefab), pos, Quaternion.identity) as GameObject;
        go.transform.parent = transform;
        BattleBhv bhv = go.AddComponent<BattleBhv>();
        bhv.MonsterUniqueId = monsterUniqueId;
        bhv.Init(descInfo, battleInfo, camps, BattleBhv.ESoldierType.Monster);
        CommonBattleBhvInit(bhv);
        go.animation.Play("soldier_appear");
        PlaySoldierAppear(pos);
        bhv.PlaySound(BattleBhv.ESound.Appear);
    }

    /// <summary>
    /// UniqueId is taken from the list count before the add, so ids run 0, 1, 2 in spawn order and
    /// the third unit gets 2. A unit whose camp is neither Invader nor Defender is still recorded
    /// for replay but joins no camp list.
    /// </summary>
    private void CommonBattleBhvInit(BattleBhv bhv)
    {
        bhv.UniqueId = SoldierUniqueList.Count;
        SoldierUniqueList.Add(bhv);
        //camps
        switch (bhv.Camps)
        {
            case BattleBhv.ECamps.Invader:
                mInvaderBhvs.Add(bhv);
                break;
            case BattleBhv.ECamps.Defender:
                mDefenderBhvs.Add(bhv);
                break;
            default:
                break;
        }
    }
    #endregion

    /// <summary>
    /// Ignored once the war is over. LossTroop spends one unit; on success the spawn point snaps to
    /// the nearest attack point of the building on the 50-grid cell under the press, and if no
    /// building is there the pressed point is kept. A failed spend only shows a prompt through
    /// CheckHasSoilder.
    /// </summary>
    public void CreateTroop(Vector3 pos, int id)
    {
        if (SceneMain.instance.CreateSoilderCheckWarOver() || mIsWarOver)
        {
            return;
        }
        // Receives the scaled count and the key before LossTroop lowers the count.
        UIMain.instance.UseWarSoilderItem(SoilderBagDict[id].Num, EncryptionKey);
        if (LossTroop(id))
        {
            SceneMain.instance.StartFight();
            MAP_CORRD corrd = HelperTool.WorldPosiToMap50Corrd(pos);
            BuildingInfo destBuildingInfo = BuildingManager.instance.BI_Map[corrd.x, corrd.y];
            if (destBuildingInfo != null)
            {
                // Linear search for the nearest attack point: with points 3 and 1.5 units away,
                // the one at 1.5 wins. An empty AttackPointList leaves pos unchanged.
                Vector3 tempPosi = pos; float tempDistance = float.MaxValue;
                foreach (Transform posi in destBuildingInfo.BuildingControl.AttackPointList)
                {
                    float distance = Vector3.Distance(posi.position, pos);
                    if (distance < tempDistance)
                    {
                        tempPosi = posi.position;
                        tempDistance = distance;
                    }
                }
                pos = tempPosi;
            }
            
            SceneMain.instance.AddTroopConsume(id, 1);
            
            byte level = SoilderBagDict[id].Level;
            CreateSoldier(pos, id, level, BattleBhv.ECamps.Invader);
        }
        else
        {
            CheckHasSoilder();
        }
    }

    /// <summary>
    /// Same war-over check and spend-then-act pattern as CreateTroop, but the spell is cast at the
    /// pressed point with no snapping to a building.
    /// </summary>
    public void CreateMagic(Vector3 pos, int id)
    {
        if (SceneMain.instance.CreateSoilderCheckWarOver() || mIsWarOver)
        {
            return;
        }
        Debug.Log("mCreateID="+mCreateID);
        // id arrives as mCreateID, so mCreateID 23 spends and casts spell 3.
        int magicID = id - 20;
        UIMain.instance.UseWarSoilderItem(MagicBagDict[magicID].Num, EncryptionKey);
        if (LossMagic(magicID))
        {
            SceneMain.instance.StartFight();
            SceneMain.instance.AddMagicConsume(magicID, 1);
            byte level = MagicBagDict[magicID].Level;
            MonoSingleton<MagicManager>.Instance.CastMagic(magicID, level, pos);
        }
        else
        {
            CheckHasSoilder();
        }
    }

    /// <summary>
    /// LossBeast succeeds only while the id is not yet in BeastLoseDict, and the Add below marks
    /// it, so each beast can be deployed once per battle; a second try falls through to
    /// CheckHasSoilder.
    /// </summary>
    public void CreateBeast(Vector3 pos, int id)
    {
        if (SceneMain.instance.CreateSoilderCheckWarOver() || mIsWarOver)
        {
            return;
        }
        UIMain.instance.UseWarSoilderItem();
        if (LossBeast(id))
        {
            SceneMain.instance.StartFight();
            MAP_CORRD corrd = HelperTool.WorldPosiToMap50Corrd(pos);
            BuildingInfo destBuildingInfo = BuildingManager.instance.BI_Map[corrd.x, corrd.y];
            if (destBuildingInfo != null)
            {
                Vector3 tempPosi = pos; float tempDistance = float.MaxValue;
                foreach (Transform posi in destBuildingInfo.BuildingControl.AttackPointList)
                {
                    float distance = Vector3.Distance(posi.position, pos);
                    if (distance < tempDistance)
                    {
                        tempPosi = posi.position;
                        tempDistance = distance;
                    }
                }
                pos = tempPosi;
            }
            // The beast record is read with mCreateID minus 30, while the deployed marker is keyed
            // by the id that was passed in.
            CntUserBeastInfo beastInfo = GameData.instance.BeastOutInfoDict[mCreateID - 30];
            BeastLoseDict.Add(id, 1);
            CreateMonster(pos, beastInfo.BeastItemID, beastInfo.Level, beastInfo.Ququality, beastInfo.Rarity, BattleBhv.ECamps.Invader, beastInfo.BeastID);
        }
        else
        {
            CheckHasSoilder();
        }
    }

    /// <summary>
    /// Called after a failed spend. Shows prompt 130208 when anything can still be deployed (a
    /// troop or spell with a positive count, or fewer beasts used than available) and 130209
    /// otherwise. The scaled counts are positive exactly when the real ones are, because the key is
    /// at least 3.
    /// </summary>
    public void CheckHasSoilder()
    {
        bool hasSoilder = false;
        foreach (int sID in SoilderBagDict.Keys)
        {
            if (SoilderBagDict[sID].Num > 0)
            {
                hasSoilder = true;
                break;
            }
        }
        foreach (int mID in MagicBagDict.Keys)
        {
            if (MagicBagDict[mID].Num > 0)
            {                
                hasSoilder = true;
                break;
            }
        }
        // The beast check is only needed when no troop or spell remains.
        if (hasSoilder == false && BeastLoseDict.Keys.Count < GameData.instance.BeastOutInfoDict.Keys.Count)
        {
            hasSoilder = true;
        }
        if (hasSoilder)
        {
            UIMain.instance.PopPromptMessage(130208);
        }
        else
        {
            UIMain.instance.PopPromptMessage(130209);
        }
    }

    /// <summary>
    /// Idle spawn particles waiting for reuse; the pool has no cap and grows to the largest number
    /// of overlapping spawn effects.
    /// </summary>
    Queue<ParticleSystem> m_waitUserSoldierAppear = new Queue<ParticleSystem>();

    /// <summary>
    /// Takes an idle particle or creates one, moves it to the spawn point and plays it;
    /// WaitSoldierAppear hands it back after one duration.
    /// </summary>
    public void PlaySoldierAppear(Vector3 posi)
    {
        ParticleSystem ps = null;
        
        // Clear removes particles left over from the previous play before it restarts.
        if (m_waitUserSoldierAppear.Count > 0)
        {
            ps = m_waitUserSoldierAppear.Dequeue();
            ps.gameObject.active = true;
            ps.Clear();
        }
        else
        {
            GameObject psp = HelperTool.NewGameObject("Particles/soldier_appear");
            psp.transform.parent = SceneReference.instance.Self_TF;
            psp.name = "soldier_appear";
            ps = psp.GetComponent<ParticleSystem>();
        }

        ps.transform.position = posi;

        ps.Play();

        StartCoroutine(WaitSoldierAppear(ps));
    }

    /// <summary>
    /// Uses the system's duration, so a system that keeps emitting or has long-lived particles is
    /// recycled when its duration ends.
    /// </summary>
    IEnumerator WaitSoldierAppear(ParticleSystem ps)
    {
        yield return new WaitForSeconds(ps.duration);

        ReturnSoldierAppear(ps);
    }

    void ReturnSoldierAppear(ParticleSystem ps)
    {
        ps.gameObject.active = false;
        ps.transform.position = GameDefine.GAMEOBJECT_START_POSI;
        m_waitUserSoldierAppear.Enqueue(ps);
    }


    
    /// <summary>
    /// On an empty pool, instantiates a new bar and caches its slider, foreground and background;
    /// otherwise reactivates a pooled bar's children. The caller is responsible for parenting and
    /// positioning it.
    /// </summary>
    public WARBLOOD GetWarBlood()
	{
        WARBLOOD wb;

        if (WarBloodQueue.Count <= 0)
        {
            wb = new WARBLOOD();
            wb.tf = (GameObject.Instantiate(WarBlood) as GameObject).transform;
            wb.children = HelperTool.GetChildrenTransform(wb.tf, true);

            wb.blood_tf = HelperTool.FindChildTransform(wb.children, "Slider");
            wb.blood_silder = wb.blood_tf.GetComponent<UISlider>();
            wb.fw_tf = wb.blood_silder.foreground;
            wb.fw_sprite = wb.fw_tf.GetComponent<UISprite>();

            wb.bg_tf = HelperTool.FindChildTransform(wb.children, "Background");
            wb.bg_sprite = wb.bg_tf.GetComponent<UISprite>();
        }
        else
        {
            wb = WarBloodQueue.Dequeue();
            foreach (Transform tf in wb.children)
            {
                tf.active = true;
            }
        }

        return wb;
    }

    /// <summary>
    /// Parks the bar under this manager at initPos, hides its children, and resets both sprites to
    /// opaque white and the slider to full, so the next GetWarBlood caller starts from a full,
    /// untinted bar.
    /// </summary>
    public void ReturnWarBlood(WARBLOOD wb)
    {
        wb.tf.parent = Self_TF;
        wb.tf.position = initPos;
        foreach (Transform tf in wb.children)
        {
            tf.active = false;
        }

        Color col = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        wb.fw_sprite.color = col;
        wb.bg_sprite.color = col;
        wb.blood_silder.sliderValue = 1.0f;

        WarBloodQueue.Enqueue(wb);
    }
    #region 兵种管理
    /// <summary>
    /// A value of exactly 30 and the spell range 21 to 29 do nothing here; spells go through
    /// CreateMagicAtPos.
    /// </summary>
    public void CreateTroopAtPos(Vector3 pos)
    {
        if (mCreateID <= 20)
        {
            //trigger create soilder
            CreateTroop(pos, mCreateID);
        }
        else if (mCreateID > 30)
        {
            CreateBeast(pos, mCreateID);
        }
    }
    /// <summary>
    /// Passes mCreateID unchanged; CreateMagic subtracts 20 to get the spell key.
    /// </summary>
    public void CreateMagicAtPos(Vector3 pos)
    {
        //trigger user magic
        CreateMagic(pos, mCreateID);
    }
    #endregion
    #region 战斗保护
    /// <summary>
    /// Spawns a level 1 invader without the war-over check and without spending from the bag, but
    /// still reports the consumption to SceneMain.
    /// </summary>
    public void DefCreateTroopAtPos(Vector3 pos)
    {
        DefCreateTroop(pos, mCreateID);
    }
    private void DefCreateTroop(Vector3 pos, int id)
    {
        SceneMain.instance.AddTroopConsume(id, 1);
        byte level = 1;
        CreateSoldier(pos, id, level, BattleBhv.ECamps.Invader);
    }
    #endregion
    /// <summary>
    /// Starts hold-to-spawn; resetting the timer means the first FixedUpdate spawn comes after
    /// about 0.3 s.
    /// </summary>
    public void KeepCreateTroop()
    {
        IsCreateSolider = true;
        mCreateTime = 0.0f;
    }
    #endregion

    #region Kill Army remove from battle

    /// <summary>
    /// Queues a death effect for reuse.
    /// </summary>
    public void AddDeadParticle(DeadBhv bhv)
    {
        deadParticle.Enqueue(bhv);
    }
    /// <summary>
    /// Only an invader death can end the battle, so CheckWarOver runs only in that case.
    /// </summary>
    public void OnBattleBhvDead(BattleBhv bhv)
    {
        switch (bhv.Camps)
        {
            case BattleBhv.ECamps.Invader:
                mInvaderBhvs.Remove(bhv);
                CheckWarOver();
                break;
            case BattleBhv.ECamps.Defender:
                mDefenderBhvs.Remove(bhv);
                break;
            default:
                break;
        }
    }
    #endregion

    #region War Over
    /// <summary>
    /// Returns as soon as something invader-side remains: any living unit other than a normal
    /// soldier with ID 8, any bag troop other than ID 8 with a positive count, any spell in the bag
    /// or still active in MagicManager, or a beast not yet deployed. Only when every check passes
    /// is SceneMain asked to check for the end of the war.
    /// </summary>
    public void CheckWarOver()
    {
        foreach (BattleBhv bhv in InvaderBhvs)
        {
            // Living normal soldiers with ID 8, like ID 8 left in the bag below, do not keep the
            // war going.
            if (bhv.SoldierType != BattleBhv.ESoldierType.Normal || bhv.DescInfo.ID != 8)
            {
                return;
            }
        }
        foreach (int sID in SoilderBagDict.Keys)
        {
            if (sID != 8 && SoilderBagDict[sID].Num > 0)
            {
                return;
            }
        }
        foreach (int mID in MagicBagDict.Keys)
        {
            if (MagicBagDict[mID].Num > 0)
            {
                return;
            }
        }
        if (MonoSingleton<MagicManager>.Instance.HasMagic())
        {
            return;
        }
        if (BeastLoseDict.Keys.Count < GameData.instance.BeastOutInfoDict.Keys.Count)
        {
            return;
        }
        SceneMain.instance.CheckWarOver();
    }
    #endregion

    bool mIsWarOver;
    /// <summary>
    /// Works on a copy because OnBattleBhvDead removes units from the camp lists, and changing a
    /// list during a foreach over it throws. Monsters are frozen rather than killed, and mIsWarOver
    /// then blocks CreateTroop, CreateMagic and CreateBeast.
    /// </summary>
    public void WarOverClearSoilder()
    {
        List<BattleBhv> bhvs = new List<BattleBhv>();
        foreach(BattleBhv bhv in InvaderBhvs)
        {
            bhvs.Add(bhv);
        }
        foreach (BattleBhv bhv in DefenderBhvs)
        {
            bhvs.Add(bhv);
        }
        foreach (BattleBhv bhv in bhvs)
        {
            if(bhv.SoldierType == BattleBhv.ESoldierType.Monster)
            {
                bhv.Freeze();
            }
            else
            {
                bhv.KillSelf();
            }
        }
        mIsWarOver = true;
    }


	#region Deal with soldier num


    /// <summary>
    /// Spends one troop only if the local scaled count still equals GameData's count times the key.
    /// With key 17 and GameData 4, the local value must be 68; after the spend it is 51 and
    /// GameData is 3. A mismatch calls NetControl.DataExceptionForReStart and spends nothing; a
    /// zero count just returns false.
    /// </summary>
    private bool LossTroop(int id)
    {
        if (SoilderBagDict[id].Num > 0)
        {
            if (SoilderBagDict[id].Num == GameData.instance.BuildTroopInfoDict[id].Num * EncryptionKey)
            {
                SoilderBagDict[id].Num -= EncryptionKey;
                GameData.instance.BuildTroopInfoDict[id].Num--;
                return true;
            }
            else
            {
                NetControl.instance.DataExceptionForReStart();
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// True only for a beast id that has not been deployed yet; CreateBeast records the id after a
    /// successful check.
    /// </summary>
    private bool LossBeast(int id)
    {
        if (BeastLoseDict.ContainsKey(id))
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Same scaled-count check and spend as LossTroop, applied to the spell bag and
    /// BuildMagicInfoDict.
    /// </summary>
    private bool LossMagic(int id)
    {
        if (MagicBagDict[id].Num > 0)
        {
            if (MagicBagDict[id].Num == GameData.instance.BuildMagicInfoDict[id].Num * EncryptionKey)
            {
                MagicBagDict[id].Num -= EncryptionKey;
                GameData.instance.BuildMagicInfoDict[id].Num--;
                return true;
            }
            else
            {
                NetControl.instance.DataExceptionForReStart();
                return false;
            }
        }
        else
        {
            return false;
        }
    }
	#endregion
	#region PlaySound

    #region 兵种音效
	/// <summary>
	/// Per soldier id, reuses an idle source, otherwise creates one while fewer than 5 exist,
	/// otherwise drops the sound. Sources are counted when created, not when in use, so a sixth
	/// overlapping attack sound for one id is skipped until a source comes back after its clip
	/// length.
	/// </summary>
	public void GetPlaySoilderAttackAudio(int soilder_id, Vector3 posi)
	{
        if (!AttackAudioSource.ContainsKey(soilder_id))
        {
            AttackAudioSource[soilder_id] = new Queue<AudioSource>();
            AttackAudioQLength.Add(soilder_id, 0);
        }
        AudioSource audSource = null;
        if (AttackAudioSource[soilder_id].Count > 0)
        {
            audSource = AttackAudioSource[soilder_id].Dequeue();
		}
        else if (AttackAudioQLength[soilder_id] < 5)
        {
            GameObject aso = HelperTool.NewGameObject("Sound/gameobject/attack_" + soilder_id);
            aso.transform.parent = transform;
            audSource = aso.audio;
            AttackAudioQLength[soilder_id]++;
        }
        else
        {
            return;
        }
		
		audSource.transform.position = posi;
        HelperTool.PlaySound(audSource);
        StartCoroutine("WaiteReturnSAAudio", new SA_Audio(soilder_id, audSource));
	}

    void ReturnSoilderAttackAudio(AudioSource source, int soilder_id)
    {
        AttackAudioSource[soilder_id].Enqueue(source);
    }

    /// <summary>
    /// Waits for the clip's length before returning the source to its id's queue.
    /// </summary>
    IEnumerator WaiteReturnSAAudio(SA_Audio source)
    {
        yield return new WaitForSeconds(source.audio.clip.length);

        ReturnSoilderAttackAudio(source.audio, source.soilder_id);
    }

    /// <summary>
    /// Same pooling as attack sounds, with its own queue and its own cap of 5 per soldier id, used
    /// for spawn sounds.
    /// </summary>
    void GetPlaySoilderCreateAudio(int soilder_id, Vector3 posi)
    {
        if (!CreateAudioSource.ContainsKey(soilder_id))
        {
            CreateAudioSource[soilder_id] = new Queue<AudioSource>();
            CreateAudioQLength.Add(soilder_id, 0);
        }
        AudioSource audSource = null;
        if (CreateAudioSource[soilder_id].Count > 0)
        {
            audSource = CreateAudioSource[soilder_id].Dequeue();
        }
        else if (CreateAudioQLength[soilder_id] < 5)
        {
            GameObject aso = HelperTool.NewGameObject("Sound/gameobject/appear_" + soilder_id);     
            aso.transform.parent = transform;                
            audSource = aso.audio;
            CreateAudioQLength[soilder_id]++;
        }
        else
        {
            return;
        }

        audSource.transform.position = posi;
        HelperTool.PlaySound(audSource);

        StartCoroutine("WaiteReturnSCAudio", new SA_Audio(soilder_id, audSource));
    }

    void ReturnSoilderCreateAudio(AudioSource source, int soilder_id)
    {
        CreateAudioSource[soilder_id].Enqueue(source);
    }

    IEnumerator WaiteReturnSCAudio(SA_Audio source)
    {
        yield return new WaitForSeconds(source.audio.clip.length);

        ReturnSoilderCreateAudio(source.audio, source.soilder_id);
    }

    /// <summary>
    /// Same pooling as attack sounds, with its own queue and its own cap of 5 per soldier id, used
    /// for death sounds.
    /// </summary>
    public void GetPlaySoilderDeadAudio(int soilder_id, Vector3 posi)
    {
        if (!DeadAudioSource.ContainsKey(soilder_id))
        {
            DeadAudioSource[soilder_id] = new Queue<AudioSource>();
            DeadAudioQLength.Add(soilder_id, 0);
        }
        AudioSource audSource = null;
        if (DeadAudioSource[soilder_id].Count > 0)
        {
            audSource = DeadAudioSource[soilder_id].Dequeue();
        }
        else if (DeadAudioQLength[soilder_id] < 5)
        {
            GameObject aso = HelperTool.NewGameObject("Sound/gameobject/dead_" + soilder_id);
            aso.transform.parent = transform;    
            audSource = aso.audio;
            DeadAudioQLength[soilder_id]++;
        }
        else
        {
            return;
        }

        audSource.transform.position = posi;
        HelperTool.PlaySound(audSource);

        StartCoroutine("WaiteReturnSDAudio", new SA_Audio(soilder_id, audSource));
    }

    void ReturnSoilderDeadAudio(AudioSource source, int soilder_id)
    {
        DeadAudioSource[soilder_id].Enqueue(source);
    }

    IEnumerator WaiteReturnSDAudio(SA_Audio source)
    {
        yield return new WaitForSeconds(source.audio.clip.length);

        ReturnSoilderDeadAudio(source.audio, source.soilder_id);
    }
    #endregion

    /// <summary>
    /// Unlike the per-soldier pools this one has no cap: a new source is created whenever none are
    /// idle.
    /// </summary>
    public void GetPlayTowerShotAudio(Vector3 posi)
    {
        AudioSource audSource = null;
        if (TowerShotAS.Count > 0)
        {
            audSource = TowerShotAS.Dequeue();
        }
        else
        {
            GameObject aso = HelperTool.NewGameObject("Sound/gameobject/tower_shot");
            aso.transform.parent = transform;
            audSource = aso.audio;
        }

        audSource.transform.position = posi;
        HelperTool.PlaySound(audSource);

        StartCoroutine("WaiteReturnTSAudio", audSource);
    }

    IEnumerator WaiteReturnTSAudio(AudioSource source)
    {
        yield return new WaitForSeconds(source.clip.length);

        TowerShotAS.Enqueue(source);
    }

	#endregion
    #region 对军队的伤害方法 现在保留
	/// <summary>
	/// Forwards the area attack unchanged to BuildingManager.ArmyAOE.
	/// </summary>
	public void ArmyAOE( Vector3 posi,float range,int damage,  int aktype)
	{
		BuildingManager.instance.ArmyAOE(posi,range,damage,aktype);
	}
	
    /// <summary>
    /// Any camp other than Defender searches the invader list. The range test is inclusive (at most
    /// range) and uses full 3D distance.
    /// </summary>
    public List<BattleBhv> GetBhvsInRange(Vector3 pos, float range, BattleBhv.ECamps camps)
    {
        List<BattleBhv> bhvs = new List<BattleBhv>();
        List<BattleBhv> bhvList = camps == BattleBhv.ECamps.Defender ? DefenderBhvs : InvaderBhvs;
        
        foreach (BattleBhv bhv in bhvList)
        {
            if (Vector3.Distance(pos, bhv.transform.position) <= range)
            {
                bhvs.Add(bhv);
            }
        }
        return bhvs;
    }

    /// <summary>
    /// Any camp other than Invader selects the defender list, the opposite default to
    /// GetBhvsInRange. Targets are filtered by air or ground and gathered first, then damaged in a
    /// second loop, so changes to the camp list during BeAttack cannot affect the search.
    /// </summary>
    public void MakeAoe(Vector3 pos, float range, int damage, int attackType, BattleBhv.ECamps camps,EAoeType aoeType)
    {
        List<BattleBhv> bhvList = camps == BattleBhv.ECamps.Invader ? mInvaderBhvs : mDefenderBhvs;
        
        List<BattleBhv> findBhvs = new List<BattleBhv>();
        foreach (BattleBhv bhv in bhvList)
        {
            switch (aoeType)
            {
                case EAoeType.Air:
                    if (!bhv.IsAirUnit())
                    {
                        continue;
                    }
                    break;
                case EAoeType.Ground:
                    if (bhv.IsAirUnit())
                    {
                        continue;
                    }
                    break;
                default:
                    break;
            }
            if (Vector3.Distance(bhv.transform.position, pos) <= range)
            {
                findBhvs.Add(bhv);
            }
        }
        foreach (BattleBhv bhv in findBhvs)
        {
            bhv.BeAttack(damage, attackType);
        }
    }

    /// <summary>
    /// Same two-pass pattern as MakeAoe: units whose CanBeHeal is false are skipped, and each unit
    /// within range (inclusive) receives the full heal amount.
    /// </summary>
    public void MakeHeal(Vector3 pos, float range, int heal, BattleBhv.ECamps camps)
    {
        List<BattleBhv> bhvList = camps == BattleBhv.ECamps.Invader ? mInvaderBhvs : mDefenderBhvs;
        List<BattleBhv> findBhvs = new List<BattleBhv>();
        foreach (BattleBhv bhv in bhvList)
        {
            if (!bhv.CanBeHeal())
            {
                continue;
            }
            if (Vector3.Distance(bhv.transform.position, pos) <= range)
            {
                findBhvs.Add(bhv);
            }
        }
        foreach (BattleBhv bhv in findBhvs)
        {
            bhv.BeHeal(heal);
        }
    }

    /// <summary>
    /// Only invaders are told about a destroyed building.
    /// </summary>
    public void OnBuildingDestroy(BuildingBase building)
    {
        foreach (BattleBhv bhv in InvaderBhvs)
        {
            bhv.OnBuildingDestroy(building);
        }
    }
	#endregion
}
