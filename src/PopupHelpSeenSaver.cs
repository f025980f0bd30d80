/*
 * Whenever it is enabled, marks a help popup as seen by storing 1 under the prefix plus the
 * object's name.
 */
using UnityEngine;

[AddComponentMenu("qualaza/PopupHelpSeenSaver")]
public class PopupHelpSeenSaver : MonoBehaviour {

  public static string Prefix = "Tutor-";
  void OnEnable() {
    PlayerPrefs.SetInt(Prefix + name, 1);
  }
}
