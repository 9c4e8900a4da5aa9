/*
 * Base for scripted sequences: processEvent puts the player into cinematic mode, records the event
 * id and hands it to the subclass's internalProcessEvent, either at once or after a delay run as a
 * coroutine; currentState is a plain value that callers set and read.
 */
using UnityEngine;
using System.Collections;

public abstract class CinematicManager : MonoBehaviour {

	protected PlayerManager playerManager;
	protected DialogManager dialogManager;

	protected int currentState;
	protected int currentEventId;

	public void setCinematicState(int aState) {
		currentState = aState;
	}

	public int getCinematicState() {
		return currentState;
	}

	public int getCurrentEvent() {
		return currentEventId;
	}

	protected PlayerManager getPlayerManager() {
		// Found once on first use and cached, so later calls skip the scene search.
		if( playerManager == null)
			playerManager = FindObjectOfType<PlayerManager>();

		return playerManager;
	}

	protected DialogManager getDialogManager() {
		if( dialogManager == null)
			dialogManager = FindObjectOfType<DialogManager>();

		return dialogManager;
	}

	public void processEvent(int eventId) {
		getPlayerManager().startCinematicMode();

		currentEventId = eventId;
		internalProcessEvent(eventId);
	}

	public void processEvent(int eventId, float delay) {
		StartCoroutine(cr_processEvent(eventId, delay));
	}

	IEnumerator cr_processEvent(int eventId, float delay) {
		yield return new WaitForSeconds(delay);

		processEvent(eventId);
	}

	protected abstract void internalProcessEvent(int eventId);
}
