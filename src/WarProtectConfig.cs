using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The shield table (Xml/WarProtectInfo): one row per shield sold in the shop, ids from 1.
/// </summary>
public class WarProtectConfig
{
    public class WarProtectInfo
    {
        public int ID;
        /// <summary>
        /// The language key of the name, as text.
        /// </summary>
        public string Name;
        /// <summary>
        /// Cash price, protection in hours, and the hours before it can be bought again.
        /// </summary>
        public int Price;
        public int Time;
        public double CD;
    }

    public static Dictionary<int, WarProtectInfo> WarProtectInfoDict;

    public static void LoadXML(string filepath)
    {
        WarProtectInfoDict = new Dictionary<int, WarProtectInfo>();

        foreach (XmlNode node in XmlConfigReader.Rows(filepath))
        {
            if (node.Name == "Protect")
            {
                WarProtectInfo info = new WarProtectInfo();
                info.ID = XmlConfigReader.Int(node, "ID");
                info.Name = XmlConfigReader.Str(node, "Name");
                info.Price = XmlConfigReader.Int(node, "Price");
                info.Time = XmlConfigReader.Int(node, "Time");
                info.CD = XmlConfigReader.Float(node, "CD");
                WarProtectInfoDict.Add(info.ID, info);
            }
        }
    }

    public static WarProtectInfo GetWarProtectInfo(int id)
    {
        return WarProtectInfoDict[id];
    }
}
