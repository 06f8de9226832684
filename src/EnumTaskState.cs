/// <summary>
/// The State byte of a task record (CntUserTaskInfo.State).
/// </summary>
public static class EnumTaskState
{
	public const byte ETS_Running = 1;
}
