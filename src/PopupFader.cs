/*
 * Animates a popup in and out with paired scale and panel-alpha tweens that last 0.3 seconds and
 * ignore timescale, so they run while paused. Enabling plays both tweens. The finish callback
 * reverses their direction, so ClosePopup plays them back toward small and transparent. After a
 * closing run, the finish callback deactivates the popup.
 */
using UnityEngine;

[AddComponentMenu("qualaza/Popup Fader")]
public class PopupFader : MonoBehaviour {

  private TweenPanelAlpha m_alpha;
  private TweenScale m_scale;

  public bool IsClosing = false;
  public bool IsOpening = true;

  void Awake() {
    m_alpha = GetComponent<TweenPanelAlpha>();
    m_scale = GetComponent<TweenScale>();

    // Only the alpha tween reports completion, and both tweens share the 0.3 second duration so
    // they end together.
    m_alpha.onFinished += TweenFinished;
    m_alpha.@from = 0.0f;
    m_alpha.to = 1.0f;
    m_alpha.duration = 0.3f;
    m_alpha.ignoreTimeScale = true;

    m_scale.@from = new Vector3(0.1f, 0.1f, 0.1f);
    m_scale.to = new Vector3(1.0f, 1.0f, 1.0f);
    m_scale.duration = 0.3f;
    m_scale.ignoreTimeScale = true;
  }

  void OnEnable() {
    IsOpening = true;

    m_scale.method = UITweener.Method.EaseOut;
    m_alpha.method = UITweener.Method.Linear;
    m_scale.enabled = true;
    m_alpha.enabled = true;
  }

  void ClosePopup() {
    IsClosing = true;

    m_scale.method = UITweener.Method.EaseIn;
    m_alpha.method = UITweener.Method.Linear;
    m_scale.enabled = true;
    m_alpha.enabled = true;
  }

  void TweenFinished(UITweener sender) {
    // Toggle reverses each tween, so after opening the next run closes, and after closing the next
    // enable opens again.
    m_scale.Toggle();
    m_scale.enabled = false;

    m_alpha.Toggle();
    m_alpha.enabled = false;

    if (IsOpening)
      IsOpening = false;

    if (IsClosing) {
      IsClosing = false;
      // Deactivating here ends the close that PopupCloser handed over instead of hiding the parent
      // itself.
      gameObject.SetActiveRecursively(false);
    }
  }
}
