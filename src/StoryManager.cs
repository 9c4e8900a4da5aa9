/*
 * Runs the story screen: narrative scripts call it to show typed text, drop photo cards onto the
 * screen, present chapter cards and fade to and from black, and it reports the player's input back
 * through OnValidate and OnChapterEnd. Awake looks up every scene object by name and wires both
 * typewriter text boxes. Their start and stop events drive m_writing, the next indicator and
 * m_CanPass. Update reads those flags so that the jump input either skips the current typing or
 * validates a finished page. Start fades in and launches the current chapter's narrative scene.
 * Pause, resume, exit and chapter jumps act on time scale, audio and whole-scene loads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StoryManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so other scripts can reach this screen only once it has woken; a later
	/// instance overwrites it.
	/// </summary>
	public static StoryManager instance;

	/// <summary>
	/// Set by DisplayImage and cleared by ClearImage; it makes DisplayText write into the image
	/// text box instead of the main one.
	/// </summary>
	private bool m_PictureDisplayed = false;

	/// <summary>
	/// True from a typewriter's OnStart until its OnStop, so Update knows a press should skip
	/// typing rather than validate.
	/// </summary>
	public bool m_writing { get; private set; }

	private LocalizedText chapterTm;
	private LocalizedText chapterTitle;

	private tk2dSprite levelPictureSprite;

	private GameObject m_Chapter;
	private GameObject m_nextTm;

	public GameObject m_Countdown;

	public GameObject m_startPanel, m_endPanel;

	/// <summary>
	/// Gate for OnValidate: opened when typing stops, by DisplayEnd or at the end of DisplayStart,
	/// and closed when a press consumes it or the text or images are cleared.
	/// </summary>
	private bool m_CanPass = false;
	public delegate void StoryManagerEvent ();
	public StoryManagerEvent OnValidate;

	public StoryManagerEvent OnChapterEnd;
	private SpriteCameraFade fadePixel, pauseFade;
	
	private TypewriterText m_currentText;
	
	private tk2dSprite m_MainImage, m_CharacterImage;

	private float m_imageTransitionTime = 0.35f;

	private bool paused = false;

	/// <summary>
	/// Photo cards spawned by DisplayImage, kept so ClearImage can destroy them all at once.
	/// </summary>
	private List<GameObject> m_Images = new List<GameObject> ();

	void Awake () {
		instance = this;
		
		m_nextTm = GameObject.Find ("NextTm");

		fadePixel = GameObject.Find ("FadePixelScreen").GetComponent <SpriteCameraFade> ();
		pauseFade = GameObject.Find ("tk2dGUICamera/FadePixelPause").GetComponent <SpriteCameraFade> ();

		m_MainImage = GameObject.Find ("MainImage").GetComponent <tk2dSprite> ();
		m_CharacterImage = GameObject.Find ("CharacterImage").GetComponent <tk2dSprite> ();

		// These children of Chapter are found before Chapter is deactivated below, because
		// GameObject.Find does not return inactive objects.
		chapterTm = GameObject.Find ("Chapter/ChapterTm").GetComponent <LocalizedText> ();
		chapterTitle = GameObject.Find ("Chapter/ChapterTitle").GetComponent <LocalizedText> ();

		levelPictureSprite = GameObject.Find ("Chapter/LevelPictureSprite").GetComponent <tk2dSprite> ();

		m_Chapter = GameObject.Find ("Chapter");
		m_Chapter.SetActive (false);

		m_startPanel.SetActive (false);
		m_endPanel.SetActive (false);

		// Both text boxes report to the same handlers, so the writing state follows whichever box
		// is typing.
		GameObject.Find ("ImageText").GetComponent <TypewriterText> ().OnStop += stopWriting;
		GameObject.Find ("MainText").GetComponent <TypewriterText> ().OnStop += stopWriting;
		
		m_Countdown.SetActive (false);

		GameObject.Find ("ImageText").GetComponent <TypewriterText> ().OnStart += startWriting;
		GameObject.Find ("MainText").GetComponent <TypewriterText> ().OnStart += startWriting;
	}

	public void DisplayText (string a_Text, string a_Image = null) {
		fadePixel.SetScreenOverlayColor (Color.clear);

		// Once a picture is on screen the text goes to the image text box; otherwise the main box
		// is used.
		if (m_PictureDisplayed == true) {
			m_currentText = GameObject.Find ("ImageText").GetComponent <TypewriterText> ();
		} else {
			m_currentText = GameObject.Find ("MainText").GetComponent <TypewriterText> ();
		}

		// A null or empty image name hides the main image by making it transparent instead of
		// leaving the last sprite visible.
		if (string.IsNullOrEmpty (a_Image) == false) {
			m_MainImage.SetSprite (a_Image);
			m_MainImage.color = Color.white;
		} else {
			m_MainImage.color = Color.clear;
		}

		m_currentText.LaunchEffect (a_Text, 0);
	}

	public void ClearText (bool a_keepImage = false) {
		if (a_keepImage == false) {
			m_MainImage.color = Color.clear;
		}

		// Both boxes are emptied whichever one was last used.
		GameObject.Find ("ImageText").GetComponent <TypewriterText> ().UpdateText (string.Empty);
		GameObject.Find ("MainText").GetComponent <TypewriterText> ().UpdateText (string.Empty);

		m_nextTm.SetActive (false);

		// Closing the gate stops a press on the emptied screen from firing OnValidate before new
		// text finishes.
		m_CanPass = false;
	}

	public void DisplayImage (string a_Image) {
		fadePixel.SetScreenOverlayColor (Color.clear);
		m_PictureDisplayed = true;

		SoundManager.instance.play (SoundsDefs.camera_flash);

		// Range(0, 100) yields 0 to 99, so values 50 to 99 choose the left anchor and the other
		// half the right. Each card is pushed 0.1 further along -z per card already shown: the
		// third card (count 2) sits 0.2 back from its anchor.
		GameObject pictureGo = (GameObject)Instantiate (Resources.Load ("StoryImage"), GameObject.Find (UnityEngine.Random.Range (0, 100) > 49 ? "ImageAnchorLeft" : "ImageAnchorRight").transform.position + Vector3.back * 0.1f * m_Images.Count, Quaternion.identity);
		Vector3 angle = pictureGo.transform.localEulerAngles;
		// Range(120f, 240f) doubled and negated gives a start angle between -480 and -240 degrees,
		// so the card spins as it tweens toward the centre angle.
		angle.z = -2f * UnityEngine.Random.Range (120f, 240f);
		pictureGo.transform.localEulerAngles = angle;

		Transform finalAnchor = GameObject.Find ("ImageAnchorCenter").transform;

		pictureGo.transform.FindChild ("Image").GetComponent <tk2dSprite> ().SetSprite (a_Image);

		// The integer Range(-4, 4) gives -4 to 3, so the card lands up to 4 units left or 3 units
		// right of the centre anchor over m_imageTransitionTime.
		LeanTween.value (pictureGo, delegate (float x) {
			Vector3 position = pictureGo.transform.position;
			position.x = x;
			pictureGo.transform.position = position;
		}, pictureGo.transform.position.x, finalAnchor.transform.position.x + UnityEngine.Random.Range (-4, 4), m_imageTransitionTime).setEase (LeanTweenType.easeOutQuad);

		// Range(-3, 3) gives -3 to 2, times 0.5, so the card settles between 1.5 degrees below and
		// 1 degree above the centre anchor's angle.
		LeanTween.value (pictureGo, delegate (float x) {
			Vector3 position = pictureGo.transform.localEulerAngles;
			position.z = x;
			pictureGo.transform.localEulerAngles = position;
		}, pictureGo.transform.localEulerAngles.z, finalAnchor.transform.localEulerAngles.z + UnityEngine.Random.Range (-3, 3) * 0.5f, m_imageTransitionTime).setEase (LeanTweenType.easeOutQuad);

		m_Images.Add (pictureGo);
	}

	public void ClearImage () {
		m_MainImage.color = Color.clear;
		m_PictureDisplayed = false;
		m_nextTm.SetActive (false);
		m_CanPass = false;

		// Destroys every card from DisplayImage, then empties the list so the z stacking starts
		// again from zero.
		foreach(GameObject currentGo in m_Images) {
			Destroy (currentGo);
		}

		m_Images.Clear ();
	}

	public void ClearAll () {
		ClearImage ();
		ClearText ();
	}

	/// <summary>
	/// Starts from transparent and fades to opaque black over 0.5 s, calling a_Action once the
	/// screen is black.
	/// </summary>
	public void FadeOut (Action a_Action = null) {
		fadePixel.SetScreenOverlayColor (Color.clear);
		fadePixel.StartFade (new Color (0, 0, 0, 1), 0.5f, a_Action);
	}

	/// <summary>
	/// Starts from opaque black and fades to transparent over 0.5 s, calling a_Action when done.
	/// </summary>
	public void FadeIn (Action a_Action = null) {
		fadePixel.SetScreenOverlayColor (new Color (0, 0, 0, 1));
		fadePixel.StartFade (Color.clear, 0.5f, a_Action);
	}

	public void DisplayChapter (int a_Num, string a_Title, string a_Image) {
		ClearAll ();

		if (string.IsNullOrEmpty (a_Image)) {
			m_CharacterImage.color = Color.clear;
		} else {
			m_CharacterImage.color = Color.white;
			m_CharacterImage.SetSprite (a_Image);
		}

		fadePixel.SetScreenOverlayColor (Color.clear);
		// The chapter card is built only once the screen is fully black, then revealed by a 0.25 s
		// fade back to transparent.
		fadePixel.StartFade (new Color (0, 0, 0, 1), 0.5f, delegate {
			m_Chapter.SetActive (true);
			chapterTm.UpdateParameters (a_Num + "");
			chapterTitle.UpdateParameters (a_Title);
			SoundManager.instance.play (SoundsDefs.story_bells);
			m_Countdown.SetActive (true);
			// The level picture sprite name is built from the chapter number: chapter 3 shows
			// "levelimage_3".
			levelPictureSprite.SetSprite ("levelimage_" + a_Num);
			// When ChapterHandler signals the end of its animation, EndChapterPresentation hides
			// the card and raises OnChapterEnd.
			FindObjectOfType <ChapterHandler> ().OnEndPresentation += EndChapterPresentation;
			FindObjectOfType <ChapterHandler> ().StartAnimation ();
			fadePixel.StartFade (new Color (0, 0, 0, 0), 0.25f, delegate {
			});
		});
	}

	void startWriting (){
		m_writing = true;
		m_nextTm.SetActive (false);
	}
	
	/// <summary>
	/// Shows the next indicator and opens the pass gate, so the next jump press reaches OnValidate.
	/// </summary>
	void stopWriting (){
		m_writing = false;
		m_nextTm.SetActive (true);
		
		m_CanPass = true;
	}

	void Start () {

		// Only chapter 1 shows the start panel, which Awake hid first.
		if (PermanentGameProperties.instance.m_StoryChapter == 1) {
			m_startPanel.SetActive (true);
		}

		ClearText ();
		ClearImage ();
		
		SoundManager.instance.setInitialVolume (SoundsDefs.story_ambilight_loop);
		SoundManager.instance.play (SoundsDefs.story_ambilight_loop);
		// The chapter's narrative scene is named from the stored chapter number (chapter 2
		// launches "Chapter_2") and starts only once the fade-in ends.
		FadeIn (delegate{NarrativeEngineManager.instance.LaunchScene ("Chapter_" + PermanentGameProperties.instance.m_StoryChapter, true);});
	}

	void Update () {
		if (paused == false) {
			if (PermanentGameProperties.instance.menuActions.Jump.WasPressed) {
				// While typing, a press finishes the text at once; the same press cannot also
				// validate, because the pass gate only opens in stopWriting.
				if (m_writing) {
					m_currentText.Skip ();
					SoundManager.instance.play (SoundsDefs.select);

				} else {
					if (m_CanPass) {
						// The gate is closed before invoking OnValidate so that one press
						// validates once.
						m_CanPass = false;
						SoundManager.instance.play (SoundsDefs.select);
						if (OnValidate != null) {
							OnValidate ();
						}
					}
				}

				// Clears the input state after handling the press so the same press is not read
				// again.
				InControl.InputManager.ClearInputState ();
			}

			// Start or Escape toggles between onPause and resume depending on the paused flag.
			if (PermanentGameProperties.instance.menuActions.Start.WasPressed || Input.GetKeyDown (KeyCode.Escape)) {
				onPause (true);
			}
		} else {
			
			if (PermanentGameProperties.instance.menuActions.Start.WasPressed || Input.GetKeyDown (KeyCode.Escape)) {
				resume ();
			}
		}
	}

	/// <summary>
	/// Fades to black, hides the chapter card and countdown, then fades back in and raises
	/// OnChapterEnd when the screen is clear.
	/// </summary>
	public void EndChapterPresentation () {
		fadePixel.SetScreenOverlayColor (Color.clear);
		fadePixel.StartFade (new Color (0, 0, 0, 1), 0.5f, delegate {
			m_Chapter.SetActive (false);
			m_Countdown.SetActive (false);

			fadePixel.SetScreenOverlayColor (Color.clear);
			FadeIn (delegate {
				if (OnChapterEnd != null) {
					OnChapterEnd ();
				}
			});
		});
		
	}

	/// <summary>
	/// Fades the ambient loop and the screen to black, then loads the LevelDM scene.
	/// </summary>
	public void LaunchGame () {
		fadePixel.SetScreenOverlayColor (Color.clear);
		SoundManager.instance.fade (SoundsDefs.story_ambilight_loop, 0.5f, false);
		fadePixel.StartFade (new Color (0, 0, 0, 1), 0.5f, delegate { 
			UnityEngine.SceneManagement.SceneManager.LoadScene ("LevelDM");
		});
	}

	/// <summary>
	/// Undoes onPause: resumes every typewriter, closes the pause menu, fades all sounds back in,
	/// clears the pause overlay and restores normal time scale.
	/// </summary>
	public void resume () {
		print ("Resuming");

		foreach (TypewriterText currentText in FindObjectsOfType <TypewriterText>()) {
			currentText.Resume ();
		}

		paused = false;

		FindObjectOfType <MenuManager> ().Deactivate ();

		SoundManager.instance.fadeAll (0.1f, true);

		pauseFade.SetScreenOverlayColor (new Color (0, 0, 0, 0));
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Pauses every typewriter, fades all sound out and the pause jingle and select sound in,
	/// darkens the screen with a 0.8 alpha overlay and opens the StoryPause menu.
	/// </summary>
	public void onPause (bool isActive) {
		paused = true;

		foreach (TypewriterText currentText in FindObjectsOfType <TypewriterText>()) {
			currentText.Pause ();
		}

		SoundManager.instance.fadeAll (0.05f, false);
		SoundManager.instance.fade (SoundsDefs.jingle_pause_in, 0.2f, true);
		SoundManager.instance.fade (SoundsDefs.select, 0.2f, true);

		SoundManager.instance.playIfStopped (SoundsDefs.jingle_pause_in);

		pauseFade.SetScreenOverlayColor (new Color (0, 0, 0, 0.8f));

		FindObjectOfType <MenuManager> ().LoadMenu ("StoryPause", false, false);

		// Scaled time is brought close to zero instead of exactly zero; resume and Exit set it
		// back to 1.
		Time.timeScale = 0.000001f;
	}

	public void Exit () {
		// Time scale is reset before the one-second fade to black, undoing onPause's near-zero
		// scale.
		Time.timeScale = 1;
		SoundManager.instance.fade (SoundsDefs.story_ambilight_loop, 0.5f, false);
		pauseFade.SetScreenOverlayColor (new Color (0, 0, 0, 0));
		pauseFade.StartFade (new Color (0, 0, 0, 1), 1f, delegate { 
			// The chapter left unfinished would keep its Exclusive scene running.
			NarrativeEngineManager.instance.ResetAllRunningScenes ();
			UnityEngine.SceneManagement.SceneManager.LoadScene ("Menu");
		});
	}


	void FixedUpdate (){
		// With m_CheatsAllowed, the number keys 1 to 8, on the top row or the keypad, restart the
		// story at that chapter.
		if (PermanentGameProperties.instance.m_CheatsAllowed) {
			if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1)) {
				launchChapter(1);
			}
			if (Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2)) {
				launchChapter(2);
			}
			if (Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3)) {
				launchChapter(3);
			}
			if (Input.GetKeyDown(KeyCode.Alpha4) || Input.GetKeyDown(KeyCode.Keypad4)) {
				launchChapter(4);
			}
			if (Input.GetKeyDown(KeyCode.Alpha5) || Input.GetKeyDown(KeyCode.Keypad5)) {
				launchChapter(5);
			}
			if (Input.GetKeyDown(KeyCode.Alpha6) || Input.GetKeyDown(KeyCode.Keypad6)) {
				launchChapter(6);
			}
			if (Input.GetKeyDown(KeyCode.Alpha7) || Input.GetKeyDown(KeyCode.Keypad7)) {
				launchChapter(7);
			}
			if (Input.GetKeyDown(KeyCode.Alpha8) || Input.GetKeyDown(KeyCode.Keypad8)) {
				launchChapter(8);
			}
		}
	}

	/// <summary>
	/// Stores the chapter, fades to black, resets running narrative scenes and reloads Story, whose
	/// Start then launches the stored chapter.
	/// </summary>
	private void launchChapter (int num) {
		PermanentGameProperties.instance.SetStoryChapter (num);
		SpriteCameraFade fade = GameObject.Find ("FadePixelScreen").GetComponent <SpriteCameraFade> ();
		fade.SetScreenOverlayColor (Color.clear);
		fade.StartFade (new Color (0, 0, 0, 1), 0.5f, delegate { 
			NarrativeEngineManager.instance.ResetAllRunningScenes ();
			UnityEngine.SceneManagement.SceneManager.LoadScene ("Story");
		});
	}

	public void DisplayEnd () {
		print ("Displaying End");
		// Opens the pass gate so the next jump press on the end panel fires OnValidate.
		m_CanPass = true;
		m_endPanel.SetActive (true);
	}

	/// <summary>
	/// Blocks passing, waits 2 s, fades the logo and text in over 0.5 s, holds for 2 s, then fades
	/// out, hides the start panel, fades back in and finally reopens the gate and calls a_Action,
	/// which must be non-null.
	/// </summary>
	public void DisplayStart (Action a_Action) {
		m_CanPass = false;
		tk2dSprite sprite = m_startPanel.transform.FindChild ("LogoImage").GetComponent <tk2dSprite> ();
		tk2dTextMesh tm = m_startPanel.transform.FindChild ("GameText").GetComponent <tk2dTextMesh> ();

		LeanTween.value (gameObject, delegate (float x) {
			// The logo's colour, with the tweened alpha, is copied to the text as well, so both
			// fade in together.
			Color currentColor = sprite.color;
			currentColor.a = x;
			sprite.color = currentColor;
			tm.color = currentColor;
		}, 0, 1, 0.5f).setDelay (2).setEase (LeanTweenType.easeOutQuart).setOnComplete (delegate {

			LeanTween.delayedCall (2, delegate {
				FadeOut (delegate {
					m_startPanel.SetActive (false);
					FadeIn (delegate {
						m_CanPass = true;
						a_Action ();
					});
				});
			});

		});
	}
}
