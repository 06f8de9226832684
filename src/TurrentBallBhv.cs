/*
 * Runs a turret cannonball as a small state machine. init stores the target and firing building,
 * hides the ball, and enters ATTACK, which places the ball at the building's launch point and
 * plays a launch effect. Each physics step UpdateState steers the ball toward the target, which it
 * tracks while the target exists. Within half a unit it explodes, shakes the camera, damages the
 * target if present and switches to END, which destroys the ball.
 */
using UnityEngine;

public class TurrentBallBhv : MonoBehaviour
{
    /// <summary>
    /// ATTACK and END are the only states with effects; ADJUST and IDLE do nothing in either
    /// switch.
    /// </summary>
    public enum TurrentState
    {
        ADJUST,
        ATTACK,
        END,
        IDLE,
    }
    
    Transform ownerTrans;
    Transform childTrans;
    Vector3 TragetPos;
    public BuildingLevelConfig.DefenseLevelInfo DefenseInfo;

    public BuildingDefense TargetBuild;
    public BattleBhv targetBhv;
    private TurrentState curState;

    public void Start()
    {
        ownerTrans.GetChild(0).rotation = ownerTrans.GetChild(0).rotation * Quaternion.Euler(90, 0, 0);
    }

    /// <summary>
    /// Must run before the first physics step, since it fills ownerTrans, which UpdateState uses.
    /// The ball stays parked at y -1000 until ATTACK moves it.
    /// </summary>
    public void init(BattleBhv bhv,BuildingDefense build)
    {
        ownerTrans = transform;
        childTrans = ownerTrans.GetChild(0);

        TragetPos = bhv.ModelTransform.position;
        DefenseInfo = build.DefenseLevelInfo;
        targetBhv = bhv;
        GetComponentInChildren<PackedSprite>().PlayAnim(0);
        ownerTrans.position = new Vector3(0,-1000,0);
        TargetBuild = build;

        ChangeState(TurrentState.ATTACK);
    }

    /// <summary>
    /// Runs the entry action of the new state first, then records it, so UpdateState acts on the
    /// new state from the next step.
    /// </summary>
    public void ChangeState(TurrentState state)
    {
        switch(state)
        {
            case TurrentState.ADJUST:
                break;
            case TurrentState.ATTACK:
                if(targetBhv != null)
                {
                    ownerTrans.position = TargetBuild.mLaunchPoint.position;

                    GameObject launchEffect = HelperTool.NewGameObject("Particles/building_turret_launch");
                    launchEffect.transform.parent = ArmyManager.instance.transform;
                    launchEffect.gameObject.transform.position = TargetBuild.mLaunchPoint.position;
                    ParticleSystem particle = launchEffect.GetComponent<ParticleSystem>();
                    particle.Play();
                    // The launch effect object is removed after the particle system's start
                    // lifetime.
                    Destroy(launchEffect,particle.startLifetime);
                    HelperTool.PlaySound(launchEffect.audio);
                }
                break;
            case TurrentState.END:
                Destroy(gameObject);
                break;
        }
        curState = state;
    }


    public void UpdateState()
    {
        switch(curState)
        {
            case TurrentState.ADJUST:
                break;
            case TurrentState.ATTACK:
                if(targetBhv != null)
                {
                    // Tracks the target's root transform rather than the ModelTransform used at
                    // init. If the target is gone, the last known position is kept.
                    TragetPos = targetBhv.transform.position;
                }

                ownerTrans.LookAt(TragetPos);
                // Impact radius is half a unit. The ball is parked at y -1000 before END destroys
                // it.
                if(Vector3.Distance(ownerTrans.position,TragetPos) < 0.5f)
                {
                    GameObject explodeEffect = HelperTool.NewGameObject("Particles/building_turret_explode");
                    explodeEffect.transform.parent = ArmyManager.instance.transform;
                    explodeEffect.gameObject.transform.position = ownerTrans.position;
                    ParticleSystem particle = explodeEffect.GetComponent<ParticleSystem>();
                    particle.Play();
                    Destroy(explodeEffect,particle.startLifetime);
                    CameraControl.instance.PlaySmallShake();

                    if(targetBhv != null)
                    {
                        targetBhv.BeAttack(DefenseInfo.HurtValue,TargetBuild.mBuildItemInfo.AKType);
                    }
                    ownerTrans.position = new Vector3(0,-1000,0);
                    ChangeState(TurrentState.END);
                }

                // Mathf.Min with a single argument returns it unchanged, so the ball moves 15
                // units per second along the facing set by LookAt.
                ownerTrans.Translate(Vector3.forward * Mathf.Min(15 * Time.deltaTime));
                break;
            case TurrentState.END:
                break;
        }
    }

    void FixedUpdate ()
    {
        // Advances the state machine once per physics step.
        UpdateState();

    }
}
