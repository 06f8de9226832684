/*
 * Does the same index-paired atlas swap as UIGrayscale, but over the sprites assigned to
 * SpriteList rather than the children found at runtime.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGrayscale2 : UIDisable
{
    public List<UISprite> SpriteList = new List<UISprite>();
	//灰阶状态
	private enum GRAY_STATE : int
	{
		Normal_State = 0,
		Grayscale_State = 1
	}
	//当前灰阶状态
	GRAY_STATE gray_state;

	public override void ShowGrayScale ()
	{
		if (gray_state == GRAY_STATE.Grayscale_State)
			return;
		// The state changes first, and the default Normal_State makes a first ShowNormal return at
		// once. With an empty list, only the state changes.
		gray_state = GRAY_STATE.Grayscale_State;
		
		UIAtlas[] normalList = UIReference.instance.UISpriteAtlas;
		UIAtlas[] grayList = UIReference.instance.GrayUIAtlas;

        foreach (UISprite s in SpriteList)
        {
            for (int i = 0; i < normalList.Length; i++)
            {
                if (s.atlas == normalList[i])
                {
                    s.atlas = grayList[i];
                }
            }
        }
	}

	public override void ShowNormal ()
	{
		if (gray_state == GRAY_STATE.Normal_State)
			return;
		gray_state = GRAY_STATE.Normal_State;
		UIAtlas[] normalList = UIReference.instance.UISpriteAtlas;
		UIAtlas[] grayList = UIReference.instance.GrayUIAtlas;

        foreach (UISprite s in SpriteList)
        { 
            // The atlases are matched by index. A sprite whose atlas is in neither array keeps it.
            for (int i = 0; i < normalList.Length; i++)
            {
                if (s.atlas == grayList[i])
                {
                    s.atlas = normalList[i];
                }
            }
        }
	}
}
