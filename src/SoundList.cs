public static class SoundList
{
	/// <summary>
	/// Int constants rather than an enum, so they pass to SoundManager.play(int) without a cast.
	/// </summary>
	public static class Enum
	{
		public const int SFX_ADMIN_OKHIGH = ConstantDefs.SOUND_CLICK;
	}
}
