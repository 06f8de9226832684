using UnityEngine;

/// <summary>
/// Per-level combat stats for a beast. Times are in seconds.
/// </summary>
public class BeastBattleInfo
{
    public int ID;

    public string Icon;

    public int Quality;

    public int Rarity;

    /// <summary>
    /// 快速转换经验数
    /// </summary>
    public int UPEXP;

    /// <summary>
    /// 快速转换升级所需时间（s）
    /// </summary>
    public int UPTime;

    /// <summary>
    /// 增加等级上限
    /// </summary>
    public int UPLevel;

    /// <summary>
    /// 血量
    /// </summary>
    public int HP;

    /// <summary>
    /// 首次训练时间
    /// </summary>
    public int TrainTime;

    /// <summary>
    /// 移动速度
    /// </summary>
    public float MoveSpeed;

    /// <summary>
    /// 攻击力
    /// </summary>
    public float AKValue;

    /// <summary>
    /// 攻速
    /// </summary>
    public float AKSpeed;

    /// <summary>
    /// 成长血量
    /// </summary>
    public int UPHP;

    /// <summary>
    /// 成长攻击力
    /// </summary>
    public float UPAK;

    /// <summary>
    /// No unit is shown for AKInterval or AKDistance.
    /// </summary>
    public float AKInterval;

    public float AKDistance;

    public int MaxLevel;
}
