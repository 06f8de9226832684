using System.Xml;

/// <summary>
/// The resource shop table (Xml/ResourceShopInfo). The shop prices its resources from the player's
/// storage (SceneMain), so the game reads no rows of it; loading checks that the file is there.
/// </summary>
public class ResourceShopConfig
{
    public static void LoadXML(string filepath)
    {
        XmlConfigReader.Rows(filepath);
    }
}
