using UnityEngine;

public class CoptLookCamrea : MonoBehaviour
{
    private Transform ownerTrans;//自己的Transform
    private Transform childTrans;//自己的ChildModelTransform

    // Use this for initialization
    void Start()
    {
        ownerTrans = transform;
        childTrans = ownerTrans.GetChild(0);
        
    }

    // Update is called once per frame
    void Update()
    {
        // Copies the camera's rotation onto the parent, then points the child at the camera
        // position.
        ownerTrans.eulerAngles = Camera.main.transform.eulerAngles;
        childTrans.LookAt(Camera.main.transform.position);
    }
}
