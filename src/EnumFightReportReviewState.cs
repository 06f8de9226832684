/// <summary>
/// The FightBackState of a battle report: Looked is a report already struck back, whose
/// counterattack button stays hidden.
/// </summary>
public enum EnumFightReportReviewState
{
	FightReportReviewState_Looked = 1,
}
