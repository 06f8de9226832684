/*
 * Controls a monster that wanders around a fixed anchor, BuildingPos. It starts in Rest. Active
 * switches it to Idle and starts a loop that picks a random point within 5 units of the anchor,
 * walks there, waits until UpdateState sees the movement end and sets Idle, then pauses 2 seconds.
 * Rest stops that loop and the current move. A health bar is built on the first ShowBloodBar and
 * afterwards only shown or hidden.
 */
using UnityEngine;
using System.Collections;

public class MonsterNpcBhv : Bhv
{
    private enum STATE
    {
        Idle,
        Move,
        Rest,
    }

    private static readonly float NORMAL_SPEED = 15f;
    private static readonly float MOVE_RADIOUS = 5f;

    private STATE mState;
    private Vector3 mBuildingPos;
    public Vector3 BuildingPos { get { return mBuildingPos; } set { mBuildingPos = value; } }
    private BeastDescribeInfo mDescInfo;
    public BeastDescribeInfo DescInfo { get { return mDescInfo; } set { mDescInfo = value; } }

    private ArmyManager.WARBLOOD mWarBlood;

    protected override void DoInit()
    {
        // The model is raised by the configured height, then the monster is put to rest, so it
        // stays inactive until Active is called.
        ModelTransform.localPosition = new Vector3(0f, DescInfo.Height, 0f);
        Rest();
    }

    protected override void DoUpdate()
    {
        UpdateState();
    }

    protected override float GetMoveLength()
    {
        // At 15 × 0.125 the monster covers 1.875 units per second, so a 0.02 s frame gives 0.0375.
        return Time.deltaTime * NORMAL_SPEED * 0.125f;
    }

    public override bool IsAirUnit()
    {
        return DescInfo.AirUnit;
    }

    /// <summary>
    /// The loop runs until Rest or destruction stops coroutines. When a random point is rejected,
    /// the state stays Idle, so the wait ends at once and the next try comes 2 seconds later.
    /// </summary>
    private IEnumerator AILogic_Normal()
    {
        yield return new WaitForSeconds(1f);

        while (true)
        {
            RandomMove();
            yield return WaitForIdle();
            yield return new WaitForSeconds(2f);
        }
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
                mAnim.ChangeAnimType(BhvAnim.EAnimType.Idle);
                break;
            case STATE.Move:
                break;
            case STATE.Rest:
                mAnim.PlayRestAnim();
                break;
        }
    }

    private void RandomMove()
    {
        // The offset lies within a disc of radius 5, laid flat on the x-z plane around the anchor.
        Vector2 dif = Random.insideUnitCircle * MOVE_RADIOUS;
        Vector3 target = BuildingPos + new Vector3(dif.x, 0f, dif.y);
        if (!IsAirUnit())
        {
            // This check applies to ground units only. The target cell must lie inside SFS_Map
            // (GetUpperBound is the last valid index) and hold 1 or 2; otherwise no move is made
            // this round.
            MAP_CORRD gp = HelperTool.WorldPosiToMap50Corrd(target);
            byte[,] map = BuildingManager.instance.SFS_Map;
            if (gp.x < 0 || gp.x > map.GetUpperBound(0) || gp.y < 0 || gp.y > map.GetUpperBound(1))
            {
                return;
            }
            byte rt = BuildingManager.instance.SFS_Map[gp.x, gp.y];
            if (rt == 0 || rt > 2)
            {
                return;
            }
        }
        MoveTo(target);
        ChangeState(STATE.Move);
    }

    public void Rest()
    {
        // Stopping coroutines first ends the wandering loop and any pending WaitForIdle before the
        // move is halted.
        StopAllCoroutines();
        StopMove();
        ChangeState(STATE.Rest);
    }

    public void Active()
    {
        // Only a resting monster can be activated, which keeps a second wandering loop from
        // starting.
        if (mState != STATE.Rest)
        {
            return;
        }
        ChangeState(STATE.Idle);
        StartCoroutine(AILogic_Normal());
    }

    public void ShowBloodBar(float percent)
    {
        // The bar is instantiated once, parented to the monster at HPHeight and turned toward the
        // camera. Its slider and background are sized from HPLength, and the slider is shifted by
        // HPLength × −0.005, e.g. −0.5 for a length of 100.
        if (mWarBlood == null)
        {
            mWarBlood = new ArmyManager.WARBLOOD();
            mWarBlood.tf = (GameObject.Instantiate(Resources.Load("GameObject/UI/Other/WarBlood")) as GameObject).transform;
            mWarBlood.children = HelperTool.GetChildrenTransform(mWarBlood.tf, true);
            mWarBlood.blood_tf = HelperTool.FindChildTransform(mWarBlood.children, "Slider");
            mWarBlood.blood_silder = mWarBlood.blood_tf.GetComponent<UISlider>();
            mWarBlood.fw_tf = mWarBlood.blood_silder.foreground;
            mWarBlood.fw_sprite = mWarBlood.fw_tf.GetComponent<UISprite>();
            mWarBlood.bg_tf = HelperTool.FindChildTransform(mWarBlood.children, "Background");
            mWarBlood.bg_sprite = mWarBlood.bg_tf.GetComponent<UISprite>();
            mWarBlood.tf.parent = this.transform;
            mWarBlood.tf.localPosition = new Vector3(0, mDescInfo.HPHeight, 0f);
            mWarBlood.tf.gameObject.AddComponent<AutoFaceCamera>();
            mWarBlood.blood_silder.fullSize = new Vector2(mDescInfo.HPLength, mWarBlood.blood_silder.fullSize.y);
            mWarBlood.bg_tf.localScale = new Vector2(mDescInfo.HPLength, mWarBlood.bg_tf.localScale.y);
            mWarBlood.blood_tf.localPosition = new Vector3(mDescInfo.HPLength * (-0.005f), 0, 0);
            mWarBlood.blood_silder.ForceUpdate();
        }
        else
        {
            mWarBlood.blood_tf.gameObject.SetActiveRecursively(true);
        }

        mWarBlood.blood_silder.sliderValue = percent;
    }

    public void HideBloodBar()
    {
        // Before the first ShowBloodBar there is no bar, so nothing happens. Otherwise only the
        // slider object is deactivated, and ShowBloodBar turns it back on.
        if (mWarBlood != null)
        {
            mWarBlood.blood_tf.gameObject.SetActiveRecursively(false);
        }
    }
}
