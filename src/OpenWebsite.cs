/*
 * Opens the configured URL on click, but only while the component is enabled.
 */
using UnityEngine;

public class OpenWebsite : MonoBehaviour {

  public string Path = "http://www.studio.example";

  void Start() {}

  void OnClick() {
    if (enabled)
      Application.OpenURL(Path);
  }
}
