/*
 * Shows victory slots and marks by cropping two clipped sprites to a fraction of their width.
 */
using UnityEngine;

public class VictoryView : MonoBehaviour {
	
	private tk2dClippedSprite spriteSlots;
	private Rect defaultSlotsClipRect;
	
	private tk2dClippedSprite spriteMarks;
	private Rect defaultMarksClipRect;
	
	void Awake()
	{
		spriteSlots = transform.FindChild("VictorySlots").GetComponent<tk2dClippedSprite>();
		// The stored rects keep their original x, y and height; only the width is changed later.
		defaultSlotsClipRect = spriteSlots.ClipRect;
		spriteMarks = transform.FindChild("VictoryMarks").GetComponent<tk2dClippedSprite>();
		defaultMarksClipRect = spriteMarks.ClipRect;
	}

	public void setVictoryMarks(int marks)
	{
		// Width is count divided by 4, so 3 marks show three quarters of the sprite and 4 show all
		// of it.
		defaultMarksClipRect.width = (float)marks/4f;
		spriteMarks.ClipRect = defaultMarksClipRect;
	}

	public void setVictorySlots(int slots)
	{
		defaultSlotsClipRect.width = (float)slots/4f;
		spriteSlots.ClipRect = defaultSlotsClipRect;
	}
}
