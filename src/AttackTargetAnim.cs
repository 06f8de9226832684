using UnityEngine;

public class AttackTargetAnim : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Once the attack clip stops, detach first so the far-off localPosition becomes a world
		// position, hiding the marker.
		if (!transform.animation.IsPlaying ("attack_target")) {
			transform.parent = null;
			transform.localPosition = new Vector3 (-100000, -100000, -100000);
		}
	}
}
