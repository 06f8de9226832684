using System.Collections.Generic;

/// <summary>
/// One world of PvE stages (MapConfig).
/// </summary>
public class MapInfo
{
    public int ID;

    /// <summary>
    /// Name of the world's button, which is also the language key of its title.
    /// </summary>
    public string Button;

    /// <summary>
    /// The world's map prefab under GameObject/map/mapdatapfb/.
    /// </summary>
    public string Map;

    /// <summary>
    /// The world that opens after this one; 0 for none.
    /// </summary>
    public int Nextworld;

    /// <summary>
    /// Keyed by stage id, in file order.
    /// </summary>
    public Dictionary<int, StageInfo> DictStages;
}
