/// <summary>
/// The values index the per-level CPU tables and are stepped with ++ and --, so they stay 0, 1, 2.
/// </summary>
public enum CPULevel
{
	EASY = 0,
	MEDIUM = 1,
	HARD = 2
}
