/*
 * Shows stacked prompt labels that age and fade out. AddText pushes earlier labels up by mOffsetY
 * and puts the new one at the start position, reusing a parked label when one is free, otherwise
 * cloning UIReference's text item. In the Normal state the oldest label starts fading 2 seconds
 * after it was added and is parked for reuse at alpha 0; the Stay state freezes all aging.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextManager : MonoBehaviour {
	
	/// <summary>
	/// One shown label, with the clock time it was added, its fade alpha, and whether its fade has
	/// begun.
	/// </summary>
	private class TextInfo
	{
		public UILabel label;
		public float fAddTime;
		
		public float fAlpha;
		
		public bool isRemove;
	};

	private int mOffsetY = 42;
	
	private static TextManager mTextManager;
	
	/// <summary>
	/// mTextList holds shown labels, oldest first; mDeleteList holds parked labels kept for reuse.
	/// </summary>
	private List<TextInfo> mTextList;
	private List<TextInfo> mDeleteList;
	
	private Vector3 mInitPos = new Vector3(0, 0, 0);
	
	/// <summary>
	/// Clock advanced only in the Normal state; every fAddTime is measured against it.
	/// </summary>
	private float mCurTime;
	
	
	/// <summary>
	/// The label now fading; only one fades at a time, always the oldest.
	/// </summary>
	private TextInfo mCurRemoveText;
	
	private Color srcColor;
	ShowTextState showTextState;
	
	
	public static TextManager instance
	{
		get 
		{
			return mTextManager;			
		}
	}
	
	// Use this for initialization
	void Start () {
		
		// instance stays null until this Start runs.
		if( mTextManager == null ) mTextManager = gameObject.GetComponent<TextManager>();
		
		mTextList = new List<TextInfo>();
		mDeleteList = new List<TextInfo>();
		
		srcColor = new Color(0,0,0,0);
		
		mInitPos = GameDefine.PopPromptInitPos;
	}
	
	// Update is called once per frame
	void Update () {
		switch (showTextState)
		{
			case ShowTextState.eShowText_Normal:
				NormalState();
				break;
			case ShowTextState.eShowText_Stay:
				break;
		}
		
	}
	
	public void SetShowTextState(ShowTextState st,bool isClearText)
	{
		// A request for the current state does nothing. With isClearText false, the clock is set
		// to the oldest label's add time plus 2, so that label starts fading on the next Normal
		// frame.
		if(showTextState == st) return;
		
		if(isClearText)
			ClearTextList();
		else
		{
			if(mTextList.Count>0)
			{
				TextInfo info = mTextList[0];
				mCurTime = info.fAddTime + 2.0f;
			}
		}
		showTextState = st;
	}
	
	public void ClearTextList()
	{
		while (mTextList.Count > 0)
		{
			mCurRemoveText = mTextList[0];
			mCurRemoveText.label.transform.parent = UIReference.instance.InteractiveTextList.transform;
			mCurRemoveText.label.transform.localPosition = Vector3.zero;
			
			mTextList.Remove(mCurRemoveText);
			mDeleteList.Add(mCurRemoveText);
			
			mCurRemoveText = null; 
		}
	}
	
	private void NormalState()
	{
		mCurTime += Time.deltaTime; 		
		
		if(mTextList == null)
		{
			// Runs Start here when Update comes before the lists exist.
			Start(); 		
		}
		
		if( mCurRemoveText == null && mTextList.Count > 0)
		{
			TextInfo info = mTextList[0];
			if (mCurTime - info.fAddTime >= 2.0f)
			{
				srcColor = info.label.color;
				mCurRemoveText = info;
				mCurRemoveText.isRemove = true;
			}
		}
		
		if(mCurRemoveText != null)
		{
			srcColor.a = mCurRemoveText.fAlpha;
			mCurRemoveText.label.color = srcColor;

			// Alpha drops by 2 per second, so a fade lasts half a second before the label is
			// parked.
			mCurRemoveText.fAlpha -= Time.deltaTime * 2.0f;
			if(mCurRemoveText.fAlpha <= 0.0f)
			{
				RemoveText();
			}
		}
	}
	
	public void AddText(string text, TextColor textColor = TextColor.eTextColor_None)
	{
		Color color; 
		switch (textColor)
		{
			case TextColor.eTextColor_None:
				color = new Color(1, 1, 1);
				break;
			case TextColor.eTextColor_Red:
				color = new Color(1, 0, 0);
				break;
			case TextColor.eTextColor_Green:
				color = new Color(0, 1, 0);
				break;
			case TextColor.eTextColor_Black:
				color = new Color(0, 0, 0);
				break;
			default:
				color = new Color(1, 1, 1);
				break;
		}

		// Before adding, the shown labels are restacked. With 3 shown and offset 42, the oldest
		// goes to start y + 126, the next to 84 and the newest to 42, leaving the start position
		// for the new label.
		int i = mTextList.Count - 1;
		foreach (TextInfo info in mTextList)
		{
			UILabel label = info.label;
			label.transform.localPosition = new Vector3(mInitPos.x, mInitPos.y + i * mOffsetY + mOffsetY, mInitPos.z);
			i--;
		}

		// Then the oldest is dropped if its new y is above half the screen height minus one
		// offset.
		ChickRemove();
		
		TextInfo addText = null;

		if (mDeleteList.Count > 0) 
		{
			addText = mDeleteList[0];
		
			addText.label.gameObject.active = true;
			addText.label.transform.parent = UIReference.instance.InteractiveText.transform;
			addText.label.effectStyle = UILabel.Effect.Outline;
			addText.label.text = text;
			addText.fAddTime = mCurTime;
			addText.isRemove = false;
			addText.fAlpha = 1;
			addText.label.color = color;
			addText.label.transform.localPosition = mInitPos;
			
			mDeleteList.RemoveAt(0);
			
		}
		else 
		{
			addText = new TextInfo();
				
			GameObject labelGo = (GameObject)Instantiate(UIReference.instance.TextItem.gameObject);
			UILabel label = labelGo.GetComponent<UILabel>();
			
			label.transform.parent = UIReference.instance.InteractiveText.transform;
			
			addText.label = label;
			addText.label.effectStyle = UILabel.Effect.Outline;
			addText.label.text = text;
			addText.fAddTime = mCurTime;
			addText.isRemove = false;
			addText.fAlpha = 1;
			label.color = color;
			label.transform.localPosition = mInitPos;
		}
		
		UIPanel panel = UIReference.instance.InteractiveText.GetComponent<UIPanel>();
		
		// Every widget under the text root, inactive ones included, is registered with the panel
		// on each add.
		UIWidget[] widgets = UIReference.instance.InteractiveText.GetComponentsInChildren<UIWidget>(true);
		foreach(UIWidget widget in widgets)
		{
			panel.AddWidget(widget);
		}

		mTextList.Add(addText);
	}

	public void SetOffsetY(int offsetY)
	{
		mOffsetY = offsetY;
	}

	private void ChickRemove()
	{
		if (mTextList.Count > 0)
		{
			TextInfo info = mTextList[0];

			// For screen height 640 and offset 42, a label above y 278 is parked at once, without
			// a fade.
			if (info.label.transform.localPosition.y > UIMain.instance.ScreenHeigth / 2 - mOffsetY)
			{
				RemoveAtText(0);
				
				mCurRemoveText = null;
			}
		}
	}

	private void RemoveAtText(int nIndex)
	{
		TextInfo info = mTextList[nIndex];
		
		info.label.transform.parent = UIReference.instance.InteractiveTextList.transform;
		info.label.transform.localPosition = Vector3.zero;

		mTextList.RemoveAt(nIndex);
		mDeleteList.Add(info);
	}

	private void RemoveText()
	{
		if(mCurRemoveText == null ) return;
		
		mCurRemoveText.label.transform.parent = UIReference.instance.InteractiveTextList.transform;
		mCurRemoveText.label.transform.localPosition = Vector3.zero;

		mTextList.Remove(mCurRemoveText);
		mDeleteList.Add(mCurRemoveText);
		
		mCurRemoveText = null; 
	}

	/// <summary>
	/// Parks every shown label, then empties the panel's widget list.
	/// </summary>
	public void ClearAllText()
	{
		while (mTextList.Count > 0)
		{
			mCurRemoveText = mTextList[0];
			RemoveText();
		}
		
		UIPanel panel = UIReference.instance.InteractiveText.GetComponent<UIPanel>();
		while(panel.widgets.size > 0)
		{
			panel.RemoveWidget(panel.widgets[0]);
		}
	}
	
	/// <summary>
	/// Clears all shown labels and returns to Normal, unless the state is already Normal; then
	/// SetShowTextState returns early and nothing is cleared.
	/// </summary>
	public void ResumeForReLogin()
	{
		this.SetShowTextState(ShowTextState.eShowText_Normal,true);
	}
}
