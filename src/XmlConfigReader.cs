using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// Reads the XML config tables: one root element with one child element per row and one
/// attribute per field. An attribute a row leaves out reads as 0, false, an empty string or an
/// empty list, so rows carry only the values they need. Numbers use the invariant culture, lists
/// and vectors are comma-separated ("1,2,3").
/// </summary>
public class XmlConfigReader
{
    public static XmlNodeList Rows(string filepath)
    {
        XmlDocument xml = new XmlDocument();
        xml.LoadXml(HelperTool.LoadTextAsset(filepath));
        return xml.DocumentElement.ChildNodes;
    }

    public static string Str(XmlNode node, string name)
    {
        XmlNode attr = node.Attributes.GetNamedItem(name);
        return attr == null ? string.Empty : attr.Value;
    }

    public static int Int(XmlNode node, string name)
    {
        string value = Str(node, name);
        return value.Length == 0 ? 0 : int.Parse(value, CultureInfo.InvariantCulture);
    }

    public static float Float(XmlNode node, string name)
    {
        string value = Str(node, name);
        return value.Length == 0 ? 0f : float.Parse(value, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// "1" is true and "0" is false.
    /// </summary>
    public static bool Bool(XmlNode node, string name)
    {
        return Int(node, name) != 0;
    }

    public static int[] IntArray(XmlNode node, string name)
    {
        string value = Str(node, name);
        if (value.Length == 0)
        {
            return new int[0];
        }
        string[] parts = value.Split(',');
        int[] result = new int[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            result[i] = int.Parse(parts[i], CultureInfo.InvariantCulture);
        }
        return result;
    }

    /// <summary>
    /// "x,y,z"; a missing attribute gives Vector3.zero.
    /// </summary>
    public static Vector3 Vector(XmlNode node, string name)
    {
        string value = Str(node, name);
        if (value.Length == 0)
        {
            return Vector3.zero;
        }
        string[] parts = value.Split(',');
        return new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture),
            float.Parse(parts[1], CultureInfo.InvariantCulture),
            float.Parse(parts[2], CultureInfo.InvariantCulture));
    }
}
