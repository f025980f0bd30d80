/*
 * Pauses the game by showing the paused panel and setting time scale to 0, triggered by a click,
 * Escape or the application pausing. Nothing happens while the button is off or when
 * CameraFadeoutAdapter disallows pausing.
 */
using UnityEngine;

public class ButtonPauseClick : MonoBehaviour
{
	[HideInInspector]
	public bool On;

	public GameObject OnPausedMenu;

	bool m_first = true;


	void Start()
	{
		if (OnPausedMenu == null)
		{
			OnPausedMenu = GameObject.Find("Panel Paused");
		}
		if (OnPausedMenu == null)
		{
			Debug.LogError("OnPausedMenu is null");
		}
	}

	public void OnClick()
	{
		if (!On)
		{
			return;
		}

		if (!CameraFadeoutAdapter.AllowPause)
		{
			return;
		}

		OnPausedMenu.SetActiveRecursively(true);
		Time.timeScale = 0;
	}

	/// <summary>
	/// The first application pause event is skipped through m_first. Later ones pause the game
	/// unless time is already stopped.
	/// </summary>
	void OnApplicationPause()
	{
		if (Time.timeScale == 0)
		{
			return;
		}

		if (!m_first)
		{
			OnClick();
		}
		else
		{
			m_first = false;
		}
	}

    void Update()
    {
		// Escape pauses only while the panel is hidden.
		if (!OnPausedMenu.active)
		{
	        if (Input.GetKeyDown(KeyCode.Escape))
	        {
	            OnClick();
	        }
		}
    }
}
