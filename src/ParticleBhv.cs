/*
 * Plays the first child particle system on init. Once it stops playing, the object is destroyed
 * only when the troop type is SUICIDE; for other types it is kept.
 */
using UnityEngine;

public class ParticleBhv : MonoBehaviour {

    ParticleSystem particle;
    private TROOPENUM curEnum ;
    private bool play;
    // Use this for initialization
    public void init (TROOPENUM cur)
    {
        particle = GetComponentInChildren<ParticleSystem>();
        particle.Play();
        play = true;
        curEnum = cur;
    }

    void FixedUpdate()
    {
        if ( play && !particle.isPlaying)
        {
            play = false;
            if (curEnum == TROOPENUM.SUICIDE)
            {
                Object.Destroy(gameObject);
            }
        }
    }
}
