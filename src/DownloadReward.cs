/*
 * Grants a one-time reward of five pots and blocks both quitting and the hardware back menu until
 * the reward object is disabled. Disabling stores a flag so that later starts hide it at once.
 * LoadReward additively loads the stored scene name if it can be streamed, otherwise the
 * Downloaded scene.
 */
using UnityEngine;

public class DownloadReward : MonoBehaviour {

  string PrefsKey = "downloadreward";

  bool m_rewardOnce = true;

  void Start() {
    QuitPanel.AllowQuit = false;

    // A stored 1 means the reward was already given. Hiding the root fires OnDisable, which turns
    // quit and back handling on again.
    if (PlayerPrefs.GetInt(PrefsKey, 0) == 1) {
      transform.root.gameObject.SetActiveRecursively(false);
    } else {
      MenuHwBack.On = false;

      if (m_rewardOnce) {
        ConsumablesCache.Pots += 5;
        m_rewardOnce = false;
      }
    }
  }

  void OnDisable() {
    MenuHwBack.On = true;
    PlayerPrefs.SetInt(PrefsKey, 1);
    QuitPanel.AllowQuit = true;
  }
}

public class LoadReward : MonoBehaviour {

  static readonly string m_scene = "b84aeade6cc140f39ea952af3dfacb94";

  void Awake() {
    if (SceneExists()) {
      LoadScene();
    } else {
      Application.LoadLevelAdditive("Downloaded");
    }
  }

  public static bool SceneExists() {
    return Application.CanStreamedLevelBeLoaded(m_scene);
  }

  public static void LoadScene() {
    Application.LoadLevelAdditive(m_scene);
  }
}
