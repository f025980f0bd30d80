/*
 * Quits the application on click, or on Escape while this component is enabled.
 */
using UnityEngine;

public class QuitYes : MonoBehaviour {

  void OnClick() {
    Debug.Log("Quit confirmed!! Why? qrwa why?!");
    Application.Quit();
  }

  void Update() {
    if (Input.GetKeyDown(KeyCode.Escape)) {
      OnClick();
    }
  }
}
