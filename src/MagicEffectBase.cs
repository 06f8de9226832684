/*
 * Applies one hit of a spell at the point where MagicBase spawned this object, choosing the action
 * from the spell type in its copied MagicInfo. Thunder and meteor damage buildings and Defender
 * ground units within effectRange and shake the camera: thunder does so at once, and meteor only
 * when its falling particle lands. Heal, wild and jump-wall act at once on Invader units in range.
 */
using UnityEngine;
using System.Collections.Generic;

public class MagicEffectBase : MonoBehaviour {
	static readonly float METEOROLITE_HEIGHT 	= 30.0f;
	static readonly float METEOROLITE_DROP_TIME 	= 1.5f;
	static readonly Vector2 METEOROLITE_OFFSET		= new Vector2(10.0f, 0.0f);
	static readonly Color WILD_COLOR = new Color32(245, 181, 163, 255);
	static readonly float WILD_COLOR_TIME = 0.5f;
	
	MagicBase.MagicInfo mInfo;
	
	public void Init(MagicBase.MagicInfo info) {
		mInfo = info;
		
		switch(info.type) {
		case MagicBase.MagicType.Thunder:
			PlayParticle( MonoSingleton<MagicManager>.Instance.Particle_Thunder_2 );
			// Buildings and Defender ground units get the same power, range and attack type.
			BuildingManager.instance.ArmyAOE( transform.position, mInfo.effectRange, mInfo.effectPower, mInfo.effectAttackType );
			ArmyManager.instance.MakeAoe(transform.position, mInfo.effectRange, 
				                         mInfo.effectPower, mInfo.effectAttackType, BattleBhv.ECamps.Defender, ArmyManager.EAoeType.Ground);
		 	CameraControl.instance.PlayThunderShake();
			break;
		case MagicBase.MagicType.Meteorolite:
			transform.Translate(0.0f, 0.1f, 0.0f); // 不知道为什么 纹理会丢失，这样下 就解决了
			var particle = Instantiate( MonoSingleton<MagicManager>.Instance.Particle_Meteorite_2 ) as GameObject;
			particle.transform.parent = transform;
			particle.transform.localPosition = Vector3.zero;
			
			// MoveFrom places the particle at local (10, 30, 0) and moves it linearly to this
			// object's origin over 1.5 s. When the move ends, iTween calls OnMeteoroliteDrop on
			// this GameObject and passes the particle as the argument.
			iTween.MoveFrom(particle, iTween.Hash(
				"y", METEOROLITE_HEIGHT, "x", METEOROLITE_OFFSET.x, "z", METEOROLITE_OFFSET.y,
				"time", METEOROLITE_DROP_TIME, "islocal", true, "easetype", iTween.EaseType.linear,
				"oncomplete", "OnMeteoroliteDrop", "oncompletetarget", gameObject, "oncompleteparams", particle
			));

			break;
		case MagicBase.MagicType.Heal:
			RangeHeal();
			break;
		case MagicBase.MagicType.Wild:
			Wild();
			break;
		case MagicBase.MagicType.JumpWall:
			JumpWall();
			break;
		}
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
	
	/// <summary>
	/// Destroying the falling particle first leaves only the impact particle at the landing point
	/// when the damage is dealt.
	/// </summary>
	void OnMeteoroliteDrop(Object obj) {
		Destroy(obj as GameObject);
		
		// 天上掉下来的表现
		PlayParticle( MonoSingleton<MagicManager>.Instance.Particle_Meteorite_3 );
		
		BuildingManager.instance.ArmyAOE( transform.position, mInfo.effectRange, mInfo.effectPower, mInfo.effectAttackType );
		ArmyManager.instance.MakeAoe(transform.position, mInfo.effectRange, 
				                     mInfo.effectPower, mInfo.effectAttackType, BattleBhv.ECamps.Defender, ArmyManager.EAoeType.Ground);
		  CameraControl.instance.PlayMeteorolityShake();
	}
	
	void RangeHeal() {
		ArmyManager.instance.MakeHeal(transform.position, mInfo.effectRange, 
			mInfo.effectPower, BattleBhv.ECamps.Invader);	
	}
	
	void Wild() {
		var invaders = ArmyManager.instance.GetBhvsInRange(transform.position, 
		                                                   mInfo.effectRange, BattleBhv.ECamps.Invader);
		// Every Invader in range gets both speed buffs for buffTime, with the values that
		// MagicBase took from AffectA and AffectB.
		foreach(var i in invaders) {
			i.AddBuff(BuffSystem.EBuffType.AttackSpeed, mInfo.buffTime, mInfo.buffAttackSpeed);
			i.AddBuff(BuffSystem.EBuffType.MoveSpeed, mInfo.buffTime, mInfo.buffMoveSpeed);
			
			i.ColorBlink(Color.green, WILD_COLOR_TIME);
		}
	}
	
	void JumpWall() {
		var enableType = new Dictionary<TROOPENUM, bool>();
		enableType.Add(TROOPENUM.SOLIDER, true);
		enableType.Add(TROOPENUM.ARCHER, true);
		enableType.Add(TROOPENUM.THIEF, true);
		enableType.Add(TROOPENUM.MASTER, true);
		// Knight and dragon troops join the allowed set only from level 2 upward.
		if(mInfo.level >= 2) {
			enableType.Add(TROOPENUM.KNIGHT, true);
			enableType.Add(TROOPENUM.DRAGON, true);
		}
		
		var invaders = ArmyManager.instance.GetBhvsInRange(transform.position, 
		                                                   mInfo.effectRange, BattleBhv.ECamps.Invader);
		foreach(var i in invaders) {
			// Air units never get the buff, whatever their troop type.
			if(i.IsAirUnit()) {
				continue;
			}
			// The troop-type filter applies only to Normal soldiers, so other soldier types in
			// range go straight to the buff.
			if(i.SoldierType == BattleBhv.ESoldierType.Normal &&
			   !enableType.ContainsKey((TROOPENUM)i.DescInfo.ID)) {
				continue;
			}
			i.AddBuff(BuffSystem.EBuffType.JumpWall, mInfo.buffTime, 0.0f);
			i.ColorBlink(WILD_COLOR, WILD_COLOR_TIME);
		}
	}
}
