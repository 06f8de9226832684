/*
 * Base for a unit's animation driver. The public calls pass through to abstract Do* hooks that
 * BhvAnim_Sprite and BhvAnim_Mesh implement, and Unity's Update runs DoUpdate every frame.
 * mAnimType holds the current animation, which the subclasses use to pick clips.
 */
using UnityEngine;

public abstract class BhvAnim : MonoBehaviour
{
    public enum EAnimType
    {
        Idle,
        Move,
        Attack,
        Count,
        Unknown,
    }

    protected EAnimType mAnimType;

    public Transform ModelTransform { get { return DoGetModelTransform(); } }
    
    protected abstract void DoInit();
    
    protected abstract void DoUpdate();
    
    protected abstract void DoPlayCurrentAnim();
    
    protected abstract Transform DoGetModelTransform();

    protected abstract void DoPlayJumpWallAnim();

    protected abstract void DoSetColor( Color color );

    protected abstract void DoPlayDieAnim();

    protected abstract void DoPlayRestAnim();

    protected float mAnimScale = 1;
    
    public float AnimScale { get { return mAnimScale; } set { mAnimScale = value; } }

    public void Init()
    {
        DoInit();
    }

    protected void Update()
    {
        DoUpdate();
    }

    /// <summary>
    /// Asking for the type that is already current does nothing, so a clip is not restarted on
    /// every call.
    /// </summary>
    public void ChangeAnimType( EAnimType type )
    {
        if ( type == mAnimType ) return;
            
        // Before switching to Attack, DoUpdate runs once more with the old type still set.
        if ( EAnimType.Attack == type )
        {
            Update();
        }
            
        mAnimType = type;
            
        PlayCurrentAnim();
    }
    
    protected void PlayCurrentAnim()
    {
        DoPlayCurrentAnim();
    }

    public void PlayJumpWallAnim()
    {
        DoPlayJumpWallAnim();
    }

    public void SetColor( Color color )
    {
        DoSetColor( color );
    }

    public void PlayDieAnim()
    {
        // Setting Unknown means a later ChangeAnimType to any real type is never skipped as a
        // repeat. The sprite driver also stops turning to face the camera while the type is
        // Unknown.
        mAnimType = EAnimType.Unknown;
        
        DoPlayDieAnim();
    }

    public void PlayRestAnim()
    {
        mAnimType = EAnimType.Unknown;
        
        DoPlayRestAnim();
    }
}
