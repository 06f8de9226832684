/*
 * Rolls a label from its current number to a new one over one second and plays Sign each time a
 * roll starts. It also fills an optional slider with the ratio to a maximum. RollToNum starts a
 * roll and enables the component; Update interpolates and disables it at the end. slider_flag is
 * set in Start.
 */
using UnityEngine;

public class UIRollerNumber: MonoBehaviour
{
	private bool isNotFirst;
	void Start()
	{
		Self_Go = base.gameObject;
		urn = this;
        slider_flag = slider != null;
	}

	private GameObject Self_Go;
	private UIRollerNumber urn;
	private int startNum;
	private int endNum = -1;
    private bool RollFlag;
    private float curtime;
    private float ROLL_TIME = 1f;

    private int cur_num;
    private int delta_num;
    private int max_num;
    private bool slider_flag;

	void Update()
	{
        if (RollFlag)
        {
            curtime += Time.deltaTime;

            if (curtime < ROLL_TIME)
            {
                // Linear and truncated: rolling from 100 to 200, 0.25 s in shows 125.
                cur_num = (int)((curtime / ROLL_TIME) * delta_num) + startNum;
                SetLabel(cur_num);
                if (slider_flag)
                {
                    SetSlider(cur_num, max_num);
                }
            }
            else
            {
                startNum = endNum;
                SetLabel(endNum);
                if (slider_flag)
                {
                    SetSlider(endNum, max_num);
                }

                enabled = false;

                RollFlag = false;
            }
        }
	}

	public UILabel label;
    public UISlider slider;
    public Animation Sign;
	public void RollToNum(int num, int m_num)
	{
		if (endNum == num) return;
		endNum = num;
		
		// A new target arriving mid-roll continues from the value currently shown.
		if (RollFlag) 
		{
			startNum = cur_num;
		}
		
		// The first time the start and end values match, a roll still runs. Later matching calls
		// return early.
		if (startNum == endNum)
		{
			if (isNotFirst)
				return;			
			else
				isNotFirst = true;
		}

        max_num = m_num;

        curtime = 0;

        delta_num = endNum - startNum;

        RollFlag = true;
        enabled = true;

        if(Sign.isPlaying)
        {
            Sign.Stop();
        }
        Sign.Play();
	}

	private void SetLabel(int num)
	{
        label.text = NumBlank(num);
	}

    /// <summary>
    /// Puts a space before each group of three digits counted from the right: 1234567 gives "1 234
    /// 567".
    /// </summary>
    public static string NumBlank(int num)
    {
        string str = string.Empty;
        for (int i = 0; i < num.ToString().Length; i++)
        {
            if ((num.ToString().Length - i) % 3 == 0 && (num.ToString().Length - i) != 0 && i != 0)
            {
                str += " " + num.ToString()[i];
            }
            else
            {
                str += num.ToString()[i];
            }
        }
        return str;
    }

	private void SetSlider(int num, int max)
	{
        // With no usable maximum the ratio is num / (num + 1), so 9 shows 0.9.
        if (max <= 0) max = num + 1;
		slider.sliderValue = (num*1f) / (max*1f);
	}
}
