/*
 * Spawns drifting menu logos at every child transform. Start places four batches along the drift
 * path so the screen starts full, then adds a new batch every 15 seconds. Each logo moves at
 * def_velocity and is destroyed after 35 seconds.
 */
using UnityEngine;

public class MenuBackgroundManager : MonoBehaviour {

    public Vector3 def_velocity;

    private Transform[] anchors;
    private Object menuLogoPrefab;

    // Use this for initialization
    void Start()
    {
        menuLogoPrefab = Resources.Load("MenuLogo");

        generateLogos(15);
        generateLogos(30);
        generateLogos(45);
        generateLogos(60);

        InvokeRepeating("generateLogos", 0f, 15f);
    }

    public void generateLogos()
    {
        generateLogos(0);
    }

    public void generateLogos(int delta)
    {
        for (int child = 0; child < transform.childCount; child++)
        {
            // delta offsets the spawn as if the logo had already drifted that many seconds; for
            // example, 30 places it 30 * def_velocity ahead.
            GameObject logo = (GameObject)Instantiate(menuLogoPrefab, transform.GetChild(child).position + (float)delta * def_velocity, Quaternion.identity);
            logo.GetComponent<Rigidbody>().velocity = def_velocity;
            GameObject.Destroy(logo.gameObject, 35f);
        }
    }
}
