/*
 * Shared tuning values for the movement code: history length of collision flags, gravity in units
 * per second squared, ray pull-back, hit tolerance and the cast length also used as the no-hit
 * distance.
 */
using UnityEngine;

public class PhysicsConstants  {
	public static int COLLISION_FRAMES_SAVED = 5;
	public static float GRAVITY = 900.0f;
	public static float MAX_Y_VELOCITY_DSC = 400.0f;
	public static float MAX_Y_VELOCITY_ASC = 400.0f;
	public static float MAX_X_VELOCITY = 1000.0f;
	public static float RAYCAST_DELTA = 1.0f;
	public static float PHYSICS_PRECISION = 0.01f;
	public static float RAYCAST_MAXDISTANCE = 5056.0f;
	public static Vector2[] VECTORS_DIRECTION = new Vector2[]{
		Vector2.up, Vector2.right, Vector2.down, Vector2.left
	};
	
	public static float PENETRATION_COMPENSATION_FACTOR = 100.0f;
	public static float PENETRATION_COMPENSATION_MAX_DISTANCE = 2.0f;
}
