/*
 * Caches the difficulty flag from prefs in a static field on Awake; a stored 1 means hard mode.
 */
using UnityEngine;

class PrefsCache : MonoBehaviour {

  public static bool HardMode;

  void Awake() {
    HardMode = PlayerPrefs.GetInt(DifficultyChanger.PrefsKey) == 1;
  }
}
