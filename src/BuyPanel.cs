/*
 * Releasing this button selects the current item if it is owned, or opens the buy panel if not;
 * the panel is held in a static field that every button shares.
 */
using UnityEngine;

public class BuyPanel : MonoBehaviour
{
	public static GameObject Panel = null;
	
	public GameObject PanelRef;
	
	private void Awake()
	{
		// Only the first Awake to run fills the static panel, and later instances keep it.
		if (Panel == null)
		{
			if (PanelRef == null)
			{
				Debug.LogError("BuyPanel not found");
			}
			Panel = PanelRef;
		}
	}
	
	private void OnEnable()
	{
		if (Panel != null && Panel.active)
		{
			Panel.SetActiveRecursively(false);
		}
	}
	
	private void OnPress (bool down)
	{
		if (!down)
		{
			if (ItemManager.IsCurrentOwned())
			{
				ItemManager.SelectCurrent();
			}
			else
			{
				//display buy decision panel
				Panel.SetActiveRecursively(true);
			}
		}
	}
}
