/*
 * Drives a billboarded PackedSprite. It picks one of four diagonal facings from the unit's forward
 * vector relative to the camera, and it plays the clip for the current anim type and facing. It
 * can speed the sprite up or slow it down through AnimScale. On death it destroys the whole unit
 * and leaves a separate particle object behind.
 */
using UnityEngine;
    
public class BhvAnim_Sprite : BhvAnim
{
    private PackedSprite mSprite;

    protected enum EAnimDirection
    {
        LeftBack,
        LeftFront,
        RightBack,
        RightFront,
        Count,
    }

    private EAnimDirection mAnimDirection;

    /// <summary>
    /// The rows are indexed by EAnimType (Idle, Move, Attack) and the columns by EAnimDirection, in
    /// the same order as the enum.
    /// </summary>
    private static readonly string[,] sAnimNames
        = new string[,]
    {
        { "left_back_idle", "left_front_idle", "right_back_idle", "right_front_idle" },
        { "left_back_move", "left_front_move", "right_back_move", "right_front_move" },
        { "left_back_attack", "left_front_attack", "right_back_attack", "right_front_attack" },
    };

    protected override void DoInit()
    {
        mSprite = GetComponentInChildren<PackedSprite>();
        
        if ( null == mSprite )
        {
            Debug.LogError( "not found PackedSprite" );
        }
        
        PlayCurrentAnim();
        
        // Update runs right after the first clip starts so the facing is worked out at once, not
        // only on the next frame.
        Update();
    }

    protected override void DoUpdate()
    {
        // StepAnim advances the sprite by an extra deltaTime*(scale-1). For example, a scale of
        // 1.5 adds half a frame's time, so the animation runs 1.5 times as fast.
        if ( mAnimScale != 1 )
        {
            mSprite.StepAnim( Time.deltaTime * ( mAnimScale - 1 ) );
        }
        
        // While attacking, the facing is frozen until the clip ends and Idle takes over.
        if ( mAnimType == EAnimType.Attack )
        {
            if ( !mSprite.IsAnimating() )
            {
                ChangeAnimType( EAnimType.Idle );
            }
        }
        else if ( mAnimType != EAnimType.Unknown )
        {
            // The sprite copies the camera's rotation, so it always faces the screen.
            mSprite.transform.rotation = Camera.main.transform.rotation;
            
            // a points from the camera to the unit and b is the unit's forward. A positive dot
            // product means the unit faces away from the camera (a Back clip). The sign of the
            // cross product's y component then picks the left or right side.
            Vector3 a = transform.position - Camera.main.transform.position;
            
            Vector3 b = transform.forward;
            
            if ( Vector3.Dot( a, b ) > 0 )
            {
                if ( Vector3.Cross( a, b ).y > 0 )
                {
                    ChangeAnimDirection( EAnimDirection.RightBack );
                }
                else
                {
                    ChangeAnimDirection( EAnimDirection.LeftBack );
                }
            }
            else
            {
                if ( Vector3.Cross( a, b ).y > 0 )
                {
                    ChangeAnimDirection( EAnimDirection.LeftFront );
                }
                else
                {
                    ChangeAnimDirection( EAnimDirection.RightFront );
                }
            }
        }
    }

    protected void ChangeAnimDirection( EAnimDirection dir )
    {
        // The clip restarts only when the facing really changes, so the animation is not reset on
        // every frame.
        if ( dir == mAnimDirection ) return;
            
        mAnimDirection = dir;
            
        PlayCurrentAnim();
    }

    protected override void DoPlayCurrentAnim()
    {
        mSprite.PlayAnim( sAnimNames[(int)mAnimType,(int)mAnimDirection] );
    }

    protected override Transform DoGetModelTransform()
    {
        return mSprite.transform;
    }

    protected override void DoPlayJumpWallAnim()
    {
        if ( !mSprite.animation.isPlaying )
        {
            mSprite.animation.Play();
        }
    }

    protected override void DoSetColor( Color color )
    {
        mSprite.Color = color;
    }

    protected override void DoPlayDieAnim()
    {
        // Unity carries out Destroy at the end of the frame, so ModelTransform can still be read
        // below.
        Destroy( gameObject );
        
        GameObject go = Instantiate( ArmyManager.instance.deathParticle ) as GameObject;
        
        go.transform.position = ModelTransform.position;

        // The particle is parented to ArmyManager, not to the unit, so it outlives the destroyed
        // unit. DeadBhv later removes it.
        go.transform.parent = ArmyManager.instance.transform;
        
        DeadBhv bhv = go.AddComponent<DeadBhv>();
        
        bhv.PlayParticle();
    }

    protected override void DoPlayRestAnim()
    {
        // nothing
    }
}
