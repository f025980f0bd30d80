/*
 * Opens a quit confirmation panel on button release, or on Escape while AllowQuit is set, and
 * hides the panel whenever this component is enabled. The first instance to wake stores its panel
 * reference in a static field, which QuitClose and later instances use.
 */
using UnityEngine;

public class QuitPanel : MonoBehaviour {

  public GameObject PanelRef;
  public static GameObject Panel;
  /// <summary>
  /// DownloadReward clears this flag while its reward is shown and sets it again when the reward is
  /// disabled.
  /// </summary>
  public static bool AllowQuit = true;

  void Awake() {
    if (Panel == null)
    {
      if (PanelRef == null)
        Debug.LogError("PanelQuit not found");

      Panel = PanelRef;
    }
  }

  void OnEnable() {
    // Panel can still be null here if no instance had a reference.
    if(Panel != null && Panel.active)
      Panel.SetActiveRecursively(false);
  }

  void OnPress(bool down) {
    if (!down) {
      Debug.Log("press");
      Panel.SetActiveRecursively(true);
    }
  }

  void Update() {
    if (AllowQuit && Input.GetKeyDown(KeyCode.Escape))
      Panel.SetActiveRecursively(true);
  }
}
