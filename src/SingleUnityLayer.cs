using System;

/// <summary>
/// One layer picked in the inspector, stored as its index.
/// </summary>
[Serializable]
public class SingleUnityLayer
{
	public int m_LayerIndex;

	public int Mask
	{
		get { return 1 << m_LayerIndex; }
	}
}
