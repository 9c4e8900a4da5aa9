/*
 * Controls one player's HUD panel. Awake caches the child sprites and texts and the named views:
 * the life and super gauges, victory marks, item view and mash text. initializeViews and
 * initializeCharacterData bind the panel to a player, and updateViews refreshes it. setActive
 * shows or hides the panel's parts, and showCross switches it to a knocked-out look with blinking
 * mash text.
 */
using UnityEngine;
using System.Collections;
using tk2dRuntime.TileMap;

public class CharacterPresenterHandler : MonoBehaviour {

	private tk2dSprite[] childrenSprites;
	private tk2dClippedSprite[] childrenClippedSprites;
	private tk2dTextMesh[] childrenTexts;
	private tk2dSprite faceCross;
	private VictoryView victoryView;
	private HorizontalClippedGaugeView lifeGaugeView;
	private SuperGaugeView superGaugeView;
	private ItemView itemView;
	private tk2dTextMesh mashTm;

	void Awake(){
		// Without the includeInactive argument, children that are inactive during Awake are not
		// collected, so setActive never switches them.
		childrenSprites = gameObject.GetComponentsInChildren<tk2dSprite> ();
		childrenClippedSprites = gameObject.GetComponentsInChildren<tk2dClippedSprite> ();
		childrenTexts = gameObject.GetComponentsInChildren<tk2dTextMesh> ();
		faceCross = transform.Find("FaceSprite/Cross").GetComponent<tk2dSprite>();
		victoryView = transform.FindChild ("Victory").GetComponent<VictoryView> ();
		lifeGaugeView = transform.FindChild ("LifeBar").GetComponent<HorizontalClippedGaugeView> ();
		superGaugeView = transform.FindChild ("SuperBar").GetComponent<SuperGaugeView> ();
		mashTm = transform.FindChild ("MashTextMesh").GetComponent<tk2dTextMesh> ();
		itemView = GetComponentInChildren<ItemView> ();
	}

	public void setActive(bool active){
		for (int i=0; i < childrenSprites.Length; i++)
			childrenSprites [i].gameObject.SetActive (active);

		for (int i=0; i < childrenClippedSprites.Length; i++)
			childrenClippedSprites [i].gameObject.SetActive (active);

		for (int i=0; i < childrenTexts.Length; i++)
			childrenTexts [i].gameObject.SetActive (active);

		updateViews ();
        itemView.gameObject.SetActive(active);
	}

	public void updateViews(){
		lifeGaugeView.updateView ();
		superGaugeView.updateView ();
		itemView.updateView ();
	}

	public void showCross(bool active){
		faceCross.gameObject.SetActive(active);
		// A clear color hides the mash text while leaving its object active, and the coroutine
		// alternates the color every 0.1 s.
		mashTm.color = active? Color.white : Color.clear;
		lifeGaugeView.gameObject.SetActive (!active);
		superGaugeView.gameObject.SetActive (!active);
		victoryView.gameObject.SetActive (!active);
		transform.FindChild ("NameTextMesh").gameObject.SetActive (!active);
		// Stopping first keeps repeated calls from stacking blink loops, and the name-based stop
		// matches the name-based start.
		StopCoroutine ("cr_blinkMash");
		if(active)
			StartCoroutine("cr_blinkMash");
	}

	private IEnumerator cr_blinkMash(){

		while(true){
			mashTm.color = Color.clear;
			yield return new WaitForSeconds(0.1f);
			mashTm.color = Color.white;
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void setVictoryMarks(int marks){
		victoryView.setVictoryMarks (marks);	
	}

	public void setVictorySlots(int marks){
		victoryView.setVictorySlots (marks);	
	}

	public void initializeViews(PlayerControlScript playerScript){
		lifeGaugeView.registerController (playerScript.lifeGaugeManager);	
		lifeGaugeView.updateView ();
		superGaugeView.registerController (playerScript.superGaugeManager);		
		superGaugeView.updateView ();
		// The player is given this panel's item view with its item cleared, so the panel starts
		// empty.
		playerScript.playerItemView = itemView; 
		playerScript.playerItemView.itemObject = null;
		playerScript.playerItemView.updateView (); 
	}

	public void initializeCharacterData(Character character){
		tk2dTextMesh characterName = transform.FindChild ("NameTextMesh").GetComponent<tk2dTextMesh>();
		// The character's name serves as the localization key.
		characterName.text = LocalizationManager.instance.GetText( (string) character.name);
		characterName.Commit();
		transform.FindChild ("FaceSprite").GetComponent<tk2dSprite> ().SetSprite ( character.head );
	}

	public Transform getItemFacePosition(){
		return itemView.transform.FindChild ("ItemViewSprite");
	}
}
