/*
 * Routes a click through an optional rating popup. OpenMarketReward either shows the reward panel
 * and remembers its parent as the real click receiver, or forwards the click straight to that
 * parent. MarketReward opens the store page for the bundle id read from the _Analytics object,
 * records the rating in prefs and hides its parent. When MarketReward is disabled, it replays the
 * click on the stored receiver.
 */
using UnityEngine;

public class MarketReward : MonoBehaviour {

  static bool m_once = true;
  static public readonly string PrefsKey = "MarketRated";
  public static GameObject RealClickReciever;

  /// <summary>
  /// RealClickReciever must already be set by OpenMarketReward before this panel is disabled.
  /// </summary>
  void OnDisable() {
    if (m_once)
      RealClickReciever.SendMessage("OnClick");
  }

  void OnClick()
  {
    if (!enabled)
      return;

    string package = GameObject.Find("_Analytics").GetComponent<RewardBundle>().Bundle;
    if (!string.IsNullOrEmpty(package)) // paranoic? perhaps, but who knows
    {
      string GMUrl = string.Format("market://details?id={0}", package);

      try {
        Application.OpenURL(GMUrl);
        // The flag is set only if OpenURL did not throw, so a failed open leaves the popup
        // eligible to show again.
        PlayerPrefs.SetInt(PrefsKey, 1);
      } catch (System.Exception) {
        Debug.LogError("Cannot load market page");
      }
    }

    transform.parent.gameObject.SetActiveRecursively(false);
  }
}

public class OpenMarketReward : MonoBehaviour {

  public UIPanel PanelReward;
  public bool OpenPopup = true;

  void OnClick()
  {
    GameObject parent = transform.parent.gameObject;

    // The popup is skipped once the store page has been opened successfully, and the click then
    // goes straight to the parent.
    bool alreadyRewarded = PlayerPrefs.GetInt(MarketReward.PrefsKey, 0) == 1;
    if (OpenPopup && !alreadyRewarded) {
      MarketReward.RealClickReciever = parent;
      PanelReward.gameObject.SetActiveRecursively(true);
    } else
      parent.SendMessage("OnClick");
  }
}
