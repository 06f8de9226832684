using UnityEngine;

public class BeastRotateBtnScrip : MonoBehaviour {
	private	bool	isRotate = false;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// BeastSurvey runs every frame while rotation is on.
		if(isRotate){
			SummonedBeastManager.instance.BeastSurvey();
		}
	}
	
	/// <summary>
	/// Toggles on every press event, so one press switches rotation on and the next switches it
	/// off.
	/// </summary>
	void OnPress(){
		isRotate = !isRotate;
	}
}
