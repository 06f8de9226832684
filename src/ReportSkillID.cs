/// <summary>
/// The attack type a spell's hit carries (MagicInfo.effectAttackType), by which the attribute table
/// (AttributeTableConfig, AKType) scales its damage: ATTACK_HURT is the magic attack.
/// </summary>
public enum ReportSkillID
{
	ATTACK_HURT = (int)ATTACK_TYPE.MAGIC_ATTACK,
}
