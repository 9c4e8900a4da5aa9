public static class MathUtils
{
	/// <summary>
	/// Linear remap of a_value from [a_inMin, a_inMax] to [a_outMin, a_outMax], not clamped.
	/// </summary>
	public static float Map(float a_inMin, float a_inMax, float a_outMin, float a_outMax, float a_value)
	{
		return a_outMin + (a_value - a_inMin) * (a_outMax - a_outMin) / (a_inMax - a_inMin);
	}
}
