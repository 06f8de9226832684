using UnityEngine;

/// <summary>
/// Sends HelpKind to HelpBtnFunc as its int value: 1 for Normal, 2 for Vip.
/// </summary>
public class HelpBtnScript : MonoBehaviour {
	public enum HelpType
	{
		Normal = 1,
		Vip = 2
	}
	public HelpType HelpKind;
	void OnClick()
	{
		int kind = (int)HelpKind;
		UIMain.instance.HelpBtnFunc(kind);
	}
}
