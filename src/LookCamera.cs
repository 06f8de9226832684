using UnityEngine;

public class LookCamera : MonoBehaviour
{
    // 本身
    private Transform OwnTrans;

    // 照相机
    private Transform CameraTF;

    private Quaternion OwnRota;

	// Use this for initialization
	void Start () 
    {
        OwnTrans = transform;
        CameraTF = Camera.main.transform;
        OwnRota = OwnTrans.rotation;
	}
	
	// Update is called once per frame
	void Update ()
    {
	    // Rotation is written only when the camera has turned.
	    if (OwnRota != CameraTF.rotation)
	    {
            OwnRota = CameraTF.rotation;
            OwnTrans.rotation = OwnRota;
	    }
	}
}
