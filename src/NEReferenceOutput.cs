/// <summary>
/// Another name for the NEEventSceneResult values, so a scene result compares with it directly.
/// </summary>
public static class NEReferenceOutput
{
	public const NEEventSceneResult SUCCESS = NEEventSceneResult.SUCCESS;
}
