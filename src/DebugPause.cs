/*
 * A cheat-only button that toggles time between nearly stopped (0.001) and normal speed; it
 * deactivates itself when the cheat scene is absent.
 */
using UnityEngine;

public class DebugPause : MonoBehaviour
{
	private bool m_on;
	private bool cheat;
	
	private void Start()
	{
		if (!LoadCheats.SceneExists())
		{
			gameObject.active = false;
			return;
		}
		cheat = true;
	}
	
	private void OnClick()
	{
		if (!cheat)
		{
			return;
		}
		m_on = !m_on;
		if (m_on)
		{
			Time.timeScale = 0.001f;
		}
		else
		{
			Time.timeScale = 1f;
		}
	}
}
