using UnityEngine;

public class PlayerStartPosition : MonoBehaviour {

  private Vector3 m_startPosition = Vector3.zero;
  public Vector3 StartPosition
  {
    get
    {
      // Vector3.zero means unset, so before Start the current position is returned.
      if (m_startPosition == Vector3.zero)
        return transform.position;
      else
        return m_startPosition;
    }
  }

  void Start () {
    m_startPosition = transform.position;
  }
}
