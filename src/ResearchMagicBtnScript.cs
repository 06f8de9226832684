using UnityEngine;

public class ResearchMagicBtnScript : MonoBehaviour {
	private	int	id;
	void Start () {
		// The name is the spell id, parsed once at Start.
		id = int.Parse(name);
	}
	
	void OnClick()
	{
		UIMain.instance.ResearchMagicBtnFunc(id);
	}
}
