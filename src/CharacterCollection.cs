using UnityEngine;

/// <summary>
/// Singleton kept across scenes; the playable characters are read once in Awake from the
/// characters file, where the position in the file is the character number.
/// </summary>
public class CharacterCollection : MonoBehaviour {
	public static CharacterCollection instance;
	public Character[] characters;

	void Awake(){
		if (instance != null && instance != this) {
			Destroy(this.gameObject);
			return;
		}

		instance = this;
		DontDestroyOnLoad(this.gameObject);

		// Attributes map to the fields by their exact names, without a prefix.
		XMLParser parser = new XMLParser(false);
		characters = parser.XML_parseFile<Character>(ConstantDefs.CHARACTER_FILE, string.Empty).ToArray();

		// Lets narrative tags such as [Game.Sidekick1.Id] read the character number.
		foreach (Character character in characters) {
			character.Register("Id", character.m_id);
		}
	}
}
