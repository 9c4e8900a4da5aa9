/// <summary>
/// Exposes one float weight; how weights are compared is left to callers.
/// </summary>
public interface INEWeighted
{
	float GetWeight();
}
