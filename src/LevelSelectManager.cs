/*
 * Runs the level-select carousel. One image per world of the current mode is placed on five anchor
 * points. Left and right input slide every image one anchor along with LeanTween and change the
 * selected world. Confirming an unlocked world stores its stage and id, blinks the prompt and
 * fades into the next scene. Input is ignored while leaving the panel or during a random spin.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class LevelSelectManager : MonoBehaviour {

	/// <summary>
	/// Default tween time for one slide, in seconds.
	/// </summary>
	private const float transitionDuration = 0.25f;
	public Transform levelPresenterPrefab;

	private LocalizedText levelNameTm;
	private Transform[] m_Images;
	private Transform[] m_anchors;
	/// <summary>
	/// One list per anchor, from index 0 at the far left (Anchor-2) to 4 at the far right
	/// (Anchor2). An anchor holds several images when worlds outnumber anchors, and only the last
	/// image in each list is tweened.
	/// </summary>
	private List<GameObject>[] m_anchorsChildren;

	private WorldPresenter[] worldPresenters;
	private int currentWorld;
	/// <summary>
	/// Level index inside a world; nothing here assigns it, so the first level of each world is
	/// used.
	/// </summary>
	private int currentItem;

	private PermanentGameProperties gameProperties;
	private SpriteCameraFade camFade;
	private bool m_locked = false;
	private bool quitting = false;
	private SoundManager soundManager;

	private tk2dTextMesh startTm;

	private float m_OldleftStickLeftValue;
	private float m_OldleftStickRightValue;
	/// <summary>
	/// True while a slide is running; further slides are dropped until a tween completion clears
	/// it.
	/// </summary>
	public bool m_Processing = false;
	private bool m_randomLocked;
	private GameObject cursor;

	void Awake() {
		camFade = GameObject.Find("FadePixel").GetComponent<SpriteCameraFade>();
		gameProperties = GameObject.Find("_PermanentGameProperties") == null ? null : GameObject.Find("_PermanentGameProperties").GetComponent<PermanentGameProperties>();
		levelNameTm = GameObject.Find("LevelNameTm").GetComponent<LocalizedText>();
		startTm = GameObject.Find("StartSelectTm").GetComponent<tk2dTextMesh>();
		m_anchors = new Transform[5]{
			GameObject.Find("Anchor-2").transform,
			GameObject.Find("Anchor-1").transform,
			GameObject.Find("Anchor0").transform,
			GameObject.Find("Anchor1").transform,
			GameObject.Find("Anchor2").transform
		};

		m_anchorsChildren = new List<GameObject>[5];		
		for(int i=0;i<5;i++){
			 m_anchorsChildren[i] = new List<GameObject>();
		}
		soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		cursor = FindObjectOfType<MenuCursorHandler>().gameObject;

		// Worlds come from the mode named by the persistent "mode" value; initialize needs this
		// array to build one image per world.
		worldPresenters = FindObjectOfType<LevelManager>().getWorldsByMode(PermanentGameProperties.instance.GetValue("mode")).worlds;
		currentWorld = 0;
		initialize();
		updateLevelDisplayed();

	}

	void OnEnable(){
		quitting = false;//para que no se quede bloqueado al salir y volver a entrar
		SoundManager.instance.play (15);
	}

	// Update is called once per frame
	void Update () {
		if (!quitting && !m_randomLocked) {
			float left = PermanentGameProperties.instance.menuActions.Left.Value;
			float right = PermanentGameProperties.instance.menuActions.Right.Value;
			// A push counts only on the frame the value rises from below STICK_PRECISION to at
			// least it, so holding the stick moves once.
			var leftPushed = left >= 0.0f && m_OldleftStickLeftValue >= 0.0f && m_OldleftStickLeftValue < ConstantDefs.STICK_PRECISION && left >= ConstantDefs.STICK_PRECISION;
			var rightPushed = right >= 0.0f && m_OldleftStickRightValue >= 0.0f && m_OldleftStickRightValue < ConstantDefs.STICK_PRECISION && right >= ConstantDefs.STICK_PRECISION;
			if (leftPushed) {
				// Left input moves the images one anchor right and steps currentWorld back by one.
				transitionLevel(1);
			}else if (rightPushed) {
				transitionLevel(-1);
			}

			if (gameProperties.menuActions.Jump.WasPressed || gameProperties.menuActions.Start.WasPressed) {
				if(!m_locked){		
					quitting = true;
					// Stage and id are stored at once; the scene change only happens after the
					// blink and the fade.
					PermanentGameProperties.instance.SetValue("stage", worldPresenters [currentWorld].levels [currentItem].stage);
					PermanentGameProperties.instance.SetValue("level", worldPresenters [currentWorld].levels [currentItem].id);
					soundManager.play(17);
					StartCoroutine(blinkAndSelect());
				}else{
					soundManager.play(23);
				}
			}
			if (gameProperties.menuActions.Shoot.WasPressed) {
				RandomSelect();
			}

			if (gameProperties.menuActions.Shield.WasPressed) {
				quitting = true;
				SoundManager.instance.play (15);
				// Goes back to the team panel when "team" is exactly "true", otherwise to the
				// character panel.
				PanelManager.instance.LoadPanel(PermanentGameProperties.instance.GetValue("team").Equals("true") ? "PanelTeam" : "PanelCharacter");
			}

			m_OldleftStickLeftValue = left;
			m_OldleftStickRightValue = right;
		}
	}

	public void RandomSelect(){
		StartCoroutine("cr_RandomSelect");
	}

	private IEnumerator cr_RandomSelect(){

		m_randomLocked=true;
		cursor.SetActive(false);

		// Integer Random.Range excludes the top value, so 7 to 13 steps. Each wait is 0.02 s
		// longer, so the spin slows, and the 0.09 s slide is shorter than the first 0.1 s wait, so
		// each slide finishes before the next.
		int count = Random.Range(7,14);
		for(int i=0;i<count;i++){
			transitionLevel(-1, 0.09f);
			yield return new WaitForSeconds(0.1f + 0.02f*i);
		}

		cursor.SetActive(true);
		m_randomLocked=false;
	}

	 private IEnumerator blinkAndSelect()
    {
		// Three on/off cycles of 0.05 s each give about 0.3 s of blinking before the fade.
		for(int i=0;i<3;i++){
			setVisibleTitle(true);
			yield return new WaitForSeconds(0.05f);
			setVisibleTitle(false);
			yield return new WaitForSeconds(0.05f);
		}

		soundManager.fade(20,0.3f);
		camFade.SetScreenOverlayColor(new Color(0,0,0,0));
		camFade.StartFade(Color.black, 0.3f, delegate() {
			soundManager.stop(20);
			// Loads "Loading" when the tips value reads "1", otherwise the scene named by
			// "levelScene".
			SceneManager.LoadScene(PermanentGameProperties.instance.GetValue(ConstantDefs.FIELD_TIPS, true, "1")=="1"? "Loading" :PermanentGameProperties.instance.GetValue("levelScene"));
		});
    }

	private void setVisibleTitle(bool visible){
		Color col = startTm.color;
		col.a = visible ? 1 : 0;
		startTm.color = col;
	}

	/// <summary>
	/// Direction 1 moves each anchor's last image one anchor right, working from the right end. The
	/// far-right image is snapped, without a tween, to anchor 0 to wrap around. Direction -1
	/// mirrors this. Tweened images join their new list only when their tween completes.
	/// </summary>
	private void transitionLevel(int a_direction, float a_transitionTime = transitionDuration){
		if (!m_Processing) {
			levelNameTm.gameObject.SetActive(false);
			soundManager.play(15);
			m_Processing = true;
			bool moved = false;

			if (a_direction == 1) {
				// The far-right image is skipped by the loop below; it is kept here and wrapped to
				// anchor 0 afterwards.
				GameObject lastItem = m_anchorsChildren [m_anchors.Length - 1].Count > 0 ? m_anchorsChildren [m_anchors.Length - 1] [0] : null;
				for (int i = m_anchors.Length - 2; i >= 0; i--) {
					int nextAnchor = i + 1;
					if (m_anchorsChildren [i].Count == 0) continue;
					moved = true;
					GameObject item = m_anchorsChildren [i] [m_anchorsChildren [i].Count - 1];
					LeanTween.move (item, m_anchors [nextAnchor].position, a_transitionTime).setEase (LeanTweenType.easeOutQuad);
					LeanTween.scale (item, m_anchors [nextAnchor].localScale, a_transitionTime).setEase (LeanTweenType.easeOutQuad);
					LeanTween.rotate (item, m_anchors [nextAnchor].localEulerAngles, a_transitionTime).setEase (LeanTweenType.easeOutQuad).setOnComplete (delegate() {
						m_anchorsChildren [nextAnchor].Add (item);

						levelNameTm.gameObject.SetActive(true);
						// Every completion clears the flag; all tweens share one duration, so
						// input unlocks as they finish.
						m_Processing = false;
					});
					m_anchorsChildren [i].Remove (item);
				}

				if (lastItem != null) {
					SetTransformAtAnchor (lastItem.transform, 0);
					m_anchorsChildren [m_anchorsChildren.Length - 1].Remove (lastItem);
					// Inserting at the front keeps the wrapped image from being the last in its
					// list when that anchor already holds images.
					m_anchorsChildren [0].Insert (0, lastItem);
				}


			} else {
				GameObject firstItem = m_anchorsChildren [0].Count > 0 ? m_anchorsChildren [0] [0] : null;
				for (int i = 1; i < m_anchors.Length; i++) {
					int nextAnchor = i - 1;
					if (m_anchorsChildren [i].Count == 0) continue;
					moved = true;

					GameObject item = m_anchorsChildren [i] [m_anchorsChildren [i].Count - 1];
					LeanTween.move (item, m_anchors [nextAnchor].position, a_transitionTime).setEase (LeanTweenType.easeOutQuad);
					LeanTween.scale (item, m_anchors [nextAnchor].localScale, a_transitionTime).setEase (LeanTweenType.easeOutQuad);
					LeanTween.rotate (item, m_anchors [nextAnchor].localEulerAngles, a_transitionTime).setEase (LeanTweenType.easeOutQuad).setOnComplete (delegate() {
						m_anchorsChildren [nextAnchor].Add (item);

						levelNameTm.gameObject.SetActive(true);
						m_Processing = false;
					});
					m_anchorsChildren [i].Remove (item);

				}

				if (firstItem != null) {
					SetTransformAtAnchor (firstItem.transform, m_anchors.Length - 1);
					m_anchorsChildren [0].Remove (firstItem);
					m_anchorsChildren [m_anchors.Length - 1].Insert (0, firstItem);
				}

			}

			// With no image on the inner anchors nothing tweens and no completion would clear the
			// lock, so it is cleared here.
			if (!moved) {
				levelNameTm.gameObject.SetActive(true);
				m_Processing = false;
			}

			// Adding the length keeps the result non-negative: with 5 worlds at index 0, direction
			// 1 gives (0 - 1 + 5) % 5 = 4.
			currentWorld = (currentWorld - a_direction + worldPresenters.Length) % worldPresenters.Length;
			updateLevelDisplayed ();

		}
	}

	private void SetTransformAtAnchor(Transform a_Transform, int a_Anchor){
		a_Transform.position = m_anchors[a_Anchor].position;
		a_Transform.localScale = m_anchors[a_Anchor].localScale;
		a_Transform.localEulerAngles = m_anchors[a_Anchor].localEulerAngles;
	}

	private void initialize(){


		currentWorld = 0;

		for (int i = 0; i < worldPresenters.Length; i++) {
			GameObject imageGo = (GameObject)GameObject.Instantiate (Resources.Load ("LevelImage"), Vector3.zero, Quaternion.identity);
			imageGo.GetComponent<tk2dSprite>().SetSprite(worldPresenters [i].levels [currentItem].image);
			imageGo.transform.Find("Lock").GetComponent<tk2dSprite>().color =  isLevelLocked(i) ? Color.white : Color.clear;
			imageGo.transform.GetComponent<tk2dSprite>().color =  isLevelLocked(i) ? ConstantDefs.COLOR_LEVELLOCKED : Color.white;
			imageGo.transform.SetParent(transform, true);
			// The last two worlds go to anchors 0 and 1, and the rest to i + 2 capped at 4. With 6
			// worlds: world 0 sits on centre anchor 2, world 1 on 3, worlds 2 and 3 on 4, world 4
			// on 0 and world 5 on 1.
			int anchor = i >= worldPresenters.Length - 2 ? i - (worldPresenters.Length - 2): Mathf.Clamp(i+2,0,4);
			SetTransformAtAnchor(imageGo.transform, anchor);

			// Front insertion makes the first world placed on an anchor the last in its list. With
			// 6 worlds anchor 4 holds [3, 2], so world 2 is the one that slides in next.
			m_anchorsChildren [anchor].Insert(0,imageGo);
		}

		
	}

	private void updateLevelDisplayed(){
		m_locked = isLevelLocked(currentWorld);
		// The name text key is LEVEL_PREFIX followed by the level id.
		levelNameTm.UpdateParameters(LocalizationManager.instance.GetText (ConstantDefs.LEVEL_PREFIX + worldPresenters [currentWorld].levels [currentItem].id));
	}

	private bool isLevelLocked(int a_level){
		// Not locked when m_unlockable is null or empty; otherwise the first level's m_unlockable
		// is looked up in the unlockables table.
		return !string.IsNullOrEmpty(worldPresenters [a_level].levels [currentItem].m_unlockable) ? ProgressionManager.instance.m_unlockables[worldPresenters [a_level].levels[0].m_unlockable].Locked : false;
	}


}

public class WorldPresenter{
	public string name;
	public LevelPresenter[] levels;
}

public class ModePresenter{
	public string name;
	public WorldPresenter[] worlds;
}
