/// <summary>
/// One PvE stage of a world (MapConfig). Golden, Crystal, Marrow, BreakTimes and isCalculate are
/// rewritten at run time from the player's plunder of a special stage.
/// </summary>
public class StageInfo
{
    public int StageID;

    /// <summary>
    /// Name of the stage's object in the world map and of its map file (Resources/MapData/).
    /// </summary>
    public string Name;

    /// <summary>
    /// The stage that opens after this one; 0 for none.
    /// </summary>
    public int Nextstage;

    /// <summary>
    /// Player experience for destroying the stage's castle.
    /// </summary>
    public int Exp;

    /// <summary>
    /// Resources the stage holds for plunder.
    /// </summary>
    public int Golden;

    public int Crystal;

    public int Marrow;

    /// <summary>
    /// MapConfig.SPECIALSTAGE for a special stage, which must be cleared fully and can be
    /// replayed for cash.
    /// </summary>
    public int IsSpecial;

    /// <summary>
    /// Cash of a replay of a special stage, by VIP level (index Vip - 1).
    /// </summary>
    public int[] VipUseCash;

    public int BreakTimes;

    public bool isCalculate;
}
