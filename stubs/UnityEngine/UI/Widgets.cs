// Stand-in for the UI library's (NGUI-style) widgets: the base widget with its colour, the label, the
// sprite and sliced sprite, the atlas and the font. Nothing is drawn: the widgets keep their state, and
// a shown label's text or sprite's name is what Player.ScreenText prints.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	Color mColor = Color.white;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	// Sizes the widget to its art; the art isn't held, so the size stays as set.
	public void MakePixelPerfect()
	{
	}

	// Whether the widget shows: enabled and not faded out (below an alpha of a tenth it can hardly be seen).
	protected bool Shown
	{
		get { return enabled && mColor.a >= 0.1f; }
	}
}

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Outline
	}

	string mText = "";

	public int lineWidth;
	public Effect effectStyle;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	// Lines of the text (no wrapping is measured: there is no font art), a final empty line included.
	public int curLineCount
	{
		get { return mText.Split('\n').Length; }
	}

	// As the UI library's label does, the two characters \n in a text show as a line break.
	public override string ScreenText()
	{
		return Shown && mText.Length > 0 ? mText.Replace("\\n", "\n") : null;
	}
}

public class UISprite : UIWidget
{
	UIAtlas mAtlas;
	string mSpriteName = "";

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value ?? ""; }
	}

	public override string ScreenText()
	{
		return Shown && mSpriteName.Length > 0 ? mSpriteName : null;
	}
}

public class UISlicedSprite : UISprite
{
}

// A sprite sheet; its art isn't held.
public class UIAtlas : MonoBehaviour
{
}

public class UIFont : MonoBehaviour
{
	UIFont mReplacement;
	Material mMaterial;

	// The font that draws in this one's place (the per-language font).
	public UIFont replacement
	{
		get { return mReplacement; }
		set { mReplacement = value; }
	}

	public Material material
	{
		get
		{
			if (mMaterial == null)
				mMaterial = new Material();
			return mMaterial;
		}
	}
}
