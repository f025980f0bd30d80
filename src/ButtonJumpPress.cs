/*
 * Turns jump presses into PlayerJumping's static JumpKeyDown and JumpKeyUp flags, clearing both at
 * Start. Presses are ignored while the button is off or while the player's "sink" animation plays.
 */
using UnityEngine;

public class ButtonJumpPress : MonoBehaviour
{
	private Animation m_playerAnim;

	[HideInInspector]
	public bool On;

	void Awake()
	{
		GameObject playerAnim = GameObject.Find("CapsulePlayer/anim_01");
		if (playerAnim == null)
		{
			Debug.LogError(name + " player anim not found");
		}
		m_playerAnim = playerAnim.GetComponent<Animation>();
	}

	void Start () 
	{
		PlayerJumping.JumpKeyDown = false;
		PlayerJumping.JumpKeyUp = false;
	}

	public void OnPress(bool isDown)
	{
		if (!On)
		{
			return;
		}

		if (m_playerAnim.IsPlaying("sink"))
		{
			return;
		}

		if (isDown)
		{
			PlayerJumping.JumpKeyDown = true; 
			PlayerJumping.JumpKeyUp = false; 
		}
		else if (PrefsCache.HardMode) // up wylacznie w trybie trudnym
		{
			// In casual mode a release changes nothing, so JumpKeyDown stays true after the key is
			// let go.
			PlayerJumping.JumpKeyDown = false; 
			PlayerJumping.JumpKeyUp = true; 
		}
	}
}
