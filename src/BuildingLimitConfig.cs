using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The building limit table (Xml/BuildingLimitInfo): one row per building id and castle level,
/// giving how many of that building the player may own at that castle level.
/// </summary>
public class BuildingLimitConfig
{
    public class BuildingLimitInfo
    {
        public int ID;
        /// <summary>
        /// Keyed by castle level.
        /// </summary>
        public Dictionary<byte, LimitLevelInfo> LimitLevelDict;
    }

    public class LimitLevelInfo
    {
        public int Count;
    }

    public static Dictionary<int, BuildingLimitInfo> BuildingLimitDict;

    public static void LoadXML(string filepath)
    {
        BuildingLimitDict = new Dictionary<int, BuildingLimitInfo>();

        foreach (XmlNode node in XmlConfigReader.Rows(filepath))
        {
            if (node.Name == "Limit")
            {
                int id = XmlConfigReader.Int(node, "ID");
                if (!BuildingLimitDict.ContainsKey(id))
                {
                    BuildingLimitInfo info = new BuildingLimitInfo();
                    info.ID = id;
                    info.LimitLevelDict = new Dictionary<byte, LimitLevelInfo>();
                    BuildingLimitDict.Add(id, info);
                }
                LimitLevelInfo limit = new LimitLevelInfo();
                limit.Count = XmlConfigReader.Int(node, "Count");
                BuildingLimitDict[id].LimitLevelDict.Add((byte)XmlConfigReader.Int(node, "Level"), limit);
            }
        }
    }

    /// <summary>
    /// Throws for a building id or castle level that is not in the table.
    /// </summary>
    public static LimitLevelInfo GetLimitLevelInfo(int id, int castleLevel)
    {
        return BuildingLimitDict[id].LimitLevelDict[(byte)castleLevel];
    }
}
