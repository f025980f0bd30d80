/*
 * Each frame writes a fixed debug caption for chapters 1 to 5 into the UILabel. Any other selected
 * chapter leaves the text as it was.
 */
using UnityEngine;

public class CurrentChapterLabel : MonoBehaviour {
	void Update () {
	
    var label = GetComponent<UILabel>();
	switch (MenuTarczeLevelEnabler.SelectedChapter) {
			case 1: label.text = "To tylko DEBUG text - Meadow"; break;
			case 2: label.text = "To tylko DEBUG text - Village"; break;
			case 3: label.text = "To tylko DEBUG text - City"; break;
            case 4: label.text = "To tylko DEBUG text - Castle"; break;
            case 5: label.text = "To tylko DEBUG text - Cave"; break;
		}
	}
}
