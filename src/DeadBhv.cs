/*
 * Plays the one-shot "dead" sprite animation, and the object removes itself once that clip's
 * length has passed. The caller invokes PlayParticle, which caches the sprite, clip length and
 * transform on first use. Update does nothing until PlayParticle is called.
 */
using UnityEngine;

public class DeadBhv : MonoBehaviour
{
    private PackedSprite sprite;

    private bool isPlay;
    private float timeCounter;
    private float length;

    private Transform ownerTrans;
	
	// Update is called once per frame
	void Update ()
    {
	    if(isPlay)
	    {
	        timeCounter += Time.deltaTime;
	        // The first child turns toward the camera every frame while the clip plays.
	        ownerTrans.GetChild(0).LookAt(Camera.main.transform);
	        if(timeCounter > length)
	        {
	            isPlay = false;
	            timeCounter = 0;
                ownerTrans.position = new Vector3(1000, 1000, 1000);
                Destroy(gameObject);
	        }
	    }
	}

    public void PlayParticle()
    {
        if(sprite == null)
        {
            sprite = GetComponentInChildren<PackedSprite>();
        }
        // The clip length is read only while it is still 0, so later calls reuse the first value.
        if(length == 0)
        {
            length = sprite.GetAnim("dead").GetLength();
        }
        if(ownerTrans == null)
        {
            ownerTrans = transform;
        }
        timeCounter = 0;
        isPlay = true;



        sprite.PlayAnim("dead");
    }
}
