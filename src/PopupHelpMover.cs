/*
 * On Awake, moves every child of this object under the Helps object while keeping each child's
 * local position.
 */
using UnityEngine;

public class PopupHelpMover : MonoBehaviour {
  void Awake() {
    GameObject helps = GameObject.Find("Helps");
    // Children are copied to an array first, because reparenting lowers childCount and shifts the
    // indices during the loop.
    Transform[] childs = new Transform[transform.childCount];
    for (int i = 0; i < transform.childCount; ++i)
      childs[i] = transform.GetChild(i);

    for (int i = 0; i < childs.Length; ++i)
    {
      Vector3 local = childs[i].localPosition;
      // Setting parent keeps the world position, so the old local position is restored afterwards.
      childs[i].parent = helps.transform;
      childs[i].localPosition = local;
    }
  }
}
