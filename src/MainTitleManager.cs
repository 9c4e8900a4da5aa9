using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Title screen. The device that presses Start or Jump becomes the menu device and the menu opens;
/// left alone for TIME_DEMO seconds, it plays the demo match.
/// </summary>
public class MainTitleManager : MonoBehaviour {

	void Start () {
		// Back from a demo match, which leaves the flag set.
		PermanentGameProperties.instance.m_demo = false;
		Invoke("launchDemo", ConstantDefs.TIME_DEMO);
	}

	void Update () {
		ActionSet actions = PermanentGameProperties.instance.defaultActions;
		if (actions.Start.WasPressed || actions.Jump.WasPressed) {
			CancelInvoke("launchDemo");
			PermanentGameProperties.instance.ResetMenuDevice();
			PermanentGameProperties.instance.InitializeMenuDevice(actions.ActiveDevice);
			SceneManager.LoadScene("Menu");
		}
	}

	void launchDemo () {
		PermanentGameProperties.LaunchDemo();
	}
}
