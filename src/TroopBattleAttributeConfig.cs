using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The troop level table (Xml/TroopBattleAttributeInfo): one row per troop id and level, levels
/// in rising order.
/// </summary>
public class TroopBattleAttributeConfig
{
    public class TroopMaxAttributeInfo
    {
        public int Max_Level;
        public int Max_AKValue;
        public int Max_HP;
    }

    /// <summary>
    /// Troop id, then level.
    /// </summary>
    public static Dictionary<int, Dictionary<byte, TroopBattleInfo>> TroopLevelDict;

    private static Dictionary<int, TroopMaxAttributeInfo> TroopMaxAttributeDict;

    public static void LoadXML(string filepath)
    {
        TroopLevelDict = new Dictionary<int, Dictionary<byte, TroopBattleInfo>>();
        TroopMaxAttributeDict = new Dictionary<int, TroopMaxAttributeInfo>();

        foreach (XmlNode node in XmlConfigReader.Rows(filepath))
        {
            if (node.Name == "Troop")
            {
                TroopBattleInfo info = new TroopBattleInfo();
                info.ID = XmlConfigReader.Int(node, "ID");
                info.Lvl = (byte)XmlConfigReader.Int(node, "Lvl");
                info.HP = XmlConfigReader.Int(node, "HP");
                info.AKValue = XmlConfigReader.Int(node, "AKValue");
                info.AKSpeed = XmlConfigReader.Float(node, "AKSpeed");
                info.AKInterval = XmlConfigReader.Float(node, "AKInterval");
                info.AKDistance = XmlConfigReader.Float(node, "AKDistance");
                info.MoveSpeed = XmlConfigReader.Float(node, "MoveSpeed");
                info.CreateTime = XmlConfigReader.Int(node, "CreateTime");
                info.Price = XmlConfigReader.Int(node, "Price");
                info.UPPrice = XmlConfigReader.Int(node, "UPPrice");
                info.UPTime = XmlConfigReader.Int(node, "UPTime");
                info.UPLevel = XmlConfigReader.Int(node, "UPLevel");

                if (!TroopLevelDict.ContainsKey(info.ID))
                {
                    TroopLevelDict.Add(info.ID, new Dictionary<byte, TroopBattleInfo>());
                    TroopMaxAttributeDict.Add(info.ID, new TroopMaxAttributeInfo());
                }
                TroopLevelDict[info.ID].Add(info.Lvl, info);

                TroopMaxAttributeInfo max = TroopMaxAttributeDict[info.ID];
                max.Max_Level = System.Math.Max(max.Max_Level, info.Lvl);
                max.Max_AKValue = System.Math.Max(max.Max_AKValue, info.AKValue);
                max.Max_HP = System.Math.Max(max.Max_HP, info.HP);
            }
        }
    }

    /// <summary>
    /// Throws for a troop id or level that is not in the table.
    /// </summary>
    public static TroopBattleInfo GetInfo(int id, int level)
    {
        return TroopLevelDict[id][(byte)level];
    }

    /// <summary>
    /// The highest level of each troop and its best attack and HP.
    /// </summary>
    public static TroopMaxAttributeInfo GetTroopMaxAttributeInfoByID(int id)
    {
        return TroopMaxAttributeDict[id];
    }

    /// <summary>
    /// For a laboratory level, the highest level each troop may be researched from: levels are
    /// walked upward while their UPLevel is within the laboratory level, so a troop at that level
    /// or below can be researched (or is at its top level, whose UPLevel is 0).
    /// </summary>
    public static Dictionary<int, int> GetSoilderUpgradeInfo(int researchLevel)
    {
        Dictionary<int, int> result = new Dictionary<int, int>();
        foreach (KeyValuePair<int, Dictionary<byte, TroopBattleInfo>> troop in TroopLevelDict)
        {
            int level = 0;
            foreach (TroopBattleInfo info in troop.Value.Values)
            {
                if (info.UPLevel > researchLevel)
                {
                    break;
                }
                level = info.Lvl;
            }
            result.Add(troop.Key, level);
        }
        return result;
    }
}
