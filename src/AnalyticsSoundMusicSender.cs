/*
 * Reports whether music or sound is muted, chosen by Mode: once on Start as "Loaded" and on each
 * click as "Changed".
 */
using UnityEngine;

internal class AnalyticsSoundMusicSender : MonoBehaviour
{
	public enum EMode
	{
		Music,
		Sound,
	}
	public EMode Mode;

	void Start()
	{
		SendCurrent("Loaded");
	}

	void OnClick()
	{
		SendCurrent("Changed");
	}

	public void SendCurrent(string action)
	{
		if (Mode == EMode.Music)
		{
			// A stored 1 means muted. A missing key reads as 0 and is sent as unmuted.
			bool mute = PlayerPrefs.GetInt(MusicSwitcher.PrefsKey, 0) == 1;
			AnalyticsWrapper.SendEvent("Stats", "MusicMute" + action, mute ? "muted" : "unmuted");
		}
		else
		{
			bool mute = PlayerPrefs.GetInt(SoundSwitcher.PrefsKey, 0) == 1;
			AnalyticsWrapper.SendEvent("Stats", "SoundMute" + action, mute ? "muted" : "unmuted");
		}
	}
}
