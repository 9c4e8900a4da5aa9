/*
 * Keeps a single game-state object in the global narrative context under the name "Game", so
 * scripts can read its variables through tags. Awake seeds lastFight and the two elapsed-time
 * fields. After Start, a coroutine refreshes those fields once per second, and Update writes a
 * fresh random value every frame. Game time leaves out paused spans, while real time does not.
 */
using UnityEngine;
using System;
using System.Collections;

public class GameStatusManager : NEMonobehaviour
{
	public static GameStatusManager instance { get; private set; }

	private float m_startTime;
	private float m_pauseTime;
	private float m_startRealtime;

	private void Awake ()
	{
		// First we check if there are any other instances conflicting
		if (instance != null && instance != this) {
			// If that is the case, we destroy other instances
			Destroy (gameObject);
			return;
		}

		instance = this;

		Register ("lastFight", string.Empty);
		Register (NEConstants.FIELD_GAMETIME_ELAPSED, 0.0f);
		Register (NEConstants.FIELD_REALTIME_ELAPSED, 0.0f);

		NarrativeEngineManager.instance.Context.Register (NEConstants.GAME, this);
	}

	public override void Start ()
	{
		base.Start ();

		m_startTime = Time.time;
		m_startRealtime = Time.realtimeSinceStartup;

		StartCoroutine (cr_updateTime ());
	}

	private void Update ()
	{
		Set (NEConstants.FIELD_RANDOM, UnityEngine.Random.value);
	}

	IEnumerator cr_updateTime ()
	{
		while (true) {
			if (!m_paused) {
				Set (NEConstants.FIELD_GAMETIME_ELAPSED, Time.time - m_startTime);
			}

			Set (NEConstants.FIELD_REALTIME_ELAPSED, Time.realtimeSinceStartup - m_startRealtime);

			yield return new WaitForSeconds (1.0f);
		}
	}

	public override void onEnterPause ()
	{
		m_pauseTime = Time.time;
	}
	
	public override void onExitPause ()
	{	
		// Shifts the start forward by the paused span. For example, with a start of 10, a pause at
		// 30 and a resume at 40, the start becomes 20.
		m_startTime += Time.time - m_pauseTime;
	}

	public void SendEvent (string a_event)
	{
	}

	IEnumerator cr_sendEvent (string a_event)
	{	
		Set (NEConstants.FIELD_EVENT, a_event);
		Set (NEConstants.FIELD_LASTEVENT, a_event);
		
		yield return 0;
		yield return 0;
		
		Set (NEConstants.FIELD_EVENT, null);
	}

}
