/*
 * Moves a villager NPC between buildings. In the main or visit scene it walks at normal speed to
 * two randomly chosen buildings, pausing 2 seconds after each, then goes to the castle and asks
 * NpcManager to remove it. In any other scene it walks at war speed straight to the castle and is
 * removed. Each MoveTo sets the Move state; when movement stops, UpdateState turns the NPC toward
 * the building and back to Idle, which is what WaitForIdle waits for.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NpcBhv : Bhv
{
    private enum STATE
    {
        Idle,
        Move,
    }

    private static readonly int VISIT_BUILDING_COUNT = 2;
    private static readonly float NORMAL_SPEED = 15f;
    /// <summary>
    /// GetMoveLength scales these by 0.125, giving 1.875 units per second normally and 7.5 during
    /// war.
    /// </summary>
    private static readonly float WAR_SPEED = 60f;

    private float mSpeed;
    private STATE mState;
    private BuildingInfo mTargetBuilding;           //目标建筑物
    private Vector3 mTargetBuildingPos;             //目的地


    protected override void DoInit()
    {
        if (SceneMain.instance.SceneState == SceneMain.SCENE_STATE.Main_Scene || SceneMain.instance.SceneState == SceneMain.SCENE_STATE.Visit_State)
        {
            mSpeed = NORMAL_SPEED;
            StartCoroutine(AILogic_Normal());
        }
        else
        {
            mSpeed = WAR_SPEED;
            StartCoroutine(AILogic_War());
        }
    }

    protected override void DoUpdate()
    {
        UpdateState();
    }

    protected override float GetMoveLength()
    {
        return Time.deltaTime * mSpeed * 0.125f;
    }

    private IEnumerator AILogic_Normal()
    {
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < VISIT_BUILDING_COUNT; ++i)
        {
            RandomMove();
            yield return WaitForIdle();
            yield return new WaitForSeconds(2f);
        }
        //移动到城堡公用区
        BuildingInfo building = BuildingManager.instance.GetCastle( );
        // Without a castle the NPC skips this walk and is removed right away.
        if (building != null)
        {
            MoveTo(building);
            yield return WaitForIdle();
            yield return new WaitForSeconds(2f);
        }
       
        // RemoveNpc destroys this object, which also ends this coroutine.
        NpcManager.Instance.RemoveNpc(this);
    }

    private IEnumerator AILogic_War()
    {
        yield return new WaitForSeconds(0.5f);

        BuildingInfo castle = BuildingManager.instance.GetCastle();
        if (castle != null)
        {
            MoveTo(castle);
            yield return WaitForIdle();
        }

        NpcManager.Instance.RemoveNpc(this);
    }

    private Coroutine WaitForIdle()
    {
        return StartCoroutine(WaitForIdleCoroutine());
    }

    private IEnumerator WaitForIdleCoroutine()
    {
        while (mState != STATE.Idle)
        {
            yield return 0;
        }
    }

    private void UpdateState()
    {
        switch (mState)
        {
            case STATE.Idle:
                break;
            case STATE.Move:
                if (!IsMoving)
                {
                    //朝向目标建筑
                    Vector3 targetPos = mTargetBuildingPos;
                    // Using the NPC's own height limits LookAt to a turn about the vertical axis.
                    targetPos.y =  transform.position.y;
                    this.transform.LookAt(targetPos);
                    ChangeState(STATE.Idle);
                }
                break;
        }
    }

    private void ChangeState(STATE state)
    {
        mState = state;
        switch (mState)
        {
            case STATE.Idle:
                // Clearing the target on Idle means OnBuildingMove only reacts while a walk is in
                // progress.
                mTargetBuilding = null;
                mTargetBuildingPos = Vector3.zero;
                break;
            case STATE.Move:
                break;
        }
    }

    private void RandomMove()
    {
        List<BuildingInfo> list = BuildingManager.instance.GetAllBuildings();
        List<BuildingInfo> targetList = new List<BuildingInfo>();
        foreach (BuildingInfo buildingInfo in list)
        {
            // Walls, mines and building ID 1 (the castle) are excluded. If nothing remains, the
            // villager stays where it is.
            if (buildingInfo.Info.BuildingClass == BUILDING_TYPE.Wall
                || buildingInfo.Info.BuildingClass == BUILDING_TYPE.Mine
                || buildingInfo.Building_ID == 1)
            {
                continue;
            }
            targetList.Add(buildingInfo);
        }
        // With no candidates the state stays Idle, so the caller's WaitForIdle returns at once.
        if (targetList.Count == 0)
        {
            return;
        }
        int index = Random.Range(0, targetList.Count);
        BuildingInfo building = targetList[index];
        MoveTo(building);
    }

    /// <summary>
    /// Picks the exact spot to walk to. The castle gets NpcManager's fixed door offset, a building
    /// with attack points gets one of them at random, and any other building has its position
    /// jittered by up to one unit in x and z. mTargetBuildingPos keeps the building's own position
    /// for the final facing.
    /// </summary>
    private void MoveTo(BuildingInfo building)
    {
        mTargetBuilding = building;
        mTargetBuildingPos = building.BuildingTF.position;

        Vector3 target = mTargetBuildingPos;

        if (building.Building_ID == 1)
        {
            target += NpcManager.CASTLE_DOOR;
        }
        else
        {
            List<Transform> attackPointList = building.BuildingControl.AttackPointList;
            if (attackPointList.Count == 0)
            {
                Vector2 circle = Random.insideUnitCircle;
                target.x += circle.x;
                target.z += circle.y;
            }
            else
            {
                int index = Random.Range(0, attackPointList.Count);
                Transform attackPoint = attackPointList[index];
                target = attackPoint.position;
            }
        }
        // This call goes to the base class overload that takes a world position.
        MoveTo(target);
        ChangeState(STATE.Move);
    }

    private IEnumerator Wait(float time)
    {
        yield return new WaitForSeconds(time);
        ChangeState(STATE.Idle);
    }

    public void OnBuildingMove(BuildingBase building)
    {
        // Running MoveTo again recomputes the destination from the building's new position.
        if (mState == STATE.Move && mTargetBuilding.BuildingControl == building)
        {
            MoveTo(mTargetBuilding);
        }
    }
}
