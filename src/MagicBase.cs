/*
 * Runs one cast spell on its own GameObject. Init loads the spell's attributes for an id and
 * level, plays its opening particle and enters Delay. FixedUpdate then waits out castDelay and
 * spawns effectCount effect children every castInterval until castTimes rounds are done. It
 * destroys the spell once lifeTime has passed, and each child gets its own copy of MagicInfo and
 * applies the hit or buff itself.
 */
using UnityEngine;

public class MagicBase : MonoBehaviour {
	static readonly float THUNDER_CAST_DELAY			= 1.0f;
	static readonly float COMMON_EXTRA_LIFE_TIME		= 0.5f;
	static readonly float METEOROLITY_EXTRA_LIFE_TIME 	= 1.5f;
	
	public enum MagicType {
		Thunder 	= 1, 	// 雷电
		Heal		= 2,	// 回血
		Wild		= 3,	// 狂躁
		JumpWall		= 4,	// 跳墙
		Meteorolite = 5		// 陨石
	}
	
	public struct MagicInfo {
		public int level;
		
		public MagicType type;
		
		public float lifeTime;		// 施法总时长
		
		public float castRange;		// 施法范围
		public float castInterval;	// 施法间隔
		public int castTimes;		// 施法次数
		public float castDelay;		// 施法延迟
		
		public int effectCount;		// 效果次数
		public int effectPower;		// 效果攻击力
		public float effectRange;	// 效果范围
		public int effectAttackType;// 效果类型
		
		// Buff
		public float buffTime;
		public float buffMoveSpeed;
		public float buffAttackSpeed;
	}
	
	private enum State {
		Delay = 0,
		Normal = 1
	}
	
	/// <summary>
	/// If Init is never called, the zero lifeTime and the default Normal state destroy the spell on
	/// its first tick.
	/// </summary>
	private MagicInfo mInfo;
	
	float mTime;
	/// <summary>
	/// A float count of rounds already cast, which also sets the next round's start time as
	/// mCastTimes * castInterval.
	/// </summary>
	float mCastTimes;
	State mState = State.Normal;
	
	void Start(){

	}
	
	void FixedUpdate(){
		mTime += Time.deltaTime;
		
		switch(mState) {
		case State.Delay : {
			// Subtracting the delay instead of zeroing keeps the overshoot, so the schedule counts
			// from the delay's end. The first round fires on the next tick, because one tick
			// handles only one state.
			if(mTime >= mInfo.castDelay) {
				mTime -= mInfo.castDelay;
				mState = State.Normal;
			}
		}
		break;
		
		case State.Normal : {
			// Detaching first makes MagicManager.HasMagic stop counting this spell at once, since
			// Destroy only takes effect later in the frame.
			if(mTime > mInfo.lifeTime) {
				transform.parent = null;
				Destroy(gameObject);	
				ArmyManager.instance.CheckWarOver();
				return;
			}
			
			if(mCastTimes >= mInfo.castTimes) {
				return;
			}
			
			// Round k fires when mTime reaches k * castInterval. Example: PutTime 3 and PutTimes 3
			// give an interval of 1 and a lifeTime of 3.5, so rounds fire at 0, 1 and 2 s and the
			// spell ends after 3.5 s.
			if(mTime >= mCastTimes * mInfo.castInterval) {
				mCastTimes += 1.0f;
				
				for(int i = 0; i < mInfo.effectCount; i += 1) {
					MakeEffect();
				}
			}
		}
		break;
		}
	}
	
	public void Init(int id, int level){
		GetMagicInfo(id, level);
		
		switch( mInfo.type ){
		case MagicType.Thunder:
			PlayParticle( MonoSingleton<MagicManager>.Instance.Particle_Thunder_1 );
			break;
		case MagicType.Heal:
			PlayParticle( MonoSingleton<MagicManager>.Instance.Particle_Cure_1 );
			break;
		case MagicType.Wild:
			PlayParticle( MonoSingleton<MagicManager>.Instance.Particle_Violent_1 );
			break;
		case MagicType.Meteorolite:
			PlayParticle( MonoSingleton<MagicManager>.Instance.Particle_Meteorite_1 );
			break;
		case MagicType.JumpWall:
			PlayParticle( MonoSingleton<MagicManager>.Instance.Particle_Jump_1 );
			break;
		}

		mState = State.Delay;
		mTime = 0.0f;
		mCastTimes = 0.0f;
	}
	
	void MakeEffect() {
		var go = new GameObject("Effect");
		go.transform.parent = transform;
				
		// A random point within castRange of the centre, laid on the XZ plane; as a child, the
		// effect is destroyed along with the spell.
		var offset = Random.insideUnitCircle * mInfo.castRange;
		go.transform.localPosition = new Vector3(offset.x, 0.0f, offset.y);
		
		var effector = go.AddComponent<MagicEffectBase>();
		effector.Init(mInfo);
	}
	
	void PlayParticle( GameObject particle )
	{
		GameObject obj = Instantiate( particle ) as GameObject;
		obj.transform.parent = transform;
		obj.transform.localPosition = Vector3.zero;
		obj.GetComponent<ParticleSystem>().Play();
		if(obj.audio != null){
			HelperTool.PlaySound(obj.audio);
		}
	}
	
	void GetMagicInfo(int id, int level) {
		mInfo = new MagicInfo();
		// An id outside MagicType gets no particle in Init and no effect in MagicEffectBase.
		mInfo.type = (MagicType)id;
		mInfo.level = level;
		
		var attrInfo = MagicInfoConfig.GetAttrInfo(id, level);
		
		mInfo.lifeTime = attrInfo.PutTime + COMMON_EXTRA_LIFE_TIME;
		mInfo.castRange = attrInfo.PutRadius;
		// Spreads the PutTimes rounds evenly over PutTime, and COMMON_EXTRA_LIFE_TIME keeps the
		// spell alive past the last round.
		mInfo.castInterval = attrInfo.PutTime / attrInfo.PutTimes;
		mInfo.castTimes = attrInfo.PutTimes;
		mInfo.castDelay = 0.0f;
		
		mInfo.effectCount = attrInfo.PutNum;
		mInfo.effectPower = Mathf.FloorToInt(attrInfo.AffectB);
		mInfo.effectRange = attrInfo.AffectRadius;
		mInfo.effectAttackType = (int)ReportSkillID.ATTACK_HURT;
		
		mInfo.buffTime = attrInfo.LeaveTime;
		
		switch(mInfo.type) {
		case MagicType.Wild: 
			mInfo.buffAttackSpeed = attrInfo.AffectA;
			mInfo.buffMoveSpeed = attrInfo.AffectB;
			break;
		case MagicType.Thunder:
			mInfo.castDelay = THUNDER_CAST_DELAY;
			break;
		case MagicType.Meteorolite:
			// This equals METEOROLITE_DROP_TIME in MagicEffectBase, so a meteor spawned in the
			// last round lands and deals its damage before the spell and its children are
			// destroyed.
			mInfo.lifeTime += METEOROLITY_EXTRA_LIFE_TIME;
			break;
		}
	}
}
