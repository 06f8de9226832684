/*
 * Loads troop description rows from one XML file into a static dictionary keyed by each row's ID
 * and serves lookups from it; LoadXML must run before GetInfo, because the field stays null until
 * the first load.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The troop description table (Xml/TroopDescribeInfo): one row per troop type, ids as TROOPENUM.
/// </summary>
public class TroopDescribeConfig
{
    /// <summary>
    /// Keyed by troop id; it holds the descriptions, despite its name.
    /// </summary>
    public static Dictionary<int, TroopDescribeInfo> TroopBattleInfoDict;

    public static void LoadXML(string filepath)
    {
        // A new dictionary is made on every load, so a reload drops all rows from the previous
        // file rather than merging with them.
        TroopBattleInfoDict = new Dictionary<int, TroopDescribeInfo>();

        foreach (XmlNode node in XmlConfigReader.Rows(filepath))
        {
            // Only elements named Troop become rows; every other node the reader yields is
            // skipped.
            if (node.Name == "Troop")
            {
                TroopDescribeInfo info = new TroopDescribeInfo();
                info.ID = XmlConfigReader.Int(node, "ID");
                info.Name = XmlConfigReader.Int(node, "Name");
                info.Icon = XmlConfigReader.Str(node, "Icon");
                info.Prefab = XmlConfigReader.Str(node, "Prefab");
                info.AirUnit = XmlConfigReader.Bool(node, "AirUnit");
                info.AKType = XmlConfigReader.Int(node, "AKType");
                info.DSType = XmlConfigReader.Int(node, "DSType");
                info.AKTarget = XmlConfigReader.Int(node, "AKTarget");
                info.AKRange = XmlConfigReader.Float(node, "AKRange");
                info.AttackMode = XmlConfigReader.Int(node, "AttackMode");
                info.RangeRadious = XmlConfigReader.Int(node, "RangeRadious");
                info.Population = XmlConfigReader.Int(node, "Population");
                info.Height = XmlConfigReader.Float(node, "Height");
                info.HPHeight = XmlConfigReader.Float(node, "HPHeight");
                info.HPLength = XmlConfigReader.Float(node, "HPLength");
                // Dictionary.Add throws on a repeated key, so two rows with the same ID stop the
                // load partway.
                TroopBattleInfoDict.Add(info.ID, info);
            }
        }
    }

    public static TroopDescribeInfo GetInfo(int id)
    {
        // The indexer throws KeyNotFoundException for an id that was not loaded; it does not
        // return null.
        return TroopBattleInfoDict[id];
    }
}
