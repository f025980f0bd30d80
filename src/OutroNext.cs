/*
 * On click while enabled, hides the parent hierarchy and activates the assigned next object.
 */
using UnityEngine;

public class OutroNext : MonoBehaviour {

  public GameObject next;

  void OnClick() {
    if (enabled) {
      transform.parent.gameObject.SetActiveRecursively(false);
      next.SetActiveRecursively(true);

    }
  }
}
