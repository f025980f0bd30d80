/*
 * Toggles a stored music flag on click and shows the matching object: 0 shows on and 1 shows off.
 * After each enable, Update reapplies the setting on its next two calls. An optional
 * SoundMuterMusic is asked to DoMute after every apply.
 */
using UnityEngine;

public class MusicSwitcher : MonoBehaviour {

  public GameObject on;
  public GameObject off;
  public SoundMuterMusic Muter;
  static public readonly string PrefsKey = "Music";

  void OnEnable() {
    m_hide = 2;
  }

  void OnClick() {
    int music = PlayerPrefs.GetInt(PrefsKey , 0);
    // A stored 1 becomes 0; a stored 0 or any other value becomes 1.
    PlayerPrefs.SetInt(PrefsKey, music == 1 ? 0 : 1);
    ApplyMusicSetting();
  }

  void Update() {
    if (m_hide > 0)
    {
      ApplyMusicSetting();
      m_hide--;
    }
  }

  void ApplyMusicSetting() {
    int music = PlayerPrefs.GetInt(PrefsKey, 0);
    if (on == null || off == null)
        Debug.LogError("null in music switcher");
    on.SetActiveRecursively(music == 0);
    off.SetActiveRecursively(music == 1);
    if (Muter)
      Muter.DoMute();
  }

  private int m_hide;
}
