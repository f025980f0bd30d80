/*
 * Kills the player who touches this trigger with a smoke, water-sink or fall effect, then sends
 * the effect and the player's progress across the level to analytics. The player, camera, sound,
 * particle and FPS references are static, found by the first instance to start and shared by all
 * others. In normal mode only the first entry kills; in BatMode every physics step inside the
 * trigger can.
 */
using UnityEngine;
using System.Collections;
using static PlayerDeath;

/// <summary>
/// Add a BoxCollider in trigger mode and this to a gameobject to trigger player death
/// </summary>
[AddComponentMenu("qualaza/Deadly")]
public class Deadly : MonoBehaviour
{
	public bool BatMode;
	
	public DieEffect Effect = DieEffect.Smoke;
	
	private bool m_once = true;
	
	private static AudioSource dieSound = null;
	
	private static MonoBehaviour m_playerCam;
	private static PlayerHealth m_playerHealth;
	private static PlayerMovement m_playerMovement;
	private static PlayerDeathRestartTimer m_restart;
	private static ParticleSystem m_particlesWater;
	private static FpsScript m_fps;
	
	void Start ()
	{
		// A destroyed Unity component compares equal to null, so these lookups run again after a
		// scene reload, and the wool magnet is re-enabled for the new attempt.
		if (m_playerHealth == null)
		{
		dieSound = GameObject.Find("SoundDeath").GetComponent<AudioSource>();
		
			GameObject playerObject = GameObject.Find("CapsulePlayer");
			m_playerCam = playerObject.GetComponent<PlayerCamera>();
			m_playerHealth = playerObject.GetComponent<PlayerHealth>();
			m_playerMovement = playerObject.GetComponent<PlayerMovement>();
			m_restart = playerObject.GetComponent<PlayerDeathRestartTimer>();
			m_particlesWater = GameObject.Find("ParticlesHit").GetComponent<PlayerParticlesRefs>().DeathSink;
			
			WoolMagnet.Deactivated = false;
			
			GameObject go = GameObject.Find ("_Shared/GUI Text Fps");
			if (go == null)
			{
				Debug.LogError("FpsScript not found");
			}
			m_fps = go.GetComponent<FpsScript>();
		}
	}

	private void OnTriggerEnter(Collider other) 
	{
		if (m_once && other.gameObject.tag == "Player")
		{
			if (!enabled)
			{
				return;
			}
			if (!BatMode)
			{
				StartCoroutine(Death());
			}
		}
	}
	
	private void OnTriggerStay(Collider other) 
	{
		if (BatMode && other.gameObject.tag == "Player")
		{
			// Holding tumble on the ground protects the player, but not while jumping or falling.
			if (PlayerCrouching.TumbleKeyPressed && (m_playerMovement.current_mode != playerStates.Jumping && m_playerMovement.current_mode != playerStates.Falling))
			{
				return;
			}
			StartCoroutine(Death());
		}
	}
	
	private IEnumerator Death()
	{
		// The enabled check comes after a one-step wait, so disabling this component during that
		// step cancels the death.
		yield return new WaitForFixedUpdate();
		if (!enabled)
		{
			yield break;
		}
		// The first death plays the sound, arms the restart timer and stops the magnet; if the
		// player is already dead, only the Fall effect runs again.
		if (PlayerHealth.IsDead == false)
		{
			m_once = false;
			WoolMagnet.Deactivated = true;
			m_restart.enabled = true;
			dieSound.Play();
		}
		else if (Effect != DieEffect.Fall)
		{
			yield break;
		}
		switch (Effect)
		{
		case DieEffect.Smoke:
			m_playerHealth.PlayerDie(false);
			m_playerMovement.PlayerStop();
			Instantiate(m_playerHealth.ParticleSmokePrefab, m_playerHealth.transform.position, Quaternion.identity);
			break;
		case DieEffect.Water:
			// play particles
			// sink
			// restart
			
			m_playerCam.enabled = false;
			m_playerHealth.PlayerDie(true);
			m_playerHealth.SendMessage("SetAnim", "Sink");
			m_particlesWater.gameObject.SetActiveRecursively(true);
			m_particlesWater.Play();
			break;
		case DieEffect.Fall:
			m_playerCam.enabled = false;
			m_playerHealth.PlayerDie(false);
			break;
		}
		
		// GetX is a percentage, so 42.5% across the level is sent as 4250.
		AnalyticsWrapper.SendEvent("Stats", "Death", Effect.ToString(), (long)(m_fps.GetX() * 100f));
	}
}
