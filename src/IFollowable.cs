/// <summary>
/// Answers through isFollowable whether the implementer may be followed right now.
/// </summary>
public interface IFollowable
{
	bool isFollowable();
}
