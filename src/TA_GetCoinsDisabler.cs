/*
 * When a scene named "DisableGetCoins" is in the build, this calls its back button's OnClick every
 * frame after being enabled.
 */
using UnityEngine;

public class TA_GetCoinsDisabler : MonoBehaviour
{
	public MenuOpenOther BackButton;
	
	private bool m_doBack;
	
	void OnEnable()
	{
		m_doBack = true;
	}
	
	void Update() 
	{
		if (m_doBack)
		{
			if (SceneExists())
			{
				BackButton.OnClick();
			}
		}
	}
	
	private static bool? m_exists;
	
	public static bool SceneExists()
	{
		// The scene lookup runs once and is cached in a static shared by every instance.
		if (m_exists == null)
		{
			m_exists = Application.CanStreamedLevelBeLoaded("DisableGetCoins");
		}
		return m_exists.Value;
	}
}
