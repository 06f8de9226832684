using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The PvE world table (Xml/MapInfo): one Map element per world, holding one Stage element per
/// stage. Worlds and stages keep their file order, so the first and last in the file are the
/// first and last of the game.
/// </summary>
public class MapConfig
{
    /// <summary>
    /// The StageInfo.IsSpecial value of a special stage.
    /// </summary>
    public const int SPECIALSTAGE = 1;

    public static Dictionary<int, MapInfo> MapInfoDict;

    public static void LoadXML(string filepath)
    {
        MapInfoDict = new Dictionary<int, MapInfo>();

        foreach (XmlNode node in XmlConfigReader.Rows(filepath))
        {
            if (node.Name == "Map")
            {
                MapInfo info = new MapInfo();
                info.ID = XmlConfigReader.Int(node, "ID");
                info.Button = XmlConfigReader.Str(node, "Button");
                info.Map = XmlConfigReader.Str(node, "Map");
                info.Nextworld = XmlConfigReader.Int(node, "Nextworld");
                info.DictStages = new Dictionary<int, StageInfo>();

                foreach (XmlNode stageNode in node.ChildNodes)
                {
                    if (stageNode.Name == "Stage")
                    {
                        StageInfo stage = new StageInfo();
                        stage.StageID = XmlConfigReader.Int(stageNode, "StageID");
                        stage.Name = XmlConfigReader.Str(stageNode, "Name");
                        stage.Nextstage = XmlConfigReader.Int(stageNode, "Nextstage");
                        stage.Exp = XmlConfigReader.Int(stageNode, "Exp");
                        stage.Golden = XmlConfigReader.Int(stageNode, "Golden");
                        stage.Crystal = XmlConfigReader.Int(stageNode, "Crystal");
                        stage.Marrow = XmlConfigReader.Int(stageNode, "Marrow");
                        stage.IsSpecial = XmlConfigReader.Int(stageNode, "IsSpecial");
                        stage.VipUseCash = XmlConfigReader.IntArray(stageNode, "VipUseCash");
                        info.DictStages.Add(stage.StageID, stage);
                    }
                }
                MapInfoDict.Add(info.ID, info);
            }
        }
    }

    public static MapInfo GetMapInfo(int worldId)
    {
        return MapInfoDict[worldId];
    }

    /// <summary>
    /// Returns null when no world has that button name.
    /// </summary>
    public static MapInfo GetMapInfoToButtonName(string button)
    {
        foreach (MapInfo info in MapInfoDict.Values)
        {
            if (info.Button == button)
            {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns null when the world has no stage with that id.
    /// </summary>
    public static StageInfo GetStageInfo(int worldId, int stageId)
    {
        StageInfo stage;
        GetMapInfo(worldId).DictStages.TryGetValue(stageId, out stage);
        return stage;
    }

    /// <summary>
    /// Returns null when the world has no stage with that name.
    /// </summary>
    public static StageInfo GetStageInfo(int worldId, string stageName)
    {
        foreach (StageInfo stage in GetMapInfo(worldId).DictStages.Values)
        {
            if (stage.Name == stageName)
            {
                return stage;
            }
        }
        return null;
    }

    public static MapInfo FirstWorld()
    {
        foreach (MapInfo info in MapInfoDict.Values)
        {
            return info;
        }
        return null;
    }

    public static StageInfo MapFirstStage(int worldId)
    {
        foreach (StageInfo stage in GetMapInfo(worldId).DictStages.Values)
        {
            return stage;
        }
        return null;
    }

    public static StageInfo MapLastStage(int worldId)
    {
        StageInfo last = null;
        foreach (StageInfo stage in GetMapInfo(worldId).DictStages.Values)
        {
            last = stage;
        }
        return last;
    }
}
