/*
 * Flies one anti-air rocket from a defense building to a battle unit. init links the rocket to the
 * building and the target, then places it at the building's launch point. Each FixedUpdate then
 * aims, tilts and advances the rocket until it is within 1 unit, applies the building's damage and
 * destroys it. If the target's transform is destroyed mid-flight, the rocket heads for the target
 * position stored at init.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// 控制行为 防空火箭
/// </summary>
public class AirDefenseBhv : MonoBehaviour
{
    private float distanceToTarget;
    private bool move;
    private Transform ownerTrans;
    private Transform childTrans;

    private Transform targetTrans;
    private Transform barrel;

    private Vector3 TragetPos;

    private Transform newTrans;

    public BuildingLevelConfig.DefenseLevelInfo DefenseInfo;
    private BuildingDefense ownerBuild;

    public BattleBhv targetBhv;

    private Transform mStartTransform;

    public void init(BattleBhv bhv , BuildingDefense build)
    {
        ownerBuild = build;
        ownerTrans = transform;
        childTrans = ownerTrans.GetChild(0);
        childTrans.rotation = childTrans.rotation * Quaternion.Euler(90f, 0, 0);
        DefenseInfo = build.DefenseLevelInfo;
        targetBhv = bhv;

        targetTrans = bhv.ModelTransform;
        move = true;
        childTrans.gameObject.GetComponentInChildren<PackedSprite>().PlayAnim(0);
        // Reference distance for the tilt in FixedUpdate, taken from where the object stands now,
        // before the last line of init moves it to the launch point.
        distanceToTarget = Vector3.Distance(transform.position, targetTrans.position);
        TragetPos = targetTrans.position;

        ownerTrans.position = build.transform.Find("model/building/fbx_airdefense_01/point").position;
    }

    private void FixedUpdate()
    {
        if (move)
        {
            float dis = 0f;
            float lookx = 0f;
            if (targetTrans == null)
            {
                ownerTrans.LookAt(TragetPos);
                // Upward pitch shrinks as the rocket closes in: 5 left of 20 gives 0.25 × 45 =
                // 11.25 degrees, and at the reference distance or beyond it is 45, clamped to 42.
                lookx = Mathf.Min(1f, (Vector3.Distance(ownerTrans.position, TragetPos)) / distanceToTarget) * 45;
                ownerTrans.rotation *= Quaternion.Euler(Mathf.Clamp(-lookx, -42f, 42f), 0f, 0f);
                dis = Vector3.Distance(ownerTrans.position, TragetPos);
            }
            else
            {
                ownerTrans.LookAt(targetTrans.position);
                lookx = Mathf.Min(1f, (Vector3.Distance(ownerTrans.position, targetTrans.position)) / distanceToTarget) * 45;
                ownerTrans.rotation *= Quaternion.Euler(Mathf.Clamp(-lookx, -42f, 42f), 0f, 0f);
                dis = Vector3.Distance(ownerTrans.position, targetTrans.position);
            }
            if (dis < 1f)
            {
                move = false;
                ownerTrans.position = new Vector3(1000, 1000, 1000);
                if (targetTrans != null)
                {
                    // Damage lands only if the target still exists, so a rocket flying to a stored
                    // position deals none.
                    targetBhv.BeAttack(DefenseInfo.HurtValue, ownerBuild.mBuildItemInfo.AKType);
                }
                UnityEngine.Object.Destroy(gameObject);
            }
            else
            {
                // Steps 10 units per second of step time but never more than the remaining
                // distance, so it cannot pass the target.
                ownerTrans.Translate(Vector3.forward * Mathf.Min(5 * Time.deltaTime * 2, dis));
            }
        }
    }

}
