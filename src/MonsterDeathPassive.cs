/*
 * Switches off a hazard's Deadly component when the player touches it with the matching item, then
 * disables itself so it reacts once. Fire objects respond only to czapka_ogien and can bump the
 * player after a short delay. Watchmen objects respond to czapka_watchmen. Non-Fire objects also
 * respond to buty_kolce, which can make them solid, and to buzdygan, which stops the mace and may
 * freeze it. The Deadly switched off is DeadlyOther if set, else the one on this object.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("qualaza/MonsterDeathPassive")]
public class MonsterDeathPassive : MonoBehaviour
{
    public bool Petrify;
    public bool Fire;
    public bool Watchmen;
    public Collider BuzdyganSecondCollider;
    public Animation MaceAnimToStop;
    public iMove MacePathToStop;
    public Transform DeathSource;
    public Deadly DeadlyOther;
    public float BoomVerticalForce;

    string m_itemButyKolce = "buty_kolce";
    string m_itemFireTag = "czapka_ogien";
    string m_itemWatchmen = "czapka_watchmen";
    string m_itemBuzdygan = "buzdygan";

    Deadly m_deadly;
    /// <summary>
    /// Shared by all instances and looked up by name in the first Awake.
    /// </summary>
    static AudioSource m_soundFreeze = null;

    void Awake()
    {
        if (DeadlyOther != null)
        {
            m_deadly = DeadlyOther;
        }
        else
        {
            m_deadly = GetComponent<Deadly>();
        }

        if (m_soundFreeze == null)
        {
            m_soundFreeze = GameObject.Find("SoundFreeze").GetComponent<AudioSource>();
        }
    }

    /// <summary>
    /// The tumble flag is cleared at once and the bump follows 0.1 seconds later.
    /// </summary>
    System.Collections.IEnumerator Bump(Transform t)
    {
        PlayerCrouching.TumbleKeyPressed = false; //no multiple side jumps

        yield return new WaitForSeconds(0.1f);

        // t is the root of the item's hierarchy, which must carry PlayerJumping.
        t.GetComponent<PlayerJumping>().Bump(BoomVerticalForce);
    }

    void OnTriggerEnter(Collider other)
    {
        // Unity still delivers trigger callbacks to a disabled behaviour, so this check makes a
        // handled hit final.
        if (!enabled)
            return;

        if (Fire && other.CompareTag(m_itemFireTag))
        {
            m_deadly.enabled = false;

            if (BoomVerticalForce > 0.0f)
            {
                StartCoroutine(Bump(other.transform.root));
            }
            
            enabled = false;

            return;
        }


        // Checked for Fire and non-Fire objects alike when Watchmen is set.
        if( Watchmen && other.CompareTag(m_itemWatchmen))
        {
            m_deadly.enabled = false;            
            enabled = false;
            return;
        }

        // Fire objects ignore boots and mace, so only the fire item defeats them.
        if(!Fire)
        {
            if(other.CompareTag(m_itemButyKolce))
            {            
                m_deadly.enabled = false;
                if (Petrify)
                {
                    // Petrify turns the trigger into a solid collider.
                    collider.isTrigger = false;
                }
                enabled = false;
                return;
            }
            else if(other.CompareTag(m_itemBuzdygan))
            {
                m_deadly.enabled = false;
                if (BuzdyganSecondCollider != null)
                {
                    // As a trigger, that collider no longer blocks physically.
                    BuzdyganSecondCollider.isTrigger = true;
                }
                if(MaceAnimToStop)
                {
                    MaceAnimToStop.Stop();
                }
                if(MacePathToStop)
                {
                    MacePathToStop.Stop();
                }

                StickHit sh = other.GetComponent<StickHit>();
                // Only a freeze hit spawns the effect and plays the sound; otherwise the hazard is
                // neutralised silently.
                if(sh.Freeze)
                {
                    sh.SpawnHit(false, DeathSource != null ? DeathSource : transform);
                    m_soundFreeze.Play();
                }
                enabled = false;
                return;
            }
        }

    }

	void Update () 
	{
	}
}
