using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuPanelManager : PanelManager{

	// Use this for initialization
	public override void Start () {
        base.Start();
        // Every mode starts from here with no chapter, no arcade opponent and no selection.
        PermanentGameProperties.instance.InitializeAll();
        launchTitle();
	}
	
    private void launchTitle()
    {
        // Any menu input restarts the 30 s idle timer, and after 30 s with no input the title
        // scene loads again.
        CancelInvoke("relaunchTitle");
        Invoke("relaunchTitle", 30f);
    }

    void Update()
    {
        if (PermanentGameProperties.instance.menuActions.AnyActionWasPressed())
        {
            launchTitle();
        }
    }

    private void relaunchTitle()
    {
        SceneManager.LoadScene("MainTitle");
    }
}
