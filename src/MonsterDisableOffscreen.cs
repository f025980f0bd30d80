/*
 * Acts once the object leaves all cameras, fading out the optional Sound and then waiting until
 * Target, or this object, is more than 2 units left of the player on x before deactivating it. The
 * player transform is found by the name CapsulePlayer once and shared statically.
 */
using UnityEngine;
using System.Collections;

public class MonsterDisableOffscreen : MonoBehaviour
{
    static Transform m_playerTransform = null;
    public GameObject Target;
    public AudioSource Sound;
    
    void Awake()
    {
        if (m_playerTransform == null)
        {
            GameObject go = GameObject.Find("CapsulePlayer");
            m_playerTransform = go.transform;
        }
    }

    void OnBecameInvisible()
    {
       // Nothing starts if this object or Target is already inactive.
       if(!gameObject.active)
        return;
        
        if(Target != null && !Target.active)
            return;
        
        StartCoroutine(DisableMe());
    }

    System.Collections.IEnumerator DisableMe()
    {
        if(Sound != null)
        {
            while(Sound.volume > 0.1f)
            {
                // Volume scales by 1 - 2*deltaTime per frame, roughly e^-2 per second, so from 1.0
                // it drops below 0.1 after about 1.15 seconds.
                Sound.volume *= 1.0f - 2 * Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }            
        }

        if(Target != null)
        {
            // With the player at x = 10, the wait ends once Target's x is below 8.
            while(Target.transform.position.x >= m_playerTransform.position.x - 2.0f)
                yield return new WaitForEndOfFrame();
            
            Target.SetActiveRecursively(false);
        }
        else
        {
            while(transform.position.x >= m_playerTransform.position.x - 2.0f)
                yield return new WaitForEndOfFrame();
            
            gameObject.SetActiveRecursively(false);            
        }
    }
}
