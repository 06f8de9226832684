using UnityEngine;

public class ResearchSoilderBtnScript : MonoBehaviour {
	private	int	id;
	void Start () {
		// The name is the troop id, parsed once at Start.
		id = int.Parse(name);
	}
	
	void OnClick()
	{
		UIMain.instance.ResearchSoilderBtnFunc(id);
	}
}
