/*
 * Stops this object's AudioSource when the saved music flag is 1 and plays it otherwise; DoMute
 * reapplies the setting.
 */
using UnityEngine;

public class SoundMuterMusic : MonoBehaviour 
{	
		
	void Start()
	{
		DoMute();
	}

	public void DoMute()
	{
		bool sound = PlayerPrefs.GetInt(MusicSwitcher.PrefsKey,0) == 1;

		if (!sound && !audio.isPlaying)
		{
			audio.Play();
		}

		if (sound && audio.isPlaying)
		{
			audio.Stop();
		}
	}
}
