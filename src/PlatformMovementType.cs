/// <summary>
/// At the end of its path a PingPong platform goes back the way it came; a Cycle platform returns to
/// the first point.
/// </summary>
public enum PlatformMovementType
{
	PingPong,
	Cycle
}
