/*
 * Hides the shared buy panel on click, so BuyPanel.Awake must already have set it.
 */
using UnityEngine;

public class CloseBuy : MonoBehaviour
{
	private void OnClick()
	{
		BuyPanel.Panel.SetActiveRecursively(false);
	}
}
