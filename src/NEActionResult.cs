/// <summary>
/// What an action's Update reports; each action shown here returns SUCCESS immediately.
/// </summary>
public enum NEActionResult
{
	SUCCESS,
	RUNNING,
	ABORT,
	REROUTE
}
