using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The debris table (Xml/DebrisInfo), loaded by BuildingConfig.LoadXML. Each debris item also has
/// a row in the building table, which holds its model and the cost and time of clearing it.
/// </summary>
public class DebrisConfig
{
    public class DebrisInfo
    {
        /// <summary>
        /// Language key of the name.
        /// </summary>
        public int Name;
        /// <summary>
        /// Player experience for clearing it.
        /// </summary>
        public int AwardExp;
    }

    private static Dictionary<int, DebrisInfo> DebrisInfoDict;

    public static void LoadXML(string filepath)
    {
        DebrisInfoDict = new Dictionary<int, DebrisInfo>();

        foreach (XmlNode node in XmlConfigReader.Rows(filepath))
        {
            if (node.Name == "Debris")
            {
                DebrisInfo info = new DebrisInfo();
                info.Name = XmlConfigReader.Int(node, "Name");
                info.AwardExp = XmlConfigReader.Int(node, "AwardExp");
                DebrisInfoDict.Add(XmlConfigReader.Int(node, "ID"), info);
            }
        }
    }

    public static DebrisInfo GetDebrisInfo(int id)
    {
        return DebrisInfoDict[id];
    }
}
