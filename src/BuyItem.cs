using UnityEngine;

/// <summary>
/// Attach to preview animation
/// </summary>
public class BuyItem : MonoBehaviour
{
	/// <summary>
	/// NGUI sends OnPress(false) on release, so buying happens on release.
	/// </summary>
	private void OnPress (bool down)
	{
		if (!down)
		{
			ItemManager.BuyCurrent();
		}
	}
}
