using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// The game's texts in the current language (Xml/Language/&lt;ELanguage&gt;): one Text row per
/// language key. Reloaded when the player switches language.
/// </summary>
public class LanguageConfig
{
    public enum ELanguage
    {
        China,
        English,
        TChina,
        Vietnam,
    }

    private static Dictionary<int, string> TextDict;

    /// <summary>
    /// A language without its own file reads the English texts.
    /// </summary>
    public static void LoadXML(ELanguage language)
    {
        string filepath = "Xml/Language/" + language;
        if (!(Resources.Load(filepath) is TextAsset))
        {
            filepath = "Xml/Language/" + ELanguage.English;
        }

        TextDict = new Dictionary<int, string>();
        foreach (XmlNode node in XmlConfigReader.Rows(filepath))
        {
            if (node.Name == "Text")
            {
                TextDict.Add(XmlConfigReader.Int(node, "ID"), XmlConfigReader.Str(node, "Value"));
            }
        }
    }

    /// <summary>
    /// A key that has no text gives the key itself, so the gap shows on screen.
    /// </summary>
    public static string GetText(int id)
    {
        string text;
        if (TextDict.TryGetValue(id, out text))
        {
            return text;
        }
        return id.ToString();
    }
}
