/// <summary>
/// Reads a keyed member as another handled object or as text.
/// </summary>
public interface INEHandled
{
	INEHandled GetAsReference(string a_key);
	string GetAsString(string a_key, bool a_stringEvaluationCompliant = false);
	string ToString(bool a_stringEvaluationCompliant);
}
