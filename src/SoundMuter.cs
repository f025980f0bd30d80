/*
 * Mutes the first SoundsNum sources when the saved sound flag is 1 and unmutes them otherwise. It
 * then sends DoMute to the "CapsulePlayer" object. Runs on wake and whenever SoundSwitcher applies
 * the setting.
 */
using UnityEngine;

[AddComponentMenu("qualaza/SoundMuter")]
public class SoundMuter : MonoBehaviour 
{
	public AudioSource[] Sounds = new AudioSource[1]; 
	public int SoundsNum;

	private GameObject m_player;

	void Awake () 
	{
		if(Sounds == null)
		{
			Debug.LogWarning("Sounds is null.");
			return;
		}

		DoMute ();
	}

	public void DoMute()
	{
		bool sound = PlayerPrefs.GetInt(SoundSwitcher.PrefsKey,0) == 1;

		// SoundsNum, not Sounds.Length, bounds the loop, so it must not exceed the array size.
		for (int i=0; i<SoundsNum; i++)
		{
			Sounds[i].mute = sound;
		}

		if (m_player == null)
		{
			m_player = GameObject.Find("CapsulePlayer");
		}

		m_player.SendMessage("DoMute",SendMessageOptions.DontRequireReceiver);
	}
}
