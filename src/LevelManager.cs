/*
 * Loads the "levels" XML resource once in Awake into a tree of modes, worlds and levels. It keeps
 * itself as a static instance that survives scene loads, and answers lookups by mode name, world
 * index or stage. Each level keeps a link back to its world. Lookups by index or stage read only
 * the first mode and the first level of each world.
 */
using UnityEngine;
using System.Xml;
public class LevelManager : MonoBehaviour {
	public static LevelManager instance;

	public ModePresenter[] modePresenters;


	void Awake() {
		instance = this;
		loadLevels ();


		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Linear search on exact name; returns the first match, or null when no mode has that name.
	/// </summary>
	public ModePresenter getWorldsByMode(string mode){
		ModePresenter m_modePresenter = null;

		for (int i = 0; i<modePresenters.Length; i++) {
			if(modePresenters[i].name == mode){
				m_modePresenter = modePresenters[i];
				break;
			}
		}

		return m_modePresenter;
	}



	private void loadLevels(){
		// Expects a root <levels> holding <mode name>, <world name> and <level name picture stage
		// id> elements. m_unlockable and theme are optional and stay null when absent. A missing
		// required attribute throws on .Value.
		TextAsset textFile = (TextAsset)Resources.Load ("levels");
		
		XmlDocument xmldoc = new XmlDocument();
		xmldoc.LoadXml(textFile.text);
		
		XmlNode nodeRoot = xmldoc.SelectSingleNode ("/levels");
		
		XmlNodeList modeNodeList = nodeRoot.SelectNodes ("mode");
		modePresenters = new ModePresenter[modeNodeList.Count];
		int modeCounter = 0;
		foreach (XmlNode modeNode in modeNodeList) {
			
			string modeName = modeNode.Attributes["name"].Value;
			
			XmlNodeList worldNodeList = modeNode.SelectNodes ("world");
			
			
			// Arrays are sized from the node counts, so the counters fill them exactly.
			WorldPresenter[] worldPresenters = new WorldPresenter[worldNodeList.Count];
			int worldCounter = 0;
			foreach (XmlNode worldNode in worldNodeList) {
				
				string worldName = worldNode.Attributes["name"].Value;
				
				WorldPresenter worldPresenter = new WorldPresenter();
				
				XmlNodeList levelNodeList = worldNode.SelectNodes ("level");
				
				
				LevelPresenter[] levelPresenters = new LevelPresenter[levelNodeList.Count];
				int levelCounter = 0;
				foreach (XmlNode levelNode in levelNodeList) {
					
					string levelName = levelNode.Attributes["name"].Value;
					string levelImage = levelNode.Attributes["picture"].Value;
					string levelStage = levelNode.Attributes["stage"].Value;
					string levelId = levelNode.Attributes["id"].Value;
					string levelUnlockable = levelNode.Attributes["m_unlockable"] == null ? null : levelNode.Attributes["m_unlockable"].Value;
					string levelBackgroundTheme = levelNode.Attributes["theme"] == null ? null : levelNode.Attributes["theme"].Value;

					LevelPresenter levelPresenter = new LevelPresenter();
					levelPresenter.id = levelId;
					levelPresenter.name = levelName;
					levelPresenter.stage = levelStage;
					levelPresenter.image = levelImage;
					// The level links to the world object before the world's name and levels are
					// set; they are filled in after this loop.
					levelPresenter.world = worldPresenter;
					levelPresenter.m_unlockable = levelUnlockable;
					levelPresenter.theme = levelBackgroundTheme;
					levelPresenters[levelCounter++]=levelPresenter;
					
				}
				
				
				worldPresenter.name=worldName;
				worldPresenter.levels=levelPresenters;
				
				worldPresenters[worldCounter++]=worldPresenter;
				
			}
			
			
			ModePresenter modePresenter = new ModePresenter();
			modePresenter.name = modeName;
			modePresenter.worlds=worldPresenters;

			modePresenters[modeCounter++] = modePresenter;
			
		}
		
		
		
	}

	public LevelPresenter GetLevelById(int a_Id){
		// The index selects a world of the first mode: GetLevelById(2) returns the first level of
		// the third world. An out-of-range index throws.
		return modePresenters[0].worlds[a_Id].levels[0];
	}

	public LevelPresenter GetLevelByStage(string a_Stage){
		// Only the first level of each world in the first mode is compared; null when no stage
		// matches.
		for(int i=0;i<modePresenters[0].worlds.Length; i++){
			if(modePresenters[0].worlds[i].levels[0].stage == a_Stage){
				return modePresenters[0].worlds[i].levels[0];
			}
		}

		return null;
	}
}

public class LevelPresenter{
	public string id;
	public string name;
	public string stage;
	public string image;
	public WorldPresenter world;
	public string m_unlockable;
	public string theme;
}
