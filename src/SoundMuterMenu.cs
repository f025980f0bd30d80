/*
 * Enables each button's UIButtonSound only when the saved sound flag is not 1. DoMuteAll raises
 * static flags: in the next frame's Update the first instance reads PlayerPrefs once for all,
 * every instance applies it, and LateUpdate clears the flag after all Updates have run.
 */
using UnityEngine;

[AddComponentMenu("qualaza/SoundMuterMenu")]
[RequireComponent(typeof(UIButtonSound))]
public class SoundMuterMenu : MonoBehaviour 
{
	private UIButtonSound m_butSnd;
	public static bool m_muteAll = true;	
	private static bool m_once = true;
	private static bool m_muted = false;
	
	void Awake()
	{
		m_butSnd = GetComponent<UIButtonSound>();
	}

	/// <summary>
	/// Catches up a button that was inactive during the frame in which the flag was applied.
	/// </summary>
	void OnEnable() 
	{
		if (m_butSnd != null && m_butSnd.enabled == m_muted)
		{
			m_butSnd.enabled = !m_muted;
		}
	}

	void Update ()
	{
		if (m_muteAll)
		{
			if (m_once)
			{
				m_muted = PlayerPrefs.GetInt(SoundSwitcher.PrefsKey,0) == 1;
				m_once = false;
			}

			m_butSnd.enabled = !m_muted;
		}
	}

	void LateUpdate()
	{
		if (m_muteAll)
		{
			m_muteAll = false;
		}
	}

	public static void DoMuteAll()
	{
		m_muteAll = true;
		m_once = true;
	}
}
