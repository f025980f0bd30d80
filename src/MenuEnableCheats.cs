/*
 * Each click flips CheatsAnchor and its children between active and inactive.
 */
using UnityEngine;

public class MenuEnableCheats : MonoBehaviour {

	public GameObject CheatsAnchor;

	void OnClick() {
        if(!CheatsAnchor.active) {
            CheatsAnchor.SetActiveRecursively(true);
        }
        else {
            CheatsAnchor.SetActiveRecursively(false);
        }		
	}
}
