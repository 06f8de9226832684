/*
 * Applies the same half-alpha fade as UITranslucent to the sprites and labels assigned in the
 * inspector, setting each one to white with alpha 0.5 or 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITranslucent2 : UIDisable
{
    public List<UISprite> SpriteList;
    public List<UILabel> LableList;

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

        foreach (UISprite s in SpriteList)
        {
            s.color = new Color(1, 1, 1, 0.5f);
        }

        foreach (UILabel s in LableList)
        {
            // Labels are also set to white, replacing their own text colour.
            s.color = new Color(1, 1, 1, 0.5f);
        }
    }

    public override void ShowNormal()
    {
        if (tran_state == TRAN_STATE.Normal_State)
            return;
        tran_state = TRAN_STATE.Normal_State;

        foreach (UISprite s in SpriteList)
        {
            s.color = new Color(1, 1, 1, 1f);
        }

        foreach (UILabel s in LableList)
        {
            s.color = new Color(1, 1, 1, 1f);
        }
    }
}
