/*
 * Adds 100 wool to ConsumablesCache on click, only while this component is enabled.
 */
using UnityEngine;

public class MenuAddWool : MonoBehaviour {

	public void OnClick() {
		if (enabled) {
            ConsumablesCache.Wool += 100;
		}
	}
}
