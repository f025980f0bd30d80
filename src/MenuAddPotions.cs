/*
 * Adds 500 potions to ConsumablesCache on click, only while this component is enabled.
 */
using UnityEngine;

public class MenuAddPotions : MonoBehaviour {
	public void OnClick() {
		if (enabled) {
            ConsumablesCache.Pots += 500;
		}
	}
}
