/*
 * Reloads the current scene three seconds after the component is first enabled, first asking the
 * StickCollider object to stop its trail.
 */
using UnityEngine;

public class PlayerDeathRestartTimer : MonoBehaviour {

  private float m_timerEnd;
  private bool m_startingGame = true;

  void Awake() {
    // m_startingGame is true on every new instance, so Awake always disables the component. Start,
    // which sets the timer, then runs only when other code enables it.
    if (m_startingGame) {
      m_startingGame = false;
      enabled = false;
    }
  }

  void Start () {
    GameObject stick = GameObject.Find("StickCollider");
    if (stick != null)
      stick.SendMessage("StopTrail");

    m_timerEnd = Time.time + 3.0f;
  }

  // Update is called once per frame
  void Update () {
    if (Time.time < m_timerEnd)
      return;

    Application.LoadLevel(Application.loadedLevelName);
  }
}
