/*
 * Quits the application on click.
 */
using UnityEngine;

public class QuitApp : MonoBehaviour {

  void OnClick() {
    Application.Quit();
  }
}
