/// <summary>
/// State of a player slot. OFF is the default, so a freshly allocated array means every slot is off.
/// </summary>
public enum CharacterSelectorMode
{
	OFF,
	PLAYER,
	CPU
}
