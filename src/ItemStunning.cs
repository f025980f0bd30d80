/*
 * Moves the Collider box under the "CapsulePlayer" object as a thin trigger slab just below its
 * centre. Each frame it enables the box while the player is Falling with gravity on and disables
 * it once that ends and upward or zero vertical velocity is reached.
 */
using UnityEngine;

public class ItemStunning : MonoBehaviour
{
    public BoxCollider Collider;

    private PlayerMovement m_movement;
    private Rigidbody m_body;

    void Start()
    {
        GameObject player = GameObject.Find("CapsulePlayer");

        this.Collider.transform.parent = player.transform;
        this.Collider.isTrigger = true;

        m_movement = player.GetComponent<PlayerMovement>();
        m_body = player.GetComponent<Rigidbody>();

        // These values are local, so they scale with the player's transform.
        this.Collider.transform.localScale = new Vector3(0.85f, 0.05f, 3.0f);
        this.Collider.transform.localPosition = new Vector3(0.0f, -0.58f, 0.0f);
        this.Collider.transform.localRotation = Quaternion.identity;
    }

    void Update()
    {
        if (m_movement.current_mode == playerStates.Falling && (m_body.useGravity == true))
        {
            if (this.Collider.enabled == false)
            {
                this.Collider.enabled = true;
            }
        }
        else if (this.Collider.enabled == true)
        {
            // While the body still moves downward, the trigger stays on even after the player
            // leaves the Falling state.
            if (m_body.velocity.y >= 0.0f)
            {
                this.Collider.enabled = false;
            }
        }
    }
}
