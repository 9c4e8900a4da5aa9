/*
 * Runs the chapter results screen. Start marks the winner of each session category and places one
 * PlayerStats view per occupied seat, meaning playerCharacters is not −1. Views report readiness
 * through processReadyToFinal and processReadyToQuit. When the count reaches countPlayers, the
 * first shows final results for the star winner and the second fades to the next scene. Stats come
 * from IngameStatsHandler objects named by seat index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChapterResultsManager : MonoBehaviour {

	private StoryModeManager storyManager;
	private PermanentGameProperties gameProperties;
	private SpriteCameraFade fadePixel;
	private int countReady = 0;
	private float viewStep=12.0f;

	void Start () {
		storyManager = FindObjectOfType<StoryModeManager>();
		fadePixel = GameObject.Find("FadePixel").GetComponent<SpriteCameraFade> ();
		gameProperties = GameObject.Find ("_PermanentGameProperties").GetComponent<PermanentGameProperties> ();

		processStatsWinner ();

		// Views are spaced viewStep apart by seat index and shifted left by half the total span.
		// With three players in seats 0–2, they sit at the anchor −12, the anchor itself and +12.
		Vector3 anchorPoint = GameObject.Find ("Anchor").transform.position + Vector3.left * (gameProperties.countPlayers-1) * viewStep/2;
		for (int i = 0; i < 4; i++) {
			if(gameProperties.playerCharacters[i] != -1){
				PlayerStatsViewHandler view = ((GameObject)Instantiate(Resources.Load("PlayerStats"),
				                              anchorPoint + Vector3.right * i * viewStep,
				                              Quaternion.identity)).GetComponent<PlayerStatsViewHandler>();
				// The view is marked as winning when its team equals winningTeam, and it also
				// learns whether this is the last chapter.
				view.gameObject.name = "PlayerStats"+i;
				// A computer's panel is confirmed on the menu device.
				view.display(i, gameProperties.playerCharacters[i], gameProperties.playerTeams[i] == gameProperties.winningTeam,
				             GameObject.Find("IngameStatsHandler"+i).GetComponent<IngameStatsHandler>(),
				             storyManager.currentLevel == storyManager.numChapters, (gameProperties.playerActions[i] ?? gameProperties.menuActions).Device);
			}
		}

		fadePixel.SetScreenOverlayColor (new Color(0, 0, 0, 1));
		fadePixel.StartFade (new Color(0, 0, 0, 0), 0.5f, null);
	}

	public void processReadyToFinal(){
		countReady++;
		if (countReady == gameProperties.countPlayers) {
			// The counter is cleared so the same counter can then count quit confirmations.
			countReady=0;
			Invoke("processFinals",0.2f);
		}
	}

	public void processFinals(){
		int winner = getFinalWinner ();
		for (int i = 0; i < 4; i++) {
			if(gameProperties.playerCharacters[i] != -1){
				GameObject.Find("PlayerStats"+i).GetComponent<PlayerStatsViewHandler>().finalResultsDisplay(winner == i);
			}
		}
	}

	public void processReadyToQuit(){
		countReady++;
		if (countReady == gameProperties.countPlayers)
			Invoke ("quit", 0.2f);
	}

	private void quit(){
		string nextScene="ChapterTitle";
		// When currentLevel equals numChapters the next scene is Victory instead of the next title
		// card.
		if (storyManager.currentLevel == storyManager.numChapters)
		{
			nextScene = "Victory";
			// The run is over: its manager and stats go, so later matches are not chapters.
			Destroy(storyManager.gameObject);
		}
		fadePixel.StartFade (new Color(0,0,0,1), 0.5f ,() => {SceneManager.LoadScene(nextScene);});
	}

	private int getFinalWinner(){
		int finalWinner = -1;
		int maxStars = -1;
		// The highest totalStars wins. Ties are broken in order by roundsWon, kills, combos,
		// block, counter and then jetpack, each checked only if all earlier ones are equal. A
		// complete tie keeps the lower seat, and the result is −1 if no seat is occupied.
		for (int i = 0; i < 4; i++) {
			if(gameProperties.playerCharacters[i] != -1){
				IngameStatsHandler stats = GameObject.Find("IngameStatsHandler"+i).GetComponent<IngameStatsHandler>();
				if(stats.totalStars > maxStars){
					Debug.Log (stats.totalStars + ">" + maxStars +" - SAVING");
					finalWinner = i;
					maxStars = stats.totalStars;
				}else if(stats.totalStars == maxStars){
					// A tie is compared against the stats of the current leader.
					IngameStatsHandler finalStats = GameObject.Find("IngameStatsHandler"+ finalWinner).GetComponent<IngameStatsHandler>();
					if( (stats.roundsWon > finalStats.roundsWon) ||
					    (stats.roundsWon == finalStats.roundsWon && ((stats.kills_global > finalStats.kills_global) ||
					    (stats.kills_global == finalStats.kills_global && ((stats.combos_global > finalStats.combos_global) ||
					    (stats.combos_global == finalStats.combos_global && ((stats.block_global > finalStats.block_global) ||
					    (stats.block_global == finalStats.block_global && ((stats.counter_global > finalStats.counter_global) ||
					    (stats.counter_global == finalStats.counter_global && (stats.jetpack_global > finalStats.jetpack_global))))))))))
					    ){
						finalWinner= i;
						maxStars = stats.totalStars;
					}
				}
			}
		}
		Debug.Log ("Winner : "  + finalWinner + ", Starts=" +maxStars);
		return finalWinner;
	}

	private void processStatsWinner(){
		int kills_session_winner = -1;
		int kills_session_value = -1;
		int combos_session_winner = -1;
		int combos_session_value = -1;
		int counter_session_winner = -1;
		int counter_session_value = -1;
		int block_session_winner = -1;
		int block_session_value = -1;
		int jetpack_session_winner = -1;
		float jetpack_session_value = -1.0f;

		// Each category goes to one player with the strictly highest value. A tie with the current
		// best clears the winner, and a later higher value restores it. So kills of 5, 5, 3 give
		// no winner, while 5, 5, 7 give seat 2.
		for(int i=0; i < 4; i++){
			if(gameProperties.playerCharacters[i] != -1){
				IngameStatsHandler stats = GameObject.Find("IngameStatsHandler"+i).GetComponent<IngameStatsHandler>();
				if(stats.kills_session > kills_session_value){
					kills_session_winner = i;
					kills_session_value = stats.kills_session;
				}else if(stats.kills_session == kills_session_value){
					kills_session_winner = -1;
				}

				if(stats.combos_session > combos_session_value){
					combos_session_winner = i;
					combos_session_value = stats.combos_session;
				}else if(stats.combos_session == combos_session_value){
					combos_session_winner = -1;
				}

				if(stats.counter_session > counter_session_value){
					counter_session_winner = i;
					counter_session_value = stats.counter_session;
				}else if(stats.counter_session == counter_session_value){
					counter_session_winner = -1;
				}

				if(stats.block_session > block_session_value){
					block_session_winner = i;
					block_session_value = stats.block_session;
				}else if(stats.block_session == block_session_value){
					block_session_winner = -1;
				}

				if(stats.jetpack_session > jetpack_session_value){
					jetpack_session_winner = i;
					jetpack_session_value = stats.jetpack_session;
				}else if(stats.jetpack_session == jetpack_session_value){
					jetpack_session_winner = -1;
				}
			}
		}

		if(kills_session_winner != -1)
			GameObject.Find("IngameStatsHandler"+kills_session_winner).GetComponent<IngameStatsHandler>().kills_session_winner = true;
		if(combos_session_winner != -1)
			GameObject.Find("IngameStatsHandler"+combos_session_winner).GetComponent<IngameStatsHandler>().combos_session_winner = true;
		if(counter_session_winner != -1)
			GameObject.Find("IngameStatsHandler"+counter_session_winner).GetComponent<IngameStatsHandler>().counter_session_winner = true;
		if(block_session_winner != -1)
			GameObject.Find("IngameStatsHandler"+block_session_winner).GetComponent<IngameStatsHandler>().block_session_winner = true;
		if(jetpack_session_winner != -1)
			GameObject.Find("IngameStatsHandler"+jetpack_session_winner).GetComponent<IngameStatsHandler>().jetpack_session_winner = true;
	}
	
}
