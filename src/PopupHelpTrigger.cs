/*
 * Shows a tutorial panel the first time the living player enters this trigger. It pauses time,
 * activates the panel and the shared Helps object, and stops the panel's closer from chaining to
 * another popup. It also enables the saver that records the panel as seen. The seen flag is read
 * under the same prefix and panel name that PopupHelpSeenSaver writes.
 */
using UnityEngine;

[AddComponentMenu("qualaza/PopupTrigger")]
public class PopupHelpTrigger : MonoBehaviour {

  public UIPanel TutorPanel;

  /// <summary>
  /// Static, so it is shared by all instances and only the first Awake searches for Helps.
  /// </summary>
  static GameObject m_helps = null;

  void Awake() {
    if (m_helps == null)
    {
      m_helps = GameObject.Find("Helps");
      if (m_helps == null)
        Debug.LogError("Helps not found");
    }
  }

  void Start() {
    if (TutorPanel == null)
      Debug.LogError(transform.name + ": TutorPanel is null");
  }

  void OnTriggerEnter(Collider other) {
    if (other.gameObject.tag == "Player") {
      if (PlayerHealth.IsDead)
        return;

      // GetInt returns 0 for a missing key, so a panel that was never saved counts as unseen.
      int seen = PlayerPrefs.GetInt(PopupHelpSeenSaver.Prefix + TutorPanel.name);
      if (seen == 0)
      {
        Time.timeScale = 0;

        TutorPanel.gameObject.SetActiveRecursively(true);

        // m_helps must carry a MenuHowtoplayClose component.
        m_helps.GetComponent<MenuHowtoplayClose>().BackToButtons = false;
        m_helps.active = true;

        PopupCloser closer = TutorPanel.GetComponentInChildren<PopupCloser>();
        if (closer != null)
        {
          closer.OpenNext = false;
        }

        PopupHelpSeenSaver seenSaver = TutorPanel.GetComponent<PopupHelpSeenSaver>();
        if (seenSaver != null)
          seenSaver.enabled = true;
      }
    }
  }
}
