/// <summary>
/// One task of the newbie guide (TutorialConfig).
/// </summary>
public class TutorialInfo
{
    public FinishConditions finishConditions;

    /// <summary>
    /// For eIF_BuildUpgrade: the building id, the level that finishes the task, and the step to
    /// resume at while the building is being built or upgraded. Other tasks name their building,
    /// world and stage here.
    /// </summary>
    public int[] FCParams;

    /// <summary>
    /// A troop id and a number of troops, for the tasks that field troops.
    /// </summary>
    public int[] SEParams;
}
