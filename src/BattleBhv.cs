/*
 * Runs one battlefield unit, a soldier or a monster on either camp, as a per-frame state machine:
 * Idle picks a target, Move walks toward it and re-paths toward moving units, Attack waits out the
 * wind-up and then fires a type-specific effect, AttackInterval waits before the next swing, and
 * Rest waits for an enemy to come close. Damage and healing both go through BeAttack, which
 * records the hit for replay and then lets DoBeAttack apply the attribute multiplier, clamp HP,
 * update the health bar and report deaths and monster damage. Init must run before the first
 * update, because the state machine, buff system and health bar read the info it stores. Buff
 * start and end and nearby wall destruction re-run target selection.
 */
using System.Collections;
using UnityEngine;

public class BattleBhv : Bhv, IAttackable {
	/// <summary>
	/// Seconds between re-paths toward a unit target in DynamicFindPath; at 0.5 a chasing unit
	/// re-aims twice per second.
	/// </summary>
	private static readonly float DYNAMIC_FIND_PATH_INTERVAL = 0.5f;
	/// <summary>
	/// A melee unit counts a non-building target as in range only inside this distance; buildings
	/// are never in range for melee.
	/// </summary>
	private static readonly float MELEE_ATTACK_RANGE = 0.5f;
	/// <summary>
	/// Invaders only go after a defender unit found within this radius; otherwise they fall back to
	/// any building.
	/// </summary>
	private static readonly float FIND_DEFENDER_RANGE = 5f;
	/// <summary>
	/// A resting monster switches to Idle once the nearest enemy comes within this distance.
	/// </summary>
	private static readonly float MONSTER_WARNNING_RANGE = 5f;
	/// <summary>
	/// Buildings closer than this become candidates for MoveTo in ChooseBuildingToAttack; if none
	/// qualify, only the nearest building is used.
	/// </summary>
	private static readonly float FIND_LOWEST_COST_BUILDING_RANGE = 50f;

	/// <summary>
	/// Length of the trap shrink tween and the delay before the trapped unit is killed.
	/// </summary>
	private static readonly float TRAP_TIME = 1.0f;
	private static readonly float TRAP_ANIM_SCALE = 3.0f;
	private static readonly Vector3 TRAP_SCALE = new Vector3(0.5f, 0.5f, 0.5f);

	public enum ECamps {
		Invader,
		Defender,
	}

	public enum ESoldierType {
		Normal,
		Monster,
	}

	/// <summary>
	/// Compared against DescInfo.AKTarget; any negative AKTarget skips the typed-building search,
	/// and Heal turns targeting toward wounded allies.
	/// </summary>
	public enum ESpecialAttackType {
		All = -2,
		Heal = -3,
	}

	public enum ESound {
		Appear,
		Attack,
		Dead,

		/// <summary>
		/// Used only to size mSounds.
		/// </summary>
		Count
	}
	
	/// <summary>
	/// Freeze makes IsAlive return false and makes BeAttack ignore hits.
	/// </summary>
	protected enum EState {
		Idle,
		Move,
		Attack,
		AttackInterval,
		Dead,
		Rest,
		Freeze
	}

	private ECamps mCamps;
	public ECamps Camps {
		get { return mCamps; }
	}

	private ESoldierType mSoldierType;
	public ESoldierType SoldierType {
		get { return mSoldierType; }
	}

	private EState mState;

	private TroopBattleInfo mBattleInfo;
	public TroopBattleInfo BattleInfo {
		get { return mBattleInfo; }
	}

	private TroopDescribeInfo mDescInfo;
	public TroopDescribeInfo DescInfo {
		get { return mDescInfo; }
	}

	private int mMonsterUniqueId;
	public int MonsterUniqueId {
		get { return mMonsterUniqueId; }
		set { mMonsterUniqueId = value; }
	}

	/// <summary>
	/// Filled only for monsters in Init; normal soldiers play their audio through ArmyManager
	/// instead.
	/// </summary>
	AudioSource[] mSounds = new AudioSource[(int)ESound.Count];
	/// <summary>
	/// Created on the first Copter or Breaker attack and reused for every later attack.
	/// </summary>
	ParticleSystem mAttackParticle;
	/// <summary>
	/// Found by child path in Init for monsters only; Stone and Phoenix projectiles spawn here.
	/// </summary>
	Transform mAttackPoint;

	protected IAttackable mAttackTarget;
	/// <summary>
	/// The real target, kept while the unit attacks a wall that blocks its path; BeginAttack goes
	/// Idle once it dies.
	/// </summary>
	private IAttackable mAttackTargetAfterWall;
	/// <summary>
	/// Grows by buff-scaled frame time each update; compared with AKSpeed in Attack and with
	/// AKInterval in AttackInterval, and reset to 0 by BeginAttack.
	/// </summary>
	private float mAttackTime;

	private float mDynamicFindPathTime;

	private BuffSystem mBuffSystem = new BuffSystem();

	private int mHp;
	ArmyManager.WARBLOOD mWarBlood;
		
	/// <summary>
	/// Identifies this unit in recorded hurt actions.
	/// </summary>
	public int UniqueId;

	/// <summary>
	/// Once set, UpdateState stops entirely; the trap coroutine ends the unit with KillSelf.
	/// </summary>
	private bool mInTrap;

	/// <summary>
	/// Lets the target building's first-attack animation play just once per invader.
	/// </summary>
	bool mIsFirstAttack = true;

	/// <summary>
	/// Live hits are dropped during replay, where BeAttackByReplay applies them instead; frozen
	/// units ignore hits. The hit is recorded before it is applied so a replay can reproduce the
	/// same sequence. Negative damage heals.
	/// </summary>
	public void BeAttack(int damage,int attackType) {
		if (SceneMain.instance.SceneState == SceneMain.SCENE_STATE.Replay_State) {
			return;
		}

		if (mState == EState.Freeze) {
			return;
		}

		if (ReplayManager.Instance.IsRecord()) {
			var a = new ReplayManager.Action_SoldierHurt();
			a.Id = UniqueId;
			a.AttackType = attackType;
			a.AttackValue = damage;
			ReplayManager.Instance.AddAction(a);
		}

		DoBeAttack(damage, attackType);
	}

	public Vector3 GetPosition() {
		return transform.position;
	}

	public Vector3 GetSpritePosition() {
		return ModelTransform.position;
	}

	public bool IsBuilding() {
		return false;
	}

	public bool IsAlive() {
		// Unity's overloaded null check makes a destroyed object read as not alive; besides that,
		// only the Freeze state returns false.
		return this != null && mState != EState.Freeze;
	}

	protected override void DoInit() {
		
	}
	
	protected override void DoUpdate() {
		// Buffs update first, so the attack and move speeds used by the state machine reflect this
		// frame.
		mBuffSystem.Update();
		UpdateState();
	}

	protected override float GetMoveLength() {
		// Base speed plus buff bonus, scaled by frame time and a fixed 0.125 factor; MoveSpeed 16
		// with no buff at a 0.02 s frame gives 0.02 * 16 * 0.125 = 0.04.
		return Time.deltaTime * (mBattleInfo.MoveSpeed + mBuffSystem.GetMoveSpeed()) * 0.125f;
	}

	public override bool CanJumpWall() {
		// Defenders always pass walls; invaders pass them only while the JumpWall buff is active.
		return Camps == ECamps.Defender || mBuffSystem.CanJumpWall();
	}

	public override bool IsAirUnit() {
		return DescInfo.AirUnit;
	}

	public override float GetAttackRange() {
		return BattleInfo.AKDistance;
	}

	protected virtual bool CanRangeAttack() {
		// AttackMode 2 makes the unit ranged, which changes the range test, the wall handling and
		// whether air units can be targeted.
		return DescInfo.AttackMode == 2;
	}

	protected virtual void FindPathToAttackTarget(IAttackable target) {
		FindPath(target.GetPosition());
	}
	
	protected virtual void OnBeginAttack() {
	}
	
	/// <summary>
	/// Fires at the moment a swing lands, after Attack has checked that the target is alive.
	/// Projectile types spawn an object carrying an ArcherArrow that is given this unit and the
	/// target; direct types call BeAttack on the target at once.
	/// </summary>
	protected virtual void OnAttack() {
		if (mSoldierType == ESoldierType.Normal) {
			switch ((TROOPENUM)DescInfo.ID) {
			case TROOPENUM.ARCHER: {
				GameObject obj = GameObject.Instantiate(ArmyManager.instance.arrow) as GameObject;
				obj.transform.parent = ArmyManager.instance.transform;
				obj.transform.position = ModelTransform.position;
				ArcherArrow arrow = obj.AddComponent<ArcherArrow>();
				arrow.Init(this, mAttackTarget);
			}
			break;
			// Kills itself with its own HP first and then deals area damage: invaders hit
			// buildings and defenders, defenders hit invaders.
			case TROOPENUM.SUICIDE: {
				KillSelf();
				switch (Camps) {
				case ECamps.Invader:
					BuildingManager.instance.ArmyAOE(transform.position, DescInfo.AKRange, BattleInfo.AKValue, DescInfo.AKType);
					ArmyManager.instance.MakeAoe(transform.position, DescInfo.AKRange, BattleInfo.AKValue, DescInfo.AKType, ECamps.Defender, ArmyManager.EAoeType.Ground);
					break;
				case ECamps.Defender:
					ArmyManager.instance.MakeAoe(transform.position, DescInfo.AKRange, BattleInfo.AKValue, DescInfo.AKType, ECamps.Invader, ArmyManager.EAoeType.Ground);
					break;
				default:
					break;
				}
				GameObject boom = (GameObject)GameObject.Instantiate(ArmyManager.instance.suicideParticle);
				boom.transform.parent = ArmyManager.instance.transform;
				boom.transform.position = transform.position;
				ParticleSystem system = boom.GetComponentInChildren<ParticleSystem>();
				system.Play();
				// The explosion object is destroyed after its particle start lifetime.
				GameObject.Destroy(boom, system.startLifetime);
				CameraControl.instance.PlaySmallShake();
			}
			break;
			case TROOPENUM.COPTER: {
				// Created once as a child of this unit and reused afterward.
				if (mAttackParticle == null) {
					GameObject obj = HelperTool.NewGameObject(@"Particles/zidan_sheji");
					obj.transform.parent = transform;
					mAttackParticle = obj.GetComponent<ParticleSystem>();
				}
				
				// Placed at 0.89 of the model height, turned toward the target's sprite, then
				// pushed 2.3 units forward along that new facing.
				mAttackParticle.transform.localPosition = new Vector3(0, DescInfo.Height * 0.89f, 0);
				mAttackParticle.transform.LookAt(mAttackTarget.GetSpritePosition());
				mAttackParticle.transform.Translate(new Vector3(0, 0, 2.3f));
				mAttackParticle.Play();
				if (mAttackTarget.IsBuilding()) {
					(mAttackTarget as BuildingBase).PlayCopterAttackPartilce();
				}
				mAttackTarget.BeAttack(BattleInfo.AKValue, DescInfo.AKType);
			}
			break;
			case TROOPENUM.MASTER: {
				GameObject obj = GameObject.Instantiate(ArmyManager.instance.magicBall) as GameObject;
				obj.transform.parent = ArmyManager.instance.transform;
				obj.transform.position = ModelTransform.position;
				ArcherArrow arrow = obj.AddComponent<ArcherArrow>();
				arrow.Init(this, mAttackTarget);
			}
			break;
			case TROOPENUM.HEALER: {
				// The target position is captured once; MakeHeal then heals allies of this camp
				// within AKRange of that point, not only the chosen target.
				Vector3 posOfTarget = mAttackTarget.GetPosition();

				GameObject healObj = GameObject.Instantiate(ArmyManager.instance.HealerParticle) as GameObject;
				healObj.transform.parent = transform;
				healObj.transform.localPosition = new Vector3(0f, 0.6f, 0f);
				healObj.GetComponentInChildren<ParticleSystem>().Play();
				GameObject.Destroy(healObj, 3.0f);

				healObj = GameObject.Instantiate(ArmyManager.instance.HealTargetParticle) as GameObject;
				healObj.transform.parent = ArmyManager.instance.transform;
				healObj.transform.position = posOfTarget;
				healObj.GetComponentInChildren<ParticleSystem>().Play();
				GameObject.Destroy(healObj, 3.0f);

				ArmyManager.instance.MakeHeal(posOfTarget, DescInfo.AKRange, BattleInfo.AKValue, mCamps);
			}
			break;
			case TROOPENUM.AIRSHIP: {
				GameObject obj = GameObject.Instantiate(ArmyManager.instance.dropBomb) as GameObject;
				obj.transform.parent = ArmyManager.instance.transform;
				obj.transform.position = ModelTransform.position ;
				ArcherArrow arrow = obj.AddComponent<ArcherArrow>();
				arrow.Init(this, mAttackTarget);
			}
			break;
				
			case TROOPENUM.DRAGON: {
				GameObject obj = GameObject.Instantiate(ArmyManager.instance.dragonBall) as GameObject;
				obj.transform.parent = ArmyManager.instance.transform;
				// Spawned 2 units above the model, turned toward the target, then moved 2 units
				// forward along that facing.
				obj.transform.position = ModelTransform.position + new Vector3(0,2.0f,0);
				obj.transform.LookAt(mAttackTarget.GetSpritePosition());
				obj.transform.Translate(new Vector3(0, 0, 2.0f));
				ArcherArrow arrow = obj.AddComponent<ArcherArrow>();
				arrow.Init(this, mAttackTarget);
			}
			break;
			default:
				mAttackTarget.BeAttack(BattleInfo.AKValue, DescInfo.AKType);
				break;
			}
		} else {
			// Monsters read the same ID as an EMonster value.
			switch ((EMonster)DescInfo.ID) {
			case EMonster.Breaker: {
				if (mAttackParticle == null) {
					GameObject obj = GameObject.Instantiate(ArmyManager.instance.BreakerEffect) as GameObject;
					obj.transform.parent = transform;
					mAttackParticle = obj.GetComponent<ParticleSystem>();
					mAttackParticle.transform.localPosition = Vector3.forward * 0.5f;
				}
				
				mAttackParticle.Play();
				mAttackTarget.BeAttack(BattleInfo.AKValue, DescInfo.AKType);
			}
			break;
			case EMonster.Stone: {
				GameObject obj = GameObject.Instantiate(ArmyManager.instance.StoneObject) as GameObject;
				obj.transform.parent = ArmyManager.instance.transform;
				obj.transform.position = mAttackPoint.position;
				ArcherArrow arrow = obj.AddComponent<ArcherArrow>();
				arrow.Init(this, mAttackTarget);
			}
			break;
			case EMonster.Phoenix: {
				GameObject obj = GameObject.Instantiate(ArmyManager.instance.PhoenixObject) as GameObject;
				obj.transform.parent = ArmyManager.instance.transform;
				obj.transform.position = mAttackPoint.position;
				ArcherArrow arrow = obj.AddComponent<ArcherArrow>();
				arrow.Init(this, mAttackTarget);
			}
			break;
			default:
				mAttackTarget.BeAttack(BattleInfo.AKValue, DescInfo.AKType);
				break;
			}
		}
	}

	/// <summary>
	/// Call once after the component is added. Defender monsters start in Rest, so they stay put
	/// until an enemy comes near. HP starts full, and the health bar is taken from ArmyManager and
	/// sized before the first hit.
	/// </summary>
	public void Init(TroopDescribeInfo descInfo, TroopBattleInfo battleInfo, ECamps camps, ESoldierType soldierType) {
		mSoldierType = soldierType;
		mBattleInfo = battleInfo;
		mDescInfo = descInfo;

		switch (soldierType) {
		case ESoldierType.Normal:
			Init(EModelType.Sprite);
			break;
		case ESoldierType.Monster: {
			Init(EModelType.Mesh);
			if (camps == ECamps.Defender) {
				ChangeState(EState.Rest);
			}
			mAttackPoint = transform.FindChild("modelParent/model/attack");

			GameObject soundsObject = new GameObject("Sounds");
			soundsObject.transform.parent = transform;
			soundsObject.transform.localPosition = Vector3.zero;

			// The sound prefab path uses the ID padded to two digits, so ID 7 gives a prefix
			// ending in Monster07_.
			string headString = string.Format(@"Sound/gameobject/monster/Monster{0:d2}_", descInfo.ID);
			GameObject obj = GameObject.Instantiate(Resources.Load(headString + "Appear")) as GameObject;
			obj.transform.parent = soundsObject.transform;
			obj.transform.localPosition = Vector3.zero;
			mSounds[(int)ESound.Appear] = obj.audio;
			
			obj = GameObject.Instantiate(Resources.Load(headString + "Attack")) as GameObject;
			obj.transform.parent = soundsObject.transform;
			obj.transform.localPosition = Vector3.zero;
			mSounds[(int)ESound.Attack] = obj.audio;
			
			obj = GameObject.Instantiate(Resources.Load(headString + "Dead")) as GameObject;
			obj.transform.parent = soundsObject.transform;
			obj.transform.localPosition = Vector3.zero;
			mSounds[(int)ESound.Dead] = obj.audio;
		}
		
		break;
		default:
			break;
		}

		// The buff system keeps this unit so it can call OnBuffNew and OnBuffOver.
		mBuffSystem.Init(this);

		mCamps = camps;

		mHp = mBattleInfo.HP;

		// The bar faces the camera, is scaled by HPLength and keeps its fill hidden until the
		// first non-lethal hit.
		mWarBlood = ArmyManager.instance.GetWarBlood();
		mWarBlood.tf.parent = transform;
		mWarBlood.tf.localPosition = new Vector3(0f, mDescInfo.HPHeight, 0f);
		mWarBlood.tf.gameObject.AddComponent<AutoFaceCamera>();
		mWarBlood.blood_silder.fullSize = new Vector2((int)mDescInfo.HPLength, mWarBlood.blood_silder.fullSize.y);
		mWarBlood.bg_tf.localScale = new Vector2((int)mDescInfo.HPLength, mWarBlood.bg_tf.localScale.y);
		// Offsets the fill by HPLength * -0.005; HPLength 100 gives -0.5.
		mWarBlood.blood_tf.localPosition = new Vector3((int)mDescInfo.HPLength * -0.005f, 0f, 0f);
		mWarBlood.blood_silder.ForceUpdate();
		mWarBlood.blood_tf.gameObject.SetActiveRecursively(false);

		// Raises the model by the unit's Height.
		ModelTransform.localPosition = new Vector3(0f, mDescInfo.Height, 0f);
	}

	/// <summary>
	/// A trapped unit skips everything, including the attack timer.
	/// </summary>
	void UpdateState() {
		if (mInTrap) {
			return;
		}

		// A buff attack speed of 1.5 on a 0.02 s frame adds 0.03 to the timer.
		mAttackTime += Time.deltaTime * mBuffSystem.GetAttackSpeed();
		switch (mState) {
		case EState.Idle:
			FindAttackTarget();
			break;
		case EState.Move:
			if (!IsAttackTargetAlive()) {
				ChangeState(EState.Idle);
			} else if (IsAttackTargetInRange() || !IsMoving) {
				BeginAttack();
			} else {
				// Buildings do not move, so only unit targets get periodic re-paths.
				if (!mAttackTarget.IsBuilding()) {
					DynamicFindPath();
				}
			}
			break;
		case EState.Attack:
			// Subtracting keeps the leftover time: with AKSpeed 0.8 and a timer at 0.83, 0.03
			// carries into AttackInterval.
			if (mAttackTime >= mBattleInfo.AKSpeed) {
				mAttackTime -= mBattleInfo.AKSpeed;
				Attack();
			}
			break;
		case EState.AttackInterval:
			// The timer keeps running from the leftover, so the wait here is AKInterval minus that
			// carry-over.
			if (mAttackTime >= mBattleInfo.AKInterval) {
				BeginAttack();
			}
			break;
		case EState.Rest:
			// Rest only ends when an enemy comes close; being hit does not wake the monster here.
			BattleBhv bhv = GetNearestBhv();
			if (bhv == null) {
				break;
			}
			float distance = Vector3.Distance(bhv.transform.position, transform.position);
			if (distance > MONSTER_WARNNING_RANGE) {
				break;
			}
			ChangeState(EState.Idle);
			break;
		case EState.Freeze:
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Setting the same state again does nothing, so animations don't restart. Idle, Dead and
	/// Freeze stop movement; AttackInterval keeps whatever animation is playing.
	/// </summary>
	protected void ChangeState(EState state) {
		if (mState == state) {
			return;
		}
		mState = state;
		
		switch (mState) {
		case EState.Idle:
		case EState.Dead:
		case EState.Freeze:
			StopMove();
			mAnim.ChangeAnimType(BhvAnim.EAnimType.Idle);
			break;
		case EState.Move:
			mAnim.ChangeAnimType(BhvAnim.EAnimType.Move);
			break;
		case EState.Attack:
			mAnim.ChangeAnimType(BhvAnim.EAnimType.Attack);
			break;
		case EState.Rest:
			mAnim.ChangeAnimType(BhvAnim.EAnimType.Idle);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Clears both targets and picks again. Invaders try, in order, a typed building, a defender
	/// within FIND_DEFENDER_RANGE, any building, then any defender; defenders only chase invaders,
	/// and healers seek wounded allies. If a search fails and the state stays Idle, UpdateState
	/// calls this again next frame.
	/// </summary>
	void FindAttackTarget() {
		mAttackTarget = null;
		mAttackTargetAfterWall = null;

		if (mDescInfo.AKTarget == (int)ESpecialAttackType.Heal) {
			FindAttackTarget_Heal();
		} else {
			switch (mCamps) {
			case ECamps.Invader:
				FindAttackTarget_TypeBuilding();
				if (mAttackTarget == null) {
					FindAttackTarget_Bhv();
					if (mAttackTarget == null) {
						FindAttackTarget_AllBuilding();
						if (mAttackTarget == null) {
							FindAttackTarget_AllBhv();
							if (mAttackTarget == null) {
								// With nothing left to attack, the invader goes Dead, which
								// UpdateState never leaves.
								ChangeState(EState.Dead);
								break;
							}
						}
					}
				}

				// Runs after a target is chosen and may swap that target for a wall that blocks
				// the path.
				CheckWallInPath();

				// Uses the target as it is after CheckWallInPath, so this may be the blocking
				// wall.
				if (mIsFirstAttack) {
					mIsFirstAttack = false;
					if (mAttackTarget.IsBuilding()) {
						(mAttackTarget as BuildingBase).PlayFirstAttackAnim();
					}
				}
				break;
			case ECamps.Defender:
				FindAttackTarget_AllBhv();
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// Finds the first wall node on the current path. The stand-off point is the world position of
	/// the node before it, or the unit's own position if the wall is the first node. Melee units
	/// always switch to the wall. Ranged units switch only if the real target is out of reach from
	/// that point: with AKDistance 4 and the target 6 away, they attack the wall.
	/// </summary>
	private void CheckWallInPath() {
		if (IsAirUnit() || CanJumpWall()) {
			return;
		}

		int wallIdx = -1;
		for (int i = 0; i < mPath.Count; i++) {
			if (mPath[i].isWall) {
				wallIdx = i;
				break;
			}
		}
		if (wallIdx == -1) {
			return;
		}
		PathFinderNode node = mPath[wallIdx];
		BuildingInfo bInfo = BuildingManager.instance.BI_Map[node.Pos.X, node.Pos.Y];
		BuildingBase bBase = bInfo.BuildingControl;
		Vector3 posBeforeWall = transform.position;
		if (wallIdx > 0) {
			PathFinderNode nodeBeforeWall = mPath[wallIdx - 1];
			posBeforeWall = BuildingManager.instance.SM_Map[nodeBeforeWall.Pos.X, nodeBeforeWall.Pos.Y];
		}
		// Clears the flag on this path node, so a later scan of the same path skips this wall.
		node.isWall = false;

		if (!CanRangeAttack()) {
			mAttackTargetAfterWall = mAttackTarget;
			mAttackTarget = bBase;
			MoveTo(bBase.GetAttackPoint(posBeforeWall));
		} else {
			float distance = Vector3.Distance(posBeforeWall, mAttackTarget.GetPosition());
			if (distance > mBattleInfo.AKDistance) {
				mAttackTargetAfterWall = mAttackTarget;
				mAttackTarget = bBase;
				MoveTo(bBase.GetAttackPoint(posBeforeWall));
			}
		}
	}

	/// <summary>
	/// Does nothing for a negative AKTarget. For AKTarget 3 it takes the first wall found on the
	/// paths to buildings, nearest building first, or else the nearest wall. Any other value picks
	/// among buildings of that type.
	/// </summary>
	void FindAttackTarget_TypeBuilding() {
		if (mDescInfo.AKTarget < 0) {
			return;
		}
		
		BuildingInfo buildInfo = null;
		if (mDescInfo.AKTarget == 3) {
			var buildings = BuildingManager.instance.GetAttackableBuildings();
			// The comparer rounds the distance difference, so buildings closer together than 0.5
			// compare equal: 10.2 against 10.6 gives a difference of -0.4, which rounds to 0.
			buildings.Sort(delegate(BuildingInfo info1, BuildingInfo info2) {
				return Mathf.RoundToInt(Vector3.Distance(info1.BuildingTF.position, base.transform.position) -
				                        Vector3.Distance(info2.BuildingTF.position, base.transform.position));
			});

			foreach (var info in buildings) {
				// Paths to buildings that can't be reached come back null and are skipped.
				var path = mPathFinder.FindPath_Pos(info.BuildingControl.GetAttackPoint(transform.position));
				if (path == null) {
					continue;
				}

				for (int i = 0; i < path.Count; i++) {
					if (path[i].isWall) {
						buildInfo = BuildingManager.instance.BI_Map[path[i].Pos.X, path[i].Pos.Y];
						break;
					}
				}

				if (buildInfo != null) {
					break;
				}
			}

			if (buildInfo == null) {
				buildInfo = BuildingManager.instance.GetNearestWall(transform.position);
			}

			if (buildInfo == null) {
				return;
			}

			mAttackTarget = buildInfo.BuildingControl;
			ChangeState(EState.Move);
			MoveTo(buildInfo.BuildingControl.GetAttackPoint(transform.position));
		} else {
			var buildings = BuildingManager.instance.GetAttackableBuildingsByType(mDescInfo.AKTarget);
			ChooseBuildingToAttack(buildings);
		}
	}

	void FindAttackTarget_AllBuilding() {
		var buildings = BuildingManager.instance.GetAttackableBuildings();
		ChooseBuildingToAttack(buildings);
	}

	/// <summary>
	/// An empty list leaves mAttackTarget null so the caller falls through to its next search. The
	/// list overload of MoveTo returns the building the unit is sent toward, and that building
	/// becomes the target.
	/// </summary>
	void ChooseBuildingToAttack(System.Collections.Generic.List<BuildingInfo> builds) {
		if (builds.Count == 0) {
			return;
		}
			
		var sameCostBuilds = new System.Collections.Generic.List<BuildingInfo>();
		float minDistance = float.MaxValue;
		BuildingInfo nearestBuildingInfo = null;
		foreach (var bldInfo in builds) {
			float distance = Vector3.Distance(bldInfo.BuildingTF.position, transform.position);
			if (distance < FIND_LOWEST_COST_BUILDING_RANGE) {
				sameCostBuilds.Add(bldInfo);
			}
			
			if (distance < minDistance) {
				minDistance = distance;
				nearestBuildingInfo = bldInfo;
			}
		}
		
		// If nothing lies inside FIND_LOWEST_COST_BUILDING_RANGE, the nearest building is the only
		// candidate.
		if (sameCostBuilds.Count == 0) {
			sameCostBuilds.Add(nearestBuildingInfo);
		}
			
		var bInfo = MoveTo(sameCostBuilds);
		ChangeState(EState.Move);
		mAttackTarget = bInfo.BuildingControl;
	}

	void MoveToAttackBuilding(BuildingBase building) {
	}

	/// <summary>
	/// The distance limit applies only to invaders; defenders accept the nearest invader at any
	/// distance.
	/// </summary>
	void FindAttackTarget_Bhv() {
		BattleBhv bhv = GetNearestBhv();
		if (bhv == null) {
			return;
		}
		
		float distance = Vector3.Distance(bhv.transform.position, transform.position);
		if (Camps == ECamps.Invader && distance > FIND_DEFENDER_RANGE) {
			return;
		}
		
		mAttackTarget = bhv;
		ChangeState(EState.Move);
		StartDynamicFindPath();
	}

	void FindAttackTarget_AllBhv() {
		BattleBhv bhv = GetNearestBhv();
		if (bhv == null) {
			return;
		}
		
		mAttackTarget = bhv;
		ChangeState(EState.Move);
		StartDynamicFindPath();
	}

	/// <summary>
	/// Scans the opposing camp's list. Units that can't attack at range skip air units, so a
	/// melee-only unit facing only air units gets null.
	/// </summary>
	BattleBhv GetNearestBhv() {
		var BhvList = Camps == ECamps.Invader ? ArmyManager.instance.DefenderBhvs : ArmyManager.instance.InvaderBhvs;
		
		float minDistance = float.MaxValue;
		BattleBhv nearest = null;
		foreach (var bhv in BhvList) {
			if (bhv.IsAirUnit() && !CanRangeAttack()) {
				continue;
			}
			
			float dist = Vector3.Distance(transform.position, bhv.transform.position);
			if (dist < minDistance) {
				minDistance = dist;
				nearest = bhv;
			}
		}
		return nearest;
	}

	/// <summary>
	/// Scans its own camp, skipping air units and anyone at full HP; returns with no target if
	/// nobody qualifies.
	/// </summary>
	void FindAttackTarget_Heal() {
		var bhvlist = Camps == ECamps.Defender ? ArmyManager.instance.DefenderBhvs : ArmyManager.instance.InvaderBhvs;

		float minDistance = float.MaxValue;
		BattleBhv nearest = null;
		foreach (var bhv in bhvlist) {
			if (!bhv.CanBeHeal()) {
				continue;
			}

			if (!bhv.NeedHeal()) {
				continue;
			}

			float dist = Vector3.Distance(transform.position, bhv.transform.position);
			if (dist < minDistance) {
				minDistance = dist;
				nearest = bhv;
			}
		}

		if (nearest == null) {
			return;
		}

		mAttackTarget = nearest;
		ChangeState(EState.Move);
		StartDynamicFindPath();
	}

	/// <summary>
	/// Resetting the timer makes the next re-path come a full interval after this one.
	/// </summary>
	void StartDynamicFindPath() {
		mDynamicFindPathTime = 0f;
		MoveTo(mAttackTarget.GetPosition());
	}

	void DynamicFindPath() {
		mDynamicFindPathTime += Time.deltaTime;
		if (mDynamicFindPathTime >= DYNAMIC_FIND_PATH_INTERVAL) {
			mDynamicFindPathTime -= DYNAMIC_FIND_PATH_INTERVAL;
			MoveTo(mAttackTarget.GetPosition());
		}
	}

	/// <summary>
	/// Checks run in order: a dead target, or a heal target already at full HP, sends the unit
	/// Idle. A unit target that moved out of range after an interval is chased again. A wall whose
	/// protected target has died sends the unit Idle. Otherwise the unit stops, faces the target,
	/// resets the timer, enters Attack and plays its sound.
	/// </summary>
	void BeginAttack() {
		if (!IsAttackTargetAlive()) {
			ChangeState(EState.Idle);
			return;
		}

		// The cast relies on FindAttackTarget_Heal choosing only BattleBhv targets.
		if (mDescInfo.AKTarget == (int)ESpecialAttackType.Heal && !(mAttackTarget as BattleBhv).NeedHeal()) {
			ChangeState(EState.Idle);
			return;
		}

		if (mState == EState.AttackInterval && !mAttackTarget.IsBuilding()
		    && !IsAttackTargetInRange()) {
			ChangeState(EState.Move);
			StartDynamicFindPath();
			return;
		}

		if (mAttackTarget != null && mAttackTarget.IsBuilding() 
		    && (mAttackTarget as BuildingBase).mBuildItemInfo.BuildingClass == BUILDING_TYPE.Wall
		    && mAttackTargetAfterWall != null && !mAttackTargetAfterWall.IsAlive()) {
			ChangeState(EState.Idle);
			return;
		}

		StopMove();
		transform.LookAt(mAttackTarget.GetPosition());
		mAttackTime = 0f;
		ChangeState(EState.Attack);
		if (mSoldierType == ESoldierType.Normal) {
			ArmyManager.instance.GetPlaySoilderAttackAudio(DescInfo.ID, transform.position);
		} else {
			PlaySound(ESound.Attack);
		}
		OnBeginAttack();
	}

	/// <summary>
	/// The state changes before the effect fires, so leftover timer time counts toward AKInterval.
	/// </summary>
	void Attack() {
		if (!IsAttackTargetAlive()) {
			ChangeState(EState.Idle);
			return;
		}
		ChangeState(EState.AttackInterval);
		OnAttack();
	}

	bool IsAttackTargetAlive() {
		return mAttackTarget.IsAlive();
	}

	/// <summary>
	/// Ranged units compare against AKDistance, melee units against MELEE_ATTACK_RANGE for units
	/// only; melee against a building returns false.
	/// </summary>
	bool IsAttackTargetInRange() {
		float distance = Vector3.Distance(mAttackTarget.GetPosition(), transform.position);
		if (CanRangeAttack()) {
			return distance < BattleInfo.AKDistance;
		} else if (!mAttackTarget.IsBuilding()) {
			return distance < MELEE_ATTACK_RANGE;
		}

		return false;
	}

	/// <summary>
	/// Deals current HP as type 0 damage, which skips attribute scaling, so HP reaches exactly 0.
	/// Because it goes through BeAttack, it is recorded for replay.
	/// </summary>
	public void KillSelf() {
		BeAttack(mHp, 0);
	}

	/// <summary>
	/// Stops the state machine, plays the move animation at triple speed and shrinks the unit to
	/// half scale over TRAP_TIME before the coroutine kills it.
	/// </summary>
	public void BeTraped() {
		mInTrap = true;
		StopMove();
		mAnim.ChangeAnimType(BhvAnim.EAnimType.Move);
		mAnim.AnimScale = TRAP_ANIM_SCALE;
		iTween.ScaleTo(gameObject, TRAP_SCALE, TRAP_TIME);
		StartCoroutine(TrapCoroutine());
	}

	IEnumerator TrapCoroutine() {
		yield return new WaitForSeconds(TRAP_TIME);
		KillSelf();
	}

	public bool CanBeHeal() {
		return !IsAirUnit();
	}

	public bool NeedHeal() {
		return mHp < BattleInfo.HP;
	}

	/// <summary>
	/// Healing is negative type 0 damage, and DoBeAttack caps it at max HP: 80/100 healed by 30
	/// ends at 100.
	/// </summary>
	public void BeHeal(int value) {
		BeAttack(-value, 0);
		ColorBlink(GameDefine.HealColor, 0.5f);
	}

	/// <summary>
	/// Applies a recorded hit without the replay-state and freeze checks and without recording it
	/// again.
	/// </summary>
	public void BeAttackByReplay(int damage, int attackType) {
		DoBeAttack(damage, attackType);
	}

	/// <summary>
	/// Typed attacks scale damage by the table factor for attack type and defense type, then floor
	/// it: 50 * 0.75 = 37.5 becomes 37. HP is capped at max, then death or a health bar update
	/// follows.
	/// </summary>
	private void DoBeAttack(int damage,int attackType) {
		if (!IsAlive()) {
			return;
		}

		int hpBeforeBeAttack = mHp;
		if (attackType != 0) {
			float attrEffect = AttributeTableConfig.GetParameter(attackType, DescInfo.DSType);
			damage = Mathf.FloorToInt(damage * attrEffect);			
		}
		mHp -= damage;

		if (mHp > BattleInfo.HP) {
			mHp = BattleInfo.HP;
		}

		if (mHp <= 0) {
			if (mSoldierType == ESoldierType.Normal) {
				ArmyManager.instance.GetPlaySoilderDeadAudio(mDescInfo.ID, transform.position);
			} else {
				PlaySound(ESound.Dead);
			}
			mAnim.PlayDieAnim();
			ArmyManager.instance.OnBattleBhvDead(this);
			mWarBlood.blood_tf.gameObject.SetActiveRecursively(false);

			if (SoldierType == ESoldierType.Monster) {
				switch(mCamps) {
				case ECamps.Invader:
					break;
				case ECamps.Defender:
					SceneMain.instance.OnDefenderMonsterDie(mMonsterUniqueId);
					break;
				default:
					break;
				}
			}
		} else {
			mWarBlood.blood_tf.gameObject.SetActiveRecursively(true);
			// The fill is the HP fraction: 45 of 60 gives 0.75.
			mWarBlood.blood_silder.sliderValue = System.Convert.ToSingle(mHp) / System.Convert.ToSingle(mBattleInfo.HP);
		}

		if (SoldierType == ESoldierType.Monster) {
			// HP is floored at 0 before the monster's hurt is reported, so hurt never exceeds the
			// HP it had: 30 HP hit for 50 reports 30. Heals report a negative value.
			if (mHp < 0) {
				mHp = 0;
			}
			int invaderHurtValue = hpBeforeBeAttack - mHp;

			switch (mCamps) {
			case ECamps.Invader:
				SceneMain.instance.AddInvaderMonsterHurt(mMonsterUniqueId, invaderHurtValue);
				break;
			case ECamps.Defender:
				SceneMain.instance.AddDefenderMonsterHurt(mMonsterUniqueId, invaderHurtValue);
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// Forwards the buff to this unit's buff system.
	/// </summary>
	public void AddBuff(BuffSystem.EBuffType type, float time, float effect) {
		mBuffSystem.AddBuff(type, time, effect);
	}

	/// <summary>
	/// Gaining JumpWall while moving or while hitting a wall re-runs targeting, so the unit can
	/// leave the wall.
	/// </summary>
	public void OnBuffNew(BuffSystem.EBuffType type) {
		if (type == BuffSystem.EBuffType.JumpWall) {
			if (mState == EState.Move
			    || (mAttackTarget != null
			    && mAttackTarget.IsBuilding()
			    && (mAttackTarget as BuildingBase).mBuildItemInfo.BuildingClass == BUILDING_TYPE.Wall)) {
				FindAttackTarget();
			}
		}
	}

	/// <summary>
	/// Losing JumpWall while moving re-runs targeting so the wall check applies again.
	/// </summary>
	public void OnBuffOver(BuffSystem.EBuffType type) {
		if (type == BuffSystem.EBuffType.JumpWall) {
			if (mState == EState.Move) {
				FindAttackTarget();
			}
		}
	}

	/// <summary>
	/// A wall destroyed within 5 units while this unit is hitting a wall re-runs targeting, since
	/// the path may now be open.
	/// </summary>
	public void OnBuildingDestroy(BuildingBase building) {
		if (building.mBuildItemInfo.BuildingClass == BUILDING_TYPE.Wall
		    && mAttackTarget != null && mAttackTarget.IsBuilding()
		    && (mAttackTarget as BuildingBase).mBuildItemInfo.BuildingClass == BUILDING_TYPE.Wall
		    && Vector3.Distance(building.transform.position, transform.position) < 5f) {
			FindAttackTarget();
		}
	}

	/// <summary>
	/// Only monsters have these sounds loaded in Init.
	/// </summary>
	public void PlaySound(ESound sound) {
		HelperTool.PlaySound(mSounds[(int)sound]);
	}

	/// <summary>
	/// Stops movement and makes the unit count as not alive and ignore live hits.
	/// </summary>
	public void Freeze() {
		ChangeState(EState.Freeze);
	}
}
