using UnityEngine;

public class AutoFaceCamera : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Copying camera rotation keeps this object parallel to the view plane, billboard style.
		transform.rotation = Camera.mainCamera.transform.rotation;	
	}
}
