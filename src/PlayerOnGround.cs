/*
 * Tracks whether the object touches something tagged ground and switches the run particle emitter
 * to match. Once the player is dead, it clears the flag, stops emission and disables itself.
 */
using UnityEngine;

public class PlayerOnGround : MonoBehaviour {

  [HideInInspector]
  public bool OnGround;
  public NcParticleSystem Run;
  public Animation PlayerAnim;

  void OnCollisionEnter(Collision other) {
    if (enabled && other.gameObject.CompareTag("ground")) {
      foreach(ContactPoint contact in other.contacts) {
        // Only a contact at or below the object's origin counts, so touching ground only above
        // that height does not set OnGround.
        if (contact.point.y <= transform.position.y) {
          OnGround = true;
          Run.particleEmitter.emit = true;
          return;
        }
      }
    }
  }

  /// <summary>
  /// Leaving any ground collider clears the flag, even if another ground collider is still
  /// touching.
  /// </summary>
  void OnCollisionExit(Collision other) {
    if (enabled && other.gameObject.CompareTag("ground")) {
      OnGround = false;
      Run.particleEmitter.emit = false;
    }
  }

  void Update() {
    if (PlayerHealth.IsDead) {
      OnGround = false;
      Run.particleEmitter.emit = false;
      enabled = false;
    }
  }
}
