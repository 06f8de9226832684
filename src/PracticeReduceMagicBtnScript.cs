/*
 * Holds an id set through SetID and sends it to PracticeReduceMagicBtnFunc once per click, with no
 * hold-to-repeat.
 */
using UnityEngine;

public class PracticeReduceMagicBtnScript : MonoBehaviour {
	private int mID;
	float	time;
	float mintime = 0.01f;
	float	inittime = 0.1f;
	float acc = 0.008f;
	public void SetID(int id)
	{
		mID = id;
	}

	public void OnClick()
	{
		UIMain.instance.PracticeReduceMagicBtnFunc(mID);
	}
}
