/*
 * Switches each child sprite between the normal and gray atlases listed in UIReference, pairing
 * the two atlas arrays by index.
 */
using UnityEngine;


public class UIGrayscale : UIDisable
{
	UISprite[] SpriteList;
	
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
		// The state starts at Normal_State, so a ShowNormal before any ShowGrayScale does nothing,
		// as does any repeated call.
		if (gray_state == GRAY_STATE.Grayscale_State)
			return;
		gray_state = GRAY_STATE.Grayscale_State;
		
		// Children are gathered once and reused, so sprites added later are not switched.
		if(SpriteList == null)
		{
			SpriteList = gameObject.GetComponentsInChildren<UISprite>();
		}
		
		UIAtlas[] normalList = UIReference.instance.UISpriteAtlas;
		UIAtlas[] grayList = UIReference.instance.GrayUIAtlas;
		foreach(UISprite s in SpriteList)
		{
			// GrayUIAtlas[i] must be the twin of UISpriteAtlas[i]. Sprites on other atlases are
			// left unchanged.
			for(int i = 0; i<normalList.Length; i++)
			{
				if(s.atlas == normalList[i])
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
		
		if(SpriteList == null)
		{
			SpriteList = gameObject.GetComponentsInChildren<UISprite>();
		}
		
		UIAtlas[] normalList = UIReference.instance.UISpriteAtlas;
		UIAtlas[] grayList = UIReference.instance.GrayUIAtlas;
		foreach(UISprite s in SpriteList)
		{
			for(int i = 0; i<normalList.Length; i++)
			{
				if(s.atlas == grayList[i])
				{
					s.atlas = normalList[i];
				}
			}
		}
	}
}
