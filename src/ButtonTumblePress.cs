/*
 * Copies the tumble button's held state into PlayerCrouching.TumbleKeyPressed, clearing it in
 * Awake. The button stays inactive unless a cap item is owned.
 */
using UnityEngine;

public class ButtonTumblePress : MonoBehaviour
{
    private bool m_notAvailable;

	[HideInInspector]
	public bool On;

	void Awake()
	{
		if (!ItemManager.IsAnyItemOwned(ItemManager.Categories.CAPS))
		{
			m_notAvailable = true;
			gameObject.active = false;
		}

		PlayerCrouching.TumbleKeyPressed = false;
	}

	/// <summary>
	/// Deactivates the object again whenever something enables it while no cap is owned.
	/// </summary>
	void OnEnable()
	{
		if (m_notAvailable)
		{
			gameObject.active = false;
		}
	}

    public void OnPress(bool isDown)
    {
		if (!On)
		{
			return;
		}

        if (m_notAvailable)
        {
            return;
        }

        if (isDown)
        {
			PlayerCrouching.TumbleKeyPressed = true;
        }
        else
        {
			PlayerCrouching.TumbleKeyPressed = false;
        }
    }
}
