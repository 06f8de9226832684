/// <summary>
/// Upgrading and Update are the State byte of a building or debris record that is being built (or
/// cleared) and upgraded. Stop_State is the idle flag of a training or practice queue, whose time
/// does not run.
/// </summary>
public enum BUILD_STATE
{
	Stop_State = 0,
	Upgrading = 2,
	Update = 3,
}
