/*
 * On Awake, if the scene named Cheats can be loaded, sets the prefs flag under FpsEnabler.PrefsKey
 * to 1 and loads that scene additively.
 */
using UnityEngine;

public class LoadCheats : MonoBehaviour {

	void Awake() {
		if(SceneExists()) {
			LoadScene();
		}
	}

	public static bool SceneExists() {
		return Application.CanStreamedLevelBeLoaded("Cheats");
	}

	public static void LoadScene() {
		PlayerPrefs.SetInt(FpsEnabler.PrefsKey, 1);
		Application.LoadLevelAdditive("Cheats");
	}
}
