using UnityEngine;

/// <summary>
/// Sits on a label whose text comes from the language table. It registers with UIMain, which calls
/// UpdateText when the language changes.
/// </summary>
public class TextLogicScript : MonoBehaviour
{
	public int TextID;          //语言表的文字ID

	void Start()
	{
		UIMain.instance.TextLogicDict[this] = TextID;
		UpdateText();
	}

	public void UpdateText()
	{
		GetComponent<UILabel>().text = LanguageConfig.GetText(TextID);
	}
}
