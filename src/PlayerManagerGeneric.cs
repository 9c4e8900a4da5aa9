/*
 * Base player manager that holds a pause flag and the match-making state behind a getter and
 * setter. launchSuperAnimation is an empty virtual hook that subclasses may override.
 */
using UnityEngine;
using System;

public class PlayerManagerGeneric : MonoBehaviour 
{
    public PlayerManagerGeneric()
    {
    }

	public bool paused;
	public ConstantDefs._MATCH_MAKING_STATES currentState;
	
	public ConstantDefs._MATCH_MAKING_STATES getCurrentState(){
		return currentState;
	}

	public void setCurrentState(ConstantDefs._MATCH_MAKING_STATES newState){
		currentState = newState;
	}

    public virtual void launchSuperAnimation(int playerNumber, System.Action aAction)
    {
    }
}
