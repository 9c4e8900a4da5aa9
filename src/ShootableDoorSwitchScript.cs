using UnityEngine;

/// <summary>
/// A switch that opens its door on the first accepted hit. With toggle set, later hits alternate
/// between closing and opening the door. Without toggle, every hit after the first returns false.
/// </summary>
public class ShootableDoorSwitchScript : ShootableScript {

	public DoorHandler door;
	public bool toggle;

	private bool activated;

	public override bool hit(WeaponScript aSource, Vector3 aSourcePosition, Vector3 impactPosition)
    {
		bool hit = false;
		if (IsAffectedBy(aSource))
		{
			// A non-toggle switch reaches this branch only once, so it can never close the door.
			if (!activated || toggle)
			{
				hit = true;
				if (!activated)
				{
					door.open();
				}
				else
				{
					door.close();
				}

				activated = !activated;
			}
		}
		
		return hit;
    }
}
