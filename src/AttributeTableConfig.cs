/*
 * Loads a table of attack-type and defense-type pairs from an XML text resource, then looks up a
 * float for a given pair. LoadXML must run before GetParameter, because the list is null until
 * then.
 */
using System.Collections;
using System.Globalization;
using System.Xml;
using UnityEngine;

public class AttributeTableConfig 
{
    /// <summary>
    /// One table row: an attack type, a defense type and the value for that pair.
    /// </summary>
    public class AttributeInfo
    {
        public int AKType;
        public int DSType;
        public float Parameter;
    }

    public static ArrayList AttributeInfoList;

    public static void LoadXML(string filepath)
    {
        string xmlfile = HelperTool.LoadTextAsset(filepath);

        XmlDocument xml = new XmlDocument();
        xml.LoadXml(xmlfile);

        XmlNode root = xml.DocumentElement;

        AttributeInfoList = new ArrayList(root.ChildNodes.Count);

        foreach (XmlNode node in root.ChildNodes)
        {
            // Child nodes other than Attribute elements are skipped. If an attribute is missing,
            // GetNamedItem returns null and the Value read throws.
            if (node.Name == "Attribute")
            {
                AttributeInfo info = new AttributeInfo();
                info.AKType = int.Parse(node.Attributes.GetNamedItem("AKType").Value);
                info.DSType = int.Parse(node.Attributes.GetNamedItem("DSType").Value);
                // The value is parsed with the invariant culture, so a decimal point is expected
                // whatever the device locale.
                info.Parameter = float.Parse(node.Attributes.GetNamedItem("Parameter").Value, CultureInfo.InvariantCulture);
                AttributeInfoList.Add(info);
            }
        }
    }

    public static float GetParameter(int akType, int dsType)
    {
        // Linear scan in file order, so when a pair appears more than once the first row loaded
        // wins.
        foreach (AttributeInfo info in AttributeInfoList)
        {
            if (info.AKType == akType && info.DSType == dsType)
            {
                return info.Parameter;
            }
        }
        // Pairs that are not in the table get 1.0.
        return 1.0f;
    }
}
