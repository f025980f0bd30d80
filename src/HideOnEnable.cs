using UnityEngine;

/// <summary>
/// Attach to a menu (enabled) and set in the editor which menus to hide on enable
/// </summary>
public class HideOnEnable : MonoBehaviour
{
	// only used in the editor to hide menus and see them from the inspector
	public bool Hidden;
	
	void OnEnable()
	{
		// Deactivates again every time it is enabled.
		if (Hidden)
		{
			gameObject.SetActiveRecursively(false);
		}
	}
}
