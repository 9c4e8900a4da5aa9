public class ShootableZombieScript : ShootableScript {
}
