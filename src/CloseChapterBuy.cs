/*
 * Closes the shared buy panel on click or Escape, and clears MenuHwBack.On while enabled, setting
 * it again on disable.
 */
using UnityEngine;

public class CloseChapterBuy : MonoBehaviour {

	void OnEnable() {
		MenuHwBack.On = false;	
	}
	
	void OnDisable() {
		MenuHwBack.On = true;	
	}
	void Update() {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			OnClick();
		}
	}
	void OnClick () {
	Chapter.PanelChapterBuy.SetActiveRecursively(false);
	}
}
