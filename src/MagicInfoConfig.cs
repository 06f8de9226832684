/*
 * Reads both spell tables into static dictionaries, so LoadXML must run before any lookup. Each
 * call replaces both dictionaries whole, so a reload drops the old rows instead of merging with
 * them. Descriptions are keyed by spell id, and levels by spell id and then level.
 * GetMagicUpgradeInfo walks each spell's levels in the order they were added.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The spell tables: descriptions (Xml/MagicDescribeInfo, one row per spell) and levels
/// (Xml/MagicBattleAttributeInfo, one row per spell id and level, levels in rising order).
/// </summary>
public class MagicInfoConfig
{
    public static Dictionary<int, MagicDescribeInfo> MagicDescribeInfoDict;

    /// <summary>
    /// Spell id, then level.
    /// </summary>
    public static Dictionary<int, Dictionary<int, MagicAttributeInfo>> MagicAttributeInfoDict;

    public static void LoadXML(string describeFilepath, string attributeFilepath)
    {
        MagicDescribeInfoDict = new Dictionary<int, MagicDescribeInfo>();
        MagicAttributeInfoDict = new Dictionary<int, Dictionary<int, MagicAttributeInfo>>();

        foreach (XmlNode node in XmlConfigReader.Rows(describeFilepath))
        {
            if (node.Name == "Magic")
            {
                MagicDescribeInfo info = new MagicDescribeInfo();
                info.ID = XmlConfigReader.Int(node, "ID");
                info.Name = XmlConfigReader.Int(node, "Name");
                info.Des = XmlConfigReader.Int(node, "Des");
                info.Icon = XmlConfigReader.Str(node, "Icon");
                info.Population = XmlConfigReader.Int(node, "Population");
                info.MaxLevel = XmlConfigReader.Int(node, "MaxLevel");
                info.AKWays = XmlConfigReader.Int(node, "AKWays");
                info.Attribute = XmlConfigReader.Int(node, "Attribute");
                info.AffectAirUnit = XmlConfigReader.Bool(node, "AffectAirUnit");
                // A repeated spell id in the description file throws ArgumentException and stops
                // the load.
                MagicDescribeInfoDict.Add(info.ID, info);
            }
        }

        foreach (XmlNode node in XmlConfigReader.Rows(attributeFilepath))
        {
            if (node.Name == "Magic")
            {
                MagicAttributeInfo info = new MagicAttributeInfo();
                // The id is not stored on MagicAttributeInfo; it only picks the outer dictionary
                // entry.
                int id = XmlConfigReader.Int(node, "ID");
                info.Level = XmlConfigReader.Int(node, "Level");
                info.CreateTime = XmlConfigReader.Int(node, "CreateTime");
                info.Price = XmlConfigReader.Int(node, "Price");
                info.UPPrice = XmlConfigReader.Int(node, "UPPrice");
                info.UPTime = XmlConfigReader.Int(node, "UPTime");
                info.UPLevel = XmlConfigReader.Int(node, "UPLevel");
                info.PutTime = XmlConfigReader.Float(node, "PutTime");
                info.PutTimes = XmlConfigReader.Int(node, "PutTimes");
                info.PutNum = XmlConfigReader.Int(node, "PutNum");
                info.PutRadius = XmlConfigReader.Float(node, "PutRadius");
                info.AffectRadius = XmlConfigReader.Float(node, "AffectRadius");
                info.AffectA = XmlConfigReader.Float(node, "AffectA");
                info.AffectB = XmlConfigReader.Float(node, "AffectB");
                info.LeaveTime = XmlConfigReader.Float(node, "LeaveTime");

                // The first row of a spell creates its level dictionary, so one spell's rows need
                // not be next to each other in the file.
                if (!MagicAttributeInfoDict.ContainsKey(id))
                {
                    MagicAttributeInfoDict.Add(id, new Dictionary<int, MagicAttributeInfo>());
                }
                // A repeated level for the same spell throws ArgumentException.
                MagicAttributeInfoDict[id].Add(info.Level, info);
            }
        }
    }

    public static MagicDescribeInfo GetDesInfo(int id)
    {
        // Throws KeyNotFoundException for a spell id that is not in the table.
        return MagicDescribeInfoDict[id];
    }

    /// <summary>
    /// Throws for a spell id or level that is not in the table.
    /// </summary>
    public static MagicAttributeInfo GetAttInfo(int id, int level)
    {
        return MagicAttributeInfoDict[id][level];
    }

    /// <summary>
    /// The same lookup as GetAttInfo, under the name the spell effects use.
    /// </summary>
    public static MagicAttributeInfo GetAttrInfo(int id, int level)
    {
        return GetAttInfo(id, level);
    }

    /// <summary>
    /// For a laboratory level, the highest level each spell may be researched from, worked out as
    /// TroopBattleAttributeConfig.GetSoilderUpgradeInfo does for troops.
    /// </summary>
    public static Dictionary<int, int> GetMagicUpgradeInfo(int researchLevel)
    {
        Dictionary<int, int> result = new Dictionary<int, int>();
        foreach (KeyValuePair<int, Dictionary<int, MagicAttributeInfo>> magic in MagicAttributeInfoDict)
        {
            // Stays 0 when the spell's first level already needs a laboratory above researchLevel.
            int level = 0;
            foreach (MagicAttributeInfo info in magic.Value.Values)
            {
                // Example: levels 1, 2 and 3 with UPLevel 1, 3 and 0. With researchLevel 2, level
                // 1 passes and level 2 breaks, so the result is 1. With researchLevel 5, every
                // level passes. The top level's UPLevel of 0 never breaks, so the result is 3.
                if (info.UPLevel > researchLevel)
                {
                    break;
                }
                level = info.Level;
            }
            result.Add(magic.Key, level);
        }
        return result;
    }
}
