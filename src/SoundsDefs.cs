/// <summary>
/// More int aliases for ConstantDefs sound ids under lower-case names; as const ints they are
/// copied into each caller.
/// </summary>
public static class SoundsDefs
{
	public const int camera_flash = ConstantDefs.SOUND_FLASH;
	public const int jingle_pause_in = ConstantDefs.SOUND_PAUSE_JINGLE;
	public const int obj_laser_switchactivation = ConstantDefs.SOUND_SWITCH;
	public const int select = ConstantDefs.SOUND_MENUSELECT;
	public const int story_ambilight_loop = ConstantDefs.SOUND_STORYTHEME;
	public const int story_bells = ConstantDefs.SOUND_STORY_BELLS;
}
