/*
 * Plays a clip on click unless the prefs value under SoundSwitcher.PrefsKey is 1, by creating a
 * new object with its own AudioSource. A SoundInstanceDestroyer added to that object waits the
 * clip's length in seconds and then destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

class PlaySoundInstance : MonoBehaviour
{
    public AudioClip Clip;
    private AudioSource source;
	
	static int m_num = 0;
    void OnClick()
    {
		bool isMuted = PlayerPrefs.GetInt(SoundSwitcher.PrefsKey, 0) == 1;
		if(!isMuted) {
	        //instance a go for the sound play (the instances audio source)
	        GameObject gameObjectAudioWithAudioSource = new GameObject(Clip.name+ m_num);
	        source = gameObjectAudioWithAudioSource.AddComponent<AudioSource>();
	        source.PlayOneShot(Clip);
		
			// ClipLength is assigned right after AddComponent, before Start runs, so the coroutine
			// waits for the real clip length.
			gameObjectAudioWithAudioSource.AddComponent<SoundInstanceDestroyer>().ClipLength = Clip.length;
		}
    }
}

class SoundInstanceDestroyer : MonoBehaviour {
	
	public float ClipLength;
	void Start() {
		StartCoroutine(DestroyOnEnd());
	}
	
	IEnumerator DestroyOnEnd(){
		yield return new WaitForSeconds(ClipLength);
		DestroyImmediate(gameObject);
	}
}
