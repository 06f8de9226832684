/*
 * A projectile flies toward a building. SetTargetPos picks a randomly offset landing point and
 * starts the flight. Each fixed step the projectile re-aims, moves up to 5 units per second, and
 * applies the hit once it is within 0.5 of the point. Two battle IDs change how it looks in
 * flight.
 */
using UnityEngine;

public class BowArrowBhv : MonoBehaviour
{
    public BuildingInfo TargetBuildInfo;//箭的目标房子信息

    public TroopBattleInfo battleInfo;  // 造成的伤害信息
    public TroopDescribeInfo desInfo;   // 伤害类型

    private float distanceToTarget;//飞行总距离
    private bool move = false;//是否开始移动
    private Vector3 targetPos = new Vector3();//箭落下的位置

    private Transform ownerTrans;//自己的Transform
    private Transform childTrans;//自己的ChildModelTransform

    private void Start()
    {
        ownerTrans = transform;
        childTrans = ownerTrans.GetChild(0);
        //调整方位使长轴与地平面平行
        childTrans.rotation = childTrans.rotation * Quaternion.Euler(90f, 0f, 0f);
        
    }
    //传送目的地坐标
    public void SetTargetPos(Vector3 pos)
    {
        //调整箭落地的坐标位置
        targetPos = pos + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(0.2f, 0.5f), Random.Range(-0.5f, 0.5f));
        move = true;
        //获取总距离
        distanceToTarget = Vector3.Distance(transform.position, targetPos);
        GetComponentInChildren<PackedSprite>().PlayAnim(0);
    }

    private void FixedUpdate()
    {
        if (move)
        {
            ownerTrans.LookAt(targetPos);
            // For ID 2 the arrow is pitched up in proportion to the share of the distance left. It
            // starts at 20 degrees and reaches about 10 degrees halfway. Translate then follows
            // this tilted forward, so the flight curves.
            if (battleInfo.ID == 2)
            {
                float rotationValue = Mathf.Min(1f, Vector3.Distance(ownerTrans.position, targetPos) / distanceToTarget) * 20f;
                ownerTrans.rotation *= Quaternion.Euler(Mathf.Clamp(-rotationValue, -42f, 42f), 0, 0);
            }

            float tempDis = Vector3.Distance(ownerTrans.position, targetPos);
            if (tempDis < 0.5f)
            {
                move = false;
                TargetBuildInfo.BuildingControl.PlayBeAttackParticle();
                TargetBuildInfo.BuildingControl.BeAttacked(battleInfo.AKValue, desInfo.AKType);
                Destroy(gameObject);
                return;
            }

            // Taking the smaller of the two values keeps the step from going past the point. At 5
            // units per second and 0.02 s, the step is 0.1.
            ownerTrans.Translate(Vector3.forward * Mathf.Min(5 * Time.deltaTime, tempDis));

            //旋转使飞行方向与箭头平行
            if (battleInfo.ID == 7)
            {
                // For ID 7 the model child turns toward the camera instead of along the flight
                // line.
                childTrans.localRotation = Quaternion.LookRotation(ownerTrans.InverseTransformDirection(Camera.main.transform.position - childTrans.position));
            }
        }
    }
}
