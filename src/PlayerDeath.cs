/*
 * Defines the death effect kinds (water, smoke and fall) as an enum nested in an otherwise empty
 * component.
 */
using UnityEngine;

public class PlayerDeath : MonoBehaviour {

  public enum DieEffect {
    Water,
    Smoke,
    Fall
  }
}
