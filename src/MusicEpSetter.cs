/*
 * Copies this object's audio clip onto the object named Music, makes it loop, then deactivates
 * this object.
 */
using UnityEngine;

public class MusicEpSetter : MonoBehaviour 
{
	void Awake () 
	{
        GameObject goMusic = GameObject.Find("Music");
        if(goMusic == null)
        {
            Debug.LogError("Music not found");
        }
        goMusic.audio.clip = audio.clip;
        goMusic.audio.loop = true;
        gameObject.active = false;
	}
}
