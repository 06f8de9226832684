/*
 * Repeats PracticeChooseMagicBtnFunc with the id parsed from this object's name while pressed:
 * once on press, then, after a 0.5 second pause, at intervals shrinking by 0.008 seconds per call
 * from 0.1 down to a floor of 0.01.
 */
using UnityEngine;


public class PracticeChooseMagicBtnScript : MonoBehaviour {
	private	int	state;
	private int id;
	float	time;
	float mintime = 0.01f;
	float	inittime = 0.1f;
	float acc = 0.008f;
	void Start () {
		id = int.Parse(name);
	}
	// Update is called once per frame
	void Update () {
		switch(state)
		{
			case 1 : UIMain.instance.PracticeChooseMagicBtnFunc(id); state = 2; time = 0f;break;
			case 2:
			{
				time += Time.deltaTime;
				if(time > 0.5f)
				{
					time =0f ;
 					// Restoring 0.1 here makes every hold start its repeats at the slow rate.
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
					UIMain.instance.PracticeChooseMagicBtnFunc(id);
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
		if(isPressed)
			state = 1;
		else
			state = 0;
	}
}
