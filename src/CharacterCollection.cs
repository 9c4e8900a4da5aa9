using UnityEngine;

public class CharacterCollection : MonoBehaviour {
	public static CharacterCollection instance;
	public Character[] characters;
}
