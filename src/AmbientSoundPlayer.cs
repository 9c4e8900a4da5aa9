using UnityEngine;

/// <summary>
/// Plays a stage or alert sound of the SoundManager (for example SOUND_RAIN, SOUND_TRAIN,
/// SOUND_ALERT), chosen in the inspector.
/// </summary>
public class AmbientSoundPlayer : MonoBehaviour {
	public int m_Sound;

	public void PlaySound() {
		SoundManager.instance.play(m_Sound);
	}
}
