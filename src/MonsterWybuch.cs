/*
 * On the first Player entry, activates Explosion and arms a timer; Update then enables the
 * explosion sound and, once Timer seconds have passed, plays AnimName and disables itself.
 */
using UnityEngine;

[AddComponentMenu("qualaza/MonsterWybuch")]
public class MonsterWybuch : MonoBehaviour 
{
    public Animation Anim;
    public string AnimName;
    public GameObject Explosion;
    public float Timer;
    public AudioSource SoundExplosion;
    bool m_shoot;
    bool m_once = true;

	void Awake () 
	{
        if(Anim == null)
        {
            Debug.LogError("Anim is null");
        }
        if(AnimName == null)
        {
            Debug.LogError("AnimName is null");
        }
        if(Explosion == null)
        {
            Debug.LogError("Explosion is null");
        }
	}

    void OnTriggerEnter (Collider other) 
	{
		if(m_once && other.gameObject.tag == "Player") 
		{
            Explosion.SetActiveRecursively(true);
            m_shoot = true;
            // Turns Timer from a delay into an absolute time, so a 2 second delay entered at 30 s
            // fires at 32 s.
            Timer += Time.time;
            m_once = false;
		}
	}
    void Update()
    {
        if(!m_shoot)
        {
            return;
        }
        // Set every frame until the timer fires.
        SoundExplosion.enabled = true;

        if (Time.time >= Timer)
        {
            Anim.Play(AnimName);
            m_shoot = false;
            // Disabling stops Update, and m_once prevents re-arming.
            enabled = false;
        }           
    }
}
