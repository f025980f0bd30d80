/*
 * Kills a monster when a trigger tagged palka, buty_kolce or buzdygan enters it. It disables its
 * own collider, plays the death animation or freezes it for a mace hit, stops its path and spawns
 * the hit effect through the weapon's StickHit. It also plays a freeze or death sound, drops items
 * through the shared CoinsManager and makes ToUntrigger solid. The CoinsManager and freeze sound
 * are found by name once and kept in static fields shared by every instance.
 */
using UnityEngine;

[AddComponentMenu("qualaza/MonsterDeath")]
public class MonsterDeath : MonoBehaviour
{
    public Animation Anim;
    public string AnimDieName;
    public AudioSource SoundDie;
    public AudioSource SoundDie2;
    public iMove PathToDisable;

    public int DropCoins;
    public int DropGems;
    public int DropCrowns;
    public Transform DropSource;
    public float DropSpeedMultiplier = 1.0f;
    public float DropAngleMod = 15.0f;

    public bool IgnoreStick;

    public Transform DeathSource;
    /// <summary>
    /// Static fields are filled by the first instance's Awake, so objects named CoinsManager and
    /// SoundFreeze must exist then.
    /// </summary>
    static CoinsManager m_coinsMgr = null;
    static AudioSource m_soundFreeze = null;
    public bool MaceFreeze = true;
    public bool DeathOrganic = true;
    public BoxCollider ToUntrigger;

    void Awake()
    {
        if(Anim != null && AnimDieName == null)
        {
            Debug.LogError(name + " DieAnimName is null");
        }
        if(m_coinsMgr == null)
        {
            GameObject goCoins = GameObject.Find("CoinsManager");
            if(null == goCoins)
            {
                Debug.LogError("CoinsManager not found");
            }
            m_coinsMgr = goCoins.GetComponent<CoinsManager>();
            
            m_soundFreeze = GameObject.Find("SoundFreeze").GetComponent<AudioSource>();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("palka") || 
           other.CompareTag("buty_kolce") ||
           other.CompareTag("buzdygan"))
        {
            // A weapon whose collider is switched off does not kill.
            if(other.collider.enabled == false)
            {
                return;
            }

            // With IgnoreStick, a palka whose StickHit.MaxChapter equals 2 passes through with no
            // effect.
            if(IgnoreStick && other.CompareTag("palka") && other.GetComponent<StickHit>().MaxChapter == 2)
            {
                return;
            }

            // Turning this collider off first stops later trigger entries from killing the monster
            // again.
            collider.enabled = false;

            if (Anim != null)
            {
                // With MaceFreeze, a buzdygan hit stops all animation and leaves the current pose
                // in place of the death clip.
                if (MaceFreeze && other.CompareTag("buzdygan"))
                {
                    Anim.Stop();
                }
                else
                {
                    Anim.CrossFade(AnimDieName, 0.3f, PlayMode.StopAll);
                }
            }
            if (PathToDisable != null)
            {
                PathToDisable.Stop();
                PathToDisable.enabled = false;
            }
            
            // Each accepted weapon is expected to carry a StickHit, and the effect spawns at
            // DeathSource or at this transform.
            StickHit sh = other.GetComponent<StickHit>();
            sh.SpawnHit(DeathOrganic, DeathSource != null ? DeathSource : transform);
            
            // A freeze hit plays the shared freeze sound in place of the monster's own death
            // sounds, which are switched on by enabling their components.
            if(sh.Freeze)
            {
                m_soundFreeze.Play();
            }
            else
            {
                if (SoundDie != null)
                    SoundDie.enabled = true;

                if (SoundDie2 != null)
                    SoundDie2.enabled = true;
            }

            // Items spawn only when at least one count is positive, starting from DropSource or
            // this transform.
            if (DropCoins > 0 || DropGems > 0 || DropCrowns > 0)
            {
                m_coinsMgr.SpawnItems(DropCoins, DropGems, DropCrowns,
                    DropSource != null ? DropSource : transform, DropAngleMod, DropSpeedMultiplier);
            }

            if (ToUntrigger != null)
            {
                // Turning off isTrigger makes that box a solid collider.
                ToUntrigger.isTrigger = false;
            }

        }
    }

	void Update () 
	{
	}
}
