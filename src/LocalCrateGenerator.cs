/*
 * Keeps one crate at this spot. It spawns an apparition effect and a pooled crate that will
 * generate itemToGenerate. Six seconds after that crate reports its destruction, it spawns the
 * next one.
 */
using UnityEngine;

public class LocalCrateGenerator : MonoBehaviour {

    public string itemToGenerate;
    public ShootableCrateScript currentCrate;

	// Use this for initialization
	void Start () {
        generateNewCrate();
	}

    public void generateNewCrate()
    {
        Vector3 apparitionPosition = transform.position;
        apparitionPosition.z = -2.1f;
        GameObject apparitionOnGenerator = PoolManager.instance.InstantiatePooled("Apparition", apparitionPosition, Quaternion.identity, null);
        apparitionOnGenerator.GetComponent<tk2dSpriteAnimator>().PlayFromFrame(0);
        apparitionPosition.z = -2f;

        GameObject crate = PoolManager.instance.InstantiatePooled("Crate", apparitionPosition, Quaternion.identity, null);
        currentCrate = crate.GetComponent<ShootableCrateScript>();
        currentCrate.itemToGenerate = itemToGenerate;
        currentCrate.onDestroyCrate += onDestroyCrate;
    }

    public void onDestroyCrate(ShootableCrateScript a_crate)
    {
        // Unsubscribes first so later destroy events from this crate object do not schedule more
        // crates. Invoke finds generateNewCrate by its string name, so the method must keep that
        // name.
        currentCrate.onDestroyCrate -= onDestroyCrate;
        Invoke("generateNewCrate", 6f);
    }

}
