/*
 * Shows a floating number that copies the main camera's rotation, rises 3 units per second, stays
 * opaque for one second, then fades and destroys its GameObject after two seconds. SetInfo stores
 * the colour, text, camera and transform, and must run before Start, which reads that transform.
 */
using UnityEngine;

public class UIPopNum : MonoBehaviour 
{
    /// <summary>
    /// 金币颜色 #FFFF00FF
    /// </summary>
    private static Color Gold_Color = new Color(1, 1, 0, 1);
    /// <summary>
    /// 水晶颜色 #80FFFFFF
    /// </summary>
    private static Color Crystal_Color = new Color(0.5f, 1, 1, 1);
    /// <summary>
    /// 经验颜色 #994799FF
    /// </summary>
    private static Color Exp_Color = new Color(0.6f, 0.28f, 0.6f);

    /// <summary>
    /// The type SetInfo takes.
    /// </summary>
    public enum PopNum_Type
    {
        Exp = 3,
    }

    public UILabel Label;

    private GameObject Self_Go;

    private Transform Self_TF;
    private Transform Main_Camera;
    private Quaternion Self_Rota;

    private float M_speed = 3;
    private float C_speed = 3;

    private float time;
    private Vector3 posi;
    private Color color;
    
	void Start () 
    {
        posi = Self_TF.localPosition;

        time = 0;
	}
	
	// Update is called once per frame
	void Update () 
    {
        // The rotation is copied only when the camera has turned, which keeps the label parallel
        // to the view.
        if (Self_Rota != Main_Camera.rotation)
        {
            Self_Rota = Main_Camera.rotation;
            Self_TF.rotation = Self_Rota;
        }

        time += Time.deltaTime;
        posi.y += M_speed * Time.deltaTime;
        Self_TF.localPosition = posi;
        if (time > 1)
        {
            // Alpha drops by 3 per second after the first second. At 1.2 s it is 0.4, it reaches 0
            // near 1.33 s, and it stays below zero until destruction at 2 s.
            color.a = 1 - (time - 1) * C_speed;
            Label.color = color;
            if (time > 2)
            {
                DestroySelf();
            }
        }
	}


    void DestroySelf()
    {
        Destroy(Self_Go);
    }

    public void SetInfo(byte type, int num)
    {
        // 1 is gold, 2 crystal and 3 experience. Any other type keeps the label's own colour until
        // the fade starts, after which it turns black with falling alpha.
        switch(type)
        {
            case 1: color = Gold_Color; Label.color = Gold_Color; break;
            case 2: color = Crystal_Color; Label.color = Crystal_Color; break;
            case 3: color = Exp_Color; Label.color = Exp_Color; break;
        }
        Label.text = num.ToString();
        Main_Camera = SceneReference.instance.MainCa_TF;

        Self_Go = base.gameObject;
        Self_TF = base.transform;

        Self_Rota = Main_Camera.rotation;
        Self_TF.rotation = Self_Rota;
    }
}
