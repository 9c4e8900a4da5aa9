/// <summary>
/// Player limit; as a const it is copied into each caller at compile time.
/// </summary>
public static class GameConstants
{
	public const int MAX_PLAYERS = 4;
}
