using UnityEngine;

/// <summary>
/// Static description of a beast type; its text and resource fields are paths or ids used
/// elsewhere.
/// </summary>
public class BeastDescribeInfo
{
    /// <summary>
    /// ID
    /// </summary>
    public int ID;

    /// <summary>
    /// 名字
    /// </summary>
    public int Name;

    /// <summary>
    /// 描述
    /// </summary>
    public string Des;

    /// <summary>
    /// 预设路径
    /// </summary>
    public string Prefab;

    /// <summary>
    /// UIPrefab
    /// </summary>
    public string UIPrefab;

    /// <summary>
    /// 空中单位
    /// </summary>
    public bool AirUnit;

    /// <summary>
    /// 攻击方式
    /// </summary>
    public int AKWay;

    /// <summary>
    /// 攻击特效Bullet
    /// </summary>
    public string AKEffect;

    /// <summary>
    /// 攻击目标数:Normal为1,穿透单位数，群攻单位数
    /// </summary>
    public int AKTarget;

    /// <summary>
    /// 属性
    /// </summary>
    public int AKAttribute;

    /// <summary>
    /// 人口：该单位所消耗的人口
    /// </summary>
    public int Population;

    /// <summary>
    /// 血条高度
    /// </summary>
    public float Height;

    /// <summary>
    /// 攻击特效播放时间
    /// </summary>
    public float AKParTime;

    /// <summary>
    /// 长度
    /// </summary>
    public int HPLength;

    /// <summary>
    /// 最大进化品质
    /// </summary>
    public int MaxQuality;
    
    /// <summary>
    /// 最大进化品阶
    /// </summary>
    public int MaxRarity;

    /// <summary>
    /// UI界面血条高度
    /// </summary>
    public float HPHeight;

    /// <summary>
    /// 远程攻击距离
    /// </summary>
    public float AKRange;

    /// <summary>
    /// 宠物攻击类型
    /// </summary>
    public int AKType;

    /// <summary>
    /// 宠物防御类型
    /// </summary>
    public int DSType;

    /// <summary>
    /// 野猪：单点攻击
    /// 巨魔：穿透
    /// 哥布林：群攻
    /// </summary>
    public int AttackMode;

    /// <summary>
    /// 范围系数：攻击距离的倍数 (群攻时使用)
    /// </summary>
    public int RangeRadious;
}
