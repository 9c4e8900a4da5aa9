/*
 * Reports the anchor ready when its crate is missing or inactive.
 */
using UnityEngine;

public class CrateAnchor : MonoBehaviour
{

	public ShootableCrateScript m_crate;

    public bool IsReady()
    {
        return !m_crate || !m_crate.gameObject.activeInHierarchy;
    }
}
