/*
 * Repeats CurraheeReduceSoilderBtnFunc for the id given by SetID while pressed: one call on press,
 * a half-second wait, then calls at an interval shrinking from 0.1 to 0.01 seconds.
 */
using UnityEngine;

public class CurraheeReduceSoilderBtnScript : MonoBehaviour {
	private int mID;
	int state;
	float	time;
	float mintime = 0.01f;
	float	inittime = 0.1f;
	float acc = 0.008f;
	/// <summary>
	/// Also resets state to 0, so assigning a new id stops any repeat in progress.
	/// </summary>
	public void SetID(int id)
	{
		mID = id;
		state = 0;
	}
	// Update is called once per frame
	void Update () {
		switch(state)
		{
			case 1 : UIMain.instance.CurraheeReduceSoilderBtnFunc(mID); state = 2; time = 0f;break;
			case 2:
			{
				time += Time.deltaTime;
				if(time > 0.5f)
				{
					time =0f ;
 					inittime = 0.1f;
					state =3;
				}
					break;
			}
			case 3: 
			{
				time += Time.deltaTime;
				if(time > inittime)
				{
					time=0f;
					inittime -= acc;
					if(inittime < mintime)
					{
						inittime = mintime;
					}
					UIMain.instance.CurraheeReduceSoilderBtnFunc(mID);
				}
				break;
			}
		}
	}
	void OnPress(bool isPressed)
	{
		if(isPressed)
			state = 1;
		else
			state = 0;
	}
}
