/*
 * Crouches the player while the static TumbleKeyPressed flag is set, switching PlayerMovement to
 * Crouching and shrinking the capsule collider, then restores both when crouching ends. Update
 * compares last frame's mode (modeOld) with the current one, so other scripts that change
 * current_mode can also end a crouch.
 */
using UnityEngine;

public class PlayerCrouching : MonoBehaviour {

    public static bool TumbleKeyPressed = false;

    private PlayerMovement playerMovement;
    public string animation_crouching = "Crouching";

    public string animation_uncrouch = "Uncrouch";
    private float m_colliderSizeOrg, m_colliderYOrg, m_colliderYD;
    private CapsuleCollider m_playerCapsule;
    public float ColliderSizeNew = 0;
    playerStates modeOld;

	// Use this for initialization
	void Start () {

        playerMovement = GetComponent<PlayerMovement>();
        // Overrides any Inspector value, so standing up always plays Run.
        animation_uncrouch = "Run";
        
       
        m_playerCapsule = GetComponent<CapsuleCollider>();
        m_colliderSizeOrg = m_playerCapsule.height;
        m_colliderYOrg = m_playerCapsule.center.y;
        // Lowers the center by half the height lost so the capsule's bottom stays put: height 2,
        // center 1 and new height 1 give center 0.5.
        m_colliderYD = m_colliderYOrg - (m_colliderSizeOrg - ColliderSizeNew) / 2.0f;
       
	}
	
	// Update is called once per frame
	void Update () {

        if (TumbleKeyPressed)
        {
            // Only Idle or Running can start a crouch.
            if (playerMovement.current_mode == playerStates.Idle || playerMovement.current_mode == playerStates.Running)
            {
                playerMovement.current_mode = playerStates.Crouching;
                playerMovement.play_animation(animation_crouching);
                m_playerCapsule.height = ColliderSizeNew;
                m_playerCapsule.center = new Vector3(m_playerCapsule.center.x, m_colliderYD, m_playerCapsule.center.z);
            }
        }
        
        if (modeOld == playerStates.Crouching)
        {
            // Stands up when the key is released, or when the mode has moved on to anything but
            // Crouching or Falling.
            if ((TumbleKeyPressed == false)
                || (playerMovement.current_mode != playerStates.Crouching
                && playerMovement.current_mode != playerStates.Falling))
            {
                playerMovement.current_mode = playerStates.Running;
                playerMovement.play_animation(animation_uncrouch);

                m_playerCapsule.center = new Vector3(m_playerCapsule.center.x, m_colliderYOrg, m_playerCapsule.center.z);
                m_playerCapsule.height = m_colliderSizeOrg;
            }
        }
        modeOld = playerMovement.current_mode;
	}
}
