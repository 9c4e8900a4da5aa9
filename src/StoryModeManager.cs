/*
 * Keeps a story-mode run alive across scene loads: generateStory picks one random SHOOTOUT level
 * per chapter, each from a different world. It also creates a stats handler for each occupied
 * player slot and resets progress. processNextLevel advances the level index and stores the
 * victory counts, and destroying the object removes every stats handler.
 */
using UnityEngine;
using System;

public class StoryModeManager : MonoBehaviour {
	public int currentLevel;
	public LevelPresenter[] levels;
	public int numChapters;
	public int[] savedVictories;
		
	void Awake () {
		DontDestroyOnLoad (gameObject);

		SoundManager.instance.playIfStopped (SoundsDefs.story_ambilight_loop);
	}

	public void processNextLevel(int[] victories){
		// Advances the level index and replaces savedVictories with the caller's array.
		currentLevel++;
		savedVictories = victories;
	}
	
	public void generateStory(int nbChapters){
		numChapters = nbChapters;
		
		LevelManager settings = FindObjectOfType <LevelManager> ();
		
		ModePresenter world = settings.getWorldsByMode("SHOOTOUT");
		// A fresh array is made before picking, so worldAlreadyTaken only sees this run's picks;
		// nbChapters must not exceed the number of worlds, or the retry loop cannot finish.
		levels = new LevelPresenter[numChapters];

		for(int i = 0; i < levels.Length; i++){	
			WorldPresenter randomWorld = null;
			do { 		
				randomWorld = world.worlds[UnityEngine.Random.Range(0, world.worlds.Length)];		
			} while (worldAlreadyTaken(randomWorld.name));
			
			levels [i] = randomWorld.levels [UnityEngine.Random.Range(0, randomWorld.levels.Length)];
		}
		
		PermanentGameProperties propertyHandler = GameObject.Find ("_PermanentGameProperties").GetComponent <PermanentGameProperties> ();
		
		// Checks each of the four player slots; -1 marks an empty slot, and an existing handler
		// for that slot is reused, not duplicated.
		for (int i = 0; i < 4; i++) {
			if (propertyHandler.playerCharacters [i] != -1) {
				if (GameObject.Find ("IngameStatsHandler" + i) == null) {
					GameObject obj = (GameObject)Instantiate (Resources.Load ("IngameStatsHandler"), Vector3.zero, Quaternion.identity);
					obj.name = "IngameStatsHandler" + i;
				}
			}
		}

		currentLevel = 0;
		// Four zeroed counters, one per player slot.
		savedVictories = new int[4];
	}
	
	bool worldAlreadyTaken(string name){
		for(int i = 0; i < levels.Length; i++){
			// Null entries are the chapters not yet filled and are skipped.
			if(levels[i] != null && levels[i].world.name == name){
				return true;
			}
		}
		return false;
	}
	
	void OnDestroy(){
		
		IngameStatsHandler[] ingameStats = FindObjectsOfType <IngameStatsHandler> ();
		if (ingameStats != null && ingameStats.Length > 0) {
			for (int i = 0; i < ingameStats.Length; i++) {
				Destroy (ingameStats[i].gameObject);
			}
		}
	}
}
