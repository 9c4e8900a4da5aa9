/*
 * Runs the loading screen: it loads the scene named by the "levelScene" property in the
 * background, shows a random tip, and switches to the next scene after a fade. Awake caches the
 * three text objects so that Start and the coroutines can use them. cr_Load and Update communicate
 * through m_validate. Update watches for Jump or Shoot at all times, so a press made before
 * loading ends is already counted. Shoot also turns tips off for later loads.
 */
using System.Collections;
using UnityEngine;

public class LoadingManager : MonoBehaviour
{      
    private bool m_tip;
    private bool m_validate;

    private GameObject m_loadingTm;
    private GameObject m_nextTm;
    private GameObject m_hideTm;

    private AsyncOperation op;

    void Awake()
    {
        m_loadingTm = GameObject.Find("LoadingTm");
        m_nextTm = GameObject.Find("NextTm");
        m_hideTm = GameObject.Find("HideTm");
    }

    void Start()
    {
        // Tips are on unless the stored value is something other than "1"; "1" is also the default
        // when nothing is stored.
        m_tip = PermanentGameProperties.instance.GetValue(ConstantDefs.FIELD_TIPS, true, "1") == "1";

        Tip tip = TipsManager.instance.GetRandomTip();
        GameObject.Find("Tip/Text").GetComponent<LocalizedText>().UpdateParameters(LocalizationManager.instance.GetText(tip.m_text));
        GameObject.Find("Tip/Capture").GetComponent<tk2dSprite>().SetSprite(tip.m_image);

        // The tip is filled in even when hidden. Hiding it also means cr_Load skips waiting for a
        // press.
        GameObject.Find("Tip").SetActive(m_tip);

        m_loadingTm.SetActive(true);
        m_nextTm.SetActive(false);

        StartCoroutine(cr_Load());
    }
    void Update()
    {

        if (PermanentGameProperties.instance.menuActions.Jump.WasPressed || PermanentGameProperties.instance.menuActions.Shoot.WasPressed)
        {
            if (PermanentGameProperties.instance.menuActions.Shoot.WasPressed)
            {
                PermanentGameProperties.instance.SetValue(ConstantDefs.FIELD_TIPS, "0", true);
                PermanentGameProperties.instance.SaveOptionsToCloud();
                // Shoot saves the tips-off choice right away and syncs it, then confirms with the
                // "hide" text instead of the "next" text.
                StartCoroutine(blinkAndSelect(m_hideTm.GetComponent<tk2dTextMesh>()));
            }
            else
            {
                StartCoroutine(blinkAndSelect(m_nextTm.GetComponent<tk2dTextMesh>()));
            }
            m_validate = true;
            SoundManager.instance.play(17);            
        }
    }

    private void setVisible(tk2dTextMesh tm, bool visible)
    {
        Color c = tm.color;
        c.a = visible ? 1 : 0;
        tm.color = c;
    }

    private IEnumerator blinkAndSelect(tk2dTextMesh tm)
    {
        // Three on/off cycles of 0.05s each last 0.3s and leave the text invisible.
        for (int i = 0; i < 3; ++i)
        {
            setVisible(tm, true);
            yield return new WaitForSeconds(0.05f);
            setVisible(tm, false);
            yield return new WaitForSeconds(0.05f);
        }
    }

    private IEnumerator cr_Load()
    {


        op = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(PermanentGameProperties.instance.GetValue("levelScene", false, null));
        // With activation held back, progress stops at 0.9, so the loop below ends once loading
        // itself is complete.
        op.allowSceneActivation = false;


        while (op.progress < 0.9f)
        {
            yield return 0;
        }
        if (m_tip)
        {
            m_loadingTm.SetActive(false);
            m_nextTm.SetActive(true);
            while (!m_validate)
            {
                yield return 0;
            }
        }

        SpriteCameraFade camFade = GameObject.Find("FadePixelScreen").GetComponent<SpriteCameraFade>();
        camFade.SetScreenOverlayColor(new Color(0, 0, 0, 0));
        camFade.StartFade(Color.black, 0.5f, () =>
        {
            // The new scene becomes active only after the 0.5s fade to black has finished.
            op.allowSceneActivation = true;
        });
    }
}
