/*
 * Lets a buty_kolce_sphere cross spikes. On its first entry while the player is alive, it plays
 * the death sound if idle, disables this Deadly, counts a bump in ItemSpikesSphereDisabler.Bumps
 * and bounces the player upward. Each exit enables the Deadly again. The sound and PlayerJumping
 * are looked up once by name and shared statically.
 */
using UnityEngine;

[AddComponentMenu("qualaza/MonsterSpikesOuch")]
public class MonsterSpikesOuch : MonoBehaviour 
{
    private Rigidbody playerRb;
    public float VerticalForce = 10f;
    bool m_onceDo = true;

    static AudioSource m_sound;
    static PlayerJumping m_jump;
    Deadly m_deadly;

    void Start()
    {
        if(m_sound == null)
        {
            m_sound = GameObject.Find("SoundDeath").GetComponent<AudioSource>();
            if(m_sound == null)
            {
                Debug.LogError("sound death is null");
            }
            m_jump = GameObject.Find("CapsulePlayer").GetComponent<PlayerJumping>();
        }
    }


	void OnTriggerEnter (Collider other) 
    {
        if(PlayerHealth.IsDead)
            return;
            
		// m_onceDo limits the bump to the first entry, and later entries do nothing.
		if(m_onceDo && other.gameObject.tag == "buty_kolce_sphere") 
		{
            if(m_sound != null && !m_sound.isPlaying)
                m_sound.Play();
		
            m_deadly = GetComponent<Deadly>();
            m_deadly.enabled = false;
            
            ItemSpikesSphereDisabler.Bumps++;
            
            m_jump.Bump(VerticalForce);
            
            m_onceDo = false;
			return;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
        if(PlayerHealth.IsDead)
            return;
            
		if(other.gameObject.tag == "buty_kolce_sphere")
		{
            // Restores lethality when the sphere leaves, so the spikes are harmless only during
            // that first overlap.
            m_deadly.enabled = true;
		}
	}
}
