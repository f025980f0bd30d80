/*
 * Holds coin prices indexed by chapter number and writes the selected chapter's price into the
 * label each frame.
 */
using UnityEngine;

public class ChapterPrice : MonoBehaviour {

	public static int[] Prices = new int[]{-1, 0, 3500, 4000, 4000, 4500};
	
	void Update () {
		// A negative selection leaves the label unchanged.
		if(MenuTarczeLevelEnabler.SelectedChapter >= 0) {
			var label = GetComponent<UILabel>();
			label.text = StringHelper.FormatValue(Prices[MenuTarczeLevelEnabler.SelectedChapter]);
		}
	}
}
