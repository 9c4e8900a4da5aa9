/*
 * Drives the arcade ladder screen shown between fights. Awake finds the scene objects and paints
 * seven opponent frames from the progress stored in PermanentGameProperties, and Start plays the
 * menu music and runs cr_display. That coroutine fades in from black, stamps a cross on the
 * opponent just beaten, flashes the next opponent's frame, then shows that opponent's portrait,
 * level title and picture and starts the ChapterHandler animation. When ChapterHandler raises
 * OnEndPresentation, launchGame writes the match settings into PermanentGameProperties and fades
 * out before loading the next scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class ArcadeManager : MonoBehaviour {

	public static ArcadeManager instance;

	LocalizedText chapterTitle;
	tk2dSprite levelPictureSprite;
	SpriteCameraFade fadePixel;

	tk2dSprite m_ChapterFrame;
	tk2dSprite m_CharacterImage0;
	tk2dSprite m_CharacterImage1;

	public GameObject m_Countdown;

	/// <summary>
	/// Dark grey tint given to the portraits of opponents already beaten.
	/// </summary>
	Color imageColorDisabled = new Color(0.25f, 0.25f, 0.25f, 1);

	/// <summary>
	/// Each lookup needs an active object with that exact name in the scene, or the chained
	/// GetComponent call fails.
	/// </summary>
	void Awake(){
		instance = this;
		fadePixel = GameObject.Find("FadePixelScreen").GetComponent<SpriteCameraFade>();
		m_CharacterImage0 = GameObject.Find("CharacterImage0").GetComponent<tk2dSprite>();
		m_CharacterImage1 = GameObject.Find("CharacterImage1").GetComponent<tk2dSprite>();
		chapterTitle = GameObject.Find("Chapter/ChapterTitle").GetComponent<LocalizedText>();
		levelPictureSprite = GameObject.Find("Chapter/LevelPictureSprite").GetComponent<tk2dSprite>();

		// The countdown stays hidden until cr_display reaches the end of its presentation.
		m_Countdown.SetActive(false);

		// The frame count is fixed at seven, EnemyFrame0 to EnemyFrame6, so m_ArcadeOpponents must
		// hold at least seven character indices.
		for(int i = 0; i < 7; ++i){
			Transform t = GameObject.Find("EnemyFrame" + i).transform;
			tk2dSprite s = t.FindChild("Picture").GetComponent<tk2dSprite>();
			// The tint depends on position relative to the current opponent. With current opponent
			// 2, frames 0 and 1 are grey, frame 2 is white and frames 3 to 6 are black
			// silhouettes.
			s.color = i < PermanentGameProperties.instance.m_ArcadeCurrentOpponent ? imageColorDisabled : (i > PermanentGameProperties.instance.m_ArcadeCurrentOpponent ? Color.black : Color.white);
			s.SetSprite(CharacterCollection.instance.characters[PermanentGameProperties.instance.m_ArcadeOpponents[i]].image);
			// Crosses show only on opponents already beaten.
			t.FindChild("Cross").gameObject.SetActive(i < PermanentGameProperties.instance.m_ArcadeCurrentOpponent);
		}
	}

	void Start(){
		SoundManager.instance.setInitialVolume(SoundNames.MENUMUSIC);
		SoundManager.instance.play(SoundNames.MENUMUSIC);

		StartCoroutine(cr_display());
	}

	/// <summary>
	/// Sets one alpha on the level picture, the chapter title mesh and the second character image
	/// while keeping their RGB. The LeanTween call at the end of cr_display uses it to fade them
	/// from 0 to 1.
	/// </summary>
	void setElementsAlpha(float a_alpha){
		Color c = levelPictureSprite.color;
		c.a = a_alpha;
		levelPictureSprite.color = c;

		c = chapterTitle.GetComponent<tk2dTextMesh>().color;
		c.a = a_alpha;
		chapterTitle.GetComponent<tk2dTextMesh>().color = c;

		c = m_CharacterImage1.color;
		c.a = a_alpha;
		m_CharacterImage1.color = c;
	}

	IEnumerator cr_display(){
		// The screen starts fully black and fades to transparent over half a second while the
		// elements are hidden at alpha 0.
		fadePixel.SetScreenOverlayColor(Color.black);
		fadePixel.StartFade(new Color(0,0,0,0), .5f);
		chapterTitle.UpdateParameters("");
		setElementsAlpha(0);

		m_CharacterImage0.SetSprite(CharacterCollection.instance.characters[PermanentGameProperties.instance.m_ArcadePlayer].victory_image);

		// The current opponent goes back to black even though Awake made it white, so the later
		// flashing reveals it.
		GameObject.Find("EnemyFrame" + PermanentGameProperties.instance.m_ArcadeCurrentOpponent + "/Picture")
			.GetComponent<tk2dSprite>()
				.color = Color.black;

		// This runs only when a previous opponent exists. Its cross is hidden and its picture
		// shown white, so the cross can then be stamped on with an animation.
		if(PermanentGameProperties.instance.m_ArcadeCurrentOpponent != 0){
			GameObject.Find("EnemyFrame" + (PermanentGameProperties.instance.m_ArcadeCurrentOpponent - 1) + "/Cross")
				.GetComponent<tk2dSprite>()
					.color = Color.clear;

			GameObject.Find("EnemyFrame" + (PermanentGameProperties.instance.m_ArcadeCurrentOpponent - 1) + "/Picture")
				.GetComponent<tk2dSprite>()
					.color = Color.white;

			yield return new WaitForSeconds(.5f);

			Transform t = GameObject.Find("EnemyFrame" + (PermanentGameProperties.instance.m_ArcadeCurrentOpponent - 1) + "/Cross").transform;
			tk2dSprite s = t.GetComponent<tk2dSprite>();
			// c holds a copy of the color, and the tween lambda edits and reassigns it on each
			// step.
			Color c = s.color = new Color(1, 1, 1, 0);
			t.gameObject.SetActive(true);

			// The cross fades from alpha 0 to 1 in 0.02 s, while the next tween shrinks it from
			// scale 3.5 to 1 in 0.1 s.
			LeanTween.value(this.gameObject, x=>{
				c.a = x;
				s.color = c;
			}, 0, 1, .02f);

			LeanTween
				.value(this.gameObject, x=>{
				// The Vector2 cast gives z 0 and Vector3.forward adds 1, so x = 3.5 gives a scale
				// of (3.5, 3.5, 1).
				t.localScale = (Vector3)(Vector2.one * x) + Vector3.forward;
			}, 3.5f, 1, .1f);

			// Waits for the shrink to end before shaking the camera and playing the hit sound,
			// then forces the cross to opaque white.
			yield return new WaitForSeconds(.1f);
			FindObjectOfType<FixedCameraShakingHandler>().shake();
			SoundManager.instance.playIfStopped(SoundNames.SUPER_HIT);
			GameObject.Find("EnemyFrame" + (PermanentGameProperties.instance.m_ArcadeCurrentOpponent - 1) + "/Cross")
				.GetComponent<tk2dSprite>()
					.color = Color.white;
		}

		SoundManager.instance.play(SoundNames.ADD_CHARACTER);
		// Three flashes, each made of a 0.5 s pause, black for 0.05 s and white for 0.05 s, so 0.6
		// s each and 1.8 s in total.
		for(int i = 0; i < 3; ++i){
			yield return new WaitForSeconds(.5f);
			GameObject.Find("EnemyFrame" + PermanentGameProperties.instance.m_ArcadeCurrentOpponent + "/Picture")
				.GetComponent<tk2dSprite>()
					.color = Color.black;

			yield return new WaitForSeconds(.05f);
			GameObject.Find("EnemyFrame" + PermanentGameProperties.instance.m_ArcadeCurrentOpponent + "/Picture")
				.GetComponent<tk2dSprite>()
					.color = Color.white;
			
			yield return new WaitForSeconds(.05f);
		}
		
		GameObject.Find("EnemyFrame" + PermanentGameProperties.instance.m_ArcadeCurrentOpponent + "/Picture")
			.GetComponent<tk2dSprite>()
				.color = Color.white;

		yield return new WaitForSeconds(.5f);

		// Opponent data comes from m_ArcadeOpponents and m_ArcadeLevels at index
		// m_ArcadeCurrentOpponent. The title parameter is the localized text for LEVEL_PREFIX plus
		// the level id.
		m_CharacterImage1.SetSprite(CharacterCollection.instance.characters[PermanentGameProperties.instance.m_ArcadeOpponents[PermanentGameProperties.instance.m_ArcadeCurrentOpponent]].victory_image);
		chapterTitle.UpdateParameters(LocalizationManager.instance.GetText(ConstantDefs.LEVEL_PREFIX + LevelManager.instance.GetLevelById(PermanentGameProperties.instance.m_ArcadeLevels[PermanentGameProperties.instance.m_ArcadeCurrentOpponent]).id));
		levelPictureSprite.SetSprite("levelimage_" + PermanentGameProperties.instance.m_ArcadeLevels[PermanentGameProperties.instance.m_ArcadeCurrentOpponent]);
		// Subscribes before StartAnimation so the handler is in place when the presentation ends.
		FindObjectOfType<ChapterHandler>().OnEndPresentation += EndChapterPresentation;
		SoundManager.instance.play(SoundNames.TIMP_FIGHT);
		m_Countdown.SetActive(true);
		FindObjectOfType<ChapterHandler>().StartAnimation();

		LeanTween.value(this.gameObject, setElementsAlpha, 0, 1, .5f);
	}

	public void DisplayChapter(int a_Num, string a_Title, string a_Image0, string a_Image1){
	}

	public void EndChapterPresentation(){
		launchGame();
	}

	/// <summary>
	/// Sets a fixed arcade rule set: shooting mode on the opponent's stage, one human in slot 0
	/// using the menu input, one CPU in slot 1, and slots 2 and 3 off.
	/// </summary>
	void launchGame(){
		PermanentGameProperties.instance.SetFlag(ConstantDefs.FLAG_ONLYMELEE, false);
		PermanentGameProperties.instance.SetFlag(ConstantDefs.FLAG_SUDDENTDEATH, false);
		PermanentGameProperties.instance.SetFlag(ConstantDefs.FLAG_CANSHIELD, true);
		PermanentGameProperties.instance.SetFlag(ConstantDefs.FLAG_HASCRATES, true);
		PermanentGameProperties.instance.SetFlag(ConstantDefs.FLAG_CANUSESUPER, true);
		PermanentGameProperties.instance.m_forbiddenItems.Clear();
		PermanentGameProperties.instance.m_mandatoryItems.Clear();
		PermanentGameProperties.instance.SetValue("mode", "TEAM_SHOOTOUT", false);
		PermanentGameProperties.instance.SetValue("lootDelay", "30", false);
		PermanentGameProperties.instance.SetValue("levelScene", "LevelDM", false);
		PermanentGameProperties.instance.SetValue("stage", LevelManager.instance.GetLevelById(PermanentGameProperties.instance.m_ArcadeLevels[PermanentGameProperties.instance.m_ArcadeCurrentOpponent]).stage, false);

		PermanentGameProperties.instance.playerActions[0] = PermanentGameProperties.instance.menuActions;
		// ResetDevice is called for slots 1 to 3, and slot 0 keeps menuActions.
		for(int i = 1; i < 4; ++i)
		{
			PermanentGameProperties.instance.ResetDevice(i);
		}

		PermanentGameProperties.instance.SetValue("team", "false", false);
		PermanentGameProperties.instance.SetValue("FriendlyFire", "0", false);

		PermanentGameProperties.instance.playerCharacters = new int[]{PermanentGameProperties.instance.m_ArcadePlayer, PermanentGameProperties.instance.m_ArcadeOpponents[PermanentGameProperties.instance.m_ArcadeCurrentOpponent], -1 ,-1};
		// Each team index points into teams: player 0 is in team 0, player 1 in team 1, and unused
		// slots get -1 or null.
		PermanentGameProperties.instance.playerTeams = new int[]{0, 1, -1 ,-1};
		
		PermanentGameProperties.instance.teams = new int[][]{new int[]{0}, new int[]{1}, null, null};

		PermanentGameProperties.instance.playerModes = new CharacterSelectorMode[]{CharacterSelectorMode.PLAYER, CharacterSelectorMode.CPU, CharacterSelectorMode.OFF, CharacterSelectorMode.OFF};
		// CPU difficulty rises every two opponents, giving enum value 0 for opponents 0 and 1, 1
		// for opponents 2 and 3, and 2 after that. For example, opponent 5 floors 2.5 to 2, and
		// opponent 6 clamps 3 down to 2.
		PermanentGameProperties.instance.cpuLevels = new CPULevel[]{CPULevel.EASY, (CPULevel)Mathf.Clamp(Mathf.Floor( (float)PermanentGameProperties.instance.m_ArcadeCurrentOpponent / 2), 0, 2)};
		
		SoundManager.instance.fade(SoundNames.MENUMUSIC, .5f, false);

		fadePixel.SetScreenOverlayColor(Color.clear);
		// Fades to black over 0.5 s, then loads Loading when the tips field is "1" (the default)
		// and LevelDM otherwise.
		fadePixel.StartFade(new Color(0,0,0,1), .5f, () => {
			SceneManager.LoadScene(PermanentGameProperties.instance.GetValue(ConstantDefs.FIELD_TIPS, true, "1") == "1" ? "Loading" : "LevelDM");
		});
	}
}
