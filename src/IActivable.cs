/// <summary>
/// Lets a caller switch any implementer on without knowing its type.
/// </summary>
public interface IActivable
{
	void activate();
}
