/// <summary>
/// Status values; NONE is zero, so an unset field holds NONE.
/// </summary>
public enum Status
{
	NONE,
	CONFUSED
}
