/*
 * Practice mode runs the normal game setup, then gives every occupied player slot a
 * LifeRefillerScript.
 */
using UnityEngine;

public class PlayerManagerPractice : PlayerManager 
{
	public override void startNewGame ()
	{
		base.startNewGame ();

		int nbPlayer = 0;
		for(int i = 0; i < 4; i++)
		{
			// A character index of -1 marks an empty slot among the four.
			if(gameProperties.playerCharacters[i] != -1)
			{
			nbPlayer += 1;
				playerScripts[i].gameObject.AddComponent(typeof(LifeRefillerScript));
			}
		}
	}	
}
