using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The help table (Xml/HelpInfo): one row per help entry, in the order the help panel lists them.
/// Rows with Vip="1" belong to the VIP help.
/// </summary>
public class HelpConfig
{
    public class HelpInfo
    {
        public int ID;
        /// <summary>
        /// Language keys of the title and the text.
        /// </summary>
        public int Title;
        public int Content;
    }

    public static Dictionary<int, HelpInfo> HelpInfoDict;

    public static Dictionary<int, HelpInfo> VipHelpDict;

    public static void LoadXML(string filepath)
    {
        HelpInfoDict = new Dictionary<int, HelpInfo>();
        VipHelpDict = new Dictionary<int, HelpInfo>();

        foreach (XmlNode node in XmlConfigReader.Rows(filepath))
        {
            if (node.Name == "Help")
            {
                HelpInfo info = new HelpInfo();
                info.ID = XmlConfigReader.Int(node, "ID");
                info.Title = XmlConfigReader.Int(node, "Title");
                info.Content = XmlConfigReader.Int(node, "Content");
                if (XmlConfigReader.Bool(node, "Vip"))
                {
                    VipHelpDict.Add(info.ID, info);
                }
                else
                {
                    HelpInfoDict.Add(info.ID, info);
                }
            }
        }
    }
}
