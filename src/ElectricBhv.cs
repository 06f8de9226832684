/*
 * A short lightning bolt from a defense building to a unit. SetInfo deals all the damage at once
 * and draws the bolt. For the next 0.5 seconds each fixed step stretches the sprite to the
 * target's current position, after which the object destroys itself.
 */
using UnityEngine;

public class ElectricBhv : MonoBehaviour
{
    private BattleBhv mTarget;

    private Vector3 mTargetPos;
    
    private PackedSprite mSprite;
    
    private float mRemainTime = 0.5f;
    
    private void Start()
    {
        
    }
    
    private void FixedUpdate()
    {
        // Once the target is destroyed, Unity's null check makes this false, and the bolt keeps
        // pointing at the last known position.
        if ( mTarget != null )
        {
            mTargetPos = mTarget.ModelTransform.position;
        }
        
        CalcTransform();
        
        mRemainTime -= Time.deltaTime;
        
        if ( mRemainTime <= 0 )
        {
            Destroy( gameObject );
        }
    }

    public void SetInfo( BattleBhv bhv, BuildingDefense build )
    {
        mTarget = bhv;
        
        mTargetPos = mTarget.ModelTransform.position;
        
        mSprite = GetComponentInChildren<PackedSprite>();
        
        mSprite.PlayAnim( 0 );
        
        CalcTransform();
        
        // The damage is applied once, here. The rest of the lifetime is only visual.
        mTarget.BeAttack( build.DefenseLevelInfo.HurtValue, build.mBuildItemInfo.AKType );
        
        HelperTool.PlaySound( audio );
    }

    private void CalcTransform()
    {
        // The sprite's width is set to the distance from the bolt's origin to the target, and
        // CalcSize rebuilds it, so the bolt spans exactly that gap.
        mSprite.width = Vector3.Distance( transform.position, mTargetPos );

        mSprite.CalcSize();
        
        transform.LookAt(mTargetPos);
        // After LookAt, these two fixed rotations turn the sprite into the orientation its width
        // axis needs.
        transform.Rotate(0, -90, 0);
        transform.Rotate(90, 0, 0);
    }
}
