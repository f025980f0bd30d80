/*
 * When the Player enters the trigger, plays the kick animation with a 0.3 second cross-fade,
 * enables Path and switches on up to two kick sounds. Awake logs errors when neither Anim nor Path
 * is set, or when Anim has no clip name.
 */
using UnityEngine;

[AddComponentMenu("qualaza/MonsterKickTrigger")]
public class MonsterKickTrigger : MonoBehaviour
{
    public Animation Anim;
    public string AnimKickName;

    public iMove Path;

    public AudioSource SoundKick;
    public AudioSource SoundKick2;


    void Awake()
    {
        if(Anim == null && Path == null)
        {
            Debug.LogError(name + ": Animation Component not found");
            Debug.LogError(name + ": Path Component not found");
        }

        if(Anim != null && AnimKickName == null)
        {
            Debug.LogError(name + " Kick Anim Name is null");
        }
    }

	void OnTriggerEnter(Collider other)
    {
        // Nothing limits this to one entry, so each Player entry repeats these steps.
        if(other.gameObject.tag == "Player")
        {
           if(Anim != null)
            Anim.CrossFade(AnimKickName, .3f);

           if (Path != null)
               Path.enabled = true;
            
            if (SoundKick != null)
                SoundKick.enabled = true;

            if (SoundKick2 != null)
                SoundKick2.enabled = true;
        
        }
    }
	
}
