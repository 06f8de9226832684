using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The player level table (Xml/RoleLevel): one row per level with the experience that level needs
/// to reach the next.
/// </summary>
public class RoleLevelConfig
{
    public static int MaxLevel;

    private static Dictionary<int, int> LevelExpDict;

    public static void LoadXML(string filepath)
    {
        MaxLevel = 0;
        LevelExpDict = new Dictionary<int, int>();

        foreach (XmlNode node in XmlConfigReader.Rows(filepath))
        {
            if (node.Name == "Level")
            {
                int level = XmlConfigReader.Int(node, "Level");
                LevelExpDict.Add(level, XmlConfigReader.Int(node, "Exp"));
                if (level > MaxLevel)
                {
                    MaxLevel = level;
                }
            }
        }
    }

    public static int Get_RoleLevelExpInfoByLevel(int level)
    {
        return LevelExpDict[level];
    }
}
