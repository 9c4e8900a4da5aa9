/// <summary>
/// Kill zone along the railway under the train; its own type lets ShootablePlayerScript count
/// railroad deaths.
/// </summary>
public class TrainGroundDestroyingBound : AutoDestroyingBound
{
}
