/*
 * Drives one magic tower projectile. SetInfo places it at a child point of the tower's model and
 * records the target. Each FixedUpdate then moves the ball toward the target with constant
 * acceleration, following the target while it exists and otherwise heading for its last seen
 * position. On arrival the state becomes Hit_State, and the next FixedUpdate spawns the explosion,
 * shakes the camera, deals area damage at ground level and destroys the ball. Until SetInfo runs,
 * the state stays Empty_State and nothing happens.
 */
using UnityEngine;

public class MagicTowerBallBhv : MonoBehaviour {

    private enum FLIGHT_STATE
    {
        Empty_State,
        Fly_State,
        Hit_State,
    }


    Transform mSelfTF;
    GameObject mSelfGO;
    private BuildingDefense SourceBuild;
    private BuildingLevelConfig.DefenseLevelInfo mBuildingLevelInfo;
    private BuildingConfig.BuildingInfo mBuildingInfo;
    private BattleBhv mTargetBhvBase;
    private Transform mTargetEnemy;

    private FLIGHT_STATE flight_state;
    private Vector3 TargetPosi;
    private float AccSpeed = 2.0f;
    private float lasttime;
    private float curtime;
    /// <summary>
    /// Set to false once the tracked transform compares equal to null, as a destroyed Unity object
    /// does; from then on TargetPosi stays frozen.
    /// </summary>
    private bool IsNotDead;
    
    void Start ()
    {
        mSelfGO = this.gameObject;
        mSelfTF = this.transform;
    }
	
	public void SetInfo(BattleBhv bhv, BuildingDefense build) 
    {
        mBuildingLevelInfo = build.DefenseLevelInfo;
        mBuildingInfo = build.mBuildItemInfo;
        SourceBuild = build;
        mTargetBhvBase = bhv;
        mTargetEnemy = bhv.ModelTransform;
        TargetPosi = mTargetEnemy.position;
        // Start may not have run yet when SetInfo is called right after the ball is created, so
        // the transform is fetched here as well.
        if (mSelfTF == null)
            mSelfTF = this.transform;
        // set start posi
        mSelfTF.position = build.transform.Find("model/building/fbx_magictower/point").position;
        IsNotDead = true;
        ChangeFlightState(FLIGHT_STATE.Fly_State);
    }


    void FixedUpdate()
    {
        FlightStateUpdate();
    }

    private void FlightStateUpdate()
    {
        switch (flight_state)
        {
            case FLIGHT_STATE.Empty_State:
                break;
            case FLIGHT_STATE.Fly_State:
                if (IsNotDead)
                {
                    if (mTargetEnemy == null)
                    {
                        IsNotDead = false;
                    }
                    else
                    {
                        TargetPosi = mTargetEnemy.position;
                    }
                }
                // Inside FixedUpdate, Time.deltaTime returns the fixed step. With a 0.02 s step,
                // going from 0.50 to 0.52 gives (0.2704 − 0.25) × 2 / 2 = 0.0204 units.
                curtime += Time.deltaTime;
                // Distance covered this step under constant acceleration, s = a*t^2/2, taken as a
                // difference of two totals. With AccSpeed 2 and curtime 0.5 the total is 0.25.
                // lasttime is advanced after each step, so this is one step's increment.
                float flightlen = (curtime * curtime - lasttime * lasttime) * AccSpeed / 2;
                lasttime = curtime;
                // If this step would reach or pass the target, the ball snaps onto it instead of
                // overshooting.
                if (flightlen >= Vector3.Distance(mSelfTF.position, TargetPosi))
                {
                    mSelfTF.position = TargetPosi;
                    ChangeFlightState(FLIGHT_STATE.Hit_State);
                }
                else
                {
                    mSelfTF.position += (TargetPosi - mSelfTF.position).normalized * flightlen;
                }
                break;
            case FLIGHT_STATE.Hit_State:
                // create particle
                GameObject go = HelperTool.NewGameObject("Particles/building_magic_explode");
                go.transform.parent = ArmyManager.instance.transform;
                go.transform.position = TargetPosi;
                ParticleSystem ps = go.GetComponent<ParticleSystem>();
                ps.Play();
                Destroy(go, ps.startLifetime);
                HelperTool.PlaySound(go.audio);
                CameraControl.instance.PlaySmallShake();
                // Damage is centered at y = 0 with the level's radius and hurt value. The type
                // passed is 1 when the struck unit is airborne and 2 otherwise.
                ArmyManager.instance.MakeAoe(new Vector3(TargetPosi.x, 0, TargetPosi.z),  mBuildingLevelInfo.RangeRadious,
                 mBuildingLevelInfo.HurtValue, SourceBuild.mBuildItemInfo.AKType, BattleBhv.ECamps.Invader,
                 (ArmyManager.EAoeType)(mTargetBhvBase.IsAirUnit() ? 1 : 2));
                // Destroy takes effect only after the current frame, so the ball is moved far off
                // the field until then.
                mSelfTF.position = new Vector3(-10000f, -10000f, -10000f);
                Destroy(this.gameObject);
                break;
        }
    }

    private void ChangeFlightState(FLIGHT_STATE state)
    {
        switch (state)
        {
            case FLIGHT_STATE.Empty_State:
                break;
            case FLIGHT_STATE.Fly_State:
                // Resetting both times makes the first step start from rest.
                lasttime = curtime = 0;
                break;
            case FLIGHT_STATE.Hit_State:
                break;
        }
        flight_state = state;
    }
}
