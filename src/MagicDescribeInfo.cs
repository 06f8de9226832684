/// <summary>
/// Static description of a spell (ids as MagicBase.MagicType).
/// </summary>
public class MagicDescribeInfo
{
    public int ID;

    /// <summary>
    /// Language keys of the name and the description.
    /// </summary>
    public int Name;

    public int Des;

    public string Icon;

    public int Population;

    public int MaxLevel;

    /// <summary>
    /// Effect kind (1 to 5), which sets the effect text and bars of the spell panel.
    /// </summary>
    public int AKWays;

    /// <summary>
    /// Element shown in the spell panel: 1 water, 2 light, 3 fire.
    /// </summary>
    public int Attribute;

    public bool AffectAirUnit;
}
