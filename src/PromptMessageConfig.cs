using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The prompt table (Xml/PromptMessageInfo): one row per prompt id with its colour. The id is also
/// the language key of the prompt's text.
/// </summary>
public class PromptMessageConfig
{
    public class PromptMessageInfo
    {
        public int ID;
        /// <summary>
        /// A TextColor value.
        /// </summary>
        public int Color;
    }

    private static Dictionary<int, PromptMessageInfo> PromptMessageInfoDict;

    public static void LoadXML(string filepath)
    {
        PromptMessageInfoDict = new Dictionary<int, PromptMessageInfo>();

        foreach (XmlNode node in XmlConfigReader.Rows(filepath))
        {
            if (node.Name == "Prompt")
            {
                PromptMessageInfo info = new PromptMessageInfo();
                info.ID = XmlConfigReader.Int(node, "ID");
                info.Color = XmlConfigReader.Int(node, "Color");
                PromptMessageInfoDict.Add(info.ID, info);
            }
        }
    }

    /// <summary>
    /// Throws for a prompt id that is not in the table.
    /// </summary>
    public static PromptMessageInfo GetPromptMessageInfo(int id)
    {
        return PromptMessageInfoDict[id];
    }
}
