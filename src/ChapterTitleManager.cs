/*
 * Shows a chapter title card. It reads the current level from StoryModeManager and sets the
 * chapter text and the title and picture sprites from the level's world name. After fading in it
 * waits two seconds, stores the level's stage in PermanentGameProperties, and fades out into the
 * scene named by its levelScene value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChapterTitleManager : MonoBehaviour {

	private StoryModeManager storyManager;
	private SoundManager soundManager;
	private SpriteCameraFade fadePixel;

	// Use this for initialization
	void Start () {
		soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		storyManager = FindObjectOfType<StoryModeManager>();
		fadePixel = GameObject.Find("FadePixel").GetComponent<SpriteCameraFade> ();

		tk2dTextMesh chapterNumberTm = GameObject.Find ("ChapterTm").GetComponent<tk2dTextMesh>();
		tk2dSprite chapterTitleSprite = GameObject.Find ("LevelNameSprite").GetComponent<tk2dSprite>();
		tk2dSprite chapterPictureSprite = GameObject.Find ("LevelPictureSprite").GetComponent<tk2dSprite>();

		int numLevel = storyManager.currentLevel;

        // currentLevel is shown one-based, so level 0 reads "CHAPTER 1", and level numChapters−1
        // reads "FINAL CHAPTER" instead of a number.
        chapterNumberTm.text = (numLevel == storyManager.numChapters - 1) ? "FINAL CHAPTER" : "CHAPTER " + (numLevel + 1);

        chapterNumberTm.Commit ();

		chapterTitleSprite.SetSprite ("leveltitle_"+storyManager.levels [storyManager.currentLevel].world.name);

		chapterPictureSprite.SetSprite ("levelimage_" + storyManager.levels [storyManager.currentLevel].world.name);

		fadePixel.SetScreenOverlayColor (new Color(0, 0, 0, 1));
		fadePixel.StartFade (new Color(0, 0, 0, 0), 0.5f, () => {Invoke("launchGame", 2f);});
		// All sounds are stopped as the card appears.
		soundManager.stopAll ();
	}

	private void launchGame(){
		PermanentGameProperties.instance.SetValue ("stage", storyManager.levels [storyManager.currentLevel].stage, false);
		fadePixel.StartFade (new Color(0,0,0,1), 0.5f , () =>{SceneManager.LoadScene( PermanentGameProperties.instance.GetValue("levelScene", false));});
	}
}
