/// <summary>
/// Combat stats and costs of one troop level. Times are in seconds.
/// </summary>
public class TroopBattleInfo
{
    public int ID;

    public byte Lvl;

    public int HP;

    public int AKValue;

    public float AKSpeed;

    public float AKInterval;

    public float AKDistance;

    public float MoveSpeed;

    /// <summary>
    /// Training time and crystal price of one troop.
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
}
