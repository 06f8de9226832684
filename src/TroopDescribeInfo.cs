/// <summary>
/// Static description of a troop type. Beasts fielded as monsters are described the same way
/// (BeastConfig.GetTroopDescInfo).
/// </summary>
public class TroopDescribeInfo
{
    public int ID;

    /// <summary>
    /// Language key of the name.
    /// </summary>
    public int Name;

    public string Icon;

    /// <summary>
    /// Model under GameObject/soldier/ (monsters: GameObject/monster/).
    /// </summary>
    public string Prefab;

    public bool AirUnit;

    public int AKType;

    public int DSType;

    /// <summary>
    /// Preferred target, as read by UIMain.ConvertAKTargetToString.
    /// </summary>
    public int AKTarget;

    /// <summary>
    /// Ranged attack distance; 0 for melee.
    /// </summary>
    public float AKRange;

    public int AttackMode;

    /// <summary>
    /// Area attack radius as a multiple of the attack distance; 0 for a single target.
    /// </summary>
    public int RangeRadious;

    public int Population;

    public float Height;

    public float HPHeight;

    public float HPLength;
}
