using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The error table (Xml/ErrorInfo): one row per error code the server sends in a failure reply.
/// </summary>
public class ErrorInfoConfig
{
    private static Dictionary<string, string> ErrorDict;

    public static void LoadXML(string filepath)
    {
        ErrorDict = new Dictionary<string, string>();

        foreach (XmlNode node in XmlConfigReader.Rows(filepath))
        {
            if (node.Name == "Error")
            {
                ErrorDict.Add(XmlConfigReader.Str(node, "Key"), XmlConfigReader.Str(node, "Text"));
            }
        }
    }

    /// <summary>
    /// A code that is not in the table gives the code itself.
    /// </summary>
    public static string GetError(string key)
    {
        string text;
        if (ErrorDict.TryGetValue(key, out text))
        {
            return text;
        }
        return key;
    }

    public static string GetError(int key)
    {
        return GetError(key.ToString());
    }
}
