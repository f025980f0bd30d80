/*
 * Captures the object's world position once in Start, so StartPosition keeps reporting it after
 * the object moves.
 */
using UnityEngine;

public class PlayerStartPosition : MonoBehaviour {

  private Vector3 m_startPosition = Vector3.zero;
  private bool m_started;
  public Vector3 StartPosition
  {
    get
    {
      // Before Start the current position is returned.
      if (!m_started)
        return transform.position;
      else
        return m_startPosition;
    }
  }

  void Start () {
    m_startPosition = transform.position;
    m_started = true;
  }
}
