/*
 * Ends the tutorial when the switch is pressed: the tutorial shooter stops, player 0 idles and
 * freezes, and the match becomes game over before the Menu scene loads.
 */
using UnityEngine;

public class SwitchHandlerEndTutorial : SwitchHandler {
	
	protected override void activate(){
		GameObject.Find ("Character_Maurice").gameObject.GetComponent <TutorialShootingScript>().stopShooting();
		FindObjectOfType <PlayerManager> ().getPlayer (0).PlayAnimation ("Idle", false);
		FindObjectOfType <PlayerManager> ().getPlayer (0).freeze ();
					
		FindObjectOfType <PlayerManager> ().startCinematicMode();
		FindObjectOfType <PlayerManager> ().setCurrentState(ConstantDefs._MATCH_MAKING_STATES.GAME_OVER);
		
		FindObjectOfType <PlayerManager> ().quitAndLoadScene ("Menu");
	}
}
