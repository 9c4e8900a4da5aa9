/// <summary>
/// ExplosionScript subtype that adds no members and behaves exactly like it.
/// </summary>
public class ExplosionCounterScript : ExplosionScript
{
}
