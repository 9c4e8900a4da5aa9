/// <summary>
/// Kill zone carried by a tunnel over the train roof; its own type lets ShootablePlayerScript count
/// tunnel deaths.
/// </summary>
public class TunnelDestroyingBound : AutoDestroyingBound
{
}
