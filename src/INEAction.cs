/// <summary>
/// Story step: Start begins it, Update returns RUNNING until finished, Stop unsubscribes.
/// </summary>
public interface INEAction
{
	NEScene Scene { get; set; }
	void Start();
	NEActionResult Update();
	void Stop();
}
