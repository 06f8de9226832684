/*
 * Drives a 3D model. Clips are chosen by the current anim type, and the wall jump uses a second
 * Animation on "modelParent". Tinting is done through every child renderer of the model. Death
 * spawns particles, and for some monster IDs it also swaps the model for a die prefab. The
 * component then removes itself and the BattleBhv.
 */
using UnityEngine;

public class BhvAnim_Mesh : BhvAnim
{
    Animation mJumpAnim;

    Animation mMeshAnim;
    
    Renderer[] mRenderers;
    
    private static readonly string[] sAnimNames
        = new string[] { "idle", "move", "attack" };

    protected override void DoInit()
    {
        // The jump animation sits on "modelParent", while the model's clips sit on its "model"
        // child. Both objects must exist.
        var modelParent = transform.Find( "modelParent" );
        
        mJumpAnim = modelParent.animation;
        
        mMeshAnim = modelParent.Find( "model" ).GetComponent<Animation>();

        if ( null == mMeshAnim )
        {
            Debug.LogError( "not found MeshAnim" );
        }

        // The renderers are cached once here so that DoSetColor can tint them without searching
        // each time.
        mRenderers = mMeshAnim.GetComponentsInChildren<Renderer>();
        
        PlayCurrentAnim();
    }

    protected override void DoUpdate()
    {
        // An attack clip plays once. When it stops, the unit goes back to Idle, and no other type
        // needs handling here.
        if ( mAnimType == EAnimType.Attack )
        {
            if ( !mMeshAnim.isPlaying  )
            {
                ChangeAnimType( EAnimType.Idle );
            }
            
            return;
        }
    }

    protected override void DoPlayCurrentAnim()
    {
        // The enum value is used as the index: Idle 0 gives "idle", Move 1 gives "move", and
        // Attack 2 gives "attack".
        mMeshAnim.Play( sAnimNames[(int)mAnimType] );
    }

    protected override Transform DoGetModelTransform()
    {
        return mMeshAnim.transform;
    }

    protected override void DoPlayJumpWallAnim()
    {
        // Called on every movement step toward a wall node, so the clip is started only when it is
        // not already playing.
        if ( !mJumpAnim.isPlaying )
        {
            mJumpAnim.Play();
        }
    }

    protected override void DoSetColor( Color color )
    {
        foreach ( var rend in mRenderers )
        {
            // In Unity, reading Renderer.material gives this renderer its own material instance,
            // so the tint does not reach other units that share the material.
            rend.material.color = color;
        }
    }

    protected override void DoPlayDieAnim()
    {
        // The generic death particle is parented to the unit, 0.7 up from its origin.
        GameObject die = Instantiate( Resources.Load( "Particles/myth_dead" ) ) as GameObject;
        die.transform.parent = transform;
        die.transform.localPosition = new Vector3( 0, 0.7f, 0 );
        
        BattleBhv bhv = GetComponent<BattleBhv>();
        // For Stone and Phoenix the live model is replaced by a die prefab. Stone's prefab takes
        // the model's local position, and Phoenix's sits at the origin. Every other ID plays the
        // model's own "die" clip.
        switch ( (EMonster)bhv.DescInfo.ID )
        {
        case EMonster.Stone:
        {
            GameObject go = Instantiate( Resources.Load( "GameObject/monster/Monster02_Die" ) ) as GameObject;
            go.transform.parent = transform;
            go.transform.localPosition = mMeshAnim.transform.localPosition;
            go.transform.localRotation = Quaternion.identity;
            Destroy( mMeshAnim.gameObject );
        }
            break;
        case EMonster.Phoenix:
        {
            GameObject go = Instantiate( Resources.Load( "GameObject/monster/Monster03_Die" ) ) as GameObject;
            go.transform.parent = transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            Destroy( mMeshAnim.gameObject );
        }
            break;
            
        default:
            mMeshAnim.Play( "die" );
            break;
        }
        
        // Only the components are removed, so the GameObject and its death visuals stay in the
        // scene.
        Destroy( bhv );
        Destroy( this );
    }

    protected override void DoPlayRestAnim()
    {
        mMeshAnim.Play( "rest" );
    }
}
