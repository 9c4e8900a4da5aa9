/*
 * Maps cinematic event ids to game actions. Id 10 builds one dialog line per surviving player,
 * holding that player followed by their teammates, then presents the first and opens dialog 100.
 * Id 0 moves on to the next player, and ids 1, 2 and 3 stop the presentation, resume the duel and
 * end the game. Id 12 pauses and opens dialog 102 for the winner's team. playerDialogs and
 * currentPlayerDialog are shared between ids 10 and 0, so 10 has to run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameCinematicManager : CinematicManager
{
	List<List<int>> playerDialogs;
	int currentPlayerDialog;
	
	protected override void internalProcessEvent(int eventId)
	{
		switch (eventId)
		{
            case 0:
                {
                    //Next char
                    if (!getDialogManager().isLastLine())
                    {
                        // This index follows the lines built in case 10, and it does not advance
                        // once the dialog manager reports its last line.
                        currentPlayerDialog++;
                        playerManager.presentCharacter(playerDialogs[currentPlayerDialog][0]);
                    }

                    break;
                }
            case 1:
                {
                    //Stop current char
                    playerManager.stopPresentation();
                    break;
                }
			case 10:
				{
					//Start showing device battle
					
					playerDialogs = new List<List<int>>();
					for(int i=0;i<playerManager.stillLivingPlayers.Count;i++){
						for(int j=0;j<playerManager.stillLivingPlayers[i].Count;j++){
							List<int> oneDialog = new List<int>();
							oneDialog.Add(playerManager.stillLivingPlayers[i][j]);
							// playerTeams gives a player's team index, and teams gives that team's
							// member ids.
							int[] otherTeammates = PermanentGameProperties.instance.teams[PermanentGameProperties.instance.playerTeams[playerManager.stillLivingPlayers[i][j]]];
							for(int k=0;k<otherTeammates.Length;k++){
								if(playerManager.stillLivingPlayers[i][j] != otherTeammates[k]){
									//Same team but not the current device
									oneDialog.Add(otherTeammates[k]);
								}
							}
							playerDialogs.Add(oneDialog);
						}
					}
					
					currentPlayerDialog = 0;
					playerManager.presentCharacter(playerDialogs[currentPlayerDialog][0]);
                    ((GameDialogManager)getDialogManager()).displayDialogWithFaces(100, playerDialogs);

					break;
				}
			case 2:
				{
					//Duel is starting
					playerManager.offPause();
					playerManager.endCinematicMode();
					break;
				}
            case 12:
				{
					//Duel finished ! Show dialog

                    playerManager.onPause(false);

                    playerDialogs = new List<List<int>>();
                    playerDialogs.Add(new List<int>());
                    playerDialogs[0].Add(playerManager.stillLivingPlayers[playerManager.winnerPlayer][0]);

                    List<int> winnerDialog = new List<int>();
                    winnerDialog.Add(playerManager.stillLivingPlayers[playerManager.winnerPlayer][0]);

                    // The winner is the first entry of the stillLivingPlayers group at index
                    // winnerPlayer.
                    int[] otherTeammates = PermanentGameProperties.instance.teams[PermanentGameProperties.instance.playerTeams[playerManager.stillLivingPlayers[playerManager.winnerPlayer][0]]];
                    for (int k = 0; k < otherTeammates.Length; k++) {
				        if (playerManager.stillLivingPlayers[playerManager.winnerPlayer][0] != otherTeammates[k]) {
                            //Same team but not the winning character
                            winnerDialog.Add(otherTeammates[k]);
                        }
                    }
					// Passing null faces and null sides below gives every portrait the _ok variant
					// and puts the line on the left.
					currentPlayerDialog = 0;

                    ((GameDialogManager)getDialogManager()).displayDialogWithFaces(102, new List<List<int>>() { winnerDialog }, null, null);

					break;
				}
            case 3:
                {
                    //Game is over !
                    playerManager.processEndGame();
                    break;
                }
		}
	}
}
