using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The building table (Xml/BuildingInfo): one row per building item, debris included. The rows
/// keep their file order in BuildingSortList, which is the order of the shop pages.
/// </summary>
public class BuildingConfig
{
    /// <summary>
    /// The cost kinds of PlayerActionInfo.source_type.
    /// </summary>
    public class SourceType
    {
        public const int Gold = 1;
        public const int Crystal = 2;
        public const int Cash = 3;
    }

    public class BuildingInfo
    {
        public int ID;
        /// <summary>
        /// Language key of the name; TextID is the key of the description.
        /// </summary>
        public int Name;
        public int TextID;
        public BUILDING_TYPE BuildingClass;
        /// <summary>
        /// The type within the class, such as SOURCE_BUILDING_TYPE or MILITARY_BUILDING_TYPE.
        /// </summary>
        public int BuildingType;
        /// <summary>
        /// The INSHOP_STATE page that sells it; 0 when no shop sells it.
        /// </summary>
        public int ShopType;
        public string Model;
        public string Icon;
        public string Scaffold;
        public string Terrain;
        public string Dust;
        public string MoveAS;
        public string SelectAS;
        public string BuildingOKEffect;
        /// <summary>
        /// Width and length in map cells.
        /// </summary>
        public SBytePair Scale;
        public float HPHeight;
        public float HPLength;
        public int MaxLevel;
        public int MaxHP;
        public int MaxAttack;
        public int MaxGold;
        public int MaxCrystal;
        public int MaxGoldCapacity;
        public int MaxCrystalCapacity;
        public int MaxTroopCapacity;
        /// <summary>
        /// Build cost and time in seconds; debris use them as the cost and time of clearing.
        /// </summary>
        public int Gold;
        public int Crystal;
        public int Cash;
        public int Time;
        public int Exp;
        public int AKType;
        public int DSType;
        public int AttackMode;
        /// <summary>
        /// Troop ids, most preferred first.
        /// </summary>
        public int[] AttackPriority;
        public float ParticleDis;
        public bool Stealth;
        public float StealthAppearAnimTime;
        public float ChangeTargetWaitTime;
    }

    public static Dictionary<int, BuildingInfo> BuildingInfoDict;

    /// <summary>
    /// x is the building id, y its place in the file.
    /// </summary>
    public static List<CIntPair> BuildingSortList;

    /// <summary>
    /// The second file is the debris table, loaded into DebrisConfig.
    /// </summary>
    public static void LoadXML(string filepath, string debrisFilepath)
    {
        BuildingInfoDict = new Dictionary<int, BuildingInfo>();
        BuildingSortList = new List<CIntPair>();

        foreach (XmlNode node in XmlConfigReader.Rows(filepath))
        {
            if (node.Name == "Building")
            {
                BuildingInfo info = new BuildingInfo();
                info.ID = XmlConfigReader.Int(node, "ID");
                info.Name = XmlConfigReader.Int(node, "Name");
                info.TextID = XmlConfigReader.Int(node, "TextID");
                info.BuildingClass = (BUILDING_TYPE)XmlConfigReader.Int(node, "BuildingClass");
                info.BuildingType = XmlConfigReader.Int(node, "BuildingType");
                info.ShopType = XmlConfigReader.Int(node, "ShopType");
                info.Model = XmlConfigReader.Str(node, "Model");
                info.Icon = XmlConfigReader.Str(node, "Icon");
                info.Scaffold = XmlConfigReader.Str(node, "Scaffold");
                info.Terrain = XmlConfigReader.Str(node, "Terrain");
                info.Dust = XmlConfigReader.Str(node, "Dust");
                info.MoveAS = XmlConfigReader.Str(node, "MoveAS");
                info.SelectAS = XmlConfigReader.Str(node, "SelectAS");
                info.BuildingOKEffect = XmlConfigReader.Str(node, "BuildingOKEffect");
                int[] scale = XmlConfigReader.IntArray(node, "Scale");
                info.Scale.x = (byte)scale[0];
                info.Scale.y = (byte)scale[1];
                info.HPHeight = XmlConfigReader.Float(node, "HPHeight");
                info.HPLength = XmlConfigReader.Float(node, "HPLength");
                info.MaxLevel = XmlConfigReader.Int(node, "MaxLevel");
                info.MaxHP = XmlConfigReader.Int(node, "MaxHP");
                info.MaxAttack = XmlConfigReader.Int(node, "MaxAttack");
                info.MaxGold = XmlConfigReader.Int(node, "MaxGold");
                info.MaxCrystal = XmlConfigReader.Int(node, "MaxCrystal");
                info.MaxGoldCapacity = XmlConfigReader.Int(node, "MaxGoldCapacity");
                info.MaxCrystalCapacity = XmlConfigReader.Int(node, "MaxCrystalCapacity");
                info.MaxTroopCapacity = XmlConfigReader.Int(node, "MaxTroopCapacity");
                info.Gold = XmlConfigReader.Int(node, "Gold");
                info.Crystal = XmlConfigReader.Int(node, "Crystal");
                info.Cash = XmlConfigReader.Int(node, "Cash");
                info.Time = XmlConfigReader.Int(node, "Time");
                info.Exp = XmlConfigReader.Int(node, "Exp");
                info.AKType = XmlConfigReader.Int(node, "AKType");
                info.DSType = XmlConfigReader.Int(node, "DSType");
                info.AttackMode = XmlConfigReader.Int(node, "AttackMode");
                info.AttackPriority = XmlConfigReader.IntArray(node, "AttackPriority");
                info.ParticleDis = XmlConfigReader.Float(node, "ParticleDis");
                info.Stealth = XmlConfigReader.Bool(node, "Stealth");
                info.StealthAppearAnimTime = XmlConfigReader.Float(node, "StealthAppearAnimTime");
                info.ChangeTargetWaitTime = XmlConfigReader.Float(node, "ChangeTargetWaitTime");
                BuildingInfoDict.Add(info.ID, info);

                CIntPair sort = new CIntPair();
                sort.x = info.ID;
                sort.y = BuildingSortList.Count;
                BuildingSortList.Add(sort);
            }
        }

        DebrisConfig.LoadXML(debrisFilepath);
    }

    /// <summary>
    /// An id that is not in the table (the shop has an item for every id from 2 on) gets an empty
    /// row, which no shop page shows.
    /// </summary>
    public static BuildingInfo GetBuildingInfo(int id)
    {
        BuildingInfo info;
        return BuildingInfoDict.TryGetValue(id, out info) ? info : new BuildingInfo();
    }

    /// <summary>
    /// The castle: the source building that stores both gold and crystal.
    /// </summary>
    public static BuildingInfo GetHouseBuildInfo()
    {
        return FindBuildingInfo(BUILDING_TYPE.Source, (int)SOURCE_BUILDING_TYPE.Store_All);
    }

    /// <summary>
    /// The laboratory, where troops and spells are researched.
    /// </summary>
    public static BuildingInfo GetResearchBuildInfo()
    {
        return FindBuildingInfo(BUILDING_TYPE.Military, (int)MILITARY_BUILDING_TYPE.Research);
    }

    private static BuildingInfo FindBuildingInfo(BUILDING_TYPE buildingClass, int buildingType)
    {
        foreach (BuildingInfo info in BuildingInfoDict.Values)
        {
            if (info.BuildingClass == buildingClass && info.BuildingType == buildingType)
            {
                return info;
            }
        }
        return null;
    }
}
