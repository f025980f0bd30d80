/*
 * Hides the object named "UI Root Cheats" on click and keeps the reference, so the next OnEnable
 * reactivates it.
 */
using UnityEngine;

public class CloseCheats : MonoBehaviour {

	public GameObject Cheats = null;
	
	void OnEnable() {
		if(Cheats) {
			Cheats.SetActiveRecursively(true);
		}
	}
	
	void OnClick () {
        Cheats = GameObject.Find("UI Root Cheats");
        if(Cheats != null) { 
	        Cheats.SetActiveRecursively(false);
        }
	}
}
