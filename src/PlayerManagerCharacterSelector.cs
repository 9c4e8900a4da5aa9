/*
 * Sets up the character-select scene: Awake initializes the "CharacterSelect" pool, and Start sets
 * the state to in game.
 */
using UnityEngine;

public class PlayerManagerCharacterSelector : PlayerManagerGeneric 
{
	void Awake(){
		PoolManager.instance.Initialize ("CharacterSelect", null);
	}

    public PlayerManagerCharacterSelector()
    {
    }

    // Use this for initialization
    void Start()
    {
        currentState = ConstantDefs._MATCH_MAKING_STATES.IN_GAME;
    }
}
