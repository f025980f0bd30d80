/*
 * Closes the parent popup on click. It uses the parent's PopupFader closing animation when one is
 * present, and otherwise deactivates the parent directly. It then either opens a follow-up popup
 * or resumes time.
 */
using UnityEngine;

[AddComponentMenu("qualaza/Popup Closer")]
public class PopupCloser : MonoBehaviour {

  public GameObject NextToOpen;
  public bool OpenNext = false;
  public bool ParentRecursively = false;

  void OnClick() {
    PopupFader fader = transform.parent.GetComponent<PopupFader>();
    if (fader != null)
      fader.SendMessage("ClosePopup");

    if (OpenNext && NextToOpen != null) {
      NextToOpen.SetActiveRecursively(true);
      // Passes the flag on so the next popup's closer chains too. NextToOpen must have a
      // PopupCloser among its children.
      NextToOpen.GetComponentInChildren<PopupCloser>().OpenNext = true;
    } else {
      // Time is resumed only when not chaining, so it stays paused until the last popup in a chain
      // closes.
      Time.timeScale = 1;
    }

    if (fader == null) {
      if (ParentRecursively)
        transform.parent.gameObject.SetActiveRecursively(false);
      else
        transform.parent.gameObject.active = false;
    }
  }
}
