/*
 * Reads the building level table into a two-level dictionary, keyed by building id and then by
 * level, and hands rows back typed by building class. Each row becomes the subclass chosen by
 * BuildingConfig's class for that building id and reads that class's own columns. It then gets the
 * columns every level shares. The typed getters cast the stored row, so each returns data only for
 * buildings of the matching class. LoadXML must run before any getter.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// The building level table (Xml/BuildingLevelInfo): one row per building id and level. A row
/// becomes the level info of its building's class, so BuildingConfig must be loaded first. Costs
/// and the time in seconds are those of reaching the row's level.
/// </summary>
public class BuildingLevelConfig
{
    /// <summary>
    /// Columns every building level has. The subclasses below each add the columns of one building
    /// class, and a row of a class with no case stays this base type.
    /// </summary>
    public class BuildingLevelInfo
    {
        public byte Level;
        public int HP;
        public int Gold;
        public int Crystal;
        public int Cash;
        public int Time;
        /// <summary>
        /// Player experience for finishing the level.
        /// </summary>
        public int Exp;
        public int DependCastleLevel;
        public string Model;
    }

    public class SourceLevelInfo : BuildingLevelInfo
    {
        public int Capacity;
        /// <summary>
        /// Output per hour; MaxProduction caps what the building holds until it is collected.
        /// </summary>
        public int Production;
        public int MaxProduction;
    }

    public class DefenseLevelInfo : BuildingLevelInfo
    {
        public int Attack;
        public int HurtValue;
        public int Storage;
        public int Cost;
        public float InsideRange;
        public float OutsideRange;
        public float RangeRadious;
        /// <summary>
        /// Seconds between attacks.
        /// </summary>
        public float Internal;
        public Vector3 Offset;
    }

    public class MilitaryLevelInfo : BuildingLevelInfo
    {
        /// <summary>
        /// How many troop or spell kinds the level opens.
        /// </summary>
        public int ArmsType;
        /// <summary>
        /// Cast down from the int column, so only the low 16 bits are kept: 32768 would read as
        /// -32768.
        /// </summary>
        public short Queuelength;
    }

    public class WallLevelInfo : BuildingLevelInfo
    {
        public int AIWeight;
    }

    public class BeastBuildLevelInfo : BuildingLevelInfo
    {
        public int OwnLimit;
    }

    public class GuildLevelInfo : BuildingLevelInfo
    {
    }

    /// <summary>
    /// The outer key is the building id and the inner key is the level. An inner dictionary exists
    /// only for ids that had at least one row.
    /// </summary>
    private static Dictionary<int, Dictionary<int, BuildingLevelInfo>> LevelInfoDict;

    /// <summary>
    /// Builds the whole table anew on each call. Only nodes named Level are read.
    /// </summary>
    public static void LoadXML(string filepath)
    {
        LevelInfoDict = new Dictionary<int, Dictionary<int, BuildingLevelInfo>>();

        foreach (XmlNode node in XmlConfigReader.Rows(filepath))
        {
            if (node.Name == "Level")
            {
                int id = XmlConfigReader.Int(node, "ID");
                BuildingLevelInfo info;
                // The building's class picks the subclass and its extra columns. Guild, which has
                // no extra columns, and any class without a case still get the shared columns
                // after the switch.
                switch (BuildingConfig.GetBuildingInfo(id).BuildingClass)
                {
                    case BUILDING_TYPE.Source:
                        SourceLevelInfo source = new SourceLevelInfo();
                        source.Capacity = XmlConfigReader.Int(node, "Capacity");
                        source.Production = XmlConfigReader.Int(node, "Production");
                        source.MaxProduction = XmlConfigReader.Int(node, "MaxProduction");
                        info = source;
                        break;
                    case BUILDING_TYPE.Defense:
                        DefenseLevelInfo defense = new DefenseLevelInfo();
                        defense.Attack = XmlConfigReader.Int(node, "Attack");
                        defense.HurtValue = XmlConfigReader.Int(node, "HurtValue");
                        defense.Storage = XmlConfigReader.Int(node, "Storage");
                        defense.Cost = XmlConfigReader.Int(node, "Cost");
                        defense.InsideRange = XmlConfigReader.Float(node, "InsideRange");
                        defense.OutsideRange = XmlConfigReader.Float(node, "OutsideRange");
                        defense.RangeRadious = XmlConfigReader.Float(node, "RangeRadious");
                        defense.Internal = XmlConfigReader.Float(node, "Internal");
                        defense.Offset = XmlConfigReader.Vector(node, "Offset");
                        info = defense;
                        break;
                    case BUILDING_TYPE.Military:
                        MilitaryLevelInfo military = new MilitaryLevelInfo();
                        military.ArmsType = XmlConfigReader.Int(node, "ArmsType");
                        military.Queuelength = (short)XmlConfigReader.Int(node, "Queuelength");
                        info = military;
                        break;
                    case BUILDING_TYPE.Wall:
                        WallLevelInfo wall = new WallLevelInfo();
                        wall.AIWeight = XmlConfigReader.Int(node, "AIWeight");
                        info = wall;
                        break;
                    case BUILDING_TYPE.Beast:
                        BeastBuildLevelInfo beast = new BeastBuildLevelInfo();
                        beast.OwnLimit = XmlConfigReader.Int(node, "OwnLimit");
                        info = beast;
                        break;
                    case BUILDING_TYPE.Guild:
                        info = new GuildLevelInfo();
                        break;
                    default:
                        info = new BuildingLevelInfo();
                        break;
                }
                // The shared columns are set after the switch, on whichever subclass was made.
                // Level is cast to byte and is also the inner key below, so levels run from 0 to
                // 255.
                info.Level = (byte)XmlConfigReader.Int(node, "Level");
                info.HP = XmlConfigReader.Int(node, "HP");
                info.Gold = XmlConfigReader.Int(node, "Gold");
                info.Crystal = XmlConfigReader.Int(node, "Crystal");
                info.Cash = XmlConfigReader.Int(node, "Cash");
                info.Time = XmlConfigReader.Int(node, "Time");
                info.Exp = XmlConfigReader.Int(node, "Exp");
                info.DependCastleLevel = XmlConfigReader.Int(node, "DependCastleLevel");
                info.Model = XmlConfigReader.Str(node, "Model");

                // The inner dictionary is made on the first row of each building id.
                if (!LevelInfoDict.ContainsKey(id))
                {
                    LevelInfoDict.Add(id, new Dictionary<int, BuildingLevelInfo>());
                }
                // A second row with the same id and level makes Add throw ArgumentException, which
                // ends the load.
                LevelInfoDict[id].Add(info.Level, info);
            }
        }
    }

    /// <summary>
    /// Throws for a building id or level that is not in the table.
    /// </summary>
    public static BuildingLevelInfo Build_GetDictInfo(int id, int level)
    {
        return LevelInfoDict[id][level];
    }

    public static SourceLevelInfo Source_GetDictInfo(int id, int level)
    {
        // The cast throws InvalidCastException when the building's class made a different row
        // type. Ids or levels that are not in the table throw as in Build_GetDictInfo.
        return (SourceLevelInfo)LevelInfoDict[id][level];
    }

    public static DefenseLevelInfo Defense_GetDictInfo(int id, int level)
    {
        // The same rule, for buildings of the Defense class.
        return (DefenseLevelInfo)LevelInfoDict[id][level];
    }

    public static MilitaryLevelInfo Military_GetDictInfo(int id, int level)
    {
        // The same rule, for the Military class.
        return (MilitaryLevelInfo)LevelInfoDict[id][level];
    }

    /// <summary>
    /// A wall under construction has level 0 in its record and the row of level 1, as BuildingWall
    /// reads it for that state.
    /// </summary>
    public static WallLevelInfo Wall_GetDictInfo(int id, int level)
    {
        // Level 0 reads row 1 and any other level reads its own row, so a level-0 row in the table
        // is never returned here.
        return (WallLevelInfo)LevelInfoDict[id][level == 0 ? 1 : level];
    }
}
