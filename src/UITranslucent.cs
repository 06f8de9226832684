/*
 * Sets every child sprite to white at half alpha or full alpha, gathering the sprites on first use
 * and logging how many it found.
 */
using UnityEngine;

public class UITranslucent : UIDisable
{
    UISprite[] SpriteList;

    //灰阶状态
    private enum TRAN_STATE : int
    {
        Normal_State = 0,
        Translucent_State = 1
    }
    //当前灰阶状态
    TRAN_STATE tran_state;

    public override void ShowGrayScale()
    {
        // A call for the state already shown returns at once; the default state is Normal_State.
        if (tran_state == TRAN_STATE.Translucent_State)
            return;
        tran_state = TRAN_STATE.Translucent_State;

        if (SpriteList == null)
        {
            SpriteList = gameObject.GetComponentsInChildren<UISprite>();
            Debug.Log(SpriteList.Length);
        }
        foreach (UISprite s in SpriteList)
        {
            // RGB is forced to white as well, replacing any tint.
            s.color = new Color(1, 1, 1, 0.5f);
        }
    }

    public override void ShowNormal()
    {
        if (tran_state == TRAN_STATE.Normal_State)
            return;
        tran_state = TRAN_STATE.Normal_State;

        if (SpriteList == null)
        {
            SpriteList = gameObject.GetComponentsInChildren<UISprite>();
            Debug.Log(SpriteList.Length);
        }
        foreach (UISprite s in SpriteList)
        {
            s.color = new Color(1, 1, 1, 1f);
        }
    }
}
