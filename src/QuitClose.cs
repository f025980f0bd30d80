/*
 * Hides the shared quit panel held by QuitPanel on click.
 */
using UnityEngine;

public class QuitClose : MonoBehaviour {

  void OnClick() {
    QuitPanel.Panel.SetActiveRecursively(false);
  }
}
