/*
 * Drives a tower arrow. Once init supplies a BattleBhv target and the firing BuildingDefense, each
 * physics step turns the arrow toward the target and moves it forward. Within one unit it applies
 * the defense's damage and destroys itself. If the target's transform is gone, it flies to the
 * position recorded at init and lands without damage.
 */
using UnityEngine;

public class TowerArrowBhv : MonoBehaviour
{
    float distanceToTarget;
    /// <summary>
    /// Stays false until init runs, so FixedUpdate does nothing for an arrow that was never aimed.
    /// </summary>
    bool move = false;
    Transform ownerTrans;
    Transform childTrans;
    Transform targetTrans;
    Vector3 TragetPos;
    public BuildingLevelConfig.DefenseLevelInfo DefenseInfo;
    public BuildingConfig.BuildingInfo buildInfo;

    public BattleBhv targetBhv;

    void Start ()
    {
        ownerTrans = transform;
        childTrans = ownerTrans.GetChild(0);

        childTrans.rotation = childTrans.rotation * Quaternion.Euler(90, 0, 0);  
    }

    public void init(BattleBhv bhv,BuildingDefense build)
    {
        DefenseInfo = build.DefenseLevelInfo;
        buildInfo = build.mBuildItemInfo;
        targetBhv = bhv;
        targetTrans = bhv.ModelTransform;
        move = true;
        GetComponentInChildren<PackedSprite>().PlayAnim(0);
        distanceToTarget = Vector3.Distance(transform.position, targetTrans.position);
        // This fallback is taken once and not refreshed while the target lives.
        TragetPos = targetTrans.position;
    }

    void FixedUpdate ()
    {
        if(move)
        {
            float dis = 0f;
            float yCor = 0f;
            // A destroyed Unity Transform compares equal to null, so this branch also covers a
            // target killed while the arrow is in flight.
            if(targetTrans == null)
            {
                ownerTrans.LookAt(TragetPos);
                yCor = Mathf.Min(1f, Vector3.Distance(ownerTrans.position, TragetPos) / distanceToTarget) * 45;
                dis = Vector3.Distance(ownerTrans.position, TragetPos);
            }
            else
            {
                ownerTrans.LookAt(targetTrans.position);

                yCor = Mathf.Min(1f, Vector3.Distance(ownerTrans.position, targetTrans.position) / distanceToTarget) * 45;

                dis = Vector3.Distance(ownerTrans.position, targetTrans.position);
            }

            if(dis < 1)
            {
                move = false;
                // The arrow is moved far away before Destroy, because Destroy only takes effect at
                // the end of the frame.
                ownerTrans.position = new Vector3(1000,1000,1000);

                if(targetTrans != null)
                {
                    targetBhv.BeAttack(DefenseInfo.HurtValue,buildInfo.AKType);
                }
                Destroy(gameObject);
            }
            else
                ownerTrans.Translate(Vector3.forward * Mathf.Min(5 * Time.deltaTime * 2, dis));
        }
    }
}
