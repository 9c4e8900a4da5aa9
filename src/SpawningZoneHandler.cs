/*
 * Places spawn points along the top edge of this object's 2D box collider and passes victory show
 * and hide calls to an InGameVictoryView found under the parent.
 */
using UnityEngine;

public class SpawningZoneHandler : MonoBehaviour
{
  private BoxCollider2D boxCollider;

  public int[] m_teammates;
  public bool faceLeft = true;
  /// <summary>
  /// Multipliers of the box's half-width, indexed by rank, so any rank outside 0 to 2 throws.
  /// </summary>
  private static float[] spawnDeltas = {1,0,-1};

  void Awake()
  {
    boxCollider = GetComponent<BoxCollider2D>();
  }

  void Start() 
  {
    HideVictory();
  }

  /// <summary>
  /// Returns a point on the top edge: with faceLeft true, rank 0 gives the left edge, rank 1 the
  /// centre and rank 2 the right edge.
  /// </summary>
  public Vector3 getPosition(int a_rank)
  {
    return 
       (boxCollider.bounds.center + (boxCollider.bounds.extents.y*Vector3.up) + Vector3.right*spawnDeltas[a_rank]*boxCollider.bounds.extents.x*(faceLeft?-1:1));
  }

  public bool isContainedInside(Transform aObject) 
  {
    return boxCollider.bounds.Contains(aObject.position);
  }

  public void DisplayVictory(int a_current, int a_total, int a_numPlayers)
  {
    transform.parent.GetComponentInChildren<InGameVictoryView>().DisplayVictory(a_current, a_total, a_numPlayers);

  }

  public void HideVictory()
  {
    transform.parent.GetComponentInChildren<InGameVictoryView>().HideVictory();
  }
}
