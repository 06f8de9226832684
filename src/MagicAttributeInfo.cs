/// <summary>
/// Stats and costs of one spell level. Times are in seconds.
/// </summary>
public class MagicAttributeInfo
{
    public int Level;

    /// <summary>
    /// Brewing time and gold price of one spell.
    /// </summary>
    public int CreateTime;

    public int Price;

    /// <summary>
    /// Crystal price and time of researching the next level, and the laboratory level that
    /// research needs (0 at the top level).
    /// </summary>
    public int UPPrice;

    public int UPTime;

    public int UPLevel;

    /// <summary>
    /// The spell lasts PutTime seconds, striking PutTimes times at PutNum points within PutRadius.
    /// </summary>
    public float PutTime;

    public int PutTimes;

    public int PutNum;

    public float PutRadius;

    /// <summary>
    /// Each strike's radius and effects: AffectB is the power (damage, heal or move-speed buff),
    /// AffectA the attack-speed buff.
    /// </summary>
    public float AffectRadius;

    public float AffectA;

    public float AffectB;

    /// <summary>
    /// How long a buff stays on a troop.
    /// </summary>
    public float LeaveTime;
}
