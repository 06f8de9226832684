/*
 * Calls CurraheeChooseSoilderBtnFunc with the id parsed from this object's name once on press. If
 * held past half a second, it calls again repeatedly at an interval that starts at 0.1 seconds and
 * shrinks by 0.008 per call, down to 0.01.
 */
using UnityEngine;


public class CurraheeChooseSoilderBtnScript : MonoBehaviour {
	private	int	state;
	private int id;
	float	time;
	float mintime = 0.01f;
	float	inittime = 0.1f;
	float acc = 0.008f;
	// Use this for initialization
	void Start () {
		id = int.Parse(name);
	}
	// Update is called once per frame
	void Update () {
		switch(state)
		{
			case 1 : UIMain.instance.CurraheeChooseSoilderBtnFunc(id); state = 2; time = 0f;break;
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
					UIMain.instance.CurraheeChooseSoilderBtnFunc(id);
					inittime -= acc;
					if(inittime < mintime)
					{
						inittime = mintime;
					}
				}
				break;
			}
		}
	}
	void OnPress(bool isPressed)
	{
		// Releasing sets state 0, which no Update case handles, so repeats stop.
		if(isPressed)
			state = 1;
		else
			state = 0;
	}
}
