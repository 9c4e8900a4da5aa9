/*
 * Door that toggles between open and closed by animation. It ignores further requests during the
 * one-second transition and updates its collider when the transition ends.
 */
using UnityEngine;

public class DoorHandler : MonoBehaviour, IActivable
{
	private const float minTimeBetweenSwitch = 1f;

	public bool opened;

	private bool switchingState;

	public void activate()
	{
		if (opened)
		{
			close();
		}
		else
		{
			open();
		}
	}

	public void open()
	{
		if (!switchingState && !opened)
		{
			switchingState = true;
			GetComponent<tk2dSpriteAnimator>().Play("Door_opening");
			Invoke("switchState", 1f);
			// opened flips at once, while the collider waits for switchState a second later.
			opened = true;
		}
	}

	public void close()
	{
		if (!switchingState && opened)
		{
			switchingState = true;
			GetComponent<tk2dSpriteAnimator>().Play("Door_closing");
			Invoke("switchState", 1f);
			opened = false;
		}
	}

	private void switchState()
	{
		switchingState = false;
		// Once open the door lets fighters through; once closed it stops them again.
		GetComponent<Collider2D>().enabled = !opened;
	}
}
