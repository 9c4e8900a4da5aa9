/*
 * Shows each level in turn, either automatically or one step per key press, by loading the level
 * prefabs into the scene and moving a point the camera follows. Start waits for the "Game" pool to
 * initialise before present runs, so pooled objects exist before loadStage removes them. present
 * creates the followed points once, and Update and cr_present reuse them. m_currentStage is shared
 * by all paths and picks which ALL_STAGES entry loadStage instantiates.
 */
using System.Collections;
using UnityEngine;

public class LevelPresenterManager : MonoBehaviour
{

    private const float travelingTime = 5f;

    public string[] ALL_STAGES = new string[]
    {
        "Stage_Bank",
        "Stage_Tutorial",
        "Stage",
        "Stage_Air",
        "Stage_Lab",
        "Stage_Cemetery",
        "Stage_Train",
        "Stage_Boss",
    };

    /// <summary>
    /// Starts at -1 so that the first manual step, (-1 + 1) % 8, loads index 0.
    /// </summary>
    private int m_currentStage = -1;

    private GameObject m_stage;

    private float xFrom;

    private float xTo;

    public bool m_Automatic;

    private GameObject dummy;

    void Start()
    {
        PoolManager.instance.Initialize("Game", () =>
        {
            present();
        });
    }
    void Update()
    {        
        if (Input.GetKeyDown(KeyCode.Space))
        {            
            // Wraps around: from the last index 7, (7 + 1) % 8 gives 0.
            m_currentStage = (m_currentStage + 1) % ALL_STAGES.Length;
            loadStage();
            dummy.transform.position = FindObjectOfType<GameZoneManager>().GetCenterPoint();
        }
    }

    private void present()
    {
        dummy = new GameObject("Dummy");
        Vector3 center = FindObjectOfType<GameZoneManager>().GetCenterPoint();
        dummy.transform.position = center;
        xFrom = center.x - 200;
        // The automatic pass travels 850 units, from 200 left of the zone centre to 650 right of
        // it.
        xTo = xFrom + 850;
        GameObject dummy2 = new GameObject("Dummy2");
        dummy2.transform.SetParent(dummy.transform, false);
        // A second point 480 units left of the first makes the camera keep both in view.
        dummy2.transform.localPosition = Vector3.left * 480f;
        FindObjectOfType<CameraScrollingScript>().setObjectsToFollow(new IFollowable[] { dummy.AddComponent<FollowablePoint>(), dummy2.AddComponent<FollowablePoint>() });

        if (m_Automatic)
        {
            StartCoroutine(cr_present());
        }
        else
        {
            m_currentStage = (m_currentStage + 1) % ALL_STAGES.Length;
            loadStage();
            dummy.transform.position = FindObjectOfType<GameZoneManager>().GetCenterPoint();
        }
    }

    private IEnumerator cr_present()
    {

        m_currentStage = 0;
        while (m_currentStage < ALL_STAGES.Length)
        {
            loadStage();
            // Snaps back to the start over 0.1s before each pan. Each stage then takes about 7s in
            // total: 1s of wait plus 5s of travel plus 1s of hold.
            LeanTween.moveX(dummy, xFrom, 0.1f);
            yield return new WaitForSeconds(1f);
            LeanTween.moveX(dummy, xTo, travelingTime);
            yield return new WaitForSeconds(travelingTime + 1);

            m_currentStage++;
        }

    }

    private void loadStage()
    {
        // Removes the previous level first, so only one stage is ever a child of "Stage".
        if (m_stage != null) Destroy(m_stage);

        /* take all PooledObjects and destroy them */
        PooledObject[] content = FindObjectsOfType<PooledObject>();
        if (content != null)
        {
            foreach (PooledObject po in content)
                PoolManager.instance.DestroyPooled(po.gameObject);
        }

        Transform parent = GameObject.Find("Stage").transform;
        m_stage = (GameObject)Instantiate(Resources.Load("Levels/" + ALL_STAGES[m_currentStage]), parent.position, Quaternion.identity);
        m_stage.transform.SetParent(parent, false);
    }
}
