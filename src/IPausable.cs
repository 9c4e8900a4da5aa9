/// <summary>
/// Hook pair run as a pause begins and as it ends.
/// </summary>
public interface IPausable
{
	void onEnterPause();
	void onExitPause();
}
