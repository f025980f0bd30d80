/*
 * Runs the level ending when enabled. It freezes the player, forces its PutSheep animation through
 * messages and marks the current chapter and level as completed in prefs. It then loads the Outro
 * scene after just over three seconds. The component must start disabled; PopupFinishTrigger
 * enables it.
 */
using UnityEngine;

public class PutSheep : MonoBehaviour {

  public GameObject player;
  float m_timer = 0;

  void Awake() {
    if(enabled)
      Debug.LogError("PutSheep component must be disabled on Awake()!!");
  }

  void OnEnable() {
    // well, place sheep on level

    player.SendMessage("PlayerFreeze", SendMessageOptions.DontRequireReceiver);
    player.SendMessage("play_animation_forced", "PutSheep", SendMessageOptions.DontRequireReceiver);
    enabled = true;

    // For example, chapter 2, level 3 gives e2p3, stored after the CompletedPrefix.
    var prefsKey = string.Format("e{0}p{1}", LevelHelper.GetChapter(), LevelHelper.GetLevel());
    PlayerPrefs.SetInt(LevelCompleted.CompletedPrefix + prefsKey, 1);
  }

  void Update() {
    // deltaTime scales with timescale, so the countdown halts while time is paused.
    m_timer += Time.deltaTime;
    if (m_timer > 3.1f)
      Application.LoadLevel("Outro");
  }
}
