/// <summary>
/// Used as an array index in the order of PhysicsConstants.VECTORS_DIRECTION: up, right, down, left.
/// </summary>
public enum Direction
{
	TOP = 0,
	RIGHT = 1,
	BOTTOM = 2,
	LEFT = 3
}
