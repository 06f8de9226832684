/*
 * A cannonball fired by a defense building at a unit. init records the building and the target,
 * then switches to ATTACK. Entering ATTACK places the ball at the launch point, plays the shot
 * effects, and works out a ballistic arc that lands on the ground where the target stood at
 * launch. Each fixed step UpdateState moves the ball along that arc. Below a height of 0.2 it
 * shakes the camera, deals area damage to the Invader camp and destroys itself.
 */
using UnityEngine;

public class CannonBhv : MonoBehaviour
{
    public enum CannonState
    {
        ADJUST,
        ATTACK,
        END,
        IDLE,
    }

    public BuildingLevelConfig.DefenseLevelInfo DefenseInfo;

    public BuildingDefense TargetBuild;//自己的建造信息

    public BattleBhv targetBhv; //要打的Bhv

    private CannonState curState;

    private Transform ownerTrans;
    
    private Transform childTrans;

    private Vector3 TragetPos;

    private float _h; //高度
    private float _g; //重力

    private float _t;
    
    private float _Vy = 5;

    private float _Vx;
    private float _Vz;

    public void init(BattleBhv bhv,BuildingDefense build)
    {
        if (null == ownerTrans)
        {
            ownerTrans = transform;
        }

        if (null == childTrans)
        {
            childTrans = ownerTrans.GetChild(0);
        }
        TragetPos = bhv.transform.position;
        DefenseInfo = build.DefenseLevelInfo;
        targetBhv = bhv;
        GetComponentInChildren<PackedSprite>().PlayAnim(0);
        // The ball is first moved far off-screen. When there is a target, ATTACK moves it straight
        // to the launch point.
        ownerTrans.position = new Vector3(-1000f, -1000f, -1000f);
        TargetBuild = build;
        ChangeState(CannonState.ATTACK);
    }
	
    public void ChangeState(CannonState state)
    {

        switch (state)
        {
            case CannonState.ATTACK:   //开始攻击
                if (targetBhv != null)
                {
                    // The ball always starts with an upward speed of 2.
                    _Vy = 2;
                    ownerTrans.position = TargetBuild.mLaunchPoint.position;
                    GameObject particle = Instantiate(ArmyManager.instance.ShootParticle) as GameObject;
                    particle.transform.parent = ArmyManager.instance.transform;
                    particle.transform.position = TargetBuild.mLaunchPoint.position;
                    ParticleSystem tempSystem = particle.GetComponent<ParticleSystem>();
                    tempSystem.Play();
                    // The shot particle is destroyed after one particle lifetime, so it does not
                    // remain in the scene.
                    Destroy(particle, tempSystem.startLifetime);
                    HelperTool.PlaySound(particle.audio);
                    Vector3 beginPos = TargetBuild.mLaunchPoint.position;
                    // Both ends are flattened to y = 0 so the horizontal speed and flight time use
                    // ground distance only.
                    beginPos.y = 0;
                    Vector3 targetPos = targetBhv.ModelTransform.position;
                    targetPos.y = 0;
                    // The horizontal speed is a fixed 5 toward the target. Projecting it onto the
                    // world axes just splits it into its x and z parts.
                    Vector3 Speed = 5f * (targetPos - beginPos).normalized;

                    Vector3 VX = Vector3.Project(Speed, Vector3.right);
                    Vector3 VZ = Vector3.Project(Speed, Vector3.forward);
                    _h = -TargetBuild.mLaunchPoint.position.y;
                    // The flight time is the ground distance divided by 5. For example, 10 units
                    // takes 2 seconds.
                    _t = Vector3.Distance(beginPos, targetPos) / 5f;
                    _Vx = VX.x;
                    _Vz = VZ.z;
                    // g is chosen so that the height reaches 0 at time _t: launchY + Vy*t − g*t²/2
                    // = 0. With a launch height of 3, t = 2 and Vy = 2, this gives g = 2*(4+3)/4 =
                    // 3.5.
                    _g = 2 * (_Vy * _t - _h) / (_t * _t);
                }
                break;
            case CannonState.END:
                Destroy(gameObject);
                break;
        }
        curState = state;
    }

    public void UpdateState()
    {
        switch (curState)
        {
            case CannonState.IDLE:
                break;
            case CannonState.ATTACK:
                Vector3 temp = ownerTrans.position;
                temp.x += Time.deltaTime*_Vx;
                // The vertical speed is updated before the height, step by step. The ball
                // therefore lands close to _t, not exactly at it.
                _Vy -= _g*Time.deltaTime;
                temp.y += Time.deltaTime*_Vy;
                temp.z += Time.deltaTime*_Vz;
                ownerTrans.position = temp;
                // A threshold of 0.2 is used instead of 0 so a landing is caught even though each
                // step moves the ball a finite distance.
                if(temp.y < 0.2f)
                {
                    GameObject particle = Instantiate(ArmyManager.instance.ShootParticle) as GameObject;
                    particle.transform.parent = ArmyManager.instance.transform;
                    particle.transform.position = ownerTrans.position;
                    ParticleSystem tempSystem = particle.GetComponent<ParticleSystem>();
                    tempSystem.Play();
                    Destroy(particle, tempSystem.startLifetime);
                    HelperTool.PlaySound(particle.audio);
                    CameraControl.instance.PlayBigShake();
                    // Area damage is centred on the landing point, with the building's radius,
                    // damage and attack type. It is ground-type and hits only the Invader camp.
                    ArmyManager.instance.MakeAoe(ownerTrans.position,DefenseInfo.RangeRadious,DefenseInfo.HurtValue,TargetBuild.mBuildItemInfo.AKType,BattleBhv.ECamps.Invader,ArmyManager.EAoeType.Ground);
                    ownerTrans.position = new Vector3(1000f,1000f,1000f);
                    ChangeState(CannonState.IDLE);
                    Destroy(gameObject);
                }
                childTrans.LookAt(Camera.main.transform);
                break;
        }
    }

    private void FixedUpdate()
    {
        UpdateState();
    }
}
