/*
 * On Start, sends the multiplier as a PlayerSpeedUp message to the CapsulePlayer object, if that
 * object exists.
 */
using UnityEngine;

public class PlayerSpeedUp : MonoBehaviour {

  public float multiplier = 1.0f;

  void Start () {
    GameObject player = GameObject.Find("CapsulePlayer");
    if (player)
      player.SendMessage("PlayerSpeedUp", multiplier);
  }

}
