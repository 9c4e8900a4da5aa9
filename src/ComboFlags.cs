/// <summary>
/// Gives ConstantDefs.TAG_STICKIT a combo name; both constants hold one value.
/// </summary>
public static class ComboFlags
{
	public const int TACT_STICKY = ConstantDefs.TAG_STICKIT;
}
