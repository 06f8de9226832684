/*
 * Animates a ranged attack's projectile from a battle unit to its target and resolves the hit.
 * Init copies the attacker's info, camp and soldier type, then starts a 0.5 second linear iTween
 * move whose path depends on the troop or monster kind. When the tween ends, iTween calls
 * OnComplete on this object. OnComplete spreads area damage for airships and phoenixes, adds a
 * burst effect for stones, and otherwise hits the single target if it is still alive; every branch
 * destroys the projectile.
 */
using UnityEngine;

public class ArcherArrow : MonoBehaviour
{
    /// <summary>
    /// Attacker data copied in Init and read again in OnComplete, which uses these copies instead
    /// of querying the attacker after the flight.
    /// </summary>
    TroopDescribeInfo mDescInfo = null;
    TroopBattleInfo mBattleInfo = null;
    BattleBhv.ECamps mCamps;
    BattleBhv.ESoldierType mSoldierType = BattleBhv.ESoldierType.Normal;
    IAttackable mTarget = null;
    PackedSprite mPackedSprite = null;

    public void Init( BattleBhv bhv, IAttackable target )
    {
        mDescInfo = bhv.DescInfo;
        mBattleInfo = bhv.BattleInfo;
        mCamps = bhv.Camps;
        mSoldierType = bhv.SoldierType;
        mTarget = target;
        mPackedSprite = gameObject.GetComponentInChildren<PackedSprite>();

        if ( mPackedSprite != null )
            mPackedSprite.PlayAnim( 0 );

        if ( mSoldierType == BattleBhv.ESoldierType.Normal )
        {
            // Target positions are read once, when each tween hash is built, so the projectile
            // flies to where the target stood at launch even if it moves.
            switch ( (TROOPENUM)bhv.DescInfo.ID )
            {
                case TROOPENUM.ARCHER:
                    // Two-point path for the arc: the first point is halfway between shooter and
                    // target, raised 1 unit. For example, a shooter at (0,0,0) and a target at
                    // (4,0,0) give (2,1,0), then (4,0,0).
                    iTween.MoveTo( gameObject, iTween.Hash( "path", new Vector3[]{ Vector3.Lerp( bhv.ModelTransform.position,
                                                                                                  mTarget.GetSpritePosition(),
                                                                                                  0.5f ) + new Vector3(0.0f, 1.0f, 0.0f),
                                                                                    mTarget.GetSpritePosition() }, 
                                                            "time", 0.5f, 
                                                            "orienttopath", true,
                                                            "easetype", iTween.EaseType.linear,
                                                            "oncomplete", "OnComplete" ) );
                    break;
                case TROOPENUM.AIRSHIP:
                    // Airship shots head to the attacker's own transform position rather than the
                    // target and face the camera while falling; the impact there becomes area
                    // damage in OnComplete.
                    mPackedSprite.gameObject.AddComponent<AutoFaceCamera>();

                    iTween.MoveTo( gameObject, iTween.Hash( "position", bhv.transform.position,
                                                            "time", 0.5f,
                                                            "orienttopath", true,
                                                            "easetype", iTween.EaseType.linear,
                                                            "oncomplete", "OnComplete" ) );
                    break;
                case TROOPENUM.DRAGON:
                    iTween.MoveTo( gameObject, iTween.Hash( "position", mTarget.GetSpritePosition(),
                                                            "time", 0.5f, 
                                                            "orienttopath", true, 
                                                            "easetype", iTween.EaseType.linear, 
                                                            "oncomplete", "OnComplete" ) );
                    // The dragon's projectile also plays its particle system during the flight.
                    gameObject.GetComponentInChildren<ParticleSystem>().Play();
                    break;
                default:
                    iTween.MoveTo( gameObject, iTween.Hash( "position", mTarget.GetSpritePosition(), 
                                                            "time", 0.5f, 
                                                            "orienttopath", true, 
                                                            "easetype", iTween.EaseType.linear, 
                                                            "oncomplete", "OnComplete" ) );
                    break;
            }
        }
        else
        {
            // Every non-normal soldier type, monsters included, uses the same straight flight to
            // the target's sprite position.
            iTween.MoveTo( gameObject, iTween.Hash( "position", mTarget.GetSpritePosition(), 
                                                    "time", 0.5f,
                                                    "orienttopath", true,
                                                    "easetype", iTween.EaseType.linear,
                                                    "oncomplete", "OnComplete" ) );
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// Invoked by name by iTween through the oncomplete key when the move ends; the object's final
    /// position is the impact point for every effect and AOE below.
    /// </summary>
    void OnComplete()
    {
        if ( mSoldierType == BattleBhv.ESoldierType.Normal )
        {
            TROOPENUM type = (TROOPENUM)mDescInfo.ID;

            switch ( type )
            {
                case TROOPENUM.AIRSHIP:
                    // An invader's blast hits buildings and ground defenders, while a defender's
                    // blast hits ground invaders only; any other camp value deals no damage, but
                    // the explosion still plays.
                    switch ( mCamps )
                    {
                        case BattleBhv.ECamps.Invader:
                            BuildingManager.instance.ArmyAOE( transform.position, mDescInfo.AKRange, mBattleInfo.AKValue, mDescInfo.AKType );
                            ArmyManager.instance.MakeAoe( transform.position, mDescInfo.AKRange, mBattleInfo.AKValue, mDescInfo.AKType, BattleBhv.ECamps.Defender, ArmyManager.EAoeType.Ground );
                            break;
                        case BattleBhv.ECamps.Defender:
                            ArmyManager.instance.MakeAoe( transform.position, mDescInfo.AKRange, mBattleInfo.AKValue, mDescInfo.AKType, BattleBhv.ECamps.Invader, ArmyManager.EAoeType.Ground );
                            break;
                    }


                    // The explosion is parented under the army manager so it outlives this
                    // projectile, and it is removed after 3 seconds.
                    ParticleSystem boom = HelperTool.NewGameObject( "Particles/building_cannon_explode" ).GetComponent<ParticleSystem>();
                    boom.transform.parent = ArmyManager.instance.transform;
                    boom.transform.position = transform.position;
                    boom.Play();

                    HelperTool.PlaySound( boom.audio );

                    Destroy( boom.gameObject, 3f );
                    Destroy( gameObject );
                    // Returning skips the single-target hit at the end, so the AOE is the only
                    // damage.
                    return;
            }
        }
        else
        {
            switch ( (EMonster)mDescInfo.ID )
            {
                case EMonster.Stone:

                    {
                        GameObject eftGameObj = Instantiate( ArmyManager.instance.StoneEffect ) as GameObject;
                        eftGameObj.transform.parent = ArmyManager.instance.transform;
                        eftGameObj.transform.position = transform.position;
                        ParticleSystem particleSys = eftGameObj.GetComponent<ParticleSystem>();
                        particleSys.Play();
                        // Stone only adds a visual burst, kept for one particle lifetime; the
                        // break then falls through to the single-target hit below.
                        Destroy( eftGameObj, particleSys.startLifetime );
                    }
                    break;

                case EMonster.Phoenix:

                    {
                        GameObject eftGameObj = Instantiate( ArmyManager.instance.PhoenixEffect ) as GameObject;
                        eftGameObj.transform.parent = ArmyManager.instance.transform;
                        eftGameObj.transform.position = transform.position;
                        ParticleSystem particleSys = eftGameObj.GetComponent<ParticleSystem>();
                        particleSys.Play();
                        Destroy( eftGameObj, particleSys.startLifetime );

                        Vector3 ppp = transform.position;
                        // The phoenix blast is centred on the ground directly under the impact
                        // point and uses the All AOE type.
                        ppp.y = 0f;

                        switch ( mCamps )
                        {
                            case BattleBhv.ECamps.Invader:
                                BuildingManager.instance.ArmyAOE( ppp, mDescInfo.AKRange, mBattleInfo.AKValue, mDescInfo.AKType );
                                ArmyManager.instance.MakeAoe( ppp, mDescInfo.AKRange, mBattleInfo.AKValue, mDescInfo.AKType, BattleBhv.ECamps.Defender, ArmyManager.EAoeType.All );
                                break;
                            case BattleBhv.ECamps.Defender:
                                ArmyManager.instance.MakeAoe( ppp, mDescInfo.AKRange, mBattleInfo.AKValue, mDescInfo.AKType, BattleBhv.ECamps.Invader, ArmyManager.EAoeType.All );
                                break;
                        }

                        Destroy( gameObject );
                        return;
                    }
            }
        }

        // Normal troops other than the airship, stones and other monsters end here; a dead target
        // takes no damage, but the projectile is still destroyed.
        if(mTarget.IsAlive())
        {
            mTarget.BeAttack( mBattleInfo.AKValue, mDescInfo.AKType );
        }

        Destroy( gameObject );
    }
}
