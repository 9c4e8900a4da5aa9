/// <summary>
/// Two-valued outcome of an event scene; NEReferenceOutput.SUCCESS holds its SUCCESS value.
/// </summary>
public enum NEEventSceneResult
{
	SUCCESS,
	FAILURE
}
