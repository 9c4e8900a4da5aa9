/// <summary>
/// Int aliases for ConstantDefs sound ids; MENU_VALIDATION names the same id as SoundsDefs.select.
/// </summary>
public static class SoundNames
{
	public const int MENU_VALIDATION = ConstantDefs.SOUND_MENUSELECT;
	public const int MENUMUSIC = ConstantDefs.SOUND_MENU_THEME;
	public const int SUPER_HIT = ConstantDefs.SOUND_SUPER_HIT;
	public const int ADD_CHARACTER = ConstantDefs.SOUND_ADD_CHARACTER;
	public const int TIMP_FIGHT = ConstantDefs.SOUND_TIMP_FIGHT;
}
