using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// The guild war strongpoint table (Xml/GuildSpointInfo): one row per strongpoint, with where its
/// buttons and the troop donation panel sit on the guild war map.
/// </summary>
public class GuildSpointInfoConfig
{
    public class SpointInfo
    {
        /// <summary>
        /// Language key of the name.
        /// </summary>
        public int NameID;
        public Vector3 VieBtnPos;
        public Vector3 DSoldierPanlePos;
        public Vector3 DSoldierBackPos;
        public Vector3 DSoldierArrowPos;
        /// <summary>
        /// Turn of the donation arrow, in degrees.
        /// </summary>
        public float ArrowRation;
    }

    public static Dictionary<int, SpointInfo> Dict;

    public static void LoadXML(string filepath)
    {
        Dict = new Dictionary<int, SpointInfo>();

        foreach (XmlNode node in XmlConfigReader.Rows(filepath))
        {
            if (node.Name == "Spoint")
            {
                SpointInfo info = new SpointInfo();
                info.NameID = XmlConfigReader.Int(node, "NameID");
                info.VieBtnPos = XmlConfigReader.Vector(node, "VieBtnPos");
                info.DSoldierPanlePos = XmlConfigReader.Vector(node, "DSoldierPanlePos");
                info.DSoldierBackPos = XmlConfigReader.Vector(node, "DSoldierBackPos");
                info.DSoldierArrowPos = XmlConfigReader.Vector(node, "DSoldierArrowPos");
                info.ArrowRation = XmlConfigReader.Float(node, "ArrowRation");
                Dict.Add(XmlConfigReader.Int(node, "ID"), info);
            }
        }
    }
}
