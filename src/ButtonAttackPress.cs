/*
 * Runs the stick attack. A press plays the player's "hit" animation, sends "Attack" to the
 * movement component, enables the sound and trail, and enables the stick collider when StickHit
 * allows it. Update ends the attack once the animation stops or passes 80%. The button stays
 * inactive when no stick item is owned.
 */
using UnityEngine;

public class ButtonAttackPress : MonoBehaviour
{
	[HideInInspector]
	public bool On;

	public AudioSource SoundAttack;

	private BoxCollider m_stickCollider;
	private StickHit m_stickHit;
	private Animation m_playerAnim;
	private Component m_playerMov;
	private bool isHitting;
	private AnimationState m_playerHitClip;
	/// <summary>
	/// Set in Awake when no stick is owned. Start then skips the collider lookup, and OnEnable
	/// deactivates the object again whenever something enables it.
	/// </summary>
	private bool m_notAvailable;


	void Awake()
	{
		if (!ItemManager.IsAnyItemOwned(ItemManager.Categories.STICKS))
		{
			m_notAvailable = true;
			gameObject.active = false;
		}

		GameObject playerAnim = GameObject.Find("CapsulePlayer/anim_01");
		if (playerAnim == null)
		{
			Debug.LogError(name + " player anim not found");
		}
		m_playerAnim = playerAnim.GetComponent<Animation>();
		m_playerHitClip = m_playerAnim["hit"];
		// Raises the hit clip by one animation layer, so it takes priority over clips on lower
		// layers while it plays.
		m_playerHitClip.layer++;
		// Found by type name and driven only through SendMessage("Attack", bool).
		m_playerMov = playerAnim.transform.parent.GetComponent("PlayerMovement");

		if (SoundAttack == null)
		{
			Debug.LogError(name + " Sound Attack is null");
		}
	}

	void Start()
	{
		if (m_notAvailable)
		{
			return;
		}

		GameObject colliderObj = GameObject.Find("StickCollider");
		if (colliderObj == null)
		{
			Debug.LogError(name + " stickCollider not found. Kupić/zebrać kij");
		}
		m_stickCollider = colliderObj.GetComponent<BoxCollider>();
		if (m_stickCollider == null)
		{
			Debug.LogError(name + " stickCollider Component not found");
		}
		m_stickHit = colliderObj.GetComponent<StickHit>();
		if (m_stickHit == null)
		{
			Debug.LogError(name + " StickHit is null");
		}
	}

	void OnEnable()
	{
		if (m_notAvailable)
		{
			gameObject.active = false;
		}
	}

	public void OnPress(bool isDown)
	{
		if (!On)
		{
			return;
		}

		if (isDown)
		{
			// Update closes an attack at 80% of the clip, but the clip may keep running to its
			// end. The 35% check refuses new presses during that tail, so the next attack waits
			// for the clip to finish.
			if (PlayerHealth.IsDead || isHitting || (m_playerAnim.IsPlaying("hit") && m_playerHitClip.normalizedTime >= 0.35f))
			{
				return;
			}

			m_playerMov.SendMessage("Attack", true);
			m_playerAnim.Play("hit");
			SoundAttack.enabled = true;

			m_stickHit.SpawnTrail();

			// The trail spawns every time, but the collider is enabled only while StickHit is On.
			if (m_stickHit.On)
			{
				m_stickCollider.enabled = true;
			}

			isHitting = true;
		}
	}

	void Update()
	{
		// on end
		if (isHitting)
		{
			// For a 1 s clip, the attack closes 0.8 s after the press. This block undoes each
			// change OnPress made.
			if (!m_playerAnim.IsPlaying("hit") || m_playerHitClip.normalizedTime >= 0.8f)
			{
				SoundAttack.enabled = false;
				m_playerMov.SendMessage("Attack", false);
				m_stickCollider.enabled = false;
				m_stickHit.StopTrail();
				isHitting = false;
			}
		}
	}
}
