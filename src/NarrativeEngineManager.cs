/*
 * Runs a narrative scene system that survives scene loads. At Awake it keeps a single instance,
 * parses every TextAsset under the narrative_engine resources folder into NEScene objects, and
 * registers each scene in a shared NEContext. Scenes can be started by ID, by ID after a
 * pause-aware delay, or by picking a weighted random eligible scene that matches a tag set. Update
 * executes each running scene, and LateUpdate removes the ones that finished, then launches IDs
 * that other scenes queued. A background loop tries an "Important" scene every one to three
 * seconds, and running scenes tagged "Exclusive" block or hold back ordinary launches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NarrativeEngineManager : MonoBehaviour, IPausable
{
    /// <summary>
    /// Every parsed scene is registered here under "Scene_" plus its ID, and the context is exposed
    /// read-only through Context.
    /// </summary>
    private NEContext m_globalContext = new NEContext();
    public List<NEScene> m_scenes;
    /// <summary>
    /// Scenes added by startScene and not yet removed in LateUpdate; Update calls Execute on each
    /// of them every frame.
    /// </summary>
    public List<NEScene> m_runningScenes;
    /// <summary>
    /// Filled while Update enumerates m_runningScenes and emptied in LateUpdate, so scenes leave
    /// m_runningScenes outside that loop.
    /// </summary>
    private List<NEScene> m_finishingScenes;
    /// <summary>
    /// Created on first use by LaunchSceneFromOtherScene; LateUpdate launches each queued ID and
    /// then clears the list.
    /// </summary>
    private List<string> m_appendingScenesID;

    public bool m_Debug;

    protected bool m_paused;
    public bool Paused
    {
        get { return m_paused; }
        // The matching hook runs on every assignment, even when the value does not change; the
        // delay coroutines and the main loop also poll m_paused directly.
        set
        {
            m_paused = value;
            if (m_paused) onEnterPause();
            else onExitPause();
        }
    }

    public virtual void onEnterPause()
    {
    }

    public virtual void onExitPause()
    {
    }

    public static NarrativeEngineManager instance
    {
        get;
        private set;
    }

    /// <summary>
    /// A single WaitForEndOfFrame is shared by all coroutines here, so none of them allocates a new
    /// one per yield.
    /// </summary>
    private WaitForEndOfFrame m_waitFrame = new WaitForEndOfFrame();

    public NEContext Context
    {
        get { return m_globalContext; }
        // The setter is empty, so assigning Context has no effect.
        private set { }
    }

    private void Awake()
    {
        // A second copy destroys its own GameObject and returns before loading anything, which
        // leaves the first instance's scenes and lists untouched.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }

        loadScenes();

        m_runningScenes = new List<NEScene>();
        m_finishingScenes = new List<NEScene>();

        // The manager persists across scene loads, so running scenes and the context carry over.
        DontDestroyOnLoad(this.gameObject);
    }

    private void loadScenes()
    {
        m_scenes = new List<NEScene>();
        // Each file may yield several scenes, and all of them are appended to m_scenes in load
        // order.
        Object[] scenes = Resources.LoadAll("narrative_engine", typeof(TextAsset));
        XMLParser parser = new XMLParser(false, "content");
        // parseScene is called for each parsed node, so back-links and context registration happen
        // during parsing.
        parser.onParseNode += new XMLParser.XMLParserEvent(parseScene);
        foreach (Object scene in scenes)
        {
            m_scenes.AddRange(parser.XML_parseFile<NEScene>((TextAsset)scene, "m_"));
        }
    }

    private void parseScene(object a_node)
    {
        // This is an exact type comparison, so nodes whose type only derives from NEScene are
        // skipped.
        if (a_node.GetType() == typeof(NEScene))
        {
            NEScene scene = (NEScene)a_node;
            // Each reference and actor gets a link back to its owning scene; a null list is
            // skipped.
            if (scene.m_references != null)
            {
                foreach (NEReference reference in scene.m_references)
                {
                    reference.m_scene = scene;
                }
            }
            if (scene.m_actors != null)
            {
                foreach (NEActor actor in scene.m_actors)
                {
                    actor.m_scene = scene;
                }
            }

            // The key is "Scene_" plus the ID, so ID "intro" is registered as "Scene_intro";
            // InitializeFields runs after registration.
            Context.Register("Scene_" + scene.m_id, scene);
            scene.InitializeFields();
        }
    }

    /// <summary>
    /// Starts every scene with a matching ID that passes ResetAndCheckEligible, immediately. It
    /// ignores running Exclusive scenes and the done flag, and does nothing when no ID matches.
    /// </summary>
    public void LaunchSceneForce(string a_id)
    {
        foreach (NEScene scene in m_scenes)
        {
            if (scene.m_id == a_id)
            {
                if (scene.ResetAndCheckEligible())
                {
                    startScene(scene, false);
                }
            }
        }
    }

    public void LaunchSceneForceDelayed(string a_id, float a_time)
    {
        StartCoroutine(cr_LaunchSceneForceDelayed(a_id, a_time));
    }

    /// <summary>
    /// Only unpaused frame time is counted. While paused, the loop yields without adding time, so a
    /// 2-second delay with 1 second of pause fires after about 3 seconds.
    /// </summary>
    private IEnumerator cr_LaunchSceneForceDelayed(string a_id, float a_time)
    {
        float duration = 0;

        while (duration < a_time)
        {
            while (m_paused) { yield return 0; }
            duration += Time.deltaTime;
            yield return this.m_waitFrame;
        }
        this.LaunchSceneForce(a_id);
    }

    /// <summary>
    /// Returns false and does nothing when the flag is set and an undone Exclusive scene is
    /// running. Otherwise it starts cr_waitForLaunching and returns true, even if the ID is unknown
    /// or the scene is not eligible.
    /// </summary>
    public bool LaunchScene(string a_id, bool a_dontCallIfExclusiveRunning = true)
    {
        List<string> tags = new List<string>() { "Exclusive" };
        if (a_dontCallIfExclusiveRunning)
        {
            if (FetchScenesByTags(m_runningScenes, tags, true, false).Count > 0)
            {
                return false;
            }
        }
        StartCoroutine(cr_waitForLaunching(a_id, a_dontCallIfExclusiveRunning));
        return true;
    }

    public void LaunchSceneDelayed(string a_id, float a_time, bool a_dontCallIfExclusiveRunning = true)
    {
        StartCoroutine(cr_LaunchSceneDelayed(a_id, a_time, a_dontCallIfExclusiveRunning));
    }

    /// <summary>
    /// Counts delay time the same way as cr_LaunchSceneForceDelayed, then goes through the normal
    /// LaunchScene checks.
    /// </summary>
    private IEnumerator cr_LaunchSceneDelayed(string a_id, float a_time, bool a_dontCallIfExclusiveRunning = true)
    {
        float duration = 0;

        while (duration < a_time)
        {
            while (m_paused) { yield return 0; }
            duration += Time.deltaTime;
            yield return this.m_waitFrame;
        }
        this.LaunchScene(a_id, a_dontCallIfExclusiveRunning);
    }

    /// <summary>
    /// With the flag set, the launch is dropped while an undone Exclusive scene runs. With the flag
    /// cleared, the loop below waits frame by frame until none is running, then launches.
    /// </summary>
    private IEnumerator cr_waitForLaunching(string a_id, bool a_dontCallIfExclusiveRunning)
    {
        List<string> tags = new List<string>() { "Exclusive" };
        if (!a_dontCallIfExclusiveRunning || FetchScenesByTags(m_runningScenes, tags, true, false).Count == 0)
        {
            while (FetchScenesByTags(m_runningScenes, tags, true, false).Count > 0)
            {
                yield return null;
            }

            bool found = false;

            // Every scene with the ID is tried; the "not found" log only appears when no scene has
            // that ID at all.
            foreach (NEScene scene in m_scenes)
            {
                if (scene.m_id == a_id)
                {
                    found = true;
                    if (scene.ResetAndCheckEligible())
                    {
                        startScene(scene, false);
                    }
                }
            }
            if (!found)
            {
                Debug.Log("No scene with ID '" + a_id + "' found");
            }
        }
    }

    /// <summary>
    /// When a_checkIfDone is true, scenes already marked done are skipped; every caller in this
    /// class passes false.
    /// </summary>
    private void startScene(NEScene a_scene, bool a_checkIfDone = true)
    {
        if (!a_checkIfDone || !a_scene.m_done)
        {
            a_scene.Start();
            m_runningScenes.Add(a_scene);
        }
    }

    public virtual void Start()
    {
        StartCoroutine(cr_mainLoop());
    }

    public virtual void OnDestroy()
    {

    }

    /// <summary>
    /// A false return from Execute marks the scene as finished. Its removal is deferred to
    /// LateUpdate because m_runningScenes is being enumerated here.
    /// </summary>
    private void Update()
    {
        foreach (NEScene scene in m_runningScenes)
        {
            if (!scene.Execute())
            {
                m_finishingScenes.Add(scene);
            }
        }
    }

    /// <summary>
    /// The ID is queued rather than launched here; LateUpdate launches it through LaunchScene with
    /// the Exclusive check on.
    /// </summary>
    public void LaunchSceneFromOtherScene(string a_sceneID)
    {
        if (m_appendingScenesID == null) m_appendingScenesID = new List<string>();
        m_appendingScenesID.Add(a_sceneID);
    }

    private void LateUpdate()
    {
        // Each finished scene is stopped first. The RECURRENT tag resets m_done, so fetches that
        // skip done scenes can pick it again.
        if (m_finishingScenes.Count > 0)
        {
            foreach (NEScene scene in m_finishingScenes)
            {
                scene.Stop();
                if (scene.ContainsTag("RECURRENT"))
                {
                    scene.m_done = false;
                }
                m_runningScenes.Remove(scene);
            }
            m_finishingScenes.Clear();
        }

        if (m_appendingScenesID != null && m_appendingScenesID.Count > 0)
        {
            foreach (string id in m_appendingScenesID)
            {
                // The default Exclusive check applies, and the list is cleared afterwards, so a
                // queued ID rejected here is not retried.
                LaunchScene(id);
            }
            m_appendingScenesID.Clear();
        }
    }

    /// <summary>
    /// Returns scenes from a_collection whose tags include all of a_tags, optionally skipping done
    /// or running scenes; scenes with null tags never match. Example: {"Event_Hit"} matches a scene
    /// tagged {"Event_Hit","Exclusive"} but not one tagged {"Exclusive"}. An empty a_tags matches
    /// every scene that has tags.
    /// </summary>
    private List<NEScene> FetchScenesByTags(List<NEScene> a_collection, List<string> a_tags, bool m_onlyUndone, bool m_onlyNotRunning)
    {
        List<NEScene> fetchedList = new List<NEScene>();
        HashSet<string> tagsHashSet = new HashSet<string>(a_tags);
        foreach (NEScene scene in a_collection)
        {
            if (scene.m_tags != null)
            {
                if (!m_onlyNotRunning || (m_onlyNotRunning && !scene.m_running))
                {
                    if (!m_onlyUndone || (m_onlyUndone && !scene.m_done))
                    {
                        HashSet<string> sceneTagsHashSet = new HashSet<string>(scene.m_tags);
                        if (tagsHashSet.IsSubsetOf(sceneTagsHashSet))
                        {
                            fetchedList.Add(scene);
                        }
                    }
                }
            }
        }
        return fetchedList;
    }

    private IEnumerator cr_mainLoop()
    {
        List<string> tags = new List<string>() { "Important" };
        while (true)
        {
            // The integer overload of Random.Range excludes its upper bound, so the wait is 1, 2
            // or 3 seconds.
            yield return new WaitForSeconds(Random.Range(1, 4));
            while (m_paused) { yield return 0; }
            LaunchSceneWithTags(tags, true, true);
        }
    }

    /// <summary>
    /// Fetches tag matches from all loaded scenes and calls ResetAndCheckEligible on each one. It
    /// then picks one eligible scene by weight through NEUtils, starts it, and returns it, or null
    /// when none qualifies.
    /// </summary>
    public NEScene LaunchSceneWithTags(List<string> a_tags, bool m_onlyUndone, bool m_onlyNotRunning)
    {
        NEScene scene = null;
        List<NEScene> fetchedList = FetchScenesByTags(m_scenes, a_tags, m_onlyUndone, m_onlyNotRunning);

        if (fetchedList.Count > 0)
        {
            List<NEScene> eligibleList = new List<NEScene>();

            foreach (NEScene seq in fetchedList)
            {
                if (seq.ResetAndCheckEligible())
                {
                    eligibleList.Add(seq);
                }
            }

            if (eligibleList.Count > 0)
            {
                scene = NEUtils.GetRandomBetweenWeighted(eligibleList);
                startScene(scene, false);
            }
        }

        return scene;
    }

    /// <summary>
    /// The event ID and parameters are stored in GameStatusManager before the launch, so the scene
    /// can read them. The scene must be tagged "Event_" plus the ID and be neither done nor
    /// running. If no scene starts, the success callback runs immediately.
    /// </summary>
    public void SendEvent(string a_eventID, object a_param, object a_param2, System.Action a_actionSuccess, System.Action a_actionFailed = null)
    {
        GameStatusManager.instance.Set("LastEventId", a_eventID);
        GameStatusManager.instance.Set("LastEventParam", a_param);
        GameStatusManager.instance.Set("LastEventParam2", a_param2);
        NEScene scene = instance.LaunchSceneWithTags(new List<string>() { "Event_" + a_eventID }, true, true);
        if (scene != null)
        {
            StartCoroutine(cr_waitForEventReturn(scene, a_actionSuccess, a_actionFailed));
        }
        else if (a_actionSuccess != null)
        {
            a_actionSuccess();
        }
    }

    /// <summary>
    /// Polls at each end of frame until the scene stops running. A SUCCESS result then runs the
    /// success callback, and any other result runs the failure callback.
    /// </summary>
    private IEnumerator cr_waitForEventReturn(NEScene a_scene, System.Action a_actionSuccess, System.Action a_actionFailed)
    {
        while (a_scene.m_running)
        {
            yield return m_waitFrame;
        }
        if (a_scene.GetEventResult() == NEReferenceOutput.SUCCESS)
        {
            if (a_actionSuccess != null) a_actionSuccess();
        }
        else
        {
            if (a_actionFailed != null) a_actionFailed();
        }
    }

    /// <summary>
    /// Only the lists are emptied: Stop is not called on the scenes and their running or done flags
    /// are left as they are.
    /// </summary>
    public void ResetAllRunningScenes()
    {
        if (m_runningScenes != null && m_runningScenes.Count > 0)
        {
            m_runningScenes.Clear();
        }
        if (m_appendingScenesID != null && m_appendingScenesID.Count > 0)
        {
            m_appendingScenesID.Clear();
        }
        if (m_finishingScenes != null && m_finishingScenes.Count > 0)
        {
            m_finishingScenes.Clear();
        }
    }
}
