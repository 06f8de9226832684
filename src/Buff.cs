/*
 * Timed buffs, at most one per type, kept in a dictionary keyed by type. The owning BattleBhv must
 * call Init before any buff is added or expires, because new and expired buffs are reported back
 * to it. Update counts the buffs down each frame, and the getters return neutral values when a
 * buff is absent.
 */
using System.Collections.Generic;

public class BuffSystem
{
    public enum EBuffType
    {
        JumpWall,
        AttackSpeed,
        MoveSpeed,
    }

    public class Buff
    {
        public EBuffType Type;
        
        public float Time;
        
        public float Effect;
    }

    private BattleBhv mBhv;
    
    private Dictionary<EBuffType,Buff> mBuffs = new Dictionary<EBuffType, Buff>();

    public void Init( BattleBhv bhv )
    {
        mBhv = bhv;
    }

    public void Update()
    {
        // Expired types are collected first and removed afterwards, because a Dictionary cannot be
        // changed while it is being enumerated.
        List<EBuffType> remove = new List<EBuffType>();
        
        foreach ( var b in mBuffs.Values )
        {
            b.Time -= UnityEngine.Time.deltaTime;
            
            if ( b.Time <= 0 )
            {
                remove.Add( b.Type );
            }
        }

        foreach ( var r in remove )
        {
            mBuffs.Remove( r );
            
            mBhv.OnBuffOver( r );
        }
    }

    public void AddBuff( EBuffType type, float time, float effect )
    {
        Buff buff;

        if ( mBuffs.TryGetValue( type, out buff ) )
        {
            // Adding a type that is already active only resets its time. The old Effect is kept
            // and OnBuffNew is not raised again.
            buff.Time = time;
        }
        else
        {
            buff = new Buff();
            
            buff.Type = type;
            
            buff.Time = time;
            
            buff.Effect = effect;
            
            mBuffs.Add( buff.Type, buff );
            
            mBhv.OnBuffNew( buff.Type );
        }
    }

    public bool CanJumpWall()
    {
        Buff buff;
        
        if ( mBuffs.TryGetValue( EBuffType.JumpWall, out buff ) ) return true;

        return false;
    }

    public float GetAttackSpeed()
    {
        Buff buff;

        if ( mBuffs.TryGetValue( EBuffType.AttackSpeed, out buff ) )
        {
            return buff.Effect;
        }

        // Without an AttackSpeed buff the factor is 1. GetMoveSpeed's fallback, below, is 0.
        return 1;
    }


    public float GetMoveSpeed()
    {
        Buff buff;
        
        if ( mBuffs.TryGetValue( EBuffType.MoveSpeed, out buff ) )
        {
            return buff.Effect;
        }
        
        return 0;
    }
}
