/*
 * Loads two XML tables of beasts into static collections and answers lookups on them: descriptions
 * keyed by beast id, and stat rows matched by id, quality and rarity. LoadXML must run before any
 * getter, since the collections are null until then, and each call replaces both. The stat getters
 * derive a level's attack and HP from the level-1 row. The troop getters repackage a beast as
 * TroopDescribeInfo and TroopBattleInfo so it can fight as a troop.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The beast tables: descriptions (Xml/BeastDescribeInfo, one row per beast) and stats
/// (Xml/BeastBattleAttributeInfo, one row per beast id, quality and rarity). A row's stats are
/// those of level 1; each further level adds UPAK attack and UPHP HP.
/// </summary>
public class BeastConfig
{
    /// <summary>
    /// Keyed by beast id; it holds the descriptions, despite its name.
    /// </summary>
    public static Dictionary<int, BeastDescribeInfo> BeastBattleInfoDict;

    /// <summary>
    /// Attribute rows in file order. Lookups walk it from the start, so when two rows share an id,
    /// quality and rarity the earlier one always wins.
    /// </summary>
    private static List<BeastBattleInfo> BeastAttrInfoList;

    /// <summary>
    /// Both collections are built anew, so a second call drops everything loaded before. Only nodes
    /// named Beast are read; other nodes are skipped.
    /// </summary>
    public static void LoadXML(string describeFilepath, string attributeFilepath)
    {
        BeastBattleInfoDict = new Dictionary<int, BeastDescribeInfo>();
        BeastAttrInfoList = new List<BeastBattleInfo>();

        foreach (XmlNode node in XmlConfigReader.Rows(describeFilepath))
        {
            if (node.Name == "Beast")
            {
                BeastDescribeInfo info = new BeastDescribeInfo();
                info.ID = XmlConfigReader.Int(node, "ID");
                info.Name = XmlConfigReader.Int(node, "Name");
                info.Prefab = XmlConfigReader.Str(node, "Prefab");
                info.UIPrefab = XmlConfigReader.Str(node, "UIPrefab");
                info.AirUnit = XmlConfigReader.Bool(node, "AirUnit");
                info.AKTarget = XmlConfigReader.Int(node, "AKTarget");
                info.AKRange = XmlConfigReader.Float(node, "AKRange");
                info.AKType = XmlConfigReader.Int(node, "AKType");
                info.DSType = XmlConfigReader.Int(node, "DSType");
                info.AttackMode = XmlConfigReader.Int(node, "AttackMode");
                info.RangeRadious = XmlConfigReader.Int(node, "RangeRadious");
                info.Population = XmlConfigReader.Int(node, "Population");
                info.Height = XmlConfigReader.Float(node, "Height");
                info.HPHeight = XmlConfigReader.Float(node, "HPHeight");
                info.HPLength = XmlConfigReader.Int(node, "HPLength");
                info.MaxQuality = XmlConfigReader.Int(node, "MaxQuality");
                // Dictionary.Add throws on a second description row with the same ID, which stops
                // the load partway through the file.
                BeastBattleInfoDict.Add(info.ID, info);
            }
        }

        foreach (XmlNode node in XmlConfigReader.Rows(attributeFilepath))
        {
            if (node.Name == "Beast")
            {
                BeastBattleInfo info = new BeastBattleInfo();
                info.ID = XmlConfigReader.Int(node, "ID");
                info.Quality = XmlConfigReader.Int(node, "Quality");
                info.Rarity = XmlConfigReader.Int(node, "Rarity");
                info.Icon = XmlConfigReader.Str(node, "Icon");
                info.MaxLevel = XmlConfigReader.Int(node, "MaxLevel");
                info.HP = XmlConfigReader.Int(node, "HP");
                info.UPHP = XmlConfigReader.Int(node, "UPHP");
                info.AKValue = XmlConfigReader.Float(node, "AKValue");
                info.UPAK = XmlConfigReader.Float(node, "UPAK");
                info.UPEXP = XmlConfigReader.Int(node, "UPEXP");
                info.AKSpeed = XmlConfigReader.Float(node, "AKSpeed");
                info.AKInterval = XmlConfigReader.Float(node, "AKInterval");
                info.AKDistance = XmlConfigReader.Float(node, "AKDistance");
                info.MoveSpeed = XmlConfigReader.Float(node, "MoveSpeed");
                info.TrainTime = XmlConfigReader.Int(node, "TrainTime");
                BeastAttrInfoList.Add(info);
            }
        }
    }

    public static BeastDescribeInfo GetInfo(int id)
    {
        // The indexer throws KeyNotFoundException for an id without a description row.
        return BeastBattleInfoDict[id];
    }

    /// <summary>
    /// Returns null when no row has that id, quality and rarity.
    /// </summary>
    public static BeastBattleInfo GetAttrInfo(int id, int quality, int rarity)
    {
        foreach (BeastBattleInfo info in BeastAttrInfoList)
        {
            if (info.ID == id && info.Quality == quality && info.Rarity == rarity)
            {
                return info;
            }
        }
        return null;
    }

    public static float GetInfoAK(int id, int quality, int level, int rarity)
    {
        // The id, quality and rarity must have a row: the result of the lookup is dereferenced on
        // the next line.
        BeastBattleInfo info = GetAttrInfo(id, quality, rarity);
        // Level 1 gives the row's AKValue and each further level adds one UPAK: AKValue 10, UPAK
        // 2.5 and level 4 give 10 + 2.5 × 3 = 17.5. Level 0 gives one step less than the base.
        return info.AKValue + info.UPAK * (level - 1);
    }

    public static int GetInfoHP(int id, int quality, int level, int rarity)
    {
        BeastBattleInfo info = GetAttrInfo(id, quality, rarity);
        // The same pattern in whole numbers: HP 100, UPHP 20 and level 5 give 100 + 20 × 4 = 180.
        return info.HP + info.UPHP * (level - 1);
    }

    public static float GetMaxAK(int id, int quality, int rarity)
    {
        // The row is looked up twice, once here for MaxLevel and again inside GetInfoAK. Both
        // scans find the same first matching row.
        return GetInfoAK(id, quality, GetAttrInfo(id, quality, rarity).MaxLevel, rarity);
    }

    public static int GetMaxHP(int id, int quality, int rarity)
    {
        // As GetMaxAK, for HP: MaxLevel 10 with the numbers above gives 100 + 20 × 9 = 280.
        return GetInfoHP(id, quality, GetAttrInfo(id, quality, rarity).MaxLevel, rarity);
    }

    /// <summary>
    /// The experience figure of the evolution panel: the UPEXP of the quality's first row for each
    /// level.
    /// </summary>
    public static int GetInfoEXP(int quality, int level)
    {
        foreach (BeastBattleInfo info in BeastAttrInfoList)
        {
            if (info.Quality == quality)
            {
                // UPEXP 50 at level 3 gives 150. A quality with no row at all falls through to 0.
                return info.UPEXP * level;
            }
        }
        return 0;
    }

    /// <summary>
    /// A beast fielded as a monster, described as a troop.
    /// </summary>
    public static TroopDescribeInfo GetTroopDescInfo(int id)
    {
        BeastDescribeInfo beast = GetInfo(id);
        // GetInfo throws for an unknown id. UIPrefab and MaxQuality are not copied.
        TroopDescribeInfo info = new TroopDescribeInfo();
        info.ID = beast.ID;
        info.Name = beast.Name;
        info.Prefab = beast.Prefab;
        info.AirUnit = beast.AirUnit;
        info.AKType = beast.AKType;
        info.DSType = beast.DSType;
        info.AKTarget = beast.AKTarget;
        info.AKRange = beast.AKRange;
        info.AttackMode = beast.AttackMode;
        info.RangeRadious = beast.RangeRadious;
        info.Population = beast.Population;
        info.Height = beast.Height;
        info.HPHeight = beast.HPHeight;
        info.HPLength = beast.HPLength;
        return info;
    }

    /// <summary>
    /// The stats of a beast of this level, quality and rarity, as a troop level.
    /// </summary>
    public static TroopBattleInfo GetTroopBattleInfo(int id, byte level, byte quality, byte rarity)
    {
        // The byte arguments widen to int for the lookups. The row found here supplies the speeds
        // and the distance. HP and attack come from GetInfoHP and GetInfoAK, which look up the
        // same row again.
        BeastBattleInfo beast = GetAttrInfo(id, quality, rarity);
        TroopBattleInfo info = new TroopBattleInfo();
        info.ID = id;
        info.Lvl = level;
        info.HP = GetInfoHP(id, quality, level, rarity);
        // The float attack is truncated toward zero: 17.5 becomes 17.
        info.AKValue = (int)GetInfoAK(id, quality, level, rarity);
        info.AKSpeed = beast.AKSpeed;
        info.AKInterval = beast.AKInterval;
        info.AKDistance = beast.AKDistance;
        info.MoveSpeed = beast.MoveSpeed;
        return info;
    }
}
