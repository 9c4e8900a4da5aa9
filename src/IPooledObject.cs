/// <summary>
/// Pool hooks; a bat, for one, clears owner and targets on activation.
/// </summary>
public interface IPooledObject
{
	void OnPoolActivate();
	void OnPoolDeactivate();
}
