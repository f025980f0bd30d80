/*
 * Watches Time.timeScale and, outside level loading, acts on each change, treating a scale of zero
 * as paused. On pause it releases the attack and jump buttons and clears the static jump and
 * tumble input flags. It deactivates every child object that carries a SphereCollider while paused
 * and reactivates them otherwise. Awake activates the pots, coins and wool objects.
 */
using UnityEngine;

public class OnPauseHudHide : MonoBehaviour {

  private float oldTimeScale;
  public GameObject Pots;
  public GameObject Coins;
  public GameObject Wool;

  void Awake() {
    // No real timescale equals this value, so the first Update outside loading always runs
    // DisableHUD.
    oldTimeScale = -9999;

    Pots.SetActiveRecursively(true);
    Coins.SetActiveRecursively(true);
    Wool.SetActiveRecursively(true);
  }

  void Update() {
    if (Application.isLoadingLevel)
      return;

    if (oldTimeScale != Time.timeScale) {
       oldTimeScale = Time.timeScale;

      bool paused = Time.timeScale == 0;

      DisableHUD(paused);
    }
  }

  public void DisableHUD(bool paused) {
     if (paused) {
       GameObject attackbutton = GameObject.Find("Button Attack");
       if (attackbutton != null)
         attackbutton.SendMessage("OnPress", false);

       GameObject jumpbutton = GameObject.Find("Button Jump");
       if (jumpbutton != null)
         jumpbutton.SendMessage("OnPress", false);

       PlayerJumping.JumpKeyUp = false;
       PlayerJumping.JumpKeyDown = false;
       PlayerCrouching.TumbleKeyPressed = false;
     }

    // Passing true includes inactive children, so colliders hidden on pause are found again on
    // unpause.
    SphereCollider[] col = gameObject.GetComponentsInChildren<SphereCollider>(true);

    foreach (SphereCollider c in col)
      c.gameObject.active = !paused;
  }

}
