/*
 * Adds an animation event five seconds into the "run" clip that plays this object's audio source
 * as a step sound.
 */
using UnityEngine;


public class AddRunEvents : MonoBehaviour
{
    void Awake()
    {
        AnimationEvent evt = new AnimationEvent();
        evt.time = 5f;
        evt.functionName = "PlayStepSound";
        animation["run"].clip.AddEvent(evt);
    }

    void PlayStepSound()
    {
        audio.Play();
    }
}
