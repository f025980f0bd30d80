/*
 * Hides the whole root hierarchy when it is clicked, or when Escape is pressed while the component
 * is enabled.
 */
using UnityEngine;

public class CloseReward : MonoBehaviour {

  void Update() {
    if (enabled && Input.GetKeyDown(KeyCode.Escape))
      OnClick();
  }

  void OnClick() {
    transform.root.gameObject.SetActiveRecursively(false);
  }
}
