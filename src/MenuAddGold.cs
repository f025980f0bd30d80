/*
 * Adds 1000 coins to ConsumablesCache on click, only while this component is enabled.
 */
using UnityEngine;

public class MenuAddGold : MonoBehaviour {
	public void OnClick() {
		if (enabled) {
            ConsumablesCache.Coins += 1000;
		}
	}
}
