/*
 * On click, toggles the saved sound flag between 0 and 1 and shows the matching on or off object.
 * Each apply also runs Muter.DoMute and asks every SoundMuterMenu to refresh.
 */
using UnityEngine;

public class SoundSwitcher : MonoBehaviour 
{
	public static readonly string PrefsKey = "Sound";
	public GameObject on;
	public GameObject off;
	public SoundMuter Muter;

	private int m_hide;

	void OnEnable()
	{
		// After each enable, the setting is reapplied on the next two Update calls.
		m_hide = 2;
	}

	void OnClick()
	{
		int sound = PlayerPrefs.GetInt(PrefsKey,0);
		PlayerPrefs.SetInt(PrefsKey , sound == 1 ? 0 : 1);

		ApplySoundSetting();
	}

	void Update()
	{
		if (m_hide > 0)
		{
			ApplySoundSetting();
			m_hide--;
		}
	}

	private void ApplySoundSetting()
	{
		int sound = PlayerPrefs.GetInt(PrefsKey,0);

		if (on == null || off == null)
		{
			Debug.LogError("null in soundswitcher");
		}

		on.SetActiveRecursively(sound == 0);
		off.SetActiveRecursively(sound == 1);

		if (Muter)
		{
			Muter.DoMute();
		}

		SoundMuterMenu.DoMuteAll();
	}
}
