/*
 * Ends a level when the living player enters this trigger. While waiting, it hides the HUD each
 * frame until the player is on ground. It then starts the win sound and deactivates any Music
 * object. Next it either plays the finish animation or enables a PutSheep component. With the
 * animation path, once the animation ends, it pauses time and shows the level-complete panel about
 * 0.1 seconds later. Start looks up the shared objects by name; with PutSheep set, no
 * level-complete panel is looked up.
 */
using UnityEngine;

[AddComponentMenu("qualaza/PopupFinishTrigger")]
public class PopupFinishTrigger : MonoBehaviour {

  private UIPanel PanelLevelComplete;
  public bool PutSheep = false;

  private Animation m_playerAnim;
  string m_animWinName = "finish";

  private AudioSource m_soundWin;
  private GameObject m_player;
  private GameObject m_hud;
  private PlayerOnGround m_playerOnGround;

  private bool m_animPlaying;
  private bool m_ending;
  private float m_timer = 0.1f;

  void Start() {
    if (!PutSheep) {
      // The panel is reached through a CrossPrefabRef on the popup anchor under the shared GUI
      // root.
      var anchor = GameObject.Find("_Shared/GUI Root (2D)/Camera/Anchor Popupy");
      if (anchor == null)
        Debug.LogError("Anchor Popupy not found");
      PanelLevelComplete = anchor.GetComponent<CrossPrefabRef>().StoredRef.GetComponent<UIPanel>();
    }

    GameObject soundWin = GameObject.Find("SoundWin");
    if (soundWin == null)
      Debug.LogError("Sound Win not found");
    m_soundWin = soundWin.GetComponent<AudioSource>();

    m_hud = GameObject.Find("PanelHUD");

    m_player = GameObject.Find("CapsulePlayer");

    m_playerAnim = m_player.GetComponentInChildren<Animation>();
    m_playerOnGround = m_player.GetComponent<PlayerOnGround>();
  }

  void OnTriggerEnter(Collider other) {
    if (m_animPlaying)
      return;

    if (other.gameObject.tag == "Player") {
      if (PlayerHealth.IsDead)
        return;

      m_ending = true;
      // Enabling PlayerOnGround lets it track ground contact again, which Update waits on before
      // finishing.
      m_playerOnGround.enabled = true;
    }
  }

  void Update() {
    if (m_ending) {
      // This message is sent every frame while waiting for the landing, as long as the HUD object
      // is active.
      if (m_hud.active)
        m_hud.SendMessage("DisableHUD", true);

      if (!m_playerOnGround.OnGround)
        return;

      m_soundWin.enabled = true;

      GameObject music = GameObject.Find("Music");
      if (music)
        music.active = false;

      if (!PutSheep) {
        m_player.active = false;
        m_playerAnim.Play(m_animWinName);
        m_animPlaying = true;
      } else {
        GetComponent<PutSheep>().enabled = true;
      }

      m_ending = false;
    }

    if (m_animPlaying) {
      if (!m_playerAnim.IsPlaying(m_animWinName)) {
        m_animPlaying = false;
        // m_timer starts at 0.1, so an animation ending at Time.time 12 gives 12.1 and the panel
        // opens 0.1 seconds later. The 1.0 test keeps the starting 0.1 from firing, and it also
        // needs the animation to end after 0.9 seconds of game time.
        m_timer += Time.time;
      }
    }

    if (m_timer > 1.0f && Time.time >= m_timer) {
      Time.timeScale = 0;
      PanelLevelComplete.gameObject.SetActiveRecursively(true);
    }
  }
}
