using UnityEngine;

public class TypewriterText : MonoBehaviour {
	public tk2dTextMesh m_text;
	public bool m_playing;

	public event System.Action OnStart;
	public event System.Action OnStop;

	public void LaunchEffect(string a_text, int a_startIndex) {
		throw new System.NotImplementedException();
	}

	public void UpdateText(string a_text) {
		throw new System.NotImplementedException();
	}

	public void Skip() {
		throw new System.NotImplementedException();
	}

	public void Pause() {
		throw new System.NotImplementedException();
	}

	public void Resume() {
		throw new System.NotImplementedException();
	}
}
