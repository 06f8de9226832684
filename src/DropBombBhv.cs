/*
 * A bomb dropped from the air onto a building. SetTargetPos caches the transforms, aims once and
 * starts the flight. FixedUpdate then moves the bomb straight at 5 units per second. Within 0.5 of
 * the target it triggers the building's hit effect, area damage and an explosion particle, then
 * destroys itself.
 */
using UnityEngine;

public class DropBombBhv : MonoBehaviour
{
    public BuildingInfo TargetBuildInfo;//要攻击的房子

    public TroopBattleInfo battleInfo;  //造成的伤害
    public TroopDescribeInfo describeInfo; // 伤害类型

    private float distanceToTarget;//飞行总距离
    private bool move = false;//是否开始移动
    private Vector3 targetPos = new Vector3();//投弹位置

    private Transform ownerTrans;//自己的Transform
    private Transform childTrans;//自己的ChildModelTransform
    //设置投弹位置
    public void SetTargetPos(Vector3 pos)
    {
        ownerTrans = transform;
        childTrans = ownerTrans.GetChild(0);
        targetPos = pos;
        move = true;
        distanceToTarget = Vector3.Distance(transform.position, targetPos);
        GetComponentInChildren<PackedSprite>().PlayAnim(0);
        // The bomb is aimed only here, so it flies in a straight line and the later Translate
        // calls follow this heading.
        ownerTrans.LookAt(targetPos);
    }

    private void FixedUpdate()
    {
        // Nothing runs until SetTargetPos has set move, which also makes sure ownerTrans and
        // childTrans are assigned.
        if (move)
        {
            childTrans.LookAt(Camera.main.transform);
           
            float tempDis = Vector3.Distance(ownerTrans.position, targetPos);
            if (tempDis < 0.5f)
            {
                move = false;
                TargetBuildInfo.BuildingControl.PlayBeAttackParticle();
                // The area damage is centred on the bomb, not on the building, with the radius set
                // by GameDefine.AIRSHIP_ATTACK_RANGE.
                ArmyManager.instance.ArmyAOE(ownerTrans.position, GameDefine.AIRSHIP_ATTACK_RANGE, battleInfo.AKValue, describeInfo.AKType);
                GameObject particle = HelperTool.NewGameObject("Particles/building_cannon_explode");
                particle.transform.parent = ArmyManager.instance.transform;
                particle.gameObject.transform.position = ownerTrans.position;
                particle.GetComponent<ParticleSystem>().Play();
                // The explosion particle is destroyed after 3 seconds, whatever its own lifetime.
                Destroy(particle, 3);
                HelperTool.PlaySound(particle.audio);
                Destroy(gameObject);
                return;
            }

            // Taking the smaller of the two values stops the bomb from passing the point on its
            // last step.
            ownerTrans.Translate(Vector3.forward * Mathf.Min(5 * Time.deltaTime, tempDis));
        }
    }
}
