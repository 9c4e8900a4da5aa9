/*
 * Victory screen: Start fades in from black over 0.8 s, restores Time.timeScale to 1, shows the
 * winning team, plays sounds 26 and 58, and schedules either "reload" after 3 s for demo runs or
 * displayMenu after 1.5 s. displayMenu cancels any pending reload, then opens the ArcadeVictory or
 * Victory menu, or fades to black and loads the Menu scene for story mode. loadWinnerData fills up
 * to three victory sprites, with the winner first, and sets the background, star arrows and arcade
 * text from the winner.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class VictorySceneManager : MonoBehaviour {

	private MenuManager menuManager;
	private SpriteCameraFade camFade;

	private tk2dTextMesh keyText;

	private PermanentGameProperties gameProperties;
	private CharacterCollection characterCollection;

	private SoundManager soundManager;

	void Start () {
		characterCollection = GameObject.Find("_CharacterCollection") == null ? null: GameObject.Find("_CharacterCollection").GetComponent<CharacterCollection>();
		gameProperties = GameObject.Find("_PermanentGameProperties") == null ? null : GameObject.Find("_PermanentGameProperties").GetComponent<PermanentGameProperties>();
		camFade = GameObject.Find ("FadePixelScreen").GetComponent<SpriteCameraFade> ();
		camFade.SetScreenOverlayColor(new Color(0f,0f,0f, 1.0f));
		camFade.StartFade(new Color(0f,0f,0f, 0.0f), 0.8f, null);

		soundManager = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();
		
		Time.timeScale = 1.0f;
		loadWinnerData ();

		soundManager.play (26);
		SoundManager.instance.play(58);

		if (PermanentGameProperties.instance.m_demo) {
			// The demo flag is cleared here so only this victory takes the reload path.
			PermanentGameProperties.instance.m_demo = false;
			Invoke ("reload", 3f);
		} else {
			Invoke ("displayMenu", 1.5f);
		}
	} 

	void displayMenu() {
		CancelInvoke ("reload");
		// Test if it's arcade mode
		if ( PermanentGameProperties.instance.m_ArcadeCurrentOpponent != -1) {
			GameObject.Find ("MenuManager").GetComponent<MenuManager> ().LoadMenu ("ArcadeVictory");
			soundManager.play (17);
		} else {
			// Test of this not story chapter victory
			if ("STORY" != PermanentGameProperties.instance.GetValue ("mode")) {
				GameObject.Find ("MenuManager").GetComponent<MenuManager> ().LoadMenu ("Victory");
				soundManager.play (17);
			} else {
				camFade.StartFade (new Color (0f, 0f, 0f, 1.0f), 1f, () => {
					SceneManager.LoadScene ("Menu");
				});
			}
		}
	}

	/// <summary>
	/// Slot 0 holds the winner's parsed id; each later slot takes the last team member's character
	/// not yet in the array. With winner 5 and team characters 5 and 3, slot 1 becomes 3.
	/// </summary>
	void loadWinnerData() {
		// Find all active team character indexes
		int[] displayedCharacters = new int[gameProperties.teams[gameProperties.winningTeam].Length];
		// First and foremost the victorius one
		displayedCharacters[0] = int.Parse(GameStatusManager.instance.Get<Character>("Winner").id);
		// Then all the other characters that are alive
		for (int j = 1; j < displayedCharacters.Length; ++j) {
			for (int i = 0; i < gameProperties.teams[gameProperties.winningTeam].Length; i++) {
				if (System.Array.IndexOf (displayedCharacters, gameProperties.playerCharacters [gameProperties.teams [gameProperties.winningTeam] [i]]) == -1) {
					displayedCharacters [j] = gameProperties.playerCharacters [gameProperties.teams [gameProperties.winningTeam] [i]];
				}
			}
		}
		
		// Then display all characters
		for (int c = 0; c < 3; ++c) { // Will never display more than 3
			// Slots past the team size are hidden with a clear color, so at most three sprites are
			// shown.
			if (c < displayedCharacters.Length) {
				Character character = characterCollection.characters [displayedCharacters [c]];
				GameObject.Find ("VictorySprite" + c).GetComponent<tk2dSprite> ().SetSprite (character.victory_image);
				// For Victorius character, also display its respective background
				if (c == 0) {
					GameObject.Find ("MaintTitleBg").GetComponent<tk2dSprite> ().SetSprite (character.victory_bg);
					StarRotation[] stars = (StarRotation[])FindObjectsOfType (typeof(StarRotation));
					for (int i = 0; i < stars.Length; ++i) {
						stars [i].GetComponent<tk2dSprite> ().SetSprite (character.victory_arrow);
					}

					// Manage text for arcade mode
					if( PermanentGameProperties.instance.m_ArcadeCurrentOpponent != -1 ) {
							tk2dTextMesh	textMesh    = GameObject.Find("VictoryTextMesh").GetComponent<tk2dTextMesh>();
							textMesh.text = LocalizationManager.instance.GetText( PermanentGameProperties.instance.m_ArcadePlayerDeath == 0 ? "ARCADE_NOLOSE" : "ARCADE_LOSE" );
							if( PermanentGameProperties.instance.m_ArcadePlayerDeath != 0 ) {
									// The % placeholder in the lose text is replaced with the
									// death count, e.g. 2 deaths fills in "2".
									textMesh.text = textMesh.text.Replace("%", "" + PermanentGameProperties.instance.m_ArcadePlayerDeath );
							}
							textMesh.Commit();

							GameObject.Find("Ready").GetComponent<LocalizedImage>().SetImage( PermanentGameProperties.instance.m_ArcadePlayerDeath == 0 ? "_congratulations_nolose" : "_congratulations_lose" );
							GameObject.Find("ReadyShadow").GetComponent<LocalizedImage>().SetImage( PermanentGameProperties.instance.m_ArcadePlayerDeath == 0 ? "_congratulations_nolose" : "_congratulations_lose" );
					}
					else
					{
							// Outside arcade mode the winner slot launches the Victory narrative
							// scene.
							NarrativeEngineManager.instance.LaunchScene("Victory", true);
					}
				}
			} 
			else {
				// If it's not required, hide it :)
				GameObject.Find ("VictorySprite" + c).GetComponent<tk2dSprite>().color = Color.clear;
			}
		}


	}
}
