/*
 * Holds the particle prefabs that spells use and parents every live spell. Init loads the prefabs
 * from Resources and has to run before CastMagic, because MagicBase and MagicEffectBase
 * instantiate these fields. CastMagic may record the cast for replay, then builds a child
 * GameObject with a MagicBase, and HasMagic and Clear work on those children.
 */
using UnityEngine;

public class MagicManager : MonoSingleton<MagicManager>{
	public GameObject Particle_Thunder_1;
	public GameObject Particle_Thunder_2;
	public GameObject Particle_Cure_1;
	public GameObject Particle_Violent_1;
	public GameObject Particle_Meteorite_1;
	public GameObject Particle_Meteorite_2;
	public GameObject Particle_Meteorite_3;
	public GameObject Particle_Jump_1;
	
	public void Init() {
		Particle_Thunder_1 =  Resources.Load("Particles/god_lighting_1") as GameObject;
		Particle_Thunder_2 = Resources.Load("Particles/god_lighting_2") as GameObject;
		Particle_Cure_1 = Resources.Load("Particles/god_cure") as GameObject;
		Particle_Violent_1 = Resources.Load("Particles/god_violent") as GameObject;
		Particle_Meteorite_1 = Resources.Load("Particles/god_meteorite_1") as GameObject;
		Particle_Meteorite_2 = Resources.Load("Particles/god_meteorite_2") as GameObject;
		Particle_Meteorite_3 = Resources.Load("Particles/god_meteorite_3") as GameObject;
		
		Particle_Jump_1 = Resources.Load("Particles/god_jump") as GameObject;
	}
	
	public void CastMagic(int id, int level, Vector3 pos) {
		
		// The recorded id, level and position are the same arguments that CastMagic takes.
		if(ReplayManager.Instance.IsRecord()){
			ReplayManager.Action_CreateMagic actLaunMagic = new ReplayManager.Action_CreateMagic();
			actLaunMagic.Id = id;
			actLaunMagic.Level = level;
			actLaunMagic.Pos = pos;	
			ReplayManager.Instance.AddAction(actLaunMagic);
		}
		
		var desc = "Magic_" + id + "_" + level;
		var go = new GameObject(desc);
		go.transform.parent = transform;
		go.transform.position = pos;
		
		var magicBase = go.AddComponent<MagicBase>();
		magicBase.Init(id, level);
	}
	
	public void Clear(){
		// Destroy is deferred to the end of the frame, so the child count stays fixed during the
		// loop and every child is reached. HasMagic still sees those children until then.
		for( int i=0; i<transform.GetChildCount(); i++){
			Destroy(transform.GetChild(i).gameObject);
		}
	}
	
	public void ResumeForRelogin(){
		Clear();
	}
	
	public bool HasMagic(){
		return transform.childCount > 0;
	}
}
