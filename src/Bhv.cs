using UnityEngine;
using System.Collections.Generic;

// EMonster is built from UIReference.cs, the copy with Breaker that the callers use.
#if false
public enum EMonster
{
    Soilder,
    Anagent,
    Stone,
    Phoenix,
    Troll,
    Count,
}
#endif


/// <summary>
/// Base for a unit that walks a path of grid nodes each fixed step and drives a sprite or mesh
/// animation component added at Init.
/// </summary>
public abstract class Bhv : MonoBehaviour, IBhv
{
    private static Point DEFAULT_POINT = new Point(-1, -1);

    /// <summary>
    /// Starts as (-1,-1) so GetPoint can tell that no grid cell has been worked out yet.
    /// </summary>
    private Point mCurrentPoint = DEFAULT_POINT;
    
    private bool mIsMoving;
    
    protected bool IsMoving
    {
        get { return mIsMoving; }
    }

    protected BhvAnim mAnim;
    
    protected PathFinder mPathFinder;
    
    public enum EModelType
    {
        Sprite,
        Mesh,  
    }
    
    protected List<PathFinderNode> mPath;
    
    public Transform ModelTransform { get { return mAnim.ModelTransform; } }

    public virtual bool CanJumpWall() { return false; }

    public virtual bool IsAirUnit() { return false; }

    public virtual float GetAttackRange() { return 0; }

    public Vector3 GetPosition() { return transform.position; }

    /// <summary>
    /// Computed lazily from the world position on first call; after that it changes only when a
    /// path node is reached, so mid-step it still reports the last node.
    /// </summary>
    public Point GetPoint()
    {
        if ( mCurrentPoint == DEFAULT_POINT )
        {
            mCurrentPoint = new Point( HelperTool.WorldPosiToMap50Corrd( transform.position ) );
        }
        
        return mCurrentPoint;
    }

    protected virtual void DoInit(){}

    protected virtual void DoUpdate(){}
    
    /// <summary>
    /// Movement runs before DoUpdate, so subclass logic sees this step's position and path.
    /// </summary>
    private void FixedUpdate()
    {
        UpdateMove();
        
        DoUpdate();
    }

    private void LateUpdate()
    {
    }

    public void Init( EModelType type )
    {
        mPathFinder = new PathFinder( this );

        switch ( type )
        {
        case EModelType.Sprite:
            mAnim = gameObject.AddComponent<BhvAnim_Sprite>();
            break;
            
        case EModelType.Mesh:
            mAnim = gameObject.AddComponent<BhvAnim_Mesh>();
            break;
                
        default:
            break;
        }
        
        // Init must be called with Sprite or Mesh; any other value leaves mAnim null and this call
        // throws.
        mAnim.Init();

        DoInit();
    }

    protected abstract float GetMoveLength();
    
    /// <summary>
    /// Moves at most GetMoveLength() toward the first node per fixed step. If the node is closer
    /// than that, the unit snaps onto it and drops it, so it never overshoots. Example: step 0.3
    /// with 0.2 left snaps and pops the node.
    /// </summary>
    private void UpdateMove()
    {
        if ( !mIsMoving ) return;
        
        if ( mPath == null ) return;
        
        if ( mPath.Count == 0 )
        {
            EndMove();

            return;
        }

        // Called on every step toward a wall node; the anim classes only restart the jump clip
        // when it is not already playing.
        if ( mPath[0].isWall )
        {
            mAnim.PlayJumpWallAnim();
        }
        
        Vector3 targetPos = mPath[0].WorldPos;
        
        // The unit is turned to face the node first because Translate moves along local forward.
        transform.LookAt( targetPos );

        float dis = Vector3.Distance( targetPos, transform.position );
        
        float moveLength = GetMoveLength();
        
        if ( moveLength < dis )
        {
            transform.Translate( Vector3.forward * moveLength );
        }
        else
        {
            mCurrentPoint = mPath[0].Pos;
            
            transform.position = targetPos;
            
            mPath.RemoveAt( 0 );
        }
    }

    protected void FindPath( Vector3 pos )
    {
    }

    /// <summary>
    /// A null path stops the unit and sets Idle; a non-null path, even an empty one, starts Move
    /// and ends on the next step.
    /// </summary>
    protected void MoveTo( Vector3 pos )
    {
        mPath = mPathFinder.FindPath_Pos( pos );
        
        if ( mPath == null )
        {
            EndMove();
        }
        else
        {
            BeginMove();
        }
    }
    
    /// <summary>
    /// targetBuild comes from the path finder and is returned even when no path was found.
    /// </summary>
    protected BuildingInfo MoveTo( List<BuildingInfo> list )
    {
        BuildingInfo targetBuild;
        
        mPath = mPathFinder.FindPath_Build( list, out targetBuild );
        
        if ( mPath == null )
        {
            EndMove();
        }
        else
        {
            BeginMove();
        }

        return targetBuild;
    }
    
    protected void StopMove()
    {
        EndMove();
    }
    
    private void BeginMove()
    {
        mIsMoving = true;

        mAnim.ChangeAnimType( BhvAnim.EAnimType.Move );
    }

    private void EndMove()
    {
        mIsMoving = false;

        mAnim.ChangeAnimType( BhvAnim.EAnimType.Idle );
    }

    /// <summary>
    /// Fades white to color and back over 2*time in total. Calls made while a blink is running are
    /// ignored until ColorBlinkComplete clears the flag.
    /// </summary>
    public void ColorBlink( Color color, float time = 0.5f )
    {
        if ( mIsColorBlink ) return;

        mIsColorBlink = true;
        
        iTween.ValueTo( gameObject, iTween.Hash( "from", Color.white, "to", color, "time", time, "onupdate", "ColorBlinkUpdate" ) );
        
        // The delay equals the first tween's time, so the return fade starts once the first one
        // ends.
        iTween.ValueTo( gameObject, iTween.Hash( "from", color, "to", Color.white, "time", time, "delay", time, "onupdate", "ColorBlinkUpdate", "oncomplete", "ColorBlinkComplete" ) );
    }
    
    private bool mIsColorBlink;
        
    private void ColorBlinkUpdate( Color color )
    {
        mAnim.SetColor( color );
    }

    private void ColorBlinkComplete()
    {
        mIsColorBlink = false;
    }
}
