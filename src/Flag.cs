/// <summary>
/// Serializable pairing of a flag number with the boolean it holds.
/// </summary>
[System.Serializable]
public class Flag
{
	public int m_flag;
	public bool m_value;
}
